namespace Renvaren.UIElements
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using Orientation = System.Windows.Forms.Orientation;


	/// <summary>
	/// UITextBox is a flat control for text entering. It supports multi-line mode, different formating,
	/// text selection and word-wrapping. It is good for editing short text notes.
	/// </summary>
	public class UITextBox : UIScrollView
	{
		#region fields
		/// <summary>
		/// The last scale factor applied, so scaling again by the same factor does not multiply the
		/// caret width, spacings and buttons a second time.
		/// </summary>
		private SizeF m_scaleFactor;
		private string m_defaultText;
		private UITextBoxDefaultTextVisibleMode m_defaultTextVisibleMode;
		private Color m_defaultTextColor;
		private System.Drawing.Font m_defaultTextFont;
		private SolidBrush m_defaultTextColorBrush;
		private System.Windows.Forms.Timer m_caretTimer;
		private bool m_caretVisible;
		private bool m_showCaret;
		private SolidBrush m_caretBrush;
		private int m_caretWidth;
		private char m_passwordChar;
		private bool m_readOnly;
		private int m_maxLength;
		private bool m_multiline;
		private bool m_wordWrap;
		private UITextBoxCharacterCasing m_characterCasing;
		private bool m_acceptsReturn;
		/// <summary>
		/// Selection anchor: the index the selection was started from. The caret always sits at
		/// m_selStart + m_selLength.
		/// </summary>
		private int m_selStart;
		/// <summary>
		/// May be negative when the selection extends to the left of the anchor. For example, start
		/// 5 and length -3 select characters 2 to 4, and the caret is at 2.
		/// </summary>
		private int m_selLength;
		private bool m_hideSelection;
		private Color m_selectedBackColor;
		private Color m_selectedForeColor;
		private int m_selectionMouseClickTime;
		private bool m_selectionEnabled;
		private UITextBoxSelectionMode m_selectionMode;
		private int m_selectionDoubleClickDelay;
		private UITextBoxButtonCollection m_buttons;
		private UIButton m_acceptButton;
		private int m_buttonSpace;
		private int m_buttonTextSpace;
		private Point m_buttonsMargins;
		private int m_buttonsHeight;
		private int m_textHeight;
		/// <summary>
		/// Shared by every instance and created on first single-line paint. It is never disposed.
		/// </summary>
		private static StringFormat m_singleLineFormat = null;
		#endregion

		internal override ElementInternalFlags DefaultFlags()
		{
			// Focusable so the caret and key input work; ClipRoundedBounds keeps text and buttons
			// inside rounded corners.
			return base.DefaultFlags() | ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipRoundedBounds;
		}

		/// <summary>
		/// Creates an instance of the <see cref="UITextBox"/> class.
		/// </summary>
		/// <seealso cref="UITextBox()"/>
		public UITextBox()
		{
			Colors colors = UIThemeManager.CurrentTheme.DefaultColors;

			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
			// Turns off TransparentMouse and AutoSizeMode and keeps ClipRoundedBounds, so the text
			// box receives mouse input itself.
			SetFlags(ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds);
			BounceMode = BounceMode.None;

			// Init default values
			m_scaleFactor = new SizeF(1f, 1f);
			m_buttonSpace = 5;
			m_buttonTextSpace = 5;

			m_caretTimer = new System.Windows.Forms.Timer();
			m_caretTimer.Enabled = false;
			// Blink period: the caret toggles between shown and hidden every half second while
			// focused.
			m_caretTimer.Interval = 500 /* ms */;
			m_caretTimer.Tick += this.CaretTimerTick;

			m_caretVisible = false;
			m_showCaret = false;
			m_caretBrush = new SolidBrush(colors.WindowText);
			m_caretWidth = 2;
			m_selStart = 0;
			m_selLength = 0;
			m_hideSelection = true;
			m_selectedBackColor = colors.Highlight;
			m_selectedForeColor = colors.HighlightText;
			

			m_selectionMouseClickTime = 0;
			m_selectionEnabled = false;
			m_selectionMode = UITextBoxSelectionMode.DoubleClick;
			m_selectionDoubleClickDelay = 500;

			System.Drawing.Font defaultFont = this.Font;
			m_defaultText = null;
			m_defaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
			m_defaultTextColor = colors.DisabledText;
			// The placeholder font is an italic copy of the control font at construction time. It
			// does not follow later Font changes.
			m_defaultTextFont = new System.Drawing.Font(defaultFont.Name, defaultFont.Size, FontStyle.Italic);
			m_defaultTextColorBrush = new SolidBrush(m_defaultTextColor);

			m_passwordChar = '\0';
			m_readOnly = false;
			// Also the cap Paste uses when MaxLength is 0 or negative.
			m_maxLength = Int16.MaxValue;
			m_multiline = false;
			m_wordWrap = true;
			m_characterCasing = UITextBoxCharacterCasing.Normal;
			m_acceptsReturn = true;

			m_buttons = new UITextBoxButtonCollection(this);
			m_buttons.Inserted += this.ButtonsChanged;
			m_buttons.Removed += this.ButtonsChanged;
			m_buttons.Cleared += this.ButtonsChanged;
			m_buttons.Invalidated += this.ButtonsInvalidated;
			m_buttons.Changed += this.ButtonsChanged;
			m_buttons.Click += this.ButtonsClick;
			m_acceptButton = null;

			// InvalidMargin marks the button margins as stale. Every reader calls
			// ComputeButtonsLayout before using them.
			m_buttonsMargins = InvalidMargin;
		}

		/// <summary>
		/// Releases all resources used by the <see cref="UITextBox"/>.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources;
		/// <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_caretTimer != null)
				{
					m_caretTimer.Enabled = false;
					m_caretTimer.Tick -= this.CaretTimerTick;
					m_caretTimer.Dispose();
					m_caretTimer = null;
				}
				if (m_caretBrush != null)
				{
					m_caretBrush.Dispose();
					m_caretBrush = null;
				}
				if (m_buttons != null)
				{
					m_buttons.Inserted -= this.ButtonsChanged;
					m_buttons.Removed -= this.ButtonsChanged;
					m_buttons.Cleared -= this.ButtonsChanged;
					m_buttons.Invalidated -= this.ButtonsInvalidated;
					m_buttons.Changed -= this.ButtonsChanged;
					m_buttons.Click -= this.ButtonsClick;
					// Items are copied into an array first, so the loop does not enumerate the
					// collection while its items are disposed.
					UITextBoxButton[] buttons = new UITextBoxButton[m_buttons.Count];
					m_buttons.CopyTo(buttons, 0);
					foreach (UITextBoxButton item in buttons)
					{
						item.Dispose();
					}
					m_buttons.Clear();
				}
				if (m_defaultTextColorBrush != null)
				{
					m_defaultTextColorBrush.Dispose();
				}
			}
			
			// Set to null on both the disposing and finalizer paths, so later property access sees
			// null rather than a disposed object.
			m_buttons = null;
			m_defaultTextColorBrush = null;

			base.Dispose(disposing);
		}
			
		/// <summary>
		/// Scales the <see cref="UITextBox"/> and all its luminaries.
		/// </summary>
		/// <param name="factor">Factor size.</param>
		/// <param name="specified">A <see cref="BoundsSpecified"/> enumeration defining
		/// which element's dimensions (like width and height) are scaled.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);

			// Only a changed factor is applied. CaretWidth, ButtonSpace and ButtonTextSpace are
			// read before their fields are overwritten, so each value is scaled from its current
			// size.
			if (m_scaleFactor != factor)
			{
				m_caretWidth = (int)(CaretWidth * factor.Width);
				m_buttonSpace = (int)(ButtonSpace * factor.Width);
				m_buttonTextSpace = (int)(ButtonTextSpace * factor.Width);
				m_buttons.Scale(factor);
			}
			
			// Remember last factor
			m_scaleFactor = factor;
		}

		/// <summary>
		/// Sets the default appearance of the <see cref="UITextBox"/>, based the active theme and chosen class style.
		/// </summary>
		/// <param name="a">The default <see cref="UIElementAppearance"/> of the <see cref="UITextBox"/> which should be changed.</param>
		/// <param name="style">The style of the class; is set based on the current theme, chosen UI style and the current class.</param>
		internal override void SetDefaultAppearance(UIElementAppearance a, UIStyle style)
		{
			UITheme theme = style.Theme;
			theme.DefaultColors.DefaultEditableAppearance(a);

			// Default rounding
			if (theme.DefaultCornerRadius >= 0)
			{
				m_roundedCornerRadius = (short)theme.DefaultCornerRadius;
			}

			m_textAlignment = Renvaren.Drawing.Alignment.MiddleCenter;
			m_padding = new Thickness(5, 2, 5, 2);
		}

		#region measure and overriden methods

		/// <summary>
		/// Calculates the default size, which is used for auto sizing.
		/// </summary>
		/// <returns>Size of the element that should be used. This value is override.</returns>
		protected override System.Drawing.Size OnCalculateDesiredContentSize()
		{
			// Text size first. The button strip adds its left and right margins to the width, and
			// its tallest button height to the height.
			Size size = MeasureContentSize(null, this.DefaultSize);

			if (m_buttons != null && m_buttons.Count > 0)
			{
				if (m_buttonsMargins == InvalidMargin)
				{
					ComputeButtonsLayout();
				}
				size.Width += m_buttonsMargins.X + m_buttonsMargins.Y;
				size.Height += m_buttonsHeight;
			}
			return size;
		}

		/// <summary>
		/// This method measures the children's content and returns the intended size.
		/// </summary>
		/// <param name="gx">Graphics object used for measurement.</param>
		/// <param name="availableSize">Size estimate of area available to this element (excluding its padding, border, and frame).</param>
		/// <returns>Estimated size of the element.</returns>
		/// <remarks>This method is called from the <see cref="CalculateDesiredSize"/> method.</remarks>
		protected internal override System.Drawing.Size MeasureContentSize(Graphics gx, System.Drawing.Size availableSize)
		{
			Graphics gr = null;
			System.Drawing.Size result = System.Drawing.Size.Empty;
			// Measures the masked display text, so a password box sizes to its mask characters
			// rather than to the real text.
			string text = DisplayText;

			// Visibility can depend on whether the text is empty, so it is refreshed before
			// measuring. A flip means the margins must be recomputed.
			if (ComputeButtonsVisibility())
			{
				// buttons size will change
				m_buttonsMargins = InvalidMargin;
			}

			// Fix for the situation when text can be drawn correctly but graphics parameter is null.
			if (gx == null)
			{
				Renvaren.UIElements.Controls.UIElementControl container = this.ElementContainer;
				if (container == null)
				{
					UIElement element = this.Parent;
					while (container == null && element != null)
					{
						container = element.ElementContainer;
						element = element.Parent;
					}
				}
				if (container != null && !container.IsDisposed)
				{
					// gr records that this method created the Graphics, so only that one is
					// disposed at the end. A Graphics passed in by the caller is left alone.
					gx = gr = container.CreateGraphics();
				}
			}

			// If we have graphics then estimate the text area
			if (gx != null)
			{
				int lines = 0;
				int width = 0;
				m_textHeight = 0;
				if (Multiline)
				{
					int maxWidth = availableSize.Width;
					if (maxWidth == 0)
						maxWidth = DefaultSize.Width;
					const bool NeedsIndices = false;
					DrawTextHelper.WrapTextData wrapText =
						DrawTextHelper.WrapText(gx, text, this.Font, WordWrap ? maxWidth : int.MaxValue, NeedsIndices);
					width = wrapText.Width;
					m_textHeight = wrapText.LineHeight;
					lines = wrapText.Lines.Length;
				}
				else
				{
					// "X" is measured for empty text only to get a line height. The width is then
					// reported as 0.
					System.Drawing.Size size = DrawTextHelper.MeasureString(gx, (string.IsNullOrEmpty(text) ? "X" : text), this.Font);
					width = string.IsNullOrEmpty(text) ? 0 : size.Width;
					m_textHeight = size.Height;
					lines = 1;
				}
				// Empty multiline text can yield no lines, but one line of height is always
				// reserved for the caret.
				if (lines < 1)
					lines = 1;
				result = new System.Drawing.Size(width, (lines * m_textHeight));
			}

			if (gr != null)
			{
				gr.Dispose();
			}
			return result;
		}

		/// <summary>
		/// Scroll the scroll client into the new location and reinitialize the view rectangle.
		/// </summary>
		protected override void OnResize(System.Drawing.Size newCtrlSize)
		{
			// The button margins depend on the size, so they are invalidated before the document
			// is re-measured.
			m_buttonsMargins = InvalidMargin;

			UpdateDocumentSize();
			base.OnResize(newCtrlSize);
		}

		/// <summary>
		/// Handles layout change.
		/// </summary>
		/// <param name="arg">A <see cref="EventArgs"/> object that contains the event data.</param>
		/// <remarks>This method is called when a <i>LayoutChanged</i> event occurs. </remarks>
		protected override void OnLayoutChanged(EventArgs arg)
		{
			UpdateDocumentSize();
			base.OnLayoutChanged(arg);
		}

		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			// Border thickness changes the client rectangle that buttons and text are laid out in.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
			{
				m_buttonsMargins = InvalidMargin;
				UpdateDocumentSize();
			}

			base.OnBackgroundChanged(sender, e);
		}

		protected internal override void OnLayoutUpdated()
		{
			UpdateDocumentSize();

			base.OnLayoutUpdated();
		}

		/// <summary>
		/// Gets the desired default size of the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>A <see cref="System.Drawing.Size"/>.</value>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		protected internal override System.Drawing.Size DefaultSize
		{
			get { return new System.Drawing.Size(100, 26); }
		}

		#endregion

		#region text layout

		/// <summary>
		/// Gets or sets a value indicating whether the control is in multiline mode.
		/// </summary>
		/// <value><b>true</b> if the control is in multiline mode; otherwise <b>false</b>.</value>
		/// <remarks>The default value is <b>false</b>.</remarks>
		/// <example>
		/// This is how to enable the control multiline mode on the 'button1' left button click event.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="multiline" lang="CS" title="Multiline" />
		/// </example>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool Multiline
		{
			get { return m_multiline; }
			
			set
			{
				if (m_multiline != value)
				{
					m_multiline = value;
					// Clearing m_displayText makes DisplayText rebuild its cache. The password
					// mask keeps line breaks only in multiline mode.
					m_displayText = null;
					UpdateDocumentSize();
				
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether a multi-line <see cref="UITextBox"/> control automatically wraps words to the beginning of the next line when necessary.
		/// </summary>
		/// <value><b>true</b> to wrap words to the next line; <b>false</b> to enable horizontal scrolling when text extends beyond the textbox's right edge.</value>
		/// <remarks>The default value is <b>true</b>.
		/// </remarks>
		/// <example>
		/// The following example uses the <see cref="WordWrap"/> property and selects the text
		/// up to the first space in a multi-line <see cref="UITextBox"/> control by clicking a command button.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="wordwrap" lang="CS" title="WordWrap" />
		/// </example>
		[XmlAttribute]
		[DefaultValue(true)]
		public bool WordWrap
		{
			get { return m_wordWrap; }

			set
			{
				if (m_wordWrap != value)
				{
					m_wordWrap = value;
					UpdateDocumentSize();
					// Switching wrapping changes line breaks and horizontal scrolling, so the
					// caret is brought back into view.
					ScrollToCaret();

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a multi-line <b>UITextBox</b> control shows
		/// the <b>ESC</b> and <b>ENTER</b> characters or passes them on for default handling.
		/// </summary>
		/// <value><b>true</b> if the control shows the <b>ESC</b> and <b>ENTER</b> characters; otherwise <b>false</b>.
		/// </value>
		/// <remarks>
		/// If this property is set to <b>true</b>, the multi-line
		/// <see cref="UITextBox"/> control shows the <b>ESC</b> and <b>ENTER</b> characters.
		/// If this property is set to <b>false</b> (or the <see cref="Multiline"/>
		/// property is set to <b>false</b>), the <b>ESC</b> and <b>ENTER</b> characters are sent
		/// for default processing. The <b>ENTER</b> key will be handled by <see cref="AcceptButton"/>,
		/// if the <see cref="AcceptButton"/> is set.
		/// </remarks>
		[XmlAttribute]
		[DefaultValue(true)]
		public bool AcceptsReturn
		{
			get { return m_acceptsReturn; }
			
			set
			{
				if (m_acceptsReturn != value)
				{
					m_acceptsReturn = value;
				}
			}
		}

		#endregion

		#region selection and caret

		/// <summary>
		/// Gets or sets the starting index of the selected text.
		/// </summary>
		/// <value>An <see cref="int"/> representing the zero-based index of the first
		/// character that is currently selected. If nothing is selected, this property
		/// value indicates the position of text editing caret.</value>
		/// <example>
		/// The example uses the <see cref="SelectionStart"/> property to insert
		/// text at a specified location in the <see cref="UITextBox"/> -
		/// <c>textBox1</c>.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="selectionStart" lang="CS" title="SelectionStart" />
		/// </example>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get { return m_selStart; }

			set
			{
				if (m_selStart != value)
				{
					// Starting a new position always collapses the selection to a caret.
					Select(value, 0);
				}
			}
		}

        /// <summary>
        /// Gets or sets the number of characters selected in the text.
        /// </summary>
        /// <value>The number of characters selected.</value>
        /// <example>This is how to select all the text in the 'textBox1' <see cref="UITextBox"/>
        /// control on the left button click event.
        /// <code source="Xamarin/UITextBox.xaml.cs" region="selectionLength" lang="CS" title="SelectionLength" />
        /// </example>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			get
			{
				return m_selLength;
			}

			set
			{
				if (m_selLength != value)
				{
					// The anchor is kept and only the length changes. A negative value extends to
					// the left.
					Select(this.SelectionStart, value);
				}
			}
		}

		/// <summary>
		/// Gets or sets a string that contains the currently selected text.
		/// </summary>
		/// <value>A string that represents the currently selected text in the text box.
		/// If there is no current selection, the value is an empty string ("").</value>
		/// <example> The following code example demonstrates setting a callout message in a
		/// multi-line <see cref="UITextBox"/> control - <c>textBox1</c>, by selecting the
		/// first two lines of text.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="seltext" lang="CS" title="SelectionText" />
		/// </example>
		/// <seealso cref="Paste(string)"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				int length = Math.Abs(SelectionLength);
				if (length > 0)
				{
					// Normalises a leftward (negative) selection to a forward range before taking
					// the substring.
					int start = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					return Text.Substring(start, length);
				}
				else
				{
					return String.Empty;
				}
			}
			
			set
			{
				// Replaces the selection and leaves the inserted text selected.
				Paste(value, true);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the selected text in the text box control remains highlighted when the control loses focus.
		/// </summary>
		/// <value><b>true</b> if the selected text does not appear highlighted when the text
		/// box control loses focus; <b>false</b> if the selected text remains highlighted
		/// when the text box control loses focus. The default is <b>true</b>.</value>
		[XmlAttribute]
		[DefaultValue(true)]
		public bool HideSelection
		{
			get { return m_hideSelection; }

			set
			{
				if (m_hideSelection != value)
				{
					m_hideSelection = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color for the selected text.
		/// </summary>
		/// <value>A <see cref="Color"/> that contains the selection background color. The default is <see cref="Colors.Highlight"/>.</value>
		[XmlAttribute]
		[DefaultValue("Highlight")]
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
					// Color.Empty means "use the theme highlight" rather than drawing with an
					// empty color.
					if (value.IsEmpty)
					{
						value = UIThemeManager.CurrentTheme.DefaultColors.Highlight;
					}

					m_selectedBackColor = value;

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground color for the selected text.
		/// </summary>
		/// <value>A <see cref="Color"/> that contains the selection foreground color.
		/// The default is <see cref="Colors.HighlightText"/>.</value>
		[DefaultValue("HighlightText")]
		[XmlAttribute]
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
					if (value.IsEmpty)
					{
						value = UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
					}

					m_selectedForeColor = value;
					Invalidate();
				}
			}
		}

		#endregion

		#region caret

		/// <summary>
		/// Gets or sets a text that is displayed by the <see cref="UITextBox"/> when no text is entered and
		/// depending on the <see cref="DefaultTextVisibleMode"/> value.
		/// </summary>
		/// <value>A <see cref="string"/> that represents the default text.</value>
		/// <seealso cref="DefaultTextColor"/>
		/// <seealso cref="DefaultTextFont"/>
		/// <remarks>
		/// The default value for <see cref="DefaultText"/> is the empty string (“”).
		/// </remarks>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string DefaultText
		{
			get
			{
				return (m_defaultText ?? string.Empty);
			}

			set
			{
				if (m_defaultText != value)
				{
					// Empty input is stored as null and the getter returns ""; line breaks are
					// removed because the placeholder is drawn as one line.
					value = string.IsNullOrEmpty(value) ? null : value.Replace("\r", "").Replace("\n", "");
					m_defaultText = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a behavior of the <see cref="DefaultText"/> for the <see cref="UITextBox"/>.
		/// </summary>
		/// <seealso cref="UITextBoxDefaultTextVisibleMode"/>
		[XmlAttribute]
		public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
		{
			get
			{
				return m_defaultTextVisibleMode;
			}

			set
			{
				if (m_defaultTextVisibleMode != value)
				{
					m_defaultTextVisibleMode = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeDefaultTextVisibleMode()
		{
			// Serialised only when the value differs from the constructor default, UnlessFocused.
			return DefaultTextVisibleMode != UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		public virtual void ResetDefaultTextVisibleMode()
		{
			DefaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Gets or sets a <see cref="Color"/> of the <see cref="DefaultText"/> for
		/// the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>A <see cref="Color"/> that determines
		/// the <see cref="DefaultText"/> color. The default is <see cref=" Colors.DisabledText"/>.</value>
		[XmlAttribute]
		[DefaultValue("GrayText")]
		public Color DefaultTextColor
		{
			get
			{
				return m_defaultTextColor;
			}

			set
			{
				if (m_defaultTextColor != value)
				{
					if (value.IsEmpty)
					{
						value = UIThemeManager.CurrentTheme.DefaultColors.DisabledText;
					}

					m_defaultTextColor = value;
					//change color for brush
					if (m_defaultTextColorBrush != null)
					{
						// The existing brush is recolored in place, because OnPaint uses the same
						// brush instance.
						m_defaultTextColorBrush.Color = value;
					}
					else
					{
						m_defaultTextColorBrush = new SolidBrush(value);
					}

					Invalidate();
				}
			}
		}

        /// <summary>
        /// Gets or sets the <see cref="System.Drawing.Font"/> of the <see cref="DefaultText"/> for
        /// the <see cref="UITextBox"/>.
        /// </summary>
        /// <value>A <see cref="System.Drawing.Font"/> that defines the
        /// <see cref="DefaultText"/>.</value>
        /// <remarks>The default is the control's font
        /// with the italic text attribute.</remarks>
        /// <example>This is how to set the <see cref="UITextBox"/>
        /// <c>DefaultTextFont</c> to the system font.
        /// <code source="Xamarin/UITextBox.xaml.cs" region="font" lang="CS" title="DefaultTextFont" />
        /// </example>
        [XmlAttribute]
		[DefaultValue("Tahoma, 9pt, style=Italic")]
		public System.Drawing.Font DefaultTextFont
		{
			get
			{
				return m_defaultTextFont;
			}

			set
			{
				if (m_defaultTextFont != value)
				{
					if (value == null)
					{
						Font defaultFont = this.Font;
						value = new System.Drawing.Font(defaultFont.Name, defaultFont.Size, FontStyle.Italic);
					}

					m_defaultTextFont = value;
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Gets or sets the width of the caret.
        /// </summary>
        /// <value>An integer which is the width of the caret inside the text-box</value>
        /// <remarks>The default value for the <see cref="CaretWidth"/>
        /// is <c>2</c></remarks>
        [XmlAttribute]
		public int CaretWidth 
		{
			get 
			{
				return m_caretWidth;
			}
			
			set
			{
				m_caretWidth = value;
			}
		}

		protected virtual bool ShouldSerializeCaretWidth()
		{
			// The serialisation default is 2 scaled by the DPI factor, to match the width after
			// scaling.
			return m_caretWidth != Constants.DPIScaleX(2);
		}

        /// <summary>
        /// Gets or sets a color of the texbox caret.
        /// </summary>
        /// <value> A <see cref="Color"/> which is the color of the caret
        /// inside the <see cref="UITextBox"/> text</value>
        /// <remarks>The default value for <c>CaretColor</c>
        /// is <see cref="Colors.WindowText"/>.</remarks>
        /// <example> This example demonstrates using the <see cref="CaretColor"/>
        /// <code source="Xamarin/UITextBox.xaml.cs" region="CaretStyle" lang="CS" title="CaretStyle" />
        /// </example>
        [XmlAttribute]
		[DefaultValue("WindowText")]
		public Color CaretColor
		{
			get 
			{
				if (m_caretBrush == null)
				{
					return UIThemeManager.CurrentTheme.DefaultColors.WindowText;
				}
				else
				{
					return m_caretBrush.Color;
				}
			}

			set 
			{
				// The setter does nothing once the caret brush is disposed.
				if (m_caretBrush != null && m_caretBrush.Color != value)
				{
					m_caretBrush.Color = value;
				}
			}
		}

		#endregion

		#region input

		/// <summary>
		/// Gets or sets a value indicating whether the text in the text box control
		/// is read-only.
		/// </summary>
		/// <value><b>true</b> if the text in the text box control is read-only; otherwise, <b>false</b>.</value>
		/// <remarks>The default value for the <see cref="ReadOnly"/> is <b>false</b>.</remarks>
		/// <example>
		/// The following code example demonstrates how to specify that the <see cref="UITextBox"/> - <b>textBox1</b> is read-only.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="readonly" lang="CS" title="ReadOnly" />
		/// </example>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_readOnly; }

			set
			{
				if (m_readOnly != value)
				{
					m_readOnly = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters a user can enter into the text
		/// box control.
		/// </summary>
		/// <value> The number of characters a user can type into the text box.
		/// The default value is <see cref="Int16.MaxValue"/>.
		/// If the value of this property is 0 or negative, the limit is <see cref="Int16.MaxValue"/>.
		/// </value>
		[XmlAttribute]
		[DefaultValue((int)Int16.MaxValue)]
		public int MaxLength
		{
			get
			{
				return m_maxLength;
			}

			set
			{
				if (m_maxLength != value)
				{
					// The limit is enforced only by Paste, so existing text longer than the new
					// limit is not cut.
					m_maxLength = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the text box control modifies the case of characters
		/// as they are typed.
		/// </summary>
		/// <value>An <see cref="UITextBoxCharacterCasing"/> that specifies whether the
		/// text box control modifies the case of characters as they are typed. The default
		/// value is <see cref="UITextBoxCharacterCasing.Normal"/>.</value>
		/// <remarks>If <see cref="CharacterCasing"/> is set to
		/// <see cref="UITextBoxCharacterCasing.Lower"/>, all characters are converted to lowercase,
		/// if set to <see cref="UITextBoxCharacterCasing.Upper"/>, all characters are converted to
		/// uppercase and if set to <see cref="UITextBoxCharacterCasing.Normal"/>, the case of characters
		/// is not modified.
		/// </remarks>
		[XmlAttribute]
		public UITextBoxCharacterCasing CharacterCasing
		{
			get { return m_characterCasing; }

			set
			{
				if (m_characterCasing != value)
				{
					m_characterCasing = value;

					// This will modify the character casing.
					this.Text = ApplyCharacterCasing(this.Text);
				}
			}
		}

		protected virtual bool ShouldSerializeCharacterCasing()
		{
			return CharacterCasing != UITextBoxCharacterCasing.Normal;
		}

		protected virtual void ResetCharacterCasing()
		{
			CharacterCasing = UITextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Gets or sets the character used to mask characters of a password in a single-line
		/// <see cref="UITextBox"/> control.
		/// </summary>
		/// <value>The character to be displayed in place of the actual characters.</value>
		/// <remarks>If <see cref="PasswordChar"/> is set to the null character,
		/// the actual characters will be displayed. If <see cref="Multiline"/>
		/// is set to <b>true</b>, line breaks are preserved and all other characters are masked.
		/// </remarks>
		/// <example>
		/// This code example demonstrates how to conceal the characters that are
		/// typed into a <see cref="UITextBox"/> control - <b>textBox1</b> by setting
		/// the <see cref="PasswordChar"/>.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="passchar" lang="CS" title="PasswordChar" />
		/// </example>
		[XmlAttribute]
		[DefaultValue('\0')]
		public char PasswordChar
		{
			get { return m_passwordChar; }

			set
			{
				if (m_passwordChar != value)
				{
					m_passwordChar = value;
					m_displayText = null;
					Invalidate();
				}
			}
		}
		#endregion

		#region content rectangle

		/// <summary>
		/// Gets the client rectangle of the textbox.
		/// </summary>
		/// <remarks>
		/// The image or the border is not taken into account.
		/// </remarks>
		protected virtual Rectangle ClientRectangle
		{
			get
			{
				Size size = Size;
				// The size minus the padding and the widest border of the base appearance. Buttons
				// and scrollbars are not subtracted here.
				return Padding.ToRectangle(size, m_baseAppearance.MaxAvailableBorder);
			}
		}

		/// <summary>
		/// Gets the area available to the specified child element.
		/// </summary>
		/// <param name="element">The child element.</param>
		/// <returns>The scroller area for scrollers, otherwise the client area size.</returns>
		protected internal override System.Drawing.Rectangle GetElementArea(UIElement element)
		{
			if (IsScroller(element))
			{
				// Scrollers are placed against the whole element; other children get the client
				// size, with the origin at the client corner.
				return base.GetElementArea(element);
			}

			System.Drawing.Size size = ClientRectangle.Size;
			return new System.Drawing.Rectangle(0, 0, size.Width, size.Height);
		}

		/// <summary>
		/// Gets the rectangle where the content should be placed.
		/// </summary>
		/// <value>Content area of the control.</value>
		/// <remarks>
		/// The padding value is taken into account to get the content rectangle.
		/// </remarks>
		public override System.Drawing.Rectangle ContentRectangle
		{
			get
			{
				// Calculate content rectangle.
				System.Drawing.Rectangle r = ClientRectangle;

				if (m_buttons != null && m_buttons.Count > 0)
				{
					if (m_buttonsMargins == InvalidMargin)
					{
						ComputeButtonsLayout();
					}
					r.X += m_buttonsMargins.X;
					r.Width -= m_buttonsMargins.X + m_buttonsMargins.Y;
					// Buttons wider than the client area would give a negative width, so it is
					// clamped to 0.
					if (r.Width < 0)
					{
						r.Width = 0;
					}
				}

				// adjust the content size when system will take care about scrollbars
				if (ScrollBarsMode == ScrollBarsMode.OutOfContent)
				{
					if (HasVerticalScroller)
					{
						r.Width -= VerticalScroller.Width;
					}
					if (HasHorizontalScroller)
					{
						r.Height -= HorizontalScroller.Height;
					}
				}
				// adjust the content size if standard scrollbar are used, and they are visible
				else if (ScrollBarsMode == ScrollBarsMode.StandardScrollBars)
				{
					if (HasVerticalScroller && VerticalScroller is UIScrollBar)
					{
						r.Width -= VerticalScroller.Width;
					}
					if (HasHorizontalScroller && HorizontalScroller is UIScrollBar)
					{
						r.Height -= HorizontalScroller.Height;
					}
				}

				return r;
			}
		}

		public override System.Drawing.Rectangle GetScrollerRectangle(Orientation scroller)
		{
			// Scrollers sit inside the border. The button margins shift and narrow them the same
			// way as the content rectangle.
			int r = BorderOffset;
			int clientX = r;
			ScrollBarsMode scrollBars = ScrollBarsMode;
			System.Drawing.Size size = Size;
			if (m_buttons != null && m_buttons.Count > 0)
			{
				if (m_buttonsMargins == InvalidMargin)
				{
					ComputeButtonsLayout();
				}
				clientX += m_buttonsMargins.X;
				size.Width -= m_buttonsMargins.X + m_buttonsMargins.Y;
				if (size.Width < 0)
				{
					size.Width = 0;
				}
			}

			if (scroller == Orientation.Horizontal)
			{
				// Some scrollers are resizable and mustn't overlap the border or the content rectangle.
				int verticalSetWidth = HasBothScrollers ? VerticalScroller.Size.Width : 0;
				if (scrollBars == ScrollBarsMode.OutOfContent
					|| (scrollBars == ScrollBarsMode.StandardScrollBars && verticalSetWidth > 0 && HorizontalScroller is UIScrollBar))
				{
					// Here the scroller runs the full inner width, minus the vertical scroller
					// when both are shown, so the two do not overlap.
					return new System.Drawing.Rectangle(clientX, r, size.Width - 2 * r - verticalSetWidth, size.Height - 2 * r);
				}
				else
				{
					// Otherwise the scroller is inset by the padding. The larger of the right
					// padding and the vertical scroller width is kept clear.
					return new System.Drawing.Rectangle(clientX + Padding.Left, r, size.Width - 2 * r - Padding.Left
						- Math.Max(Padding.Right, verticalSetWidth), size.Height - 2 * r);
				}
			}
			else
			{
				// Some scrollers are resizable and mustn't overlap the border or the content rectangle.
				int horizontalSetHeight = HasBothScrollers ? HorizontalScroller.Size.Height : 0;
				if (scrollBars == ScrollBarsMode.OutOfContent
					|| (scrollBars == ScrollBarsMode.StandardScrollBars && horizontalSetHeight > 0 && VerticalScroller is UIScrollBar))
				{
					return new System.Drawing.Rectangle(clientX, r, size.Width - 2 * r, size.Height - 2 * r
						- horizontalSetHeight);
				}
				else
				{
					return new System.Drawing.Rectangle(clientX, r + Padding.Top, size.Width - 2 * r, size.Height - 2 * r
						- Padding.Top - Math.Max(Padding.Bottom, horizontalSetHeight));
				}
			}
		}

		#endregion

		#region Text
		/// <summary>
		/// Gets or sets a text associated with the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>A <see cref="String"/> that holds the text of the <see cref="UITextBox"/>.</value>
		/// <remarks>The default value for <see cref="Text"/> is the empty string (“”).</remarks>
		///
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return base.Text ?? string.Empty;
			}

			set
			{
				// Comparing against base.Text keeps null and "" distinct, so setting "" over null
				// still takes this path.
				if (base.Text != value)
				{
					m_displayText = null;
					if (string.IsNullOrEmpty(value))
					{
						// The selection is clamped against the new empty text before it is stored.
						EnsureSelection(string.Empty, SelectionStart, SelectionLength);
						base.Text = null;
					}
					else
					{
						// Modify text based on character casing.
						value = ApplyCharacterCasing(value);
						// Casing can turn the text into null (Numeric with a non-digit). In that
						// case the stored text and selection are left unchanged.
						if (!string.IsNullOrEmpty(value))
						{
							if (!Multiline)
							{
								// Single-line text never holds line breaks, because they would
								// break the measurement and caret code that assumes one line.
								value = value.Replace("\r", "").Replace("\n", "");
							}
							// The selection is fixed before the text is stored, so painting never
							// sees indices past the end.
							EnsureSelection(value, SelectionStart, SelectionLength);
							base.Text = value;
						}
					}
					UpdateDocumentSize();
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText
		{
			get
			{
				// Cached until Text, Multiline or PasswordChar reset it to null.
				if (m_displayText == null)
				{
					char passwordChar = PasswordChar;
					if (Multiline && passwordChar != '\0')
					{
						// Ensure that line breaks are preserved but no actual character is shown.
						StringBuilder sb = new StringBuilder();
						char c;
						string text = Text;
						for (int i = 0; i < text.Length; i++)
						{
							c = text[i];
							if (c == '\n' || c == '\r')
							{
								sb.Append(c);
							}
							else
							{
								sb.Append(passwordChar);
							}
						}
						m_displayText = sb.ToString();
					}
					else
					{
						// Single-line masking replaces every character, line breaks included.
						// Multiline masking above keeps CR and LF so the lines stay the same.
						m_displayText = passwordChar == '\0' ? Text : new string(passwordChar, Text.Length);
					}
				}

				return m_displayText;
			}
		}

		#endregion

		#region text selection

		/// <summary>
		/// Gets a value indicating whether the text selection behaviour is enabled.
		/// </summary>
		/// <value> <b>true</b> when text selection is enabled; otherwise <b>false</b></value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsTextSelection
		{
			get
			{
				return m_selectionEnabled;
			}
		}

		/// <summary>
		/// Gets or sets the text selection behaviour which determines how the text is selected.
		/// When using <see cref="Renvaren.UIElements.UITextBoxSelectionMode"/>.DoubleClick you must
		/// press down the mouse twice within <see cref="TextSelectionDoubleClickDelay"/> before being able to select text.
		/// </summary>
		/// <value>The <see cref="Renvaren.UIElements.UITextBoxSelectionMode"/> specifying the
		/// text selection mode.</value>
		/// <remarks>The default value for the <see cref="TextSelectionMode"/> is
		/// <see cref="Renvaren.UIElements.UITextBoxSelectionMode"/>.DoubleClick.
		/// </remarks>
		[XmlAttribute]
		public UITextBoxSelectionMode TextSelectionMode
		{
			get { return m_selectionMode; }
			set { m_selectionMode = value; }
		}

		protected virtual bool ShouldSerializeTextSelectionMode()
		{
			return TextSelectionMode != UITextBoxSelectionMode.DoubleClick;
		}

		public virtual void ResetTextSelectionMode()
		{
			TextSelectionMode = UITextBoxSelectionMode.DoubleClick;
		}

        /// <summary>
        /// Gets or sets time interval for mouse events to enable text selection mode.
        /// When user makes two clicks within this interval, the selection mode is switched on.
        /// </summary>
        /// <value> The time interval in milliseconds. The default value is 500 </value>
        [XmlAttribute]
		[DefaultValue(500)]
		public int TextSelectionDoubleClickDelay
		{
			get { return m_selectionDoubleClickDelay; }

			set { m_selectionDoubleClickDelay = value; }
		}

		/// <summary>
		/// Selects all text in the text box.
		/// </summary>
		/// <seealso cref="SelectionStart"/>
		/// <seealso cref="SelectionLength"/>
		public void SelectAll()
		{
			// The anchor goes to 0 and the caret to the end of the text.
			Select(0, this.Text.Length);
		}
		
		/// <summary>
		/// Selects a range of text in the text box.
		/// </summary>
		/// <param name="selStart">The position of the first character in the current text selection
		/// within the text box. </param>
		/// <param name="selLength">The number of characters to select.</param>
		/// <seealso cref="SelectAll"/>
		/// <seealso cref="SelectedText"/>
		/// <seealso cref="SelectionStart"/>
		/// <seealso cref="SelectionLength"/>
		public void Select(int selStart, int selLength)
		{
			// EnsureSelection clamps the range and reports whether anything changed. Nothing
			// repaints if it did not.
			bool needsPaint = EnsureSelection(Text, selStart, selLength);

			if (needsPaint)
			{
				if (m_showCaret)
				{
					m_caretVisible = true;
					// Disabling and then enabling restarts the blink interval, so the caret stays
					// solid right after it moves.
					m_caretTimer.Enabled = false;
					m_caretTimer.Enabled = true;
				}
				Invalidate();
			}
		}

		#endregion

		#region paint
		/// <summary>
		/// Draws the background of the text box.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains
		/// information for a paint event.</param>
		/// <param name="p">Client rectangle location.</param>
		/// <seealso cref="OnPaint(UIPaintEventArgs, Rectangle)"/>
		/// <seealso cref="DrawElement(UIPaintEventArgs, Point)"/>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			// draw the background first
			base.OnPaintBackground(e, p);

			DrawButtons(e);
		}
		
		/// <summary>
		/// This method occurs when the textbox is painted to a specified drawing surface.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains the event data.</param>
		/// <param name="r">Client Rectangle.</param>
		/// <remarks>It is called from <see cref="UIElement.DrawElement"/> method and raises the <see cref="UIElement.Paint"/>
		/// event.</remarks>
		protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle r)
		{
			Graphics gr = e.Graphics;
			//draw text
			// consider possible multiline, word wrap, text color change, state colors, etc
			string text = DisplayText;
			SolidBrush brush = DrawForeBrush;
			SolidBrush shadowBrush = ActualDrawObjects.ShadowForeBrush;
			System.Drawing.Font font = DrawFont;
			// The placeholder replaces the text only while the real text is empty. It uses its own
			// font and brush when those are set.
			bool isDefaultText = IsDefaultText(text);
			if (isDefaultText)
			{
				System.Drawing.Font tempFont = this.DefaultTextFont;
				text = DefaultText;
				if (tempFont != null)
				{
					font = tempFont;
				}
				if (m_defaultTextColorBrush != null)
				{
					brush = m_defaultTextColorBrush;
				}
			}

			int SelectionEnd = SelectionStart + SelectionLength;

			if (Multiline)
			{
				DrawMultiLine(e, text, font, brush, shadowBrush, r, isDefaultText);
			}
			else
			{
				DrawSingleLine(e, text, font, brush, shadowBrush, r, isDefaultText);
			}

			if (m_caretVisible)
			{
				// The caret is placed in DisplayText with the font chosen above. Over the
				// placeholder this is the placeholder font.
				DrawCaret(gr, DisplayText, font, r, SelectionEnd);
			}
		}

		/// <summary>
		/// Draw the edit caret.
		/// </summary>
		private void DrawCaret(System.Drawing.Graphics gr, string text, System.Drawing.Font font, System.Drawing.Rectangle rect,
			int selectionEnd)
		{
			// A transparent or disposed caret brush means there is nothing to draw.
			if (m_caretBrush == null || m_caretBrush.Color == Color.Transparent)
			{
				return;
			}

			int left = rect.Right;

			// fix range to fit the text
			if (Multiline)
			{
				// adjust x for multiline. measure string can be used as a little separation is acceptable
				const bool NeedsIndices = false;
				DrawTextHelper.WrapTextData wrapText =
					DrawTextHelper.WrapText(gr, text, font, WordWrap ? rect.Width : int.MaxValue, NeedsIndices);
				int x = 0;
				int width = 0;
				int lines = wrapText.Lines.Length;
				for (int i = 0; i < lines; i++)
				{
					DrawTextHelper.DrawLineData line = wrapText.Lines[i];
					// The caret offset within this wrapped line. It is negative when the caret
					// lies before the line start.
					int length = selectionEnd - line.Index;

					bool lineWraps = false;
					// A caret in the character dropped at a wrap point (such as the wrapping
					// space) lands before the next line starts. It is drawn at the end of the
					// previous line, so the row moves back up.
					if (length < 0 && i - 1 >= 0 && wrapText.Lines[i - 1].Wrap)
					{
						line = wrapText.Lines[i - 1];
						length = selectionEnd - line.Index;
						rect.Y -= wrapText.LineHeight;
						lineWraps = true;
					}

					// The caret belongs on this line when it is inside it, or at the end of a line
					// ended by a hard break. At the end of a soft-wrapped line it moves to the
					// next line instead.
					if (length < line.Length || (!line.Wrap && length == line.Length || lineWraps))
					{
						string s = text.Substring(line.Index, length);
						System.Drawing.Size size = DrawTextHelper.MeasureString(gr, s, font);
						x = size.Width;
						width = line.Width;
						break;
					}
					else if (i < lines - 1)
					{
						// space is excluded from wrap, need to include it explicitly
						rect.Y += wrapText.LineHeight;
					}
				}
				rect.X += OddAlignOffset(rect.Width - width);
				rect.X += x - ScrollPosition.X;
				// A caret at or past the right edge is pulled back inside. For example, with the
				// edge at 100, width 2 and x 103, x becomes 103 - (2 - 3) = 104. Here it is drawn
				// at 98.
				if (rect.X >= left)
				{
					rect.X -= CaretWidth - (rect.X - left);
				}
				rect.Y += -ScrollPosition.Y;
				rect.Height = wrapText.LineHeight;
				rect.Width = CaretWidth;
				gr.FillRectangle(m_caretBrush, rect);
				return;
			}
			else
			{
				// Width 0 for empty text keeps the caret at the alignment start. The "X" only
				// gives a line height.
				System.Drawing.Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
				int width = string.IsNullOrEmpty(text) ? 0 : size.Width;
				int height = size.Height;
				if (width > rect.Width)
					width = rect.Width;
				rect.X += OddAlignOffset(rect.Width - width);
				rect.X += -ScrollPosition.X;
				rect.Width = CaretWidth;
				// Vertically centred in the client rectangle, the same as the single-line text.
				rect.Y += (rect.Height - height) / 2;
				rect.Height = height;
				// The caret index can exceed a shorter display string, such as the placeholder, so
				// it is clamped before Substring.
				if (selectionEnd > text.Length)
				{
					selectionEnd = text.Length;
				}
				string s = text.Substring(0, selectionEnd);
				int x = DrawTextHelper.MeasureString(gr, s, font).Width;
				rect.X += x;
				if (rect.X >= left)
				{
					rect.X -= CaretWidth - (rect.X - left);
				}
			}
			gr.FillRectangle(m_caretBrush, rect);
		}

		private void DrawSingleLine(UIPaintEventArgs e, string text, System.Drawing.Font font, SolidBrush brush,
			SolidBrush shadowBrush, System.Drawing.Rectangle rect, bool isDefaultText)
		{
			Graphics gr = e.Graphics;
			System.Drawing.Size sizef = DrawTextHelper.MeasureString(gr, (string.IsNullOrEmpty(text) ? "X" : text), font);
			int textWidth = string.IsNullOrEmpty(text) ? 0 : sizef.Width;
			int height = sizef.Height;

			if (textWidth > rect.Width)
			{
				textWidth = rect.Width;
			}

			int xOffset = OddAlignOffset(rect.Width - textWidth);
			rect.X += xOffset;
			rect.X += -ScrollPosition.X;
			// The width includes the scroll offset, so text scrolled off to the left still reaches
			// the visible right edge.
			rect.Width = textWidth + ScrollPosition.X;
			rect.Y += (rect.Height - height) / 2;
			rect.Height = height;

			if (m_singleLineFormat == null)
			{
				m_singleLineFormat = new StringFormat();
				m_singleLineFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			}

			// A single DrawString is used when there is no highlight to show: a placeholder, no
			// selection, or the selection hidden while unfocused.
			if (isDefaultText || (!Focused && HideSelection) || SelectionLength == 0)
			{
				DrawTextHelper.DrawString(e, text, font, brush, shadowBrush, rect, m_singleLineFormat);
				return;
			}

			// adjust selection to actual range.
			int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			int selLength = Math.Abs(SelectionLength);
			Rectangle rectCopy = rect;

			// Draw the text outside of the selection.
			if (selStart < 0)
			{
				selLength += selStart;
				selStart = 0;
			}
			if (selStart > 0)
			{
				string s = text.Substring(0, selStart);
				System.Drawing.Size sizeNormal = DrawTextHelper.MeasureString(gr, s, font);
				textWidth = sizeNormal.Width;

				if (textWidth > rect.Width)
				{
					textWidth = rect.Width;
				}

				rectCopy.Width = textWidth;
				DrawTextHelper.DrawString(e, s, font, brush, shadowBrush, rectCopy, m_singleLineFormat);
				rectCopy.X += textWidth;
			}

			// Draw the selected text
			using (SolidBrush textBrush = new SolidBrush(SelectedForeColor), selBkBrush = new SolidBrush(SelectedBackColor))
			{
				// Later runs are skipped once the drawn width has filled the visible rectangle.
				if (rectCopy.X - rect.X < rect.Width)
				{
					string s = text.Substring(selStart, selLength);
					System.Drawing.Size sizeSelected = DrawTextHelper.MeasureString(gr, s, font);
					textWidth = sizeSelected.Width;
					rectCopy.Width = textWidth;
					gr.FillRectangle(selBkBrush, rectCopy);
					DrawTextHelper.DrawString(e, s, font, textBrush, shadowBrush, rectCopy, m_singleLineFormat);
					rectCopy.X += textWidth;
				}
			}
			// Draw the text after the selection
			if (text.Length > selStart + selLength && rectCopy.X - rect.X < rect.Width)
			{
				string s = text.Substring(selStart + selLength);
				textWidth = DrawTextHelper.MeasureString(gr, s, font).Width;
				rectCopy.Width = textWidth;
				DrawTextHelper.DrawString(e, s, font, brush, shadowBrush, rectCopy, m_singleLineFormat);
				rectCopy.X += textWidth;
			}
		}

		private void DrawMultiLine(UIPaintEventArgs e, string text, System.Drawing.Font font, SolidBrush brush,
			SolidBrush shadowBrush, System.Drawing.Rectangle rect, bool isDefaultText)
		{
			// selStart -1 with length 0 tells DrawAlignedString that there is no highlight.
			int selStart = -1;
			int selLength = 0;
			if (!isDefaultText && (Focused || !HideSelection) && SelectionLength != 0)
			{
				selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
				selLength = Math.Abs(SelectionLength);
			}
			using (SolidBrush textBrush = new SolidBrush(SelectedForeColor), backBrush = new SolidBrush(SelectedBackColor))
			{
				// Spaces are preserved so the drawn line widths match the wrap measurements that
				// the caret and hit-testing use.
				Renvaren.Drawing.DrawStringOptions options = Renvaren.Drawing.DrawStringOptions.None;

				if (!WordWrap)
				{
					options |= Renvaren.Drawing.DrawStringOptions.NoWrap;
				}

				System.Drawing.Rectangle drawRect = Rectangle.Empty;
				TextSelection txtSelection = new TextSelection(selStart, selLength, textBrush, backBrush);
				DrawTextHelper.DrawAlignedString(e, text, font, brush, shadowBrush, ref txtSelection, rect,
					this.TextAlignment, options, null, new Point(-ScrollPosition.X, -ScrollPosition.Y), out drawRect);
			}
		}
		#endregion

		#region buttons

		public event UITextBoxButtonEventHandler ButtonClick;

		/// <summary>
		/// Called by the <see cref="UITextBox"/> to invoke the event handler.
		/// </summary>
		/// <param name="e">An <see cref="UITextBoxButtonEventArgs"/>
		/// that contains the event data.</param>
		protected virtual void OnButtonClick(UITextBoxButtonEventArgs e)
		{
			if (e.Button.Action != TextBoxAction.None)
			{
				// A built-in action runs first, then subscribers are notified of the same click.
				DoAction(e.Button.Action);
			}

			if (ButtonClick != null)
			{
				ButtonClick(this, e);
			}
		}

		/// <summary>
		/// Gets button collection.
		/// </summary>
		/// <value>A <see cref="UITextBoxButtonCollection"/> that contains the <see cref="UITextBox"/> buttons.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UITextBoxButtonCollection Buttons
		{
			get { return m_buttons; }
		}

		/// <summary>
		/// Gets or sets space between buttons.
		/// </summary>
		/// <value>An <see cref="int"/> that represents the space between buttons.
		/// The default is 5.</value>
		[XmlAttribute]
		public int ButtonSpace
		{
			get { return m_buttonSpace; }

			set
			{
				if (m_buttonSpace != value)
				{
					// Negative spacing is stored as 0.
					if (value < 0)
					{
						value = 0;
					}

					m_buttonSpace = value;

					m_buttonsMargins = InvalidMargin;

					UpdateDocumentSize();
					SetBackgroundDirty();
				}
			}
		}

		protected virtual bool ShouldSerializeButtonSpace()
		{
			return m_buttonSpace != Constants.DPIScaleX(5);
		}

		/// <summary>
		/// Gets or sets space between buttons and text.
		/// </summary>
		/// <value>An <see cref="int"/> that represents the space between buttons and text.
		/// The default is 5.</value>
		[XmlAttribute]
		public int ButtonTextSpace
		{
			get { return m_buttonTextSpace; }

			set
			{
				if (m_buttonTextSpace != value)
				{
					if (value < 0)
					{
						value = 0;
					}

					m_buttonTextSpace = value;

					m_buttonsMargins = InvalidMargin;

					UpdateDocumentSize();
					SetBackgroundDirty();
				}
			}
		}

		protected virtual bool ShouldSerializeButtonTextSpace()
		{
			return m_buttonTextSpace != Constants.DPIScaleX(5);
		}

		/// <summary>Gets or sets a <see cref="UIButton"/> that is fired when ‘Enter’ is pressed.</summary>
		/// <value>A <see cref="UIButton"/> that defines the <see cref="UIButton.PerformClick()">PerformClick()</see> event.</value>
		/// <remarks>
		/// <para>
		/// The <b>AcceptButton</b> property must be set to an instance of a
		/// <see cref="UIButton"/> that is on the same <see cref="Renvaren.UIElements.Forms.UIForm"/> as the <see cref="UITextBox"/>.
		/// When the <b>AcceptButton</b> property is set, pressing the ENTER key while <b>UITextBox</b>
		/// has the focus performs a
		/// <see cref="UIButton.PerformClick()">PerformClick()</see> on the <b>AcceptButton</b>..
		/// </para>
		/// <para>Note: setting of the <b>Enter</b> button can be skipped when <see cref="Multiline"/>
		/// is set to <b>true</b> and <see cref="AcceptsReturn"/> is set to <b>false</b>.
		/// </para>
		/// </remarks>
		/// <example>
		/// The following example shows how a <see cref="UIButton"/> can be made the button that is fired when ‘Enter’ is
		/// pressed. When the user presses the ENTER key, the <c>UIButton.PerformClick()</c> method is called.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="acceptbutton" lang="CS" title="AcceptButton" />
		/// </example>
		public UIButton AcceptButton
		{
			get { return m_acceptButton; }
			set
			{
				if (m_acceptButton != value)
				{
					m_acceptButton = value;
				}
			}
		}

		protected virtual bool ShouldSerializeAcceptButton()
		{
			return AcceptButton != null;
		}

		public virtual void ResetAcceptButton()
		{
			AcceptButton = null;
		}
		#endregion

		#region internals

		/// <summary>
		/// Updates the controls document size.
		/// </summary>
		private void UpdateDocumentSize()
		{
			// While layout is suspended, the document size is not re-measured. A later layout
			// event calls this again.
			if (IsLayoutSuspended)
			{
				return;
			}
			System.Drawing.Size ds = MeasureContentSize(null, ContentRectangle.Size);
			if (m_textHeight > 0)
			{
				// The document is counted in rows of one text line height. For example, a height
				// of 60 with 20-pixel lines gives 3 rows. A zero line height means measuring
				// failed, so the old document is kept.
				SetDocument(ds.Height / m_textHeight, ds.Width, m_textHeight, 1);
				ScrollDirection scrollDir = ScrollDirection.None;
				Size docSize = DocumentSize;
				Size content = ContentSize;
				// Touch scrolling is enabled only along axes where the text is larger than the
				// content area.
				if (docSize.Width > content.Width)
				{
					scrollDir |= ScrollDirection.Horizontal;
				}
				if (docSize.Height > content.Height)
				{
					scrollDir |= ScrollDirection.Vertical;
				}
				TouchScrollDirection = scrollDir;
			}
		}

		/// <summary>
		/// Invalidates the whole control for repainting the background.
		/// </summary>
		private void SetBackgroundDirty()
		{
			SetBackgroundDirty(Rectangle.Empty);
		}

		/// <summary>
		/// Invalidates an area in the control for repainting.
		/// </summary>
		/// <param name="r">The area to be marked for repaint.</param>
		private void SetBackgroundDirty(System.Drawing.Rectangle r)
		{
			if (r.IsEmpty)
			{
				this.Invalidate();
				return;
			}
			this.Invalidate(r);
		}

		private bool IsDefaultText(string text)
		{
			// The placeholder shows for empty text when the box is unfocused, or when the mode is
			// UnlessEditing even while focused.
			return string.IsNullOrEmpty(text) && (!Focused || DefaultTextVisibleMode == UITextBoxDefaultTextVisibleMode.UnlessEditing);
		}

		/// <summary>
		/// Clamps the requested range to the text, stores it, and returns true only when the stored
		/// selection changed.
		/// </summary>
		private bool EnsureSelection(string text, int selStart, int selLength)
		{
			if (selStart < 0)
			{
				selStart = 0;
			}
			else if (selStart > text.Length)
			{
				selStart = text.Length;
			}
			else if (Multiline)
			{
				// correct the position and the caret
				int saveSelEnd = m_selStart + m_selLength;
				// The caret end is compared with the previous one to tell the direction of travel.
				int calSelEnd = selStart + selLength;
				using (UIGraphics gx = CreateGraphicsEx())
				{
					const bool NeedsIndices = false;
					DrawTextHelper.WrapTextData wrapText =
						DrawTextHelper.WrapText(gx.Graphics, text, this.Font, WordWrap ? this.ContentRectangle.Width : int.MaxValue, NeedsIndices);

					int lines = wrapText.Lines.Length;
					int endLine = -1;
					for (int i = 0; i < lines; i++)
					{
						DrawTextHelper.DrawLineData line = wrapText.Lines[i];
						// endLine is the end of the previous wrapped line. A caret after it but
						// before this line's start sits in a character that is not drawn at the
						// wrap.
						if (endLine >= 0 && calSelEnd > endLine)
						{
							if (calSelEnd < line.Index)
							{
								// correct the selection
								if (selLength == 0)
								{
									if (saveSelEnd < calSelEnd)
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
									if (saveSelEnd < calSelEnd)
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
						}
						endLine = line.Index + line.Length;
					}
				}
			}

			// The end (start plus length) is kept within 0..text.Length. A start of 3 with length
			// 10 on a 5-character text becomes length 2.
			if (selStart + selLength > text.Length)
			{
				selLength = text.Length - selStart;
			}
			else if (selStart + selLength < 0)
			{
				selLength = -selStart;
			}

			if (m_selStart != selStart || m_selLength != selLength)
			{
				m_selStart = selStart;
				m_selLength = selLength;
				return true;
			}
			else
			{
				return false;
			}
		}

		internal override bool TransformToContainer(ref Point point, UIElement child)
		{
			if (base.TransformToContainer(ref point, child))
			{
				return true;
			}

			// Undoes the scroll offset and the border-to-client offset so child coordinates are
			// client-relative. TransformFromContainer applies the exact inverse.
			point.X -= ViewOrigin.X - ScrollPosition.X;
			point.Y -= ViewOrigin.Y - ScrollPosition.Y;
			Point borderOrigin = this.ContentLocation;
			Point clientOrigin = this.ClientRectangle.Location;
			point.X -= borderOrigin.X - clientOrigin.X;
			point.Y -= borderOrigin.Y - clientOrigin.Y;
			return false;
		}

		internal override void TransformFromContainer(ref Point point, UIElement child)
		{
			base.TransformFromContainer(ref point, child);

			point.X += ViewOrigin.X - ScrollPosition.X;
			point.Y += ViewOrigin.Y - ScrollPosition.Y;
			Point borderOrigin = this.ContentLocation;
			Point clientOrigin = this.ClientRectangle.Location;
			point.X += borderOrigin.X - clientOrigin.X;
			point.Y += borderOrigin.Y - clientOrigin.Y;
		}
		#endregion

		#region buttons internals
		private static readonly Point InvalidMargin = new Point(-1, -1);

		private bool ComputeButtonsVisibility()
		{
			bool result = false;
			if (m_buttons != null)
			{
				// WhileEditing buttons show only when there is text; UnlessEditing buttons show
				// only when the text is empty; Never buttons are always hidden.
				bool textEmpty = string.IsNullOrEmpty(Text);
				// Change events are suspended so that toggling Visible here does not re-enter
				// ButtonsChanged.
				m_buttons.SuspendChangeEvents = true;
				foreach (UITextBoxButton item in m_buttons)
				{
					if (item.VisibleMode == UITextBoxButtonVisibleMode.Never
						|| (item.VisibleMode == UITextBoxButtonVisibleMode.WhileEditing && textEmpty)
						|| (item.VisibleMode == UITextBoxButtonVisibleMode.UnlessEditing && !textEmpty))
					{
						// result is true when any button changes visibility, meaning the margins
						// must be recomputed.
						result |= item.Visible;
						item.Visible = false;
						if (item.Focused)
						{
							// Focus moves back to the text box when a focused button is hidden.
							Focus();
						}
					}
					else
					{
						result |= !item.Visible;
						item.Visible = true;
					}
				}
				m_buttons.SuspendChangeEvents = false;
			}
			return result;
		}

		private void ComputeButtonsLayout()
		{
			if (m_buttons == null)
			{
				m_buttonsMargins = Point.Empty;
				return;
			}
			bool hasLeft = false;
			bool hasRight = false;
			Point buttons = Point.Empty;
			int saveHeight = m_buttonsHeight;
			m_buttonsHeight = 0;
			m_buttons.SuspendChangeEvents = true;
			foreach (UIButton but in m_buttons)
			{
				if (!but.Visible)
				{
					// Keeps the previous strip height while buttons are hidden over empty text, so
					// the box neither shrinks nor grows.
					if (m_buttonsHeight == 0 && saveHeight != 0 && string.IsNullOrEmpty(DisplayText))
					{
						// set previous m_buttonsHeight, so text box will neither shrink nor grow when all buttons are hidden.
						m_buttonsHeight = saveHeight;
					}
					continue;
				}
				System.Drawing.Size buttonSize = but.Size;
				if (buttonSize.IsEmpty)
				{
					buttonSize = but.DefaultSize;
				}
				// X sums the widths of left-aligned buttons and Y sums the right-aligned ones,
				// each plus ButtonSpace.
				int size = buttonSize.Width + m_buttonSpace;
				if (m_buttonsHeight < buttonSize.Height)
				{
					m_buttonsHeight = buttonSize.Height;
				}
				if (but.HorizontalAlignment == HAlignment.Right)
				{
					buttons.Y += size;
					hasRight = true;
				}
				else
				{
					buttons.X += size;
					hasLeft = true;
				}
			}
			if (hasLeft)
			{
				// The last ButtonSpace on a side is replaced by ButtonTextSpace. For example, two
				// left buttons of width 20 with spacing 5 and text spacing 8 give (25 + 25) + (8 -
				// 5) = 53.
				buttons.X += m_buttonTextSpace - m_buttonSpace;
			}
			if (hasRight)
			{
				buttons.Y += m_buttonTextSpace - m_buttonSpace;
			}
			m_buttonsMargins = buttons;
			buttons = Point.Empty;
			foreach (UIButton but in m_buttons)
			{
				if (but.Visible)
				{
					but.VerticalAlignment = VAlignment.Center;
					// A second pass places each button with a margin equal to the width already
					// used on its side.
					but.Margin = new Thickness(buttons.X, 0, buttons.Y, 0);
					but.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					System.Drawing.Size size = but.Size;
					int width;
					if (size.Width != 0) width = size.Width;
					else width = but.DefaultSize.Width;
					width += m_buttonSpace;
					if (but.HorizontalAlignment == HAlignment.Right)
					{
						buttons.Y += width;
					}
					else
					{
						buttons.X += width;
					}
				}
			}
			m_buttons.SuspendChangeEvents = false;
		}

		/// <summary>
		/// Gets a <see cref="UIButton"/> from point.
		/// </summary>
		/// <param name="x">X point.</param>
		/// <param name="y">Y point.</param>
		/// <returns></returns>
		private UIButton GetButtonFromPoint(int x, int y)
		{
			System.Drawing.Rectangle rect = this.ClientRectangle;
			Point p = rect.Location;
			// Button bounds are client-relative, so the point is shifted into the same space.
			x -= p.X;
			y -= p.Y;

			foreach (UIButton but in Buttons)
			{
				if (but.IsEnabledVisible)
				{
					if (but.Bounds.Contains(x, y))
					{
						return but;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Draws all buttons.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains the event data.</param>
		/// <remarks>This method is called from the <see cref="OnPaintBackground"/> method.
		/// Use it to draw the UITextBox buttons.
		/// </remarks>
		private void DrawButtons(UIPaintEventArgs e)
		{
			UIClip savedClip = e.Clip;
			System.Drawing.Rectangle rect = this.ClientRectangle;

			Point p = this.Location;
			rect.Offset(p.X, p.Y);
			// Buttons are clipped to the client area so they never paint over the border. The
			// previous clip is restored afterwards.
			using (Region textBoxRgn = new Region(rect))
			{
				e.SetClip(textBoxRgn);
				// Draw buttons.
				if (m_buttons != null)
				{
					m_buttons.SuspendChangeEvents = true;
					foreach (UIButton b in m_buttons)
					{
						if (b.Visible)
						{
							System.Drawing.Rectangle br = b.Bounds;
							br.Offset(rect.X, rect.Y);
							if (e.Clip.Rectangle.IntersectsWith(br))
							{
								b.DrawElement(e, br.Location);
							}
						}
					}
					m_buttons.SuspendChangeEvents = false;
				}
			}

			e.SetClip(savedClip);
		}
		#endregion

		#region bounce
		protected override bool ShouldSerializeBounceMode()
		{
			return this.BounceMode != BounceMode.None;
		}

		public override void ResetBounceMode()
		{
			this.BounceMode = BounceMode.None;
		}
		#endregion

		#region mouse
		/// <summary>
		/// Called when mouse is pressed down over element.
		/// </summary>
		/// <param name="e"><see cref="UIMouseEventArgs"/> instance containing the event data.</param>
		/// <returns>True if event has been handled, False otherwise.</returns>
		internal override bool ProcessMouseDown(UIMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// process the scrollers
				Point location = e.Location;
				UIButton button = GetButtonFromPoint(location.X, location.Y);
				if (button != null)
				{
					StopScroll();
					// A press on a button goes to that button and stops any touch scroll. The text
					// box does not start selection or scrolling.
					e.Set(button, true);
					return button.ProcessMouseDown(e);
				}
			}

			return base.ProcessMouseDown(e);
		}

		/// <summary>
		/// OnMouseDown is called when the mouse button is pressed over the element.
		/// </summary>
		/// <param name="e"><see cref="UIMouseEventArgs"/> instance containing the event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.m_element == this && e.Button == MouseButtons.Left)
			{
				if (TextSelectionMode == UITextBoxSelectionMode.DoubleClick)
				{
					// In DoubleClick mode every press first ends selection, so a drag selects only
					// after a second quick press.
					EndTextSelection();
				}

				// handle text selection in textbox
				if (TextSelectionMode != UITextBoxSelectionMode.Always && !IsTextSelection)
				{
					if (ContentRectangle.Contains(e.Location))
					{
						// Time of the previous press. Selection starts only when this press
						// follows it within TextSelectionDoubleClickDelay, not during a scroll,
						// and only in a mode that allows it.
						int lastDownTime = m_selectionMouseClickTime;
						m_selectionMouseClickTime = Environment.TickCount;
						if (TextSelectionMode == UITextBoxSelectionMode.None
							|| TextSelectionMode == UITextBoxSelectionMode.AutoOff
							|| IsScrolling
							|| Math.Abs(m_selectionMouseClickTime - lastDownTime) > TextSelectionDoubleClickDelay)
						{
							return;
						}
					}
				}

				// begin selection
				BeginTextSelection();
				// The first press of a selection places the anchor under the finger. Moves then
				// extend it.
				int charIndex = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(charIndex, 0);
				ScrollToCaret();
			}
		}

		/// <summary>
		/// Occurs when the mouse pointer is moved over the textbox.
		/// </summary>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if ((e.Button == MouseButtons.Left && IsTextSelection))
			{
				Point location = e.Location;
				int charIndex = GetCharIndexFromPoint(location.X, location.Y, true);
				// The anchor stays fixed and the caret follows the pointer. The length goes
				// negative when the pointer is left of the anchor.
				Select(this.SelectionStart, charIndex - this.SelectionStart);
				ScrollToCaret();
				Refresh();
			}
			else
			{
				base.OnMouseMove(e);
			}
		}

		/// <summary>
		/// Called when the textbox receives a mouse up event.
		/// </summary>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (TextSelectionMode == UITextBoxSelectionMode.Always)
			{
				// In Always mode, selection stays armed after release.
				BeginTextSelection();
			}
			else if (TextSelectionMode != UITextBoxSelectionMode.None)
			{
				this.EndTextSelection();
			}

			base.OnMouseUp(e);
		}

		/// <summary>
		/// Called when the textbox receives a click.
		/// </summary>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// A tap without a drag moves the caret. Drags are left to scrolling or selection.
			if (!(e.HasTouchMove != GestureDirection.None) && !IsTextSelection && e.Button == MouseButtons.Left)
			{
				// move the cursor
				int charIndex = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(charIndex, 0);
				ScrollToCaret();
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Called when the mouse gesture was started.
		/// </summary>
		protected internal override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// While selecting, gestures are dropped so a drag does not also scroll the view.
			if (!IsTextSelection)
			{
				base.OnMouseGestureStarted(e, gesture);
			}
		}

		#endregion

		#region keyboard
		/// <summary>
		/// Called when the textbox performs keydown event.
		/// </summary>
		/// <param name="e">The e.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				// Keys are marked handled by default. Read-only edits and unhandled keys clear the
				// flag so they reach other handlers.
				e.Handled = true;

				switch (e.KeyData)
				{
					case Keys.A | Keys.Control:
						SelectAll();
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
					case Keys.V | Keys.Control:
						if (!ReadOnly)
						{
							Paste();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.C | Keys.Control:
						Copy();
						break;
					case Keys.X | Keys.Control:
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
						// In single-line mode Up and Down return false, so they stay unhandled and
						// can reach the container.
						e.Handled = UpKey(e.Shift);
						break;
					case Keys.Left:
					case Keys.Left | Keys.Shift:
						LeftKey(e.Shift);
						break;
					case Keys.Down:
					case Keys.Down | Keys.Shift:
						e.Handled = DownKey(e.Shift);
						break;
					case Keys.Right:
					case Keys.Right | Keys.Shift:
						RightKey(e.Shift);
						break;
					case Keys.Home:
					case Keys.Home | Keys.Shift:
						HomeKey(e.Shift);
						break;
					case Keys.End:
					case Keys.End | Keys.Shift:
						EndKey(e.Shift);
						break;
					case Keys.Clear:
						Clear();
						break;
					default:
						e.Handled = false;
						break;
				}
			}
			// Runs even for unhandled keys, so the caret stays visible after any key.
			ScrollToCaret();
		}

		/// <summary>
		/// Called when keyboard key is entered.
		/// </summary>
		/// <param name="e"><see cref="KeyPressEventArgs"/> instance containing the event data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!ReadOnly && !e.Handled)
			{
				switch ((int)e.KeyChar)
				{
					case (int)'\r':
						EnterKey(false);
						break;
					case (int)'\n':
						EnterKey(true);
						break;
					case (int)'\x1b':
						EscapeKey();
						break;
					case (int)'\t':
						TabKey();
						break;
					case (int)'\b':
						Backspace();
						break;
					default:
						// Printable characters are inserted. Other control characters are
						// swallowed without effect.
						if (e.KeyChar >= 32)
						{
							InsertChar(e.KeyChar);
						}
						e.Handled = true;
						break;
				}
			}
			ScrollToCaret();

		}
		#endregion

		#region focus
		/// <summary>
		/// Calls when menu item gets focused.
		/// </summary>
		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			ShowCaret();
			Invalidate();
		}

		/// <summary>
		/// Called when menu item loses focus.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			HideCaret();
			if (TextSelectionMode == UITextBoxSelectionMode.Always)
			{
				BeginTextSelection();
			}
			else if (TextSelectionMode != UITextBoxSelectionMode.None)
			{
				this.EndTextSelection();
			}
			Refresh(); //needs repaint for pocket pc

			base.OnLostFocus();
		}
		#endregion

		/// <summary>
		/// Occurs when the value of the Enabled property changes.
		/// </summary>
		/// <remarks>
		/// When Edit is disabled, come colors are changed.
		/// </remarks>
		protected internal override void OnEnabledChanged()
		{
			base.OnEnabledChanged();
			Invalidate();
		}

		/// <summary>
		/// Begins text selection.
		/// </summary>
		/// <seealso cref="EndTextSelection"/>
		/// <seealso cref="IsTextSelection"/>
		public void BeginTextSelection()
		{
			m_selectionEnabled = true;
		}

		/// <summary>
		/// Ends the text selection.
		/// </summary>
		/// <seealso cref="BeginTextSelection"/>
		/// <seealso cref="IsTextSelection"/>
		public void EndTextSelection()
		{
			m_selectionEnabled = false;
		}

		#region text box actions

		/// <summary>
		/// Performs the specified action on this control.
		/// </summary>
		/// <param name="action">A <see cref="TextBoxAction"/> value to specify an action.</param>
		/// <returns> <b>true</b> when the action is supported, otherwise <b>false</b>.</returns>
		public bool DoAction(TextBoxAction action)
		{
			switch (action)
			{
				case TextBoxAction.Clear:
					this.Text = null;
					return true;
				case TextBoxAction.Select:
					this.SelectAll();
					return true;
				case TextBoxAction.Copy:
					this.Copy();
					return true;
				case TextBoxAction.Cut:
					this.Cut();
					return true;
				case TextBoxAction.Paste:
					this.Paste();
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies selected text to the clipboard.
		/// </summary>
		/// <seealso cref="Cut"/>
		/// <seealso cref="Paste"/>
		public void Copy()
		{
			// Nothing is copied from a password box, so the masked text never reaches the
			// clipboard.
			if (this.PasswordChar == '\0')
			{
				int length = Math.Abs(SelectionLength);
				if (length > 0)
				{
					int start = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					string selected = Text.Substring(start, length);
					Clipboard.SetDataObject(selected);
				}
			}
		}

		/// <summary>
		/// Pastes the clipboard data replacing the currently selected text.
		/// </summary>
		/// <seealso cref="Copy"/>
		/// <seealso cref="Cut"/>
		public void Paste()
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data != null && data.GetDataPresent(typeof(string)))
			{
				Paste(System.Convert.ToString(data.GetData(typeof(string))));
			}
		}

		/// <summary>
		/// Replaces the selected text with the specified text string.
		/// </summary>
		/// <param name="str">A string value that is copied into the <see cref="UITextBox"/></param>
		/// <example>
		/// The following code example demonstrates how to select and
		/// replace text in a <see cref="UITextBox"/> control – <c>textBox1</c> with the specified
		/// string.
		/// <code source="Xamarin/UITextBox.xaml.cs" region="paste" lang="CS" title="Paste" />
		/// </example>
		public void Paste(string str)
		{
			Paste(str, false);
		}
		/// <summary>
		/// Replaces the selected text with the specified text string and optionally selects the
		/// string.
		/// </summary>
		/// <param name="str">A string value that is copied into the <see cref="UITextBox"/></param>
		/// <param name="selectStr">Boolean value that indicates whether string that is inserted to the
		/// <see cref="UITextBox"/> will be selected after the method returns.</param>
		public void Paste(string str, bool selectStr)
		{
			// The insertion point is the left end of the selection, taken before Delete collapses
			// it.
			int oldSelectionStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (Math.Abs(SelectionLength) > 0)
				Delete();

			// Casing is applied after the selection is deleted. A Numeric rejection therefore
			// still removes the selected text.
			str = ApplyCharacterCasing(str);
			if (string.IsNullOrEmpty(str))
				return;

			int max = MaxLength > 0 ? MaxLength : Int16.MaxValue;
			if (Text.Length < max)
			{
				// Only what fits is inserted. For example, with a limit of 10 and 8 characters
				// present, pasting "abcd" inserts "ab".
				int left = max - Text.Length;
				if (left > str.Length)
					left = str.Length;
				Text = Text.Insert(oldSelectionStart, str.Substring(0, left));
				// The caret goes after the inserted text, or the inserted text becomes the
				// selection when selectStr is set.
				Select(oldSelectionStart + (selectStr ? 0 : left), selectStr ? left : 0);
			}
		}

		private void CaretTimerTick(object sender, EventArgs e)
		{
			// Blinking pauses during touch scrolling and while the mouse is down, which avoids
			// repaints during a drag.
			if (TouchScrollHelper.NoActiveScrollers && !Renvaren.UIElements.Controls.UIElementControl.MouseGesture.IsMouseDown)
			{
				m_caretVisible = !m_caretVisible;

				Invalidate();
			}
		}

		private void ButtonsInvalidated(object sender, UITextBoxButtonEventArgs e)
		{
			System.Drawing.Rectangle invalR = e.Button.Bounds;
			// Button bounds are client-relative, so they are offset by the client origin to get
			// the area to repaint.
			Point contentOrigin = ClientRectangle.Location;
			invalR.Offset(contentOrigin.X, contentOrigin.Y);
			SetBackgroundDirty(invalR);
		}

		private void ButtonsChanged(object sender, UITextBoxButtonEventArgs e)
		{
			m_buttonsMargins = InvalidMargin;

			UpdateDocumentSize();
			SetBackgroundDirty();
		}
		
		private void ButtonsClick(object sender, UITextBoxButtonEventArgs e)
		{
			OnButtonClick(e);
		}

		/// <summary>
		/// Performs enter key action.
		/// </summary>
		/// <param name="ctrl">If set to <c>true</c> then enters the command else it inserts a new string.</param>
		private void EnterKey(bool ctrl)
		{
			if (Multiline)
			{
				// ctrl is true for a line feed (Ctrl+Enter). With AcceptsReturn true, Enter
				// inserts a line break and Ctrl+Enter clicks AcceptButton. With it false the roles
				// swap. A line break is always inserted when there is no AcceptButton.
				if (AcceptButton == null || AcceptsReturn ^ ctrl)
				{
					Paste("\r\n");
				}
				else
				{
					AcceptButton.PerformClick();
				}
			}
			else
			{
				if (AcceptButton != null)
				{
					AcceptButton.PerformClick();
				}
			}
		}

		private void TabKey()
		{
		}

		private void EscapeKey()
		{
		}

		/// <summary>
		/// Performs end key action.
		/// </summary>
		/// <param name="shift">A value that indicates if the shift button is pressed.</param>
		private void EndKey(bool shift)
		{
			if (!Multiline)
			{
				if (shift)
				{
					// Shift keeps the anchor and moves the caret to the end. The length is
					// measured from the anchor.
					Select(SelectionStart, Text.Length - SelectionStart);
				}
				else
				{
					Select(Text.Length, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.End, shift);
			}
		}
		
		private void HomeKey(bool shift)
		{
			if (!Multiline)
			{
				if (shift)
				{
					// A negative length extends from the anchor back to index 0.
					Select(SelectionStart, -SelectionStart);
				}
				else
				{
					Select(0, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.Home, shift);
			}
		}
		
		private void RightKey(bool shift)
		{
			if (shift)
			{
				Select(SelectionStart, SelectionLength + 1);
			}
			else
			{
				// Without Shift the caret moves one step past the current caret end and the
				// selection collapses. EnsureSelection clamps it at the text end.
				Select(SelectionStart + SelectionLength + 1, 0);
			}
		}



		/// <summary>
		/// Performs the down key action.
		/// </summary>
		/// <param name="shift">A value that indicates if the shift button is pressed.</param>
		private bool DownKey(bool shift)
		{
			return Multiline ? HandleMultilineKey(Keys.Down, shift) : false;
		}
		/// <summary>
		/// Performs the left key action.
		/// </summary>
		/// <param name="shift">A value that indicates if the shift button is pressed.</param>
		private void LeftKey(bool shift)
		{
			if (shift)
			{
				Select(SelectionStart, SelectionLength - 1);
			}
			else
			{
				Select(SelectionStart + SelectionLength - 1, 0);
			}
		}

		/// <summary>
		/// Performs the up key action.
		/// </summary>
		/// <param name="shift">A value that indicates if the shift button is pressed.</param>
		private bool UpKey(bool shift)
		{
			return Multiline ? HandleMultilineKey(Keys.Up, shift) : false;
		}

		private void Clear()
		{
			Text = null;
		}

		/// <summary>
		/// Performs the backspace key action.
		/// </summary>
		private void Backspace()
		{
			if (Math.Abs(SelectionLength) > 0)
			{
				Delete();
			}
			else if (SelectionStart > 0)
			{
				int length = 1;
				int pos = SelectionStart - 1;
				if (pos < Text.Length)
				{
					// A CR/LF pair (in either order) is removed as one unit, so no half line break
					// is left behind.
					if ((Text[pos] == '\n' && pos - 1 >= 0 && Text[pos - 1] == '\r')
						|| (Text[pos] == '\r' && pos - 1 >= 0 && Text[pos - 1] == '\n'))
					{
						// fix CR LF
						pos--;
						length++;
					}
					Text = Text.Remove(pos, length);
					Select(pos, 0);
				}
			}
		}
		
		/// <summary>
		/// Performs the delete key action.
		/// </summary>
		private void Delete()
		{
			string text = Text;
			// Left end of the selection. With no selection, the one character after the caret is
			// removed, or the whole pair for CR/LF.
			int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (selStart < text.Length)
			{
				int length = Math.Abs(SelectionLength);
				if (length == 0)
				{
					length++;
					if (selStart + 1 < text.Length)
					{
						if ((text[selStart] == '\r' && text[selStart + 1] == '\n')
							|| (text[selStart] == '\n' && text[selStart + 1] == '\r'))
						{
							// fix CR LF
							length++;
						}
					}
				}
				Text = text.Remove(selStart, length > 0 ? length : 1);
				Select(selStart, 0);
				if (m_showCaret)
				{
					m_caretVisible = true;
				}
				Invalidate();
			}
		}

		private void InsertChar(char c)
		{
			this.Paste(c.ToString());
		}

		/// <summary>
		/// Cuts the current selection to the clipboard.
		/// </summary>
		/// <seealso cref="Copy"/>
		/// <seealso cref="Paste"/>
		public void Cut()
		{
			// Do not Cut from a password box.
			if (this.PasswordChar == '\0')
			{
				int length = Math.Abs(SelectionLength);
				if (length > 0)
				{
					Copy();
					Delete();
				}
			}
		}
		#endregion

		#region character casing
		/// <summary>
		/// Modify string to fit <b>CharacterCasing</b> property value.
		/// </summary>
		/// <param name="str">Value to be formatted.</param>
		/// <returns>Formatted string.</returns>
		private string ApplyCharacterCasing(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				// Empty input maps to null, which callers treat as "nothing to insert".
				return null;
			}

			switch (CharacterCasing)
			{
				case UITextBoxCharacterCasing.Normal:
				default:
					break;
				case UITextBoxCharacterCasing.Lower:
					return str.ToLower();
				case UITextBoxCharacterCasing.Upper:
					return str.ToUpper();
				case UITextBoxCharacterCasing.Numeric:
					foreach (char c in str)
					{
						// Numeric rejects the whole string if any character is not a digit.
						// Nothing is partly filtered.
						if (!Char.IsNumber(c))
						{
							return null;
						}
					}
					break;
			}

			return str;
		}

		/// <summary>
		/// Align offset depends on <see cref="UITextBox.TextAlignment"/> property. This method fills align method in oposite way.
		/// </summary>
		/// <remarks>Not a standard behavior but we use it to display empty string with align near caret.</remarks>
		private int OddAlignOffset(int alignOffset)
		{
			Renvaren.Drawing.Alignment align = TextAlignment;
            // For an alignment offset of 40 this gives 40 for the Left alignments, 20 for the
            // Right ones and 0 otherwise.
            if (align == Renvaren.Drawing.Alignment.BottomLeft || align == Renvaren.Drawing.Alignment.MiddleLeft || align == Renvaren.Drawing.Alignment.TopLeft) // left
			{
				return alignOffset;
			}

			if (align == Renvaren.Drawing.Alignment.BottomRight || align == Renvaren.Drawing.Alignment.MiddleRight || align == Renvaren.Drawing.Alignment.TopRight) // right
			{
				return alignOffset / 2;
			}

			return 0;
		}
		#endregion

		#region position to index

		/// <summary>
		/// Gets a char index from point placed inside <see cref="ContentRectangle"/> or outside with selecting set to true.
		/// </summary>
		private int GetCharIndexFromPoint(int x, int y, bool selecting)
		{
			string text = DisplayText; 
			if (IsDefaultText(text))
			{
				return 0;
			}

			System.Drawing.Rectangle clientRect = ContentRectangle;
			if (clientRect.IsEmpty)
			{
				return 0;
			}

			if (!Multiline)
			{
				int s = SelectionStart + SelectionLength;
				// Outside the left edge, a selection steps one character left of the caret; a tap
				// goes to the start.
				if (x < clientRect.Left)
				{
					if (selecting)
					{
						return s - 1;
					}
					else
					{
						return 0;
					}
				}
				if (x > clientRect.Right)
				{
					if (selecting)
					{
						return s + 1;
					}
					else
					{
						return text.Length;
					}
				}

				x += ScrollPosition.X;

				// find best position to separate input x
				float width = 0;
				using (UIGraphics gx = CreateGraphicsEx())
				{
					System.Drawing.Size size = DrawTextHelper.MeasureString(gx.Graphics, text, this.Font);
					if (size.Width > clientRect.Width)
						size.Width = clientRect.Width;
					x -= OddAlignOffset(clientRect.Width - size.Width);

					for (int i = 0; i < text.Length; i++)
					{
						size = DrawTextHelper.MeasureString(gx.Graphics, text[i].ToString(), this.Font);
						// Each character is hit at its midpoint. A point left of the middle of
						// character i returns i, and a point right of it moves on to i + 1.
						if (x <= clientRect.X + width + size.Width / 2)
						{
							return i;
						}
						width += size.Width;
					}
				}
				return text.Length;
			}
			else
			{
				using (UIGraphics gx = CreateGraphicsEx())
				{
					Rectangle clr = clientRect;
					System.Drawing.Font fnt = this.Font;
					const bool NeedsIndices = false;
					DrawTextHelper.WrapTextData wrapText =
						DrawTextHelper.WrapText(gx.Graphics, text, fnt, WordWrap ? clr.Width : int.MaxValue, NeedsIndices);

					int lines = wrapText.Lines.Length;
					// The row under the point, counted in line heights from the top of the
					// scrolled document.
					int iLine = (y - clientRect.Y + ScrollPosition.Y) / wrapText.LineHeight;
					if (y < clientRect.Top)
					{
						// Above the client area, a selection steps one row up; a tap goes to the
						// first visible row.
						iLine = selecting ? iLine - 1 : ScrollPosition.Y / wrapText.LineHeight;
					}
					if (y > clientRect.Bottom)
					{
						iLine = selecting ? iLine + 1 : (ScrollPosition.Y + clientRect.Height) / wrapText.LineHeight;
					}
					if (iLine < 0)
					{
						iLine = 0;
					}
					else if (iLine >= lines)
					{
						iLine = lines - 1;
					}

					DrawTextHelper.DrawLineData line = wrapText.Lines[iLine];
					// An empty last line after a trailing break maps to the end of the text.
					if (iLine == lines - 1 && line.Length == 0)
					{
						return text.Length;
					}

					x += ScrollPosition.X;

					int width = line.Width;
					if (width > clientRect.Width)
						width = clientRect.Width;
					x -= OddAlignOffset(clientRect.Width - width);

					float nextCharWidth = 0;
					string str = text.Substring(line.Index, line.Length);
					for (int i = 0; i < str.Length; i++)
					{
						System.Drawing.Size charSize = DrawTextHelper.MeasureString(gx.Graphics, str[i].ToString(), fnt);
						if (x <= clientRect.X + nextCharWidth + charSize.Width / 2)
						{
							return line.Index + i;
						}
						nextCharWidth += charSize.Width;
					}
					return line.Index + line.Length;
				}
			}
		}
		#endregion


		private void ShowCaret()
		{
			m_caretVisible = true;
			m_showCaret = true;
			m_caretTimer.Enabled = true;
		}

		private void HideCaret()
		{
			// Null-checked because HideCaret can run on focus loss after Dispose has released the
			// timer.
			if (m_caretTimer != null)
			{
				m_caretTimer.Enabled = false;
			}
			m_caretVisible = false;

			m_showCaret = false;
		}
		
		/// <summary>
		/// Scrolls content of the textbox so that the caret is visible.
		/// </summary>
		public void ScrollToCaret()
		{
			System.Drawing.Rectangle rect = ContentRectangle;
			if (rect.IsEmpty)
			{
				return;
			}
			using (UIGraphics gx = CreateGraphicsEx())
			{
				System.Drawing.Rectangle drawRect = rect;
				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);
				if (isDefaultText)
				{
					text = DefaultText;
				}
				System.Drawing.Font font = isDefaultText ? this.DefaultTextFont : this.Font;
				// Over the placeholder the caret is treated as being at index 0.
				int selectionEnd = isDefaultText ? 0 : (SelectionStart + SelectionLength);
				ScrollToCaret(gx.Graphics, text, font, selectionEnd, drawRect.Size);
			}
		}

		private void ScrollToCaret(System.Drawing.Graphics gr, string text, System.Drawing.Font font, int selectionEnd, Size size)
		{
			System.Drawing.Point scrollPos = this.ScrollPosition;
			if (Multiline)
			{
				// adjust x for multiline. measure string can be used as a little separation is acceptable
				const bool NeedsIndices = false;
				DrawTextHelper.WrapTextData wrapText =
					DrawTextHelper.WrapText(gr, text, font, WordWrap ? size.Width : int.MaxValue, NeedsIndices);
				int lines = wrapText.Lines.Length;
				int y = 0;
				for (int i = 0; i < lines; i++)
				{
					DrawTextHelper.DrawLineData line = wrapText.Lines[i];
					int length = selectionEnd - line.Index;

					bool lineWraps = false;
					if (length < 0 && i - 1 >= 0 && wrapText.Lines[i - 1].Wrap)
					{
						line = wrapText.Lines[i - 1];
						length = selectionEnd - line.Index;
						lineWraps = true;
					}

					if (length < line.Length || (!line.Wrap && length == line.Length || lineWraps))
					{
						// With word wrap nothing extends sideways, so horizontal scroll resets to
						// 0 and only the vertical position is adjusted.
						if (WordWrap)
						{
							scrollPos.X = 0;
							break;
						}

						string s = text.Substring(line.Index, length);
						System.Drawing.Size sizef = DrawTextHelper.MeasureString(gr, s, font);
						int x = sizef.Width;
						int caret = x - scrollPos.X;
						if (caret > size.Width)
						{
							scrollPos.X += caret - size.Width;
							break;
						}
						else if (caret < 0)
						{
							scrollPos.X += caret;
							break;
						}
						else
						{
							break;
						}
					}
					else if (i < lines - 1)
					{
						// space is excluded from wrap, need to include it explicitly
						y += wrapText.LineHeight;
					}
				}
				int caretY = y - scrollPos.Y;
				// Text shorter than the view never scrolls vertically.
				if (wrapText.Height < size.Height)
				{
					scrollPos.Y = 0;
				}
				else if (caretY + wrapText.LineHeight > size.Height)
				{
					scrollPos.Y += caretY + wrapText.LineHeight - size.Height;
				}
				else if (caretY < 0)
				{
					scrollPos.Y += caretY;
				}
				else if (wrapText.Height - size.Height < scrollPos.Y && scrollPos.Y > 0)
				{
					scrollPos.Y += wrapText.Height - size.Height - scrollPos.Y;
				}
			}
			else
			{
				System.Drawing.Size sizef = DrawTextHelper.MeasureString(gr, text, font);
				// The view is first pulled back so the end of the text is not left of the right
				// edge, and never below 0. Then the caret is scrolled into view.
				int right = sizef.Width - scrollPos.X;
				if (right < size.Width)
				{
					scrollPos.X -= size.Width - right;
				}
				if (scrollPos.X < 0)
				{
					scrollPos.X = 0;
				}
				string s = text.Substring(0, selectionEnd);
				int x = DrawTextHelper.MeasureString(gr, s, font).Width;
				int caret = x - scrollPos.X;
				if (caret > size.Width)
				{
					scrollPos.X += caret - size.Width;
				}
				else if (caret < 0)
				{
					scrollPos.X += caret;
				}
			}

			// ScrollPosition is assigned only on change, which avoids an extra scroll and repaint.
			if (scrollPos != this.ScrollPosition)
			{
				this.ScrollPosition = scrollPos;
			}
		}

		#region key support
		private bool HandleMultilineKey(Keys key, bool shift)
		{
			System.Drawing.Rectangle rect = ContentRectangle;
			if (rect.IsEmpty)
			{
				return false;
			}
			using (UIGraphics gx = CreateGraphicsEx())
			{
				System.Drawing.Rectangle drawRect = rect;
				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);
				if (isDefaultText)
				{
					return false;
				}
				System.Drawing.Font font = this.Font;
				int selectionEnd = SelectionStart + SelectionLength;
				const bool NeedsIndices = false;
				DrawTextHelper.WrapTextData wrapText =
					DrawTextHelper.WrapText(gx.Graphics, text, font, WordWrap ? drawRect.Width : int.MaxValue, NeedsIndices);

				int lines = wrapText.Lines.Length;
				int length = 0;
				int n = 0;
				for (; n < lines; n++)
				{
					DrawTextHelper.DrawLineData line = wrapText.Lines[n];
					length = selectionEnd - line.Index;
					// Finds the line holding the caret, using the same end-of-line rule as the
					// caret drawing.
					if (length < line.Length || (!line.Wrap && length == line.Length))
					{
						break;
					}
				}

				if (key == Keys.Up)
				{
					n--;
				}
				else if (key == Keys.Down)
				{
					n++;
				}

				// Up on the first line or Down on the last leaves the caret where it is. The key
				// is still reported as handled.
				if (n >= 0 && n < lines)
				{
					DrawTextHelper.DrawLineData line = wrapText.Lines[n];

					// adjust length for simple keys
					if (key == Keys.Home)
					{
						length = 0;
					}
					else if (key == Keys.End)
					{
						// On a soft-wrapped line, End stops before the character dropped at the
						// wrap point, so the caret stays on this line.
						length = line.Length - (line.Wrap ? 1 : 0);
					}
					else if (key == Keys.Down && n == lines - 1 && line.Length == 0)
					{
						length = text.Length - line.Index;
					}
					else if (length > line.Length)
					{
						// The column is kept when moving between lines, but clamped to the target
						// line's length.
						length = line.Length;
					}

					selectionEnd = line.Index + length;


				}

				if (shift)
				{
					this.Select(SelectionStart, selectionEnd - SelectionStart);
				}
				else
				{
					this.Select(selectionEnd, 0);
				}
			}
			return true;
		}
		#endregion
	}
}
