/*
 * Writes a serialisable object tree as indented XML under a root element with the screen DPI.
 * Objects write themselves through WriteXml or through cached property descriptions. Values pass
 * through a shared converter table. Images are only referenced by generated names while the tree
 * is written, and Save then appends one ImageData block holding each referenced image. Save clears
 * that image list first, so one writer can save several documents, each numbering its images from
 * ImageRef_1.
 */
using System;
using System.Xml;
using System.IO;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.Controls;
using System.Collections.Generic;
using System.ComponentModel;

namespace Renvaren.UIElements
{
    public class UIWriter : XmlTextWriter
    {
        //for serializing HelperData for ToString() and WriteImageRef() methods
        internal UIWriterHelper m_helper = new UIWriterHelper();

        /// <summary>
        /// Ratio from the current DPI back to 96, e.g. 192 DPI gives 0.5.
        /// </summary>
        internal float X_DPIUnscale = 96f / GraphicsEx.CurrentDpi.Width;
        internal float Y_DPIUnscale = 96f / GraphicsEx.CurrentDpi.Height;

        private PropertyCacheCollection m_propertiesCache = new PropertyCacheCollection();

        public UIWriter(TextWriter w)
            : base(w)
        { }

        public UIWriter(Stream w, System.Text.Encoding encoding)
            : base(w, encoding)
        { }


        public UIWriter(string filename, System.Text.Encoding encoding)
            : base(filename, encoding)
        { }

        protected override void Dispose(bool disposing)
        {
            // Cached attribute and element lists are emptied before the cache itself. Afterwards
            // the cache is null, so the writer cannot look up properties any more.
            if (disposing && m_propertiesCache != null)
            {
                foreach (KeyValuePair<Type, PropertyCache> pair in m_propertiesCache)
                {
                    pair.Value.XmlAttributes.Clear();
                    pair.Value.XmlElements.Clear();
                }
                m_propertiesCache.Clear();
            }
            m_propertiesCache = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// A convenience method to save an element to a file
        /// </summary>
        /// <param name="element"></param>
        /// <param name="filepath"></param>
        public static void Save(IUISerializable element, string filepath)
        {
            MemoryStream ms = null;
            if (null == (ms = new System.IO.MemoryStream()))
            {
                throw new OutOfMemoryException();
            }

            // Serialising into memory first means the file is created only after Save(element)
            // returns. An exception leaves any existing file untouched.
            using (UIWriter writer = new UIWriter(ms, System.Text.Encoding.UTF8))
            {
                writer.Save(element);
                using (FileStream fs = System.IO.File.Open(filepath, System.IO.FileMode.Create))
                {
                    ms.WriteTo(fs);
                    fs.Close();
                }
            }
        }

        public void Save(IUISerializable element)
        {
            Formatting = Formatting.Indented;
            Size dpi = GraphicsEx.CurrentDpi;

            // Image names are counted from the list size, so clearing it restarts the numbering at
            // ImageRef_1 for this document.
            m_helper.ClearImageList();

            WriteStartDocument();
            WriteStartElement("Renvaren.UIElements");
            float x_factor = 1, y_factor = 1;

            // Example attribute: DPI="96,96" on a standard screen.
            WriteAttributeString("DPI", string.Format("{0},{1}", dpi.Width, dpi.Height));
            element.WriteXml(this, null);

            // This must follow element.WriteXml, because writing the tree is what collects the
            // referenced images.
            m_helper.WriteImageCollection(this, x_factor, y_factor);

            WriteEndElement();
            WriteEndDocument();
            Flush();
        }

        internal PropertyCache GetProperties(object parent)
        {
            return m_propertiesCache.Get(parent);
        }
        
        public void WriteProperties(string elementName, object data, bool bWriteType)
        { 
            // If no property description is cached for the object, nothing is written.
            PropertyCache properties = m_propertiesCache.Get(data);
            if (properties != null)
            {
                properties.Write(this, data, elementName, bWriteType);
            }
        }


        internal void WriteAttributeObject(string name, object value)
        {
            string strValue = m_helper.ToString(value);
            WriteAttributeString(name, strValue);
        }

        internal void WriteAttributeString(Type type)
        {
            // Module names are compared in lower case, e.g. a module file name beginning with
            // renvaren.uielements. matches the first branch.
            string renvaren_namespace = type.Assembly.ManifestModule.Name.ToLower();
            if (renvaren_namespace.StartsWith("renvaren.uielements."))
            {
                // Types from the two recognised module families are written with a shortened full
                // name and no Assembly attribute.
                WriteAttributeString("Type", type.FullName.Substring(17));
            }
            else
                if (renvaren_namespace.StartsWith("renvaren.uicharts."))
                {
                    WriteAttributeString("Type", type.FullName.Substring(15));
                }
                else
                {
                    //third party controls, e.g. derived from UILabel in a different namespace
                    //the rest of the type name must be specified if not supported
                    WriteAttributeString("Type", type.FullName);
                    // Other types also need their assembly name so the reader can locate them.
                    WriteAttributeString("Assembly", type.Assembly.GetName().Name);
                }
        }

        internal void WriteProperty(string name, object value, bool bIsReadOnlyProperty)
        {
            // Objects that serialise themselves take priority over the converter table and
            // collection handling.
            IUISerializable ser = value as IUISerializable;
            if (ser != null)
            {
                ser.WriteXml(this, name);
            }
            else
            {
                ConverterItem helper;
                // The lookup uses the exact runtime type, so subclasses of registered types fall
                // through to the later branches. The value must not be null, because GetType is
                // called on it.
                if (m_helper.TryGetValue(value.GetType(), out helper))
                {
                    WriteStartElement("Property");
                    WriteAttributeString("Name", name);
                    WriteAttributeString(helper.Name, helper.ConvertToString(value));
                    WriteEndElement();
                }
                else if ((value is System.Collections.IEnumerable) && !(value.GetType().IsArray) && !(value is System.String))//string is IEnumerable too!
                {
                    // A type attribute is written only for properties that can be set, because
                    // read-only collections are filled in place rather than created.
                    WriteCollection((System.Collections.IEnumerable)value, name, "Item", !bIsReadOnlyProperty);
                }
                else
                {
                    WriteStartElement("Property");
                    WriteAttributeString("Name", name);
                    string strValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
                    WriteAttributeString("Value", strValue);
                    WriteEndElement();
                }
            }
        }

        internal void WriteCollection(System.Collections.IEnumerable lst, string collectionName, string itemName, bool bWriteType)
        {
            // Arrays are never written here, and an empty collection produces no element at all,
            // not even the collection element.
            if (!(lst.GetType().IsArray))
            {
                System.Collections.IEnumerator enumerator = lst.GetEnumerator();
                if (enumerator != null)
                {
                    enumerator.Reset();
                    if (enumerator.MoveNext())
                    {
                        object data = enumerator.Current;

                        //if collectionName != null, this element has already been written
                        if (collectionName != null)
                            WriteStartElement(collectionName);

                        if (bWriteType)
                        {
                            WriteAttributeString(lst.GetType());
                        }
                        // The first item decides the branch for every item. This assumes a
                        // collection whose first item is IUISerializable holds only such items.
                        if ((data is IUISerializable))
                        {
                            do
                            {
                                IUISerializable item = enumerator.Current as IUISerializable;
                                item.WriteXml(this, itemName);
                            } while (enumerator.MoveNext());
                        }
                        else
                        {
                            do
                            {
                                data = enumerator.Current;
                                // Null items are skipped in this branch. Each other item records
                                // its own runtime type, so mixed item types can be read back.
                                if (data != null)
                                {
                                    PropertyCache properties = m_propertiesCache.Get(data);

                                    WriteStartElement(itemName);
                                    WriteAttributeString(data.GetType());

                                    properties.Write(this, data, null, true);

                                    WriteEndElement();
                                }
                            } while (enumerator.MoveNext());
                        }
                        if (collectionName != null)
                            WriteEndElement();
                    }
                }
            }
        }

        internal void Write(Bitmap image)
        {
            // The attribute holds only a generated reference name such as ImageRef_1. The same
            // image object always gets the same name, and the pixel data is written later by Save.
            WriteAttributeString("Source", m_helper.WriteImageRef(image));
           
        }

        internal void Write(Image image)
        {
            WriteAttributeString("Source", m_helper.WriteImageRef(image));
        }

        internal void Write(ImageListEx image)
        {
            // An image list is referenced in the same way, but under the ImageList attribute.
            WriteAttributeString("ImageList", m_helper.WriteImageRef(image));
        }
    }
}
