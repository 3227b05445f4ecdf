// Stand-in: the gradient description of the Renvaren drawing library, which no file held; written
// from its callers (GraphicsEx, the UIElements brushes and themes, the controls' designer code).
using System;
using System.Drawing;

namespace Renvaren.Drawing
{
    /// <summary>
    /// A linear gradient from StartColor over up to two middle colors to EndColor, along
    /// FillDirection. A middle color that is Color.Transparent is not used; the middle color
    /// offsets are percentages of the filled length (50 by default).
    /// </summary>
    public class GradientColor
    {
        private Color m_startColor = Color.Transparent;
        private Color m_middleColor1 = Color.Transparent;
        private Color m_middleColor2 = Color.Transparent;
        private Color m_endColor = Color.Transparent;
        private int m_middleColor1Offset = 50;
        private int m_middleColor2Offset = 50;
        private FillDirection m_fillDirection = FillDirection.Horizontal;
        private Color m_vistaColor = Color.Empty;

        /// <summary>Occurs when any property changes.</summary>
        public event EventHandler PropertyChanged;

        public GradientColor()
        {
        }

        public GradientColor(FillDirection fillDirection)
        {
            m_fillDirection = fillDirection;
        }

        /// <summary>
        /// A "vista" gradient derived from one color; see <see cref="VistaColor"/>.
        /// </summary>
        public GradientColor(Color vistaColor, FillDirection fillDirection)
        {
            m_fillDirection = fillDirection;
            VistaColor = vistaColor;
        }

        public GradientColor(Color startColor, Color endColor)
            : this(startColor, endColor, FillDirection.Horizontal)
        {
        }

        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            m_startColor = startColor;
            m_endColor = endColor;
            m_fillDirection = fillDirection;
        }

        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, FillDirection fillDirection)
            : this(startColor, middleColor1, middleColor2, endColor, 50, 50, fillDirection)
        {
        }

        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, int middleColor1Offset, int middleColor2Offset, FillDirection fillDirection)
        {
            m_startColor = startColor;
            m_middleColor1 = middleColor1;
            m_middleColor2 = middleColor2;
            m_endColor = endColor;
            m_middleColor1Offset = middleColor1Offset;
            m_middleColor2Offset = middleColor2Offset;
            m_fillDirection = fillDirection;
        }

        /// <summary>Copies every value of another gradient; the event handlers are not copied.</summary>
        public GradientColor(GradientColor gradientColor)
        {
            m_startColor = gradientColor.m_startColor;
            m_middleColor1 = gradientColor.m_middleColor1;
            m_middleColor2 = gradientColor.m_middleColor2;
            m_endColor = gradientColor.m_endColor;
            m_middleColor1Offset = gradientColor.m_middleColor1Offset;
            m_middleColor2Offset = gradientColor.m_middleColor2Offset;
            m_fillDirection = gradientColor.m_fillDirection;
            m_vistaColor = gradientColor.m_vistaColor;
        }

        public Color StartColor
        {
            get { return m_startColor; }
            set { if (m_startColor != value) { m_startColor = value; m_vistaColor = Color.Empty; OnPropertyChanged(); } }
        }

        public Color MiddleColor1
        {
            get { return m_middleColor1; }
            set { if (m_middleColor1 != value) { m_middleColor1 = value; m_vistaColor = Color.Empty; OnPropertyChanged(); } }
        }

        public Color MiddleColor2
        {
            get { return m_middleColor2; }
            set { if (m_middleColor2 != value) { m_middleColor2 = value; m_vistaColor = Color.Empty; OnPropertyChanged(); } }
        }

        public Color EndColor
        {
            get { return m_endColor; }
            set { if (m_endColor != value) { m_endColor = value; m_vistaColor = Color.Empty; OnPropertyChanged(); } }
        }

        /// <summary>Position of MiddleColor1 in percent of the filled length.</summary>
        public int MiddleColor1Offset
        {
            get { return m_middleColor1Offset; }
            set { if (m_middleColor1Offset != value) { m_middleColor1Offset = value; OnPropertyChanged(); } }
        }

        /// <summary>Position of MiddleColor2 in percent of the filled length.</summary>
        public int MiddleColor2Offset
        {
            get { return m_middleColor2Offset; }
            set { if (m_middleColor2Offset != value) { m_middleColor2Offset = value; OnPropertyChanged(); } }
        }

        public FillDirection FillDirection
        {
            get { return m_fillDirection; }
            set { if (m_fillDirection != value) { m_fillDirection = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// The single color a "vista" gradient is derived from, or a color with alpha 0 when the
        /// gradient is given by its four colors. Setting a visible color sets the four colors: a
        /// light first half that ends at the middle, then the color itself brightening slightly
        /// towards the end. Setting one of the four colors afterwards clears it.
        /// </summary>
        public Color VistaColor
        {
            get { return m_vistaColor; }
            set
            {
                if (value.A != 0)
                {
                    m_startColor = Mix(value, Color.White, 60);
                    m_middleColor1 = Mix(value, Color.White, 30);
                    m_middleColor2 = value;
                    m_endColor = Mix(value, Color.White, 20);
                    m_middleColor1Offset = 50;
                    m_middleColor2Offset = 50;
                }
                m_vistaColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>True when at least one of the colors is visible.</summary>
        public bool CanDraw
        {
            get
            {
                return m_startColor.A != 0 || m_endColor.A != 0 || m_middleColor1.A != 0 || m_middleColor2.A != 0;
            }
        }

        /// <summary>Makes every color transparent and puts the offsets back to 50.</summary>
        public void Reset()
        {
            m_startColor = Color.Transparent;
            m_middleColor1 = Color.Transparent;
            m_middleColor2 = Color.Transparent;
            m_endColor = Color.Transparent;
            m_middleColor1Offset = 50;
            m_middleColor2Offset = 50;
            m_vistaColor = Color.Empty;
            OnPropertyChanged();
        }

        /// <summary>Fills the rectangle with the gradient.</summary>
        public void Draw(Graphics gr, Rectangle rect)
        {
            DrawHelper.DrawGradient(gr, this, rect);
        }

        public override bool Equals(object obj)
        {
            GradientColor g = obj as GradientColor;
            if (g == null)
                return false;
            return m_startColor == g.m_startColor && m_middleColor1 == g.m_middleColor1 && m_middleColor2 == g.m_middleColor2
                && m_endColor == g.m_endColor && m_middleColor1Offset == g.m_middleColor1Offset
                && m_middleColor2Offset == g.m_middleColor2Offset && m_fillDirection == g.m_fillDirection;
        }

        public override int GetHashCode()
        {
            return m_startColor.GetHashCode() ^ (m_endColor.GetHashCode() << 1) ^ (m_middleColor1.GetHashCode() << 2)
                ^ (m_middleColor2.GetHashCode() << 3) ^ (m_middleColor1Offset << 8) ^ (m_middleColor2Offset << 16) ^ (int)m_fillDirection;
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", m_startColor.Name, m_middleColor1.Name, m_middleColor2.Name,
                m_endColor.Name, m_middleColor1Offset, m_middleColor2Offset, m_fillDirection);
        }

        protected virtual void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, EventArgs.Empty);
        }

        /// <summary>Moves 'percent' percent of the way from 'color' to 'to'; the alpha of 'color' stays.</summary>
        private static Color Mix(Color color, Color to, int percent)
        {
            return Color.FromArgb(color.A,
                color.R + (to.R - color.R) * percent / 100,
                color.G + (to.G - color.G) * percent / 100,
                color.B + (to.B - color.B) * percent / 100);
        }
    }
}
