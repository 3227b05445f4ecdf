/*
 * Keeps a managed, ordered list of Images as the master copy and mirrors it into a Windows Forms
 * ImageList that is created on demand. ImageCollection raises CollectionBase hooks on every typed
 * change and replays them on the attached native list. ImageListEx owns both lists, rebuilds the
 * native one whenever the image size changes, scales that size to the screen DPI in EndInit, and
 * converts to and from ImageList. ImageListProxy wraps either kind of list behind one surface,
 * forwards size and site, and disposes itself when the wrapped list is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;
using System.Resources;

using System.ComponentModel;
using System.Globalization;

namespace Renvaren.Controls
{
  /// <summary>
  /// Typed list of Images whose insert, remove and clear hooks are repeated on NativeImageList once
  /// one is attached, so both lists keep the same order.
  /// </summary>
  public class ImageCollection :CollectionBase
  {
    /// <summary>
    /// Null until an owner attaches a native list; while it is null, changes touch only the managed
    /// list.
    /// </summary>
    private ImageList m_nativeImageList = null;

    public ImageCollection()
    {
    }

    public System.Windows.Forms.ImageList NativeImageList
    {
      get{return(m_nativeImageList);}
      set{m_nativeImageList=value;}
    }

    public System.Drawing.Image[] ToImages()
    {
      // Copies the items into a new Image array in list order; later changes to the collection do
      // not affect the returned array.
      return (System.Drawing.Image[]) base.InnerList.ToArray(typeof(System.Drawing.Image)); 
    }
  
    public int Add(System.Drawing.Image value)
    {
      return(base.List.Add(value));
    }
    
    public int IndexOf(System.Drawing.Image value)
    {
      return(base.List.IndexOf(value));
    }
    
    public void Insert(int index, System.Drawing.Image value)
    {
      base.List.Insert(index, value);
    }
    
    public void Remove(System.Drawing.Image value)
    {
      base.List.Remove(value);
    }
    
    public bool Contains(System.Drawing.Image value)
    {
      return(base.List.Contains(value));
    }
    
    
    /// <summary>
    /// An out-of-range index gives null on get and is silently ignored on set, instead of throwing
    /// as IList does.
    /// </summary>
    public System.Drawing.Image this[int index]
    {
      get
      {
         if (index<0 ||index >=this.List.Count)
           return null;
         return((System.Drawing.Image) (base.InnerList[index]));
      }
      set
      {
        if (index>=0 && index<this.List.Count)
			base.List[index]=value;
      }
    }

    public bool IsReadOnly
    {
     get {return ((IList)this).IsReadOnly;}
    }
    
    /// <summary>
    /// CollectionBase.Clear empties the inner list and then calls this hook, so the native images
    /// are cleared after the managed ones.
    /// </summary>
    protected override void OnClearComplete()
    {
      if (m_nativeImageList!=null)
          m_nativeImageList.Images.Clear();
      base.OnClearComplete();
    }
    
    protected override void OnInsertComplete(int index, object value)
    {
      // The native list cannot insert in the middle, so an Insert before the end reloads it from
      // this list to keep both in the same order.
      if (( m_nativeImageList!=null)&& value is System.Drawing.Image)
      {
        // Example: with 3 native images, Add calls this hook with index 3, which is appended;
        // Insert at 1 instead clears the native list and re-adds all 4 managed images in order.
        if (index >= m_nativeImageList.Images.Count)
          m_nativeImageList.Images.Add((Image)value);
        else
        {
          m_nativeImageList.Images.Clear();
          foreach (object item in base.InnerList)
            if (item is System.Drawing.Image)
              m_nativeImageList.Images.Add((Image)item);
        }
      }
      base.OnInsertComplete (index, value);
    }
    
    /// <summary>
    /// Removes the native image at the same index, which relies on both lists having been kept in
    /// the same order by the insert hook.
    /// </summary>
    protected override void OnRemoveComplete(int index, object value)
    {
      if (m_nativeImageList!=null)
			m_nativeImageList.Images.RemoveAt(index);
      base.OnRemoveComplete(index,value);
    }    
  }
  /// <summary>
  /// Component that owns an ImageCollection and a native ImageList created on demand, and keeps the
  /// native copy in step with the collection and with ImageSize.
  /// </summary>
  public class ImageListEx : Component, IConvertible, ISupportInitialize
  {
    /// <summary>
    /// Native list; null until NativeImageList is first read, unless the constructor is given one.
    /// </summary>
    private ImageList m_imageList = null;
    private ImageCollection m_images = new ImageCollection();
    private Size m_imageSize = new Size(16, 16);

    /// <summary>
    /// Design-time DPI; a zero width or height turns off scaling in EndInit.
    /// </summary>
    private SizeF m_autoScaleDimensions = new SizeF(0, 0);
    /// <summary>
    /// DPI of the running screen, set in EndInit.
    /// </summary>
    private SizeF m_currentAutoScaleDimensions = new SizeF(0, 0);

    public ImageListEx()
    {
    }

    /// <summary>
    /// Wraps an existing ImageList, copying its images and size into the managed side.
    /// </summary>
    public ImageListEx(ImageList imageList)
    {
      m_imageList = imageList;
      m_imageSize = imageList.ImageSize;
      // Images are copied before the collection is attached; attaching first would make each Add
      // append a second copy to the native list.
      ReloadManagedImageList();
      this.Images.NativeImageList = m_imageList;
    }

    /// <summary>
    /// Clearing the collection first also clears the attached native list through OnClearComplete,
    /// before that list is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        m_images.Clear();
        if (m_imageList != null)
          m_imageList.Dispose();
      }
      m_imageList = null;
      base.Dispose(disposing);
    }

    public ImageCollection Images
    {
      get{return m_images;}
    }

    [DefaultValue("16, 16")]
    public Size ImageSize
    {
      set
      {
        // Only a changed value is checked and applied; setting the same size again does no work.
        if (m_imageSize != value)
        {
          if (value.Width < 1 || value.Height < 1)
            throw new ArgumentException("ImageSize must be equal or greater then 1.");

          m_imageSize = value;
          // The native list is cleared, resized and refilled from the managed images, so the
          // managed collection is the source for the rebuild.
          if (m_imageList != null)
          {
            m_imageList.Images.Clear();
            SetNativeImageListSize(m_imageSize);
            ReloadNativeImageList();
          }
        }
      }

      get
      {
        return m_imageSize;
      }
    }

    public ImageList NativeImageList
    {
      get
      {
        // Created on first read: sized, filled from the managed images and only then attached, so
        // the later Add calls go straight to the native list without the hooks adding duplicates.
        if (m_imageList == null)
        {
          m_imageList = new ImageList();
          SetNativeImageListSize(this.ImageSize);
          ReloadNativeImageList();
          this.Images.NativeImageList = m_imageList;
        }
        return m_imageList;
      }
    }

    [DefaultValue("0,0")]
    public SizeF AutoScaleDimensions
    {
      set { m_autoScaleDimensions = value; }
      get { return m_autoScaleDimensions; }
    }

    public SizeF CurrentAutoScaleDimensions
    {
      set { m_currentAutoScaleDimensions = value; }
      get { return m_currentAutoScaleDimensions; }
    }

    /// <summary>
    /// Each side is multiplied and rounded; example: 16x16 with factor 1.5 gives 24x24, which
    /// rebuilds the native list through the ImageSize setter.
    /// </summary>
    public virtual void Scale(SizeF factor)
    {
      if (factor.Width != 1f || factor.Height != 1f)
      {
         this.ImageSize = new Size((int)Math.Round(ImageSize.Width * factor.Width), (int)Math.Round(ImageSize.Height * factor.Height));
      }
    }

    public override string ToString()
    {
      string result = base.ToString();
      if (this.Images != null)
      {
        return result + " Images.Count: " + this.Images.Count.ToString(CultureInfo.CurrentCulture) + ", ImageSize: " + ImageSize;
      }
      return result;
    }

    public void Draw(Graphics g, Point pt, int index)
    {
      Draw(g, pt.X, pt.Y, index);
    }

    public void Draw(Graphics g, int x, int y, int index)
    {
      Draw(g, x, y, 0, 0, index);
    }

    /// <summary>
    /// A width or height of 0 means ImageSize; the whole source image is passed with the
    /// destination rectangle to GraphicsEx.DrawImageEx.
    /// </summary>
    public void Draw(Graphics g, int x, int y, int width, int height, int index)
    {
      System.Drawing.Image image = m_images[index];
      Rectangle src = new Rectangle(0, 0, image.Width, image.Height);
      Rectangle dest = new Rectangle(
        x,
        y,
        (width == 0 ? ImageSize.Width : width),
        (height == 0 ? ImageSize.Height : height));
      Renvaren.Drawing.GraphicsEx.DrawImageEx(g, image, dest, src);
    }

    private void ReloadNativeImageList()
    {
      if (m_imageList != null)
      {
        foreach (System.Drawing.Image image in this.Images)
        {
          m_imageList.Images.Add(image);
        }
      }
    }

    private void ReloadManagedImageList()
    {
      if (m_imageList != null)
      {
        foreach (System.Drawing.Image image in m_imageList.Images)
          Images.Add(image);
      }
    }

    /// <summary>
    /// Clamps the longer side to 256 and scales the other side to keep the ratio, with integer
    /// division; example: 512x128 becomes 256x64, and 300x300 becomes 256x256.
    /// </summary>
    private void SetNativeImageListSize(Size size)
    {
      if (size.Width > 256 || size.Height > 256)
      {
        if (size.Width > size.Height)
        {
          size.Height = size.Height * 256 / size.Width;
          size.Width = 256;
        }
        else
        {
          size.Width = size.Width * 256 / size.Height;
          size.Height = 256;
        }
      }
      m_imageList.ImageSize = size;
    }

    #region Conversion

    /// <summary>
    /// Goes through IConvertible.ToType, which reads NativeImageList through TypeDescriptor, so the
    /// native list is created if it does not yet exist.
    /// </summary>
    public static implicit operator ImageList(ImageListEx imageList)
    {
      IConvertible convertible = imageList as IConvertible;
      if (convertible != null) return convertible.ToType(typeof(ImageList), null) as ImageList;

      return imageList.NativeImageList;
    }

    /// <summary>
    /// Each conversion builds a new wrapper that copies the images of the given list.
    /// </summary>
    public static implicit operator ImageListEx(ImageList imageList)
    {
      return new ImageListEx(imageList);
    }
    
    TypeCode IConvertible.GetTypeCode()
    {
      return TypeCode.Object;
    }

    bool IConvertible.ToBoolean(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    byte IConvertible.ToByte(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    char IConvertible.ToChar(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    DateTime IConvertible.ToDateTime(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    decimal IConvertible.ToDecimal(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    double IConvertible.ToDouble(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    short IConvertible.ToInt16(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    int IConvertible.ToInt32(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    long IConvertible.ToInt64(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    sbyte IConvertible.ToSByte(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    float IConvertible.ToSingle(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    string IConvertible.ToString(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Only ImageList is a real target and yields the native list; any other requested type returns
    /// this instance unchanged.
    /// </summary>
    object IConvertible.ToType(System.Type conversionType, System.IFormatProvider provider)
    {
      if (conversionType == typeof(ImageList))
      {
        PropertyDescriptor p = TypeDescriptor.GetProperties(this)["NativeImageList"];
        if (p != null) return p.GetValue(this);
        return this.NativeImageList;
      }
      return this;
    }

    ushort IConvertible.ToUInt16(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    uint IConvertible.ToUInt32(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    ulong IConvertible.ToUInt64(System.IFormatProvider provider)
    {
      throw new NotSupportedException();
    }

    void ISupportInitialize.BeginInit()
    {
    }

    /// <summary>
    /// Example: AutoScaleDimensions 96x96 and a current DPI of 192x192 give factor 2, so a 16x16
    /// ImageSize becomes 32x32; in design mode nothing is scaled.
    /// </summary>
    void ISupportInitialize.EndInit()
    {
      if (Site != null && Site.DesignMode) return;
      this.CurrentAutoScaleDimensions = new SizeF(Renvaren.Drawing.GraphicsEx.CurrentDpi.Width, (float)Renvaren.Drawing.GraphicsEx.CurrentDpi.Height);
      if (this.AutoScaleDimensions.Width != 0f && this.AutoScaleDimensions.Height != 0f)
      {
        SizeF factor = new SizeF(
          this.CurrentAutoScaleDimensions.Width / this.AutoScaleDimensions.Width,
          this.CurrentAutoScaleDimensions.Height / this.AutoScaleDimensions.Height);
        this.Scale(factor);
      }
    }
    #endregion

  }
  /// <summary>
  /// Wraps either an ImageList or an ImageListEx as one Component, forwarding size, site and
  /// drawing to whichever it holds.
  /// </summary>
  public class ImageListProxy : Component 
  {
    Component m_imageList;
    ImageCollectionProxy m_images;
    EventHandler m_imageListDisposed;
    /// <summary>
    /// Any other component type is rejected; the proxy then listens for the wrapped list's Disposed
    /// event.
    /// </summary>
    public ImageListProxy(Component imageList)
    {
      if (imageList is ImageList || imageList is ImageListEx)
      {
        m_imageList = imageList;
      }
      else throw new NotSupportedException(string.Format("Type '{0}' not an image list.", imageList.GetType().FullName));
      m_images = new ImageCollectionProxy(m_imageList);
      m_imageListDisposed = OnImageListDisposed;
      m_imageList.Disposed += m_imageListDisposed; 
    }

    /// <summary>
    /// Detaches from the wrapped list's Disposed event, then drops the list and disposes the image
    /// proxy.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && m_imageList != null)
        m_imageList.Disposed -= m_imageListDisposed;
      base.Dispose(disposing);
      m_imageList = null;
      if (m_images != null) m_images.Dispose();
      m_images = null;
    }

    /// <summary>
    /// Disposing the wrapped list disposes this proxy as well, which runs the Dispose override
    /// above and leaves the list reference null.
    /// </summary>
    void OnImageListDisposed(object sender, EventArgs e)
    {
      base.Dispose();
      m_imageList = null;
    }

    public Component ImageList
    {
      get { return m_imageList; }
    }

    /// <summary>
    /// True only for a Windows Forms ImageList, false for an ImageListEx.
    /// </summary>
    public bool IsNative
    {
      get
      {
        return m_imageList is ImageList;
      }
    }
    
    /// <summary>
    /// Returns 0x0 once the wrapped list has been dropped; the setter applies only to whichever
    /// list type is held.
    /// </summary>
    public Size ImageSize
    {
      get
      {
        if (m_imageList is ImageList) return ((ImageList)m_imageList).ImageSize;
        if (m_imageList is ImageListEx) return ((ImageListEx)m_imageList).ImageSize;

        return new Size(0, 0);
      }
      set
      {
        if (m_imageList is ImageList) ((ImageList)m_imageList).ImageSize = value;
        if (m_imageList is ImageListEx) ((ImageListEx)m_imageList).ImageSize = value;
      }
    }

    public ImageCollectionProxy Images
    {
      get{return m_images;}
    }

    /// <summary>
    /// The site is stored on the wrapped list, so the proxy and that list share it.
    /// </summary>
    public override ISite Site
    {
      get
      {
        return m_imageList.Site;
      }
      set
      {
        m_imageList.Site = value;
      }
    }

    public void Draw(Graphics g, Point pt, int index)
    {
      Draw(g, pt.X, pt.Y, index);
    }

    public void Draw(Graphics g, int x, int y, int index)
    {
      Draw(g, x, y, 0, 0, index);
    }

    /// <summary>
    /// Same rules as ImageListEx.Draw, with the image taken from the proxy collection and the
    /// default size taken from the wrapped list.
    /// </summary>
    public void Draw(Graphics g, int x, int y, int width, int height, int index)
    {
      System.Drawing.Image image = Images[index];
      Rectangle src = new Rectangle(0, 0, image.Width, image.Height);
      Rectangle dest = new Rectangle(
        x,
        y,
        (width == 0 ? ImageSize.Width : width),
        (height == 0 ? ImageSize.Height : height));
      Renvaren.Drawing.GraphicsEx.DrawImageEx(g, image, dest, src);
    }
  }
}
