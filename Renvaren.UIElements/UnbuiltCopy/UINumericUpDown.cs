/*
 * Provides a numeric spin control built from one text box and two spin buttons, all kept in a
 * three-slot TemplateList. A value from the Value property, a spin button or a typed entry is
 * clamped to Minimum..Maximum in SetValidatedValue. UpdateText then formats it back into the text
 * box, while ParseText reads typed text back into Value. Setting m_plusButtonRect.X to
 * InvalidPosition marks the layout stale; the next ContentRectangle read calls PositionControls,
 * and the painting code places the templates in the computed rectangles. While focused, the text
 * box shows only the bare number format; otherwise it shows Text, which also applies FormatString.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Globalization;
	using Renvaren.UIElements.Internals;
	using Renvaren.UIElements.Themes;

	/// <summary>
	/// Represents a control with text enhanced by plus and minus buttons.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <b>UINumericUpDown</b> combines <b>UISpinButton</b> and UITextBox controls. To display value in date time format use
	/// <b>UIDateTimeUpDown</b>.
	/// </para>
	/// <para>
	/// When the up or down arrow is clicked on the <b>UINumericUpDown</b> control, the <b>ValueChanged</b> event is raised.
	/// </para>
	/// </remarks>
	/// <title>UINumericUpDown</title>
	/// <icon src="../code/images/UINumericUpDown.GIF"/>
	///<metadata value="1"/>
	///<metadata value="viewButtons"/>
	///<metadata value="viewComboLangC#"/>
	///<metadata value="viewComboLangNET"/>
	///<metadata value="viewComboLangVB"/>
	public class UINumericUpDown : UIControl
	{
		/// <summary>
		/// Sentinel stored in m_plusButtonRect.X to mark the button and text box rectangles as
		/// stale; ContentRectangle checks only that field before recomputing the layout.
		/// </summary>
		private const int InvalidPosition = int.MinValue;

		/// <summary>
		/// Created on the first paint that draws inner lines, recolored on each later paint, and
		/// disposed in Dispose.
		/// </summary>
		private System.Drawing.SolidBrush m_innerLinesBrush = null;
		private UITextBox m_textBox;
		private UpDownAlignment m_upDownAlign;
		private UpDownStyle m_upDownStyle;
		/// <summary>
		/// Holds the minus button, plus button and text box in the slots given by the Template
		/// enum.
		/// </summary>
		private TemplateList m_templates = new TemplateList(3);
		#region Common properties
		/// <summary>
		/// Negative means no fixed number of decimals, so UpdateFormat uses plain "{0}" or the
		/// grouped pattern with up to ten optional decimals.
		/// </summary>
		private int m_decimalPlaces;
		private bool m_thousandsSeparator;
		/// <summary>
		/// Format for the bare number, rebuilt by UpdateFormat; the text box shows it while
		/// focused.
		/// </summary>
		private string m_format;
		/// <summary>
		/// User format applied by Text and by size measurement; an empty string means
		/// m_formatStringDefault is used instead.
		/// </summary>
		private string m_formatString;
		/// <summary>
		/// Starts as "{0}"; UpdateFormat replaces its first "{...}" block with m_format.
		/// </summary>
		private string m_formatStringDefault;
		private bool m_hexadecimal;
		private bool m_readOnly;
		/// <summary>
		/// Width in pixels of each spin button band; ScaleElement scales it and
		/// ShouldSerializeUpDownWidth compares it with the DPI-scaled 12.
		/// </summary>
		private int m_upDownWidth = 12;
		private int m_innerLinesThickness = 1;

		/// <summary>
		/// Records whether the last text box focus loss also left this control unfocused, so
		/// OnTextBoxGotFocus raises the control's got-focus only after a real loss.
		/// </summary>
		private bool m_focusLost = true;
		#endregion

		#region NumericProperties
		private decimal m_value;
		private decimal m_increment;
		private decimal m_maximum;
		private decimal m_minimum;
		#endregion


		#region TimeProperties
		private bool m_allowNoneValue;
		private string m_noneText;
		/// <summary>
		/// When true, Text and the text box show m_noneText instead of the number; the setters keep
		/// it false while m_allowNoneValue is false.
		/// </summary>
		private bool m_noneValue;
		/// <summary>
		/// When true, every focused text change is parsed into Value at once through UpdateValue.
		/// </summary>
		private bool m_autoUpdateValue;
		private bool m_autoSelectOnPlusMinus;
		/// <summary>
		/// When true, a focused edit that OutOfRange rejects is replaced by m_oldValue.
		/// </summary>
		private bool m_autoCorrectValue;

		#endregion

		/// <summary>
		/// Set only during UpdateValue so that parsing typed text does not rewrite the text the
		/// user is still editing.
		/// </summary>
		private bool m_disableUpdateText;
		/// <summary>
		/// Last focused text that passed the range check, used to undo a rejected edit.
		/// </summary>
		private string m_oldValue;
		/// <summary>
		/// Selection cache used while no text box exists; UpdateText reapplies it after each
		/// reformat when AutoSelectOnPlusMinus is on.
		/// </summary>
		private int m_SelectionLength;
		private int m_SelectionStart;
		/// <summary>
		/// Rectangles relative to the content area, filled by PositionControls and used for
		/// painting and mouse hit tests.
		/// </summary>
		private Rectangle m_plusButtonRect;
		private Rectangle m_minusButtonRect;
		private Rectangle m_textBoxRect;

		/// <summary>
		/// Indexes into m_templates; Count matches the capacity passed to the TemplateList
		/// constructor.
		/// </summary>
		private enum Template
		{
			MinusButton = 0,
			PlusButton = 1,
			TextBox = 2,
			Count = 3
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UINumericUpDown"/> class. 
		/// </summary>
		public UINumericUpDown()
		{
			SetFlags(ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds);
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
			m_decimalPlaces = -1;
			m_thousandsSeparator = false;
			m_format = "{0}";
			m_formatString = "";
			m_formatStringDefault = "{0}";
			m_hexadecimal = false;

			m_autoSelectOnPlusMinus = true;


			m_value = 0;
			m_increment = 1;
			m_maximum = 100;
			m_minimum = 0;

			m_allowNoneValue = false;
			m_noneText = "None";
			m_noneValue = false;
			m_autoUpdateValue = false;

			// Forces PositionControls to run on the first ContentRectangle read.
			m_plusButtonRect.X = InvalidPosition;

			m_SelectionStart = 0;
			// The default Maximum of 100 gives a length of 3, so the initial selection covers the
			// widest default value.
			m_SelectionLength = m_maximum.ToString().Length;

			m_disableUpdateText = false;

			// The text box is built here so that the formatted initial value "0" is in place at
			// once.
			CreateTextBox();
		}

		/// <summary>
		/// Detaches every handler this control attached to its templates before the base disposes
		/// them, and skips this when the template list is already disposed; references are cleared
		/// even when called from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!m_templates.IsDisposed)
				{
					UISpinButton spinButton;

					if ((spinButton = m_templates[(int)Template.PlusButton] as UISpinButton) != null)
					{
						spinButton.SpinChanged -= OnPlusButtonSpinChanged;
						spinButton.Invalidated -= this.OnTemplateInvalidated;
						spinButton.MouseMove -= this.OnTemplateMouseMove;
						spinButton.MouseUp -= this.OnTemplateMouseUp;
						spinButton.Click -= this.OnTemplateClick;
					}

					if ((spinButton = m_templates[(int)Template.MinusButton] as UISpinButton) != null)
					{
						spinButton.SpinChanged -= OnMinusButtonSpinChanged;
						spinButton.Invalidated -= this.OnTemplateInvalidated;
						spinButton.MouseMove -= this.OnTemplateMouseMove;
						spinButton.MouseUp -= this.OnTemplateMouseUp;
						spinButton.Click -= this.OnTemplateClick;
					}

					UITextBox textBox;
					if ((textBox = m_templates[(int)Template.TextBox] as UITextBox) != null)
					{
						textBox.MouseMove -= this.OnTemplateMouseMove;
						textBox.MouseUp -= this.OnTemplateMouseUp;
						textBox.Click -= this.OnTemplateClick;
						textBox.KeyDown -= this.OnTextBoxKeyDown;
						textBox.KeyPress -= this.OnTextBoxKeyPress;
						textBox.KeyUp -= this.OnTextBoxKeyUp;
						textBox.GotFocus -= this.OnTextBoxGotFocus;
						textBox.LostFocus -= this.OnTextBoxLostFocus;
						textBox.TextChanged -= this.OnTextBoxTextChanged;
						textBox.Invalidated -= this.OnTemplateInvalidated;
					}
				}

				if (m_innerLinesBrush != null)
					m_innerLinesBrush.Dispose();
			}

			m_textBox = null;
			m_innerLinesBrush = null;
			base.Dispose(disposing);
		}

		internal override TemplateList Templates
		{
			get { return m_templates; }
		}

		/// <summary>
		/// Reading PlusButton and MinusButton here creates the buttons if they do not exist yet, so
		/// all three templates are always scaled.
		/// </summary>
		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			PlusButton.Scale(includedFactor, excludedFactor);
			MinusButton.Scale(includedFactor, excludedFactor);
			TextBox.Scale(includedFactor, excludedFactor);
		}

		/// <summary>
		/// Scales the band width and line thickness by the horizontal factor, truncating; for
		/// example, width 12 at factor 1.25 becomes 15, and thickness 1 at 1.5 stays 1. Forwarding
		/// of template invalidations is suspended while the setters run.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{

			if (specified != BoundsSpecified.None)
			{
				m_templates.SuspendTemplateInvalidate = true;
				UpDownWidth = (int)(m_upDownWidth * factor.Width);
				UpDownBorderThickness = (int)(m_innerLinesThickness * factor.Width);
				m_plusButtonRect.X = InvalidPosition;
				m_templates.SuspendTemplateInvalidate = false;
			}

			base.ScaleElement(factor, specified);
		}

		#region Templates

		/// <summary>
		/// Builds a spin button that never takes focus and forwards its mouse events; the
		/// PlusButton and MinusButton getters add the arrow adornment and the spin handler.
		/// </summary>
		protected virtual UISpinButton CreateSpinButton()
		{
			UISpinButton spinButton = new UISpinButton();
			spinButton.IsFocusable = false;
			spinButton.RegisterAsTemplate(this);
			spinButton.MouseMove += this.OnTemplateMouseMove;
			spinButton.MouseUp += this.OnTemplateMouseUp;
			spinButton.Click += this.OnTemplateClick;
			return spinButton;
		}

		/// <summary>
		/// Re-raises template mouse events with this control as source, so handlers attached to the
		/// control also see clicks and moves on its parts.
		/// </summary>
		private void OnTemplateClick(object sender, UIMouseEventArgs e)
		{
			OnClick(new UIMouseEventArgs(this, e));
		}

		private void OnTemplateMouseMove(object sender, UIMouseEventArgs e)
		{
			OnMouseMove(new UIMouseEventArgs(this, e));
		}

		private void OnTemplateMouseUp(object sender, UIMouseEventArgs e)
		{
			OnMouseUp(new UIMouseEventArgs(this, e));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton PlusButton
		{
			// Created lazily on first access, wired so each spin tick calls IncDecValue upward,
			// and marks the layout stale so the button gets a rectangle.
			get
			{
				UISpinButton button = m_templates[(int)Template.PlusButton] as UISpinButton;
				if (button == null)
				{
					button = CreateSpinButton();
					button.DefaultAdornmentType = AdornmentType.UpArrow;
					button.AdornmentType = AdornmentType.UpArrow;
					button.Invalidated += this.OnTemplateInvalidated;
					button.SpinChanged += OnPlusButtonSpinChanged;
					m_templates[(int)Template.PlusButton] = button;
					m_plusButtonRect.X = InvalidPosition;
				}
				return button;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton MinusButton
		{
			// Created lazily like PlusButton, with its spin ticks calling IncDecValue downward.
			get
			{
				UISpinButton button = m_templates[(int)Template.MinusButton] as UISpinButton;
				if (button == null)
				{
					button = CreateSpinButton();
					button.DefaultAdornmentType = AdornmentType.DownArrow;
					button.AdornmentType = AdornmentType.DownArrow;
					button.Invalidated += this.OnTemplateInvalidated;
					button.SpinChanged += OnMinusButtonSpinChanged;
					m_templates[(int)Template.MinusButton] = button;
					m_minusButtonRect.X = InvalidPosition;
				}
				return button;
			}
		}

		/// <summary>
		/// Thickness of the lines drawn between the text box and the buttons; a change marks the
		/// layout and auto size stale.
		/// </summary>
		[XmlAttribute]
		public int UpDownBorderThickness
		{
			get { return m_innerLinesThickness; }
			set
			{
				if (m_innerLinesThickness != value)
				{
					m_innerLinesThickness = value;
					m_plusButtonRect.X = InvalidPosition;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Serialized only when it differs from the DPI-scaled default of 1.
		/// </summary>
		protected bool ShouldSerializeUpDownBorderThickness()
		{
			return m_innerLinesThickness != Constants.DPIScaleX(1);
		}

		/// <summary>
		/// Builds the text box with a transparent background, the control's text appearance and no
		/// padding, and copies the current alignment, enabled state, read-only state and text. Its
		/// key, focus and text events drive editing, and its invalidations repaint this control.
		/// </summary>
		private UITextBox CreateTextBox()
		{
			if (m_textBox == null)
			{
				m_textBox = new UITextBox();
				m_textBox.SetTransparentBackground();
				m_textBox.UseParentsTextAppearance();
				m_textBox.TextSelectionMode = UITextBoxSelectionMode.Always;
				m_textBox.TextAlignment = this.TextAlignment;
				m_textBox.Text = Text;
				m_textBox.Enabled = Enabled;
				m_textBox.ReadOnly = ReadOnly;
				m_textBox.Padding = new Thickness(0);
				m_textBox.KeyDown += this.OnTextBoxKeyDown;
				m_textBox.KeyPress += this.OnTextBoxKeyPress;
				m_textBox.KeyUp += this.OnTextBoxKeyUp;
				m_textBox.GotFocus += this.OnTextBoxGotFocus;
				m_textBox.LostFocus += this.OnTextBoxLostFocus;
				m_textBox.TextChanged += this.OnTextBoxTextChanged;
				m_textBox.Invalidated += this.OnTemplateInvalidated;
				m_textBox.MouseMove += this.OnTemplateMouseMove;
				m_textBox.MouseUp += this.OnTemplateMouseUp;
				m_textBox.Click += this.OnTemplateClick;
				m_textBox.RegisterAsTemplate(this);
				m_templates[(int)Template.TextBox] = m_textBox;
			}
			return m_textBox;
		}

		private UITextBox TextBox
		{
			get
			{
				if (m_textBox == null)
					return CreateTextBox();
				return m_textBox;
			}
		}
		#endregion

		#region Common use properties
		[DefaultValue(-1), XmlAttribute]
		public int DecimalPlaces
		{
			get
			{
				return m_decimalPlaces;
			}

			// A positive count widens the cached selection by the separator plus digits; for
			// example, the initial length 3 becomes 6 for DecimalPlaces 2, which covers "100.00".
			set
			{
				if (m_decimalPlaces != value)
				{
					if (value > 0)
						m_SelectionLength += 1 + value;

					m_decimalPlaces = value;
					UpdateFormat();
				}
			}
		}

		[DefaultValue(1), XmlAttribute]
		public decimal Increment
		{
			get
			{
				return m_increment;
			}

			// Not validated; IncDecValue multiplies it by a power of ten taken from the spin rate.
			set
			{
				this.m_increment = value;
			}
		}

		[DefaultValue(100), XmlAttribute]
		public decimal Maximum
		{
			get
			{
				return m_maximum;
			}

			// If the cached selection starts at 0 and spans the whole old maximum, it is resized
			// to the new one; for example, 100 to 1000 changes the length from 3 to 4. A maximum
			// below Minimum pulls Minimum down, and the current value is re-clamped, which can
			// raise ValueChanged.
			set
			{
				if (m_maximum != value)
				{
					if (m_maximum.ToString().Length == m_SelectionLength && m_SelectionStart == 0)
						m_SelectionLength = value.ToString().Length;

					if (value < m_minimum)
						m_minimum = value;
					m_maximum = value;
					SetValidatedValue(m_value);
				}
			}
		}

		[DefaultValue(0), XmlAttribute]
		public decimal Minimum
		{
			get
			{
				return m_minimum;
			}

			// A minimum above Maximum pushes Maximum up, then the current value is re-clamped,
			// which can raise ValueChanged.
			set
			{
				if (m_minimum != value)
				{
					if (value > m_maximum)
						m_maximum = value;
					m_minimum = value;
					SetValidatedValue(m_value);
				}
			}
		}

		[DefaultValue(false), XmlAttribute]
		public bool ThousandsSeparator
		{
			get
			{
				return m_thousandsSeparator;
			}

			set
			{
				if (m_thousandsSeparator != value)
				{
					SetAutoSizeInvalid();
					m_thousandsSeparator = value;
					UpdateFormat();
				}
			}
		}

		[DefaultValue(false), XmlAttribute]
		public bool ReadOnly
		{
			get
			{
				return m_readOnly;
			}

			// Kept in m_readOnly as well, so a recreated text box picks it up in CreateTextBox.
			set
			{
				if (m_readOnly != value)
				{
					m_readOnly = value;
					if (m_textBox != null)
						m_textBox.ReadOnly = value;
				}
			}
		}


		[XmlAttribute, DefaultValue(false)]
		public bool AutoCorrectValue
		{
			get
			{
				return m_autoCorrectValue;
			}

			set
			{
				if (m_autoCorrectValue != value)
					m_autoCorrectValue = value;
			}
		}


		[DefaultValue(true), XmlAttribute]
		public bool AutoSelectOnPlusMinus
		{
			get
			{
				return m_autoSelectOnPlusMinus;
			}

			set
			{
				if (m_autoSelectOnPlusMinus != value)
					m_autoSelectOnPlusMinus = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			// Reads the live selection from the text box when one exists and caches it for
			// UpdateText.
			get
			{
				if (m_textBox != null)
				{
					m_SelectionLength = m_textBox.SelectionLength;
				}

				return m_SelectionLength;
			}
			set
			{
				// With a text box, the selection is applied there and the start is cached back, so
				// both cached fields match the text box.
				if (m_textBox != null)
				{
					m_textBox.SelectionLength = value;
					m_SelectionStart = m_textBox.SelectionStart;
					m_textBox.ScrollToCaret();
				}
				else
					if (m_SelectionLength > 0)
					{
						if ((m_SelectionLength + value) > Text.Length)
							m_SelectionLength = Text.Length - value;
					}

				m_SelectionLength = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get
			{
				if (m_textBox != null)
				{
					m_SelectionStart = m_textBox.SelectionStart;
				}

				return m_SelectionStart;
			}
			set
			{
				if (m_textBox != null)
				{
					m_textBox.SelectionStart = value;
					m_SelectionLength = m_textBox.SelectionLength;
					m_textBox.ScrollToCaret();
				}
				else
					if (m_SelectionLength > 0)
					{
						if ((m_SelectionLength + value) > Text.Length)
							m_SelectionLength = Text.Length - value;
					}

				m_SelectionStart = value;

			}
		}

		[DefaultValue(false), XmlAttribute]
		public bool AllowNoneValue
		{
			get
			{
				return m_allowNoneValue;
			}

			// Turning the option off also clears a pending none state so the number is shown
			// again.
			set
			{
				if (m_allowNoneValue != value)
				{
					m_allowNoneValue = value;
					m_noneValue = m_allowNoneValue ? m_noneValue : false;
					UpdateText();
				}
			}
		}

		[DefaultValue("None"), XmlAttribute]
		public string NoneText
		{
			get
			{
				return m_noneText;
			}

			set
			{
				if (m_noneText != value)
				{
					m_noneText = value;
					UpdateText();
				}
			}
		}
		[DefaultValue(false), XmlAttribute]
		public bool AutoUpdateValue
		{
			get
			{
				return m_autoUpdateValue;
			}

			set
			{
				if (m_autoUpdateValue != value)
					m_autoUpdateValue = value;
			}
		}

		[DefaultValue(false), XmlAttribute]
		public bool NoneValue
		{
			get
			{
				return m_noneValue;
			}

			// Stays false while AllowNoneValue is false; a changed request still refreshes the
			// text and raises ValueChanged even though Value itself does not change.
			set
			{
				if (m_noneValue != value)
				{
					m_noneValue = m_allowNoneValue ? value : false;
					UpdateText();
					OnValueChanged(EventArgs.Empty);
				}
			}

		}

		#endregion
		#region NumericProperties

		[DefaultValue(""), XmlAttribute]
		public string FormatString
		{
			get
			{
				return m_formatString;
			}

			// Used as given by Text and OnCalculateDesiredContentSize, so the decimals, grouping
			// and hex settings reach a non-empty FormatString only if it contains its own format
			// item.
			set
			{
				if (m_formatString != value)
				{
					m_formatString = value;
					UpdateFormat();
				}
			}
		}

		[DefaultValue(false)]
		[XmlAttribute]
		public bool Hexadecimal
		{
			get
			{
				return m_hexadecimal;
			}

			// Switches UpdateFormat to "{0:X}"; the value is converted to a 64-bit integer before
			// formatting, so 255 shows as "FF".
			set
			{
				if (m_hexadecimal != value)
				{
					m_hexadecimal = value;
					SetAutoSizeInvalid();
					UpdateFormat();
				}
			}
		}

		[DefaultValue(UpDownAlignment.Right), XmlAttribute]
		public UpDownAlignment UpDownAlign
		{
			get
			{
				return m_upDownAlign;
			}

			// Any alignment change moves all three parts, so the layout and auto size are both
			// marked stale.
			set
			{
				if (m_upDownAlign != value)
				{
					m_upDownAlign = value;
					m_plusButtonRect.X = InvalidPosition;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		[DefaultValue(UpDownStyle.UpDown), XmlAttribute]
		public UpDownStyle UpDownStyle
		{
			get
			{
				return m_upDownStyle;
			}

			// DownUp swaps the plus and minus rectangles at the end of PositionControls, so only
			// the layout needs recomputing.
			set
			{
				if (m_upDownStyle != value)
				{
					m_upDownStyle = value;
					m_plusButtonRect.X = InvalidPosition;
					Invalidate();
				}
			}
		}
		#endregion

		[DefaultValue(0), XmlAttribute]
		public decimal Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// Values outside the range are clamped by SetValidatedValue instead of rejected,
				// and an equal value does nothing.
				if (m_value != value)
				{
					SetValidatedValue(value);
				}
			}
		}

		#region events
		/// <summary>
		/// The ValueChanged event is raised when value is changed.
		/// </summary>
		public event EventHandler ValueChanged;


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Returns the display form: NoneText when in the none state, otherwise the value
				// through FormatString or the default format. Convert.ToInt64 rounds a fractional
				// value before hex formatting. The setter ignores assigned text; text reaches
				// Value only through ParseText.
				string format = m_formatString == "" ? m_formatStringDefault : m_formatString;
				if (m_noneValue)
				{
					return m_noneText;
				}
				else if (m_hexadecimal)
				{
					return string.Format(format, Convert.ToInt64(m_value));
				}
				else
				{
					return string.Format(format, m_value);
				}
			}
			set
			{ }
		}

		[XmlIgnore]
		public override Renvaren.Drawing.Alignment TextAlignment
		{
			get
			{
				return base.TextAlignment;
			}

			// Mirrored to the text box, which draws the actual digits.
			set
			{
				if (base.TextAlignment != value)
				{
					base.TextAlignment = value;
					if (m_textBox != null)
						m_textBox.TextAlignment = value;
				}
			}
		}

		[XmlAttribute]
		public int UpDownWidth
		{
			get { return m_upDownWidth; }
			// A positive width sets ClipRoundedBounds and zero or less clears it; OnPaint also
			// skips the inner lines when the width is not positive.
			set
			{
				if (m_upDownWidth != value)
				{
					m_upDownWidth = value;
					if (m_upDownWidth > 0)
						SetFlags(ElementInternalFlags.ClipRoundedBounds);
					else
						ResetFlags(ElementInternalFlags.ClipRoundedBounds);
					m_plusButtonRect.X = InvalidPosition;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Serialized only when it differs from the DPI-scaled default of 12.
		/// </summary>
		protected bool ShouldSerializeUpDownWidth()
		{
			return m_upDownWidth != Constants.DPIScaleX(12);
		}


		/// <summary>
		/// Reserves room for the buttons and adds the wider of the formatted Minimum and Maximum.
		/// For example, Right alignment with width 12 and thickness 1 adds 2 * (12 + 1) = 26 pixels
		/// of width; Up and Down add one band of height, and None adds nothing. In the none state
		/// only NoneText is measured.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
		{
			Size desiredContentSize = Size.Empty;

			switch (m_upDownAlign)
			{
				case UpDownAlignment.Left:
				case UpDownAlignment.Right:
				case UpDownAlignment.HorizontalSplit:
					desiredContentSize.Width += 2 * (m_upDownWidth + m_innerLinesThickness);
					break;
				case UpDownAlignment.Down:
				case UpDownAlignment.Up:
					desiredContentSize.Height += m_upDownWidth + m_innerLinesThickness;
					break;
				case UpDownAlignment.VerticalSplit:
					desiredContentSize.Height += 2 * (m_upDownWidth + m_innerLinesThickness);
					break;
			}


			using (UIGraphics gr = CreateGraphicsEx())
			{
				Size minSize = Size.Empty;
				Size maxSize;
				if (m_noneValue)
				{
					maxSize = MeasureString(gr.Graphics, this.m_noneText);
				}
				else
				{
					string format = m_formatString == "" ? m_formatStringDefault : m_formatString;

					if (m_hexadecimal)
					{
						minSize = MeasureString(gr.Graphics, string.Format(format, Convert.ToInt64(Minimum)));
						maxSize = MeasureString(gr.Graphics, string.Format(format, Convert.ToInt64(Maximum)));
					}
					else
					{
						minSize = MeasureString(gr.Graphics, string.Format(format, Minimum));
						maxSize = MeasureString(gr.Graphics, string.Format(format, Maximum));
					}
				}

				desiredContentSize.Height += maxSize.Height;
				desiredContentSize.Width += minSize.Width > maxSize.Width ? minSize.Width : maxSize.Width;
			}

			return desiredContentSize;
		}

		#endregion



		#region UpDownControl

		protected internal override Size DefaultSize
		{
			get { return new Size(60, 23); }
		}

		/// <summary>
		/// Templates are re-registered so they follow the control to its new parent.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			m_templates.RegisterAsTemplate(this);
			base.OnParentChanged(e);
		}

		protected internal override void OnEnabledChanged()
		{
			m_templates.Enabled(Enabled);

			base.OnEnabledChanged();
		}

		/// <summary>
		/// Paints the background as transparent-flagged, then draws each spin button whose
		/// rectangle is not empty. The button is positioned relative to the control, then drawn at
		/// that rectangle offset by the control's location plus the content origin. Reading
		/// ContentRectangle here also refreshes a stale layout before the rectangles are used.
		/// </summary>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point org)
		{
			DrawObjects drawObjects = ActualDrawObjects;
			drawObjects.m_tmpFlags |= BrushFlagsEx.TransparentFlagOn;
			base.OnPaintBackground(e, org);

			UISpinButton spnButton;

			// upper spinbutton
			Point p = Bounds.Location;
			Point t = this.ContentRectangle.Location;
			p.Offset(t.X, t.Y);

			if (m_plusButtonRect.Width > 0 && m_plusButtonRect.Height > 0)
			{
				if ((spnButton = this.PlusButton) != null)
				{
					spnButton.SetPosition(m_plusButtonRect.Location, m_plusButtonRect.Size);
					Point pB = this.m_plusButtonRect.Location;
					pB.Offset(p.X, p.Y);
					spnButton.DrawElement(e, pB);
				}
			}

			// lower spinbutton
			if (m_minusButtonRect.Width > 0 && m_minusButtonRect.Height > 0)
			{
				if ((spnButton = this.MinusButton) != null)
				{
					spnButton.SetPosition(m_minusButtonRect.Location, m_minusButtonRect.Size);
					Point pB = this.m_minusButtonRect.Location;
					pB.Offset(p.X, p.Y);
					spnButton.DrawElement(e, pB);
				}
			}
		}

		/// <summary>
		/// Places the text box in its rectangle shrunk by Padding, then draws the dividing lines in
		/// the border color of the current state, but only when that color is fully opaque. This
		/// matches PositionControls, which reserves line space only for an opaque BorderColor.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Point p = rect.Location;
			if (this.TextBox != null)
			{
				// text box
				Rectangle rctTmp = m_textBoxRect;
				rctTmp.Offset(this.Padding.Left, this.Padding.Top);
				rctTmp.Width = rctTmp.Width - this.Padding.Horizontal;
				rctTmp.Height = rctTmp.Height - this.Padding.Vertical;

				this.TextBox.SetPosition(rctTmp.Location, rctTmp.Size);
				rctTmp.Offset(p.X, p.Y);
				this.TextBox.DrawElement(e, rctTmp.Location);
			}


			// inner border
			if (m_upDownAlign != UpDownAlignment.None && m_innerLinesThickness > 0 && m_upDownWidth>0)
			{
				Color targetColor = this.State == ElementState.Disabled
											? DisabledBackground.BorderColor
											: (this.State == ElementState.Focused ? FocusedBackground.BorderColor : this.BorderColor);

				if (targetColor.A == 255)
				{
					Rectangle innerRect = this.m_textBoxRect;

					int thickness = this.BorderOffset;

					if (m_innerLinesBrush == null)
						m_innerLinesBrush = new SolidBrush(targetColor);
					else
						m_innerLinesBrush.Color = targetColor;

					innerRect.Offset(p.X, p.Y);

					int xPos;
					int	yPos;
					switch (m_upDownAlign)
					{
						// For example, a text box right edge at 50 with width 12 and thickness 1
						// gives lines at x = 50 and x = 63, just left of the plus and minus
						// rectangles at 51 and 64.
						case UpDownAlignment.Right:
							// first vertical border
							xPos = innerRect.Right;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							//second vertical border
							xPos += m_upDownWidth + m_innerLinesThickness;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							break;
						case UpDownAlignment.Left:
							// first vertical border
							xPos = p.X + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							//second vertical border
							xPos += m_upDownWidth + m_innerLinesThickness;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							break;
						case UpDownAlignment.HorizontalSplit:
							//first vertical border
							xPos = p.X + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							//second vertical border
							xPos = innerRect.Right;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Top, m_innerLinesThickness, innerRect.Height);
							break;
						// Draws one line under the top button band and one vertical divider
						// centred between the two half-width buttons.
						case UpDownAlignment.Up:
							//upper
							yPos = p.Y + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, innerRect.Left, yPos, innerRect.Width, m_innerLinesThickness);

							//first vertical border
							xPos = p.X + (innerRect.Width - m_innerLinesThickness) / 2;
							yPos = p.Y;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, yPos, m_innerLinesThickness, m_upDownWidth);
							break;
						// Draws one line above the bottom button band and a divider between the
						// two half-width buttons below it.
						case UpDownAlignment.Down:
							//lower
							yPos = innerRect.Bottom;
							e.Graphics.FillRectangle(m_innerLinesBrush, innerRect.Left, yPos, innerRect.Width, m_innerLinesThickness);

							//first vertical border
							xPos = p.X + (innerRect.Width - m_innerLinesThickness) / 2;
							e.Graphics.FillRectangle(m_innerLinesBrush, xPos, innerRect.Bottom, m_innerLinesThickness, m_upDownWidth + m_innerLinesThickness);
							break;

						// Draws the lines under the top button and above the bottom button,
						// framing the text box between them.
						case UpDownAlignment.VerticalSplit:
							// horizontal borders
							yPos = p.Y + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, innerRect.Left, yPos , innerRect.Width, m_innerLinesThickness);

							yPos = innerRect.Bottom;
							e.Graphics.FillRectangle(m_innerLinesBrush, innerRect.Left, yPos, innerRect.Width, m_innerLinesThickness);

							break;
					}
				}
			}
			base.OnPaint(e, rect);
		}


		/// <summary>
		/// Returns the area inside the border and, as a side effect, recomputes the part rectangles
		/// when the layout has been marked stale.
		/// </summary>
		public override Rectangle ContentRectangle
		{
			get
			{
				int thickness = BorderOffset;
				Size size = this.Size;
				size = new Size(size.Width - 2 * thickness, size.Height - 2 * thickness);

				Rectangle rect = new Rectangle(thickness, thickness, size.Width, size.Height);

				if (this.m_plusButtonRect.X == InvalidPosition)
					PositionControls(size);

				return rect;
			}
		}

		/// <summary>
		/// Counts the inner text box too, because focus is normally passed to it.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return base.Focused | (m_textBox != null ? this.m_textBox.Focused : false);
			}
		}


		/// <summary>
		/// Updates the value of the <see cref="UINumericUpDown"/> element.
		/// </summary>
		public void UpdateValue()
		{
			// Suppresses UpdateText so the partly typed text stays as the user left it while Value
			// is updated from it; empty text may become the none state here.
			m_disableUpdateText = true;
			ParseText(false, true);
			Invalidate();
			m_disableUpdateText = false;

		}

		/// <summary>
		/// Clamps to Minimum..Maximum, then updates the text and raises ValueChanged only on a real
		/// change; with range 0..100, for example, 150 is stored as 100.
		/// </summary>
		private void SetValidatedValue(decimal val)
		{

			if (val < m_minimum)
			{
				val = m_minimum;
			}
			if (val > m_maximum)
			{
				val = m_maximum;
			}

			if (val != m_value)
			{
				m_value = val;
				UpdateText();
				OnValueChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Builds the number format from the hex, decimals and separator settings; for example, 2
		/// decimals with a separator give "{0:#,0.00}". The first "{...}" block in
		/// m_formatStringDefault is then replaced by that format; without braces the whole string
		/// is replaced.
		/// </summary>
		private void UpdateFormat()
		{
			if (m_hexadecimal)
			{
				m_format = "{0:X}";
			}
			else
			{
				if (m_decimalPlaces < 0)
				{
					if (m_thousandsSeparator)
						m_format = "{0:#,0.##########}";
					else
						m_format = "{0}";
				}
				else
				{
					if (m_thousandsSeparator)
						m_format = "{0:#,0.";
					else
						m_format = "{0:0.";

					for (int i = 0; i < m_decimalPlaces; ++i)
						m_format += "0";
					m_format += "}";
				}
			}

			int bracketIndex = m_formatStringDefault.IndexOf("{");
			if (bracketIndex < 0)
				bracketIndex = 0;
			int brace = m_formatStringDefault.IndexOf("}");
			if (brace < 0)
				brace = m_formatStringDefault.Length - 1;

			m_formatStringDefault = m_formatStringDefault.Remove(bracketIndex, brace - bracketIndex + 1);
			m_formatStringDefault = m_formatStringDefault.Insert(bracketIndex, m_format);

			UpdateText();
		}

		/// <summary>
		/// While focused, the text box gets only the bare number format, so FormatString text is
		/// not part of what the user edits. When unfocused it gets the full Text. The cached
		/// selection is reapplied afterwards, so after a spin the same digits stay selected.
		/// </summary>
		private void UpdateText()
		{
			if (m_disableUpdateText)
				return;
			if (m_textBox == null)
				return;
			if (Focused)
			{
				if (m_noneValue)
				{
					m_textBox.Text = m_noneText;
				}
				else if (m_hexadecimal)
				{
					m_textBox.Text = string.Format(m_format, Convert.ToInt64(m_value));
				}
				else
				{
					m_textBox.Text = string.Format(m_format, m_value);
				}
			}
			else
			{
				m_textBox.Text = Text;
			}

			if (m_autoSelectOnPlusMinus)
			{
				m_textBox.SelectionStart = m_SelectionStart;
				m_textBox.SelectionLength = m_SelectionLength;
			}

			Invalidate();
		}

		/// <summary>
		/// bValueChange is true when a spin triggers parsing, and allowNull allows empty or
		/// NoneText to become the none state. Spaces are stripped, a lone "-" counts as 0, and hex
		/// text is parsed as a long. Other text uses decimal.Parse with the current culture, whose
		/// default styles accept group separators. Parsed values are clamped through Value.
		/// </summary>
		private void ParseText(bool bValueChange, bool allowNull)
		{
			try
			{
				bool empty = this.m_textBox.Text == "";
				if (AllowNoneValue && (empty || this.m_textBox.Text == m_noneText))
				{
					// An empty box becomes None whenever nulls are allowed, but a spin from the
					// NoneText leaves the none state and keeps the current value.
					if (allowNull && (!bValueChange || empty))
						NoneValue = true;
					else
						NoneValue = false;
				}
				else
				{
					string val = this.m_textBox.Text.Replace(" ", "");
					if (val == "-")
						Value = 0;
					else if (m_hexadecimal)
						Value = long.Parse(val, NumberStyles.HexNumber);
					else
						Value = decimal.Parse(val);
					NoneValue = false;
				}
			}
			catch
			{
				// On a parse failure, such as text with stray letters, the none state is cleared
				// and the text box is rewritten from the current Value.
				NoneValue = false;
				UpdateText();
			}
		}



		/// <summary>
		/// A resize, layout change or layout update changes the content size, so all three mark the
		/// part rectangles stale.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize(newCtrlSize);
			m_plusButtonRect.X = InvalidPosition;
		}

		protected override void OnLayoutChanged(EventArgs arg)
		{
			m_plusButtonRect.X = InvalidPosition;
			base.OnLayoutChanged(arg);
		}

		protected internal override void OnLayoutUpdated()
		{
			m_plusButtonRect.X = InvalidPosition;
			base.OnLayoutUpdated();
		}

		/// <summary>
		/// Copies the disabled text color to the text box with template invalidation suspended, so
		/// the change does not raise a second repaint through OnTemplateInvalidated.
		/// </summary>
		protected override void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			m_templates.SuspendTemplateInvalidate = true;
			if ((e.Property & TextProperty.ForeColor) == TextProperty.ForeColor && m_textBox != null)
			{
				m_textBox.DisabledText.ForeColor = DisabledText.ForeColor;
			}
			m_templates.SuspendTemplateInvalidate = false;

			base.OnForegroundChanged(sender, e);
		}

		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			// Border thickness changes BorderOffset and so the content size, which forces a new
			// layout.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
			{
				m_plusButtonRect.X = InvalidPosition;
			}
			base.OnBackgroundChanged(sender, e);
		}

		/// <summary>
		/// Splits the content size among the text box and buttons for the current alignment, with
		/// line space counted only when BorderColor is opaque. For example, Right with size 76x16,
		/// width 12 and thickness 1 gives the text box 0,0,50,16, plus 51,0,12,16 and minus
		/// 64,0,12,16. Template invalidation is suspended because creating the buttons here would
		/// otherwise repaint the control.
		/// </summary>
		private void PositionControls(Size sz)
		{
			this.m_templates.SuspendTemplateInvalidate = true;
			int xOff = 0;
			int yOff = 0;
			int innerLineThickness = (this.m_innerLinesThickness > 0 && BorderColor.A == 255) ? this.m_innerLinesThickness : 0;
			int size;


			switch (m_upDownAlign)
			{
				case UpDownAlignment.Right:
				default:
					m_textBoxRect = new Rectangle(xOff, yOff, sz.Width - 2 * (innerLineThickness + m_upDownWidth + xOff), sz.Height - 2 * yOff);
					m_plusButtonRect = new Rectangle(m_textBoxRect.Right + innerLineThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right + m_upDownWidth + 2 * innerLineThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.Left:
					m_textBoxRect = new Rectangle(xOff + 2 * (m_upDownWidth + innerLineThickness), yOff, sz.Width - 2 * (m_upDownWidth + xOff), sz.Height - 2 * yOff);
					m_plusButtonRect = new Rectangle(xOff, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(xOff + m_upDownWidth + innerLineThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.HorizontalSplit:
					size = m_upDownWidth + innerLineThickness;
					m_textBoxRect = new Rectangle(xOff + size, yOff, sz.Width - 2 * (size + xOff), sz.Height - 2 * yOff);
					m_plusButtonRect = new Rectangle(xOff, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right + innerLineThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.Up:
					m_textBoxRect = new Rectangle(xOff, yOff + m_upDownWidth + innerLineThickness, sz.Width - 2 * xOff, sz.Height - 2 * yOff - m_upDownWidth);

					// Each button gets half the width left after one line; when the thickness is
					// even the minus button is one pixel wider and starts one pixel further left.
					size = (m_textBoxRect.Width - innerLineThickness) / 2;
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, yOff, size, m_upDownWidth);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right - (size + (innerLineThickness % 2 == 0 ? 1 : 0)), yOff, size + (innerLineThickness % 2 == 0 ? 1 : 0), m_upDownWidth);
					break;
				case UpDownAlignment.Down:
					m_textBoxRect = new Rectangle(xOff, yOff, sz.Width - 2 * xOff, sz.Height - 2 * yOff - m_upDownWidth - innerLineThickness);

					size = (m_textBoxRect.Width - innerLineThickness) / 2;
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + innerLineThickness, size, m_upDownWidth);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right - (size + (innerLineThickness % 2 == 0 ? 1 : 0)), m_textBoxRect.Bottom + innerLineThickness, size + (innerLineThickness % 2 == 0 ? 1 : 0), m_upDownWidth);
					break;

				case UpDownAlignment.VerticalSplit:
					size = m_upDownWidth + innerLineThickness;
					m_textBoxRect = new Rectangle(xOff, yOff + size, sz.Width - 2 * xOff, sz.Height - 2 * (yOff + size));
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, yOff, m_textBoxRect.Width, m_upDownWidth);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + innerLineThickness, m_textBoxRect.Width, m_upDownWidth);
					break;
				case UpDownAlignment.None:
					m_textBoxRect = new Rectangle(xOff, yOff, sz.Width - 2 * xOff, sz.Height - 2 * yOff);
					m_plusButtonRect = Rectangle.Empty;
					m_minusButtonRect = Rectangle.Empty;
					break;
			}

			// DownUp swaps the two rectangles, which puts each button in the other's place.
			if (m_upDownStyle == UpDownStyle.DownUp)
			{
				Rectangle tmpRect = m_plusButtonRect;
				m_plusButtonRect = m_minusButtonRect;
				m_minusButtonRect = tmpRect;
			}
			// Each template's Layout is reset to ElementLayout.Empty; their actual position is
			// supplied by SetPosition during painting.
			PlusButton.Layout = ElementLayout.Empty;
			MinusButton.Layout = ElementLayout.Empty;
			TextBox.Layout = ElementLayout.Empty;
			this.m_templates.SuspendTemplateInvalidate = false;
		}

		private void OnPlusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			IncDecValue(true, e.IncreaseRate);
		}

		private void OnMinusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			IncDecValue(false, e.IncreaseRate);
		}

		/// <summary>
		/// Parses the typed text first so a step starts from what is shown, and does nothing at the
		/// bound. The step is Increment times 10^(rate - 1); for example, Increment 0.5 at rate 2
		/// steps by 5. The Value setter clamps an overshoot, so 98 plus 5 with Maximum 100 gives
		/// 100. An arithmetic overflow sets the bound directly.
		/// </summary>
		private void IncDecValue(bool inc, int incrementRate)
		{
			ParseText(true, false);
			try
			{
				if (inc && Value >= Maximum)
					return;
				if (!inc && Value <= Minimum)
					return;
				double incRate = Math.Pow(10, incrementRate - 1); // each rate step multiplies the increment by 10
				decimal incDec = m_increment * Convert.ToDecimal(incRate);
				if (inc && (Value < Maximum))
					Value += incDec;
				if (!inc && (Value > Minimum))
					Value -= incDec;
			}
			catch (System.OverflowException)
			{
				if (inc)
					Value = Maximum;
				else
					Value = Minimum;
			}
		}

		/// <summary>
		/// Routes a press to the part whose rectangle contains it, marking that part as the target,
		/// and moves focus to the text box so keyboard input follows.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (m_plusButtonRect.Contains(e.Location))
			{
				e.Set(PlusButton, true);
				FocusTextBox();
				PlusButton.ProcessMouseDown(e);
			}
			else if (this.m_minusButtonRect.Contains(e.Location))
			{
				e.Set(MinusButton, true);
				FocusTextBox();
				MinusButton.ProcessMouseDown(e);
			}
			else
				if (this.m_textBoxRect.Contains(e.Location))
				{
					e.Set(TextBox, true);
					TextBox.ProcessMouseDown(e);
					FocusTextBox();
				}
		}

		/// <summary>
		/// Always passes EventArgs.Empty to handlers, whatever argument it receives.
		/// </summary>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Any template repaint repaints the whole control, unless a batch of template changes has
		/// suspended forwarding.
		/// </summary>
		private void OnTemplateInvalidated(object sender, UIInvalidateEventArgs e)
		{
			if (m_templates.SuspendTemplateInvalidate)
				return;
			UIElement elem = sender as UIElement;
			if (elem != null)
				this.Invalidate();
		}

		#endregion

		#region keyboard support
		/// <summary>
		/// Focusing switches the text box to the bare editing format through UpdateText; nothing
		/// happens when it already has focus.
		/// </summary>
		private void FocusTextBox()
		{
			if (m_textBox != null && !m_textBox.Focused)
			{
				m_textBox.Focus();
				UpdateText();
			}
		}
		/// <summary>
		/// Passes focus on to the text box; the control's own got-focus is raised from
		/// OnTextBoxGotFocus instead.
		/// </summary>
		protected internal override void OnGotFocus()
		{
			FocusTextBox();
		}

		/// <summary>
		/// Runs only once neither the control nor its text box has focus, then switches the text
		/// back to the display format.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			if (!Focused)
			{
				UpdateText();
				base.OnLostFocus();
			}
		}


		private void OnTextBoxGotFocus(object sender, EventArgs e)
		{
			if (m_focusLost)
				base.OnGotFocus();
		}

		/// <summary>
		/// When focus leaves the whole control, any repeating spin is stopped and the typed text is
		/// committed before the lost-focus handling runs.
		/// </summary>
		private void OnTextBoxLostFocus(object sender, EventArgs e)
		{
			m_focusLost = !Focused;
			if (!Focused)
			{
				PlusButton.Stop();
				MinusButton.Stop();
				ParseText(false, true);
				OnLostFocus();
			}
		}
		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyValue == 190 && DecimalPlaces < 0)
			{
				// Don't forward "." when DecimalPlaces not used
				return;
			}
			OnKeyDown(e);
			if (e.Handled)
				return;

			// Arrow keys step once at rate 1, like a single spin tick, and are marked handled so
			// the text box does not move the caret.
			if (e.KeyCode == Keys.Up)
			{
				OnPlusButtonSpinChanged(this, new UISpinChangedEventArgs(1));
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Down)
			{
				OnMinusButtonSpinChanged(this, new UISpinChangedEventArgs(1));
				e.Handled = true;
			}
		}
		private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		/// <summary>
		/// Lets through digits, hex letters in hex mode, a leading minus in decimal mode, space,
		/// backspace, and the culture's decimal separator. The separator passes only when
		/// DecimalPlaces is positive and the text is fully selected or has no separator yet. Enter
		/// commits the text; every other character is swallowed.
		/// </summary>
		private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
			if (!e.Handled)
			{
				string decString = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				if (e.KeyChar >= '0' && e.KeyChar <= '9')
				{
					return;
				}
				if (m_hexadecimal)
				{
					if (e.KeyChar >= 'a' && e.KeyChar <= 'f')
					{
						return;
					}
					if (e.KeyChar >= 'A' && e.KeyChar <= 'F')
					{
						return;
					}
				}
				if (!m_hexadecimal && Convert.ToString(e.KeyChar) == decString && this.m_decimalPlaces > 0)
				{
					if (m_textBox.SelectionLength == m_textBox.Text.Length)
						return;
					if (m_textBox.Text.IndexOf(decString) < 0)
						return;
				}
				if (!m_hexadecimal && e.KeyChar == '-' && m_textBox.SelectionStart == 0)
				{
					return;
				}
				if (e.KeyChar == ' ')
				{
					return;
				}
				if (e.KeyChar == (char)Keys.Back)
				{
					return;
				}
				if (e.KeyChar == (char)Keys.Return)
				{
					ParseText(false, true);
					e.Handled = true;
					return;
				}
				e.Handled = true;
			}
		}
		/// <summary>
		/// While focused, an edit that OutOfRange rejects is undone with the caret put back one
		/// place. For example, with Maximum 100, typing a fourth "0" after "100" restores "100"
		/// with the caret at 3. Otherwise the text is saved as the new undo point.
		/// </summary>
		private void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			if (Focused)
			{
				if (this.AutoCorrectValue && OutOfRange())
				{
					int x = m_textBox.SelectionStart - 1;
					m_textBox.Text = m_oldValue;
					m_textBox.SelectionStart = x;
				}
				else
				{
					m_oldValue = m_textBox.Text;
				}

				if (AutoUpdateValue)
					UpdateValue();
			}
			base.OnTextChanged(e);
		}

		/// <summary>
		/// Empty text counts as 0, so clearing the box is out of range when Minimum is above 0. A
		/// lone "-" is accepted only when Minimum is negative. Text that does not parse counts as
		/// in range and is left for ParseText to reject.
		/// </summary>
		private bool OutOfRange()
		{
			decimal val = 0;
			string str = m_textBox.Text;
			if (str != "")
			{
				str = str.Replace(" ", "");
				if (str != "")
				{
					if (str == "-")
					{
						if (!(m_minimum < 0))
							return true;
						else
							return false;
					}
					if (m_hexadecimal)
					{
						long hex;
						if (!Int64.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out hex))
							return false;
						val = hex;
					}
					else if (!decimal.TryParse(str, out val))
						return false;
				}
			}
			if (m_minimum <= val && val <= m_maximum)
				return false;

			return true;
		}

		#endregion
		#region Appearance

		/// <summary>
		/// Applies the theme's editable colors, its corner radius when not negative, right-middle
		/// text, padding 3,2,3,2 and a size of 80x20. Both button sub-styles use Window and
		/// WindowText, which the pressed state swaps.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			UIStyle s;
			UITheme theme = style.Theme;
			Colors colors = theme.DefaultColors;

			colors.DefaultEditableAppearance(p);

			if (theme.DefaultCornerRadius >= 0)
				this.m_roundedCornerRadius = (short)theme.DefaultCornerRadius;

			this.m_textAlignment = Drawing.Alignment.MiddleRight;
			this.m_padding = new Thickness(3, 2, 3, 2);
			this.m_layout.Size = new Size(80, 20);

			if ((s = style.AddElementStyle("PlusButton")) != null)
			{
				p = s.UIBaseAppearance;
				p.Set(colors.Window, Color.Transparent, colors.WindowText, 0);
				UIAppearance.Set(ref p.Pressed, colors.WindowText, Color.Transparent, colors.Window, 0);
			}

			if ((s = style.AddElementStyle("MinusButton")) != null)
			{
				p = s.UIBaseAppearance;
				p.Set(colors.Window, Color.Transparent, colors.WindowText, 0);
				UIAppearance.Set(ref p.Pressed, colors.WindowText, Color.Transparent, colors.Window, 0);
			}


		}
		#endregion
	}
}
