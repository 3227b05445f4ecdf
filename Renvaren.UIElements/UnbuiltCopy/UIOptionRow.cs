/*
 * Measures and paints the rows of an option list. A single UIOptionRow is re-bound to each
 * OptionLabel item in turn, so there is no separate element per item. MeasureAutoHeight sizes an
 * item and DrawRow paints it; both set the icon flag and m_row, then pick one of six Draw* layout
 * routines. Each routine has a measuring mode that returns a height and a drawing mode whose
 * return value is ignored. Measured label width and heights are cached on the OptionLabel itself
 * and discarded while the item carries RebuildControl. Fonts, brushes and the text-visibility flag
 * are scratch fields that MeasureAutoHeight or OnPaint must fill before a Draw* routine reads
 * them, and DrawRow then uses the rectangles OnPaint left behind to place the item's right-hand
 * control.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using Renvaren.Controls.CommonControls;
using Renvaren.Drawing;
using Renvaren.UIElements.Internals;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	[DesignTimeVisible(false)]
	public class UIOptionRow : UIControl
	{
		/// <summary>
		/// Scaled once when the type is initialised and shared by every instance, so setting
		/// LabelXOffset on one row changes the indent of the secondary line for all rows.
		/// </summary>
		private static int m_labelXOffset = Constants.DPIScaleX(6);
		/// <summary>
		/// Gap after a label cell; DrawLabelAndText leaves twice this between the label's right
		/// edge and the text.
		/// </summary>
		private static int m_LabelMargin = Constants.DPIScaleX(3);
		/// <summary>
		/// Vertical inset above and below text, and also the gap kept beside a non-focusable right
		/// control.
		/// </summary>
		private static int m_hOffset = Constants.DPIScaleX(2);
		/// <summary>
		/// Label colour used when no style supplies one; it is also what ResetLabelForeColor
		/// restores.
		/// </summary>
		internal static Color DefaultDescriptionColor = Color.FromArgb(120, 120, 120);

		/// <summary>
		/// Owned brush for the label colour, created on the first paint with a visible label colour
		/// and recoloured on later paints.
		/// </summary>
		private SolidBrush m_labelForeBrush;
		/// <summary>
		/// Either the UIText shared from the style (bLabelFromStyle true) or this row's private
		/// copy; see PrivateLabelText for when a copy is made.
		/// </summary>
		private UIText m_labelText;
		private SolidBrush m_AlternateRowBrush;
		private SolidBrush m_topBorder;
		private SolidBrush m_bottomBorder;
		/// <summary>
		/// Only the ShowIcon bit is used here, and it is rewritten on every MeasureAutoHeight and
		/// DrawRow call.
		/// </summary>
		private InternalOptionItemFlags m_flags;
		/// <summary>
		/// False when a focusable right control occupies the cell; only the main text checks it,
		/// labels are still drawn.
		/// </summary>
		private bool m_bShowText;
		/// <summary>
		/// These brushes and fonts are per-call scratch state: OnPaint, or MeasureAutoHeight for
		/// the fonts, fills them before a Draw* routine reads them.
		/// </summary>
		private Brush m_textBrush;
		private Brush m_labelBrush;
		private Brush m_shadowBrush;
		private Brush m_shadowLabelBrush;
		private Font m_textFont;
		private Font m_labelFont;
		/// <summary>
		/// The item currently being measured or drawn; each MeasureAutoHeight and DrawRow call
		/// replaces it.
		/// </summary>
		private OptionLabel m_row = OptionLabel.Empty;
		private bool bLabelFromStyle = true;
		private Color m_AlternateRowColor = Color.Transparent;
		/// <summary>
		/// -1 means unset. DrawRow puts the row height here so icons are centred vertically, and a
		/// positive width replaces the computed icon column width.
		/// </summary>
		internal Size m_iconAreaSize = new Size(-1, -1);
		/// <summary>
		/// Layout used by OnPaint, resolved in DrawRow from the item, or from the caller's type
		/// when the item says Inherit.
		/// </summary>
		private OptionLabelType m_optionLabelType = OptionLabelType.OnlyText;
		/// <summary>
		/// Set by OnPaint and narrowed by the Draw* routines through ref; DrawRow reads both
		/// afterwards to place the right control.
		/// </summary>
		private Rectangle m_TitleRect = Rectangle.Empty;
		private Rectangle m_ClientRect = Rectangle.Empty;

		/// <summary>
		/// Passes no style and, unlike the internal constructor, does not set ShowIcon; DrawRow and
		/// MeasureAutoHeight set that bit per call anyway.
		/// </summary>
		public UIOptionRow() : base((Themes.UIStyle)null, null)
		{
		}
		internal UIOptionRow(Themes.UIStyle style, string name) : base(style, name)
		{
			this.m_flags |= InternalOptionItemFlags.ShowIcon;
			SetFlags(ElementInternalFlags.ClipContent);
		}
		
		/// <summary>
		/// A private label copy only loses its reference here, while a style-shared UIText is left
		/// as is; brushes this row created are disposed and nulled so a second Dispose releases
		/// nothing twice.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_labelText != null && !bLabelFromStyle)
				m_labelText = null;
			if (m_labelForeBrush != null)
			{
				m_labelForeBrush.Dispose();
				m_labelForeBrush = null;
			}
			if (m_AlternateRowBrush != null)
			{
				m_AlternateRowBrush.Dispose();
				m_AlternateRowBrush = null;
			}
			if (m_topBorder != null)
			{
				m_topBorder.Dispose();
				m_topBorder = null;
			}
			if (m_bottomBorder != null)
			{
				m_bottomBorder.Dispose();
				m_bottomBorder = null;
			}                        
			base.Dispose (disposing);
		}
		
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(220, 40);
			}
		}
		
		public override object DataContext
		{
			get { return m_row; }
			// Null is accepted and leaves m_row unchanged, while any non-OptionLabel value throws
			// before the base value is touched.
			set
			{
				if (value != null)
				{
					if (!(value is OptionLabel))
						throw new ArgumentException("Data source must be OptionLabel type");
					m_row = (OptionLabel)value;
				}
				base.DataContext = value;
			}
		}
		
		public OptionLabel OptionLabel
		{
			get { return m_row; }
			// Unlike Text and SubTitle, which write into the current item without repainting,
			// replacing the whole item invalidates.
			set 
			{
				m_row = value; 
				Invalidate();
			}
		}
	
		protected UIText LabelText
		{
			// Creates a private UIText only when none exists; a style-supplied one is returned
			// shared, because reading must not break its link to the style.
			get
			{
				if (m_labelText == null)
					PrivateLabelText();
				return m_labelText;
			}
		}

		/// <summary>
		/// Adopts the style's UIText without copying, so it stays shared until a setter forces a
		/// private clone.
		/// </summary>
		internal void SetStyleLabelText(UIText value)
		{
			if (!bLabelFromStyle)
				m_labelText = null;
			bLabelFromStyle = true;
			m_labelText = value;
		}

		/// <summary>
		/// Copy-on-write: every setter goes through here so it never edits the style's shared
		/// UIText. Example: after SetStyleLabelText(s), setting LabelForeColor clones s once,
		/// clears bLabelFromStyle and changes only the clone.
		/// </summary>
		private UIText PrivateLabelText()
		{
			if (m_labelText == null)
			{
				m_labelText = new UIText();
				bLabelFromStyle = false;
			}
			else if (bLabelFromStyle)
			{
				m_labelText = m_labelText.Clone();
				bLabelFromStyle = false;
			}
			return m_labelText;
		}

		public Font LabelFont
		{
			get
			{
				return LabelText.Font;
			}
			set
			{
				PrivateLabelText().Font = value;
				// Zeroing the view's cached row width makes it measure rows again with the new
				// font.
				if (this.Parent != null && this.Parent is UIOptionView)
				{
					((UIOptionView)this.Parent).m_rowWidth = 0;
					UpdateLayout();
				}			
			}
		}
		/// <summary>
		/// Serialised only when the font differs from the LabelText style's font, or, without such
		/// a style, whenever any font is set.
		/// </summary>
		protected internal virtual bool ShouldSerializeLabelFont()
		{
			Themes.UITextStyle style = this.StyleValue("LabelText") as Renvaren.UIElements.Themes.UITextStyle;
			if (style != null)
				return LabelText.Font != style.Text.Font;
			else
				return LabelText.Font != null;
		}
		public virtual void ResetLabelFont()
		{
			PrivateLabelText().ResetFont();
		}

		public Color LabelForeColor
		{
			get
			{
				return LabelText.ForeColor;
			}
			set
			{
				PrivateLabelText().ForeColor = value;
			}
		}
		protected internal virtual bool ShouldSerializeLabelForeColor()
		{
			Themes.UITextStyle style = this.StyleValue("LabelText") as Renvaren.UIElements.Themes.UITextStyle;
			if (style != null)
				return LabelText.ForeColor != style.Text.ForeColor;
			else
				return LabelText.ForeColor != DefaultDescriptionColor;
		}
		/// <summary>
		/// Restores the fixed default colour, not the style's, so ShouldSerializeLabelForeColor can
		/// still report true afterwards when a style defines another colour.
		/// </summary>
		public virtual void ResetLabelForeColor()
		{
			PrivateLabelText().ForeColor = DefaultDescriptionColor;
		}
		
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{			
			get { return m_row.Text; }
			set
			{
				m_row.Text = value;
			}
		}

		public string SubTitle
		{
			get { return m_row.Label; }
			set
			{
				m_row.Label = value;
			}
		}

		public Color AlternateRowColor
		{
			get
			{
				return m_AlternateRowColor;
			}
			set
			{
				if (m_AlternateRowColor != value)
				{
					// Cached background objects and the old brush are dropped so the next DrawRow
					// builds a brush in the new colour.
					this.ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
					m_AlternateRowColor = value;
					if (m_AlternateRowBrush != null)
					{
						m_AlternateRowBrush.Dispose();
						m_AlternateRowBrush = null;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The backing field is static, so this changes the offset for every UIOptionRow.
		/// </summary>
		public int LabelXOffset
		{
			get { return m_labelXOffset; }
			set { m_labelXOffset = value; }
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
			// Same invalidation as the LabelFont setter, but here the parent is asked to update
			// its layout.
			if (this.Parent != null && this.Parent is UIOptionView)
			{
				((UIOptionView)this.Parent).m_rowWidth = 0;
				this.Parent.UpdateLayout();
			}			
		}

		/// <summary>
		/// Narrows textRect for whatever sits on the right and reports whether the main text may be
		/// drawn. A visible non-focusable control takes its laid-out width plus m_hOffset; for
		/// example, a 24-wide control in a 200-wide rect with an offset of 2 leaves 174. A
		/// focusable control returns false and leaves the rect whole, and without a visible control
		/// an OptionBasePage's arrow bitmap takes its width plus 10 scaled pixels.
		/// </summary>
		private bool CorrectTextRect(ref Rectangle textRect)
		{
			UIElement control = m_row.RightControl;
			if (control != null && control.ElementIsVisible)
			{
				if (!control.IsFocusable)
				{
					Rectangle r = control.Layout.GetBounds(textRect);
					textRect.Width -= r.Width + m_hOffset;
				}
				else
					return false; //whole cell is used by focusable control - don't draw text or labels at all
			}
			else if (m_row is OptionBasePage && ((OptionBasePage)m_row).ArrowBitmap != null)
				textRect.Width -= ((OptionBasePage)m_row).ArrowBitmap.Width + Constants.DPIScaleX(10);
			return true;
		}

		/// <summary>
		/// Returns the full row height of item at the given width. It removes padding, borders and
		/// the icon column from the width, runs the chosen layout in measuring mode, raises the
		/// result to the icon height and then adds vertical padding and both borders. Example:
		/// layout 18, icon 32, vertical padding 4 and border 1 give 32 + 4 + 2 = 38.
		/// </summary>
		internal int MeasureAutoHeight(Graphics gx, OptionLabel item, Size availableSize, OptionLabelType type, bool bShowIcon)
		{
			if (bShowIcon)
				m_flags |= InternalOptionItemFlags.ShowIcon;
			else
				m_flags &= ~InternalOptionItemFlags.ShowIcon;
			// RebuildControl invalidates the item's cached sizes, so the layout routine below
			// measures them again.
			if ((item.m_flags & InternalOptionItemFlags.RebuildControl) != 0)
				item.m_labelWidth = item.m_labelHeight = item.m_textHeight = 0;
			int borderOffset = BorderOffset;
			int iconH = 0;
			int h = 0;
			int textOffset = Padding.Vertical + 2 * borderOffset;
			availableSize.Width -= (Padding.Horizontal + 2 * borderOffset);
			// Binding the item first lets GetImageRects, CorrectTextRect and the layout routines
			// read it through m_row.
			m_row = item;
			string text = m_row.DisplayText, label = m_row.Label;
			if ((m_flags & InternalOptionItemFlags.ShowIcon) != 0) //Icons - item height should be adjusted because of large icon
			{
				Rectangle drawRect = new Rectangle(0, 0, availableSize.Width, availableSize.Height);
				Rectangle imageRect = Rectangle.Empty;
				// The icon column width comes off the text width, and the icon's drawn height
				// becomes the floor for the row height.
				availableSize.Width -= GetImageRects(ref drawRect, ref imageRect);
				iconH = imageRect.Height;
			}
			// Empty strings become null so the layout routines treat them as absent and skip
			// measuring them.
			if (string.IsNullOrEmpty(label))
				label = null;
			if (string.IsNullOrEmpty(text))
				text = null;
			// The fonts must be set before the layout routine reads them; the label falls back to
			// the row font.
			m_textFont = this.Font;
			m_labelFont = LabelText.Font != null ? LabelText.Font : m_textFont;
			Rectangle textRect = new Rectangle(0, 0, availableSize.Width, availableSize.Height);
			m_bShowText = CorrectTextRect(ref textRect);

			if (type == OptionLabelType.LabelAndText)
				h = DrawLabelAndText(gx, text, label, ref textRect, true);
			else if (type == OptionLabelType.LeftTextAndRightLabel)
				h = DrawLeftTextAndRightLabel(gx, text, label, ref textRect, true);
			else if (type == OptionLabelType.LeftLabelAndRightText)
				h = DrawLeftLabelAndRightText(gx, text, label, ref textRect, true);
			else if (type == OptionLabelType.TextUnderLabel)
				h = DrawTextUnderLabel(gx, text, label, ref textRect, true);
			else if (type == OptionLabelType.LabelUnderText)
				h = DrawLabelUnderText(gx, text, label, ref textRect, true);
			else
				h = DrawDefaultText(gx, text, label, ref textRect, true);

			if (h < iconH)
				h = iconH; //make sure the row has at least icon height 
			h += textOffset;
			return h;
		}

		/// <summary>
		/// Returns the horizontal space the icon column takes, which is 0 when icons are off or no
		/// image has width. When the image has height, it sets drawRect to the destination and
		/// imgRect to the source area. If the parent view's image list has images, its first image
		/// sets the size for every row; otherwise the row's own Icon does.
		/// </summary>
		private int GetImageRects(ref Rectangle drawRect, ref Rectangle imgRect)
		{
			if ((m_flags & InternalOptionItemFlags.ShowIcon) == 0)
				return 0;
			Size imageSize = Size.Empty;
			bool bFromImageList = false;
			UIOptionView optionView = this.Parent as UIOptionView;
            if (optionView != null)
            {
				ImageListEx imgs = optionView.ImageList;
				if (imgs != null && imgs.Images.Count > 0)
				{
					imageSize = imgs.Images[0].Size;
					bFromImageList = true;
				}
			}
			if (!bFromImageList)
			{
				Image image = m_row.Icon;
				if (image != null)
					imageSize = image.Size;
			}
			if (imageSize.Width <= 0)
				return 0;
			int ret = imageSize.Width;
			int imgW = 0;
			if (imageSize.Height > 0)
			{
				// Cell height is the row height DrawRow stored or, while unset, the image width,
				// giving a square cell.
				int imgAreaW = ret, imgAreaH = m_iconAreaSize.Height <= 0 ? ret : m_iconAreaSize.Height; //size of cell filled with icon
				int areaX = drawRect.Left, areaY = drawRect.Top;
				int imgY = imageSize.Height, imgX = 0;
				int imgAreaY = 0, imgAreaX = 0;
				imgW = imageSize.Width;

				// A taller image is cropped around its centre: a 48-high image in a 40 cell takes
				// source rows 4 to 43. A shorter one is centred instead, so 32 in 40 moves the
				// destination down 4.
				if (imgAreaH < imgY)
				{
					imgAreaY = (imgY - imgAreaH) / 2;
					imgY = imgAreaH;
				}
				else if (imgY < imgAreaH)
				{
					areaY += (imgAreaH - imgY) / 2;
				}
				if (imgAreaW < imgW)
				{
					imgAreaX = (imgW - imgAreaW) / 2;
					imgW = imgAreaW;
				}
				else if (imgW < imgAreaW)
				{
					areaX += (imgAreaW - imgW) / 2;
				}
				drawRect = new Rectangle(areaX, areaY, imgW, imgY);
				imgRect = new Rectangle(imgAreaX, imgAreaY, imgW, imgY);
			}
			// An explicit icon area width wins; otherwise the column is the image width plus 2
			// scaled pixels.
			if (m_iconAreaSize.Width > 0)
				return m_iconAreaSize.Width;
			else
				return ret + Constants.DPIScaleX(2);
		}
		/// <summary>
		/// Lays out two columns, a right-aligned label and a left-aligned text. The label column
		/// uses the section's LabelCellWidth when set, otherwise this label's width plus the
		/// margin. Example with margin 3 and textRect.X 0: a 60-wide label gives labelCellWidth 63,
		/// a label rect from 0 to 60 and text from x 66 to the right edge. Measuring returns the
		/// taller height plus 2*m_hOffset.
		/// </summary>
		private int DrawLabelAndText(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			Rectangle labelRect = textRect, tmpRect = textRect;
			OptionItemCollection parentCollection = m_row.ParentCollection;
			int labelCellWidth = 0;
			if (parentCollection != null && parentCollection.m_section != null)
				labelCellWidth = parentCollection.m_section.LabelCellWidth;
			if (labelCellWidth == 0 && labelText != null)
			{
				Size size = GraphicsEx.MeasureString(gx, labelText, m_labelFont, false);
				labelCellWidth = size.Width + m_LabelMargin;
			}
			labelRect.Width = labelCellWidth - m_LabelMargin;
			int delta = labelRect.Right + 2 * m_LabelMargin;
			// textRect is replaced through ref, so after OnPaint m_TitleRect is exactly the text
			// column DrawRow hands to an OptionTextBox control.
			textRect = new Rectangle(delta, tmpRect.Y + m_hOffset, tmpRect.Right - delta , tmpRect.Height - 2 * m_hOffset);

			if (!bMeasureH)
			{
				if (labelText != null)
					GraphicsEx.DrawAlignedString(gx, labelText, this.m_labelFont, m_labelBrush, m_shadowLabelBrush, labelRect, Alignment.Right, (m_row.WrapLabel ? 0 : DrawStringOptions.NoWrap));
				if (text != null && m_bShowText)
					GraphicsEx.DrawAlignedString(gx, text, this.m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.Left, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				return 0;
			}
			else
			{
				// Heights are cached on the item as short; an unwrapped line is measured from a
				// one-letter sample, or taken from the label style's font height when one is set.
				if (labelText != null && m_row.m_labelHeight == 0)
				{
					if (m_row.WrapLabel)
						m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, labelRect.Width).Height;
					else
						m_row.m_labelHeight = LabelText.Font != null ? (short)LabelText.FontHeight(this.ElementContainer) : (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
				}
				if (text != null && m_row.m_textHeight == 0)
				{
					if (m_row.WrapText)
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
					else
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
				}
				return 2*m_hOffset + (m_row.m_labelHeight < m_row.m_textHeight ? m_row.m_textHeight : m_row.m_labelHeight);
			}
		}
		 
		/// <summary>
		/// Puts the label on top at its own height and the text in the area below, indented by
		/// m_labelXOffset. Measuring returns label height plus text height with no inset, so a
		/// label of 14 and text of 16 give 30.
		/// </summary>
		private int DrawTextUnderLabel(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			Rectangle rLabel = textRect;
			int height = 0;

			if (labelText != null)
			{
				if (m_row.m_labelHeight == 0)
				{
					if (m_row.WrapLabel)
						m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, textRect.Width).Height;
					else
						m_row.m_labelHeight = LabelText.Font != null ? (short)LabelText.FontHeight(this.ElementContainer) : (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
				}
				height = m_row.m_labelHeight;
				rLabel.Height = height;
				textRect.Y += height;
				textRect.Height -= height;
			}
			textRect.X += m_labelXOffset;
			textRect.Width -= m_labelXOffset;
			if (!bMeasureH)
			{
				if (labelText != null)
					GraphicsEx.DrawAlignedString(gx, labelText, this.m_labelFont, m_labelBrush, m_shadowLabelBrush, rLabel, Alignment.BottomLeft, (m_row.WrapLabel ? 0 : DrawStringOptions.NoWrap));
				if (text != null && m_bShowText)
					GraphicsEx.DrawAlignedString(gx, text, this.m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.TopLeft, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				return 0;
			}
			else
			{
				if (text != null)
				{
					if (m_row.m_textHeight == 0)
					{
						if (m_row.WrapText)
							m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
						else
							m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
					}
					height += m_row.m_textHeight;
				}
				return height;
			}
		}

		/// <summary>
		/// Puts the text on top and the label below. With AutoHeight the text band is its measured
		/// height plus m_hOffset; otherwise it is three fifths of the rect. For example, 40 gives
		/// 24, and the label gets the remaining 16 plus m_hOffset, starting m_hOffset above the
		/// band's bottom so the two overlap.
		/// </summary>
		private int DrawLabelUnderText(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			Rectangle rLabel = textRect;
			int height = 0;

			if (text != null)
			{
				if (m_row.AutoHeight) //make UIText rectangle as small as possible to not influence text position for label
				{
					if (m_row.m_textHeight == 0)
					{
						if (m_row.WrapText)
							m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
						else
							m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
					}
					height = m_row.m_textHeight + m_hOffset;
				}
				else
				{
					height = textRect.Height * 3 / 5;
				}
			}
			int tmp = textRect.Height - height;	//label height
			textRect.Height = height;
			rLabel.Height = tmp + m_hOffset;
			rLabel.Y = textRect.Bottom - m_hOffset;

			rLabel.X += m_labelXOffset;
			rLabel.Width -= m_labelXOffset;
			if (!bMeasureH)
			{
				if (text != null && m_bShowText)
					GraphicsEx.DrawAlignedString(gx, text, this.m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.TopLeft, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				if (labelText != null)
					GraphicsEx.DrawAlignedString(gx, labelText, this.m_labelFont, m_labelBrush, m_shadowLabelBrush, rLabel, Alignment.BottomLeft, (m_row.WrapLabel ? 0 : DrawStringOptions.NoWrap));
				return 0;
			}
			else
			{
				int ret = height;
				// Measuring adds the label height below the text band; here an unwrapped label is
				// measured from the sample letter even when the label style has a font.
				if (labelText != null && m_row.m_labelHeight == 0)
				{
					if (m_row.WrapLabel)
						m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, rLabel.Width).Height;
					else
						m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
				}
				ret += m_row.m_labelHeight;
				return ret;
			}
		}

		/// <summary>
		/// Draws text only and ignores the label. Measuring uses the sample letter even when text
		/// is null, so an empty row still keeps one line of height plus 2*m_hOffset.
		/// </summary>
		private int DrawDefaultText(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			if (!bMeasureH)
			{
				textRect = new Rectangle(textRect.Left, textRect.Top + m_hOffset, textRect.Width, textRect.Height - 2 * m_hOffset);
				if (text != null && m_bShowText)
					GraphicsEx.DrawAlignedString(gx, text, this.m_textFont, m_textBrush, m_shadowBrush, textRect, this.TextAlignment, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				return 0;
			}
			else
			{
				if (m_row.m_textHeight == 0)
				{
					if (m_row.WrapText && text != null)
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
					else
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
				}
				return m_row.m_textHeight + 2 * m_hOffset;
			}
		}

		/// <summary>
		/// Draws the label right-aligned across the whole rect, then narrows the text rect by the
		/// label width plus margin and draws the text left-aligned. The label's width and height
		/// are measured once and cached together. Both modes return the taller cached height, so
		/// the row never shrinks below its label.
		/// </summary>
		private int DrawLeftTextAndRightLabel(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			if (m_row.m_labelWidth == 0)
			{
				Size labelSize = Size.Empty;
				if (labelText != null)
				{
					if (m_row.WrapLabel)
						labelSize = GraphicsEx.MeasureString(gx, labelText, m_labelFont, textRect.Width);
					else
						labelSize = GraphicsEx.MeasureString(gx, labelText, m_labelFont, false);
				}
				m_row.m_labelWidth = (short)labelSize.Width;
				m_row.m_labelHeight = (short)labelSize.Height;
			}
			if (labelText != null && !bMeasureH)
			{
				GraphicsEx.DrawAlignedString(gx, labelText, this.m_labelFont, m_labelBrush, m_shadowLabelBrush, textRect, Alignment.Right, (m_row.WrapLabel ? 0 : DrawStringOptions.NoWrap));
			}
			if (text != null)
			{
				textRect.Width -= m_row.m_labelWidth + m_LabelMargin;
				if (!bMeasureH)
				{
					if (m_bShowText)
						GraphicsEx.DrawAlignedString(gx, text, this.m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.Left, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				}
				else if (m_row.m_textHeight == 0)
				{
					if (m_row.WrapText)
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
					else
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
				}
			}
			// This shrunk rect is what OnPaint leaves in m_TitleRect for DrawRow.
			textRect.Inflate(-m_hOffset, -m_hOffset);
			if (m_row.m_textHeight <= m_row.m_labelHeight) //make sure the row has at least label height 
				return m_row.m_labelHeight;
			else
				return m_row.m_textHeight;
		}

		/// <summary>
		/// Puts the label in a left cell of its measured width and the text right-aligned in the
		/// rest after the margin. This layout measures and draws the label with the row font and
		/// brushes and the text with the label font and brushes; an unwrapped label is measured
		/// with Int32.MaxValue width, i.e. on one line.
		/// </summary>
		private int DrawLeftLabelAndRightText(Graphics gx, string text, string labelText, ref Rectangle textRect, bool bMeasureH)
		{
			if (m_row.m_labelWidth == 0) //label width unknown
			{
				Size labelSize = Size.Empty;
				if (labelText != null)
					labelSize = GraphicsEx.MeasureString(gx, labelText, m_textFont, m_row.WrapLabel ? textRect.Width : Int32.MaxValue);
				m_row.m_labelWidth = (short)labelSize.Width;
				m_row.m_labelHeight = (short)labelSize.Height;
			}
			if (labelText != null)
			{
				Rectangle textCell2 = textRect;
				int tmp = m_row.m_labelWidth + m_LabelMargin;
				textCell2.Width = m_row.m_labelWidth;
				textRect.X += tmp;
				textRect.Width -= tmp;
				if (!bMeasureH)
				{
					GraphicsEx.DrawAlignedString(gx, labelText, this.m_textFont, m_textBrush, m_shadowBrush, textCell2, Alignment.Left, (m_row.WrapLabel ? 0 : DrawStringOptions.NoWrap));
				}
			}

			if (text != null)
			{
				if (!bMeasureH)
				{
					GraphicsEx.DrawAlignedString(gx, text, this.m_labelFont, m_labelBrush, m_shadowLabelBrush, textRect, Alignment.Right, (m_row.WrapText ? 0 : DrawStringOptions.NoWrap));
				}
				else if (m_row.m_textHeight == 0)
				{
					if (m_row.WrapText)
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_labelFont, textRect.Width).Height;
					else
						m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
				}
			}
			textRect.Inflate(-m_hOffset, -m_hOffset);
			if (m_row.m_textHeight <= m_row.m_labelHeight) //make sure the row has at least label height 
				return m_row.m_labelHeight;
			else
				return m_row.m_textHeight;
		}

		/// <summary>
		/// Paints the bound item into rect in a fixed order. It draws the icon and removes its
		/// column, then takes fonts and brushes from the current draw objects and narrows the rect
		/// for the right control. Last, it runs the layout resolved in DrawRow in drawing mode,
		/// leaving m_ClientRect and m_TitleRect behind.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Internals.DrawObjects localDO = this.ActualDrawObjects;
			string text = m_row.DisplayText;
			string label = m_row.Label;
			if ((m_row.m_flags & InternalOptionItemFlags.RebuildControl) != 0)
				m_row.m_labelWidth = m_row.m_labelHeight = m_row.m_textHeight = 0;

			if ((m_flags & InternalOptionItemFlags.ShowIcon) != 0)
			{
				Rectangle drawRect = rect, imageRect = Rectangle.Empty;
				int imageWidth;
				if ((imageWidth = GetImageRects(ref drawRect, ref imageRect)) > 0)
				{
					if (imageRect.Width > 0)
					{
						ImageAttributes imgAttr = null;
						UIOptionView optionView = this.Parent as UIOptionView;
						Image img = m_row.Icon;
						int imgIndex = m_row.ImageIndex;
						// A row's own Icon takes priority; otherwise ImageIndex picks from the
						// view's list, drawn with the view's image attributes. An index past the
						// list draws nothing, but the column is still reserved.
						if (img == null && imgIndex >= 0 && optionView != null)
						{
							Renvaren.Controls.ImageListEx imgs = ((UIOptionView)this.Parent).ImageList;
							if (imgs != null)
							{
								imgAttr = optionView.m_imageAttributes;
								if (imgIndex < imgs.Images.Count)
									img = imgs.Images[imgIndex];
							}
						}
						if (img != null)
							GraphicsEx.DrawImageEx(e.Graphics, img, drawRect, imageRect.Left, imageRect.Top, imageRect.Width, imageRect.Height, imgAttr);
					}
					// The column is removed even when no image was drawn, so text starts at the
					// same x in every row.
					rect.X += imageWidth;
					rect.Width -= imageWidth;
				}
			}
			if (string.IsNullOrEmpty(text))
				text = null;
			m_ClientRect = rect;
			m_TitleRect = rect;
			m_textFont = localDO.Font;
			m_textBrush = localDO.ForeBrush;
			m_shadowBrush = localDO.ShadowForeBrush;
			if (string.IsNullOrEmpty(label))
				label = null;
			m_labelFont = LabelText.Font != null ? LabelText.Font : m_textFont;
			// The LabelText read above ensures m_labelText is set. A fully transparent label
			// colour means the text brush is reused; otherwise the owned brush is recoloured
			// rather than allocated on each paint.
			if (m_labelText.ForeColor.A == 0)
				m_labelBrush = m_textBrush;
			else
			{
				if (m_labelForeBrush == null)
					m_labelForeBrush = new SolidBrush(m_labelText.ForeColor);
				else
					m_labelForeBrush.Color = m_labelText.ForeColor;
				m_labelBrush = m_labelForeBrush;
			}
			m_bShowText = CorrectTextRect(ref m_TitleRect);
			if (m_optionLabelType == OptionLabelType.LabelAndText)
				DrawLabelAndText(e.Graphics, text, label, ref m_TitleRect, false);
			else if (m_optionLabelType == OptionLabelType.LeftTextAndRightLabel)
				DrawLeftTextAndRightLabel(e.Graphics, text, label, ref m_TitleRect, false);
			else if (m_optionLabelType == OptionLabelType.LeftLabelAndRightText)
				DrawLeftLabelAndRightText(e.Graphics, text, label, ref m_TitleRect, false);
			else if (m_optionLabelType == OptionLabelType.TextUnderLabel)
				DrawTextUnderLabel(e.Graphics, text, label, ref m_TitleRect, false);
			else if (m_optionLabelType == OptionLabelType.LabelUnderText)
				DrawLabelUnderText(e.Graphics, text, label, ref m_TitleRect, false);
			else
				DrawDefaultText(e.Graphics, text, label, ref m_TitleRect, false);
		}

		/// <summary>
		/// Paints item at pos, offset down by item.m_position, using this shared element. The order
		/// matters. Flags, item, layout and icon height must be set before DrawElement paints, and
		/// the rectangles that paint leaves then place the right control. The background is
		/// restored after DrawRightControl, and the borders come last.
		/// </summary>
		internal void DrawRow(UIPaintEventArgs e, OptionLabel item, OptionLabelType type, Point pos, Size itemSize, bool bShowIcon, bool bOddRow)
		{
			if (bShowIcon)
				m_flags |= InternalOptionItemFlags.ShowIcon;
			else
				m_flags &= ~InternalOptionItemFlags.ShowIcon;
			m_row = item;
			m_layout = ElementLayout.Empty;
			Color oldBackColor = Color.Empty;
			SolidBrush oldBackBrush = null;
			bool bRestoreBackColor = false;
			m_iconAreaSize.Height = itemSize.Height;
			m_optionLabelType = item.OptionLabelType;
			if (m_optionLabelType == OptionLabelType.Inherit)
				m_optionLabelType = type;
			// Odd rows swap in the alternate colour only when it is visible and differs from the
			// normal background; the old colour and brush are kept so they can be put back
			// afterwards.
			if (bOddRow && m_AlternateRowColor != Color.Transparent && m_AlternateRowColor != this.ActualDrawObjects.BackColor)
			{
				bRestoreBackColor = true;
				if (m_AlternateRowBrush == null)
					m_AlternateRowBrush = new SolidBrush(m_AlternateRowColor);
				oldBackColor = this.ActualDrawObjects.BackColor;
				oldBackBrush = this.ActualDrawObjects.FillBrush;
				this.ActualDrawObjects.SetTempBackColor(m_AlternateRowColor, m_AlternateRowBrush);
			}
			this.SetPosition(new Point(pos.X, pos.Y + item.m_position), itemSize);
			this.DrawElement(e, Bounds.Location);
			UIElement rightControl = item.ControlToRecalculate;
			Point absPos = Bounds.Location;
			// Bounds are made relative to the row's left edge horizontally and to item.m_position
			// plus the offset inside the row vertically. An OptionTextBox gets the narrowed text
			// rect and other items the full area after the icon. Clearing RebuildControl stops
			// later paints from discarding the cached sizes again.
			if (rightControl != null)
			{
				if (item is OptionTextBox)
					rightControl.SetBounds(new Rectangle(m_TitleRect.X - absPos.X, item.m_position + (m_TitleRect.Y - absPos.Y), m_TitleRect.Width, m_TitleRect.Height));
				else
					rightControl.SetBounds(new Rectangle(m_ClientRect.X - absPos.X, item.m_position + (m_ClientRect.Y - absPos.Y), m_ClientRect.Width, m_ClientRect.Height));
				item.m_flags &= ~InternalOptionItemFlags.RebuildControl;
			}
			m_row.DrawRightControl(e, m_ClientRect, pos);
			if (bRestoreBackColor)
				this.ActualDrawObjects.SetTempBackColor(oldBackColor, oldBackBrush);

			absPos.Y += item.m_position;
			// Each border is a one-pixel line, clipped to the paint region before it is filled.
			if (m_topBorder != null)
			{
				Rectangle rect = new Rectangle(absPos.X, absPos.Y, itemSize.Width, 1);
				rect.Intersect(e.Clip.Rectangle);
				e.Graphics.FillRectangle(m_topBorder, rect);
			}
			if (m_bottomBorder != null)
			{
				Rectangle rect = new Rectangle(absPos.X, absPos.Y + itemSize.Height - 1, itemSize.Width, 1);
				rect.Intersect(e.Clip.Rectangle);
				e.Graphics.FillRectangle(m_bottomBorder, rect);
			}
		}
	
		/// <summary>
		/// Fills a style with row defaults: padding, left alignment and corner radius, background
		/// and border with the style's text colour, option fonts and disabled text colour, plus the
		/// LabelText sub-style's font and its colour from subtitleText.
		/// </summary>
		internal static void SetDefaultAppearance(Themes.UIStyle element, Color bkgnd, Color border, Color textColor, Color subtitleText)
		{
			UIElementAppearance p = element.UIBaseAppearance;
			Themes.UIBaseColors baseColors = element.DefaultColors;
			element.m_padding = new Thickness(5, 0);
			element.m_textAlignment = Alignment.Left;
			element.m_roundedCornerRadius = 8;
			p.Set(bkgnd, border, element.DefaultColors.Text, 1);
			p.Text.Font = element.DefaultFonts.OptionText;
			UIElementAppearance.SetForeColor(ref p.Disabled, element.DefaultColors.DisabledText);
			UIText labelText = element.GetTextStyle("LabelText").Text;
			labelText.Font = element.DefaultFonts.OptionLabel;
			labelText.ForeColor = subtitleText;
		}
		/// <summary>
		/// Derives border and subtitle colours from the style's control and text colours through
		/// Themes.Colors.GetColor, then sets this element's own alignment as well.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			Color bkgnd = style.DefaultColors.Control;
			SetDefaultAppearance(style, bkgnd, Themes.Colors.GetColor(-80, bkgnd), Color.Transparent, Themes.Colors.GetColor(64, style.DefaultColors.Text));
			m_textAlignment = Alignment.Left;
		}
	}
}
