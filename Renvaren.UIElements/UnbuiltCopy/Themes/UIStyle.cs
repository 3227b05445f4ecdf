/*
 * Holds a hierarchical style made of named style values, inherited from StyleValues, plus a cached
 * base appearance with per-state backgrounds and text, padding, size, text alignment and corner
 * settings. Values arrive from XML, from the Add methods or from an element, and UIBaseAppearance
 * decodes newly added values with well-known names into the appearance and fields, marking the
 * rest as unknown. ApplyStyle runs the parent chain first so this style's settings win, then
 * pushes the appearance into a UIRectangle and sets unknown values through property descriptors,
 * recursing into nested styles. WriteXml emits only settings that differ from their defaults.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Renvaren.UIElements;
using Renvaren.UIElements.Internals;
using Alignment = Renvaren.Drawing.Alignment;
using RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles;
using Renvaren.UIElements.CompactFramework;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	///  provides styling support for UIElement controls.
	/// </summary>
	/// <remarks>
	/// Use the members of this class to read or modify style attributes of UIElement
	/// controls such as UIButton, UIMenu, UITitleBar, UITabControl,
	/// UIShortcutBar, UIStatusBar, UIPropertyPage and UIPropertyPageItem.    
	/// </remarks>
	public class UIStyle : StyleValues  
	{
		/// <summary>
		/// The initializer runs at type initialization with a null theme, so this instance binds to
		/// whatever UIThemeManager.CurrentTheme is at that moment.
		/// </summary>
		public static readonly UIStyle Empty = new UIStyle((UITheme)null);
		/// <summary>
		/// Applied before this style in ApplyStyle; null for a root style.
		/// </summary>
		protected UIStyle m_parent;
		private UITheme m_theme;
		/// <summary>
		/// One descriptor collection per component type, shared by every style and filled lazily in
		/// SetUnknownProperties.
		/// </summary>
		private static Dictionary<Type, PropertyDescriptorCollection> m_typeProperties = new Dictionary<Type, PropertyDescriptorCollection>();

		/// <summary>
		/// Creates empty UIStyle.
		/// </summary>
		/// <remarks>The UIStyle controls appearance of following UIElements:
		/// UIButton, UIMenu, UITitleBar, UITabControl, UIShortcutBar,
		/// UIStatusBar, UIPropertyPage, UIPropertyPageItem.
		/// </remarks>
		public UIStyle(UITheme theme)
		{
			m_parent = null;
			// A null theme falls back to the theme that is current at construction, not at use.
			m_theme = (theme == null) ? UIThemeManager.CurrentTheme : theme;
		}

		/// <summary>
		/// Creates new instance of UIStyle.
		/// </summary>
		/// <remarks>
		/// The UIStyle controls appearance of following UIElements:
		/// UIButton, UIMenu, UITitleBar, UITabControl, UIShortcutBar,
		/// UIStatusBar, UIPropertyPage, UIPropertyPageItem.
		/// </remarks>
		public UIStyle(UIStyle parent)
		{
			m_parent = parent;
			// The theme is inherited from the parent, falling back to the current theme when there
			// is no parent or the parent has none.
			m_theme = (parent == null || parent.m_theme == null) ? UIThemeManager.CurrentTheme : parent.m_theme;
		}

		public UITheme Theme
		{
			get { return m_theme; }
		}

		internal Colors DefaultColors
		{
			get { return m_theme.m_colors; }
		}

		internal Fonts DefaultFonts
		{
			get { return m_theme.m_fonts; }
		}

		public UIStyle Parent
		{
			get { return m_parent; }
		}

		#region Bacground & Text state names, padding, size, alignment, corners
		/// <summary>
		/// Both arrays are indexed by (int)ElementState in loops from Normal to Focused, so their
		/// order must follow the enum and hold one entry per state in that range.
		/// </summary>
		internal static string[] bkgndNames = {
									"NormalBackground",
									"PressedBackground",
									"DisabledBackground",
									"FocusedBackground"
								  };
		internal static string[] txtNames = {
									"NormalText",
									"PressedText",
									"DisabledText",
									"FocusedText"
								  };

		/// <summary>
		/// Created lazily. A non-null value alone makes IsModified report true.
		/// </summary>
		private UIElementAppearance m_baseAppearance;
		internal Thickness m_padding = Thickness.Empty;
		internal Size Size = Size.Empty;
		internal Alignment m_textAlignment = Alignment.NotSet;
		internal RoundedCornerStyles m_roundedCornerStyles = RoundedCornerStyles.All;
		/// <summary>
		/// A value of zero or less means unset; WriteXml writes the radius only when it is
		/// positive.
		/// </summary>
		internal short m_roundedCornerRadius = 0;
		#endregion

		#region Copy

		/// <summary>
		/// The current appearance is disposed and replaced with a clone of the source's, so the two
		/// styles never share one appearance object.
		/// </summary>
		internal override void Copy(StyleValues src)
		{
			base.Copy(src);
			if (src is UIStyle)
			{
				UIStyle s = (UIStyle)src;
				if (m_baseAppearance != null)
				{
					m_baseAppearance.Dispose();
					m_baseAppearance = null;
				}
				m_padding = s.m_padding;
				Size = s.Size;
				m_textAlignment = s.m_textAlignment;
				m_roundedCornerStyles = s.m_roundedCornerStyles;
				m_roundedCornerRadius = s.m_roundedCornerRadius;
				if (s.m_baseAppearance != null)
				{
					m_baseAppearance = s.m_baseAppearance.Clone();
				}
			}
		}

		#endregion

		#region Manage nested styles

		/// <summary>
		/// Creates element style object.
		/// </summary>
		/// <param name="propertyName">The name of UIStyle property, for example "ShortcutBarStyle".
		/// For available property names see help topic "UIStyle control appearance by property"
		/// </param>
		/// <remarks> see help topic "Styling settings: Element Style" for usage examples.</remarks>
		public UIStyle AddElementStyle(Type propertyName)
		{
			// The type's ToString() result, its full name, becomes the property name. The nested
			// style shares this theme but has no parent, so it inherits none of these settings.
			UIStyle result = new UIStyle(m_theme);
			// Duplicates are not checked; Get returns the first entry whose name matches.
			m_styleValues.Add(new StyleValue(propertyName.ToString(), result));
			return result;
		}

		/// <summary>
		/// Creates element child style object. 
		/// </summary>
		/// <param name="propertyName">
		/// The name of UIStyle property, for example "ShortcutBarStyle".
		/// For available property names see help topic "UIStyle control appearance by property"
		/// </param>
		/// <remarks> see help topic "Styling settings: Element Style" for usage examples.</remarks>
		public UIStyle AddElementStyle(string propertyName)
		{
			UIStyle result = new UIStyle(m_theme);
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		/// <summary>
		/// Returns cached element style object with the specified property name.
		/// If an associated element style object does not exist within this style,
		/// a new object is returned.
		/// </summary>
		/// <param name="propertyName">
		/// The name of UIStyle property, for example "ShortcutBarStyle".
		/// For available property names see help topic "UIStyle control appearance by property"
		/// </param>
		/// <remarks> see help topic "Styling settings: Element Style" for usage examples.</remarks>
		public UIStyle GetOrCreateElementStyle(string propertyName)
		{
			// A new UIStyle is constructed on every call, even when Set returns an existing value.
			return (UIStyle)Set(propertyName, new UIStyle(m_theme));
		}

		/// <summary>
		/// Creates brush style object.
		/// </summary>
		/// <param name="propertyName">
		/// The name of UIBrushStyle property, for example "TabBackground1".
		/// For available property names see help topic "UIStyle control appearance by property"
		/// </param>
		/// <returns>Returns created brush style</returns>
		/// <remarks> see help topic "Styling settings: Brush Style" for usage examples.</remarks>
		public UIBrushStyle AddBrushStyle(string propertyName)
		{
			UIBrushStyle result = new UIBrushStyle();
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		/// <summary>
		/// Returns brush style object with same property Name or null if object with required name does not exist.
		/// </summary>
		public UIBrushStyle GetBrushStyle(string propertyName)
		{
			object value = Get(propertyName);
			// A value with this name that is not a brush style also yields null.
			if (!(value is UIBrushStyle))
				return null;
			return (UIBrushStyle)value;
		}

		/// <summary>
		/// Creates text style object.
		/// </summary>
		/// <param name="propertyName">
		/// The name of <see cref="UITextStyle"/> property, for example "TabText1".
		/// For available property names see help topic "UIStyle control appearance by property"
		/// </param>
		/// <returns>Returns created text style</returns>
		/// <remarks> see help topic "Styling settings: Text Style" for usage examples.</remarks>
		public UITextStyle AddTextStyle(string propertyName)
		{
			UITextStyle result = new UITextStyle();
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		public UITextStyle GetTextStyle(string propertyName)
		{
			// Unlike GetBrushStyle, this goes through Set and so may add an entry rather than only
			// reading.
			return (UITextStyle)Set(propertyName, new UITextStyle());
		}
		#endregion

		#region Applying

		/// <summary>
		/// The descriptor collection starts null and is resolved at most once for the whole parent
		/// chain, which shares it by ref.
		/// </summary>
		public void ApplyStyle(object component)
		{
			if (component == null)
				return;
			PropertyDescriptorCollection pdc = null;
			ApplyStyle(component, ref pdc);
		}

		/// <summary>
		/// Parents are applied first, recursively, so values from this style are set last and
		/// override theirs. For UIRectangle targets, StyleApplying is set around the work; other
		/// targets that implement IThemeable copy m_themeObject instead.
		/// </summary>
		protected void ApplyStyle(object component, ref PropertyDescriptorCollection pdc)
		{
			UIRectangle rect = component as UIRectangle;
			if (m_parent != null)
				m_parent.ApplyStyle(component, ref pdc);
			if (rect != null)
			{
				rect.StyleApplying = true;

				// The first application captures the target's current padding, corners and
				// alignment as this style's own values and lets the element seed the appearance;
				// later applications reuse them.
				if (m_baseAppearance == null)
				{
					m_baseAppearance = new UIElementAppearance(this);
					rect.SetDefaultAppearance(m_baseAppearance, this);
					// At this point any stored value may need setting by reflection;
					// SetUnknownProperties skips the ones already marked known.
					if (m_styleValues.Count > 0)
						m_flags |= InternalStyleFlags.IncluseUnknownProperties;
					else
						m_flags &= ~InternalStyleFlags.IncluseUnknownProperties;

					m_padding = rect.Padding;
					m_roundedCornerStyles = rect.RoundedCornerStyles;
					m_roundedCornerRadius = rect.m_roundedCornerRadius;
					if (rect is UIControl)
						m_textAlignment = ((UIControl)rect).TextAlignment;
				}
				// Any appearance style other than Default or NoStyle is reset to Default before
				// the element reads the style.
				if (m_baseAppearance.AppearanceStyle != AppearanceStyle.Default && m_baseAppearance.AppearanceStyle != AppearanceStyle.NoStyle)
					m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
				rect.OnApplyStyle(this);
				if ((m_flags & InternalStyleFlags.IncluseUnknownProperties) != 0)
					SetUnknownProperties(component, ref pdc);

				rect.StyleApplying = false;
			}
			else
			{
				IThemeable themeable = component as IThemeable;
				// Copying is skipped when the component is the theme object itself.
				if (themeable != null && m_themeObject != null && m_themeObject != themeable)
					themeable.Copy(m_themeObject);
			}
		}


		/// <summary>
		/// Captures an element's layout settings and discards every named value. If the element
		/// holds its own cloned appearance, its contents move into this style's appearance and the
		/// element then references that shared object.
		/// </summary>
		internal void ElementToStyle(UIElement element)
		{
			if (m_styleValues.Count > 0)
				m_styleValues.Clear();
			if (m_baseAppearance == null)
			{
				m_baseAppearance = new UIElementAppearance(this);
			}
			m_padding = element.Padding;
			m_roundedCornerStyles = element.RoundedCornerStyles;
			m_roundedCornerRadius = (short)element.RoundedCornerRadius;

			if (element.IsAppearanceCloned)
			{
				m_baseAppearance.Move(element.m_baseAppearance);
				element.DisposeAppearance();
				element.m_baseAppearance = m_baseAppearance;
			}

			if (element is UIControl)
				m_textAlignment = ((UIControl)element).TextAlignment;
		}

		/// <summary>
		/// The reverse of ElementToStyle: after disposing its own appearance, the element
		/// references this style's appearance object itself rather than a copy. Drawn objects are
		/// reset first so the element redraws with the new settings.
		/// </summary>
		internal void StyleToElement(UIElement element)
		{
			element.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			element.Padding = this.m_padding;
			element.RoundedCornerStyles = m_roundedCornerStyles;
			element.m_roundedCornerRadius = m_roundedCornerRadius;
			if (element is UIControl)
				((UIControl)element).m_textAlignment = this.m_textAlignment;
			element.DisposeAppearance();
			element.m_baseAppearance = this.m_baseAppearance;
		}

		/// <summary>
		/// Clears IsScaled on the normal brush and on the Focused, Disabled and Pressed brushes
		/// where present, so those brushes are treated as unscaled again.
		/// </summary>
		internal void ResetScaleFlags()
		{
			if (m_baseAppearance != null)
			{
				if (m_baseAppearance.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.m_brush;
					brush.m_flags &= ~BrushFlags.IsScaled;
				}
				if (m_baseAppearance.Focused != null && m_baseAppearance.Focused.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Focused.m_brush;
					brush.m_flags &= ~BrushFlags.IsScaled;
				}
				if (m_baseAppearance.Disabled != null && m_baseAppearance.Disabled.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Disabled.m_brush;
					brush.m_flags &= ~BrushFlags.IsScaled;
				}
				if (m_baseAppearance.Pressed != null && m_baseAppearance.Pressed.m_brush != null)
				{
					UIBrush brush = m_baseAppearance.Pressed.m_brush;
					brush.m_flags &= ~BrushFlags.IsScaled;
				}
			}
		}

		/// <summary>
		/// Named values take precedence, matched case-sensitively with the first match winning.
		/// Only after that do the state names such as "PressedText" resolve to the brush or text of
		/// that state's appearance, with null when the state has no appearance.
		/// </summary>
		public override object Get(string propertyName)
		{
			for (int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if (String.Compare(propertyName, sv.Name) == 0)
					return sv.Value;
			}

			// The getter creates the appearance and decodes pending values before the state lookup
			// reads it.
			if (m_baseAppearance == null)
				m_baseAppearance = UIBaseAppearance;
			for (ElementState s = ElementState.Normal; s <= ElementState.Focused; s++)
			{
				if (String.Compare(bkgndNames[(int)s], propertyName) == 0)
				{
					UIAppearance bkgnd = m_baseAppearance.Appearance(s);
					if (bkgnd == null)
						return null;
					return bkgnd.m_brush;
				}
				if (String.Compare(txtNames[(int)s], propertyName) == 0)
				{
					UIAppearance txt = m_baseAppearance.Appearance(s);
					if (txt == null)
						return null;
					return txt.m_text;
				}
			}
			return null;
		}

		/// <summary>
		/// Decoding is incremental. For example, with five values and m_lastDecodedIndex at 3, only
		/// entries 3 and 4 are examined, and the index then becomes 5. Recognised names go into the
		/// appearance or fields and are marked KnownProperty; any other entry sets
		/// IncluseUnknownProperties so ApplyStyle sets it by reflection.
		/// </summary>
		internal UIElementAppearance UIBaseAppearance
		{
			get
			{
				if (m_baseAppearance == null)
					m_baseAppearance = new UIElementAppearance(this);
				if (m_lastDecodedIndex < m_styleValues.Count)
				{
					for (int i = m_lastDecodedIndex; i < m_styleValues.Count; i++)
					{
						StyleValue sv = m_styleValues[i];
						// Entries already marked known are left alone; an unknown entry is tried
						// again only when it is at or past the decoded index.
						if (!sv.KnownProperty)
						{
							if (sv.Value is UIBrushStyle)
							{
								UIBrushStyle bs = (UIBrushStyle)sv.Value;
								for (ElementState s = ElementState.Normal; s <= ElementState.Focused; s++)
								{
									if (sv.Name == bkgndNames[(int)s])
									{
										m_baseAppearance.SetBackground(s, bs.Brush);
										sv.KnownProperty = true;
										break;
									}
								}
							}
							else if (sv.Value is UITextStyle)
							{
								UITextStyle ts = (UITextStyle)sv.Value;
								for (ElementState s = ElementState.Normal; s <= ElementState.Focused; s++)
								{
									if (sv.Name == txtNames[(int)s])
									{
										m_baseAppearance.SetText(s, ts.Text);
										sv.KnownProperty = true;
										break;
									}
								}
							}
							else if (String.Compare(sv.Name, "AppearanceStyle") == 0)
							{
								m_baseAppearance.AppearanceStyle = (AppearanceStyle)sv.Value;
								sv.KnownProperty = true;
							}
							else if (String.Compare(sv.Name, "RoundedCornerRadius") == 0)
							{
								// The value must be a boxed int, since unboxing a boxed int
								// straight to short throws; the double cast first unboxes and then
								// narrows.
								this.m_roundedCornerRadius = (short)((int)sv.Value);
								sv.KnownProperty = true;
							}
							else if (String.Compare(sv.Name, "RoundedCornerStyles") == 0)
							{
								this.m_roundedCornerStyles = (RoundedCornerStyles)sv.Value;
								sv.KnownProperty = true;
							}
							else if (String.Compare(sv.Name, "Padding") == 0)
							{
								this.m_padding = (Thickness)sv.Value;
								sv.KnownProperty = true;
							}
							else if (String.Compare(sv.Name, "Size") == 0)
							{
								Size s = (Size)sv.Value;
								this.Size = s;
								sv.KnownProperty = true;
							}
							else if (String.Compare(sv.Name, "TextAlignment") == 0)
							{
								this.m_textAlignment = (Alignment)sv.Value;
								sv.KnownProperty = true;
							}
						}
						if (!sv.KnownProperty)
							m_flags |= InternalStyleFlags.IncluseUnknownProperties;
					}
					m_lastDecodedIndex = m_styleValues.Count;
				}

			
				return m_baseAppearance;
			}
		}

		/// <summary>
		/// For example, a style with no values, no appearance, empty padding, NotSet alignment, All
		/// corners and radius 0 counts as unmodified, and WriteXml writes nothing for it. Size is
		/// not considered.
		/// </summary>
		bool IsModified
		{
			get
			{
				if (m_baseAppearance != null || m_styleValues.Count > 0)
					return true;
				if (m_padding == Thickness.Empty && m_textAlignment == Alignment.NotSet && m_roundedCornerStyles == RoundedCornerStyles.All && m_roundedCornerRadius <= 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// A UseDefine attribute first copies a previously defined style from the reader's stack,
		/// so attributes and children read afterwards override it. Attributes set fields and state
		/// backgrounds or text directly. Child elements named after a state become that state's
		/// brush or text; all others become named brush, text, nested element or property values.
		/// </summary>
		public override void ReadXml(UIReader reader)
		{
			UIElementAppearance appearance;
			bool empty = reader.IsEmptyElement;
			string useDefine = reader.GetAttribute("UseDefine");
			if (useDefine != null)
			{
				object define = reader.GetStackObject(useDefine);
				if (define is UIStyle)
					this.Copy((UIStyle)define);
			}
			// The appearance is obtained after the copy, so it also decodes values taken over from
			// the define.
			appearance = UIBaseAppearance;


			#region Read properties

			// With exactly one attribute, the attribute list is not scanned at all.
			if (reader.AttributeCount > 1)
			{
				while (reader.MoveToNextAttribute())
				{
					switch (reader.Name)
					{
						case "Name":
						case "UseDefine":
							break;
						case "DefaultWidth":
							this.Size.Width = Convert.ToInt32(reader.Value);
							break;
						case "DefaultHeight":
							this.Size.Height = Convert.ToInt32(reader.Value);
							break;
						case "Padding":
							this.m_padding.FromShortString(reader.Value);
							break;
						case "TextAlignment":
							this.m_textAlignment = (Alignment)Enum.Parse(typeof(Alignment), reader.Value, false);
							break;
						case "RoundedCornerStyles":
							this.m_roundedCornerStyles = (RoundedCornerStyles)Enum.Parse(typeof(RoundedCornerStyles), reader.Value, false);
							break;
						case "RoundedCornerRadius":
							this.m_roundedCornerRadius = (short)Convert.ToInt32(reader.Value);
							break;
						case "NormalBackground":
							// The normal state lives on the appearance itself; other states are
							// passed by ref so the helper can replace that state's appearance
							// reference.
							appearance.SetNotNull(reader.ToUIBrush(reader.Value));
							break;
						case "PressedBackground":
							UIAppearance.SetNotNull(ref appearance.Pressed, reader.ToUIBrush(reader.Value));
							break;
						case "DisabledBackground":
							UIAppearance.SetNotNull(ref appearance.Disabled, reader.ToUIBrush(reader.Value));
							break;
						case "FocusedBackground":
							UIAppearance.SetNotNull(ref appearance.Focused, reader.ToUIBrush(reader.Value));
							break;
						case "NormalText":
							appearance.SetNotNull(reader.ToUIText(reader.Value));
							break;
						case "PressedText":
							UIAppearance.SetNotNull(ref appearance.Pressed, reader.ToUIText(reader.Value));
							break;
						case "DisabledText":
							UIAppearance.SetNotNull(ref appearance.Disabled, reader.ToUIText(reader.Value));
							break;
						case "FocusedText":
							UIAppearance.SetNotNull(ref appearance.Focused, reader.ToUIText(reader.Value));
							break;
					}
				}
			}
			if (!empty)
			{
				// Depth of this style's start element. An end tag at this depth or shallower ends
				// the style, while nested Element children consume their own end tags in their
				// recursive ReadXml.
				int depth = reader.Depth;
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							string elementName = reader.Name;
							string propertyName = reader["Name"];
							if (elementName == "Brush")
							{
								UIBrush ubrush = null;
								for (ElementState s = ElementState.Normal; s <= ElementState.Focused; s++)
								{
									if (propertyName == bkgndNames[(int)s])
									{
										ubrush = new UIBrush();
										appearance.SetBackground(s, ubrush);
										ubrush.ReadXml(reader);
										break;
									}
								}
								// A name that is not a state name is stored as a named brush
								// style, to be applied later as an unknown property.
								if (ubrush == null)
								{
									UIBrushStyle style = this.AddBrushStyle(propertyName);
									style.Brush.ReadXml(reader);
								}
							}
							else if (elementName == "Text")
							{
								UIText utext = null;
								for (ElementState s = ElementState.Normal; s <= ElementState.Focused; s++)
								{
									if (propertyName == txtNames[(int)s])
									{
										utext = new UIText();
										utext.ReadXml(reader);
										appearance.SetText(s, utext);
										break;
									}
								}
								if (utext == null)
								{
									UITextStyle tstyle = this.AddTextStyle(propertyName);
									tstyle.Text.ReadXml(reader);
								}
							}
							else if (elementName == "Element")
							{
								UIStyle style = this.AddElementStyle(propertyName);
								style.ReadXml(reader);
							}
							else if (elementName == "Property")
							{
								string name;
								object value = reader.ReadPropertyElement(out name);
								// Appended raw; well-known names among them, such as "Padding",
								// are decoded on the next UIBaseAppearance read.
								m_styleValues.Add(new StyleValue(name, value));
							}
							break;
						case XmlNodeType.EndElement:
							if (reader.Depth <= depth)
								return;
							break;
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Writes nothing for an unmodified style. The name is shortened for library namespaces and
		/// written as an Element or Chart tag, followed by non-default layout attributes, the
		/// appearance and the named values.
		/// </summary>
		public override void WriteXml(UIWriter writer, string name)
		{
			if (!this.IsModified)
				return;

			// Decodes any pending values before the appearance is written.
			m_baseAppearance = UIBaseAppearance;

			if (name.StartsWith("Renvaren.UIElements."))
			{
				writer.WriteStartElement("Element");
				writer.WriteAttributeString("Name", name.Substring(17));
			}
			else if (name.StartsWith("Renvaren.UICharts."))
			{
				writer.WriteStartElement("Chart");
				writer.WriteAttributeString("Name", name.Substring(15));
			}
			else
			{
				writer.WriteStartElement("Element");
				writer.WriteAttributeString("Name", name);
			}


			if (m_padding != Thickness.Empty)
				writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));

			if (Size.Width > 0)
				writer.WriteAttributeString("DefaultWidth", Size.Width.ToString());
			if (Size.Height > 0)
				writer.WriteAttributeString("DefaultHeight", Size.Height.ToString());

			if (m_textAlignment != Alignment.NotSet)
				writer.WriteAttributeString("TextAlignment", m_textAlignment.ToString());
			if (m_roundedCornerStyles != RoundedCornerStyles.All)
				writer.WriteAttributeString("RoundedCornerStyles", m_roundedCornerStyles.ToString());
			if (m_roundedCornerRadius > 0)
				writer.WriteAttributeString("RoundedCornerRadius", m_roundedCornerRadius.ToString());

			m_baseAppearance.WriteAll(writer);
			base.WriteXml(writer, null);
			writer.WriteEndElement();
		}
		#endregion

		#region SetUnknownProperties

		/// <summary>
		/// For each value not decoded into the appearance, this resolves a UIStyledProperty by name
		/// from the theme, falling back to the default one, and caches it on the value. A
		/// descriptor is looked up only when the property needs one. Nested UIStyle and UITheme
		/// values are applied to the component's current property value, or to each item when it is
		/// enumerable. Read-only brush or text properties are updated by copying into the existing
		/// object, and anything else is set directly.
		/// </summary>
		void SetUnknownProperties(object component, ref PropertyDescriptorCollection pdc)
		{
			// The count is taken once, so values appended while applying are not visited in this
			// pass.
			for (int count = m_styleValues.Count, i = 0; i < count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if (sv != null && !sv.KnownProperty)
				{
					// An exception from resolving or setting one value is caught and ignored, so
					// the remaining values are still applied.
					try
					{
						UIStyledProperty sp = sv.Property;
						if (sp == null)
						{
							sv.Property = m_theme.StyledProperties[sv.Name] as UIStyledProperty;
							if (sv.Property == null)
								sv.Property = UITheme.DefaultStyledProperty;
							sp = sv.Property;
						}
						PropertyDescriptor pd = null;
						if (sp.RequirePropertyDescriptor)
						{
							// The collection depends only on the component's type, so it is
							// resolved once and reused for every value and every style in the
							// parent chain.
							if (pdc == null)
							{
								Type t = component.GetType();
								m_typeProperties.TryGetValue(t, out pdc);
								if (pdc == null)
								{
									pdc = TypeDescriptor.GetProperties(component);
									m_typeProperties.Add(t, pdc);
								}
							}
							// The match is case-sensitive; pd stays null when the type has no such
							// property.
							pd = pdc.Find(sv.Name, false);
						}
						object value = sv.Value;
						if (value is UIStyle)
						{
							// A set handler receives the whole style; otherwise the style is
							// applied to the object the property currently holds.
							if (sp.HasSetHandler)
								sp.SetValue(component, value, pd);
							else
							{
								UIStyle style = (UIStyle)value;
								object ubg = sp.GetValue(component, pd);
								if (ubg is System.Collections.IEnumerable)
								{
									System.Collections.IEnumerable ubgl = (System.Collections.IEnumerable)ubg;
									foreach (object o in ubgl)
										style.ApplyStyle(o);
								}
								else
									style.ApplyStyle(ubg);
							}
						}
						else if (value is UITheme)
						{
							UITheme theme = (UITheme)value;
							object ubg = sp.GetValue(component, pd);
							if (ubg is System.Collections.IEnumerable)
							{
								System.Collections.IEnumerable ubgl = (System.Collections.IEnumerable)ubg;
								foreach (object o in ubgl)
									theme.ApplyStyle(o);
							}
							else
								theme.ApplyStyle(ubg);
						}
						else if (pd != null && pd.IsReadOnly)		// may be brushes that does not have set protected
						{
							if (value is UIBrushStyle)
							{
								UIBrush tgtBrush = pd.GetValue(component) as UIBrush;
								UIBrush srcBrush = ((UIBrushStyle)value).Brush;
								if (srcBrush != null && tgtBrush != null)
									tgtBrush.Copy(srcBrush);
							}
							else if (value is UITextStyle)
							{
								UIText tgtText = pd.GetValue(component) as UIText;
								UIText srcText = ((UITextStyle)value).Text;
								if (srcText != null && tgtText != null)
									tgtText.Copy(srcText);
							}
						}
						else
						{
							if (value is UIBrushStyle)
								sp.SetValue(component, ((UIBrushStyle)value).Brush, pd);
							else if (value is UITextStyle)
								sp.SetValue(component, ((UITextStyle)value).Text, pd);
							else
								sp.SetValue(component, value, pd);
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}

		#endregion
	}
}
