/*
 * Turns a UI layout XML document into live objects. DecodeContent finds the root
 * "Renvaren.UIElements" element and works out DPI scaling from its DPI attribute. It then builds
 * each child element's object from its Type name and lets that object read itself through ReadXml,
 * or decodes an "ImageData" block into UIResources. Those objects call back into ReadProperties,
 * SetProperty, ReadCollection and ReadPropertyElement, which match XML names to properties found
 * through TypeDescriptor. Image properties are only recorded by name at first and get their
 * bitmaps once ImageData is decoded. Named values and image lists are kept so that repeated names
 * resolve to the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using Renvaren.Controls;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Because this class is the XmlTextReader itself, every nested ReadXml call moves one shared
	/// cursor, so whoever reads an element must stop exactly at its end element or the caller's
	/// loop loses its place.
	/// </summary>
	public class UIReader : XmlTextReader
	{
        /// <summary>
        /// Holds the string-to-object conversion (ToObject and the m_backConvertors table);
        /// DecodeContent creates a fresh one before every decode.
        /// </summary>
        internal UIReaderHelper m_helper;
        /// <summary>
        /// Set when the designer DPI is not 96; CreateObject then pre-scales every new UIElement by
        /// scaleFactor.
        /// </summary>
        bool bNeedScale;
        /// <summary>
        /// One pending image assignment: the target object, the name of its Image property, and the
        /// image name it waits for.
        /// </summary>
        private class ImageProperties
		{
            public ImageProperties( object p, string pName, string iName )
            {
                parent = p;
                propertyName = pName;
                imageName = iName;
            }
			public object parent;
			public string propertyName;
			public string imageName;
		}

		/// <summary>
		/// Named objects such as colors, brushes and texts, created lazily by whichever accessor
		/// runs first and disposed with the reader.
		/// </summary>
		private XmlObjects m_stack;
		internal string m_folder;
		/// <summary>
		/// Pending image assignments added by RegisterImageLoad and resolved when the ImageData
		/// section is read.
		/// </summary>
		List<ImageProperties> m_imgList;
        /// <summary>
        /// Image lists keyed by name; GetImageList and ImageListFromString hand out one instance
        /// per name, and ReadImageData later fills that same instance.
        /// </summary>
        Hashtable m_htImageLists = new Hashtable();
		/// <summary>
		/// When true, a DPI change also resets the current theme's scale flags before the control
		/// is scaled.
		/// </summary>
		internal bool m_bScaleBorders = true;
		/// <summary>
		/// Designer DPI divided by 96, e.g. a DPI of 144,144 gives 1.5,1.5; empty until
		/// DecodeContent sets it.
		/// </summary>
		private SizeF scaleFactor = SizeF.Empty;
        
        /// <summary>
        /// DecodeContent replaces this helper anyway, so readers built with the other constructors
        /// also get a helper before decoding.
        /// </summary>
        public UIReader(Stream input) : base(input) 
            {
            m_helper = new UIReaderHelper(this);
            }
        public UIReader(string url) : base(url) { }
        public UIReader(TextReader input) : base(input) { }
        protected UIReader(XmlNameTable nt) : base(nt) { }
        public UIReader(Stream input, XmlNameTable nt) : base(input,nt) { }
        public UIReader(string url, Stream input) : base(url,input) { }
        public UIReader(string url, TextReader input) : base(url, input) { }
        public UIReader(string url, XmlNameTable nt) : base(url,nt) { }
        public UIReader(TextReader input, XmlNameTable nt) : base(input,nt) { }
        public UIReader(Stream xmlFragment, XmlNodeType fragType, XmlParserContext context) : base(xmlFragment, fragType, context) { }
        public UIReader(string url, Stream input, XmlNameTable nt) : base(url, input, nt) { }
        public UIReader(string url, TextReader input, XmlNameTable nt) : base(url, input, nt) { }
        public UIReader(string xmlFragment, XmlNodeType fragType, XmlParserContext context) : base(xmlFragment, fragType, context) { }
		

		/// <summary>
		/// The base reader is closed first, then the named objects collected while reading are
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			if(m_stack != null)
			{
				m_stack.ClearAndDispose();
				m_stack = null;
			}
		}
        /// <summary>
        /// Form layout stays suspended while the control is added, so the form lays out once. When
        /// the decoded root object is not a UIElementControl, nothing is added and null is
        /// returned.
        /// </summary>
        public static Controls.UIElementControl Load(Form form, Stream xmlStream, out UIResources images)
        {
            Controls.UIElementControl uiControl = null;
            form.SuspendLayout();
            form.AutoScroll = false;

            Object obj = Load(xmlStream, out images);
            if(obj is Controls.UIElementControl)
            {
                uiControl = (Controls.UIElementControl)obj;
                uiControl.SuspendElementLayout();
                form.Controls.Add(uiControl);
                uiControl.ResumeElementLayout(false);
            }

            form.ResumeLayout(false);
            return uiControl;
        }
        /// <summary>
        /// Copies the whole file into memory and closes the file before parsing; an empty file
        /// returns null with images left null.
        /// </summary>
        public static object Load(string path, out UIResources images)
		{
			int index = path.LastIndexOf('\\');
			images = null;
			using( FileStream file = File.OpenRead(path) )
			{
				int len = (int)file.Length;
				if(len <= 0)
					return null;
				MemoryStream memStream = new MemoryStream();
				try
				{
					// Sizing the stream first lets the file be read straight into its backing
					// buffer, and the position stays at 0 so the reader starts at the beginning.
					memStream.SetLength(len);
					file.Read(memStream.GetBuffer(), 0, (int)memStream.Length);
					file.Close();
					return Load(memStream, out images);
				}
				finally
				{
					if( memStream != null )
						((IDisposable)memStream).Dispose();
				}
			}
		}

		/// <summary>
		/// Disposing the reader after decoding also disposes the named-object stack.
		/// </summary>
		public static object Load(Stream stream, out UIResources images)
		{
			using( UIReader dr = new UIReader(stream) )
			{
				return dr.DecodeContent(out images);
			}
		}
		/// <summary>
		/// Each child element that is not ImageData replaces obj, so the last object created is
		/// returned. Example: designed at 96 and shown at 144 gives a scale of 1.5 and bDpiDiffers
		/// true, so the control is scaled while scaleFactor stays 1. Designed and shown at 120
		/// gives scaleFactor 1.25, so elements are pre-scaled in CreateObject, and the control is
		/// only flagged IsScaled.
		/// </summary>
		public object DecodeContent(out UIResources images)
		{
			object obj = null;
			Size logicalDpi = GraphicsEx.CurrentDpi;
			Size designerDpi = new Size(96, 96);
            bNeedScale = false;
            m_helper = new UIReaderHelper(this);
			images = null;
			// With no resolver, external entities and DTDs referenced by the document are not
			// fetched.
			this.XmlResolver = null;
			if (this.ReadToDescendant("Renvaren.UIElements"))
			{
				string dpiString = this["DPI"];
				SizeF scale = SizeF.Empty;
				bool bDpiDiffers = false;
				// Without a DPI attribute the designer DPI stays 96x96, so scaleFactor is 1.
				if(!string.IsNullOrEmpty(dpiString))
					designerDpi = (Size)TypeConverterEx.ToSize(dpiString);
				if(designerDpi != Size.Empty)
				{
					scaleFactor.Width = (float)designerDpi.Width/ 96;
					scaleFactor.Height = (float)designerDpi.Height/ 96;

					scale.Width = (float)logicalDpi.Width/ (float)designerDpi.Width;
					scale.Height = (float)logicalDpi.Height/ (float)designerDpi.Height;
					this.bNeedScale = scaleFactor.Width != 1 || scaleFactor.Height != 1;
					bDpiDiffers = designerDpi != logicalDpi;
				}
				
				if (!IsEmptyElement)
				{
					// Stops at the root's end element; a child's ReadXml must consume its own end
					// element, or this loop ends early.
					while (Read() && NodeType != XmlNodeType.EndElement)
					{
						if (NodeType == XmlNodeType.Element)
						{
							if (Name == "ImageData")
							{
								ReadImageData(out images);
							}
							else
							{
								obj = CreateObject(this["Type"]);
								Controls.UIElementControl uiControl = obj as Controls.UIElementControl;
								if (uiControl != null)
								{
                                    uiControl.SuspendElementLayout();
									uiControl.ReadXml(this);
									// This is an else-if: when the DPIs match but are not 96, the
									// control is only marked as already scaled instead of being
									// scaled again.
									if (bDpiDiffers)
									{
										if (m_bScaleBorders)
											UIThemeManager.CurrentTheme.ResetScaleFlags();
										uiControl.Scale(scale);
									}
                                    else if(logicalDpi.Width != 96 || logicalDpi.Height != 96)
                                        uiControl.IsScaled = true;

                                    uiControl.ResumeElementLayout(true);
								}
								else
								{
									IUISerializable iuis = obj as IUISerializable;
									if (iuis != null)
										iuis.ReadXml(this);
								}
							}
						}
					}
				}
			}
			// Also reached when the root element is missing, in which case null is returned.
			this.Close();
			return obj;
		}

		internal XmlObjects StockObjects
		{
			get
			{
				if (m_stack == null)
					m_stack = new XmlObjects();

				return m_stack;
			}
		}

		/// <summary>
		/// A later object with the same name overwrites the earlier one.
		/// </summary>
		internal void AddObjectToStack(string nameText, Object obj)
		{
			if(m_stack == null)
				m_stack = new XmlObjects();

			m_stack[nameText] = obj;
		}

		/// <summary>
		/// An unknown name gives null rather than an exception.
		/// </summary>
		internal object GetStackObject(string name)
		{
			if (m_stack == null)
				m_stack = new XmlObjects();
			object ret;
			if(!m_stack.TryGetValue(name, out ret))
				return null;
			return ret;
		}

		/// <summary>
		/// A missing or empty attribute gives 0; any other non-numeric text makes Convert.ToInt32
		/// throw.
		/// </summary>
		internal int AttributeToInt(string name)
		{
			name = this[name];
			if(string.IsNullOrEmpty(name))
				return 0;
			return System.Convert.ToInt32(name);
		}

		/// <summary>
		/// Parsing ignores case; a missing attribute returns defaultVal, and an unknown member name
		/// makes Enum.Parse throw.
		/// </summary>
		internal object AttributeToEnum(Type enumType, string name, object defaultVal)
		{
			name = this[name];
			if(string.IsNullOrEmpty(name))
				return defaultVal;
			return Enum.Parse(enumType, name, true);
		}

		/// <summary>
		/// Every "Image" child is decoded, added to images, and assigned to each pending property
		/// registered under its Name. Every "ImageList" child fills the cached list of that name,
		/// or a new ImageListEx, inside BeginInit/EndInit, with ImageSize defaulting to 16x16.
		/// </summary>
		private void ReadImageData(out UIResources images)
		{
			images = new UIResources();
			while (Read() && NodeType != XmlNodeType.EndElement)
			{
				if (NodeType == XmlNodeType.Element)
				{
					string imageName = this["Name"];
					if (Name == "Image")
					{
						Image img = ReadImageData();
						if (img != null)
						{
							images.Add(img);
							if (m_imgList != null)
							{
								foreach (ImageProperties imgProp in m_imgList)
								{
									if (imageName == imgProp.imageName)
									{
										// Only properties whose declared type is exactly Image
										// receive the bitmap; unknown property names are skipped.
										PropertyDescriptor pInfo = TypeDescriptor.GetProperties(imgProp.parent)[imgProp.propertyName];
										if (pInfo != null && pInfo.PropertyType == typeof(Image))
											pInfo.SetValue(imgProp.parent, img);
									}
								}
							}
						}
					}
					else if (Name == "ImageList")
					{
                        Component cmp = null;
                        // Reusing the list handed out earlier by GetImageList means controls that
                        // already hold it see the images added here.
                        if (m_htImageLists.Contains(imageName))
                            cmp = m_htImageLists[imageName] as Component;
                        if (cmp == null)
                            cmp = new ImageListEx();
                        if (cmp is ImageListEx)
						{
							string ims = this["ImageSize"];
							((ImageListEx)cmp).ImageSize = (ims != null) ? (Size)TypeConverterEx.ToSize(ims) : new Size(16, 16);
                            ((System.ComponentModel.ISupportInitialize)cmp).BeginInit();
						}
						images.Add(cmp);
						// Reads the list's Image children up to the ImageList end element.
						while (Read() && NodeType != XmlNodeType.EndElement)
						{
							if (NodeType == XmlNodeType.Element && Name == "Image")
							{
								Image img = ReadImageData();
								if (img != null)
								{
									if (cmp is ImageListEx)
										((ImageListEx)cmp).Images.Add(img);
									else if (cmp is ImageList)
										((ImageList)cmp).Images.Add(img);
								}
							}
						}
						if (cmp is ImageListEx)
							((System.ComponentModel.ISupportInitialize)cmp).EndInit();
					}
				}
			}
		}

		/// <summary>
		/// Copies the element's base64 content in 8000-byte chunks into memory, then decodes it as
		/// a bitmap. Any failure yields null, which the callers skip.
		/// </summary>
		private Image ReadImageData()
		{
			Bitmap bitmap = null;
            byte[] buf = new byte[8000];
			try
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					int cnt;
					while ((cnt = base.ReadBase64(buf, 0, 8000)) > 0)
					{
						memoryStream.Write(buf, 0, cnt);
					}
					memoryStream.Position = 0L;
					bitmap = (Bitmap)BitmapEx.FromStream(memoryStream);
				}
			}
			catch
			{
			}
			buf = null;
			return bitmap;
		}

		/// <summary>
		/// Defers setting an Image property until the image with this name is read; duplicate
		/// registrations are all honoured.
		/// </summary>
		public void RegisterImageLoad(object parent, string property, string sName)
		{
			if (m_imgList == null)
				m_imgList = new List<ImageProperties>();
			m_imgList.Add(new ImageProperties(parent, property, sName));
		}

		/// <summary>
		/// Returns the cached component for this name, or creates an ImageListEx
		/// (AutoScaleDimensions 96x96) when type is empty or "ImageListEx" and a plain ImageList
		/// otherwise, then caches it. A null or empty name returns null and caches nothing.
		/// </summary>
		public Component GetImageList(string sName, string type)
		{
			if (sName == null || sName == "")
				return null;
			if (m_htImageLists.Contains(sName))
			{
				Component ilist = (Component)m_htImageLists[sName];
				return ilist;
			}
			Component cmp = null;
			if (string.IsNullOrEmpty(type) || string.Compare(type, typeof(ImageListEx).Name) == 0)
            {
                cmp = new ImageListEx();
				((ImageListEx)cmp).AutoScaleDimensions = new SizeF(96, 96);
            }
			else
				cmp = new ImageList();

			m_htImageLists.Add(sName, cmp);
			return cmp;
		}

		/// <summary>
		/// Shares its cache with GetImageList, so both return the same instance for the same name.
		/// </summary>
		public ImageList ImageListFromString(string sList)
		{
			if (sList == null || sList == "")
				return null;
			if (m_htImageLists.Contains(sList))
				return (ImageList)m_htImageLists[sList];

			ImageList ilist = new ImageList();
			m_htImageLists.Add(sList, ilist); 
			return ilist;
		}

		/// <summary>
		/// Takes the list name from Source, falling back to Value; any exception becomes null.
		/// </summary>
		private Component ReadImageList()
		{
			try
			{
				string name = this["Source"];
				if (name == null)
					name = this["Value"];

				return GetImageList(name, this["Type"]);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// col must be non-empty because its first character is read. A '#' value is parsed as a
		/// hex ARGB integer, e.g. "#FF102030" gives alpha FF, red 10, green 20, blue 30. Any other
		/// value is first looked up as a named Color on the stack, then resolved through
		/// ColorHashtable.FromName.
		/// </summary>
		internal Color ToColor(string col)
		{
			Color ret;
			if (col[0] == '#')
			{
				int rgb = int.Parse(col.Substring(1), System.Globalization.NumberStyles.HexNumber);
				ret = Color.FromArgb(rgb);
			}
			else
			{
				object t = GetStackObject(col);
                if (t is Color)
                    return (Color)t;

                ret = ColorHashtable.FromName(col);
			}
			return ret;
		}

		/// <summary>
		/// A '#' value makes a solid brush. Otherwise the named object is looked up: a stored
		/// UIBrush is copied so later edits do not change the shared one, a GradientColor or Color
		/// is wrapped, and anything else or a missing name gives null.
		/// </summary>
		internal UIBrush ToUIBrush(string value)
		{
			if (value[0] == '#')
			{
				return new UIBrush(ToColor(value));
			}
			else
			{
				object obj;
				UIBrush ret = null;
				if (m_stack != null && m_stack.TryGetValue(value, out obj))
				{
					if (obj is UIBrush)
					{
						// The short-typed constructor only creates a blank brush for Copy to fill.
						ret = new UIBrush((short)0);
						ret.Copy((UIBrush)obj);
					}
					else if (obj is GradientColor)
						ret = new UIBrush((GradientColor)obj);
					else if (obj is Color)
						ret = new UIBrush((Color)obj);
				}
				return ret;
			}
		}

		/// <summary>
		/// A '#' value sets only ForeColor. Otherwise a named UIText is copied, a named Color is
		/// wrapped, and anything else gives null.
		/// </summary>
		internal UIText ToUIText(string value)
		{
			UIText ret = null;
			if (value[0] == '#')
			{
				ret = new UIText();
				ret.ForeColor = ToColor(value);
			}
			else
			{
				object obj;
				if (m_stack != null && m_stack.TryGetValue(value, out obj))
				{
					if (obj is UIText)
						ret = new UIText((UIText)obj);
					else if (obj is Color)
						ret = new UIText((Color)obj);
				}
			}
			return ret;
		}

		/// <summary>
		/// The fallback decoder accepts nothing, so ReadProperties throws for any attribute that
		/// matches no property.
		/// </summary>
		private bool DefaultDecodeXmlProperty(string name, string value, object userParam, bool bIsAttribute)
		{
			return false;
		}

		/// <summary>
		/// Attributes come first: every attribute except Type must set a property or be accepted by
		/// the decoder, or an exception is thrown. Child elements up to the end element are then
		/// handled as Property elements, by the decoder, or as a property named by the element or
		/// by its Name attribute. Returns true when at least one attribute or element was seen.
		/// </summary>
		internal bool ReadProperties(object obj, DecodeXmlPropertyDelegate decoder, object userParam)
		{
			// Captured before moving through the attributes, because once positioned on an
			// attribute IsEmptyElement reports false.
			bool isEmpty = IsEmptyElement;
			int cnt = 0;

			if (decoder == null)
				decoder = new DecodeXmlPropertyDelegate(this.DefaultDecodeXmlProperty);

			while (MoveToNextAttribute())
			{
				string attName = Name;
				string attVal = Value;
				if (attName == "Type")
					continue;
				cnt++;
				if (!SetPropertyValue(obj, attName, attVal) && !decoder(attName, attVal, userParam, true))
					throw new Exception(String.Format("Xml argument \"{0}\" cant be decoder for object {1}", attName, obj.GetType().Name));
			}

			if (!isEmpty)
			{
				while (Read())
				{
					if (NodeType == XmlNodeType.Element)
					{
						string elName = Name;
						cnt++;
						if (elName == "Property")
							ReadAndSetPropertyElement(obj);
						else if (!decoder(elName, null, userParam, false))
						{
							PropertyDescriptor pd = TypeDescriptor.GetProperties(obj).Find(elName, false);
							if (pd == null)
								pd = TypeDescriptor.GetProperties(obj).Find(this["Name"], false);
							if (pd != null)
							{
								if (!SetProperty(pd, obj))
									throw new Exception(String.Format("Xml element {0} cant be decoder for object {1}", elName, obj.GetType().Name));
							}
						}
					}
					else if (NodeType == XmlNodeType.EndElement)
						break;
				}
			}
			return cnt > 0;
		}

		/// <summary>
		/// Reads the Name, Value, Assembly and Type attributes. Any other attribute with a
		/// registered back converter returns its converted value at once. With Type and Value,
		/// Value is converted, e.g. Type="System.Int32" Value="12" gives 12. With Type but no
		/// Value, the object is created and filled from its child elements. Otherwise the raw Value
		/// string, possibly null, is returned.
		/// </summary>
		internal object ReadPropertyElement(out string name)
		{
			bool isEmpty = IsEmptyElement;
			string asm = null;
			string type = null;
			string value = null;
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
						asm = Value;
						break;
					case "Type":
						type = Value;
						break;
					default:
                        StringToObjectDelegate to;
                        if (m_helper.m_backConvertors.TryGetValue(Name, out to))
                        {
                            if (name == null)
                                name = this["Name"];
                            return to(Value);
                        }
						break;
				}
			}
			Type t;
			if (type != null && (t = GetType(asm, type)) != null)
			{
				if (value != null)
				{
					try
					{
						// Invariant culture is tried first, then colors through ToColor, then the
						// current culture; the raw string is the last fallback.
						return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
					}
					catch
					{
						try
						{
							if(t.Name == "Color")
								return ToColor(value);
							return System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.CurrentCulture);
						}
						catch
						{
							return value;
						}
					}
				}
				else
				{
					object obj = CreateObject(t);
					if (!isEmpty)
                    {
                        while (Read() && NodeType != XmlNodeType.EndElement)
                        {
                            if (NodeType == XmlNodeType.Element)
                            {
                                IUISerializable iuis = obj as IUISerializable;
                                if (iuis != null)
                                    iuis.ReadXml(this);
                            }
                        }
                    }
					return obj;
				}
			}
			return value;
		}

		/// <summary>
		/// A string result is either deferred as an image name for Image properties or converted
		/// through the helper; a failed conversion leaves the property unchanged.
		/// </summary>
		internal void ReadAndSetPropertyElement(object obj)
		{
			string pName;
			object valObj = ReadPropertyElement(out pName);
			if (valObj != null)
			{
				PropertyDescriptor pInfo = TypeDescriptor.GetProperties(obj)[pName];
				string valueStr = valObj as string;
				if (valueStr != null)
				{
					if (typeof(Image).IsAssignableFrom(pInfo.PropertyType))
					{
						RegisterImageLoad(obj, pName, valueStr);
						return;
					}
					else
					{
						valObj = m_helper.ToObject(pInfo.PropertyType, valueStr);
						if (valObj == null)
							return;
					}
				}
				pInfo.SetValue(obj, valObj);
			}
		}

		/// <summary>
		/// Returns false for a null value, an unknown property or an unconvertible value, so
		/// ReadProperties can offer the attribute to its decoder. Image properties are deferred and
		/// count as set. The helper is tried first, then image lists by name, then
		/// TypeConverterEx.ToUnknownType.
		/// </summary>
		internal bool SetPropertyValue(object obj, string propertyName, string value)
		{
			if (value != null)
			{
				PropertyDescriptor pInfo = TypeDescriptor.GetProperties(obj)[propertyName];
				if (pInfo != null)
				{
					if (typeof(Image).IsAssignableFrom(pInfo.PropertyType))
					{
						RegisterImageLoad(obj, propertyName, value);
						return true;
					}
                    Type propType = pInfo.PropertyType;
                    object val;

                    if ((val = m_helper.ToObject(propType, value)) == null)
                    {
                            if (propType == typeof(ImageListEx))
                                val = ReadImageList() as ImageListEx;
                            else if (propType == typeof(ImageList))
                                val = ReadImageList() as ImageList;
                            else
                                val = TypeConverterEx.ToUnknownType(pInfo, value);
                    }
                    if (val != null)
                    {
                        pInfo.SetValue(obj, val);
                        return true;
                    }
				}
			}
			return false;
		}
		/// <summary>
		/// With an assembly name, the type is looked up in that assembly. Without one, short names
		/// are resolved first, then the assembly is assumed to be named like the namespace, e.g.
		/// "A.B.C" loads assembly "A.B".
		/// </summary>
		internal Type GetType(string assembly, string sType)
		{
			if (!string.IsNullOrEmpty(assembly))
			{
				Assembly asmbl = Assembly.Load(assembly);
				if (asmbl != null)
					return asmbl.GetType(sType);
				return Type.GetType(sType);
			}
			Type t = GetType(sType);
			if (t == null)//load type in different assembly
			{
				int i = sType.LastIndexOf('.');
				if (i > 0)
				{
					assembly = sType.Substring(0, i);
					Assembly asmbl = Assembly.Load(assembly);
					if (asmbl != null)
						return asmbl.GetType(sType);
				}
			}
			return t;
		}
		/// <summary>
		/// The property name match is case-sensitive.
		/// </summary>
		internal bool SetProperty(object parent, string propertyName)
        {
			PropertyDescriptor pInfo = TypeDescriptor.GetProperties(parent).Find(propertyName, false);
			return pInfo != null ? SetProperty(pInfo, parent) : false;
		}

		/// <summary>
		/// IUISerializable properties are read into the existing value when read-only, or into a
		/// new instance made with a parameterless constructor (public or not) and assigned first.
		/// Enumerable properties are filled through ReadCollection with "Item" elements, and arrays
		/// are converted from the Value attribute. Any exception results in false.
		/// </summary>
		internal bool SetProperty(PropertyDescriptor pi, object parent)
		{
			try
			{
				Type piType = pi.PropertyType;
				if (typeof(IUISerializable).IsAssignableFrom(piType))
				{
					IUISerializable vo;
					if (pi.IsReadOnly)
						vo = pi.GetValue(parent) as IUISerializable;
					else
					{
						ConstructorInfo constructorInfo = piType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
						if (constructorInfo == null)
							return false;
						vo = constructorInfo.Invoke(new object[0]) as IUISerializable;
						pi.SetValue(parent, vo);
					}
					vo.ReadXml(this);
					return true;
				}
				else if (typeof(IEnumerable).IsAssignableFrom(piType))
				{
					IEnumerable vo = null;
					if (pi.IsReadOnly)
					{
						if ((vo = pi.GetValue(parent) as IEnumerable) != null)
						{
							ReadCollection(vo, "Item", null);
							return true;
						}
					}
					else
					{
						ConstructorInfo constructorInfo = piType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
						if (constructorInfo != null)
						{
							vo = constructorInfo.Invoke(new object[0]) as IEnumerable;
							if (vo != null)
							{
								pi.SetValue(parent, vo);
								ReadCollection(vo, "Item", null);
								return true;
							}
						}
						else if (piType.IsArray)
						{
							object valObj = m_helper.ToObject(piType, this["Value"]);
							if (valObj != null)
							{
								pi.SetValue(parent, valObj);
								return true;
							}
						}
					}
				}
				else
					return false;
            }
            catch (Exception)
            {
            }
            return false;
		}

		/// <summary>
		/// Handles "Collection" elements: a writable property gets a new instance of the Type
		/// attribute, a read-only one keeps its list. Property children set members on the list
		/// itself, and other children are built by ReadObject and added. A nested "Collection"
		/// element returns null at once, and errors on single items are ignored.
		/// </summary>
		private object SetProperty(object parent, PropertyDescriptor pd)
		{
			
			object vo = null;
			if (!pd.IsReadOnly)
			{
				Type t = GetType(this["Type"]);
				ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
				if (ci != null)
					vo = ci.Invoke(new object[0]);
				pd.SetValue(parent, vo);
			}
			else
				vo = (IList)pd.GetValue(parent);

			if (vo is IUISerializable)
			{
				((IUISerializable)vo).ReadXml(this);
			}
			else if (vo is IList)
			{
				while (Read())
				{
					if (NodeType == XmlNodeType.Element)
					{
						try
						{
							switch (Name)
							{
								case "Collection":
									return null;
								case "Property":
									{
										ReadAndSetPropertyElement(vo);
										break;
									}
								case "Object":
									{
										object ret = ReadObject(this["Type"]);
										((IList)vo).Add(ret);
										break;
									}
								default:
									string type = this["Type"];
									if(type == null)
										type = this.Name;
                                    object obj = ReadObject(type);
								    ((IList)vo).Add(obj);
										break;
							}
						}
						catch
						{
						}
					}
					else if (NodeType == XmlNodeType.EndElement)
						break;
				}
			}
			return vo;
		}
		
		/// <summary>
		/// A name without a comma is tried as "Renvaren.UIElements." plus the name, then in the
		/// Renvaren.UICharts assembly, e.g. "Label" becomes "Renvaren.UIElements.Label". Names with
		/// a comma are treated as assembly-qualified.
		/// </summary>
		private Type GetType(string elementType)
		{
			if (elementType.IndexOf(',') < 0)
			{
				//try with default UIElements namespace
				string cln = "Renvaren.UIElements." + elementType;
				Type t = Type.GetType(cln);
				if (t != null)
					return t;
				//try with default UICharts namespace
				cln = "Renvaren.UICharts." + elementType + ", Renvaren.UICharts";
                if ((t = Type.GetType(cln)) != null)
                    return t;
			}
			return Type.GetType(elementType);
		}
		/// <summary>
		/// Clears the collection first, so the XML replaces its items. Each itemName element is
		/// created from t or from its Type attribute, read through ReadXml and added. An item
		/// without a Type is read as a property of the collection. Reading stops at the end
		/// element, or early when an item cannot be constructed or is not IUISerializable.
		/// Collections that are not IList throw.
		/// </summary>
		public void ReadCollection(IEnumerable collection, string itemName, Type t)
		{
			IList coll = collection as IList;
			if (coll != null)
			{
				coll.Clear();
				while (Read())
				{
					if (NodeType == XmlNodeType.Element)
					{
						if (Name == itemName)
						{
							object vo = null;
							if (t != null)
							{
								ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
								if (ci == null)
									return;
								vo = ci.Invoke(new object[0]);
							}
							else
							{
								string st = this["Type"];
								if (st != null)
									vo = CreateObject(st);
								else
								{
									this.SetProperty(collection, itemName);
									continue;
								}
							}
							IUISerializable isub = vo as IUISerializable;
							if (isub != null)
							{
								isub.ReadXml(this);
								coll.Add(vo);
							}
							else
								return;
						}
						else
							SetProperty(collection, this.Name);
					}
					else if (NodeType == XmlNodeType.EndElement)
						return;
				}
			}
			else
				throw new Exception(String.Format("Xml argument \"{0}\" cant be decoder", itemName));
		}
		/// <summary>
		/// Returns null for a null or unresolvable type, for a type without a parameterless
		/// constructor, or on any exception. When the designer DPI is not 96, a new UIElement is
		/// scaled by scaleFactor and its scale flag reset so it is not counted as scaled later.
		/// </summary>
		internal object CreateObject(string elementType)
		{
			object ret = null;
			if (elementType == null)
				return null;
			try
			{
				Type t = GetType(elementType);
				ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
				if (ci == null)
					return null;
				ret = ci.Invoke(new object[0]);
				if(bNeedScale)
				{
					if(ret is UIElement)
					{
						((UIElement)ret).Scale(scaleFactor);
						((UIElement)ret).ResetScaleFlag();
					}
				}
				return ret;
			}
			catch (Exception)
			{
			}
			return null;
		}
        /// <summary>
        /// Unlike the string overload, this applies no DPI pre-scaling.
        /// </summary>
        internal object CreateObject(Type t)
        {
            object ret = null;
            if (t == null)
                return null;
            try
            {
                ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
                if (ci != null)
                    ret = ci.Invoke(new object[0]);
                return ret;
            }
            catch (Exception)
            {
            }
            return null;
        }
		/// <summary>
		/// IUISerializable objects read themselves. Other objects consume child elements up to the
		/// end element: a nested "Object" returns immediately, while Property, Collection and other
		/// named elements set members, and errors on single children are ignored.
		/// </summary>
		private object ReadObject(string type)
		{
			object ret = null;
			Type t = GetType(type);
			ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[0], null);
			if (ci != null)
				ret = ci.Invoke(new object[0]);

			if (ret is IUISerializable)
				((IUISerializable)ret).ReadXml(this);
			else
			{
				while (Read())
				{
					if (NodeType == XmlNodeType.Element)
					{
						try
						{
							switch (Name)
							{
								case "Object":
									return ret;
								case "Property":
									{
										ReadAndSetPropertyElement(ret);
										break;
									}
								case "Collection":
									SetProperty(ret, TypeDescriptor.GetProperties(ret).Find(this["Name"], false));
									break;
								default:
									SetProperty(ret, this.Name);
									break;
							}
						}
						catch
						{
						}
					}
					else if (NodeType == XmlNodeType.EndElement)
						break;
				}
			}
			return ret;
		}
	}
}
