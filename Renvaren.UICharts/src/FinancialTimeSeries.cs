/******************************************************************************

	File:       FinancialTimeSeries.cs
	Comment:    x-axis represent time

******************************************************************************/

using System;
using System.Collections;

namespace Renvaren.UICharts
{
	// **************************************************************************
	//
	//	class FinancialTimeSeries
	//
	// **************************************************************************
	internal class FinancialTimeSeries : Series
	{
		internal IList m_bars;
		/// <summary>
		/// Cached result of FinancialSeries.CalculateTimeFrame; Undefined means it has not yet been
		/// computed for the current bars.
		/// </summary>
		private TimeFrame m_timeFrame;

		// ----------------------------------------------------------------------
		//	FinancialTimeSeries(void)
		// ----------------------------------------------------------------------
		public FinancialTimeSeries()
			: base(ScaleType.String, "Time", ViewType.Empty, DisplayType.Arguments, SeriesColor.Empty, false)
		{
			// Puts the series in the String scale with index-based delegates before any data
			// arrives.
			OnInitSeries();
		}

		// ----------------------------------------------------------------------
		//	object this[int index] { get set }
		// ----------------------------------------------------------------------
		public override object this[int index]
		{
			get
			{
				// Converts the bar's stored seconds to a DateTime. The setter discards
				// assignments, so values come only from the bar list.
				double time = ((FinancialBarItem)m_bars[index]).Time;
				return Helper.NullDateTime.AddSeconds(time);
			}
			set
			{
			}
		}

		// ----------------------------------------------------------------------
		//	protected internal override void OnPropertyChanged(PropertyChangedFlags s)
		// ----------------------------------------------------------------------
		protected internal override void OnPropertyChanged(PropertyChangedFlags changeType, string propertyName)
		{
			if (changeType == PropertyChangedFlags.ScaleTypeChange)
			{

				var type = ScaleType;
				// A Default scale is resolved to String and recorded as the actual scale type.
				if(m_scaleType == ScaleType.Default)
					type = m_actualScaleType = ScaleType.String;

				// Comparing against the current delegates leaves an already matching pair in
				// place. Options are rebuilt after any scale change and end up empty when the
				// actual scale is Numeric.
				if (type == ScaleType.String && ToDouble != TimeToIndex)
				{
					GetText = TimeByIndexToString;
					ToDouble = TimeToIndex;
				}
				else if (type == ScaleType.DateTime && ToDouble != GetTimeValue)
				{
					GetText = TimeBySecondsToString;
					ToDouble = GetTimeValue;
				}

				RecalculateOptions();
			}

			base.OnPropertyChanged(changeType, propertyName);
		}

		// ----------------------------------------------------------------------
		//	protected override void OnDataSourceChanged(object value, int count) 
		// ----------------------------------------------------------------------
		protected override void OnDataSourceChanged(object value, int count, bool bSrcUpdated)
		{
			// Any new source invalidates the cached time frame, so it is recomputed on the next
			// read.
			m_timeFrame = TimeFrame.Undefined;

            m_bars = value as IList;
			// A source that is not an IList, or a count of zero or less, leaves the series with no
			// bars.
			if (m_bars != null && count > 0)
			{
				m_count = count;
				// When the same source only reports an update and options already exist, the
				// current DateTimeOptions are kept.
				if(!bSrcUpdated || m_options == null)
				{
					RecalculateOptions();
				}
			}
			else
			{
				m_bars = null;
				m_count = 0;
			}
			// The base receives the normalized list and count, which are null and 0 for unusable
			// input.
			base.OnDataSourceChanged(m_bars, m_count, bSrcUpdated);
		}
		// ----------------------------------------------------------------------
		//	private int DateToRange(ValueRange range, out int start)
		// ----------------------------------------------------------------------
		private int DateToRange(ValueRange range, out int startIdx)
		{
			// Binary search for visible area
			double val = 0;
			// Returns how many bars lie between range.m_min and range.m_max, and the first of them
			// in startIdx. The first search stops on an exact match or on the last index it
			// probed, which can be the bar just below m_min: with times 10,20,30,40,50 and m_min
			// 25 it ends at index 1. For the range 20..40 the result is startIdx 1 and end 3,
			// giving a count of 3.
			double srch = range.m_min;
			int l = 0, h = m_count - 1;
			startIdx = h;
			while (l <= h)
			{
				int mid = l + (h - l) / 2;
				startIdx = mid;
				val = ((FinancialBarItem)m_bars[startIdx]).Time;
				if (srch < val)
					h = startIdx - 1;
				else if (srch > val)
					l = startIdx + 1;
				else
					break;
			}

			// The second search starts at startIdx, so end never falls before the first bar found.
			srch = range.m_max;
			l = startIdx;
			h = m_count - 1;
			int end = h;
			while (l <= h)
			{
				int mid = l + (h - l) / 2;
				end = mid;
				val = ((FinancialBarItem)m_bars[end]).Time;
				if (srch < val)
					h = end - 1;
				else if (srch > val)
					l = end + 1;
				else
					break;
			}
			// Find last bar in range
			while (end < m_count - 1 && ((FinancialBarItem)m_bars[end + 1]).Time <= srch)
				++end;

			// Here end is at most m_count - 1, so the result is end - startIdx + 1.
			return end - startIdx + (end < m_count ? 1 : 0);
		}

		// ----------------------------------------------------------------------
		//	public override int ArgumentRangeToIndexRange(ValueRange argumentRange, out int itemCount)
		// ----------------------------------------------------------------------
		public override int ArgumentRangeToIndexRange(ValueRange argumentRange, out int itemCount)
		{
			// A zero-width range or an empty series yields start -1 and no items.
			if (argumentRange.Range <= 0 || m_count <= 0)
			{
				itemCount = 0;
				return -1;
			}

			// Only a DateTime argument scale needs the search by time; other scales use the base
			// conversion.
			if (m_arguments != null && m_arguments.ScaleType == ScaleType.DateTime)
			{
				int startIdx;
				if (m_arguments.ScaleType == ScaleType.DateTime)
					itemCount = DateToRange(argumentRange, out startIdx);
				else
				{
					startIdx = (int)argumentRange.m_min;
					itemCount = (int)argumentRange.Range + 1;
				}

				// Clamps start and count so the pair stays inside the bar list.
				if (startIdx < 0)
					startIdx = 0;
				if (startIdx + itemCount > m_count)
					itemCount = m_count - startIdx;
				if (itemCount < 0)
					itemCount = 0;

				return startIdx;
			}

			return base.ArgumentRangeToIndexRange(argumentRange, out itemCount);
		}

		// ----------------------------------------------------------------------
		//	private string TimeByIndexToString(double index, string format)
		// ----------------------------------------------------------------------
		private string TimeByIndexToString(double index, string format)
		{
			// Builds the label for String mode. Out-of-range indexes get an empty label, a null
			// format falls back to ValueFormat, and the double index is truncated to pick the bar.
			if (index < 0 || index >= m_count)
				return "";

			if (format == null)
				format = ValueFormat;

            uint time = ((FinancialBarItem)m_bars[(int)index]).Time;
			return Helper.NullDateTime.AddSeconds(time).ToString(format);
		}
		// ----------------------------------------------------------------------
		//	private string TimeBySecondsToString(double time, string format)
		// ----------------------------------------------------------------------
		private string TimeBySecondsToString(double seconds, string format)
		{
			// Builds the label for DateTime mode, where the axis value is already a count of
			// seconds.
			return Helper.NullDateTime.AddSeconds(seconds).ToString(format);
		}
		// ----------------------------------------------------------------------
		//	private double TimeToIndex(int index)
		// ----------------------------------------------------------------------
		private double TimeToIndex(int index)
		{
			// In String mode the x value of a point is simply its index.
			return index;
		}
		// ----------------------------------------------------------------------
		//	private double GetTimeValue(int index)
		// ----------------------------------------------------------------------
		private double GetTimeValue(int index)
		{
			// In DateTime mode the x value is the bar's Time in seconds.
			return ((FinancialBarItem)m_bars[index]).Time;
		}

		// **********************************************************************
		//	Public properties
		// **********************************************************************
		public TimeFrame TimeFrame
		{
			get
			{
				// Computed on the first read after a data change, and only while bars exist; with
				// no bars the property stays Undefined.
				if (m_timeFrame == TimeFrame.Undefined && m_bars != null)
					m_timeFrame = FinancialSeries.CalculateTimeFrame(m_bars, m_count);

				return m_timeFrame;
			}
		}
		public double TimeToValue(uint time)
		{
			// Maps a time to an axis value: the DateTime scale uses the seconds directly, and
			// other scales use the bar index. An exact match returns its index. Otherwise l ends
			// at the first later bar: 25 among 10,20,30 gives 2, and a time past the last bar
			// gives m_count.
			if (m_actualScaleType == ScaleType.DateTime)
				return time;

			if (m_count < 0)
				return -1;

			// Binary search for the index 
			int l = 0, h = m_count - 1;
			while (l <= h)
			{
				int mid = l + (h - l) / 2;
				uint val = ((FinancialBarItem)m_bars[mid]).Time;
				if (time < val)
					h = mid - 1;
				else if (time > val)
					l = mid + 1;
				else
					return mid;
			}

			return l;
		}
		public double TimeToValue(DateTime time)
		{
            return TimeToValue(FinancialBarItem.ToTimestamp(time));
		}

		// **********************************************************************
		// protected
		// **********************************************************************
		private void RecalculateOptions()
		{
			// Options are cleared first, so a Numeric scale or a zero time frame leaves none. The
			// measurement unit is the time frame's numeric value times 60; a value of 5 gives 300.
			m_options = null;
			if (m_actualScaleType != ScaleType.Numeric)
			{
				uint primaryMU = (uint)TimeFrame;
				if (primaryMU > 0)
				{
					m_options = new DateTimeOptions(null);
					((DateTimeOptions)m_options).MeasurementUnit = (DateTimeMeasurementUnit)(primaryMU * 60);
				}
			}
		}

		// **********************************************************************
		//	Overrides
		// **********************************************************************
		protected internal override string OnEstimeteValueFormat(UIAxis axis)
		{
			// The value format comes from the axis's DateTimeOptions for the axis's measurement
			// unit.
			return axis.DateTimeOptions.CalculateFormat(axis.MeasurementUnit);
		}
		protected internal override string OnEstimateAxisLabelFormat(UIAxis axis)
		{
            // In String mode the grid spacing counts bars, so it is converted to seconds as the
            // time from the first bar to bar size - 1. With hourly bars and a spacing of 10 this
            // gives 9 * 3600 = 32400, which selects dd.MM HH:mm. A spacing of two bars or fewer
            // stays a bar count and falls into the first branch.
            double interval = axis.ActualGridSpacing;

			// estimate number of bar per label
            if (m_actualScaleType == ScaleType.String)
            {

                int size = (int)interval;
                if (size > m_count)
                    size = m_count;
                if (size > 2)
                    interval = ((FinancialBarItem)m_bars[size - 1]).Time - ((FinancialBarItem)m_bars[0]).Time;
            }
			if (interval < 3600)	// 1 h
				return "dd.MM HH:mm";
            else if (interval < 86400)  // 1d
				return "dd.MM HH:mm";
            else if (interval < 7 * 86400)  // 7d
				return "dd.MM.yyyy";
            else if (interval < 2628000) // 1m
				return "dd.MM.yyyy";
			else if (interval < 365.25 * 24 * 3600) // 1y
				return "MM-yyyy";
			else
				return "yyyy";
		}
		protected override void OnInitSeries()
		{
			// Resets to the String scale with index-based delegates; the constructor runs this
			// before any data is set.
			m_scaleType = m_actualScaleType = ScaleType.String;
			GetText = TimeByIndexToString;
			ToDouble = TimeToIndex;
			DisplayType = DisplayType.Arguments;
		}
		protected override bool ShouldSerializeScaleType()
		{
			// String is the scale set at construction, so only a different choice needs saving.
			return m_scaleType != ScaleType.String;
		}
	}
}
