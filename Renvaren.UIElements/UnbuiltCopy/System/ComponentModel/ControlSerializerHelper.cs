/*
 * Serializes property values to strings by looking up a converter for the value's exact runtime
 * type, and falls back to invariant-culture formatting when no converter is registered. Image-like
 * values are not written inline. WriteImageRef hands out a reference name and remembers the
 * object, and WriteImageCollection later writes each remembered object as base64 PNG data under
 * one "ImageData" element. The image map is state shared across calls, so references must be
 * collected before the collection is written. ClearImageList resets both the map and the
 * numbering.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using Renvaren.UIElements;
using Renvaren.Controls;
using Renvaren.Drawing;


namespace System.ComponentModel
{
	/// <summary>
	/// Pairs a type label with the delegate that turns a value of that type into text.
	/// </summary>
	internal class ConverterItem
	{
		public ObjectToStringDelegate ConvertToString;
		public string Name;

		public ConverterItem(string name, ObjectToStringDelegate toString)
		{
			Name = name;
			ConvertToString = toString;
		}
	}

	internal class UIWriterHelper : Dictionary<Type, ConverterItem>
	{
		/// <summary>
		/// Maps each image object seen by WriteImageRef to its reference name, so a repeated object
		/// reuses its name.
		/// </summary>
		Dictionary<object, string> m_images;

		public UIWriterHelper()
		{
			m_images = new Dictionary<object, string>();

            this.Add(typeof(string), new ConverterItem("Value", new ObjectToStringDelegate(CopyString)));
            this.Add(typeof(Color), new ConverterItem("Color", new ObjectToStringDelegate(TypeConverterEx.ColorToString)));
            this.Add(typeof(Font), new ConverterItem("Font", new ObjectToStringDelegate(TypeConverterEx.FontToString)));
            this.Add(typeof(Rectangle), new ConverterItem("Rectangle", new ObjectToStringDelegate(TypeConverterEx.RectangleToString)));
            this.Add(typeof(Thickness), new ConverterItem("Thickness", new ObjectToStringDelegate(TypeConverterEx.ThicknessToString)));
            this.Add(typeof(Point), new ConverterItem("Point", new ObjectToStringDelegate(TypeConverterEx.PointToString)));
            this.Add(typeof(Size), new ConverterItem("Size", new ObjectToStringDelegate(TypeConverterEx.SizeToString)));
            this.Add(typeof(DateTime), new ConverterItem("DateTime", new ObjectToStringDelegate(TypeConverterEx.DateTimeToString)));
            this.Add(typeof(string[]), new ConverterItem("StringArray", new ObjectToStringDelegate(TypeConverterEx.StringArrayToString)));
            this.Add(typeof(double[]), new ConverterItem("DoubleArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<double>.ToString)));
            this.Add(typeof(int[]), new ConverterItem("IntArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<int>.ToString)));
            this.Add(typeof(uint[]), new ConverterItem("UIntArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<uint>.ToString)));
            // Image types yield a reference name rather than their content, and their pixel data
            // is written later by WriteImageCollection. Bitmap needs its own entry because the
            // lookup matches the exact runtime type, not base classes.
            this.Add(typeof(Icon), new ConverterItem("Icon", new ObjectToStringDelegate(WriteImageRef)));
            this.Add(typeof(Image), new ConverterItem("Image", new ObjectToStringDelegate(WriteImageRef)));
            this.Add(typeof(Bitmap), new ConverterItem("Bitmap", new ObjectToStringDelegate(WriteImageRef)));
		}

		public void ClearImageList()
		{
			m_images.Clear();
		}

		public string ToString(object value)
		{
			ConverterItem item;
			// Lookup is by exact type, so a value whose type is not registered, such as an int or
			// an enum, goes through string.Format with the invariant culture. For example, 1.5
			// becomes "1.5" whatever the locale. The value must not be null, since GetType is
			// called on it.
			if (this.TryGetValue(value.GetType(), out item))
				return item.ConvertToString(value);
			else
				return string.Format(CultureInfo.InvariantCulture, "{0}", value);
	
		}

		string CopyString(object value)
		{
			return (string)value;
		}

        public string WriteImageRef(object value)
        {
            string imageRef;
            if (!m_images.TryGetValue(value, out imageRef))
            {
                // Names are numbered from the current count. The first new object gets
                // "ImageRef_1" and the second "ImageRef_2", and after ClearImageList the numbering
                // restarts at 1.
                imageRef = "ImageRef_" + (m_images.Count + 1).ToString();
                m_images.Add(value, imageRef);
            }
			return imageRef;
        }

        /// <summary>
        /// Writes nothing when no references were handed out. The scale factors apply only to an
        /// image list's ImageSize attribute, not to the pixel data.
        /// </summary>
        public void WriteImageCollection(UIWriter writer, float X_DPIUnscale, float Y_DPIUnscale)
        {
			if (m_images.Count > 0)
			{
                writer.WriteStartElement("ImageData");

                foreach (KeyValuePair<object, string> image in m_images)
                {
                    object o = image.Key;
                    if (o is Image)
    					WriteImageElement(writer, (Image) o, image.Value);
                    else if (o is Icon)
                    {
                        using (Bitmap bmp = ((Icon)o).ToBitmap())
                            WriteImageElement(writer, bmp, image.Value);
                    }
                    else if( o is ImageListEx )
                    {
                        ImageListEx imgList = (ImageListEx)o;
                        Size size = imgList.ImageSize;
                        // Casting truncates the scaled size. A width of 32 with factor 0.75 gives
                        // 24, and 25 with 0.5 gives 12.
                        size.Width = (int)(X_DPIUnscale * size.Width);
                        size.Height = (int)(Y_DPIUnscale * size.Height);
                        writer.WriteStartElement("ImageList");
                        writer.WriteAttributeString("Name", image.Value);
                        writer.WriteAttributeString("ImageSize", string.Format("{0},{1}", size.Width, size.Height));
                        // List images are written in list order without names, so their position
                        // inside the ImageList element identifies them.
                        for (int i = 0; i < imgList.Images.Count; ++i)
                            WriteImageElement(writer, imgList.Images[i], null );
                        writer.WriteEndElement();
                    }
                }
				writer.WriteEndElement();
			}
		}

		private void WriteImageElement(UIWriter writer, Image image, string name)
        {
			string base64;
			using (MemoryStream stream = new MemoryStream())
			{
			    try 
			    {
				    // Every image is encoded as PNG whatever its source format, then the buffer is
				    // base64-encoded.
				    BitmapEx.SaveEx(image, stream, ImageFormatEx.Png);
			    }
			    catch
			    {
				    // Failed to save image in PNG format
				    return;
			    }
			    base64 = Convert.ToBase64String(stream.ToArray());
            }
			
			if (base64 != null)
			{
				//Do not omit the 'image' element, even if 'base64' string is empty (probably invalid image)
				//because the index of this element is also the index of the image in the imagelist

				writer.WriteStartElement("Image");
				writer.WriteAttributeString("Name", name);
                writer.WriteValue(base64); 
				writer.WriteEndElement();
			}
		}
	}
}
