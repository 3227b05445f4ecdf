/*
 * Builds, once per runtime type, the component-model properties to serialize, split into values
 * written as XML attributes and values written as child elements, and writes an object's values
 * through a UIWriter. Get fills and stores the split on the first request for a type and returns
 * the stored instance afterwards. WriteAttributes, Write and WriteAll read the two lists and
 * always emit attributes before child elements.
 */
using System;

namespace System.ComponentModel
{
	internal class PropertyCacheCollection : System.Collections.Generic.Dictionary<Type, PropertyCache>
	{
		public PropertyCache Get(object data)
		{
			PropertyCache cache = null;
			// data must not be null, because GetType is called on it.
			Type type = data.GetType();
			if (!TryGetValue(type, out cache))
			{
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(type);
				cache = new PropertyCache();
				foreach (PropertyDescriptor descriptor in properties)
				{
					CustomPropertyDescriptor cProp = new CustomPropertyDescriptor(descriptor);
					// Designer-hidden properties are dropped, as is a name already in the element
					// list; only the element list is checked for duplicates.
					if (cProp.SerializationVisibility == DesignerSerializationVisibility.Hidden || cache.XmlElements[descriptor.Name] != null)
						continue;
					// determine which property are attributes
					bool bAttribute = false;
					bool bIgnore = false;
					// XmlIgnore wins over XmlAttribute whatever their order, since bIgnore is
					// checked first after the loop.
					foreach (Attribute a in cProp.Attributes)
					{
						if (a is System.Xml.Serialization.XmlAttributeAttribute)
						{
							bAttribute = true;
							continue;
						}
						if (a is System.Xml.Serialization.XmlIgnoreAttribute)
						{
							bIgnore = true;
							break;
						}
					}
					if (bIgnore) continue;
					if (bAttribute) cache.XmlAttributes.Add(cProp);
					else cache.XmlElements.Add(cProp);
				}
				// Empty caches are stored too, so a type without serializable properties is not
				// scanned again.
				base[type] = cache;
			}
			return cache;
		}
	}

	internal class PropertyCache
	{
		/// <summary>
		/// The caller must already have opened the element. The result is true if at least one
		/// non-null attribute was written.
		/// </summary>
		internal bool WriteAttributes(Renvaren.UIElements.UIWriter writer, object data)
		{
			PropertyDescriptor prop;
			object value;
			bool bWritten = false;
			for (int i = 0, count = XmlAttributes.Count; i < count; ++i)
			{
				prop = XmlAttributes[i];
				if (prop.ShouldSerializeValue(data))
				{
					value = prop.GetValue(data);
					if (value != null)
					{
						writer.WriteAttributeObject(prop.Name, value);
						bWritten = true;
					}
				}
			}
			return bWritten;
		}
		public void Write(Renvaren.UIElements.UIWriter writer, object data, string elementName, bool bWriteType)
		{
			PropertyDescriptor prop;
			// A null elementName means the caller owns an open element. Values go into it, and it
			// is not closed here.
			bool created = elementName == null;
			object value;
			int countAtt = XmlAttributes.Count;
			int countEl = XmlElements.Count;
			for (int i = 0; i < countAtt; ++i)
			{
				prop = XmlAttributes[i];
				if (prop.ShouldSerializeValue(data))
				{
					value = prop.GetValue(data);
					if (value != null)
					{
						// The element is opened lazily at the first non-null value. An object
						// whose values are all default or null therefore produces no element at
						// all.
						if (!created)
						{
							created = true;
							writer.WriteStartElement(elementName);
							if(bWriteType) writer.WriteAttributeString(data.GetType());
						}
						writer.WriteAttributeObject(prop.Name, value);
					}
				}
			}
			for (int i = 0; i < countEl; ++i)
			{
				prop = XmlElements[i];
				if (prop.ShouldSerializeValue(data))
				{
					value = prop.GetValue(data);
					if (value != null)
					{
						if (!created)
						{
							created = true;
							writer.WriteStartElement(elementName);
							if (bWriteType) writer.WriteAttributeString(data.GetType());
						}
						writer.WriteProperty(prop.Name, value, prop.IsReadOnly);
					}
				}
			}
			// Closing only when this call opened its own element keeps start and end tags
			// balanced.
			if (created && elementName != null) writer.WriteEndElement();
		}
		/// <summary>
		/// Unlike Write, ShouldSerializeValue is ignored: every non-null value is written, and a
		/// named element is opened even when it stays empty.
		/// </summary>
		internal void WriteAll(Renvaren.UIElements.UIWriter writer, object data, string elementName, bool bWriteType)
		{
			PropertyDescriptor prop;
			object value;
			int countAtt = XmlAttributes.Count;
			int countEl = XmlElements.Count;
			if (elementName != null)
			{
				writer.WriteStartElement(elementName);
				if (bWriteType) writer.WriteAttributeString(data.GetType());
			}
			for (int i = 0; i < countAtt; ++i)
			{
				prop = XmlAttributes[i];
				value = prop.GetValue(data);
				if (value != null)
					writer.WriteAttributeObject(prop.Name, value);
			}
			for (int i = 0; i < countEl; ++i)
			{
				prop = XmlElements[i];
				value = prop.GetValue(data);
				if (value != null)
					writer.WriteProperty(prop.Name, value, prop.IsReadOnly);
			}
			if (elementName != null) writer.WriteEndElement();
		}
		/// <summary>
		/// The array constructor yields an empty collection that is not read-only, so Get can Add
		/// to it.
		/// </summary>
		public PropertyDescriptorCollection XmlAttributes = new PropertyDescriptorCollection((PropertyDescriptor[])null);
		public PropertyDescriptorCollection XmlElements = new PropertyDescriptorCollection((PropertyDescriptor[])null);
	}
}
