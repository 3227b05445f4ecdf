#if !SILVERLIGHT
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	/// Marker series.
	///</summary> 
    public class PointMarkers : PointObject
    {		
        public delegate void DrawPointMarkDelegate(Graphics g, Brush brush, Pen pen, int x, int y);
        
        private static readonly Pen m_emptyPen = new Pen(Color.Empty);

        /*----------     PRIVATE    -------------------*/
        private MarkerType m_type = MarkerType.Circle;
        private SolidBrush m_fillBrush = new SolidBrush(Color.Empty);
        private SolidBrush m_selFillBrush = new SolidBrush(Color.Empty);
        private int m_borderColorShift = 0;
        private Pen m_pen = m_emptyPen;
        private Pen m_selPen = m_emptyPen;
        private int m_radius = 2;
        private int m_selectedRadius = -1;
        /// <summary>
        /// A color shift from the point color to the point fill color (-100 ... 100). If 0, then the point fill color is the same as the point color.
        /// </summary>                
        private int m_fillColorShift = 30;
        private bool m_differentPenAnfFillColor;
        private Point[] diamond = new Point[4];
        private Point[] triangle = new Point[3];
        private int m_curParam1;
        private int m_curParam2;
        private int m_curParam3;
        /*----------     PUBLIC    -------------------*/
        public DrawPointMarkDelegate DrawPointMarkerProc = null;


		///<summary>
		/// Initializes a new instance of the PointMarkers class.
		///</summary> 
        public PointMarkers(Series series, MarkerType points) : base(series)
        {
            m_type = points;
            OnSetMerkerDelegate();
        }


        /********************* CONTROL INTERFACE ***********************************/

        public override void Dispose()
        {
            if (m_fillBrush != null)
            {
                m_fillBrush.Dispose();
                m_selFillBrush.Dispose();
                if (m_pen != m_emptyPen) m_pen.Dispose();
                if (m_selPen != m_emptyPen) m_selPen.Dispose();
                m_pen = m_selPen = m_emptyPen;

                m_fillBrush = null;
            }

        }


        public override void Reset()
        {
            base.Reset();
            
            m_type = MarkerType.Circle;
            OnSetMerkerDelegate();
            m_fillBrush.Color = Color.Empty;
            m_selFillBrush.Color = Color.Empty;
            m_pen = m_selPen = m_emptyPen;
            m_radius = 2;
            m_selectedRadius = -1;
            m_fillColorShift = 30;
            m_borderColorShift = 0;
        }


        /********************** PROPERTIES *****************************************/
		///<summary>
		/// A style of the markers. The default value is Circle.
		///</summary> 
        [DefaultValue(MarkerType.Circle), XmlAttribute]
        public MarkerType Type
        {
            get { return m_type; }
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                    OnSetMerkerDelegate();
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.PointType");
                }
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Pen BorderPen
        {
            get { return m_pen; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Pen SelectedBorderPen
        {
            get { return m_selPen; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Brush FillBrush
        {
            get { return m_fillBrush; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Brush SelectedFillBrush
        {
            get { return m_selFillBrush; }
        }


		///<summary>
		/// A line thickness of the point marker. The default value is 1.
		///</summary> 
        [DefaultValue(1), XmlAttribute]
        public float BorderThickness
        {
            get { if (m_pen == null) return 0; return m_pen.Width; }
            set
            {
                if (m_pen.Width != value)
                {
                    if (m_pen == m_emptyPen) m_pen = new Pen(Color.Empty);
                    if (m_selPen == m_emptyPen) m_selPen = new Pen(Color.Empty);
                    m_pen.Width = value;
                    m_selPen.Width = value;
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.BorderThickness");
                }
            }
        }


		///<summary>
		/// A radius of the markers. The default value is 2.
		///</summary> 
        [DefaultValue(2), XmlAttribute]
        public int Radius
        {
            get { return m_radius; }
            set
            {
                if (m_radius != value)
                {
                    m_radius = value;
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.Radius");
                }
            }
        }


		///<summary>
		/// A radius of a marker of a selected data point. 
		/// Default value is bigger than the Radius property value by 50% .
		///</summary> 
        [XmlAttribute]
        [DefaultValue(-1)]
        public int SelectedRadius
        {
            get
            {
                if (m_selectedRadius >= 0) return m_selectedRadius;
                return (m_radius * 3) / 2;
            }
            set
            {
                if (m_selectedRadius != value)
                {
                    m_selectedRadius = value;
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.SelectedRadius");
                }
            }
        }


        private bool ShouldSerielizeSelectedRadius()
        {
            return (m_selectedRadius >= 0);
        }

        private void ResetSelectedRadius()
        {
            m_selectedRadius = -1;
        }


		///<summary>
		/// A color shift from the point color to the point fill color (-100 ... 100). 
		///</summary> 
        [XmlAttribute]
        [DefaultValue(30)]
        public int FillColorShift
        {
            get { return m_fillColorShift; }
            set
            {
                if (m_fillColorShift != value)
                {
                    m_fillColorShift = value;
                    OnSeriesColorChanged(m_series.m_colors);
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.ColorShift");
                }
            }
        }


		///<summary>
		/// A color shift from the point color to the point border color (-100 ... 100).
		///</summary> 
        [XmlAttribute]
        [DefaultValue(0)]
        public int BorderColorShift
        {
            get { return m_borderColorShift; }
            set
            {
                if (m_borderColorShift != value)
                {
                    m_borderColorShift = value;
                    OnSeriesColorChanged(m_series.m_colors);
                    m_series.OnPropertyChanged(PropertyChangedFlags.ViewChange, "PointMarker.BorderColorShift");
                }
            }
        }

        protected internal override void OnSeriesColorChanged(SeriesColor colors)
        {
            Color color = colors.Color;
            Color selColor = colors.SelectedColor;

            if (m_pen == m_emptyPen) m_pen = new Pen(Color.Empty);
            if (m_selPen == m_emptyPen) m_selPen = new Pen(Color.Empty);

            m_fillBrush.Color = m_fillColorShift > 0 ? Helper.GradientColor(color, m_fillColorShift) : color;
            m_pen.Color = m_borderColorShift > 0 ? Helper.GradientColor(color, m_borderColorShift) : color;
            m_selPen.Color = m_borderColorShift > 0 ? Helper.GradientColor(selColor, m_borderColorShift) : selColor;
            m_selFillBrush.Color = m_fillColorShift > 0 ? Helper.GradientColor(selColor, m_fillColorShift) : selColor;
        }

        protected internal void DrawMarker(Graphics g, Point p, bool bSelected)
        {
            if (bSelected)
            {
                m_curParam1 = RecalculateRadius(SelectedRadius, ref m_curParam2, ref m_curParam3);
                m_differentPenAnfFillColor = (m_selPen.Color != m_selFillBrush.Color && m_selPen.Color.A != 0 && m_selPen.Width != 0);
                DrawPointMarkerProc(g, m_selFillBrush, m_selPen, p.X, p.Y);
            }
            else
            {
                m_curParam1 = RecalculateRadius(m_radius, ref m_curParam2, ref m_curParam3);
                m_differentPenAnfFillColor = (m_pen.Color != m_fillBrush.Color && m_pen.Color.A != 0 && m_pen.Width != 0);
                DrawPointMarkerProc(g, m_fillBrush, m_pen, p.X, p.Y);
            }
        }

        protected internal void OnPaint(Graphics g, Point[] points, int selPointIndex)
        {
            if (points == null)
                return;

            int length = points.Length;

            if (m_series.IsSelected)
            {
                selPointIndex = -1; // Highlight whole series
                m_curParam1 = RecalculateRadius(SelectedRadius, ref m_curParam2, ref m_curParam3);
            }
            else
            {
                m_curParam1 = RecalculateRadius(m_radius, ref m_curParam2, ref m_curParam3);
            }
            m_differentPenAnfFillColor = (m_pen.Color != m_fillBrush.Color && m_pen.Color.A > 0) && (m_pen.Width > 0);
            for (int i = 0; i < length; i++)
            {
                DrawPointMarkerProc(g, m_fillBrush, m_pen, points[i].X, points[i].Y);
            }
            if (selPointIndex >= 0 && selPointIndex < length)
            {
                bool difoldnew = m_differentPenAnfFillColor;
                m_curParam1 = RecalculateRadius(SelectedRadius, ref m_curParam2, ref m_curParam3);
                m_differentPenAnfFillColor = (m_selPen.Color != m_selFillBrush.Color && m_selPen.Color.A > 0) && (m_selPen.Width > 0);
                DrawPointMarkerProc(g, m_selFillBrush, m_selPen, points[selPointIndex].X, points[selPointIndex].Y);
                m_differentPenAnfFillColor = difoldnew;
                m_curParam1 = RecalculateRadius(m_radius, ref m_curParam2, ref m_curParam3);
            }
        }		

        private int RecalculateRadius(int R, ref int param2, ref int param3)
        {
            param2 = R;
            switch (m_type)
            {
                case MarkerType.Cross:
                case MarkerType.Plus:
                case MarkerType.Square:
                    {
                        double halfSqrtOf2 = (int)(Math.Sqrt(R * R / 2.0) + 0.5);
                        R += (int)(0.5 + (R - halfSqrtOf2) / 2);
                        return (int)(Math.Sqrt(R * R / 2.0) + 0.5);
                    }
                case MarkerType.Diamond:
                    {
                        double halfSqrtOf2 = (int)(Math.Sqrt(R * R / 2.0) + 0.5);
                        R += (int)(0.5 + (R - halfSqrtOf2) / 2);
                        halfSqrtOf2 = R * 3 / Math.Sqrt(3);
                        param2 = (int)((halfSqrtOf2) / 2 + 0.5);
                        return R;
                    }
                case MarkerType.Triangle:
                case MarkerType.InvertedTriangle:
                    {
                        double inConst1 = (int)(Math.Sqrt(R * R / 2.0) + 0.5);
                        R += (int)(0.5 + (R - inConst1) / 2);
                        inConst1 = R * 3 / Math.Sqrt(3);
                        param3 = (int)(0.5 + inConst1 * Math.Sqrt(3) / 6);
                        return (int)((inConst1) / 2 + 0.5);
                    }
                case MarkerType.Circle:
                    return R - (int)m_pen.Width;
            }
            return R;
        }

        protected virtual void OnSetMerkerDelegate()
        {
            switch (m_type)
            {
                case MarkerType.Cross:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawCross);
                    break;
                case MarkerType.Plus:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawPlus);
                    break;
                case MarkerType.Square:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawSquere);
                    break;
                case MarkerType.Diamond:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawDiamond);
                    break;
                case MarkerType.Triangle:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawTriangle);
                    break;
                case MarkerType.InvertedTriangle:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawInvertedTriangle);
                    break;
                case MarkerType.Circle:
                    DrawPointMarkerProc = new DrawPointMarkDelegate(DrawCircle);
                    break;
            }
        }

        private void DrawCross(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            g.DrawLine(pen, x - m_curParam1, y - m_curParam1, x + m_curParam1, y + m_curParam1);
            g.DrawLine(pen, x + m_curParam1, y - m_curParam1, x - m_curParam1, y + m_curParam1);
        }

        private void DrawPlus(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            g.DrawLine(pen, x, y - m_curParam1, x, y + m_curParam1);
            g.DrawLine(pen, x - m_curParam1, y, x + m_curParam1, y);
        }

        private void DrawSquere(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            int size = 2 * m_curParam1 + 1;
            x -= m_curParam1; y -= m_curParam1;
            g.FillRectangle(brush, x, y, size, size);
            if (m_differentPenAnfFillColor)
                g.DrawRectangle(pen, x, y, size, size);
        }

        private void DrawDiamond(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            diamond[0] = new Point(x, y + m_curParam1);
            diamond[1] = new Point(x + m_curParam2, y);
            diamond[2] = new Point(x, y - m_curParam1);
            diamond[3] = new Point(x - m_curParam2, y);

            g.FillPolygon(brush, diamond);
            if (m_differentPenAnfFillColor)
                g.DrawPolygon(pen, diamond);
        }

        private void DrawInvertedTriangle(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            triangle[0] = new Point(x - m_curParam1, y - m_curParam3);
            triangle[1] = new Point(x + m_curParam1, y - m_curParam3);
            triangle[2] = new Point(x, y + m_curParam2);
            g.FillPolygon(brush, triangle);
            if (m_differentPenAnfFillColor)
                g.DrawPolygon(pen, triangle);
        }

        private void DrawTriangle(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            triangle[0] = new Point(x, y - m_curParam2);
            triangle[1] = new Point(x - m_curParam1, y + m_curParam3);
            triangle[2] = new Point(x + m_curParam1, y + m_curParam3);
            g.FillPolygon(brush, triangle);
            if (m_differentPenAnfFillColor)
                g.DrawPolygon(pen, triangle);
        }

        private void DrawCircle(Graphics g, Brush brush, Pen pen, int x, int y)
        {
            int size = 2 * m_curParam1 + 1;
            x -= m_curParam1; y -= m_curParam1;
            g.FillEllipse(brush, x, y, size, size);
            if (m_differentPenAnfFillColor)
                g.DrawEllipse(pen, x, y, size, size);
        }

        protected internal override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            float relativeSize = factor.Width;
            m_radius = (int)(m_radius * relativeSize);
            if (m_selectedRadius > 0) m_selectedRadius = (int)(m_selectedRadius * relativeSize);
        }

        public int HitTest(SeriesView view, Point p)
        {
            Point[] points = (view.m_arguments != null) ? view.Points : null;
            int radius = m_curParam1;
            int x = p.X, y = p.Y;
            if (points == null || points.Length == 0) return -1;
            int length = points.Length;
            if (radius < 5) radius = 5;
            int i = 0;
            while (i < length && x >= points[i].X + radius)
                i++;
            if (i < length && x > points[i].X - radius && y >= points[i].Y - radius && y <= points[i].Y + radius)
                return i + view.YFirstSeriesIndex;
            return -1;
        }

        public override void Copy(object themeObject)
        {
            PointMarkers themeObj = themeObject as PointMarkers;
            base.Copy(themeObject);
            if (themeObj != null && themeObj != this)
            {
                m_fillColorShift = themeObj.m_fillColorShift;
                m_borderColorShift = themeObj.m_borderColorShift;
                m_radius = themeObj.m_radius;
                m_selectedRadius = themeObj.m_selectedRadius;
                m_type = themeObj.m_type;
                OnSetMerkerDelegate();
                if (themeObj.m_pen != m_emptyPen) m_pen = new Pen(themeObj.m_pen.Color, themeObj.m_pen.Width);
                if (themeObj.m_selPen != m_emptyPen) m_selPen = new Pen(themeObj.m_selPen.Color, themeObj.m_selPen.Width);
            }
        }
    }
}
#endif
