/*
 * Implements one wheel of a date or time picker, showing hours, minutes, seconds, AM/PM, days,
 * months, month-day pairs or years. A DateTimeList, or a DayMonthList for month-day, holds the
 * range as a first value, item count and step, plus the text format or fixed names that render
 * each item. The constructors derive formatting from the pattern, then SetRollerRange fills the
 * list and computes the selected and default indices. SelectTemplate renders each cell and marks
 * the default item and weekend days. ConvertDateTimeToSelection and SelectedValue translate
 * between DateTime parts and indices using the same first value, offset and step.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Renvaren.UIElements;
using System.ComponentModel;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	[DesignTimeVisible(false)]
	public class UIDateTimeValueRoller : UIRoller
	{
		private DateTimeValueType m_rollerValue;
		/// <summary>
		/// The amount stripped from years before they are stored in the list, so a two-digit year
		/// roller holds 5 for 2005. It is added back in SelectedValue and
		/// ConvertDateTimeToSelection.
		/// </summary>
		private int m_firstValueOffset = 0;

		/// <summary>
		/// True when the hour pattern contains a lowercase h. The roller then lists hours 1 to 12
		/// instead of 0 to 23.
		/// </summary>
		private bool bIsAMPMHours;
		/// <summary>
		/// When set, a month-day roller limits its range to the selected date's year instead of
		/// spanning minDate to maxDate.
		/// </summary>
		private bool m_yearRollerExist;

		private DateTimeList m_dateTimeList = new DateTimeList();
		/// <summary>
		/// Zero-based offset of a Sunday within the displayed month. It stays -1 unless
		/// SetDayOfWeek runs, which happens only for Day and MonthDay rollers, so weekend colouring
		/// is off for other types.
		/// </summary>
		private int m_saturday = -1;
		/// <summary>
		/// Index of the default date's item, drawn as SpecialDayType.Actual; -1 means none.
		/// </summary>
		private int m_defaultValue = -1;

		public UIDateTimeValueRoller(DateTimeValueType val, string format, DateTimeFormatInfo formatInfo, DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate)
		{
			// The casts elsewhere need a DayMonthList here, so it replaces the plain list before
			// any formatting is applied.
			if (val == DateTimeValueType.MonthDay)
				m_dateTimeList = new DayMonthList(minDate, maxDate, format);
			EnableLoopScroll = false;
			// Set before InitDateValue, which branches on the roller type.
			m_rollerValue = val;
			InitDateValue(minDate, maxDate, date, defaultDate, format, formatInfo);
		}

		public UIDateTimeValueRoller(DateTimeValueType val, string timePattern, int step, DateTimeFormatInfo formatInfo, DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate)
		{
			// Time wheels wrap around; InitTimeValue turns wrapping off again for AM/PM.
			EnableLoopScroll = true;
			m_rollerValue = val;
			InitTimeValue(minDate, maxDate, date, defaultDate, timePattern, formatInfo, step);
		}

		protected override void OnInitializeStyle(Renvaren.UIElements.Themes.UIStyle style, string styleName)
		{								   
			base.OnInitializeStyle(style, styleName);
			SetFlags(ScrollViewFlags.AlignCellWidth, false);
		}

		private void SetDayOfWeek(DateTime date)
		{
			if (m_rollerValue == DateTimeValueType.Day || m_rollerValue == DateTimeValueType.MonthDay)
			{
				int firstDayOfMonth = (int)date.DayOfWeek;
				// Example: if the 10th is a Wednesday (DayOfWeek 3), 10 - 4 = 6, which is the
				// zero-based index of the 7th, a Sunday.
				m_saturday = date.Day - (firstDayOfMonth + 1);
				m_saturday %= 7;
				// The C# remainder keeps the sign, so a negative result is shifted back into 0 to
				// 6.
				if (m_saturday < 0)
					m_saturday += 7;
			}
		}

		internal bool YearRollerExist
		{
			get { return m_yearRollerExist; }
			set { m_yearRollerExist = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTimeValueType ValueType  { get { return m_rollerValue; } }

		protected override UIControl CreateDefaultDataTemplate(UIListView.TemplateType type)
		{
			// Cells are date-time labels so they can carry a SpecialDayType. They pass mouse input
			// through to the roller. Unselected cells are grey and the selected template is black.
			UILabel tpl = new UIDateTimeLabel(null);
			tpl.TextAlignment = TextAlignment;
			tpl.Layout = ElementLayout.Empty;
			tpl.SetFlags(ElementInternalFlags.TransparentMouse, true);
			if (type == UIListView.TemplateType.Regular)
				tpl.ForeColor = Color.DimGray;
			else
				tpl.ForeColor = Color.Black;
			return tpl;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DefaultValue
		{
			set
			{
				int i = ConvertDateTimeToSelection(value);
				// A repaint happens only when the resulting index changes.
				if (i != m_defaultValue)
				{
					m_defaultValue = i;
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime SelectedDateTime
		{
			set
			{
				int i = ConvertDateTimeToSelection(value);
				Select(i, false, 0);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color DefaultValueColor
		{
			get
			{
				// The getter reads only the regular template. The setter writes both templates so
				// selected and unselected cells match. A non-UIDateTimeLabel template reads as
				// Transparent.
				if (DataTemplate as UIDateTimeLabel != null)
					return ((UIDateTimeLabel)DataTemplate).DefaultValueColor;
				else
					return Color.Transparent;
			}
			set 
			{
				if (DataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)DataTemplate).DefaultValueColor = value;
				if (SelectedDataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)SelectedDataTemplate).DefaultValueColor = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SaturdayColor
		{
			get
			{
				if (DataTemplate as UIDateTimeLabel != null)
					return ((UIDateTimeLabel)DataTemplate).SaturdayColor;
				else
					return Color.Transparent;
			}
			set 
			{
				if (DataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)DataTemplate).SaturdayColor = value;
				if (SelectedDataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)SelectedDataTemplate).SaturdayColor = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SundayColor
		{
			get
			{
				if (DataTemplate as UIDateTimeLabel != null)
					return ((UIDateTimeLabel)DataTemplate).SundayColor;
				else
					return Color.Transparent;
			}
			set 
			{
				if (DataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)DataTemplate).SundayColor = value;
				if (SelectedDataTemplate as UIDateTimeLabel != null)
					((UIDateTimeLabel)SelectedDataTemplate).SundayColor = value;
			}
		}

		protected override Size MeasureCellSize(Graphics gx, Size availableSize)
		{
			// Month items may be names taken from the list's options, so the base measurement is
			// used for them.
			if (ValueType == DateTimeValueType.Month)
				return base.MeasureCellSize (gx, availableSize);
			
			UIControl uiRollerTemplate;
			
			if(ValueType == DateTimeValueType.MonthDay)
			{
				Size maxSize = Size.Empty;
				// Every month has a 22nd, so each month's string is built in year 2000. The widest
				// width and tallest height are kept, and template padding is added.
				for(int i = 1; i <= 12; i++)
				{
					string s = ((DayMonthList)m_dateTimeList).GetString(new DateTime (2000, i, 22));
					Size m = DataTemplate.MeasureString(gx, s);
					if (maxSize.Width < m.Width)
						maxSize.Width = m.Width;
					if (maxSize.Height < m.Height)
						maxSize.Height = m.Height;
				}
				maxSize.Width += DataTemplate.Padding.Horizontal;
				maxSize.Height += DataTemplate.Padding.Vertical;
				return maxSize;
			}

			
			uiRollerTemplate = DataTemplate;
			
			// The last item serves as the sample text; an empty list falls back to index 0.
			int index = m_dateTimeList.Count > 0 ? (m_dateTimeList.Count - 1) : 0;
			uiRollerTemplate.Text = m_dateTimeList[index];
			
			Size size = uiRollerTemplate.MeasureBoundingSize(gx, availableSize);
			
			// One- or two-character texts are widened to at least the width of "AM", which keeps
			// narrow wheels from collapsing.
			if (uiRollerTemplate.Text.Length < 3)
			{
				int sz = uiRollerTemplate.MeasureString(gx, "AM").Width;
				if (size.Width < sz)
					size.Width = sz;
			}
			return size;
		}


		/// <summary>
		/// Widens the year format when the range crosses a dropped leading digit. Example: with
		/// format {0:0} and years 2001 to 2099, the thousands match (2 and 2) and the hundreds
		/// match (20 and 20), but the tens differ (200 and 209). The format becomes {0:00} and 2 is
		/// returned. Formats other than one to three zeros are left alone and give 4.
		/// </summary>
		private int SetYearDigits(int minYear, int maxYear, int cnt)
		{
			int rdigit;
			
			if (m_dateTimeList.TextFormat == "{0:0}")
				rdigit = 1;
			else if (m_dateTimeList.TextFormat == "{0:00}")
				rdigit = 2;
			else if (m_dateTimeList.TextFormat == "{0:000}")
				rdigit = 3;
			else
				return rdigit = 4;

			

			if( (minYear/1000) != (maxYear/1000))
			{
				m_dateTimeList.TextFormat = "{0:0000}";
				return rdigit = 4;
			}

			if( rdigit < 3 && ( (minYear/100) != (maxYear/100) ))
			{
				m_dateTimeList.TextFormat = "{0:000}";
				return rdigit = 3;
			}

			if( rdigit < 2 && ( (minYear/10) != (maxYear/10) ))
			{
				m_dateTimeList.TextFormat = "{0:00}";
				return rdigit = 2;
			}

			return rdigit;
		}

		


		private void InitDateValue(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, string format, DateTimeFormatInfo formatInfo)
		{
			if (m_rollerValue == DateTimeValueType.Year)
			{
				// Year wheels default to four digits and do not wrap; a pattern below may reduce
				// the digit count.
				m_dateTimeList.TextFormat = "{0:0000}";
				EnableLoopScroll = false;
			}

			if (string.IsNullOrEmpty(format) == false)
			{
				if (m_rollerValue == DateTimeValueType.Year)
				{
					//we are not using SetYeardigits here since formatInfo.ShortDatePattern 95% does not contain any year digit information

					if(this.StringContains(format, "yyyy"))
						m_dateTimeList.TextFormat = "{0:0000}";
					else if(this.StringContains(format, "yyy"))
						m_dateTimeList.TextFormat = "{0:000}";
					else if(this.StringContains(format, "yy"))
							m_dateTimeList.TextFormat = "{0:00}";
					else
							m_dateTimeList.TextFormat = "{0:0}";
				}
				else if (m_rollerValue == DateTimeValueType.Month)
				{
					if (this.StringContains(format, "MMMM"))
					{
						// Full month names are long, so a template font larger than 16 points is
						// replaced on both templates by the shared 16-point font.
						if ( DataTemplate.Font.Size > 16 )
						{
							DataTemplate.Font = m_defaultRollerFont;
							SelectedDataTemplate.Font = m_defaultRollerFont;
						}
						m_dateTimeList.OptionalValues = formatInfo.MonthNames;
					}
					else if (this.StringContains(format, "MMM"))
						m_dateTimeList.OptionalValues = formatInfo.AbbreviatedMonthNames;
					else
						m_dateTimeList.TextFormat = this.StringContains(format, "MM") ? "{0:00}" : "{0:0}";
				}
				else if (m_rollerValue == DateTimeValueType.Day)
					m_dateTimeList.TextFormat = this.StringContains(format, "dd") ? "{0:00}" : "{0:0}";
			}
			SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, 1);
		}

		private void InitTimeValue(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, string format, DateTimeFormatInfo formatInfo, int step)
		{
			if (string.IsNullOrEmpty(format) == false)
			{
				if (m_rollerValue == DateTimeValueType.Hour)
				{
					// Either hh or HH gives two-digit hours. Any lowercase h, even a single one,
					// selects 12-hour mode.
					m_dateTimeList.TextFormat = (this.StringContains(format, "hh") || this.StringContains(format, "HH")) ? "{0:00}" : "{0:0}";
					bIsAMPMHours = format.IndexOf("h") >= 0 ? true : false;
				}
				else if (m_rollerValue == DateTimeValueType.Minute)
					m_dateTimeList.TextFormat = this.StringContains(format, "mm") ? "{0:00}" : "{0:0}";
				else if (m_rollerValue == DateTimeValueType.Second)
					m_dateTimeList.TextFormat = this.StringContains(format, "ss") ? "{0:00}" : "{0:0}";
			}
			if (m_rollerValue == DateTimeValueType.AMPM)
			{
				EnableLoopScroll = false;
				string designator_am = formatInfo.AMDesignator;
				string designator_pm = formatInfo.PMDesignator;
				// Empty culture designators fall back to AM and PM, so both items always have
				// text.
				m_dateTimeList.OptionalValues = new string[] { string.IsNullOrEmpty(designator_am) ? "AM" : designator_am, string.IsNullOrEmpty(designator_pm) ? "PM" : designator_pm };
			}
			SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, step);
		}

		public override void ResetFont()
		{
			this.DataTemplate.ResetFont();
			this.SelectedDataTemplate.ResetFont();
			base.ResetFont();
		}

		public int ConvertDateTimeToSelection(DateTime tm)
		{
			switch(m_rollerValue)
			{
				case DateTimeValueType.Hour:
					{
						if (!bIsAMPMHours)
							return tm.Hour;
						// In 12-hour mode, hours 1 to 12 map to indices 0 to 11, so 13:00 gives 1
						// - 1 = 0. Both 0:00 and 12:00 give -1, which is replaced by 11, the item
						// for 12.
						int hourIndex = (tm.Hour % 12) - 1;
						if (hourIndex < 0)
							hourIndex = 11;
						return hourIndex;
					}
				case DateTimeValueType.AMPM:
					{
						// Hours 0 to 11 give 0 (AM) and hours 12 to 23 give 1 (PM).
						return (tm.Hour/12) % 2;
					}
				case DateTimeValueType.Minute:
					// With a step of 5, minute 37 gives index 7, which displays as 35.
					return tm.Minute / m_dateTimeList.Step;
				case DateTimeValueType.Second:
					return tm.Second / m_dateTimeList.Step;
				case DateTimeValueType.Day:
					return tm.Day - m_dateTimeList.FirstValue;
				case DateTimeValueType.Month:
					return tm.Month - m_dateTimeList.FirstValue;
				case DateTimeValueType.MonthDay:
					return ((DayMonthList)m_dateTimeList).DateToIndex(tm);
				case DateTimeValueType.Year:
					return tm.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
				default:
					return 0;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedValue
		{
			get
			{
				int index = m_selectedIndex;
				int length = DataObjectCount;
				if (length > 0)
				{
					// Looping scroll can leave the index negative or past the end, so it is
					// wrapped into 0 to count-1. Example: year offset 2000, FirstValue 5 and index
					// 3 give 2008; a minute step of 5 with index 7 gives 35.
					if (index < 0)
						index += length;
					index %= length;
				}
				return (m_dateTimeList.FirstValue + m_firstValueOffset + index * m_dateTimeList.Step);
			}
		}

		internal override int DataObjectCount
		{
			get
			{
				return this.m_dateTimeList.Count;
			}
		}

		protected override UIControl SelectTemplate(object item, int itemIndex)
		{
			UIControl tpl = base.SelectTemplate(item, itemIndex);

			tpl.Text = m_dateTimeList[itemIndex];

			if (tpl is UIDateTimeLabel)
			{
				SpecialDayType type = SpecialDayType.Normal;
				// The default date's mark takes priority over weekend colouring.
				if (itemIndex == m_defaultValue)
					type = SpecialDayType.Actual;
				else if (m_saturday >= 0)
				{
					// Zero-based day of the month. It is a Sunday when it differs from m_saturday
					// by a multiple of 7, and a Saturday when it is one less. Each check applies
					// only when its colour is set.
					int day = itemIndex + (m_dateTimeList.FirstValue - 1);
					Color col = ((UIDateTimeLabel)(tpl)).SundayColor;
					if (col.IsEmpty == false && ((day - m_saturday) % 7) == 0)
						type = SpecialDayType.Sunday;
					else if (((UIDateTimeLabel)(tpl)).SaturdayColor.IsEmpty == false && ((day - m_saturday + 1) % 7) == 0)
						type = SpecialDayType.Saturday;
				}
				((UIDateTimeLabel)(tpl)).SpecialDayType = type;
			}
			return tpl;
		}

		private bool StringContains(string s, string value)
		{
			if (s == null)
				return false;
			// Ordinal search keeps culture rules out of matching the pattern letters; a null
			// pattern contains nothing.
			return s.IndexOf(value, StringComparison.Ordinal) >= 0;
		}

		/// <summary>
		/// Static, so every roller instance shares one 16-point font.
		/// </summary>
		private static Font m_defaultRollerFont = new Font(Renvaren.UIElements.Themes.Fonts.Default.Control.Name, 16, FontStyle.Regular);

		internal int SetRollerRange(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, DateTimeFormatInfo formatInfo)
		{
			// Re-ranging keeps the step already in use.
			return SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, m_dateTimeList.Step);
		}

		/// <summary>
		/// Sets the Min, Max and calculates any other related information if applicable and returns the selected index.
		/// </summary>
		/// <param name="minDate">Min date of the range</param>
		/// <param name="maxDate">Max date of the range</param>
		/// <param name="date">Selected date</param>
		/// <param name="defaultDate">Default date</param>
		/// <param name="formatInfo">Format Info</param>
		/// <param name="step">Step (minutes or seconds)</param>
		/// <returns>Selected index or -1 if not changed</returns>
		internal int SetRollerRange(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, DateTimeFormatInfo formatInfo, int step)
		{
			int itemIndex = -1;
			bool res = false;
			switch(m_rollerValue)
			{
				case DateTimeValueType.Hour:
					// 12-hour mode always lists 1 to 12 and ignores the min and max hours.
					if (bIsAMPMHours)
					{
						int first = 1;
						int count = 12;
						res = m_dateTimeList.SetItemCount(first, count, 1);
						itemIndex = (date.Hour % 12) - 1;
						if (itemIndex < 0)
							itemIndex = 11;
						m_defaultValue = (defaultDate.Hour % 12) - 1;
						if (m_defaultValue < 0)
							m_defaultValue = 11;
					}
					else
					{
						// A maxDate hour of 0 means no upper clip. Example: min 8:00 and max 17:00
						// give first 8 and 10 items.
						int first = 0, last = 24;
						if (minDate.Hour > 0)
							first = minDate.Hour;
						if (maxDate.Hour > 0)
							last = maxDate.Hour + 1;

						res = m_dateTimeList.SetItemCount(first, last - first, 1);
						itemIndex = date.Hour;
						m_defaultValue = defaultDate.Hour;
					}
					break;
				case DateTimeValueType.Minute:
					res = m_dateTimeList.SetItemCount(0, 60, step);
					itemIndex = date.Minute / m_dateTimeList.Step;
					m_defaultValue = defaultDate.Minute / m_dateTimeList.Step;					
					break;
				case DateTimeValueType.Second:
					res = m_dateTimeList.SetItemCount(0, 60, step);
					itemIndex = date.Second / m_dateTimeList.Step;
					m_defaultValue = defaultDate.Second / m_dateTimeList.Step;					
					break;
				case DateTimeValueType.AMPM:
					res = m_dateTimeList.SetItemCount(0, 2, 1);
					itemIndex = (date.Hour/12) % 2;
					m_defaultValue = (defaultDate.Hour/12) % 2;
					break;
				case DateTimeValueType.Day:
					int dayFirst = 1;
					int currentYear = date.Year;
					int currentMonth = date.Month;
					// Days span the selected date's month, clipped by minDate or maxDate when
					// either falls in that month. Example: minDate 10 March with a March date
					// gives days 10 to 31 (22 items), and day 15 lands at index 5.
					int dayLast = formatInfo.Calendar.GetDaysInMonth(currentYear, currentMonth);
					int oldSaturday = m_saturday;					
					if (minDate.Year == currentYear && minDate.Month == currentMonth)
						dayFirst = minDate.Day;
					if (maxDate.Year == currentYear && maxDate.Month == currentMonth)
						dayLast = maxDate.Day;

					SetDayOfWeek(date);
					// A moved Sunday offset changes the weekend colours, so it counts as a change
					// even when the item count stays the same.
					if ((res = m_dateTimeList.SetItemCount(dayFirst, dayLast - (dayFirst - 1), 1)) == true || oldSaturday != m_saturday )
						res = true;
					itemIndex = date.Day - m_dateTimeList.FirstValue;
					m_defaultValue = defaultDate.Day - m_dateTimeList.FirstValue;
					break;
				case DateTimeValueType.Month:
					int monthFirst = 1;
					int monthLast = 12;
					if (minDate.Year == date.Year)
						monthFirst = minDate.Month;
					if (maxDate.Year == date.Year)
						monthLast = maxDate.Month;
					res = m_dateTimeList.SetItemCount(monthFirst, monthLast - (monthFirst - 1), 1);
					// IndexShift is set to the number of months dropped before monthFirst.
					m_dateTimeList.IndexShift = monthFirst - 1;
					itemIndex = date.Month - m_dateTimeList.FirstValue;
					m_defaultValue = defaultDate.Month - m_dateTimeList.FirstValue;
					break;
				case DateTimeValueType.MonthDay:
					SetDayOfWeek(date);
					// Without a year wheel the list runs straight from minDate to maxDate. With
					// one, the list is limited to the selected date's year and clipped at either
					// end when minDate or maxDate falls in that year.
					if (!m_yearRollerExist)
						res = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, maxDate);
					else
					{
						int year = date.Year;

						if (minDate.Year == year)
						{
							if (maxDate.Year == year)
								res = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, maxDate);
							else
								res = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, new DateTime(year, 12, 31)); 
						}
						else
						{
							if (maxDate.Year == year)
								res = ((DayMonthList)m_dateTimeList).SetItemCount(new DateTime(year, 1, 1), maxDate);
							else
								res = ((DayMonthList)m_dateTimeList).SetItemCount(new DateTime(year, 1, 1), new DateTime(year, 12, 31)); 
						}
					}
					itemIndex = ((DayMonthList)m_dateTimeList).DateToIndex(date);
					m_defaultValue = ((DayMonthList)m_dateTimeList).DateToIndex(defaultDate);
					break;
				case DateTimeValueType.Year:					
					// Inclusive count of years; for example, 2005 to 2030 gives 26.
					int yrange = maxDate.Year - (minDate.Year - 1);
					int rdigits = SetYearDigits(minDate.Year, maxDate.Year, yrange);
					// The leading thousands (three digits) or hundreds (two digits) are stripped
					// so the list holds short numbers. For 2005 to 2030 with two digits, the
					// offset is 2000, FirstValue is 5, and 2010 is index 5.
					if (rdigits == 3)
					{
						m_firstValueOffset = minDate.Year/1000;
						m_firstValueOffset *= 1000;
					}
					else if (rdigits == 2)
					{
						m_firstValueOffset = minDate.Year/100;
						m_firstValueOffset *= 100;
					}
					else
						m_firstValueOffset = 0;

					res = m_dateTimeList.SetItemCount(minDate.Year - m_firstValueOffset, yrange, 1);
					itemIndex = date.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
					m_defaultValue = defaultDate.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
					break;
				default:
					break;
			}

			// A changed selection also counts as a change.
			if (m_selectedIndex != itemIndex)
				res = true;

			// When the row count differs from the new item count, the selection is stored directly
			// and a layout pass is requested.
			if (m_rows != DataObjectCount)
			{
				m_selectedIndex = itemIndex;
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}

			// Callers get the new index only when something changed; -1 tells them nothing needs
			// updating.
			if (res)
				return itemIndex;
			else
				return -1;
		}

		internal bool GetDayMonthDate(ref DateTime tm)
		{
			if (m_rollerValue == DateTimeValueType.MonthDay)
			{
				// For month-day wheels, SelectedValue is passed to IndexToDate. Other types leave
				// tm unchanged and return false.
				tm = ((DayMonthList)m_dateTimeList).IndexToDate(SelectedValue);
				return true;
			}
			return false;
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			// Text alignment is reset to 0 after the base appearance is applied.
			this.TextAlignment = 0;
		}
	}
}
