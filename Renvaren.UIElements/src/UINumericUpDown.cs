namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Renvaren.Drawing;
    using Renvaren.UIElements.Internals;
    /// <summary>
	/// Represents a spin button (also known as an up-down control) control.
	/// </summary>
	public class UINumericUpDown : UIControl
	{
		/// <summary>
		/// Count sizes the template list and is not a part.
		/// </summary>
		private enum Template { MinusButton, PlusButton, TextBox, Count };

		/// <summary>
		/// Sentinel written into m_plusButtonRect.X to mark the part rectangles as stale.
		/// Int32.MinValue is never a real coordinate, so it cannot clash with a laid-out button.
		/// </summary>
		private const int InvalidPosition = Int32.MinValue;

		private int m_innerLinesThickness = 1;
		private int m_upDownWidth = 12;
		private System.Drawing.SolidBrush m_innerLinesBrush;
		
		private UITextBox m_textBox;

		private UpDownAlignment m_upDownAlign;
		private UpDownStyle m_upDownStyle;

		private int m_decimalPlaces;		// negative equals not forced
		private bool m_thousandsSeparator;
		private string m_format;
		private string m_formatString;
		private string m_formatStringDefault;
		private bool m_hexadecimal;
		private bool m_readOnly;

		private decimal m_value;
		private decimal m_increment;
		private decimal m_maximum;
		private decimal m_minimum;

		private bool m_allowNoneValue;
		private string m_noneText;
		private bool m_noneValue;
		private bool m_autoUpdateValue;
		private bool m_autoSelectOnPlusMinus;
		private bool m_autoCorrectValue;
		private bool m_disableUpdateText;
		private bool m_focusLost = true;
		private string m_oldValue;

		private int m_SelectionLength;
		private int m_SelectionStart;

		private Rectangle m_plusButtonRect;
		private Rectangle m_minusButtonRect;
		private Rectangle m_textBoxRect;

        private TemplateList m_templates = new TemplateList((int)Template.Count);

		/// <summary>
        /// Creates and initializes a new instance of the <see cref="UINumericUpDown"/> class.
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

			m_plusButtonRect.X = InvalidPosition;
			m_SelectionStart = 0;
			// The initial selection covers as many characters as the default maximum, so "100"
			// gives 3.
			m_SelectionLength = m_maximum.ToString().Length;

            m_disableUpdateText = false;
			CreateTextBox();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the UINumericUpDown
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are detached only from parts that exist, and the template list must not
				// already be disposed.
				if (!m_templates.IsDisposed)
				{
					UISpinButton sb;

					if ((sb = (UISpinButton)m_templates[(int)Template.PlusButton]) != null)
					{
						sb.SpinChanged -= new UISpinChangedEventHandler(OnPlusButtonSpinChanged);
						sb.Invalidated -= new UIInvalidateEventHandler(OnTemplateInvalidated);
						sb.MouseMove -= new UIMouseEventHandler(OnTemplateMouseMove);
						sb.MouseUp -= new UIMouseEventHandler(OnTemplateMouseUp);
						sb.Click -= new UIMouseEventHandler(OnTemplateClick);
					}
					if ((sb = (UISpinButton)m_templates[(int)Template.MinusButton]) != null)
					{
						sb.SpinChanged -= new UISpinChangedEventHandler(OnMinusButtonSpinChanged);
						sb.Invalidated -= new UIInvalidateEventHandler(OnTemplateInvalidated);
						sb.MouseMove -= new UIMouseEventHandler(OnTemplateMouseMove);
						sb.MouseUp -= new UIMouseEventHandler(OnTemplateMouseUp);
						sb.Click -= new UIMouseEventHandler(OnTemplateClick);
					}
					UITextBox tb;

					if ((tb = (UITextBox)m_templates[(int)Template.TextBox]) != null)
					{
						tb.MouseMove -= new UIMouseEventHandler(OnTemplateMouseMove);
						tb.MouseUp -= new UIMouseEventHandler(OnTemplateMouseUp);
						tb.Click -= new UIMouseEventHandler(OnTemplateClick);
						tb.KeyDown -= new KeyEventHandler(OnTextBoxKeyDown);
						tb.KeyPress -= new KeyPressEventHandler(OnTextBoxKeyPress);
						tb.KeyUp -= new KeyEventHandler(OnTextBoxKeyUp);
						tb.GotFocus -= new EventHandler(OnTextBoxGotFocus);
						tb.LostFocus -= new EventHandler(OnTextBoxLostFocus);
						tb.TextChanged -= new EventHandler(OnTextBoxTextChanged);
						tb.Invalidated -= new UIInvalidateEventHandler(OnTemplateInvalidated);
					}
				}

				if(m_innerLinesBrush != null) m_innerLinesBrush.Dispose();
			}
			m_textBox = null;
			m_innerLinesBrush = null;
			base.Dispose(disposing);
		}

		internal override TemplateList Templates
		{
			get { return m_templates; }
		}
		//----------------------------------------------------------------------------------------------

		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			PlusButton.Scale(includedFactor, excludedFactor);
			MinusButton.Scale(includedFactor, excludedFactor);
			TextBox.Scale(includedFactor, excludedFactor);
		}
		//----------------------------------------------------------------------------------------------


		/// <summary>
		/// Called when element must scale its content because it is scaling on its own.
		/// </summary>
		/// <param name="factor">The factor.</param>
		/// <param name="specified">The specified.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{

				// Each setter below invalidates, and template invalidation is suspended so those
				// repaints are not forwarded one by one.
				m_templates.SuspendTemplateInvalidate = true;

				this.UpDownWidth = (int)(m_upDownWidth * factor.Width);
				this.UpDownBorderThickness = (int)(m_innerLinesThickness * factor.Width);
				m_plusButtonRect.X = InvalidPosition;

				m_templates.SuspendTemplateInvalidate = false;

			}
			base.ScaleElement(factor, specified);
		}

		//----------------------------------------------------------------------------------------------
		// buttons
		//----------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates the spin button.
		/// </summary>
		/// <returns></returns>
		protected virtual UISpinButton CreateSpinButton()
		{
			UISpinButton sb = new UISpinButton();
			sb.IsFocusable = false;
			sb.RegisterAsTemplate(this);
			sb.MouseMove += new UIMouseEventHandler(OnTemplateMouseMove);
			sb.MouseUp += new UIMouseEventHandler(OnTemplateMouseUp);
			sb.Click += new UIMouseEventHandler(OnTemplateClick);
			return sb;
		}

        void OnTemplateClick(object sender, UIMouseEventArgs e)
        {
            OnClick(new UIMouseEventArgs(this, e));
        }

		void OnTemplateMouseMove(object sender, UIMouseEventArgs e)
		{
			OnMouseMove(new UIMouseEventArgs(this, e));
		}

		void OnTemplateMouseUp(object sender, UIMouseEventArgs e)
		{
			OnMouseUp(new UIMouseEventArgs(this, e));
		}

		/// <summary>
		/// Gets the element representing the plus (or up) button.
		/// </summary>
		/// <value>The plus button.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton PlusButton
		{
			get
			{ 
				UISpinButton sb = (UISpinButton)m_templates[(int)Template.PlusButton];
				if (sb == null)
				{
					sb = CreateSpinButton();
					sb.DefaultAdornmentType = AdornmentType.UpArrow;
					sb.AdornmentType = AdornmentType.UpArrow;
					sb.Invalidated += new UIInvalidateEventHandler(OnTemplateInvalidated);
					sb.SpinChanged += new UISpinChangedEventHandler(OnPlusButtonSpinChanged);
					m_templates[(int)Template.PlusButton] = sb;
					m_plusButtonRect.X = InvalidPosition;
				}
				return sb;
			}
		}

		/// <summary>
		/// Gets the element representing the minus (or down) button.
		/// </summary>
		/// <value>The minus button.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton MinusButton
		{
			get 
			{
				UISpinButton sb = (UISpinButton)m_templates[(int)Template.MinusButton];
				if (sb == null)
				{
					sb = CreateSpinButton();
					sb.DefaultAdornmentType = AdornmentType.DownArrow;
					sb.AdornmentType = AdornmentType.DownArrow;
					sb.Invalidated += new UIInvalidateEventHandler(OnTemplateInvalidated);
					sb.SpinChanged += new UISpinChangedEventHandler(OnMinusButtonSpinChanged);
					m_templates[(int)Template.MinusButton] = sb;
					m_minusButtonRect.X = InvalidPosition;
				}
				return sb;
			}
		}
		//----------------------------------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the thickness of up down border.
		/// </summary>
		/// <value>The up down border thickness.</value>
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
		/// Serialization support (for DesignerSerializationVisibility.Visible property).
		/// True if <see cref="UpDownBorderThickness"/> must be serialized.
		/// </summary>
		/// <returns>True is property has set other than default value, false otherwise</returns>
		protected bool ShouldSerializeUpDownBorderThickness()
		{
			// Compared against the DPI-scaled default, because ScaleElement multiplies the stored
			// thickness.
			return m_innerLinesThickness != Constants.DPIScaleX(1);
		}

		// Text box support
		/// <summary>
		/// Creates the text box.
		/// </summary>
		/// <returns></returns>
		private UITextBox CreateTextBox()
		{
			if (m_textBox == null)
			{
				m_textBox = new UITextBox();
				m_textBox.SetTransparentBackground();
				m_textBox.UseParentsTextAppearance();
				m_textBox.TextSelectionMode = UITextBoxSelectionMode.Always;
				m_textBox.TextAlignment = this.TextAlignment;
				m_textBox.Text = this.Text;
				m_textBox.Enabled = this.Enabled;
				m_textBox.ReadOnly = this.ReadOnly;
				m_textBox.Padding = new Thickness(0);
				m_textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
				m_textBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
				m_textBox.KeyUp += new KeyEventHandler(OnTextBoxKeyUp);
				m_textBox.GotFocus += new EventHandler(OnTextBoxGotFocus);
				m_textBox.LostFocus += new EventHandler(OnTextBoxLostFocus);
				m_textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
				m_textBox.Invalidated += new UIInvalidateEventHandler(OnTemplateInvalidated);
				m_textBox.MouseMove += new UIMouseEventHandler(OnTemplateMouseMove);
				m_textBox.MouseUp += new UIMouseEventHandler(OnTemplateMouseUp);
				m_textBox.Click += new UIMouseEventHandler(OnTemplateClick);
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
				{
					// All attempts to access the text box 
					// will lead to the text box creation.
					return CreateTextBox();
				}
				return m_textBox;
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal places for the input of control data.
		/// </summary>
		/// <value>
		/// The number of decimal places. The default is -1. Setting a value of -1 does not force any number 
		/// of decimal places to be displayed.
		/// </value>
		[DefaultValue(-1)]
		[XmlAttribute]
		public int DecimalPlaces
		{
			get { return m_decimalPlaces; }
			set
			{
				if (m_decimalPlaces != value)
				{
					// A positive place count widens the default selection by the separator plus
					// the digits. DecimalPlaces 2 adds 3.
					if (value > 0)
						m_SelectionLength += 1 + value;
					m_decimalPlaces = value;
					UpdateFormat();
				}
			}
		}


		/// <summary>
		/// Gets or sets the increment.
		/// </summary>
		/// <value>The increment.</value>
		[XmlAttribute]
		[DefaultValue(1)]
		public decimal Increment
		{
			get { return m_increment; }
			set { m_increment = value; }
		}


		/// <summary>
		/// Gets or sets the maximum.
		/// </summary>
		/// <value>The maximum.</value>
		[DefaultValue(100)]
		[XmlAttribute]
		public decimal Maximum
		{
			get { return m_maximum; }
			set
			{
				if (m_maximum != value)
				{
					// The selection length follows the maximum's digit count only while the
					// selection still spans the whole old maximum from the start. For example,
					// maximum 100 to 1000 turns length 3 into 4.
					if (m_maximum.ToString().Length == m_SelectionLength && m_SelectionStart == 0)
						m_SelectionLength = value.ToString().Length;

					// Pulls the minimum down with it so the range never inverts. The current value
					// is then re-clamped.
					if (value < m_minimum)
						m_minimum = value;

					m_maximum = value;
					SetValidatedValue(m_value);
				}
			}
		}


		/// <summary>
		/// Gets or sets the minimum.
		/// </summary>
		/// <value>The minimum.</value>
		[XmlAttribute]
		[DefaultValue(0)]
		public decimal Minimum
		{
			get { return m_minimum; }
			set
			{
				if (m_minimum != value)
				{
					// Pushes the maximum up so the range never inverts.
					if (value > m_maximum)
						m_maximum = value;

					m_minimum = value;
					SetValidatedValue(m_value);
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether to display a thousands separator between each group of three digit when the value is larger than one thousand.
		/// </summary>
		/// <value>
		/// <b>true</b> if the thousands separator is to be displayed; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool ThousandsSeparator
		{
			get { return m_thousandsSeparator; }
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


		/// <summary>
		/// Gets or sets a value indicating whether the up-down control's value can be edited using the keyboard.
		/// </summary>
		/// <value><b>true</b> if the value cannot be changed using the keyboard; otherwise, <b>false</b>. The default is <b>false</b>.</value>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool ReadOnly
		{
			get { return m_readOnly; }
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

		/// <summary>
		/// Gets or sets a value indicating whether the value is automatically corrected when an invalid value is specified.
		/// </summary>
		/// <value><b>true</b> if the value is automatically corrected; otherwise, <b>false</b>.</value>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool AutoCorrectValue
		{
			get { return m_autoCorrectValue; }
			set
			{
				if (m_autoCorrectValue != value)
				{
					m_autoCorrectValue = value;
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether all text is automatically selected when up/down arrow is pressed (or click on up/down).
		/// </summary>
		/// <value>
		/// <b>true</b> if all text is automatically selected when down/up arrow is pressed (or click on up/down); otherwise, <b>false</b>.
		/// </value>
		[DefaultValue(true)]
		[XmlAttribute]
		public bool AutoSelectOnPlusMinus
		{
			get { return m_autoSelectOnPlusMinus; }
			set
			{
				if (m_autoSelectOnPlusMinus != value)
				{
					m_autoSelectOnPlusMinus = value;
				}
			}
		}

		/// <summary> 
		///  Gets or sets the length of SelectionStart control property. 
		///  This property is applicable only when AutoSelecOnUpDown is true. 
		///  It is ignore otherwise. 
		/// </summary> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			get
			{
				if (m_textBox != null)
					m_SelectionLength = m_textBox.SelectionLength;
				return m_SelectionLength;
			}
			set
			{
				if (m_textBox != null)
				{
					m_textBox.SelectionLength = value;
					m_SelectionStart = m_textBox.SelectionStart;
					m_textBox.ScrollToCaret();
				}
				else if (m_SelectionLength > 0 && (m_SelectionLength + value) > this.Text.Length)
				{
					m_SelectionLength = this.Text.Length - value;
				}
				m_SelectionLength = value;
			}
		}

		/// <summary> 
		///  Gets or sets the Start position of the SelectionStart property. 
		///  This property is applicable only when AutoSelecOnUpDown is true. It is ignore otherwise. 
		/// </summary> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get
			{
				if (m_textBox != null)
					m_SelectionStart = m_textBox.SelectionStart;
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

				else if (m_SelectionLength > 0 && (m_SelectionLength + value) > this.Text.Length)
				{
					m_SelectionLength = this.Text.Length - value;
				}
				m_SelectionStart = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether generation of text with none value is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if the generation of 'none' text when value equals none is allowed; otherwise, <b>false</b>.
		/// </value>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool AllowNoneValue
		{
			get { return m_allowNoneValue; }
			set
			{
				if (m_allowNoneValue != value)
				{
					m_allowNoneValue = value;
					if (!m_allowNoneValue)
						m_noneValue = false;
					else
						m_noneValue = m_noneValue;
					UpdateText();
				}
			}
		}

		/// <summary>
		/// Gets or sets a none text.
		/// </summary>
		/// <value></value>
		[XmlAttribute]
		[DefaultValue("None")]
		public string NoneText
		{
			get { return m_noneText; }
			set
			{
				if (m_noneText != value)
				{
					m_noneText = value;
					UpdateText();
				}
			}
		}

		/// <summary>
		/// Gets or sets the auto update value.
		/// </summary>
		/// <value>The auto update value.</value>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool AutoUpdateValue
		{
			get { return m_autoUpdateValue; }
			set
			{
				if (m_autoUpdateValue != value)
				{
					m_autoUpdateValue = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether none value enabled.
		/// </summary>
		/// <value><b>true</b> if the value is 'none'; otherwise, <b>false</b>.</value>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool NoneValue
		{
			get { return m_noneValue; }
			set
			{
				if (m_noneValue != value)
				{
					if (!m_allowNoneValue)
						m_noneValue = false;
					else
						m_noneValue = value;
					UpdateText();
					OnValueChanged(EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// Gets or sets the format string.
		/// </summary>
		/// <value>The format string.</value>
		[DefaultValue("")]
		[XmlAttribute]
		public string FormatString
		{
			get { return m_formatString; }
			set
			{
				if (m_formatString != value)
				{
					m_formatString = value;
					UpdateFormat();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to hexadecimal.
		/// </summary>
		/// <value><b>true</b> if hexadecimal enabled; otherwise, <b>false</b>.</value>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool Hexadecimal
		{
			get { return m_hexadecimal; }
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


		/// <summary>
		/// Gets or sets the up down alignment.
		/// </summary>
		/// <value>The up down align.</value>
		[DefaultValue(UpDownAlignment.Right)]
		[XmlAttribute]
		public UpDownAlignment UpDownAlign
		{
			get { return m_upDownAlign; }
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


		/// <summary>
		/// Gets or sets the up down style.
		/// </summary>
		/// <value>The up down style.</value>
		[DefaultValue(UpDownStyle.UpDown)]
		[XmlAttribute]
		public UpDownStyle UpDownStyle
		{
			get { return m_upDownStyle; }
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


		/// <summary>
		/// Gets or sets the value assigned to the up-down control.
		/// </summary>
		/// <value>
		/// The value assigned to this <see cref="UINumericUpDown"/>.
		///</value>
		[XmlAttribute]
		[DefaultValue(0)]
		public decimal Value
		{
			get { return m_value; }
			set
			{
				if (m_value != value)
				{
					SetValidatedValue(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the formated string that is dipslayed in the up down control.
		/// </summary>
		/// <value></value>
		/// <remarks>Setting this property has no effect since the <see cref="FormatString"/> simply returns the formatted <see cref="Value"/>.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// calculates Windows Forms full format string 
				string formatString = m_formatString == "" ? m_formatStringDefault : m_formatString;
				// Hexadecimal display converts the decimal to Int64 first. This rounds any
				// fraction to a whole number and throws OverflowException outside the Int64 range.
				if (m_noneValue)
					return m_noneText;
				else if (m_hexadecimal)
					return String.Format(formatString, System.Convert.ToInt64(m_value));
				else
					return String.Format(formatString, m_value);
			}

			set {}
		}

		[XmlIgnore]
		public override Alignment TextAlignment
		{
			get
			{
				return base.TextAlignment;
			}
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
		
		/// <summary>
		/// Gets or sets the width of up down.
		/// </summary>
		/// <value>The width of the up down.</value>
		[XmlAttribute]
		public int UpDownWidth
		{
			get { return m_upDownWidth; }
			set
			{
				if (m_upDownWidth != value)
				{
					m_upDownWidth = value;
					
					// Rounded-bounds clipping stays on only while the buttons have width.
					SetFlags(ElementInternalFlags.ClipRoundedBounds, m_upDownWidth>0);
					m_plusButtonRect.X = InvalidPosition;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}
		//----------------------------------------------------------------------------------------------

		/// <summary>
		/// Serialization support (for DesignerSerializationVisibility.Visible property).
		/// True if <see cref="UpDownWidth"/> must be serialized.
		/// </summary>
		/// <returns>True is property has set other than default value, false otherwise</returns>
		protected bool ShouldSerializeUpDownWidth()
		{
			// Compared against the DPI-scaled default, because ScaleElement multiplies the stored
			// width.
			return m_upDownWidth != Constants.DPIScaleX(12);
		}

		/// <summary>
		/// Calculates the size when the size is automatically calced as value depends on parents width ....
		/// </summary>
		/// <value>The default size.</value>
		protected override Size OnCalculateDesiredContentSize()
		{
			// Button space is added along the axis the buttons occupy. For example, Right with
			// width 12 and thickness 1 adds 2*(12+1) = 26 to the width.
			Size size = Size.Empty;
			switch (m_upDownAlign)
			{
				case UpDownAlignment.Left:
				case UpDownAlignment.Right:
				case UpDownAlignment.HorizontalSplit:
					size.Width += 2 * (m_upDownWidth + m_innerLinesThickness);
					break;
				case UpDownAlignment.Up:
				case UpDownAlignment.Down:
					size.Height += m_upDownWidth + m_innerLinesThickness;
					break;
				case UpDownAlignment.VerticalSplit:
					size.Height += 2 * (m_upDownWidth + m_innerLinesThickness);
					break;
			}

			using (UIGraphics g = CreateGraphicsEx())
			{
				Size textSize1 = Size.Empty;
				Size textSize2;
				if (m_noneValue)
					textSize2 = MeasureString(g.Graphics, m_noneText);
				else
				{
					// calculates Windows Forms full format string 
					string formatString = m_formatString == "" ? m_formatStringDefault : m_formatString;
					if (m_hexadecimal)
					{
						textSize1 = MeasureString(g.Graphics, String.Format(formatString, System.Convert.ToInt64(Minimum)));
						textSize2 = MeasureString(g.Graphics, String.Format(formatString, System.Convert.ToInt64(Maximum)));
					}
					else
					{
						textSize1 = MeasureString(g.Graphics, String.Format(formatString, Minimum));
						textSize2 = MeasureString(g.Graphics, String.Format(formatString, Maximum));
					}
				}

				// The width covers the wider of the minimum and maximum texts, so any value in
				// range fits. The height comes from the maximum's text.
				size.Height += textSize2.Height;
				size.Width += (textSize1.Width > textSize2.Width ? textSize1.Width : textSize2.Width);
			}
			return size;
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get { return new Size(60, 23); }
		}


		/// <summary>
		/// Handles parent changed event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			// The parts are registered again after every parent change.
			m_templates.RegisterAsTemplate(this);
			base.OnParentChanged(e);
		}

		/// <summary>
		/// Used internally when enabled state changed.
		/// </summary>
		protected internal override void OnEnabledChanged()
		{
			m_templates.Enabled(Enabled); // apply new parents state to the template
			base.OnEnabledChanged();
		}

		//##############################################################################################
		// paint
		//##############################################################################################

		/// <summary>
		/// Used for drawing background
		/// </summary>
		/// <param name="e">Event data.</param>
		/// <param name="org">Control orgin.</param>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point org)
		{
			ActualDrawObjects.m_tmpFlags |= BrushFlagsEx.Tile;
			base.OnPaintBackground(e, org);

			UISpinButton sb;
			Rectangle r = this.Bounds;
			Point offset = r.Location;
			Point contentLocation = ContentRectangle.Location;
			offset.Offset(contentLocation.X, contentLocation.Y);

			// Buttons are drawn in the background pass, behind the text box. An empty rectangle
			// skips them.
			if (m_plusButtonRect.Width > 0 && m_plusButtonRect.Height > 0)
			{
				if ((sb = PlusButton) != null)
				{
					sb.SetPosition(m_plusButtonRect.Location, m_plusButtonRect.Size);
					Point org1 = m_plusButtonRect.Location;
					org1.Offset(offset.X, offset.Y);
					sb.DrawElement(e, org1);
				}
			}

			if (m_minusButtonRect.Width > 0 && m_minusButtonRect.Height > 0)
			{
				if ((sb = MinusButton) != null)
				{
					sb.SetPosition(m_minusButtonRect.Location, m_minusButtonRect.Size);
					Point org1 = m_minusButtonRect.Location;
					org1.Offset(offset.X, offset.Y);
					sb.DrawElement(e, org1);
				}
			}
		}


		/// <summary>
		/// Used for drawing.
		/// </summary>
		/// <param name="e">Event data.</param>
		/// <param name="rect">Control bounds.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Point org = rect.Location;
            if (this.TextBox != null)
            {
                //offsets the textbox by the control padding
                Rectangle newRect = m_textBoxRect;
                // The text box rectangle is shrunk by the control padding on every paint, and the
                // part is repositioned before it draws.
                newRect.Offset(this.Padding.Left, this.Padding.Top);
                newRect.Width -= this.Padding.Horizontal;
                newRect.Height -= this.Padding.Vertical;

                TextBox.SetPosition(newRect.Location, newRect.Size);
                newRect.Offset(org.X, org.Y);
                TextBox.DrawElement(e, newRect.Location);
            }
            
            if (m_upDownAlign != UpDownAlignment.None && m_innerLinesThickness > 0 && m_upDownWidth > 0)
			{
				Color color = State == ElementState.Disabled ? this.DisabledBackground.BorderColor : State == ElementState.Focused ? this.FocusedBackground.BorderColor : this.BorderColor;
				// The lines are painted only for a fully opaque colour, the same test
				// PositionControls uses to reserve room for them.
				if (color.A == 255)
				{
					Rectangle r = m_textBoxRect;
					int offset = this.BorderOffset;
					// The brush is created once and recoloured afterwards, so painting does not
					// allocate a brush each time.
					if (m_innerLinesBrush == null)
						m_innerLinesBrush = new System.Drawing.SolidBrush(color);
					else
						m_innerLinesBrush.Color = color;

					r.Offset(org.X, org.Y);

					switch (m_upDownAlign)
					{
						case UpDownAlignment.Right:
							int left = r.Right;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							left += m_upDownWidth + m_innerLinesThickness;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							break;
						case UpDownAlignment.Left:
							left = org.X + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							left += m_upDownWidth + m_innerLinesThickness;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							break;
						case UpDownAlignment.HorizontalSplit:
							left = org.X + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							left = r.Right;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Top, m_innerLinesThickness, r.Height);
							break;
						case UpDownAlignment.Up:
							int top = org.Y + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, r.Left, top, r.Width, m_innerLinesThickness);
							left = (org.X + (r.Width - m_innerLinesThickness) / 2);
							top = org.Y;
							e.Graphics.FillRectangle(m_innerLinesBrush, left, top, m_innerLinesThickness, m_upDownWidth);
							break;
						case UpDownAlignment.Down:
							top = r.Bottom;
							e.Graphics.FillRectangle(m_innerLinesBrush, r.Left, top, r.Width, m_innerLinesThickness);
							left = (org.X + (r.Width - m_innerLinesThickness) / 2);
							e.Graphics.FillRectangle(m_innerLinesBrush, left, r.Bottom, m_innerLinesThickness, m_upDownWidth + m_innerLinesThickness);
							break;
						case UpDownAlignment.VerticalSplit:
							top = org.Y + m_upDownWidth;
							e.Graphics.FillRectangle(m_innerLinesBrush, r.Left, top, r.Width, m_innerLinesThickness);
							top = r.Bottom;
							e.Graphics.FillRectangle(m_innerLinesBrush, r.Left, top, r.Width, m_innerLinesThickness);
							break;
					}
				}
			}
			

			base.OnPaint(e, rect);
		}


        /// <summary>
        /// Gets a value specifying rectangle which can be used by children.
        /// </summary>
		public override Rectangle ContentRectangle
		{
			get
			{
				int iBorderOffset = BorderOffset;
				Size sz = Size;
				sz = new Size(sz.Width - 2 * iBorderOffset, sz.Height - 2 * iBorderOffset);

				Rectangle content = new Rectangle(iBorderOffset, iBorderOffset, sz.Width, sz.Height);
				// Layout is lazy. Any change that moves the parts sets m_plusButtonRect.X to
				// InvalidPosition, and the next read of this property rebuilds all three
				// rectangles from the current size.
				if (m_plusButtonRect.X == InvalidPosition)
					this.PositionControls(sz);
				return content;
			}
		}

        /// <summary>
        /// Gets a value indicating whether the textbox or this control has focus.
        /// </summary>
		public override bool Focused
		{
			get
			{
				return base.Focused || (m_textBox != null ? m_textBox.Focused : false);
			}
		}

        /// <summary>
        /// Use to validate the user inserted value
        /// </summary>
		public void UpdateValue()
		{
            m_disableUpdateText = true;
			ParseText(false, true);
			Invalidate();
            m_disableUpdateText = false;
		}

		//----------------------------------------------------------------------------------------------
		// protected methods
		//----------------------------------------------------------------------------------------------
		private void SetValidatedValue(decimal val)
		{
			// Clamps to the minimum first and then the maximum. The range setters keep minimum at
			// or below maximum, so the result always lies inside. For example, 150 with range
			// 0..100 becomes 100.
			if (val < m_minimum)
				val = m_minimum;
			if (val > m_maximum)
				val = m_maximum;

			// ValueChanged fires only on a real change, including a change caused by re-clamping
			// after a range change.
			if (m_value != val)
			{
				m_value = val;
				UpdateText();
				OnValueChanged(EventArgs.Empty);
			}
		}

		private void UpdateFormat()
		{
			// Hexadecimal wins over DecimalPlaces and ThousandsSeparator.
			if (m_hexadecimal)
				m_format = "{0:X}";

			else if (m_decimalPlaces < 0)
			{
				// With no forced places, up to ten fractional digits are shown without trailing
				// zeros.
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

				// Example: DecimalPlaces 2 with separators gives "{0:#,0.00}", so 1234.5 shows as
				// "1,234.50" in a culture using a comma for groups. DecimalPlaces 0 gives
				// "{0:0.}", which shows no fraction.
				for (int i = 0; i < m_decimalPlaces; ++i)
					m_format += "0";

				m_format += "}";
			}

			// formatStringDefault is inserted into MS NumericUpDown so that it has formatted correctly
			// so we must remove what was inserted and insert our new m_format there instead
			int formatStart = m_formatStringDefault.IndexOf('{');
			if (formatStart < 0)
				formatStart = 0;
			int formatEnd = m_formatStringDefault.IndexOf('}');
			if (formatEnd < 0)
				formatEnd = m_formatStringDefault.Length - 1;

			// Replaces the first {...} placeholder in the default string with the new format,
			// keeping any text around it. If no brace is found, the bounds fall back to the whole
			// string.
			m_formatStringDefault = m_formatStringDefault.Remove(formatStart, formatEnd - formatStart + 1);
			m_formatStringDefault = m_formatStringDefault.Insert(formatStart, m_format);

			UpdateText();
		}

		private void UpdateText()
		{
            // UpdateValue sets this flag while it parses. Committing the value would otherwise
            // rewrite the text the user is still typing.
            if (m_disableUpdateText)
                return;

			if (m_textBox == null)
				return;

			// While editing, the box shows only the bare number format, without FormatString's
			// surrounding text, so what the user types can be parsed back. Unfocused, it shows the
			// full Text.
			if (Focused)
			{
				if (m_noneValue)
					m_textBox.Text = m_noneText;
				else if (m_hexadecimal)
					m_textBox.Text = String.Format(m_format, System.Convert.ToInt64(m_value));
				else
					m_textBox.Text = String.Format(m_format, m_value);
			}
			else
				m_textBox.Text = Text;
            
			// Reapplies the stored selection after each rewrite, so a step leaves the digits
			// selected. Setting Text would otherwise reset the selection.
			if (m_autoSelectOnPlusMinus)
			{
				m_textBox.SelectionStart = m_SelectionStart;
				m_textBox.SelectionLength = m_SelectionLength;
			}

			Invalidate();
		}

		private void ParseText(bool bValueChange, bool allowNull)
		{
			try
			{
                // With AllowNoneValue, empty text or the none text never reaches the number
                // parser. It either becomes the none state or clears it, and Value stays
                // unchanged.
                bool IsEmpty = m_textBox.Text == "";
				if (AllowNoneValue)
				{
					if (IsEmpty || m_textBox.Text == m_noneText)
					{
						if (allowNull)
						{
							// The none state is entered only when allowNull is set, and then only
							// if this is not a step, or the text is really empty. A step from the
							// buttons passes allowNull false, so it always leaves the none state.
							if (!bValueChange || IsEmpty) // none
							{
								NoneValue = true;
								return;
							}
						}

						NoneValue = false; // reset
						return;
					}
				}
				// Spaces are stripped because key entry accepts them. Decimal.Parse uses the
				// current culture with number style, so group separators written by the
				// ThousandsSeparator format still parse back.
				string text = m_textBox.Text.Replace(" ", "");
				// A lone minus sign counts as zero. The Value setter then clamps it into range.
				if (text == "-")
				{
					Value = 0;
				}
				else if (m_hexadecimal)
				{
					// Hex input is read as an unsigned hex number. The minus key is refused in hex
					// mode, so a sign never has to be handled here.
					Value = Int64.Parse(text, System.Globalization.NumberStyles.HexNumber);
				}
				else
				{
					Value = Decimal.Parse(text);
				}
				NoneValue = false;
			}
			catch // wrong number
			{
				// Any parse failure, including a format or overflow error, drops the typed text
				// and rewrites the box from the last valid value.
				NoneValue = false; // just to be sure
				UpdateText();
			}
		}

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

		//----------------------------------------------------------------------------------------------

		protected override void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			// The disabled text colour is copied into the text box under suspension, so the copy
			// does not trigger an extra repaint.
			m_templates.SuspendTemplateInvalidate = true;
			if ((e.Property & TextProperty.ForeColor) == TextProperty.ForeColor && m_textBox != null)
			{
				m_textBox.DisabledText.ForeColor = this.DisabledText.ForeColor;
			}
			m_templates.SuspendTemplateInvalidate = false;

			base.OnForegroundChanged(sender, e);
		}

		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			// A change in border thickness moves the content area, so the part layout is marked
			// stale.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
				m_plusButtonRect.X = InvalidPosition;

			base.OnBackgroundChanged(sender, e);
		}
		//----------------------------------------------------------------------------------------------
		// Position controls
		//----------------------------------------------------------------------------------------------

		private void PositionControls(Size sz)
		{
			m_templates.SuspendTemplateInvalidate = true;

			int buttonWidth;
			int tl = 0;
			// The inner lines only count toward the layout when they will actually be painted.
			// OnPaint draws them only for a fully opaque border colour, so a translucent border or
			// zero thickness leaves no gap between the text box and the buttons.
			int outThickness = (m_innerLinesThickness <= 0 || this.BorderColor.A != 255) ? 0 : m_innerLinesThickness;
			switch (m_upDownAlign)
			{
				case UpDownAlignment.Right:
					// Worked example for a content size of 80x20, button width 12 and an opaque
					// 1-pixel line: the text box is 80 - 2*(12+1) = 54 wide, plus sits at x = 55
					// and minus at x = 54 + 12 + 2 = 68, ending exactly at 80.
					m_textBoxRect = new Rectangle(tl, tl, sz.Width - 2 * (tl + m_upDownWidth + outThickness), sz.Height - 2 * tl);
					m_plusButtonRect = new Rectangle(m_textBoxRect.Right + outThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right + m_upDownWidth + 2*outThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.Left:
					m_textBoxRect = new Rectangle(tl + 2 * (m_upDownWidth + outThickness), tl, sz.Width - 2 * (tl + m_upDownWidth), sz.Height - 2 * tl);
					m_plusButtonRect = new Rectangle(tl, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(tl + m_upDownWidth + outThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.HorizontalSplit:
					buttonWidth = m_upDownWidth + outThickness;
					m_textBoxRect = new Rectangle(tl + buttonWidth, tl, sz.Width - 2 * (buttonWidth + tl), sz.Height - 2 * tl);
					m_plusButtonRect = new Rectangle(tl, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right + outThickness, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					break;
				case UpDownAlignment.Up:
					m_textBoxRect = new Rectangle(tl, tl + m_upDownWidth + outThickness, sz.Width - 2 * tl, sz.Height - 2 * tl - m_upDownWidth);
					buttonWidth = (m_textBoxRect.Width - outThickness) / 2;
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, tl, buttonWidth, m_upDownWidth);
					// When the line thickness is even, the minus button gets one extra pixel. The
					// text box width minus the line is split by integer division, and this adjusts
					// the second half.
					buttonWidth = buttonWidth + (outThickness % 2 == 0 ? 1 : 0);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right - buttonWidth, tl, buttonWidth, m_upDownWidth);
					break;
				case UpDownAlignment.Down:
					m_textBoxRect = new Rectangle(tl, tl, sz.Width - 2 * tl, sz.Height - 2 * tl - m_upDownWidth - outThickness);
					buttonWidth = (m_textBoxRect.Width - outThickness) / 2;
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + outThickness, buttonWidth, m_upDownWidth);
					buttonWidth = buttonWidth + (outThickness % 2 == 0 ? 1 : 0);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right - buttonWidth, m_textBoxRect.Bottom + outThickness, buttonWidth, m_upDownWidth);
					break;
				case UpDownAlignment.VerticalSplit:
					buttonWidth = m_upDownWidth + outThickness;
					m_textBoxRect = new Rectangle(tl, tl + buttonWidth, sz.Width - 2 * tl, sz.Height - 2 * (tl + buttonWidth));
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, tl, m_textBoxRect.Width, m_upDownWidth);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + outThickness, m_textBoxRect.Width, m_upDownWidth);
					break;
				case UpDownAlignment.None:
					m_textBoxRect = new Rectangle(tl, tl, sz.Width - 2 * tl, sz.Height - 2 * tl);
					m_plusButtonRect = Rectangle.Empty;
					m_minusButtonRect = Rectangle.Empty;
					break;
			}
			// DownUp swaps only the rectangles. Each button keeps its arrow and its spin handler,
			// so the up arrow keeps incrementing from the other side.
			if (m_upDownStyle == UpDownStyle.DownUp)
			{
				Rectangle tmp = m_plusButtonRect;
				m_plusButtonRect = m_minusButtonRect;
				m_minusButtonRect = tmp;
			}

            // Workaround: We need to prevent UpdateScheduled status for 
            // plusButton, minusButton and textBox that may occur during 
            // proper Layout calculation in this place.
            PlusButton.Layout = ElementLayout.Empty;
            MinusButton.Layout = ElementLayout.Empty;
            TextBox.Layout = ElementLayout.Empty;

			m_templates.SuspendTemplateInvalidate = false;
		}

		//----------------------------------------------------------------------------------------------
		// events
		//----------------------------------------------------------------------------------------------

		private void OnPlusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			IncDecValue(true, e.IncreaseRate);
		}

		private void OnMinusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			IncDecValue(false, e.IncreaseRate);
		}

		private void IncDecValue(bool inc, int incrementRate)
		{
			// Typed text is committed before stepping, so the step starts from what the user sees.
			ParseText(true, false);
			try
			{
				// Nothing happens at a bound, so a step never raises ValueChanged there.
				if (inc && this.Value >= this.Maximum)
					return;
				if (!inc && this.Value <= this.Minimum)
					return;

				// Holding a button raises the rate, and each level multiplies the step by ten.
				// With Increment 0.5, rate 1 steps by 0.5 and rate 3 by 50.
				double pow = Math.Pow(10, incrementRate - 1);

				// The calculation of the incrementaion was added in order to accelerate leting the user set
				// the control value quickly by keeping mouse over the plus\minus button (buttons) and simulating 
				// mouse click on the buttons
				decimal newIncrement = m_increment*System.Convert.ToDecimal(pow);
				// The Value setter clamps the result to the range. If decimal arithmetic overflows
				// with a huge rate, the handler below jumps straight to the bound in the step's
				// direction.
				if (inc)
					this.Value += newIncrement;
				else
					this.Value -= newIncrement;
			}
			catch (OverflowException)
			{
				// This catch was added in cases that the the incrementaion rate is too big
				// so that the overflow error occured and in order to avoid the change of 
				// the mouse cursor.
				if (inc)
					this.Value = this.Maximum;
				else
					this.Value = this.Minimum;
			}
		}

		/// <summary>
		/// Called when mouse button is pressed on control.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Hit tests run in order plus, minus, then text box. An empty rectangle, as with
			// alignment None, never matches.
			if (m_plusButtonRect.Contains(e.Location))
			{
				// Pressing a button focuses the text box before the press is passed on, so the
				// step's text rewrite happens in focused form.
				e.Set(PlusButton, true);
				FocusTextBox();
				PlusButton.ProcessMouseDown(e);
			}
			else if (m_minusButtonRect.Contains(e.Location))
			{
				e.Set(MinusButton, true);
				FocusTextBox();
				MinusButton.ProcessMouseDown(e);
			}
			else if (m_textBoxRect.Contains(e.Location))
			{
				e.Set(TextBox, true);
				TextBox.ProcessMouseDown(e);
				FocusTextBox();
			}
		}

		/// <summary>
		/// Called when value has changed.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Called when value has changed.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnValueChanged(EventArgs e)
		{
			if(ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		private void OnTemplateInvalidated(object sender, UIInvalidateEventArgs e)
		{
			// Layout and scaling set this flag while they move the parts, so those moves do not
			// each invalidate the control.
			if (m_templates.SuspendTemplateInvalidate)
				return;
			
			UIElement element = sender as UIElement;
			if (element != null)
				this.Invalidate();
		}

		private void FocusTextBox()
		{
			// Refreshes the text when focus arrives, switching the box to its bare editable
			// format.
			if (m_textBox != null && !m_textBox.Focused)
			{
				m_textBox.Focus();
				this.UpdateText();
			}
		}

		/// <summary>
		/// Used internally when got focus.
		/// </summary>
		protected internal override void OnGotFocus()
		{
			this.FocusTextBox();
		}

		/// <summary>
		/// Used internally when lost focus.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			// Swaps the box back to the full formatted Text once neither this control nor its text
			// box holds focus.
			if (!this.Focused)
			{
				this.UpdateText();
				base.OnLostFocus();
			}
		}

        void OnTextBoxGotFocus(object sender, EventArgs e)
        {
			// m_focusLost is true only when the previous loss of text box focus also left the
			// whole control. Focus moving back from a button to the text box therefore does not
			// raise GotFocus again.
			if (m_focusLost)
				base.OnGotFocus();
		}

        void OnTextBoxLostFocus(object sender, EventArgs e)
        {
			// Focus passing between the text box and this control counts as still focused. The
			// text is committed only when focus leaves both.
			m_focusLost = !this.Focused;
			if (!this.Focused)
			{
				// Stops the spin buttons' auto-repeat so no step lands after the control has lost
				// focus.
				this.PlusButton.Stop();
				this.MinusButton.Stop();
				ParseText(false, true);
				this.OnLostFocus();
			}
		}

		void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			// Check if float value compensated
			if (e.KeyValue == (int)Keys.OemPeriod && this.DecimalPlaces < 0)
				return;

			this.OnKeyDown(e);
			if (e.Handled)
				return;

			// Arrow keys act as a single step of the buttons at rate 1.
			if (e.KeyCode == Keys.Up)
			{
				OnPlusButtonSpinChanged(this,new UISpinChangedEventArgs(1));
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Down)
			{
				OnMinusButtonSpinChanged(this,new UISpinChangedEventArgs(1));
				e.Handled = true;
			}
		}

		void OnTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}

		void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			// Subscribers see the key first and can veto it by setting Handled.
			this.OnKeyPress(e);
			if (e.Handled)
				return;

            string decimalSeperator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

			// Key filter. Digits are always allowed, and hex letters only in hex mode. The decimal
			// separator is allowed only with positive DecimalPlaces, when the text has none yet or
			// is fully selected and about to be replaced. A minus sign is allowed only at the
			// start and never in hex. Spaces and backspace pass, and everything else is swallowed.
			if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				;	// fall through and dont set Handled to true
			}
			else if (m_hexadecimal && e.KeyChar >= 'a' && e.KeyChar <= 'f')
			{
				;	// fall through and dont set Handled
			}
			else if (m_hexadecimal && e.KeyChar >= 'A' && e.KeyChar <= 'F')
			{
				;	// fall through and dont set Handled
			}
			else if (!m_hexadecimal && Convert.ToString(e.KeyChar) == decimalSeperator
				&& this.DecimalPlaces > 0
				&& ((m_textBox.SelectionLength == m_textBox.Text.Length) || m_textBox.Text.IndexOf(decimalSeperator) < 0))
			{
				;	// fall through and dont set Handled
			}
			else if (!m_hexadecimal && e.KeyChar == '-' && m_textBox.SelectionStart == 0)
			{
				;	// fall through and dont set Handled
			}
			else if (e.KeyChar == ' ') // for untrimmed numbers
			{
				;
			}
			else if (e.KeyChar == (char) 8)	// backspace
			{
				;
			}
			else if (e.KeyChar == (char) 13)
			{
				// Enter commits the typed text and is not inserted.
				ParseText(false, true);
				e.Handled = true;
			}
			else
                e.Handled = true;        // any other case dont allow typing
		}

		void OnTextBoxTextChanged(object sender, EventArgs e)
		{
			if (this.Focused)
			{
				// AutoCorrectValue restores the last in-range text. The caret moves back one
				// place, to before the character that broke the range.
				if (this.AutoCorrectValue && this.OutOfRange())
				{
					int pos = m_textBox.SelectionStart - 1;
					m_textBox.Text = m_oldValue;
					m_textBox.SelectionStart = pos;
				}
				else
				{
					m_oldValue = m_textBox.Text;
				}
				// AutoUpdateValue commits every edit to Value while typing.
				if (this.AutoUpdateValue)
				{
					this.UpdateValue();
				}
			}
            base.OnTextChanged(e);
		}

		private bool OutOfRange()
		{
			decimal enteredValue = new decimal(0);
			string Text = m_textBox.Text;
			// Empty text counts as 0, so it is out of range whenever 0 lies outside the range.
			if (Text != "")
			{
				Text = Text.Replace(" ", "");
				if (Text != "")
				{
					if (Text == "-")
					{
						// A lone minus sign is acceptable only when negative values are allowed.
						return !(m_minimum < 0);
					}
					if (m_hexadecimal)
					{
						long hex;
						if (!Int64.TryParse(Text, System.Globalization.NumberStyles.HexNumber, null, out hex))
							return false;
						enteredValue = hex;
					}
					else if (!decimal.TryParse(Text, out enteredValue))
						return false;
				}
			}
			return ((enteredValue < this.m_minimum || enteredValue > this.m_maximum));
		}

		//----------------------------------------------------------------------------------------------

		//------------------------------------------------------------------------------
		// default appearance
		//------------------------------------------------------------------------------		
		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
			Themes.Colors colors = style.Theme.DefaultColors;

			Themes.UITheme theme = style.Theme;
			colors.DefaultEditableAppearance(p);

			// default corner radii
			if (theme.DefaultCornerRadius >= 0)
				m_roundedCornerRadius = (short)theme.DefaultCornerRadius;

			this.m_textAlignment = Alignment.Center;

			m_padding = new Thickness(3, 2, 3, 2);

			m_layout.Size = new Size(80, 20);

			Themes.UIStyle sub;

			// increase button
			sub = style.AddElementStyle("PlusButton");
			// Each button style gets inverted colours while it is pressed.
			if (sub != null)
			{
				p = sub.UIBaseAppearance;
				p.Set(colors.Window, Color.Transparent, colors.WindowText);
				UIAppearance.Set(ref p.Pressed, colors.WindowText, Color.Transparent, colors.Window);
			}

			// decrease button
			sub = style.AddElementStyle("MinusButton");
			if (sub != null)
			{
				p = sub.UIBaseAppearance;
				p.Set(colors.Window, Color.Transparent, colors.WindowText);
				UIAppearance.Set(ref p.Pressed, colors.WindowText, Color.Transparent, colors.Window);
			}
		}
	}
}
