#if !SILVERLIGHT
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
    ///<summary>
    /// Text attributes of the data point labels.
    ///<para>This class defines text attributes and formatting for text labels displayed next to the data points.
    ///</para>	
    ///</summary>
    public class PointLabels : PointLabelsBase
    {
        /*----------     PRIVATE    -------------------*/
        private int m_angle = 400;

		///<summary>
		///Initializes a new instance of the PointLabels class
		///</summary>
        public PointLabels(Series series)
            : base(series)
        {
        }

        internal override void OnInitialize()
        {
            m_foreColorShift = 60;
        }

        /*--------------------PROPERTIES-------------------*/



		///<summary>
		/// An integer value that determines the text orientation (in degrees). Default = 400 (the default view label angle is applied).
		///<para>Use this property to display the text labels at an angle.
		///</para>
		///</summary> 
        [XmlAttribute, DefaultValue(400)]
        public int Angle
        {
            get { if (m_angle != 400) return m_angle; return m_series.View.m_defaultLabelAngle; }
            set
            {
                value %= 360;
                if (m_angle != value)
                {
                    m_angle = value;
                    m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
                }
            }
        }

        /// <summary>
        /// Gets whether the Angle property have to be serialized
        /// </summary>
        /// <returns>true if angle has to be serialized</returns>
        protected bool ShouldSerializeAngle()
        {
            return (m_angle != 400);
        }

        /// <summary>
        /// Resets property Angle to default settings
        /// </summary>
        protected void ResetAngle()
        {
            m_angle = 400;
            m_series.OnPropertyChanged(PropertyChangedFlags.LabelsChange, "Angle");
        }
    }
}
#endif
