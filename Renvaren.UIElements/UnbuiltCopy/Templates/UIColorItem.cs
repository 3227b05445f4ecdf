/*
 * Draws a list or palette item made of a colored box and, optionally, the item's Text as a label
 * to its right. MeasureContentSize sizes the box from its layout's alignment and, when the item's
 * own layout stretches, widens or heightens that size to fit the label. OnPaint places the box and
 * the label by asking each layout for bounds inside the paint rectangle. ColorBoxSize,
 * ColorBoxLayout and LabelLayout replace the per-instance layouts and flag the parent for a layout
 * update, and ScaleElement rescales those same instances. The two pens are created in the
 * constructor and released in Dispose.
 */
using System.Drawing;
using Renvaren.UIElements;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Renvaren.UIElements.Templates
{
    public class UIColorItem : UIControl
    {
        /// <summary>
        /// Box width and the gap between box and label, in pixels; the default label layout's left
        /// margin is their sum, 30 + 4 = 34, so the text begins just right of the box.
        /// </summary>
        internal static int m_colorBoxWidth = 30;
        internal static int m_colorLabelMarginX = 4;
        /// <summary>
        /// Left-aligned box of the default width with zero margins; items copy it rather than using
        /// it directly.
        /// </summary>
        internal static ElementLayout m_defaultColorBoxLayout
            = new ElementLayout(0) { Width = m_colorBoxWidth, HorizontalAlignment = HAlignment.Left };
        internal static ElementLayout m_defaultColorLabelLayout
            = new ElementLayout(new Thickness(m_colorLabelMarginX + m_colorBoxWidth, 0, 0, 0));
        /// <summary>
        /// Each item starts with its own layout instances matching the defaults; ScaleElement scales
        /// them in place without touching the shared defaults.
        /// </summary>
        ElementLayout m_colorBoxLayout = new ElementLayout(m_defaultColorBoxLayout);
        ElementLayout m_labelLayout = new ElementLayout(m_defaultColorLabelLayout);
        /// <summary>
        /// Color.Empty marks an item with no color, which OnPaint draws as a crossed-out outline
        /// instead of a filled box.
        /// </summary>
        private Color m_color = Color.Empty;
        /// <summary>
        /// The dark pen draws the outer border and the cross of an empty color; the white pen draws
        /// the thin line just inside the fill.
        /// </summary>
        protected Pen m_blackPen, m_whitePen;

        public UIColorItem()
            : base()
        {
            m_blackPen = new Pen(Color.FromArgb(60, 60, 60));
            m_whitePen = new Pen(Color.White);
        }

        protected override void Dispose(bool disposing)
        {
            // Pens are released only when called from Dispose; the fields are nulled afterwards in
            // both cases, so a repeated call finds them null and skips them.
            if (disposing)
            {
                if (m_blackPen != null)
                    m_blackPen.Dispose();
                if (m_whitePen != null)
                    m_whitePen.Dispose();
            }
            m_blackPen = null;
            m_whitePen = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public Color Color
        {
            get { return m_color; }
            set
            {
                // Repaints only on an actual change; assigning the current color does nothing.
                if (m_color != value)
                {
                    m_color = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Estimates the size of the control.
        /// </summary>
        /// <param name="gx">The context used for drawing.</param>
        /// <param name="availableSize"></param>
        /// <returns>The estimates size of control</returns>
        protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
        {
            // color box size
            Size size = m_colorBoxLayout.Size;
            // A stretched box takes the whole available width, while a left- or right-aligned box
            // adds only the margin on its own side; e.g. the default 30-wide left box with zero
            // margin measures 30. Height follows the same pattern, except that a stretched box
            // offered the unbounded MAX_CONTENT_SIZE height falls back to FontHeight.
            if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
                size.Width = availableSize.Width;
            else if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Left)
                size.Width += m_colorBoxLayout.Margin.Left;
            else if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Right)
                size.Width += m_colorBoxLayout.Margin.Right;

            // BoxHeight
            if (m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch)
                size.Height = availableSize.Height == UIBaseListView.MAX_CONTENT_SIZE ? FontHeight : availableSize.Height;
            else if (m_colorBoxLayout.VerticalAlignment == VAlignment.Top)
                size.Height += m_colorBoxLayout.Margin.Top;
            else if (m_colorBoxLayout.VerticalAlignment == VAlignment.Bottom)
                size.Height += m_colorBoxLayout.Margin.Bottom;

            // label size
            if (m_layout.ContainStretch)
            {
                // The label only counts when the item's own layout stretches; with the name hidden
                // and a zero box height, one FontHeight keeps the item from measuring zero high.
                if (m_bShowColorName)
                {
                    string label = this.Text;
                    if (!string.IsNullOrEmpty(label))
                    {
                        Size szStr = MeasureString(gx, this.Text);
                        // A stretched box already spans the width, so the text can only widen it;
                        // otherwise the width becomes the label margins plus the text, e.g. 34 +
                        // 20 = 54 for a 20-pixel text. The height becomes the taller of box and
                        // text.
                        if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
                        {
                            if (size.Width < szStr.Width)
                                size.Width = szStr.Width;
                        }
                        else
                            size.Width = m_labelLayout.Margin.Horizontal + szStr.Width;
                        if (szStr.Height > size.Height) size.Height = szStr.Height;
                    }
                }
                else if (size.Height == 0)
                    size.Height = FontHeight;
            }
            return size;
        }

        /// <summary>
        /// Defaults to true, so Text is drawn beside the box unless this is turned off.
        /// </summary>
        private bool m_bShowColorName = true;
        /// <summary>
        /// Gets or sets a value indicating whether the color name is displayed.
        /// The control writes the name of the color next to the colored box when ShowColorName is true.
        /// The color name is stored in the Text property of the control.This property is useful for 
        /// creating palette forms.
        /// </summary>
        /// <value><c>true</c> if [show color name]; otherwise, <c>false</c>.</value>
        public bool ShowColorName
        {
            get { return m_bShowColorName; }
            set
            {
                if (m_bShowColorName != value)
                {
                    m_bShowColorName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the size of a color box.
        /// The size of colored rectangle that shows the color of the object.
        /// </summary>
        /// <value>The size of the color box.</value>
        public Size ColorBoxSize
        {
            // Reads the layout's size, so a layout assigned through ColorBoxLayout is reflected
            // here; setting goes through OnColorBoxSizeChanged.
            get { return m_colorBoxLayout.Size; }
            set { OnColorBoxSizeChanged(value); }
        }

        /// <summary>
        /// Zero on an axis means stretch along it. Returns false with nothing changed when the
        /// request matches the current box, with 0 matching a box already stretched on that axis;
        /// otherwise rebuilds both layouts, e.g. (20, 0) gives a left-aligned 20-wide box stretched
        /// vertically and a label margin of 4 + 20 = 24.
        /// </summary>
        internal virtual bool OnColorBoxSizeChanged(Size sz)
        {
            if ((sz.Width == m_colorBoxLayout.Width
                    || (sz.Width == 0 && m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch))
                && (sz.Height == m_colorBoxLayout.Height
                    || (sz.Height == 0 && m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch))
                )
                return false;
            m_colorBoxLayout = new ElementLayout(
                sz.Width == 0 ? HAlignment.Stretch : HAlignment.Left,
                sz.Height == 0 ? VAlignment.Stretch : VAlignment.Center,
                0, 0, 0, 0, sz.Width, sz.Height);
            m_labelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + sz.Width, 0, 0, 0));
            // Only the parent is flagged for a layout update; without a parent nothing else is
            // notified.
            if (Parent != null)
                Parent.SetFlags(ElementInternalFlags.LayoutUpdated);
            return true;
        }

        public ElementLayout ColorBoxLayout
        {
            get { return m_colorBoxLayout; }
            set
            {
                // Unlike ColorBoxSize, this leaves the label layout as it is, so its margin must
                // be set separately through LabelLayout.
                m_colorBoxLayout = value;
                if (Parent != null)
                    Parent.SetFlags(ElementInternalFlags.LayoutUpdated);
            }
        }

        public ElementLayout LabelLayout
        {
            get { return m_labelLayout; }
            set
            {
                m_labelLayout = value;
                if (Parent != null)
                    Parent.SetFlags(ElementInternalFlags.LayoutUpdated);
            }
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            Graphics gx = e.Graphics;
            // When the row is at least as tall as the box, the box is set to rect.Height - 1
            // because DrawRectangle covers one pixel beyond the given height, which would
            // otherwise push the bottom border out of the row.
            Rectangle rectElement = m_colorBoxLayout.GetBounds(rect);
            if (rect.Height >= rectElement.Height)
                rectElement.Height = rect.Height - 1;
            // Box drawing is skipped when it lies outside the invalidated clip area; the label is
            // handled separately below.
            if (rectElement.IntersectsWith(e.Clip.Rectangle))
            {
                if (!Color.IsEmpty)
                {
                    using (Brush brush = new SolidBrush(Color))
                    {
                        // The fill is inset one pixel so the white inner line sits inside the
                        // black border drawn on the uninset bounds.
                        Rectangle bounds = rectElement;
                        bounds.Inflate(-1, -1);

                        gx.FillRectangle(brush, bounds);
                        gx.DrawRectangle(m_whitePen, bounds); //thin white line
                        gx.DrawRectangle(m_blackPen, rectElement);
                    } 
                }
                else
                {
                    // incomplete box
                    gx.DrawRectangle(m_blackPen, rectElement);
                    // With no color the outline is crossed by both diagonals.
                    gx.DrawLine(m_blackPen, rectElement.Left, rectElement.Top, rectElement.Right, rectElement.Bottom);
                    gx.DrawLine(m_blackPen, rectElement.Left, rectElement.Bottom, rectElement.Right, rectElement.Top);
                }
            }

            // The label is drawn only when shown and Text is non-empty, in bounds from the label
            // layout, which by default start 34 pixels from the left.
            if (ShowColorName && !string.IsNullOrEmpty(Text))
            {
                Rectangle rectLabel = m_labelLayout.GetBounds(rect);
                DrawString(gx, Text, rectLabel);
            }
        }

        protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleElement(factor, specified);
            // Only the per-instance layouts are scaled, and only when some bound is specified; the
            // static defaults stay unscaled for new items.
            if (specified != BoundsSpecified.None)
            {
                m_colorBoxLayout.Scale(factor.Width, factor.Height);
                m_labelLayout.Scale(factor.Width, factor.Height);
            }
        }

        // when the control is inserted into the palette, this method is used to set a default appearance
        internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
        {
            // The given appearance and style are not used; the item gets 2-pixel horizontal and
            // 1-pixel vertical padding and left-aligned text.
            Padding = new Thickness(2, 1, 2, 1);
            m_textAlignment = Renvaren.Drawing.Alignment.Left;
        }
    }
}
