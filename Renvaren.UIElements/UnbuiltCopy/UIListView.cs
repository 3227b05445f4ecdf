using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using Renvaren.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A list control that displays database data binded to its <see cref="UIListView.DataTemplate">DataTemplate</see>, 
	/// which describes how individual items should look.
	/// </summary>
	/// <remarks>For a horizontal <see cref="UIBaseListView.Orientation">list orientation</see>, the <see cref="UIListView.DataTemplate">DataTemplate</see>
	/// must have its <see cref="UIListView.DataTemplate">VerticalAlignment</see> value set to <see cref="VAlignment.Stretch">Stretch</see> -
	/// otherwise an exception is thrown.
	/// </remarks>
	/// <remarks>For a vertical <see cref="UIBaseListView.Orientation">list orientation</see>, the <see cref="UIListView.DataTemplate">DataTemplate</see>
	/// must have its <see cref="UIListView.DataTemplate">HorizontalAlignment</see> value set to <see cref="HAlignment.Stretch">Stretch</see> -
	/// otherwise an exception is thrown.
	/// </remarks>
	public class UIListView : UIBaseListView
	{
		/// <summary>
		/// Set once an ElementActionEvent handler has been attached to ElementContainer. It guards
		/// against attaching a second time, and Dispose uses it to decide whether to detach.
		/// </summary>
		private bool m_containerEventSet;
		/// <summary>
		/// Row index bound to m_activeTemplate, or -1 when no row is active. It is kept in step
		/// with deletes in OnListChanged.
		/// </summary>
		internal int m_activeTemplateIndex = -1;
		private UIListViewActiveTemplateMode m_activeTemplateMode;
		/// <summary>
		/// Tri-state cache: -1 means not yet known, 0 means the row template is not a panel (mouse
		/// handling falls straight to the base), and 1 means a panel with active children was
		/// found.
		/// </summary>
		private int m_bHasPanelTemplate = -1;
		/// <summary>
		/// These are lazily created label templates owned by this control, indexed the same way as
		/// TemplateType (0 normal, 1 alternate, 2 selected, 3 header, 4 footer).
		/// ResetDefaultDataTemplates disposes them.
		/// </summary>
		internal UIControl[] m_defaultRowTemplates = new UIControl[RowTemplateCount];
		private string m_displayMember = string.Empty;
		private string m_valueMember = string.Empty;
		private string m_imageMember = string.Empty;
		private Renvaren.Controls.ImageListEx m_imageList;
		private Color m_selectedBackColor = UIThemeManager.CurrentTheme.DefaultColors.Highlight;
		private Color m_selectedForeColor;
		private Font m_selectedFont = DefaultFont;

		/// <summary>
		/// Initializes a new instance of the <b>UIListView</b> class.
		/// </summary>
		public UIListView() : this(null, null)
		{
			// The selected fore color comes from the current theme at construction time, so a
			// later theme change does not update it.
			m_selectedForeColor = UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
		}

		internal UIListView(UIStyle style, string name): base(style, name)
		{
			m_selectedForeColor = UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The default templates are disposed before the base cleanup runs.
				ResetDefaultDataTemplates();

				// The handler is only detached if it was attached, so disposing a list that never
				// activated a template does not touch ElementContainer.
				if (m_containerEventSet)
					ElementContainer.ElementActionEvent -= OnTemplateElementAction;
			}

			base.Dispose(disposing);
		}
		#region Data

		/// <summary>
		/// Indicates the type of the template being requested by <see cref="UIListView.GetDefaultDataTemplate"/>.
		/// </summary>
		public enum TemplateType
		{
			/// <summary>
			/// A template for a normal (unselected and unalternated) row.
			/// </summary>
			Normal,

			/// <summary>
			/// A template for an alternate row.
			/// </summary>
			Alternate,

			/// <summary>
			/// A template for the selected row.
			/// </summary>
			Selected,

			/// <summary>
			/// A template for the header.
			/// </summary>
			Header,

			/// <summary>
			/// A template for the footer.
			/// </summary>
			Footer
		};

		/// <summary>
		/// Gets or sets the data source for this <b>UIListView</b> as an array of strings.
		/// </summary>
		/// <value>An array of strings.</value>
		/// <remarks>This is a simple interface to populating your listview with data and a convenience
		/// equivalent to setting the <see cref="UIBaseListView.DataSource"/> to the array of strings.
		/// For more complex data sources use the <see cref="UIBaseListView.DataSource"/> property and
		/// the element databindings mechanism.
		/// </remarks>
		public string[] StringData
		{
			// A non-string-array DataSource reads back as null, so StringData only reflects data
			// that was set as a string array.
			get { return (DataSource is string[]) ? (string[])DataSource : null; }
			set
			{
				// An empty array is stored as null, so a list with no items and an unset list
				// share the same serialized state.
				if (value != null && value.Length == 0)
					value = null;
				DataSource = value;
			}
		}

		/// <summary>
		/// Determines if the <b>StringData</b> property should be serialized for this control.
		/// </summary>
		/// <returns>true if the <b>StringData</b> property should be serialized for this control.</returns>
		protected virtual bool ShouldSerializeStringData()
		{
			return StringData != null && StringData.Length > 0;
		}

		/// <summary>
		/// Resets the <b>StringData</b> to its default value.
		/// </summary>
		public virtual void ResetStringData()
		{
			StringData = null;
		}

		protected override bool ShouldSerializeDataSource()
		{
			// When StringData is in use it is what gets serialized, so the DataSource itself is
			// skipped to avoid writing the same data twice.
			return StringData == null && base.ShouldSerializeDataSource();
		}

		/// <summary>
		/// Specifies the template used to display data in normal (unselected and unalternated) rows.
		/// </summary>
		/// <value>The template used to display data in normal (unselected and unalternated) rows.</value>
		/// <remarks>When not set this property defaults each normal row template to a new
		/// <see cref="UILabel"/> created by the <see cref="GetDefaultDataTemplate"/> method.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UIControl DataTemplate
		{
			get
			{
				// An explicitly assigned template always wins over the default one.
				if (m_templates[0] != null)
					return m_templates[0];
				if (m_defaultRowTemplates[0] == null)
					m_defaultRowTemplates[0] = CreateDefaultDataTemplate(TemplateType.Normal);
				// The lazily created default is assigned through the property so the base setter
				// registers it. On later reads m_templates[0] is then non-null and is returned
				// directly.
				DataTemplate = m_defaultRowTemplates[0];
				return m_defaultRowTemplates[0];
			}
			set { base.DataTemplate = value; }
		}

		/// <summary>
		/// Specifies the template used to display data in selected rows. 
		/// </summary>
		/// <value>The template used to display data in selected rows.</value>
		/// <remarks>When not set this property defaults each selected row template to a new
		/// <see cref="UILabel"/> created by the <see cref="GetDefaultDataTemplate"/> method.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UIControl SelectedDataTemplate
		{
			get
			{
				if (m_templates[2] != null)
					return m_templates[2];
				if (m_defaultRowTemplates[2] == null)
					m_defaultRowTemplates[2] = CreateDefaultDataTemplate(TemplateType.Selected);
				SelectedDataTemplate = m_defaultRowTemplates[2];
				return m_defaultRowTemplates[2];
			}

			set
			{
				// If a user template replaces the default one, the slot still holding the default
				// is cleared first, so the base setter does not treat the new value as the old
				// default.
				if (m_templates != null && value != m_defaultRowTemplates[2] && m_templates[2] == m_defaultRowTemplates[2])
					m_templates[2] = null;
				base.SelectedDataTemplate = value;
			}
		}

		/// <summary>
		/// Gets or sets the template used to display data in alternate rows.
		/// </summary>
		/// <value>The template used to display data in alternate rows.</value>
		/// <remarks>When not set this property defaults each alternate template to a new
		/// <see cref="UILabel"/> created by the <see cref="GetDefaultDataTemplate"/> method.</remarks>
		/// <seealso cref="UIBaseListView.AlternatingRowCount"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UIControl AlternateDataTemplate
		{
			get
			{
				if (m_templates[1] != null)
					return m_templates[1];
				if (m_defaultRowTemplates[1] == null)
					m_defaultRowTemplates[1] = CreateDefaultDataTemplate(TemplateType.Alternate);
				AlternateDataTemplate = m_defaultRowTemplates[1];
				return m_defaultRowTemplates[1];
			}
			set { base.AlternateDataTemplate = value; }
		}

		/// <summary>
		/// Specifies the template used to create a list header.
		/// </summary>
		/// <value>The template used to create a list header.</value>
		/// <remarks>When not set this property defaults the header template to a new
		/// <see cref="UILabel"/> created by the <see cref="GetDefaultDataTemplate"/> method. If set
		/// to null then no header will be displayed.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UIControl HeaderTemplate
		{
			get
			{
				if (m_templates[3] != null)
					return m_templates[3];
				if (m_defaultRowTemplates[3] == null)
					m_defaultRowTemplates[3] = CreateDefaultDataTemplate(TemplateType.Header);
				HeaderTemplate = m_defaultRowTemplates[3];
				return m_defaultRowTemplates[3];
			}
			set { base.HeaderTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the template used to create a list footer.
		/// </summary>
		/// <value>The template used to create a list footer.</value>
		/// <remarks>When not set this property defaults the footer template to a new
		/// <see cref="UILabel"/> created by the <see cref="GetDefaultDataTemplate"/> method. If set
		/// to null then no footer will be displayed.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UIControl FooterTemplate
		{
			get
			{
				if (m_templates[4] != null)
					return m_templates[4];
				if (m_defaultRowTemplates[4] == null)
					m_defaultRowTemplates[4] = CreateDefaultDataTemplate(TemplateType.Footer);
				FooterTemplate = m_defaultRowTemplates[4];
				return m_defaultRowTemplates[4];
			}
			set { base.FooterTemplate = value; }
		}

		/// <summary>
		/// Creates a template used to display data.
		/// </summary>
		/// <param name="type">Type of the template being requested.</param>
		/// <returns>A new <see cref="UIControl"/> object.</returns>
		/// <remarks>This function is inherently flawed in that it uses <see cref="UILabel"/> as
		/// the per-row template. Consider this to be part of some migration path to
		/// a more flexible and eventually replaceable <b>UIListView</b> control.</remarks>
		protected virtual UIControl CreateDefaultDataTemplate(TemplateType type)
		{
			UILabel label = new UILabel();
			label.WordWrap = false;

			// The alternate row copies alignment and padding from the normal template so
			// alternating rows line up. Reading DataTemplate may itself create the normal default.
			if (type == TemplateType.Alternate)
			{
				UIControl defaultTemplate = DataTemplate;

				if (defaultTemplate != null)
				{
					label.TextAlignment = defaultTemplate.TextAlignment;
					label.Padding = defaultTemplate.Padding;
				}
				else
				{
					label.TextAlignment = m_textAlignment;
				}
			}
			else
			{
				label.TextAlignment = m_textAlignment;

			}

			// With TransparentMouse set, the label lets mouse input pass through to the list.
			label.SetFlags(ElementInternalFlags.TransparentMouse);

			if (type == TemplateType.Header)
			{
				// The header and footer bind to HeaderText and FooterText rather than Text, so the
				// same DisplayMember feeds a different property on those rows.
				label.DataBindings.Add("HeaderText", DisplayMember);
				label.Text = "Header"; // sample text; otherwise header hides under touchpanel
			}
			else if (type == TemplateType.Footer)
			{
				label.DataBindings.Add("FooterText", DisplayMember);
				label.Text = "Footer"; // sample text; otherwise footer hides under touchpanel
			}
			else
			{
				label.DataBindings.Add("Text", DisplayMember);

				if (type == TemplateType.Selected)
				{
					label.ForeColor = SelectedForeColor;
					label.BackColor = SelectedBackColor;
					label.Font = SelectedFont;
				}
			}

			// The image binding is applied last, so it follows the current ImageMember and
			// ImageList.
			SetImageBinding(label);
		    label.ScaleIfNotScaled();
		    return label;
		}

		/// <summary>
		/// Disposes of current default row templates.
		/// </summary>
		/// <remarks>Used by <b>UIListView</b> do dispose of data templates when the control is
		/// being disposed of.</remarks>
		protected void ResetDefaultDataTemplates()
		{
			for (int i = 0; i < m_defaultRowTemplates.Length; i++)
				if (m_defaultRowTemplates[i] != null)
				{
					// Each slot is nulled after disposal, so the lazy getters create a fresh
					// template instead of returning a disposed one.
					m_defaultRowTemplates[i].Dispose();
					m_defaultRowTemplates[i] = null;
				}
		}

		/// <summary>
		/// Specifies the property of the data source used to set the <see cref="UIElement.Text"/> 
		/// property of the default templates.
		/// </summary>
		/// <value>A string specifying the name of the data member. This can be a null or empty string.</value>
		/// <remarks>Once the <b>DisplayMember</b> is set, the setting is immutable; that is,
		/// later changes of setting have no effect. Changing this value resets the default templates.</remarks>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string DisplayMember
		{
			// The null-coalescing covers a field that could still be null, so callers always get a
			// non-null string.
			get { return m_displayMember ?? String.Empty; }
			set
			{
				if (value == null)
					value = String.Empty;
				// Assigning the same value does nothing, so the existing templates are not
				// rebound.
				if (value != m_displayMember)
				{
					m_displayMember = value;

					// fix existing templates
					for (int i = 0; i < m_defaultRowTemplates.Length; i++)
						if (m_defaultRowTemplates[i] != null)
							m_defaultRowTemplates[i].DataBindings.Add("Text", m_displayMember);
				}
			}
		}

		/// <summary>
		/// Gets the selected object.
		/// </summary>
		/// <returns>A selected object.</returns>
		public object GetSelectedObject()
		{
			return GetObject(SelectedIndex);
		}
		/// <summary>
		/// Retrieves the object at the specified index.
		/// </summary>
		/// <param name="iIndex">The 0-based index of the object to retrieve.</param>
		/// <returns>The <see cref="object"/> at the specified <paramref name="iIndex">index</paramref> or null if not found.</returns>
		public object GetObject(int iIndex)
		{
			// Out-of-range indices, including -1 when nothing is selected, return null without
			// touching BindingManager.
			if (iIndex >= 0 && iIndex < DataObjectCount)
			{
				// BindingManager is read once into a local, so the check and the List access use
				// the same instance.
				CurrencyManager cm = BindingManager; // avoid race condition
				CurrencyManager tmp = cm; // cannot use cm (volatile) in anonymous methods

				if (cm != null && tmp != null)
					return tmp.List[iIndex];
			}
			return null;
		}

		/// <summary>
		/// Specifies the property of the data source used as the actual value in list item methods and properties.
		/// </summary>
		/// <value>A string specifying the name of the data member. This can be a null or empty string.</value>
		/// <remarks>Once the <b>DisplayMember</b> is set, the setting is immutable; that is,
		/// later changes of setting have no effect.</remarks>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string ValueMember
		{
			get { return m_valueMember ?? String.Empty; }
			set
			{
				if (value == null)
					value = String.Empty;
				// Unlike DisplayMember, this setter never touches the templates. The value is only
				// read later by SelectedValue.
				m_valueMember = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the ImageMember property, which specifies the property of the data source 
		/// used to lookup an image displayed beside the regular text representation of the item.
		/// </summary>
		/// <value>The ImageMember property of the UIListView.</value>
		/// <remarks>
		/// Set this property to any field of the current <see cref="UIBaseListView.DataSource">DataSource</see> enabling to
		/// display an image beside the regular text representation of the item.
		/// </remarks>
		[DefaultValue("")]
		[XmlAttribute]
		public virtual string ImageMember
		{
			get { return m_imageMember ?? String.Empty; }
			set
			{
				if (value == null)
					value = String.Empty;

				// A new member rebinds Image or ImageIndex on every existing default label.
				if (value != m_imageMember)
				{
					m_imageMember = value;

					// fix existing templates
					for (int i = 0; i < m_defaultRowTemplates.Length; i++)
						if (m_defaultRowTemplates[i] is UILabel)
							SetImageBinding((UILabel)m_defaultRowTemplates[i]);
				}
			}
		}

		/// <summary>
		/// Gets or sets the ImageList that contains any Images that are to be displayed in this <see cref="UIListView"/> object.
		/// </summary>
		/// <value><see cref="Renvaren.Controls.ImageListEx">ImageList</see> that contains any Images that are to be displayed in this <see cref="UIListView"/> object.</value>
		public Renvaren.Controls.ImageListEx ImageList
		{
			get
			{
				return m_imageList;
			}
			set
			{
				if (m_imageList != value)
				{
					m_imageList = value;

					// The images change the content size, so the bindings are refreshed, the
					// automatic cell size is recalculated, and the control repaints.
					for (int i = 0; i < m_defaultRowTemplates.Length; i++)
						if (m_defaultRowTemplates[i] is UILabel)
							SetImageBinding((UILabel)m_defaultRowTemplates[i]);

					ResetAutoCellSize(true);
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Tests whether <see cref="ImageList"/> property should be serialized.
		/// </summary>
		/// <returns>True if the ImageList property should be serialized, False otherwise.</returns>
		protected virtual bool ShouldSerializeImageList()
		{
			// An ImageList with no images is not serialized.
			return m_imageList != null && m_imageList.Images.Count > 0;
		}
		/// <summary>
		/// Resets the <see cref="ImageList"/> property to its default value.
		/// </summary>
		public virtual void ResetImageList()
		{
			ImageList = null;
		}

		/// <summary>
		/// Gets or sets the text alignment.
		/// </summary>
		/// <value>The text alignment.</value>
		/// <remarks>This property is used together with <see cref="UIControl.VerticalAlignment">VerticalAlignment</see> for the aligment of text in default template.</remarks>
		public override Alignment TextAlignment
		{
			get { return base.TextAlignment; }
			set
			{
				base.TextAlignment = value;

				// Only the default label templates follow the list's alignment; user templates
				// keep their own.
				for (int i = 0; i < m_defaultRowTemplates.Length; i++)
					if (m_defaultRowTemplates[i] is UILabel)
						m_defaultRowTemplates[i].TextAlignment = value;
			}
		}

		#endregion Data

		#region UIListView

		/// <summary>
		/// Sets or gets value of <see cref="ItemLineThickness"/>.
		/// </summary>
		/// <value>
		///		Width of line between items in pixels.
		/// </value>
		[DefaultValue(0)]
		[XmlAttribute]
		public int ItemLineThickness
		{
			get { return m_itemLineThickness; }
			set
			{
				if (m_itemLineThickness != value)
				{
					m_itemLineThickness = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Sets or gets color of <see cref="ItemLineThickness"/>.
		/// </summary>
		/// <value>
		///		System.Drawing.Color that specifies color of line between items.
		///		Default value is System.Drawing.Color.Transparent.
		/// </value>
		[DefaultValue("00FFFFFF")]
		[XmlAttribute]
		public Color ItemLineColor
		{
			get
			{
				if (m_rowLineBrush != null)
					return m_rowLineBrush.Color;
				return Color.Transparent;
			}

			set
			{
				// The comparison goes through the getter, so with no brush the current color is
				// Transparent, and setting Transparent again is a no-op.
				if (ItemLineColor != value)
				{
					// Transparent frees the brush instead of painting with a transparent color. A
					// null brush then means "no line".
					if (value == Color.Transparent)
					{
						if (m_rowLineBrush != null)
						{
							m_rowLineBrush.Dispose();
							m_rowLineBrush = null;
						}
					}
					else
					{
						if (m_rowLineBrush == null)
							m_rowLineBrush = new SolidBrush(value);
						else
							m_rowLineBrush.Color = value;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Indicates background color of selected template.
		/// </summary>
		[XmlAttribute]
		public Color SelectedBackColor
		{
			get
			{
				// Once the default selected template exists, it becomes the source of truth.
				// Before that, the field holds the value until CreateDefaultDataTemplate copies it
				// across.
				if (m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].BackColor;
				return m_selectedBackColor;
			}

			set
			{
				if (m_selectedBackColor != value)
				{
					m_selectedBackColor = value;

					if (m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].BackColor = value;

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies if the <see cref="SelectedBackColor"/> property should be serialized.
		/// </summary>
		/// <returns>True if the <see cref="SelectedBackColor"/> property should be serialized, False otherwise.</returns>
		protected virtual bool ShouldSerializeSelectedBackColor()
		{
			// The serialization check defers to the template when it exists. Otherwise it compares
			// against the theme Highlight default given in the field initializer.
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeBackColor();
			else
				return m_selectedBackColor != UIThemeManager.CurrentTheme.DefaultColors.Highlight;
		}

		/// <summary>
		/// Indicates foreground color of selected template.
		/// </summary>
		[XmlAttribute]
		public Color SelectedForeColor
		{
			get
			{
				if (m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].ForeColor;
				return m_selectedForeColor;
			}

			set
			{
				if (m_selectedForeColor != value)
				{
					m_selectedForeColor = value;

					if (m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].ForeColor = value;

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies if the <see cref="SelectedForeColor"/> property should be serialized.
		/// </summary>
		/// <returns>True if the <see cref="SelectedForeColor"/> property should be serialized, False otherwise.</returns>
		protected virtual bool ShouldSerializeSelectedForeColor()
		{
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeForeColor();
			else
				return m_selectedForeColor != UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
		}

		/// <summary>
		/// Indicates font of selected template.
		/// </summary>
		[XmlAttribute]
		public Font SelectedFont
		{
			get
			{
				if (m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].Font;
				return m_selectedFont;
			}

			set
			{
				// Fonts are compared by reference, so an equal but separate Font instance still
				// counts as a change and triggers a repaint.
				if (!Object.ReferenceEquals(m_selectedFont, value))
				{
					m_selectedFont = value;

					if (m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].Font = value;

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies if the <see cref="SelectedFont"/> property should be serialized.
		/// </summary>
		/// <returns>True if the <see cref="SelectedFont"/> property should be serialized, False otherwise.</returns>
		protected virtual bool ShouldSerializeSelectedFont()
		{
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeFont();
			else
				return !Object.ReferenceEquals(m_selectedFont, DefaultFont);
		}

		/// <summary>
		/// Raises the <see cref="UIElement.ForeColorChanged" /> event.
		/// </summary>
		protected override void OnForeColorChanged()
		{
			// fix existing normal template (in case AlternateDataTemplate was also set)
			if (m_defaultRowTemplates[0] != null)
			{
				// The normal template's fore color is set to Transparent instead of to a real
				// color.
				m_defaultRowTemplates[0].ForeColor = Color.Transparent;
				Invalidate();
			}
		}

		/// <summary>
		/// Resets the <see cref="UIElement.ForeColor" /> property to its default value.
		/// </summary>
		public override void ResetForeColor()
		{
			if (m_defaultRowTemplates[0] != null)
				m_defaultRowTemplates[0].ResetForeColor();

			// fix existing alternate template
			if (m_defaultRowTemplates[1] != null)
				m_defaultRowTemplates[1].ResetFont();

			base.ResetForeColor();
		}

		/// <summary>
		/// Called from <see cref="UIElement.OnFontChanged">OnFontChanged</see> and is used to actually set the font.
		/// </summary>
		/// <param name="fontOwner"></param>
		/// <param name="font">The font to set.</param>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			// fix existing normal template (in case AlternateDataTemplate was also set)
			if (m_defaultRowTemplates[0] != null)
				m_defaultRowTemplates[0].ResetFont();

			// fix existing alternate template
			if (m_defaultRowTemplates[1] != null)
				m_defaultRowTemplates[1].ResetFont();

			base.OnFontChanged(fontOwner, font);

			// The automatic cell size is only recalculated when the font height actually changed.
			if (HasFlags(ScrollViewFlags.AutoResizeCell) && m_oldFontHeight != FontHeight)
			{
				ResetAutoCellSize(true);
			}
		}

		/// <summary>
		/// Resets the <see cref="UIElement.Font" /> property to its default value.
		/// </summary>
		public override void ResetFont()
		{
			// fix existing row templates
			for (int i = 0; i < m_defaultRowTemplates.Length; i++)
				if (m_defaultRowTemplates[i] != null)
					m_defaultRowTemplates[i].ResetFont();

			base.ResetFont();
		}

		/// <summary>
		/// Gets or sets the value of the member property, specified by the <see cref="ValueMember"/> property.
		/// </summary>
		/// <value>The value of the member property.</value>
		/// <remarks>Use this property to fetch the selected value from the underlying data source. Compares all selected objects property value with desired value.
		/// If you have the same value among more than one object of given collection, please call <see cref="FindPropertyValue"/> to reach all of them.
		/// Before accessing this property, you should set the <b>ValueMember</b> property first.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedValue
		{
			get
			{
				object o = SelectedItem;
				if (o != null && !String.IsNullOrEmpty(m_valueMember))
				{
					// A dotted ValueMember is walked one property at a time. For example,
					// "Customer.Name" reads Customer and then its Name.
					string[] propertyPath = m_valueMember.Split('.');
					return GetPropertyValue(propertyPath, o);
				}
				return o;
			}
			// If no match is found, SelectedIndex is set to -1. A null value, or a missing binding
			// manager, also yields -1.
			set { SelectedIndex = FindPropertyValue(m_valueMember, value); }
		}

		/// <summary>
		/// Sets row height for given row index.
		/// </summary>
		/// <param name="index">Row index.</param>
		/// <param name="rowHeight">New row height.</param>
		/// <returns>False if index is out of range, True otherwise.</returns>
		/// <remarks>
		/// Use this method to override default templates height.
		/// All templates used must have VerticalAlignment = VAlignment.Stretch, otherwise an <see cref="ArgumentException"/> is thrown.
		/// </remarks>
		public bool SetRowHeight(int index, int rowHeight)
		{
			if (index >= 0 && index < DataObjectCount)
			{
				// Any pending layout is applied first, so SelectTemplate sees the current
				// templates.
				if (LayoutRecalculationNeeded)
					ProcessLayoutUpdate();

				UIControl tmp = SelectTemplate(index);
				if (tmp == null)
					return false;

				// A template aligned to Top or Bottom cannot take a per-row height, so the call
				// throws instead of storing a height that would be ignored.
				if (tmp.VerticalAlignment == VAlignment.Top || tmp.VerticalAlignment == VAlignment.Bottom)
					throw new ArgumentException("All used templates must have VerticalAlignment = VAlignment.Stretch.");

				m_bHasCustomRowHeights = true;
				// DynamicRowsList is created on first use. Until then GetRowHeight returns the
				// uniform CellSize.Height for every row.
				if (m_dynamicRowsList == null)
					m_dynamicRowsList = new DynamicRowsList(this);

				m_dynamicRowsList.SetCustomHeight(index, rowHeight);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets row height for given row index.
		/// </summary>
		/// <param name="index">Row index.</param>
		/// <returns>Row height. -1 if index is out of range.</returns>
		public int GetRowHeight(int index)
		{
			if (index >= 0 && index < DataObjectCount)
			{
				if (m_dynamicRowsList != null)
					return m_dynamicRowsList[index];
				return CellSize.Height;
			}
			return -1;
		}

		/// <summary>
		/// Page Up method, called when user pressed PageUp key.
		/// </summary>
		/// <param name="animationDelay">Animation delay.</param>
		public void PageUp(int animationDelay)
		{
			// Rows are counted upward from the top visible row until about one viewport height is
			// covered.
			int newIndex = TopVisibleRow;
			Point pos = ScrollPosition;
			int sizeH = ContentSize.Height;
			int itemHeight = 0, lastItemHeight = 0;

			using (Graphics g = ElementContainer.CreateGraphics())
				while (sizeH > itemHeight + lastItemHeight && newIndex >= 0)
				{
					itemHeight = itemHeight + lastItemHeight;
					lastItemHeight = GetRowHeight(g, newIndex--);
				}

			// A zero total (for example, already at row 0 with nothing above) leaves the scroll
			// position unchanged.
			if (itemHeight > 0)
				SetScrollPosition(new Point(pos.X, pos.Y - itemHeight), animationDelay);
		}
		/// <summary>
		/// Page Down method, called when user pressed PageDown key.
		/// </summary>
		/// <param name="animationDelay">Animation delay.</param>
		public void PageDown(int animationDelay)
		{
			// This mirrors PageUp, counting downward with the row count as the bound.
			int newIndex = TopVisibleRow;
			Point pos = ScrollPosition;
			int sizeH = ContentSize.Height;
			int itemHeight = 0, lastItemHeight = 0;
			int count = DataObjectCount;

			using (Graphics g = ElementContainer.CreateGraphics())
				while (sizeH > itemHeight + lastItemHeight && newIndex < count)
				{
					itemHeight = itemHeight + lastItemHeight;
					lastItemHeight = GetRowHeight(g, newIndex++);
				}

			if (itemHeight > 0)
				SetScrollPosition(new Point(pos.X, pos.Y + itemHeight), animationDelay);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);

			// append correct font.
			if (style != null)
			{
				// The "SelectedDataTemplate" sub-style gets the selected font and the style's
				// HighlightText color.
				UIStyle tmp = style["SelectedDataTemplate"] as UIStyle;
				if (tmp != null)
					tmp.UIBaseAppearance.SetText(m_selectedFont, style.DefaultColors.HighlightText);
			}
		}

		#endregion UIListView

		#region Data

		private object GetPropertyValue(string[] propertyPath, object o)
		{
			PropertyDescriptor p;

			// A single-segment path first tries the binding manager's item properties, which can
			// expose properties TypeDescriptor would not find on the object, such as DataRowView
			// columns.
			if (propertyPath.Length == 1 && BindingManager != null)
				if ((p = BindingManager.GetItemProperties().Find(propertyPath[0], true)) != null)
					return p.GetValue(o);

			for (int i = 0; i < propertyPath.Length; i++)
			{
				if (o != null)
					if ((p = TypeDescriptor.GetProperties(o).Find(propertyPath[i], true)) != null)
					{
						o = p.GetValue(o);
						continue;
					}

				// A null value partway along the path, or a missing property, makes the whole
				// lookup return null.
				return null; // return null if something is wrong
			}

			// else return the value
			return o;
		}

		private int FindPropertyValue(string propName, object value)
		{
			if (value != null && BindingManager != null)
			{
				// With no property name, the object itself is matched by reference (object ==),
				// not by Equals.
				if (String.IsNullOrEmpty(propName))
				{
					// we don't require property name, we want to find the object itself

					IList l = BindingManager.List;
					if (l != null)
					{
						int i = 0;
						foreach (object o in l)
						{
							if (value == o)
								return i;
							i++;
						}
					}
				}
				else
				{
					PropertyDescriptor p = BindingManager.GetItemProperties().Find(propName, true);
					if (p != null)
					{
						// If the list supports searching, its own Find is used, and its result is
						// returned as-is.
						if (BindingManager.List is IBindingList && ((IBindingList)BindingManager.List).SupportsSearching)
						{
							return ((IBindingList)BindingManager.List).Find(p, value);
						}
						else
						{
							for (int i = 0; i < BindingManager.List.Count; i++)
							{
								// compare desired and data object property value 
								object o = p.GetValue(BindingManager.List[i]);
								// Equals is called on the search value, so null stored values
								// never match and the comparison uses the search value's type.
								if (value.Equals(o))
									return i;
							}
						}
					}
					else
					{
						//  handle also property path
						string[] propertyPath = propName.Split('.');

						IList l = BindingManager.List;

						for (int i = 0; i < l.Count; i++)
						{
							object o = GetPropertyValue(propertyPath, l[i]);
							// compare desired and data object property value 
							if (value.Equals(o))
								return i;
						}
					}
				}
			}
			return -1;
		}

		void SetImageBinding(UILabel label)
		{
			label.ImageList = m_imageList;
			// Both bindings are removed first, so switching between an ImageList and direct images
			// never leaves the stale binding in place.
			label.DataBindings.Remove("Image");
			label.DataBindings.Remove("ImageIndex");
			if (!String.IsNullOrEmpty(ImageMember))
				label.DataBindings.Add(label.ImageList != null ? "ImageIndex" : "Image", ImageMember);
		}

		#endregion Data

		#region UIElement

		#region handlers

		/// <summary>
		/// Indicated what happened with scroller and/or active row panel while is mouse down.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs">UIMouseEventArgs</see> that has object with event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// Template activation is skipped entirely once a non-panel template has been seen
			// (m_bHasPanelTemplate == 0).
			if (m_bHasPanelTemplate != 0)
			{
				UIBaseScroller scroller = GetActiveScrollerAtPoint(e.Location);

				// A scroller inside a row template takes the touch first and captures it, so
				// dragging it does not scroll the list.
				if (scroller != null && scroller.DoMouseHandle(e))
				{
					m_activeControl = null;
					e.Set(scroller, true);
					e.TouchCapture = true;
					scroller.ProcessMouseDown(e);
					return;
				}

				// handle scrolling:
				// no need to handle mouse down event for active row

				if (e.HasTouchMove == 0)
				{
					int cell = GetCellAtPoint(e.ContentLocation);
					m_activeControl = null;

					// In OnSelectedRowOnly mode, taps on unselected rows are never routed into
					// their template controls.
					if (cell >= 0 && !(m_activeTemplateMode == UIListViewActiveTemplateMode.OnSelectedRowOnly && cell != m_selectedIndex))
					{
						m_activeControl = ActivateFocusableControl(e, cell);

						if (m_activeControl != null)
						{
							// Panels and controls that are not hit-test visible are not treated as
							// targets, so the tap falls through to normal list handling.
							if (m_activeControl is UIPanel || !m_activeControl.IsHitTestVisible)
							{
								m_activeControl = null;
							}
							else
							{
								// OnAnyRowWithSelect selects the tapped row before routing the tap
								// to its control.
								if (m_activeTemplateMode == UIListViewActiveTemplateMode.OnAnyRowWithSelect && cell != m_selectedIndex)
									Select(cell, false);

								m_activeTemplate.Visible = true;

								e.Set(m_activeControl, true);
								m_activeControl.ProcessMouseDown(e);
								return;
							}
						}
					}
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// Discards the active control and continues with the default behaviour (<see cref="UIElement.OnMouseGestureStarted"/>).
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that has the event data.</param>
		/// <param name="gesture">A the direction of the flick gesture (left, right, up and down).</param>
		/// <remarks>In the <see cref="UIBaseScroller"/> class, the gesture method is overridden
		/// to indicate the enabled scrolling directions (that is, <see cref="UIElement.Enabled"/>);
		/// it sets the active element to null in the DrawAsOverlay event (of the element container),
		/// and passes the event to the parent.
		/// </remarks>
		public override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// Once a gesture starts, the tap is no longer meant for the row control, so the
			// control must stop receiving it.
			if (m_activeControl != null)
				m_activeControl = null;

			base.OnMouseGestureStarted(e, gesture);
		}

		/// <summary>
		/// Handles key down.
		/// </summary>
		/// <param name="e">A <see cref="KeyEventArgs">KeyEventArgs</see> that has event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Pressing Down on the last row asks for more data even before the scroll position
			// reaches the end.
			if (e.KeyCode == Keys.Down && CanScroll && m_selectedIndex >= DataObjectCount - 1 && AllowDelayLoad && DelayLoad != null)
				OnDelayLoad(EventArgs.Empty);

			base.OnKeyDown(e);
		}

		/// <summary>
		/// When the active control focusable it gets focused.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// The base click runs first, then focus moves to the tapped template control, but only
			// if it can take focus.
			base.OnClick(e);

			if (m_bHasPanelTemplate != 0 && m_activeControl != null)
			{
				if (m_activeControl.IsFocusable)
					m_activeControl.Focus();
			}
		}

		protected override void OnResize(Size newCtrlSize)
		{
			// rearrange active row panel, when container size has been changed

			if (m_activeTemplate != null)
				m_activeTemplate.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);

			base.OnResize(newCtrlSize);
		}

		#endregion handlers

		/// <summary>
		/// Gets element area in element container.
		/// </summary>
		/// <param name="element">An <see cref="UIElement"/> to get area for.</param>
		/// <returns>A <see cref="Rectangle"/> with element area value.</returns>
		protected internal override Rectangle GetElementArea(UIElement element)
		{
			// active row is oustide content rect (this is copied from UIGrid)

			// m_activeTemplate and m_activeTemplateIndex are not null  whenever element is not a scroller and the active element is a part of the template

			if (!IsScroller(element) && m_activeTemplate == element && m_activeTemplateIndex >= 0)
				return GetCellBounds(m_activeTemplateIndex);

			// m_activeTemplate or m_activeTemplateIndex are null

			return base.GetElementArea(element);
		}

		/// <summary>
		/// Detaches row template from ancestors.
		/// </summary>
		/// <param name="newIndex">Row index.</param>
		/// <remarks>This method must be called before drawing and hit-testing.</remarks>
		internal override void RecalculateRowSizeChange(int newIndex)
		{
			// The active template is kept when its own row is recalculated, because resetting it
			// would drop its state.
			if (newIndex != m_activeTemplateIndex) // without condition, the template losts its properties
				ResetActiveTemplate();

			base.RecalculateRowSizeChange(newIndex);
		}

		#endregion UIElement

		#region Rendering

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// More data is requested when less than about two viewport lengths remain past the
			// scroll position. For example, with 400 px visible and the scroll at 1000, this fires
			// once the document height is 1800 or less.
			if (AllowDelayLoad && DelayLoad != null &&
				((Orientation == Orientation.Vertical && DocumentSize.Height <= Layout.Height * 2 + ScrollPosition.Y) ||
				(Orientation == Orientation.Horizontal && DocumentSize.Width <= Layout.Width * 2 + ScrollPosition.X)))
				OnDelayLoad(EventArgs.Empty);

			// active row check is here because empty listview caused to create empty template in drawin.

			if (!IsScrolling && m_activeTemplate != null)
			{
				// This value is not used afterwards.
				Rectangle tmpClipRect = m_activeTemplate.Bounds;

				// The active panel is drawn as a template during the row pass, and afterwards the
				// template's data is restored to the active row and the panel is made live again.
				m_activeTemplate.SetFlags(ElementInternalFlags.Template);
				base.DrawElement(e, pos);

				if (m_activeTemplateIndex >= 0)
					SelectTemplate(m_activeTemplateIndex);
				SetTemplatePassive(m_activeTemplate, false);

				// The first argument is what gets set and the second is the mask.
				// RecalculateBounds stays set, and only Template is cleared.
				m_activeTemplate.SetFlags(ElementInternalFlags.RecalculateBounds, ElementInternalFlags.Template | ElementInternalFlags.RecalculateBounds); // clear only Template flag
			}
			else
				base.DrawElement(e, pos);
		}

		/// <summary>
		/// Paints background, elements in rows and cells. See <see cref="DrawElement">DrawElement</see> method for the order. 
		/// </summary>
		/// <param name="e"><see cref="UIPaintEventArgs">UIPaintEventArgs</see> that has event data.</param>
		/// <param name="row">Requested row.</param>
		/// <param name="col">Requested column.</param>
		/// <param name="template">Row template.</param>
		protected override void OnPaintCell(UIPaintEventArgs e, int row, int col, UIControl template)
		{
			if (m_activeTemplate != template)
				template.DrawElement(e, template.Bounds.Location);
			else
			{
				// in case of first draw it is going to clean whole panel, sometimes it is neccesary.
				int ri = row * m_columns + col;
				if (m_activeTemplate != null)
					SetTemplatePassive(m_activeTemplate, (ri != m_activeTemplateIndex));

				template.DrawElement(e, template.Bounds.Location);
			}
		}

		internal override void OnListChanged(ListChangedEventArgs e)
		{
			base.OnListChanged(e);

			switch (e.ListChangedType)
			{
				case ListChangedType.ItemDeleted:
				{
					// Deleting the active row drops the template. Deleting a row before it shifts
					// the index down by one to keep it pointing at the same item.
					if (e.NewIndex == m_activeTemplateIndex)
					{
						ResetActiveTemplate();
					}
					else if (e.NewIndex < m_activeTemplateIndex)
					{
						m_activeTemplateIndex--;
					}
				}
					break;
			}
		}

		/// <summary>
		/// Resets <see cref="m_activeTemplate"/>.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			// Row indexes mean nothing once the source changes, so the active template is dropped
			// before the base rebinds.
			ResetActiveTemplate();
			base.OnDataSourceChanged(e);
		}

		#endregion Rendering

		#region Row templates

		/// <summary>
		/// Indicates how many templates for active rows can be active. See <see cref="UIListViewActiveTemplateMode"/>.
		/// </summary>
		[DefaultValue(UIListViewActiveTemplateMode.OnSelectedRowOnly)]
		[XmlAttribute]
#pragma warning disable CA1721 // Property names should not match get methods
		public UIListViewActiveTemplateMode ActiveTemplateMode
#pragma warning restore CA1721 // Property names should not match get methods
		{
			get { return m_activeTemplateMode; }
			set { m_activeTemplateMode = value; }
		}

		/// <summary>
		/// Indicates which <see cref="UIControl"/> has focus in active panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElement FocusedTemplateElement
		{
			get { return m_activeControl; }
		}

		/// <summary>
		/// Searches for selected row and when such a row is visible, it sets its active control by given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="focusedElement">A focused <see cref="UIElement"/> from templates.</param>
		/// <returns>False if <see cref="Count"/> is (0), or selected row is not in panel, or the row is not visible or when active row's template is not an <see cref="UIPanel"/>, True otherwise.</returns>
		public bool FocusSelectedTemplateElement(UIElement focusedElement)
		{
			return FocusTemplateElement(m_selectedIndex, focusedElement);
		}

		/// <summary>
		/// Searches for row and when such a row is visible, it sets its active control by given <see cref="UIElement"/>.
		/// </summary>
		/// <param name="row">Requested row.</param>
		/// <param name="focusedElement">A focused <see cref="UIElement"/> from templates.</param>
		/// <returns>False if <see cref="Count"/> is (0), or selected row is not in panel, or the row is not visible or when active row's template is not an <see cref="UIPanel"/>, True otherwise.</returns>
		public bool FocusTemplateElement(int row, UIElement focusedElement)
		{
			// The bound is m_rows, not DataObjectCount.
			if (row < 0 || row >= m_rows)
				return false;

			UIControl t = SelectTemplate(row) as UIControl;

			if (t is UIPanel && t.Enabled)
			{
				UIPanel panel = (UIPanel)t;

				// when panel has zero DocumentSize or panel must to rearrange, we must rearrange it.
				if (panel.DocumentSize == Size.Empty || panel.HasFlags(ElementInternalFlags.RearrangePanel))
					panel.Rearrange();

				ChangeActiveTemplate(panel, row);

				// The panel is unregistered as a template, so it behaves as a live control while
				// active.
				if (m_activeTemplate.IsTemplate)
					m_activeTemplate.OnRegisterAsTemplate(this, false);

				m_activeTemplate.Visible = true;

				// solves the problem when we have the ActivateActionMode = OnAnyRowWithSelect and we want focus specific control at pointed row, SetFocus called after Select, Control must bee focused.
				if (focusedElement == null)
					focusedElement = m_activeTemplate.Children.GetNextByTabIndex(null, true, true, true);

				if (focusedElement != null)
				{
					// The container action hook is attached lazily, on the first template
					// activation, and only once.
					if (!m_containerEventSet)
					{
						m_containerEventSet = true;
						ElementContainer.ElementActionEvent += OnTemplateElementAction;
					}

					focusedElement.Focus();
				}

				m_activeControl = focusedElement;
				return true;
			}
			return false;
		}

		private void ChangeActiveTemplate(UIPanel panel, int rowIdx)
		{
			if (m_activeTemplate != panel)
			{
				if (m_activeTemplate != null)
				{
					// The previous panel is registered as a template again and its cell repainted,
					// so that row goes back to passive drawing.
					m_activeTemplate.OnRegisterAsTemplate(this, true);
					m_activeTemplate = null;

					// invalidates cell when active panel template is different.
					if (m_activeTemplateIndex != -1)
						Invalidate(m_activeTemplateIndex);
				}

				m_activeTemplateIndex = -1;

			}
			else if (m_activeTemplateIndex != -1) // when active templates are the same and active rows indexes are different, set m_activeTemplate to null and assign it next condition
			{
				// Same panel and same row means nothing to do. Same panel on a different row means
				// the old cell is repainted and the panel moves.
				if (m_activeTemplateIndex == rowIdx)
					return;

				// invalidates cell when active panel index is different.
				Invalidate(m_activeTemplateIndex);
				m_activeTemplateIndex = -1;
			}

			if (panel != null)
			{
				m_activeTemplate = panel;
				m_activeTemplateIndex = rowIdx;
				// The panel's data is loaded for the new row before it is placed in the container.
				SelectTemplateData(m_activeTemplate, m_activeTemplateIndex);

				// SetContainer is only called when the panel is not already parented here or has
				// lost its container.
				if (panel.Parent != this || panel.ElementContainer == null)
					panel.SetContainer(ElementContainer, this);

				// otherwise template can don't respond on mouse down
				m_activeTemplate.RecalculateBounds();
			}
		}

		/// <summary>
		/// Sets templates and their sons <see cref="ElementInternalFlags.PassiveTemplate">passivity</see>.
		/// </summary>
		/// <param name="tmp">An <see cref="UIPanel"/> where the template belongs.</param>
		/// <param name="bPassive">The value of the <see cref="ElementInternalFlags.PassiveTemplate">passivity</see>.</param>
		/// <remarks>If the current <paramref name="bPassive"/> doesn't match the
		/// <paramref name="tmp">template's</paramref> <see cref="ElementInternalFlags.PassiveTemplate">passivity</see>,
		/// the <see cref="UIElement.ResetActualDrawObjects">reseting client paint</see> is called on the panel
		/// and toggle the child template <see cref="ElementInternalFlags.PassiveTemplate">passivity</see>.
		/// </remarks>
		private void SetTemplatePassive(UIPanel tmp, bool bPassive)
		{
			// The whole work is skipped if the panel already has the requested passivity, which
			// avoids needless repaints every frame.
			if (tmp.HasFlags(ElementInternalFlags.PassiveTemplate) != bPassive)
			{
				// The draw objects are reset so the next paint reflects the change between passive
				// and live.
				tmp.ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
				if (bPassive)
					tmp.SetFlags(ElementInternalFlags.PassiveTemplate);
				else
					tmp.ResetFlags(ElementInternalFlags.PassiveTemplate);

				foreach (UIElement ctrl in tmp.Children)
				{
					// if some control is an UIPanel, do this recursivelly
					if (ctrl is UIPanel)
						SetTemplatePassive((UIPanel)ctrl, bPassive);
					else
					{
						ctrl.ResetActualDrawObjects(Renvaren.UIElements.Internals.DrawObjects.Flags.DrawChanged);

						if (bPassive)
							ctrl.SetFlags(ElementInternalFlags.PassiveTemplate);
						else
							ctrl.ResetFlags(ElementInternalFlags.PassiveTemplate);
					}
				}
			}
		}

		/// <summary>
		/// Sets active template and its index to empty.
		/// </summary>
		private void ResetActiveTemplate()
		{
			if (m_activeTemplate != null)
			{
				m_activeTemplate.OnRegisterAsTemplate(this, true);

				// invalidates cell which we are leaving.
				if (m_activeTemplateIndex != -1)
					Invalidate(m_activeTemplateIndex);

				m_activeTemplateIndex = -1;
				m_activeTemplate = null;
			}
		}

		/// <summary>
		/// Activates the control of the row template at the mouse location.
		/// </summary>
		/// <param name="evn">A passed <see cref="UIMouseEventArgs">UIMouseEventArgs</see> object.</param>
		/// <param name="index">Activated row index.</param>
		private UIElement ActivateFocusableControl(UIMouseEventArgs evn, int index)
		{
			UIPanel panel = SelectTemplate(index) as UIPanel;

			if (panel != null)
			{
				// Checked until the first panel with an active child is found. A panel with none
				// makes the method return null without changing state.
				if (m_bHasPanelTemplate != 1) // runs only on first mouse down event
				{
					if (!panel.HasActiveChild)
						return null;

					m_bHasPanelTemplate = 1;
				}

				UIElement ctrl = null;
				Rectangle rect = GetCellBounds(index);
				Point pos = evn.ContentLocation;
				Point panelPos = panel.ContentLocation;

				// translate again (absolute to panel content)
				pos.Offset(-(rect.X + panelPos.X), -(rect.Y + panelPos.Y));

				ChangeActiveTemplate(panel, index); // m_activeTemplate, m_activeTemplateIndex

				/* there may be disabled PAcitve Template :(, or some UIPanel without ActiveScroller/Control or not active scrollers/controls at pointed location.
				   in any case we have try again to find right elment. */

				if (panel.Enabled)
				{
					Point panelLoc = panel.Location;

					// translate again (absolute to panel location)
					pos.Offset(-(panelLoc.X - rect.X), -(panelLoc.Y - rect.Y));

					// rearrange panel when we have zero DocumentSize or panel has RearrangePanel flag
					if (panel.DocumentSize == Size.Empty || panel.HasFlags(ElementInternalFlags.RearrangePanel))
						panel.Rearrange();

					/* before we call GetActiveScrollerAtPoint, remember that templates always don't have Active Scroller,
					   is called GetChildAtpoint for scrollers in all situations. */
					if (panel.GetActiveScrollerAtPoint(pos) != null)
						ctrl = panel;
					else
						ctrl = panel.GetChildAtPoint(pos);

					// The hit walks up from disabled or hidden children to the nearest usable
					// ancestor, stopping at the panel itself.
					while (ctrl != null && (!ctrl.IsEnabledVisible && ctrl != panel))
						ctrl = ctrl.Parent;
				}

				if (ctrl == null || !ctrl.IsHitTestVisible)
				{
					// The active template is only reset when it does not match this panel and row.
					if (panel != m_activeTemplate || index != m_activeTemplateIndex)
						ResetActiveTemplate();
					return null;
				}

				if (m_activeTemplate.IsTemplate)
					m_activeTemplate.OnRegisterAsTemplate(this, false);

				if (!m_containerEventSet)
				{
					m_containerEventSet = true;
					ElementContainer.ElementActionEvent += OnTemplateElementAction;
				}

				return ctrl;
			}

			// A non-panel template switches all later mouse-down handling to the base path.
			m_bHasPanelTemplate = 0;
			return null;
		}

		/// <summary>
		/// Represent an <see cref="UIListViewTemplateActionEventHandler"/> method that will handle the <see cref="TemplateElementAction"/> event.
		/// </summary>
		public event UIListViewTemplateActionEventHandler TemplateElementAction;

		/// <summary>
		/// Handles container being its sender and invokes <see cref="TemplateElementAction"/> event.
		/// </summary>
		/// <param name="sender">An <see cref="UIElement"/> that invokes the method.</param>
		/// <param name="e">A <see cref="UITemplateActionEventArgs"/> that has the event data.</param>
		protected virtual void OnTemplateElementAction(object sender, UITemplateActionEventArgs e)
		{
			if (TemplateElementAction != null && m_activeTemplate != null)
			{
				UIElement elem = (UIElement)sender;
				// Template-flagged wrappers are skipped, so handlers receive the nearest
				// non-template element as the sender.
				while (elem != null && elem.IsTemplate)
					elem = elem.Parent;

				sender = elem;
				// Only actions from inside the active panel are reported, tagged with the active
				// row index and its data object.
				while (elem != null)
				{
					if (elem == m_activeTemplate)
					{
						TemplateElementAction(sender, new UIListViewTemplateActionEventArgs(e, m_activeTemplateIndex, GetObject(m_activeTemplateIndex)));
						break;
					}
					elem = elem.Parent;
				}
			}
		}
		#endregion Row templates

		#region Delay loading

		private bool delayLoad;
		/// <summary>
		/// Indicates whether enabled delay loading.
		/// </summary>
		/// <value><b>true</b> if user scrolls to data browsing area borderline the <see cref="DelayLoad">Delay Loading</see> is runed, otherwise value is <b>false</b>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowDelayLoad
		{
			get { return delayLoad; }
			set { delayLoad = value; }
		}

		/// <summary>
		/// Represents the method that handles the <see cref="OnDelayLoad">DelayLoad</see> event.
		/// </summary>
		public event EventHandler DelayLoad;

		/// <summary>
		/// Raises the DelayLoad event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnDelayLoad(EventArgs e)
		{
			// OnDelayLoad may be raised on every draw while the threshold holds, so handlers
			// should expect repeated calls.
			if (DelayLoad != null)
				DelayLoad(this, e);
		}
		#endregion
	}
}
