/*
 * Stacks a panel's children in one column or one row, in child order, with a fixed gap between
 * them. MeasureContentSize both measures and positions: a first pass estimates each visible
 * child's size, a second places each child with a non-zero extent after the previous one's
 * resulting bounds. Rearrange, triggered by spacing, orientation or child position changes,
 * reaches it through OnRearrange. Changing the orientation also resets each child's layout
 * behavior and the scroll position.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents a container control that can contain multiple child controls.
    /// </summary>
    public class UIStackPanel : UIPanel
    {
        /// <summary>
        /// Only Height is used in a vertical stack and only Width in a horizontal one.
        /// </summary>
        private Size m_childrenSpacing = Size.Empty;
        internal Orientation m_orientation = Orientation.Vertical;

        public UIStackPanel()
            : base()
        {
        }

        public UIStackPanel(UIScrollView src)
            : base(src)
        {
        }

        /// <summary>
        /// Gets or sets the spacing between the child controls of a UIStackPanel.
        /// </summary>
        /// <value>The children spacing.</value>
        [DefaultValue("0,0"), XmlAttribute]
        public Size ChildrenSpacing
        {
            get { return m_childrenSpacing; }
            set
            {
                if (m_childrenSpacing != value)
                {
                    m_childrenSpacing = value;
                    Rearrange();
                }
            }
        }

        /// <summary>
        /// Gets or sets an enum value that returns the orientation of the child elements coordinates.
        /// </summary>
        /// <value>The orientation.</value>
        [XmlAttribute]
        public Orientation Orientation
        {
            get { return m_orientation; }
            set
            {
                if (m_orientation != value)
                {
                    ((UIRectangle)this).SetFlags(ElementInternalFlags.RearrangePanel);
                    m_orientation = value;
                    if (Children.Count > 0)
                    {
                        // Children's behavior rules depend on the stacking axis, so each one is
                        // reassigned for the new orientation before rearranging.
                        foreach (UIElement child in Children)
                        {
                            SetDefaultChildBehavior(child);
                        }
                    }
                    SilentScrollPositionChange(Point.Empty);
                    Rearrange();
                }
            }
        }

        protected virtual bool ShouldSerializeOrientation()
        {
            // Vertical is the default, so only a horizontal orientation is serialized.
            return m_orientation != Orientation.Vertical;
        }

        protected override Size OnRearrange(Size availableSize)
        {
            // The Graphics is needed for measuring and is disposed right after; measuring also
            // positions the children.
            using (UIGraphics ux = CreateGraphicsEx())
                return MeasureContentSize(ux.Graphics, availableSize);
        }

        internal override bool ChildPositionChanged(UIElement ctrl)
        {
            // Any child move restacks the whole panel, since each child is placed after the ones
            // before it.
            Rearrange();
            return true;
        }

        protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
        {
            bool AS = this.AutoSize;
            // With no children an auto-sized panel collapses to zero; otherwise the panel keeps
            // its current width and height on each axis it doesn't stretch along, and reports 0 on
            // stretched ones.
            if (Children.Count == 0)
            {
                if (AS)
                    return Size.Empty;
                else
                {
                    Size sz = Size.Empty;
                    if (HorizontalAlignment != HAlignment.Stretch)
                        sz.Width = this.Size.Width;
                    if (VerticalAlignment != VAlignment.Stretch)
                        sz.Height = this.Size.Height;
                    return sz;
                }
            }

            // csizes is indexed like Children; hidden children keep Size.Empty so the second pass
            // skips them, and rows counts every child to keep the indices aligned.
            Size[] csizes = new Size[Children.Count];

            Size sizeMax = Size.Empty;
            int size;
            int rows = 0;
            foreach (UIElement child in Children)
            {
                if (child.ElementIsVisible)
                {
                    Size s2 = child.EstimatedSize(availableSize);
                    csizes[rows] = s2;

                    if (sizeMax.Width < s2.Width)
                        sizeMax.Width = s2.Width;
                    if (sizeMax.Height < s2.Height)
                        sizeMax.Height = s2.Height;
                }
                rows++;
            }
            // An auto-sized panel whose visible children all measure zero reports zero as well.
            if (AS && sizeMax == Size.Empty) return Size.Empty;

            rows = 0;
            if (Orientation == Orientation.Vertical)
            {
                size = 0;

                int spacing = m_childrenSpacing.Height;
                // Every child gets the same cross-axis extent: the widest child when AutoSize is
                // on, otherwise the available width.
                int width = AutoSize ? sizeMax.Width : availableSize.Width;

                foreach (UIElement child in Children)
                {
                    if (csizes[rows].Height > 0)
                    {
                        child.SetStackPanelPosition(new Rectangle(0, size, width, csizes[rows].Height), true);
                        // The next slot starts after the child's resulting Bounds, not after its
                        // estimate.
                        size = child.Bounds.Bottom + spacing;
                    }
                    rows++;
                }
                // Subtracting spacing drops the gap after the last child: heights 20 and 30 with
                // spacing 5 put children at y 0 and 25, size ends at 60 and the height is 55. The
                // reported width is the widest child whether or not AutoSize is on.
                availableSize.Height = size - spacing;
                availableSize.Width = sizeMax.Width;
            }
            else
            {
                size = 0;

                int spacing = m_childrenSpacing.Width;
                // Mirrors the vertical case, with x and width in place of y and height.
                int height = AutoSize ? sizeMax.Height : availableSize.Height;

                foreach (UIElement child in Children)
                {
                    if (csizes[rows].Width > 0)
                    {
                        child.SetStackPanelPosition(new Rectangle(size, 0, csizes[rows].Width, height), false);
                        size = child.Bounds.Right + spacing;
                    }
                    rows++;
                }
                availableSize.Width = size - spacing;
                availableSize.Height = sizeMax.Height;
            }
            return availableSize;
        }

        internal override void InitChildLayout(UIElement element)
        {
            // A new child starts centered with zero margins at its current size.
            element.m_layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height);
        }

        internal override void SetDefaultChildBehavior(UIElement element)
        {
            // The rule set follows the stacking axis, which is why the Orientation setter
            // reapplies it to every child.
            if (m_orientation == Orientation.Vertical)
                element.SetLayoutBehavior(LayoutBehaviorRules.TopZeroWidthDist
                    | LayoutBehaviorRules.HAlignDist | LayoutBehaviorRules.VerticalFixedSize);
            else
                element.SetLayoutBehavior(LayoutBehaviorRules.LeftZeroHeightDist |
                    LayoutBehaviorRules.VAlignDist | LayoutBehaviorRules.HorizontalFixedSize);
        }
    }
}
