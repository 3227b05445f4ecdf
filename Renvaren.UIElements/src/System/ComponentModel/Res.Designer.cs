using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Renvaren.Controls;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace System.ComponentModel
{
    internal class ConverterItem
    {
        public ObjectToStringDelegate ConvertToString;
        public string Name;
        public ConverterItem(string name, ObjectToStringDelegate toString)
        {
            this.Name = name;
            this.ConvertToString = toString;
        }
    }

    internal class UIWriterHelper : Dictionary<Type, ConverterItem>
    {
        Dictionary<object, string> m_images;

        public UIWriterHelper()
        {
            m_images = new Dictionary<object, string>();

            this.Add(typeof(string), new ConverterItem("Value", new ObjectToStringDelegate(CopyString)));
            this.Add(typeof(Color), new ConverterItem("Color", new ObjectToStringDelegate(TypeConverterEx.ColorToString)));
            this.Add(typeof(System.Drawing.Font), new ConverterItem("Font", new ObjectToStringDelegate(TypeConverterEx.FontToString)));
            this.Add(typeof(System.Drawing.Rectangle), new ConverterItem("Rectangle", new ObjectToStringDelegate(TypeConverterEx.RectangleToString)));
            this.Add(typeof(Renvaren.UIElements.Thickness), new ConverterItem("Thickness", new ObjectToStringDelegate(TypeConverterEx.ThicknessToString)));
            this.Add(typeof(System.Drawing.Point), new ConverterItem("Point", new ObjectToStringDelegate(TypeConverterEx.PointToString)));
            this.Add(typeof(System.Drawing.Size), new ConverterItem("Size", new ObjectToStringDelegate(TypeConverterEx.SizeToString)));
            this.Add(typeof(DateTime), new ConverterItem("DateTime", new ObjectToStringDelegate(TypeConverterEx.DateTimeToString)));
            this.Add(typeof(string[]), new ConverterItem("StringArray", new ObjectToStringDelegate(TypeConverterEx.StringArrayToString)));

            this.Add(typeof(double[]), new ConverterItem("DoubleArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<double>.ToString)));
            this.Add(typeof(int[]), new ConverterItem("IntArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<int>.ToString)));
            this.Add(typeof(uint[]), new ConverterItem("UIntArray", new ObjectToStringDelegate(TypeConverterEx.SerializeArray<uint>.ToString)));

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
            ConverterItem helper;
            if (this.TryGetValue(value.GetType(), out helper))
            {
                return helper.ConvertToString(value);
            }
            else
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
            }
        }

        private string CopyString(object value)
        {
            return (string)value;
        }

        public string WriteImageRef(object value)
        {
            string name;
            if (!m_images.TryGetValue(value, out name))
            {
                name = "ImageRef_" + (m_images.Count + 1).ToString();
                m_images.Add(value, name);
            }
            return name;
        }

        public void WriteImageCollection(UIWriter writer, float X_DPIUnscale, float Y_DPIUnscale)
        {
            if (m_images.Count > 0)
            {
                writer.WriteStartElement("ImageData");

                foreach (KeyValuePair<object, string> entry in m_images)
                {
                    object value = entry.Key;
                    if (value is Image)
                    {
                        WriteImageElement(writer, (Image)value, entry.Value);
                    }
                    else if (value is Icon)
                    {
                        Icon icon = (Icon)value;
                        using (Bitmap bmp = new Bitmap(icon.Width, icon.Height))
                        {
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                g.DrawIcon(icon, 0, 0);
                            }
                            WriteImageElement(writer, bmp, entry.Value);
                        }
                    }
                    else if (value is ImageListEx)
                    {
                        ImageListEx imgList = (ImageListEx)value;
                        Size iz = imgList.ImageSize;
                        iz.Width = (int)(X_DPIUnscale * iz.Width);
                        iz.Height = (int)(Y_DPIUnscale * iz.Height);

                        writer.WriteStartElement("ImageList");
                        writer.WriteAttributeString("Name", entry.Value);
                        writer.WriteAttributeString("ImageSize", string.Format("{0},{1}", iz.Width, iz.Height));
                        for (int i = 0; i < imgList.Images.Count; i++)
                        {
                            WriteImageElement(writer, imgList.Images[i], null);
                        }
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
        }


        void WriteImageElement(UIWriter writer, Image image, string name)
        {
            string base64str;

            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    BitmapEx.SaveEx(image, ms, ImageFormatEx.Png);
                }
                catch
                {
                    return;
                }
                base64str = Convert.ToBase64String(ms.ToArray());
            }

            if (base64str != null)
            {
                writer.WriteStartElement("Image");
                writer.WriteAttributeString("Name", name);
                writer.WriteValue(base64str); //writes Base64 encoded binary
                writer.WriteEndElement();
            }
        }
    }
}
