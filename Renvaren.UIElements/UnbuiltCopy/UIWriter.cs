namespace Renvaren.UIElements
{
	using System;
	using System.Xml;
	using System.IO;
	using System.Reflection;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Text;
	using Renvaren.Controls;

	#region UIWriter
	public class UIWriter : XmlTextWriter
	{
		internal UIWriterHelper m_helper = new UIWriterHelper();
		/// <summary>
		/// This is the factor for converting to 96 DPI. At 120 DPI it gives 96/120 = 0.8.
		/// </summary>
		internal float X_DPIUnscale = 96.0F / Renvaren.Drawing.GraphicsEx.CurrentDpi.Width;
		internal float Y_DPIUnscale = 96.0F / Renvaren.Drawing.GraphicsEx.CurrentDpi.Height;
		PropertyCacheCollection m_propertiesCache = new PropertyCacheCollection();

		#region Constructors
		/// <summary>
		/// Use this constructor to write designer files 
		/// </summary>
		/// <param name="w">Destination</param>
		public UIWriter(TextWriter w) : base(w) {}

		/// <summary>
		/// Use this constructor to write designer files 
		/// </summary>
		/// <param name="w">Destination</param>
		public UIWriter(Stream w, Encoding encoding) : base(w, encoding) {}

		/// <summary>
		/// Use this constructor to write designer files 
		/// </summary>
		/// <param name="filename">destination path</param>
		public UIWriter(string filename, Encoding encoding) : base(filename, encoding) { }
		#endregion

		/// <summary>
		/// Releases the property cache and the underlying writer
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_propertiesCache != null)
			{
				foreach (KeyValuePair<Type, PropertyCache> pair in m_propertiesCache)
				{
					pair.Value.XmlAttributes.Clear();
					pair.Value.XmlElements.Clear();
				}

				m_propertiesCache.Clear();
			}

			// After disposal the cache is null, so no further writes may go through this instance.
			this.m_propertiesCache = null;
			base.Dispose(disposing);
		}

		#region Save
		/// <summary>
		/// Saves the control to a file
		/// </summary>
		public static void Save(IUISerializable element, string filepath)
		{
			MemoryStream ms = null;
			if ((ms = new MemoryStream()) == null)
			{
				throw (new OutOfMemoryException());
			}

			using (UIWriter uiw = new UIWriter(ms, System.Text.Encoding.UTF8))
			{
				uiw.Save(element);

				// The file is created only after the whole document has been built in memory. If
				// serialization throws, an existing file is neither truncated nor overwritten.
				using (FileStream fileStream = File.Open(filepath, FileMode.Create))
				{
					ms.WriteTo(fileStream);
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Saves the control to a file
		/// </summary>
		public void Save(IUISerializable element)
		{
			base.Formatting = System.Xml.Formatting.Indented;

			Size dpibefore = Renvaren.Drawing.GraphicsEx.CurrentDpi;

			//Save main element (UIControl, icon library, datasetProperty, ...)
			this.m_helper.ClearImageList();
			this.WriteStartDocument();
			base.WriteStartElement("Renvaren.UIElements");

			float x_scale = 1;
			float y_scale = 1;

			// This records the DPI at save time, for example "120,120" at 125% scaling.
			base.WriteAttributeString("DPI", string.Format("{0},{1}", dpibefore.Width, dpibefore.Height));
			element.WriteXml(this, null);

			//Save image list...
			this.m_helper.WriteImageCollection(this, x_scale, y_scale);

			this.WriteEndElement();
			this.WriteEndDocument();
			this.Flush();
		}
		#endregion

		#region Methods - PropertiesCache
		internal PropertyCache GetProperties(object parent)
		{
			return this.m_propertiesCache.Get(parent);
		}
		#endregion

		#region WriteProperties
		/// <summary>
		/// Write properties of the control
		/// </summary>
		public void WriteProperties(string elementName, object data, bool bWriteType)
		{
			PropertyCache p = m_propertiesCache.Get(data);
			if (p != null)
			{
				p.Write(this, data, elementName, bWriteType);
			}
		}
		#endregion

		#region WriteAttributeObject
		internal void WriteAttributeObject(string name, object value)
		{
			string s = m_helper.ToString(value);
			base.WriteAttributeString(name, s);
		} 
		#endregion

		#region Write AttributeString with Type
		/// <summary>
		/// Writes "Type" attribute 
		/// </summary>
		/// <param name="type"></param>
		internal void WriteAttributeString(Type type)
		{
			string moduleName = type.Assembly.ManifestModule.Name.ToLower();

			// Names are compared in lower case. Types from the two built-in modules lose their
			// namespace and its dot, so "Renvaren.UIElements.Button" is written as "Button". Any
			// other type also gets an Assembly attribute so the reader can locate it.
			if (moduleName.StartsWith("renvaren.uielements."))
			{
				base.WriteAttributeString("Type", type.FullName.Substring("Renvaren.UIElements".Length + 1));
			}
			else if (moduleName.StartsWith("renvaren.uicharts."))
			{
				base.WriteAttributeString("Type", type.FullName.Substring("Renvaren.UICharts".Length + 1));
			}
			else
			{
				base.WriteAttributeString("Type", type.FullName);
				base.WriteAttributeString("Assembly", type.Assembly.GetName().Name);
			}
		}
		#endregion

		#region Write property value
		/// <summary>
		/// Writes property value
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		internal void WriteProperty(string name, object value, bool bIsReadOnlyProperty)
		{
			// The order matters. Self-serializing objects come first, then registered converters,
			// then collections. A non-serializable value must not be null, because GetType is
			// called on it.
			if (value is IUISerializable)
			{
				((IUISerializable)value).WriteXml(this, name);
			}
			else if (this.m_helper.TryGetValue(value.GetType(), out ConverterItem item))
			{
				base.WriteStartElement("Property");
				base.WriteAttributeString("Name", name);
				base.WriteAttributeString(item.Name, item.ConvertToString(value));
				this.WriteEndElement();
			}
			else if (value is IEnumerable && !value.GetType().IsArray && value is string == false)
			{
				//Only this type of collection are supported => Array List
				this.WriteCollection((IEnumerable)value, name, "Item", !bIsReadOnlyProperty);
			}
			else
			{
				base.WriteStartElement("Property");
				base.WriteAttributeString("Name", name);
				// The invariant culture keeps the output independent of the machine's locale, so
				// 1.5 is written with a dot and never a comma.
				string s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", value);
				base.WriteAttributeString("Value", s);
				this.WriteEndElement();
			}
		}
		#endregion

		#region Write collection
		/// <summary>
		/// Writes collection 
		/// </summary>
		/// <param name="lst"></param>
		/// <param name="collectionName"></param>
		/// <param name="bWriteType"></param>
		internal void WriteCollection(IEnumerable lst, string collectionName, string itemName, bool bWriteType)
		{
			// Arrays write nothing here. An empty collection writes nothing either, not even the
			// wrapper element.
			if (!lst.GetType().IsArray)
			{
				IEnumerator enumer = lst.GetEnumerator();
				if (enumer != null)
				{
					enumer.Reset();
					if (enumer.MoveNext())
					{
						object o = enumer.Current;
						if (collectionName != null)
						{
							base.WriteStartElement(collectionName);
						}

						// When collectionName is null, this Type attribute lands on whichever
						// element is already open.
						if (bWriteType)
						{
							WriteAttributeString(lst.GetType());
						}

						// The first item decides the path for the whole collection. If it is
						// IUISerializable, every later item is cast to it as well.
						if (o is IUISerializable)
						{
							do
							{
								IUISerializable s = enumer.Current as IUISerializable;
								s.WriteXml(this, itemName);
							}
							while (enumer.MoveNext());
						}
						else
						{
							do
							{
								o = enumer.Current;
								// Null items are skipped in this path.
								if (o != null)
								{
									PropertyCache p = m_propertiesCache.Get(o);
				
									base.WriteStartElement(itemName);
									WriteAttributeString(o.GetType());
									p.Write(this, o, null, true);
									this.WriteEndElement();
								}
							}
							while (enumer.MoveNext());
						}
						
						if (collectionName != null)
						{
							this.WriteEndElement();
						}
					}
				}
			}
		}
		#endregion

		#region Write Image or ImageList
		internal void Write(Bitmap image)
		{
			// Source holds a reference into the shared image list that is written at the end of
			// Save.
			base.WriteAttributeString("Source", m_helper.WriteImageRef(image));
		}

		internal void Write(Image image)
		{
			base.WriteAttributeString("Source", m_helper.WriteImageRef(image));
		}

		internal void Write(ImageListEx image)
		{
			base.WriteAttributeString("ImageList", m_helper.WriteImageRef(image));
		}
		#endregion
	}	 
	#endregion
}
