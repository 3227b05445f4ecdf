/*
 * Displays a scrollable settings-style list of sections whose rows are all drawn by three shared
 * templates (section header, normal row, selected row) instead of one element per row.
 * OnLayoutUpdated measures section headers and decides whether rows need an icon column.
 * MeasureContentSize then stores a vertical position and height on every section and item, and
 * OnPaint, ItemOnPosition and ItemBounds read those stored values back. Selection goes through
 * Select, which raises SelectionChanging and SelectionChanged and can be vetoed by validation of
 * the current row's control. Pages nest: ShowPage and BackToPreviousPage swap the visible sections
 * or an external form, optionally with a push animation, and while a form is set it receives
 * drawing and input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.Controls;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;
using Renvaren.UIElements.Effects;
using Renvaren.UIElements.Controls;
using System.Drawing.Imaging;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Layout results live on the section and item objects (m_position, m_height, cached label and
	/// text sizes) and in m_rowWidth, so a measuring pass must run before painting or hit-testing
	/// reads them; resetting m_rowWidth to 0 makes the next MeasureContentSize discard every item's
	/// cached sizes for any nonzero width.
	/// </summary>
	public class UIOptionView : UIScrollView
	{
		/// <summary>
		/// Indexes the m_templates slots; Count is 3, matching the capacity the TemplateList field
		/// is created with.
		/// </summary>
		private enum Template { Header, NormalRow, SelectedRow, Count };

		/// <summary>
		/// Starts with vertical bounce and with both icons and section titles enabled;
		/// ShouldSerializeBounceMode treats Vertical as the unchanged value to match.
		/// </summary>
		public UIOptionView()
		{
            this.BounceMode = BounceMode.Vertical;
			m_optionTableFlags = InternalOptionItemFlags.ShowIcon | InternalOptionItemFlags.ShowHeader;
		}

		/// <summary>
		/// Templates, sections and the image attributes are released only on explicit disposal,
		/// sections from last to first before the list is cleared, while m_sections is dropped on
		/// both paths.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_templates.Dispose();

				if (m_sections != null)
				{
					for (int i = m_sections.Count - 1; i >= 0; i--)
						m_sections[i].Dispose();

					m_sections.Clear();
				}

				if (m_imageAttributes != null)
				{
					m_imageAttributes.Dispose();
					m_imageAttributes = null;
				}
			}
			m_sections = null;

			base.Dispose(disposing);
		}

		#region Appearance

		#region Accessors

		/// <summary>
		/// Gives the base class access to the three-slot template store used for header, row and
		/// selected row.
		/// </summary>
		internal override TemplateList Templates
		{
			get
			{
				return m_templates;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UILabel HeaderTemplate
		{
			get
			{
				// The default label is assigned through the setter, not stored directly, so it is
				// registered as a template of this view before its first use.
				if (m_templates[(int)Template.Header] == null)
					HeaderTemplate = new UILabel();
				return (UILabel)m_templates[(int)Template.Header];
			}
			set
			{
				if (m_templates[(int)Template.Header] != value)
				{
					m_templates[(int)Template.Header] = value;
					m_templates[(int)Template.Header].RegisterAsTemplate(this);

					// The relayout is skipped while LayoutUpdated is set; ScaleElement sets it so
					// template and size changes made during scaling end in a single UpdateLayout.
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Font changes alter header heights, so this setter relayouts, whereas the color setters
		/// below only repaint.
		/// </summary>
		[XmlAttribute]
		public Font HeaderFont
		{
			get
			{
				return HeaderTemplate.Font;
			}
			set
			{
				HeaderTemplate.Font = value;
				UpdateLayout();
			}
		}

		protected virtual bool ShouldSerializeHeaderFont()
		{
            // A header whose appearance was never cloned cannot differ from its base, so nothing
            // is written; otherwise the style text font (null when there is no style text) is
            // compared with the base appearance's font.
            if (!HeaderTemplate.IsAppearanceCloned)
                return false;
			UIText text = HeaderTemplate.StyleText;
			Font f = (text != null) ? text.Font : null;
			return f != HeaderTemplate.m_baseAppearance.m_text.Font;
		}

		public virtual void ResetHeaderFont()
		{
			HeaderTemplate.ResetFont();
			UpdateLayout();
		}

		[XmlAttribute]
		public Color HeaderForeColor
		{
			get
			{
				return HeaderTemplate.ForeColor;
			}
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

		/// <summary>
		/// Same lazy create-and-register pattern as HeaderTemplate; this one draws every unselected
		/// row and backs most of the row appearance properties below.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIOptionRow RowTemplate
		{
			get
			{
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

					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Used only for m_selectedItem; properties such as LabelFont and SectionBorderThickness
		/// write both row templates so a row keeps its size when it becomes selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIOptionRow SelectedRowTemplate
		{
			get
			{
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

					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		[XmlAttribute]
		public Color SelectedForeColor
		{
			get
			{
				return SelectedRowTemplate.ForeColor;
			}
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
			get
			{
				return RowTemplate.LabelFont;
			}
			set
			{
				// The font goes to both row templates so selecting a row does not change its text
				// metrics; the getter and ShouldSerializeLabelFont read only RowTemplate.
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
			get
			{
				return RowTemplate.LabelForeColor;
			}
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
			get
			{
				return SelectedRowTemplate.LabelForeColor;
			}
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

		[DefaultValue(FormLocationType.Default), XmlAttribute]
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

		/// <summary>
		/// Thickness is mirrored to both row templates like LabelFont; the equality check against
		/// RowTemplate skips a repaint when nothing changes.
		/// </summary>
		[XmlAttribute]
		public int SectionBorderThickness
		{
			get
			{
				return RowTemplate.BorderThickness;
			}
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
			get
			{
				return RowTemplate.BorderColor;
			}
			set
			{
				// Color.Empty is normalized to Transparent before comparing, so both values are
				// stored the same way; only RowTemplate's border changes here, the selected row
				// has SelectedBorderColor.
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

		/// <summary>
		/// Odd rows within a section take RowTemplate.AlternateRowColor; ShouldSerialize and Reset
		/// both treat Transparent as the unset value.
		/// </summary>
		[DefaultValue(typeof(Color), "00FFFFFF"), XmlAttribute]
		public Color OddRowColor
		{
			get
			{
				return RowTemplate.AlternateRowColor;
			}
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

		#region RowColor
		[XmlAttribute]
		public Color RowColor
		{
			get
			{
				return RowTemplate.BackColor;
			}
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
		#endregion

		[XmlAttribute]
		public Color SelectedRowColor
		{
			get
			{
				return SelectedRowTemplate.BackColor;
			}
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

		/// <summary>
		/// Same Empty-to-Transparent normalization as SectionBorderColor, applied to the selected
		/// row template.
		/// </summary>
		[XmlAttribute]
		public Color SelectedBorderColor
		{
			get
			{
				return SelectedRowTemplate.BorderColor;
			}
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

		/// <summary>
		/// Only RowTemplate stores the radius; OnPaint copies it onto SelectedRowTemplate every
		/// time it prepares the selected row.
		/// </summary>
		[XmlAttribute]
		public int SectionRoundedCornerRadius
		{
			get
			{
				return RowTemplate.RoundedCornerRadius;
			}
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

		[XmlAttribute]
		public OptionLabelType DefaultRowType
		{
			get
			{
				return m_optionRowType;
			}
			set
			{
                // Sections and items whose type is Default fall back to this value in
                // MeasureContentSize and OnPaint, so Default is mapped to the concrete OnlyText
                // here.
                if (value == OptionLabelType.Default)
                    value = OptionLabelType.OnlyText;
				if (m_optionRowType != value)
				{
					m_optionRowType = value;
					// Zeroing the row width forces every item's label and text sizes to be
					// remeasured under the new row type.
					m_rowWidth = 0;
					UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeDefaultRowType()
		{
			return (m_optionRowType != OptionLabelType.OnlyText);
		}

		public virtual void ResetDefaultRowType()
		{
			DefaultRowType = OptionLabelType.OnlyText;
		}

		/// <summary>
		/// Header heights are computed in OnLayoutUpdated from this bit, so turning titles on or
		/// off needs a relayout, not only a repaint.
		/// </summary>
		[DefaultValue(true), XmlAttribute]
		public bool ShowSectionTitles
		{
			get
			{
				return (m_optionTableFlags & InternalOptionItemFlags.ShowHeader) != 0;
			}
			set
			{
				if (ShowSectionTitles != value)
				{
					if (value)
						m_optionTableFlags |= InternalOptionItemFlags.ShowHeader;
					else
						m_optionTableFlags &= ~InternalOptionItemFlags.ShowHeader;
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Only repaints: OnLayoutUpdated computes m_iconWidth without looking at this flag, and
		/// painting and auto-height measuring check ShowIcons each time they run.
		/// </summary>
		[DefaultValue(true), XmlAttribute]
		public bool ShowIcons
		{
			get
			{
				return (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0;
			}
			set
			{
				bool bState = (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0;
				if (bState != value)
				{
					if (value)
						m_optionTableFlags |= InternalOptionItemFlags.ShowIcon;
					else
						m_optionTableFlags &= ~InternalOptionItemFlags.ShowIcon;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// A new image list relayouts, while ImageTransparentColor below only rebuilds the color
		/// key.
		/// </summary>
		[XmlAttribute]
		public ImageListEx ImageList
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

		[DefaultValue(typeof(Color), "00FFFFFF"), XmlAttribute]
		public Color ImageTransparentColor
		{
			get
			{
				return m_imageTransparentColor;
			}
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_imageTransparentColor)
				{
					m_imageTransparentColor = value;
					if (m_imageAttributes == null)
						m_imageAttributes = new ImageAttributes();
					// The color is set as both low and high bound of the color key on a lazily
					// created ImageAttributes that Dispose releases; no repaint is requested here.
					m_imageAttributes.SetColorKey(value, value);
				}
			}
		}

		/// <summary>
		/// Duration passed to the page animations; zero or less makes OnPageChanged switch pages
		/// immediately without animating.
		/// </summary>
		[DefaultValue(300)]
		[XmlAttribute]
		public int PageAnimationDelay
		{
			get
			{
				return m_animationDelay;
			}
			set
			{
				m_animationDelay = value;
			}
		}

		/// <summary>
		/// Changing the height relayouts unless LayoutUpdated is set, as during ScaleElement.
		/// </summary>
		[XmlAttribute]
		public int RowHeight
		{
			get
			{
				return m_rowHeight;
			}
			set
			{
				if (m_rowHeight != value)
				{
					m_rowHeight = value;
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		protected virtual bool ShouldSerializeRowHeight()
		{
			// The comparison is against 37 passed through Constants.DPIScaleX, while the field
			// itself starts at an unscaled 37.
			return m_rowHeight != Constants.DPIScaleX(37);
		}

		/// <summary>
		/// A negative value (the field starts at -1) makes OnPaint use the row height as the icon
		/// area width; a repaint is requested only while icons are shown.
		/// </summary>
		[XmlAttribute]
		public int IconAreaWidth
		{
			get
			{
				return m_iconAreaWidth;
			}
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

		/// <summary>
		/// Three rows tall at a fixed width of 220, e.g. 220 x 111 with a row height of 37.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(220, 3 * m_rowHeight);
			}
		}

		/// <summary>
		/// A fore color change on the view clears RowTemplate's own fore color to Transparent
		/// instead of copying the new color; ResetForeColor does the same before the base reset.
		/// </summary>
		protected override void OnForeColorChanged()
		{
			RowTemplate.ForeColor = Color.Transparent;
		}

		public override void ResetForeColor()
		{
			RowTemplate.ForeColor = Color.Transparent;
			base.ResetForeColor();
		}

		/// <summary>
		/// Clears both row template fonts before the base handles the change, then zeroes the row
		/// width so all rows are remeasured with the new font.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			RowTemplate.Font = null;
			SelectedRowTemplate.Font = null;
			base.OnFontChanged(fontOwner, font);
			m_rowWidth = 0;
			UpdateLayout();
		}

		/// <summary>
		/// Disabling clears the selection first; Select(null) can be refused by a SelectionChanging
		/// handler or failed validation, and then the item stays selected.
		/// </summary>
		protected internal override void OnEnabledChanged()
		{
			if (!Enabled)
				Select(null);
			base.OnEnabledChanged();
		}

		/// <summary>
		/// Only changes coming from this view's DisabledText are copied (font, color and shadow) to
		/// RowTemplate.DisabledText so disabled rows match the view; other senders go straight to
		/// the base.
		/// </summary>
		protected override void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			UIText ut = DisabledText;
			if (sender == ut)
			{
				UIText ut1 = RowTemplate.DisabledText;
				ut1.Font = ut.Font;
				ut1.ForeColor = ut.ForeColor;
				ut1.ForeShadow = ut.ForeShadow;
			}
			base.OnForegroundChanged(sender, e);
		}

		//AUTOSCALING___
		private void ScaleSection(OptionSectionCollection sections, SizeF factor)
		{
			// Scales label widths, right-hand controls and item heights, recursing into the
			// sections of OptionPage items so pages not currently shown are scaled too.
			if (sections.Count > 0)
			{
				foreach (OptionSection section in sections)
				{
					section.m_LabelWidth = (int)(section.m_LabelWidth * factor.Width);
					foreach (OptionLabel item in section.Items)
					{
						UIElement rc = item.RightControl;
						if (rc != null)
						{
							// CanInvalidateTemplate is cleared while the control scales so
							// GetElementArea answers from the base instead of marking the row for
							// layout and returning its stored bounds; the previous value is put
							// back afterwards.
							bool bCanInvalidate = rc.HasFlags(ElementInternalFlags.CanInvalidateTemplate);
							rc.SetFlags(ElementInternalFlags.CanInvalidateTemplate, false);
							rc.Scale(factor);
							rc.SetFlags(ElementInternalFlags.CanInvalidateTemplate, bCanInvalidate);
						}
						if (item is OptionPage)
                            ScaleSection(((OptionPage)item).Sections, factor);
						// Heights of zero are left alone so MeasureContentSize still sees them as
						// unmeasured; a stored 40 with a factor of 1.5 becomes 60.
						if (item.Height > 0)
						{
							item.m_height = (int)(factor.Width * item.m_height);
						}
					}
				}
			}
		}

		/// <summary>
		/// When bounds are specified, row height and a positive icon area width scale by
		/// factor.Height and truncate, e.g. 37 x 1.5 = 55.5 becomes 55; the -1 icon width marker
		/// stays unchanged.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				m_rowHeight = (int)(m_rowHeight * factor.Height);
				if (m_iconAreaWidth > 0)
				{
					m_iconAreaWidth = (int)(m_iconAreaWidth * factor.Height);
				}
				// Raising LayoutUpdated suppresses the UpdateLayout calls that setters guarded by
				// this flag would make while the templates and sections scale.
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				HeaderTemplate.ScaleElement(factor, factor);
				RowTemplate.ScaleElement(factor, factor);
				SelectedRowTemplate.ScaleElement(factor, factor);
				ScaleSection(Sections, factor);
			}

			base.ScaleElement(factor, specified);

			// Runs the single deferred relayout if the flag is still set after base scaling.
			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				UpdateLayout();
		}
		//___AUTOSCALING

		#endregion

		#endregion

		protected override void OnResize(System.Drawing.Size newCtrlSize)
		{
			// Any size change invalidates the cached row measurements, so the row width is reset
			// before the base resize and the layout rebuilt afterwards.
			m_rowWidth = 0;
			base.OnResize(newCtrlSize);
			UpdateLayout();
		}

		/// <summary>
		/// Measures section headers, finds whether any row needs an icon column, marks every
		/// section and item for layout, then measures the desired content size and gives it to the
		/// scroll document; in auto-size mode it also replaces m_layout with the measured size.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			OptionSectionCollection sections = Sections;

			Size newSize;
			Size desired = Size.Empty;
			bool bAutoSize = HasFlags(ElementInternalFlags.AutoSizeMode);
			bool bShowTitles = ShowSectionTitles;
			
			// LayoutUpdated is raised while headers are measured and, when sections exist, cleared
			// before measuring, because MeasureContentSize runs DoLayoutUpdate whenever the flag
			// is set.
			SetFlags(ElementInternalFlags.LayoutUpdated, true);

			// The size to compare with after auto-sizing is the pending layout size when
			// RecalculateBounds is set, otherwise the current size.
			if (HasFlags(ElementInternalFlags.RecalculateBounds))
				newSize = Layout.Size;
			else
				newSize = Size;

			int usableWidth = ContentRectangle.Width;

            // Recomputed on every pass; the first item with an icon or a non-negative image index
            // sets it, after which every row is drawn with an icon column.
            m_iconWidth = 0;

			if (sections.Count > 0)
			{
				UIOptionRow r = RowTemplate;
				UILabel sectionLabel = HeaderTemplate;

				foreach (OptionSection section in sections)
				{
					section.m_flags |= InternalOptionItemFlags.UpdateLayout;
					section.m_height = 0;
					if (bShowTitles && !String.IsNullOrEmpty(section.DisplayText))
					{
						// A wrapped title takes the label's full desired height for its text, so
						// long titles grow to several lines.
						if (section.WrapText)
						{
							sectionLabel.WordWrap = true;
							sectionLabel.Text = section.DisplayText;
							section.m_height = sectionLabel.DesiredSize.Height;
						}
						else
						{
							// An unwrapped title is one line: vertical padding plus twice the
							// border offset plus either a measured "Q" height (Stretch or Center)
							// or the label's own height; padding 5, offset 1 and a 16-pixel Q give
							// 5 + 2 + 16 = 23.
							VAlignment vAlign = sectionLabel.VerticalAlignment;
							sectionLabel.WordWrap = false;
							section.m_height = sectionLabel.Padding.Vertical + 2 * sectionLabel.BorderOffset;
							if (vAlign == VAlignment.Stretch || vAlign == VAlignment.Center)
								section.m_height += sectionLabel.MeasureString("Q").Height;
							else
								section.m_height += sectionLabel.Height;
						}
					}

					foreach (OptionLabel item in section.Items)
					{
                        item.m_flags |= InternalOptionItemFlags.UpdateLayout;
						if (m_iconWidth == 0)
						{
							// The icon is the row height less 5 passed through DPIScaleX, e.g. 37
							// - 5 = 32 when the scaled value is 5.
							if (item.HasIcon || item.ImageIndex >= 0)
								m_iconWidth = m_rowHeight - Constants.DPIScaleX(5);
						}
					}
				}

				SetFlags(ElementInternalFlags.LayoutUpdated, false);

				desired = OnCalculateDesiredContentSize();
				// In auto-size mode the measured size, after AddBorderAndPaddingForStretch,
				// becomes a top-aligned layout and RecalculateBounds is set so the new bounds get
				// applied.
				if (bAutoSize)
				{
					AddBorderAndPaddingForStretch(ref desired);
					m_layout = new ElementLayout(HorizontalAlignment, VAlignment.Top, Margin, desired);
					SetFlags(ElementInternalFlags.RecalculateBounds, true);
				}
			}

			// With no sections desired stays empty, so the scrollable document collapses to zero
			// size.
			SetDocument(desired);

			// Touch scrolling is on only when content is taller than the view; DoPageChange and
			// EnsureVisible treat None as a cue to scroll a parent UIScrollView instead.
			TouchScrollDirection = (desired.Height > this.Height ? ScrollDirection.Vertical : ScrollDirection.None);

			// When auto-sizing changed the size, a UIPanel parent is asked to rearrange its
			// children around the new height.
			if (bAutoSize && Parent != null && newSize != Size && Parent is UIPanel)
				((UIPanel)Parent).Rearrange(false);
		}

		/// <summary>
		/// Chooses the measuring width from the parent's area for this element: minus the
		/// horizontal margin when stretched, the whole area in auto-size mode; then subtracts
		/// padding and twice the border offset, e.g. 300 - 20 margin - 8 padding - 2 = 270.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			Size result = Size.Empty;
			int width = 0;

			if (Parent != null)
			{
				HAlignment h = HorizontalAlignment;
				if (h == HAlignment.Stretch)
				{
					Rectangle r = Parent.GetElementArea(this);
					width = r.Width - Margin.Horizontal;
				}
				else
				{
					if (HasFlags(ElementInternalFlags.AutoSizeMode))
						width = Parent.GetElementArea(this).Width;
				}
			}

			// Falls back to the current width when the parent gave none, unless AutoSizeMode is
			// set without ValidAutoSize, in which case the width stays 0.
			if (width == 0 && GetFlags(ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize) != (ElementInternalFlags.AutoSizeMode))
			{
				width = this.Width;
			}

			width -= Padding.Horizontal + 2 * BorderOffset;

			using (UIGraphics g = CreateGraphicsEx())
			{
				result = MeasureContentSize(g.Graphics, new Size(width, 0));
			}

			return result;
		}

		/// <summary>
		/// Remeasures one item after it changed; returns true when its height changed and the whole
		/// view was re-laid out, false when only that row's rectangle needed repainting.
		/// </summary>
		internal bool RecalculateAutoSizes(OptionLabel changedItem)
		{
			UIOptionRow ur = RowTemplate;
            Size rowDimensions = new Size(m_rowWidth, m_rowHeight);
			int itemHeight = m_rowHeight;
			bool bShowIcon = ShowIcons && (m_iconWidth > 0);

			// Auto-height rows are measured with the last row width, the item's own type or else
			// the view's default, and the icon flag; results below the row height are raised to
			// it, so a 20-pixel measure becomes 37.
			if (changedItem.AutoHeight)
			{
				using (Graphics gr = ElementContainer.CreateGraphics())
				{
					OptionLabelType optType = (changedItem.OptionLabelType == OptionLabelType.Default) ? m_optionRowType : changedItem.OptionLabelType;
					changedItem.m_textHeight = changedItem.m_labelWidth = changedItem.m_labelHeight = 0;
					itemHeight = ur.MeasureAutoHeight(gr, changedItem, rowDimensions, optType, bShowIcon);
					if (itemHeight < m_rowHeight)
						itemHeight = m_rowHeight;
				}
			}
			else
				itemHeight = (changedItem.m_flags & InternalOptionItemFlags.FixedHeight) != 0 ? changedItem.m_height : m_rowHeight;

			// Same height means the other rows keep their positions and only this row is
			// repainted.
			if (changedItem.m_height - itemHeight == 0)
				Invalidate(changedItem);
			else
			{
				// Zeroing the height and cached sizes makes the following DoLayoutUpdate measure
				// this item again and move the rows after it.
				changedItem.m_height = changedItem.m_textHeight = changedItem.m_labelWidth = changedItem.m_labelHeight = 0;
				DoLayoutUpdate();
				InvalidateContent();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accumulates a running y over all sections: each section starts at the current total,
		/// adds its header height, its items and its Spacing. Consecutive rows overlap by
		/// RowTemplate's border offset. Header 23, offset 1, three 37-pixel rows and spacing 10
		/// place the rows at 23, 59 and 95 and end the section at 132 + 10 = 142.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size sz)
		{
            bool bShowIcon = ShowIcons && (m_iconWidth > 0);
			OptionSectionCollection sections = Sections;
			UIOptionRow ur = RowTemplate;
			Size rowDimensions = new Size(sz.Width, m_rowHeight);

			sz.Height = 0;
			if (sections.Count > 0)
			{
				// A pending layout update runs first so header heights and item flags are current
				// before positions are assigned.
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
					DoLayoutUpdate();

				int indent = RowTemplate.BorderOffset;

				foreach (OptionSection section in sections)
				{
					OptionLabelType optType = section.OptionLabelType;
					if (optType == OptionLabelType.Default)
						optType = m_optionRowType;

					int itemCounter = 0;
					section.m_position = sz.Height;
					sz.Height += section.m_height;

					foreach (OptionLabel item in section.Items)
					{
						if (itemCounter++ > 0)
							sz.Height -= indent;
						// A row width unlike the last measured one, or a zero label height,
						// discards cached text and label sizes; rows with FixedHeight keep their
						// stored height.
						if (m_rowWidth != sz.Width || item.m_labelHeight == 0)
						{
							item.m_textHeight = item.m_labelWidth = item.m_labelHeight = 0;
							if ((item.m_flags & InternalOptionItemFlags.FixedHeight) == 0)
								item.m_height = 0;
						}

                        int itemHeight = 0;
						// Auto-height rows are remeasured only when their height is zero; other
						// rows use their fixed height or the row height.
						if ((item.m_flags & InternalOptionItemFlags.AutoHeight) != 0)
						{
							if (item.m_height == 0)
							{
								OptionLabelType olt = item.OptionLabelType;
								itemHeight = ur.MeasureAutoHeight(gx, item, rowDimensions, olt == OptionLabelType.Default ? optType : olt, bShowIcon);
								if (itemHeight < m_rowHeight)
									itemHeight = m_rowHeight;
							}
							else
								itemHeight = item.m_height;
						}
						else
							itemHeight = (item.m_flags & InternalOptionItemFlags.FixedHeight) != 0 ? item.m_height : m_rowHeight;

						item.m_flags |= InternalOptionItemFlags.UpdateLayout;
						item.m_position = sz.Height;
						item.m_height = itemHeight;
						sz.Height += itemHeight;
					}
					sz.Height += section.Spacing;
				}
			}
			// The measured width is kept for painting and hit-testing; with OutOfContent
			// scrollbars it is narrowed by the scroller width when the content is taller than the
			// visible content area.
			m_rowWidth = sz.Width;
			if (this.ScrollBarsMode == Renvaren.UIElements.ScrollBarsMode.OutOfContent)
			{
				if (sz.Height > ContentSize.Height)
					m_rowWidth -= VerticalScroller.Width;
			}
			return sz;
		}

		/// <summary>
		/// Content-space rectangle at x 0 with the item's stored position and height and the last
		/// measured row width, so it is only as current as the last MeasureContentSize.
		/// </summary>
		public Rectangle ItemBounds(OptionItem item)
		{
			return new Rectangle(0, item.m_position, m_rowWidth, item.m_height);
		}

		/// <summary>
		/// While a page's form is open, the form is drawn in this element's place.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (m_externForm != null)
				m_externForm.DrawElement(e, pos);
			else
				base.DrawElement(e, pos);
		}

		/// <summary>
		/// Draws only rows inside the clip, using positions stored by MeasureContentSize shifted by
		/// the scroll offset. The shared templates are reconfigured per row (corners, enabled
		/// state), and each section's selected row is drawn after the other rows of that section so
		/// it paints over the borders they overlap.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			OptionSectionCollection sc = Sections;
			if (sc.Count == 0)
				return;

			UIOptionRow ur = RowTemplate;
			UILabel headerLabel = HeaderTemplate;
			RoundedCornerStyles rcsAll = ur.RoundedCornerStyles;
			// Splits the template's corner set into top and bottom halves so a section can be
			// drawn as one rounded group.
			RoundedCornerStyles rcsTop = rcsAll & (RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight);
			RoundedCornerStyles rcsBottom = rcsAll & (RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight);
			Point location = rect.Location;
			int rectWidth = rect.Width;
			int itemPos = rect.Top;
			int itemClipTop = e.Clip.Rectangle.Top;
			int itemClipBottom = e.Clip.Rectangle.Bottom;
			int iconWidth = ShowIcons ? m_iconWidth : 0;

			if (ur != null)
			{
				ur.Enabled = Enabled;
				// A negative icon area width means a square area as wide as the row height.
				ur.m_iconAreaSize = new Size(m_iconAreaWidth < 0 ? m_rowHeight : m_iconAreaWidth, m_rowHeight);
			}

			itemPos -= ScrollPosition.Y;
			Point rowLocation = new Point(rect.X, itemPos);
			Size rowSize = new Size(m_rowWidth, 0);

			bool colorState = Enabled;
			foreach (OptionSection section in sc)
			{
				OptionLabelType optType = section.OptionLabelType;
				int itemCounter = 0;
				int itemCount = section.Items.Count;

				if (optType == OptionLabelType.Default)
					optType = m_optionRowType;

				// draw heading:
				location.Y = itemPos + section.m_position;
				// Sections are stored top to bottom, so once a header starts below the clip no
				// later section can be visible.
				if (location.Y > itemClipBottom)
					break;

				// A header is drawn only when it has height, reaches below the clip top and has
				// text; the shared HeaderTemplate receives that section's text, wrapping and
				// alignment just before drawing.
				if (section.m_height > 0 && (itemClipTop < location.Y + section.m_height) && !string.IsNullOrEmpty(section.DisplayText))
				{
					rowSize.Height = section.m_height;
					headerLabel.Text = section.DisplayText;
					headerLabel.WordWrap = section.WrapText;
					headerLabel.TextAlignment = section.TextAlignment;
					headerLabel.DrawElement(e, location, rowSize);
				}

				// draw items:
				UIOptionRow selElement = null;
				foreach (OptionLabel item in section.Items)
				{
					int itemBottom = itemPos + item.m_position;
					if (itemBottom > itemClipBottom)
						break;

					rowSize.Height = item.m_height;
					if (itemClipTop < itemBottom + item.m_height)
					{
						UIOptionRow urUsed = ur;

						// Odd or even counts from the start of each section, so every section's
						// first row is even.
						bool odd = ((itemCounter % 2) == 0 ? false : true);

						// The selected row uses SelectedRowTemplate with the same icon area and
						// RowTemplate's corner radius; it is only prepared here and drawn after
						// the loop.
						if (item == m_selectedItem)
						{
							urUsed = SelectedRowTemplate;
							urUsed.m_iconAreaSize = new Size(m_iconAreaWidth < 0 ? m_rowHeight : m_iconAreaWidth, m_rowHeight);

							selElement = urUsed;
							selElement.RoundedCornerRadius = ur.RoundedCornerRadius;
						}

						// With three rows the first gets the top corners, the last the bottom
						// corners and the middle none; a section with one row gets both halves.
						if (itemCount > 1)
						{
							if (itemCounter == 0)
								urUsed.RoundedCornerStyles = rcsTop;
							else if (itemCounter == (itemCount - 1))
								urUsed.RoundedCornerStyles = rcsBottom;
							else
								urUsed.RoundedCornerStyles = RoundedCornerStyles.None;
						}
						else
							urUsed.RoundedCornerStyles = rcsTop | rcsBottom;

						if (item != m_selectedItem)
						{
							// A disabled item is drawn disabled; an enabled one follows the view's
							// own Enabled state.
							urUsed.Enabled = item.Enabled ? colorState : false;
							urUsed.DrawRow(e, item, optType, rowLocation, rowSize, iconWidth > 0, odd);
						}
					}
					// Rows above the clip still advance the counter, so odd/even shading and
					// first/last corner choice stay right in a partly scrolled section.
					itemCounter++;
				}
				if (selElement != null)
				{
					// The selected row's draw objects follow the view's state: Focused when the
					// view has focus, otherwise Normal or Disabled.
					if (Focused)
						selElement.CreateActualDrawObjects(ElementState.Focused);
					else
						selElement.CreateActualDrawObjects(Enabled ? ElementState.Normal : ElementState.Disabled);
					rowSize.Height = m_selectedItem.m_height;
					selElement.Enabled = m_selectedItem.Enabled ? colorState : false;
					selElement.DrawRow(e, m_selectedItem, optType, rowLocation, rowSize, iconWidth > 0, false);
				}
			}

			// Restores RowTemplate's full corner set, which the per-row loop overwrote.
			ur.RoundedCornerStyles = rcsAll;
		}

		/// <summary>
		/// Hit-tests a content-space point against stored positions. A section starting below the
		/// point ends the search, a section whose last item ends above it is skipped, and both ends
		/// of an item's range count as inside. When y hits a row but x falls outside 0 to
		/// m_rowWidth, null is returned with section still set.
		/// </summary>
		protected OptionLabel ItemOnPosition(Point p, out OptionSection section)
		{
			OptionSectionCollection sc = Sections;
			int py = p.Y;
			section = null;

			foreach (OptionSection s in sc)
			{
				int itemCount = s.Items.Count;
				if (s.m_position > py)
					break;
				if (itemCount == 0 || s.Items[itemCount - 1].Bottom < py)
					continue;
				foreach (OptionLabel item in s.Items)
				{
					if (py >= item.m_position && py <= item.Bottom)
					{
						section = s;
						return (p.X >= 0 && p.X < m_rowWidth) ? item : null;
					}
				}
			}
			return null;
		}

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
		/// Returns true when the selection ends as requested and false when it was cancelled.
		/// Reselecting the current item re-notifies it with OnSelectionChanged(true) if its right
		/// control is focusable, enabled and not focused yet.
		/// </summary>
		public bool Select(OptionLabel item)
		{
			if (m_selectedItem == item)
			{
				if (m_selectedItem != null)
				{
					UIElement rc = m_selectedItem.RightControl;
					if (rc != null && rc.IsFocusable && !rc.Focused && m_selectedItem.Enabled)
						m_selectedItem.OnSelectionChanged(true);
				}
				return true;
			}

			UIOptionViewSelectionEventArgs e = new UIOptionViewSelectionEventArgs(m_selectedItem, item);
			// SelectionChanging fires only when something is already selected. OnSelectionChanging
			// also cancels when the current row's editor fails validation.
			if (m_selectedItem != null)
				OnSelectionChanging(e);
			// On success the remembered control is cleared, the old row is notified and repainted,
			// then the new row is repainted and notified.
			if (e.Cancel == false)
			{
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
			get
			{
				return m_selectedItem;
			}
			set
			{
				Select(value);
			}
		}

		/// <summary>
		/// Returns false when no row owns the given control as its right-hand control.
		/// </summary>
		public bool EnsureVisible(UIElement optionControl)
		{
			OptionLabel item = FindControl(optionControl);
			if (item == null)
				return false;
			else
				return EnsureVisible(item);
		}

		/// <summary>
		/// A null item counts as visible. Pending layout runs first so ItemBounds reads current
		/// positions; when this view does not touch-scroll and sits in a UIScrollView, the
		/// rectangle is moved by this view's location and content offset into the parent's
		/// coordinates and the parent scrolls instead.
		/// </summary>
		public bool EnsureVisible(OptionLabel item)
		{
			if (item != null)
			{
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
				{
					DoLayoutUpdate();
					SetFlags(ElementInternalFlags.LayoutUpdated, false);
				}
				Rectangle rect = ItemBounds(item);
				if (TouchScrollDirection == ScrollDirection.None && Parent != null && Parent is UIScrollView)
				{
					Point pt = this.Location;
					Point ptc = this.ContentRectangle.Location;
					rect.Offset(pt.X + ptc.X, pt.Y + ptc.Y);
					return ((UIScrollView)Parent).EnsureVisible(rect);
				}
				return base.EnsureVisible(rect);
			}
			return true;
		}

		/// <summary>
		/// When a touch scroll ends, focus goes back to the right-hand control remembered from the
		/// last click.
		/// </summary>
		protected internal override void OnTouchScroll(UIScrollEventArgs e)
		{
			base.OnTouchScroll(e);
			if (e.Type == ScrollType.End)
			{
				if (m_selectedElement != null)
					m_selectedElement.Focus();
			}
		}

		/// <summary>
		/// An open page form receives the mouse-down directly. Otherwise, leaving a focused editor
		/// first clears the selection; if that is refused, the matching mouse-up is cancelled and
		/// nothing else happens.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (m_externForm != null)
			{
				e.Set(m_externForm, true);
				m_externForm.ProcessMouseDown(e);
			}
			else
			{
				// Only the selected row's right-hand control can be found here, so other rows fall
				// through to the base.
				UIElement c = ElementOnPos(e.ContentLocation);
				if (m_selectedElement != c && m_selectedElement != null && m_selectedElement.Focused)
				{
					if (!Select(null))
					{
						e.UpEventCanceled = true;
						return;
					}
				}
				if (c != null)
				{
					e.Set(c, true);
					c.ProcessMouseDown(e);
				}
				else
					base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// Linear search giving the item's index within its section and the section index through
		/// the out parameter; both are -1 when the item is not found.
		/// </summary>
		protected int ItemToIndex(OptionLabel findItem, out int sectionIndex)
		{
			OptionSectionCollection sc = Sections;
			sectionIndex = -1;
			for (int i = 0; i < sc.Count; i++)
			{
				OptionSection s = sc[i];
				int itemsCount = s.Items.Count;
				if (itemsCount > 0)
				{
					for (int j = 0; j < itemsCount; j++)
					{
						if (findItem == s.Items[j])
						{
							sectionIndex = i;
							return j;
						}
					}
				}
			}
			return -1;
		}

		public OptionLabel FindControl(UIElement ctrl)
		{
			OptionSectionCollection sc = Sections;
			for (int i = 0; i < sc.Count; i++)
			{
				OptionSection s = sc[i];
				int itemsCount = s.Items.Count;
				if (itemsCount > 0)
				{
					for (int j = 0; j < itemsCount; j++)
					{
						if (s.Items[j].RightControl == ctrl)
							return s.Items[j];
					}
				}
			}
			return null;
		}

		public OptionLabel FindItem(string name)
		{
			return Sections.FindItem(name);
		}

		/// <summary>
		/// Moves the selection by one row across section boundaries. From item 0 of section 1, Up
		/// selects the last item of section 0; Down from the last of three items (index 2) goes to
		/// item 0 of the next section, or returns false after the last section. With nothing
		/// selected, Down picks the first item and Up returns false; stepping into an empty section
		/// returns false. It returns true whenever a target row exists, even if Select refused it.
		/// </summary>
		bool SelectNextRow(int moveOffset)
		{
			int itemIndex = -1;
			int sectionIndex = -1;
			if (m_selectedItem != null)
				itemIndex = ItemToIndex(m_selectedItem, out sectionIndex);
			OptionSectionCollection sc = Sections;
			if (sc.Count == 0)
				return false;
			if (moveOffset < 0)
			{
				itemIndex += moveOffset;
				if (itemIndex < 0)
				{
					sectionIndex--;
					if (sectionIndex < 0)
						return false;
					itemIndex = sc[sectionIndex].Items.Count - 1;
				}
			}
			else
			{
				// With no current selection, forward movement starts at the first item of the
				// first section.
				if (itemIndex < 0)
				{
					itemIndex = 0;
					sectionIndex = 0;
				}
				else
					itemIndex += moveOffset;
				if (itemIndex >= 0 && itemIndex >= sc[sectionIndex].Items.Count)
				{
					itemIndex = 0;
					sectionIndex++;
					if (sectionIndex >= sc.Count)
						return false;
				}
			}
			if (itemIndex >= 0 && itemIndex < sc[sectionIndex].Items.Count)
			{
				if (Select(sc[sectionIndex].Items[itemIndex]))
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
			// Routing order is page form, then a focused right-hand control, then row navigation;
			// keys the control handles stop here.
			if (m_selectedElement != null && m_selectedElement.Focused)
			{
				m_selectedElement.ProcessKeyDown(e);
				if (e.Handled == true)
					return;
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
					if (m_selectedItem != null && (m_selectedItem is OptionBasePage) && m_selectedItem.Enabled)
					{
						ShowPage((OptionBasePage)m_selectedItem);
						e.Handled = true;
					}
					break;
				// Escape, Back and Left go back a page only when the selected row has no visible
				// focusable control, so an editor in the row keeps those keys.
				case Keys.Escape:
				case Keys.Back:
				case Keys.Left:
					if (m_selectedItem == null || m_selectedItem.HasVisibleFocusableControl == false)
					{
						BackToPreviousPage();
						e.Handled = true;
					}
					break;
				case Keys.Enter:
					if (m_selectedItem != null && m_selectedItem.Enabled)
					{
						if (m_selectedItem is OptionBasePage)
						{
							ShowPage((OptionBasePage)m_selectedItem);
							e.Handled = true;
						}
						else if (m_selectedItem is OptionCheckBox)
						{
							CheckButton((OptionCheckBox)m_selectedItem, !((OptionCheckBox)m_selectedItem).Checked);
							Invalidate(m_selectedItem);
							// A radio box with AutoBackOnPrevPage returns to the parent page once
							// picked, unless the home page is already showing.
							if ((m_selectedItem is OptionRadioBox) && ((OptionRadioBox)(m_selectedItem)).AutoBackOnPrevPage && !HomePageSelected)
								BackToPreviousPage();
							e.Handled = true;
						}
					}
					break;
			}
			if (!e.Handled)
				base.OnKeyDown(e);
		}

		/// <summary>
		/// A focused right-hand control consumes every key press without a fall-back to the base.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_externForm != null)
			{
				m_externForm.ProcessKeyPress(e);
				return;
			}
			if (m_selectedElement != null && m_selectedElement.Focused)
			{
				m_selectedElement.ProcessKeyPress(e);
				return;
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// Tab navigation moves between rows first and leaves the view through the base only when
		/// no next or previous row exists.
		/// </summary>
		public override bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
		{
			if (SelectNextRow(forward ? 1 : -1))
				return true;
			return base.SelectNextControl(ctl, forward, tabStopOnly, nested, wrap, allowOutsideControls);
		}

		/// <summary>
		/// The control's bounds are shifted by RowTemplate's left and top padding before testing
		/// the point.
		/// </summary>
		private UIElement ElementOnPos(Point p)
		{
			if (m_selectedItem != null && m_selectedItem.HasVisibleFocusableControl)
			{
				UIElement rCtrl = m_selectedItem.RightControl;
				Rectangle rect = rCtrl.Bounds;
				Thickness t = RowTemplate.Padding;
				rect.Offset(t.Left, t.Top);
				if (rect.Contains(p))
					return rCtrl;
			}
			return null;
		}

		/// <summary>
		/// A template acting as a row's right control gets that row's bounds as its area, and the
		/// row is marked for layout.
		/// </summary>
		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			if (ctrl.IsTemplate && ctrl.HasFlags(ElementInternalFlags.CanInvalidateTemplate))
			{
				OptionLabel oi = FindControl(ctrl);
				if (oi != null)
				{
					oi.m_flags |= InternalOptionItemFlags.UpdateLayout;
					return ItemBounds(oi);
				}
			}
			return base.GetElementArea(ctrl);
		}

		/// <summary>
		/// A click outside any row clears the selection. On an enabled row the row is selected
		/// first and nothing more happens if that is refused; pages open and return at once, and
		/// checkboxes may toggle as described below.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			base.OnClick(e);
			Point p = e.ContentLocation;
			OptionSection section;
			OptionLabel item = ItemOnPosition(p, out section);
			if (item != null)
			{
				if (item.Enabled)
				{
					if (!Select(item))
						return;

					// When ToggleOnCheckboxOnly is clear, the toggle happens only inside the right
					// control's horizontal span widened by a touch margin; when it is set, the
					// else branch toggles on any click in the row.
					if ((item is OptionCheckBox) && (item.m_flags & InternalOptionItemFlags.ToggleOnCheckboxOnly) == 0)
					{
						UIElement rightCtrl = item.RightControl;
						if (rightCtrl != null)
						{
							Rectangle rect = rightCtrl.Bounds;
							// Padding 10, control from 150 to 200 and a margin of 5 toggle for x
							// strictly between 155 and 215.
							int touchDelta = Constants.DPIScaleX(5);
							int bounceX = RowTemplate.Padding.Left;
							int minX = bounceX + rect.Left - touchDelta;
							int maxX = bounceX + rect.Right + touchDelta;
							if (minX < p.X && maxX > p.X)
								CheckButton((OptionCheckBox)item, !((OptionCheckBox)item).Checked);
						}
					}
					else if (item is OptionCheckBox)
						CheckButton((OptionCheckBox)item, !((OptionCheckBox)item).Checked);
					else if (item is OptionBasePage)
					{
						ShowPage((OptionBasePage)item);
						return;
					}

					//1003176: FormView or GridView crashes when using this.TouchScrollDirection = None.
					if (m_selectedItem.HasVisibleFocusableControl)
						m_selectedElement = m_selectedItem.RightControl;
					else
						m_selectedElement = ElementOnPos(p);

					// The section is told about the click only after the selection and the
					// remembered control are updated.
					section.OnItemClick(item);

					if (item is OptionRadioBox && ((OptionRadioBox)item).AutoBackOnPrevPage && !HomePageSelected)
						BackToPreviousPage();
				}
			}
			else
				Select(null);
		}

		/// <summary>
		/// Raised by OnPageChanged before and after every page switch; setting Cancel on the
		/// changing event stops the switch.
		/// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanging;
		public event UIOptionActionEventArgsHandler OptionPageChanged;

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

		public event UIOptionViewSelectionEventHandler SelectionChanging;
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Handlers run first; unless they cancel, the outgoing row's right control, when it is a
		/// UIControl, is validated and a failed validation cancels the change.
		/// </summary>
		protected virtual void OnSelectionChanging(UIOptionViewSelectionEventArgs e)
		{
			if (SelectionChanging != null)
				SelectionChanging(this, e);
			if (e.Cancel == false)
			{
                OptionLabel sel = e.m_oldItem;
                if (sel != null)
                {
                    UIElement rc;
                    UIElement uie = rc = sel.RightControl;
                    if (rc != null && uie is UIControl && !((UIControl)uie).DoValidation())
                        e.Cancel = true;
                }
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (this.SelectionChanged != null)
				SelectionChanged(this, e);
		}

		/// <summary>
		/// Still raised by CheckButton around every check state change.
		/// </summary>
		[Obsolete("Use ItemChanging event instead.")]
		public event UIOptionActionEventArgsHandler ButtonStateChanging;
		[Obsolete("Use ItemChanged event instead.")]
		public event UIOptionActionEventArgsHandler ButtonStateChanged;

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

		public event UIOptionItemChangingEventHandler ItemChanging;
		protected internal virtual void OnItemChanging(UIOptionItemChangingEventArgs e)
		{
			if (ItemChanging != null)
				ItemChanging(this, e);
		}

		public event UIOptionActionEventArgsHandler ItemChanged;
		protected internal virtual void OnItemChanged(UIOptionActionEventArgs e)
		{
			if (ItemChanged != null)
				ItemChanged(this, e);
		}

		/// <summary>
		/// The home page is represented by a null m_currentPage.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HomePageSelected
		{
			get
			{
				return m_currentPage == null;
			}
		}

		/// <summary>
		/// Never null once Sections has created the home page.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionBasePage CurrentPage
		{
			get
			{
				return (m_currentPage != null) ? m_currentPage : m_homePage;
			}
		}

		/// <summary>
		/// Radio boxes cannot be unchecked here because the requested state is forced to true, so
		/// clicking a checked radio box does nothing. Returns true only when the state changed
		/// without being cancelled.
		/// </summary>
		public bool CheckButton(OptionCheckBox item, bool bCheck)
		{
			if (item is OptionRadioBox)
			{
				bCheck = true;
			}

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

		/// <summary>
		/// Moves forward from the page currently shown; OnPageChanged also selects the new page's
		/// row.
		/// </summary>
		public bool ShowPage(OptionBasePage item)
		{
			return OnPageChanged(item, CurrentPage, false);
		}

		public bool BackToHomePage()
		{
			// Fails on the home page or when the selection cannot be cleared.
			return ((m_currentPage != null) && Select(null) && OnPageChanged(m_homePage, m_currentPage, true));
		}

		public bool BackToPreviousPage()
		{
			// Captured before Select(null) clears the selection.
			OptionLabel radioButton = m_selectedItem;
			if ((m_currentPage != null) && Select(null))
			{
				// The parent was recorded by DoPageChange on forward navigation; pages without one
				// go back to home.
				OptionBasePage pg = (m_currentPage.m_parent != null) ? m_currentPage.m_parent : m_homePage;
				// A selected radio box copies its text into the current page's Label or Text, per
				// its flags, so the parent row shows the chosen value.
				if (radioButton != null && radioButton is OptionRadioBox)
				{
					OptionRadioBox rb = (OptionRadioBox)radioButton;
					if (rb.ModifyParentsLabel)
						m_currentPage.Label = radioButton.Text;
					else if (rb.ModifyParentsText)
						m_currentPage.Text = radioButton.Text;
				}
				return OnPageChanged(pg, m_currentPage, true);
			}
			return false;
		}

		/// <summary>
		/// Raises the cancellable OptionPageChanging event, and forward moves also require
		/// Select(newPage) to succeed. The old form stops scrolling, auto scrollers are hidden and
		/// the view refreshed before m_externForm is taken from the new page. With a positive delay
		/// it animates, using AnimateOptionPage when no form is involved on either side; otherwise
		/// it swaps at once, hides the old form and repaints.
		/// </summary>
		protected bool OnPageChanged(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
		{
			UIOptionActionEventArgs e = new UIOptionActionEventArgs(newPage);
			OnOptionPageChanging(e);
			if (!e.Cancel)
			{
				UIBaseForm oldForm = m_externForm;
				if (!bBackDirection && Select(newPage) == false)
					return false;
				if (oldForm != null)
					oldForm.StopScroll();
				HideAutoScrollers();
				this.Refresh();
				m_externForm = (newPage != null) ? newPage.GetForm(this) : null;
				if (m_animationDelay > 0)
				{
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

        /// <summary>
        /// Vertical is the constructor's value, so only other bounce modes are written out.
        /// </summary>
        protected override bool ShouldSerializeBounceMode()
        {
            return !(BounceMode == BounceMode.Vertical);
        }

		/// <summary>
		/// Animates a switch involving a form. The target rectangle is the parent's content area
		/// when fitting to the parent (by default when this view does not touch-scroll), otherwise
		/// this view's bounds trimmed to the parent's area, then clipped to the container. The
		/// source scene is saved, pages changed, the form swapped in, and the destination scene
		/// animated with a push left forward or push right back.
		/// </summary>
		private void AnimateForm(UIBaseForm oldForm, OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
		{
			UIElementControl ec = ElementContainer;
			UIControl parent = Parent;
			bool parentArealocation = false;

			if (ec == null)
				return;

			Rectangle mb = ec.ElementBounds(this);
			if (parent != null)
			{
				// decide whether we want to fit entire form to this's parent size, or just no larger than parent
				if (m_formAreaType == FormLocationType.Default)
					parentArealocation = this.TouchScrollDirection == ScrollDirection.None;
				else
					parentArealocation = m_formAreaType == FormLocationType.FitFormToParentsArea;

				if (parentArealocation == true)
					mb = ec.ElementContent(parent);
				else
				{
					Size viewSize = mb.Size;
					Size areaSize = parent.GetElementArea(this).Size;
					if (viewSize.Width > areaSize.Width || viewSize.Height > areaSize.Height)
					{
						if (viewSize.Width > areaSize.Width)
							mb.Width = areaSize.Width;
						if (viewSize.Height > areaSize.Height)
							mb.Height = areaSize.Height;
					}
				}
			}
			mb.Intersect(new Rectangle(0, 0, ec.Width, ec.Height));
			
			Rectangle mbRect = (parent != null) ? parent.ContentFromContainer(mb) : mb;
			ElementAnimationHelper animHelper = (parent != null) ? new ElementAnimationHelper(parent, mbRect) : new ElementAnimationHelper(this);

			using (animHelper)
			{
                bool bAnimated = false;
				// Going forward into a form, m_externForm is cleared while the source scene is
				// saved so DrawElement paints the option list rather than the new form, then
				// restored.
				if (m_externForm != null && !bBackDirection)
				{
					UIBaseForm actualForm = m_externForm;
					m_externForm = null;
					animHelper.SaveBufferAsSourceScene();
					m_externForm = actualForm;
				}
				else
					animHelper.SaveBufferAsSourceScene();

				DoPageChange(newPage, oldPage, bBackDirection);

				// Painting stays locked while children are swapped and is unlocked before the
				// destination scene is saved.
				ec.PaintLocked = true;
				if (parent != null)
				{
					if (parent is UIPagePanel)
					{
						SetFormForPagePanel(oldForm, mb, parentArealocation);
						bAnimated = true;
					}
					else if (parent is UIPanel)
					{
						SetFormForPanel(oldForm, mb, parentArealocation);
						bAnimated = true;
					}
				}
				// With no parent, or a parent that is neither UIPagePanel nor UIPanel, the form is
				// placed and shown in the container directly.
				if (!bAnimated)
				{
					if (m_externForm != null)
					{
						Visible = false;
						ResetScrollPosition();
						if (m_externForm.ElementContainer == null)
							m_externForm.SetContainer(ec, null);
						if (parentArealocation == true)
						{
							m_externForm.Layout = new ElementLayout(mb);
							m_externForm.GridLocation = new GridLocation(0,0,100,100);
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
				ec.PaintLocked = false;
				animHelper.SaveBufferAsDestinationScene();
				// If the animation does not run, the view is simply invalidated.
				if (!animHelper.DoAnimation(bBackDirection ? (IAnimationEffect)new PushRightAnimationEffect() : new PushLeftAnimationEffect(), m_animationDelay, new PositiveCubicFunc()))
					Invalidate();
			}
		}

		/// <summary>
		/// In a page panel the form takes this view's slot in Children, keeping the order, and the
		/// view takes the old form's slot on the way back; the panel rearranges after each swap.
		/// </summary>
		private void SetFormForPagePanel(UIBaseForm oldForm, Rectangle bounds, bool bParentArea)
		{
			UIElementControl ec = ElementContainer;
			UIPagePanel pp = (UIPagePanel)Parent;
			if (m_externForm != null)
			{
				int index = pp.Children.IndexOf(this);
				if (index >= 0)
				{
					pp.Children[index] = m_externForm;
					m_externForm.SetContainer(ec, pp);
				}
				ResetScrollPosition();
				m_externForm.Layout = ElementLayout.Empty;
				m_externForm.Visible = true;
				m_externForm.Focus();
				pp.Rearrange();
			}
			if (oldForm != null)
			{
				int index = pp.Children.IndexOf(oldForm);
				if (index >= 0)
					pp.Children[index] = this;
				oldForm.Visible = false;
				pp.Rearrange();
			}
		}

		/// <summary>
		/// In a plain panel the form is added as an extra child while this view is hidden, and on
		/// return the old form is removed and the view shown. The form fills the given area from
		/// the origin or copies this view's layout and grid location.
		/// </summary>
		private void SetFormForPanel(UIBaseForm oldForm, Rectangle bounds, bool bParentArea)
		{
			UIElementControl ec = ElementContainer;
			UIPanel cp = (UIPanel)Parent;
			if (m_externForm != null)
			{
				int index = cp.Children.IndexOf(m_externForm);
				if (index < 0)
					cp.Children.Add(m_externForm);
				Visible = false;
				ResetScrollPosition();
				if (m_externForm.ElementContainer == null)
					m_externForm.SetContainer(ec, null);
				if (bParentArea == true)
				{
					m_externForm.Layout = new ElementLayout(new Rectangle(0, 0, bounds.Width, bounds.Height));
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
				cp.Children.Remove(oldForm);
				oldForm.Visible = false;
				Visible = true;
			}
		}

		/// <summary>
		/// Animates a page swap that stays inside this view, with no form on either side.
		/// </summary>
		private void AnimateOptionPage(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
		{
			using (var animHelper = new ElementAnimationHelper(this))
			{
				animHelper.SaveBufferAsSourceScene();
				DoPageChange(newPage, oldPage, bBackDirection);
				animHelper.SaveBufferAsDestinationScene();
				if (!animHelper.DoAnimation(bBackDirection ? (IAnimationEffect)new PushRightAnimationEffect() : new PushLeftAnimationEffect(), m_animationDelay, new PositiveCubicFunc()))
					Invalidate();
			}
		}

		/// <summary>
		/// Switches m_currentPage (null for home) and relayouts with painting locked. Scroll state
		/// is kept on this view, or on a parent UIScrollView that is not a UIPagePanel when this
		/// view neither touch-scrolls nor stretches vertically.
		/// </summary>
		private void DoPageChange(OptionBasePage newPage, OptionBasePage oldPage, bool bBackDirection)
		{
			UIScrollView scrollView = this;
			if (TouchScrollDirection == ScrollDirection.None && VerticalAlignment != VAlignment.Stretch && Parent is UIScrollView && !(Parent is UIPagePanel))
				scrollView = (UIScrollView)Parent;

			Point pt = scrollView.ScrollPosition;
			
			// do not refresh this control until the layout is updated
			ElementContainer.PaintLocked = true;

			m_currentPage = (newPage == m_homePage) ? null : newPage;

			DoLayoutUpdate();

			// Going back, the page just left becomes the selected row without raising selection
			// events, and the new page's saved scroll position is restored.
			if (bBackDirection)
			{
				m_selectedItem = oldPage;
				if (newPage.m_scrollView != null)
					newPage.m_scrollView.ScrollPosition = newPage.m_lastScrollPos;
			}
			else if (!bBackDirection && m_currentPage != null)
			{
				// Going forward, the old page remembers the scroll view and offset, becomes the
				// new page's parent, the selection is cleared and scrolling resets to the top.
				oldPage.m_scrollView = scrollView;
				oldPage.m_lastScrollPos = pt;
				m_selectedItem = null;
				m_currentPage.m_parent = oldPage;
				scrollView.ResetScrollPosition();
			}

			ElementContainer.PaintLocked = false;
		}

		/// <summary>
		/// Creates the root collection and the home page that wraps it on first access. While a
		/// subpage that is an OptionPage is shown, its sections are returned instead, so layout,
		/// painting and hit-testing act only on the visible page.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OptionSectionCollection Sections
		{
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

		/// <summary>
		/// True when the page now shown has at least one section.
		/// </summary>
		internal bool IsValid
		{
			get
			{
				return Sections.Count > 0;
			}
		}

		/// <summary>
		/// Adding or removing items or sections relayouts the whole view.
		/// </summary>
		protected internal virtual void OnItemAdded(UIOptionItemEventArgs e)
		{
			UpdateLayout();
		}

		protected internal virtual void OnItemRemoved(UIOptionItemEventArgs e)
		{
			UpdateLayout();
		}

		protected internal virtual void OnSectionAdded(UIOptionSectionEventArgs e)
		{
			UpdateLayout();
		}

		protected internal virtual void OnSectionRemoved(UIOptionSectionEventArgs e)
		{
			UpdateLayout();
		}
		#region Fields

		/// <summary>
		/// Three slots indexed by Template: header, normal row, selected row.
		/// </summary>
		private TemplateList m_templates = new TemplateList(3);
		private FormLocationType m_formAreaType = FormLocationType.Default;

		private OptionLabelType m_optionRowType = OptionLabelType.OnlyText;
		/// <summary>
		/// Holds only the ShowIcon and ShowHeader bits used by ShowIcons and ShowSectionTitles.
		/// </summary>
		private InternalOptionItemFlags m_optionTableFlags;
		
		ImageListEx m_imageList = null;
		/// <summary>
		/// Created by ImageTransparentColor and released in Dispose.
		/// </summary>
		internal ImageAttributes m_imageAttributes = null;
		Color m_imageTransparentColor = Color.Transparent;
		int m_animationDelay = 300;

		/// <summary>
		/// Starts unscaled; ScaleElement rescales it together with the icon area width.
		/// </summary>
		int m_rowHeight = 37;
		int m_iconAreaWidth = -1;
		/// <summary>
		/// Set during OnLayoutUpdated; zero means no row needs an icon column.
		/// </summary>
		int m_iconWidth = 0;
		/// <summary>
		/// Width of the last measuring pass, possibly narrowed by the scrollbar; 0 forces
		/// remeasurement.
		/// </summary>
		internal int m_rowWidth = 0;

		OptionLabel m_selectedItem = null;

		/// <summary>
		/// A null m_currentPage means the home page is shown; m_homePage wraps the root sections.
		/// </summary>
		OptionBasePage m_currentPage = null, m_homePage = null;
		/// <summary>
		/// Form of the current page; while set it takes over drawing, mouse and keyboard input.
		/// </summary>
		UIBaseForm m_externForm = null;

		/// <summary>
		/// Right-hand control of the selected row, refocused when a touch scroll ends.
		/// </summary>
		UIElement m_selectedElement = null;
		OptionSectionCollection m_sections = null;

		#endregion

		#region  Design Time Support

		/// <summary>
		/// Sets the default look: view text from the OptionText font, a header with top padding and
		/// a Transparent text color, rows from the control background color, and the selected row
		/// from the focus colors.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors c = style.DefaultColors;
			Color backColor = c.Control;

			p.SetText(style.DefaultFonts.OptionText, c.Text);
			UIAppearance.SetForeColor(ref p.Disabled, c.DisabledText);

			UIStyle templateStyle;
			if ((templateStyle = style.AddElementStyle("HeaderTemplate")) != null)
			{
				templateStyle.m_padding = new Thickness(0, 5, 0, 0);
				templateStyle.UIBaseAppearance.SetText(style.DefaultFonts.Control, Color.Transparent);
			}

			if (((templateStyle = style.AddElementStyle("RowTemplate")) != null))
			{
				UIOptionRow.SetDefaultAppearance(templateStyle, backColor, Colors.GetColor(-80, backColor), Color.Transparent, Colors.GetColor(64, c.Text));
			}

			if ((templateStyle = style.AddElementStyle("SelectedRowTemplate")) != null)
			{
				Color border;
				Color backgrounGradient;
				Color borderGradient;
				Color foreGradient;

				backColor = c.FocusedBkgnd;
				// A fully transparent focus background falls back to colors derived from the
				// control color through Colors.GetColor offsets.
				if (backColor.A == 0)
				{
					backColor = c.Control;
					border = Colors.GetColor(-80, backColor);
					backgrounGradient = Colors.GetColor(80, backColor);
					borderGradient = Colors.GetColor(-32, backColor);
					foreGradient = Colors.GetColor(64, backgrounGradient);
					UIOptionRow.SetDefaultAppearance(templateStyle, border, borderGradient, backgrounGradient, foreGradient);
				}
				else
					UIOptionRow.SetDefaultAppearance(templateStyle, backColor, c.FocusedBorder, c.FocusedText, Colors.GetColor(64, c.Text));
			}
		}
		#endregion
	}
}
