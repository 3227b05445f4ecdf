/*
 * Holds one named style value and writes it to or reads it from the UI XML stream. WriteXml
 * chooses the form by the value's type: nested StyleValues write themselves, IUISerializable
 * values go inside a Property element carrying the Name and a type attribute, and other values are
 * written as a plain property. ReadXml reloads Name and Value from one property element and clears
 * Property.
 */
using System;

namespace Renvaren.UIElements.Themes
{
    internal class StyleValue : IUISerializable
    {
        public string Name;
        public object Value;
        public bool KnownProperty;
        public UIStyledProperty Property;

        public StyleValue(string name, object value)
        {
            Name = name;
            Value = value;
            Property = null;
        }

        public StyleValue(UIReader reader)
        {
            ReadXml(reader);
        }

        #region IUISerializable Members

        public virtual void WriteXml(UIWriter writer, string name)
        {
            // A null value has nothing to write; WriteProperty below would throw on it.
            if (Value == null)
                return;
            Type valueType = Value.GetType();
            // Nested and plain values are written under the name argument; only the Property
            // element below uses the Name field.
            if (Value is StyleValues)
            {
                ((StyleValues)Value).WriteXml(writer, name);
            }
            else
            {
                IUISerializable iser = Value as IUISerializable;
                if (iser != null)
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("Name", Name);
                    writer.WriteAttributeString(valueType);
                    iser.WriteXml(writer, null);
                    writer.WriteEndElement();
                }
                else
                {
                    // standard property
                    writer.WriteProperty(name, Value, false);
                }
            }
        }

        public virtual void ReadXml(UIReader reader)
        {
            Property = null;
            Value = reader.ReadPropertyElement(out Name);
        }

        #endregion
    }
}
