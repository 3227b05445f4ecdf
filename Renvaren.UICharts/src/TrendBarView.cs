using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Xml.Serialization;

using Renvaren.UIElements;
using System.Runtime.CompilerServices;
using Renvaren.Drawing;

namespace Renvaren.UICharts
{
	///<summary>
	/// Colomn view with changeable colors of the bars.
	///</summary>
	///<remarks>
	/// Trend Bar View has special functionality that puts it apart from the standard column view.
	/// It can give different colours to the bars, when values of two successive points are growing, falling or contant.
	/// It has additional visual property <see cref="FallingBar"/> which represents the painting property when the value 
	/// of the current point is lower than the value of the point before it, e.g. the series values are falling this chart
	/// represents them with this property. The right or standard painting property of the chart is in effect, processed from the
	/// <see cref="ChartModel"/> of the <see cref="PocketChart"/> (<see cref="ChartModel.DefaultView">DefaultView</see> and <see cref="ChartModel"/>), when the
	/// values are growing (standard line.)
	/// When the values of successive points are constant, no special conditions apply and the standard color is used.
	/// Same as for other chart views the standard color is specified as
	/// <see cref="DataView.Brush">View.BackgroundBrush</see>. The falling bars property can be obtained by changing the
	/// <see cref="TrendBarView.FallingBar">TrendBarView.FallingBar</see> property.
	///</remarks>
	///<example>
	/// This examples shows the use of the trend bar view - it has changeable colours
	/// depending on the sort of the sequence of values.
	/// <code>
	/// using System;
	/// using System.Collections.Generic;
	/// using System.Text;
	/// using System.Drawing;
	/// using Renvaren.UICharts;
	/// using Renvaren.Controls.PocketCharts;
	/// using Renvaren.UIElements;
	///    
	/// public class ExampleApp
	/// {
	///       public ExampleApp()
	///       {
	///       }
	///        
	///       PocketChart chart = new PocketChart();
	///        
	///       public void InitSeries()
	///       {
	///          double[] yValues = new double[] { 
	/// 		   10   ,20   ,30   ,70   ,50   ,60   ,40   ,80   ,34   ,57,
	/// 		   98   ,89   ,58   ,62   ,44   ,35   ,34   ,61   ,65   ,74,
	/// 		   80   ,56   ,57   ,51   ,33   ,21   ,92   ,72   ,26   ,54,
	/// 		   70   ,20   ,3    ,40   ,76   ,84   ,83   ,98   ,87   ,81,
	/// 		   61   ,44   ,58   ,19   ,32   ,36
	///          };
	///          object[] oValues = new object[yValues.Length];
	///          for (int i = 0, cnt = yValues.Length; i &lt; cnt; i++)
	///          {
	///             oValues[i] = yValues[i];
	///          }
	///          Series series1 = (Series)chart.ChartModel.Series[0];
	///          series1.YValues = new DataProvider(oValues);
	///       }
	///       public void InitView()
	///       {
	///          View view = (View)chart.ChartModel.Views[0];
	///           TrendBarView trendView = new TrendBarView(chart.ChartModel.Series[0]);
	/// 	    trendView.FallingBar.BackColor = Color.LightBlue;
	///          chart.ChartModel.Views.Add(trendView);
	///       }
	/// }
	/// </code>
	/// </example>
	public class TrendBarView : ColumnView
	{
		UIBrush m_defaultFallingBar = new UIBrush(Color.Red);
		UIBrush m_fallingBar;

		DrawBarDelegate m_stdDraw;
		
		UIBrush m_actFallUIBrush;
		UIBrush m_actFallSelUIBrush;

		int m_prevValue;

		//******************************************

		/// <summary>
		/// Intializes new instance of TrendBarView view.
		/// </summary>
		/// <param name="series">The series.</param>
		public TrendBarView(Series series)
			: base(series)
		{
		}

		//******************************************
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public override void Dispose()
		{
			if (m_defaultFallingBar != null)
			{
				m_defaultFallingBar.Dispose();
				m_defaultFallingBar = null;
				if (m_fallingBar != null)
				{
					m_fallingBar.PropertyChanged -= OnBrushPropertyChanged;
					m_fallingBar.Dispose();
					m_fallingBar = null;
				}
			}
			base.Dispose();
		}

		//******************************************
		/// <summary>
		/// <see cref="Renvaren.UIElements.UIBrush"/> that is used when falling of the values is detected.
		/// </summary>
		/// <remarks>
		/// This property returns current falling bar property. Falling bar is uses when falling of the values appears.
		/// The default value is a solid red brush.
		/// </remarks>
		[XmlIgnore,  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush FallingBar
		{
			get
			{
				if (m_fallingBar == null)
				{
					// The public brush is created on first access as a copy of the default, and
					// changes to it are forwarded through OnBrushPropertyChanged. Until it is
					// accessed, drawing uses the default directly.
					m_fallingBar = new UIBrush(m_defaultFallingBar);
					m_fallingBar.PropertyChanged += OnBrushPropertyChanged;
				}
				return m_fallingBar;
			}
		}
		bool ShouldSerializeFallingBar()
		{
			return m_fallingBar == null || !m_fallingBar.Equals(m_defaultFallingBar);
		}

		//******************************************
		/// <summary>
		/// Restores the falling bar properties to their standard color and painting properties.
		/// </summary>
		/// <remarks>
		/// This function restores the specified <see cref="FallingBar"/> properties to default values and creates default
		/// falling bar standard color and other painting properties.
		/// </remarks>
		public void ResetFallingBar()
		{
			if (m_fallingBar != null)
			{
				m_fallingBar.PropertyChanged -= OnBrushPropertyChanged;
				m_fallingBar.Dispose();
				m_fallingBar = null;
				OnPropertyChanged(PropertyChangedFlags.ViewChange, "FallingBar");
			}
		}

		//******************************************
		/// <summary>
		/// Send the series of color change event to the TrendBarView bars for falling bar.
		/// </summary>
		/// <param name="colors">The event argument.</param>
		/// <remarks>
		/// The trend bar view has falling falling bar that is changed along with the color change of the standard ruling
		/// color. The falling bar color is the opposite color of the standard color when the color change is performed.
		/// </remarks>
		protected internal override void OnSeriesColorChanged(SeriesColor colors)
		{
			// Dark red is used when the series itself is red, so falling bars still stand out from
			// it.
			Color clr = (colors.Color == Color.Red) ? Color.DarkRed : Color.Red;
			// This must be checked before the default is recoloured. A user brush that still
			// equals the old default follows the new default, while one the user has customised is
			// left as it is.
			bool bSameColor = m_fallingBar != null && m_fallingBar.Equals(m_defaultFallingBar);
			base.OnSeriesColorChanged(colors);
			if (colors.m_shift != 0)
				colors.SetBrush(m_defaultFallingBar, clr);
			else
			{
				m_defaultFallingBar.BackColor = clr;
				if (colors.Color2.A > 0)
					m_defaultFallingBar.Gradient = new GradientColor(clr, FillDirection.Vertical);
			}
			if (bSameColor)
				m_fallingBar.Copy(m_defaultFallingBar);
		}

		//***********************************************
		protected internal override DrawBarDelegate GetDelegate(ValueRange visibleRange)
		{
			// If the falling brush is transparent, nothing would mark falling bars, so the base
			// drawing delegate is used as it is.
			m_actFallUIBrush = m_fallingBar == null ? m_defaultFallingBar : m_fallingBar;
			m_actFallSelUIBrush = m_actFallUIBrush;

			m_stdDraw = base.GetDelegate(visibleRange);
			return (UIBrushBase.IsTransparentBrush(m_actFallUIBrush)) ? m_stdDraw : new DrawBarDelegate(DrawTrendBars);
		}

		//***********************************************
		protected internal override void OnPaint(UIChartPaintEventArgs e, Rectangle chartArea)
		{
			// The comparison starts from the bar just before the first visible one, so the first
			// visible bar is coloured against its real predecessor.
			int i = m_arguments.FirstVisibleIndex;
			if (i > 0) --i;
			if (i >= 0)
				m_prevValue = ValueByIndexToPixelY(i);
			base.OnPaint(e, chartArea);
		}

		//***********************************************
		private void DrawTrendBars(UIPaintEventArgs g, int x, int y, int h, bool bSelected)
		{
			// The height passed in is ignored and recomputed from the baseline m_y0. A larger
			// pixel Y than the previous bar means a lower value, so the falling brush is used.
			// Bars that are equal or rising use the standard drawing. A bar of zero height draws
			// nothing, but it still becomes the next bar's predecessor.
			h = m_y0 - y;
			if (y > m_prevValue)
			{
				if (h > 0)
					m_actFallUIBrush.Draw(g, new Rectangle(x, y, m_barWidth, h));
				else
					if (h < 0)
						m_actFallUIBrush.Draw(g, new Rectangle(x, m_y0, m_barWidth, -h));
			}
			else
			{
				if (h > 0)
					m_stdDraw(g, x, y, h, bSelected);
				else
					if (h < 0)
						m_stdDraw(g, x, m_y0, -h, bSelected);
			}
			m_prevValue = y;
		}
	}
}
