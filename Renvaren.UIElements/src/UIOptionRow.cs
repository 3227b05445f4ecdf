/*
 * Draws one row of an option list: an optional icon column at the left, then a title and a
 * secondary label in one of several arrangements, with room kept on the right for a side control
 * or arrow. One instance can serve many items: MeasureAutoHeight and DrawRow take the item as an
 * argument and point m_row at it before doing any work. Measuring and painting share the same
 * Draw* layout methods, which take a flag that selects between returning a height and drawing.
 * Measured heights and label widths are cached on the item and cleared while it carries the
 * ResetLabelSizes flag. Fonts, brushes and m_bShowText are set in fields by MeasureAutoHeight or
 * OnPaint before a Draw* method runs, so those methods depend on that order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Drawing;
using System.Drawing.Imaging;
using Renvaren.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    [DesignTimeVisible(false)]
    public class UIOptionRow : UIControl
    {
        /// <summary>
        /// Static, so it is shared by every row, and LabelXOffset writes the same value. It is the
        /// indent applied to the lower line in the TextUnderLabel and LabelUnderText layouts.
        /// </summary>
        static int m_labelXOffset = Constants.DPIScaleX(6);
        /// <summary>
        /// Horizontal gap between label and text in the side-by-side layouts.
        /// </summary>
        static int m_LabelMargin = Constants.DPIScaleX(3);
        /// <summary>
        /// DPI-scaled inset used above and below text, and as the gap left before a right-side
        /// control.
        /// </summary>
        static int m_hOffset = Constants.DPIScaleX(2);
        /// <summary>
        /// Label colour used when no style supplies one. ShouldSerializeLabelForeColor and
        /// ResetLabelForeColor compare against it and restore it.
        /// </summary>
        static internal Color DefaultDescriptionColor = Color.FromArgb(120, 120, 120);
        /// <summary>
        /// Item currently being measured or painted. DataContext, OptionLabel, MeasureAutoHeight
        /// and DrawRow replace it.
        /// </summary>
        OptionLabel m_row = OptionLabel.Empty;

        /// <summary>
        /// True while m_labelText is the style's own instance. PrivateLabelText clones it before
        /// any write, so style values are not changed through this row.
        /// </summary>
        bool bLabelFromStyle = true;

        /// <summary>
        /// Transparent turns alternate-row shading off. DrawRow also skips it when it matches the
        /// current back colour.
        /// </summary>
        Color m_AlternateRowColor = Color.Transparent;
        /// <summary>
        /// Brush reused across paints for the label colour. It is recoloured rather than
        /// reallocated.
        /// </summary>
        SolidBrush m_labelForeBrush;
        UIText m_labelText;

        /// <summary>
        /// Created lazily by DrawRow and disposed whenever AlternateRowColor changes, so it always
        /// carries the current colour.
        /// </summary>
        SolidBrush m_AlternateRowBrush;
        /// <summary>
        /// When not null, each of these is drawn by DrawRow as a one-pixel line along the row's top
        /// or bottom edge.
        /// </summary>
        SolidBrush m_topBorder;
        SolidBrush m_bottomBorder;

        /// <summary>
        /// The Image bit decides whether an icon column is reserved. Each measure or draw call sets
        /// it from its bShowIcon argument.
        /// </summary>
        InternalOptionItemFlags m_flags;
        /// <summary>
        /// False when a visible focusable right control is present. The Draw* methods then skip
        /// drawing the title text.
        /// </summary>
        bool m_bShowText;
        /// <summary>
        /// Per-pass drawing state. OnPaint fills the brushes, and MeasureAutoHeight or OnPaint
        /// fills the fonts, before any Draw* method reads them.
        /// </summary>
        Brush m_textBrush, m_labelBrush;
        Brush m_shadowBrush, m_shadowLabelBrush;
        Font m_textFont, m_labelFont;
        
        /// <summary>
        /// Size of the icon area; a value of 0 or less means unset. DrawRow sets Height to the row
        /// height, and a positive Width replaces the column width that GetImageRects returns.
        /// </summary>
        internal Size m_iconAreaSize = new Size(-1, -1);

        /// <summary>
        /// Layout picked by DrawRow, either the item's own type or the view's type. OnPaint
        /// dispatches on it.
        /// </summary>
        OptionLabelType m_optionLabelType = OptionLabelType.OnlyText;
        /// <summary>
        /// Text area after the icon column and the right-side space are removed. It is passed by
        /// reference to the Draw* methods, which may move or inset it, and DrawRow then places an
        /// OptionTextBox editor in the result.
        /// </summary>
        Rectangle m_TitleRect = Rectangle.Empty;
        /// <summary>
        /// Row area to the right of the icon column, saved by OnPaint. DrawRow uses it to place
        /// non-textbox controls and passes it to DrawRightControl.
        /// </summary>
        Rectangle m_ClientRect = Rectangle.Empty;

        public UIOptionRow()
            : base(null, null)
        {
        }
        #region - internals – 
        /// <summary>
        /// Starts with the icon column on and content clipped to the row.
        /// </summary>
        internal UIOptionRow(UIStyle style, String name)
            : base(style, name)
        {
            m_flags |= InternalOptionItemFlags.Image;
            this.SetFlags(ElementInternalFlags.ClipContent, true);
        }
        #endregion

        #region - resources -
        /// <summary>
        /// Releases the brushes this row created. A private label text is dropped, while a
        /// style-owned one stays referenced because the style owns it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_labelText != null && !this.bLabelFromStyle)
            {
                m_labelText = null;
            }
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
            base.Dispose(disposing);
        }
        #endregion

        #region Element event handlers 
        protected internal override Size DefaultSize { get { return new Size(220, 40); } }
        #endregion

        #region - bindable properties -

        /// <summary>
        /// Accepts only an OptionLabel and throws ArgumentException for any other type. A null
        /// value leaves m_row on its last item but is still passed to the base.
        /// </summary>
        public override object DataContext
        {
            get { return m_row; }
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

        /// <summary>
        /// Unlike the DataContext setter, this setter repaints the row.
        /// </summary>
        public OptionLabel OptionLabel
        {
            get { return m_row; }
            set
            {
                m_row = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Creates a private label text through PrivateLabelText when none exists. A style-owned
        /// instance is returned uncloned, so reads share the style's values.
        /// </summary>
        protected UIText LabelText
        {
            get
            {
                if (m_labelText == null)
                {
                    this.PrivateLabelText();
                }
                return m_labelText;
            }
        }

        /// <summary>
        /// Installs a style-owned label text. Later writes through the label properties go through
        /// PrivateLabelText, which clones it first.
        /// </summary>
        internal void SetStyleLabelText(UIText value)
        {
            if (!this.bLabelFromStyle)
            {
                m_labelText = null;
            }

            this.bLabelFromStyle = true;
            m_labelText = value;
        }

        /// <summary>
        /// Copy-on-write access. With no text it creates a fresh UIText, a style-owned one is
        /// cloned, and a private one is returned as is. Every path leaves bLabelFromStyle false.
        /// </summary>
        private UIText PrivateLabelText()
        {
            if (m_labelText == null)
            {
                m_labelText = new UIText();
                this.bLabelFromStyle = false;
            }
            else if (this.bLabelFromStyle)
            {
                m_labelText = m_labelText.Clone();
                this.bLabelFromStyle = false;
            }

            return m_labelText;
        }

        // label text
        public Font LabelFont
        {
            get { return LabelText.Font; }
            set 
            {
                // Writes to a private copy, so the style's font is left alone.
                PrivateLabelText().Font = value;
                // Setting the parent view's m_rowWidth to 0 makes it recompute row widths, and the
                // new layout picks up the new label font.
                if (null != Parent && Parent is UIOptionView)
                {
                    ((UIOptionView)Parent).m_rowWidth = 0;
                    this.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// The font is serialized only when it differs from the LabelText style's font, or, when
        /// there is no such style, whenever any font is set.
        /// </summary>
        protected internal virtual bool ShouldSerializeLabelFont()
        {
            UITextStyle textStyle = StyleValue("LabelText") as UITextStyle;
            if (textStyle != null)
                return LabelText.Font != textStyle.Text.Font;
            return LabelText.Font != null;
        }

        public virtual void ResetLabelFont()
        {
            // Resets on a private copy, so a style-owned label text is cloned first.
            PrivateLabelText().ResetFont();
        }

        // label text and fore color
        public Color LabelForeColor
        {
            get { return LabelText.ForeColor; }
            // Clones a style-owned label text before writing. The row is not invalidated here, so
            // the new colour shows on the next paint.
            set { PrivateLabelText().ForeColor = value; }
        }

        /// <summary>
        /// Same rule as ShouldSerializeLabelFont, but without a style it compares against
        /// DefaultDescriptionColor instead of null.
        /// </summary>
        protected internal virtual bool ShouldSerializeLabelForeColor()
        {
            UITextStyle textStyle = StyleValue("LabelText") as UITextStyle;
            if (textStyle != null)
                return LabelText.ForeColor != textStyle.Text.ForeColor;
            return LabelText.ForeColor != UIOptionRow.DefaultDescriptionColor;
        }

        public virtual void ResetLabelForeColor()
        {
            // Restores the fixed default grey, not the style's colour.
            PrivateLabelText().ForeColor = UIOptionRow.DefaultDescriptionColor;
        }

        /// <summary>
        /// The title lives on the current item, not the element, so it is kept out of designer
        /// serialization. Neither setter here repaints the row.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return m_row.Text; }
            set { m_row.Text = value; }
        }

        public String SubTitle
        {
            get { return m_row.Label; }
            set { m_row.Label = value; }
        }

        public Color AlternateRowColor
        {
            get { return m_AlternateRowColor; }
            set
            {
                // Only a real change resets the cached background objects and drops the old brush,
                // so DrawRow builds a brush in the new colour.
                if (m_AlternateRowColor != value)
                {
                    ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
                    m_AlternateRowColor = value;
                    if (m_AlternateRowBrush != null)
                    {
                        m_AlternateRowBrush.Dispose();
                        m_AlternateRowBrush = null;
                    }
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads and writes the static offset, so a change applies to all rows.
        /// </summary>
        public int LabelXOffset
        {
            get { return m_labelXOffset; }
            set { m_labelXOffset = value; }
        }

        #endregion

        #region - overrides - 

        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            // The border colour and subtitle colour are derived with Colors.GetColor from the
            // control back colour and the default text colour, and the text starts left-aligned.
            Color back = style.DefaultColors.Control;
            UIOptionRow.SetDefaultAppearance(style, back, Colors.GetColor(-80, back),
                Color.Transparent, Colors.GetColor(64, style.DefaultColors.Text));
            this.m_textAlignment = Alignment.Left;
        }

        protected internal override void OnFontChanged(UIElement fontOwner, Font font)
        {
            base.OnFontChanged(fontOwner, font);
            // A font change invalidates the view's cached row widths, the same way the LabelFont
            // setter does, but here the parent view's layout is redone rather than the row's own.
            if (Parent != null && Parent is UIOptionView)
            {
                ((UIOptionView)Parent).m_rowWidth = 0; // recalc widths
                Parent.UpdateLayout();
            }
        }

        /// <summary>
        /// Shrinks textRect from the right to leave room for a side element. A visible,
        /// non-focusable right control takes its layout width plus m_hOffset, for example a
        /// 200-wide rect and a 40-wide control with m_hOffset 2 leave 158. A visible focusable
        /// control leaves the rect unchanged and returns false, which callers store in m_bShowText.
        /// With no visible control, an OptionBasePage arrow takes its bitmap width plus ten scaled
        /// pixels.
        /// </summary>
        private bool CorrectTextRect(ref Rectangle textRect)
        {
            UIElement rightControl = m_row.RightControl;
            if (rightControl != null && rightControl.ElementIsVisible)
            {
                if (rightControl.IsFocusable == false)
                {
                    Rectangle bounds = rightControl.Layout.GetBounds(textRect);
                    textRect.Width -= (bounds.Width + m_hOffset);
                }
                else
                {
                    return false;
                }
            }
            else if (m_row is OptionBasePage && ((OptionBasePage)m_row).ArrowBitmap != null)
            {
                textRect.Width -= ((OptionBasePage)m_row).ArrowBitmap.Width + Constants.DPIScaleX(10);
            }
            return true;
        }

        /// <summary>
        /// Returns the height the item needs at the given width in the given layout. It updates the
        /// icon flag, clears cached sizes if the item asks for it, removes padding and BorderOffset
        /// on each side from the width, reserves the icon column, and runs the chosen Draw* method
        /// in measure mode. The result is the larger of text and icon height plus vertical padding
        /// and twice BorderOffset. For example, text 20, icon 32, zero padding and BorderOffset 1
        /// give 34.
        /// </summary>
        internal int MeasureAutoHeight(Graphics gx, OptionLabel item, Size availableSize,
            OptionLabelType type, bool bShowIcon)
        {
            if (bShowIcon)
                m_flags |= InternalOptionItemFlags.Image;
            else
                m_flags &= ~InternalOptionItemFlags.Image;

            // The flag is not cleared here, so caches are rebuilt on every call while it stays
            // set. DrawRow clears it after placing the item's control.
            if ((item.m_flags & InternalOptionItemFlags.ResetLabelSizes) != 0)
            {
                item.m_textHeight = item.m_labelWidth = item.m_labelHeight = 0;
            }

            int nLabelMargin = BorderOffset;
            int nImageHeight = 0;
            int nMeasuredHeight = 0;
            int nPadding = this.Padding.Vertical + 2 * nLabelMargin;
            availableSize.Width -= (this.Padding.Horizontal + 2 * nLabelMargin);

            // The Draw* methods and GetImageRects read m_row, so it must point at this item before
            // they run.
            m_row = item;
            string text = m_row.DisplayText;
            string labelText = m_row.Label;

            if ((m_flags & InternalOptionItemFlags.Image) != 0)
            {
                Rectangle drawRect = new Rectangle(0, 0, availableSize.Width, availableSize.Height);
                Rectangle imageRect = Rectangle.Empty;
                // The icon column width comes off the width used for wrapping, and the icon's
                // cropped height becomes a lower bound on the row height.
                availableSize.Width -= GetImageRects(ref drawRect, ref imageRect);
                nImageHeight = imageRect.Height;
            }

            // Empty strings become null so the Draw* methods treat them as absent.
            if (String.IsNullOrEmpty(labelText))
                labelText = null;
            if (String.IsNullOrEmpty(text))
                text = null;

            // Measuring uses the element Font while OnPaint uses the draw objects' font. The label
            // falls back to the text font when LabelText has none.
            m_textFont = this.Font;
            m_labelFont = LabelText.Font != null ? LabelText.Font : m_textFont;

            Rectangle textRect = new Rectangle(0, 0, availableSize.Width, availableSize.Height);
            // Run before measuring so that wrapped text is measured in the width left after the
            // right-side element.
            m_bShowText = this.CorrectTextRect(ref textRect);

            // Uses the type passed in. DrawRow instead prefers the item's own type, and any type
            // not listed here falls through to DrawDefaultText.
            if (type == OptionLabelType.LabelAndText)
                nMeasuredHeight = DrawLabelAndText(gx, text, labelText, ref textRect, true);
            else if (type == OptionLabelType.LeftTextAndRightLabel)
                nMeasuredHeight = DrawLeftTextAndRightLabel(gx, text, labelText, ref textRect, true);
            else if (type == OptionLabelType.LeftLabelAndRightText)
                nMeasuredHeight = DrawLeftLabelAndRightText(gx, text, labelText, ref textRect, true);
            else if (type == OptionLabelType.TextUnderLabel)
                nMeasuredHeight = DrawTextUnderLabel(gx, text, labelText, ref textRect, true);
            else if (type == OptionLabelType.LabelUnderText)
                nMeasuredHeight = DrawLabelUnderText(gx, text, labelText, ref textRect, true);
            else
                nMeasuredHeight = DrawDefaultText(gx, text, labelText, ref textRect, true);

            if (nMeasuredHeight < nImageHeight)
                nMeasuredHeight = nImageHeight;
            nMeasuredHeight += nPadding;

            return nMeasuredHeight;
        }

        /// <summary>
        /// Returns the icon column width and fills drawRect (destination) and imgRect (source crop)
        /// through the refs. It returns 0 when the icon flag is off or no image width is found. The
        /// size is taken from the first image of the parent view's list if the list has images,
        /// otherwise from the item's Icon. The box is the image width wide and
        /// m_iconAreaSize.Height tall, or the image width tall when that height is unset.
        /// </summary>
        int GetImageRects(ref Rectangle drawRect, ref Rectangle imgRect)
        {
            if ((m_flags & InternalOptionItemFlags.Image) == 0)
                return 0;

            Size imgSize = Size.Empty;
            UIOptionView optionView = Parent as UIOptionView;
            ImageListEx imglist = optionView != null ? optionView.ImageList : null;
            if (imglist != null && imglist.Images.Count > 0)
                imgSize = imglist.Images[0].Size;
            else
            {
                Bitmap image = m_row.Icon;
                if (image != null)
                    imgSize = image.Size;
            }

            if (imgSize.Width <= 0)
                return 0;
            int nImgWidth = imgSize.Width;
            int nImgHeight = 0;
            // With no positive height both rectangles stay as passed, so OnPaint draws nothing but
            // still reserves the column.
            if (imgSize.Height > 0)
            {
                int dstWidth = nImgWidth;
                int dstHeight = m_iconAreaSize.Height <= 0 ? nImgWidth : m_iconAreaSize.Height;
                int dstX = drawRect.Left;
                int dstY = drawRect.Top;
                int srcHeight = imgSize.Height;
                int srcX = 0;
                int srcY = 0;
                nImgHeight = imgSize.Width;
                // A taller source is cropped evenly. For example, a 24-high image in a 20-high box
                // gives srcY 2 and srcHeight 20, and a 12-high image is instead moved down by 4.
                if (dstHeight < srcHeight)
                {
                    srcY = (srcHeight - dstHeight) / 2;
                    srcHeight = dstHeight;
                }
                else if (srcHeight < dstHeight)
                {
                    dstY += (dstHeight - srcHeight) / 2;
                }
                if (dstWidth < nImgHeight)
                {
                    srcX = (nImgHeight - dstWidth) / 2;
                    nImgHeight = dstWidth;
                }
                else if (nImgHeight < dstWidth)
                {
                    dstX += (dstWidth - nImgHeight) / 2;
                }

                // Both rectangles get the same width and height, so the image is placed 1:1 rather
                // than scaled.
                drawRect = new Rectangle(dstX, dstY, nImgHeight, srcHeight);
                imgRect = new Rectangle(srcX, srcY, nImgHeight, srcHeight);
            }


            // A fixed icon area width wins. Otherwise the column is the image width plus two
            // scaled pixels.
            if (m_iconAreaSize.Width > 0)
                return m_iconAreaSize.Width;
            return nImgWidth + Constants.DPIScaleX(2);
        }

        /// <summary>
        /// Puts the label in a left cell and right-aligns the text in the rest. The cell width is
        /// the section's LabelCellWidth when the item's collection has a section with a non-zero
        /// value, otherwise the label's one-line width plus m_LabelMargin. textRect is replaced by
        /// the text area, which starts 2*m_LabelMargin after the label cell and is inset by
        /// m_hOffset top and bottom. For example, a cell of 80 with margin 3 at left 0 gives a
        /// 77-wide label and text from x 83.
        /// </summary>
        int DrawLabelAndText(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            OptionItemCollection coll = m_row.ParentCollection;

            Rectangle drawRect = textRect;
            Rectangle originalTextRect = textRect;

            int collLabelCellWidth = 0;
            if (null != coll && null != coll.m_section)
                collLabelCellWidth = coll.m_section.LabelCellWidth;

            if (collLabelCellWidth == 0 && labelText != null)
                collLabelCellWidth = GraphicsEx.MeasureString(gx, labelText, m_labelFont, false).Width + m_LabelMargin;
            drawRect.Width = collLabelCellWidth - m_LabelMargin;

            int textOffset = drawRect.Right + 2 * m_LabelMargin;
            textRect = new Rectangle(textOffset, originalTextRect.Y + m_hOffset,
                originalTextRect.Right - textOffset, originalTextRect.Height - (2 * m_hOffset));

            // Draw mode returns 0, and only the measure path produces a height.
            if (bMeasureH == false)
            {
                if (labelText != null)
                    GraphicsEx.DrawAlignedString(gx, labelText, m_labelFont, m_labelBrush, m_shadowLabelBrush, drawRect, Alignment.Left, m_row.WrapLabel ? DrawStringOptions.None : DrawStringOptions.NoWrap);
                if (text != null && m_bShowText)
                    GraphicsEx.DrawAlignedString(gx, text, m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.Right, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);

                return 0;
            }
            // Heights are cached on the item. A non-wrapping label uses one line height, either
            // LabelText.FontHeight when a label font is set or the height of "Q" in the label
            // font.
            if (labelText != null && m_row.m_labelHeight == 0)
            {
                if (m_row.WrapLabel)
                    m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, drawRect.Width).Height;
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

            // The taller of label and text sets the row, plus m_hOffset above and below.
            int mh = m_row.m_labelHeight < m_row.m_textHeight ? m_row.m_textHeight : m_row.m_labelHeight;
            return 2 * m_hOffset + mh;
        }

        /// <summary>
        /// Puts the label on its own line at full width with the text below it, indented by
        /// m_labelXOffset. textRect is moved down by the cached label height, and in measure mode
        /// the result is the sum of label and text heights with no extra inset.
        /// </summary>
        int DrawTextUnderLabel(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            Rectangle labelRect = textRect;

            int labelHeight = 0;
            if (labelText != null)
            {
                if (m_row.m_labelHeight == 0)
                {
                    if (m_row.WrapLabel)
                        m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, textRect.Width).Height;
                    else
                        m_row.m_labelHeight = LabelText.Font != null ? (short)LabelText.FontHeight(this.ElementContainer) : (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
                }

                labelHeight = m_row.m_labelHeight;
                labelRect.Height = labelHeight;
                textRect.Y += labelHeight;
                textRect.Height -= labelHeight;
            }
            textRect.X += m_labelXOffset;
            textRect.Width -= m_labelXOffset;
            // The label is drawn middle-left in its band and the text middle-right below it.
            if (bMeasureH == false)
            {
                if (labelText != null)
                    GraphicsEx.DrawAlignedString(gx, labelText, m_labelFont, m_labelBrush, m_shadowLabelBrush, labelRect, Alignment.MiddleLeft, m_row.WrapLabel ? DrawStringOptions.None : DrawStringOptions.NoWrap);
                if (text != null && m_bShowText)
                    GraphicsEx.DrawAlignedString(gx, text, m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.MiddleRight, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);

                return 0;
            }
            // Text height is measured against the already indented width, so wrapping matches
            // where it is drawn.
            if (text != null)
            {
                if (m_row.m_textHeight == 0)
                {
                    if (m_row.WrapText)
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
                    else
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
                }
                labelHeight += m_row.m_textHeight;
            }
            return labelHeight;
        }

        /// <summary>
        /// Puts the text on top and the label below it, indented by m_labelXOffset. With AutoHeight
        /// the text band is the cached text height plus m_hOffset, otherwise three fifths of the
        /// rect. For example, a 40-high rect gives a 24-high text band, and with m_hOffset 2 the
        /// label band starts at 22 and is 18 high, overlapping the text by m_hOffset. With no text
        /// the label gets the whole height.
        /// </summary>
        int DrawLabelUnderText(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            Rectangle labelRect = textRect;

            int textHeight = 0;
            if (text != null)
            {
                if (m_row.AutoHeight)
                {
                    if (m_row.m_textHeight == 0)
                    {
                        if (m_row.WrapText)
                            m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
                        else
                            m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
                    }
                    textHeight = m_row.m_textHeight + m_hOffset;
                }
                else
                    textHeight = (textRect.Height * 3) / 5;
            }
            int labelHeight = textRect.Height - textHeight;
            textRect.Height = textHeight;

            labelRect.Height = labelHeight + m_hOffset;
            labelRect.Y = textRect.Bottom - m_hOffset;
            labelRect.X += m_labelXOffset;
            labelRect.Width -= m_labelXOffset;

            if (bMeasureH == false)
            {
                if (text != null && m_bShowText)
                    GraphicsEx.DrawAlignedString(gx, text, m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.MiddleRight, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);
                if (labelText != null)
                    GraphicsEx.DrawAlignedString(gx, labelText, m_labelFont, m_labelBrush, m_shadowLabelBrush, labelRect, Alignment.MiddleLeft, m_row.WrapLabel ? DrawStringOptions.None : DrawStringOptions.NoWrap);

                return 0;
            }
            // Measure result is the text band plus the label height. A non-wrapping label uses one
            // line of "Q".
            int nMHeight = textHeight;
            if (labelText != null && m_row.m_labelHeight == 0)
            {
                if (m_row.WrapLabel)
                    m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, labelText, m_labelFont, labelRect.Width).Height;
                else
                    m_row.m_labelHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
            }
            return nMHeight + m_row.m_labelHeight;
        }

        int DrawDefaultText(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            // A row with no title shows its label in the text's place.
            if (text == null) text = labelText;
            // Drawing is inset by m_hOffset top and bottom and uses the element's TextAlignment.
            if (bMeasureH == false)
            {
                textRect = new Rectangle(textRect.Left, textRect.Top + m_hOffset,
                                        textRect.Width, textRect.Height - (2 * m_hOffset));
                if (text != null && m_bShowText)
                    GraphicsEx.DrawAlignedString(gx, text, m_textFont, m_textBrush, m_shadowBrush, textRect, TextAlignment, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);

                return 0;
            }
            // A non-wrapping or empty row still gets one line height from "Q", so rows with no
            // text keep a minimum height.
            if (m_row.m_textHeight == 0)
            {
                if (m_row.WrapText && text != null)
                    m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
                else
                    m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
            }

            return m_row.m_textHeight + 2 * m_hOffset;
        }

        /// <summary>
        /// Draws the label left-aligned across the whole area and the text right-aligned in an area
        /// shortened at the right by the label width plus m_LabelMargin. The label width and height
        /// are measured once and cached on the item, and with no label both are 0. The returned
        /// height is the larger of the cached text and label heights without any inset.
        /// </summary>
        int DrawLeftTextAndRightLabel(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            if (m_row.m_labelWidth == 0)
            {
                Size size = Size.Empty;
                if (labelText != null)
                {
                    if (m_row.WrapLabel)
                        size = GraphicsEx.MeasureString(gx, labelText, m_labelFont, textRect.Width);
                    else
                        size = GraphicsEx.MeasureString(gx, labelText, m_labelFont, false);
                }
                m_row.m_labelWidth = (short)size.Width;
                m_row.m_labelHeight = (short)size.Height;
            }

            if (labelText != null && bMeasureH == false)
            {
                GraphicsEx.DrawAlignedString(gx, labelText, m_labelFont, m_labelBrush, m_shadowLabelBrush, textRect, Alignment.Left, m_row.WrapLabel ? DrawStringOptions.None : DrawStringOptions.NoWrap);
            }
            if (text != null)
            {
                textRect.Width -= (m_row.m_labelWidth + m_LabelMargin);
                if (bMeasureH == false)
                {
                    if (m_bShowText)
                        GraphicsEx.DrawAlignedString(gx, text, m_textFont, m_textBrush, m_shadowBrush, textRect, Alignment.Right, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);
                }
                else if (m_row.m_textHeight == 0)
                {
                    if (m_row.WrapText)
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_textFont, textRect.Width).Height;
                    else
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_textFont, false).Height;
                }
            }

            // The inset comes after drawing and only changes what the caller sees in textRect,
            // such as the editor bounds DrawRow takes from m_TitleRect.
            textRect.Inflate(-m_hOffset, -m_hOffset);

            if (m_row.m_textHeight <= m_row.m_labelHeight)
                return m_row.m_labelHeight;
            return m_row.m_textHeight;
        }

        /// <summary>
        /// Gives the label a cell of its measured width at the left, right-aligned, and starts the
        /// text m_LabelMargin after that cell, left-aligned. A non-wrapping label is measured with
        /// Int32.MaxValue as its width so it stays on one line. The label width and height are
        /// cached on the item the first time.
        /// </summary>
        int DrawLeftLabelAndRightText(Graphics gx, string text, string labelText,
            ref Rectangle textRect, bool bMeasureH)
        {
            if (m_row.m_labelWidth == 0)
            {
                Size size = Size.Empty;
                if (labelText != null)
                    size = GraphicsEx.MeasureString(gx, labelText, m_textFont,
                        m_row.WrapLabel ? textRect.Width : Int32.MaxValue);
                m_row.m_labelWidth = (short)size.Width;
                m_row.m_labelHeight = (short)size.Height;
            }
            if (labelText != null)
            {
                Rectangle drawRect = textRect;
                int offset = m_row.m_labelWidth + m_LabelMargin;
                drawRect.Width = m_row.m_labelWidth;
                textRect.X += offset;
                textRect.Width -= offset;
                if (bMeasureH == false)
                    GraphicsEx.DrawAlignedString(gx, labelText, m_textFont, m_textBrush, m_shadowBrush,
                        drawRect, Alignment.Right, m_row.WrapLabel ? DrawStringOptions.None : DrawStringOptions.NoWrap);
            }
            if (text != null)
            {
                if (bMeasureH == false)
                    GraphicsEx.DrawAlignedString(gx, text, m_labelFont, m_labelBrush, m_shadowLabelBrush,
                            textRect, Alignment.Left, m_row.WrapText ? DrawStringOptions.None : DrawStringOptions.NoWrap);
                else if (m_row.m_textHeight == 0)
                {
                    if (m_row.WrapText)
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, text, m_labelFont, textRect.Width).Height;
                    else
                        m_row.m_textHeight = (short)GraphicsEx.MeasureString(gx, "Q", m_labelFont, false).Height;
                }
            }

            // As in DrawLeftTextAndRightLabel, the final inset only shapes the rect left in
            // m_TitleRect.
            textRect.Inflate(-m_hOffset, -m_hOffset);
            if (m_row.m_textHeight <= m_row.m_labelHeight)
                return m_row.m_labelHeight;
            return m_row.m_textHeight;
        }

        #endregion

        #region - paint methods -
        /// <summary>
        /// Paints the current item into rect: the icon first, then the title and label in what
        /// remains. Per-pass fonts and brushes are stored in fields for the Draw* methods.
        /// m_ClientRect and m_TitleRect are saved for DrawRow to position the item's controls after
        /// painting.
        /// </summary>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            DrawObjects drawObjects = ActualDrawObjects;
            string text = m_row.DisplayText;
            string labelText = m_row.Label;

            // reset pre-measured sizes
            if ((m_row.m_flags & InternalOptionItemFlags.ResetLabelSizes) != 0)
            {
                m_row.m_textHeight = m_row.m_labelWidth = m_row.m_labelHeight = 0;
            }

            if ((m_flags & InternalOptionItemFlags.Image) != 0)
            {
                Rectangle drawRect = rect;
                Rectangle imageRect = Rectangle.Empty;
                int imgWidth = GetImageRects(ref drawRect, ref imageRect);
                if (imgWidth > 0)
                {
                    if (imageRect.Width > 0)
                    {
                        ImageAttributes imgAttributes = null;
                        UIOptionView optionView = Parent as UIOptionView;
                        Bitmap image = m_row.Icon;
                        int imgIndex = m_row.ImageIndex;
                        // The item's own Icon takes priority. Otherwise ImageIndex selects from
                        // the parent view's image list, drawn with the view's image attributes,
                        // and an index past the end of the list draws nothing.
                        if (image == null && imgIndex >= 0 && optionView != null)
                        {
                            ImageListEx imglist = ((UIOptionView)Parent).ImageList;
                            if (imglist != null)
                            {
                                imgAttributes = optionView.m_imageAttributes;
                                if (imgIndex < imglist.Images.Count)
                                    image = (Bitmap)imglist.Images[imgIndex];
                            }
                        }
                        if (image != null)
                            GraphicsEx.DrawImageEx(e.Graphics, image, drawRect, imageRect.Left, imageRect.Top,
                                imageRect.Width, imageRect.Height, imgAttributes);
                    }

                    // The column is reserved even when no image is drawn, so text stays aligned
                    // across rows.
                    rect.X += imgWidth;
                    rect.Width -= imgWidth;
                }
            }

            if (String.IsNullOrEmpty(text))
                text = null;

            m_ClientRect = rect;
            m_TitleRect = rect;

            m_textFont = drawObjects.Font;
            m_textBrush = drawObjects.ForeBrush;
            m_shadowBrush = drawObjects.ShadowForeBrush;

            if (String.IsNullOrEmpty(labelText))
                labelText = null;

            // The LabelText getter creates m_labelText when it is missing, so the direct field
            // reads below cannot see null.
            m_labelFont = LabelText.Font != null ? LabelText.Font : m_textFont;
            // A label colour with alpha 0 means the text brush is reused. Otherwise one brush is
            // kept and recoloured on each paint.
            if (m_labelText.ForeColor.A == 0)
            {
                m_labelBrush = m_textBrush;
            }
            else
            {
                if (m_labelForeBrush == null)
                    m_labelForeBrush = new SolidBrush(m_labelText.ForeColor);
                else
                    m_labelForeBrush.Color = m_labelText.ForeColor;
                m_labelBrush = m_labelForeBrush;
            }
            
            // The rect is narrowed and m_bShowText set before dispatching. The layout comes from
            // m_optionLabelType as chosen in DrawRow.
            m_bShowText = CorrectTextRect(ref m_TitleRect);
            if (m_optionLabelType == OptionLabelType.LabelAndText)
                DrawLabelAndText(e.Graphics, text, labelText, ref m_TitleRect, false);
            else if (m_optionLabelType == OptionLabelType.LeftTextAndRightLabel)
                DrawLeftTextAndRightLabel(e.Graphics, text, labelText, ref m_TitleRect, false);
            else if (m_optionLabelType == OptionLabelType.LeftLabelAndRightText)
                DrawLeftLabelAndRightText(e.Graphics, text, labelText, ref m_TitleRect, false);
            else if (m_optionLabelType == OptionLabelType.TextUnderLabel)
                DrawTextUnderLabel(e.Graphics, text, labelText, ref m_TitleRect, false);
            else if (m_optionLabelType == OptionLabelType.LabelUnderText)
                DrawLabelUnderText(e.Graphics, text, labelText, ref m_TitleRect, false);
            else
                DrawDefaultText(e.Graphics, text, labelText, ref m_TitleRect, false);
        }

        /// <summary>
        /// Paints one item at pos, moved down by the item's m_position. It sets the icon flag, the
        /// item, the icon area height and the layout type, using the item's own type unless it is
        /// Default. Odd rows get the alternate back colour for this paint only. After painting, the
        /// item's control is placed, the right control is drawn, the colour is restored and the
        /// optional border lines are drawn.
        /// </summary>
        internal void DrawRow(UIPaintEventArgs e, OptionLabel item, OptionLabelType type,
            System.Drawing.Point pos, System.Drawing.Size itemSize, bool bShowIcon, bool bOddRow)
        {
            if (bShowIcon)
                m_flags |= InternalOptionItemFlags.Image;
            else
                m_flags &= ~InternalOptionItemFlags.Image;

            m_row = item;
            // Layout state left from the previous item is cleared before this one is positioned.
            m_layout = ElementLayout.Empty;

            Color backSave = Color.Empty;
            SolidBrush backBrushSave = null;
            bool tempBackColor = false;
            m_iconAreaSize.Height = itemSize.Height;
            m_optionLabelType = item.OptionLabelType;
            if (m_optionLabelType == OptionLabelType.Default)
                m_optionLabelType = type;
            // Shading applies only to odd rows, with a non-transparent alternate colour that
            // differs from the current back colour.
            if (bOddRow == true && m_AlternateRowColor != Color.Transparent &&
                m_AlternateRowColor != this.ActualDrawObjects.BackColor)
            {
                tempBackColor = true;
                if (m_AlternateRowBrush == null)
                    m_AlternateRowBrush = new SolidBrush(m_AlternateRowColor);
                // The current colour and brush are saved so the same call can restore them after
                // drawing.
                backSave = this.ActualDrawObjects.BackColor;
                backBrushSave = this.ActualDrawObjects.FillBrush;
                this.ActualDrawObjects.SetTempBackColor(m_AlternateRowColor, m_AlternateRowBrush);
            }
            this.SetPosition(new Point(pos.X, pos.Y + item.m_position), itemSize);
            this.DrawElement(e, this.Bounds.Location);

            UIElement controlToRecalcLocation = item.ControlToRecalculate;
            Point loc = this.Bounds.Location;
            // An OptionTextBox editor takes the title area and any other control takes the client
            // area. The Y is the area's offset within the row plus item.m_position.
            if (controlToRecalcLocation != null)
            {
                if (item is OptionTextBox)
                {
                    controlToRecalcLocation.SetBounds(new Rectangle(m_TitleRect.X - loc.X,
                        item.m_position + (m_TitleRect.Y - loc.Y),
                        m_TitleRect.Width, m_TitleRect.Height));
                }
                else
                {
                    controlToRecalcLocation.SetBounds(new Rectangle(m_ClientRect.X - loc.X,
                        item.m_position + (m_ClientRect.Y - loc.Y),
                        m_ClientRect.Width, m_ClientRect.Height));
                }
                // Clearing the flag here lets later measures and paints reuse cached sizes, but
                // only for items that have a control to place.
                item.m_flags &= ~InternalOptionItemFlags.ResetLabelSizes;
            }

            m_row.DrawRightControl(e, m_ClientRect, pos);

            if (tempBackColor == true)
                this.ActualDrawObjects.SetTempBackColor(backSave, backBrushSave);
            loc.Y += item.m_position;
            // Each border is one pixel high and clipped to the paint clip rectangle before
            // filling.
            if (m_topBorder != null)
            {
                Rectangle r = new Rectangle(loc.X, loc.Y, itemSize.Width, 1);
                r.Intersect(e.Clip.Rectangle);
                e.Graphics.FillRectangle(m_topBorder, r);
            }
            if (m_bottomBorder != null)
            {
                Rectangle r = new Rectangle(loc.X, loc.Y + itemSize.Height - 1, itemSize.Width, 1);
                r.Intersect(e.Clip.Rectangle);
                e.Graphics.FillRectangle(m_bottomBorder, r);
            }
        }
        #endregion

        #region -  styles  -
        /// <summary>
        /// Writes style-wide defaults: padding 5 by 0, left alignment, corner radius 8, background
        /// and border colours with a border width of 1, the option text font and the disabled text
        /// colour.
        /// </summary>
        internal static void SetDefaultAppearance(UIStyle element, Color bkgnd, Color border,
            Color textColor, Color subtitleText)
        {
            UIElementAppearance app = element.UIBaseAppearance;

            element.m_padding = new Thickness(5, 0);
            element.m_textAlignment = Alignment.Left;
            element.m_roundedCornerRadius = 8;
            app.Set(bkgnd, border, element.DefaultColors.Text, 1);
            app.Text.Font = element.DefaultFonts.OptionText;
            UIAppearance.SetForeColor(ref app.Disabled, element.DefaultColors.DisabledText);

            // Label defaults go to the style's LabelText sub-style, which gets the option label
            // font and the subtitle colour.
            UIText desc = element.GetTextStyle("LabelText").Text;
            desc.Font = element.DefaultFonts.OptionLabel;
            desc.ForeColor = subtitleText;
        }
        #endregion
    }
}
