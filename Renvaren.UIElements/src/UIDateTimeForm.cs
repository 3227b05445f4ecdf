using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Displays a form for value selection via user controls.
	/// </summary>
	[DesignTimeVisible(false)]
	public class UIDateTimeForm: UIBaseForm, IDateTimeElement
	{
		/// <summary>
		/// Creates a new instance of the UIDateTimeForm class.
		/// </summary>
		public UIDateTimeForm()
		{

		}


		/// <summary>
		/// The format in which date and/or time is displayed
		/// </summary>
		public DateTimePickerFormat Format
		{
			get{ return m_format; }
			set
			{
				if(m_format != value)
				{
					m_format = value;
					if ( DateTimeRoller != null )
						DateTimeRoller.Format = m_format;
				}
			}
		}

		/// <summary>
		/// The custom formatting pattern
		/// </summary>
		[DefaultValue("")]
		public string CustomFormat
		{
			get{ return m_customFormat; }
			set
			{
				if(value != m_customFormat)
				{
					m_customFormat = value;
					// Only an empty pattern while Format is already Custom falls back to Long.
					// Every other change selects Custom.
					if(string.IsNullOrEmpty(m_customFormat) && m_format == DateTimePickerFormat.Custom)
						Format = DateTimePickerFormat.Long;
					else
						Format = DateTimePickerFormat.Custom;

					// The roller gets the pattern only when Custom is in effect.
					if( DateTimeRoller != null && Format == DateTimePickerFormat.Custom )
						DateTimeRoller.CustomFormat = m_customFormat;
				}
			}
		}

		/// <summary>
		/// Enables the usage of a merged day-month roller instead of seperated day and month roller if DateTimeRoller contains month and day rollers
		/// </summary>
		public bool EnableMergedDayMonthRoller
		{
			get{ return m_enableMergedDayMonthRoller; }
			set
			{
				if(value != m_enableMergedDayMonthRoller)
				{
					m_enableMergedDayMonthRoller = value;
					if( DateTimeRoller != null )
						DateTimeRoller.EnableMergedDayMonthRoller = value;
				}
			}
		}

		/// <summary>
		/// Internationalization info. See CultureInfo class for further reference.
		/// </summary>
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			// Forwards to the roller, so the content element must already exist.
			get { return DateTimeRoller.DateTimeFormatInfo; }
			set { DateTimeRoller.DateTimeFormatInfo = value; }
		}

		/// <summary>
		/// Text that represents the None value.
		/// </summary>
		public string NoneValueText
		{
			get{ return m_noneValueText; }
			set{ m_noneValueText = value; }
		}

		/// <summary>
		/// Title display mode
		/// </summary>
		public DateTimeTitleMode TitleMode
		{
			get{ return m_dateTimeTitleMode; }
			set
			{
				if(m_dateTimeTitleMode != value)
				{
					m_dateTimeTitleMode = value;
					// Before initialization OnInitializeComponent applies the title, so only the
					// stored mode changes here.
					if(IsInitialized)
					{
						if(TitleModeInternal != DateTimeTitleMode.None)
						{
							Title.Text = TitleText;
							ShowTitleBar(true);
						}
						else
						{
							ShowTitleBar(false);
						}
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Type of buttons displayed.
		/// </summary>
		public DateTimeButtons FormButtons
		{
			get{ return m_btnType; }
			set
			{
				if(m_btnType != value)
				{
					//User claims specific value to be shown, so don't risk that this override a change of the DateTimeRoller
					m_ShowNoneInit = false;

					m_btnType = value;
					// Before initialization the button bar is built during setup from m_btnType.
					if(IsInitialized)
					{
						ButtonBar.RemoveButtons();
						OnInitializeButtonBar(ButtonBar);
						Rearrange();
					}
				}
			}
		}

		private DateTimeTitleMode TitleModeInternal
		{
			get
			{
				DateTimeTitleMode newval = m_dateTimeTitleMode;
				// Default resolves to DayName for date rollers and None for time rollers.
				if(m_dateTimeTitleMode == DateTimeTitleMode.Default)
				{
					if( ! DateTimeRoller.IsTimeControl )
							newval = DateTimeTitleMode.DayName;
						else
							newval = DateTimeTitleMode.None;
				}
				return newval;
			}
		}

		/// <summary>
		/// Title format
		/// </summary>
		public string TitleFormat
		{
			get{ return m_dateTimeTitleFormat; }
			set
			{
				if(m_dateTimeTitleFormat != value)
				{
					m_dateTimeTitleFormat = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Reflects the title setting in TitleMode.
		/// </summary>
		public string TitleText
		{
			get
			{
				switch(TitleModeInternal)
				{
					case DateTimeTitleMode.CurrentDate:
						DateTime date = DateTime.Now;
						return date.ToLocalTime().ToLongDateString();
					case DateTimeTitleMode.CurrentTime:
						DateTime time = DateTime.Now;
						return time.ToLocalTime().ToShortTimeString();
					case DateTimeTitleMode.DayName:
						return DateTimeRoller.Value.ToString("dddd");
					case DateTimeTitleMode.Custom:
						// The Custom format gets {0} = current time and {1} = roller value. The
						// default "{1}" shows the roller value.
						return string.Format(m_dateTimeTitleFormat, DateTime.Now, 
							DateTimeRoller.Value);
					default:
						return string.Empty;
				}
			}
		}


		/// <summary>
		/// See base.
		/// </summary>
		protected override void OnInitializeComponent()
		{
			DateTimeRoller.InitializeComponent();
			if ( m_ShowNoneInit )
				m_btnType = ( DateTimeRoller.IsTimeControl ? DateTimeButtons.Buttons_OKNoneCancel : DateTimeButtons.Buttons_NoneToday );

			if(TitleModeInternal != DateTimeTitleMode.None)
			{
				Title.Text = TitleText;
				ShowTitleBar(true);
			}
			else
			{
				ShowTitleBar(false);
			}
			DateTimeRoller.Value = m_value;
		}

		/// <summary>
		/// Gets or sets whether the Now / Today and None pane is displayed. None is only displayed if ShowNone is true.
		/// ShowNone's setting isn't applied before OnInitializeComponent!
		/// </summary>
		public bool ShowNone
		{
			// Only these three button sets count as showing None.
			get{ return (m_btnType == DateTimeButtons.Button_None || m_btnType == DateTimeButtons.Buttons_NoneToday || m_btnType == DateTimeButtons.Buttons_OKNoneCancel); }
			set
			{
				if(ShowNone != value)
				{
					// While this flag is set, OnInitializeComponent chooses the button set again
					// from the roller type.
					m_ShowNoneInit = value;
					if(value)
					{
						m_btnType = DateTimeRoller.IsTimeControl ? DateTimeButtons.Buttons_OKNoneCancel : DateTimeButtons.Buttons_NoneToday;
					}
					else
					{
						m_btnType = DateTimeButtons.Default;
					}
					if(IsInitialized)
					{
						ButtonBar.RemoveButtons();
						OnInitializeButtonBar(ButtonBar);
						Rearrange();
					}
				}
			}
		}

		/// <summary>
		/// See base.
		/// </summary>
		/// <param name="buttonBar"></param>
		protected override void OnInitializeButtonBar(UIFormButtons buttonBar)
		{
			bool isTimeControl = DateTimeRoller.IsTimeControl;

			// Custom1 is Today/Now and Custom2 is None. OnButtonPressed relies on this mapping.
			switch(m_btnType)
			{
				case DateTimeButtons.Default:
					// By default, time controls get no buttons and date controls get a single
					// Today button.
					if(!isTimeControl)
						buttonBar.AddButton(FormButtonsType.ButtonCustom1, isTimeControl ? "Now" : "Today", HAlignment.Center);
					break;

				case DateTimeButtons.Button_None:
					buttonBar.AddButton(FormButtonsType.ButtonCustom2, "None", HAlignment.Center);
					break;

				case DateTimeButtons.Buttons_OKCancel:
					buttonBar.AddButton(FormButtonsType.ButtonOK, "OK", HAlignment.Center);
					buttonBar.AddButton(FormButtonsType.ButtonCancel, "Cancel", HAlignment.Center);
					break;

				case DateTimeButtons.Buttons_OKTodayCancel:
					buttonBar.AddButton(FormButtonsType.ButtonOK, "OK", HAlignment.Left);
					buttonBar.AddButton(FormButtonsType.ButtonCustom1, isTimeControl ? "Now" : "Today", HAlignment.Center);
					buttonBar.AddButton(FormButtonsType.ButtonCancel, "Cancel", HAlignment.Right);
					break;

				case DateTimeButtons.Buttons_OKNoneCancel:
					buttonBar.AddButton(FormButtonsType.ButtonOK, "OK", HAlignment.Left);
					buttonBar.AddButton(FormButtonsType.ButtonCustom2, "None", HAlignment.Center);
					buttonBar.AddButton(FormButtonsType.ButtonCancel, "Cancel", HAlignment.Right);
					break;	

				case DateTimeButtons.Buttons_NoneToday:
					buttonBar.AddButton(FormButtonsType.ButtonCustom2, "None", HAlignment.Center);
					buttonBar.AddButton(FormButtonsType.ButtonCustom1, isTimeControl ? "Now" : "Today", HAlignment.Center);
					break;						
			}				
		}

		/// <summary>
		/// Inner roller control.
		/// </summary>
		public UIDateTimeRoller DateTimeRoller
		{
			get { return (UIDateTimeRoller)ContentElement; }
		}

		/// <summary>
		/// See base.
		/// </summary>
		/// <returns></returns>
		protected override UIElements.UIControl CreateContentElement()
		{
			UIDateTimeRoller ctrl = new UIDateTimeRoller();
			ctrl.EnableMergedDayMonthRoller = m_enableMergedDayMonthRoller;
			ctrl.Name = "DateTimeContainer";
			ctrl.Format = Format;
			// The form tracks roller changes through this handler. Settings stored before the
			// roller existed are copied onto it here.
			ctrl.SelectionChanged += new EventHandler(OnSelectionChanged);
			if(m_customFormat != null)
				ctrl.CustomFormat = m_customFormat;

			return ctrl;
		}

		/// <summary>
		/// Gets or sets the date and time value assigned to the roller. The selected object throws the new value via the SelectionChanged event
		/// </summary>
		public DateTime Value
		{
			get { return m_value; }
			set 
			{
				m_value = value;
				// With no child yet, the value reaches the roller in OnInitializeComponent.
				if(Children.Count > 0)
					DateTimeRoller.Value = m_value;
			}
		}

		/// <summary>
		/// Determines whether the item is set to null. The date time value is not taken into account then.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNone
		{
			get { return m_IsNone; }
			set { m_IsNone = value; }
		}

		private bool	m_bTodayChanged;
		/// <summary>
		/// Gets or sets the TodayDate set for the date time roller associated with this form
		/// </summary>
		public DateTime TodayDate
		{
			get{ 
				// Unless an override is set, the getter returns Now for rollers with a time part
				// and Today otherwise.
				if(m_bTodayChanged) return m_today;
				return	((DateTimeRoller.m_rollerType & UIDateTimeRoller.RollerType.TimeRoller ) == UIDateTimeRoller.RollerType.TimeRoller) 
					? DateTime.Now : DateTime.Today; 
			}
			set
			{
				// Only midnight of the current day clears the override. Today at 14:00 still
				// counts as an override.
				if(value != System.DateTime.Today)
				{
					m_bTodayChanged = true;
				}
				else{
					m_bTodayChanged = false;
				}
				if(value != m_today)
				{
					m_today = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// See base.
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnVisibleChanged(EventArgs e)
		{
			//Called on each update display because some date does not updates the first time, so set its value again
			if (Visible && IsInitialized) 
			{
				DateTimeRoller.Value = m_value;
			}
			base.OnVisibleChanged(e);        
		}


		/// <summary>
		/// Fires when the value of any inner roller changes.
		/// </summary>
		public event EventHandler ValueChanged;
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			DateTimeTitleMode mode = TitleModeInternal;
			if(mode == DateTimeTitleMode.DayName || mode == DateTimeTitleMode.Custom)
				Title.Text = TitleText;

			// With OK buttons the value is committed only by OK, so Cancel discards roller
			// changes. In other modes every change is committed and clears None.
			if(m_btnType != DateTimeButtons.Buttons_OKCancel && m_btnType != DateTimeButtons.Buttons_OKTodayCancel)
			{
				m_IsNone = false;
				m_value = DateTimeRoller.Value;
			}

			//Rather throw it on the UIDateTimeForm instance than on the Roller, because the Form also holds a few properties besides Value.
			if(ValueChanged != null)
				ValueChanged(this, e);
		}

		DateTime ValidateValue(DateTime val)
		{
			// Rounds minutes down to the interval and leaves seconds untouched. For example, with
			// interval 15, 10:37 gives 37/15 = 2, 2*15 = 30, and adding -7 minutes gives 10:30.
			if(DateTimeRoller.MinuteInterval > 1)
			{
				int minleft = val.Minute / DateTimeRoller.MinuteInterval;
				minleft *= DateTimeRoller.MinuteInterval;
				return val.AddMinutes(minleft - val.Minute);
			}
			return val;
		}


		/// <summary>
		/// OnButtonPressed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnButtonPressed(FormButtonPressedEventArgs e) 
		{
			if(e.ButtonsType == FormButtonsType.ButtonCustom2)
			{
				// None keeps m_value, so the previous date is still there when IsNone is cleared.
				m_IsNone = true;
			}
			else if(FormButtonsType.ButtonCustom1 == e.ButtonsType)
			{
				m_IsNone = false;
				DateTimeRoller.Set(ValidateValue(TodayDate), 0);
				// The value is read back from the roller after Set, so m_value holds what the
				// roller shows.
				m_value = DateTimeRoller.Value;
			}
			else if(FormButtonsType.ButtonOK == e.ButtonsType)
			{
				m_IsNone = false;
				m_value = ValidateValue(DateTimeRoller.Value);
			}


			// The base call comes last, so handlers see the updated Value and IsNone.
			base.OnButtonPressed(e);
		}


		/// <summary>
		/// Fires when the user clicks on a non-focusable area of the form.
		/// </summary>
		public event EventHandler ClickOuside;
		internal void OnClickOuside(EventArgs e)
		{
			// In modes without OK, a click outside commits the roller value, just as a selection
			// change does.
			if(m_btnType != DateTimeButtons.Buttons_OKTodayCancel && m_btnType != DateTimeButtons.Buttons_OKCancel)
			{
				DateTimeRoller.StopScroll();
				m_value = DateTimeRoller.Value;	
			}


			if(null != ClickOuside)
				ClickOuside(this,e);
		}

		protected internal override void OnClick(UIMouseEventArgs e) 
		{
			// deactivate us when clicked on the non-focusable background area
			if(m_btnType != DateTimeButtons.Buttons_OKTodayCancel && m_btnType != DateTimeButtons.Buttons_OKCancel)
			{
				UIElement element = e.m_element;
				// Only clicks on non-focusable elements count as outside clicks.
				if(!element.IsFocusable)
				{
					OnClickOuside(EventArgs.Empty);
				}
			}
			base.OnClick(e);
		}


		internal void CloseUp()
		{
			// stop scroll
			if(this.DateTimeRoller != null)
			{
				this.DateTimeRoller.StopScroll();
			}
		}

		private System.DateTime m_today = System.DateTime.Today;
		private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
		private string m_noneValueText = "None";
		private string m_customFormat = string.Empty;
		private DateTimeTitleMode m_dateTimeTitleMode = DateTimeTitleMode.Default;
		private DateTimeButtons m_btnType = DateTimeButtons.Default ;
		private string m_dateTimeTitleFormat = "{1}";
		private DateTime m_value = DateTime.Now;
		private bool m_IsNone = false;
		private bool m_enableMergedDayMonthRoller = false;
		private bool m_ShowNoneInit = false;
	}
}
