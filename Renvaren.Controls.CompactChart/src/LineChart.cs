namespace Renvaren.Controls.CompactChart
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;

	/// <summary>
	/// Represents a line chart.
	/// </summary>
	public class LineChart : XYChart
	{
		/// <summary>
		/// The default marker style
		/// </summary>
		public const MarkerStyle DefaultMarkerStyle = MarkerStyle.Dot;
		private DashStyle _dashStyle;
		private bool _DrawLines = true;
		private MarkerStyle _markerStyle = MarkerStyle.Dot;
		private int _markerSize = 2;
		private int _lineSize = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="LineChart"/> class.
		/// </summary>
		/// <param name="parent">Value of the parent control.</param>
		protected internal LineChart(CompactChart parent) : base(parent)
		{
		}

		/// <summary>
		/// Determines if lines should be drawn betweem adjacent data points
		/// </summary>
		public bool DrawLines
		{
			get
			{
				return _DrawLines;
			}

			set
			{
				if(_DrawLines != value)
				{
					_DrawLines = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the marker style.
		/// </summary>
		/// <value>The marker style.</value>
		public MarkerStyle MarkerStyle
		{
			get
			{
				return _markerStyle;
			}
			set
			{	
				if(value == MarkerStyle.Default)
				{
					value = MarkerStyle.Dot;
				}
				if(_markerStyle != value)
				{
					_markerStyle = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeMarkerStyle()
		{
			return _markerStyle != MarkerStyle.Dot;
		}
		/// <summary>
		/// Gets or sets the size of the marker.
		/// </summary>
		/// <value>The size of the marker.</value>
		public int MarkerSize
		{
			get
			{
				return _markerSize;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "Must be positive.");
				}
				if(_markerSize != value)
				{
					_markerSize = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeMarkerSize()
		{
			return _markerSize != 2;
		}

		/// <summary>
		/// Gets or sets the size of the line.
		/// </summary>
		/// <value>The size of the line.</value>
		public int LineSize
		{
			get
			{
				return _lineSize;
			}
			set
			{
				if(value < 1)
				{
					throw new ArgumentOutOfRangeException("value", "Must be positive.");
				}
				if(_lineSize != value)
				{
					_lineSize = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeLineSize()
		{
			return _lineSize != 1;
		}
		/// <summary>
		/// Gets or sets the dash style.
		/// </summary>
		/// <value>The dash style.</value>
		public DashStyle DashStyle
		{
			get
			{
				return _dashStyle;
			}
			set
			{
				if(_dashStyle != value)
				{
					_dashStyle = value;
					OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Determines if the property should be serialized
		/// </summary>
		/// <returns>True if the property should be serialized</returns>
		[Browsable(false)]
		private bool ShouldSerializeDashStyle()
		{
			return _dashStyle != DashStyle.Solid;
		}

		/// <summary>
		/// Draws the series.
		/// </summary>
		/// <param name="graphics">The graphics.</param>
		/// <param name="primary">The primary axis.</param>
		/// <param name="secondary">The secondary axis.</param>
		public override void DrawSeries(Graphics graphics, Axis primary, Axis secondary)
		{
			Series series;
			Axis axis;
			Color color;
			Color selColor;
			Pen pen = null;

			bool drawLines = DrawLines;

			for(int i = 0; i < VisibleCount; i++)
			{
				series = VisibleSeries[i];
				// Points past DataCount have no X position, so a series is cut to the shorter of
				// the two lengths.
				int max = Math.Min(series.Count, DataCount);
				if(max == 0)
				{
					continue;
                }
				axis = series.IsSecondary && secondary != null ? secondary : primary;
				color = series.Color;
				selColor = series.SelectedColor;
				int oldX = 0;
                int oldXDrawPos = 0;
				int oldY;
                int oldYDrawPos = 0;
				int newXDrawPos = 0;

				int newY;
				int newYDrawPos = 0;
				// In vertical mode the axes swap: XPos gives the screen Y and the value axis gives
				// the screen X. Inside the loop, newY and oldY hold the current marker's screen X
				// and Y.
				if(Vertical)
				{
					oldY = XPos[oldX];
					newY = axis.GetPosition(series.GetCachedValue(oldX));
				}
				else
				{
					newY = XPos[oldX];
					oldY = axis.GetPosition(series.GetCachedValue(oldX));
				}

				int r = _markerSize;
				// The marker box is 2r+1 pixels wide and centered on the point, e.g. size 2 gives
				// a 5x5 box.
				int d = _markerSize * 2 + 1;

				bool newPosition = false;
				bool secondClipped = false;
				// Starts true and is ANDed with each point's NaN test, so once any point is valid
				// no later segment counts as clipped.
				bool clipped = true;

				do
				{
					// add the area for tooltip
					AddRectangle(newY-r, oldY-r, d, d, new DataPoint(series, oldX));

					// NaN marks a missing value; CompareTo treats NaN as equal to NaN, which ==
					// would not.
					bool firstClip = series.GetCachedValue(oldX).CompareTo(double.NaN) == 0;
					clipped &= firstClip;
					oldX++;
					if(oldX >= max)
					{
						newPosition = true;
					}
					else
					{
						secondClipped = series.GetCachedValue(oldX).CompareTo(double.NaN) == 0;
						if(drawLines)
						{
							oldXDrawPos = newY;
							oldYDrawPos = oldY;
						}
						if(Vertical)
						{
							newYDrawPos = XPos[oldX];
							newXDrawPos = axis.GetPosition(series.GetCachedValue(oldX));
						}
						else
						{
							newXDrawPos = XPos[oldX];
							newYDrawPos = axis.GetPosition(series.GetCachedValue(oldX));
						}

						// draw line - always at the end
						if(drawLines && !secondClipped && !clipped)
						{
							pen = Utility.GetPen(color);
							// The shared pen is reset to width 1 and solid right after the line,
							// because later GetPen calls expect those defaults.
							Utility.SetPenSize(_lineSize);
							Utility.SetPenDashStyle(_dashStyle);
							graphics.DrawLine(pen, 
								oldXDrawPos, oldYDrawPos, newXDrawPos, newYDrawPos);
							Utility.SetPenSize(1);
							Utility.SetPenDashStyle(DashStyle.Solid);
						}
					}

					Brush brush;
					// oldX has already moved forward, so oldX-1 is the point whose marker is drawn
					// now.
					CustomizeChartDrawEventArgs e = new CustomizeChartDrawEventArgs(series, oldX - 1, color, series.SelectedIndex == oldX-1, series.GetCachedValue(oldX-1), null);
					if (series.SelectedIndex == (oldX - 1))
						e.Color = selColor;
					OnCustomizeChartDraw(e);
					brush = Utility.GetBrush(e.Color);

					
					pen = Utility.GetPen(e.Color);
					// draw the marker
					if(!firstClip)
					{
						switch(_markerStyle)
						{
							case MarkerStyle.Dot:
								graphics.FillEllipse(brush, 
									newY-r, oldY-r, d, d);
								break;
						case MarkerStyle.Square:
							graphics.FillRectangle(brush,
								newY-r, oldY-r, d, d);
								break;
							case MarkerStyle.X:
								graphics.DrawLine(pen,
									newY-r, oldY-r, newY+r, oldY+r);
								graphics.DrawLine(pen,
									newY-r, oldY+r, newY+r, oldY-r);
								break;
							case MarkerStyle.Plus:
								graphics.DrawLine(pen,
									newY-r, oldY, newY+r, oldY);
								graphics.DrawLine(pen, 
									newY, oldY-r, newY, oldY+r);
								break;
						}
					}

					// After a NaN point the position is not moved forward, so the next marker
					// reuses the last valid position.
					if(!secondClipped)
					{
						newY = newXDrawPos;
						oldY = newYDrawPos;
					}
				} while(!newPosition);
			}
		}
	}
}
