/*
 * Holds the scroll limits and snap rules for one axis of a UIScrollView. The constructor sets the
 * scroll, loop and snap flags and the snap size from the view's settings, then
 * RecalculateDocumentSize sets MaxScrollPos and the drag bounds. While dragging, ValidatePos keeps
 * a position within the drag bounds. On release, SetSlowRollerFinishPos or IsAtFinishPos picks a
 * snapped FinishPos, limited to 0..MaxScrollPos unless loop scrolling is on. RecalculateOrigin
 * then moves a position halfway toward FinishPos on each call until it arrives.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Renvaren.UIElements.Internals
{
	internal struct ScrollParams
	{
		public ScrollParams(UIScrollView view, Size contentSize, bool bHorizontal)
		{
			ScrollSnapMode snapMode = view.SnapMode;
			ScrollDirection touchScroll = view.TouchScrollDirection;
			Size gridSize = view.GridSize;
			// BothSingle enables either axis, just as Both does.
			bool bothDirections = touchScroll == ScrollDirection.Both || touchScroll == ScrollDirection.BothSingle;
			this.m_flags = AutoScrollFlags.NONE;
			this.MaxScrollPos = (this.snapSize = (this.FinishPos = 0));
			this.minDragPos = (this.maxDragPos = 0);
			if (view.CanScrollInLoop())
			{
				this.m_flags |= AutoScrollFlags.EnableLoopScroll;
			}
			if (bHorizontal)
			{
				this.rDisplaySize = contentSize.Width;
				if (bothDirections || touchScroll == ScrollDirection.Horizontal)
				{
					this.m_flags |= AutoScrollFlags.CanScroll;
				}
				if (snapMode == ScrollSnapMode.SnapToPage)
				{
					// Page snapping rounds the display size down to whole cells; a display of 250
					// with a grid of 100 gives a snap of 200.
					this.snapSize = this.rDisplaySize / gridSize.Width;
					this.snapSize *= gridSize.Width;
					this.m_flags |= AutoScrollFlags.CanSnapToPage;
				}
				else if (snapMode == ScrollSnapMode.SnapToGrid && gridSize.Width > 1)
				{
					this.snapSize = gridSize.Width;
					this.m_flags |= AutoScrollFlags.CanSnap;
				}
			}
			else
			{
				this.rDisplaySize = contentSize.Height;
				if (bothDirections || touchScroll == ScrollDirection.Vertical)
				{
					this.m_flags |= AutoScrollFlags.CanScroll;
				}
				if (snapMode == ScrollSnapMode.SnapToPage)
				{
					this.snapSize = this.rDisplaySize / gridSize.Height;
					this.snapSize *= gridSize.Height;
					this.m_flags |= AutoScrollFlags.CanSnapToPage;
				}
				else if (snapMode == ScrollSnapMode.SnapToGrid && gridSize.Height > 1)
				{
					this.snapSize = gridSize.Height;
					this.m_flags |= AutoScrollFlags.CanSnap;
				}
			}
			this.RecalculateDocumentSize(view, bHorizontal);
		}

		public void RecalculateDocumentSize(UIScrollView view, bool bHorizontal)
		{
			Size gridSize = view.GridSize;
			if (bHorizontal)
			{
				// If this axis cannot scroll, MaxScrollPos and the drag bounds keep the zeros set
				// by the constructor.
				if ((this.m_flags & AutoScrollFlags.CanScroll) == AutoScrollFlags.NONE)
				{
					return;
				}
				BounceMode bounceMode = view.BounceMode;
				int originX = view.ViewOrigin.X;
				int width = view.DocumentSize.Width;
				int offset = originX;
				// Uses ceiling division; a width of 950 on a 100 grid gives 10 cells.
				int cellCount = (width + gridSize.Width - 1) / gridSize.Width;
				if (originX > 0)
				{
					this.MaxScrollPos = (cellCount - 1) * gridSize.Width;
				}
				else
				{
					// The space left after the origin offset, in whole cells and capped at the
					// cell count, is taken off the width; for width 950, display 300 and offset 0
					// that is 3 cells, so MaxScrollPos is 650.
					int available = this.rDisplaySize - offset;
					int visibleCells = available / gridSize.Width;
					if (visibleCells > cellCount)
					{
						visibleCells = cellCount;
					}
					this.MaxScrollPos = width - visibleCells * gridSize.Width;
				}
				bool bounce = (bounceMode & BounceMode.AlwaysHorizontal) == BounceMode.AlwaysHorizontal;
				if ((bounceMode & BounceMode.Horizontal) == BounceMode.Horizontal && width > this.rDisplaySize)
				{
					bounce = true;
				}
				if (bounce)
				{
					// With bounce, content may be dragged past either edge by all but half a cell;
					// width 950, display 300, grid 100 and offset 0 give bounds of -250..900.
					int halfCell = gridSize.Width / 2;
					this.maxDragPos = width - halfCell + offset;
					this.minDragPos = -(this.rDisplaySize - halfCell - offset);
					return;
				}
				// Without bounce, the drag range runs from 0 to width minus display, never below
				// 0.
				this.minDragPos = 0;
				if ((this.maxDragPos = width - this.rDisplaySize) < 0)
				{
					this.maxDragPos = 0;
				}
				if (this.MaxScrollPos <= 0)
				{
					this.m_flags &= (AutoScrollFlags)(-2097153);
					return;
				}
			}
			else if ((this.m_flags & AutoScrollFlags.CanScroll) != AutoScrollFlags.NONE)
			{
				BounceMode bounceMode = view.BounceMode;
				int originY = view.ViewOrigin.Y;
				int height = view.DocumentSize.Height;
				int offset = originY;
				int cellCount = (height + gridSize.Height - 1) / gridSize.Height;
				if (originY > 0)
				{
					this.MaxScrollPos = (cellCount - 1) * gridSize.Height;
				}
				else
				{
					int available = this.rDisplaySize - offset;
					int visibleCells = available / gridSize.Height;
					if (visibleCells > cellCount)
					{
						visibleCells = cellCount;
					}
					this.MaxScrollPos = height - visibleCells * gridSize.Height;
				}
				bool bounce = (bounceMode & BounceMode.AlwaysVertical) == BounceMode.AlwaysVertical;
				if ((bounceMode & BounceMode.Vertical) == BounceMode.Vertical && height > this.rDisplaySize)
				{
					bounce = true;
				}
				if (bounce)
				{
					int halfCell = gridSize.Height / 2;
					this.maxDragPos = height - halfCell + offset;
					this.minDragPos = -(this.rDisplaySize - halfCell - offset);
					return;
				}
				this.minDragPos = 0;
				if ((this.maxDragPos = height - this.rDisplaySize) < 0)
				{
					this.maxDragPos = 0;
				}
				if (this.MaxScrollPos <= 0)
				{
					this.m_flags &= (AutoScrollFlags)(-2097153);
					return;
				}
			}
		}

		public bool CanScroll
		{
			get
			{
				return (this.m_flags & AutoScrollFlags.CanScroll) != AutoScrollFlags.NONE;
			}
		}

		public bool EnableLoopScroll
		{
			get
			{
				return (this.m_flags & AutoScrollFlags.EnableLoopScroll) != AutoScrollFlags.NONE;
			}
		}

		public bool RecalculateOrigin(ref int iPos, int delay)
		{
			// A delay shorter than one frame ends the motion at once: it sets FinishPos and
			// returns false.
			int frames = delay / TouchScrollHelper.FrameDelay;
			if (delay <= 0 || frames == 0)
			{
				iPos = this.FinishPos;
				return false;
			}
			// Half the remaining distance is covered on each call; from 0 toward 100 it goes 50,
			// 75, 87 and so on, until the step is below 2, then it jumps to FinishPos. The result
			// is true while still moving.
			int step = 0;
			if (iPos < this.FinishPos)
			{
				step = (this.FinishPos - iPos) / 2;
			}
			else if (iPos > this.FinishPos)
			{
				step = -(iPos - this.FinishPos) / 2;
			}
			if (Math.Abs(step) < 2)
			{
				iPos = this.FinishPos;
			}
			else
			{
				iPos += step;
			}
			return iPos != this.FinishPos;
		}

		public int ValidatePos(int pos)
		{
			if (pos < this.minDragPos)
			{
				pos = this.minDragPos;
			}
			else if (pos > this.maxDragPos)
			{
				pos = this.maxDragPos;
			}
			return pos;
		}

		public int GetNearestSnapPoint(int p, int startPoint)
		{
			if (this.snapSize > 0)
			{
				int remainder;
				if ((remainder = p % this.snapSize) != 0)
				{
					// Rounds to the nearest snap multiple: with a snap of 100, 130 gives 100 and
					// 160 gives 200. For negative p the remainder is negative, so the result moves
					// toward zero.
					int snapPoint = (remainder < this.snapSize / 2) ? (p - remainder) : (p + this.snapSize - remainder);
					if (snapPoint == startPoint)
					{
						// If snapping would return to the start point, it moves one more snap in
						// the direction of travel; starting at 100, p = 130 gives 200.
						snapPoint = ((p > startPoint) ? (snapPoint + this.snapSize) : (snapPoint - this.snapSize));
					}
					p = snapPoint;
				}
			}
			return p;
		}

		public bool SetSlowRollerFinishPos(int y, double speedY)
		{
			int startPos = y;
			if (this.snapSize > 0)
			{
				int remainder = y % this.snapSize;
				if (remainder != 0)
				{
					// The position within the cell is taken as a percentage: below 45 it rounds
					// down, above 55 it rounds up, and in between the sign of speedY decides,
					// rounding down when the speed is zero or negative.
					int percent = remainder * 100 / this.snapSize;
					if (percent >= 45)
					{
						if (percent <= 55)
						{
							if (speedY <= 0.0 || percent < 30)
							{
								y -= remainder;
							}
							else
							{
								y += this.snapSize - remainder;
							}
						}
						else
						{
							y += this.snapSize - remainder;
						}
					}
					else
					{
						y -= remainder;
					}
				}
			}
			this.FinishPos = y;
			// Loop scrolling may finish outside 0..MaxScrollPos; otherwise the result is limited
			// to that range.
			if (!this.EnableLoopScroll)
			{
				if (y < 0)
				{
					this.FinishPos = 0;
				}
				else if (y > this.MaxScrollPos)
				{
					this.FinishPos = this.MaxScrollPos;
				}
			}
			// True means the position is already at FinishPos and needs no animation.
			if ((y = startPos - this.FinishPos) == 0)
			{
				return true;
			}
			return false;
		}

		public bool IsAtFinishPos(int y, double speedY)
		{
			int startPos = y;
			int remainder;
			if (this.snapSize > 0)
			{
				remainder = y % this.snapSize;
				if (remainder != 0)
				{
					// Grid snap rounds in the direction of speedY, and zero speed rounds down.
					// Page snap sends negative positions to 0, and zero speed rounds up because it
					// tests speedY < 0.
					if ((this.m_flags & AutoScrollFlags.CanSnapToPage) != AutoScrollFlags.CanSnapToPage)
					{
						if (speedY <= 0.0)
						{
							y -= remainder;
						}
						else
						{
							y += this.snapSize - remainder;
						}
					}
					else if (y < 0)
					{
						y = 0;
					}
					else if (speedY < 0.0)
					{
						y -= remainder;
					}
					else
					{
						y += this.snapSize - remainder;
					}
				}
			}
			this.FinishPos = y;
			if (!this.EnableLoopScroll)
			{
				if (y < 0)
				{
					this.FinishPos = 0;
				}
				else if (y > this.MaxScrollPos)
				{
					this.FinishPos = this.MaxScrollPos;
				}
			}
			if ((y = startPos - this.FinishPos) == 0)
			{
				return true;
			}
			int distance = Math.Abs(y);
			speedY = ((distance > 2 * ScrollParams.FinishConst) ? (double)(distance / ScrollParams.FinishConst) : 3.0);
			return false;
		}

		private const int MIN_TOUCH_DIFF = 2;

		private AutoScrollFlags m_flags;

		public int MaxScrollPos;

		public int FinishPos;

		/// <summary>
		/// These are the bounds ValidatePos enforces; with bounce, minDragPos can be negative.
		/// </summary>
		private int maxDragPos;

		private int minDragPos;

		/// <summary>
		/// This is the viewport length on this axis, taken from contentSize.
		/// </summary>
		private int rDisplaySize;

		/// <summary>
		/// A value of zero turns off all snapping in the snap methods.
		/// </summary>
		private int snapSize;

		private static int FinishConst = Constants.DPIScaleX(20);
	}
}
