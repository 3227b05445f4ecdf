using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;
using System.Xml.Serialization;

namespace Renvaren.UICharts
{
	[Renvaren.UIElements.Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class InPanelOptions : IThemeable, IUISerializable, ICopyable
	{
		internal UIChartPanel m_panel;
		private UIChart m_owner;

		internal InPanelOptions() : this(null)
		{}

		/// <summary>
		/// Constructor for internal framework use.
		/// </summary>
		/// <param name="owner">Owner of the in-panel appearance options.</param>
		internal InPanelOptions(UIChart owner)
		{
			m_owner = owner;
			if(m_owner != null)
				UIThemeManager.CurrentTheme.ApplyStyle(this);
		}
		#region Public Properties
		
		/// <summary>
		/// Stored as a fraction; values above 1 are treated as absolute sizes set through
		/// ActualSize.
		/// </summary>
		internal float				m_percentualSize = 0.3f;
		/// <summary>
		/// Gets or sets the percentual size of the chart (related to the relation of the chart actual height towards the panel height)
		/// in stacked chart mode.
		/// 
		/// If the value set is from 0.0 to 1.0 it is interpreted like a portion.
		/// If the value set is from 1.0 to 100.0 it represents a percentual value.
		/// </summary>
		/// <remarks>
		/// <para>This property has no meaning if the chart mode is not set to <see cref="Renvaren.UICharts.UIChartPanel.PresentationMode">Stacked</see> (default value). 
		/// In this case just use the Height property.</para>
		/// </remarks>		
		[XmlAttribute]
		public float PercentualSize
		{
			get
			{
				// A stored fraction is reported as a percent, e.g. 0.3 is returned as 30.
				if (m_percentualSize <= 1.0f)
					return m_percentualSize * 100.0f;

				// For an absolute size, report the chart's current share of the panel height, in
				// percent.
				if ((m_panel = m_owner.ChartPanel) != null && m_panel.Height > 0)
					return 100 * ((float)m_owner.Height / (float)m_panel.Height);
				return m_percentualSize;
			}
			set
			{
				// Input up to 1 is a portion, above 1 a percent clamped to 100; zero or negative values are ignored.
				if (value > 100.0f)
					value = 100.0f;
				if (value > 0.0f && m_percentualSize != value)
				{
					m_percentualSize = value <= 1.0f ? value : (value / 100.0f);
					if ((m_panel = m_owner.ChartPanel) != null)
						m_panel.RearrangeCharts();
				}
			}
		}
		private bool ShouldSerializePercentualSize()
		{
			return m_percentualSize != 0.30f;
		}

		internal int	m_actualSize = 30;
		/// <summary>
		/// Gets or sets the actual size of the chart in stacked mode. The value set overrides the PercentualSize property. 
		/// </summary>
		/// <remarks>
		/// <para>This property has no meaning if the chart mode is not set to <see cref="Renvaren.UICharts.UIChartPanel.PresentationMode">Stacked</see> (default value) 
		/// In this case just use the Height property.</para>
		/// </remarks>
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ActualSize
		{
			get{return m_actualSize;}
			set{
					if(value < 0)
						value = 0;

					if(m_percentualSize != value || m_actualSize != value)
					{
						// Stores the pixel value in the fraction field too, so PercentualSize
						// later treats it as absolute; 0 and 1 still fall into the fraction
						// branch.
						m_percentualSize = m_actualSize = value;
						if((m_panel = m_owner.ChartPanel) != null)
							m_panel.RearrangeCharts();
					}
				}
		}

		private	int		m_minimalSize = 10;
		/// <summary>
		/// Gets or sets the minimal height of the chart in the stacked panel. 
		/// </summary>
		/// <remarks>
		/// <para>This property has no meaning if the chart mode is not set to <see cref="Renvaren.UICharts.UIChartPanel.PresentationMode">Stacked</see> (default value) 
		/// In this case just use the Height property.</para>
		/// </remarks>
		[XmlAttribute, DefaultValue(10)]
		public int MinimalSize
		{
			get{return m_minimalSize;}
			set{
					if(m_minimalSize != value)
					{
						m_minimalSize = value;
                    }
				}
		}

		#endregion

		private	bool	m_resizeEnabled = true;
		/// <summary>
		/// Gets or sets whether or not the user is allowed to resize the chart. This property has no meaning if the chart mode is not set to 
		/// <see cref="Renvaren.UICharts.UIChartPanel.PresentationMode">Stacked</see> (default value).
		/// </summary>
		[XmlAttribute, DefaultValue(true)]
		public bool ResizeEnabled
		{
			get{return m_resizeEnabled;}
			set{
					if(m_resizeEnabled != value)
					{
						m_resizeEnabled = value;
                    }
				}
		}

		#region Serialization
		public void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, false);
		}

		public void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public void Copy(object themeObject)
		{
			InPanelOptions _src = themeObject as InPanelOptions;
			if (_src != null)
			{
				m_minimalSize = _src.m_minimalSize;
				m_resizeEnabled = _src.m_resizeEnabled;
				m_percentualSize = _src.m_percentualSize;
				m_actualSize = _src.m_actualSize;
			}
		}
		#endregion		
	}
}
