/*
 * Keeps one selected DateTime in sync with a row of value rollers that it builds from a date/time
 * format pattern. Setters that change the layout clear m_initialized and invalidate, and the
 * rollers are then rebuilt lazily by InitializeComponent, which layout updates, drawing, scaling
 * and Refresh all call. Set carries a value from the control to the rollers: it clamps the value
 * to MinDate and MaxDate, stores it, raises ValueChanged and moves each roller either at once or
 * through a shared scroll animation. OnSelectionChanged carries the rollers' selections back into
 * the value through ValidateSelections and then re-ranges the rollers. Colors and the default
 * value are pushed to existing rollers and copied onto new ones in OnRollerAdded.
 */
using System;
using System.Drawing;
using System.Xml;
using Renvaren.UIElements.Themes;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{

	public class UIDateTimeRoller : UIRollerPanel, IDateTimeElement
	{
		/// <summary>
		/// Animates one roller's vertical scroll from its current position to the row of a new
		/// selection; Calculate must run before Move, and SetStart fixes the time base that Move
		/// measures from.
		/// </summary>
		private struct DTAnimationInfo
		{
			private UIDateTimeValueRoller doc;
			private uint uStartTime;
			private int startPos;
			public float stepSize;
			public int finishPos;

			/// <summary>
			/// With bEnd the roller jumps to finishPos; otherwise the position grows linearly with
			/// elapsed time, e.g. startPos 0, finishPos 120 and animationTime 300 give stepSize
			/// 0.4, so at 150 ms newPos is 60. Returns false only when the position did not change
			/// and start equals finish.
			/// </summary>
			public bool Move(bool bEnd, uint now)
			{
				int newPos;

				if (bEnd)
					newPos = finishPos;
				else
				{
					// The subtraction is done in uint before the cast, so elapsed time stays
					// correct when the tick counter wraps.
					int sinceStart = (int)(now - uStartTime);
					newPos = startPos + (int)(sinceStart * stepSize);
				}

                if (doc.ScrollPosition.Y != newPos)
				{
					doc.SilentScrollPositionChange(new Point(0, newPos));
					return true;
				}
				else if (finishPos != startPos)
					return true;

				return false;
			}

			public void SetStart(UInt32 startTime)
			{
				uStartTime = startTime;
			}


			/// <summary>
			/// Clamps oldSel into 0..DataObjectCount-1. A looping roller that would scroll backward
			/// is sent forward past its end instead: with cell height 40 and 12 items, start 400
			/// and newSelection 1 give finishPos 40 + 12*40 = 520. A zero animation time gives
			/// stepSize 0, so only Move(true) reaches the target.
			/// </summary>
			public void Calculate(UIDateTimeValueRoller doc, int oldSel, int newSelection, int animationTime)
			{
				if (oldSel < 0)
					oldSel = 0;
				else if (oldSel >= doc.DataObjectCount)
				{
					oldSel = doc.DataObjectCount - 1;
					doc.InvalidateContent();
				}
				this.doc = doc;

				startPos = doc.ScrollPosition.Y;
				
				finishPos = doc.CellSize.Height * newSelection;
				if (doc.CanScrollInLoop() && finishPos < startPos)
					finishPos = doc.CellSize.Height * (doc.DataObjectCount + newSelection);
				if (animationTime > 0)
					stepSize = (float)(finishPos - startPos) / (float)animationTime;
				else
					stepSize = 0.0f;
			}
		}


		/// <summary>
		/// False means the rollers must be rebuilt from the current format on the next
		/// InitializeComponent.
		/// </summary>
		bool m_initialized = false;
		/// <summary>
		/// Parsing combines values with |=, so a pattern that has both date and time parts yields
		/// 3, and IsTimeControl is then false.
		/// </summary>
		internal enum RollerType { Empty = 0, DateRoller = 0x1, TimeRoller = 0x02 };
		internal RollerType m_rollerType = RollerType.Empty;

		DateTime m_selectedDateTime = DateTime.MinValue;
		/// <summary>
		/// Set only through the Value setter; it drives ShouldSerializeValue.
		/// </summary>
		bool m_selectedDataTimeSet = false;
		DateTime m_defaultValue = DateTime.MinValue;
		/// <summary>
		/// Until this is set, the DefaultValue getter returns the current time instead of
		/// m_defaultValue.
		/// </summary>
		bool m_defaultValueSet = false;
		bool m_enableMergedDayMonthRoller = false;
		string m_customFormat = string.Empty;
		DateTimeFormatInfo m_DateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
		DateTimePickerFormat m_format = DateTimePickerFormat.Long;

		public UIDateTimeRoller()
		{
			// Titles are on by default, so ShouldSerializeShowRollerTitles serializes the property
			// only when it is false.
			ShowRollerTitles = true;
		}

		protected override bool ShouldSerializeShowRollerTitles()
		{
			return !ShowRollerTitles;
		}

		protected override bool ShouldSerializeRollers()
		{
			// Rollers are never serialized because they are rebuilt from the format.
			return false;
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// The value is captured before building and scaling and assigned back afterward; the
			// setter acts only if the stored value changed in between.
			DateTime dt = this.Value;
			if (!m_initialized && !IsLayoutSuspended)
                InitializeComponent();
			
			base.ScaleElement(factor, specified);
			Value = dt;
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// Rollers are built on the first draw. If building changed the element's size, this
			// paint is dropped and a repaint is requested (except for a containers panel), so the
			// next paint uses the new layout.
			if (!m_initialized)
			{
				Size oldSize = this.Size;
				InitializeComponent();
				if (oldSize != this.Size)
				{
					if (!IsContainersPanel)
                        this.Invalidate();
			return;
				}
			}
			base.DrawElement(e, pos);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsTimeControl
		{
			// True only when the parsed pattern held time parts and no date parts.
			get { return m_rollerType == RollerType.TimeRoller; }
		}

		[XmlAttribute]
		public DateTimePickerFormat Format
		{
			get { return m_format; }
			set
			{
				if (m_format != value)
				{
					m_format = value;
					m_initialized = false;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Long is the field's initial value, so only other formats are written out.
		/// </summary>
		protected virtual bool ShouldSerializeFormat()
		{
			if (Format == DateTimePickerFormat.Long)
				return false;
			return true;
		}

		[XmlAttribute, DefaultValue("")]
		public string CustomFormat
		{
			get
			{
				return m_customFormat;
			}
			// A non-empty value switches m_format to Custom directly, without going through the
			// Format setter, and schedules a rebuild. An empty value is stored but leaves Format
			// and the rollers as they are; in the Custom case GetDateTimeFormat then falls back to
			// LongDatePattern.
			set
			{
				if (value != m_customFormat)
				{
					m_customFormat = value;
					if (!string.IsNullOrEmpty(value))
					{
						m_format = DateTimePickerFormat.Custom;

						m_initialized = false;
						this.Invalidate();
					}
				}
			}
		}

		[XmlAttribute, DefaultValue(false)]
		public bool EnableMergedDayMonthRoller
		{
			get
			{
				return m_enableMergedDayMonthRoller;
			}
			set
			{
				if (value != m_enableMergedDayMonthRoller)
				{
					m_enableMergedDayMonthRoller = value;
					m_initialized = false;
					this.Invalidate();
				}
			}
		}

		DateTime m_MinDate = new DateTime(1900, 1, 1);
		DateTime m_MaxDate = new DateTime(2050, 12, 31);
		int m_MinuteInterval = 5;
		
		[XmlAttribute, DefaultValue(5)]
		public int MinuteInterval
		{
			get { return m_MinuteInterval; }
			// Only an existing minute roller is re-ranged with the new step, without a rebuild; if
			// none exists yet, the value is applied when AddTimeRoller creates one.
			set
			{
				if (m_MinuteInterval != value)
				{
					m_MinuteInterval = value;
					UIDateTimeValueRoller roller = GetDateTimeRoller(DateTimeValueType.Minute);
					if (roller != null)
						roller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, DefaultValue, m_DateTimeFormatInfo, value);
				}
			}
		}

		[XmlAttribute, DefaultValue("12/31/2050 00:00:00")]
		public DateTime MaxDate
		{
			get { return m_MaxDate; }
			set
			{
				if (value != m_MaxDate)
				{
					m_MaxDate = value;
					this.m_initialized = false;
					this.Invalidate();
				}
			}
		}
		
		[XmlAttribute, DefaultValue("01/01/1900 00:00:00")]
		public DateTime MinDate
		{
			get { return m_MinDate; }
			set
			{
				if (value != m_MinDate)
				{
					m_MinDate = value;
					m_initialized = false;
					this.Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Globalization.DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return m_DateTimeFormatInfo;
			}
			set
			{
				// Compares references, so assigning a different instance with the same settings
				// still triggers a rebuild.
				if (m_DateTimeFormatInfo != value)
				{
					m_DateTimeFormatInfo = value;
					this.m_initialized = false;
					this.Invalidate();
				}
			}
		}

		[XmlAttribute]
        public DateTime Value
        {
            get { return m_selectedDateTime; }
            // Marks the value as explicitly set and applies it without animation; Set may clamp
            // it, so reading Value back can give MinDate or MaxDate instead.
            set
            {
                if (m_selectedDateTime != value)
                {
                    m_selectedDataTimeSet = true;
                    Set(value, 0);
                }
            }
        }

		protected virtual bool ShouldSerializeValue()
		{
			return m_selectedDataTimeSet;
		}

        public virtual void ResetValue()
        {
			// The flag is cleared after the assignment, so the value is not serialized afterward.
			this.Value = DateTime.Now;
			m_selectedDataTimeSet = false;
        }

        [XmlAttribute]
        public DateTime DefaultValue
        {
            get
            {
                // Each read returns the current time while no default has been set.
                if (!m_defaultValueSet)
                    return DateTime.Now;
                else
                    return m_defaultValue;
            }
            set
            {
                if (m_defaultValue != value)
                {
                    m_defaultValue = value;
                    m_defaultValueSet = true;

                    // Rollers not yet created receive m_defaultValue through their constructor in
                    // AddDateRoller or AddTimeRoller.
                    if (IsValid)
                    {
                        foreach (UIDateTimeValueRoller rol in Rollers)
                            rol.DefaultValue = m_defaultValue;
                    }
                }
            }
        }

		protected virtual bool ShouldSerializeDefaultValue()
		{
			return m_defaultValueSet;
		}

        public virtual void ResetDefaultValue()
        {
            // The flag is cleared after the assignment, so the default goes back to following the
            // current time.
            this.DefaultValue = DateTime.Now;
			m_defaultValueSet = false;
        }

        /// <summary>
        /// Returns the first roller of the given type, or null when the panel is not valid or has
        /// no such roller.
        /// </summary>
        public UIDateTimeValueRoller GetDateTimeRoller(DateTimeValueType type)
        {
            if (IsValid)
            {
                foreach (UIDateTimeValueRoller rol in Rollers)
                {
                    if (rol.ValueType == type)
                        return rol;
                }
            }

            return null;
        }

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
		}

		protected internal override void OnLayoutUpdated()
		{
			// Building takes the place of the base layout pass; the base pass runs only when the
			// rollers are already built or layout is suspended.
			if (!m_initialized && !IsLayoutSuspended)
                InitializeComponent();
			else
				base.OnLayoutUpdated();
		}

        Color m_defaultValueColor = Color.RoyalBlue;
        Color m_saturdayColor = Color.Transparent;
        Color m_sundayColor = Color.Transparent;

		[XmlAttribute, DefaultValue("FF4169E1")]
		public System.Drawing.Color DefaultValueColor
		{
			get { return m_defaultValueColor; }
			set
			{
				if (m_defaultValueColor != value)
				{
					m_defaultValueColor = value;

					if (IsValid)
					{
						foreach (UIDateTimeValueRoller rol in Rollers)
							rol.DefaultValueColor = value;

						this.Invalidate();
					}
				}
			}
		}

		[XmlAttribute, DefaultValue("Transparent")]
		public System.Drawing.Color SaturdayColor
		{
			get { return m_saturdayColor; }
			set
			{
				// Empty is normalized to Transparent, so both count as "no color" for change
				// detection and for OnRollerAdded. Only Day and MonthDay rollers receive weekend
				// colors.
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_saturdayColor)
				{
					m_saturdayColor = value;

					if (IsValid)
					{
						foreach (UIDateTimeValueRoller rol in Rollers)
							if (rol.ValueType == DateTimeValueType.Day || rol.ValueType == DateTimeValueType.MonthDay)
							{
								rol.SaturdayColor = m_saturdayColor;
								rol.Invalidate();
							}
					}
				}
			}
		}

		[XmlAttribute, DefaultValue("Transparent")]
		public System.Drawing.Color SundayColor
		{
			get { return m_sundayColor; }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_sundayColor)
				{
					m_sundayColor = value;

					if (IsValid)
					{
						foreach (UIDateTimeValueRoller rol in Rollers)
							if (rol.ValueType == DateTimeValueType.Day || rol.ValueType == DateTimeValueType.MonthDay)
							{
								rol.SundayColor = m_sundayColor;
								rol.Invalidate();
							}
					}
				}
			}
		}

		/// <summary>
		/// Clamps first, e.g. MinDate 1900-01-01 turns 1899-12-31 into 1900-01-01. StopScroll runs
		/// before the equality check, so a running scroll stops even when the value does not
		/// change. ValueChanged is raised before any roller moves.
		/// </summary>
		public void Set(DateTime tm, int animationTime)
		{
			if (tm < m_MinDate)
				tm = m_MinDate;
			else if (tm > m_MaxDate)
				tm = m_MaxDate;
			StopScroll();
			if (m_selectedDateTime == tm)
				return;

			DateTime oldDateTime = m_selectedDateTime;
			m_selectedDateTime = tm;

			if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);

			if (this.IsValid)
			{
				// Animation is dropped for a negative time, a disabled or hidden element, one that
				// cannot invalidate, and templates.
				if (animationTime < 0 || !IsEnabledVisible || !this.CanInvalidate || IsTemplate)
					animationTime = 0;

				bool bScrolled = false;

				Internals.ScrollAnimationHelper animation = null;
 
				for (int i = 0; i < Rollers.Count; i++)
				{
					UIDateTimeValueRoller rol = (UIDateTimeValueRoller)Rollers[i];

					// SelectionNtfLocked is set during this roller's update only if it was clear,
					// and cleared again afterward, so the roller ends in the state it started in.
					bool bLocked = rol.HasFlags(ScrollViewFlags.SelectionNtfLocked);
					int currentSel = rol.SelectedIndex;
					// A negative result means the roller's selection need not move; in the
					// animated branch the current SelectedIndex then serves as the target.
					int newSelection = rol.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);
					if (!bLocked)
						rol.SetFlags(ScrollViewFlags.SelectionNtfLocked, true);

					if (animationTime > 0)
					{
						if (newSelection >= 0)
							bScrolled = true;
						else
							newSelection = rol.SelectedIndex;

						// The animation starts from the row of the old date rather than
						// SelectedIndex, clamped to the roller's items. One ScrollAnimationHelper
						// is created lazily, shared by all rollers and run once after the loop.
						currentSel = rol.ConvertDateTimeToSelection(oldDateTime);

						if (currentSel < 0)
							currentSel = 0;
						else if (currentSel >= rol.DataObjectCount)
							currentSel = rol.DataObjectCount - 1;

						if (currentSel != newSelection)
						{
							if (animation == null)
								animation = new ScrollAnimationHelper((UInt32)animationTime);
							animation.AnimateElement(rol, currentSel, newSelection);
						}
					}
					else if (newSelection >= 0)
					{
						// A pending layout is applied first so that Select works on current
						// geometry.
						if (rol.HasFlags(ElementInternalFlags.LayoutUpdated))
							rol.UpdateLayout();

						rol.Select(newSelection, false, 0);
						bScrolled = true;
					}

					if (!bLocked)
						rol.SetFlags(ScrollViewFlags.SelectionNtfLocked, false);
				}

				// Selection handlers run only if at least one roller received a new selection.
				if (bScrolled)
				{
					if (animation != null)
						animation.DoAnimation();

					OnSelectionChanged(EventArgs.Empty);
				}
			}
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			// The value is rebuilt from the rollers before the base raises selection handlers, so
			// those handlers see the new value.
			ValidateSelections();
			base.OnSelectionChanged(e);
		}

		/// <summary>
		/// Starts from the stored value's fields and replaces each one with the selection of a
		/// roller of that type; fields without a roller keep their old value.
		/// </summary>
		void ValidateSelections()
		{
			int year = m_selectedDateTime.Year;
			int month = m_selectedDateTime.Month;
			int day = m_selectedDateTime.Day;
			int hour = m_selectedDateTime.Hour;
			int minute = m_selectedDateTime.Minute;
			int second = m_selectedDateTime.Second;

			int ampm = -1;
			int noon = -1;

			bool dateValid = false;
			foreach (UIRoller rol in Rollers)
			{
				if (rol is UIDateTimeValueRoller)
				{
					UIDateTimeValueRoller dtRol = (UIDateTimeValueRoller)rol;
					switch (dtRol.ValueType)
					{
						case DateTimeValueType.Year:
							year = dtRol.SelectedValue;
							dateValid = true;
							break;

						case DateTimeValueType.Month:
							month = dtRol.SelectedValue;
							dateValid = true;
							break;

						case DateTimeValueType.Day:
							day = dtRol.SelectedValue;
							break;

						case DateTimeValueType.MonthDay:
							DateTime dtOld = m_selectedDateTime;
							// The merged roller decodes month and day into a copy of the current
							// value; if decoding fails, continue skips to the next roller.
							if (!dtRol.GetDayMonthDate(ref dtOld))
								continue;
							
							month = dtOld.Month;
							day = dtOld.Day;
							break;

						case DateTimeValueType.AMPM:
							ampm = dtRol.SelectedValue;
							break;

						case DateTimeValueType.Hour:
							noon = dtRol.SelectedValue;
							break;

						case DateTimeValueType.Minute:
							minute = dtRol.SelectedValue;
							break;

						case DateTimeValueType.Second:
							second = dtRol.SelectedValue;
							break;
					}
				}
			}

			// A positive hour-roller value is taken as the hour; zero gives hour 0 only when there
			// is no AM/PM roller. With AM/PM value 1, hours below 12 gain 12 (3 becomes 15); with
			// value 0, hour 12 becomes 0.
			if (noon > 0)
				hour = noon;
			else if (ampm == -1 && noon == 0)
				hour = 0;

			if (ampm == 1)
			{
				if (hour < 12)
					hour += 12;
			}
			else if (ampm == 0 && hour == 12)
				hour = 0;

			// Only when a year or month roller exists and the day is above 26, the day is cut to
			// the month's length in the format's calendar, e.g. day 31 in February 2023 becomes
			// 28.
			if (dateValid && day > 26)
			{
				int daysInMonth = this.DateTimeFormatInfo.Calendar.GetDaysInMonth(year, month);
				if (daysInMonth < day)
					day = daysInMonth;
			}

			DateTime oldVal = m_selectedDateTime;
			m_selectedDateTime = new DateTime(year, month, day, hour, minute, second);
			if (m_selectedDateTime < m_MinDate)
				m_selectedDateTime = m_MinDate;
			else if (m_selectedDateTime > m_MaxDate)
				m_selectedDateTime = m_MaxDate;

			if (ValueChanged != null)
				if (oldVal != m_selectedDateTime)
                    ValueChanged(this, EventArgs.Empty);

			// A locked container is unlocked just long enough for Update to repaint the re-ranged
			// rollers, then locked again.
			if (this.ElementContainer != null && this.ElementContainer.PaintLocked)
			{
                this.ElementContainer.PaintLocked = false;
				if (SetRollersRange())
                    ElementContainer.Update();
				this.ElementContainer.PaintLocked = true;
			}
			else
			{
				if (SetRollersRange())
                    ElementContainer.Update();
			}
		}

		/// <summary>
		/// Re-ranges every roller to the current value (the day count changes with the month, for
		/// example) and selects each new index. When MinDate and MaxDate share hour and minute,
		/// hour, minute and second rollers are skipped, and a time-only control returns at once.
		/// Returns whether any roller was reselected.
		/// </summary>
		private bool SetRollersRange()
		{
			bool bScrolled = false;

			if (this.IsValid)
			{
				bool bMinMaxEqual = m_MinDate.Hour == m_MaxDate.Hour && m_MinDate.Minute == m_MaxDate.Minute;

				if (IsTimeControl && bMinMaxEqual)
					return false;

				foreach (UIDateTimeValueRoller rol in Rollers)
				{
					if (bMinMaxEqual)
					{
						DateTimeValueType valType = rol.ValueType;
						if (valType == DateTimeValueType.Hour || valType == DateTimeValueType.Minute || valType == DateTimeValueType.Second)
							continue;
					}

					int newSelection = rol.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);

					if (newSelection >= 0)
					{
						rol.Select(newSelection, false, 0);
						rol.InvalidateContent();
						bScrolled = true;
					}
				}
			}
			return bScrolled;
		}

		public override void Refresh()
		{
			// Builds under PaintLocked and assigns the saved value back, so the rebuilt rollers
			// are positioned before the element is repainted.
			if (!m_initialized)
			{
                UIElementControl ec = this.ElementContainer;

				DateTime dt = this.Value;
                ec.PaintLocked = true;
				InitializeComponent();
				this.Value = dt;
                ec.PaintLocked = false;
				this.Invalidate();
			}

			base.Refresh();
		}

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			// Seeds both the selection and the default with the current time before the base style
			// setup.
			m_selectedDateTime = DateTime.Now;
			m_defaultValue = m_selectedDateTime;
			base.OnInitializeStyle(style, styleName);
		}

		/// <summary>
		/// Does nothing until StyleInitialized is set. The flag is cleared during the build, so
		/// nested calls return early. Layout and redraw are suspended while rollers are cleared,
		/// parsed and recreated; the layout flags are then set, the component is marked
		/// initialized, and redraw, layout and arrangement are restored. Once initialized, a call
		/// only resets an unset default to the current time.
		/// </summary>
		public void InitializeComponent()
		{
			if (!HasFlags(ElementInternalFlags.StyleInitialized))
				return;

			if (!m_initialized)
			{
                UIElementControl ec = this.ElementContainer;
				bool bOldRedraw = SuspendedRedraw;
				SetFlags(ElementInternalFlags.StyleInitialized, false);
				if (ec != null)
                    ec.SuspendElementLayout();
				SuspendedRedraw = true;

				this.Rollers.Clear();

				string format = GetDateTimeFormat();
				InitDateTimePicker(format);
				ElementInternalFlags flags = ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;
				SetFlags(flags, flags | ElementInternalFlags.ValidAutoSize);
				m_initialized = true;
				SuspendedRedraw = bOldRedraw;

				if (ec != null)
                    ec.ResumeElementLayout(true);
				Rearrange();
			}
            else
            {
                if (!m_defaultValueSet)
                    ResetDefaultValue();
            }
		}

		/// <summary>
		/// Long, Short and Time map to LongDatePattern, ShortDatePattern and ShortTimePattern; any
		/// other format uses CustomFormat, or LongDatePattern when that is empty.
		/// </summary>
		protected string GetDateTimeFormat()
		{
			string format = string.Empty;
			switch (this.Format)
			{
				case DateTimePickerFormat.Long:
					format = this.DateTimeFormatInfo.LongDatePattern;
					break;

				case DateTimePickerFormat.Short:
					format = this.DateTimeFormatInfo.ShortDatePattern;
					break;

				case DateTimePickerFormat.Time:
					format = this.DateTimeFormatInfo.ShortTimePattern;
					break;

				default:
					if (this.CustomFormat != null && this.CustomFormat.Length > 0)
						format = this.CustomFormat;
					else
						format = this.DateTimeFormatInfo.LongDatePattern;

					break;
			}
			return format;
		}

		/// <summary>
		/// Splits the pattern into runs of one character and creates a roller when each run ends,
		/// in pattern order. The loop goes to i == n so the last run is flushed. For "dd/MM/yyyy"
		/// it gives Day "dd", Month "MM" and Year "yyyy"; separators make no roller.
		/// </summary>
		protected void InitDateTimePicker(string format)
		{
			if (string.IsNullOrEmpty(format))
				format = DateTimeFormatInfo.LongDatePattern;

			UIDateTimeValueRoller minutesRoller = null;
			UIDateTimeValueRoller yearRoller = null;
			UIDateTimeValueRoller dayMonthRoller = null;
			UIDateTimeValueRoller amPmRoller = null;
			bool bFormat12 = false;
			bool bSecondRoller = false;
			bool bDayRoller = false;
			char pchPrev = ' ', pch;
			int NumPrev = 1;
			int n = format.Length;
			m_rollerType = RollerType.Empty;

			for (int i = 0; i <= n; i++)
			{
				pch = pchPrev;
				if (i == n || (pch = format[i]) != pchPrev)
				{
					// Check if we are merging Day and Month together in a single roller
					if (m_enableMergedDayMonthRoller && pch == ' ' && i + 1 < n)
					{
						char mergeCh = ' ';
						int iTemp = i + 1;

						if (pchPrev == 'd' && format[iTemp] == 'M')
						{
							if (NumPrev < 3)
								mergeCh = 'M';
						}
						else if (pchPrev == 'M' && format[iTemp] == 'd')
							mergeCh = 'd';

						// go to the char count after the merge char
						while (++iTemp < n && format[iTemp] == mergeCh)
							;

						if (mergeCh != ' ')
						{
							m_rollerType |= RollerType.DateRoller;
							if (mergeCh == 'M')
								dayMonthRoller = this.AddDateRoller("Day", DateTimeValueType.MonthDay, "{0:dd MMM}");
							else
							{
								dayMonthRoller = this.AddDateRoller("Day", DateTimeValueType.MonthDay, "{0:MMM dd}");
								if (Rollers.Count == 1)
									dayMonthRoller.TextAlignment = Alignment.MiddleLeft;
							}

							if (iTemp == n)
								break;
							else
							{
								// After continue increments i, the character at iTemp becomes the
								// first of a new run with count 1.
								i = iTemp;
								pchPrev = format[i];
								NumPrev = 1;
								continue;
							}
						}
					}

					// Only the first d run makes a Day roller, so in "dddd, d MMMM" the later "d"
					// is skipped; d, M and y runs longer than 4 make no roller.
					if (pchPrev == 'd' && !bDayRoller)
					{
						if (NumPrev <= 4)
						{
							m_rollerType |= RollerType.DateRoller;
							AddDateRoller("Day", DateTimeValueType.Day, new string('d', NumPrev));
							bDayRoller = true;
						}
					}
					else if (pchPrev == 'M')
					{
						if (NumPrev <= 4)
						{
							m_rollerType |= RollerType.DateRoller;
							// amPmRoller keeps this Month roller only when it shows month names (3
							// or more M) and is the first roller; it is left-aligned later if
							// other rollers follow.
							amPmRoller = this.AddDateRoller("Month", DateTimeValueType.Month, new string('M', NumPrev));
							if (NumPrev < 3 || Rollers.Count > 1)
								amPmRoller = null;
						}
					}
					else if (pchPrev == 'y')
					{
						if (NumPrev <= 4)
						{
							m_rollerType |= RollerType.DateRoller;
							yearRoller = this.AddDateRoller("Year", DateTimeValueType.Year, new string('y', NumPrev));
						}
					}
					else if (pchPrev == 'h' || pchPrev == 'H')
					{
						m_rollerType |= RollerType.TimeRoller;
						// An h run sets bFormat12 and an H run clears it; any t run clears it and
						// adds AM/PM at its own position, so an AM/PM roller is appended only when
						// the last hour run is h and no t run follows it.
						bFormat12 = pchPrev == 'h';
						this.AddTimeRoller("Hour", DateTimeValueType.Hour, format, 1);
					}
					else if (pchPrev == 'm')
					{
						m_rollerType |= RollerType.TimeRoller;
						minutesRoller = this.AddTimeRoller("Minute", DateTimeValueType.Minute, format, m_MinuteInterval);
					}
					else if (pchPrev == 's')
					{
						m_rollerType |= RollerType.TimeRoller;
						this.AddTimeRoller("Second", DateTimeValueType.Second, format, 1);
						// When there is a seconds roller, a minute step above 1 is replaced by
						// step 1 after the loop.
						bSecondRoller = m_MinuteInterval > 1;
					}
					else if (pchPrev == 't')
					{
						bFormat12 = false;
						m_rollerType |= RollerType.TimeRoller;
						this.AddTimeRoller("AM/PM", DateTimeValueType.AMPM, format, 1);
					}

					pchPrev = pch;
					NumPrev = 1;
				}
				else NumPrev++;
			}

			if (bSecondRoller && minutesRoller != null)
				minutesRoller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, DefaultValue, m_DateTimeFormatInfo, 1);

			if (bFormat12)
				AddTimeRoller("AM/PM", DateTimeValueType.AMPM, format, 1);

			if (amPmRoller != null && Rollers.Count > 1)
				amPmRoller.TextAlignment = Alignment.MiddleLeft;

			// Year
			if (dayMonthRoller != null)
			{
				// Tells the merged roller whether a separate year roller exists, and re-ranges it
				// only when that changes.
				bool bYearExist = dayMonthRoller.YearRollerExist;
				dayMonthRoller.YearRollerExist = yearRoller != null;

				if (bYearExist != dayMonthRoller.YearRollerExist)
					dayMonthRoller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);
			}

			if (RollersInitialized != null)
				RollersInitialized(this, EventArgs.Empty);
		}

		/// <summary>
		/// Time rollers receive the whole pattern and a step; date rollers receive only their own
		/// sub-pattern. Both get the current format info, range, selection and default, and are
		/// added with an empty size and the given title.
		/// </summary>
		private UIDateTimeValueRoller AddTimeRoller(string title, DateTimeValueType type, string timePattern, int step)
		{
			UIDateTimeValueRoller roller = new UIDateTimeValueRoller(type, timePattern, step, this.DateTimeFormatInfo, m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue);
			this.Rollers.Add(roller, Size.Empty, title);

			return roller;
		}

		private UIDateTimeValueRoller AddDateRoller(string title, DateTimeValueType type, string datePattern)
		{
			UIDateTimeValueRoller roller = new UIDateTimeValueRoller(type, datePattern, this.DateTimeFormatInfo, m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue);
			this.Rollers.Add(roller, Size.Empty, title);

			return roller;
		}

		internal protected override void OnRollerAdded(UIElementEventArgs e)
		{
			// Connects the roller to this panel's container and copies each color that is neither
			// Transparent nor Empty; weekend colors go only to Day and MonthDay rollers. The base
			// handler runs before the selected value is assigned. Other element types get neither
			// this setup nor the base call.
			if (e.Element is UIDateTimeValueRoller)
			{
				UIDateTimeValueRoller roller = e.Element as UIDateTimeValueRoller;
				roller.SetContainer(this.ElementContainer, this);
				if (m_defaultValueColor != Color.Transparent)
				{
					if (!m_defaultValueColor.IsEmpty)
						roller.DefaultValueColor = this.DefaultValueColor;
				}

				if (roller.ValueType == DateTimeValueType.Day || roller.ValueType == DateTimeValueType.MonthDay)
				{
					if (m_saturdayColor != Color.Transparent)
					{
						if (!m_saturdayColor.IsEmpty)
							roller.SaturdayColor = this.SaturdayColor;
					}

					if (m_sundayColor != Color.Transparent)
					{
						if (!m_sundayColor.IsEmpty)
							roller.SundayColor = this.SundayColor;
					}
				}

				base.OnRollerAdded(e);
				roller.SelectedDateTime = this.m_selectedDateTime;
			}
		}

		/// <summary>
		/// Raised by Set and by ValidateSelections whenever the stored value changes;
		/// RollersInitialized is raised after each roller build.
		/// </summary>
		public event EventHandler ValueChanged;
		public event EventHandler RollersInitialized;
	}
}
