using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{	/// <summary>
	/// Flat, borderless, single-line, multi-line and password text boxes.
	/// </summary>
	/// <completionlist cref="Renvaren.UIElements"/>
	public class UITextBox : UIScrollView
	{
		#region fields

		private SizeF m_scaleFactor;
		// default text
		private string m_defaultText;
		private UITextBoxDefaultTextVisibleMode m_defaultTextVisibleMode;
		private Color m_defaultTextColor;
		private Font m_defaultTextFont;
		private SolidBrush m_defaultTextColorBrush;
		// caret
		private Timer m_caretTimer;
		private bool m_caretVisible;
		private bool m_showCaret;
		private SolidBrush m_caretBrush;
		private int m_caretWidth;
		//
		char m_passwordChar;
		bool m_readOnly;
		int m_maxLength;
		bool m_multiline;
		bool m_wordWrap;
		UITextBoxCharacterCasing m_characterCasing;
		private static StringFormat m_singleLineFormat = null;
		bool m_acceptsReturn;
		// selection
		int m_selStart;
		int m_selLength;
		bool m_hideSelection;
		Color m_selectedBackColor;
		Color m_selectedForeColor;
		int m_selectionMouseClickTime;
		bool m_selectionEnabled;
		UITextBoxSelectionMode m_selectionMode;
		int m_selectionDoubleClickDelay;
		// buttons
		UITextBoxButtonCollection m_buttons;
		UIButton m_acceptButton;
		int m_buttonSpace;
		int m_buttonTextSpace;
		/// <summary>
		/// Sentinel meaning the button margins must be recomputed. Code that reads m_buttonsMargins
		/// checks for it and calls ComputeButtonsLayout lazily.
		/// </summary>
		private static readonly Point InvalidMargin = new Point(-1, -1);
		Point m_buttonsMargins;
		int m_buttonsHeight;
		int m_textHeight;

		#endregion

		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UITextBox"/> class.
		/// </summary>
		public UITextBox()
		{
			Renvaren.UIElements.Themes.Colors defaultColors = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors;

			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
			SetFlags(ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds);
			this.BounceMode = BounceMode.None;
			m_scaleFactor = new SizeF(1f, 1f);
			m_buttonSpace = 5;
			m_buttonTextSpace = 5;
			//
			m_caretTimer = new Timer();
			m_caretTimer.Enabled = false;
			m_caretTimer.Interval = 500;
			m_caretTimer.Tick += new EventHandler(CaretTimerTick);
			m_caretVisible = false;
			m_showCaret = false;
			m_caretBrush = new SolidBrush(defaultColors.WindowText);
			m_caretWidth = 2;
			//
			m_selStart = 0;
			m_selLength = 0;
			m_hideSelection = true;
			m_selectedBackColor = defaultColors.Highlight;
			m_selectedForeColor = defaultColors.HighlightText;
			m_selectionMouseClickTime = 0;
			m_selectionEnabled = false;
			m_selectionMode = UITextBoxSelectionMode.DoubleClick;
			m_selectionDoubleClickDelay = 500;
			//
			Font defaultFont = this.Font;
			m_defaultText = null;
			m_defaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
			m_defaultTextColor = defaultColors.DisabledText;
			m_defaultTextFont = new Font(defaultFont.Name, defaultFont.Size, FontStyle.Italic);
			m_defaultTextColorBrush = new SolidBrush(m_defaultTextColor);
			//
			m_passwordChar = '\0';
			m_readOnly = false;
			m_maxLength = 32767;
			m_multiline = false;
			m_wordWrap = true;
			m_characterCasing = UITextBoxCharacterCasing.Normal;
			m_acceptsReturn = true;
			//
			m_buttons = new UITextBoxButtonCollection(this);
			m_buttons.Inserted += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Removed += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Cleared += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Invalidated += new UITextBoxButtonEventHandler(ButtonsInvalidated);
			m_buttons.Changed += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Click += new UITextBoxButtonEventHandler(ButtonsClick);
			m_acceptButton = null;
			m_buttonsMargins = InvalidMargin;
		}

		#endregion

		#region construction

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipRoundedBounds;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UITextBox"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; 
		/// false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_caretTimer != null)
				{
					m_caretTimer.Enabled = false;
					m_caretTimer.Tick -= new EventHandler(CaretTimerTick);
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
					// Removing a new delegate instance works because delegates compare equal by
					// target and method.
					m_buttons.Inserted -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Removed -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Cleared -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Invalidated -= new UITextBoxButtonEventHandler(ButtonsInvalidated);
					m_buttons.Changed -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Click -= new UITextBoxButtonEventHandler(ButtonsClick);
					UITextBoxButton[] buttonArr = new UITextBoxButton[m_buttons.Count];
					m_buttons.CopyTo(buttonArr, 0);
					// Buttons are disposed from a copied array rather than by enumerating the
					// collection.
					foreach (UITextBoxButton button in buttonArr)
					{
						button.Dispose();
					}
					m_buttons.Clear();
				}
				if (m_defaultTextColorBrush != null)
				{
					m_defaultTextColorBrush.Dispose();
				}
			}
			m_buttons = null;
			m_defaultTextColorBrush = null;

			base.Dispose(disposing);
		}

		#endregion

		#region methods

		/// <summary>
		/// Ensures that the text box is scaled correctly before the control bounds are adjusted to the new scale factor.
		/// </summary>
		/// <param name="factor">The actual scale factor.</param>
		/// <param name="specified">The specified bounds.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			// Rescales only when the factor changes; the pixel sizes are multiplied by the new
			// factor. For example, CaretWidth 2 at factor 2 becomes 4.
			if (m_scaleFactor != factor)
			{
				m_caretWidth = (int)((float)CaretWidth * factor.Width);
				m_buttonSpace = (int)((float)ButtonSpace * factor.Width);
				m_buttonTextSpace = (int)((float)ButtonTextSpace * factor.Width);
				m_buttons.Scale(factor);
			}
			m_scaleFactor = factor;
		}

		/// <summary>
		/// Sets the default appearance.
		/// </summary>
		/// <param name="a">The appearance to set.</param>
		/// <param name="style">The used style.</param>
		internal override void SetDefaultAppearance(UIElementAppearance a, Renvaren.UIElements.Themes.UIStyle style)
		{
			Renvaren.UIElements.Themes.UITheme theme = style.Theme;
			Renvaren.UIElements.Themes.Colors defaultColors = theme.DefaultColors;

			defaultColors.DefaultEditableAppearance(a);
			if (theme.DefaultCornerRadius >= 0)
				m_roundedCornerRadius = (short)theme.DefaultCornerRadius;
			m_textAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
			m_padding = new Thickness(5, 2, 5, 2);
		}

		/// <summary>
		/// Computes the desired root size of the text box.
		/// </summary>
		/// <returns>The computed desired root size.</returns>
		protected override Size OnCalculateDesiredContentSize()
		{
			// Buttons widen the measured size by both margins and raise its height by the tallest
			// button.
			Size size = MeasureContentSize(null, DefaultSize);
			if (null != m_buttons && m_buttons.Count > 0)
			{
				if (m_buttonsMargins == InvalidMargin)
					ComputeButtonsLayout();
				size.Width += m_buttonsMargins.X + m_buttonsMargins.Y;
				size.Height += m_buttonsHeight;
			}
			return size;
		}

		/// <summary>
		/// Measures the size of the display text.
		/// </summary>
		/// <param name="gx">Graphic context for measurements.</param>
		/// <param name="availableSize">Maximum measured size.</param>
		/// <returns>Computed text size.</returns>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			// gxm remembers a context created here, so that only that one is disposed, never the
			// caller's.
			Graphics gxm = null;
			Size resSize = Size.Empty;
			string text = DisplayText;

			if (ComputeButtonsVisibility())
				m_buttonsMargins = InvalidMargin;	//margins have to be updated because some of the buttons changed visibility
			// Without a context one is borrowed from the nearest ancestor control. If none exists,
			// an empty size is returned.
			if (null == gx)
			{
				Renvaren.UIElements.Controls.UIElementControl control = ElementContainer;
				if (null == control)
				{
					UIElement parent = this.Parent;
					while (null == control && null != parent)
					{
						control = parent.ElementContainer;
						parent = parent.Parent;
					}
				}
				if (null != control && !control.IsDisposed)
					gxm = gx = control.CreateGraphics();
			}

			if (null != gx)
			{
				int lineCount = 0;
				int contentWidth = 0;
				m_textHeight = 0;

				if (Multiline)
				{
					int width = availableSize.Width;
					// A zero width would wrap every character, so DefaultSize width is used
					// instead.
					if (width == 0)
						width = DefaultSize.Width;

					bool checkGraphicsBounds = false;

					DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gx, text, Font, WordWrap ? width : int.MaxValue, checkGraphicsBounds);
					contentWidth = lines.Width;
					m_textHeight = lines.LineHeight;
					lineCount = lines.Lines.Length;
				}
				else
				{
					// Empty text still measures "X" so a line height exists; its content width is
					// reported as 0.
					Size s = DrawTextHelper.MeasureString(gx, string.IsNullOrEmpty(text) ? "X" : text, Font);
					contentWidth = string.IsNullOrEmpty(text) ? 0 : s.Width;
					m_textHeight = s.Height;
					lineCount = 1;
				}

				// At least one line is reserved even for empty text.
				if (lineCount < 1)
					lineCount = 1;

				resSize = new Size(contentWidth, lineCount * m_textHeight);
			}

			if (null != gxm)
				gxm.Dispose();

			return resSize;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(100, 26);
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="UITextBox"/> can accept an Enter key.
		/// </summary>
		/// <value>If <c>true</c>, the <see cref="UITextBox"/> can accept an Enter key. The default is <c>true</c>.</value>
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

		/// <summary>
		/// Gets or sets the beginning index of a selection in the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>The zero-based index of the first character of the selected text in the text box.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart
		{
			get { return m_selStart; }
			set
			{
				if (m_selStart != value)
					Select(value, 0);
			}
		}

		/// <summary>
		/// Gets or sets the number of characters in the current selection in the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>The number of characters in the current selection. The default value is 0.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength
		{
			get { return m_selLength; }
			set
			{
				if (m_selLength != value)
					Select(SelectionStart, value);
			}
		}

		/// <summary>
		/// Gets or sets the currently selected text in the <see cref="UITextBox"/>.
		/// </summary>
		/// <value>The selected text. Setting it replaces the current selection and selects the inserted text.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				int selectionLength = Math.Abs(SelectionLength);
				if (selectionLength > 0)
				{
					int selectionStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					return Text.Substring(selectionStart, selectionLength);
				}
				return string.Empty;
			}
			set
			{
				Paste(value, true);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the selected text in the text box control is hidden when the control loses focus.
		/// </summary>
		/// <value>If <c>true</c>, the selected text is not highlighted when the control loses focus; otherwise, it remains highlighted.
		/// The default is <c>true</c>.</value>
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
		/// Gets or sets the background color of the selected text in the <see cref="UITextBox"/>.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("Highlight")]
		public Color SelectedBackColor
		{
			get { return m_selectedBackColor; }
			set
			{
				if (m_selectedBackColor != value)
				{
					if (value.IsEmpty)
						value = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.Highlight;
					m_selectedBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the foreground color of the selected text in the <see cref="UITextBox"/>.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("HighlightText")]
		public Color SelectedForeColor
		{
			get { return m_selectedForeColor; }
			set
			{
				if (m_selectedForeColor != value)
				{
					if (value.IsEmpty)
						value = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
					m_selectedForeColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the the default text that is displayed before the end user enters text in editable <see cref="UITextBox"/>.
		/// </summary>
		/// <value>The default text that is displayed before the end user enters text in an empty <see cref="UITextBox"/>.</value>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string DefaultText
		{
			get
			{
				return m_defaultText ?? string.Empty;
			}
			set
			{
				if (m_defaultText != value)
				{
					// Line breaks are removed because the default text is drawn on one line; an
					// empty value is stored as null.
					value = string.IsNullOrEmpty(value) ? null : value.Replace("\r", "").Replace("\n", "");
					m_defaultText = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the default text in <see cref="UITextBox"/> is visible.
		/// </summary>
		/// <value>Whether the default text in <see cref="UITextBox"/> is visible. The default is <c>UnlessFocused</c>.</value>
		[XmlAttribute]
		public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
		{
			get { return m_defaultTextVisibleMode; }
			set
			{
				if (m_defaultTextVisibleMode != value)
				{
					m_defaultTextVisibleMode = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.DefaultTextVisibleMode"/> value has changed from its default.
		/// </summary>
		/// <returns><c>DefaultTextVisibleMode != UITextBoxDefaultTextVisibleMode.UnlessFocused</c></returns>
		protected virtual bool ShouldSerializeDefaultTextVisibleMode()
		{
			return DefaultTextVisibleMode != UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Resets the <see cref="UITextBox.DefaultTextVisibleMode"/> property to its default value.
		/// </summary>
		public virtual void ResetDefaultTextVisibleMode()
		{
			DefaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Gets or sets the default text color.
		/// </summary>
		/// <value>The color of the default text.</value>
		[DefaultValue("GrayText")]
		[XmlAttribute]
		public Color DefaultTextColor
		{
			get { return this.m_defaultTextColor; }
			set
			{
				if (m_defaultTextColor != value)
				{
					if (value.IsEmpty)
						value = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.DisabledText;
					m_defaultTextColor = value;
					if (m_defaultTextColorBrush != null)
					{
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
		/// Gets or sets default text font.
		/// </summary>
		/// <value>Default text font.</value>
		[XmlAttribute]
		[DefaultValue("Tahoma, 9pt, style=Italic")]
		public Font DefaultTextFont
		{
			get { return this.m_defaultTextFont; }
			set
			{
				if (m_defaultTextFont != value)
				{
					if (null == value)
					{
						Font itemFont = Font;
						value = new Font(itemFont.Name, itemFont.Size, FontStyle.Italic);	//default value
					}
					m_defaultTextFont = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the caret width.
		/// </summary>
		/// <value>The width of the caret in pixels.</value>
		[XmlAttribute]
		public int CaretWidth
		{
			get { return m_caretWidth; }
			set { m_caretWidth = value; }
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.CaretWidth"/> value has changed from its default.
		/// </summary>
		/// <returns><c>CaretWidth != 2</c></returns>
		protected virtual bool ShouldSerializeCaretWidth()
		{
			// The default is compared in DPI-scaled pixels, matching the scaling applied in
			// ScaleElement.
			return m_caretWidth != Constants.DPIScaleX(2);
		}

		/// <summary>
		/// Gets or sets the caret color.
		/// </summary>
		/// <value><see cref="Renvaren.UIElements.Themes.UITheme.DefaultColors">DefaultColors.WindowText</see>.</value>
		[XmlAttribute]
		[DefaultValue("WindowText")]
		public Color CaretColor
		{
			get
			{
				if (null == m_caretBrush)
					return Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.WindowText;
				return m_caretBrush.Color;
			}
			set
			{
				if (null != m_caretBrush && m_caretBrush.Color != value)
					m_caretBrush.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this is a multiline text box.
		/// </summary>
		/// <value>If <c>true</c>, this is a multiline text box, otherwise it is a single-line <see cref="UITextBox"/>. The default is <c>false</c>.</value>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool Multiline
		{
			get
			{
				return m_multiline;
			}
			set
			{
				if (m_multiline != value)
				{
					m_multiline = value;
					m_displayText = null;
					UpdateDocumentSize();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="UITextBox"/> automatically wraps words.
		/// </summary>
		/// <value>If <c>true</c>, the <see cref="UITextBox"/> automatically wraps words, otherwise the <see cref="UITextBox"/> 
		/// does not automatically wrap words. The default is <c>true</c>.</value>
		[DefaultValue(true)]
		[XmlAttribute]
		public bool WordWrap
		{
			get { return m_wordWrap; }
			set
			{
				if (m_wordWrap != value)
				{
					m_wordWrap = value;
					UpdateDocumentSize();
					ScrollToCaret();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text in the text box is read-only.
		/// </summary>
		/// <value>If <c>true</c>, the text box is read-only, otherwise <c>false</c>. The default is <c>false</c>.</value>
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
		/// Gets or sets the maximum number of characters the user can type in the text box control.
		/// </summary>
		/// <value>The number of characters that can be entered into the control. The default is 32767.</value>
		[DefaultValue(32767)]
		[XmlAttribute]
		public int MaxLength
		{
			get { return m_maxLength; }
			set
			{
				if (m_maxLength != value)
				{
					m_maxLength = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the <see cref="UITextBox"/> modifies the case of characters as they are typed.
		/// </summary>
		/// <value>A <see cref="UITextBox"/> modifies the case of characters as they are typed.</value>
		[XmlAttribute]
		public UITextBoxCharacterCasing CharacterCasing
		{
			get { return m_characterCasing; }
			set
			{
				if (m_characterCasing != value)
				{
					m_characterCasing = value;
					Text = ApplyCharacterCasing(Text);
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.CharacterCasing"/> value has changed from its default.
		/// </summary>
		/// <returns><c>CharacterCasing != UITextBoxCharacterCasing.Normal</c></returns>
		protected virtual bool ShouldSerializeCharacterCasing()
		{
			return CharacterCasing != UITextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Resets the <see cref="UITextBox.CharacterCasing"/> property to its default value.
		/// </summary>
		protected virtual void ResetCharacterCasing()
		{
			CharacterCasing = UITextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Gets or sets the character used to mask characters of a password in a single-line <see cref="UITextBox"/>.
		/// </summary>
		/// <value>Character to echo in place of the actual characters entered 
		/// into a single-line <see cref="UITextBox"/>. The default value is '\0'.</value>
		[DefaultValue('\0')]
		[XmlAttribute]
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

		/// <summary>
		/// Gets the bounds of the client area of the <see cref="UITextBox"/>.
		/// </summary>
		protected virtual Rectangle ClientRectangle
		{
			get
			{
				Size size = this.Size;
				return this.Padding.ToRectangle(size, m_baseAppearance.MaxAvailableBorder);
			}
		}

		/// <summary>
		/// Gets a bounding rectangle of the <paramref name="element"/>.
		/// </summary>
		/// <param name="element">Child element.</param>
		/// <returns>Rectangle of the child <paramref name="element"/> bounds in the content area of <see cref="UITextBox"/>.</returns>
		protected internal override Rectangle GetElementArea(UIElement element)
		{
			if (IsScroller(element))
				return base.GetElementArea(element);

			Size constSize = ClientRectangle.Size;
			return new Rectangle(0, 0, constSize.Width, constSize.Height);
		}

		/// <summary>
		/// Gets the actual content rectangle.
		/// </summary>
		/// <value>The rectangle of the content area. This area is provided to children 
		/// to calculate theirs relative position.</value>
		public override Rectangle ContentRectangle
		{
			get
			{
				Rectangle rect = ClientRectangle;
				if (null != m_buttons && m_buttons.Count > 0)
				{
					if (m_buttonsMargins == InvalidMargin)
						ComputeButtonsLayout();
					rect.X += m_buttonsMargins.X;
					rect.Width -= m_buttonsMargins.X + m_buttonsMargins.Y;
					// Wide buttons on a narrow box could make the width negative, so it is clamped
					// to 0.
					if (rect.Width < 0)
						rect.Width = 0;
				}
				// OutOfContent always subtracts the scrollers; Automatic subtracts only scroll
				// bars, which stay visible, and not overlay scrollers.
				if (ScrollBarsMode == ScrollBarsMode.OutOfContent)
				{
					// substract scroller sizes
					if (HasVerticalScroller)
						rect.Width -= VerticalScroller.Width;
					if (HasHorizontalScroller)
						rect.Height -= HorizontalScroller.Height;
				}
				else if (ScrollBarsMode == ScrollBarsMode.Automatic)
				{
					// substract only if scroll bars are always visible
					if (HasVerticalScroller && VerticalScroller is UIScrollBar)
						rect.Width -= VerticalScroller.Width;
					if (HasHorizontalScroller && HorizontalScroller is UIScrollBar)
						rect.Height -= HorizontalScroller.Height;
				}
				return rect;
			}
		}

		/// <summary>
		/// Gets the scroller rectangle.
		/// </summary>
		/// <param name="scroller">The scroller type.</param>
		/// <returns>The rectangle of a given scroller.</returns>
		public override Rectangle GetScrollerRectangle(Orientation scroller)
		{
			// Both scroller rectangles are narrowed by the button margins so the scrollers do not
			// overlap the buttons.
			int offset = this.BorderOffset;

			int FrameLX = offset;

			ScrollBarsMode currentScrollMode = this.ScrollBarsMode;
			Size sizeRect = Size;
			if (null != m_buttons && m_buttons.Count > 0)
			{
				if (m_buttonsMargins == InvalidMargin)
					ComputeButtonsLayout();
				FrameLX += m_buttonsMargins.X;
				sizeRect.Width -= m_buttonsMargins.X + m_buttonsMargins.Y;
				if (sizeRect.Width < 0)
					sizeRect.Width = 0;
			}

			if (scroller == Orientation.Horizontal)
			{
				int perpendicularFrameSize = HasBothScrollers ? VerticalScroller.Size.Width : 0;
				if (currentScrollMode == ScrollBarsMode.OutOfContent
					|| currentScrollMode == ScrollBarsMode.Automatic && perpendicularFrameSize > 0 && HorizontalScroller is UIScrollBar)
					return new Rectangle(FrameLX, offset, sizeRect.Width - 2 * offset - perpendicularFrameSize, sizeRect.Height - 2 * offset);
				else
				{
					int rightPadding = Padding.Right;
					// The gap beside the scroller is the larger of the padding and the
					// perpendicular scroller's size.
					return new Rectangle(FrameLX + Padding.Left, offset, sizeRect.Width - 2 * offset - Padding.Left - ((rightPadding < perpendicularFrameSize) ? perpendicularFrameSize : rightPadding),
						sizeRect.Height - 2 * offset);
				}				
			}
			else
			{
				int perpendicularFrameSize = HasBothScrollers ? HorizontalScroller.Size.Height : 0;
				if (currentScrollMode == ScrollBarsMode.OutOfContent
					|| currentScrollMode == ScrollBarsMode.Automatic && perpendicularFrameSize > 0 && VerticalScroller is UIScrollBar)
					return new Rectangle(FrameLX, offset, sizeRect.Width - 2 * offset, sizeRect.Height - 2 * offset - perpendicularFrameSize);
				else
				{
					int bottomPadding = Padding.Bottom;
					return new Rectangle(FrameLX, offset + Padding.Top, sizeRect.Width - 2 * offset,
						sizeRect.Height - 2 * offset - Padding.Top - ((bottomPadding < perpendicularFrameSize) ? perpendicularFrameSize : bottomPadding));
				}
			}
		}

		/// <summary>
		/// Gets the text buttons.
		/// </summary>
		/// <value>The <see cref="UITextBoxButtonCollection"/> containing all active buttons.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UITextBoxButtonCollection Buttons
		{
			get { return m_buttons; }
		}

		/// <summary>
		/// Gets or sets right margin of the buttons.
		/// </summary>
		/// <value>Right margin of the buttons.</value>
		[XmlAttribute]
		public int ButtonSpace
		{
			get { return m_buttonSpace; }
			set
			{
				if (m_buttonSpace != value)
				{
					if (value < 0)
						value = 0;
					m_buttonSpace = value;
					m_buttonsMargins = InvalidMargin;
					UpdateDocumentSize();
					SetBackgroundDirty(new System.Drawing.Rectangle());
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.ButtonSpace"/> value has changed from its default value.
		/// </summary>
		/// <returns><c>ButtonSpace != 5</c></returns>
		protected virtual bool ShouldSerializeButtonSpace()
		{
			return m_buttonSpace != Constants.DPIScaleX(5);
		}

		/// <summary>
		/// Gets or sets distance between buttons and displayed text.
		/// </summary>
		/// <value>The distance between buttons and displayed text.</value>
		[XmlAttribute]
		public int ButtonTextSpace
		{
			get { return m_buttonTextSpace; }
			set
			{
				if (m_buttonTextSpace != value)
				{
					if (value < 0)
						value = 0;
					m_buttonTextSpace = value;
					m_buttonsMargins = InvalidMargin;
					UpdateDocumentSize();
					SetBackgroundDirty(new System.Drawing.Rectangle());
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.ButtonTextSpace"/> value has changed from its default.
		/// </summary>
		/// <returns><c>ButtonTextSpace != 5</c></returns>
		protected virtual bool ShouldSerializeButtonTextSpace()
		{
			return m_buttonTextSpace != Constants.DPIScaleX(5);
		}

		/// <summary>
		/// Gets or sets the accept button.
		/// </summary>
		/// <value>The <see cref="UIButton"/> to click when the end user presses ENTER.</value>
		public UIButton AcceptButton
		{
			get { return m_acceptButton; }
			set
			{
				if (m_acceptButton != value)
					m_acceptButton = value;
			}
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.AcceptButton"/> value has changed from its default.
		/// </summary>
		/// <returns><c>AcceptButton != null</c></returns>
		protected virtual bool ShouldSerializeAcceptButton()
		{
			return AcceptButton != null;
		}

		/// <summary>
		/// Resets the <see cref="UITextBox.AcceptButton"/> property to its default value.
		/// </summary>
		public virtual void ResetAcceptButton()
		{
			this.AcceptButton = null;
		}

		/// <summary>
		/// Gets or sets text.
		/// </summary>
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return base.Text ?? string.Empty; }
			set
			{
				// EnsureSelection runs before base.Text changes, so the selection is clamped to
				// the new length before anything reads it.
				if (base.Text != value)
				{
					m_displayText = null;
					if (string.IsNullOrEmpty(value))
					{
						EnsureSelection(string.Empty, SelectionStart, SelectionLength);
						base.Text = null;
					}
					else
					{
						value = ApplyCharacterCasing(value);

						// Numeric casing may reject the value (null). The stored text is then left
						// unchanged, although the document size is still refreshed.
						if (!string.IsNullOrEmpty(value))
						{
							// Single-line boxes drop all CR and LF characters rather than replace
							// them.
							if (!this.Multiline)
								value = value.Replace("\r", "").Replace("\n", "");

							EnsureSelection(value, SelectionStart, SelectionLength);
							base.Text = value;
						}
					}
					UpdateDocumentSize();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets displayed (masked or default) text.
		/// </summary>
		/// <value>Masked or default text.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string DisplayText
		{
			get
			{
				// m_displayText caches the result; Text, Multiline and PasswordChar reset it to
				// null whenever they change.
				if (null == m_displayText)
				{
					char passwordChar = this.PasswordChar;

					// Multiline masks keep CR and LF, so the masked text wraps and breaks on the
					// same lines as the real text.
					if (Multiline && passwordChar != '\0')
					{
						System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
						char c;
						string text = Text;
						for (int i = 0; i < text.Length; i++)
						{
							c = text[i];
							if (c == '\n' || c == '\r')
							{
								stringBuilder.Append(c);
								continue;
							}
							stringBuilder.Append(passwordChar);
						}
						m_displayText = stringBuilder.ToString();
					}
					else
					{
						m_displayText = (passwordChar == '\0') ? Text : new string(passwordChar, Text.Length);
					}
				}
				return m_displayText;
			}
		}

		/// <summary>
		/// Gets whether the text selection is enabled or not.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsTextSelection
		{
			get { return m_selectionEnabled; }
		}

		/// <summary>
		/// Gets or sets selection mode for <see cref="UITextBox"/>.
		/// </summary>
		/// <value>Selection mode for <see cref="UITextBox"/>. The default is <c>DoubleClick</c>.</value>
		[XmlAttribute]
		public UITextBoxSelectionMode TextSelectionMode
		{
			get { return m_selectionMode; }
			set { this.m_selectionMode = value; }
		}

		/// <summary>
		/// Returns whether the <see cref="UITextBox.TextSelectionMode"/> value has changed from its default.
		/// </summary>
		/// <returns><c>TextSelectionMode != UITextBoxSelectionMode.DoubleClick</c></returns>
		protected virtual bool ShouldSerializeTextSelectionMode()
		{
			return TextSelectionMode != UITextBoxSelectionMode.DoubleClick;
		}

		/// <summary>
		/// Resets the <see cref="UITextBox.TextSelectionMode"/> property to its default value.
		/// </summary>
		public virtual void ResetTextSelectionMode()
		{
			TextSelectionMode = UITextBoxSelectionMode.DoubleClick;
		}


		/// <summary>
		/// Gets or sets the maximum interval between mouse clicks for detection the double click.
		/// </summary>
		/// <value>The maximum interval between mouse clicks for detecting a double click. The default is 500 milliseconds.</value>
		[XmlAttribute]
		[DefaultValue(500)]
		public int TextSelectionDoubleClickDelay
		{
			get { return m_selectionDoubleClickDelay; }
			set { this.m_selectionDoubleClickDelay = value; }
		}

		#endregion

		#region public API

		/// <summary>
		/// Selects all text in the text box.
		/// </summary>
		public void SelectAll()
		{
			Select(0, this.Text.Length);
		}

		/// <summary>
		/// Selects the specified portion of text in the text box.
		/// </summary>
		/// <param name="selStart">The zero-based index of the first character to be selected.</param>
		/// <param name="selLength">The number of characters to select.</param>
		public void Select(int selStart, int selLength)
		{
			if (EnsureSelection(Text, selStart, selLength))
			{
				// Turning the timer off and on restarts its interval, so the caret stays solid for
				// a full period after every move instead of blinking out at once.
				if (m_showCaret)
				{
					m_caretVisible = true;
					m_caretTimer.Enabled = false;
					m_caretTimer.Enabled = true;
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Pastes the contents of the Clipboard over the current selection in the text box.
		/// </summary>
		public void Paste()
		{
			IDataObject iData = Clipboard.GetDataObject();
			if (iData != null && iData.GetDataPresent(typeof(String)))
				Paste(Convert.ToString(iData.GetData(typeof(String))));
		}

		/// <summary>
		/// Pastes the specified string over the current selection in the text box.
		/// </summary>
		/// <param name="str">The text to paste.</param>
		public void Paste(string str)
		{
			Paste(str, false);
		}

		/// <summary>
		/// Pastes the specified string over the current selection in the text box.
		/// </summary>
		/// <param name="str">The text to paste.</param>
		/// <param name="selectStr">Select inserted string.</param>
		public void Paste(string str, bool selectStr)
		{
			// Captures the start of the selection before Delete collapses it. A backward selection
			// (negative length) starts at SelectionStart plus its length.
			int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (Math.Abs(this.SelectionLength) > 0)
				Delete();
			// Numeric casing returns null for any string holding a non-digit, so such a paste
			// inserts nothing, but any selected text has already been deleted.
			str = ApplyCharacterCasing(str);
			if (string.IsNullOrEmpty(str))
				return;
			// A MaxLength of zero or less is treated as 32767.
			int maxLength = this.MaxLength > 0 ? this.MaxLength : 32767;
			if (this.Text.Length < maxLength)
			{
				// Inserts only what still fits. For example, MaxLength 10, Text length 8 and
				// "abcd" inserts "ab". Once the text is full, nothing is inserted.
				int count = maxLength - this.Text.Length;
				count = count < str.Length ? count : str.Length;
				this.Text = this.Text.Insert(selStart, str.Substring(0, count));
				// With selectStr the inserted text is selected (start, count); otherwise the caret
				// lands just after it.
				Select(selStart + (selectStr ? 0 : count), selectStr ? count : 0);
			}
		}

		/// <summary>
		/// Start text selection.
		/// </summary>
		public void BeginTextSelection()
		{
			m_selectionEnabled = true;
		}

		/// <summary>
		/// End text selection.
		/// </summary>
		public void EndTextSelection()
		{
			m_selectionEnabled = false;
		}

		/// <summary>
		/// Carry out the specified text box action.
		/// </summary>
		/// <param name="action">Action to do.</param>
		/// <returns>
		/// <c>true</c> on success; otherwise <c>false</c>.
		/// </returns>
		public bool DoAction(TextBoxAction action)
		{
			switch (action)
			{
				case TextBoxAction.Clear:
					this.Text = null;
					return true;
				case TextBoxAction.Select:
					SelectAll();
					return true;
				case TextBoxAction.Copy:
					Copy();
					return true;
				case TextBoxAction.Cut:
					Cut();
					return true;
				case TextBoxAction.Paste:
					Paste();
					return true;
				default:
					return false;
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Rows are the measured height divided by the line height. For example, 3 lines of 15 px
		/// give 45 / 15 = 3. Touch scrolling is then enabled only along the axes where the document
		/// exceeds the content size.
		/// </summary>
		private void UpdateDocumentSize()
		{
			if (IsLayoutSuspended)
				return;
			Size size = MeasureContentSize(null, this.ContentRectangle.Size);
			// A zero line height means no graphics were available to measure, so the document is
			// left as it was.
			if (0 < m_textHeight)
			{
				SetDocument(size.Height / m_textHeight, size.Width, m_textHeight, 1);
				ScrollDirection scrDirection = ScrollDirection.None;
				Size documentSize = DocumentSize;
				Size contentSize = ContentSize;

				if (documentSize.Width > contentSize.Width)
					scrDirection |= ScrollDirection.Horizontal;
				if (documentSize.Height > contentSize.Height)
					scrDirection |= ScrollDirection.Vertical;
				TouchScrollDirection = scrDirection;
			}
		}

		private void SetBackgroundDirty()
		{
			SetBackgroundDirty(new System.Drawing.Rectangle());
		}

		private void SetBackgroundDirty(Rectangle r)
		{
			if (r.IsEmpty)
				this.Invalidate();
			else
				this.Invalidate(r);
		}

		/// <summary>
		/// The default text shows only when the text is empty, and then either when the box is
		/// unfocused or, in UnlessEditing mode, even while focused.
		/// </summary>
		private bool IsDefaultText(string text)
		{
			return string.IsNullOrEmpty(text) && (!Focused || this.DefaultTextVisibleMode == UITextBoxDefaultTextVisibleMode.UnlessEditing);
		}

		/// <summary>
		/// Clamps a requested selection to the text and stores it; returns true only when the
		/// stored start or length actually changed, so callers can skip the repaint. The length may
		/// be negative: the selection then runs backwards from the anchor SelectionStart. For
		/// example, start 5 with length -3 covers characters 2 to 4.
		/// </summary>
		private bool EnsureSelection(string text, int selStart, int selLength)
		{
			if (selStart < 0)
				selStart = 0;
			else if (selStart > text.Length)
				selStart = text.Length;
			else // ensure selection doesn't start on break or wrap line
				if (Multiline)
				{
					int oldSelEnd = m_selStart + m_selLength;
					int selEnd = selStart + selLength;
					using (UIGraphics gr = CreateGraphicsEx())
					{
						bool checkGraphicsBounds = false;
						DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gr.Graphics, text, Font,
							WordWrap ? ContentRectangle.Width : int.MaxValue, checkGraphicsBounds);
						int lineCount = lines.Lines.Length;
						int pStart = -1;
						for (int i = 0; i < lineCount; i++)
						{
							DrawTextHelper.DrawLineData line = lines.Lines[i];
							// pStart is the end of the previous line. A selection end strictly
							// between it and this line's start is inside such a gap.
							if (pStart >= 0 && selEnd > pStart && selEnd < line.Index)
							{
								// A bare caret moves its start; an extended selection moves only
								// its length, so the anchor stays put.
								if (selLength == 0)
								{
									if (oldSelEnd < selEnd)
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
									if (oldSelEnd < selEnd)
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
							pStart = line.Index + line.Length;
						}
					}
				}
			// Runs after the multiline nudge, so a nudged start or length is still clamped to the
			// text. For example, text of length 4 with start 3 and length 5 gives length 1; start
			// 3 with length -7 gives length -3.
			if (selStart + selLength > text.Length)
				selLength = text.Length - selStart;
			else if (selStart + selLength < 0)
				selLength = -selStart;

			if (m_selStart != selStart || m_selLength != selLength)
			{
				m_selStart = selStart;
				m_selLength = selLength;
				return true;
			}
			return false;
		}

		internal override bool TransformToContainer(ref Point point, UIElement child)
		{
			if (!base.TransformToContainer(ref point, child))
			{
				// Converts between container coordinates and content coordinates by undoing the
				// scroll offset and the gap between the content area and the client area.
				// TransformFromContainer applies the exact inverse.
				point.X -= (ViewOrigin.X - ScrollPosition.X);
				point.Y -= (ViewOrigin.Y - ScrollPosition.Y);

				Point myPoint = ContentLocation;
				Point myPoint2 = ClientRectangle.Location;
				point.X -= myPoint.X - myPoint2.X;
				point.Y -= myPoint.Y - myPoint2.Y;
				return false;
			}
			return true;
		}

		internal override void TransformFromContainer(ref Point point, UIElement child)
		{
			base.TransformFromContainer(ref point, child);
			point.X += (ViewOrigin.X - ScrollPosition.X);
			point.Y += (ViewOrigin.Y - ScrollPosition.Y);

			Point myPoint = ContentLocation;
			Point myPoint2 = ClientRectangle.Location;
			point.X += myPoint.X - myPoint2.X;
			point.Y += myPoint.Y - myPoint2.Y;
		}

		/// <summary>
		/// Applies each button's VisibleMode against whether Text is empty. WhileEditing shows a
		/// button only while text exists; UnlessEditing shows it only while the text is empty;
		/// Never always hides it. Returns true if any button's visibility flipped, which tells the
		/// caller the cached margins are stale.
		/// </summary>
		private bool ComputeButtonsVisibility()
		{
			bool res = false;
			if (null != m_buttons)
			{
				bool isEmpty = string.IsNullOrEmpty(this.Text);
				// Change events are suspended so toggling Visible here does not re-enter
				// ButtonsChanged.
				m_buttons.SuspendChangeEvents = true;
				foreach (UITextBoxButton button in m_buttons)
				{
					if (button.VisibleMode == UITextBoxButtonVisibleMode.Never ||
						button.VisibleMode == UITextBoxButtonVisibleMode.WhileEditing && isEmpty != false ||
						button.VisibleMode == UITextBoxButtonVisibleMode.UnlessEditing && isEmpty != true)
					{
						res |= button.Visible;
						button.Visible = false;
						// Focus leaves a button that is about to be hidden and returns to the text
						// box.
						if (button.Focused)
							Focus();
						continue;
					}
					else
					{
						res |= !button.Visible;
						button.Visible = true;
					}
				}
				m_buttons.SuspendChangeEvents = false;
			}
			return res;
		}

		/// <summary>
		/// Two passes. The first sums the widths of the visible buttons on each side into
		/// m_buttonsMargins (X = left, Y = right). The second assigns each button a Margin equal to
		/// the running offset of the buttons before it on its side.
		/// </summary>
		private void ComputeButtonsLayout()
		{
			if (null == m_buttons)
			{
				m_buttonsMargins = System.Drawing.Point.Empty;
				return;
			}

			bool hasLeftButton = false;
			bool hasRightButton = false;

			System.Drawing.Point buttonsMargins = System.Drawing.Point.Empty;
			int prevButtonsH = m_buttonsHeight;
			m_buttonsHeight = 0;
			m_buttons.SuspendChangeEvents = true;
			foreach (UIButton button in m_buttons)
			{
				if (!button.Visible)
				{
					// When buttons become hidden and the displayed text is empty, the height from
					// the previous layout is kept, so the measured box does not shrink as buttons
					// hide. This applies only if no visible button has set a height yet.
					if (0 == m_buttonsHeight && 0 != prevButtonsH && string.IsNullOrEmpty(this.DisplayText))
						m_buttonsHeight = prevButtonsH;
					continue;
				}
				Size size = button.Size;
				if (size.IsEmpty)
					size = button.DefaultSize;
				// Each button takes its width plus ButtonSpace. An unsized button uses its
				// DefaultSize.
				int buttonW = size.Width + m_buttonSpace;
				if (m_buttonsHeight < size.Height)
					m_buttonsHeight = size.Height;
				if (button.HorizontalAlignment == HAlignment.Right)
				{
					buttonsMargins.Y += buttonW;
					hasRightButton = true;
				}
				else
				{
					buttonsMargins.X += buttonW;
					hasLeftButton = true;
				}
			}
			// The trailing ButtonSpace of a side is swapped for ButtonTextSpace. For example, two
			// left buttons 20 wide with ButtonSpace 5 and ButtonTextSpace 8 give 25 + 25 - 5 + 8 =
			// 53.
			if (hasLeftButton)
				buttonsMargins.X += m_buttonTextSpace - m_buttonSpace;
			if (hasRightButton)
				buttonsMargins.Y += m_buttonTextSpace - m_buttonSpace;

			m_buttonsMargins = buttonsMargins;

			buttonsMargins = System.Drawing.Point.Empty;
			foreach (UIButton button in m_buttons)
			{
				if (!button.Visible)
					continue;
				button.VerticalAlignment = VAlignment.Center;
				button.Margin = new Thickness(buttonsMargins.X, 0, buttonsMargins.Y, 0);
				((UIRectangle)button).SetFlags(ElementInternalFlags.RecalculateBounds);
				int buttonW = button.Size.Width;
				if (0 == buttonW)
					buttonW = button.DefaultSize.Width;
				buttonW += m_buttonSpace;
				if (button.HorizontalAlignment == HAlignment.Right)
				{
					buttonsMargins.Y += buttonW;
				}
				else
				{
					buttonsMargins.X += buttonW;
				}
			}
			m_buttons.SuspendChangeEvents = false;
		}

		private UIButton GetButtonFromPoint(int x, int y)
		{
			// Button bounds are relative to the client rectangle, so the point is moved into that
			// space first.
			Point p = this.ClientRectangle.Location;
			x -= p.X;
			y -= p.Y;
			foreach (UIButton button in Buttons)
			{
				if (button.IsEnabledVisible && button.Bounds.Contains(x, y))
					return button;
			}
			return null;
		}

		private void DrawButtons(UIPaintEventArgs e)
		{
			UIClip clip = e.Clip;
			// rect extended by buttons
			Rectangle rect = ClientRectangle;
			Point pt = Location;		// Absolute Position
            // Buttons are drawn clipped to the client rectangle in absolute coordinates; the
            // caller's clip is restored afterwards.
            rect.Offset(pt.X, pt.Y);
			using (Region rg = new Region(rect))
			{
				e.SetClip(rg);

				if (null != m_buttons)
				{
					m_buttons.SuspendChangeEvents = true;
					foreach (UIButton button in m_buttons)
					{
						if (!button.Visible)
							continue;
						Rectangle childRect = button.Bounds;
                        childRect.Offset(rect.X, rect.Y);
						if (e.Clip.Rectangle.IntersectsWith(childRect))
							button.DrawElement(e, childRect.Location);
					}
					m_buttons.SuspendChangeEvents = false;
				}
			}
			e.SetClip(clip);
		}

		protected override bool ShouldSerializeBounceMode()
		{
			return this.BounceMode != BounceMode.None;
		}

		public override void ResetBounceMode()
		{
            this.BounceMode = BounceMode.None;
		}

		#endregion

		#region control events

		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			base.OnPaintBackground(e, p);
			DrawButtons(e);
		}

		/// <summary>
		/// Paints the <see cref="UITextBox"/>.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> with paint information.</param>
		/// <param name="r">A rectangle of the control inside the margins in screen coordinates.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle r)
		{
			Graphics gr = e.Graphics;

			// get properties
			string text = DisplayText;
			SolidBrush brush = DrawForeBrush;
			SolidBrush shadowBrush = ActualDrawObjects.ShadowForeBrush;
			Font font = DrawFont;

			// default text
			bool isDefaultText = IsDefaultText(text);
			if (isDefaultText)
			{
				Font defaultFont = DefaultTextFont;
				text = DefaultText;
				if (null != defaultFont)
					font = defaultFont;
				if (null != m_defaultTextColorBrush)
					brush = m_defaultTextColorBrush;
			}

			// caret
			int selectionEnd = SelectionStart + SelectionLength;

			//draw text
			if (Multiline)
				DrawMultiLine(e, text, font, brush, shadowBrush, r, isDefaultText);
			else
				DrawSingleLine(e, text, font, brush, shadowBrush, r, isDefaultText);

			// caret
			if (m_caretVisible)
				DrawCaret(gr, DisplayText, font, r, selectionEnd);
		}

		/// <summary>
		/// The caret is drawn at selectionEnd (start plus the signed length), that is, at the
		/// moving end of the selection.
		/// </summary>
		private void DrawCaret(Graphics gr, string text, Font font, Rectangle rect, int selectionEnd)
		{
			if (null == m_caretBrush || m_caretBrush.Color == Color.Transparent)
				return;

			int right = rect.Right;
			if (Multiline)
			{
				bool checkGraphicsBounds = false;
				DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gr, text, font, WordWrap ? rect.Width : int.MaxValue, checkGraphicsBounds);
				int nLines = lines.Lines.Length;
				int caretX = 0;
				int lineWidth = 0;
				for (int i = 0; i < nLines; i++)
				{
					DrawTextHelper.DrawLineData line = lines.Lines[i];
					int selEnd = selectionEnd - line.Index;
					bool nextLine = false;
					// A negative offset means the caret sits before this line's start. If the
					// previous line was wrapped, the caret is placed at the end of that previous
					// line, one row up, instead of the start of this one.
					if (selEnd < 0 && i - 1 >= 0 && lines.Lines[i - 1].Wrap)
					{
						line = lines.Lines[i - 1];
						selEnd = selectionEnd - line.Index;
						rect.Y -= lines.LineHeight;
						nextLine = true;
					}
					// A caret exactly at the end of a wrapped line belongs to the next line; only
					// an unwrapped line (a hard break or the last line) keeps a caret at its end.
					if (selEnd < line.Length || (!line.Wrap && selEnd == line.Length) || nextLine)
					{
						string lineText = text.Substring(line.Index, selEnd);
						System.Drawing.Size s = DrawTextHelper.MeasureString(gr, lineText, font);
						caretX = s.Width;
						lineWidth = line.Width;
						break;
					}
					if (i < nLines - 1)
						rect.Y += lines.LineHeight;
				}
				rect.X += OddAlignOffset(rect.Width - lineWidth);
				rect.X += (caretX - ScrollPosition.X);
				// Keeps a caret at or past the right edge inside the rectangle. For example, with
				// right 100, X 100 and width 2, the caret moves to 98.
				if (rect.X >= right)
					rect.X -= CaretWidth - (rect.X - right);
				rect.Y += -ScrollPosition.Y;
				rect.Height = lines.LineHeight;
				rect.Width = CaretWidth;
				gr.FillRectangle(m_caretBrush, rect);
			}
			else
			{
				// "X" is measured for empty text only to get a line height; the width is then
				// taken as 0.
				System.Drawing.Size s = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
				int w = string.IsNullOrEmpty(text) ? 0 : s.Width;
				int h = s.Height;
				if (w > rect.Width)
					w = rect.Width;
				rect.X += OddAlignOffset(rect.Width - w);
				rect.X += -ScrollPosition.X;
				rect.Width = CaretWidth;
				rect.Y += (rect.Height - h) / 2;
				rect.Height = h;

				// The caret index may exceed the text being drawn, so it is clamped before
				// Substring.
				if (selectionEnd > text.Length)
					selectionEnd = text.Length;
				string textUpToCaret = text.Substring(0, selectionEnd);
				int caretX = DrawTextHelper.MeasureString(gr, textUpToCaret, font).Width;
				rect.X += caretX;
				if (rect.X >= right)
					rect.X -= CaretWidth - (rect.X - right);
				gr.FillRectangle(m_caretBrush, rect);
			}
		}

		/// <summary>
		/// Draws up to three runs (before the selection, the selection on its back colour, after
		/// the selection), each placed at the end of the previous one. Runs that begin past the
		/// visible width are skipped.
		/// </summary>
		private void DrawSingleLine(UIPaintEventArgs e, string text, Font font, SolidBrush brush, SolidBrush shadowBrush, Rectangle rect, bool isDefaultText)
		{
			Graphics gr = e.Graphics;
			System.Drawing.Size s = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
			int w = string.IsNullOrEmpty(text) ? 0 : s.Width;
			int h = s.Height;
			if (w > rect.Width)
				w = rect.Width;
			rect.X += OddAlignOffset(rect.Width - w);
			rect.X += -ScrollPosition.X;
			// Width includes the scrolled-off part so the visible tail is not cut when the text is
			// scrolled left.
			rect.Width = w + ScrollPosition.X;
			rect.Y += (rect.Height - h) / 2;
			rect.Height = h;

			// The format is shared by every text box and created on first use.
			if (null == m_singleLineFormat)
			{
				m_singleLineFormat = new StringFormat();
				m_singleLineFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			}

			// Plain drawing is used for the default text, for an unfocused box that hides its
			// selection, and when nothing is selected.
			if (isDefaultText || (!Focused && HideSelection) || SelectionLength == 0)
				DrawTextHelper.DrawString(e, text, font, brush, shadowBrush, rect, m_singleLineFormat);
			else
			{
				int selectionStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
				int selectionLength = Math.Abs(this.SelectionLength);
				Rectangle r0 = rect;
				// Trims a selection that would start before index 0.
				if (selectionStart < 0)
				{
					selectionLength += selectionStart;
					selectionStart = 0;
				}
				if (selectionStart > 0)
				{
					string s0 = text.Substring(0, selectionStart);

					System.Drawing.Size s1 = DrawTextHelper.MeasureString(gr, s0, font);
					w = s1.Width;
					if (w > rect.Width)
						w = rect.Width;
					r0.Width = w;

					DrawTextHelper.DrawString(e, s0, font, brush, shadowBrush, r0, m_singleLineFormat);

					r0.X += w;
				}

				using (SolidBrush selectedForeBrush = new SolidBrush(this.SelectedForeColor))
				{
					using (SolidBrush selectedBackBrush = new SolidBrush(this.SelectedBackColor))
					{
						if (r0.X - rect.X < rect.Width)
						{
							string s1 = text.Substring(selectionStart, selectionLength);
							System.Drawing.Size s2 = DrawTextHelper.MeasureString(gr, s1, font);
							w = s2.Width;
							r0.Width = w;
							gr.FillRectangle(selectedBackBrush, r0);

							DrawTextHelper.DrawString(e, s1, font, selectedForeBrush, shadowBrush, r0, m_singleLineFormat);

							r0.X += w;
						}
					}
				}
				if (text.Length > selectionStart + selectionLength && r0.X - rect.X < rect.Width)
				{
					string s0 = text.Substring(selectionStart + selectionLength);
					w = DrawTextHelper.MeasureString(gr, s0, font).Width;
					r0.Width = w;
					DrawTextHelper.DrawString(e, s0, font, brush, shadowBrush, r0, m_singleLineFormat);

					r0.X += w;
				}
			}
		}

		/// <summary>
		/// A selStart of -1 with length 0 tells the drawing helper there is no selection to
		/// highlight.
		/// </summary>
		private void DrawMultiLine(UIPaintEventArgs e, string text, Font font, SolidBrush brush, SolidBrush shadowBrush, Rectangle rect, bool isDefaultText)
		{
			// breaks in selection
			int selStart = -1;
			int selLength = 0;
			if (!isDefaultText)
			{
				if (Focused || !HideSelection)
				{
					if (SelectionLength != 0)
					{
						selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
						selLength = Math.Abs(this.SelectionLength);
					}
				}
			}

			using (SolidBrush selForeBrush = new SolidBrush(this.SelectedForeColor))
			{
				using (SolidBrush selBackBrush = new SolidBrush(this.SelectedBackColor))
				{
					Renvaren.Drawing.DrawStringOptions options = Renvaren.Drawing.DrawStringOptions.TranslateForSmoothScaling;
					if (!WordWrap)
						options |= Renvaren.Drawing.DrawStringOptions.NoWrap;

					Rectangle txtRect = Rectangle.Empty;
					TextSelection sel = new TextSelection(selStart, selLength, selForeBrush, selBackBrush);
					DrawTextHelper.DrawAlignedString(e, text, font, brush, shadowBrush, ref sel, rect, TextAlignment, options, null, new Point(-ScrollPosition.X, -ScrollPosition.Y), out txtRect);
				}
			}
		}

		/// <summary>
		/// Resize event.
		/// </summary>
		/// <param name="newCtrlSize">New size.</param>
		protected override void OnResize(Size newCtrlSize)
		{
			m_buttonsMargins = InvalidMargin;
			UpdateDocumentSize();
			base.OnResize(newCtrlSize);
		}

		protected override void OnLayoutChanged(EventArgs arg)
		{
			UpdateDocumentSize();
			base.OnLayoutChanged(arg);
		}

		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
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

		internal override bool ProcessMouseDown(UIMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				UIButton button = GetButtonFromPoint(e.Location.X, e.Location.Y);
				if (button != null)
				{
					// A tap on a button stops any touch scroll and is routed to the button alone.
					StopScroll();
					e.Set(button, true);
					return button.ProcessMouseDown(e);
				}
			}
			return base.ProcessMouseDown(e);
		}

		/// <summary>
		/// Handles the MouseDown event of the text box.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.m_element == this && e.Button == MouseButtons.Left)
			{
				// DoubleClick mode cancels any selection left over from the previous gesture
				// before testing the new tap.
				if (TextSelectionMode == UITextBoxSelectionMode.DoubleClick)
					EndTextSelection();

				if (this.TextSelectionMode != UITextBoxSelectionMode.Always && !this.IsTextSelection)
				{
					if (this.ContentRectangle.Contains(e.Location))
					{
						// In DoubleClick mode the first tap only records its time; selection
						// starts on a second tap within TextSelectionDoubleClickDelay ms. Manual
						// and AutoOff modes, or a tap during scrolling, never start it here.
						int t = m_selectionMouseClickTime;
						m_selectionMouseClickTime = Environment.TickCount;
						int ct = m_selectionMouseClickTime;
						if (TextSelectionMode == UITextBoxSelectionMode.Manual || TextSelectionMode == UITextBoxSelectionMode.AutoOff || IsScrolling
							|| Math.Abs(ct - t) > this.TextSelectionDoubleClickDelay)
							return;
					}
				}

				BeginTextSelection();
				int index = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(index, 0);
				ScrollToCaret();
			}
		}

		/// <summary>
		/// Handles the MouseMove event of the text box.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && IsTextSelection)
			{
				int index = GetCharIndexFromPoint(e.Location.X, e.Location.Y, true);
				// Dragging keeps SelectionStart as the anchor and sets a signed length to the
				// point under the finger.
				Select(SelectionStart, index - SelectionStart);
				ScrollToCaret();
				Refresh();
			}
			else
				base.OnMouseMove(e);
		}

		/// <summary>
		/// Handles the MouseUp event of the text box.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (this.TextSelectionMode == UITextBoxSelectionMode.Always)
				BeginTextSelection();
			else if (this.TextSelectionMode != UITextBoxSelectionMode.Manual)
				EndTextSelection();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Handles the Click event of the text box.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// A plain tap without movement places the caret; taps that started a selection are
			// handled in OnMouseDown.
			if (e.HasTouchMove == false && !IsTextSelection && e.Button == MouseButtons.Left)
			{
				int index = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(index, 0);
				ScrollToCaret();
			}
			base.OnClick(e);
		}

		public override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// While selecting, gestures are not passed on, so a drag does not also scroll.
			if (this.IsTextSelection == false)
				base.OnMouseGestureStarted(e, gesture);
		}

		/// <summary>
		/// Handles the KeyDown event of the text box.
		/// </summary>
		/// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				e.Handled = true;
				switch (e.KeyData)
				{
					case Keys.Delete:
						if (!ReadOnly)
							Delete();
						else
							e.Handled = false;
						break;
					case Keys.Up:
					case Keys.Up | Keys.Shift:
						// Up and Down report handled only in multiline mode, which leaves
						// single-line boxes free to pass them on, e.g. for focus moves.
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
					// ctrl
					case Keys.Control | Keys.A:
						SelectAll();
						break;
					case Keys.Control | Keys.C:
						Copy();
						break;
					case Keys.Control | Keys.V:
						if (!ReadOnly)
							Paste();
						else
							e.Handled = false;
						break;
					case Keys.Control | Keys.X:
						if (!ReadOnly)
							Cut();
						else
							e.Handled = false;
						break;
					default:
						e.Handled = false;
						break;
				}
			}
			ScrollToCaret();
		}

		/// <summary>
		/// Handles the KeyPress event of a text box.
		/// </summary>
		/// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!this.ReadOnly && !e.Handled)
			{
				char c = e.KeyChar;
				switch (c)
				{
					case '\r':
						EnterKey(false);
						break;
					case '\n':
						EnterKey(true);
						break;
					case '\x001b':
						EscapeKey();
						break;
					case '\t':
						TabKey();
						break;
					case '\b':
						Backspace();
						break;
					// Marked handled even when the character is below ' ' and is not inserted, so
					// unlisted control characters are swallowed.
					default:
						if (c >= ' ')
							InsertChar(c);
						e.Handled = true;
						break;
				}
			}
			ScrollToCaret();
		}

		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			ShowCaret();
			Invalidate();
		}

		protected internal override void OnLostFocus()
		{
			// Always mode re-arms selection for the next tap; Manual keeps whatever state the
			// caller set.
			HideCaret();
			if (this.TextSelectionMode == UITextBoxSelectionMode.Always)
				BeginTextSelection();
			else if (this.TextSelectionMode != UITextBoxSelectionMode.Manual)
				EndTextSelection();
			Refresh();
			base.OnLostFocus();
		}

		protected internal override void OnEnabledChanged()
		{
			base.OnEnabledChanged();
			Invalidate();
		}

		#endregion

		#region events

		/// <summary>
		/// Occurs when a <see cref="UITextBoxButton"/> is clicked.
		/// </summary>
		public event UITextBoxButtonEventHandler ButtonClick;
		
		/// <summary>
		/// Raise <see cref="ButtonClick"/> event.
		/// </summary>
		/// <param name="e">Information of event.</param>
		protected virtual void OnButtonClick(UITextBoxButtonEventArgs e)
		{
			if (e.Button.Action != TextBoxAction.None)
				DoAction(e.Button.Action);
			if (ButtonClick != null)
				ButtonClick(this, e);
		}

		/// <summary>
		/// Blinking pauses while any touch scroller is moving or the mouse is down, which avoids
		/// repainting during drags.
		/// </summary>
		private void CaretTimerTick(object sender, EventArgs e)
		{
			if (Renvaren.UIElements.Internals.TouchScrollHelper.NoActiveScrollers && !Renvaren.UIElements.Controls.UIElementControl.MouseGesture.IsMouseDown)
			{
				m_caretVisible = !m_caretVisible;
				Invalidate();
			}
		}

		/// <summary>
		/// A button indicated that the area it occupies should be invalidated.
		/// </summary>
		private void ButtonsInvalidated(object sender, UITextBoxButtonEventArgs e)
		{
			System.Drawing.Rectangle r = e.Button.Bounds;
			Point p = ClientRectangle.Location;
			r.Offset(p.X, p.Y);
			SetBackgroundDirty(r);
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

		#endregion

		#region keys

		/// <summary>
		/// The '\r' key press arrives with ctrl false and '\n' with ctrl true. In multiline mode,
		/// when there is an AcceptButton, AcceptsReturn ^ ctrl picks the action: with AcceptsReturn
		/// true, '\r' inserts a line break and '\n' clicks the button; with false, the reverse.
		/// Without an AcceptButton, multiline always inserts "\r\n". Single-line only clicks the
		/// AcceptButton, if set.
		/// </summary>
		private void EnterKey(bool ctrl)
		{
			if (this.Multiline)
			{
				if (this.AcceptButton == null || this.AcceptsReturn ^ ctrl)
					Paste("\r\n");
				else
					AcceptButton.PerformClick();
			}
			else if (AcceptButton != null)
				AcceptButton.PerformClick();
		}

		private void TabKey()
		{
		}

		private void EscapeKey()
		{
		}

		private void EndKey(bool shift)
		{
			if (!Multiline)
			{
				if (shift)
					Select(SelectionStart, Text.Length - SelectionStart);
				else
					Select(Text.Length, 0);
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
				// Shift+Home selects back to index 0 with a negative length; Shift+End selects
				// forward to the end of the text.
				if (shift)
					Select(SelectionStart, -SelectionStart);
				else
					Select(0, 0);
			}
			else
			{
				HandleMultilineKey(Keys.Home, shift);
			}
		}

		/// <summary>
		/// Without Shift, Right collapses the selection to one past its moving end; Left mirrors
		/// this one position before it. EnsureSelection clamps at both ends of the text.
		/// </summary>
		private void RightKey(bool shift)
		{
			if (shift)
				Select(SelectionStart, SelectionLength + 1);
			else
				Select(SelectionStart + SelectionLength + 1, 0);
		}

		private bool DownKey(bool shift)
		{
			if (Multiline)
				return HandleMultilineKey(Keys.Down, shift);
			return false;
		}

		private void LeftKey(bool shift)
		{
			if (shift)
				Select(SelectionStart, SelectionLength - 1);
			else
				Select(SelectionStart + SelectionLength - 1, 0);
		}

		private bool UpKey(bool shift)
		{
			if (Multiline)
				return HandleMultilineKey(Keys.Up, shift);
			return false;
		}

		private void Clear()
		{
			Text = null;
		}

		/// <summary>
		/// With a selection, Backspace deletes it. Otherwise it removes the character before the
		/// caret, and a "\r\n" or "\n\r" pair is removed as one unit so a half line break is never
		/// left behind.
		/// </summary>
		private void Backspace()
		{
			if (Math.Abs(this.SelectionLength) > 0)
				Delete();
			else if (this.SelectionStart > 0)
			{
				int n = 1;
				int index = this.SelectionStart - 1;
				if (index < Text.Length)
				{
					if (Text[index] == '\n' && index - 1 >= 0 && Text[index - 1] == '\r' ||
						Text[index] == '\r' && index - 1 >= 0 && Text[index - 1] == '\n')
					{
						index--;
						n++;
					}
					Text = Text.Remove(index, n);
					Select(index, 0);
				}
			}
		}

		/// <summary>
		/// With no selection, deletes the character at the caret, or both characters of a "\r\n" /
		/// "\n\r" pair. Nothing happens when the caret is at the end of the text.
		/// </summary>
		private void Delete()
		{
			string text = Text;
			int selectionStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (selectionStart < text.Length)
			{
				int selectionLength = Math.Abs(SelectionLength);
				if (selectionLength == 0)
				{
					selectionLength++;
					if (selectionStart + 1 < text.Length)
					{
						if (text[selectionStart] == '\r' && text[selectionStart + 1] == '\n' ||
							text[selectionStart] == '\n' && text[selectionStart + 1] == '\r')
							selectionLength++;
					}
				}
				// The caret is forced visible right after the edit so it is not hidden mid-blink.
				Text = text.Remove(selectionStart, selectionLength > 0 ? selectionLength : 1);
				Select(selectionStart, 0);
				if (m_showCaret)
				{
					m_caretVisible = true;
				}
                Invalidate();
			}
		}

		private void InsertChar(char c)
		{
			Paste(c.ToString());
		}

		/// <summary>
		/// Copy the selected text to the Clipboard.
		/// </summary>
		public void Copy()
		{
			// Copy and Cut do nothing while a PasswordChar is set, so masked text never reaches
			// the Clipboard.
			if (PasswordChar == '\0')
			{
				int selectionLength = Math.Abs(SelectionLength);
				if (selectionLength > 0)
				{
					int selectionStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					string str = Text.Substring(selectionStart, selectionLength);
					Clipboard.SetDataObject(str);
				}
			}
		}

		/// <summary>
		/// Move the selected text to the Clipboard.
		/// </summary>
		public void Cut()
		{
			if (PasswordChar == '\0')
			{
				int selectionLength = Math.Abs(SelectionLength);
				if (selectionLength > 0)
				{
					Copy();
					Delete();
				}
			}
		}

		/// <summary>
		/// Returns null for null or empty input. Lower and Upper convert the whole string. Numeric
		/// returns null as soon as any character fails char.IsNumber, which callers treat as
		/// "insert nothing".
		/// </summary>
		private string ApplyCharacterCasing(string str)
		{
			if (string.IsNullOrEmpty(str))
				return null;

			switch (CharacterCasing)
			{
				case UITextBoxCharacterCasing.Normal:
					break;
				case UITextBoxCharacterCasing.Lower:
					return str.ToLower();
				case UITextBoxCharacterCasing.Upper:
					return str.ToUpper();
				case UITextBoxCharacterCasing.Numeric:
					foreach (char c in str)
						if (!char.IsNumber(c))
							return null;
					break;
			}
			return str;
		}

		/// <summary>
		/// Returns the x shift that the alignment applies to text narrower than the box: the full
		/// slack for right alignment, half of it for centre, and 0 otherwise.
		/// </summary>
		private int OddAlignOffset(int alignOffset)
		{
			switch (TextAlignment)
			{
				case Renvaren.Drawing.Alignment.TopRight:
				case Renvaren.Drawing.Alignment.MiddleRight:
				case Renvaren.Drawing.Alignment.BottomRight:
					return alignOffset;
				case Renvaren.Drawing.Alignment.TopCenter:
				case Renvaren.Drawing.Alignment.MiddleCenter:
				case Renvaren.Drawing.Alignment.BottomCenter:
					return alignOffset / 2;
			}
			return 0;
		}

		/// <summary>
		/// Maps a point to the nearest caret position: a character is chosen when the point lies
		/// left of its horizontal midpoint. While dragging a selection, a point outside the content
		/// steps the selection end by one character (or one line) per move, so the box creeps while
		/// the finger stays outside.
		/// </summary>
		private int GetCharIndexFromPoint(int x, int y, bool selecting)
		{
			string text = DisplayText;
			// Over the default text every tap maps to index 0.
			if (IsDefaultText(text))
				return 0;

			Rectangle rect = ContentRectangle;
			if (!rect.IsEmpty)
			{
				if (!Multiline)
				{
					// returns the index of the text char which is closer to the mouse location
					int charStart = SelectionStart + SelectionLength;
					if (x < rect.Left)
					{
						if (!selecting) return 0;
						return charStart - 1;
					}
					if (x > rect.Right)
					{
						if (!selecting) return text.Length;
						return charStart + 1;
					}

					x += ScrollPosition.X;
					float cPos = 0;
					using (UIGraphics gr = CreateGraphicsEx())
					{
						System.Drawing.Size tSize = DrawTextHelper.MeasureString(gr.Graphics, text, this.Font);
						if (tSize.Width > rect.Width)
							tSize.Width = rect.Width;
						// Removes the right or centre alignment shift so x is measured from the
						// text's own left edge.
						x -= OddAlignOffset(rect.Width - tSize.Width);
						for (int i = 0; i < text.Length; i++)
						{
							tSize = DrawTextHelper.MeasureString(gr.Graphics, text[i].ToString(), this.Font);
							if (x <= rect.X + cPos + tSize.Width / 2)
								return i;
							cPos += tSize.Width;
						}
						return text.Length;
					}
				}
				else
				{
					using (UIGraphics gr = CreateGraphicsEx())
					{
						Rectangle clipRect = rect;
						Font font = this.Font;
						bool checkGraphicsBounds = false;
						DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gr.Graphics, text, font,
							WordWrap ? clipRect.Width : int.MaxValue, checkGraphicsBounds);
						int count = lines.Lines.Length;
						// calculate index of the cut off line
						int lineIndex = (y - rect.Y + ScrollPosition.Y) / lines.LineHeight;
						if (y < rect.Top)
						{
							// A tap above or below the content maps to the first or last fully
							// scrolled line instead.
							if (!selecting) lineIndex = ScrollPosition.Y / lines.LineHeight;
							else lineIndex--;
						}
						if (y > rect.Bottom)
						{
							if (!selecting) lineIndex = (ScrollPosition.Y + rect.Height) / lines.LineHeight;
							else lineIndex++;
						}
						if (lineIndex < 0) lineIndex = 0;
						else if (lineIndex >= count) lineIndex = count - 1;
						// calculate index of the cut off char
						DrawTextHelper.DrawLineData line = lines.Lines[lineIndex];
						// An empty final line (text ending in a break) maps to the end of the
						// text.
						if (lineIndex == count - 1 && line.Length == 0) return text.Length;

						x += ScrollPosition.X;
						int lineWidth = line.Width;
						if (lineWidth > rect.Width) lineWidth = rect.Width;
						x -= OddAlignOffset(rect.Width - lineWidth);
						float cPos = 0;
						string lineText = text.Substring(line.Index, line.Length);
						for (int i = 0; i < lineText.Length; i++)
						{
							System.Drawing.Size s = DrawTextHelper.MeasureString(gr.Graphics, lineText[i].ToString(), font);
							if (x <= rect.X + cPos + s.Width / 2)
								return line.Index + i;
							cPos += s.Width;
						}
						return line.Index + line.Length;
					}
				}
			}
			return 0;
		}

		private void ShowCaret()
		{
			m_caretVisible = true;
			m_showCaret = true;
			m_caretTimer.Enabled = true;
		}

		private void HideCaret()
		{
			if (m_caretTimer != null)
				m_caretTimer.Enabled = false;
			m_caretVisible = false;
			m_showCaret = false;
		}

		public void ScrollToCaret()
		{
			Rectangle rect = ContentRectangle;
			if (rect.IsEmpty)
				return;
			using (UIGraphics gr = CreateGraphicsEx())
			{
				Size size = rect.Size;

				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);				
				if (isDefaultText)
					text = DefaultText;
				Font font = isDefaultText ? DefaultTextFont : this.Font;
				// Over the default text the caret is kept at its start.
				int selectionStart = isDefaultText ? 0 : this.SelectionStart + this.SelectionLength;
				ScrollToCaret(gr.Graphics, text, font, selectionStart, size);
			}
		}
		/// <summary>
		/// Adjusts ScrollPosition so the caret at selectionEnd is inside a box of the given size.
		/// The position is assigned only if it changed.
		/// </summary>
		private void ScrollToCaret(Graphics gr, string text, Font font, int selectionEnd, Size size)
		{
			Point p = this.ScrollPosition;
			if (Multiline)
			{
				bool checkGraphicsBounds = false;
				DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gr, text, font, WordWrap ? size.Width : int.MaxValue, checkGraphicsBounds);
				int nLines = lines.Lines.Length;
				int linePos = 0;
				for (int i = 0; i < nLines; i++)
				{
					DrawTextHelper.DrawLineData line = lines.Lines[i];
					int selEnd = selectionEnd - line.Index;
					bool nextLine = false;
					if (selEnd < 0 && i - 1 >= 0 && lines.Lines[i - 1].Wrap)
					{
						line = lines.Lines[i - 1];
						selEnd = selectionEnd - line.Index;
						nextLine = true;
					}
					if (selEnd < line.Length || (!line.Wrap && selEnd == line.Length) || nextLine)
					{
						// With word wrap nothing runs past the width, so horizontal scroll is
						// reset to 0.
						if (WordWrap)
						{
							p.X = 0;
							break;
						}
						string lineText = text.Substring(line.Index, selEnd);
                        System.Drawing.Size s = DrawTextHelper.MeasureString(gr, lineText, font);
						int caretX = s.Width;
						int dX = caretX - p.X;
						// Scrolls just enough to bring the caret to the right edge or the left
						// edge; a caret already in view leaves X unchanged.
						if (dX > size.Width)
						{
							p.X += dX - size.Width;
						}
						else if (dX < 0)
						{
							p.X += dX;
						}
						break;
					}
					if (i < nLines - 1)
						linePos += lines.LineHeight;
				}
				int dY = linePos - p.Y;
				// Vertical rules in order: text shorter than the box is not scrolled; a caret
				// below the view is brought to the bottom; a caret above the view is brought to
				// the top; otherwise scroll is pulled back if the text got shorter and left blank
				// space at the bottom.
				if (lines.Height < size.Height)
					p.Y = 0;
				else if (dY + lines.LineHeight > size.Height)
					p.Y += dY + lines.LineHeight - size.Height;
				else if (dY < 0)
					p.Y += dY;
				else if ((lines.Height - size.Height < p.Y) && (0 < p.Y))
					p.Y += lines.Height-size.Height - p.Y;
			}
			else
			{
				System.Drawing.Size s = DrawTextHelper.MeasureString(gr, text, font);
				// First pulls the scroll back when the text no longer fills the width, e.g. after
				// deletions, and never below 0; then makes the caret visible.
				int widthRest = s.Width - p.X;
				if (widthRest < size.Width)
					p.X -= size.Width - widthRest;
				if (p.X < 0)
					p.X = 0;

				string textUpToCaret = text.Substring(0, selectionEnd);
				int caretX = DrawTextHelper.MeasureString(gr, textUpToCaret, font).Width;
				int dX = caretX - p.X;
					if (dX > size.Width)
					{
						p.X += dX - size.Width;
					}
					else if (dX < 0) 
					{
						p.X += dX;
					}
			}
			if (p != ScrollPosition)
				this.ScrollPosition = p;
		}

		/// <summary>
		/// Moves the caret for Up, Down, Home and End on wrapped lines, keeping the column where
		/// possible. Shift extends from the anchor SelectionStart. Returns false without moving
		/// when the content area is empty or the default text is showing.
		/// </summary>
		private bool HandleMultilineKey(Keys key, bool shift)
		{
			Rectangle rect = ContentRectangle;
			if (rect.IsEmpty)
				return false;
			using (UIGraphics gr = CreateGraphicsEx())
			{
				Rectangle clipRect = rect;
				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);
				if (isDefaultText)
					return false;
				Font font = this.Font;
				int selectionEnd = SelectionStart + SelectionLength;

				bool checkGraphicsBounds = false;
				DrawTextHelper.WrapTextData lines = DrawTextHelper.WrapText(gr.Graphics, text, font,
					WordWrap ? clipRect.Width : int.MaxValue, checkGraphicsBounds);
				int count = lines.Lines.Length;
				int selectionPos = 0;
				int selectionLinePos = 0;
				for (; selectionLinePos < count; selectionLinePos++)
				{
					DrawTextHelper.DrawLineData line = lines.Lines[selectionLinePos];
					selectionPos = selectionEnd - line.Index;
					// The same rule as for drawing: a caret at the end of a wrapped line counts as
					// being on the next line.
					if (selectionPos < line.Length || (!line.Wrap && selectionPos == line.Length))
						break;
				}
				if (key == Keys.Up) selectionLinePos--;
				else if (key == Keys.Down) selectionLinePos++;
				// Up on the first line or Down on the last leaves the line index out of range, so
				// the caret keeps its position.
				if (selectionLinePos >= 0 && selectionLinePos < count)
				{
					DrawTextHelper.DrawLineData line = lines.Lines[selectionLinePos];
					if (key == Keys.Home) selectionPos = 0;
					else if (key == Keys.End) selectionPos = line.Length - (line.Wrap ? 1 : 0);
					else if (key == Keys.Down && selectionLinePos == count - 1 && line.Length == 0)
						selectionPos = text.Length - line.Index;
					else if (selectionPos > line.Length) selectionPos = line.Length;
					selectionEnd = line.Index + selectionPos;
				}
				if (shift)
					Select(SelectionStart, selectionEnd - SelectionStart);
				else
					Select(selectionEnd, 0);
			}
			return true;
		}
		#endregion
	}
}
