/*
 * A combo-box style date and time picker. A label, which is the content element, shows the current
 * value formatted by Format or CustomFormat, and a drop-down UIDateTimeForm with a roller and a
 * button bar edits that value. Most drop-down and roller properties forward directly to
 * DateTimeForm or its roller, so they need a UIDateTimeForm as the drop-down content. Before the
 * drop-down opens, OnDroppingDown copies Value and IsNone into the form, and OnCloseUp copies them
 * back unless a Cancel press is in progress. Changes to the value, the none state or the form
 * raise ValueChanged through OnValueChanged.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a Windows CE date-time picker.
	/// Similar to System.Windows.Forms.DateTimePicker. 
	/// </summary>
	public class UIDateTimePicker : UIBaseComboBox, IDateTimeElement
	{
		/// <summary>
		/// When true, ToString shows the form's NoneValueText instead of the date, while _DateTime
		/// keeps its last value.
		/// </summary>
		private bool _IsNone;
		/// <summary>
		/// Compared in Value's setter to decide whether anything changed, so assigning the
		/// construction-time value again raises no event.
		/// </summary>
		private DateTime _DateTime = DateTime.Now;
		private DateTimeFormatInfo _DateTimeFormat = DateTimeFormatInfo.CurrentInfo;
		private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
		private string m_customFormat = string.Empty;
		/// <summary>
		/// Set only around the DroppedDown = false in the Cancel case, so that OnCloseUp leaves
		/// Value and IsNone untouched when that close reaches it.
		/// </summary>
		private bool _closeCancelled;

		/// <summary>
		/// Initializes a new instance of the UIDateTimePicker class.
		/// </summary>
		public UIDateTimePicker()
		{
			// DropDown is the picker's default, which is why ShouldSerializeDropDownStyle only
			// writes other styles.
			this.DropDownStyle = UIComboBoxStyle.DropDown;
		}

		protected override bool ShouldSerializeDropDownStyle()
		{
			return this.DropDownStyle != UIComboBoxStyle.DropDown;
		}

		/// <summary>
		/// Occurs when the Value property has been changed.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Set edit mode.  
		/// </summary>
		public void GoToEditMode()
		{
			// Edit mode only exists on a UIDateTimeLabel, so any other content element makes this
			// call do nothing.
			if (this.ContentElement is UIDateTimeLabel)
				((UIDateTimeLabel)ContentElement).GoToEditMode();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIDateTimeForm DateTimeForm
		{
			get
			{
				// Returns null when there is no drop-down content or it is another control type;
				// the forwarding properties below use this result without a null check.
				if (this.DropDownContent == null || !(this.DropDownContent is UIDateTimeForm))
					return null;
				return this.DropDownContent as UIDateTimeForm;
			}

			set
			{
				// Swapping the form raises ValueChanged even though Value itself stays the same.
				if (this.DropDownContent != value)
				{
					this.DropDownContent = value;
					OnValueChanged();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIDateTimeRoller DropDownRoller
		{
			get { return DateTimeForm.DateTimeRoller; }
		}

		[XmlAttribute]
		public DateTimeTitleMode DropDownTitleMode
		{
			get { return DateTimeForm.TitleMode; }
			set { DateTimeForm.TitleMode = value; }
		}

		protected virtual bool ShouldSerializeDropDownTitleMode()
		{
			// Written only when it differs from Default, which ResetDropDownTitleMode restores.
			return this.DropDownTitleMode != DateTimeTitleMode.Default;
		}

		public virtual void ResetDropDownTitleMode()
		{
			this.DropDownTitleMode = DateTimeTitleMode.Default;
		}

		[XmlAttribute]
        [DefaultValue("{1}")]
		public string DropDownTitleFormat
		{
			get { return DateTimeForm.TitleFormat; }
			set { DateTimeForm.TitleFormat = value; }
		}

        [DefaultValue("")]
        [XmlAttribute]
		public string DropDownCustomFormat
		{
			get { return DateTimeForm.CustomFormat; }
			set { DateTimeForm.CustomFormat = value; }
		}

		[DefaultValue(65)]
		[XmlAttribute]
		public int DropDownButtonWidth
		{
			get { return DateTimeForm.ButtonBar.ButtonWidth; }
			set { DateTimeForm.ButtonBar.ButtonWidth = value; }
		}

		[DefaultValue(DateTimeButtons.Default)]
		[XmlAttribute]
		public DateTimeButtons DropDownButtons
		{
			get { return DateTimeForm.FormButtons; }
			set { DateTimeForm.FormButtons = value; }
		}

		[XmlAttribute]
		public Color DropDownBackColor
		{
			get { return DateTimeForm.BackColor; }
			set { DateTimeForm.BackColor = value; }
		}

		protected virtual bool ShouldSerializeDropDownBackColor()
		{
			return DateTimeForm.ShouldSerializeBackColor();
		}

		[DefaultValue(false)]
		[XmlAttribute]
		public bool EnableMergedDayMonthRoller
		{
			get { return DateTimeForm.EnableMergedDayMonthRoller; }
			set { DateTimeForm.EnableMergedDayMonthRoller = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DropDownTitleText
		{
			get { return DateTimeForm.TitleText; }
		}

		[XmlAttribute]
		public Color RollerForeColor
		{
			get { return DropDownRoller.ForeColor; }
			set { DropDownRoller.ForeColor = value; }
		}

		protected virtual bool ShouldSerializeRollerForeColor()
		{
			return DateTimeForm.ShouldSerializeForeColor();
		}

		[XmlAttribute]
		public Font RollerFont
		{
			get { return DropDownRoller.Font; }
			set { DropDownRoller.Font = value; }
		}

		private bool ShouldSerializeRollerFont()
		{
			return DropDownRoller.ShouldSerializeFont();
		}

		[DefaultValue("FF4169E1")]
    	[XmlAttribute]		
		public Color RollerDefaultValueColor
		{
			get { return DropDownRoller.DefaultValueColor; }
			set { DropDownRoller.DefaultValueColor = value; }
		}

		[DefaultValue("FFFFFF")]
		[XmlAttribute]
		public Color RollerSelectedForeColor
		{
			get { return DropDownRoller.SelectedForeColor; }
			set { DropDownRoller.SelectedForeColor = value; }
		}

		[DefaultValue(5)]
		[XmlAttribute]
		public int MinuteInterval
		{
			get { return DropDownRoller.MinuteInterval; }
			set { DropDownRoller.MinuteInterval = value; }
		}

		[DefaultValue("None")]
		[XmlAttribute]
		public string NoneText
		{
			get
			{
				// ButtonCustom2 is the None button, as OnButtonPressed shows. The getter writes
				// "None" into an empty button text as a side effect and falls back to "None"
				// without a button, but the setter needs the button to exist.
				UIButton none = this.DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom2);
				if (none != null && string.IsNullOrEmpty(none.Text))
					none.Text = "None";
				return none != null ? none.Text : "None";
			}
			set { this.DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom2).Text = value; }
		}

		[XmlAttribute]
		[DefaultValue("Today")]
		public string TodayText
		{
			get
			{
				// The same pattern as NoneText, applied to ButtonCustom1, which is the Today
				// button.
				UIButton today = this.DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom1);
				if (today != null && string.IsNullOrEmpty(today.Text))
					today.Text = "Today";
				return today != null ? today.Text : "Today";
			}
			set { this.DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom1).Text = value; }
		}

		[XmlIgnore]
		[Obsolete("Use property \"DropDownButtons\" instead of \"ShowNone\" ", false)]
		public bool ShowNone
		{
			get { return this.DateTimeForm.ShowNone; }
			set { this.DateTimeForm.ShowNone = value; }
		}

		[XmlAttribute]
		[DefaultValue("None")]
		public string NoneValueText
		{
			get { return this.DateTimeForm.NoneValueText; }
			set { this.DateTimeForm.NoneValueText = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIControl DateTimeLabel
		{
			get 
			{
				// Returns ContentElement as a plain UIControl, which need not be a
				// UIDateTimeLabel.
				UIControl control = this.ContentElement;
				if (control == null)
					return null;
				return control; 
			}
			set { ContentElement = value; }
		}

		[DefaultValue(DateTimePickerFormat.Long)]
		[XmlAttribute]
		public DateTimePickerFormat Format
		{
			get
			{
				return this.m_format;
			}
			set
			{
				if (this.m_format != value)
				{
					DateTimePickerFormat oldValue = this.m_format;
					this.m_format = value;
					this.Invalidate();
					// The form follows only if its format still equalled the picker's old one. For
					// example, picker Long and form Long, then set Short, gives form Short; if the
					// form had been set to Time separately, it stays Time.
					if (this.DateTimeForm != null && oldValue == DateTimeForm.Format)
						DateTimeForm.Format = this.m_format;
				}
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Reading returns the formatted value, not whatever was last written to base.Text.
				return this.ToString();
			}
			set
			{
				base.Text = value;
			}
		}

		[DefaultValue("")]
		[XmlAttribute]
		public string CustomFormat
		{
			get
			{
				return this.m_customFormat;
			}
			set
			{
				// Also runs when the string is unchanged but the format isn't Custom, so
				// reassigning the current string switches the format.
				if (value != this.m_customFormat || this.m_format != DateTimePickerFormat.Custom)
				{
					// For example, "dd/MM" while Long gives Custom, and an empty string while
					// Custom gives Long.
					string oldvalue = this.m_customFormat;
							
					this.m_customFormat = value;

					// set the m_Format to the appropriate value
					if (string.IsNullOrEmpty(this.m_customFormat) && this.m_format ==  DateTimePickerFormat.Custom)
						this.m_format = DateTimePickerFormat.Long;
					else
						this.m_format = DateTimePickerFormat.Custom;

					this.Invalidate();

					if (this.m_format == DateTimePickerFormat.Custom)
					{
						UIDateTimeForm form = this.DateTimeForm;
						// The form's custom format follows only if it still matched the picker's
						// old one, the same rule Format uses.
						if (form != null && string.Compare(oldvalue, form.CustomFormat) == 0)
							form.CustomFormat = this.m_customFormat;
					}
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		public bool IsNone
		{
			get { return this._IsNone; }
			set
			{
				if (this._IsNone != value)
				{
					this._IsNone = value;
					// The label text is refreshed here, because ToString's result depends on
					// IsNone.
					UIControl control = this.DateTimeLabel;
					if (control != null)
						control.Text = ToString();
					this.OnValueChanged();
				}
			}
		}

		[XmlIgnore]
		public DateTime Value
		{
			get { return this._DateTime; }
			set
			{
				if (this._DateTime != value)
				{
					this._DateTime = value;
					// While in the none state, the event is left to the IsNone assignment below.
					// Assigning a new date when none therefore raises ValueChanged once, from
					// IsNone.
					if (!this.IsNone)
						this.OnValueChanged();
					this.Invalidate();
				}
				// Runs even when the date is unchanged, so assigning any value leaves the none
				// state.
				this.IsNone = false;
			}
		}

		[DefaultValue("12/31/2050 00:00:00")]
		[XmlAttribute]
		public DateTime MaxDate
		{
			// The range lives on the form's roller, so both bounds need the drop-down content.
			get { return this.DateTimeForm.DateTimeRoller.MaxDate; }
			set { this.DateTimeForm.DateTimeRoller.MaxDate = value; }
		}

		[DefaultValue("01/01/1900 00:00:00")]
		[XmlAttribute]
		public DateTime MinDate
		{
			get { return this.DateTimeForm.DateTimeRoller.MinDate; }
			set { this.DateTimeForm.DateTimeRoller.MinDate = value; }
		}

		[DefaultValue("Highlight")]
    	[XmlAttribute]		
		public Color SelectedBackColor
		{
			get 
			{
				// Without a UIDateTimeLabel, the getter reports Transparent and the setter ignores
				// the value; the three color properties below work the same way.
				if (!(ContentElement is UIDateTimeLabel))
					return Color.Transparent;
				return ((UIDateTimeLabel)ContentElement).SelectedBackColor;
			}
			set
			{
				if (ContentElement is UIDateTimeLabel)
					((UIDateTimeLabel)ContentElement).SelectedBackColor = value;
			}
		}

		[DefaultValue("HighlightText")]
    	[XmlAttribute]		
		public Color SelectedForeColor
		{
			get
			{
				if (!(ContentElement is UIDateTimeLabel))
					return Color.Transparent;
				return ((UIDateTimeLabel)ContentElement).SelectedForeColor;
			}
			set
			{
				if (ContentElement is UIDateTimeLabel)
					((UIDateTimeLabel)ContentElement).SelectedForeColor = value;
			}
		}

		[DefaultValue("FFFFFF")]
		[XmlAttribute]
		public Color SaturdayColor
		{
			get
			{
				if (!(ContentElement is UIDateTimeLabel))
					return Color.Transparent;
				return ((UIDateTimeLabel)ContentElement).SaturdayColor;
			}
			set
			{
				if (ContentElement is UIDateTimeLabel)
					((UIDateTimeLabel)ContentElement).SaturdayColor = value;
			}
		}

		[DefaultValue("FFFFFF")]
		[XmlAttribute]
		public Color SundayColor
		{
			get
			{
				if (!(ContentElement is UIDateTimeLabel))
					return Color.Transparent;
				return ((UIDateTimeLabel)ContentElement).SundayColor;
			}
			set
			{
				if (ContentElement is UIDateTimeLabel)
					((UIDateTimeLabel)ContentElement).SundayColor = value;
			}
		}

		[DefaultValue("FFFFFF")]
    	[XmlAttribute]		
		public Color RollerSaturdayColor
		{
			get { return this.DateTimeForm.DateTimeRoller.SaturdayColor; }
			set { this.DateTimeForm.DateTimeRoller.SaturdayColor = value; }
		}

		[DefaultValue("FFFFFF")]
		[XmlAttribute]
		public Color RollerSundayColor
		{
			get { return this.DateTimeForm.DateTimeRoller.SundayColor; }
			set { this.DateTimeForm.DateTimeRoller.SundayColor = value; }
		}		
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			get { return this._DateTimeFormat; }
			set 
			{ 
				// Kept locally because ToString uses it for Custom formatting, and also pushed to
				// the form.
				this._DateTimeFormat = value;
				this.DateTimeForm.DateTimeFormatInfo = value;
			}
		}

		/// <summary>
		/// Creates the content element.
		/// </summary>
		protected override UIControl CreateContentElement()
		{
			UIDateTimeLabel dateTimeLabel = new UIDateTimeLabel(this);
			// The layout is built from the arrow element's width, so ArrowElement must exist when
			// this runs.
			dateTimeLabel.Layout = new ElementLayout(0, 0, ArrowElement.Width, 0);
			dateTimeLabel.Text = ToString();
			return dateTimeLabel;
		}

		/// <summary>
		/// Creates the drop down content.
		/// </summary>
		protected override UIControl CreateDropDownContent()
		{
            // The new form starts with the picker's format settings, which is what the Format and
            // CustomFormat setters later compare against.
            UIDateTimeForm form = new UIDateTimeForm
            {
                Format = this.Format,
                CustomFormat = this.CustomFormat
            };
			form.ButtonPressed += new FormButtonPressedHandler(this.OnButtonPressed);
			// A click outside the form closes the drop-down through OnClickOuside.
			form.ClickOuside += new EventHandler(this.OnClickOuside);
				
			return form;
		}

		protected override void OnMouseDownOutsideDropDown(MouseEventArgs e)
		{
			// The call goes to a newly created form rather than DateTimeForm, so handlers attached
			// in CreateDropDownContent are not reached; the close comes from the assignment below.
			UIDateTimeForm dt = new UIDateTimeForm();
			if (dt != null)
				dt.OnClickOuside(EventArgs.Empty);
			this.DroppedDown = false;
		}

		private void OnClickOuside(Object sender, EventArgs e)
		{
			this.DroppedDown = false;
		}

		/// <summary>
		/// Called when the button pressed.
		/// </summary>
		private void OnButtonPressed(Object sender, FormButtonPressedEventArgs e)
		{
			UIDateTimeForm form = this.DateTimeForm;
			if (form == null)
				return;

			// Today and OK both copy form.Value. Buttons with no case leave the picker and the
			// drop-down unchanged.
			switch (e.ButtonsType)
			{
				case FormButtonsType.ButtonCustom2: // none
					this.IsNone = true;
					this.DroppedDown = false;
					break;
				case FormButtonsType.ButtonCancel: // cancel
					// Raised before closing and cleared right after, so only this close skips the
					// copy-back in OnCloseUp.
					this._closeCancelled = true;
					this.DroppedDown = false;
					this._closeCancelled = false;
					break;
				case FormButtonsType.ButtonCustom1: // today
					this.Value = form.Value;
					this.IsNone = false;
					this.DroppedDown = false;
					break;
				case FormButtonsType.ButtonOK: // ok
					this.IsNone = false;
					this.Value = form.Value;
					this.DroppedDown = false;
					break;
			}
		}

		public override string ToString()
		{
			// The none text is read from the form, so ToString also needs the drop-down content.
			if (this.IsNone)
				return this.DateTimeForm.NoneValueText;
			
			switch (this.Format)
			{
				case DateTimePickerFormat.Long:
					return _DateTime.ToLongDateString();
				case DateTimePickerFormat.Short:
					return _DateTime.ToShortDateString();
				case DateTimePickerFormat.Time:
					return _DateTime.ToShortTimeString();
				case DateTimePickerFormat.Custom:
					// Only Custom uses the stored DateTimeFormatInfo; the other cases use the
					// current culture through DateTime's own methods.
					return _DateTime.ToString(this.m_customFormat, this.DateTimeFormatInfo);
			}
			// Reached only for a Format value without a case.
			return string.Empty;
		}

		protected override void OnDropDownStyleChanged()
		{
			// The label gets TransparentMouse only in DropDownList style, and the flag is cleared
			// in the other styles.
			this.ContentElement.SetFlags(ElementInternalFlags.TransparentMouse, this.DropDownStyle == UIComboBoxStyle.DropDownList);
		}
		
		protected override void OnDroppingDown(CancelEventArgs args)
		{
			// setup date time form fields
			UIDateTimeForm dtf = this.DateTimeForm;
			if (dtf != null)
			{
				//initialize the date time form to the appropriate time
				dtf.Value = this.Value;
				// The form gets the none state as well, so reopening a none picker starts in the
				// none state.
				dtf.IsNone = this.IsNone;
				// The form is laid out with Size.Empty first so that DesiredSize is up to date
				// when read.
				dtf.InitializeComponent(Size.Empty);
				dtf.DateTimeRoller.Focus();
				Size prefSize = dtf.DesiredSize;
				// Widens the form to at least the picker's width and keeps its height, for example
				// picker 200 and preferred 150x120 gives 200x120.
				if (prefSize.Width < this.Width)
					dtf.Size = new Size(this.Width, prefSize.Height);
				// The roller is initialized after the final size is set.
				dtf.DateTimeRoller.InitializeComponent();
			}

			UIDateTimeLabel dtl = ContentElement as UIDateTimeLabel;
			if (dtl != null)
			{
				// Any label selection is dropped before the drop-down takes over.
				dtl.CancelSelection();
			}

			base.OnDroppingDown(args);
		}

		protected override void OnCloseUp(EventArgs args)
		{
			UIDateTimeForm dtf = this.DateTimeForm;
			if (dtf != null)
			{
				// The form is closed first, and its final state is read afterwards.
				dtf.CloseUp();
				if (!this._closeCancelled)
				{
					// A none result keeps the previous date. IsNone is assigned after Value
					// because Value's setter clears the none state.
					if (!dtf.IsNone)
						this.Value = dtf.Value;
					this.IsNone = dtf.IsNone;
				}
			}
			// Cleared even when there is no form, so a stale flag can't suppress a later close.
			this._closeCancelled = false;
			base.OnCloseUp(args);
		}

		protected internal override void OnLostFocus()
		{
			UIDateTimeLabel dtl = ContentElement as UIDateTimeLabel;
			if (dtl != null)
			{
				// Losing focus drops any selection in the label, just as opening the drop-down
				// does.
				dtl.CancelSelection();
			}
			base.OnLostFocus();
		}

		protected virtual void OnValueChanged()
		{
			// Nothing happens when no handlers are attached.
			if (this.ValueChanged != null)
				this.ValueChanged.Invoke(this, EventArgs.Empty);
		}
	}
}
