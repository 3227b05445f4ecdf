/*
 * Draws and edits its own single-line or multi-line text, with the caret, the selection, a
 * placeholder text, password masking, embedded buttons and a bordered, partly transparent
 * background, all painted by the control itself rather than by a native edit box. Every edit goes
 * through Paste or Delete into the Text setter, which clamps the signed selection in m_selStart
 * and m_selLength via EnsureSelection and then repaints. OnPaint records the text rectangle in
 * m_textDisplayRectangle, and hit testing, ScrollToCaret, multiline key moves and the multiline
 * branch of EnsureSelection read it later, so those steps do nothing until the first paint. The
 * border, background and buttons are cached in a named back buffer and redrawn only after
 * SetBackgroundDirty or a detected change. Text, caret and selection are drawn on every paint,
 * shifted by m_textScrollPosition, which ScrollToCaret updates after key and mouse input.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using Renvaren.Drawing;

namespace Renvaren.Controls.CommonControls
{
	#region TouchTextBox Class

	/// <summary>
	/// Represents a text control that can be added to a form.
	/// </summary>
	public class TouchTextBox : Control
	{
		#region Static fields

		/// <summary>
		/// Shared by every instance: EnterKey inserts this string in all multiline boxes, so
		/// changing it changes line breaks everywhere at once.
		/// </summary>
		private static string m_newLine;

		#endregion

		#region Static and Const Methods

		#region Public

		/// <summary>
		/// Gets or sets the string inserted as a line break.
		/// </summary>
		public static string NewLine
		{
			get
			{
				return m_newLine;
			}
			set
			{
				m_newLine = value;
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Sets a CR LF default before any instance exists; Backspace and Delete treat a CR LF
		/// pair, in either order, as one unit, so one keypress removes this break.
		/// </summary>
		static TouchTextBox()
		{
			m_newLine = "\r\n";
		}

		#endregion

		#endregion

		#region Private data fields

		/// <summary>
		/// Last factor seen by ScaleControl; comparing against it keeps a repeated call with the
		/// same factor from scaling the sizes again.
		/// </summary>
		SizeF m_scaleFactor   = new SizeF(1.0f,1.0f);

		// container
		private Rectangle m_textBoxMargin         = new Rectangle(5, 2, 5, 2);
		/// <summary>
		/// Kept at 1 or more by the setter and by ScaleControl; TextBoxMargin and ClientArea ignore
		/// it when BorderStyle is NoBorder.
		/// </summary>
		private int m_borderSize                  = 1;
		private RenvarenBorderStyle m_borderStyle    = RenvarenBorderStyle.Flat;
		private Color m_borderColor               = SystemColors.WindowFrame;
		private int m_borderCornerSize            = 10;
		private bool m_borderShadow               = true;
		private Color m_disabledForeColor         = SystemColors.GrayText;
		/// <summary>
		/// Effective back color of the last background paint, which is the parent's color when this
		/// control is transparent; DrawBackground compares it to spot a change that the property
		/// setters never reported.
		/// </summary>
		private Color m_lastBackColor;

		// background image
		private Image m_backgroundImage           = null;
		/// <summary>
		/// When true, DrawBackground repaints the cached picture instead of reusing the back
		/// buffer; SetBackgroundDirty sets it and every DrawBackground run clears it.
		/// </summary>
		private bool m_backgroundDirty            = true;
		/// <summary>
		/// Held in the range 0 to 1 and turned into a byte at draw time, so 0.5 becomes alpha 127.
		/// </summary>
		private double m_backgroundOpacity        = 1.0;
		private Rectangle m_lastBackgroundBounds  = Rectangle.Empty;
		/// <summary>
		/// Previous parent, kept because OnParentChanged runs after Parent already names the new
		/// one and still has to unsubscribe from the old one.
		/// </summary>
		private Control m_parent                  = null;
		/// <summary>
		/// Created once and reused, so the instance removed from the old parent's event is the same
		/// one that was added to it.
		/// </summary>
		private EventHandler m_parentBackgroundInvalidated = null;

		// text
		private Timer m_caretTimer;
		/// <summary>
		/// Flipped by the caret timer; OnPaint draws the caret only while this is true.
		/// </summary>
		private bool m_caretVisible               = false;
		private Color m_caretColor                = SystemColors.WindowText;
		private int m_caretWidth                  = 2;
		/// <summary>
		/// Anchor of the selection; the caret sits at m_selStart + m_selLength.
		/// </summary>
		private int m_selStart                    = 0;
		/// <summary>
		/// Signed: a negative length extends the selection to the left of the anchor. For example,
		/// start 5 and length -3 select characters 2 to 4, with the caret at 2.
		/// </summary>
		private int m_selLength                   = 0;
		private bool m_hideSelection              = true;
		private TouchTextBoxSelectionMode m_textSelectionMode = TouchTextBoxSelectionMode.Always;
		private Color m_selectedBackColor         = SystemColors.Highlight;
		private Color m_selectedForeColor         = SystemColors.HighlightText;
		/// <summary>
		/// Null stands for no placeholder; the DefaultText getter turns it into an empty string.
		/// </summary>
		private string m_defaultText              = null;
		private TouchTextBoxDefaultTextVisibleMode m_defaultTextVisibleMode = TouchTextBoxDefaultTextVisibleMode.UnlessFocused;
		private Color m_defaultTextColor          = SystemColors.GrayText;
		/// <summary>
		/// Built in the constructor as an italic copy of the font current at that time.
		/// </summary>
		private Font m_defaultTextFont;
		private bool m_rightToLeft                = false;
		private HorizontalAlignment m_textAlign   = HorizontalAlignment.Left;
		/// <summary>
		/// The zero character means no masking; any other value replaces every visible character in
		/// DisplayText and blocks Copy and Cut.
		/// </summary>
		private char m_passwordChar               = '\0';
		private bool m_readOnly                   = false;
		/// <summary>
		/// Checked only by Paste, which treats zero or less as Int16.MaxValue; assigning Text
		/// directly is not truncated.
		/// </summary>
		private int m_maxLength                   = Int16.MaxValue;
		private bool m_multiline                  = false;
		private bool m_wordWrap                   = true;
		private TouchTextBoxCharacterCasing m_characterCasing = TouchTextBoxCharacterCasing.Normal;
		private bool m_acceptsReturn              = true;

		// computed values
		private Rectangle m_textDisplayRectangle  = Rectangle.Empty;
		/// <summary>
		/// Offset added to the text, caret and hit-test positions; negative values shift the text
		/// left or up so the caret stays in view. Only ScrollToCaret changes it, and the text
		/// rectangle above it is written by OnPaint.
		/// </summary>
		private Point m_textScrollPosition        = Point.Empty;

		#endregion

		#region Button data fields

		// buttons
		private TouchTextBoxButtonCollection m_buttons;
		/// <summary>
		/// Enter calls PerformClick on this button; nothing requires it to be one of Buttons.
		/// </summary>
		private TouchTextBoxButton           m_acceptButton;
		/// <summary>
		/// Button hit by the last left press; later moves and the release go to it instead of to
		/// the text, and OnMouseUp clears it.
		/// </summary>
		private TouchTextBoxButton           m_pressedButton;
		/// <summary>
		/// Layout bounds of the pressed button at the moment of the press, passed on to its
		/// MouseMove and MouseUp.
		/// </summary>
		private Rectangle                    m_pressedButtonBounds;
		/// <summary>
		/// Gap after each button; on the side facing the text, ButtonTextSpace takes its place (see
		/// the end of DrawButtons).
		/// </summary>
		private int m_buttonSpace                 = 5;
		private int m_buttonTextSpace             = 5;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TouchTextBox class.
		/// </summary>
		public TouchTextBox()
		{
			// http://www.opennetcf.com/Forums/viewtopic.php?t=13902
			// on Windows Mobile (CF 3.5) you need to set double control style
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				// Each member is looked up by reflection and used only when found, so the
				// constructor still runs on a runtime that lacks SetStyle or DoubleBuffered.
				Type thisType = this.GetType();
				if (thisType != null)
				{
					MethodInfo mi = thisType.GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (mi != null)
					{
						mi.Invoke(this, new object[] { 2048 /* ControlStyles.SupportsTransparentBackColor */, true });
					}

					PropertyInfo pi = thisType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(bool), new Type[] { }, null);
					if (pi != null)
					{
						// Desktop painting relies on this double buffering; on Windows CE, OnPaint
						// draws into a shared back buffer instead.
						pi.SetValue(this, true, null);
					}

				}
			}

			// Resets the same values the field initializers set, so the constructor's starting
			// state does not depend on them.
			m_backgroundImage = null;
			m_backgroundOpacity = 1.0f;

			BackColor = SystemColors.Window;

			// Placeholder font: the control's current font in italics.
			m_defaultTextFont = new Font(Font.Name, Font.Size, FontStyle.Italic);

			// buttons
			m_buttons = new TouchTextBoxButtonCollection();
			// Buttons are painted into the cached background, so any change to the collection
			// marks that cache dirty.
			m_buttons.Inserted += new TouchTextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Removed += new TouchTextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Cleared += new TouchTextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Changed += new TouchTextBoxButtonEventHandler(ButtonsChanged);
			// Clicks reported by the collection are re-raised as this control's ButtonClick.
			m_buttons.Click += new TouchTextBoxButtonEventHandler(ButtonsClick);
			m_acceptButton = null;

			m_pressedButton = null;
			m_pressedButtonBounds = Rectangle.Empty;

			m_buttonSpace = 5;
			m_buttonTextSpace = 5;

			m_textBoxMargin = new Rectangle(5, 2, 5, 2);

			// Blinks the caret every 500 ms; it starts disabled and runs only while the control
			// has focus.
			m_caretTimer = new Timer();
			m_caretTimer.Enabled = false;
			m_caretTimer.Interval = 500;
			m_caretTimer.Tick+=new EventHandler(CaretTimerTick);

			// http://opennetcf.org/forums/topic.asp?TOPIC_ID=3074
			if (Environment.OSVersion.Platform != PlatformID.WinCE)
			{
				// This method does not work on CE 5 and below, as they do not have built in
				// support for an IBeam cursor. So, a **DEFAULT CURSOR** will be used.
				Type thisType = typeof(Cursors);
				// Fetched by reflection so that the default cursor stays in place when Cursors has
				// no IBeam property.
				PropertyInfo pi = thisType.GetProperty("IBeam", typeof(Cursor), new Type[] { });
				if (pi != null)
				{
					object ibeamCursor = pi.GetValue(null, null);
					if (ibeamCursor != null)
					{
						pi = this.GetType().GetProperty("Cursor", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, typeof(Cursor), new Type[] { }, null);
						if (pi != null)
						{
							pi.SetValue(this, ibeamCursor, null);
						}
					}
				}
			}
			// With the default margin and a 1-pixel border this leaves an 88 by 14 text area
			// before buttons, as traced in TextBoxMargin.
			Size = new Size(100, 20);
		}

		#endregion

		#region Destructor

		protected override void Dispose(bool disposing)
		{
			// The new delegates compare equal to the subscribed ones because delegate equality
			// checks target and method, so each -= removes the handler that was added.
			if (disposing)
			{
				if (m_buttons != null)
				{
					// make sure all handlers are removed
					m_buttons.Inserted -= new TouchTextBoxButtonEventHandler(this.ButtonsChanged);
					m_buttons.Removed -= new TouchTextBoxButtonEventHandler(this.ButtonsChanged);
					m_buttons.Cleared -= new TouchTextBoxButtonEventHandler(this.ButtonsChanged);
					m_buttons.Changed -= new TouchTextBoxButtonEventHandler(this.ButtonsChanged);
					m_buttons.Click -= new TouchTextBoxButtonEventHandler(this.ButtonsClick);
					// Cleared after unhooking, so the collection's Cleared event no longer reaches
					// this control.
					m_buttons.Clear();
				}
				if (m_caretTimer != null)
				{
					m_caretTimer.Enabled = false;
					m_caretTimer.Tick -= new EventHandler(CaretTimerTick);
					m_caretTimer.Dispose();
				}
			}
			// These references are dropped whether disposing is true or false.
			m_buttons = null;
			m_caretTimer = null;

			m_parent = null;

			m_acceptButton = null;

			// clear the background image
			m_backgroundImage = null;

			m_defaultTextFont = null;

			m_pressedButton = null;

			base.Dispose(disposing);
		}


		#endregion

		#region protected override void ScaleControl(SizeF factor, BoundsSpecified specified)

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);

			// Multiplies the current values, so successive different factors compound: a border of
			// 1 becomes 2 at factor 2.0 and then 3 at factor 1.5. The casts truncate, so a corner
			// of 10 at factor 1.25 becomes 12.
			if (m_scaleFactor != factor)
			{

				m_borderSize = (int)(BorderSize * factor.Width );
				if (m_borderSize < 1)
				{
					// Scaling down can truncate to 0, for example 1 at factor 0.5; the border is
					// kept at least one pixel wide.
					m_borderSize = 1;
				}
				m_borderCornerSize = (int)(BorderCornerSize * factor.Width );
				m_caretWidth = (int)(CaretWidth * factor.Width );
				m_buttonSpace = (int)(ButtonSpace * factor.Width );
				m_buttonTextSpace = (int)(ButtonTextSpace * factor.Width);
				// X and Width are scaled by the horizontal factor and Y and Height by the vertical
				// one, since they are left, top, right and bottom margins.
				m_textBoxMargin = new Rectangle((int)(ContentMargin.X * factor.Width), (int)(ContentMargin.Y * factor.Height),
					(int)(ContentMargin.Width * factor.Width), (int)(ContentMargin.Height * factor.Height));
				m_buttons.Scale(factor);
			}
			m_scaleFactor = factor;		
	
		}

		#endregion

		#region Public Properties

		#region General

		/// <summary>
		/// Gets or sets the border style for the control.
		/// </summary>
		public RenvarenBorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				if( m_borderStyle != value ) 
				{
					m_borderStyle = value;
					// Border changes only affect the cached background, so marking it dirty is
					// enough to repaint them.
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="BorderStyle"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="BorderStyle"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeBorderStyle()
		{
			return (this.BorderStyle !=RenvarenBorderStyle.Flat);
		}

		/// <summary>
		/// Resets the <see cref="BorderStyle"/> property to its default value.
		/// </summary>
		public virtual void ResetBorderStyle()
		{
			this.BorderStyle = RenvarenBorderStyle.Flat;
		}

		/// <summary>
		/// Gets or sets the size of the control border.
		/// </summary>
		public int BorderSize
		{
			get
			{
				return m_borderSize;
			}
			set
			{
				if( m_borderSize != value ) 
				{
					// The clamp runs after the change check, so setting 0 stores 1.
					if (value < 1)
					{
						value = 1;
					}
					m_borderSize = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of control border.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				if( m_borderColor != value ) 
				{
					// Color.Empty means "restore the system default"; the same rule holds for the
					// other color setters below.
					if (value == Color.Empty)
					{
						value = SystemColors.WindowFrame;
					}

					m_borderColor = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border corner size for the RoundedNoShadow border style.
		/// </summary>
		public int BorderCornerSize
		{
			get
			{
				return m_borderCornerSize;
			}
			set
			{
				if( m_borderCornerSize != value )
				{
					// Negative values become 0; DrawBackground further limits the corner to half
					// of the smaller side.
					if( value < 0 )
						value = 0;

					m_borderCornerSize = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Controls whether the border will have shadow applied.
		/// </summary>
		public bool BorderShadow
		{
			get
			{
				return m_borderShadow;
			}
			set
			{
				if( m_borderShadow != value ) 
				{
					m_borderShadow = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of the disabled control.
		/// </summary>
		public Color DisabledForeColor
		{
			get
			{
				return m_disabledForeColor;
			}
			set
			{
				if( m_disabledForeColor != value ) 
				{
					if (value == Color.Empty)
					{
						value = SystemColors.GrayText;
					}
					m_disabledForeColor = value;
					// Only the text color changes, so a plain Invalidate is enough and the cached
					// background is kept.
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the opacity of the background color.
		/// </summary>
		public double BackgroundOpacity
		{
			get
			{
				return m_backgroundOpacity;
			}
			set
			{
				if( m_backgroundOpacity != value ) 
				{
					// Values outside 0 to 1 are clamped, so 1.7 is stored as 1 and -0.2 as 0.
					if (value > 1)
					{
						value = 1;
					}
					if (value < 0)
					{
						value = 0;
					}
					m_backgroundOpacity = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background image.
		/// </summary>
		public Image BackgroundImage
		{
			get
			{
				return m_backgroundImage;
			}
			set
			{
				if( m_backgroundImage != value ) 
				{
					m_backgroundImage = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="BackgroundImage"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="BackgroundImage"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeBackgroundImage()
		{
			return (this.BackgroundImage != null);
		}

		/// <summary>
		/// Resets the <see cref="BackgroundImage"/> property to its default value.
		/// </summary>
		protected virtual void ResetBackgroundImage()
		{
			this.BackgroundImage = null;
		}


		/// <summary>
		/// Gets or sets a value indicating whether this TextBox should have right-to-left alignment
		/// and reading display.
		/// </summary>
		public bool RightToLeft
		{
			get 
			{
				return m_rightToLeft;
			}
			set
			{
				// Read by RTLIsChar, RTLAwareTextAlign, the arrow-key direction, hit testing and
				// caret drawing; setting it does not trigger a repaint by itself.
				if(m_rightToLeft != value)
				{
					m_rightToLeft = value;
					// the text is not updated here (problem with bidirectional text)
				}
			}
		}

		#endregion



		#region Text

		/// <summary>
		/// Gets or sets the current zero-based index of the text cursor (caret). If no text is selected, this 
		/// will be the position of the text cursor (caret).
		/// </summary>
		public int SelectionStart 
		{
			get 
			{
				return m_selStart;
			}
			set 
			{
				// Keeps the current signed length, so the selection end moves along with the
				// start; Select clamps both values.
				this.Select(value, this.SelectionLength);
			}
		}

		/// <summary>
		/// Gets or sets the number of characters selected in the text. If no text is selected, it will be 0.
		/// </summary>
		public int SelectionLength 
		{
			get 
			{
				return m_selLength;
			}
			set 
			{
				// Keeps the current anchor; a negative value selects to the left of it.
				this.Select(this.SelectionStart, value);
			}
		}

		/// <summary>
		/// Gets or sets the current zero-based index of the beginning of the selected text or text cursor (caret).
		/// Setting the property is similar to calling the <see cref="Select"/> method. 
		/// </summary>
		public int RealSelectionStart
		{
			get
			{
				// Start plus any negative length: start 5 with length -3 gives 2.
				return this.SelectionStart + (this.SelectionLength < 0 ? this.SelectionLength : 0);
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("RealSelectionStart", String.Format("Value of '{0}' is not valid for 'RealSelectionStart'", value));
				}
				// Reuses the absolute length, so after this call the selection always runs forward
				// from the given start.
				Select(value, this.RealSelectionLength);
			}
		}

		/// <summary>
		/// Gets or sets the number of characters selected in the Text. Setting the property is similar to calling the
		/// <see cref="Select"/> method, but this property does not scroll the control to a selected text. 
		/// </summary>
		public int RealSelectionLength
		{
			get
			{
				return Math.Abs(this.SelectionLength);
			}
			set
			{
				if (value < 0 )
				{
					throw new ArgumentOutOfRangeException("RealSelectionLength", String.Format("Value of '{0}' is not valid for 'RealSelectionLength'", value));
				}
				// Keeps the leftmost position and turns any backward selection into a forward one.
				Select(this.RealSelectionStart, System.Math.Abs(value));
			}
		}

		/// <summary>
		/// Gets or sets the currently selected text in the TouchTextBox.
		/// </summary>
		public string SelectedText 
		{
			get 
			{
				int selLength = System.Math.Abs(this.SelectionLength);
				if(selLength > 0)
				{
					int selStart = this.SelectionStart + (this.SelectionLength < 0 ? this.SelectionLength : 0);
					// Uses the normalized range; EnsureSelection keeps start plus length inside
					// the text, so Substring stays in range.
					return this.Text.Substring(selStart, selLength);
				} 
				else 
				{
					return string.Empty;
				}
			}
			set 
			{
				// Pasting with selectStr true replaces the current selection and leaves the
				// inserted text selected.
				this.Paste(value, true);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the selection is hidden when the control has no input focus.
		/// </summary>
		/// <remarks>
		/// When this property is <c>true</c> (default value), the selection is hidden when the control has no input focus.
		/// When this property is <c>false</c>, the selection is shown when the control has no
		/// input focus.
		/// </remarks>
		public bool HideSelection
		{
			get
			{
				return m_hideSelection;
			}
			set
			{
				if (m_hideSelection != value)
				{
					m_hideSelection = value;
					this.Invalidate();
				}
			}
		}


		/// <summary>
		/// Gets or sets the selection background color.
		/// </summary>
		public Color SelectedBackColor
		{
			get
			{
				return m_selectedBackColor;
			}
			set
			{
				if (m_selectedBackColor != value)
				{
					if (value == Color.Empty)
					{
						value = SystemColors.Highlight;
					}
					m_selectedBackColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selection foreground color.
		/// </summary>
		public Color SelectedForeColor
		{
			get
			{
				return m_selectedForeColor;
			}
			set
			{
				if (m_selectedForeColor != value)
				{
					if (value == Color.Empty)
					{
						value = SystemColors.HighlightText;
					}
					m_selectedForeColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the content of text of the control.
		/// </summary>
		public override string Text
		{
			get
			{
				// Never null: cleared text is stored as null in the base and read back as an empty
				// string.
				return base.Text ?? string.Empty;
			}
			set
			{
				if(base.Text != value)
				{
					// null is the same as string.Empty
					if(string.IsNullOrEmpty(value))
					{
						// will set selection to 0
						this.EnsureSelection(string.Empty, this.SelectionStart, this.SelectionLength);
						base.Text = null;
					}
					else
					{
						// apply the character casting
						value = this.ApplyCharacterCasing(value);

						// validate
						if(!string.IsNullOrEmpty(value))
						{
							// Reached only when casing kept the value; a Numeric rejection returns
							// null, skips this block and leaves the old text in place. In
							// single-line mode every CR and LF is dropped, so "a\r\nb" becomes
							// "ab".
							if(!this.Multiline)
							{
								value = value.Replace("\r", string.Empty).Replace("\n", string.Empty);
							}

							// ensure selection is in limits
							this.EnsureSelection(value, this.SelectionStart, this.SelectionLength);
							// The selection is clamped against the new text before the text is
							// stored, so no reader sees a selection past the end.
							base.Text = value;
						}
					}
					this.Invalidate();
				}
			}
		}

		protected virtual string DisplayText
		{
			get
			{
				char passwordChar = this.PasswordChar;
				// Multiline masking keeps CR and LF so that lines break at the same places:
				// "ab\r\nc" with '*' becomes "**\r\n*".
				if (this.Multiline && passwordChar != '\0')
				{
					StringBuilder builder = new StringBuilder();

					string text = this.Text;
					for (int i = 0; i < text.Length; i++)
					{
						char c = text[i];
						if (c == '\n' || c == '\r')
						{
							builder.Append(c);
						}
						else
						{
							builder.Append(passwordChar);
						}
					}

					return builder.ToString();
				}
				else if (passwordChar != '\0')
				{
					// Single-line masking replaces every character, keeping the length and
					// therefore the selection indexes.
					return new string(passwordChar, this.Text.Length);
				}
				return this.Text;
			}
		}
		/// <summary>
		/// Gets or sets text that is displayed when textbox does not contains text and does not have focus, or optionally when it does not have focus.
		/// </summary>
		public virtual string DefaultText
		{
			get
			{
				return m_defaultText ?? string.Empty;
			}
			set
			{
				if(m_defaultText != value)
				{
					// The placeholder is always one line: empty becomes null, and CR and LF are
					// removed.
					value = string.IsNullOrEmpty(value) ? null : value.Replace("\r", string.Empty).Replace("\n", string.Empty);
					m_defaultText = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets rules for default text visibility.
		/// </summary>
		public TouchTextBoxDefaultTextVisibleMode DefaultTextVisibleMode
		{
			get
			{
				return m_defaultTextVisibleMode;
			}
			set
			{
				if(m_defaultTextVisibleMode != value)
				{
					m_defaultTextVisibleMode = value;
					this.Invalidate();
				}
			}
		}


		/// <summary>
		/// Indicates whether the <see cref="DefaultTextVisibleMode"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="DefaultTextVisibleMode"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeDefaultTextVisibleMode()
		{
			return (this.DefaultTextVisibleMode != TouchTextBoxDefaultTextVisibleMode.UnlessFocused);
		}

		/// <summary>
		/// Resets the <see cref="DefaultTextVisibleMode"/> property to its default value.
		/// </summary>
		public virtual void ResetDefaultTextVisibleMode()
		{
			this.DefaultTextVisibleMode = TouchTextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Gets or sets the color of the default text.
		/// </summary>
		public Color DefaultTextColor
		{
			get
			{
				return m_defaultTextColor;
			}
			set
			{
				if(m_defaultTextColor != value)
				{
					if( value == Color.Empty )
					{
						value = SystemColors.GrayText;
					}
					m_defaultTextColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of the default text.
		/// </summary>
		public Font DefaultTextFont
		{
			get
			{
				return m_defaultTextFont;
			}
			set
			{
				if(m_defaultTextFont != value)
				{
					// Null restores an italic copy of the current font, as in the constructor.
					if( value == null )
					{
						value = new Font(this.Font.Name, this.Font.Size, FontStyle.Italic);
					}
					m_defaultTextFont = value;
					this.Invalidate();
				}
			}
		}


		#endregion
		#region Editing

		/// <summary>
		/// Gets or sets the width of the caret in pixels.
		/// </summary>
		public int CaretWidth 
		{
			get 
			{
				return m_caretWidth;
			}
			set 
			{
				// No repaint here; the new width shows on the next caret blink or repaint.
				m_caretWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the caret.
		/// </summary>
		public Color CaretColor
		{
			get 
			{
				return m_caretColor;
			}
			set 
			{
				m_caretColor = value;
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether this is a multiline TouchTextBox.
		/// </summary>
		public bool Multiline 
		{
			get 
			{
				return m_multiline;
			}
			set 
			{
				if(m_multiline != value)
				{
					m_multiline = value;
					// Only repaints; text that already holds line breaks keeps them until it is
					// assigned again.
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the multiline control automatically wraps words to the beginning of the next line when necessary.
		/// </summary>
		public bool WordWrap 
		{
			get 
			{
				return m_wordWrap;
			}
			set 
			{
				if(m_wordWrap != value)
				{
					m_wordWrap = value;
					// ScrollToCaret runs first so the horizontal offset is recomputed, and reset
					// to 0 when wrapping is on, before the repaint.
					this.ScrollToCaret();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the text in the control.
		/// </summary>
		public HorizontalAlignment TextAlign
		{
			get 
			{
				return m_textAlign;
			}
			set 
			{
				if(m_textAlign != value)
				{
					m_textAlign = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the password character. Only one type of text is supported.
		/// </summary>
		public char PasswordChar 
		{
			get 
			{
				return m_passwordChar;
			}
			set 
			{
				if(m_passwordChar != value)
				{
					m_passwordChar = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text in the control can be changed.
		/// </summary>
		public bool ReadOnly 
		{
			get 
			{
				return m_readOnly;
			}
			set 
			{
				if(m_readOnly != value)
				{
					// Checked by the key handlers: typing, paste, cut and Delete stop, while Copy,
					// caret moves and selection still work.
					m_readOnly = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type in the control.
		/// </summary>
		public int MaxLength 
		{
			get 
			{
				return m_maxLength;
			}
			set 
			{
				if(m_maxLength != value)
				{
					m_maxLength = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the case of the characters in the control.
		/// </summary>
		public TouchTextBoxCharacterCasing CharacterCasing
		{
			get 
			{
				return m_characterCasing;
			}
			set 
			{
				if(m_characterCasing != value)
				{
					m_characterCasing = value;
					// Re-casing runs through the Text setter; under Numeric, text holding any
					// non-number character becomes null and the box is cleared.
					this.Text = this.ApplyCharacterCasing(this.Text);
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="CharacterCasing"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="CharacterCasing"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeCharacterCasing()
		{
			return (CharacterCasing != TouchTextBoxCharacterCasing.Normal);
		}

		/// <summary>
		/// Resets the <see cref="CharacterCasing"/> property to its default value.
		/// </summary>
		protected virtual void ResetCharacterCasing()
		{
			CharacterCasing = TouchTextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Gets or sets a value indicating whether pressing ENTER in a multiline control creates a new line of text in the control or activates the default button for the form.
		/// </summary>
		/// <remarks>
		/// When this property is true (default), pressing ENTER creates a new line of text in the control.
		/// When false, pressing ENTER performs as pressing default button on the form. To create a line break
		/// in the control, the user must press CTRL+ENTER.
		/// </remarks>
		public bool AcceptsReturn 
		{
			get 
			{
				return m_acceptsReturn;
			}
			set 
			{
				if(m_acceptsReturn != value)
				{
					// Read only by EnterKey and only in multiline mode, where it is XORed with the
					// Ctrl state.
					m_acceptsReturn = value;
				}
			}
		}

		#endregion
		#region Buttons

		/// <summary>
		/// Gets the collection of <see cref="TouchTextBoxButton"/> owned by this control.
		/// </summary>
		public TouchTextBoxButtonCollection Buttons
		{
			get
			{
				// Owned by the control; the constructor hooks its events and Dispose unhooks and
				// clears it.
				return m_buttons;
			}
		}

		/// <summary>
		/// Gets or sets the space (in pixels) between buttons.
		/// </summary>
		public int ButtonSpace
		{
			get
			{
				return m_buttonSpace;
			}
			set
			{
				if( m_buttonSpace != value )
				{
					if( value < 0 )
					{
						value = 0;
					}
					m_buttonSpace = value;
					// Button spacing is part of the cached background, so it is marked dirty.
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the space (in pixels) between buttons and text field.
		/// </summary>
		public int ButtonTextSpace
		{
			get
			{
				return m_buttonTextSpace;
			}
			set
			{
				if( m_buttonTextSpace != value )
				{
					if( value < 0 )
					{
						value = 0;
					}
					m_buttonTextSpace = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the button thats performs click when Enter key is pressed whithin control.
		/// </summary>
		public TouchTextBoxButton AcceptButton
		{
			get
			{
				return m_acceptButton;
			}
			set
			{
				if( m_acceptButton != value )
				{
					m_acceptButton = value;
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="AcceptButton"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="AcceptButton"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeAcceptButton()
		{
			return (this.AcceptButton != null);
		}

		/// <summary>
		/// Resets the <see cref="AcceptButton"/> property to its default value.
		/// </summary>
		public virtual void ResetAcceptButton()
		{
			this.AcceptButton = null;
		}
		#endregion

		/// <summary>
		/// Gets or sets the margin used for text field and buttons.
		/// </summary>
		public Rectangle ContentMargin
		{
			get
			{
				// Not a real rectangle: X and Y are the left and top margins, and Width and Height
				// are the right and bottom margins, as TextBoxMargin uses them.
				return m_textBoxMargin;
			}
			set
			{
				if (m_textBoxMargin != value)
				{
					m_textBoxMargin = value;
					this.SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets behavior for text selection.
		/// </summary>
		public TouchTextBoxSelectionMode TextSelectionMode
		{
			get
			{
				return m_textSelectionMode;
			}
			set
			{
				if (m_textSelectionMode != value)
				{
					// When not Always, dragging, Shift with the cursor keys, Ctrl+A and
					// double-click only move the caret and never select.
					m_textSelectionMode = value;
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="TextSelectionMode"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <see cref="TextSelectionMode"/> property should be persisted; otherwise, <c>false</c>.</returns>
		protected virtual bool ShouldSerializeTextSelectionMode()
		{
			return (this.TextSelectionMode != TouchTextBoxSelectionMode.Always);
		}

		/// <summary>
		/// Resets the <see cref="TextSelectionMode"/> property to its default value.
		/// </summary>
		public virtual void ResetAcceptTextSelectionMode()
		{
			this.TextSelectionMode = TouchTextBoxSelectionMode.Always;
		}
	
		#endregion

		#region Private properties

		/// <summary>
		/// Helper property that calculates the border size, substract border (if any)
		/// and return the resulting text box margin
		/// </summary>
		private Rectangle TextBoxMargin
		{
			get
			{
				// With margin (5,2,5,2), a 1-pixel border and a 100 by 20 control this gives X 6,
				// Y 3, width 100-5-5-2 = 88 and height 20-2-2-2 = 14. Buttons are laid out inside
				// this area.
				int border = (BorderStyle == RenvarenBorderStyle.NoBorder) ? 0 : m_borderSize;
				Rectangle TextBoxMargin = new Rectangle(
					m_textBoxMargin.X + border,
					m_textBoxMargin.Y + border,
					this.Width - m_textBoxMargin.X - m_textBoxMargin.Width - 2 * border,
					this.Height - m_textBoxMargin.Y - m_textBoxMargin.Height - 2 * border);

				return TextBoxMargin;
			}
		}
		private Rectangle ClientArea
		{
			get
			{
				Rectangle bounds = this.ClientRectangle;
				if (BorderStyle != RenvarenBorderStyle.NoBorder)
				{
					// Client area without the border, used as the destination of the background
					// image.
					bounds.Inflate(-m_borderSize, -m_borderSize);
				}
				return bounds;
			}
		}

		#endregion

		#region Selection

		/// <summary>
		/// Selects all text in the control.
		/// </summary>
		public void SelectAll()
		{
			// Anchor at 0 and caret at the end of the text.
			this.Select(0, this.Text.Length);
		}

		/// <summary>
		/// Selects a range of text in the control.
		/// </summary>
		/// <param name="selStart">The position of the first character in the current text selection.</param>
		/// <param name="selLength">The number of characters to select.</param>
		public void Select(int selStart, int selLength)
		{
			// The repaint and caret restart happen only when EnsureSelection actually changed the
			// stored selection.
			if (this.EnsureSelection(this.Text, selStart, selLength))
			{
				if (this.Focused)
				{
					// restart the caret blinking
					m_caretVisible = true;
					// Disabling and then enabling restarts the blink interval, so the caret stays
					// visible for a full 500 ms after each move.
					m_caretTimer.Enabled = false;
					m_caretTimer.Enabled = true;
				}
				this.Invalidate();
			}
		}

		#endregion

		#region Private method helpers

		private void SetBackgroundDirty()
		{
			// Use this for anything painted into the cached background; text-only changes need
			// just Invalidate.
			m_backgroundDirty = true;
			this.Invalidate();
		}

		private bool IsDefaultText(string text)
		{
			// Placeholder rule: the text must be empty, and the control must either be unfocused
			// or use UnlessEditing mode.
			return string.IsNullOrEmpty(text) && (!this.Focused || this.DefaultTextVisibleMode == TouchTextBoxDefaultTextVisibleMode.UnlessEditing);
		}

		private bool EnsureSelection(string text, int selStart, int selLength)
		{
			// The start is clamped to the range 0 to text length; the multiline adjustment runs
			// only when the start was already inside that range.
			if (selStart < 0)
			{
				selStart = 0;
			}
			else if (selStart > text.Length)
			{
				selStart = text.Length;
			}
			else if (this.Multiline && !m_textDisplayRectangle.IsEmpty)
			{
				// Caret before and after the move, so the adjustment can step in the direction the
				// caret is travelling.
				int currentSelection = m_selStart + m_selLength;
				int newSelection = selStart + selLength;

				using (Graphics gr = this.CreateGraphics())
				{
					bool wrapSpaces = false;
					DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, this.Font, this.WordWrap ? m_textDisplayRectangle.Width : int.MaxValue, wrapSpaces);
					int count = wrap.Lines.Length;
					int prevLineEnd = -1;
					for (int i = 0; i < count; i++)
					{
						DrawTextHelper.DrawLineData line = wrap.Lines[i];
						// A caret position that falls strictly between the end of one wrapped line
						// and the start of the next is moved one step on. With lines at 0..2 and
						// from 4, position 3 becomes 4 when moving right and 2 when moving left; a
						// selection grows or shrinks its length instead.
						if (prevLineEnd >= 0 && newSelection > prevLineEnd && newSelection < line.Index)
						{
							if (selLength == 0)
							{
								if (currentSelection < newSelection)
								{
									selStart++;
								}
								else
								{
									selStart--;
								}
							}
							else
							{
								if (currentSelection < newSelection)
								{
									selLength++;
								}
								else
								{
									selLength--;
								}
							}
							break;
						}
						prevLineEnd = line.Index + line.Length;
					}
				}
			}

			// The end is clamped the same way: on "abc", Select(2, 5) gives length 1, and
			// Select(2, -5) gives length -2, so the selection ends at 0.
			if (selStart + selLength > text.Length)
			{
				selLength = text.Length - selStart;
			}
			else if (selStart + selLength < 0)
			{
				selLength = -selStart;
			}

			// Returns true only on a real change; Select uses this to skip needless repaints.
			if (m_selStart != selStart || m_selLength != selLength)
			{
				m_selStart = selStart;
				m_selLength = selLength;
				return true;
			}
			return false;
		}

		private void DrawBorderShadow( Graphics gr )
		{
			if (m_borderColor != Color.Transparent)
			{
				// The shadow starts just below the top border line and runs across the full width.
				Rectangle shadeRect = new Rectangle(0, m_borderSize, ClientSize.Width, 1);
				int count = m_borderSize * 2;
				// The number of rows is twice the border size. With a border of 1: 2 rows, step
				// 64, alphas 127 and 63. With a border of 2: 4 rows at alphas 127, 95, 63 and 31,
				// fading downward.
				int dec = 256 / (count * 2);
				for (int i = 0; i < count; i++)
				{
					Color shadeColor = ColorEx.FromArgb(255 - (i + count) * dec, m_borderColor.R, m_borderColor.G, m_borderColor.B);
					gr.BlendRectangle(shadeRect, shadeColor);
					shadeRect.Y += 1;
				}
			}
		}

		private void DrawBackground(Graphics graphics)
		{
			bool transparent = this.BackColor == Color.Transparent;
			// A transparent control takes its effective color from the parent.
			Color backColor = (transparent && this.Parent != null ? this.Parent.BackColor : this.BackColor);
			if (m_lastBackColor != backColor)
			{
				m_backgroundDirty = true;
			}
			if (this.Bounds != m_lastBackgroundBounds)
			{
				m_backgroundDirty = true;
			}
			// Buttons can appear or disappear when the text becomes empty or non-empty; because
			// they are part of the cached picture, any change forces a redraw.
			if (this.ComputeButtonsVisibility())
			{
				m_backgroundDirty = true;
			}

			BackBuffer buffer = BackBufferManager.GetBackBuffer("TempBuffer");
			// The cached picture is reused only when nothing is dirty and the named buffer reports
			// that it is valid for this control; without a buffer every paint redraws directly
			// into the target graphics.
			bool drawn = !m_backgroundDirty && (buffer != null && buffer.IsValid(this));

			m_lastBackColor = backColor;
			m_lastBackgroundBounds = this.Bounds;

			if (!drawn)
			{
				Graphics gr = (buffer != null ? buffer.GetGraphics(this) : graphics);
				// Converts 0 to 1 into 0 to 255, truncating: 0.5 gives 127.
				byte opacity = (byte)(this.BackgroundOpacity * 255);
				int borderCornerSize = this.BorderCornerSize;
				int minSize = Math.Min(this.Width, this.Height);
				// Limits the corner radius to half of the smaller side: on a 100 by 20 control a
				// radius of 15 becomes 10.
				if (borderCornerSize > minSize / 2)
				{
					borderCornerSize = minSize / 2;
				}

				// Custom painting on transparent control
				if (transparent || opacity != 255 || this.BorderStyle == RenvarenBorderStyle.RoundedNoShadow)
				{
					// Transparent, partly opaque or rounded controls first need the parent's
					// pixels behind them; a parent that implements IDrawBackground paints them,
					// and otherwise the parent's plain color is used.
					IDrawBackground drawBackground = this.Parent as IDrawBackground;
					if (drawBackground != null)
					{
						// The control knows how to paint itself
						drawBackground.DrawBackground(gr, this.Bounds);
					}
					else
					{
						gr.Clear(this.Parent != null ? this.Parent.BackColor : this.BackColor);
					}
				}
				else
				{
					gr.Clear(backColor);
				}

				// Blending happens only for opacity between 1 and 254 on a non-transparent
				// control; at 0 only the parent shows and at 255 the clear already used the back
				// color.
				bool blend = !transparent && opacity != 0 && opacity != 255;

				// Pens draw centered on the line, so half the border width is used as the inset.
				int borderPos = m_borderSize / 2;
				if (borderPos < 0)
					borderPos = 0;

				int offset = 0;
				if (Environment.OSVersion.Platform == PlatformID.WinCE)
				{
					offset = ((m_borderSize % 2) == 0 ? 1 : 0);
				}

				Image backgroundImage  = this.BackgroundImage;
				Rectangle backgroundImageRect = (backgroundImage == null ? Rectangle.Empty : new Rectangle(0, 0, backgroundImage.Width, backgroundImage.Height));
				// Actual drawing
				switch (this.BorderStyle)
				{
					case RenvarenBorderStyle.NoBorder:
						{
							if (blend)
							{
								gr.BlendRectangle(this.ClientRectangle, ColorEx.FromColor(opacity, backColor));
							}
							if( backgroundImage != null )
								gr.DrawImageEx(backgroundImage, this.ClientArea, backgroundImageRect);

							// Buttons are drawn into the cached background here; OnPaint only
							// computes their layout.
							DrawButtons(gr, true);

							break;
						}
					case RenvarenBorderStyle.Flat:
					default:
						{
							if (blend)
							{
								gr.BlendRectangle(this.ClientRectangle, ColorEx.FromColor(opacity, backColor));
							}

							if( backgroundImage != null )
								gr.DrawImageEx(backgroundImage, this.ClientArea, backgroundImageRect);

							DrawButtons(gr,true);

							if (m_borderShadow)
							{
								DrawBorderShadow(gr);
							}

							if (m_borderColor != Color.Transparent)
							{
								using (Pen pen = new Pen(m_borderColor, m_borderSize))
								{
									// The last two arguments subtract the border width (and the
									// Windows CE offset) so the stroke fits inside the client
									// area.
									gr.DrawRectangle(pen, borderPos, borderPos, this.ClientSize.Width - offset - m_borderSize, this.ClientSize.Height - offset - m_borderSize);
								}
							}
							break;
						}
					case RenvarenBorderStyle.RoundedNoShadow:
						{
							// Fully opaque rounded style fills the rounded shape with the back
							// color over the parent-painted corners.
							if (!transparent && opacity == 255)
							{
								using (Brush brush = new SolidBrush(backColor))
								{
									gr.FillRoundedRectangle(brush, 0, 0, this.Width, this.Height, borderCornerSize, RoundedCornerStyles.All);
								}
							}

							// Despite its name this is the new rounded clip; content drawn next
							// stays inside the rounded shape, and the finally block disposes the
							// region.
							Region oldClip = GraphicsEx.RoundedRegion(0, 0, this.Width, this.Height, borderCornerSize, RoundedCornerStyles.All);
							try
							{
								gr.Clip = oldClip;

								if (m_borderShadow || blend)
								{
									if (blend)
									{
										gr.BlendRectangle(this.ClientRectangle, ColorEx.FromColor(opacity, backColor));

									}
									if( backgroundImage != null )
										gr.DrawImageEx(backgroundImage, this.ClientArea, backgroundImageRect);

									DrawButtons(gr,true);

									if (m_borderShadow)
									{
										DrawBorderShadow(gr);
									}
								}
								else
								{
									if( backgroundImage != null )
										gr.DrawImageEx(backgroundImage, this.ClientArea, backgroundImageRect);

									DrawButtons(gr,true);
								}

								// The clip is reset before the border so the rounded outline is
								// not cut by its own region.
								gr.ResetClip();
							}
							finally
							{
								if (oldClip != null)
								{
									oldClip.Dispose();
								}
							}

							if (m_borderColor != Color.Transparent)
							{
								using (Pen pen = new Pen(m_borderColor, m_borderSize))
								{
									gr.DrawRoundedRectangle(pen, borderPos, borderPos, this.ClientSize.Width - m_borderSize + 1, this.ClientSize.Height - m_borderSize + 1, borderCornerSize, RoundedCornerStyles.All);
								}
							}
							break;
						}
				}
			}

			if (buffer != null)
			{
				// The cached picture is copied onto the real target whether it was just redrawn or
				// reused.
				graphics.DrawImage(buffer.GetImage(this), 0, 0);
			}
			m_backgroundDirty = false;
		}

		private bool ComputeButtonsVisibility()
		{
			bool empty = string.IsNullOrEmpty(this.Text);
			bool changed = false;
			foreach (TouchTextBoxButton button in m_buttons)
			{
				// Never hides the button; WhileEditing hides it when the text is empty;
				// UnlessEditing hides it when there is text. Every other case shows it.
				if (button.VisibleMode == TouchTextBoxButtonVisibleMode.Never || (button.VisibleMode == TouchTextBoxButtonVisibleMode.WhileEditing && empty) || (button.VisibleMode == TouchTextBoxButtonVisibleMode.UnlessEditing && !empty))
				{
					changed |= button.Visible;
					button.Visible = false;
				}
				else
				{
					changed |= !button.Visible;
					button.Visible = true;
				}
			}
			// True if any button's Visible flag flipped during this pass.
			return changed;
		}

		private TouchTextBoxButton GetButtonFromPoint(int x, int y, out Rectangle buttonBounds)
		{
			// Must repeat the layout in DrawButtons exactly, or clicks would land on the wrong
			// button.
			Rectangle textRectangle = this.TextBoxMargin;
			foreach (TouchTextBoxButton button in this.Buttons)
			{
				if (button.Visible)
				{
					Rectangle bounds;
					// Centers the button vertically in the text area: a 14-pixel area and a
					// 10-pixel button give shift 2.
					int shift = (textRectangle.Height - button.Size.Height) / 2;
                    if (button.Alignment == TouchTextBoxButtonAlignment.Left)
                    {
                        bounds = new Rectangle(textRectangle.X, textRectangle.Y + shift, button.Size.Width, button.Size.Height);
                        int sizeLessLeft = bounds.Width + m_buttonSpace;
                        textRectangle.X += sizeLessLeft;
                        textRectangle.Width -= sizeLessLeft;
                    }
                    else
                    {
                        // Right-aligned buttons are taken from the right edge, in collection
                        // order, moving inward.
                        bounds = new Rectangle(textRectangle.X + textRectangle.Width - button.Size.Width, textRectangle.Y + shift, button.Size.Width, button.Size.Height);
                        int sizeLessRight = bounds.Width + m_buttonSpace;
                        textRectangle.Width -= sizeLessRight;
                    }
					// The first visible button whose bounds hold the point wins; its bounds go
					// back to the caller for later move and release calls.
					if (bounds.Contains(x, y))
					{
						buttonBounds = bounds;
						return button;
					}
				}
			}
			buttonBounds = Rectangle.Empty;
			return null;
		}

		private Rectangle DrawButtons(Graphics gr, bool draw)
		{
			bool drawLeft = false;
			bool drawRight = false;
			// Buttons are laid out in collection order: left-aligned ones eat space from the left
			// and the others from the right, and the rest is the text rectangle.
			Rectangle textRectangle = this.TextBoxMargin;

			foreach (TouchTextBoxButton button in m_buttons)
			{
				if (!button.Visible)
				{
					continue;
				}

				Rectangle bounds;
				int shift = (textRectangle.Height - button.Size.Height) / 2;
				if (button.Alignment == TouchTextBoxButtonAlignment.Left)
				{
					bounds = new Rectangle(textRectangle.X, textRectangle.Y + shift, button.Size.Width, button.Size.Height);
					int sizeLessLeft = bounds.Width + m_buttonSpace;
					// One left button 16 pixels wide with ButtonSpace 5 moves the text from X 6 to
					// 27 and narrows it from 88 to 67.
					textRectangle.X += sizeLessLeft;
					textRectangle.Width -= sizeLessLeft;
					drawLeft = true;
				}
				else
				{
					bounds = new Rectangle(textRectangle.X + textRectangle.Width - button.Size.Width, textRectangle.Y + shift, button.Size.Width, button.Size.Height);
					int sizeLessRight = bounds.Width + m_buttonSpace;
					textRectangle.Width -= sizeLessRight;
					drawRight = true;
				}
				if (draw)
				{
					// Each button is clipped to its own bounds intersected with the current clip,
					// so it cannot paint outside either, and the previous clip is restored
					// afterwards.
					Region prevClip = gr.Clip;
					Region clip = new Region(bounds);
					try
					{
						clip.Intersect(prevClip);
						gr.Clip = clip;

						button.Draw(gr, bounds);
						gr.Clip = prevClip;
					}
					finally
					{
						if (clip != null)
						{
							clip.Dispose();
						}
					}
				}
			}
			// On each side that has buttons, the last gap becomes ButtonTextSpace instead of
			// ButtonSpace: with 8 and 5, the text moves a further 3 pixels inward.
			if (drawLeft)
			{
				textRectangle.X += m_buttonTextSpace - m_buttonSpace;
				textRectangle.Width -= m_buttonTextSpace - m_buttonSpace;
			}
			if (drawRight)
			{
				textRectangle.Width -= m_buttonTextSpace - m_buttonSpace;
			}
			return textRectangle;
		}

		#endregion

		#region Overrides

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Intentionally empty, OnPaint() draws also background with double buffering
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			BackBuffer backBuffer = null;
			Graphics gr = e.Graphics;
			// On Windows CE the whole frame is drawn into the shared back buffer and copied once
			// at the end; elsewhere e.Graphics is used directly.
			if( Environment.OSVersion.Platform == PlatformID.WinCE )
			{
				 backBuffer = BackBufferManager.GetBackBuffer("BackBuffer");
				gr = (backBuffer != null ? backBuffer.GetGraphics(this) : e.Graphics);
			}

			this.DrawBackground(gr);

			// With draw false only the leftover text rectangle is computed; the buttons themselves
			// are already in the background.
			Rectangle bounds = DrawButtons(gr, false);

			string displayText = DisplayText;
			bool isDefaultText = IsDefaultText(displayText);
			if (isDefaultText)
			{
				displayText = DefaultText;
			}
			// The placeholder uses its own font and color; a disabled control uses
			// DisabledForeColor for both kinds of text.
			Font font = isDefaultText ? DefaultTextFont : Font;
			Color foreColor = (Enabled ? (isDefaultText ? DefaultTextColor : ForeColor) : DisabledForeColor);

			// Caret position: the anchor plus the signed length.
			int selectionEnd = this.SelectionStart + this.SelectionLength;

			using (Region oldClip = new Region(bounds))
			{
				gr.Clip = oldClip;

				// Stored for hit testing, scrolling and multiline selection, which all run outside
				// paint.
				m_textDisplayRectangle = bounds;
				if (this.Multiline)
				{
					DrawMultiLine(gr, displayText, font, foreColor, bounds, isDefaultText);
				}
				else
				{
					DrawSingleLine(gr, displayText, font, foreColor, bounds, isDefaultText);
				}
				gr.ResetClip();
			}

			if (m_caretVisible)
			{
				// The caret is measured against the real DisplayText, not the placeholder, so with
				// a placeholder showing it sits where an empty text would put it.
				DrawCaret(gr, this.DisplayText, font, bounds, selectionEnd);
			}

			if (backBuffer != null)
			{
				// Copies the finished back-buffer frame to the screen in one step.
				e.Graphics.DrawImage(backBuffer.GetImage(this), 0, 0);
			}

			base.OnPaint(e);
		}

		private void DrawCaret(Graphics gr, string text, Font font, Rectangle rect, int selectionEnd)
		{
			if (this.Multiline)
			{
				bool wrapSpaces = false;
				// Re-wraps the text the way DrawMultiLine shows it; without WordWrap the width is
				// unlimited, so only hard breaks split lines.
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, this.WordWrap ? rect.Width : int.MaxValue, wrapSpaces);
				int linePos = 0;
				int lineWidth = 0;
				int count = wrap.Lines.Length;
				for (int i = 0; i < count; i++)
				{
					DrawTextHelper.DrawLineData line = wrap.Lines[i];
					int lineSelectionEnd = selectionEnd - line.Index;
					if (wrapSpaces && lineSelectionEnd < 0)
					{
						continue;
					}
					bool backWrap = false;
					if (lineSelectionEnd < 0 && i - 1 >= 0 && (wrap.Lines[i - 1].Wrap))
					{
						line = wrap.Lines[i - 1];
						lineSelectionEnd = selectionEnd - line.Index;
						rect.Y -= wrap.LineHeight;
						backWrap = true;
					}
					if (lineSelectionEnd < line.Length || ((!line.Wrap && (lineSelectionEnd == line.Length)) || backWrap))
					{
						string selection = text.Substring(line.Index, lineSelectionEnd);
						Size lineSize = DrawTextHelper.MeasureString(gr, selection, font);
						linePos = lineSize.Width;
						lineWidth = line.Width;
						break;
					}
					if (i < count - 1)
					{
						rect.Y += wrap.LineHeight;
					}
				}
				// Right or center alignment moves the caret by the same offset DrawAlignedString
				// presumably gives the line, based on the measured line width.
				if (this.RTLAwareTextAlign != HorizontalAlignment.Left)
				{
					int shift = rect.Width - lineWidth;
					if (this.RTLAwareTextAlign == HorizontalAlignment.Center)
					{
						shift /= 2;
					}
					rect.X += shift;
				}
				using (SolidBrush brush = new SolidBrush(m_caretColor))
				{
					// Drawn one pixel left of the character boundary, at full line height, plus
					// the scroll offset.
					rect.X += linePos - 1 + m_textScrollPosition.X;
					rect.Y += m_textScrollPosition.Y;
					rect.Height = wrap.LineHeight;
					rect.Width = this.CaretWidth;
					gr.FillRectangle(brush, rect);
				}
			}
			else
			{
				// Measures "X" when the text is empty, only to get a line height for the caret.
				Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
				int textWidth = (!string.IsNullOrEmpty(text) ? size.Width : 0);
				int textHeight = size.Height;
				if (textWidth > rect.Width)
				{
					textWidth = rect.Width;
				}

				if (this.RTLAwareTextAlign != HorizontalAlignment.Left)
				{
					int shift = rect.Width - textWidth;
					if (this.RTLAwareTextAlign == HorizontalAlignment.Center)
					{
						shift /= 2;
					}
					rect.X += shift;
				}

				rect.X += m_textScrollPosition.X;
				rect.Width = this.CaretWidth;
				// Centers the caret vertically the way DrawSingleLine centers the text; integer
				// division, so 14 and 13 give 0.
				rect.Y += (rect.Height - textHeight) / 2;
				rect.Height = textHeight;
				// Keeps the Substring below within range.
				if (selectionEnd > text.Length)
				{
					selectionEnd = text.Length;
				}

				int selectionPos = 0;
				if (!this.RightToLeft)
				{
					string selection = text.Substring(0, selectionEnd);
					Size strSize = DrawTextHelper.MeasureString(gr, selection, font);
					selectionPos = strSize.Width;
				}
				else
				{
					// RTL: the caret's distance from the right end of the text is subtracted from
					// the full width.
					selectionPos = DrawTextHelper.MeasureString(gr, text, font).Width;
					selectionPos -= RTLMeasureCharPos(gr, text, font, selectionEnd);
				}

				using (SolidBrush brush = new SolidBrush(m_caretColor))
				{
					rect.X += selectionPos - 1;
					gr.FillRectangle(brush, rect);
				}
			}
		}

		private void DrawSingleLine(Graphics gr, string text, Font font, Color foreColor, Rectangle rect, bool isDefaultText)
		{
			using (SolidBrush textBrush = new SolidBrush(foreColor))
			{
				// As in DrawCaret, "X" gives a height for empty text while the width stays 0; the
				// width is clamped to the text area for alignment.
				Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
				int textWidth = (!string.IsNullOrEmpty(text) ? size.Width : 0);
				int textHeight = size.Height;
				if (textWidth > rect.Width)
				{
					textWidth = rect.Width;
				}

				if (this.RTLAwareTextAlign != HorizontalAlignment.Left)
				{
					int shift = rect.Width - textWidth;
					if (this.RTLAwareTextAlign == HorizontalAlignment.Center)
					{
						shift /= 2;
					}
					rect.X += shift;
				}

				rect.X += m_textScrollPosition.X;
				// The scroll offset is zero or negative, so the width grows by the hidden part:
				// offset -30 on an 88-pixel area starts the text 30 pixels left and makes it 118
				// wide.
				rect.Width = textWidth - m_textScrollPosition.X;
				rect.Y += (rect.Height - textHeight) / 2;
				rect.Height = textHeight;

				using (StringFormat format = new StringFormat())
				{
					format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
					// Plain drawing when there is no selection to show: a placeholder, an
					// unfocused control with HideSelection, or an empty selection.
					if (isDefaultText || (!this.Focused && this.HideSelection) || this.SelectionLength == 0)
					{
						DrawTextHelper.DrawString(gr, text, font, textBrush, rect, format);
					}
					else
					{
						// Normalizes a backward selection to start and length, as
						// RealSelectionStart does.
						int selectionStart = this.SelectionStart + (this.SelectionLength < 0 ? this.SelectionLength : 0);
						int selectionLength = Math.Abs(this.SelectionLength);
						Rectangle rec = rect;
						if (selectionStart < 0)
						{
							selectionLength += selectionStart;
							selectionStart = 0;
						}
						// RTL segments are placed from the right edge of rec, so rec is widened to
						// the full text width when the text overflows.
						if (this.RightToLeft)
						{
							Size tsz = DrawTextHelper.MeasureString(gr, text, font);
							textWidth = tsz.Width;
							if (textWidth > rec.Width)
							{
								rec.Width = textWidth;
							}
						}

						if (this.RightToLeft)
						{
							if (string.IsNullOrEmpty(text))
							{
								return;
							}

							// RTL drawing in three ranges: before the selection, the selection
							// with highlight brushes, and after it. Each call places its pieces by
							// RTL measurement, not by a running X.
							if (selectionStart > 0)
							{
								RTLDrawStringSelection(gr, text, font, rect, textBrush, null, format, 0, selectionStart);
							}
							using (SolidBrush selectedTextBrush = new SolidBrush(this.SelectedForeColor))
							{
								using (SolidBrush selectedBackBrush = new SolidBrush(this.SelectedBackColor))
								{
									RTLDrawStringSelection(gr, text, font, rect, selectedTextBrush, selectedBackBrush, format, selectionStart, selectionLength);
								}
							}
                            // Draw right side
                            if (text.Length > selectionStart + selectionLength)
                            {
                                // Continue drawing the non-selected text till the end
                                RTLDrawStringSelection(gr, text, font, rect, textBrush, null, format, selectionStart + selectionLength, text.Length - (selectionStart + selectionLength));
                            }
						}
						else
						{
							// Draw left side
							if (selectionStart > 0)
							{
								string s = text.Substring(0, selectionStart);
								Size strSize = DrawTextHelper.MeasureString(gr, s, font);
								textWidth = strSize.Width;
								// LTR drawing in three pieces from left to right; each piece is
								// measured and rec.X moves past it, so the next piece starts where
								// the last ended.
								if (textWidth > rect.Width)
								{
									textWidth = rect.Width;
								}
								rec.Width = textWidth;
								DrawTextHelper.DrawString(gr, s, font, textBrush, rec, format);
								rec.X += textWidth;
							}

							// Draw selection
							using (SolidBrush hlTextBrush = new SolidBrush(this.SelectedForeColor))
							{
								using (SolidBrush hlBackBrush = new SolidBrush(this.SelectedBackColor))
								{
									// Pieces starting beyond the control's width are skipped
									// because they cannot be seen.
									if (rec.X < this.Width)
									{
										string s = text.Substring(selectionStart, selectionLength);
										Size strSize = DrawTextHelper.MeasureString(gr, s, font);
										textWidth = strSize.Width;
										rec.Width = textWidth;
										gr.FillRectangle(hlBackBrush, rec);
										DrawTextHelper.DrawString(gr, s, font, hlTextBrush, rec, format);
										rec.X += textWidth;
									}
								}
							}
							// Draw right side
							if (text.Length > selectionStart + selectionLength && rec.X < this.Width)
							{
								string s = text.Substring(selectionStart + selectionLength);
								textWidth = DrawTextHelper.MeasureString(gr, s, font).Width;
								rec.Width = textWidth;
								DrawTextHelper.DrawString(gr, s, font, textBrush, rec, format);
								rec.X += textWidth;
							}
						}
					}
				}
			}
		}

		private string RTLSubString(string text, int selStart, int selLength)
		{
			int len = text.Length;

			if (selStart > len)
			{
				return string.Empty;
			}

			if (selStart + selLength > len)
			{
				selLength = len - selStart;
			}

			bool isStartRtl = RTLIsChar(text[selStart]);
			bool isStopRtl 	= RTLIsChar(text[selStart + selLength]);

			if (isStartRtl)
			{
				if(isStopRtl)
				{
					return text.Substring(selStart, selLength);
				}
			}

			// Make the selection larger
			int extStart = selStart;
			if (!isStartRtl)
			{
				extStart = selStart - 1;
				for (; extStart > 0 && !RTLIsChar(text[extStart]);
					extStart--) ;
				if (extStart < 0) extStart = 0;
			}

			int extStop = selStart + selLength;
			if (!isStopRtl)
			{
				for (; extStop < len && !RTLIsChar(text[extStop]);
					extStop++) ;
			}

			return text.Substring(extStart, extStop - extStart);
		}

		private void RTLDrawString(Graphics gr, string text, Font font, Rectangle rect,
								   SolidBrush brush,
								   SolidBrush bgBrush,
								   StringFormat sf,
								   int selStart, int selLength,
								   bool isRtl, bool isStart)
		{
			string s = text.Substring(selStart, selLength);
			if (s == null || s.Length <= 0)
			{
				return;
			}

			// Position of the run measured from the right end of the text via RTLMeasureCharPos;
			// for a non-RTL run that starts a segment, the width of its first character is added.
			int strPos = RTLMeasureCharPos(gr, text, font, selStart + (isStart ? 1 : 0));

			if (!isRtl)
			{
				if (isStart)
				{
					Size cs = DrawTextHelper.MeasureString(gr, s[0].ToString(), font);
					strPos += cs.Width;
				}
			}

			Size strSize = DrawTextHelper.MeasureString(gr, s, font);
			int strWidth = strSize.Width;
			// An RTL run is placed so that it ends strPos pixels from the right edge; a non-RTL
			// run is placed by its own start. The background brush fills the same rectangle.
			Rectangle newRect = new Rectangle(rect.Right - (strPos + (isRtl ? strWidth : 0))
												, rect.Y, strWidth, rect.Height);

			if (bgBrush != null)
			{
				gr.FillRectangle(bgBrush, newRect);
			}

			DrawTextHelper.DrawString(gr, s, font, brush, newRect, sf);
		}

		private void RTLDrawStringSelection(Graphics gr, string text, Font font, Rectangle rect, SolidBrush brush, SolidBrush bgBrush, StringFormat sf, int selStart, int selLength)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			int len = text.Length;
			if (selStart > len)
			{
				return;
			}

			if (selStart + selLength > len)
			{
				selLength = len - selStart;
			}

			int selStop = selStart + selLength;

			bool startIsRtl = RTLIsChar(text[selStart]);
			// Direction of the first and of the last character in the range decides how it is
			// split.
			bool stopIsRtl = RTLIsChar(text[selStop > 0 ? selStop - 1 : selStop]);

			// A range that begins and ends with RTL characters is drawn as one RTL run.
			if (startIsRtl)
			{
				if(stopIsRtl)
				{
					RTLDrawString(gr, text, font, rect, brush, bgBrush, sf,
								  selStart, selLength, true, false);
					return;
				}
			}

			int extStart = selStart;
			if (!startIsRtl)
			{
				// Leading non-RTL run: it grows from selStart until the first RTL character or the
				// range end.
				for (;
					extStart < len && extStart < selStop && !RTLIsChar(text[extStart]);
					extStart++) ;
				RTLDrawString(gr, text, font, rect, brush, bgBrush, sf,
							  selStart, extStart - selStart,
							  false, RTLIsChar(text[selStart > 0 ? selStart - 1 : 0]));
			}

			int extStop = selStop;
			if (!stopIsRtl)
			{
				// Trailing non-RTL run: it shrinks from selStop back to just after the last RTL
				// character, and is drawn only if it is not empty.
				for (;
					extStop > 0 && extStop > selStart && !RTLIsChar(text[extStop - 1]);
					extStop--) ;
				if (extStop != selStart)
				{
					if (extStop < 0)
					{
						extStop = 0;
					}
					RTLDrawString(gr, text, font, rect, brush, bgBrush, sf,
								  extStop, selStop - extStop,
								  false, true);
				}
			}

			// The RTL middle between the two non-RTL runs is drawn when the two ends have
			// different directions.
			if (startIsRtl != stopIsRtl)
			{
				RTLDrawString(gr, text, font, rect, brush, bgBrush, sf,
							  extStart, extStop - extStart,
							  true, !startIsRtl);
			}
		}

#pragma warning disable 219
		private void DrawMultiLine(Graphics gr, string text, Font font, Color foreColor, Rectangle rect, bool isDefaultText)
		{
			int selectionPos = -1;
			int selectionLength = 0;
			// The selection is shown only for real text, and only while focused or when
			// HideSelection is off; otherwise -1 tells DrawAlignedString there is none.
			if (!isDefaultText)
			{
				if (this.Focused || !this.HideSelection)
				{
					if (this.SelectionLength != 0)
					{
						selectionPos = this.SelectionStart + (this.SelectionLength < 0 ? this.SelectionLength : 0);
						selectionLength = Math.Abs(this.SelectionLength);
					}
				}
			}
			using (SolidBrush textBrush = new SolidBrush(foreColor))
			{
				using (SolidBrush selectedTextBrush = new SolidBrush(this.SelectedForeColor))
				{
					using (SolidBrush selectedBackBrush = new SolidBrush(this.SelectedBackColor))
					{
						DrawStringOptions options = DrawStringOptions.None;
						if (this.WordWrap == false)
						{
							options |= DrawStringOptions.NoWrap;
						}

						Rectangle textRect = Rectangle.Empty;
						// Wrapping, alignment, selection highlighting and scroll offset are all
						// applied by DrawAlignedString, with the same scroll offset the caret and
						// hit testing use.
						DrawTextHelper.DrawAlignedString(gr, text, 
                            selectionPos, selectionLength, font, textBrush, selectedTextBrush, selectedBackBrush,
                            rect, this.RTLAwareTextAlign, options, null, m_textScrollPosition, out textRect);
					}
				}
			}
		}
#pragma warning restore 219

        #region OnParentChanged()

        protected override void OnParentChanged(EventArgs e)
		{
			if (m_parentBackgroundInvalidated == null)
			{
				m_parentBackgroundInvalidated = new EventHandler(ParentBackgroundInvalidated);
			}
			// Unhooks from the previous parent before hooking the new one, so an old parent no
			// longer forces repaints of this control.
			IDrawBackground drawBackground = this.m_parent as IDrawBackground;
			if (drawBackground != null)
			{
				drawBackground.BackgroundInvalidated -= m_parentBackgroundInvalidated;
			}
			drawBackground = this.Parent as IDrawBackground;
			if (drawBackground != null)
			{
				drawBackground.BackgroundInvalidated += m_parentBackgroundInvalidated;
			}
			// Saved for the next parent change.
			m_parent = this.Parent;

			base.OnParentChanged(e);
		}

		#endregion

		#region OnMouseDown()

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Buttons are hit-tested first; a press on a button leaves the caret and selection
				// alone.
				m_pressedButton = GetButtonFromPoint(e.X, e.Y, out m_pressedButtonBounds);
				if (m_pressedButton == null)
				{
					// A text press moves the caret to the nearest character boundary and collapses
					// the selection; this anchor is what later drags extend from.
					int pos = this.GetCharIndexFromPoint(e.X, e.Y, false);
					this.Select(pos, 0);
				}
				// The button is notified and the view scrolled only if focus was actually taken.
				if (this.Focus())
				{
					if (m_pressedButton != null)
					{
						m_pressedButton.MouseDown(m_pressedButtonBounds, e.X, e.Y);
					}
					else
					{
						this.ScrollToCaret();
					}
				}
				base.OnMouseDown(e);
			}
		}

		#endregion

		#region OnMouseMove()

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if ((e.Button == MouseButtons.Left))
			{
				if (m_pressedButton != null)
				{
					m_pressedButton.MouseMove(m_pressedButtonBounds, e.X, e.Y);
				}
				else
				{
					// selecting true lets a drag past the edge return one position beyond the
					// current end, so the selection keeps growing while ScrollToCaret scrolls.
					int pos = this.GetCharIndexFromPoint(e.X, e.Y, true);
					if (this.TextSelectionMode == TouchTextBoxSelectionMode.Always)
					{
						// The anchor stays at SelectionStart and the caret follows the pointer;
						// the length goes negative when dragging left.
						this.Select(this.SelectionStart, pos - this.SelectionStart);
					}
					else
					{
						this.Select(pos, 0);
					}

					this.ScrollToCaret();
					// Refresh paints at once instead of waiting, so the recorded text rectangle
					// and scroll match the pointer during the drag.
					this.Refresh();
				}
			}
			base.OnMouseMove(e);
		}

		#endregion

		#region OnMouseUp()

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (m_pressedButton != null)
				{
					m_pressedButton.MouseUp(m_pressedButtonBounds, e.X, e.Y);
				}
			}
			// Cleared for every button, so a release always ends the press.
			m_pressedButton = null;
			base.OnMouseUp(e);
		}

		#endregion

		#region OnDoubleClick()

		protected override void OnDoubleClick(EventArgs e)
		{
			if (m_pressedButton == null)
			{
				// Selects all only when the press was not on a button, nothing is selected yet and
				// selecting is allowed.
				if (this.SelectionLength == 0 && this.TextSelectionMode == TouchTextBoxSelectionMode.Always)
				{
					this.SelectAll();
				}
			}
			base.OnDoubleClick(e);
		}

		#endregion

		#region OnKeyDown()

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The base runs first, so KeyDown subscribers can set Handled and skip the built-in
			// handling.
			base.OnKeyDown(e);

			if (!e.Handled)
			{
				// Assumes the key is handled; the default case and read-only edits set it back to
				// false.
				e.Handled = true;
				switch (e.KeyData)
				{
					case Keys.Control | Keys.A:
						if (TextSelectionMode == TouchTextBoxSelectionMode.Always)
						{
							SelectAll();
						}
						break;
					// Copy is allowed even in ReadOnly mode; it still refuses masked text.
					case Keys.Control | Keys.C:
						Copy();
						break;
					case Keys.Control | Keys.V:
						if (!ReadOnly)
						{
							Paste();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.Control | Keys.X:
						if (!ReadOnly)
						{
							Cut();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.Up:
					case Keys.Up | Keys.Shift:
						UpKey((e.Shift));
						break;
					case Keys.Left:
					case Keys.Left | Keys.Shift:
						LeftKey((e.Shift));
						break;
					case Keys.Down:
					case Keys.Down | Keys.Shift:
						DownKey(e.Shift);
						break;
					case Keys.Right:
					case Keys.Right | Keys.Shift:
						RightKey((e.Shift));
						break;
					case Keys.Home:
					case Keys.Home | Keys.Shift:
						HomeKey(e.Shift);
						break;
					case Keys.End:
					case Keys.End | Keys.Shift:
						EndKey((e.Shift));
						break;
					case Keys.Delete:
						if (!ReadOnly)
						{
							Delete();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.Clear:
						Clear();
						break;
					default:
						e.Handled = false;
						break;
				}
			}
			// Runs after every key, even an unhandled one, so the caret stays in view.
			this.ScrollToCaret();
		}

		#endregion

		#region OnKeyPress()

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if (!this.ReadOnly && !e.Handled)
			{
				char c = e.KeyChar;
				switch (c)
				{
					// Enter arrives as CR and Ctrl+Enter as LF; EnterKey receives that difference
					// as its ctrl flag.
					case '\r':
						EnterKey(false);
						break;
					case '\n':
						EnterKey(true);
						break;
					case '\x001B':
						EscapeKey();
						break;
					case '\t':
						TabKey();
						break;
					case '\b':
						Backspace();
						break;
					case '\u000B':
					case '\f':
					default:
						// Printable characters are inserted through Paste, so casing, MaxLength
						// and selection replacement apply. Other control characters are dropped
						// but still marked handled.
						if (c >= ' ')
						{
							InsertChar(c);
						}
						e.Handled = true;
						break;
				}
			}
			this.ScrollToCaret();
		}

		#endregion


		#region OnGotFocus()

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			// Shows the caret at once and starts blinking.
			m_caretTimer.Enabled = true;
			m_caretVisible = true;

			this.Invalidate();
		}

		#endregion

		#region OnLostFocus()

		protected override void OnLostFocus(EventArgs e)
		{
			m_caretTimer.Enabled = false;
			m_caretVisible = false;

			// Refresh erases the caret immediately, before the base raises LostFocus.
			this.Refresh();

			base.OnLostFocus(e);
		}

		#endregion


		#region OnEnabledChanged()

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			this.Invalidate();
		}

		#endregion

		#endregion

		#region Events

		/// <summary>
		/// Backing delegate for ButtonClick, combined and removed by hand in the accessors below.
		/// </summary>
		private TouchTextBoxButtonEventHandler ButtonClickEvent;

		/// <summary>
		/// Occurs when button is clicked.
		/// </summary>
		public event TouchTextBoxButtonEventHandler ButtonClick
		{
			add { ButtonClickEvent = (TouchTextBoxButtonEventHandler)Delegate.Combine(ButtonClickEvent, value); }
			remove { ButtonClickEvent = (TouchTextBoxButtonEventHandler)Delegate.Remove(ButtonClickEvent, value); }
		} // ButtonClick

		/// <summary>
		/// Occurs when a button is clicked.
		/// </summary>
		protected virtual void OnButtonClick(TouchTextBoxButtonEventArgs e)
		{
			if (ButtonClickEvent != null)
			{
				// Raised with this control as sender, not with the collection.
				ButtonClickEvent(this, e);
			}
		} // OnButtonClick

		#endregion

		#region Private event handlers

		private void CaretTimerTick(object sender, EventArgs e)
		{
			// Each tick flips the caret and repaints; Select restarts the timer so the caret is
			// solid right after a move.
			m_caretVisible = !m_caretVisible;
			this.Invalidate();
		}

		private void ParentBackgroundInvalidated(object sender, EventArgs e)
		{
			// The parent's picture is part of this control's cached background when transparent or
			// rounded, so it has to be redrawn.
			this.SetBackgroundDirty();
		}

		private void ButtonsChanged(object sender, TouchTextBoxButtonEventArgs e)
		{
			this.SetBackgroundDirty();
		}

		private void ButtonsClick(object sender, TouchTextBoxButtonEventArgs e)
		{
			this.OnButtonClick(e);
		}

		#endregion

		#region Key Handlers

		private void EnterKey(bool ctrl)
		{
			if (this.Multiline)
			{
				// In multiline mode a line break is inserted when there is no accept button, or
				// when AcceptsReturn XOR ctrl is true: plain Enter inserts a break if
				// AcceptsReturn is true, Ctrl+Enter if it is false. Otherwise the accept button is
				// clicked.
				if (this.AcceptButton == null || this.AcceptsReturn ^ ctrl)
				{
					this.Paste(TouchTextBox.NewLine);
				}
				else
				{
					this.AcceptButton.PerformClick();
				}
			}
			else if (this.AcceptButton != null)
			{
				// Single-line Enter never inserts text; it only clicks the accept button when
				// there is one.
				this.AcceptButton.PerformClick();
			}
		}

		private void TabKey()
		{
		}

		private void EscapeKey()
		{
		}

		private void EndKey(bool shift)
		{
			if(!this.Multiline)
			{
				if (shift && this.TextSelectionMode==TouchTextBoxSelectionMode.Always)
				{
					// Shift+End keeps the anchor and selects up to the end of the text.
					this.Select(this.SelectionStart, this.Text.Length - this.SelectionStart);
				}
				else
				{
					this.Select(this.Text.Length, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.End, shift);
			}
		}

		private void HomeKey(bool shift)
		{
			if(!this.Multiline)
			{
				if(shift && this.TextSelectionMode==TouchTextBoxSelectionMode.Always)
				{
					// Shift+Home keeps the anchor and selects back to 0: anchor 4 gives Select(4,
					// -4).
					this.Select(SelectionStart, -SelectionStart);
				}
				else
				{
					this.Select(0, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.Home, shift);
			}
		}
		private void RightKey(bool shift)
		{
			// In RTL mode the arrow keys swap direction.
			int shiftRight = this.RightToLeft ? -1 : 1;
			if(shift && this.TextSelectionMode==TouchTextBoxSelectionMode.Always)
			{
				Select(SelectionStart, SelectionLength + shiftRight );
			}
			else
			{
				// Moves from the caret end of the selection, one step on, and collapses: start 2
				// and length 3 with Right give Select(6, 0).
				Select(SelectionStart + SelectionLength + shiftRight, 0);
			}
		}

		private void DownKey(bool shift)
		{
			if(!this.Multiline)
			{
				// Single-line Down and Up behave like Right and Left.
				RightKey(shift);
			}
			else
			{
				HandleMultilineKey(Keys.Down, shift);
			}
		}
		private void LeftKey(bool shift)
		{
			int shiftRight = this.RightToLeft ? -1 : 1;
			if(shift && this.TextSelectionMode==TouchTextBoxSelectionMode.Always)
			{
				Select(SelectionStart, SelectionLength - shiftRight);
			}
			else
			{
				// The mirror image of RightKey: start 2 and length 3 with Left give Select(4, 0).
				Select(SelectionStart + SelectionLength - shiftRight, 0);
			}
		}
		private void UpKey(bool shift)
		{
			if(!this.Multiline)
			{
				LeftKey(shift);
			}
			else
			{
				HandleMultilineKey(Keys.Up, shift);
			}
		}


		#endregion

		#region Operations

		private void Clear()
		{
			// Goes through the Text setter, which also moves the selection to 0.
			this.Text = null;
		}

		private void Backspace()
		{
			if (Math.Abs(SelectionLength) > 0)
			{
				Delete();
			}
			else
			{
				if (this.SelectionStart > 0)
				{
					int n = 1;
					int i = this.SelectionStart - 1;
					if (i < this.Text.Length)
					{
						// A CR LF pair, in either order, before the caret is removed as one unit:
						// in "ab\r\nc" with the caret at 4, i moves to 2, n becomes 2, and the
						// caret ends at 2.
						if (this.Text[i] == '\n' && i - 1 >= 0 && this.Text[i - 1] == '\r' ||
							this.Text[i] == '\r' && i - 1 >= 0 && this.Text[i - 1] == '\n')
						{
							i--;
							n++;
						}
						// The Text setter clamps the selection first, then Select puts the caret
						// where the deleted characters were.
						this.Text = this.Text.Remove(i, n);
						this.Select(i, 0);
					}
				}
			}
		}

		private void Delete()
		{
			string text = this.Text;
			// Deletes from the left edge of the selection, whichever way it runs; a caret at the
			// end of the text deletes nothing.
			int start = this.SelectionStart + ((this.SelectionLength < 0) ? this.SelectionLength : 0);
			if (start < text.Length)
			{
				int n = Math.Abs(SelectionLength);
				if (n == 0)
				{
					n++;
					// With no selection one character after the caret is removed, or two when they
					// form a CR LF pair in either order.
					if (start + 1 < text.Length
						&& (text[start] == '\r' && text[start + 1] == '\n'
							|| text[start] == '\n' && text[start + 1] == '\r'))
					{
						n++;
					}
				}
                this.Text = text.Remove(start, (n > 0) ? n : 1);
                this.Select(start, 0);

                if (this.Focused)
                {
                    // Keeps the caret showing after the deletion even when the blink had it
                    // hidden.
                    this.m_caretVisible = true;
                }
				this.Invalidate();
			}
		}

		private void InsertChar(char c)
		{
			this.Paste(c.ToString());
		}

		#endregion

		#region Clipboard

		private void Copy()
		{
			// Masked text never goes to the clipboard; with PasswordChar set, Copy and Cut do
			// nothing.
			if (this.PasswordChar == '\0')
			{
				int length = System.Math.Abs(this.SelectionLength);
				if (length > 0)
				{
					int start = this.SelectionStart + (this.SelectionLength < 0 ? this.SelectionLength : 0);
					string str = this.Text.Substring(start, length);

                    // Puts the selected substring on the clipboard through the Windows Forms
                    // Clipboard class.
                    Clipboard.SetDataObject(str);

				}
			}
		}

		private void Cut()
		{
			// Same guard as Copy; the selection is deleted only after it has been copied.
			if (this.PasswordChar == '\0')
			{
				int length = System.Math.Abs(this.SelectionLength);
				if (length > 0)
				{
					Copy();
					Delete();
				}
			}
		}

		public void Paste()
		{
            IDataObject o = Clipboard.GetDataObject();
            // Only string data is pasted; other clipboard formats are ignored.
            if (o != null && o.GetDataPresent(typeof(string)))
            {
                Paste(System.Convert.ToString(o.GetData(typeof(string))));
            }
		}
		public void Paste(string str)
		{
			this.Paste(str, false);
		}

		public void Paste(string str, bool selectStr)
		{
			// The selection is removed first, even if the text pasted next is later rejected as
			// empty or non-numeric.
			if (System.Math.Abs(this.SelectionLength) > 0)
			{
				this.Delete();
			}

			str = this.ApplyCharacterCasing(str);
			// ApplyCharacterCasing returns null for empty input or a Numeric rejection, so nothing
			// is inserted.
			if (string.IsNullOrEmpty(str))
			{
				return;
			}

			int start = this.SelectionStart + ((this.SelectionLength < 0) ? this.SelectionLength : 0);
			// Zero or negative MaxLength means Int16.MaxValue, which is 32767.
			int maxLength = (this.MaxLength > 0 ? this.MaxLength : Int16.MaxValue);
			if (this.Text.Length < maxLength)
			{
				int insertLength = maxLength - this.Text.Length;
				// Inserts only what fits: MaxLength 10, 8 characters present, pasting "hello"
				// inserts "he". Text already at the limit inserts nothing.
				insertLength = ((insertLength < str.Length) ? insertLength : str.Length);
				this.Text = this.Text.Insert(start, str.Substring(0, insertLength));
				// The caret goes after the inserted text, or the inserted text becomes the
				// selection when selectStr is true.
				this.Select(start + (selectStr ? 0 : insertLength), (selectStr ? insertLength : 0));
			}
		}
		#endregion

		#region ApplyCharacterCasing()

		private string ApplyCharacterCasing(string str)
		{
			if(string.IsNullOrEmpty(str))
			{
				// Returns null for empty input, which callers treat as "nothing to insert".
				return null;
			}

			switch (this.CharacterCasing)
			{
				case TouchTextBoxCharacterCasing.Lower:
					// ToLower and ToUpper without arguments use the current culture.
					return str.ToLower();
				case TouchTextBoxCharacterCasing.Upper:
					return str.ToUpper();
				case TouchTextBoxCharacterCasing.Numeric:
					foreach (char c in str)
					{
						// Numeric rejects the whole string if any character fails char.IsNumber;
						// there is no partial filtering.
						if(!char.IsNumber(c))
						{
							return null;
						}
					}
					return str;
			}
			return str;
		}

		#endregion

		#region GetCharIndexFromPosition

		private int GetCharIndexFromPoint(int x, int y, bool selecting)
		{
			bool rtl = this.RightToLeft;
			string displayText = this.DisplayText;
			// The placeholder has no characters, so any point maps to 0.
			if (IsDefaultText(displayText))
			{
				return 0;
			}

			// Needs the rectangle from the last paint; before the first paint every point maps to
			// 0.
			if (!m_textDisplayRectangle.IsEmpty)
			{
				if (!this.Multiline)
				{
					int selEnd = this.SelectionStart + this.SelectionLength;
					// Pointer before the text side: a click goes to the start, a drag steps one
					// position back from the caret, which moves the selection and the scroll.
					if ((rtl && x > m_textDisplayRectangle.Right) || (!rtl && x < m_textDisplayRectangle.Left))
					{
						if (!selecting)
						{
							return 0;
						}
						return selEnd - 1;
					}

					if ((rtl && x < m_textDisplayRectangle.Left) || (!rtl && x > m_textDisplayRectangle.Right))
					{
						if (!selecting)
						{
							return displayText.Length;
						}
						// Pointer past the far side: a click goes to the end, a drag steps one
						// position forward.
						return selEnd + 1;
					}

					int xPos = 0;
					using (Graphics gr = this.CreateGraphics())
					{
						Size textSize = DrawTextHelper.MeasureString(gr, displayText, Font);
						if (!this.RightToLeft)
						{
							if (textSize.Width > m_textDisplayRectangle.Width)
							{
								textSize.Width = m_textDisplayRectangle.Width;
							}
							// Takes the scroll offset out so x is measured in unscrolled text
							// coordinates; the offset is zero or negative, so x grows.
							x -= m_textScrollPosition.X;
						}
						else
						{
							int overlap = textSize.Width - m_textDisplayRectangle.Width;
							if (overlap > 0)
							{
								x -= overlap + m_textScrollPosition.X;
							}
						}

						// Removes the same alignment shift DrawSingleLine applied, so x lines up
						// with the character cells.
						if (this.RTLAwareTextAlign != HorizontalAlignment.Left)
						{
							int shift = m_textDisplayRectangle.Width - textSize.Width;
							if (this.RTLAwareTextAlign == HorizontalAlignment.Center)
							{
								shift /= 2;
							}
							x -= shift;
						}

						if (this.RightToLeft)
						{
							// RTL: for each position from 1, the drawn boundary is the text width
							// minus RTLMeasureCharPos; an RTL character is hit past its midpoint,
							// any other character anywhere inside its cell.
							for (int i = 1; i < displayText.Length; i++)
							{
								int cPos = RTLMeasureCharPos(gr, displayText, Font, i);
								int cSize = DrawTextHelper.MeasureString(gr, displayText[i].ToString(), this.Font).Width;
								int cHalfWidth = cSize / 2;
								if (RTLIsChar(displayText[i]))
								{
									if (x > m_textDisplayRectangle.X + textSize.Width - cPos - cHalfWidth)
									{
										return i;
									}
								}
								else
								{
									if (x >= m_textDisplayRectangle.X + textSize.Width - cPos - cSize
										&& x < m_textDisplayRectangle.X + textSize.Width - cPos)
									{
										return i;
									}
								}
								xPos = cPos;
							}
						}
						else
						{
							// LTR: the first character whose midpoint lies right of x gives the
							// index. With 6-pixel characters, area X 27 and x 35: index 0 fails
							// (35 < 30 is false), index 1 matches (35 < 36).
							for (int i = 0; i < displayText.Length; i++)
							{
								textSize = DrawTextHelper.MeasureString(gr, displayText[i].ToString(), this.Font);
								if (x < m_textDisplayRectangle.X + xPos + textSize.Width / 2)
								{
									return i;
								}
								xPos += textSize.Width;
							}
						}
						// A point beyond every character maps to the end of the text.
						return displayText.Length;
					}
				}

				using (Graphics gr = this.CreateGraphics())
				{
					Rectangle rect = m_textDisplayRectangle;
					Font font = this.Font;
					DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, displayText, font, this.WordWrap ? rect.Width : int.MaxValue, false);

					int lineCount = wrap.Lines.Length;
					// Row under the pointer: top 3, scroll -30, line height 15 and y 20 give
					// (20-3+30)/15 = 3.
					int lineIndex = (y - m_textDisplayRectangle.Y - m_textScrollPosition.Y) / wrap.LineHeight;

					// Above the area, a drag steps one row up while a click goes to the first
					// visible row.
					if (y < m_textDisplayRectangle.Top)
					{
	                    lineIndex = selecting ? lineIndex - 1 : -m_textScrollPosition.Y / wrap.LineHeight;
					}
					if (y > m_textDisplayRectangle.Bottom)
					{
						lineIndex = selecting ? lineIndex + 1 : -m_textScrollPosition.Y + m_textDisplayRectangle.Height / wrap.LineHeight;
					}
					// The row is clamped to an existing line.
					if (lineIndex < 0)
					{
						lineIndex = 0;
					}
					else if (lineIndex >= lineCount)
					{
						lineIndex = lineCount - 1;
					}

					DrawTextHelper.DrawLineData line = wrap.Lines[lineIndex];
					// An empty last line (text ending in a break) maps to the end of the text.
					if (lineIndex == lineCount - 1 && line.Length == 0)
					{
						return displayText.Length;
					}

					x -= m_textScrollPosition.X;
					int lineSize = line.Width;
					if (lineSize > m_textDisplayRectangle.Width)
					{
						lineSize = m_textDisplayRectangle.Width;
					}
					if (this.RTLAwareTextAlign != HorizontalAlignment.Left)
					{
						int shift = m_textDisplayRectangle.Width - lineSize;
						if (this.RTLAwareTextAlign == HorizontalAlignment.Center)
						{
							shift /= 2;
						}
						x -= shift;
					}

					int linePos = 0;
					string text = displayText.Substring(line.Index, line.Length);
					for(int i = 0; i < text.Length; i++)
					{
						Size strSize = DrawTextHelper.MeasureString(gr, text[i].ToString(), font);
						// Inside the row, characters are hit by their midpoints as in the LTR
						// single-line case, then offset by the line's start index.
						if (x < m_textDisplayRectangle.X + linePos + strSize.Width / 2)
						{
							return line.Index + i;
						}

						linePos += strSize.Width;
					}

					return line.Index + line.Length;
				}
			}
			return 0;
		}

		#endregion

		#region ScrollToCaret

		public void ScrollToCaret()
		{
			// Does nothing until a paint has recorded the text rectangle.
			if (m_textDisplayRectangle.IsEmpty)
			{
				return;
			}

			using (Graphics gr = this.CreateGraphics())
			{
				Rectangle rect = m_textDisplayRectangle;
				string displayText = this.DisplayText;
				bool isDefaultText = IsDefaultText(displayText);
				if (isDefaultText)
				{
					displayText = DefaultText;
				}
				Font font = isDefaultText ? DefaultTextFont : Font;
				// With the placeholder showing, scrolling aims at position 0 of the placeholder.
				int selectionEnd = isDefaultText ? 0 : this.SelectionStart + this.SelectionLength;
				ScrollToCaret(gr, displayText, font, selectionEnd, rect.Size);
			}
		}

		private void ScrollToCaret(Graphics gr, string text, Font font, int selectionEnd, Size size)
		{
			bool rtl = this.RightToLeft;
			if (this.Multiline)
			{
				bool wrapSpaces = false;
				// Re-wraps exactly as DrawCaret does, so the line found here matches the one the
				// caret is drawn on.
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, this.WordWrap ? size.Width : int.MaxValue, wrapSpaces);

				int count = wrap.Lines.Length;
				int yPos = 0;
				for (int i = 0; i < count; i++)
				{
					DrawTextHelper.DrawLineData line = wrap.Lines[i];
					int lineSelectionEnd = selectionEnd - line.Index;

					bool backWrap = false;
					// Same backward-wrap rule as DrawCaret: a caret before this line's start
					// belongs to the end of the previous wrapped line.
					if (lineSelectionEnd < 0 && i - 1 >= 0 && (wrap.Lines[i - 1].Wrap))
					{
						line = wrap.Lines[i - 1];
						lineSelectionEnd = selectionEnd - line.Index;
						backWrap = true;
					}
					if (lineSelectionEnd < line.Length || ((!line.Wrap && (lineSelectionEnd == line.Length)) || backWrap))
					{
						// With WordWrap on, no line is wider than the area, so horizontal scroll
						// is reset.
						if (this.WordWrap)
						{
							m_textScrollPosition.X = 0;
							break;
						}

						string selection = text.Substring(line.Index, lineSelectionEnd);
						Size lineSize = DrawTextHelper.MeasureString(gr, selection, font);
						int posX = lineSize.Width;
						int pos = posX + m_textScrollPosition.X;

						// Caret beyond the right edge: scroll left by the overflow. Width 88 and a
						// caret 120 pixels in, with offset 0, give offset -32.
						if (pos > size.Width)
						{
							m_textScrollPosition.X -= pos - size.Width;
							break;
						}

						if (pos >= 0)
						{
							break;
						}

						// Caret left of the view: scroll right until it sits at the left edge.
						m_textScrollPosition.X -= pos;
						break;
					}
					if (i < count - 1)
					{
						yPos += wrap.LineHeight;
					}
				}

				// yPos is the top of the caret's line; if no line matched, the loop leaves it at
				// the top of the last line.
				int posY = yPos + m_textScrollPosition.Y;
				// Content shorter than the area never scrolls vertically.
				if (wrap.Height < size.Height)
				{
					m_textScrollPosition.Y = 0;
				}
				else if (posY + wrap.LineHeight > size.Height)
				{
					// Caret line below the area: scroll up by the overflow. Height 45, line height
					// 15, caret line top 60 and offset 0 give offset -30, which puts that line at
					// 30 to 45.
					m_textScrollPosition.Y -= posY + wrap.LineHeight - size.Height;
				}
				else if (posY < 0)
				{
					m_textScrollPosition.Y -= posY;
				}
				else if ((wrap.Height - size.Height) < -m_textScrollPosition.Y && m_textScrollPosition.Y < 0)
				{
					// Scrolled further than needed, which leaves blank space below the text: pulls
					// the offset back so the last line touches the bottom.
					m_textScrollPosition.Y -= (wrap.Height - size.Height + m_textScrollPosition.Y);
				}
			}
			else
			{
				Size textSize = DrawTextHelper.MeasureString(gr, text, font);
				int endpos = textSize.Width + m_textScrollPosition.X;
				// If the end of the text sits inside the area, shift right to close the gap: width
				// 88, text 200 and offset -150 give end 50, so the offset becomes -112.
				if (endpos < size.Width)
				{
					m_textScrollPosition.X += size.Width - endpos;
				}
				// The offset never goes positive, so short text keeps its normal start.
				if (m_textScrollPosition.X > 0)
				{
					m_textScrollPosition.X = 0;
				}

				int pos = 0;
				if (rtl)
				{
					Size strSize = DrawTextHelper.MeasureString(gr, text, font);
					pos = strSize.Width;
					pos -= RTLMeasureCharPos(gr, text, font, selectionEnd);
					pos += m_textScrollPosition.X;
				}
				else
				{
					string s = text.Substring(0, selectionEnd);
					int strPos = DrawTextHelper.MeasureString(gr, s, font).Width;
					pos = strPos + m_textScrollPosition.X;
				}

				// Then the caret is kept in view: a position beyond the width scrolls left by the
				// excess, a negative position scrolls right.
				if (pos > size.Width)
				{
					m_textScrollPosition.X -= pos - size.Width;
				}
				else if (pos < 0)
				{
					m_textScrollPosition.X -= pos;
				}
			}
		}

		#endregion

		#region HandleMultilineKey

		private void HandleMultilineKey(Keys key, bool shift)
		{
			if(m_textDisplayRectangle.IsEmpty)
			{
				return;
			}

			using (Graphics gr = this.CreateGraphics())
			{
				Rectangle rect = m_textDisplayRectangle;
				string text = this.DisplayText;
				// With the placeholder showing there are no lines to move through.
				bool isDefaultText = IsDefaultText(text);
				if(isDefaultText)
				{
					return;
				}
				Font font = this.Font;
				int selectionEnd = this.SelectionStart + this.SelectionLength;
				bool wrapSpaces = false;
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, this.WordWrap ? rect.Width : int.MaxValue, wrapSpaces);
				int count = wrap.Lines.Length;
				int lineSelectionEnd = 0;
				int i = 0;
				for (; i < count; i++)
				{
					DrawTextHelper.DrawLineData line = wrap.Lines[i];
					lineSelectionEnd = selectionEnd - line.Index;
					// Finds the caret's line with the same end-of-wrapped-line rule as DrawCaret,
					// but without the backward-wrap step.
					if (lineSelectionEnd < line.Length || (!line.Wrap && (lineSelectionEnd == line.Length)))
					{
						break;
					}
				}
				// Up and Down change the line index; on the first or last line they leave it out
				// of range, and the caret keeps its position.
				if (key == Keys.Up)
				{
					i--;
				}
				else if (key == Keys.Down)
				{
					i++;
				}

				if (i >= 0 && i < count)
				{
					DrawTextHelper.DrawLineData line = wrap.Lines[i];
					if (key == Keys.Home)
					{
						lineSelectionEnd = 0;
					}
					else if (key == Keys.End)
					{
						// End stops before the last character of a wrapped line, because the
						// position right after it belongs to the next line. With a wrapped line at
						// 0 of length 5, End gives 4.
						lineSelectionEnd = line.Length - (line.Wrap ? 1 : 0);
					}
					else if (key == Keys.Down && i == count - 1 && line.Length == 0)
					{
						// Down onto an empty last line goes to the end of the text.
						lineSelectionEnd = text.Length - line.Index;
					}
					else if (lineSelectionEnd > line.Length)
					{
						lineSelectionEnd = line.Length;
					}
					selectionEnd = line.Index + lineSelectionEnd;
				}

				// Shift keeps the anchor and moves only the caret end; without it, the selection
				// collapses at the new position.
				if (shift && TextSelectionMode == TouchTextBoxSelectionMode.Always)
				{
					Select(SelectionStart, selectionEnd - SelectionStart);
				}
				else
				{
					Select(selectionEnd, 0);
				}
			}
		}

		#endregion

		#region Methods working with RTL

		private bool RTLIsChar(char c)
		{
			if( this.RightToLeft )
			{
				// Only in RightToLeft mode: characters inside the two tested code-point ranges
				// count as RTL, and outside them whitespace counts too. In LTR mode nothing is
				// RTL.
				if( (  (c < 0x590) || (c > 0x05FF))
					&& ((c < 0xFB00) || (c > 0xFB4F)))
				{
					return char.IsWhiteSpace(c);
				}
				return true;
			}
			return false;
		}

		private int RTLMeasureCharPos(Graphics gr, string text, Font font, int index)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}

			int len = text.Length;
			int strPos = 0;

			// Looks at the character before index, or at the first one when index is 0.
			bool isRtl = RTLIsChar(text[index - (index > 0 ? 1 : 0)]);
			if (isRtl)
			{
				// After an RTL character, the width of everything before index is the distance.
				string s = text.Substring(0, index);
				Size strSize = DrawTextHelper.MeasureString(gr, s, font);
				int strWidth = strSize.Width;
				strPos += strWidth;
			}
			else
			{
				int extStart = index - 1;
				// After a non-RTL character, the distance is the width up to and including the
				// nearest earlier RTL character (none when the scan reaches 0), plus the width of
				// the non-RTL run from index to the next RTL character.
				for (; extStart > 0 && !RTLIsChar(text[extStart]);
					extStart--) ;
				if (extStart > 0)
				{
					string s = text.Substring(0, extStart + 1);
					Size strSize = DrawTextHelper.MeasureString(gr, s, font);
					int strWidth = strSize.Width;
					strPos += strWidth;
				}

				int extStop = index;
				for (; extStop < len && !RTLIsChar(text[extStop]);
					extStop++) ;

				{
					string s = text.Substring(index, extStop - index);
					int strWidth = DrawTextHelper.MeasureString(gr, s, font).Width;
					strPos += strWidth;
				}
			}
			return strPos;
		}

		private HorizontalAlignment RTLAwareTextAlign
		{
			get
			{
				// In RTL mode Left and Right swap, so a left-aligned box draws from the right;
				// Center is kept.
				if (this.RightToLeft)
				{
					HorizontalAlignment a = this.TextAlign;
					if (a == HorizontalAlignment.Left)
					{
						return HorizontalAlignment.Right;
					}
					else if (a == HorizontalAlignment.Right)
					{
						return HorizontalAlignment.Left;
					}
					return a;
				}
				return this.TextAlign;
			}
		}
		#endregion
	}
	#endregion
}
