using System;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UICharts
{
	public delegate void ChartDataChangedEventHandler(object sender, ChartDataChangedEventArgs e);

	/// <summary>
	/// Passed as a parameter within event delegate of the <see cref="Renvaren.UICharts.UIChart.DataChanged"/>.
	/// </summary>
	public class ChartDataChangedEventArgs : EventArgs
	{
		public ChartDataChangedEventArgs(bool bSrcUpdated)
		{
			m_bDataSourceUpdated = bSrcUpdated;
		}
		private bool m_bDataSourceUpdated = false;
		/// <summary>
		/// This flag indicates whether data has really changed (e.g. a row of data source was added, removed or updated).
		/// Otherwise it means that only form "punching holes" was changed. 
		/// (This is done by setting a DataSet or DataTable.)
		/// </summary>
		public bool DataSourceUpdated
		{
			get {return m_bDataSourceUpdated;}
		}
	}
}
