using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a grid for uniform children.
	/// </summary>
	/// <remarks><see cref="UIUniformGrid"/> is a variation of <see cref="UIPanel"/>. The sizes of the children are the same. When <see cref="UIUniformGrid"/> is rearraiging its children the needed area (<see cref="DesiredSize"/>) is caluclated first. Than the grid is deployed in space according to <see cref="UIElement.HorizontalAlignment"/> and <see cref="UIElement.VerticalAlignment"/> of the grid and of its children. If the available space is smaller than <see cref="DesiredSize"/>, the children are clipped.</remarks>
	public class UIUniformGrid : UIPanel
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UIUniformGrid() : base()
		{
			ResetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="src">Source control.</param>
		public UIUniformGrid(UIScrollView src) : base(src)
		{
			ResetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged);
		}
		#region properties
		/// <summary>
		/// Gets or sets index of the first column.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0)]
		public int FirstColumn 
		{
			get{return m_firsColumn;}
			set
			{
				if(m_firsColumn != value)
				{
					if(value < 0)
						throw new ArgumentException("Value must be a positive number.");
					m_firsColumn = value;
					Rearrange();
				}
			}
		}
		/// <summary>
		/// Gets or sets the number of columns within this grid.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(2)]
		public int Columns 
		{
			get{return m_columns;}
			set
			{
				if(m_columns != value)
				{
					if(value < 1)
						throw new ArgumentException("Value must be a positive number.");
					m_columns = value;
					// The cell size is updated immediately so that GetElementArea is consistent
					// before the next rearrange.
					m_cellSize.Width = ContentSize.Width / m_columns;
					Rearrange();
				}
			}
		}
		/// <summary>
		/// Gets or sets the number of rows within this grid.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(2)]
		public int Rows 
		{
			get{return m_rows;}
			set
			{
				if(m_rows != value)
				{
					if(value < 1)
						throw new ArgumentException("Value must be a positive number.");
					m_rows = value;
					m_cellSize.Height = ContentSize.Height / m_rows;
					Rearrange();
				}
			}
		}
		/// <summary>
		/// Returns the size of children's area.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size CellSize
		{
			get{return m_cellSize;}
		}
		/// <summary>
		/// Gets or sets the padding.
		/// </summary>
		/// <value>The padding of children. Defaults to <see cref="Thickness.Empty"/>.</value>
		/// <remarks>The padding helps to separate cells by extending an empty space around the cell boundaries of each child.</remarks>
		[XmlAttribute]
		public Thickness CellPadding 
		{
			get{return m_childPadding;}
			set
			{
				if(m_childPadding != value)
				{
					m_childPadding = value;
					Rearrange();
				}
			}
		}
		private bool ShouldSerializeCellPadding()
		{
			return !m_childPadding.IsEmpty;
		}
		#endregion properties
		internal override void SetDefaultChildBehavior(UIElement element)
		{
			element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
		}
		internal override void InitChildLayout(UIElement element)
		{
			element.m_layout = ElementLayout.Empty;
		}
		/// <summary>
		/// Gets the area where given <see cref="UIElement"/> resides.
		/// </summary>
		/// <param name="ctrl">The child <see cref="UIElement"/> for which to return its area.</param>
		/// <returns>The area of the child <see cref="UIElement"/>.</returns>
		protected internal override Rectangle GetElementArea(UIElement ctrl)
		{
			if((IsScroller(ctrl)))
				return base.GetElementArea(ctrl);
			Size area = ChildrenArea;

			if(area.Width > 0 && area.Height > 0)
			{
				int index;
				// Position comes from the child's index plus FirstColumn. For example, with 3
				// columns and FirstColumn 1, child 2 lands at row 1, column 0.
				if((index = Children.IndexOf(ctrl)) >= 0)
				{
					Rectangle r = new Rectangle(0, 0, m_cellSize.Width - m_childPadding.Horizontal, m_cellSize.Height - m_childPadding.Vertical);
					index += m_firsColumn;
					int row = index / m_columns;
					int col= index % m_columns;
					r.X = m_childPadding.Left + col*m_cellSize.Width;
					r.Y = m_childPadding.Top + row*m_cellSize.Height;
					return r;
				}
			}
			return Rectangle.Empty;
		}
		/// <summary>
		/// Callback method called when child position changed.
		/// </summary>
		/// <param name="ctrl">The child.</param>
		/// <returns><b>true</b> if position has been changed. Otherwise <b>false</b>.</returns>
		internal override bool ChildPositionChanged(UIElement ctrl)
		{
			Rectangle area = GetElementArea(ctrl);
			if(!area.IsEmpty)
			{
				ctrl.SetGridPanelPosition(area, true);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Rearranges children.
		/// </summary>
		/// <param name="contentSize">Content area.</param>
		protected override Size OnRearrange(Size contentSize)
		{
			int childCount = Children.Count;
			// The cell size comes from integer division of the content area, so any remainder
			// pixels are left unused. For example, a width of 100 with 3 columns gives 33-pixel
			// cells.
			m_cellSize = new Size(contentSize.Width / m_columns, contentSize.Height / m_rows);
			if(childCount == 0)
				return Size.Empty;

			int cellWidth = m_cellSize.Width;
			int cellHeigt = m_cellSize.Height;
			// Children are placed row-major, starting at FirstColumn in row 0. Hidden children
			// still take their cell, so the cells of later children do not shift.
			int currentCol = m_firsColumn;
			int row = 0;
			Rectangle r = new Rectangle(0, 0, cellWidth - m_childPadding.Horizontal, cellHeigt - m_childPadding.Vertical);
			for(int i=0; i<childCount; i++)
			{
				UIElement ctrl = Children[i];
				if(ctrl.ElementIsVisible)
				{
					r.X = m_childPadding.Left + currentCol*cellWidth;
					r.Y = m_childPadding.Top + row*cellHeigt;
					ctrl.SetGridPanelPosition(r, false);
				}
				if(currentCol == m_columns - 1)
				{
					currentCol = 0;
					row++;
				}
				else
					currentCol++;
			}
			contentSize.Width = cellWidth*m_columns;
			contentSize.Height = cellHeigt * m_rows;
			return contentSize;
		}

		/// <summary>
		/// Performs paintning of the grid and its children.
		/// </summary>
		/// <param name="e"><see cref="UIPaintEventArgs"/> containing info about graphics context of painting.</param>
		/// <param name="clientArea">Availiable area relative to the screen .</param>
		protected override void OnPaint (UIPaintEventArgs e, Rectangle clientArea)
		{
			int cellWidth = m_cellSize.Width;
			int cellHeigt = m_cellSize.Height;
			int currentCol = m_firsColumn;
			int row = 0;
			Rectangle invClip = e.Clip.Rectangle;
			Rectangle visibleArea = new Rectangle(0, 0, cellWidth - m_childPadding.Horizontal, cellHeigt - m_childPadding.Vertical);
			Point topLeft = clientArea.Location;
			Point scrollPos = ScrollPosition;
			Point vieworigin = ViewOrigin;
			int count = Children.Count;

			// intersect invClip with clientArea 
			invClip.Intersect(clientArea);

			// compensate topLeft with scrolling position and view origin
			scrollPos.Offset(vieworigin.X, vieworigin.Y);
			// Moves the origin by the scroll position and view origin, so bounds in content
			// coordinates map to screen positions.
			topLeft.Offset(-scrollPos.X, -scrollPos.Y);

			for(int i=0; i<count; i++)
			{
				UIElement ctrl = Children[i];
				if(ctrl.ElementIsVisible)
				{
					Rectangle r = ctrl.Bounds; 
					r.Offset(topLeft.X, topLeft.Y);

					if(clientArea.IntersectsWith(invClip))
					{
						visibleArea.X = topLeft.X + m_childPadding.Left + currentCol*cellWidth;
						visibleArea.Y = topLeft.Y + m_childPadding.Top + row*cellHeigt;
						// Only a child extending past its cell is drawn under a clip narrowed to
						// the cell. A child that fits is drawn directly.
						if(r.X < visibleArea.X || r.Y < visibleArea.Y || r.Right > visibleArea.Right || r.Bottom > visibleArea.Bottom)
						{
							UIClip c = e.Clip;
							UIClip w = m_actualDrawObjects.SetClip(e, r, false);
							if(w.Region != null)
								w.IntersectClip(e.Graphics, visibleArea);
							else
								w = new UIClip(e, visibleArea);
							e.SetClip(w);
							ctrl.DrawElement(e, r.Location);
							// The caller's clip is restored before the next child, so clips do not
							// accumulate.
							e.SetClip(c);
							w.Region.Dispose();
						}
						else 
							ctrl.DrawElement(e, r.Location);
					}
				}

				// The column and row counters advance for every child, visible or not, matching
				// the placement in OnRearrange.
				if(currentCol == m_columns - 1)
				{
					currentCol = 0;
					row++;
				}
				else
					currentCol++;
			}
		}
		#region variables
		private int m_firsColumn;
		private int m_columns = 2;
		private int m_rows = 2;
		private Thickness m_childPadding = Thickness.Empty;
		private Size m_cellSize = Size.Empty;
		#endregion variables
	}

	/// <summary>
	/// Provides data for <see cref="UIElement.TemplateAction"/> event.
	/// </summary>
	public class UITemplateActionEventArgs
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UITemplateActionEventArgs(ElementAction action, EventArgs e)
		{
			m_action = action;
			m_eventArgs = e;
		}
		/// <summary>
		/// Gets the action performed by template.
		/// </summary>
		public ElementAction Action
		{
			get{return m_action;}
		}
		/// <summary>
		/// Gets the event data.
		/// </summary>
		public EventArgs EventArgs
		{
			get{return m_eventArgs;}
		}
		private ElementAction m_action;
		private EventArgs m_eventArgs;
	}
}
