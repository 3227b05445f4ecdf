/*
 * Renders a scrollable list of option rows grouped into sections, where a row can open a sub-page
 * that either replaces the section list or is shown as a separate form. Layout runs in two passes:
 * OnLayoutUpdated sizes the section headers and detects icons, then MeasureContentSize stacks the
 * rows and caches each one's position and height, which painting, hit testing and ItemBounds all
 * read back. Selection goes through Select, which raises cancellable events and validates the
 * outgoing row's control. Page navigation goes through OnPageChanged, which swaps the active
 * section collection or external form and can animate the change. Three shared templates (header,
 * normal row, selected row) are re-pointed at each row as it is drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Effects;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
    /// The class is used to render UI view which contains text as well as non-text editing options (multipage or not).
	/// Uses item and section structure to provide the options displayed in the control.
	/// </summary>
    public class UIOptionView : UIScrollView
	{
		#region Data Members

		/// <summary>
		/// Index of each shared template slot in m_templates. Count is the number of slots and
		/// sizes the list.
		/// </summary>
		enum Template
		{
			Header			= 0,
			NormalRow		= 1,
			SelectedRow		= 2,

			Count			= 3
		}

		/// <summary>
		/// Holds the header, normal-row and selected-row templates. Each row and header is painted
		/// by re-configuring one of these shared elements rather than by its own element.
		/// </summary>
		TemplateList	m_templates = new TemplateList((int)Template.Count);

		/// <summary>
		/// Row type used for sections and items whose own OptionLabelType is None.
		/// </summary>
		OptionLabelType	m_optionRowType = OptionLabelType.OnlyText;

		/// <summary>
		/// Chooses whether a page form takes the parent's content area or this view's bounds (see
		/// AnimateForm).
		/// </summary>
		FormLocationType m_formAreaType;

		ImageListEx m_imageList;
		/// <summary>
		/// Created on the first change of ImageTransparentColor; it carries the colour key for that
		/// colour.
		/// </summary>
		internal ImageAttributes m_imageAttributes;
		Color m_imageTransparentColor = Color.Transparent;
		/// <summary>
		/// Icon column width computed during layout. It stays 0 when no item in the current
		/// sections has an icon, and that disables icon space in measuring and painting.
		/// </summary>
		int m_iconWidth;

		/// <summary>
		/// Page transition length passed to the animation helper; 0 or less switches pages without
		/// animation.
		/// </summary>
		int			m_animationDelay	= 300;
		
		/// <summary>
		/// Content width the cached row sizes were measured for. Setting it to 0 forces every row
		/// to be re-measured on the next MeasureContentSize.
		/// </summary>
		internal int m_rowWidth;
		int			m_rowHeight		= 37;
		/// <summary>
		/// Width of the icon area; -1 means the row height is used instead (see OnPaint).
		/// </summary>
		int			m_iconAreaWidth	= -1;

		/// <summary>
		/// Currently selected row on the displayed page, or null.
		/// </summary>
		OptionLabel	m_selectedItem;
		/// <summary>
		/// Page currently shown, or null while the home page is shown.
		/// </summary>
		OptionBasePage	m_currentPage;
		/// <summary>
		/// Wraps the root section collection and is created lazily together with it by Sections.
		/// </summary>
		OptionBasePage  m_homePage;
		/// <summary>
		/// Form supplied by the current page when that page is shown as a form. While it is set,
		/// drawing, mouse-down and key input are passed on to it.
		/// </summary>
		UIBaseForm	m_externForm;
		/// <summary>
		/// Right-hand control of the selected row that receives focus and keyboard input after a
		/// click.
		/// </summary>
		UIElement	m_selectedElement;
		OptionSectionCollection m_sections;

		/// <summary>
		/// Event raised before changes the displayed page. 
		/// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanging;
		/// <summary>
		/// Event raised after changing the displayed page. 
		/// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanged;

		/// <summary>
		/// Occur before the selected item is changed.
		/// </summary>
		public event UIOptionViewSelectionEventHandler SelectionChanging;
		/// <summary>
		/// Occurs when the selected item is changed.
		/// </summary>
		public event EventHandler SelectionChanged;

		[Obsolete("Use ItemChanging event instead.")]
        /// <summary>
        /// Event raised when the value (state) of one additional type of item is about to be changed. 
        /// </summary>
		public event UIOptionActionEventArgsHandler ButtonStateChanging;
		[Obsolete("Use ItemChanged event instead.")]
        /// <summary>
        /// Event raised when the value (state) of one additional type of item was changed. 
        /// </summary>
		public event UIOptionActionEventArgsHandler ButtonStateChanged;

        /// <summary>
        /// Event raised when the value of an item is about to be changed.
        /// </summary>
        public event UIOptionItemChangingEventHandler ItemChanging;
        /// <summary>
        /// Event raised when the value of an item was changed.
        /// </summary>
        public event UIOptionActionEventArgsHandler ItemChanged;

		/// <summary>
		/// Bit flags for the ShowHeader and ShowIcon switches. Both are on after construction.
		/// </summary>
		InternalOptionItemFlags m_optionTableFlags;
		#endregion

		#region CTors & Dtor

		/// <summary>
		/// Initializes a new instance of the UIOptionView class.
		/// </summary>
		public UIOptionView()
		{
			BounceMode = BounceMode.Vertical;
			m_optionTableFlags = InternalOptionItemFlags.ShowIcon | InternalOptionItemFlags.ShowHeader;
		}

		/// <summary>
		/// Disposes the templates and every root section in reverse order, then clears the
		/// collection. The image attributes are only released, not disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_templates.Dispose();

				if (m_sections != null)
				{
					for (int i = m_sections.Count - 1; i >= 0; i--)
					{
						m_sections[i].Dispose();
					}
					m_sections.Clear();
				}

				if(m_imageAttributes != null)
					m_imageAttributes = null;
			}
			// The root collection is dropped even when called from a finalizer, so the Sections
			// getter would build a new, empty one on its next use.
			m_sections = null;

			base.Dispose(disposing);
		}
		#endregion

		#region properties

		#region Appearance

		internal override TemplateList Templates
		{
			get { return m_templates; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UILabel HeaderTemplate
		{
			// Creates a default header label on first access through the setter, so the new
			// template is also registered with this view.
			get
			{
				if (m_templates[(int) Template.Header] == null)
					HeaderTemplate = new UILabel();
				return (UILabel) m_templates[(int) Template.Header];
			}
			// Registers the new template with this view and re-lays out unless a layout update is
			// already pending.
			set
			{
				if (m_templates[(int) Template.Header] != value)
				{
					m_templates[(int) Template.Header] = value;
					m_templates[(int) Template.Header].RegisterAsTemplate(this);
					if(!(HasFlags(ElementInternalFlags.LayoutUpdated)))
						UpdateLayout();
				}
			}
		}

		[XmlAttribute]
		public Font HeaderFont
		{
			get { return HeaderTemplate.Font; }
			set
			{
				HeaderTemplate.Font = value;
				UpdateLayout();
			}
		}

		/// <summary>
		/// A font is written only when the header has its own cloned appearance and its style font
		/// differs from the base appearance font.
		/// </summary>
		protected virtual bool ShouldSerializeHeaderFont()
		{
			if (!HeaderTemplate.IsAppearanceCloned) return false;
			UIText st = HeaderTemplate.StyleText;
			Font f = st != null ? st.Font : null;
            return f != (HeaderTemplate.m_baseAppearance.m_text.Font);
		}

		public virtual void ResetHeaderFont()
		{
			HeaderTemplate.ResetFont();
			UpdateLayout();
		}

		[XmlAttribute]
		public Color HeaderForeColor
		{
			get { return HeaderTemplate.ForeColor; }
			set
			{
				HeaderTemplate.ForeColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeHeaderForeColor()
		{
			return HeaderTemplate.ShouldSerializeForeColor();
		}

		public virtual void ResetHeaderColor()
		{
			HeaderTemplate.ResetForeColor();
			Invalidate();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIOptionRow RowTemplate
		{
			get
			{
				// Lazily creates the normal-row template. The setter registers it and triggers
				// layout just as it does for the header.
				if (m_templates[(int)Template.NormalRow] == null)
					RowTemplate = new UIOptionRow();
				return (UIOptionRow)m_templates[(int)Template.NormalRow];
			}
			set
			{
				if (m_templates[(int)Template.NormalRow] != value)
				{
					m_templates[(int)Template.NormalRow] = value;
					m_templates[(int)Template.NormalRow].RegisterAsTemplate(this);
					if (!(HasFlags(ElementInternalFlags.LayoutUpdated)))
						UpdateLayout();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIOptionRow SelectedRowTemplate
		{
			get
			{
				// Lazily creates the selected-row template through its setter, the same way the
				// other two templates are created.
				if (m_templates[(int)Template.SelectedRow] == null)
					SelectedRowTemplate = new UIOptionRow();
				return (UIOptionRow)m_templates[(int)Template.SelectedRow];
			}
			set
			{
				if (m_templates[(int)Template.SelectedRow] != value)
				{
					m_templates[(int)Template.SelectedRow] = value;
					m_templates[(int)Template.SelectedRow].RegisterAsTemplate(this);
					if (!(HasFlags(ElementInternalFlags.LayoutUpdated)))
						UpdateLayout();
				}
			}
		}

		[XmlAttribute]
		public Color SelectedForeColor
		{
			get { return SelectedRowTemplate.ForeColor; }
			set
			{
				SelectedRowTemplate.ForeColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeSelectedForeColor()
		{
			return SelectedRowTemplate.ShouldSerializeForeColor();
		}

		public virtual void ResetSelectedForeColor()
		{
			SelectedRowTemplate.ResetForeColor();
			Invalidate();
		}

		[XmlAttribute]
		public Font LabelFont
		{
			get { return RowTemplate.LabelFont; }
			// The label font is kept the same on both row templates, so a row does not change size
			// when it becomes selected.
			set
			{
				RowTemplate.LabelFont = value;
				SelectedRowTemplate.LabelFont = value;
				UpdateLayout();
			}
		}

		protected virtual bool ShouldSerializeLabelFont()
		{
			return RowTemplate.ShouldSerializeLabelFont();
		}

		public virtual void ResetLabelFont()
		{
			RowTemplate.ResetLabelFont();
			SelectedRowTemplate.ResetLabelFont();
			UpdateLayout();
		}

		[XmlAttribute]
		public Color LabelForeColor
		{
			get { return RowTemplate.LabelForeColor; }
			set
			{
				RowTemplate.LabelForeColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeLabelForeColor()
		{
			return RowTemplate.ShouldSerializeLabelForeColor();
		}

		public virtual void ResetLabelForeColor()
		{
			RowTemplate.ResetLabelForeColor();
			Invalidate();
		}

		[XmlAttribute]
		public Color SelectedLabelForeColor
		{
			get { return SelectedRowTemplate.LabelForeColor; }
			set
			{
				SelectedRowTemplate.LabelForeColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeSelectedLabelForeColor()
		{
			return SelectedRowTemplate.ShouldSerializeLabelForeColor();
		}

		public virtual void ResetSelectedLabelForeColor()
		{
			SelectedRowTemplate.ResetLabelForeColor();
		}

		[XmlAttribute]
		[DefaultValue(FormLocationType.Default)]
		public FormLocationType FormLocationType
		{
			get
			{
				return m_formAreaType;
			}
			set
			{
				m_formAreaType = value;
			}
		}

		[XmlAttribute]
		public int SectionBorderThickness
		{
			get { return RowTemplate.BorderThickness; }
			// Border thickness is set on both row templates because rows overlap by the border
			// offset while measuring, and the selected row must line up with its neighbours.
			set
			{
				if (RowTemplate.BorderThickness != value)
				{
					RowTemplate.BorderThickness = value;
					SelectedRowTemplate.BorderThickness = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeSectionBorderThickness()
		{
			return RowTemplate.ShouldSerializeBorderThickness();
		}

		[XmlAttribute]
		public Color SectionBorderColor
		{
			get { return RowTemplate.BorderColor; }
			set
			{
				// An empty colour is stored as Transparent, so the comparison below and
				// serialization see one value for "no border".
				if (value.IsEmpty)
					value = Color.Transparent;
				if (RowTemplate.BorderColor != value)
				{
					RowTemplate.BorderColor = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeSectionBorderColor()
		{
			return RowTemplate.ShouldSerializeBorderColor();
		}

		[XmlAttribute]
		[DefaultValue("00FFFFFF")]
		public Color OddRowColor
		{
			// Maps to the normal template's alternate colour, which OnPaint applies to rows at odd
			// indices within each section (second, fourth, and so on).
			get { return RowTemplate.AlternateRowColor; }
			set
			{
				RowTemplate.AlternateRowColor = value;
				Invalidate();
			}
		}
		protected virtual bool ShouldSerializeOddRowColor()
		{
			return RowTemplate.AlternateRowColor != Color.Transparent;
		}

		public void ResetOddRowColor()
		{
			OddRowColor = Color.Transparent;
		}

		[XmlAttribute]
		public Color RowColor
		{
			get { return RowTemplate.BackColor; }
			set
			{
				RowTemplate.BackColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeRowColor()
		{
			return RowTemplate.ShouldSerializeBackColor();
		}

		[XmlAttribute]
		public Color SelectedRowColor
		{
			get { return SelectedRowTemplate.BackColor; }
			set
			{
				SelectedRowTemplate.BackColor = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeSelectedRowColor()
		{
			return SelectedRowTemplate.ShouldSerializeBackColor();
		}

		[XmlAttribute]
		public Color SelectedBorderColor
		{
			get { return SelectedRowTemplate.BorderColor; }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (SelectedRowTemplate.BorderColor != value)
				{
					SelectedRowTemplate.BorderColor = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeSelectedBorderColor()
		{
			return SelectedRowTemplate.ShouldSerializeBorderColor();
		}

		[XmlAttribute]
		public int SectionRoundedCornerRadius
		{
			get { return RowTemplate.RoundedCornerRadius; }
			set
			{
				RowTemplate.RoundedCornerRadius = value;
				Invalidate();
			}
		}

		protected virtual bool ShouldSerializeSectionRoundedCornerRadius()
		{
			return RowTemplate.ShouldSerializeRoundedCornerRadius();
		}
		#endregion

		[XmlAttribute]
		public OptionLabelType DefaultRowType
		{
			get { return m_optionRowType; }
			set
			{
				// None is the marker for "inherit this default", so it cannot be the default
				// itself and is replaced with OnlyText.
				if (value == OptionLabelType.None) value = OptionLabelType.OnlyText;
				if (m_optionRowType != value)
				{
					m_optionRowType = value;
					// A different row type can change measured label and text sizes, so the cached
					// width is cleared to force every row to be re-measured.
					m_rowWidth = 0;
					UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeDefaultRowType()
		{
			return DefaultRowType != OptionLabelType.OnlyText;
		}
		
		public virtual void ResetDefaultRowType()
		{
			DefaultRowType = OptionLabelType.OnlyText;
		}

		[DefaultValue(true)]
		[XmlAttribute]
		public bool ShowSectionTitles
		{
			get { return (m_optionTableFlags & InternalOptionItemFlags.ShowHeader) != 0; }
			// Section titles change header heights, so toggling them re-runs layout unless a
			// layout update is already pending.
			set
			{
				if (ShowSectionTitles != value)
				{
					if (value) m_optionTableFlags |= InternalOptionItemFlags.ShowHeader;
					else m_optionTableFlags &= ~InternalOptionItemFlags.ShowHeader;

					if (!(HasFlags(ElementInternalFlags.LayoutUpdated)))
						UpdateLayout();
				}
				
			}
		}

		[DefaultValue(true)]
		[XmlAttribute]
		public bool ShowIcons
		{
			get { return (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0; }
			// Turning icons on or off only repaints here. MeasureContentSize reads ShowIcons when
			// it measures auto-height rows, so those heights are refreshed on the next layout
			// pass.
			set
			{
				bool showIcon = (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0;
				if (showIcon != value)
				{
					if (value) m_optionTableFlags |= InternalOptionItemFlags.ShowIcon;
					else m_optionTableFlags &= ~InternalOptionItemFlags.ShowIcon;
					Invalidate();
				}
			}
		}

		[XmlAttribute]
		public ImageListEx ImageList
		{
			get { return m_imageList; }
			set
			{
				if (m_imageList != value)
				{
					m_imageList = value;
					UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeImageList()
		{
			return m_imageList != null;
		}

		public virtual void ResetImageList()
		{
			ImageList = null;
		}

		[XmlAttribute]
		[DefaultValue("00FFFFFF")]
		public Color ImageTransparentColor
		{
			get { return m_imageTransparentColor; }
			// An empty colour is stored as Transparent. Any change here creates the image
			// attributes if needed and sets the colour key to exactly this one colour (low and
			// high bounds are equal).
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_imageTransparentColor)
				{
					m_imageTransparentColor = value;
					if (m_imageAttributes == null)
						m_imageAttributes = new ImageAttributes();
					m_imageAttributes.SetColorKey(value, value);
				}
			}
		}

		[DefaultValue(300)]
		[XmlAttribute]
		public int PageAnimationDelay
		{
			get { return m_animationDelay; }
			set { m_animationDelay = value; }
		}

		[XmlAttribute]
		public int RowHeight
		{
			get { return m_rowHeight; }
			// Changes the base height of every fixed-height row and the minimum height of
			// auto-height rows. Layout is re-run unless an update is already pending.
			set
			{
				if (m_rowHeight != value)
				{
					m_rowHeight = value;
					if (!(HasFlags(ElementInternalFlags.LayoutUpdated)))
						UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeRowHeight()
		{
			return m_rowHeight != Constants.DPIScaleX(37);
		}

		[XmlAttribute]
		public int IconAreaWidth
		{
			get { return m_iconAreaWidth; }
			// Only affects painting, so it repaints when icons are visible and does nothing more
			// otherwise.
			set
			{
				if (m_iconAreaWidth != value)
				{
					m_iconAreaWidth = value;
					if (ShowIcons)
						Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeIconAreaWidth()
		{
			return m_iconAreaWidth != -1;
		}
		#endregion

		#region primitives

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize
		{
			// Default height fits three rows. With the initial 37-pixel row height that is 220 by
			// 111.
			get { return new Size(220, 3 * m_rowHeight); }
		}

		protected override void OnForeColorChanged()
		{
			RowTemplate.ForeColor = Color.Transparent;
		}

		public override void ResetForeColor()
		{
			RowTemplate.ForeColor = Color.Transparent;
			base.ResetForeColor();
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			// Clearing the row templates' own fonts lets them inherit the new font. The cached row
			// width is reset so all rows are re-measured with it.
			RowTemplate.Font = null;
			SelectedRowTemplate.Font = null;
			base.OnFontChanged(fontOwner, font);
			m_rowWidth = 0;
			UpdateLayout();
		}

		protected internal override void OnEnabledChanged()
		{
			// Disabling the view clears the selection. If validation of the current row's control
			// cancels that, the row stays selected.
			if (!Enabled)
				Select(null);
			base.OnEnabledChanged();
		}

		protected override void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			UIText dt = DisabledText;
			// Only a change of this view's disabled-text style is copied to the row template, so
			// disabled rows draw with the same font, colour and shadow.
			if (sender == dt)
			{
				UIText rowDt = RowTemplate.DisabledText;
				rowDt.Font = dt.Font;
				rowDt.ForeColor = dt.ForeColor;
				rowDt.ForeShadow = dt.ForeShadow;
			}
			base.OnForegroundChanged(sender, e);
		}

        /// <summary>
        /// Recursively scales stored label widths, right-hand controls and custom item heights for
        /// this collection and for the sections of every nested OptionPage.
        /// </summary>
        private void ScaleSection(OptionSectionCollection sections, System.Drawing.SizeF factor)
        {
            if (sections.Count > 0)
            {
                foreach (OptionSection st in sections)
                {
                    st.m_LabelWidth = (int)(st.m_LabelWidth * factor.Width);

                    foreach (OptionLabel item in st.Items)
                    {
                        UIElement rightControl = item.RightControl;
                        if (rightControl != null)
                        {
                            // CanInvalidateTemplate is what makes GetElementArea map the control
                            // to its row bounds. It is cleared while the control scales and then
                            // set back to its earlier state.
                            bool cit = rightControl.HasFlags(ElementInternalFlags.CanInvalidateTemplate);
                            rightControl.ResetFlags(ElementInternalFlags.CanInvalidateTemplate);
                            rightControl.Scale(factor);
                            if (cit)
                                rightControl.SetFlags(ElementInternalFlags.CanInvalidateTemplate);
                            else
                                rightControl.ResetFlags(ElementInternalFlags.CanInvalidateTemplate);
                        }
                        if (item is OptionPage)
                            this.ScaleSection(((OptionPage)item).Sections, factor);
                        if (item.Height > 0)
                            item.m_height = (int)((float)factor.Width * item.m_height);
                    }
                }
            }
        }
        protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            if (specified != BoundsSpecified.None)
            {
                // Setting LayoutUpdated before scaling the templates suppresses the UpdateLayout
                // calls their property setters would trigger, so layout runs once at the end
                // instead.
                m_rowHeight = (int)(m_rowHeight * factor.Height);
                if (m_iconAreaWidth > 0)
                    m_iconAreaWidth = (int)(m_iconAreaWidth * factor.Height);

                SetFlags(ElementInternalFlags.LayoutUpdated);
                HeaderTemplate.ScaleElement(factor, factor);
                RowTemplate.ScaleElement(factor, factor);
                SelectedRowTemplate.ScaleElement(factor, factor);

                // Sections returns the collection of the page now displayed, so ScaleSection
                // reaches other pages only through OptionPage items nested below it.
                ScaleSection(Sections, factor);
            }
            
            base.ScaleElement(factor, specified);

            if (HasFlags(ElementInternalFlags.LayoutUpdated))
                UpdateLayout();
        }

        protected override void OnResize(Size newCtrlSize)
        {
            // A resize changes the available row width, so the cached width is cleared before the
            // base class resizes and layout runs again.
            m_rowWidth = 0;
            base.OnResize(newCtrlSize);
            UpdateLayout();
        }

        protected internal override void OnLayoutUpdated()
        {
            // Layout pass: gives each section header its height, finds the icon width, measures
            // the total content size and applies it to the scroll document.
            OptionSectionCollection sections = Sections;
            Size oldLayoutSize;
            Size sizeDesired = Size.Empty;
            bool autoSize = HasFlags(ElementInternalFlags.AutoSizeMode);
            bool showTitles = ShowSectionTitles;

            // While LayoutUpdated is set, the property setters of this class skip their own
            // UpdateLayout calls. It is cleared again before measuring so that MeasureContentSize
            // does not start a second layout update.
            SetFlags(ElementInternalFlags.LayoutUpdated);

            if (HasFlags(ElementInternalFlags.RecalculateBounds))
                oldLayoutSize = Layout.Size;
            else
                oldLayoutSize = Size;

            int clientWidth = this.ContentRectangle.Width;
            m_iconWidth = 0;

            if (sections.Count > 0)
            {
                UIOptionRow noteTemplate = RowTemplate;
                UILabel hTemplate = HeaderTemplate;
                foreach (OptionSection st in sections)
                {
                    st.m_flags |= InternalOptionItemFlags.ItemUpdated;
                    st.m_height = 0;

                    if (showTitles && !String.IsNullOrEmpty(st.DisplayText))
                    {
                        if (st.WrapText)
                        {
                            hTemplate.WordWrap = true;
                            hTemplate.Text = st.DisplayText;
                            st.m_height = hTemplate.DesiredSize.Height;

                        }
                        else
                        {
                            VAlignment vAlign = hTemplate.VerticalAlignment;
                            hTemplate.WordWrap = false;
                            st.m_height = hTemplate.Padding.Vertical + 2 * hTemplate.BorderOffset;
                            if (vAlign == VAlignment.Stretch || vAlign == VAlignment.Center)
                                st.m_height += hTemplate.MeasureString("Q").Height;
                            else
                                st.m_height += hTemplate.Height;
                        }
                    }

                    foreach (OptionLabel item in st.Items)
                    {
                        item.m_flags |= InternalOptionItemFlags.ItemUpdated;

                        // The first item with an icon or image index fixes the icon width for the
                        // whole pass. If DPIScaleX(5) returns 5, a 37-pixel row gives a 32-pixel
                        // icon.
                        if (m_iconWidth == 0)
                            if (item.HasIcon || item.ImageIndex >= 0)
                                m_iconWidth = m_rowHeight - Constants.DPIScaleX(5);
                    }
                }
                ResetFlags(ElementInternalFlags.LayoutUpdated);
                sizeDesired = OnCalculateDesiredContentSize();

                if (autoSize)
                {
                    AddBorderAndPaddingForStretch(ref sizeDesired);
                    // In auto-size mode the measured size plus border and padding becomes a new
                    // top-aligned layout, and bounds are flagged for recalculation.
                    m_layout = new ElementLayout(HorizontalAlignment, VAlignment.Top, Margin, sizeDesired);
                    SetFlags(ElementInternalFlags.RecalculateBounds);
                }
            }

            SetDocument(sizeDesired);
            // Touch scrolling is only enabled when the content is taller than the control.
            TouchScrollDirection = sizeDesired.Height > this.Height ? ScrollDirection.Vertical : ScrollDirection.None;

            // The parent panel is only rearranged when the auto-sized view actually changed size,
            // which avoids a rearrange on every layout.
            if (autoSize && this.Parent != null && oldLayoutSize != this.Size && this.Parent is UIPanel)
            {
                ((UIPanel)(this.Parent)).Rearrange(false);
            }
        }


		protected override Size OnCalculateDesiredContentSize()
		{
			Size sizeDesired = Size.Empty;

			int width = 0;
			// A stretched view takes the parent's area for it minus its own margins. An auto-sized
			// view that is not stretched takes the full area width.
			if (Parent != null)
			{
				HAlignment horzAlign = HorizontalAlignment;
				if (horzAlign == HAlignment.Stretch)
				{
					Rectangle size = Parent.GetElementArea(this);
					width = size.Width - Margin.Horizontal;
				}
				else if (HasFlags(ElementInternalFlags.AutoSizeMode))
					width = Parent.GetElementArea(this).Width;
			}
			// Falls back to the current width unless the element is in auto-size mode without a
			// valid auto size yet.
			if (width == 0 && GetFlags(ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize) != ElementInternalFlags.AutoSizeMode)
				width = Width;

			// Row measurement works on the content width inside the padding and both borders.
			width -= Padding.Horizontal + 2 * BorderOffset;

			using (UIGraphics um = CreateGraphicsEx())
			{
				sizeDesired = MeasureContentSize(um.Graphics, new Size(width, 0));
			}
			return sizeDesired;
		}

		/// <summary>
		/// Re-measures one changed item. If its height stays the same only that row is repainted
		/// and false is returned. Otherwise the item's cached sizes are cleared, a full layout runs
		/// and true is returned.
		/// </summary>
		internal bool RecalculateAutoSizes(OptionLabel changedItem)
		{
			UIOptionRow noteTemplate = RowTemplate;
			Size size = new Size(m_rowWidth, m_rowHeight);
			int height = m_rowHeight;
			bool showIcon = ShowIcons && m_iconWidth > 0;

			if (changedItem.AutoHeight)
			{
				using (Graphics graphics = ElementContainer.CreateGraphics())
				{
					OptionLabelType oltype = changedItem.OptionLabelType == OptionLabelType.None ? m_optionRowType : changedItem.OptionLabelType;
					// Clears the item's cached text and label sizes so MeasureAutoHeight computes
					// them again instead of reusing them.
					changedItem.m_textHeight = changedItem.m_labelWidth = changedItem.m_labelHeight = 0;
					height = noteTemplate.MeasureAutoHeight(graphics, changedItem, size, oltype, showIcon);
					// Auto-height rows never get shorter than the standard row height. For
					// example, text that measures 20 pixels still yields a 37-pixel row.
					if (height < m_rowHeight)
						height = m_rowHeight;
				}
			}
			else
				height = ((changedItem.m_flags & InternalOptionItemFlags.CustomLayout) != 0) ? changedItem.m_height : m_rowHeight;
			if (changedItem.m_height - height == 0)
				Invalidate(changedItem);
			else
			{
				changedItem.m_height = changedItem.m_textHeight = changedItem.m_labelWidth = changedItem.m_labelHeight = 0;
				ProcessLayoutUpdate();
				InvalidateContent();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stacks every section of the current page from top to bottom. Each section takes its
		/// header height, then its rows, then its spacing. Position and height are stored on each
		/// section and item for painting and hit testing. Example with a 20-pixel header, two
		/// 37-pixel rows, border offset 1 and spacing 10: the section sits at 0, row 1 at 20, row 2
		/// at 56 (57 minus the shared border line), and the total height is 103.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size sz)
		{
			bool showIcon = ShowIcons && m_iconWidth > 0;
			OptionSectionCollection sections = this.Sections;
			UIOptionRow noteTemplate = RowTemplate;
            int restHeight = 0;
			Size size = new Size(sz.Width, m_rowHeight);

			sz.Height = 0;
			if (sections.Count > 0)
			{
				// Any pending header and icon layout is processed first, because the section
				// heights and icon width used below come from it.
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
					ProcessLayoutUpdate();

				int borderOffset = this.RowTemplate.BorderOffset;

				foreach (OptionSection sectionContainer in sections)
				{
					OptionLabelType emptyType = sectionContainer.OptionLabelType;
					if (emptyType == OptionLabelType.None)
						emptyType = m_optionRowType;
					int arrayIndex = 0;

					restHeight = 0;
					sectionContainer.m_position = sz.Height;
					sz.Height += sectionContainer.m_height;

					foreach (OptionLabel item in sectionContainer.Items)
					{
						if (arrayIndex++ > 0)
							sz.Height -= borderOffset;

						// Cached sizes are reused only while the width is unchanged and the label
						// has been measured. A custom-layout item keeps its height even when the
						// rest is reset.
						if (m_rowWidth != sz.Width || item.m_labelHeight == 0)
						{
							item.m_textHeight = item.m_labelWidth = item.m_labelHeight = 0;

							if((item.m_flags & InternalOptionItemFlags.CustomLayout) == 0)
								item.m_height = 0;
						}

						if ((item.m_flags & InternalOptionItemFlags.AutoHeight) != 0)
						{
							if (item.m_height == 0)
							{
								OptionLabelType customTpe = item.OptionLabelType;
								// An item's own row type wins. Otherwise the section's type
								// applies, and if that is None the view default applies.
								int resultHeight = noteTemplate.MeasureAutoHeight(gx, item, size, customTpe == OptionLabelType.None ? emptyType : customTpe, showIcon);
								if (resultHeight < m_rowHeight) resultHeight = m_rowHeight;
								restHeight = resultHeight;
							}
							else
								restHeight = item.m_height;
						}
						else
						{
							restHeight = ((item.m_flags & InternalOptionItemFlags.CustomLayout) != 0) ? item.m_height : m_rowHeight;
						}

						item.m_flags |= InternalOptionItemFlags.ItemUpdated;
						item.m_position = sz.Height;
						item.m_height = restHeight;
						sz.Height += restHeight;
					}
					sz.Height += sectionContainer.Spacing;
				}
			}

			// The new width is cached. When the vertical scroll bar sits outside the content and
			// the content overflows, the bar's width is taken off so rows do not run under it.
			m_rowWidth = sz.Width;
			if (this.ScrollBarsMode == ScrollBarsMode.OutOfContent && sz.Height > this.ContentSize.Height)
				m_rowWidth -= VerticalScroller.Width;

			return sz;
		}

		/// <summary>
		/// Bounds are in content coordinates: x is always 0, and y and height come from the last
		/// measuring pass.
		/// </summary>
		public Rectangle ItemBounds(OptionItem item)
		{
			return new Rectangle(0, item.m_position, m_rowWidth, item.m_height);
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
            // While a page is shown as a form, that form is drawn in place of this view's own
            // rows.
            if (m_externForm != null)
            {
                m_externForm.DrawElement(e, pos);
                return;
            }
            base.DrawElement(e, pos);
		}

		/// <summary>
		/// Paints the visible headers and rows with the shared templates, skipping anything outside
		/// the clip. In each section the selected row is painted after its other rows, so its
		/// border covers the neighbours it overlaps by the border offset.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			OptionSectionCollection sections = this.Sections;
			if (sections.Count == 0) return;
			UIOptionRow noteTemplate = RowTemplate;
			UILabel hTemplate = HeaderTemplate;
			RoundedCornerStyles baseRoundedRorner = noteTemplate.RoundedCornerStyles;
			// Only the top and bottom parts of the template's configured corners are split out
			// here. They are applied to the first and last rows of each section, and the original
			// styles are restored after painting.
			RoundedCornerStyles topCorner = baseRoundedRorner & RoundedCornerStyles.Top;
			RoundedCornerStyles bottomCorner = baseRoundedRorner & RoundedCornerStyles.Bottom;
			Point sectionPoint = rect.Location;
			int rowWidth = rect.Width;
			int center = rect.Top;
			int clipTop = e.Clip.Rectangle.Top;
			int clipBottom = e.Clip.Rectangle.Bottom;
			int iconWidth = this.ShowIcons ? m_iconWidth : 0;
			if(noteTemplate != null)
			{
				noteTemplate.Enabled = Enabled;
				// The icon area is square at the row height unless IconAreaWidth gives a width of
				// 0 or more.
				noteTemplate.m_iconAreaSize = new Size(m_iconAreaWidth < 0 ? m_rowHeight : m_iconAreaWidth, m_rowHeight);
			}

			// Stored positions are in content coordinates, so the scroll offset is subtracted to
			// get drawing coordinates.
			center -= ScrollPosition.Y;

			UIOptionRow p = null;

			Point lp = new Point(rect.X, center);
			Size labelSize = new Size(m_rowWidth, 0);
			bool enabled = Enabled;
			foreach (OptionSection section in sections)
			{
				OptionLabelType labelType = section.OptionLabelType;
				int index = 0;
				int sectionLen = section.Items.Count;

				if (labelType == OptionLabelType.None)
					labelType = m_optionRowType;

				sectionPoint.Y = center + section.m_position;
				// Sections are laid out top to bottom, so once one starts below the clip none of
				// the following ones can be visible.
				if (sectionPoint.Y > clipBottom)
					break;

				if (section.m_height > 0 && clipTop < sectionPoint.Y + section.m_height && !String.IsNullOrEmpty(section.DisplayText))
				{
					labelSize.Height = section.m_height;
					hTemplate.Text = section.DisplayText;
					hTemplate.WordWrap = section.WrapText;
					hTemplate.TextAlignment = section.TextAlignment;
					hTemplate.DrawElement(e, sectionPoint, labelSize);
				}
				p = null;
				foreach (OptionLabel item in section.Items)
				{
					int y = center + item.m_position;
					if (y > clipBottom)
						break;

					labelSize.Height = item.m_height;

					if (clipTop < y + item.m_height)
					{
						UIOptionRow currentRow = noteTemplate;
						// The alternate colour goes to odd indices within each section. The index
						// is counted for every row, including rows skipped by the clip, so the
						// stripe pattern does not shift while scrolling.
						bool odd = index % 2 == 0 ? false : true;

						if (item == m_selectedItem)
						{
							// The selected-row template gets the icon area and the corner radius
							// of the normal template, so its shape matches the rows around it.
							currentRow = this.SelectedRowTemplate;
							currentRow.m_iconAreaSize = new Size(m_iconAreaWidth < 0 ? m_rowHeight : m_iconAreaWidth, m_rowHeight);
							p = currentRow;
							p.RoundedCornerRadius = noteTemplate.RoundedCornerRadius;
						}

						// With several rows, only the first and last get top and bottom corners. A
						// single row gets both, so the section reads as one rounded block.
						if (sectionLen > 1)
						{
							if (index == 0)
								currentRow.RoundedCornerStyles = topCorner;
							else if (index == sectionLen - 1)
								currentRow.RoundedCornerStyles = bottomCorner;
                            else
                                currentRow.RoundedCornerStyles = RoundedCornerStyles.None;
						}
						else
							currentRow.RoundedCornerStyles = topCorner | bottomCorner;

						if (item != m_selectedItem)
						{
							currentRow.Enabled = item.Enabled && enabled;
							currentRow.DrawRow(e, item, labelType, lp, labelSize, iconWidth > 0, odd);
						}
					}
					index++;
				}

				if (p != null)
				{
                    if (this.Focused)
                    {
                        // The selected row's draw objects are built for the focused state while
                        // the view has focus, otherwise for normal or disabled.
                        p.CreateActualDrawObjects(ElementState.Focused);
                    }
                    else
                        p.CreateActualDrawObjects((Enabled ? ElementState.Normal : ElementState.Disabled));

					labelSize.Height = m_selectedItem.m_height;
					p.Enabled = m_selectedItem.Enabled && enabled;
					p.DrawRow(e, m_selectedItem, labelType, lp, labelSize, iconWidth > 0, false);
				}
			}
			noteTemplate.RoundedCornerStyles = baseRoundedRorner;
		}

		#endregion

		#region generic control primitives

		/// <summary>
		/// Hit test in content coordinates. Sections are scanned in order and the search stops at
		/// the first section that starts below the point. A row is returned only when x also falls
		/// inside the row width, and the section out-parameter is set whenever some row spans the
		/// point's y.
		/// </summary>
		protected OptionLabel ItemOnPosition(Point p, out OptionSection section)
		{
			OptionSectionCollection sections = this.Sections;
			int height = p.Y;
			section = null;

			foreach (OptionSection st in sections)
			{
				int noteCounter = st.Items.Count;

				if (st.m_position > height)
					return null;
				// The whole section is skipped unless its last row reaches the point, which avoids
				// scanning the rows of sections that lie above it.
				if (noteCounter != 0 && st.Items[noteCounter - 1].Bottom >= height)
				{
					foreach (OptionLabel item in st.Items)
					{
						if (height <= item.Bottom && height >= item.m_position)
						{
							section = st;
							return (p.X >= 0 && p.X < m_rowWidth) ? item : null;
						}
					}
				}
			}
			return null;
		}

		#endregion

		#region Layout

		public void Invalidate(OptionItem item)
		{
			if (item != null)
				InvalidateContent(ItemBounds(item));
		}

		public void Invalidate(OptionSection section)
		{
			if (section != null)
				InvalidateContent(ItemBounds(section));
		}

		/// <summary>
		/// Changes the selection and returns false if it is cancelled. Choosing the row already
		/// selected succeeds and gives its focusable right control focus again if that control has
		/// lost it.
		/// </summary>
		public bool Select(OptionLabel item)
		{
			if (m_selectedItem == item)
			{
                if (m_selectedItem != null)
                {
                    UIElement uiControl = m_selectedItem.RightControl;
                    if (uiControl != null && uiControl.IsFocusable && !uiControl.Focused && m_selectedItem.Enabled)
                        m_selectedItem.OnSelectionChanged(true);
                }
				return true;
			}

			// The args are built from the current and the requested row. The cancellable Changing
			// event is raised only when some row is already selected, so a first selection cannot
			// be vetoed.
			UIOptionViewSelectionEventArgs e = new UIOptionViewSelectionEventArgs(m_selectedItem, item);

            if(m_selectedItem != null)
                OnSelectionChanging(e);
			if (!e.Cancel)
			{
				// The old row is told it lost selection and repainted before the new row is
				// stored, repainted and told it gained selection.
				m_selectedElement = null;
				if (m_selectedItem != null)
				{
					m_selectedItem.OnSelectionChanged(false);
					Invalidate(m_selectedItem);
				}
				m_selectedItem = item;
				if (m_selectedItem != null)
				{
					Invalidate(m_selectedItem);
					m_selectedItem.OnSelectionChanged(true);
				}
				e.m_oldItem = m_selectedItem;
				OnSelectionChanged(EventArgs.Empty);
				return true;
			}
			return false;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionLabel SelectedItem
		{
			get { return m_selectedItem; }
			set { Select(value); }
		}

		public bool EnsureVisible(UIElement optionControl)
		{
			OptionLabel item = this.FindControl(optionControl);
			if (item == null)
				return false;

			return EnsureVisible(item);
		}

		public bool EnsureVisible(OptionLabel item)
		{
			if (item != null)
			{
				// Pending layout is processed first so that the item's stored position is current.
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
				{
					ProcessLayoutUpdate();
					ResetFlags(ElementInternalFlags.LayoutUpdated);
				}
				Rectangle bounds = ItemBounds(item);

				// When this view does not scroll itself but sits in a scroll view, the row bounds
				// are moved into the parent's content coordinates and the parent scrolls instead.
				if (TouchScrollDirection == ScrollDirection.None && Parent != null && Parent is UIScrollView)
				{
					Point loc = this.Location;
					Point sp = this.ContentRectangle.Location;
					bounds.Offset(loc.X + sp.X, loc.Y + sp.Y);
					return ((UIScrollView)Parent).EnsureVisible(bounds);
				}

				return EnsureVisible(bounds);
			}
			return true;
		}
		#endregion

		#region Scrolling

        protected internal override void OnTouchScroll(UIScrollEventArgs e)
        {
            base.OnTouchScroll(e);
            // Once a touch scroll ends, the selected row's control gets focus back.
            if (e.Type == ScrollType.End && m_selectedElement != null)
                m_selectedElement.Focus();
        }

		#endregion

		#region Mouse, Keyboard and Focuse Handling

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
            // While a page form is shown, mouse-down is routed to it.
            if (m_externForm != null)
            {
                e.Set(m_externForm, true);
                m_externForm.ProcessMouseDown(e);
                return;
            }

            UIElement rightElement = ElementOnPos(e.ContentLocation);
            // Clicking away from the focused row control first clears the selection. If validation
            // cancels that, the matching mouse-up is cancelled and nothing else happens.
            if (m_selectedElement != rightElement && m_selectedElement != null && m_selectedElement.Focused && !Select(null))
            {
                e.UpEventCanceled = true;
                return;
            }

            if (rightElement != null)
            {
                e.Set(rightElement, true);
                rightElement.ProcessMouseDown(e);
            }
            else
                base.OnMouseDown(e);
		}

		/// <summary>
		/// Linear search of the current page. Returns the item's index within its section and the
		/// section index through the out parameter, or -1 for both when the item is not found.
		/// </summary>
		protected int ItemToIndex(OptionLabel findItem, out int sectionIndex)
		{
			OptionSectionCollection sectionContainer = Sections;
			sectionIndex = -1;

			for (int i = 0; i < sectionContainer.Count; i++)
			{
				OptionSection sectionItem = sectionContainer[i];
				int itemsCount = sectionItem.Items.Count;
				if (itemsCount != 0)
				{
					for (int j = 0; j < itemsCount; j++)
						if (findItem == sectionItem.Items[j])
						{
							sectionIndex = i;
							return j;
						}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the first item on the current page whose right-hand control is ctrl. A null
		/// argument matches the first item that has no control.
		/// </summary>
		public OptionLabel FindControl(UIElement ctrl)
		{
			OptionSectionCollection sectionContainer = Sections;
			for (int i = 0; i < sectionContainer.Count; i++)
			{
				OptionSection sectionItem = sectionContainer[i];
				int numOfItems = sectionItem.Items.Count;
				if (numOfItems != 0)
				{
					for (int j = 0; j < numOfItems; j++)
						if (sectionItem.Items[j].RightControl == ctrl)
							return sectionItem.Items[j];
				}
			}
			return null;
		}

		public OptionLabel FindItem(string name)
		{
			return Sections.FindItem(name);
		}

		/// <summary>
		/// Moves the selection by moveOffset rows and can cross into the previous or next section.
		/// Moving up from the first row of section 1 selects the last row of section 0. With
		/// nothing selected, moving down starts at section 0, row 0, while moving up fails.
		/// </summary>
		private bool SelectNextRow(int moveOffset)
		{
			int sectionIndex = -1, itemIndex = -1;
			if (m_selectedItem != null)
				itemIndex = ItemToIndex(m_selectedItem, out sectionIndex);

			OptionSectionCollection sectionContainer = Sections;

			if (moveOffset < 0)
			{
				itemIndex += moveOffset;

				if (itemIndex < 0)
				{
					sectionIndex--;
					if (sectionIndex < 0) return false;
					// An empty previous section gives index -1 here, so the range check below
					// fails and the move returns false.
					itemIndex = sectionContainer[sectionIndex].Items.Count - 1;
				}
			}
			else
			{
				if (itemIndex < 0)
				{
					if (sectionContainer.Count == 0) return false;
					itemIndex = sectionIndex = 0;
				}
				else
					itemIndex += moveOffset;
				// Going past the end of a section moves to the first row of the next section. If
				// that section is empty, the move fails.
				if (itemIndex >= 0 && itemIndex >= sectionContainer[sectionIndex].Items.Count)
				{
					itemIndex = 0;
					sectionIndex++;
				    if (sectionIndex >= sectionContainer.Count) 
						return false;
				}
			}

			if (itemIndex >= 0 && itemIndex < sectionContainer[sectionIndex].Items.Count)
			{
                // True is returned once a valid target row exists, even if validation rejects the
                // selection, so the key is still treated as handled.
                if (Select(sectionContainer[sectionIndex].Items[itemIndex]))
                    EnsureVisible(m_selectedItem);
                
                return true;
			}
			return false;
		}


		protected override void OnKeyDown(KeyEventArgs e)
		{
            if (m_externForm != null)
            {
                m_externForm.ProcessKeyDown(e);
                return;
            }

			// A focused row control gets the key first and can consume it before row navigation
			// runs.
			if ( m_selectedElement != null && m_selectedElement.Focused)
			{
				m_selectedElement.ProcessKeyDown(e);
				if (e.Handled) return;
			}

            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (SelectNextRow(-1))
                        e.Handled = true;
                    break;
                case Keys.Down:
                    if (SelectNextRow(1))
                        e.Handled = true;
                    break;
                case Keys.Right:
                    if (m_selectedItem != null && m_selectedItem is OptionBasePage && m_selectedItem.Enabled)
                    {
                        ShowPage((OptionBasePage)m_selectedItem);
                        e.Handled = true;
                    }
                    break;
                case Keys.Back:
                case Keys.Escape:
                case Keys.Left:
                    // Back keys only leave the page when the selected row has no visible focusable
                    // control, so the control can use Left and Backspace itself.
                    if (m_selectedItem == null || !m_selectedItem.HasVisibleFocusableControl)
                    {
                        BackToPreviousPage();
                        e.Handled = true;
                    }
                    break;
                case Keys.Return:
                    if (m_selectedItem != null && m_selectedItem.Enabled)
                    {
                        if (m_selectedItem is OptionBasePage)
                        {
                            ShowPage((OptionBasePage)m_selectedItem);
                            e.Handled = true;
                        }
                        else if (m_selectedItem is OptionCheckBox)
                        {
                            // OptionRadioBox is handled in this branch, so Return checks a radio
                            // box (CheckButton never unchecks one) and may then go back
                            // automatically.
                            CheckButton((OptionCheckBox)m_selectedItem, !((OptionCheckBox)m_selectedItem).Checked);
                            Invalidate(m_selectedItem);
                            if ((m_selectedItem is OptionRadioBox) && ((OptionRadioBox)m_selectedItem).AutoBackOnPrevPage
                                && !HomePageSelected)
                                BackToPreviousPage();
                            e.Handled = true;
                        }
                    }
                    break;
            }
            if (!e.Handled)
                base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
            if (m_externForm != null)
            {
                m_externForm.ProcessKeyPress(e);
                return;
            }

            if (m_selectedElement != null && m_selectedElement.Focused)
                m_selectedElement.ProcessKeyPress(e);
            else
			    base.OnKeyPress(e);
		}

        public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
        {
			// Tab moves between rows first and only leaves the view once there is no further row
			// in that direction.
			if (this.SelectNextRow(forward ? 1 : -1))
				return true;

            return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
        }

		/// <summary>
		/// Returns the selected row's control when the point hits it. The control's bounds are
		/// relative to the row's padded content, so they are shifted by the row template padding
		/// before the hit test.
		/// </summary>
		private UIElement ElementOnPos(Point p)
		{
			if (m_selectedItem != null && m_selectedItem.HasVisibleFocusableControl)
			{
				UIElement el = m_selectedItem.RightControl;
				Rectangle r = el.Bounds;
				Thickness th = RowTemplate.Padding;
				r.Offset(th.Left, th.Top);
				if (r.Contains(p))
					return el;
			}
			return null;
		}

		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			// A template control flagged CanInvalidateTemplate is laid out inside its row, so its
			// area is the row's bounds and the row is marked for update.
			if (ctrl.IsTemplate && ctrl.HasFlags(ElementInternalFlags.CanInvalidateTemplate))
			{
				OptionLabel item = this.FindControl(ctrl);
				if (item != null)
				{
					item.m_flags |= InternalOptionItemFlags.ItemUpdated;
					return this.ItemBounds(item);
				}
			}
			return base.GetElementArea(ctrl);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			base.OnClick(e);
			Point p = e.ContentLocation;

			OptionSection owner;
			OptionLabel optionControl = ItemOnPosition(p, out owner);

			if (optionControl != null)
			{
				// Disabled rows ignore clicks. A click that fails to change the selection, for
				// example because validation rejected it, does nothing more.
				if (!optionControl.Enabled)
					return;
				if (!Select(optionControl))
					return;

				bool onlyText = (optionControl.m_flags & InternalOptionItemFlags.OnlyText) != 0;

				if (optionControl is OptionCheckBox)
				{
					if (!onlyText)
					{
						UIElement rightControl = optionControl.RightControl;
						if (rightControl != null)
						{
							// Only clicks near the control toggle the box. Example: with padding
							// 4, control edges 150 and 190, and a tolerance of 5 pixels, x must
							// lie strictly between 149 and 199.
							Rectangle r = rightControl.Bounds;
							int dpiToleration = Constants.DPIScaleX(5);
							int offset = RowTemplate.Padding.Left;
							int lt = offset + r.Left - dpiToleration;
							int gt = offset + r.Right + dpiToleration;
							if (lt < p.X && gt > p.X)
							{
								CheckButton((OptionCheckBox)optionControl, !((OptionCheckBox)optionControl).Checked);
							}
						}
					}
					else
					{
						CheckButton((OptionCheckBox)optionControl, !((OptionCheckBox)optionControl).Checked);
					}
				}
				else if (optionControl is OptionBasePage)
				{
					// Opening a page returns right away, so no control focus or section click
					// event follows.
					ShowPage((OptionBasePage)optionControl);
					return;
				}

				// The clicked row's control becomes the keyboard target when it is focusable;
				// otherwise the target comes from the click point.
				if (m_selectedItem.HasVisibleFocusableControl)
					m_selectedElement = m_selectedItem.RightControl;
				else
					m_selectedElement = ElementOnPos(p);

				owner.OnItemClick(optionControl);

				// A radio box that goes back on click returns to the previous page, except on the
				// home page where there is none.
				if (optionControl is OptionRadioBox && ((OptionRadioBox)optionControl).AutoBackOnPrevPage
					&& !HomePageSelected)
					BackToPreviousPage();
				
			}
			else Select(null);
		}

		protected virtual void OnOptionPageChanging(UIOptionActionEventArgs e)
		{
			if (OptionPageChanging != null)
				OptionPageChanging(this, e);
		}

		protected virtual void OnOptionPageChanged(UIOptionActionEventArgs e)
		{
			if (OptionPageChanged != null)
				OptionPageChanged(this, e);
		}

		/// <summary>
		/// After subscribers run, a change is still cancelled if the current row's control fails
		/// DoValidation.
		/// </summary>
		protected virtual void OnSelectionChanging(UIOptionViewSelectionEventArgs e)
		{
			if (SelectionChanging != null)
				SelectionChanging(this, e);
			if (!e.Cancel)
			{
				// Runs only if no subscriber cancelled. It checks the right-hand control of the
				// row stored in the args as the old item.
				OptionLabel itemSelection = e.m_oldItem;
				if (itemSelection != null)
				{
					UIElement selectedElement = itemSelection.RightControl;
					UIElement selCtrl = selectedElement;
					if (selCtrl != null && selCtrl is UIControl && !((UIControl)selCtrl).DoValidation())
						e.Cancel = true;
				}
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, e);
		}

		[Obsolete("Use OnItemChanging event instead.")]
		protected virtual void OnButtonStateChanging(UIOptionActionEventArgs e)
		{
			if (ButtonStateChanging != null)
				ButtonStateChanging(this, e);
		}

		[Obsolete("Use OnItemChanged event instead.")]
		protected virtual void OnButtonStateChanged(UIOptionActionEventArgs e)
		{
			if (ButtonStateChanged != null)
				ButtonStateChanged(this, e);
		}

        protected internal virtual void OnItemChanging(UIOptionItemChangingEventArgs e)
        {
            if (ItemChanging != null)
                ItemChanging(this, e);
        }

        protected internal virtual void OnItemChanged(UIOptionActionEventArgs e)
        {
            if (ItemChanged != null)
                ItemChanged(this, e);
        }

		#endregion

		#region Pages

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HomePageSelected
		{
			get { return m_currentPage == null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionBasePage CurrentPage
		{
			get
			{
				if (m_currentPage != null)
					return m_currentPage;
				return m_homePage;
			}
		}

		/// <summary>
		/// Radio boxes can only be turned on, so calling this for an already checked radio box does
		/// nothing and returns false. The change raises the obsolete ButtonStateChanging and
		/// ButtonStateChanged events, and a cancel in Changing keeps the old state.
		/// </summary>
		public bool CheckButton(OptionCheckBox item, bool bCheck)
		{
			if (item is OptionRadioBox)
				bCheck = true;
			if (item.Checked != bCheck)
			{
				UIOptionActionEventArgs e = new UIOptionActionEventArgs(item);
				OnButtonStateChanging(e);
				if (!e.Cancel)
				{
					item.Checked = bCheck;
					OnButtonStateChanged(e);
					Invalidate(item);
					return true;
				}
			}
			return false;
		}

		public bool ShowPage(OptionBasePage item)
		{
			return OnPageChanged(item, CurrentPage, false);
		}

		public bool BackToHomePage()
		{
			// Requires a sub-page to be shown and the selection to be clearable. The short-circuit
			// skips the page change when either fails.
			return (m_currentPage != null && Select(null) && OnPageChanged(m_homePage, this.m_currentPage, true));
		}

		public bool BackToPreviousPage()
		{
			OptionLabel selitem = m_selectedItem;
			if (m_currentPage != null && Select(null))
			{
				// Goes to the page that opened the current one, or to home when no parent was
				// recorded.
				OptionBasePage oldPage = m_currentPage.m_parent != null ?  m_currentPage.m_parent : m_homePage;

                // A radio box selected on the sub-page can copy its text into the parent row's
                // label or text, so the choice shows on the previous page.
                if (selitem != null && selitem is OptionRadioBox)
                {
                    if (((OptionRadioBox)selitem).ModifyParentsLabel)
                        m_currentPage.Label = selitem.Text;
                    else if (((OptionRadioBox)selitem).ModifyParentsText)
                        m_currentPage.Text = selitem.Text;
                }
                
                return OnPageChanged(oldPage, m_currentPage, true);
			}
			return false;
		}

        /// <summary>
        /// Runs every page change. A cancel in OptionPageChanging stops it. Going forward, the page
        /// row is selected first and a rejected selection aborts. The new page may supply a form
        /// that replaces this view. The switch is animated when the delay is positive and immediate
        /// otherwise.
        /// </summary>
        protected bool OnPageChanged(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
        {
			UIOptionActionEventArgs e = new UIOptionActionEventArgs(newPage);
			OnOptionPageChanging(e);
			if (!e.Cancel)
			{
                UIBaseForm oldForm = m_externForm;

                if (!bBackDirection)
                {
                    if (!Select(newPage))
                        return false;
                }

                if (oldForm != null)
                    oldForm.StopScroll();
                HideAutoScrollers();
                Refresh();
                // A null newPage clears the form. Otherwise the page decides whether it is shown
                // as a form.
                m_externForm = newPage != null ? newPage.GetForm(this) : null;

				if (m_animationDelay > 0)
                {
                    // A slide inside this view is used only when no form is involved on either
                    // side. Otherwise the parent area is animated so the form swap is captured.
                    if (m_externForm == null && oldForm == null)
                        AnimateOptionPage(newPage, oldPage, bBackDirection);
                    else
                        AnimateForm(oldForm, newPage, oldPage, bBackDirection);
                }
				else
				{
					DoPageChange(newPage, oldPage, bBackDirection);
                    if (oldForm != null)
                        oldForm.Visible = false;
					Invalidate();
				}
				OnOptionPageChanged(e);
				return true;
			}
			return false;
        }

        protected override bool ShouldSerializeBounceMode()
        {
            return (BounceMode != BounceMode.Vertical);
        }

        /// <summary>
        /// Animates a change where a form appears or disappears. It captures the old scene,
        /// performs the page change and swaps this view and the form in the parent, captures the
        /// new scene, then slides between the two.
        /// </summary>
        private void AnimateForm(UIBaseForm oldForm, OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
        {
            UIElementControl container = this.ElementContainer;
            UIControl parent = this.Parent;

            if (container == null)
                return;

            Rectangle bounds = container.ElementBounds(this);
            bool bParentArea = false;
            if (parent != null)
            {
                // With the Default setting the form fills the parent's content only when this view
                // does not scroll itself. Otherwise the view's bounds are used, clipped to the
                // parent area.
                if (m_formAreaType == FormLocationType.Default)
                    bParentArea = TouchScrollDirection == ScrollDirection.None;
                else
                    bParentArea = m_formAreaType == FormLocationType.FitFormToParentsArea;

                if (bParentArea)
                    bounds = container.ElementContent(parent);
                else
                {
                    Size sz = bounds.Size;
                    Size parentSize = parent.GetElementArea(this).Size;

                    if (sz.Width > parentSize.Width || sz.Height > parentSize.Height)
                    {
                        if (sz.Width > parentSize.Width)
                            bounds.Width = parentSize.Width;

                        if (sz.Height > parentSize.Height)
                            bounds.Height = parentSize.Height;
                    }
                }
            }

            bounds.Intersect(new Rectangle(0, 0, container.Width, container.Height));
            Rectangle contentBounds = parent != null ? parent.ContentFromContainer(bounds) :  bounds;

            using (ElementAnimationHelper helper = parent != null ? new ElementAnimationHelper(parent, contentBounds) : new ElementAnimationHelper(this))
            {
                bool dims = false;

                if (m_externForm != null && !bBackDirection)
                {
                    // DrawElement draws m_externForm when it is set, so it is cleared while
                    // capturing to keep the outgoing option list in the source scene.
                    UIBaseForm tmpForm = m_externForm;
                    m_externForm = null;
                    helper.SaveBufferAsSourceScene();
                    m_externForm = tmpForm;
                }
                else
                    helper.SaveBufferAsSourceScene();

                DoPageChange(newPage, oldPage, bBackDirection);
                // Painting is locked while elements are swapped so the half-finished state is not
                // drawn between the two captures.
                container.PaintLocked = true;
                if (parent != null)
                {
                    if (parent is UIPagePanel)
                    {
                        SetFormForPagePanel(oldForm, bounds, bParentArea);
                        dims = true;
                    }
                    else if (parent is UIPanel)
                    {
                        SetFormForPanel(oldForm, bounds, bParentArea);
                        dims = true;
                    }
                }
                if (!dims)
                {
                    if (m_externForm != null)
                    {
                        this.Visible = false;
                        ResetScrollPosition();

                        if (m_externForm.ElementContainer == null)
                            m_externForm.SetContainer(container, null);
                        if (bParentArea)
                        {
                            m_externForm.Layout = new ElementLayout(bounds);
                            m_externForm.GridLocation = new GridLocation(0, 0, 100, 100);
                        }
                        else
                        {
                            m_externForm.Layout = this.Layout;
                            m_externForm.GridLocation = this.GridLocation;
                        }
                        m_externForm.Visible = true;
                        m_externForm.Focus();
                    }
                    if (oldForm != null)
                    {
                        oldForm.Visible = false;
                        Visible = true;
                    }
                }

                container.PaintLocked = false;
                helper.SaveBufferAsDestinationScene();

                // If the helper does not perform the animation, the view is simply repainted in
                // its new state.
                if (!helper.DoAnimation(bBackDirection ? new PushRightAnimationEffect() : new PushLeftAnimationEffect(), m_animationDelay, new PositiveCubicFunc()))
                    Invalidate();
            }
        }

        /// <summary>
        /// In a page panel the form takes this view's slot in the children list, and going back
        /// puts this view into the old form's slot, so page order is kept.
        /// </summary>
        private void SetFormForPagePanel(UIBaseForm oldForm, Rectangle bounds, bool bParentArea)
        {
            UIElementControl container = this.ElementContainer;
            UIPagePanel parent = (UIPagePanel)this.Parent;

            if (m_externForm != null)
            {
                int i = parent.Children.IndexOf(this);
                if (i >= 0)
                {
                    parent.Children[i] = m_externForm;
                    m_externForm.SetContainer(container, parent);
                }

                ResetScrollPosition();

                m_externForm.Layout = ElementLayout.Empty;
                m_externForm.Visible = true;
                m_externForm.Focus();
                parent.Rearrange();
            }
            if (oldForm != null)
            {
                int i = parent.Children.IndexOf(oldForm);
                if (i >= 0)
                    parent.Children[i] = this;
                oldForm.Visible = false;
                parent.Rearrange();
            }
        }

        /// <summary>
        /// In an ordinary panel the form is added as a sibling and this view is hidden. Going back
        /// removes the old form and shows this view again.
        /// </summary>
        private void SetFormForPanel(UIBaseForm oldForm, Rectangle bounds, bool bParentArea)
        {
            UIElementControl container = this.ElementContainer;
            UIPanel parent = (UIPanel)this.Parent;

            if (m_externForm != null)
            {
                int i = parent.Children.IndexOf(m_externForm);
                if (i < 0)
                    parent.Children.Add(m_externForm);
                this.Visible = false;
                ResetScrollPosition();

                if (m_externForm.ElementContainer == null)
                    m_externForm.SetContainer(container, null);
                
                if (bParentArea)
                {
                    m_externForm.Layout = new ElementLayout(new Rectangle(0, 0, bounds.Width, bounds.Height)); ;
                    m_externForm.GridLocation = new GridLocation(0, 0, 100, 100);
                }
                else
                {
                    m_externForm.Layout = this.Layout;
                    m_externForm.GridLocation = this.GridLocation;
                }

                m_externForm.Visible = true;
                m_externForm.Focus();
            }
            if (oldForm != null)
            {
                parent.Children.Remove(oldForm);
                oldForm.Visible = false;
                Visible = true;
            }
        }

        private void AnimateOptionPage(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
        {
            using (ElementAnimationHelper helper = new ElementAnimationHelper(this))
            {
                helper.SaveBufferAsSourceScene();
                DoPageChange(newPage, oldPage, bBackDirection);
                helper.SaveBufferAsDestinationScene();

                if (!helper.DoAnimation(bBackDirection ? new PushRightAnimationEffect() : new PushLeftAnimationEffect(), m_animationDelay, new PositiveCubicFunc()))
                    Invalidate();
            }
        }

        /// <summary>
        /// Switches m_currentPage and saves or restores scroll state. The scroll view used is this
        /// view, or the parent scroll view when this one neither scrolls nor stretches and the
        /// parent is not a page panel.
        /// </summary>
        private void DoPageChange(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
        {
            UIScrollView sw = this;
            if (TouchScrollDirection == ScrollDirection.None && VerticalAlignment != VAlignment.Stretch
                && Parent is UIScrollView && !(Parent is UIPagePanel))
                sw = (UIScrollView)Parent;

            Point clp = sw.ScrollPosition;

            this.ElementContainer.PaintLocked = true;
            // The home page is stored as null so HomePageSelected and Sections fall back to the
            // root collection.
            m_currentPage = newPage == m_homePage ? null : newPage;
            ProcessLayoutUpdate();

            if (bBackDirection)
            {
                // Going back re-selects the page row that had been opened and restores the scroll
                // position saved when it was left.
                m_selectedItem = oldPage;
                if (newPage.m_scrollView != null) newPage.m_scrollView.ScrollPosition = newPage.m_lastScrollPos;
            }
            else
            {
                if (!bBackDirection && m_currentPage != null)
                {
                    // Going forward records where the old page was scrolled and links the new page
                    // back to it. That link is what BackToPreviousPage follows.
                    oldPage.m_scrollView = sw;
                    oldPage.m_lastScrollPos = clp;
                    m_selectedItem = null;
                    m_currentPage.m_parent = oldPage;
                    sw.ResetScrollPosition();
                }
            }
            this.ElementContainer.PaintLocked = false;
        }
		#endregion

		#region Sections, Items

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OptionSectionCollection Sections
		{
			// Creates the root collection and the home page wrapping it on first use. Returns the
			// displayed page's sections when that page is an OptionPage, otherwise the root
			// collection.
			get
			{
				if (m_sections == null)
				{
                    m_sections = new OptionSectionCollection(this);
					m_homePage = new OptionPage(m_sections);
				}
				return (m_currentPage is OptionPage) ? ((OptionPage)m_currentPage).Sections : m_sections;
			}
		}

		#endregion

		internal bool IsValid
		{
			get
			{
				// True when the displayed page has at least one section.
				return Sections.Count > 0;
			}
		}

		protected internal virtual void OnItemAdded(UIOptionItemEventArgs e)
		{
			// Any change to sections or items re-runs layout.
			this.UpdateLayout();
		}

		protected internal virtual void OnItemRemoved(UIOptionItemEventArgs e)
		{
			this.UpdateLayout();
		}

		protected internal virtual void OnSectionAdded(UIOptionSectionEventArgs e)
		{
			this.UpdateLayout();
		}

		protected internal virtual void OnSectionRemoved(UIOptionSectionEventArgs e)
		{
			this.UpdateLayout();
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;
			Color bkgndColor = colors.Control;

            p.SetText(style.DefaultFonts.OptionText, colors.Text);
			UIAppearance.SetForeColor(ref p.Disabled, colors.DisabledText);

			UIStyle templateAppearanceContainer;
            if ((templateAppearanceContainer = style.AddElementStyle("HeaderTemplate")) != null)
			{
				// Section headers get top padding and the control font with a Transparent colour.
				templateAppearanceContainer.m_padding = new Thickness(0, 5, 0, 0);
				templateAppearanceContainer.UIBaseAppearance.SetText(style.DefaultFonts.Control, Color.Transparent);
			}
            if ((templateAppearanceContainer = style.AddElementStyle("RowTemplate")) != null)
                UIOptionRow.SetDefaultAppearance(templateAppearanceContainer, bkgndColor, Colors.GetColor(-80, bkgndColor), Color.Transparent,
                    Colors.GetColor(64, colors.Text));
	
            if ((templateAppearanceContainer = style.AddElementStyle("SelectedRowTemplate")) != null)
            {
                Color bkColor;
                Color borderColor;
                Color foreColor;
                Color discol;
                // When the style has no visible focused background (alpha 0), the selected row
                // colours are derived from the control colour with Colors.GetColor. Otherwise the
                // style's focused colours are used directly.
                if ((bkgndColor = colors.FocusedBkgnd).A == 0)
                {
                    bkgndColor = colors.Control;
                    bkColor = Colors.GetColor(-80, bkgndColor);
                    borderColor = Colors.GetColor(80, bkgndColor);
                    foreColor = Colors.GetColor(-32, bkgndColor);
                    discol = Colors.GetColor(64, borderColor);
                    UIOptionRow.SetDefaultAppearance(templateAppearanceContainer, bkColor, foreColor, borderColor, discol);
                }
                else
                    UIOptionRow.SetDefaultAppearance(templateAppearanceContainer, bkgndColor, colors.FocusedBorder,
                        colors.FocusedText, Colors.GetColor(64, colors.Text));
            }
		}
	}
}
