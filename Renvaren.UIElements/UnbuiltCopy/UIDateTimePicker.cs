/*
 * A combo-box-style date and time picker that keeps its own date, None flag and display format,
 * shows them as text in a label content element, and edits them in a drop-down UIDateTimeForm with
 * a roller and a button bar. Most drop-down settings are pass-through properties that read or
 * write that form or its roller, so they need DateTimeForm to return a form. Opening the drop-down
 * copies Value and IsNone into the form, and closing copies them back unless Cancel was pressed,
 * which the _closeCancelled flag records only while the close runs. Form buttons set Value or
 * IsNone and close the drop-down. Subscribers hear of changes through ValueChanged, which
 * OnValueChanged raises from the Value, IsNone and DateTimeForm setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace Renvaren.UIElements
{
  public class UIDateTimePicker : UIBaseComboBox, IDateTimeElement
  {
    /// <summary>
    /// Holds the ValueChanged subscribers; the add and remove accessors below are Synchronized, so
    /// each combine or remove runs under a lock on this instance.
    /// </summary>
    private System.EventHandler ev;
    public UIDateTimePicker()
    {
      DropDownStyle = UIComboBoxStyle.DropDown;
    }
    /// <summary>
    /// Returns true only when the style differs from the one the constructor sets, so the designer
    /// does not write out the default style.
    /// </summary>
    protected override bool ShouldSerializeDropDownStyle()
    {
      return DropDownStyle != UIComboBoxStyle.DropDown;
    }
    public event System.EventHandler ValueChanged
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        ev += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        ev -= value;
      }
    }
    /// <summary>
    /// Does nothing unless the content element is a UIDateTimeLabel.
    /// </summary>
    public void GoToEditMode()
    {
      if (ContentElement is UIDateTimeLabel)
      {
        (ContentElement as UIDateTimeLabel).GoToEditMode();
      }
    }
    #region Dropdown form
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UIDateTimeForm DateTimeForm
    {
      get
      {
        // Yields null both when there is no drop-down content and when the content is some other
        // control type.
        if (DropDownContent != null && DropDownContent is UIDateTimeForm)
          return DropDownContent as UIDateTimeForm;
        return null;
      }
      set
      {
        // Swapping in a different form raises ValueChanged even though the picker's date is
        // unchanged.
        if (DropDownContent != value)
        {
          DropDownContent = value;
          OnValueChanged();
        }
      }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UIDateTimeRoller DropDownRoller
    {
      // Throws if DateTimeForm is null; every Roller* and DropDown* pass-through below depends on
      // this in the same way.
      get { return DateTimeForm.DateTimeRoller; }
    }
    [XmlAttribute]
    public DateTimeTitleMode DropDownTitleMode
    {
      get { return DateTimeForm.TitleMode; }
      set { DateTimeForm.TitleMode = value; }
    }

    /// <summary>
    /// Lets the designer skip writing the mode while it equals Default, and ResetDropDownTitleMode
    /// returns it to that value.
    /// </summary>
    protected virtual bool ShouldSerializeDropDownTitleMode()
    {
      return DropDownTitleMode != DateTimeTitleMode.Default;
    }
    public virtual void ResetDropDownTitleMode()
    {
      DropDownTitleMode = DateTimeTitleMode.Default;
    }
    [DefaultValue("{1}")]
    [XmlAttribute]
    public string DropDownTitleFormat
    {
      get { return DateTimeForm.TitleFormat; }
      set { DateTimeForm.TitleFormat = value; }
    }
    [XmlAttribute]
    [DefaultValue("")]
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
    [XmlAttribute]
    [DefaultValue(false)]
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
    [XmlAttribute]
    [DefaultValue("FF4169E1")]
    public Color RollerDefaultValueColor
    {
      get { return DropDownRoller.DefaultValueColor; }
      set { DropDownRoller.DefaultValueColor = value; }
    }
    [XmlAttribute]
    [DefaultValue("FFFFFF")]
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
        // ButtonCustom2 acts as the None button, since OnButtonPressed sets IsNone when it is
        // pressed. Reading this property writes "None" into a button whose text is empty. If there
        // is no button, "None" is returned and nothing is stored.
        UIButton btn = DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom2);

        if (btn != null && string.IsNullOrEmpty(btn.Text)) btn.Text = "None";

        return btn != null ? btn.Text : "None";
      }
      set
      {
        // Unlike the getter, this assumes the button exists.
        DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom2).Text = value;
      }
    }
    [XmlAttribute]
    [DefaultValue("Today")]
    public string TodayText
    {
      get
      {
        // ButtonCustom1 acts as the Today button. It has the same empty-text fallback as NoneText,
        // here with "Today".
        UIButton btn = DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom1);

        if (btn != null && string.IsNullOrEmpty(btn.Text)) btn.Text = "Today";

        return btn != null ? btn.Text : "Today";
      }
      set
      {
        DateTimeForm.ButtonBar.Button(FormButtonsType.ButtonCustom1).Text = value;
      }
    }
    [XmlIgnore, Obsolete("Use property \"DropDownButtons\" instead of \"ShowNone\" ")]
    public bool ShowNone
    {
      get { return DateTimeForm.ShowNone; }
      set { DateTimeForm.ShowNone = value; }
    }
    [DefaultValue("None")]
    [XmlAttribute]
    public string NoneValueText
    {
      get { return DateTimeForm.NoneValueText; }
      set { DateTimeForm.NoneValueText = value; }
    }
    #endregion
    #region UIDateTimePicker
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UIControl DateTimeLabel
    {
      get
      {
        UIControl content = ContentElement;
        return content == null ? null : content as UIControl;
      }
      set { ContentElement = value; }
    }
    [XmlAttribute]
    [DefaultValue(DateTimePickerFormat.Long)]
    public DateTimePickerFormat Format
    {
      get { return m_format; }
      set
      {
        // The form follows the new format only if its own format still matched the old one. For
        // example, picker Long and form Long, set to Short: both become Short. If the form had
        // been set to Time on its own, it keeps Time.
        if (m_format != value)
        {
          DateTimePickerFormat oldFormat = m_format;
          m_format = value;
          Invalidate();
          UIDateTimeForm dateTimeForm = DateTimeForm;
          if (dateTimeForm != null && oldFormat == dateTimeForm.Format) dateTimeForm.Format = m_format;
        }
      }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [XmlIgnore]
    public override string Text
    {
      // Reads come from ToString, not from the stored base text, so a value written through the
      // setter is not read back here.
      get { return ToString(); }
      set { base.Text = value; }
    }
    [XmlAttribute]
    [DefaultValue("")]
    public string CustomFormat
    {
      get { return m_customFormat; }
      set
      {
        // Runs when the text changes or when Format is not yet Custom. Example: with Format Long,
        // assigning "dd/MM" switches Format to Custom. Clearing it while Custom falls back to
        // Long. m_format is written directly, so the Format setter's sync to the form does not run
        // here.
        if (value != m_customFormat || m_format != DateTimePickerFormat.Custom)
        {
          string oldFormat = m_customFormat;
          m_customFormat = value;
          if (string.IsNullOrEmpty(m_customFormat) && m_format == DateTimePickerFormat.Custom)
            m_format = DateTimePickerFormat.Long;
          else
            m_format = DateTimePickerFormat.Custom;

          Invalidate();



          if (m_format == DateTimePickerFormat.Custom)
          {
            UIDateTimeForm dateTimeForm = DateTimeForm;
            // Passes the new pattern on only if the form still had the picker's old pattern;
            // string.Compare returns 0 for equal strings, including two nulls.
            if (dateTimeForm != null && string.Compare(oldFormat, dateTimeForm.CustomFormat) == 0) dateTimeForm.CustomFormat = m_customFormat;
          }
        }
      }
    }
    [XmlAttribute]
    [DefaultValue(false)]
    public bool IsNone
    {
      get { return _IsNone; }
      set
      {
        if (_IsNone != value)
        {
          _IsNone = value;
          // Refreshes the label text before notifying, so handlers see the updated display.
          UIControl lbl = DateTimeLabel;
          if (lbl != null) lbl.Text = ToString();
          OnValueChanged();
        }
      }
    }
    [XmlIgnore]
    public DateTime Value
    {
      get { return _DateTime; }
      set
      {
        // Example: while IsNone is true, assigning a new date skips the notification here. The
        // IsNone = false below then clears None and raises ValueChanged once. Assigning the same
        // date raises nothing but still clears None.
        if (_DateTime != value)
        {
          _DateTime = value;
          if (!IsNone) OnValueChanged();

          Invalidate();
        }
        IsNone = false;
      }
    }
    [DefaultValue("12/31/2050 00:00:00")]
    [XmlAttribute]
    public DateTime MaxDate
    {
      get { return DateTimeForm.DateTimeRoller.MaxDate; }
      set { DateTimeForm.DateTimeRoller.MaxDate = value; }
    }
    [DefaultValue("01/01/1900 00:00:00")]
    [XmlAttribute]
    public DateTime MinDate
    {
      get { return DateTimeForm.DateTimeRoller.MinDate; }
      set { DateTimeForm.DateTimeRoller.MinDate = value; }
    }
    [DefaultValue("Highlight")]
    [XmlAttribute]
    public Color SelectedBackColor
    {
      // These four label colours read as Transparent and ignore writes when the content element is
      // not a UIDateTimeLabel.
      get { return ContentElement is UIDateTimeLabel ? (ContentElement as UIDateTimeLabel).SelectedBackColor : Color.Transparent; }
      set { if (ContentElement is UIDateTimeLabel) (ContentElement as UIDateTimeLabel).SelectedBackColor = value; }
    }
    [DefaultValue("HighlightText")]
    [XmlAttribute]
    public Color SelectedForeColor
    {
      get { return ContentElement is UIDateTimeLabel ? (ContentElement as UIDateTimeLabel).SelectedForeColor : Color.Transparent; }
      set { if (ContentElement is UIDateTimeLabel) (ContentElement as UIDateTimeLabel).SelectedForeColor = value; }
    }
    [XmlAttribute]
    [DefaultValue("FFFFFF")]
    public Color SaturdayColor
    {
      get { return ContentElement is UIDateTimeLabel ? (ContentElement as UIDateTimeLabel).SaturdayColor : Color.Transparent; }
      set { if (ContentElement is UIDateTimeLabel) (ContentElement as UIDateTimeLabel).SaturdayColor = value; }
    }
    [XmlAttribute]
    [DefaultValue("FFFFFF")]
    public Color SundayColor
    {
      get { return ContentElement is UIDateTimeLabel ? (ContentElement as UIDateTimeLabel).SundayColor : Color.Transparent; }
      set { if (ContentElement is UIDateTimeLabel) (ContentElement as UIDateTimeLabel).SundayColor = value; }
    }
    [XmlAttribute]
    [DefaultValue("FFFFFF")]
    public Color RollerSaturdayColor
    {
      get { return DateTimeForm.DateTimeRoller.SaturdayColor; }
      set { DateTimeForm.DateTimeRoller.SaturdayColor = value; }
    }
    [XmlAttribute]
    [DefaultValue("FFFFFF")]
    public Color RollerSundayColor
    {
      get { return DateTimeForm.DateTimeRoller.SundayColor; }
      set { DateTimeForm.DateTimeRoller.SundayColor = value; }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTimeFormatInfo DateTimeFormatInfo
    {
      get { return _DateTimeFormat; }
      set
      {
        // This format info supplies the culture names for Custom formatting in ToString and is
        // also pushed to the form, so the form must exist.
        _DateTimeFormat = value;
        DateTimeForm.DateTimeFormatInfo = value;
      }
    }
    #endregion
    #region Protected
    protected override UIControl CreateContentElement()
    {
      // The label takes its first text from ToString, so it shows the current date in the current
      // format.
      var ob = new UIDateTimeLabel(this)
      {
        Layout = new ElementLayout(0, 0, ArrowElement.Width, 0),
        Text = ToString()
      };
      return ob;
    }

    protected override UIControl CreateDropDownContent()
    {
      // The form starts with the picker's formats, so the "still matches" checks in the Format and
      // CustomFormat setters hold at first. Its button and click-outside events are wired to close
      // the drop-down.
      UIDateTimeForm item = new UIDateTimeForm()
      {
        Format = Format,
        CustomFormat = CustomFormat
      };
      item.ButtonPressed += OnButtonPressed;
      item.ClickOuside += OnClickOuside;
      return item;
    }
    /// <summary>
    /// A mouse press outside the open drop-down closes it.
    /// </summary>
    protected override void OnMouseDownOutsideDropDown(MouseEventArgs e)
    {
      UIDateTimeForm dt = new UIDateTimeForm();
      if (dt != null) dt.OnClickOuside(EventArgs.Empty);
      DroppedDown = false;
    }
    private void OnClickOuside(object sender, EventArgs e)
    {
      DroppedDown = false;
    }
    private void OnButtonPressed(object sender, FormButtonPressedEventArgs e)
    {
      UIDateTimeForm dt = DateTimeForm;
      if (dt == null) return;
      switch (e.ButtonsType)
      {
        default:
          // Other buttons leave the picker and the drop-down untouched.
          return;
        case FormButtonsType.ButtonCustom2:
          IsNone = true;
          DroppedDown = false;
          break;
        case FormButtonsType.ButtonCancel:
          // The flag is raised only while closing so OnCloseUp skips copying the form's values
          // back, then cleared so a later close copies again.
          _closeCancelled = true;
          DroppedDown = false;
          _closeCancelled = false;
          break;
        case FormButtonsType.ButtonCustom1:
          // Setting Value first means a picker that was None raises ValueChanged once, through the
          // IsNone reset. The OK order below raises twice in that case: once for IsNone, then once
          // for the date.
          Value = dt.Value;
          IsNone = false;
          DroppedDown = false;
          break;
        case FormButtonsType.ButtonOK:
          IsNone = false;
          Value = dt.Value;
          DroppedDown = false;
          break;
      }
    }
    public override string ToString()
    {
      // None is shown with the form's NoneValueText, so this also needs the form to exist.
      if (IsNone)
        return DateTimeForm.NoneValueText;

      switch (Format)
      {
        case DateTimePickerFormat.Long:
          return _DateTime.ToLongDateString();
        case DateTimePickerFormat.Short:
          return _DateTime.ToShortDateString();
        case DateTimePickerFormat.Time:
          return _DateTime.ToShortTimeString();
        case DateTimePickerFormat.Custom:
          // Only Custom uses the picker's DateTimeFormatInfo. The other cases use the current
          // culture via DateTime's own methods.
          return _DateTime.ToString(m_customFormat, DateTimeFormatInfo);
        default:
          return string.Empty;
      }
    }
    protected override void OnDropDownStyleChanged()
    {
      if (DropDownStyle == UIComboBoxStyle.DropDownList)
        ContentElement.SetFlags(ElementInternalFlags.TransparentMouse);
      else
        ContentElement.ResetFlags(ElementInternalFlags.TransparentMouse);
    }
    protected override void OnDroppingDown(CancelEventArgs args)
    {
      UIDateTimeForm dt = DateTimeForm;
      if (dt != null)
      {
        // Loads the picker's state into the form before base opens it. The form is then laid out
        // from an empty size so DesiredSize can be read.
        dt.Value = Value;
        dt.IsNone = IsNone;
        dt.InitializeComponent(Size.Empty);
        dt.DateTimeRoller.Focus();
        Size preferedSize = dt.DesiredSize;
        // Widens the form to the picker's width and keeps its height. Example: picker 200 wide,
        // desired 150x180, so the form becomes 200x180. A desired width of 250 is left as it is.
        if (preferedSize.Width < Width) dt.Size = new Size(Width, preferedSize.Height);
        dt.DateTimeRoller.InitializeComponent();
      }

      // Clears any text selection in the label while the drop-down is open.
      if (ContentElement is UIDateTimeLabel)
        (ContentElement as UIDateTimeLabel).CancelSelection();

      base.OnDroppingDown(args);
    }
    /// <summary>
    /// CloseUp runs on the form first so its Value and IsNone are final before they are copied. The
    /// date is taken only when the form is not None. Nothing is copied when Cancel closed it.
    /// </summary>
    protected override void OnCloseUp(EventArgs args)
    {
      UIDateTimeForm dt = DateTimeForm;
      if (dt != null)
      {
        dt.CloseUp();
        if (!_closeCancelled)
        {
          // Value is assigned before IsNone because the Value setter clears None. The following
          // line then restores the form's None state.
          if (!dt.IsNone)
            Value = dt.Value;
          IsNone = dt.IsNone;
        }
      }
      // Reset on every close, even without a form, so a Cancel can never affect the next close.
      _closeCancelled = false;
      base.OnCloseUp(args);
    }

    protected internal override void OnLostFocus()
    {
      if (ContentElement is UIDateTimeLabel)
        (ContentElement as UIDateTimeLabel).CancelSelection();
      base.OnLostFocus();
    }
    /// <summary>
    /// Virtual, so subclasses can react to changes; subscribers always receive EventArgs.Empty.
    /// </summary>
    protected virtual void OnValueChanged()
    {
      if (ev != null) ev(this, EventArgs.Empty);
    }

    #endregion
    #region private variables
    private bool _IsNone;
    private bool _closeCancelled;
    /// <summary>
    /// The date starts as the local time at construction, not as a fixed date.
    /// </summary>
    private DateTime _DateTime = DateTime.Now;
    /// <summary>
    /// Captured from the current culture at construction; later culture changes need an explicit
    /// assignment.
    /// </summary>
    private DateTimeFormatInfo _DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;

    /// <summary>
    /// Starts as Long, matching the DefaultValue declared on Format.
    /// </summary>
    private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
    private string m_customFormat = string.Empty;
    #endregion
  }
}
