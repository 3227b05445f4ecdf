/*
 * Two layout helpers live here. TemplateList keeps a fixed-size array of UIControl templates and
 * applies bulk operations (dispose, draw-object reset, scaling, enabling, data context, font,
 * layout, container) to each non-null entry. UIWrapPanel arranges its children in lines and wraps
 * to a new line when the next child would overflow the content extent: rows when horizontal,
 * columns when vertical. Its OnRearrange works in two passes over the lines, each found by
 * CalcChildrenWidth or CalcChildrenHeight. The first pass measures the total cross size to place
 * the block of lines; the second places each child with RecalculateBounds.
 */
using System;
using System.Xml;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.Controls;
using System.Drawing;
using Renvaren.Controls.CommonControls;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    // that's the structure that holds dynamically as space for dynamicly allocated controls, so called templates
    internal class TemplateList
    {
        /// <summary>
        /// Slots are null until assigned through the indexer, and every bulk method skips null
        /// slots.
        /// </summary>
        private UIControl[] m_list;
        /// <summary>
        /// Allocated with the same length as m_list, so index i in one matches index i in the
        /// other.
        /// </summary>
        private Rectangle[] m_rect;
        /// <summary>
        /// Set to true while a bulk pass touches the templates and set back to false afterwards. It
        /// is reset to false rather than to its earlier value, so a nested bulk call clears it
        /// early for the outer one.
        /// </summary>
        public bool SuspendTemplateInvalidate = false;

        public TemplateList(int tmpCount)
        {
            m_list = new UIControl[tmpCount];
            m_rect = new Rectangle[tmpCount];
        }

        /// <summary>
        /// Nulling m_list makes IsDisposed true, and the null check makes a second Dispose call do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_list != null)
            {
                SuspendTemplateInvalidate = true;
                for (int i = 0; i < m_list.Length; i++)
                {
                    if (m_list[i] != null)
                    {
                        m_list[i].Dispose();
                        m_list[i] = null;
                    }
                }
                m_list = null;
                SuspendTemplateInvalidate = false;
            }
        }

        public bool IsDisposed
        {
            get
            {
                return m_list == null;
            }
        }

        /// <summary>
        /// Returns the backing array itself, not a copy, so writes through this IList change the
        /// templates. Being an array, it has a fixed size.
        /// </summary>
        public IList List
        {
            get
            {
                return m_list;
            }
        }

        public UIControl this[int index]
        {
            get
            {
                return m_list[index];
            }
            set
            {
                m_list[index] = value;
            }
        }

        /// <summary>
        /// Flags.Empty clears each template's draw objects. Any other value is OR-ed into the
        /// existing flags, so calls accumulate. The round trip through ushort keeps only the low 16
        /// bits.
        /// </summary>
        public void ResetDrawObjects(Renvaren.UIElements.Internals.DrawObjects.Flags flags)
        {
            if (m_list != null)
            {
                SuspendTemplateInvalidate = true;
                for (int i = 0; i < m_list.Length; i++)
                {
                    UIControl uiTemplate = m_list[i];
                    if (uiTemplate != null)
                    {
                        if (flags == Renvaren.UIElements.Internals.DrawObjects.Flags.Empty)
                            uiTemplate.m_actualDrawObjects.Empty();
                        else
                            uiTemplate.m_actualDrawObjects.m_flagsEx |= (Renvaren.UIElements.Internals.DrawObjects.Flags)(ushort)flags;
                    }
                }
                SuspendTemplateInvalidate = false;
            }
        }



        public void RegisterAsTemplate(UIControl parent)
        {
            if (m_list != null)
            {
                SuspendTemplateInvalidate = true;
                foreach (UIControl uiTemplate in m_list)
                {
                    if (uiTemplate != null)
                        uiTemplate.RegisterAsTemplate(parent);
                }
                SuspendTemplateInvalidate = false;
            }
        }

        public void Enabled(bool bEnabled)
        {
            SuspendTemplateInvalidate = true;
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null)
                    uiTemplate.Enabled = bEnabled;
            }
            SuspendTemplateInvalidate = false;
        }

        public void Scale(SizeF includedFactor, SizeF excludedFactor)
        {
            SuspendTemplateInvalidate = true;
            foreach (UIControl uiTemplate in m_list)
			{
                if (uiTemplate != null)
                    uiTemplate.Scale(includedFactor, excludedFactor);
            }
            SuspendTemplateInvalidate = false;
        }

        public void Scale(SizeF factor)
        {
            SuspendTemplateInvalidate = true;
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null)
                    uiTemplate.Scale(factor, factor);
            }
            SuspendTemplateInvalidate = false;
        }

        public void SetDataContext(object obj)
        {
            SuspendTemplateInvalidate = true;
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null)
                    uiTemplate.DataContext = obj;
            }
            SuspendTemplateInvalidate = false;
        }

        public void ResetFont()
        {
            SuspendTemplateInvalidate = true;
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null)
                    uiTemplate.ResetFont();
            }
            SuspendTemplateInvalidate = false;
        }

        public void ApplyLayoutChanges()
        {
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null && uiTemplate.LayoutRecalculationNeeded)
                    uiTemplate.ProcessLayoutUpdate();
            }
        }

        public void SetContainer(Renvaren.UIElements.Controls.UIElementControl control, UIControl parent)
        {
            foreach (UIControl uiTemplate in m_list)
            {
                if (uiTemplate != null)
                    uiTemplate.SetContainer(control, parent);
            }
        }

    }
    /* end of TemplateList */
}

namespace Renvaren.UIElements
{
    /// <summary>
    /// Panel that wraps its children into lines. The Children*Alignment properties position
    /// children within each line and the block of lines within the panel.
    /// </summary>
    public class UIWrapPanel : UIStackPanel
    {
        private HAlignment m_childrenHAlignment;
        private VAlignment m_childrenVAlignment;

        public UIWrapPanel()
            : base()
        {
            // Matches ShouldSerializeOrientation, which skips writing Horizontal because it is the
            // default.
            m_orientation = Orientation.Horizontal;//set default value
        }
        public UIWrapPanel(UIScrollView src)
            : base(src)
        {
            m_orientation = Orientation.Horizontal;//set default value
        }

        /// <summary>
        /// Gets or sets the horizontal alignment which is applied on each child item.
        /// </summary>
        [DefaultValue(HAlignment.Left)]
        [System.Xml.Serialization.XmlAttribute]
		public HAlignment ChildrenHorizontalAlignment
        {
            get { return m_childrenHAlignment; }
            set 
            {
                // Rearranges only when the value actually changes, so setting the same value costs
                // nothing.
                if (m_childrenHAlignment != value)
                {
                    m_childrenHAlignment = value;
                    Rearrange();
                }   
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment which is applied on each child item.
        /// </summary>
        [DefaultValue(VAlignment.Top)]
        [System.Xml.Serialization.XmlAttribute]
		public VAlignment ChildrenVerticalAlignment
        {
            get { return m_childrenVAlignment; }
            set 
            {
                if (m_childrenVAlignment != value)
                {
                    m_childrenVAlignment = value;
                    Rearrange();
                }   
            }
        }

        protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            // The RearrangePanel flag is set before base scaling, so a rearrange is pending for
            // the scaled sizes.
            SetFlags(ElementInternalFlags.RearrangePanel);
            base.ScaleElement(factor, specified);
        }

        // Counts the visible children from first up to next; returns at least 1.
        private int CountVisibleChildren(int first, int next)
        {
            int visible = 0;
            for (int k = first; k < next; k++)
            {
                if (Children[k].ElementIsVisible)
                    visible++;
            }
            // The minimum of 1 keeps the Stretch division in OnRearrange from dividing by zero
            // when a line has no visible child.
            return visible > 0 ? visible : 1;
        }

        /// <summary>
        /// Scans from j and adds estimated widths plus hPadding. It stops before the first visible
        /// child that would exceed contentSize.Width and leaves j on that child; height receives
        /// the tallest child in the line. Example: width 100, hPadding 5, widths 40, 40, 30 give
        /// 45, then 90, then 120, which overflows. The method returns 85 and j points at the third
        /// child.
        /// </summary>
        private int CalcChildrenWidth(ref int j, ref int height, Size contentSize, int hPadding)
        {
            int width = 0;
            int childrenCount = Children.Count;
            
            height = 0;
            
            while (j < childrenCount)
            {
                UIElement element = Children[j];
                if (element.ElementIsVisible)
                {
                    Size size = element.EstimatedSize(contentSize);
                    width += size.Width;
                    if(width > contentSize.Width)
                    {
                        width -= size.Width;
                        break;
                    }
                    width += hPadding;
                    if (height < size.Height)
                        height = size.Height;

                }
                j++;
            }
            // A positive height means at least one visible child fitted; the trailing padding is
            // dropped.
            if (height > 0) 
                return width - hPadding;

            // Nothing fitted, e.g. the first child is wider than the content. That child forms a
            // line by itself with its current Width and Height. j still advances so the caller's
            // loop makes progress, even when the child is invisible and 0 is returned.
            if (j < childrenCount)
            {
                UIElement element = Children[j++];
                if (element.ElementIsVisible)
                {
                    height = element.Height;
                    return element.Width;
                }
            }
            return 0;
        }

        /// <summary>
        /// Vertical counterpart of CalcChildrenWidth. It fills a column against contentSize.Height
        /// and reports the widest child through width.
        /// </summary>
        private int CalcChildrenHeight(ref int j, ref int width, Size contentSize, int vPadding)
        {
            int height = 0;
            int childrenCount = Children.Count;
            
            width = 0;
            
            while (j < childrenCount)
            {
                UIElement element = Children[j];
                if (element.ElementIsVisible)
                {
                    Size size = element.EstimatedSize(contentSize);
                    height += size.Height;
                    if(height > contentSize.Height)
                    {
                        height -= size.Height;
                        break;
                    }
                    height += vPadding;
                    if (width < size.Width)
                        width = size.Width;
                }
                j++;
            }

            if (width > 0) 
                return height - vPadding;
            
            if (j < childrenCount)
            {
                UIElement element = Children[j++];
                if (element.ElementIsVisible)
                {
                    width = element.Width;
                    return element.Height;
                }
            }
            return 0;
        }


        protected override bool ShouldSerializeOrientation()
        {
            return m_orientation != Orientation.Horizontal;
        }

		/// <summary>
		/// Returns Size.Empty for no children; otherwise it returns the extent the lines occupy.
		/// </summary>
		protected override Size OnRearrange(Size contentSize)
		{
			int count = Children.Count;

			if (count == 0)
				return Size.Empty;

			int hPadding, vPadding;
			Size temp = ChildrenSpacing;
			hPadding = temp.Width;
			vPadding = temp.Height;
			if (Orientation == Orientation.Vertical)
			{
				Rectangle r = Rectangle.Empty;

				// cX is the available column height, used below to offset or stretch children
				// within each column.
				int cX = contentSize.Height;
				int height = 0;
				int extraWidth = 0;

				#region check layout
				// With None, columns start at x = 0 and no measuring pass is done.
				if (m_childrenHAlignment == HAlignment.None)
				{
					contentSize.Width = 0;
				}
				else
				{
					int width = 0;
					int vSpaces = 0;

					// Measuring pass: sums column widths plus hPadding and counts the columns in
					// vSpaces. Setting i = j - 1 makes the loop continue at the first child of the
					// next column.
					for (int i = 0; i < count; i++)
					{
						int j = i;
						int tmp = 0;
						CalcChildrenHeight(ref j, ref tmp, contentSize, vPadding);
						width += tmp + hPadding;
						vSpaces++;
						i = j - 1;
					}
					width -= hPadding;

					// From here contentSize.Width holds the x where the next column starts.
					// Example: width 300, columns 80 and 100, hPadding 10 give a total of 190.
					// Center starts at (300 - 190) / 2 = 55, and Right starts at 110.
					if (m_childrenHAlignment == HAlignment.Center)
						contentSize.Width = (contentSize.Width - width) / 2;
					else if (m_childrenHAlignment == HAlignment.Right)
						contentSize.Width = contentSize.Width - width;
					else
					{
						// Other alignments spread the leftover space over the gaps, one fewer than
						// the columns. In the example above, Left gets extraWidth 110, so the
						// second column starts at 200 and ends at 300. A single column gets no
						// extra.
						if (--vSpaces > 0)
							extraWidth = (contentSize.Width - width) / vSpaces;

						contentSize.Width = 0;
					}
				}
				#endregion

				for (int i = 0; i < count; i++)
				{
					int expHeight = 0;
					int j = i;
					int actWidth = 0;
					int align = 0;

					expHeight = CalcChildrenHeight(ref j, ref actWidth, contentSize, vPadding);

					r.Y = 0;
					// Stretch adds an equal share of the column's spare height to each visible
					// child. Bottom and Center only shift the column's starting y.
					if (m_childrenVAlignment == VAlignment.Stretch)
						align = (cX - expHeight) / CountVisibleChildren(i, j);
					else if (m_childrenVAlignment == VAlignment.Bottom)
						r.Y = cX - expHeight;
					else if (m_childrenVAlignment == VAlignment.Center)
						r.Y = (cX - expHeight) / 2;

					r.X = contentSize.Width;
					// Every child in the column gets the column's widest width.
					r.Width = actWidth;

					for (int n = i; n < j; n++)
					{
						UIElement element = Children[n];
						if (element.ElementIsVisible)
						{
							r.Height = element.EstimatedSize(contentSize).Height + align;
							element.RecalculateBounds(r, false);

							// After the last child r.Y includes one trailing vPadding, which is
							// removed from the final height below.
							r.Y += r.Height + vPadding;
						}
					}

					i = j - 1;

					if (height < r.Y)
						height = r.Y;

					contentSize.Width += actWidth + hPadding + extraWidth;
				}

				// The returned width includes the starting offset from Center or Right alignment,
				// minus the trailing padding and extra gap added after the last column.
				contentSize.Height = height - vPadding;
				contentSize.Width -= hPadding + extraWidth;
			}
			else
			{
				// Horizontal layout mirrors the vertical branch with the axes swapped: lines are
				// rows, cX is the available row width, and contentSize.Height becomes the y cursor
				// of the next row.
				Rectangle r = Rectangle.Empty;

				int cX = contentSize.Width;
				int width = 0;
				int extraHeight = 0;

				#region check layout
				if (m_childrenVAlignment == VAlignment.None)
				{
					contentSize.Height = 0;
				}
				else
				{
					int height = 0;
					int vSpaces = 0;
					for (int i = 0; i < count; i++)
					{
						int j = i;
						int tmp = 0;
						CalcChildrenWidth(ref j, ref tmp, contentSize, hPadding);
						height += tmp + vPadding;
						vSpaces++;
						i = j - 1;
					}
					height -= vPadding;

					if (m_childrenVAlignment == VAlignment.Center)
						contentSize.Height = (contentSize.Height - height) / 2;
					else if (m_childrenVAlignment == VAlignment.Bottom)
						contentSize.Height = contentSize.Height - height;
					else
					{
						// Same gap distribution as in the vertical branch: the leftover height is
						// split over rows minus one gaps.
						if (--vSpaces > 0)
							extraHeight = (contentSize.Height - height) / vSpaces;

						contentSize.Height = 0;
					}
				}
				#endregion

				for (int i = 0; i < count; i++)
				{
					int expWidth = 0;
					int j = i;
					int actHeight = 0;
					int align = 0;

					expWidth = CalcChildrenWidth(ref j, ref actHeight, contentSize, hPadding);

					r.X = 0;
					// Stretch widens each visible child by an equal share of the row's spare
					// width, using CountVisibleChildren to avoid division by zero.
					if (m_childrenHAlignment == HAlignment.Stretch)
						align = (cX - expWidth) / CountVisibleChildren(i, j);
					else if (m_childrenHAlignment == HAlignment.Right)
						r.X = cX - expWidth;
					else if (m_childrenHAlignment == HAlignment.Center)
						r.X = (cX - expWidth) / 2;

					r.Y = contentSize.Height;
					r.Height = actHeight;

					for (int n = i; n < j; n++)
					{
						UIElement element = Children[n];
						if (element.ElementIsVisible)
						{
							r.Width = element.EstimatedSize(contentSize).Width + align;
							element.RecalculateBounds(r, false);

							r.X += r.Width + hPadding;
						}
					}

					i = j - 1;

					if (width < r.X)
						width = r.X;

					contentSize.Height += actHeight + vPadding + extraHeight;
				}

				// The width is the widest row end minus its trailing hPadding. The height drops
				// the padding and extra gap added after the last row.
				contentSize.Width = width - hPadding;
				contentSize.Height -= vPadding + extraHeight;
			}

			return contentSize;
		}

        /// <summary>
        /// Every child added to the panel may be both moved and resized by the layout.
        /// </summary>
        internal override void SetDefaultChildBehavior(UIElement element)
        {
            element.SetLayoutBehavior(Renvaren.UIElements.LayoutBehaviorRules.MoveableAndSizeable);
        }

        internal override void InitChildLayout(UIElement element)
        {
            // The initial layout is centered on both axes and uses the element's current Width and
            // Height.
            element.m_layout = new ElementLayout(HAlignment.Center, VAlignment.Center,
                0, 0, 0, 0, element.Width, element.Height);
        }
    }
}
