/*
 * UIStyle holds a list of named style values for one theme and turns the recognised names (state
 * backgrounds and texts, padding, corner settings, size, alignment, appearance style) into a
 * shared UIElementAppearance plus layout fields. ApplyStyle walks the parent chain first and then
 * pushes this style onto an element through its hooks. Remaining unrecognised values go to the
 * component through styled properties or property descriptors. UIBaseAppearance decodes values
 * incrementally and marks them known, so it must run before SetUnknownProperties can skip them.
 * ReadXml and WriteXml load and save the same data, and ElementToStyle/StyleToElement move
 * settings between a style and a live element.
 */
using System;
using System.Xml;
using Renvaren.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace Renvaren.UIElements.Themes
{
	public class UIStyle : StyleValues
	{
		/// <summary>
		/// Built with a null theme, so it takes UIThemeManager.CurrentTheme as it is when the
		/// static field is initialised.
		/// </summary>
		public static readonly UIStyle Empty = new UIStyle((UITheme)null);

        /// <summary>
        /// Per-type cache of property descriptor collections shared by every UIStyle;
        /// SetUnknownProperties fills it the first time a component type needs a descriptor.
        /// </summary>
        static private Dictionary<Type, PropertyDescriptorCollection> m_typeProperties = new Dictionary <Type,PropertyDescriptorCollection>();
		//variables used for layouting
		internal short m_roundedCornerRadius;
		internal Thickness m_padding = Thickness.Empty;
		/// <summary>
		/// The value -1 marks the alignment as not set; IsModified and WriteXml compare against it,
		/// so only a real alignment is saved.
		/// </summary>
		internal Renvaren.Drawing.Alignment m_textAlignment = (Alignment)(-1);
		/// <summary>
		/// All is the default; IsModified and WriteXml treat only other values as a change.
		/// </summary>
		internal RoundedCornerStyles m_roundedCornerStyles = RoundedCornerStyles.All;

		/// <summary>
		/// A width or height is written to XML only when it is above zero.
		/// </summary>
		internal System.Drawing.Size Size = System.Drawing.Size.Empty;

		/// <summary>
		/// Applied before this style in ApplyStyle, so values set here overwrite the parent's.
		/// </summary>
		protected UIStyle m_parent;

		UITheme m_theme;
        /// <summary>
        /// Created lazily and owned by this style; Copy disposes it before replacing it, and
        /// StyleToElement hands the same instance to elements.
        /// </summary>
        UIElementAppearance m_baseAppearance = null;

		/// <summary>
		/// Indexed by (int)ElementState over Normal..Focused, so this order must match the enum;
		/// txtNames follows the same order.
		/// </summary>
		internal static string[] bkgndNames = new string[] {
															   "NormalBackground", 
															   "PressedBackground", 
															   "DisabledBackground", 
															   "FocusedBackground"
														   };

		internal static string[] txtNames = new string[] {
															 "NormalText", 
															 "PressedText", 
															 "DisabledText", 
															 "FocusedText"
														 };

		public UIStyle(UITheme theme)
		{
			m_parent = null;

			// A null theme falls back to the theme that is current when the style is created.
			m_theme = theme != null ? theme : UIThemeManager.CurrentTheme;
		}

		public UIStyle(UIStyle parent)
		{
			m_parent = parent;

			// A child shares its parent's theme, or uses the current theme when there is no parent
			// or the parent has none.
			m_theme = (parent != null && parent.m_theme != null) ? parent.m_theme : UIThemeManager.CurrentTheme;
		}

		public UITheme Theme
		{
			get
			{
				return this.m_theme;
			}
		}

		internal Colors DefaultColors
		{
			get
			{
				return m_theme.m_colors;
			}
		}

		internal Fonts DefaultFonts
		{
			get
			{
				return m_theme.m_fonts;
			}
		}


		public UIStyle Parent
		{
			get
			{
				return m_parent;
			}
		}

		/// <summary>
		/// The base part is always copied; the layout fields and appearance only when the source is
		/// a UIStyle. The old appearance is disposed, and the source's is cloned rather than
		/// shared, so later changes to one style do not reach the other.
		/// </summary>
		internal override void Copy(StyleValues src)
		{
			base.Copy(src);

			UIStyle us = src as UIStyle;
            if (us != null)
			{
                if (m_baseAppearance != null)
                {
                    m_baseAppearance.Dispose();
                    m_baseAppearance = null;
                }

                m_padding = us.m_padding;
                Size = us.Size;
                m_textAlignment = us.m_textAlignment;
                m_roundedCornerStyles = us.m_roundedCornerStyles;
                m_roundedCornerRadius = us.m_roundedCornerRadius;

                if (us.m_baseAppearance != null)
                {
                    m_baseAppearance = us.m_baseAppearance.Clone();
                }
			}
		}

		/// <summary>
		/// The key is the type's full name. A new entry is always appended, even if the name
		/// already exists, and the child style gets this theme but no parent.
		/// </summary>
		public UIStyle AddElementStyle(Type propertyName)
		{
			UIStyle style = new UIStyle(m_theme);
			m_styleValues.Add(new StyleValue(propertyName.ToString(), style));
			return style;
		}

		public UIStyle AddElementStyle(string propertyName)
		{
			UIStyle style = new UIStyle(m_theme);
			m_styleValues.Add(new StyleValue(propertyName, style));
			return style;
		}

		public UIStyle GetOrCreateElementStyle(string propertyName)
		{
			return (UIStyle)Set(propertyName, new UIStyle(m_theme));
		}

		public UIBrushStyle AddBrushStyle(string propertyName)
		{
			UIBrushStyle style = new UIBrushStyle();
			m_styleValues.Add(new StyleValue(propertyName, style));
			return style;
		}

		/// <summary>
		/// Looks only at the stored value for the name; returns null when it is missing or is not a
		/// brush style.
		/// </summary>
		public UIBrushStyle GetBrushStyle(string propertyName)
		{
			object value = Get(propertyName);
			if (value is UIBrushStyle)
			{
				return (UIBrushStyle)value;
			}
			return null;
		}


		public UITextStyle AddTextStyle(string propertyName)
		{
			UITextStyle style = new UITextStyle();
			m_styleValues.Add(new StyleValue(propertyName, style));
			return style;
		}

		public UITextStyle GetTextStyle(string propertyName)
		{
			// The result of Set is cast straight to UITextStyle, so a value of another type stored
			// under that name throws InvalidCastException.
			return (UITextStyle)Set(propertyName, new UITextStyle());
		}

        /// <summary>
        /// Apply style to object
        /// </summary>
        /// <param name="component">Object that you use style to appear</param>
		public void ApplyStyle(Object component)
		{
            if (component == null)
                return;
			PropertyDescriptorCollection pdc = null;
			// A fresh null collection lets the first style in the chain that needs descriptors
			// fetch them; later styles reuse it.
			ApplyStyle(component, ref pdc);
		}

		protected void ApplyStyle(Object component, ref PropertyDescriptorCollection pdc)
		{
			// Recursing first means the oldest ancestor is applied first and each child overrides
			// it.
			if (m_parent != null)
			{
				m_parent.ApplyStyle(component, ref pdc);
			}

            UIRectangle uie = component as UIRectangle;

            if (uie != null)
            {
                // Kept true only while this style's hooks and property setters run.
                uie.StyleApplying = true;
                // The first time this style meets a UIRectangle, the element supplies default
                // appearance and layout values that the style then keeps. SetPropertyExist is set
                // whenever any values exist, so SetUnknownProperties runs and skips the known ones
                // one by one.
                if (m_baseAppearance == null)
                {
					m_baseAppearance = new UIElementAppearance(this);
					uie.SetDefaultAppearance(m_baseAppearance, this);
					if (m_styleValues.Count > 0)
					{
						m_flags |= InternalStyleFlags.SetPropertyExist;
					}
					else
					{
						m_flags &= ~InternalStyleFlags.SetPropertyExist;
					}
					m_padding = uie.Padding;
					m_roundedCornerStyles = uie.RoundedCornerStyles;
					m_roundedCornerRadius = uie.m_roundedCornerRadius;
					UIControl uic = uie as UIControl;
					if (uic != null)
					{
						m_textAlignment = uic.TextAlignment;
					}
				}
				// Resets AppearanceStyle to Default only when it is neither Default nor the enum's
				// zero value.
				if (m_baseAppearance.AppearanceStyle != AppearanceStyle.Default)
				{
					if (m_baseAppearance.AppearanceStyle != default(AppearanceStyle))
					{
						m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
					}
				}
				uie.OnApplyStyle(this);
				// The flag is set here or while UIBaseAppearance decodes, so styles whose values
				// are all known skip the reflection work.
				if ((m_flags & InternalStyleFlags.SetPropertyExist) != 0)
				{
					SetUnknownProperties(component, ref pdc);
				}
				uie.StyleApplying = false;
			}
			else
			{
				// Objects that are not rectangles only receive a copy of m_themeObject, and only
				// when it is a different instance from the component.
				IThemeable theme = component as IThemeable;
				IThemeable te = theme;
				if (theme != null && m_themeObject != null && !object.ReferenceEquals(m_themeObject, te))
				{
					te.Copy(m_themeObject);
				}
			}
		}

		/// <summary>
		/// Captures an element into this style. Stored values are dropped, and layout fields are
		/// read back from the element. A cloned appearance has its contents moved into the style's
		/// appearance; the element's own copy is disposed, and the element then points at the
		/// shared instance.
		/// </summary>
		internal void ElementToStyle(UIElement element)
		{
			if (m_styleValues.Count > 0)
				m_styleValues.Clear();

			if (m_baseAppearance == null)
				m_baseAppearance = new UIElementAppearance(this);

			m_padding = element.Padding;
			m_roundedCornerStyles = element.RoundedCornerStyles;
			m_roundedCornerRadius = (short)element.RoundedCornerRadius;

			if (element.IsAppearanceCloned)
			{
                m_baseAppearance.Move(element.m_baseAppearance);
                element.DisposeAppearence();
				element.m_baseAppearance = m_baseAppearance;				
			}

            UIControl uic = element as UIControl;
            if (uic != null)
				m_textAlignment = uic.TextAlignment;
		}

		/// <summary>
		/// The reverse of ElementToStyle. Cached drawing objects are reset first, and the element's
		/// own appearance is disposed before it is pointed at this style's shared one.
		/// </summary>
		internal void StyleToElement(UIElement element)
		{
            element.ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);

			element.Padding = m_padding;
			element.RoundedCornerStyles = m_roundedCornerStyles;
			element.m_roundedCornerRadius = m_roundedCornerRadius;

            UIControl uic = element as UIControl;
            if (uic != null)
                uic.m_textAlignment = m_textAlignment;

			element.DisposeAppearence();
			element.m_baseAppearance = m_baseAppearance;
		}

		/// <summary>
		/// Clears the Scaled flag on the brushes of the normal, focused, disabled and pressed
		/// appearances. States with no appearance or no brush are skipped.
		/// </summary>
		internal void ResetScaleFlags()
		{
			if (m_baseAppearance != null)
			{
				if (m_baseAppearance.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.m_brush;
					brush.m_flags &= ~BrushFlags.Scaled;
				}

				if (m_baseAppearance.Focused != null && m_baseAppearance.Focused.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Focused.m_brush;
					brush.m_flags &= ~BrushFlags.Scaled;
				}

				if (m_baseAppearance.Disabled != null && m_baseAppearance.Disabled.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Disabled.m_brush;
					brush.m_flags &= ~BrushFlags.Scaled;
				}

				if (m_baseAppearance.Pressed != null && m_baseAppearance.Pressed.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Pressed.m_brush;
					brush.m_flags &= ~BrushFlags.Scaled;
				}
			}
		}

		/// <summary>
		/// Explicit values win. Otherwise the name is matched against the state names in the
		/// decoded appearance. For example, "PressedText" with no stored entry matches txtNames[1],
		/// and the pressed appearance's text is returned, or null if there is no pressed
		/// appearance.
		/// </summary>
		public override object Get(string propertyName)
		{
			for (int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue item = m_styleValues[i];
				if (string.Compare(propertyName, item.Name) == 0)
				{
					return item.Value;
				}
			}
			if (m_baseAppearance == null)
			{
				// Reading the property also decodes any values added since the last decode.
				m_baseAppearance = this.UIBaseAppearance;
			}
			for (ElementState st = ElementState.Normal; st <= ElementState.Focused; st++)
			{
				if (string.Compare(bkgndNames[(int)st], propertyName) == 0)
				{
					UIAppearance a = m_baseAppearance.Appearance(st);
					if (a == null)
					{
						return null;
					}
					return a.m_brush;
				}
				else if (string.Compare(txtNames[(int)st], propertyName) == 0)
				{
					UIAppearance a = m_baseAppearance.Appearance(st);
					if (a == null)
					{
						return null;
					}
					return a.m_text;
				}
			}
			return null;
		}

		/// <summary>
		/// Decodes only the entries from m_lastDecodedIndex onward. With three values and an index
		/// of 1, entries 1 and 2 are decoded and the index becomes 3. A brush or text style whose
		/// name is not a state name stays unknown and sets SetPropertyExist.
		/// </summary>
		internal UIElementAppearance UIBaseAppearance
		{
			get
			{
				if (m_baseAppearance == null)
				{
					m_baseAppearance = new UIElementAppearance(this);
				}
				if (m_lastDecodedIndex < m_styleValues.Count)
				{
					for (int i = m_lastDecodedIndex; i < m_styleValues.Count; i++)
					{
						StyleValue item = m_styleValues[i];
						if (!item.KnownProperty)
						{
							if (item.Value is UIBrushStyle)
							{
                                UIBrushStyle brushStyle = (UIBrushStyle)item.Value;
								for (ElementState st = ElementState.Normal; st <= ElementState.Focused; st++)
								{
									if (item.Name == bkgndNames[(int)st])
									{
										m_baseAppearance.SetBackground(st, brushStyle.Brush);
										item.KnownProperty = true;
										break;
									}
								}
							}
							else if (item.Value is UITextStyle)
							{
                                UITextStyle textStyle = (UITextStyle)item.Value;
								for (ElementState st = ElementState.Normal; st <= ElementState.Focused; st++)
								{
									if (item.Name == txtNames[(int)st])
									{
										m_baseAppearance.SetText(st, textStyle.Text);
										item.KnownProperty = true;
										break;
									}
								}
							}
							else if (string.Compare(item.Name, "AppearanceStyle") == 0)
							{
								m_baseAppearance.AppearanceStyle = (AppearanceStyle)item.Value;
								item.KnownProperty = true;
							}
							else if (string.Compare(item.Name, "RoundedCornerRadius") == 0)
							{
								// The value must be a boxed int; any other type throws
								// InvalidCastException out of this getter, as do the other direct
								// casts below.
								m_roundedCornerRadius = (short)((int)item.Value);
								item.KnownProperty = true;
							}
							else if (string.Compare(item.Name, "RoundedCornerStyles") == 0)
							{
								m_roundedCornerStyles = (RoundedCornerStyles)item.Value;
								item.KnownProperty = true;
							}
							else if (string.Compare(item.Name, "Padding") == 0)
							{
								m_padding = (Thickness)item.Value;
								item.KnownProperty = true;
							}
							else if (string.Compare(item.Name, "Size") == 0)
							{
								System.Drawing.Size size = (System.Drawing.Size)item.Value;
                                this.Size = size;
								item.KnownProperty = true;
							}
							else if (string.Compare(item.Name, "TextAlignment") == 0)
							{
								m_textAlignment = (Alignment)item.Value;
								item.KnownProperty = true;
							}
						}
						if (!item.KnownProperty)
						{
							m_flags |= InternalStyleFlags.SetPropertyExist;
						}
					}
					m_lastDecodedIndex = m_styleValues.Count;
				}
				return m_baseAppearance;
			}
		}

		/// <summary>
		/// True when any appearance or value exists, or any layout field differs from its default;
		/// WriteXml writes nothing when this is false.
		/// </summary>
		private bool IsModified
		{
			get
			{
				if (m_baseAppearance!=null || m_styleValues.Count > 0)
					return true;
				if (m_padding != Thickness.Empty || m_textAlignment != (Alignment)(-1) || m_roundedCornerStyles != RoundedCornerStyles.All || m_roundedCornerRadius > 0)
					return true;
				return false;
			}
		}

		public override void ReadXml(UIReader reader)
		{
			// Read before attributes are visited, because moving to attributes changes what the
			// reader reports.
			bool isEmpty = reader.IsEmptyElement; 

			string defName = reader.GetAttribute("UseDefine");
			// The UseDefine copy happens first, so the attributes and children that follow
			// override the copied settings.
			if (defName != null)
			{
				object define = reader.GetStackObject(defName);
				if (define is UIStyle)
				{
					this.Copy(define as UIStyle);
				}
			}
			UIElementAppearance ea = this.UIBaseAppearance;
			// Attributes are scanned only when there are at least two; a lone attribute, whatever
			// it is, is not read.
			if (reader.AttributeCount > 1)
			{
				while (reader.MoveToNextAttribute())
				{
					string name;
					// FocusedText is the only case that breaks out to the statement after the
					// switch; every other case continues the loop.
					switch (name = reader.Name)
					{
						case "Name":
						case "UseDefine":
							continue;
						case "DefaultWidth":
							this.Size.Width = Convert.ToInt32(reader.Value);
							continue;
						case "DefaultHeight":
							this.Size.Height = Convert.ToInt32(reader.Value);
							continue;
						case "Padding":
							m_padding.FromShortString(reader.Value);
							continue;
						case "TextAlignment":
							m_textAlignment = (Alignment)Enum.Parse(typeof(Alignment), reader.Value, false);
							continue;
						case "RoundedCornerStyles":
							m_roundedCornerStyles = (RoundedCornerStyles)Enum.Parse(typeof(RoundedCornerStyles), reader.Value, false);
							
							continue;
						case "RoundedCornerRadius":
							m_roundedCornerRadius = (short)Convert.ToInt32(reader.Value);
							continue;
						// The normal state is set on the appearance itself; the other states pass
						// their field by ref, so SetNotNull can replace that field.
						case "NormalBackground":
							ea.SetNotNull(reader.ToUIBrush(reader.Value));
							continue;
						case "PressedBackground":
							UIAppearance.SetNotNull(ref ea.Pressed, reader.ToUIBrush(reader.Value));
							continue;
						case "DisabledBackground":
							UIAppearance.SetNotNull(ref ea.Disabled, reader.ToUIBrush(reader.Value));
							continue;
						case "FocusedBackground":
							UIAppearance.SetNotNull(ref ea.Focused, reader.ToUIBrush(reader.Value));
							continue;
						case "NormalText":
							ea.SetNotNull(reader.ToUIText(reader.Value));
							continue;
						case "PressedText":
							UIAppearance.SetNotNull(ref ea.Pressed, reader.ToUIText(reader.Value));
							continue;
						case "DisabledText":
							UIAppearance.SetNotNull(ref ea.Disabled, reader.ToUIText(reader.Value));
							continue;
						case "FocusedText":
							break;
						default:
							continue;
					}
					UIAppearance.SetNotNull(ref ea.Focused, reader.ToUIText(reader.Value));
				}
			}
			// Child nodes are read until an end element at or above the starting depth, which
			// marks the end of this style's element.
			if (!isEmpty)
			{
				int rootDepth = reader.Depth;
				while (reader.Read())
				{
					XmlNodeType nt = reader.NodeType;
					if (nt == XmlNodeType.Element)
					{
						string rname = reader.Name;
						string name = reader["Name"];

						// A brush named after a state becomes that state's background; any other
						// name is kept as a brush style value for SetUnknownProperties.
						if (rname == "Brush")
						{
							UIBrush newBrush = null;
							for (ElementState st = ElementState.Normal; st <= ElementState.Focused; st++)
							{
								if (name == bkgndNames[(int)st])
								{
									newBrush = new UIBrush();
									ea.SetBackground(st, newBrush);
									newBrush.ReadXml(reader);
									break;
								}
							}
							if (newBrush == null)
							{
								UIBrushStyle bs = this.AddBrushStyle(name);
								bs.Brush.ReadXml(reader);
							}
						}
						else if (rname == "Text")
						{
							UIText newtext = null;
							for (ElementState st = ElementState.Normal; st <= ElementState.Focused; st++)
							{
								if (name == txtNames[(int)st])
								{
									// Unlike brushes, the text is read fully before it is attached
									// to the state.
									newtext = new UIText();
									newtext.ReadXml(reader);
									ea.SetText(st, newtext);
									break;
								}
							}
							if (newtext == null)
							{
								UITextStyle ts = this.AddTextStyle(name);
								ts.Text.ReadXml(reader);
							}
							
						}
						else if (rname == "Element")
						{
                            // The nested style reads its own subtree and returns at its own end
                            // element.
                            UIStyle es = this.AddElementStyle(name);
							es.ReadXml(reader);
						}
						else if (rname == "Property")
						{
							string propName;
							// The reader returns both the value and its name; the name is used as
							// the value's key.
							object value = reader.ReadPropertyElement(out propName);
							m_styleValues.Add(new StyleValue(propName, value));
						}
					}
					else if (nt == XmlNodeType.EndElement)
					{
						if (reader.Depth <= rootDepth)
						{
							return;
						}
					}
				}
			}
		}

		public override void WriteXml(UIWriter writer, string name)
		{
			// Unmodified styles write nothing, not even an empty element.
			if (!IsModified)//no settings exist
				return;
			// Decodes pending values first, so WriteAll sees the current appearance.
			m_baseAppearance = this.UIBaseAppearance;
			if (name.StartsWith("Renvaren.UIElements."))
			{
				writer.WriteStartElement("Element");
				// The prefix "Renvaren.UIElements." is 19 characters, so Substring(17) keeps its
				// last two characters, "s.", in front of the type name.
				writer.WriteAttributeString("Name", name.Substring(17));
			}
			else if (name.StartsWith("Renvaren.UICharts."))
			{
				writer.WriteStartElement("Chart");
				// The prefix "Renvaren.UICharts." is 17 characters, so Substring(15) keeps its last
				// two characters, "s.", in front of the type name.
				writer.WriteAttributeString("Name", name.Substring(15));
			}
			else
			{
				writer.WriteStartElement("Element");
				writer.WriteAttributeString("Name", name);
			}
			// Only settings that differ from their defaults become attributes; padding is
			// converted with the writer's DPI unscale factors.
			if (m_padding != Thickness.Empty)
			{
				writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));
			}
			if (Size.Width > 0)
			{
				writer.WriteAttributeString("DefaultWidth", Size.Width.ToString());
			}
			if (Size.Height > 0)
			{
				writer.WriteAttributeString("DefaultHeight", Size.Height.ToString());
			}
			if (m_textAlignment != (Alignment)(-1))
			{
				writer.WriteAttributeString("TextAlignment", m_textAlignment.ToString());
			}
			if (m_roundedCornerStyles != RoundedCornerStyles.All)
			{
				writer.WriteAttributeString("RoundedCornerStyles", m_roundedCornerStyles.ToString());
			}
			if (m_roundedCornerRadius > 0)
			{
				writer.WriteAttributeString("RoundedCornerRadius", m_roundedCornerRadius.ToString());
			}
			m_baseAppearance.WriteAll(writer);

			// Writes the stored values inside the element just opened, before it is closed.
			base.WriteXml(writer, null);
			writer.WriteEndElement();
		}

        /// <summary>
        /// Sends each unknown value to the component. The styled property is resolved once and
        /// cached on the value, taken from the theme by name or from the default. A descriptor is
        /// fetched only when the property requires one. Nested styles and themes are applied to the
        /// property's current object, or to each item when it is enumerable. Read-only brush and
        /// text properties are copied into their existing object; everything else is set. An
        /// exception from one value is swallowed, and the next value is still tried.
        /// </summary>
        private void SetUnknownProperties(Object component, ref PropertyDescriptorCollection pdc)
        {
            int count = m_styleValues.Count;
            for (int i = 0; i < count; i++)
            {
                StyleValue sv = m_styleValues[i];
                if (sv != null && !sv.KnownProperty)
                {
					try
					{
						UIStyledProperty sp = sv.Property;
						if (sp == null)
						{
							sv.Property = m_theme.StyledProperties[sv.Name] as UIStyledProperty;
							if (sv.Property == null)
							{
								sv.Property = UITheme.DefaultStyledProperty;
							}
							sp = sv.Property;
						}
                        PropertyDescriptor pd = null;
                        if (sp.RequirePropertyDescriptor)
                        {
                            if (pdc == null)
                            {
                                Type tt = component.GetType();
                                // The cache is keyed by the component's runtime type; Find below
                                // matches names case-sensitively.
                                m_typeProperties.TryGetValue(tt, out pdc);
                                if (pdc == null)
                                {
                                    pdc = TypeDescriptor.GetProperties(component);
                                    m_typeProperties.Add(tt,pdc);
                                }
                            }
							pd = pdc.Find(sv.Name, false);
                        }
                        object value = sv.Value;
                        if (value is UIStyle)
                        {
                            // A set handler receives the nested style itself; without one, the
                            // style is applied to the object the getter returns, and a null result
                            // is ignored by ApplyStyle.
                            if (sp.HasSetHandler)
                            {
                                sp.SetValue(component, value, pd);
                            }
                            else
                            {
                                UIStyle st = (UIStyle)value;
                                object o = sp.GetValue(component, pd);

								if (o is IEnumerable)
								{
									foreach (object oo in (IEnumerable)o)
									{
										st.ApplyStyle(oo);
									}
								}
								else
								{
									st.ApplyStyle(o);
								}
                            }
                        }
						else if (value is UITheme)
						{
							UITheme tm = (UITheme)value;
							object o = sp.GetValue(component, pd);

							if (o is IEnumerable)
							{
								foreach (object oo in (IEnumerable)o)
								{
									tm.ApplyStyle(oo);
								}
							}
							else
							{
								tm.ApplyStyle(o);
							}
						}
						else if (pd != null && pd.IsReadOnly)
						{
							if (value is UIBrushStyle)
							{
								UIBrush dest = pd.GetValue(component) as UIBrush;
								UIBrush src = ((UIBrushStyle)value).Brush;
								if (src != null && dest != null)
								{
									dest.Copy(src);
								}
							}
							else if (value is UITextStyle)
							{
								UIText dest = pd.GetValue(component) as UIText;
								UIText src = ((UITextStyle)value).Text;
								if (src != null && dest != null)
								{
									dest.Copy(src);
								}
							}
						}
						else
						{
							if (value is UIBrushStyle)
							{
								sp.SetValue(component, ((UIBrushStyle)value).Brush, pd);
							}
							else if (value is UITextStyle)
							{
								sp.SetValue(component, ((UITextStyle)value).Text, pd);
							}
							else
							{
								// Plain values go through the styled property's setter with the
								// descriptor, which may be null when the property needs none.
								sp.SetValue(component, value, pd);
							}
						}
					}
					catch (Exception)
					{
					}
                }
            }
        }

	}
}
