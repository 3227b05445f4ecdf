/*
 * Holds a theme's seven fonts, which start from Tahoma defaults and can be overwritten from XML.
 * WriteXml uses reflection to find the Font properties and writes one Font element for each
 * non-null value, converted with TypeConverterEx.FontToString. ReadXml reverses this: it parses
 * each Value with TypeConverterEx.ToFont and assigns the font to the property named by the Name
 * attribute. The reader constructor sets the defaults first, so any font the XML leaves out keeps
 * its default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using Renvaren.Drawing;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Themes
{
    /// <summary>
    /// Theme font set with Tahoma defaults, saved and loaded as named Font elements.
    /// </summary>
    internal class Fonts : IUISerializable
    {
        #region Properties
        /// <summary>
        /// The setters are protected, so code outside the class hierarchy cannot replace a font
        /// directly. ReadXml still assigns these properties through PropertyInfo.SetValue.
        /// </summary>
        public System.Drawing.Font Control
        {
            get;
            protected set;
        }

        public System.Drawing.Font LinkLabel
        {
            get;
            protected set;
        }

        public System.Drawing.Font Title
        {
            get;
            protected set;
        }

        public System.Drawing.Font Toolbar
        {
            get;
            protected set;
        }

        public System.Drawing.Font SelectedToolbar
        {
            get;
            protected set;
        }

        public System.Drawing.Font OptionLabel
        {
            get;
            protected set;
        }

        public System.Drawing.Font OptionText
        {
            get;
            protected set;
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Chaining to the parameterless constructor fills in every font before ReadXml overwrites
        /// only the ones it finds.
        /// </summary>
        public Fonts(UIReader reader)
            : this()
        {
            this.ReadXml(reader);
        }

        public Fonts()
        {
            // Sizes are in points, the default unit of this Font constructor.
            const string _DefFace = "Tahoma";
            Control = new System.Drawing.Font(_DefFace, 9f, FontStyle.Regular);
            LinkLabel = new System.Drawing.Font(_DefFace, 9f, FontStyle.Underline);
            Title = new System.Drawing.Font(_DefFace, 12f, FontStyle.Regular);
            Toolbar = new System.Drawing.Font(_DefFace, 8f, FontStyle.Regular);
            SelectedToolbar = new System.Drawing.Font(_DefFace, 8f, FontStyle.Bold);
            // These fonts share their instances with Control and Title, and loading replaces the
            // property references rather than the fonts themselves.
            OptionLabel = Control;
            OptionText = Title;
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Writes each public non-null Font property, named with its "get_" prefix removed.
        /// </summary>
        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteStartElement(name);
            foreach (PropertyInfo prop in this.GetType().GetProperties())
            {
                // The type has to match exactly, so a property whose type derives from Font would
                // not be written.
                if (prop.PropertyType == typeof(Font)) //ignore other PreferedEmptySize, GradientDirection...
                {
                    MethodInfo getter = prop.GetGetMethod();
                    if (getter != null)
                    {
                        // These properties take no index, so a null index array is passed.
                        object[] idx = null;
                        Font f = prop.GetValue(this, idx) as Font;
                        if (f != null)
                        {
                            string getterName = getter.Name;

                            writer.WriteStartElement("Font");
                            // Removing the four-character prefix turns get_Title into Title, and
                            // ReadXml looks up that same name with GetProperty.
                            writer.WriteAttributeString("Name", getterName.Substring(4));
                            writer.WriteAttributeString("Value", TypeConverterEx.FontToString(f));
                            writer.WriteEndElement();
                        }
                    }
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads Font elements until the first end tag. Unknown names and values that do not parse
        /// are skipped.
        /// </summary>
        public void ReadXml(UIReader reader)
        {
            Dictionary<string, object> stockObjects = reader.StockObjects;

            object fObj;
            Type thisType = this.GetType();
            // Font elements are written with attributes only, so they close as empty elements and
            // produce no EndElement node. The first end tag the loop meets therefore belongs to
            // the enclosing element.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "Font")
                    {
                        fObj = TypeConverterEx.ToFont(reader["Value"]);
                        // A value that does not parse leaves the current font unchanged.
                        if (fObj != null)
                        {
                            PropertyInfo prop = thisType.GetProperty(reader["Name"]);
                            if (prop != null)
                            {
                                object[] idx = null;
                                prop.SetValue(this, fObj, idx);
                            }
                        }
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }
        #endregion
        #region Default appearances
        /// <summary>
        /// The shared default set is built once, when the type is initialized, with the values from
        /// the parameterless constructor.
        /// </summary>
        public static readonly Fonts Default = new Fonts();
        #endregion
    }
}
