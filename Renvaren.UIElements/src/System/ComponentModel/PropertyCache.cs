/*
 * Serializes an object's properties through a UIWriter, using property lists built once per
 * runtime type. PropertyCacheCollection.Get wraps each descriptor of the type in a
 * CustomPropertyDescriptor and sorts it into XmlAttributes (marked with XmlAttributeAttribute) or
 * XmlElements (the rest), dropping hidden and XmlIgnore-marked ones. Write and WriteAttributes
 * emit only values whose ShouldSerializeValue is true, while WriteAll emits every non-null value.
 * In each write method the attribute list is written before the element list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Reflection;
using Renvaren.UIElements;

namespace System.ComponentModel
{
	#region PropertyCache

	internal class PropertyCache
	{
		//Internal
		internal bool WriteAttributes(UIWriter writer, object data)
		{
			PropertyDescriptor pi;
			// Becomes true once any attribute is written, so the caller learns whether anything
			// was added.
			bool bValue = false;
			int count = XmlAttributes.Count;
			for (int i = 0; i < count; i++)
			{
				pi = XmlAttributes[i];
				if (pi.ShouldSerializeValue(data))
				{
					object value = pi.GetValue(data);
					if (value != null)
					{
						writer.WriteAttributeObject(pi.Name, value);
						bValue = true;
					}
				}
			}
			return bValue;
		}
		//Public
		public PropertyDescriptorCollection XmlAttributes = new PropertyDescriptorCollection(null);
		/// <summary>
		/// Both lists are filled by PropertyCacheCollection.Get; properties in this one go through
		/// WriteProperty, which also receives IsReadOnly.
		/// </summary>
		public PropertyDescriptorCollection XmlElements = new PropertyDescriptorCollection(null);

		public void Write(UIWriter writer, object data, string elementName, bool bWriteType)
		{
			PropertyDescriptor pi;
			// A null elementName makes b start true, so no start or end element is written and the
			// properties go into whatever element the writer already has open.
			bool b = (elementName == null);
			object value;
			int countAttr = XmlAttributes.Count;
			int countElems = XmlElements.Count;
			for (int i = 0; i < countAttr; i++)
			{
				pi = XmlAttributes[i];
				if (pi.ShouldSerializeValue(data))
				{
					value = pi.GetValue(data);
					if (value != null)
					{
						// The start element, and the type attribute when bWriteType is set, are
						// written only at the first non-null value, so an object with nothing to
						// serialize produces no element at all.
						if (!b)
						{
							b = true;
							writer.WriteStartElement(elementName);
							if (bWriteType)
							{
								writer.WriteAttributeString(data.GetType());
							}
						}
						writer.WriteAttributeObject(pi.Name, value);
					}
				}
			}

			for (int i = 0; i < countElems; i++)
			{
				pi = XmlElements[i];
				if (pi.ShouldSerializeValue(data))
				{
					value = pi.GetValue(data);
					if (value != null)
					{
						if (!b)
						{
							b = true;
							writer.WriteStartElement(elementName);
							if (bWriteType)
							{
								writer.WriteAttributeString(data.GetType());
							}
						}
						writer.WriteProperty(pi.Name, value, pi.IsReadOnly);
					}
				}
 			}
			// Closes only an element this call opened; b is also true when elementName was null.
			if ((b) && (elementName != null))
			{
				writer.WriteEndElement();
			}
		}

		internal void WriteAll(UIWriter writer, object data, string elementName, bool bWriteType)
		{
			PropertyDescriptor pi;
			object value;
			int countAttr = XmlAttributes.Count;
			int countElems = XmlElements.Count;
			// Unlike Write, the element is opened unconditionally, so an object with no non-null
			// values still gives an empty element.
			if (elementName != null)
			{
				writer.WriteStartElement(elementName);
				if (bWriteType)
				{
					writer.WriteAttributeString(data.GetType());
				}
			}

			for (int i = 0; i < countAttr; i++)
			{
				pi = XmlAttributes[i];
				// ShouldSerializeValue is not consulted here, so default values are written too;
				// only nulls are skipped.
				value = pi.GetValue(data);
				if (value != null)
				{
					writer.WriteAttributeObject(pi.Name, value);
				}
			}

			for (int i = 0; i < countElems; i++)
			{
				pi = XmlElements[i];
				value = pi.GetValue(data);
				if (value != null)
				{
					writer.WriteProperty(pi.Name, value, pi.IsReadOnly);
				}
 			}
			if (elementName != null)
			{
				writer.WriteEndElement();
			}
		}
		
	}
	#endregion

	#region PropertyCacheCollection

	internal class PropertyCacheCollection : Dictionary<Type, PropertyCache>
	{
		public PropertyCache Get(object data)
		{
			PropertyCache pc = null;
			Type type = data.GetType();
			// Lists are built once per runtime type and reused on later calls; a null data throws
			// at GetType.
			if (!TryGetValue(type, out pc))
			{
				PropertyDescriptorCollection ps = TypeDescriptor.GetProperties(type);
				pc = new PropertyCache();
				PropertyDescriptor pi;
				CustomPropertyDescriptor deco;
				foreach (PropertyDescriptor itr in ps)
				{
					pi = itr;
					deco = new CustomPropertyDescriptor(pi);
					// Hidden properties are skipped, and so is a name already in XmlElements,
					// keeping the first descriptor of that name.
					if (deco.SerializationVisibility != DesignerSerializationVisibility.Hidden && pc.XmlElements[pi.Name] == null)
					{
						//Try to find attrributes
						bool bAttribute = false;
						bool bIgnore = false;
							
						foreach (Attribute attr in deco.Attributes)
						{
							if (attr is XmlAttributeAttribute)
							{
								bAttribute = true;
							}
							else if (attr is XmlIgnoreAttribute)
							{
								bIgnore = true;
								// XmlIgnore wins over XmlAttribute, so the scan can stop here.
								break;
							}
						}
						if(!bIgnore)
						{
							if (bAttribute)
							{
								pc.XmlAttributes.Add(deco);
							}
							else
							{
								pc.XmlElements.Add(deco);
							}
						}
					}
				}
				base[type] = pc;
			}
			return pc;
		}
	}
	#endregion
}
