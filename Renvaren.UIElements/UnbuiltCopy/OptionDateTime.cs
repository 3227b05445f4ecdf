/*
 * An option-page element that holds a DateTime, shows it as text in the chosen Format and edits it
 * on a separate UIDateTimeForm. GetForm builds that form once, copies the current value and format
 * into it each time the page opens, and attaches it to the requesting view. OnButtonPressed writes
 * the picked value back through the Value setter and returns the view to its previous page. Value
 * changes raise a cancellable ItemChanging and then ItemChanged, Format and CustomFormat update
 * the form only while it still holds the old setting, and Text and DisplayText both come from
 * ToString.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Class represents element on OptionView that allow to set datetime.
    /// </summary>
    public class OptionDateTime : OptionBasePage
    {
        public OptionDateTime()
            : base(null)
        {
        }
        public OptionDateTime(string title)
            : base(title)
        {
        }
        public OptionDateTime(OptionLabelType type, string title, string subtitle)
            : base(type, title, subtitle)
        {
        }
        #region Dispose
        /// <summary>
        /// This element owns the editing form and disposes it with itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _DateTimeForm != null)
            {
                _DateTimeForm.Dispose();
                _DateTimeForm = null;
            }
            base.Dispose(disposing);
        }
        #endregion
                
        #region Properties
             
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // Text always returns the formatted date; a value that is set goes to the base
                // class and does not change Value.
                return ToString();
            }
            set
            {	
                base.Text = value;
            }
        }	

        internal override string DisplayText
        {
            get
            {
                return this.ToString();
            }
        }
        /// <summary>
        /// OptionDateTime.Value property.
        /// <para>Gets or sets <see cref="DateTime"/> of the element.</para>
        /// </summary>
        [XmlIgnore]
        public DateTime Value 
        {
            get
            {
                return _DateTime;
            }
            set
            {
                if (_DateTime != value)
                {
                    // Handlers see the old and new dates and may cancel the change or replace the
                    // new value, which is cast back to DateTime.
                    UIOptionItemChangingEventArgs e = new UIOptionItemChangingEventArgs(this, _DateTime, value);
                    OnItemChanging(e);
                    if (e.Cancel)
                        return;
                    else
                        value = (DateTime)e.NewValue;
                    _DateTime = value;
                    // Only a real change repaints and raises ItemChanged; setting the same date
                    // does nothing.
                    this.Invalidate();
                    this.OnItemChanged(new UIOptionActionEventArgs(this));
                }
            }
        }
        /// <summary>
        /// OptionDateTime.DateTimeFormatInfo property.
        /// <para>Gets or sets <see cref="DateTimeFormatInfo"/> of the element.</para>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeFormatInfo DateTimeFormatInfo
        {
            get
            {
                return _DateTimeFormat;
            }
            set
            {
                _DateTimeFormat = value; 
                // A form that is already built gets the new format info at once.
                if (DateTimeForm != null)
                    DateTimeForm.DateTimeFormatInfo = value;
            }
        }
        /// <summary>
        /// OptionDateTime.Format property.
        /// <para>Gets or sets <see cref="DateTimePickerFormat"/> of the element.</para>
        /// </summary>
        [XmlAttribute]
        [DefaultValue(DateTimePickerFormat.Long)]
        public DateTimePickerFormat Format 
        {
            get
            {
                return m_format;
            }
            set
            {
                if (m_format != value)
                {
                    DateTimePickerFormat old = m_format;
                    m_format = value;
                    this.Invalidate();
                    UIDateTimeForm form = DateTimeForm;
                    // The form follows the new Format only if it still had the old one, so a form
                    // whose Format differs from the old value keeps its own setting.
                    if (form != null && old == form.Format) // if previously updated
                    {
                        form.Format = m_format;
                    }
                }
            }
        }
        /// <summary>
        /// OptionDateTime.CustomFormat property.
        /// <para>Gets or sets <see cref="string"/> custom format of the element.</para>
        /// </summary>
        [DefaultValue("")]
        [XmlAttribute]
        public string CustomFormat 
        {
            get
            {
                return m_customFormat;
            }
            set
            {	
                // Runs when the pattern changes or Format is not yet Custom. An empty pattern
                // while Custom falls back to Long, and every other case switches to Custom, so
                // setting "" while Long selects Custom with an empty pattern.
                if (value != m_customFormat || m_format != DateTimePickerFormat.Custom)
                {
                    string old = m_customFormat;
                    m_customFormat = value;
                    if (string.IsNullOrEmpty(m_customFormat) && m_format == DateTimePickerFormat.Custom)
                    {
                        m_format = DateTimePickerFormat.Long;
                    }
                    else
                    {
                        m_format = DateTimePickerFormat.Custom;
                    }
                    this.Invalidate();
                    if (m_format == DateTimePickerFormat.Custom)
                    {
                        UIDateTimeForm form = DateTimeForm;
                        // As with Format, the form takes the new pattern only if it still held the
                        // old one.
                        if (form != null && string.Compare(old, form.CustomFormat) == 0) // if previously updated
                        {
                            form.CustomFormat = m_customFormat;
                        }
                    }
                }
            }
        }

        #region custom
        public override string ToString()
        {
            // Long, Short and Time use the current culture's patterns; only Custom uses
            // m_customFormat with the DateTimeFormatInfo property, and an empty pattern there
            // yields the general "G" form.
            switch(Format)
            {
                case DateTimePickerFormat.Long:
                    return _DateTime.ToLongDateString();
                case DateTimePickerFormat.Short:
                    return _DateTime.ToShortDateString();
                case DateTimePickerFormat.Time:
                    return _DateTime.ToShortTimeString();
                case DateTimePickerFormat.Custom:
                    return _DateTime.ToString(m_customFormat, DateTimeFormatInfo);
            }
            // Reached only for a Format value outside the four handled ones.
            return string.Empty;
        }
        #endregion
        #endregion

        #region Private methods

        private UIDateTimeForm DateTimeForm
        {
            get
            {
                return _DateTimeForm;
            }
        }
        #endregion
        #region Internal methods
        /// <summary>
        /// Returns form for OptionDateTime
        /// </summary>
        /// <param name="view">OptionView</param>
        /// <returns></returns>
        protected internal override UIBaseForm GetForm(UIOptionView view)
        {
            // The form is created once and reused, and the ButtonPressed handler is attached only
            // here, so it is never added twice.
            if (_DateTimeForm == null)
            {
                _DateTimeForm = new UIDateTimeForm();
                _DateTimeForm.Visible = false;
                _DateTimeForm.Format = Format; 
                _DateTimeForm.CustomFormat = CustomFormat;
                _DateTimeForm.FormButtons = DateTimeButtons.Buttons_OKTodayCancel;
                _DateTimeForm.ButtonPressed += new FormButtonPressedHandler(OnButtonPressed);
            }
            // The stored Value is copied each time the page opens, so the form starts from it and
            // not from the last date picked.
            _DateTimeForm.Value = Value;
            // The container is reset only when a different view asks, and the view is kept for
            // OnButtonPressed.
            if (m_optionView != view)
            {
                m_optionView = view;
                _DateTimeForm.SetContainer(view.ElementContainer, null);
            }
            // The layout is redone on every call to fit the view's current size.
            _DateTimeForm.InitializeComponent(view.Size);
            return _DateTimeForm;
        }

        #endregion

        #region Members
        /// <summary>
        /// Defaults to the moment the element is constructed.
        /// </summary>
        DateTime _DateTime = DateTime.Now;
        DateTimeFormatInfo _DateTimeFormat = DateTimeFormatInfo.CurrentInfo;
        string m_customFormat = string.Empty;
        DateTimePickerFormat m_format = DateTimePickerFormat.Long;
		
        UIDateTimeForm _DateTimeForm = null;
        /// <summary>
        /// Null until GetForm runs; OnButtonPressed uses it to leave the page.
        /// </summary>
        UIOptionView m_optionView;
        #endregion

        private void OnButtonPressed(object sender, FormButtonPressedEventArgs e)
        {
            switch (e.ButtonsType)
            {
                // Cancel leaves Value untouched and only returns to the previous page.
                case FormButtonsType.ButtonCancel:
                    m_optionView.BackToPreviousPage();
                    break;
                case FormButtonsType.ButtonOK:
                // OK and both custom buttons commit through the Value setter, where ItemChanging
                // handlers may still cancel or change the date, and the page is left either way;
                // other button types are ignored here.
                case FormButtonsType.ButtonCustom1:
                case FormButtonsType.ButtonCustom2:
                    Value = _DateTimeForm.Value;
                    m_optionView.BackToPreviousPage();
                    break;
            }
        }
    }
}
