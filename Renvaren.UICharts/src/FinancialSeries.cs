using System;
using System.Collections;

namespace Renvaren.UICharts
{
	/// <summary>
	/// One bar of financial data: its time (seconds since 1970) and open, high, low and close
	/// values. A value type, so a copy can be merged with later bars without changing the data.
	/// </summary>
	public struct FinancialBarItem
	{
		public uint Time;
		public double Open;
		public double High;
		public double Low;
		public double Close;

		/// <summary>Close minus open: positive for a rising bar.</summary>
		public double CloseOpen
		{
			get { return Close - Open; }
		}

		public static uint ToTimestamp(DateTime time)
		{
			return (uint)(time - Helper.NullDateTime).TotalSeconds;
		}
	}

	/// <summary>
	/// A series of <see cref="FinancialBarItem"/> bars drawn as candlesticks. Its values are the
	/// close values; the bar times form its own argument series.
	/// </summary>
	public class FinancialSeries : Series
	{
		private FinancialTimeSeries m_time = new FinancialTimeSeries();

		public FinancialSeries(string name)
			: base(ScaleType.Numeric, name, ViewType.Candlesticks)
		{
			ToDouble = CloseValue;
		}

		/// <summary>The bars (the data source).</summary>
		public IList Bars
		{
			get { return m_dataSource as IList; }
		}

		public override Series Arguments
		{
			get { return m_time; }
		}

		public TimeFrame TimeFrame
		{
			get { return m_time.TimeFrame; }
		}

		/// <summary>
		/// The largest time frame not longer than the shortest gap between bars, e.g. bars an hour
		/// apart give Hour1.
		/// </summary>
		internal static TimeFrame CalculateTimeFrame(IList bars, int count)
		{
			uint gap = uint.MaxValue;
			for (int i = 1; i < count; i++)
			{
				uint d = ((FinancialBarItem)bars[i]).Time - ((FinancialBarItem)bars[i - 1]).Time;
				if (d > 0 && d < gap) gap = d;
			}
			if (gap == uint.MaxValue)
				return TimeFrame.Undefined;
			uint minutes = gap / 60;
			TimeFrame[] frames = { TimeFrame.Week, TimeFrame.Day, TimeFrame.Hour4, TimeFrame.Hour1, TimeFrame.Min30, TimeFrame.Min15, TimeFrame.Min5, TimeFrame.Min1 };
			foreach (TimeFrame frame in frames)
			{
				if (minutes >= (uint)frame)
					return frame;
			}
			return TimeFrame.Undefined;
		}

		protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			m_time.SetDataSource(value, count);
			base.OnDataSourceChanged(value, count, bSrcUpdated);
		}

		private double CloseValue(int index)
		{
			return ((FinancialBarItem)Bars[index]).Close;
		}
	}
}
