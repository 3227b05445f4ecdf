using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	/// <summary>
	/// This class represents cross-lines. Cross-lines are lines that can be displayed on the chart to enhance showing exact values of 
	/// chart series at specific point. They can display vertical, horizontal, or both at once.
	/// </summary>
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class CrossLines : IThemeable, IUISerializable, ICopyable, IDisposable
	{
		/// <summary>
		/// Explicit constructor.
		/// </summary>
		public CrossLines(): this(null)
		{}


		#region Attributes

		private UIChart m_owner;
		
		/// <summary>
		/// One pen shared by all instances; setters replace it with a new pen instead of modifying
		/// it.
		/// </summary>
		private static readonly Pen m_defaultPenCross = new Pen(Color.CornflowerBlue);
		private Pen	m_penCross	= m_defaultPenCross;
		private CrossLinesType	m_type = CrossLinesType.CrossLine;

		internal bool				m_isVisible;
		private	 CrossLinesDisplayType m_displayType = CrossLinesDisplayType.Hidden;

		/// <summary>
		/// Sets the position of the cross-lines. The cross-lines are always firstly displayed on the primary chart coordinates. So to show 
		/// the second Y coordinate cross-line, set this attribute to false.
		/// </summary>
		internal bool bUsePrimaryYValue = true;

		private enum PositionFlag
		{
			Center = -10000
		};
		#endregion

		/// <summary>
		/// Constructor for internal framework use.
		/// </summary>
		/// <param name="owner">Owner of the cross-lines - it should be the UIChart, primary chart.</param>
		public CrossLines(UIChart owner)
		{
			m_owner = owner;
			if(m_owner != null)
				UIThemeManager.CurrentTheme.ApplyStyle(this);
		}

		public void Dispose()
		{
			// Never dispose the shared default pen; reverting to it keeps the getters usable after
			// Dispose.
			if(m_penCross != m_defaultPenCross)
			{
				m_penCross.Dispose();
				m_penCross = m_defaultPenCross;
			}
		}

		#region Public Properties
		
		/// <summary>
		/// Gets or sets the color of the cross-line.
		/// </summary>
		[XmlAttribute]
		public Color Color
		{
			get { return m_penCross.Color;}
			set {
					if(m_penCross.Color != value)
					{
						if(m_penCross == m_defaultPenCross)
							m_penCross = new Pen(value);
						else
							m_penCross.Color = value;
						Invalidate();
					}
				}
		}

		/// <summary>
		/// Gets or sets the width of the cross-line in pixels.
		/// </summary>
		[XmlAttribute, DefaultValue(1.0f)]
		public float Width
		{
			get { return m_penCross.Width; }
			set {
					if(m_penCross.Width != value)
					{
						if(m_penCross == m_defaultPenCross)
							m_penCross = new Pen(m_penCross.Color, value);
						else
							m_penCross.Width = value;
						Invalidate();
					}
				}
		}

		/// <summary>
		/// Gets or sets the cross-line style.
		/// </summary>
		[XmlAttribute, DefaultValue(DashStyle.Solid)]
		public DashStyle Style
		{
			get { return m_penCross.DashStyle; }
			set {
					if(m_penCross.DashStyle != value)
					{
						if(m_penCross == m_defaultPenCross)
							m_penCross = new Pen(m_penCross.Color, m_penCross.Width);
						m_penCross.DashStyle = value;
						Invalidate();
					}
				}
		}
		
		/// <summary>
		/// Gets the Pen.	
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Pen LinePen
		{
			get { return m_penCross;}
		}

		
		/// <summary>
		/// Gets the value indicating whether the cross-lines should be displayed or not.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsVisible
		{
			// A chart that is not the panel's primary chart also counts as visible while the
			// primary chart's cross-lines are.
			get
			{
				if(m_isVisible || m_owner == null)
					return m_isVisible;

				UIChartPanel _panel = m_owner.ChartPanel;
				return (_panel != null && _panel.PrimaryChart != m_owner && _panel.PrimaryChart.CrossLines.IsVisible);
			}
		}

		/// <summary>
		/// Gets or sets the type of the cross-lines.
		/// </summary>
		[DefaultValue(CrossLinesType.CrossLine), XmlAttribute]
		public CrossLinesType Type
		{
			get {return m_type;}
			set {
					if(m_type != value)
					{
						m_type = value;
						this.Invalidate();	
					}
				}
		}

		/// <summary>
		/// Gets or sets the display type of the cross-lines.
		/// </summary>
		[XmlAttribute, DefaultValue(CrossLinesDisplayType.Hidden)]
		public CrossLinesDisplayType DisplayType
		{
			get {return m_displayType;}
			set {
					if(m_displayType != value)
					{
						m_displayType = value;				
						// Only the Visible display type marks the lines visible straight away,
						// before any mouse input.
						m_isVisible = (m_displayType == CrossLinesDisplayType.Visible);
						if(m_owner != null)
						{
							UIChartPanel _panel = m_owner.ChartPanel;
							if(_panel != null)
							{
								// The display type is pushed to every other chart in the panel;
								// each recursive set stops at its own equality check.
								foreach(UIChart chart in _panel.Charts)
								{
									if (chart != m_owner)
										chart.CrossLines.DisplayType = value; 
								}
								_panel.Invalidate();
							}
							else
								this.Invalidate();
						}
					}
				}
		}

		public void Invalidate()
		{
			if(m_isVisible && m_owner != null)
				m_owner.Invalidate();
		}
		#endregion


		#region Serialization
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}
		#endregion
		
		public void Copy(object themeObject)
		{
			CrossLines _src = themeObject as CrossLines;
			if (_src != null)
			{
				if (_src.m_penCross != m_defaultPenCross)
				{
					m_penCross = new Pen(_src.m_penCross.Color, _src.m_penCross.Width);
					m_penCross.DashStyle = _src.m_penCross.DashStyle;
				}
				m_displayType = _src.m_displayType;
				m_type = _src.m_type;
			}
		}

		#region Internal
		internal bool IsAlwaysVisible
		{
			get { return m_displayType == CrossLinesDisplayType.Visible; }
		}
		internal bool IsVisibleOnMouseEvent
		{
			get { return m_displayType == CrossLinesDisplayType.VisibleOnMouseDown; }
		}

		/// <summary>
		/// Stores -1 on the axes when hidden or when the type excludes an orientation; Draw treats
		/// negative positions as "do not draw".
		/// </summary>
		internal void Calculate(Rectangle rect, Rectangle chartArea)
		{
			UIAxis _axisY = m_owner.AxisY;
			UIAxis _axisY2 = m_owner.AxisSecondaryY;
			UIAxis _axisX = m_owner.m_defaultAxisX;
			int y = -1;
			int x = -1;

			if (m_isVisible)
			{
				if (m_type == CrossLinesType.CrossLine || m_type == CrossLinesType.VerticalLine)
					x = _axisX.ValueToPixelPosition(_axisX.CrossLineValue);

				if(m_type == CrossLinesType.CrossLine || m_type == CrossLinesType.HorizontalLine)
				{
					UIAxis _axisCP = bUsePrimaryYValue ? _axisY : _axisY2;
					y = _axisCP.ValueToPixelPosition(_axisCP.CrossLineValue);
				}
			}
			_axisY.m_crossMousePosition = y;
			// Both Y axes get the same pixel so either may be read back in Draw.
			_axisY2.m_crossMousePosition = y;
			_axisX.m_crossMousePosition = x;
		}

		internal void Draw(Graphics g, Rectangle rect, Rectangle chartArea)
		{
			int _x, _y;
			if((_x = m_owner.m_defaultAxisX.m_crossMousePosition) >= 0)
				g.DrawLine(m_penCross, _x,chartArea.Top,_x,chartArea.Bottom);
			if((_y = m_owner.AxisY.m_crossMousePosition) >= 0)
				g.DrawLine(m_penCross, chartArea.Left, _y, chartArea.Right, _y);
		}
		#endregion
		#region Cross-Lines Planar Coordinates
		/// <summary>
		/// Gets or sets the relative horizontal position of the cross-lines from 0.0 to 1.0
		/// </summary>
		public float RelativeHorizontalPosition
		{
			get
			{
				if (m_owner == null) return 0.5f; // default - center
				return m_owner.m_defaultAxisX.CrossLineRelativePosition;
			}
			set
			{
				m_owner.m_defaultAxisX.CrossLineRelativePosition = value;
			}
		}

		/// <summary>
		/// Gets or sets the relative vertical position of the cross-lines from 0.0 to 1.0
		/// </summary>
		public float RelativeVerticalPosition
		{
			get
			{
				if (m_owner != null)
				{
					UIAxis _yAxis = bUsePrimaryYValue ? m_owner.AxisY : m_owner.AxisSecondaryY;
					return _yAxis.CrossLineRelativePosition;
				}
				return 0.5f;
			}
			set
			{
				UIAxis	_yAxis = bUsePrimaryYValue ? m_owner.AxisY : m_owner.AxisSecondaryY;	
				_yAxis.CrossLineRelativePosition = value;
			}
		}

		internal Point Position
		{
			get
			{
				if(m_owner != null)
				{
					UIAxis _xAxis = m_owner.m_defaultAxisX;
					UIAxis _yAxis = bUsePrimaryYValue ? m_owner.AxisY : m_owner.AxisSecondaryY;
                    return new Point(_xAxis.CrossPosition,_yAxis.CrossPosition);
				}
				return Point.Empty;
			}
			set
			{
				UIAxis _xAxis = m_owner.m_defaultAxisX;
				UIAxis _yAxis = bUsePrimaryYValue ? m_owner.AxisY : m_owner.AxisSecondaryY;
				
				int x = value.X;
				int y = value.Y;
				
				// Half a point spacing is added so the pointer snaps to the nearest point rather
				// than the one to its left.
				y += (int)(_yAxis.ActualPointSpacing/2);
				double _value = _yAxis.PixelPositionToValue(y);
				x += (int)(_xAxis.ActualPointSpacing/2);
				double _nvalue = _xAxis.PixelPositionToValue(x);
				// Setting values only on change avoids needless updates on the axes.
				if(_nvalue != _xAxis.CrossLineValue || _value != _yAxis.CrossLineValue)
				{
					_yAxis.CrossLineValue = _value;
					_xAxis.CrossLineValue = _nvalue;
				}
			}
		}
		internal bool OnMouseChanged(Point p, bool bMouseUp)
		{
			Rectangle _chartArea   = m_owner.ChartArea;
			Rectangle _clientRect  = m_owner.ContentRectangle;

			// Converts control coordinates to chart-area coordinates with Y flipped to grow
			// upwards; e.g. area height 200 and local y 50 give 150.
			p.X = (p.X - _clientRect.X) - _chartArea.X;
			p.Y = (p.Y - _clientRect.Y) - _chartArea.Y;
			p.Y = _chartArea.Height - p.Y;

			if(IsAlwaysVisible)
			{	
				m_isVisible = true;
				Position = p;
			}
			else if (IsVisibleOnMouseEvent)
			{
				Point _pos = Point.Empty;
				bool _prevVisibility = m_isVisible;
				if(bMouseUp)
				{
					m_isVisible = false;
				}
				else
				{
					Rectangle _clipRect = m_owner.ChartArea;
					_pos = Position;
						
					// Moves the clip rectangle to the origin to match the chart-area coordinates
					// of Position.
					_clipRect.Offset(-_clipRect.Left, -_clipRect.Top);

					if (!m_isVisible && _clipRect.Contains(_pos))
					{
						m_isVisible = true;
					}
					else if (m_isVisible && !_clipRect.Contains(_pos))
					{
						m_isVisible = false;
					}
				}
				// Returns true when visibility or position changed, telling the caller to repaint.
				// In Visible mode the position is updated but false is returned.
				if (_prevVisibility != m_isVisible || _pos != p)
				{
					Position = p;
					return true;
				}
			}
			return false;
		}

		#endregion		
	}
}
