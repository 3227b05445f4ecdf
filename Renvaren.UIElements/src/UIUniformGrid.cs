using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.Drawing;
using System.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>
    /// A UIUniformGrid control constructs the inner elements in a uniform grid,
    /// where each cell in the grid is the same size.
    /// All the positions of the children inside the UIHolder are always readonly.
    /// </summary>
    public class UIUniformGrid : UIPanel
    {
        /// <summary>
        /// Index offset added to every child's slot, so the first child lands in this column of row
        /// 0 and later children follow on from there.
        /// </summary>
        private int m_firsColumn;
		private Thickness m_childPadding = Thickness.Empty;
        private Size m_cellSize = Size.Empty;
        private int m_columns = 2;
        private int m_rows = 2;        

        /// <summary>
        /// Constructor.
        /// </summary>
        public UIUniformGrid()
            : base()
        {   
            // The grid places children purely by their index, so a child's own layout change does
            // not need to trigger a full rearrange.
            SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged, false);
        }
		
		/// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="src">UIScrollView from which to copy properties.</param>
        public UIUniformGrid(UIScrollView src)
            : base(src)
        {
            // Same as the default constructor: children are placed by index, not by their own
            // layout.
            SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged, false);
        }

		/// <summary>
        /// The column of the first UIElement.
        /// </summary>
        /// <remarks>Columns are indexed 0, 1, 2... Left to right.</remarks>
        [XmlAttribute]
        [DefaultValue(0)]
        public int FirstColumn
        {
            get
            {
                return m_firsColumn;
            }
            set
            {
                if (m_firsColumn != value)
                {
                    if (value < 0)
                        throw new ArgumentException("Value must be a positive number.");

                    this.m_firsColumn = value;

                    this.Rearrange();
                }
            }
        }

		/// <summary>
        /// Number of columns.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(2)]
        public int Columns
        {
            get
            {
                return m_columns;
            }
            set
            {
                if (m_columns != value)
                {
                    if (value < 1)
                        throw new ArgumentException("Value must be a positive number.");

                    m_columns = value;
                    // Keeps CellSize current between rearranges, e.g. a content width of 300 and 3
                    // columns gives cells 100 wide. Integer division drops any remainder.
                    m_cellSize.Width = ContentSize.Width / m_columns;

                    this.Rearrange();
                }
            }
        }

        /// <summary>
        /// Number of rows.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(2)]
        public int Rows
        {
            get
            {
                return m_rows;
            }
            set
            {
                if (m_rows != value)
                {
                    if (value < 1)
                        throw new ArgumentException("Value must be a positive number.");

                    m_rows = value;
                    // Keeps CellSize current between rearranges; the leftover height from integer
                    // division stays unused.
                    m_cellSize.Height = ContentSize.Height / m_rows;

                    this.Rearrange();
                }
            }
        }

        /// <summary>
        /// Size of an individual cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size CellSize
        {
            get
            {
                return m_cellSize;
            }
        }
		
		/// <summary>
        /// The cell padding that is used to separate the elements in a table.
        /// </summary>
        [XmlAttribute]
		public Thickness CellPadding
		{
			get
			{
				return this.m_childPadding;
			}
			set
			{
				if(this.m_childPadding != value)
				{
					this.m_childPadding = value;
					this.Rearrange();
				}
			}
		}
		
		/// <summary>
		/// Keeps CellPadding out of serialized output while it is empty.
		/// </summary>
		private bool ShouldSerializeCellPadding()
		{
			return !m_childPadding.IsEmpty;
		}

        /// <summary>		
        /// Internal.
        /// </summary>
        /// <param name="element">Element to be set.</param> 
        internal override void SetDefaultChildBehavior(UIElement element)
        {
            // Children are sized by the grid to fill their cell, so they get a sizeable layout by
            // default.
            element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
        }

		/// <summary>		
        /// Internal.
        /// </summary>
        /// <param name="element">Element.</param> 
        internal override void InitChildLayout(UIElement element)
        {
            // Any layout a child had is cleared, since its position comes only from its index in
            // the grid.
            element.m_layout = ElementLayout.Empty;
        }

		/// <summary>		
        /// Internal.
        /// </summary>
        /// <param name="ctrl">Element.</param> 
        protected internal override System.Drawing.Rectangle GetElementArea(UIElement ctrl)
        {
            if (!this.IsScroller(ctrl))
            {
                //gets the dimension of the client area
                Size size = ChildrenArea;
                if (size.Width > 0 && size.Height > 0)
                {
                    int index;
                    if ((index = Children.IndexOf(ctrl)) >= 0)
                    {
                        // The child fills its cell minus the padding on both sides, e.g. a 100x50
                        // cell with padding 5 on every side gives a 90x40 area offset by (5, 5).
                        Rectangle absolute = new Rectangle(0, 0, m_cellSize.Width - m_childPadding.Horizontal, m_cellSize.Height - m_childPadding.Vertical);
                        // The index counts hidden children too, matching OnRearrange, which also
                        // keeps a slot for each hidden child.
                        index += m_firsColumn;
                        // With FirstColumn 1 and 2 columns, child 0 maps to index 1 (row 0, col 1)
                        // and child 1 maps to index 2 (row 1, col 0).
                        int row = index / m_columns;
                        int col = index % m_columns;
                        absolute.X = m_childPadding.Left + col * m_cellSize.Width;
                        absolute.Y = m_childPadding.Top + row * m_cellSize.Height;
                        return absolute;
                    }
                }
                // An empty rectangle means "no slot": the client area has no size, or the element
                // is not a child.
                return Rectangle.Empty;
            }
            else
            {
                return base.GetElementArea(ctrl);
            }
        }

        internal override bool ChildPositionChanged(UIElement ctrl)
        {
            Rectangle absolute = this.GetElementArea(ctrl);
            // The position is applied only when a slot exists; returning false leaves the child
            // where it is.
            if(!absolute.IsEmpty)
            {
                ctrl.SetGridPanelPosition(absolute, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Internal.
        /// </summary>
        /// <param name="contentSize">The size of the content client area.</param>
        protected override Size OnRearrange(Size contentSize)
        {
            int cnt = this.Children.Count;
            // Recomputed on every rearrange, e.g. content 200x100 with 2 columns and 2 rows gives
            // 100x50 cells.
            m_cellSize = new Size(contentSize.Width / m_columns, contentSize.Height / m_rows);

            // Cell size is still updated before this return, so CellSize holds even for an empty
            // grid.
            if (cnt == 0)
                return Size.Empty;
            // compute the child item dimension
            int cellWidth = m_cellSize.Width;
            int cellHeight = m_cellSize.Height;
            // initilize child item position
            int col = m_firsColumn;
            int row = 0;
            // loop through all children
            Rectangle absolute = new Rectangle(0, 0, cellWidth - m_childPadding.Horizontal, cellHeight - m_childPadding.Vertical);
            for (int i = 0; i < cnt; i++)
            {
                UIElement elt = Children[i];
                // Hidden children are not positioned, but the column still advances below, so they
                // keep their empty cell.
                if (elt.ElementIsVisible)
                {
                    absolute.X = m_childPadding.Left + (col * cellWidth);
                    absolute.Y = m_childPadding.Top + (row * cellHeight);
                    elt.SetGridPanelPosition(absolute, false);
                }
                // spin to the next column
                if(col == m_columns-1)
                {
                    col = 0;
                    row++;
                }
                else
                {
                    col++;
                }
            }   
            // The reported size is the whole grid without the division remainder, e.g. 201 wide
            // over 2 columns reports 200.
            contentSize.Width = cellWidth * m_columns;
            contentSize.Height = cellHeight * m_rows;
            return contentSize;
        }

        /// <summary>
        /// Internal.
        /// </summary>
        /// <param name="e">PaintEventArgs.</param>
        /// <param name="clientArea">The client area.</param>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle clientArea)
        {
            // compute the child item dimension
            int cellWidth = m_cellSize.Width;
            int cellHeight = m_cellSize.Height;
            // initilize child item position
            int col = m_firsColumn;
            int row = 0;
            // must intersect the repaint rect with the holder rect to avoid unnecessary children draw
            Rectangle repaint = e.Clip.Rectangle;
            // the client area
            Rectangle absolute = new Rectangle(0, 0, cellWidth - m_childPadding.Horizontal, cellHeight - m_childPadding.Vertical);
            Point origin = clientArea.Location;
            // get this residual origin before overriding it with the child's bound
            Point scrollResidual = this.ScrollPosition;
            // The scroll position plus the view origin gives the total shift applied to every
            // child below.
            Point viewOrigin = this.ViewOrigin;
            // get the number of children
            int cnt = Children.Count;
            // eliminate unnecessary painting
            repaint.Intersect(clientArea);
            scrollResidual.Offset(viewOrigin.X, viewOrigin.Y);
            origin.Offset(-scrollResidual.X, -scrollResidual.Y);

            // loop through all children
            for (int i = 0; i < cnt; i++)
            {
                UIElement elt = Children[i];

                // only draws if visible
                if (elt.ElementIsVisible)
                {
                    // get the child's bounds
                    Rectangle pos = elt.Bounds;

                    // offset the child in accordance to the position of the holder
                    pos.Offset(origin.X, origin.Y);

                    // repaint if necessary
                    if (clientArea.IntersectsWith(repaint))
                    {
                        absolute.X = origin.X + m_childPadding.Left+ (col * cellWidth);
                        absolute.Y = origin.Y + m_childPadding.Top + (row * cellHeight);

                        // is the item drawn outside its cell, then we need clipping...
                        if (pos.X < absolute.X || pos.Y < absolute.Y || pos.Right > absolute.Right || pos.Bottom > absolute.Bottom)
                        {
                            // save clip to alter it
                            UIClip oldClip = e.Clip;

                            // Starts from a clip on the child's bounds, then narrows it to the
                            // cell so drawing cannot bleed into neighbours.
                            UIClip clip = m_actualDrawObjects.SetClip(e, pos, false);

                            // is the child's bounds overlapped with the holder,
                            // then we need to clipping...
                            if (clip.Region != null)
                            {
                                clip.IntersectClip(e.Graphics, absolute);
                            }
                            else
                            {
                                // clip to holder
                                clip = new UIClip(e, absolute);
                            }

                            // set the new clip
                            e.SetClip(clip);

                            // draw the child using the alterated clip
                            elt.DrawElement(e, pos.Location);

                            // restore the original clip
                            e.SetClip(oldClip);

                            // remove the clip
                            clip.Region.Dispose();
                        }
                        else
                        {
                            // draw the child normally
                            elt.DrawElement(e, pos.Location);
                        }
                    }
                }

                // spin to the next column
                if (col == m_columns - 1)
                {
                    col = 0;
                    row++;
                }
                else
                {
                    col++;
                }

            }   // next child
        }        
    }
}
