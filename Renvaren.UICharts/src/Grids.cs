/*
 * Draws one axis's major and minor grid lines and its alternating interlaced bands, using pixel
 * positions the axis precomputes in its grid helper. Pens start as two shared static defaults and
 * are cloned on first change, so a setter never alters another instance's look. Each appearance
 * setter reports a ViewChange to the owning axis when one is attached. Horizontal methods walk
 * positions left to right between x1 and x2; vertical ones walk from the bottom edge y2 up to y1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UICharts
{
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]	
	public class Grids : IThemeable, IUISerializable, ICopyable, IDisposable
	{
		/// <summary>
		/// Shared by all instances until a setter or Copy gives an instance its own pen; Dispose
		/// never disposes these.
		/// </summary>
		private static Pen m_defaultMajorGridPen = null;
		private static Pen m_defaultMinorGridPen = null;
		
		private UIAxis m_axis;
		internal Pen m_majorGridPen;
		internal Pen m_minorGridPen;
		/// <summary>
		/// Per-axis default supplied by the constructor; ShouldSerializeDisplayType compares
		/// against it.
		/// </summary>
		internal MarksDisplay m_defaultDisplayType;
		private MarksDisplay m_displayType;
		private UIBrush m_interlacedBrush;
		
		internal Grids() : this(null, MarksDisplay.MajorOnly)
		{}
		
		internal Grids(UIAxis axis, MarksDisplay defaultDisplay)
		{
			// The shared defaults are built once: a dark gray solid major pen and a light gray
			// dashed minor pen.
			if (m_defaultMajorGridPen == null && m_defaultMajorGridPen == null)
			{
				m_defaultMajorGridPen = new Pen(Color.DarkGray);
				m_defaultMinorGridPen = new Pen(Color.LightGray);
				m_defaultMinorGridPen.DashStyle = DashStyle.Dash;
			}
			m_axis = axis;
			m_majorGridPen = m_defaultMajorGridPen;
			m_minorGridPen = m_defaultMinorGridPen;
			m_defaultDisplayType = defaultDisplay;
			m_displayType = m_defaultDisplayType;

			// Theme styling is applied only when the grid belongs to an axis.
			if (m_axis != null)
				UIThemeManager.CurrentTheme.ApplyStyle(this);
		}
		public void Dispose()
		{
			// The pens are nulled at the end, so a repeated call skips the whole block.
			if (m_majorGridPen != null)
			{
				m_axis = null;				
				if (m_majorGridPen != null && m_defaultMajorGridPen != m_majorGridPen)
					m_majorGridPen.Dispose();
				if (m_minorGridPen != null && m_defaultMinorGridPen != m_minorGridPen)
					m_minorGridPen.Dispose();
				m_majorGridPen = null;
				m_minorGridPen = null;
				if (m_interlacedBrush != null)
				{
					m_interlacedBrush.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
					m_interlacedBrush.Dispose();
				}
			}
		}

		[XmlAttribute]
		public Color Color
		{
			get { return m_majorGridPen.Color; }
			set
			{
				if (m_majorGridPen.Color != value)
				{
					// Clone the shared default before editing it so other grids keep the default
					// color.
					if (m_majorGridPen == m_defaultMajorGridPen)
						m_majorGridPen = (Pen)m_majorGridPen.Clone();
					m_majorGridPen.Color = value;
					if (m_axis != null)
						m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.Color");
				}
			}
		}


		[DefaultValue(DashStyle.Solid), XmlAttribute]
		public DashStyle Style
		{
			get { return m_majorGridPen.DashStyle; }
			set
			{
				if (m_majorGridPen.DashStyle != value)
				{
					if (m_majorGridPen == m_defaultMajorGridPen)
						m_majorGridPen = (Pen)m_majorGridPen.Clone();
					m_majorGridPen.DashStyle = value;
					if (m_axis != null)
						m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.Style");
				}
			}
		}
		/// <summary>
		/// Compared against Solid, the style of the shared default major pen.
		/// </summary>
		private bool ShouldSerializeStyle()
		{
			return Style != DashStyle.Solid;
		}


		[XmlAttribute]
		public MarksDisplay DisplayType
		{
			get{return m_displayType;}
			set
			{
				if (m_displayType != value)
				{
					m_displayType = value;
					if (m_axis != null)
						m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.DisplayType");
				}
			}
		}
		private bool ShouldSerializeDisplayType()
		{
			return m_displayType != m_defaultDisplayType;
		}
		
		[XmlAttribute]
		public Color MinorColor
		{
			get {return m_minorGridPen.Color;}
			set
			{
				if (m_minorGridPen.Color != value)
				{
					if (m_defaultMinorGridPen == m_minorGridPen)
						m_minorGridPen = (Pen)m_minorGridPen.Clone();
					m_minorGridPen.Color = value;
					if (m_axis != null)
						m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.MinorColor");
				}
			}
		}
		
		[XmlAttribute]
		public DashStyle MinorStyle
		{
			get { return m_minorGridPen.DashStyle; }
			set
			{
				if (m_minorGridPen.DashStyle != value)
				{
					if (m_minorGridPen == m_defaultMinorGridPen)
						m_minorGridPen = (Pen)m_minorGridPen.Clone();
					m_minorGridPen.DashStyle = value;
					if (m_axis != null)
						m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.MinorStyle");
				}
			}
		}

		/// <summary>
		/// Dash is the style of the shared default minor pen.
		/// </summary>
		private bool ShouldSerializeMinorStyle()
		{
			return MinorStyle != DashStyle.Dash;
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush InterlacedBrush
		{
			get
			{
				// Created on first access and hooked so that its changes repaint the axis.
				if (m_interlacedBrush == null)
				{
					m_interlacedBrush = new UIBrush();
					m_interlacedBrush.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_interlacedBrush;
			}
		}

		private bool ShouldSerializeInterlacedBrush()
		{
			return !UIBrush.IsNull(m_interlacedBrush);
		}

		/// <summary>
		/// Unhooks and disposes the brush; the next InterlacedBrush read creates a fresh one.
		/// </summary>
		private void ResetInterlacedBrush()
		{
			if (m_interlacedBrush != null)
			{
				m_interlacedBrush.PropertyChanged -= new UIBrushEventHandler(OnBrushPropertyChanged);
				m_interlacedBrush.Dispose();
				m_interlacedBrush = null;
			}
		}

		internal void OnBrushPropertyChanged(object sender, UIBrushEventArgs e)
		{
			if (m_axis != null)
				m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Grids.InterlacedBrush");
		}

		/// <summary>
		/// Fills every other band between grid lines, left to right up to x2. gridIdx continues
		/// from the helper's first grid index and grows by one per band; a band is filled when the
		/// index is odd and the value at its right edge is positive, or even and it is not. Each
		/// fill starts one pixel right of the previous line so the line stays uncovered. Example:
		/// first index 0, positive lines at 10, 50 and 90, x1 0: the bands 1 to 10 and 51 to 90 are
		/// filled, the one between 10 and 50 is not.
		/// </summary>
		internal void DrawHInterlaced(UIPaintEventArgs e, int x1, int y1, int x2, int y2)
		{
			if (!UIBrush.IsNull(m_interlacedBrush))
			{
				GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
				bool isPositive = (gridHelper[0].Value > 0);
				int gridCount = gridHelper.Length;
				int position = 0;
				int gridIdx = m_axis.m_axisGridHelper.m_firstGridIdx;
				int prevPos = x1, i = 0;
				while( i < gridCount && (position = gridHelper[i++].Position) < x2)
				{
					isPositive = gridHelper[i-1].Value > 0;
					gridIdx++;
					if (isPositive && gridIdx % 2 != 0 || !isPositive && gridIdx % 2 == 0)
					{
						prevPos = prevPos < x1 ? x1 : prevPos + 1;
						m_interlacedBrush.Draw(e, new Rectangle(prevPos, y1, position - prevPos, y2 - y1));
					}
					prevPos = position;
				}

				// Passes when the walk stopped at a line at or past x2; that final band is cut at
				// x2 and takes the next index under the same parity rule.
				if (position > x2)
					position = x2;
				if(position - (prevPos += 1) > 0)
				{
					gridIdx++;
					if (isPositive && gridIdx % 2 != 0 || !isPositive && gridIdx % 2 == 0)
						m_interlacedBrush.Draw(e, new Rectangle(prevPos, y1, position - prevPos, y2 - y1));
				}
			}
		}
		internal void DrawHGrids(System.Drawing.Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_displayType != MarksDisplay.Hidden)
			{
				GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
				int gridCount = gridHelper.Length;
				int currPos;
				int gridIndex = 0;
				int minorCount = m_axis.Tickmarks.GetActualMinorCount();
				
				// Minor lines need more than one minor division, MajorAndMinors mode, a pen that
				// isn't fully transparent, at least two grid lines, and a helper step equal to the
				// axis's actual grid spacing.
				if (minorCount > 1 && m_displayType == MarksDisplay.MajorAndMinors)
				{				
					if (m_minorGridPen.Color.A > 0 && gridCount > 1 && m_axis.m_axisGridHelper.m_gridStep == m_axis.ActualGridSpacing)
					{			
						// Pixel gap between minors is the grid step times the axis Scale, split
						// into minorCount parts. Example: step 10, Scale 4, minorCount 4 gives 10,
						// so between majors at 0 and 40 minors fall at 10, 20 and 30, and 40 fails
						// the less-than-39 test.
						double gridStep = m_axis.m_axisGridHelper.m_gridStep * m_axis.Scale / minorCount;
						double minorPos = gridHelper[gridIndex++].Position;
						do
						{
							currPos = gridHelper[gridIndex++].Position;
							while((int)(minorPos += gridStep) < currPos - 1)
							{
								if(minorPos >= x1)
									g.DrawLine(m_minorGridPen, (int)minorPos, y1, (int)minorPos, y2);
							}
							// Restarting at each major's position measures every interval from its
							// own line.
							minorPos = currPos;
						}while(gridIndex < gridCount && minorPos + gridStep < x2);
					}
				}
				// Major lines are drawn after the minors, so they sit on top: skip those left of
				// x1, then draw up to and including x2.
				gridIndex = 0;
				while(gridIndex < gridCount && (currPos = gridHelper[gridIndex].Position) < x1)
					gridIndex++;
				while(gridIndex < gridCount && (currPos = gridHelper[gridIndex++].Position) <= x2)
					g.DrawLine(m_majorGridPen, currPos, y1, currPos, y2);
			}
		}

		/// <summary>
		/// Vertical counterpart: pixel positions fall as the walk goes up, so bands run from y2
		/// toward y1, each clipped to y2 and starting one pixel below its upper grid line. An empty
		/// helper leaves isPositive true instead of reading element zero.
		/// </summary>
		internal void DrawVInterlaced(UIPaintEventArgs e, int x1, int y1, int x2, int y2)
		{
			if (!UIBrush.IsNull(m_interlacedBrush))
			{
				GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
				int gridCount = gridHelper.Length;
				int currPos = 0;
				int prevPos = y2;
				int gridIdx = m_axis.m_axisGridHelper.m_firstGridIdx;
				int i = 0;
				int width = x2 - x1;
				bool isPositive = gridCount > 0 ? gridHelper[0].Value > 0 : true;

				while( i < gridCount && (currPos = gridHelper[i++].Position) > y1)
				{
					isPositive = gridHelper[i-1].Value > 0;
					gridIdx++;
					if (isPositive && gridIdx % 2 != 0 || !isPositive && gridIdx % 2 == 0)
					{
						if(currPos > y2)
							currPos = y2;
						else
							currPos++;
						if(prevPos > y2)
							prevPos = y2;
						m_interlacedBrush.Draw(e, new Rectangle(x1 ,currPos, width, prevPos - currPos));
					}
					prevPos = currPos;
				}
				// Last band, from y1 down to the previous line, drawn only when that line lies at
				// or below y1.
				currPos = y1 - 1;
				if(prevPos - currPos > 0)
				{
					gridIdx++;
					if (isPositive && gridIdx % 2 != 0 || !isPositive && gridIdx % 2 == 0)
						m_interlacedBrush.Draw(e, new Rectangle(x1, ++currPos, width, prevPos - currPos));
				}
			}
		}
		/// <summary>
		/// Mirror of DrawHGrids: minors step upward by subtracting the gap and are drawn only above
		/// y2; majors below y2 are skipped, then drawn while at or below y1.
		/// </summary>
		internal void DrawVGrids(Graphics g, int x1, int y1, int x2, int y2)
		{
			if (m_displayType != MarksDisplay.Hidden)
			{
				GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
				int gridCount = gridHelper.Length;
				int currPos;
				int gridIndex = 0;
				int minorCount = m_axis.Tickmarks.GetActualMinorCount();
				
				if (minorCount > 1 && m_displayType == MarksDisplay.MajorAndMinors)
				{				
					if (m_minorGridPen.Color.A > 0 && gridCount > 1 && m_axis.m_axisGridHelper.m_gridStep == m_axis.ActualGridSpacing)
					{			
						double gridStep = m_axis.m_axisGridHelper.m_gridStep * m_axis.Scale / minorCount;
						double minorPos = gridHelper[gridIndex++].Position;
						do
						{
							currPos = gridHelper[gridIndex++].Position;
							while((int)(minorPos -= gridStep) > currPos - 1)
							{
								if(minorPos < y2)
									g.DrawLine(m_minorGridPen, x1, (int)minorPos, x2, (int)minorPos);
							}
							minorPos = currPos;
						}while(gridIndex < gridCount && minorPos - gridStep > y1);
					}
				}

				gridIndex = 0;
				while(gridIndex < gridCount && (currPos = gridHelper[gridIndex].Position) > y2)
					gridIndex++;
				while(gridIndex < gridCount && (currPos = gridHelper[gridIndex++].Position) >= y1)
					g.DrawLine(m_majorGridPen, x1, currPos, x2, currPos);
			}
		}

		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		/// <summary>
		/// The source's pens are cloned only when they are not the shared defaults, so a source
		/// still on defaults leaves this instance's pens unchanged. The brush is copied only when
		/// the source has one set, and no change is reported to the axis.
		/// </summary>
		public void Copy(object themeObject)
		{
			Grids _src = themeObject as Grids;
			if (_src != null)
			{
				if (_src.m_majorGridPen != m_defaultMajorGridPen)
				{
					m_majorGridPen = (Pen)_src.m_majorGridPen.Clone();
				}
				if (_src.m_minorGridPen != m_defaultMinorGridPen)
				{
					m_minorGridPen = (Pen)_src.m_minorGridPen.Clone();
				}

				if (_src.ShouldSerializeInterlacedBrush())
				{
					this.InterlacedBrush.Copy(_src.m_interlacedBrush);
				}

				m_displayType = _src.m_displayType;
			}
		}
	}
}
