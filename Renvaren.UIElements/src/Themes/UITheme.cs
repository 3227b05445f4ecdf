/*
 * Holds a user interface theme: a table of shared UIStyle objects keyed by style name or by a
 * type's full name, plus default colors, fonts, roller style, corner radius and cached resource
 * images. ApplyStyle and GetStyle add a new UIStyle whenever their key is missing, so every
 * element resolving to the same key shares one style object. ReadXml fills the table and the
 * defaults from a Theme element, replacing and then disposing any style already stored under the
 * same key, while WriteXml writes everything back normalized to 96 DPI and Save routes a name or
 * path to the writer. Named styled properties map property names to static handlers that either
 * push a value onto matching element types or return a part of an element. Clear disposes every
 * style and drops the table, after which Save returns without writing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Renvaren.UIElements.Resources;

namespace Renvaren.UIElements.Themes
{
    /// <summary>
	/// Theme that defines common properties of user interface elements.
	/// </summary>
    public class UITheme : IDisposable, IUISerializable
    {
		/// <summary>
		/// Styled properties.
		/// </summary>
		private Hashtable m_styledProperties;
		/// <summary>
		/// Default colors. The parameterless constructor and the DefaultColors setter fall back to
		/// Colors.Default, and WriteXml writes them only when they differ from that default.
		/// </summary>
		internal Colors m_colors;
		/// <summary>
		/// Image stack owned by the theme. SetImageStack disposes the previous stack before storing
		/// a new one, and Clear disposes it through SetImageStack(null).
		/// </summary>
		internal UIResources m_images;
        /// <summary>
        /// Roller style. ReadXml reads a RollerStyle element into this object, WriteXml writes it
        /// only when it differs from UIRollerStyle.Empty, and CreateRollerBkgnd builds roller
        /// backgrounds from it.
        /// </summary>
        internal UIRollerStyle m_roller = UIRollerStyle.Empty;
		internal Fonts m_fonts = Fonts.Default;
		/// <summary>
		/// Cached roller background. It is built on the first use of RollerBkgnd and set back to
		/// null by ResetResourceImages, so it is rebuilt from the new images on the next use.
		/// </summary>
		private RollerBkgnd m_rollerBkgnd;
		/// <summary>
		/// Stays -1 unless the constructor that takes a corner radius supplies a value.
		/// </summary>
		protected int m_defaultCornerRadius = -1;
        /// <summary>
        /// Read from the ScaleBorders attribute in ReadXml and handed on to the reader. WriteXml
        /// writes it back as 1 or 0.
        /// </summary>
        bool m_bScaleBorders = true;
        /// <summary>
        /// One instance shared by all themes. It is created on the first access of
        /// DefaultStyledProperty.
        /// </summary>
        static UIStyledProperty m_defaultStyledProperty = null;

		public UITheme()
		{
			// Uses the library default colors. The corner radius keeps its initial -1.
			m_colors = Colors.Default;
		}

		public UITheme(System.Drawing.Color baseColor)
		{
            // Builds the default colors from baseColor with Transparent as the second color. The
            // corner radius stays -1.
            m_colors = new Colors(baseColor, System.Drawing.Color.Transparent);
		}

		/// <summary>
		/// Theme class initializer.
		/// </summary>
		/// <param name="baseColor">Base color theme.</param>
		/// <param name="roundedCornerRadius">Default corner radius for controls.</param>
		public UITheme(System.Drawing.Color baseColor, int roundedCornerRadius)
		{
            // The radius is stored as given, with no range check, and is returned unchanged by
            // DefaultCornerRadius.
            m_defaultCornerRadius = roundedCornerRadius;
            m_colors = new Colors(baseColor, System.Drawing.Color.Transparent);
		}

		public virtual void Dispose()
		{
			// Only calls Clear, so a disposed theme has neither a style table nor an image stack.
			Clear();
		}

        /// <summary>
        /// Forwards the reset to every stored style, so each style clears its own scale flags.
        /// </summary>
        internal void ResetScaleFlags()
        {
            // if m_styles is NULL, then theme was already disposed
            if (m_styles != null)
                foreach (UIStyle style in m_styles.Values)
                    style.ResetScaleFlags();
        }

		/// <summary>
		/// Release objects.
		/// </summary>
        public void Clear()
        {
            // Each style is disposed before the table is emptied and set to null. After this,
            // Styles returns null and Save writes nothing.
            if (m_styles != null)
            {
                foreach (UIStyle style in m_styles.Values)
                    style.Dispose();
                m_styles.Clear();
                m_styles = null;
            }
            // Passing null disposes the current image stack and leaves the theme without one.
            SetImageStack(null);
        }

		/// <summary>
		/// Default corner raidus.
		/// </summary>
		public int DefaultCornerRadius
		{
			// Returns -1 when no radius was given at construction.
			get{
                return m_defaultCornerRadius;
			}
		}
        /// <summary>
        /// Assigning null stores Fonts.Default instead, so this setter never leaves m_fonts null.
        /// </summary>
        internal Fonts DefaultFonts { get { return m_fonts; } set { m_fonts = (value != null) ? value : Fonts.Default; } }
        /// <summary>
        /// Assigning null stores Colors.Default instead, so this setter never leaves m_colors null.
        /// </summary>
        internal Colors DefaultColors { get { return m_colors; } set { m_colors = (value != null) ? value : Colors.Default; } }

		/// <summary>
		/// The theme takes ownership of images: the previously held stack is disposed first, then
		/// replaced.
		/// </summary>
		internal void SetImageStack(UIResources images)
		{
			if (m_images != null)
				m_images.Dispose();
			m_images = images;
		}
		
		/// <summary>
		/// Converts a name into a path.
		/// The converted path is interpreted as the absolute path or
		/// the relative path to the theme file.
		/// </summary>
		/// <param name="name">The name that is converted into the path.</param>
		/// <returns>The path.</returns>
		virtual protected string GetPath(string name)
		{
			// Appends .xml and puts a backslash in front; for example, the name Blue becomes
			// \Blue.xml. Subclasses can override this to resolve names elsewhere.
			return "\\" + name + ".xml";
		}

		/// <summary>
		/// Saves the theme in an xml file.
		/// </summary>
		/// <param name="name">The name of the theme (it is converted into a path with @GetPath()@).</param>
		public void Save(string name)
		{
			// Nothing is written once Clear has dropped the style table.
			if (m_styles == null)
				return;

			// A name that already starts with a backslash is used unchanged as a path, and any
			// other name goes through GetPath. The name must be non-empty, because its first
			// character is read.
			if (name[0] != '\\')
				name = GetPath(name);

            // Hands the theme and the final path to UIWriter.Save.
            UIWriter.Save(this, name);
		}

        public static UIStyledProperty DefaultStyledProperty
        {
            get
            {
                // Created lazily on first access. Every later access returns the same
                // UISDefaultStyledProperty instance.
                if (m_defaultStyledProperty == null)
                    m_defaultStyledProperty = new UISDefaultStyledProperty();
                return m_defaultStyledProperty;
            }
        }

        /// <summary>
        /// Keys are objects. Style names from IStyleElement.StyleName and full type names from
        /// Type.ToString() share this one table, so a style name equal to some type's full name
        /// refers to the same entry.
        /// </summary>
        Dictionary<object, UIStyle> m_styles = new Dictionary<object, UIStyle>();
        public Dictionary<object, UIStyle> Styles { get { return m_styles; } }

        /// <summary>
		/// Styled properties.
		/// </summary>
        public IDictionary StyledProperties
        {
            get
            {
				// The table is built on first access and then reused, so
				// InitializeStyledProperties runs at most once per theme. A subclass adds or
				// changes entries by overriding that method.
				if (m_styledProperties == null) {
					m_styledProperties = new Hashtable();
					InitializeStyledProperties(m_styledProperties);
				}
                return m_styledProperties;
            }
        }

		/// <summary>
		/// Creates the all predefined styled properties.
		/// </summary>
		/// <param name="properties">The collection of styled properties.</param>
		protected virtual void InitializeStyledProperties(IDictionary properties)
        {
            // Entries built with a SetValueHandler push a value onto an element. Entries built
            // with a GetValueHandler return a part of the element. Each handler tests the
            // element's runtime type and does nothing, or returns null, for types it does not
            // handle. Because entries are assigned by key, an override that calls this method
            // first can then replace any entry by name.
            properties["Height"] = new UIStyledProperty(new SetValueHandler(OnSetHeight));
            properties["ColorBoxSize"] = new UIStyledProperty(new SetValueHandler(OnSetColorBoxSize));
            properties["ColorBoxLayout"] = new UIStyledProperty(new SetValueHandler(OnSetColorBoxLayout));
            properties["LabelLayout"] = new UIStyledProperty(new SetValueHandler(OnSetColorLabelLayout));
			properties["TriangleColor"] = new UIStyledProperty(new SetValueHandler(OnSetTriangleColor));
			properties["ScrollSize"] = new UIStyledProperty(new SetValueHandler(OnSetScrollSize));
			properties["CellPadding"] = new UIStyledProperty(new SetValueHandler(OnSetCellPadding));
			properties["DefaultValueColor"] = new UIStyledProperty(new SetValueHandler(OnSetDefaultValueColor));
			properties["SundayColor"] = new UIStyledProperty(new SetValueHandler(OnSundayColor));
			properties["SaturdayColor"] = new UIStyledProperty(new SetValueHandler(OnSaturdayColor));
            properties["TitleBackColor"] = new UIStyledProperty(new SetValueHandler(OnTitleBackColor));
            properties["TitleForeColor"] = new UIStyledProperty(new SetValueHandler(OnTitleForeColor));
            properties["TitleFont"] = new UIStyledProperty(new SetValueHandler(OnTitleFont));
            properties["RollerBackground"] = new UIStyledProperty(new SetValueHandler(OnRollerBackground));
            properties["ProgressBackground"] = new UIStyledProperty(new SetValueHandler(OnProgressBackground));
			properties["ProgressFill"] = new UIStyledProperty(new SetValueHandler(OnProgressFill));
			properties["ItemTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetItemTemplate), null);
			properties["UpButton"] = new UIStyledProperty(new GetValueHandler(OnGetUpButton), null);
			properties["DownButton"] = new UIStyledProperty(new GetValueHandler(OnGetDownButton), null);
			properties["Thumb"] = new UIStyledProperty(new GetValueHandler(OnGetThumb), null);
			properties["HighTrackHighlight"] = new UIStyledProperty(new SetValueHandler(OnSetHighTrackHighlight));
			properties["LowTrackHighlight"] = new UIStyledProperty(new SetValueHandler(OnSetLowTrackHighlight));
			properties["SelectedIndicator"] = new UIStyledProperty(new SetValueHandler(OnSetSelectedIndicator));
			properties["UnselectedIndicator"] = new UIStyledProperty(new SetValueHandler(OnSetUnselectedIndicator));
            properties["ArrowElement"] = new UIStyledProperty(new GetValueHandler(OnGetArrowElement), null);
            properties["ContentElement"] = new UIStyledProperty(new GetValueHandler(OnGetContentElement), null);
			properties["DropDownContent"] = new UIStyledProperty(new GetValueHandler(OnGetDropDownContent), null);
            properties["ListView"] = new UIStyledProperty(new GetValueHandler(OnGetListView), null);
			properties["SelectedBackColor"] = new UIStyledProperty(new SetValueHandler(OnSelectedBackColor));
			properties["SelectedFont"] = new UIStyledProperty(new SetValueHandler(OnSelectedFont));
			properties["SelectedForeColor"] = new UIStyledProperty(new SetValueHandler(OnSelectedForeColor));
            properties["LabelText"] = new UIStyledProperty(new SetValueHandler(OnSetLabelText));
            properties["Title"] = new UIStyledProperty(new GetValueHandler(OnGetTitle), null);
            properties["ColorListElement"] = new UIStyledProperty(new GetValueHandler(OnColorListElement), null);
			properties["DataTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetDataTemplate), null);
			properties["SelectedDataTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetSelectedDataTemplate), null);
			properties["AlternateDataTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetAlternateDataTemplate), null);
            properties["ItemLineThickness"] = new UIStyledProperty(new SetValueHandler(OnSetItemLineThickness));
            properties["ItemLineColor"] = new UIStyledProperty(new SetValueHandler(OnSetItemLineColor));
            properties["RowTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetRowTemplate), null);
			properties["HeaderTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetHeaderTemplate), null);
			properties["SelectedRowTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetSelectedRowTemplate), null);
            properties["PlusButton"] = new UIStyledProperty(new GetValueHandler(OnGetPlusButton), null);
            properties["MinusButton"] = new UIStyledProperty(new GetValueHandler(OnGetMinusButton), null);
        }

        /// <summary>
        /// Creates an object instance, whose style is in not already in the theme, and associates it with the theme. The 
        /// associated objects share a common style.
        /// </summary>
        /// <param name="type">Type of the object that is going to be created.</param>
        /// <returns>Themeable object.</returns>
        public IThemeable CreateStyle(Type type)
        {
            // Type.ToString() gives the namespace-qualified name, so a type UIButton in namespace
            // Renvaren.UIElements is keyed as Renvaren.UIElements.UIButton. That is the same key
            // ReadXml uses for an untyped Element entry with that Name.
            string className = type.ToString();
            if (!String.IsNullOrEmpty(className))
            {
                UIStyle style = null;
                // An existing entry returns the object already stored with the style, cast to
                // IThemeable, instead of creating a new instance. This path ignores any StyleName
                // the type's instances might carry.
                if (m_styles.TryGetValue(className, out style))
                    return style.m_themeObject as IThemeable;
                object val = null;
                try
                {
                    // Looks up a parameterless constructor whether it is public or not, so types
                    // with non-public default constructors can still be created.
                    System.Reflection.ConstructorInfo cinfo =
                    type.GetConstructor(
                        System.Reflection.BindingFlags.NonPublic
                        | System.Reflection.BindingFlags.Instance
                        | System.Reflection.BindingFlags.Static
                        | System.Reflection.BindingFlags.Public,
                        null, new Type[] { }, null);

                    // If no parameterless constructor exists, val stays null. The method then
                    // returns null and adds nothing to the table.
                    if (cinfo != null)
                        val = cinfo.Invoke(new object[] { });
                }
                catch (Exception)
                {
                    //the element doesn't have a parameterless constructor or
                    //the constructor failed
                }
                // Only an IThemeable instance gets a style entry. Any other created object is
                // dropped and nothing is stored.
                IThemeable theme = val as IThemeable;
                if (theme != null)
                {
                    // The instance is kept on the style as its theme object, so later calls for
                    // the same type return this same object.
                    style = new UIStyle(this);
                    style.m_themeObject = theme;
                    m_styles.Add(className, style);
                    return theme;
                }
            }
            // Reached when the type name is empty, the type cannot be constructed, or the instance
            // is not IThemeable.
            return null;
        }

        /// <summary>
        /// Applies the shared style of the component (by its style name or type name) to the component.
        /// </summary>
        /// <param name="component">UIElement that is styled by the UIStyle object.</param>
        public UIStyle ApplyStyle(object component)
        {
            if (component != null)
            {
                // A non-empty StyleName takes precedence as the key; otherwise the full type name
                // is used. A null component returns null and leaves the table untouched.
                IStyleElement se = component as IStyleElement;
                if (se != null && !String.IsNullOrEmpty(se.StyleName))
                    return ApplyStyle(component, se.StyleName);
                return ApplyStyle(component, component.GetType().ToString());
            }
            return null;
        }

        /// <summary>
        /// Applies style and assignes it to the giver style name. The associated objects share a common style.
        /// </summary>
        /// <param name="component">UIElement that has no itself style and wants to use the shared style.</param>
        /// <param name="styleName">Name of the style.</param>
        public UIStyle ApplyStyle(object component, object styleName)
        {
            UIStyle style = null;
            // A missing key gets a fresh UIStyle added before it is applied. The first component
            // under a name therefore creates the shared style, and later components reuse it.
            if (!m_styles.TryGetValue(styleName, out style))
            {
                style = new UIStyle(this);
                m_styles.Add(styleName, style);
            }
            // The shared style object applies itself to the component, and that same style is
            // returned to the caller.
            style.ApplyStyle(component);
            return style;
        }

        /// <summary>
        /// Gets an object instance and its theme style from the theme.
        /// </summary>
        /// <param name="type">The type of the element whose theme style is sought.</param>
        /// <returns>A UIStyle object with the style information.</returns>
        public UIStyle GetOrCreateStyle(Type type)
        {
            UIStyle style = null;
            string styleName = type.ToString();
            // Cached entries are found by full type name without creating any instance.
            if (m_styles.TryGetValue(styleName, out style))
                return style;

            // When no entry exists, a throwaway instance is created only to resolve its key
            // through GetStyle. GetStyle honours any StyleName the new instance carries and adds
            // the style if it is missing.
            object val = null;
            try
            {
                System.Reflection.ConstructorInfo cinfo =
                type.GetConstructor(
                   System.Reflection.BindingFlags.NonPublic
                 | System.Reflection.BindingFlags.Instance
                 | System.Reflection.BindingFlags.Static
                 | System.Reflection.BindingFlags.Public,
                 null, new Type[] { }, null);
                if (cinfo != null)
                    val = cinfo.Invoke(new object[] { });
            }
            catch (Exception)
            {
                // An exception from the constructor lookup or the constructor itself yields null,
                // and no style is added.
                return null;
            }
            if (val != null)
            {
                style = GetStyle(val);

                // The temporary instance is disposed if it implements IDisposable. The style it
                // resolved stays in the table and is returned.
                if (val is IDisposable)
                    ((IDisposable)val).Dispose();
                return style;
            }
            // Reached when the type has no parameterless constructor. The result is null and no
            // style is added.
            return null;
        }

        internal UIStyle GetOrCreateStyle(object component, object styleName)
        {
            UIStyle style;
            // With a null styleName, the component's own StyleName or type name becomes the key;
            // otherwise styleName does. Both GetStyle overloads already add a missing entry, so
            // style is non-null here whenever component or styleName is non-null.
            if (styleName == null)
                style = GetStyle(component);
            else
                style = GetStyle(component, styleName);

            if (style == null)
            {
                style = new UIStyle(this);
                m_styles.Add(styleName, style);
            }
            return style;
        }

        /// <summary>
        /// Gets a UIStyle object from the theme that can be used to style an UIElement.
        /// </summary>
        /// <param name="component">UIElement that is styled by the UIStyle object.</param>
        /// <returns>UIStyle object.</returns>
        public UIStyle GetStyle(object component)
        {
            if (component != null)
            {
                // Uses the same key choice as ApplyStyle but only returns the style, which is
                // created if missing, without applying it.
                IStyleElement se = component as IStyleElement;
                if (se != null && !String.IsNullOrEmpty(se.StyleName))
                    return GetStyle(component, se.StyleName);
                return GetStyle(component, component.GetType().ToString());
            }
            return null;
        }

        internal UIStyle FindStyle(object component)
        {
            UIStyle style = null;
            // Uses the same key rule as GetStyle but never adds an entry, so an unknown key
            // returns null. component must not be null, because GetType is called on it when it
            // has no style name.
            IStyleElement se = component as IStyleElement;
            string styleName;
            if (se != null && !String.IsNullOrEmpty(se.StyleName))
                styleName = se.StyleName;
            else
                styleName = component.GetType().ToString();
            if (!m_styles.TryGetValue(styleName, out style))
                return null;
            return style;
        }
        /// <summary>
        /// Gets a UIStyle object from the theme that can be used to style an UIElement and assignes it to the giver style name. 
        /// The associated objects share a common style.
        /// </summary>
        /// <param name="component">UIElement that has not a style itself and wants to use the inherited style.</param>
        /// <param name="styleName">Name of the inherited style.</param>
        /// <returns>UIStyle object.</returns>
        public UIStyle GetStyle(object component, object styleName)
        {
            UIStyle style = null;
            // component is not used here: the style is looked up, or created and stored, purely by
            // styleName, which must not be null to be a dictionary key.
            if (!m_styles.TryGetValue(styleName, out style))
            {
                style = new UIStyle(this);
                m_styles.Add(styleName, style);
            }
            return style;
        }

		/// <summary>
		/// Reads a theme from an xml file.
		/// </summary>
		/// <param name="reader">Reader.</param>
        public void ReadXml(UIReader reader)
        {
            // Styles returns the live table, so every assignment below changes the theme's own
            // styles.
            Dictionary<object, UIStyle> styles = this.Styles;
            string scale = reader["ScaleBorders"];
            if (scale != null)
            {
                // Any nonzero integer turns border scaling on and 0 turns it off; for example, "2"
                // gives true. A missing attribute keeps the current value, and a non-integer
                // string makes Convert.ToInt32 throw FormatException.
                m_bScaleBorders = (Convert.ToInt32(scale) == 0 ? false : true);
                // Set on the reader before any child element is read, so the flag is already in
                // place while the styles below are parsed.
                reader.m_bScaleBorders = m_bScaleBorders;
            }

            // Reads the child nodes of the Theme element and returns at the first EndElement met
            // at this level.
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.Name == "Element")
                    {
                        string sType = reader.GetAttribute("Name");
                        // Element entries without a Name attribute are skipped entirely.
                        if (sType != null)
                        {
                            string sResourceType = reader.GetAttribute("Type");
                            // The style already under the key is fetched before the new one is
                            // read, so it can be disposed once it has been replaced.
                            UIStyle oldStyle = null;
                            UIStyle newStyle = new UIStyle(this);

                            // A Type attribute overrides Name and becomes the style key as
                            // written. Without it, the Name is prefixed with the namespace, so
                            // Name="UIButton" is stored under "Renvaren.UIElements.UIButton".
                            if (!String.IsNullOrEmpty(sResourceType))
                                sType = sResourceType;
                            styles.TryGetValue(String.IsNullOrEmpty(sResourceType) ? "Renvaren.UIElements." + sType : sResourceType, out oldStyle);

                            newStyle.ReadXml(reader);
                            // A style already stored under the same key is replaced by the new
                            // one.
                            if (String.IsNullOrEmpty(sResourceType))
                                styles["Renvaren.UIElements." + sType] = newStyle;
                            else
                                styles[sResourceType] = newStyle;

                            // The replaced style is disposed only after the table points at the
                            // new one, so the table never holds a disposed style.
                            if (oldStyle != null)
                                oldStyle.Dispose();
                        }
                    }
                    else if (reader.Name == "Chart")
                    {
                        // Chart entries follow the same rules as Element entries, except that an
                        // untyped Name is prefixed with Renvaren.UICharts. instead.
                        string sType = reader.GetAttribute("Name");
                        if (sType != null)
                        {
                            string sResourceType = reader.GetAttribute("Type");
                            UIStyle oldStyle = null;
                            UIStyle newStyle = new UIStyle(this);

                            if (!String.IsNullOrEmpty(sResourceType))
                                sType = sResourceType;
                            styles.TryGetValue(String.IsNullOrEmpty(sResourceType) ? "Renvaren.UICharts." + sType : sResourceType, out oldStyle);

                            newStyle.ReadXml(reader);
                            if (String.IsNullOrEmpty(sResourceType))
                                styles["Renvaren.UICharts." + sType] = newStyle;
                            else
                                styles[sResourceType] = newStyle;

                            if (oldStyle != null)
                                oldStyle.Dispose();
                        }
                    }
                    else if (reader.Name == "DefaultColors")
                        m_colors = new Colors(reader);
                    else if (reader.Name == "DefaultFonts")
                        m_fonts = new Fonts(reader);
                    else if (reader.Name == "RollerStyle")
                        m_roller.ReadXml(reader);
                    else if (reader.Name == "Defines")
                    {
                        // An empty element produces no EndElement node, so ReadDefines, which
                        // stops only at an EndElement, is called only when Defines has content.
                        if (!reader.IsEmptyElement)
                            ReadDefines(reader);
                    }
                    else if (reader.Name == "ImageManager")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            // The cached roller background and state-icon bitmaps are cleared
                            // before the new images are read, so they are loaded again on their
                            // next use instead of kept from before.
                            ResetResourceImages();
                            ElementImageManager.ImageManager.ReadXml(reader);
                        }
                    }
                }
                else if (reader.NodeType == System.Xml.XmlNodeType.EndElement)
                    return;
            }
        }

        /// <summary>
        /// Reads the children of a Defines element and stores each named definition on the reader's
        /// object stack under its Name attribute. Children without a Name are skipped, unrecognised
        /// element names are ignored, and reading stops at the first EndElement.
        /// </summary>
        private void ReadDefines(UIReader reader)
        {
            while (reader.Read())
            {
                System.Xml.XmlNodeType nodeType = reader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    string node = reader.Name;
                    string id = reader["Name"];
                    if (String.IsNullOrEmpty(id))
                        continue;
                    switch (node)
                    {
                        case "Brush":
                            {
                                UIBrush brush = new UIBrush();
                                brush.ReadXml(reader);
                                reader.AddObjectToStack(id, brush);
                            }
                            break;
                        case "Gradient":
                            {
                                // A Gradient definition is stored as a GradientColor value, not
                                // wrapped in a brush.
                                Renvaren.Drawing.GradientColor gc = UIBrush.ReadGradient(reader);
                                reader.AddObjectToStack(id, gc);
                            }
                            break;
                        case "Text":
                            {
                                UIText utxt = new UIText(reader);
                                reader.AddObjectToStack(id, utxt);
                            }
                            break;
                        case "Element":
                            {
                                // An Element definition becomes a standalone UIStyle bound to this
                                // theme. It goes on the reader's stack, not into the style table.
                                UIStyle st = new UIStyle(this);
                                st.ReadXml(reader);
                                reader.AddObjectToStack(id, st);
                            }
                            break;
                        case "Color":
                            {
                                // The stack receives the value converted by the reader's ToColor,
                                // not the raw attribute string.
                                string value = reader["Value"];
                                reader.AddObjectToStack(id, reader.ToColor(value));
                            }
                            break;
                    }
                    // Element nodes skip the EndElement test below, which only runs for other node
                    // types.
                    continue;
                }
                if (nodeType == System.Xml.XmlNodeType.EndElement)
                    return;
            }
        }

		/// <summary>
		/// Writes a theme to an xml file.
		/// </summary>
		/// <param name="writer">Writer.</param>
		/// <param name="elementName">Element name.</param>
        public void WriteXml(UIWriter writer, string elementName)
        {
            // The writer's current unscale factors are saved here and restored at the end, so the
            // writer is left as it was found.
            float xUnscale = writer.X_DPIUnscale;
            float yUnscale = writer.Y_DPIUnscale;
            System.Drawing.Size dpi = Renvaren.Drawing.GraphicsEx.CurrentDpi;

            // Each factor is 96 divided by the current DPI; for example, 96/192 gives 0.5 on a 192
            // DPI screen. This matches the DPI attribute written below as 96,96.
            writer.X_DPIUnscale = 96.0f / dpi.Width;
            writer.Y_DPIUnscale = 96.0f / dpi.Height;
            writer.WriteStartElement("Theme");
            writer.WriteAttributeString(GetType());
            writer.WriteAttributeString("DPI", "96,96");
            // Written as 1 or 0, the form that ReadXml parses back with Convert.ToInt32.
            writer.WriteAttributeString("ScaleBorders", m_bScaleBorders ? "1" : "0");

            // Colors, fonts and the roller style are written only when they are not equal to their
            // defaults, so a theme that keeps the defaults omits these elements.
            if (m_colors != Colors.Default)
                m_colors.WriteXml(writer, "DefaultColors");
            if (m_fonts != Fonts.Default)
                m_fonts.WriteXml(writer, "DefaultFonts");
            if (m_roller != UIRollerStyle.Empty)
                m_roller.WriteXml(writer, "RollerStyle");

            // Each style is written under the string form of its key, so type keys become full
            // type names and style-name keys are written as given.
            foreach (KeyValuePair<object, UIStyle> style in m_styles)
            {
                string type = style.Key.ToString();
                style.Value.WriteXml(writer, type);
            }
            // The image manager's content is written inside the same Theme element, after all
            // styles.
            ElementImageManager.ImageManager.WriteXml(writer);
            writer.WriteEndElement();

            writer.X_DPIUnscale = xUnscale;
            writer.Y_DPIUnscale = yUnscale;
        }

        internal void ResetResourceImages()
        {
            // Clears every cache that is filled from resource images, so the next request reloads
            // from the current images.
            m_rollerBkgnd = null;
            CheckBoxBitmaps.Reset();
            RadioButtonBitmaps.Reset();
            SwitchButtonBitmaps.Reset();
        }

        /// <summary>
        /// Per-theme caches of check box, radio button and switch button state icons. Each cache
        /// loads its bitmaps lazily from one of the static name arrays. Those arrays are static, so
        /// they are initialized before any instance field even though they are declared later.
        /// </summary>
        internal BitmalArray CheckBoxBitmaps = new BitmalArray(m_checkBoxnames);
        internal BitmalArray RadioButtonBitmaps = new BitmalArray(m_radioButtonnames);
        internal BitmalArray SwitchButtonBitmaps = new BitmalArray(m_switchOffnames);

        /// <summary>
        /// Each array is indexed by (int)CheckBoxType, so its entry order must follow the
        /// CheckBoxType values and fit BitmalArray's four slots. The switch and radio arrays repeat
        /// some images in certain slots.
        /// </summary>
        static readonly ResourceImagesName[] m_checkBoxnames = new ResourceImagesName[] {
            ResourceImagesName.CheckBoxOn,
            ResourceImagesName.CheckBoxOff,
            ResourceImagesName.CheckBoxDisabled,
            ResourceImagesName.CheckBoxIndeterminated
        };
        static readonly ResourceImagesName[] m_switchOffnames = new ResourceImagesName[] {
            ResourceImagesName.SwitchOn,
            ResourceImagesName.SwitchOff,
            ResourceImagesName.SwitchOff,
            ResourceImagesName.SwitchOn
        };
        static readonly ResourceImagesName[] m_radioButtonnames = new ResourceImagesName[] {
            ResourceImagesName.RadioBoxOn,
            ResourceImagesName.RadioBoxOff,
            ResourceImagesName.RadioBoxDisabled,
            ResourceImagesName.RadioBoxOn
        };

        //handles imagepreview for statesize property editor
        internal BitmalArray StateIcons(UIElement element)
        {
            // The first matching test wins. Element types with no state icons get null, which the
            // callers below treat as having nothing to return.
            if (element is UISwitchButton)
                return SwitchButtonBitmaps;
            else if (element is UICheckBox)
                return CheckBoxBitmaps;
            else if (element is UIRadioButton)
                return RadioButtonBitmaps;
            return null;
        }

        /// <summary>
        /// helper function used in assignStateIcons fucions (element style serializers) to check if we are loading
        /// stateimage that is themeresource with same name
        /// </summary>
        internal System.Drawing.Bitmap LoadStateIconIfThemeSource(System.Drawing.Bitmap[] bmps, UIElement element, CheckBoxType type)
        {
            // Returns a theme icon only when bmps is the very same array object as the theme's
            // cache, checked by reference. A copied array, even one holding the same bitmaps,
            // gives null.
            if (element is UISwitchButton)
            {
                if (SwitchButtonBitmaps.StateIcons == bmps)
                    return SwitchButtonBitmaps.StateIcon(type);
            }
            else if (element is UICheckBox)
            {
                if (this.CheckBoxBitmaps.StateIcons == bmps)
                    return CheckBoxBitmaps.StateIcon(type);
            }
            else if (element is UIRadioButton)
            {
                if (RadioButtonBitmaps.StateIcons == bmps)
                    return RadioButtonBitmaps.StateIcon(type);
            }
            return null;
        }
        /// <summary>
        /// verify if an reading icon from stream is actualy an copy of original theme icons or we need to create new image
        /// from this stream
        /// </summary>
        internal bool StateIconsEqual(System.Drawing.Bitmap bmp, UIElement element, CheckBoxType type)
        {
            // A null bitmap, or an element without state icons, returns false. Otherwise bmp is
            // compared by reference with the cached theme icon, which is loaded first if needed.
            if (bmp != null)
            {
                BitmalArray stateIcons = StateIcons(element);
                if (stateIcons != null)
                    return stateIcons.Equals(bmp, type);
            }
            return false;
        }
        /// <summary>
        /// get fitting theme state icon of passed element in passed type
        /// </summary>
        internal System.Drawing.Bitmap GetStateIcons(UIElement element, CheckBoxType type)
        {
            // The icon is loaded on first request and cached in the element kind's BitmalArray.
            BitmalArray stateIcons = StateIcons(element);
            if (stateIcons != null)
                return stateIcons.StateIcon(type);
            return null;
        }
        /// <summary>
        /// helper function for serializing/copying state icons from themes
        /// </summary>
        internal System.Drawing.Bitmap[] CloneStateIcons(UIElement element)
        {
            // Returns a new array holding the same bitmap references and loads any slot not yet
            // loaded. The bitmaps themselves are not copied.
            BitmalArray stateIcons = StateIcons(element);
            if (stateIcons != null)
                return stateIcons.Clone();
            return null;
        }

        /// <summary>
        /// Cached set of four state bitmaps for one kind of element. Slot i is filled from
        /// m_names[i] on its first request and kept until Reset.
        /// </summary>
        internal class BitmalArray
        {
            ResourceImagesName[] m_names;
            public System.Drawing.Bitmap[] StateIcons = new System.Drawing.Bitmap[4];
            public BitmalArray(ResourceImagesName[] names) { m_names = names; }

            public System.Drawing.Bitmap StateIcon(CheckBoxType type)
            {
                // A null slot means not yet loaded. If LoadImage returns null, the slot stays null
                // and the load is tried again on the next call.
                if (StateIcons[(int)type] == null)
                    StateIcons[(int)type] = UIThemeManager.ResourceImages.LoadImage(m_names[(int)type]);
                return StateIcons[(int)type];
            }
            public bool Equals(System.Drawing.Bitmap bmp, CheckBoxType type)
            {
                // Bitmap does not overload ==, so this is a reference check: it is true only for
                // the cached instance itself.
                return bmp == StateIcon(type);
            }
            public System.Drawing.Bitmap[] Clone()
            {
                System.Drawing.Bitmap[] clone = new System.Drawing.Bitmap[4];
                // Walks from CheckBoxType.Checked up to, but not including, __Last, filling each
                // slot through StateIcon.
                for (CheckBoxType type = CheckBoxType.Checked; type < CheckBoxType.__Last; ++type)
                {
                    clone[(int)type] = StateIcon(type);
                }
                return clone;
            }
            public void Reset()
            {
                // Drops the cached references, so the next StateIcon call loads each slot again.
                for (int i = 0; i < StateIcons.Length; i++)
                    StateIcons[i] = null;
            }
        }

        internal System.Drawing.Bitmap LoadImage(ResourceImagesName name)
        {
            System.Drawing.Bitmap retVal = null;
            if (retVal == null)
                retVal = UIThemeManager.ResourceImages.LoadImage(name);
            return retVal;
        }

		internal RollerBkgnd RollerBkgnd
		{
			get {
				// Built once with height -1, so CreateRollerBkgnd takes the resource-image path.
				// ResetResourceImages clears the cache.
				if (m_rollerBkgnd == null)
					m_rollerBkgnd = CreateRollerBkgnd(-1);
				return m_rollerBkgnd;
			}
		}

		internal RollerBkgnd CreateRollerBkgnd(int h)
		{
            System.Drawing.Bitmap bkgnd = null;
			// A positive height builds a background of that height from m_roller. A height of zero
			// or below uses the roller background that the resource images provide for m_roller.
			if (h > 0)
                return new RollerBkgnd(h, m_roller);
            else if (bkgnd != null)
                return new RollerBkgnd(bkgnd);
            return UIThemeManager.ResourceImages.GetRollerBkgnd(m_roller);
		}

        private static void OnSetHeight(object obj, object value)
        {
            // value is cast without a check, so a styled value that is not an int throws
            // InvalidCastException. Objects that are not combo boxes are ignored.
            if (obj is UIBaseComboBox)
                ((UIBaseComboBox)obj).Height = (int)value;
        }

        private static void OnSetColorBoxSize(object obj, object value)
        {
            // value must be a System.Drawing.Size. The UIColorList test is separate from the
            // UIColorRoller and UIColorItem chain that follows it.
            if (obj is UIColorList)
                ((UIColorList)obj).ColorBoxSize = (System.Drawing.Size)value;
			if (obj is UIColorRoller)
				((UIColorRoller)obj).ColorBoxSize = (System.Drawing.Size)value;
			else if (obj is Renvaren.UIElements.Templates.UIColorItem)
				((Renvaren.UIElements.Templates.UIColorItem)obj).ColorBoxSize = (System.Drawing.Size)value;
        }

        private static void OnSetColorBoxLayout(object obj, object value)
        {
            // Only UIColorItem templates take the box layout, and value must be an ElementLayout.
            if (obj is Renvaren.UIElements.Templates.UIColorItem)
                ((Renvaren.UIElements.Templates.UIColorItem)obj).ColorBoxLayout = (ElementLayout)value;
        }

        private static void OnSetColorLabelLayout(object obj, object value)
        {
            // Sets the label layout of a UIColorItem template from an ElementLayout value. Other
            // objects are ignored.
            if (obj is Renvaren.UIElements.Templates.UIColorItem)
                ((Renvaren.UIElements.Templates.UIColorItem)obj).LabelLayout = (ElementLayout)value;
        }
		private static void OnSetTriangleColor(object obj, object value)
		{
			// The same TriangleColor entry works on both a combo box and its arrow element.
			if (obj is UIBaseComboBox)
				((UIBaseComboBox)obj).TriangleColor = (System.Drawing.Color)value;
			else if (obj is UIBaseComboBox.UIArrowElement)
				((UIBaseComboBox.UIArrowElement)obj).TriangleColor = (System.Drawing.Color)value;
		}
		private static void OnSetScrollSize(object obj, object value)
		{
			// ScrollSize takes an int value and applies to any UIBaseScroller.
			if (obj is UIBaseScroller)
				((UIBaseScroller)obj).ScrollSize = (int)value;
		}
		private static void OnSetCellPadding(object obj, object value)
		{
			// CellPadding must be a Thickness value and applies only to UIListView.
			if (obj is UIListView)
				((UIListView)obj).CellPadding = (Thickness)value;
		}
		private static void OnSetSelectedIndicator(object obj, object value)
		{
			// The value is copied into the indicator's existing brush instead of replacing it. A
			// value that is not a UIBrush is ignored.
			if (obj is UIPageIndicator && value is UIBrush)
				((UIPageIndicator)obj).SelectedIndicator.Copy((UIBrush)value);
		}
		private static void OnSetUnselectedIndicator(object obj, object value)
		{
			if (obj is UIPageIndicator && value is UIBrush)
				((UIPageIndicator)obj).UnselectedIndicator.Copy((UIBrush)value);
		}
		private static void OnSetDefaultValueColor(object obj, object value)
		{
			// Only the first matching type in the chain receives the color.
			if (obj is UIDateTimeValueRoller)
				((UIDateTimeValueRoller)obj).DefaultValueColor = (System.Drawing.Color)value;
			else if (obj is UIDateTimeLabel)
				((UIDateTimeLabel)obj).DefaultValueColor = (System.Drawing.Color)value;
			else if (obj is UIDateTimeRoller)
				((UIDateTimeRoller)obj).DefaultValueColor = (System.Drawing.Color)value;
		}

		private static void OnSelectedForeColor(object obj, object value)
		{
			// Applies to roller panels and list views; any other element is ignored.
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).SelectedForeColor = (System.Drawing.Color)value;
			else if (obj is UIListView)
				((UIListView)obj).SelectedForeColor = (System.Drawing.Color)value;
		}

		private static void OnSelectedFont(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).SelectedFont = (System.Drawing.Font)value;
		}

		private static void OnSelectedBackColor(object obj, object value)
		{
			if (obj is UIListView)
				((UIListView)obj).SelectedBackColor = (System.Drawing.Color)value;
		}
        private static void OnTitleBackColor(object obj, object value)
        {
            // Title colors and font apply only to UIRollerPanel.
            if (obj is UIRollerPanel) {
                ((UIRollerPanel)obj).TitleBackColor = (System.Drawing.Color)value;
			}
        }

        private static void OnTitleForeColor(object obj, object value)
        {
            if (obj is UIRollerPanel) {
                ((UIRollerPanel)obj).TitleForeColor = (System.Drawing.Color)value;
			}
        }
		private static void OnTitleFont(object obj, object value)
		{
			if (obj is UIRollerPanel)
				((UIRollerPanel)obj).TitleFont = (System.Drawing.Font)value;
		}

        private static void OnProgressBackground(object obj, object value)
        {
            if (obj is UIProgressBar)
            {
                // A Color value sets BackColor and a GradientColor value sets Gradient. Any other
                // value type is ignored.
                if (value is System.Drawing.Color)
                    ((UIProgressBar)obj).ProgressBackground.BackColor = (System.Drawing.Color)value;
                else if (value is Renvaren.Drawing.GradientColor)
                    ((UIProgressBar)obj).ProgressBackground.Gradient = (Renvaren.Drawing.GradientColor)value;
            }
        }

		private static void OnProgressFill(object obj, object value)
		{
			if (obj is UIProgressBar)
            {
                // Follows the same rules as ProgressBackground, plus a UIBrush value, which is
                // copied into the existing fill brush.
                if (value is System.Drawing.Color)
                    ((UIProgressBar)obj).ProgressFill.BackColor = (System.Drawing.Color)value;
                else if (value is Renvaren.Drawing.GradientColor)
                    ((UIProgressBar)obj).ProgressFill.Gradient = (Renvaren.Drawing.GradientColor)value;
                else if (value is UIBrush)
                    ((UIProgressBar)obj).ProgressFill.Copy((UIBrush)value);
            }
		}

        private static void OnRollerBackground(object obj, object value)
        {
            // Passes the brush itself to the RollerBackground setter instead of copying it into an
            // existing brush, as the indicator handlers do. A value that is not a UIBrush throws
            // InvalidCastException.
            if (obj is UIRollerPanel)
                ((UIRollerPanel)obj).RollerBackground = (UIBrush)value;
        }
        private static void OnSaturdayColor(object obj, object value)
        {
            // Covers four date and time element types, and the first type that matches wins.
            if (obj is UIDateTimeValueRoller)
                ((UIDateTimeValueRoller)obj).SaturdayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimeLabel)
                ((UIDateTimeLabel)obj).SaturdayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimeRoller)
                ((UIDateTimeRoller)obj).SaturdayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimePicker)
                ((UIDateTimePicker)obj).SaturdayColor = (System.Drawing.Color)value;
        }

        private static void OnSundayColor(object obj, object value)
        {
            if (obj is UIDateTimeValueRoller)
                ((UIDateTimeValueRoller)obj).SundayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimeLabel)
                ((UIDateTimeLabel)obj).SundayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimeRoller)
                ((UIDateTimeRoller)obj).SundayColor = (System.Drawing.Color)value;
            else if (obj is UIDateTimePicker)
                ((UIDateTimePicker)obj).SundayColor = (System.Drawing.Color)value;
        }

        private static object OnGetUpButton(object obj)
        {
            // Getter handlers return a part of the element, here the scroll bar's up button, and
            // null for any other object type.
            if (obj is UIScrollBar)
                return ((UIScrollBar)obj).UpButton;
            return null;
        }

        private static object OnGetDownButton(object obj)
        {
            if (obj is UIScrollBar)
                return ((UIScrollBar)obj).DownButton;
            return null;
        }

        private static object OnGetThumb(object obj)
        {
            // Thumb is read from UIScrollIndicator, not from UIScrollBar like the button getters
            // above.
            if (obj is UIScrollIndicator)
                return ((UIScrollIndicator)obj).Thumb;
            return null;
        }

        private static void OnSetHighTrackHighlight(object obj, object value)
        {
            // Copies into the existing highlight brush. value must be a UIBrush, because the cast
            // is not checked.
            if (obj is UIScrollBar)
                ((UIScrollBar)obj).HighTrackHighlight.Copy((UIBrush)value);
        }

        private static void OnSetLowTrackHighlight(object obj, object value)
        {
            if (obj is UIScrollBar)
                ((UIScrollBar)obj).LowTrackHighlight.Copy((UIBrush)value);
        }
		private static object OnGetItemTemplate(object obj)
		{
			// Returns the item template of any UIBaseButtonBar.
			if (obj is UIBaseButtonBar)
				return ((UIBaseButtonBar)obj).ItemTemplate;
			return null;
		}
		private static object OnGetDataTemplate(object obj)
		{
			// The three data-template getters all accept any UIBaseListView.
			if (obj is UIBaseListView)
				return ((UIBaseListView)obj).DataTemplate;
			return null;
		}

        private static object OnGetArrowElement(object obj)
        {
            if (obj is UIBaseComboBox)
                return ((UIBaseComboBox)obj).ArrowElement;
            return null;
        }

        private static object OnGetContentElement(object obj)
        {
            if (obj is UIBaseComboBox)
                return ((UIBaseComboBox)obj).ContentElement;
            return null;
        }

        private static object OnGetDropDownContent(object obj)
        {
            if (obj is UIBaseComboBox)
                return ((UIBaseComboBox)obj).DropDownContent;
            return null;
        }

        private static object OnGetListView(object obj)
        {
            // Only UIComboBox exposes ListView, while the other combo box parts are read from
            // UIBaseComboBox.
            if (obj is UIComboBox)
                return ((UIComboBox)obj).ListView;
            return null;
        }
		private static object OnGetAlternateDataTemplate(object obj)
		{
            if (obj is UIBaseListView)
				return ((UIBaseListView)obj).AlternateDataTemplate;
			return null;
		}

        private static void OnSetItemLineThickness(object obj, object value)
        {
            // value must be an int line thickness.
            if (obj is UIListView)
                ((UIListView)obj).ItemLineThickness = (int)value;
        }

        private static void OnSetItemLineColor(object obj, object value)
        {
            if (obj is UIListView)
                ((UIListView)obj).ItemLineColor = (System.Drawing.Color)value;
        }

		private static object OnGetSelectedDataTemplate(object obj)
		{
            if (obj is UIBaseListView)
				return ((UIBaseListView)obj).SelectedDataTemplate;
			return null;
		}

		private static object OnGetHeaderTemplate(object obj)
		{
			// Header, row and selected-row templates are read from UIOptionView only.
			if (obj is UIOptionView)
				return ((UIOptionView)obj).HeaderTemplate;
			return null;
		}
		private static object OnGetRowTemplate(object obj)
		{
			if (obj is UIOptionView)
				return ((UIOptionView)obj).RowTemplate;
			return null;
		}
		private static object OnGetSelectedRowTemplate(object obj)
		{
			if (obj is UIOptionView)
				return ((UIOptionView)obj).SelectedRowTemplate;
			return null;
		}

		private static object OnColorListElement(object obj)
        {
            // Returns the color list element of a UIColorForm.
            if (obj is UIColorForm)
                return ((UIColorForm)obj).ColorListElement;
            return null;
        }

        private static object OnGetTitle(object obj)
        {
            // The Title entry yields TitleTemplate for a UIRoller and Title for a UIDateTimeForm.
            if (obj is UIRoller)
                return ((UIRoller)obj).TitleTemplate;
            else if (obj is UIDateTimeForm)
                return ((UIDateTimeForm)obj).Title;
            return null;
        }

        private static void OnSetLabelText(object obj, object value)
        {
            // value must be a UIText, which the row takes through SetStyleLabelText instead of
            // through a property.
            if (obj is UIOptionRow)
                ((UIOptionRow)obj).SetStyleLabelText((UIText)value);
        }

        private static object OnGetPlusButton(object obj)
        {
            // The plus and minus getters return the buttons of a UINumericUpDown, or null for
            // other objects.
            if (obj is UINumericUpDown)
                return ((UINumericUpDown)obj).PlusButton;
            return null;
        }

        private static object OnGetMinusButton(object obj)
        {
            if (obj is UINumericUpDown)
                return ((UINumericUpDown)obj).MinusButton;
            return null;
        }
	}
}
