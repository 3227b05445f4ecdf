/*
 * Builds UI object graphs from an XML description. The reader walks a Renvaren.UIElements root,
 * creates each object from a type name through a parameterless constructor, and fills its
 * properties from attributes and child elements using TypeDescriptor and reflection. Objects that
 * implement IUISerializable read their own content by calling back into this same reader, so all
 * of them advance one shared cursor, and each must consume its element up to the end tag.
 * Image-typed properties are first registered by name and then assigned when the matching base64
 * image in the ImageData section is decoded. A DPI attribute on the root controls scaling, and
 * named stock objects and image lists are cached per reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using Renvaren.Controls;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Derives from XmlTextReader, so the same instance is both the XML cursor and the decoding
    /// context handed to every ReadXml implementation.
    /// </summary>
    public class UIReader : XmlTextReader
    {
        /// <summary>
        /// Conversion helper used by ReadPropertyElement, ReadAndSetPropertyElement,
        /// SetPropertyValue and SetProperty; it must be assigned before any of them run.
        /// </summary>
        internal UIReaderHelper m_helper;

        #region fields

        /// <summary>
        /// Image lists keyed by name and shared by GetImageList, ImageListFromString and
        /// ReadImageData, so a list a property referenced before the ImageData section is the same
        /// instance that section later fills.
        /// </summary>
        private Hashtable m_htImageLists = new Hashtable();
        /// <summary>
        /// Named stock objects looked up by ToColor, ToUIBrush and ToUIText; created lazily on
        /// first use and cleared on dispose.
        /// </summary>
        private XmlObjects m_stack;
        /// <summary>
        /// When true, the current theme's scale flags are reset before the root control is rescaled
        /// for a DPI mismatch.
        /// </summary>
        internal bool m_bScaleBorders = true;

        internal string m_folder;
        /// <summary>
        /// Design DPI divided by 96; CreateObject(string) applies it to every UIElement it builds
        /// while bNeedScale is set. For example, a design DPI of 144 gives 1.5.
        /// </summary>
        private SizeF scaleFactor = SizeF.Empty;
        /// <summary>
        /// Set only when scaleFactor differs from 1 on either axis, that is, when the document was
        /// designed at other than 96 DPI.
        /// </summary>
        private bool bNeedScale;
        #endregion

        #region constructor
        /// <summary>
        /// Only this constructor creates the helper; the other constructors leave m_helper null
        /// until DecodeContent assigns one.
        /// </summary>
        public UIReader(Stream input)
            : base(input)
        {
            m_helper = new UIReaderHelper(this);
        }

        public UIReader(string url)
            : base(url)
        { }

        public UIReader(TextReader input)
            : base(input)
        { }

        protected UIReader(XmlNameTable nt)
            : base(nt)
        { }

        public UIReader(Stream input, XmlNameTable nt)
            : base(input, nt)
        { }

        public UIReader(string url, Stream input)
            : base(url, input)
        { }

        public UIReader(string url, TextReader input)
            : base(url, input)
        { }

        public UIReader(string url, XmlNameTable nt)
            : base(url, nt)
        { }

        public UIReader(TextReader input, XmlNameTable nt)
            : base(input, nt)
        { }

        public UIReader(Stream xmlFragment, XmlNodeType fragType, XmlParserContext context)
            : base(xmlFragment, fragType, context)
        { }

        public UIReader(string url, Stream input, XmlNameTable nt)
            : base(url, input, nt)
        { }

        public UIReader(string url, TextReader input, XmlNameTable nt)
            : base(url, input, nt)
        { }

        public UIReader(string xmlFragment, XmlNodeType fragType, XmlParserContext context)
            : base(xmlFragment, fragType, context)
        { }
        #endregion

        #region destructor

        /// <summary>
        /// The base reader is disposed first; then the stock table is emptied through
        /// ClearAndDispose and dropped, so a later StockObjects access starts a fresh table.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_stack != null)
            {
                m_stack.ClearAndDispose();
                m_stack = null;
            }
        }
        #endregion

        #region static load

        /// <summary>
        /// Decodes the stream and adds the root to form only when it is a UIElementControl; any
        /// other result is not added and null is returned. The images out parameter is filled
        /// either way.
        /// </summary>
        public static Renvaren.UIElements.Controls.UIElementControl Load(Form form, Stream xmlStream, out UIResources images)
        {
            Renvaren.UIElements.Controls.UIElementControl uiObj = null;
            // The form's layout stays suspended for the whole decode, and both resumes pass false,
            // so no layout pass is forced here.
            form.SuspendLayout();
            form.AutoScroll = false;
            object newForm = Load(xmlStream, out images);
            if (newForm is Renvaren.UIElements.Controls.UIElementControl)
            {
                uiObj = (Renvaren.UIElements.Controls.UIElementControl)newForm;
                uiObj.SuspendElementLayout();
                form.Controls.Add(uiObj);
                uiObj.ResumeElementLayout(false);
            }

            form.ResumeLayout(false);
            return uiObj;
        }

        #endregion
        #region decode

        public static object Load(string path, out UIResources images)
        {
            path.LastIndexOf('\\');

            images = null;
            // An empty file returns null with images left null, before any XML is parsed.
            using (FileStream fs = File.OpenRead(path))
            {
                int fileLen = (int)fs.Length;
                if (fileLen <= 0) return null;

                using (MemoryStream stream = new MemoryStream())
                {
                    // The buffer is sized first and filled directly through GetBuffer, so Position
                    // stays 0 and the reader starts at the first byte without a rewind.
                    stream.SetLength(fileLen);
                    fs.Read(stream.GetBuffer(), 0, (int)stream.Length);
                    fs.Close();
                    return Load(stream, out images);
                }
            }
        }

        public static object Load(Stream stream, out UIResources images)
        {
            // The reader is disposed on return, which also empties its stock object table; the
            // decoded object is returned to the caller.
            using (UIReader reader = new UIReader(stream))
            { 
                return reader.DecodeContent(out images);
            }
        }

        public object DecodeContent(out UIResources images)
        {
            object obj = null;
            // Current screen DPI; the design DPI defaults to 96x96 when the root has no DPI
            // attribute.
            Size fCur = GraphicsEx.CurrentDpi;
            Size szDesign = new Size(96, 96);
            bNeedScale = false;
            // A fresh helper is made for every decode, which also covers readers built by the
            // constructors that do not create one.
            m_helper = new UIReaderHelper(this);

            images = null;
            // Everything before the root element is skipped; without a root, the method closes the
            // reader and returns null.
            if (ReadToDescendant("Renvaren.UIElements"))
            {
                string dpiText = this["DPI"];
                bool bDifferentSize = false;
                SizeF scaleFactor2 = SizeF.Empty;
                if (!String.IsNullOrEmpty(dpiText))
                    szDesign = (Size)TypeConverterEx.ToSize(dpiText);

                if (szDesign != Size.Empty)
                {
                    // Trace: with design 144 and current 96, scaleFactor is 1.5, scaleFactor2 is
                    // 96/144 ≈ 0.667, bNeedScale and bDifferentSize are both true. Each UIElement
                    // is enlarged 1.5 when created, and the root is later scaled by 0.667.
                    scaleFactor.Width = szDesign.Width / 96f;
                    scaleFactor.Height = szDesign.Height / 96f;

                    scaleFactor2.Width = fCur.Width / (float)szDesign.Width;
                    scaleFactor2.Height = fCur.Height / (float)szDesign.Height;

                    // With design 96 and current 120, bNeedScale stays false, so no per-element
                    // scaling happens, while scaleFactor2 becomes 1.25 for the root.
                    bNeedScale = scaleFactor.Width != 1f || scaleFactor.Height != 1f;
                    
                    bDifferentSize = szDesign != fCur;
                }

                // A self-closing root yields no objects and returns null.
                if (!IsEmptyElement)
                {
                    // Visits the root's direct children; every nested reader must stop on its own
                    // end tag so that this loop's EndElement test matches the root's end.
                    while (Read() && NodeType != XmlNodeType.EndElement)
                    {
                        if (NodeType == XmlNodeType.Element)
                        {
                            #region Image section
                            if (Name == "ImageData")
                            {
                                // The image section is read here, so only image properties
                                // registered by objects read before this point receive their
                                // images.
                                ReadImageData(out images);
                                continue;
                            }
                            #endregion

                            // Each remaining child creates an object from its Type attribute; obj
                            // is overwritten on each pass, so the last object created is the one
                            // returned.
                            obj = CreateObject(this["Type"]);
                            Controls.UIElementControl uiObj = obj as Controls.UIElementControl;
                            if (uiObj != null)
                            {
                                uiObj.SuspendElementLayout();
                                uiObj.ReadXml(this);
                                // Design and current DPI differ, so the root is rescaled from
                                // design to current DPI after its content is read.
                                if (bDifferentSize)
                                {
                                    if (m_bScaleBorders)
                                        Themes.UIThemeManager.CurrentTheme.ResetScaleFlags();
                                    uiObj.Scale(scaleFactor2);
                                }
                                else if (fCur.Width != 96 || fCur.Height != 96)
                                {
                                    // No rescale is needed because design equals current, but a
                                    // non-96 screen still marks the control as scaled.
                                    uiObj.IsScaled = true;
                                }

                                // Layout is resumed only after reading and scaling, so it runs
                                // once over the final sizes.
                                uiObj.ResumeElementLayout(true);
                            }
                            else
                            {
                                IUISerializable serializableObj;
                                if ((serializableObj = obj as IUISerializable) != null)
                                    serializableObj.ReadXml(this);
                            }
                        }
                    }
                }
            }
            // Closing ends the underlying input, so one reader decodes one document.
            Close();
            return obj;
        }
        
        internal XmlObjects StockObjects
        {
            get
            {
                // Created on first access so callers never see a null table.
                if (m_stack == null) m_stack = new XmlObjects();
                return m_stack;
            }
        }
        internal void AddObjectToStack(string nameText, object obj)
        {
            if (m_stack == null) m_stack = new XmlObjects();
            // Uses indexer assignment, so a duplicate name replaces the earlier object instead of
            // throwing.
            m_stack[nameText]=(obj);
        }
        internal object GetStackObject(string name)
        {
            if (m_stack == null)
                m_stack = new XmlObjects();
            
            // Returns null for an unknown name rather than throwing.
            if (m_stack.TryGetValue(name, out object value))
                return value;
            else
                return null;
        }
        internal int AttributeToInt(string name)
        {
            name = this[name];
            // A missing or empty attribute gives 0; non-numeric text makes Convert.ToInt32 throw.
            if (String.IsNullOrEmpty(name)) return 0;
            return Convert.ToInt32(name);
        }
        internal object AttributeToEnum(Type enumType, string name, object defaultVal)
        {
            name = this[name];
            if (String.IsNullOrEmpty(name)) return defaultVal;
            // Parsing ignores case; an unrecognised name makes Enum.Parse throw, while a missing
            // attribute gives defaultVal.
            return Enum.Parse(enumType, name, true);
        }
        #endregion
        #region ReadImageData
        private void ReadImageData(out UIResources images)
        {
            // Always returns a new resource set, even when the section holds no images.
            images = new UIResources();
            while (Read() && NodeType != XmlNodeType.EndElement)
            {
                if (NodeType == XmlNodeType.Element)
                {
                    // Name is read while still positioned on the element start, before
                    // ReadImageData moves the cursor into its base64 content.
                    string strName = this["Name"];
                    if (Name == ("Image"))
                    {
                        System.Drawing.Image img = ReadImageData();
                        if (img != null)
                        {
                            // Every decoded image joins the resource set; it is also assigned to
                            // each registered property whose image name matches.
                            images.Add(img);
                            if (m_imgList != null)
                            {
                                foreach (ImageProperties ip in m_imgList)
                                {
                                    if (strName == ip.imageName)
                                    {
                                        PropertyDescriptor p = TypeDescriptor.GetProperties(ip.parent)[ip.propertyName];
                                        // Matches only properties declared exactly as Image; a
                                        // property typed as a subclass is skipped here.
                                        if (p != null && p.PropertyType == typeof (Image))
                                            p.SetValue(ip.parent, img);
                                    }
                                }
                            }
                        }
                    }
                    else if (Name == ("ImageList"))
                    {
                        Component imgList = null;
                        // Reuses a list that GetImageList already created under this name, so
                        // objects holding it see the images appear.
                        if (m_htImageLists.Contains(strName))
                            imgList = m_htImageLists[strName] as Component;
                        if (imgList == null)
                            imgList = new ImageListEx();

                        if (imgList is ImageListEx)
                        {
                            // Falls back to 16x16 when ImageSize is absent.
                            string sImageSize = this["ImageSize"];
                            ((ImageListEx)imgList).ImageSize = sImageSize != null ? (Size)TypeConverterEx.ToSize(sImageSize) : new Size(16, 16);
                            ((ISupportInitialize)imgList).BeginInit();
                        }
                        
                        images.Add(imgList);
                        // Only Image children are decoded; other child elements are passed over.
                        while (Read() && NodeType != XmlNodeType.EndElement)
                        {
                            if (NodeType == XmlNodeType.Element && Name == "Image")
                            {
                                System.Drawing.Image imgNew = ReadImageData();
                                if (imgNew != null)
                                {
                                    if (imgList is ImageListEx)
                                        ((ImageListEx)imgList).Images.Add(imgNew);
                                    else if (imgList is ImageList)
                                        ((ImageList)imgList).Images.Add(imgNew);
                                }
                            }
                        }
                        if (imgList is ImageListEx)
                            ((ISupportInitialize)imgList).EndInit();
                    }
                }
            }
        }
        private System.Drawing.Image ReadImageData()
        {
            Bitmap image = null;
            byte[] inBuffer = new byte[8000]; // This number must be divisible by three.
            // Any failure while decoding the base64 text or building the bitmap is swallowed, and
            // null is returned so the caller skips this image.
            try
            {
                using (MemoryStream workStream = new MemoryStream())
                {
                    int bytesRead;
                    // ReadBase64 decodes the current element's text into bytes and returns 0 once
                    // that content is exhausted.
                    while ((bytesRead = ReadBase64(inBuffer, 0, 8000)) > 0)
                    {
                        workStream.Write(inBuffer, 0, bytesRead);
                    }
                    // Rewinds so the bitmap is built from the first decoded byte.
                    workStream.Position = 0;
                    image = BitmapEx.FromStream(workStream);
                }
            }
            catch { }

            inBuffer = null;
            return image;
        }

        /// <summary>
        /// Records a deferred image assignment: the object, the property to set, and the image name
        /// to match in ReadImageData.
        /// </summary>
        private class ImageProperties
        {
            public object parent;
            public string propertyName;
            public string imageName;
            public ImageProperties(object p, string pName, string iName)
            {
                parent = p;
                propertyName = pName;
                imageName = iName;
            }
        }
        List<ImageProperties> m_imgList;
        /// <summary>
        /// Duplicates are kept, so one image name can feed several properties or objects.
        /// </summary>
        public void RegisterImageLoad(object parent, string property, string sName)
        {
            if (m_imgList == null) m_imgList = new List<ImageProperties>();
            m_imgList.Add(new ImageProperties(parent, property, sName));
        }
        #endregion

        #region ImageList

        public Component GetImageList(string sName, string type)
        {
            // A null or empty name gives null; otherwise the list is cached, so repeated
            // references share one instance.
            if (sName == null || sName == "")
                return null;
            if (m_htImageLists.Contains(sName))
                return (Component)m_htImageLists[sName];

            Component imgList = null;
            // The match is case-sensitive: an empty type or "ImageListEx" builds an ImageListEx,
            // and any other type name builds a plain ImageList.
            if (String.IsNullOrEmpty(type) || string.Compare(type, typeof(ImageListEx).Name) == 0)
            {
                imgList = new ImageListEx();
                ((ImageListEx)imgList).AutoScaleDimensions = new SizeF(96, 96);
            }
            else
                imgList = new ImageList();
            
            m_htImageLists.Add(sName, imgList);
            return imgList;
        }
        public ImageList ImageListFromString(string sList)
        {
            if (sList == null || sList == "")
                return null;
            // The cached entry is cast to ImageList, so the cast throws if the name was first
            // stored as a component that is not an ImageList.
            if (m_htImageLists.Contains(sList))
                return (ImageList)m_htImageLists[sList];

            ImageList imgList = new ImageList();
            m_htImageLists.Add(sList, imgList);
            return imgList;
        }
        private Component ReadImageList()
        {
            try
            {
                string source = this["Source"];
                // Source is preferred, and Value is used only when Source is absent; any exception
                // yields null.
                if (source == null) source = this["Value"];
                return GetImageList(source, this["Type"]);
            }
            catch { }
            return null;
        }
        #endregion
        #region read struct decoder

        internal Color ToColor(string col)
        {
            Color c;
            // The first character is indexed directly, so an empty string throws.
            if (col[0] == '#')
            {   // color is in RGB format
                // The hex digits form one packed ARGB integer, so alpha is the top byte. For
                // example, "#FF00FF00" gives opaque green.
                int i = int.Parse(col.Substring(1), NumberStyles.HexNumber);
                c = Color.FromArgb(i);
            }
            else
            {   // it should be a named color ("red", "blue")
                // A stock color registered under the same name takes precedence over the built-in
                // name table.
                object v = GetStackObject(col);
                if (v is Color) return (Color)v;
                c = ColorHashtable.FromName(col);
            }
            return c;
        }

        internal UIBrush ToUIBrush(string value)
        {
            // A "#" value gives a solid brush from ToColor; an empty string throws when its first
            // character is indexed.
            if (value[0] == '#')
                return new UIBrush(ToColor(value));

            object obj;
            UIBrush b = null;
            if (m_stack != null && m_stack.TryGetValue(value, out obj))
            {
                if (obj is UIBrush)
                {
                    // The stock brush is copied into a new instance, so changes to the result
                    // never reach the shared stock object.
                    b = new UIBrush((short)0);
                    b.Copy((UIBrush)obj);
                }
                else if (obj is GradientColor)
                    b = new UIBrush((GradientColor)obj);
                else if (obj is Color)
                    b = new UIBrush((Color)obj);
            }
            // Null when the name is not in the stock table or refers to an unsupported type.
            return b;
        }
        internal UIText ToUIText(string value)
        {
            UIText t = null;
            // A "#" value gives a new UIText whose only setting is ForeColor; named values copy a
            // stock UIText or wrap a stock Color.
            if (value[0] == '#')
            {
                t = new UIText();
                t.ForeColor = ToColor(value);
            }
            else
            {
                object obj;
                if (m_stack != null && m_stack.TryGetValue(value, out obj))
                {
                    if (obj is UIText)
                        t = new UIText((UIText)obj);
                    else if (obj is Color)
                        t = new UIText((Color)obj);
                }
            }
            return t;
        }
        #endregion
        #region read xml

        private bool DefaultDecodeXmlProperty(string name, string value, object userParam, bool bIsAttribute)
        {
            // Reports every name as unhandled, so with no decoder an unknown attribute makes
            // ReadProperties throw.
            return false;
        }

        internal bool ReadProperties(object obj, DecodeXmlPropertyDelegate decoder, object userParam)
        {
            // Captured before moving to the attributes, because IsEmptyElement reports false once
            // the reader sits on an attribute.
            bool bEmptyElement = IsEmptyElement; 

            int iPropriesCount = 0;
            if (decoder == null)
                decoder = new DecodeXmlPropertyDelegate(DefaultDecodeXmlProperty);

            while (MoveToNextAttribute())
            {
                string sName = Name;
                string sValue = Value;
                // Type is skipped because it selected the object's class, not a property.
                if (sName == "Type")
                    continue;
                
                iPropriesCount ++;
				
                // Attribute order: a direct property conversion first, then the decoder; if both
                // fail, an exception names the attribute and the object's type.
                if (!SetPropertyValue(obj, sName, sValue))
				{
					if (!decoder(sName, sValue, userParam, true))
						throw new Exception(String.Format("Xml argument \"{0}\" cant be decoder for object {1}", sName, obj.GetType().Name));
				}
			}
            
            // Child elements are read only for non-empty elements; each handler must consume its
            // child through its end tag, because the first EndElement seen ends this loop.
            if (!bEmptyElement)
            {
                while (Read())
                {
                    if (NodeType == XmlNodeType.Element)
                    {
                        string sName = Name;
                        iPropriesCount ++;
                        if (sName == "Property")
                        {
                            ReadAndSetPropertyElement(obj);
                            continue;
                        }

                        // For elements the decoder gets a null value and is expected to read the
                        // element itself when it returns true.
                        if (decoder(sName, null, userParam, false) == false)
                        {
                            // Falls back to a property named by the element's Name attribute; if
                            // neither lookup finds a property, the element is skipped without
                            // error.
                            PropertyDescriptor pi = TypeDescriptor.GetProperties(obj).Find(sName, false);
                            if (pi == null)
                                pi = TypeDescriptor.GetProperties(obj).Find(this["Name"], false);
                            if (pi != null)
                                if (!SetProperty(pi, obj))
                                    throw new Exception(String.Format("Xml element {0} cant be decoder for object {1}", sName, obj.GetType().Name));
                        }
                    }
                    else if (NodeType == XmlNodeType.EndElement)
                        break;
                }
            }
            // True when at least one attribute other than Type or any child element was seen,
            // whether or not it was handled.
            return iPropriesCount > 0;
        }
        

        internal object ReadPropertyElement(out string name)
        {
            // Captured before attribute navigation for the same reason as in ReadProperties.
            bool bEmptyElement = IsEmptyElement;
            string assembly=null, type = null, value = null;
            name = null;

            while (MoveToNextAttribute())
            {
                switch (Name)
                {
                    case "Name":
                        name = Value;
                        break;
                    case "Value":
                        value = Value;
                        break;
                    case "Assembly":
                        assembly = Value;
                        break;
                    case "Type":
                        type = Value;
                        break;
                    default:
                        // An attribute matching a registered back-converter is decoded at once and
                        // returned, skipping Type and Value handling. The Name attribute is still
                        // fetched if it has not been seen yet.
                        if (m_helper.m_backConvertors.TryGetValue(Name, out TypeConverterEx.StringToObjectDelegate decoder))
                        {
                            if (name == null) name = this["Name"];
                            return decoder(Value);
                        }
                        break;
                }
            }
            // Without a Type, or when it cannot be resolved, the raw Value string, possibly null,
            // is returned.
            if (type != null)
            {
                Type t = GetType(assembly, type);
                if (t != null)
                {
                    if (value != null)
                    {
                        // Conversion order: invariant culture, then the ToColor parser for Color,
                        // then current culture, and finally the raw string if all of these throw.
                        try { return Convert.ChangeType(value, t, CultureInfo.InvariantCulture); }
                        catch {
                            try { 
                                    if (t.Name == "Color")
                                        return ToColor(value);
                                    return Convert.ChangeType(value, t, CultureInfo.CurrentCulture); 
                                }
                            catch { return value; }
                        }
                    }
                    // Without a Value, an instance is built through its parameterless constructor
                    // and fed its child elements when it is IUISerializable.
                    object obj = CreateObject(t);
                    if (!bEmptyElement)
                    {
                        while (Read() && NodeType != XmlNodeType.EndElement)
                        {
                            if (NodeType == XmlNodeType.Element)
                            {
                                IUISerializable serializableObj = obj as IUISerializable;
                                if (serializableObj != null)
                                    serializableObj.ReadXml(this);
                            }
                        }
                    }
                    return obj;
                }
            }
            return value;
        }
        internal void ReadAndSetPropertyElement(object obj)
        {
            string name;
            // Name comes from the element's Name attribute, which must match a property of obj, or
            // pi is null when used.
            object value = ReadPropertyElement(out name);
            if (value != null)
            {
                PropertyDescriptor pi = TypeDescriptor.GetProperties(obj)[name];
                string s = value as string;
                if (s != null)
                {
                    // A string value on an Image-typed property is treated as an image name and
                    // deferred to the ImageData section.
                    if (typeof(Image).IsAssignableFrom(pi.PropertyType))
                    {
                        RegisterImageLoad(obj, name, s);
                        return;
                    }
                    else
                    {
                        // Other string values go through the helper; a null conversion leaves the
                        // property unchanged.
                        value = m_helper.ToObject(pi.PropertyType, s);
                        if (value == null) return;
                    }
                }
                pi.SetValue(obj, value);
            }
        }

        internal bool SetPropertyValue(object obj, string propertyName, string value)
        {
            // Returns true when the value was assigned or deferred as an image, and false for a
            // null value, an unknown property, or a failed conversion.
            if (value != null)
            {
                PropertyDescriptor p = TypeDescriptor.GetProperties(obj)[propertyName];
                if (p != null)
                {
                    if (typeof(Image).IsAssignableFrom(p.PropertyType))
                    {
                        RegisterImageLoad(obj, propertyName, value);
                        return true;
                    }

                    Type t = p.PropertyType;
                    object val;
                    // When the helper cannot convert the value, image-list properties are resolved
                    // through the named list cache, and anything else goes through ToUnknownType.
                    if ((val = m_helper.ToObject(t, value)) == null)
                    {
                        if (t == typeof (Renvaren.Controls.ImageListEx))
                            val = ReadImageList() as Renvaren.Controls.ImageListEx;
                        else if (t == typeof (ImageList))
                            val = ReadImageList() as ImageList;
                        else
                            val = TypeConverterEx.ToUnknownType(p, value);
                    }
                    if (val != null)
                    {
                        p.SetValue(obj, val);
                        return true;
                    }
                }
            }
            return false;
        }
        internal Type GetType(string assembly, string sType)
        {
            // With an explicit assembly name, the type is looked up in that assembly.
            if (!string.IsNullOrEmpty(assembly))
            {
                Assembly asm = Assembly.Load(assembly);
                if (asm == null)
                    return Type.GetType(sType);
                else
                    return asm.GetType(sType);
            }

            // Calls the one-argument overload, which tries the Renvaren prefixes before the plain
            // name.
            Type t = GetType(sType);
            if (t == null)
            {
                int dotPos;
                // Treats the namespace part as an assembly name; for example, "Foo.Bar.Baz" loads
                // assembly "Foo.Bar" and looks up "Foo.Bar.Baz" there.
                if ((dotPos = sType.LastIndexOf('.')) > 0)
                {
                    assembly = sType.Substring(0, dotPos);
                    Assembly asm = Assembly.Load(assembly);
                    if (asm != null)
                        return asm.GetType(sType);
                }
            }
            return t;
        }
        internal bool SetProperty(object parent, string propertyName)
        {
            // The property lookup is case-sensitive; an unknown name returns false without reading
            // anything.
            PropertyDescriptor property = TypeDescriptor.GetProperties(parent).Find(propertyName, false);
            return property != null && SetProperty(property, parent);
        }
        internal bool SetProperty(PropertyDescriptor pi, object parent)
        {
            try
            {
                Type t = pi.PropertyType;
                // A read-only property is filled in place; a writable one gets a new instance from
                // a parameterless constructor, assigned before it reads its content.
                if (typeof(IUISerializable).IsAssignableFrom(t))
                {
                    IUISerializable iUIObj;
                    if (pi.IsReadOnly)
                        iUIObj = pi.GetValue(parent) as IUISerializable;
                    else
                    {
                        // The constructor may be non-public; without one the property is left as
                        // it was and false is returned.
                        ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                        if (ci == null)
                            return false;

                        iUIObj = ci.Invoke(new object[0]) as IUISerializable;

                        pi.SetValue(parent, iUIObj);
                    }
                    iUIObj.ReadXml(this);
                    return true;
                }

                // Collections are read from Item children; a read-only collection that returns
                // null falls through to false.
                if (typeof(IEnumerable).IsAssignableFrom(t))
                {
                    IEnumerable col = null;
                    if (pi.IsReadOnly)
                    {
                        if ((col = pi.GetValue(parent) as IEnumerable) != null) 
                        {
                            ReadCollection(col, "Item", null);
                            return true;
                        }
                    }
                    else
                    {
                        ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                        if (ci != null)
                        {
                            col = ci.Invoke(new object[0]) as IEnumerable;
                            if (col != null)
                            {
                                pi.SetValue(parent, col);
                                ReadCollection(col, "Item", null);
                                return true;
                            }
                        }
                        else if (t.IsArray)
                        {
                            // Arrays have no parameterless constructor, so they are built from the
                            // element's Value attribute instead.
                            object array = m_helper.ToObject(t, this["Value"]);
                            if (array != null)
                            {
                                pi.SetValue(parent, array);
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception)
            {
            }
            // Reached for types that are neither IUISerializable nor IEnumerable, or after any
            // exception above was swallowed.
            return false;
        }
        private object SetProperty(object parent, PropertyDescriptor pd)
        {
            object newObj = null;
            if (!pd.IsReadOnly)
            {
                // The new object's class comes from the element's Type attribute, not from the
                // property's declared type.
                Type parentType = GetType(this["Type"]);
                ConstructorInfo ci = parentType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                if (ci != null) newObj = ci.Invoke(new object[0]);

                // The property is assigned even when no constructor was found, in which case it is
                // set to null.
                pd.SetValue(parent, newObj);
            }
            else
                newObj = (IList)pd.GetValue(parent);

            // For a read-only property the existing value is cast to IList, and that cast throws
            // if the value is not a list.
            if (newObj is IUISerializable)
            {
                ((IUISerializable)newObj).ReadXml(this);
            }
            else if (newObj is IList)
            {
                // The list reads its children: Property sets a member of the list itself, while
                // Object and other elements add a new item built by ReadObject.
                while (Read())
                {
                    if (NodeType == XmlNodeType.Element)
                    {
                        try
                        {
                            switch (Name) 
                            {
                                // A nested Collection element stops reading at once and returns
                                // null.
                                case "Collection":
                                    return null;
                                case "Property":
                                    ReadAndSetPropertyElement(newObj);
                                    break;
                                case "Object":
                                    object obj = ReadObject(this["Type"]);
                                    ((IList)newObj).Add(obj);
                                    break;
                                default:
                                {
                                    string type = this["Type"];
                                    // Without a Type attribute, the element name is used as the
                                    // type name.
                                    if (type == null) type = Name;
                                    object retObj = ReadObject(type);
                                    ((IList)newObj).Add(retObj);
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                    else if (NodeType == XmlNodeType.EndElement)
                        break;
                }
            }
            // Exceptions from single children are swallowed, so a bad item is skipped and reading
            // continues.
            return newObj;
        }
        private Type GetType(string elementType)
        {
            // A name without a comma is tried first in the Renvaren.UIElements namespace and then
            // in the Renvaren.UICharts assembly; for example, "Button" becomes
            // "Renvaren.UIElements.Button" first.
            if (elementType.IndexOf(',') < 0)
            {
                string sName = "Renvaren.UIElements." + elementType;
                Type t = Type.GetType(sName);
                if (t != null)
                    return t;

                sName = "Renvaren.UICharts." + elementType + ", Renvaren.UICharts";
                if ((t = Type.GetType(sName)) != null)
                    return t;
            }
            // Assembly-qualified names and names neither prefix resolves are passed on unchanged;
            // null is returned when nothing matches.
            return Type.GetType(elementType);
        }
        public void ReadCollection(IEnumerable collection, string itemName, Type t)
        {
            IList col = collection as IList;
            // Anything that is not an IList throws after nothing has been read.
            if (col != null)
            {
                // Existing items are cleared first, so the XML fully replaces the contents.
                col.Clear();
                while (Read())
                {
                    if (NodeType == XmlNodeType.Element)
                    {
                        if (Name == itemName)
                        {
                            object parent = null;
                            // A given item type is constructed directly; otherwise the Type
                            // attribute picks the class.
                            if (t != null)
                            {
                                ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                                // Without a parameterless constructor, reading stops and the items
                                // read so far are kept.
                                if (ci == null)
                                    break;
                                parent = ci.Invoke(new object[0]);
                            }
                            else
                            {
                                string type = this["Type"];
                                if (type != null)
                                    parent = CreateObject(type);
                                else
                                {
                                    // An item element with no Type sets a property of that name on
                                    // the collection object itself.
                                    SetProperty(collection, itemName);
                                    continue;
                                }
                            }

                            // Only IUISerializable items are read and added; the first item that
                            // is not one ends reading.
                            IUISerializable serializableObj = parent as IUISerializable;
                            if (serializableObj != null)
                            {
                                serializableObj.ReadXml(this);
                                col.Add(parent);
                            }
                            else
                                break;
                        }
                        else
                            SetProperty(collection, Name);
                    }
                    else if (NodeType == XmlNodeType.EndElement)
                        break;
                }
                return;
            }
            // Reached only when the collection is not an IList.
            throw new Exception(String.Format("Xml argument \"{0}\" cant be decoder", itemName));
        }
        internal object CreateObject(string elementType)
        {
            object newObj = null;

            if (elementType == null)
                return null;

            try
            {
                // Any resolution or construction failure yields null instead of an exception.
                Type t = GetType(elementType);
                ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                if (ci == null) return null;

                newObj = ci.Invoke(new object[0]);
                
                // Newly created UIElements are scaled from 96 DPI to design DPI before their
                // content is read, and their scale flag is then reset.
                if (bNeedScale && newObj is UIElement)
                {
                    ((UIElement)newObj).Scale(this.scaleFactor);
                    ((UIElement)newObj).ResetScaleFlag();
                }

                return newObj;
            }
            catch (Exception)
            {
            }
            return null;
                
        }
        /// <summary>
        /// Unlike the string overload, this never applies design-DPI scaling.
        /// </summary>
        internal object CreateObject(Type t)
        {
            object newObj = null;

            if (t == null)
                return null;

            try
            {
                ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
                if (ci != null)
                    newObj = ci.Invoke(new object[0]);

                return newObj;
            }
            catch (Exception)
            {
            }
            return null;
        }
        private object ReadObject(string type)
        {
            object newObj = null;

            // An unresolved type makes the constructor lookup throw; callers in the collection
            // loop catch that and skip the item.
            Type t = GetType(type);
            ConstructorInfo ci = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
            if (ci != null)
                newObj = ci.Invoke(new object[0]);

            // Serializable objects read themselves; any other object is filled from child elements
            // in the loop below.
            if (newObj is IUISerializable)
                ((IUISerializable)newObj).ReadXml(this);
            else
            while (Read())
            {
                if (NodeType == XmlNodeType.Element)
                {
                    try
                    {
                        switch (Name)
                        {
                            // A nested Object element ends reading and returns the current object.
                            case "Object":
                                return newObj;
                            case "Property":
                                ReadAndSetPropertyElement(newObj);
                                break;
                            case "Collection":
                                // A Collection child targets the property named by its Name
                                // attribute and fills it through the list reader.
                                PropertyDescriptor pi = TypeDescriptor.GetProperties(newObj).Find(this["Name"], false);
                                SetProperty(newObj, pi); 
                                break;
                            default:
                                // Any other child sets a property with the element's name; an
                                // unknown name is ignored.
                                SetProperty(newObj, Name); 
                                break;
                        }
                    }
                    catch { }
                }
                else if (NodeType == XmlNodeType.EndElement)
                    break;
            }
            // The new object, or null when the type has no parameterless constructor.
            return newObj;
        }
        #endregion
    }
}
