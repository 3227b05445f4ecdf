#if !SILVERLIGHT
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UICharts;

namespace Renvaren.UICharts
{
    /// <summary>
    /// Description of XYLineView.
    /// </summary>
    public class XYLineView : SeriesView
    {
        /*----------     PROTECTED    -------------------*/
        protected Pen m_pen = new Pen(Color.Red);
        protected Pen m_selectedPen = new Pen(Color.Red, 2);

        private bool bColorChanged;
        private bool bSelColorChanged;

        public XYLineView(Series series)
            : base(series)
        {
        }

        protected override PointLocation DefaultPointLocation()
        {
            return PointLocation.OnTickmark;
        }

        /********************** PROPERTIES *****************************************/
		///<summary>
		/// A line color. The default value is series Color.
		///</summary> 
        public Color Color
        {
            get { return m_pen.Color; }
            set
            {
                if (m_pen.Color != value)
                {
                    bColorChanged = true;
                    m_pen.Color = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "Color");
                }
            }
        }

        private bool ShouldSerializeColor()
        {
            return bColorChanged;
        }

        public void ResetColor()
        {
            Color = m_series.m_colors.Color;
            bColorChanged = false;
        }

		///<summary>
		/// A color of the line of a selected data point. The default value is series SelectedColor.
		///</summary> 
        public Color SelectedColor
        {
            get { return m_selectedPen.Color; }
            set
            {
                if (m_selectedPen.Color != value)
                {
                    bSelColorChanged = true;
                    m_selectedPen.Color = value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedColor");
                }
            }
        }

        private bool ShouldSerializeSelectedColor()
        {
            return bSelColorChanged;
        }

        public void ResetSelectedColor()
        {

            SelectedColor = m_series.m_colors.SelectedColor;
            bSelColorChanged = false;
        }


		///<summary>
		/// A thickness of the lines. The default value is 1.
		///</summary> 
        [DefaultValue(1)]
        public int LineThickness
        {
            get { return (int)m_pen.Width; }
            set
            {
                if (m_pen.Width != value)
                {
                    m_pen.Width = (float)value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "LineThickness");
                }
            }
        }


		///<summary>
		/// A thickness of the lines of a selected data point. The default value is 2.
		///</summary> 
        [DefaultValue(2)]
        public int SelectedLineThickness
        {
            get { return (int)m_selectedPen.Width; }
            set
            {
                if (m_selectedPen.Width != value)
                {
                    m_selectedPen.Width = (float)value;
                    OnPropertyChanged(PropertyChangedFlags.ViewChange, "SelectedLineThickness");
                }
            }
        }

        protected internal override void OnSeriesColorChanged(SeriesColor colors)
        {
            if (!bColorChanged)
                m_pen.Color = colors.Color;
            if (!bSelColorChanged)
                m_selectedPen.Color = colors.SelectedColor;
        }

        public override Rectangle Bounds(UIChart chart, int idx, BoundsType type)
        {
            if (type == BoundsType.ItemArea)
            {
                Rectangle rect = base.Bounds(chart, idx, BoundsType.PointArea);
                Point[] points = Points;
                int startY;
                int maxHeight = 0;
                idx -= m_arguments.FirstVisibleIndex;
                if (points != null && idx >= 0 && idx < points.Length)
                {
                    startY = points[idx].Y;
                    if (idx > 0)
                    {
                        int delta = points[idx - 1].Y;
                        if (delta < startY)
                        {
                            maxHeight = startY - delta;
                            startY = delta;
                        }
                        else if (delta > startY)
                        {
                            maxHeight = delta - startY;
                        }
                    }
                    if (idx < points.Length - 1)
                    {
                        int delta = points[idx + 1].Y;
                        if (delta < startY)
                        {
                            maxHeight += startY - delta;
                            startY = delta;
                        }
                        else if (delta > startY)
                        {
                            maxHeight += delta - startY;
                        }
                    }
                    rect.Y = startY;
                    rect.Height = maxHeight;
                    return rect;
                }
            }
            return base.Bounds(chart, idx, type);
        }

        /********************** CONTROL OVERRIDES **********************************/
        public override int HitTest(Point p)
        {
            Point[] points = Points;
            int length;
            int i = 0;
            int shift = m_origin.X - m_pointShift;
            int yOr = m_origin.Y;
            int x = p.X;
            int y = p.Y;
            if (points == null || (length = points.Length) == 0) return -1;
            int curX, prevX;
            int curY, prevY;
            prevY = points[0].Y - yOr;
            prevX = points[0].X - shift;
            while (x > prevX - m_hitDelta && ++i < length)
            {
                curY = points[i].Y - yOr;
                curX = points[i].X - shift;
                if (x <= prevX + m_hitDelta && (System.Math.Abs(y - prevY) < m_hitDelta))
                    return YFirstSeriesIndex + i - 1;
                if (x <= curX)
                {
                    if (prevX == curX)
                    {
                        if (prevY < curY)
                        {
                            if (p.Y > prevY - m_hitDelta && p.Y < curY + m_hitDelta)
                                return YFirstSeriesIndex + i + ((System.Math.Abs(y - prevY) < System.Math.Abs(y - curY)) ? -1 : 0);
                        }
                        else if (p.Y > curY - m_hitDelta && p.Y < prevY + m_hitDelta)
                            return YFirstSeriesIndex + i + ((System.Math.Abs(y - prevY) < System.Math.Abs(y - curY)) ? -1 : 0);
                    }
                    else
                    {
                        float k = (float)(prevY - curY) / (float)(prevX - curX);
                        float n = prevY - k * prevX;
                        int rx = p.Y - (int)(n + k * p.X);
                        if (System.Math.Abs(rx) < m_hitDelta)
                            return YFirstSeriesIndex + i + ((System.Math.Abs(x - prevX) < System.Math.Abs(x - curX)) ? -1 : 0);
                    }
                    return -1;
                }
                prevY = curY;
                prevX = curX;
            }
            return -1;
        }

        protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
        {
            Point[] points = Points;
            if (points != null && points.Length > 0 && points.Length > 1)
            {
                Graphics g = e.Graphics;
                g.DrawLines(!m_series.IsSelected ? m_pen : m_selectedPen, points);
            }
        }
    }
}
#endif
