/*
 * Holds the style of an axis's major and minor tick marks and draws them at the axis's grid
 * positions. Property setters store a value and, when an axis is attached, tell it whether size,
 * view or measurement units changed. Each instance starts with its own gray default pens; the
 * color setters swap a default pen for a new one rather than recoloring it. Drawing first gets the
 * tick line offsets from GetTickmarkPos, then places minor marks between neighboring grid
 * positions and major marks on each grid position inside the visible range.
 */
using System;
using System.Drawing;

using Renvaren.UIElements;
using Renvaren.UIElements.Themes;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements.Design;

namespace Renvaren.UICharts
{
    // Summary:
    //     Represents the Tickmarks Theme of the Axis element.
    [FilterElement("Renvaren.UIElements.Design.FilterElement")]
    public class Tickmarks : IThemeable, IUISerializable, ICopyable, IDisposable
    {

        /// <summary>
        /// Owning axis; null when built by the parameterless constructor, in which case setters
        /// skip notification and no theme is applied, while GetActualMinorCount and the draw
        /// methods dereference it.
        /// </summary>
        UIAxis m_axis;
        internal Pen m_majorPen;
        internal Pen m_minorPen;
        /// <summary>
        /// These pens mark the unchanged state: Color and MinorColor compare against them by
        /// reference to decide whether to create a new pen, and Dispose leaves them alone.
        /// </summary>
        private Pen m_defaultMajorPen = new Pen(Color.DarkGray);
        private Pen m_defaultMinorPen = new Pen(Color.LightGray);
        internal MarksType m_type = MarksType.Outside;
        internal MarksDisplay m_displayType = MarksDisplay.MajorAndMinors;
        /// <summary>
        /// Length given at construction; ShouldSerializeLength compares against it so only a
        /// changed length is written.
        /// </summary>
        internal int m_defaultLength;
        internal int m_length;
        internal int m_minorLength = 2;
        internal int m_minorCount = 10;

        /// <summary>
        /// Chains with no axis and a default length of 4.
        /// </summary>
        internal Tickmarks()
            : this(null, 4)
        {
            m_majorPen = m_defaultMajorPen;
            m_minorPen = m_defaultMinorPen;
        }

        internal Tickmarks(UIAxis axis, int defaultLength)
        {
            m_axis = axis;
            m_defaultLength = defaultLength;
            m_length = m_defaultLength;
            m_majorPen = m_defaultMajorPen;
            m_minorPen = m_defaultMinorPen;
            // Theme styling runs last so it overrides the defaults set above.
            if (m_axis != null)
                UIThemeManager.CurrentTheme.ApplyStyle(this);
        }

        #region IDisposable Members
        /// <summary>
        /// Nulling the fields at the end makes a second call do nothing, because the whole body
        /// depends on m_majorPen being non-null.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_majorPen != null)
            {
               if (m_majorPen != m_defaultMajorPen)
                   m_majorPen.Dispose();
                if (m_minorPen != m_defaultMinorPen)
                    m_minorPen.Dispose();

                m_axis = null;
                m_majorPen = null;
                m_minorPen = null;
            }
        }

        #endregion

        [XmlAttribute]
        public MarksType Type
        {
            get { return m_type; }
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Tickmarks.Type");
                }
            }
        }
        /// <summary>
        /// Returns false for the default Outside so writers that honor the ShouldSerialize pattern
        /// omit the attribute.
        /// </summary>
        private bool ShouldSerializeType() { return m_type != MarksType.Outside; }

        /// <summary>
        /// Gets or sets what type of tick marks is to be displayed.
        /// </summary>
        /// <value>The display type.</value>
        [XmlAttribute]
        public MarksDisplay DisplayType
        {
            get { return m_displayType; }
            set
            {
                if (m_displayType != value)
                {
                    m_displayType = value;
                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Tickmarks.DisplayType");
                }
            }
        }
        /// <summary>
        /// Skips the default MajorAndMinors when serializing.
        /// </summary>
        private bool ShouldSerializeDisplayType() { return m_displayType != MarksDisplay.MajorAndMinors; }

        // Summary:
        //     Gets or sets the length of the tickmark.
        [XmlAttribute]
        public int Length
        {
            get { return m_length; }
            set
            {
                if (m_length != value)
                {
                    m_length = value;
                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Tickmarks.Length");
                }
            }
        }
        /// <summary>
        /// Compares against the constructor's length rather than a constant, so each axis can have
        /// its own default.
        /// </summary>
        private bool ShouldSerializeLength() { return m_length != m_defaultLength; }

        // Summary:
        //     Gets or sets the color of the tickmark.
        [XmlAttribute]
        public Color Color
        {
            // The major pen's color stands for the whole tick color; minor marks use MinorColor.
            get { return m_majorPen.Color; }
            set
            {
                if (m_majorPen.Color != value)
                {
                    // A pen still equal to the default is replaced by a new pen, so later changes
                    // recolor this object's own pen. The axis is told ViewChange, unlike Type,
                    // DisplayType, Length and MinorLength, which report SizeChange.
                    if (m_majorPen == m_defaultMajorPen)
                        m_majorPen = new Pen(value);
                    else
                        m_majorPen.Color = value;

                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Tickmarks.Color");
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of the minor tickmark.
        /// </summary>
        /// <value>The length of the minor.</value>
        [DefaultValue(2)]
        [XmlAttribute]
        public int MinorLength
        {
            get { return m_minorLength; }
            set
            {
                if (m_minorLength != value)
                {
                    m_minorLength = value;
                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.SizeChange, "Tickmarks.MinorLength");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the minor tickmark.
        /// </summary>
        /// <value>The color of the minor.</value>
        [XmlAttribute]
        public Color MinorColor
        {
            get { return m_minorPen.Color; }
            set
            {
                if (m_minorPen.Color != value)
                {
                    // Same pen replacement as Color, applied to the minor pen.
                    if (m_minorPen == m_defaultMinorPen)
                        m_minorPen = new Pen(value);
                    else
                        m_minorPen.Color = value;

                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.ViewChange, "Tickmarks.MinorColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets the minor marks count between 2 major marks.
        /// </summary>
        /// <value>The minor count.</value>
        [DefaultValue(10)]
        [XmlAttribute]
        public int MinorCount
        {
            get { return m_minorCount; }
            set
            {
                if (m_minorCount != value)
                {
                    m_minorCount = value;
                    // Reported as MeasurementUnitChange, not SizeChange, because it alters minor
                    // spacing rather than the tick extent.
                    if (m_axis != null)
                        m_axis.OnPropertyChanged(PropertyChangedFlags.MeasurementUnitChange, "Tickmarks.MinorCount");
                }
            }
        }

        /// <summary>
        /// Limits the minor count so minor marks are at least one measurement unit apart. Example:
        /// MeasurementUnit 1, ActualGridSpacing 5, MinorCount 10 gives 10 &gt; 5, so it returns 5.
        /// A count of zero or less, or a non-positive unit, returns the stored count unchanged.
        /// </summary>
        internal int GetActualMinorCount()
        {
            if (m_minorCount > 0)
            {
                double muSize = m_axis.MeasurementUnit;
                double gridSize = m_axis.ActualGridSpacing;
                if (muSize * m_minorCount > gridSize && muSize > 0)
                {
                    return (int)(gridSize / muSize);
                }
            }

            return m_minorCount;
        }
    
        /// <summary>
        /// Gives the start and end of major (xx1, xx2) and minor (mxx1, mxx2) ticks across the axis
        /// line. Cross centers them: at axisPos 100 with length 4 the result is 98 to 102.
        /// Otherwise ticks start half the line width away, rounded up. With lineW 3 the offset is
        /// 2, so an inside tick of length 4 covers 102 to 106 and an outside tick covers 94 to 98.
        /// </summary>
        void GetTickmarkPos(MarksType type, int axisPos, out int xx1, out int xx2, out int mxx1, out int mxx2, float lineW)
        {
            // calculate exact line coordinates
            if (type == MarksType.Cross)
            {
                xx2 = axisPos + m_length / 2;
                xx1 = axisPos - m_length / 2;
                mxx2 = axisPos + m_minorLength / 2;
                mxx1 = axisPos - m_minorLength / 2;
            }
            else
            {
                // The inside flag is inverted for horizontal axes not on the farther side, and for
                // vertical axes on the farther side. This decides whether ticks grow toward larger
                // or smaller coordinates.
                bool inside = type == MarksType.Inside;
                if ((m_axis.m_flags & AxisInternalFlags.IsHorizontal) != 0)
                {                    
                    if (m_axis.DisplayType != AxisDisplay.OnFartherSide)
                        inside = !inside;
                }
                else if (m_axis.DisplayType == AxisDisplay.OnFartherSide)
                        inside = !inside;
                

                if (inside)
                {
                    mxx1 = xx1 = axisPos + (int)((lineW + 1) / 2);
                    xx2 = xx1 + m_length;
                    mxx2 = mxx1 + m_minorLength;
                }
                else
                {
                    mxx2 = xx2 = axisPos - (int)((lineW + 1) / 2);
                    xx1 = xx2 - m_length;
                    mxx1 = mxx2 - m_minorLength;
                }
            }
        }

        /// <summary>
        /// Returns the major tick extent y2 - y1. Minor marks need at least two grid positions, a
        /// visible minor pen, MajorAndMinors display, more than one step and an unadjusted grid
        /// step.
        /// </summary>
        internal int DrawHMarks(Graphics g, int axisLineY, int x1, int x2, float lineW)
        {
            int y1, y2, my1, my2;
            GetTickmarkPos(m_type, axisLineY, out y1, out y2, out my1, out my2, lineW);

            GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
            double gridStep = m_axis.m_axisGridHelper.m_gridStep;

            int count = gridHelper.Length;

            if (count > 1)
            {
                
                Color c = m_minorPen.Color;
                if (c.A > 0 && m_displayType == MarksDisplay.MajorAndMinors)
                {
                    int steps = m_axis.Tickmarks.GetActualMinorCount();
                    int i = 0;
                    if (steps > 1 && gridStep == m_axis.ActualGridSpacing)
                    {

                        // Pixel distance between minor marks. Example: gridStep 10, Scale 5 and 5
                        // steps give 10 pixels.
                        double lStep = gridStep * m_axis.Scale / steps;
                        double x = gridHelper[i++].Position;
                        double nextX = gridHelper[i].Position;
                        // Moves x forward in minor steps until the next step would reach x1, never
                        // passing the next major position.
                        while (x < nextX && x + lStep < x1)
                            x += lStep;
                        do
                        {
                            nextX = gridHelper[i++].Position;
                            // Stops one pixel before the next major so no minor mark lands on it;
                            // past the right edge the limit is x2.
                            double lastX = nextX < x2 ? nextX - 1 : x2;
                            while ((int)(x += lStep) < lastX)
                            {
                                    g.DrawLine(m_minorPen, (int)x, my1, (int)x, my2);
                            }

                            x = nextX;
                        } while (i < count && x + lStep < x2);
                    }
                }
            }

            // Major positions are read in increasing order: positions left of x1 are skipped, and
            // drawing stops at the first one beyond x2.
            if (m_majorPen.Color.A > 0)
            {
                int i = 0;
                int x;
                while (i < count && gridHelper[i].Position < x1)
                    i++;
                while (i < count && (x = gridHelper[i++].Position) <= x2)
                {
                        g.DrawLine(m_majorPen, x, y1, x, y2);
                }
            }
            return y2 - y1;
        }

        /// <summary>
        /// The vertical version walks grid positions in decreasing order, from y2 toward y1. It
        /// returns the tick width plus the truncated line width.
        /// </summary>
        internal int DrawVMarks(Graphics g, int axisLineX, int y1, int y2, float lineW)
        {
            int x1, x2, mx1, mx2;
            GetTickmarkPos(m_type, axisLineX, out x1, out x2, out mx1, out mx2, lineW);

            GridHelper[] gridHelper = m_axis.m_axisGridHelper.m_gridHelper;
            double gridStep = m_axis.m_axisGridHelper.m_gridStep;

            int count = gridHelper.Length;

            if (count > 1)
            {
                Color c = m_minorPen.Color;
                if (c.A > 0 && m_displayType == MarksDisplay.MajorAndMinors)
                {
                    int steps = m_axis.Tickmarks.GetActualMinorCount();
                    int i = 0;
                    if (steps > 1 && gridStep == m_axis.ActualGridSpacing)
                    {
                        double lStep = gridStep * m_axis.Scale / steps;
                        double y = gridHelper[i].Position;
                        double nextY = gridHelper[i + 1].Position;
                        // Steps y up toward y2 before drawing. When y reaches the next major
                        // position it snaps to it and takes the following one, and it stops once
                        // the positions run out.
                        while (y - lStep > y2)
                        {
                            if (y > nextY)
                                y -= lStep;
                            else
                            {
                                if ((++i) >= count)
                                    break;

                                y = nextY;
                                nextY = gridHelper[i].Position;
                            }
                        }



                        // Draws a minor mark at each step still at or below y1. A step that
                        // reaches the next major position draws nothing; it resets y to that
                        // position and moves on.
                        while ((y -= lStep) >= y1)
                        {
                            if (y > nextY)
                            {
                                    g.DrawLine(m_minorPen, mx1, (int)y, mx2, (int)y);
                            }
                            else
                            {
                                if ((++i) >= count)
                                    break;
                                y = nextY;
                                nextY = gridHelper[i].Position;
                            }
                        }
                    }
                }
            }

            if (m_majorPen.Color.A > 0)
            {
                int i = 0;
                int y;
                while (i < count && gridHelper[i].Position > y2)
                    i++;
                while (i < count && (y = gridHelper[i++].Position) >= y1)
                {
                        g.DrawLine(m_majorPen, x1, y, x2, y);
                }
            }
            return x2 - x1 + (int)lineW;
        }       
    
        /// <summary>
        /// Truncates toward zero: lengths 4 and 2 scaled by 1.5 become 6 and 3, and 2 scaled by 0.7
        /// becomes 1. m_defaultLength is not scaled, so a scaled length is then serialized.
        /// </summary>
        internal void Scale(float fx)
        {
            m_length = (int)(m_length * fx);
            m_minorLength = (int)(m_minorLength * fx);
        }
    

        #region IUISerializable Members

        /// <summary>
        /// Writing and reading go through the library's property-based serializer, which uses the
        /// XmlAttribute and ShouldSerialize members above.
        /// </summary>
        public void WriteXml(UIWriter writer, string name)
        {
            writer.WriteProperties(name, this, false);
        }

        public void ReadXml(UIReader reader)
        {
            reader.ReadProperties(this, null, null);
        }

        #endregion

        #region ICopyable Members

        /// <summary>
        /// Ignores null, non-Tickmarks sources and this instance itself. Plain fields are copied
        /// directly without axis notification. Colors go through the property setters, so the
        /// default pens are replaced rather than recolored and the axis gets ViewChange.
        /// </summary>
        public void Copy(object themeObject)
        {
            Tickmarks src = themeObject as Tickmarks;
            if (src != null && src != this)
            {
                m_type = src.m_type;
                m_displayType = src.m_displayType;
                m_length = src.m_length;
                m_minorLength = src.m_minorLength;

                if (m_majorPen.Color != src.m_majorPen.Color)
                    Color = src.m_majorPen.Color;
                if (m_minorPen.Color != src.m_minorPen.Color)
                    MinorColor = src.m_minorPen.Color;
            }
        }

        #endregion
    }
}
