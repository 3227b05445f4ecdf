/*
 * Lays out visible children in rows (horizontal orientation, the default) or in columns (vertical
 * orientation). A new row or column starts when the next child's estimated size would overflow the
 * content width or height. For any cross alignment other than the default, OnRearrange first
 * measures every line through CalcChildrenWidth or CalcChildrenHeight to find the total extent. It
 * then measures each line again and places its children with RecalculateBounds. The two alignment
 * properties trigger Rearrange when they change, and invisible children are skipped everywhere and
 * get no bounds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Panel that places its children in rows or columns and wraps them when the available space is used up.
	/// </summary>
	public class UIWrapPanel : UIStackPanel
	{
		/// <summary>
		/// Both fields start at enum value 0 (Left and Top), which matches their DefaultValue
		/// attributes.
		/// </summary>
		private HAlignment m_childrenHAlignment;
		private VAlignment m_childrenVAlignment;

		public UIWrapPanel()
		{
			// Horizontal is the default orientation here, and ShouldSerializeOrientation relies on
			// that to skip writing it.
			m_orientation = Orientation.Horizontal;
		}

		public UIWrapPanel(UIScrollView src)
			: base(src)
		{
			m_orientation = Orientation.Horizontal;
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the children.
		/// </summary>
		[DefaultValue(HAlignment.Left)]
		[XmlAttribute]
		public HAlignment ChildrenHorizontalAlignment
		{
			get { return m_childrenHAlignment; }
			set
			{
				// Rearranges only on a real change, so assigning the same value again costs no
				// layout pass.
				if (m_childrenHAlignment != value)
				{
					m_childrenHAlignment = value;
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the children.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(VAlignment.Top)]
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
			// Sets RearrangePanel, one of the LayoutChangeMask bits, before the base scaling runs.
			SetFlags(ElementInternalFlags.RearrangePanel, true);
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
			// Clamped to 1 because the result is the divisor for the Stretch share in OnRearrange;
			// a line with no visible children would otherwise divide by zero.
			return visible > 0 ? visible : 1;
		}

		// Measures one row starting at index; index is moved past the row.
		private int CalcChildrenWidth(ref int index, ref int height, Size contentSize, int hPadding)
		{
			int rowWidth = 0;
			int count = Children.Count;
			height = 0;
			// Adds each visible child's estimated width plus padding. The first child that would
			// overflow contentSize.Width is taken back out and index stays on it, so that child
			// starts the next row. Example: width 100, padding 10 and three children 40 wide give
			// 50, then 100, then 140, which overflows; the row holds two children, index ends at 2
			// and the result is 100 - 10 = 90.
			for (; index < count; index++)
			{
				UIElement child = Children[index];
				if (!child.ElementIsVisible)
					continue;

				Size size = child.EstimatedSize(contentSize);
				rowWidth += size.Width;
				if (rowWidth > contentSize.Width)
				{
					rowWidth -= size.Width;
					break;
				}
				rowWidth += hPadding;
				if (height < size.Height)
					height = size.Height;
			}

			// Drops the padding added after the last child.
			if (height > 0)
				return rowWidth - hPadding;

			// Reached when no child fitted, as when the first visible child alone is wider than
			// the content. That child is consumed on its own with its current Width and Height, so
			// the caller's loop still moves forward.
			if (index < count)
			{
				UIElement single = Children[index++];
				if (single.ElementIsVisible)
				{
					height = single.Height;
					return single.Width;
				}
			}
			return 0;
		}

		// Measures one column starting at index; index is moved past the column.
		private int CalcChildrenHeight(ref int index, ref int width, Size contentSize, int vPadding)
		{
			int columnHeight = 0;
			int count = Children.Count;
			width = 0;
			// Same measurement along the height: children stack with vPadding until one would pass
			// contentSize.Height, and width becomes the widest child in the column.
			for (; index < count; index++)
			{
				UIElement child = Children[index];
				if (!child.ElementIsVisible)
					continue;

				Size size = child.EstimatedSize(contentSize);
				columnHeight += size.Height;
				if (columnHeight > contentSize.Height)
				{
					columnHeight -= size.Height;
					break;
				}
				columnHeight += vPadding;
				if (width < size.Width)
					width = size.Width;
			}

			if (width > 0)
				return columnHeight - vPadding;

			if (index < count)
			{
				UIElement single = Children[index++];
				if (single.ElementIsVisible)
				{
					width = single.Width;
					return single.Height;
				}
			}
			return 0;
		}

		protected override bool ShouldSerializeOrientation()
		{
			return m_orientation != Orientation.Horizontal;
		}

		protected override Size OnRearrange(Size contentSize)
		{
			int count = Children.Count;
			// No children gives an empty content size.
			if (count == 0)
				return Size.Empty;

			int hSpacing = ChildrenSpacing.Width;
			int vSpacing = ChildrenSpacing.Height;

			// Vertical orientation fills columns top to bottom and moves right. contentSize.Width
			// becomes the running X offset, while contentSize.Height stays the wrap limit.
			if (Orientation == Orientation.Vertical)
			{
				Rectangle bounds = Rectangle.Empty;
				int availableHeight = contentSize.Height;
				int maxBottom = 0;
				int extraSpacing = 0;

				// Left alignment needs no measuring pass, because the columns start at X 0.
				if (m_childrenHAlignment == HAlignment.Left)
				{
					contentSize.Width = 0;
				}
				else
				{
					int totalWidth = 0;
					int columns = 0;
					// This first pass only measures. Each call returns one column's width and
					// advances next, and i = next - 1 lets the loop increment resume at the next
					// column's first child.
					for (int i = 0; i < count; i++)
					{
						int next = i;
						int columnWidth = 0;
						CalcChildrenHeight(ref next, ref columnWidth, contentSize, vSpacing);
						totalWidth += columnWidth + hSpacing;
						columns++;
						i = next - 1;
					}
					totalWidth -= hSpacing;

					if (m_childrenHAlignment == HAlignment.Center)
					{
						contentSize.Width = (contentSize.Width - totalWidth) / 2;
					}
					else if (m_childrenHAlignment == HAlignment.Right)
					{
						contentSize.Width = contentSize.Width - totalWidth;
					}
					else
					{
						// Stretch spreads the free width over the gaps between columns; with a
						// single column extraSpacing stays 0 and the column sits at X 0.
						if (--columns > 0)
							extraSpacing = (contentSize.Width - totalWidth) / columns;
						contentSize.Width = 0;
					}
				}

				for (int first = 0; first < count; first++)
				{
					int next = first;
					int columnWidth = 0;
					int extraHeight = 0;
					int columnHeight = CalcChildrenHeight(ref next, ref columnWidth, contentSize, vSpacing);

					bounds.Y = 0;
					// Stretch grows each visible child in the column by an equal share of the free
					// height, and integer division drops the remainder.
					if (m_childrenVAlignment == VAlignment.Stretch)
						extraHeight = (availableHeight - columnHeight) / CountVisibleChildren(first, next);
					else if (m_childrenVAlignment == VAlignment.Bottom)
						bounds.Y = availableHeight - columnHeight;
					else if (m_childrenVAlignment == VAlignment.Center)
						bounds.Y = (availableHeight - columnHeight) / 2;

					bounds.X = contentSize.Width;
					bounds.Width = columnWidth;
					for (int k = first; k < next; k++)
					{
						UIElement child = Children[k];
						if (child.ElementIsVisible)
						{
							bounds.Height = child.EstimatedSize(contentSize).Height + extraHeight;
							child.RecalculateBounds(bounds, false);
							bounds.Y += bounds.Height + vSpacing;
						}
					}
					// Resumes the outer loop at the first child of the next column.
					first = next - 1;

					if (maxBottom < bounds.Y)
						maxBottom = bounds.Y;
					contentSize.Width += columnWidth + hSpacing + extraSpacing;
				}

				// Removes the trailing spacing, so the returned size reaches from the origin,
				// including any alignment offset, to the far edge of the children.
				contentSize.Height = maxBottom - vSpacing;
				contentSize.Width -= hSpacing + extraSpacing;
			}
			else
			{
				// Horizontal orientation mirrors the vertical branch with rows: contentSize.Height
				// is the running Y offset and contentSize.Width is the wrap limit.
				Rectangle bounds = Rectangle.Empty;
				int availableWidth = contentSize.Width;
				int maxRight = 0;
				int extraSpacing = 0;

				if (m_childrenVAlignment == VAlignment.Top)
				{
					contentSize.Height = 0;
				}
				else
				{
					int totalHeight = 0;
					int rows = 0;
					for (int i = 0; i < count; i++)
					{
						int next = i;
						int rowHeight = 0;
						CalcChildrenWidth(ref next, ref rowHeight, contentSize, hSpacing);
						totalHeight += rowHeight + vSpacing;
						rows++;
						i = next - 1;
					}
					totalHeight -= vSpacing;

					if (m_childrenVAlignment == VAlignment.Center)
					{
						contentSize.Height = (contentSize.Height - totalHeight) / 2;
					}
					else if (m_childrenVAlignment == VAlignment.Bottom)
					{
						contentSize.Height = contentSize.Height - totalHeight;
					}
					else
					{
						// Stretch example: height 200, two rows 50 high and vSpacing 10 give a
						// total of 110 and one gap, so extraSpacing is 90; the rows sit at Y 0 and
						// Y 150, and the second ends at 200.
						if (--rows > 0)
							extraSpacing = (contentSize.Height - totalHeight) / rows;
						contentSize.Height = 0;
					}
				}

				for (int first = 0; first < count; first++)
				{
					int next = first;
					int rowHeight = 0;
					int extraWidth = 0;
					int rowWidth = CalcChildrenWidth(ref next, ref rowHeight, contentSize, hSpacing);

					bounds.X = 0;
					// Example: available width 100 and a row width of 90 with two visible
					// children. Stretch adds 5 to each child (45 + 10 + 45 = 100), Right starts
					// the row at X 10, and Center starts it at X 5.
					if (m_childrenHAlignment == HAlignment.Stretch)
						extraWidth = (availableWidth - rowWidth) / CountVisibleChildren(first, next);
					else if (m_childrenHAlignment == HAlignment.Right)
						bounds.X = availableWidth - rowWidth;
					else if (m_childrenHAlignment == HAlignment.Center)
						bounds.X = (availableWidth - rowWidth) / 2;

					bounds.Y = contentSize.Height;
					bounds.Height = rowHeight;
					for (int k = first; k < next; k++)
					{
						UIElement child = Children[k];
						if (child.ElementIsVisible)
						{
							bounds.Width = child.EstimatedSize(contentSize).Width + extraWidth;
							child.RecalculateBounds(bounds, false);
							bounds.X += bounds.Width + hSpacing;
						}
					}
					first = next - 1;

					// bounds.X now holds the end of the row plus one trailing hSpacing, which the
					// final width subtracts.
					if (maxRight < bounds.X)
						maxRight = bounds.X;
					contentSize.Height += rowHeight + vSpacing + extraSpacing;
				}

				contentSize.Width = maxRight - hSpacing;
				contentSize.Height -= vSpacing + extraSpacing;
			}
			return contentSize;
		}

		internal override void SetDefaultChildBehavior(UIElement element)
		{
			// Children of this panel may be both moved and sized.
			element.SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
		}

		internal override void InitChildLayout(UIElement element)
		{
			// New children get a layout centred in both directions and sized to the element's
			// current Width and Height.
			element.m_layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height);
		}
	}
}
