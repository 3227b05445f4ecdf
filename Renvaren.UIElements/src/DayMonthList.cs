/*
 * Builds a day list between two dates on top of DateTimeList. Index 0 is the first date and each
 * index adds one day, formatted with TextFormat, while the index of the current day reads "Today".
 * SetItemCount resets the count, today's index and the first date together.
 */
namespace Renvaren.UIElements
{
	internal class DayMonthList : DateTimeList
	{
		#region Fields
		private System.DateTime m_firstDate;
		private int m_todayIndex = -1;
		#endregion

		#region Empty Ctor
		public DayMonthList(System.DateTime firstDate, System.DateTime lastDate, string format)
		{
			this.SetItemCount(firstDate, lastDate);
			this.TextFormat = (string.IsNullOrEmpty(format)) ? "{0:MMM dd}" : format;
		}
		#endregion

		#region Properties
		public override string this[int index]
		{
			get
			{
				if (index == m_todayIndex)
					return "Today";
				else
					return string.Format(this.TextFormat, m_firstDate.AddDays(index));
			}
		}
		#endregion

		internal string GetString(System.DateTime tm)
		{
			return string.Format(this.TextFormat, tm);
		}

		public bool SetItemCount(System.DateTime firstDate, System.DateTime lastDate)
		{
			int tmpFC = Count;
			System.DateTime prFirstDate = m_firstDate;

			m_firstDate = firstDate;
			// TimeSpan.Days drops the partial day, so with the first date at midnight and the last
			// date thirty days later, Count is 30 and any time today gives index 0.
			m_todayIndex = (System.DateTime.Now - this.m_firstDate).Days;
			// Returns true when the count or first value, or the first date, changed.
			return SetItemCount(0, (lastDate - this.m_firstDate).Days, 1) | prFirstDate != m_firstDate;
		}

		public int DateToIndex(System.DateTime tm)
		{
			return (tm - this.m_firstDate).Days;
		}

		public System.DateTime IndexToDate(int index)
		{
			return m_firstDate.AddDays(index);
		}

		public int TodayIndex
		{
			get { return m_todayIndex; }
		}
	}
}
