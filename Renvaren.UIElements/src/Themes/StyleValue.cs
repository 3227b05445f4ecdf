/*
 * Pairs a style property name with its value and saves or restores that pair through the UI reader
 * and writer.
 */
using System;
using System.ComponentModel.Design.Serialization;

namespace Renvaren.UIElements.Themes
{
	internal class StyleValue:IUISerializable
	{
		public string Name;
		public object Value;
		public bool KnownProperty;
		public UIStyledProperty	Property;

		public StyleValue(string name, object value)
		{
			this.Name = name;
			this.Value = value;
			this.Property = null;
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
			Type type = Value.GetType();

			// A nested collection writes its own entries under the given name, without a Property
			// wrapper.
			if(Value is StyleValues)
			{
				((StyleValues)Value).WriteXml(writer, name);
				return;
			}

			// Other self-serializing values are wrapped in a Property element that carries the
			// Name and the value's type.
			IUISerializable iov = Value as IUISerializable;
			if(iov != null)
			{
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", Name);
				writer.WriteAttributeString(type);
				iov.WriteXml(writer, null);
				writer.WriteEndElement();
				return;
			}

			writer.WriteProperty(name, Value, false);
		}

		public virtual void ReadXml(UIReader reader) 
		{
			Property = null;

			// ReadPropertyElement returns the value and fills Name through its out parameter;
			// Property is cleared first.
			Value = reader.ReadPropertyElement(out Name); 
		}

		#endregion
	}
}
