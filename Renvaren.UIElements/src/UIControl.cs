using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Renvaren.Drawing;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Describe a base class to provide a common interface for different controls.
	/// </summary>
	/// <remarks>Description in inherited controls.</remarks>	
	public class UIControl : UIElement, IBindableElement
	{
		///<summary>Contain the displayed text. 
		///Clear this value to update DateTime and numeric values when the data-source changes.
		///This variable should not be use outside this class for other puropses.
		///</summary>
		internal string m_displayText;

		/// <summary>
		/// Constructor of UIControl class.
		/// </summary>
		public UIControl()
			: this(null, null)
		{
		}

		private string m_text = string.Empty;
		internal Alignment m_textAlignment = Alignment.MiddleLeft;

		internal UIControl(UIStyle style, string name)
			: base(style, name)
		{
		}

		/// <summary>
		/// Templates and bindings are disposed only on an explicit dispose. The references are
		/// dropped in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TemplateList list = Templates;
				if (m_elementBindings != null)
				{
					m_elementBindings.CollectionChanged -= new CollectionChangeEventHandler(OnElementBindingsCollectionChanged);
					m_elementBindings.Dispose();
				}
				if (list != null)
				{
					list.Dispose();
				}
			}
			m_elementBindings = null;
			m_dataContext = null;
			m_bindingContext = null;
			base.Dispose(disposing);
		}

		internal virtual TemplateList Templates
		{
			get { return null; }
		}

		/// <summary>
		/// Gets or sets the text associated with this control. 
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		virtual public string Text
		{
			set
			{
				// Both null or the same ordinal text is a no-op, so no TextChanged event fires and
				// no relayout happens. Null and empty are still treated as different.
				if (m_text == null && value == null)
					return;
				if (m_text != null && value != null && string.Compare(m_text, value) == 0)
					return;
				// The cached display text is cleared before the change is announced, so handlers
				// and the repaint rebuild it from the new text.
				m_displayText = null;
				m_text = value;
				SetAutoSizeInvalid();
				OnTextChanged(EventArgs.Empty);
				Invalidate();
			}
			get { return m_text; }
		}
		/// <summary>
		/// Occurs when the Text property value changes.
		/// </summary>
		public event EventHandler TextChanged;
		/// <summary>
		/// Raises the TextChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnTextChanged(EventArgs e)
		{
			if (TextChanged != null) TextChanged(this, e);
		}

		static private Brush m_defaultForeBrush = null;
		/// <summary>
		/// Gets the default foreground color used by this UIControl when it is inactive.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public static Brush DefaultForeBrush
		{
			get
			{
				if (m_defaultForeBrush == null)
					m_defaultForeBrush = new SolidBrush(UIThemeManager.CurrentTheme.DefaultColors.Text);
				return m_defaultForeBrush;
			}
		}
		static private Font m_defaultFont = null;
		/// <summary>
		/// Gets the default font used by this UIControl when it is inactive.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public static Font DefaultFont
		{
			get
			{
				if (m_defaultFont == null)
					m_defaultFont = Fonts.Default.Control;
				return m_defaultFont;
			}
		}

		internal bool HasOwnForeColor
		{
			get
			{
				UIText text = m_baseAppearance.m_text;
				// An alpha of zero marks "no own colour", which is how Transparent is stored when
				// the colour is cleared.
				return (text != null && text.ForeColor.A != 0);
			}
		}

		internal bool HasOwnFont
		{
			get
			{
				UIText text = m_baseAppearance.m_text;
				// Reference comparison against the shared default font; an equal but separate Font
				// instance still counts as its own.
				return (text != null && text.Font != null && !(text.Font == m_defaultFont));
			}
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public Color ForeColor
		{
			set
			{
				// Color.Empty is not stored. It becomes the style's colour when the appearance is
				// already cloned, and Transparent otherwise, which the getter then treats as
				// inheriting from the parent or container.
				if (value.IsEmpty)
				{
					if (IsAppearanceCloned && StyleText != null)
						value = StyleText.ForeColor;
					else
						value = Color.Transparent;
				}

				if (m_baseAppearance.m_text.ForeColor != value)
				{
					ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					GetClonedText(m_baseAppearance, ElementState.Normal).ForeColor = value;
					OnForeColorChanged();
					Invalidate();
				}
			}
			get
			{
				// A transparent colour means the colour is inherited. When there is neither a
				// parent nor a container, the transparent value itself is returned.
				if (m_baseAppearance.m_text.TransparentForeColor)
				{
					if (Parent != null)
						return Parent.ForeColor;
					else if (ElementContainer != null)
						return ElementContainer.ForeColor;
				}
				return m_baseAppearance.m_text.ForeColor;
			}
		}

		/// <summary>
		/// Called when ForeColor property is changed
		/// </summary>
		protected virtual void OnForeColorChanged()
		{
		}

		/// <summary>
		/// Indicates whether the foreground color property should be serialized. Used only in Component Designer.
		/// </summary>
		/// <returns>True if the property should be serialized; otherwise, false.</returns>
		protected internal virtual bool ShouldSerializeForeColor()
		{
			if (IsAppearanceCloned)
			{
				UIText defText = StyleText;
				return (((defText != null) ? defText.ForeColor : Color.Transparent) != m_baseAppearance.m_text.ForeColor);
			}
			return false;
		}

		/// <summary>
		/// Resets the foreground color.
		/// </summary>
		public virtual void ResetForeColor()
		{
			if (IsAppearanceCloned)
			{
				UIText defText = StyleText;
				ForeColor = ((defText != null) ? defText.ForeColor : Color.Transparent);
			}
		}

		/// <summary>
		/// Gets or sets the foreground shadow color.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public Color ForeShadow
		{
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (m_baseAppearance.m_text.ForeShadow != value)
				{
					ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					GetClonedText(m_baseAppearance, ElementState.Normal).ForeShadow = value;
					OnForeColorChanged();
					Invalidate();
				}
			}
			get
			{
				return m_baseAppearance.m_text.ForeShadow;
			}
		}

		/// <summary>
		/// Indicates whether the foreground shadow color property should be serialized. Used only in Component Designer.
		/// </summary>
		/// <returns>True if the property should be serialized; otherwise, false.</returns>
		protected virtual bool ShouldSerializeForeShadow()
		{
			if (IsAppearanceCloned)
			{
				UIText defText = StyleText;
				return (((defText != null) ? defText.ForeShadow : Color.Transparent) != m_baseAppearance.m_text.ForeShadow);
			}
			return false;
		}

		/// <summary>
		/// Resets the foreground shadow color.
		/// </summary>
		public virtual void ResetForeShadow()
		{
			if (IsAppearanceCloned)
			{
				UIText defText = StyleText;
				ForeShadow = ((defText != null) ? defText.ForeShadow : Color.Transparent);
			}
		}
		
		/// <summary>
		/// Gets or sets the font of the text displayed by the control.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		virtual public Font Font
		{
			get
			{
				Font font = null;
				// This returns the static field without the lazy load. It can be null if
				// DefaultFont has never been read.
				if (m_baseAppearance.m_text == null)
					return m_defaultFont;
				font = m_baseAppearance.m_text.Font;
				if (font == null)
				{
					// An inherited parent font returns early and copies the parent's cached
					// height. That height has no matching m_fontHeightLast, so FontHeight later
					// trusts it as long as it is non-zero.
					if (Parent != null)
					{
						font = Parent.Font;
						m_fontHeight = Parent.FontHeight;
						return font;
					}
					else if (ElementContainer != null)
						font = ElementContainer.Font;
					if (font == null)
						font = DefaultFont;
				}
				// The cached height is thrown away when the font it was measured for has been
				// collected or differs from the font now in use. This means a font inherited from
				// the container forces a new measurement after it changes.
				if (m_fontHeight != 0 && (m_fontHeightLast == null || !m_fontHeightLast.IsAlive || m_fontHeightLast.Target != font))
					m_fontHeight = 0;

				return font;
			}
			set
			{
				// Draw objects are reset even when the font turns out to be equal, so setting the
				// same font still refreshes cached brushes and fonts.
				ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
				if (!EqualFonts(m_baseAppearance.m_text.Font, value))
				{
					GetClonedText(m_baseAppearance, ElementState.Normal).Font = value;
					m_fontHeight = 0;
					m_fontHeightLast = null;
					OnFontChanged(this, value);
					Invalidate();
				}
			}
		}

		internal static bool EqualFonts(Font a, Font b)
		{
			if ((a == null && b == null) || a == b)
				return true;
			if (a != null && b != null && a.Equals(b))
				return true;
			return false;
		}

		protected internal virtual void OnFontChanged(UIElement fontOwner, Font font)
		{
			SetAutoSizeInvalid();
		}

		protected internal virtual bool ShouldSerializeFont()
		{
			return (IsAppearanceCloned && m_baseAppearance.m_text.Font != null);
		}

		public virtual void ResetFont()
		{
			Font = null;
			m_fontHeight = 0;
			m_fontHeightLast = null;
		}

		public void UseParentsTextAppearance()
		{
			if (!CloneElementStyle(m_baseAppearance))
				ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			UIAppearance.ResetText(m_baseAppearance);
			UIAppearance.ResetText(m_baseAppearance.Disabled);
			UIAppearance.ResetText(m_baseAppearance.Focused);
			UIAppearance.ResetText(m_baseAppearance.Pressed);
			if (Parent != null)
				TextAlignment = Parent.TextAlignment;
		}

		/// <summary>
		/// Foreground color.
		/// </summary>
		protected internal Color DrawForeColor
		{
			get
			{
				return ActualDrawObjects.ForeColor;
			}
		}

		/// <summary>
		/// Used for drawing text.
		/// </summary>
		protected internal SolidBrush DrawForeBrush
		{
			get
			{
				return ActualDrawObjects.ForeBrush;
			}
		}

		/// <summary>
		/// Font for text.
		/// </summary>
		protected internal Font DrawFont
		{
			get
			{
				return ActualDrawObjects.Font;
			}
		}

		/// <summary>
		/// Gets or sets the text alignment.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public virtual Alignment TextAlignment
		{
			set
			{
				if (m_textAlignment != value)
				{
					m_textAlignment = value;
					// While a style is being initialised or applied, the repaint is left to that
					// process.
					if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying))
						Invalidate();
				}
			}
			get { return m_textAlignment; }
		}

		protected bool ShouldSerializeTextAlignment()
		{
			return m_baseAppearance.Style != null && m_baseAppearance.Style.m_textAlignment != TextAlignment;
		}

		public void ResetTextAlignment()
		{
			TextAlignment = Style.m_textAlignment;
		}

		int m_fontHeight;
		System.WeakReference m_fontHeightLast; //Font of calculated height
		/// <summary>
		/// Gets the standard height of the font used by this control. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FontHeight
		{
			get
			{
				if (m_fontHeight == 0)
				{
					Font font;
					// A height given by the text style is used first. Only a result of zero or
					// less falls back to measuring, and "Q" stands in for a full-height glyph.
					if ((m_fontHeight = m_baseAppearance.m_text.FontHeight(ElementContainer)) > 0)
					{
						m_fontHeightLast = new System.WeakReference(m_baseAppearance.m_text.Font);
					}
					else
					{
						font = Font;
						if (font == null)
							font = DefaultFont;
						m_fontHeightLast = new System.WeakReference(font);
						m_fontHeight = MeasureString("Q", font).Height;
					}
				}
				return m_fontHeight;

			}
		}

		/// <summary>
		/// Returns size of string when it is drawn using draw method(not counted last space).
		/// </summary>
		/// <param name="str">String for measurement.</param>
		/// <returns></returns>
		public Size MeasureString(string str)
		{
			Font font = Font;
			return MeasureString(str, font != null ? font : DefaultFont);
		}
		private Size MeasureString(string str, Font font)
		{
			Controls.UIElementControl container = ElementContainer;
			if (container == null)
			{
				UIElement element = Parent;
				while (container == null && element != null)
				{
					container = element.ElementContainer;
					element = element.Parent;
				}
			}
			if (container != null && !container.IsDisposed)
			{
				using (Graphics g = container.CreateGraphics())
				{
					return GraphicsEx.MeasureString(g, str, font, false);
				}
			}
			else
			{
				using (ScreenGraphics g = new ScreenGraphics())
				{
					if (g != null && g.Graphics != null)
						return GraphicsEx.MeasureString(g.Graphics, str, font, false);
				}
				return Size.Empty;
			}
		}

		/// <summary>
		/// Returns size of string when it is drawn using draw method(not counted last space).
		/// </summary>
		/// <param name="gr">object used to drawing string</param>
		/// <param name="str">text which will be measured</param>
		/// <param name="maxWidth">maximum width for the string</param>
		/// <returns>size of the measured string</returns>
		public Size MeasureString(Graphics gr, string str, int maxWidth)
		{
			Font font = Font;
			return GraphicsEx.MeasureString(gr, str, font != null ? font : DefaultFont, maxWidth);
		}

		/// <summary>
		/// Returns size of string when it is drawn using draw method(not counted last space).
		/// </summary>
		/// <param name="str">String for measurement.</param>
		/// <returns></returns>
		public Size MeasureString(Graphics gr, string str)
		{
			Font font = Font;
			return GraphicsEx.MeasureString(gr, str, font != null ? font : DefaultFont, false);
		}

		/// <summary>
		/// Draw string using control fonts and style properties.
		/// </summary>
		/// <param name="gx">Drawng surface.</param>
		/// <param name="txt">String for drawing.</param>
		/// <param name="rect">Cliping request.</param>
		/// <param name="foreBrush">Brush used for foreground - used for color changes.</param>
		protected void DrawString(Graphics gx, string txt, Rectangle rect, Brush foreBrush)
		{
			ActualDrawObjects.DrawString(this, gx, txt, rect, foreBrush, m_textAlignment);
		}

		/// <summary>
		/// Draw string using control fonts and style properties.
		/// </summary>
		/// <param name="gx">Drawng surface.</param>
		/// <param name="txt">String for drawing.</param>
		/// <param name="rect">Cliping request.</param>
		/// <param name="drawOptions">Custom draw options used to draw text.</param>
		protected void DrawString(Graphics gx, string txt, Rectangle rect, DrawStringOptions drawOptions)
		{
			ActualDrawObjects.DrawString(this, gx, txt, rect, m_textAlignment, drawOptions);
		}

		/// <summary>
		/// Draw string using control fonts and style properties.
		/// </summary>
		/// <param name="gx">Drawng surface.</param>
		/// <param name="txt">String for drawing.</param>
		/// <param name="rect">Cliping request.</param>
		protected void DrawString(Graphics gx, string txt, Rectangle rect)
		{
			ActualDrawObjects.DrawString(this, gx, txt, rect, m_textAlignment, 0);
		}

		protected SolidBrush ForeBrush
		{
			get
			{
				return ActualDrawObjects.ForeBrush;
			}
		}

		/// <summary>
		/// Cloning the style replaces the appearances, so a passed-in appearance taken before
		/// cloning is re-fetched for the state. A new UIText is created only when the state has
		/// none, and it is hooked for change notifications.
		/// </summary>
		internal UIText GetClonedText(UIAppearance a, ElementState state)
		{
			if (!HasFlags(ElementInternalFlags.AppearanceCloned))
			{
				CloneElementStyle(m_baseAppearance);
				a = m_baseAppearance.ValidAppearance(state);
			}
			else if (a == null)
			{
				a = m_baseAppearance.ValidAppearance(state);
			}
			if (a.m_text != null)
				return a.m_text;
			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			a.m_text = new UIText();
			a.m_text.PropertyChanged += OnForegroundChanged;
			return a.m_text;
		}

		internal void SetClonedText(ElementState state, UIText newTxt)
		{
			CloneElementStyle(m_baseAppearance);
			UIAppearance a = m_baseAppearance.ValidAppearance(state);
			a.m_text = newTxt;
			// The handler is attached only once, so the same text shared or re-set across states
			// does not repaint twice per change.
			if (!newTxt.HasPropertyChangedEvent)
				newTxt.PropertyChanged += OnForegroundChanged;
			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			Invalidate();
		}

		/// <summary>
		/// It does nothing until the appearance is cloned. With a style, the state's text is copied
		/// back from the style; without a style, or when the style lacks that state, the text is
		/// cleared.
		/// </summary>
		internal void ResetText(ElementState state)
		{
			if (HasFlags(ElementInternalFlags.AppearanceCloned))
			{
				ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
				UIAppearance a = m_baseAppearance.Appearance(state);
				if (m_baseAppearance.Style != null)
				{
					UIAppearance defAppe = m_baseAppearance.Style.UIBaseAppearance.Appearance(state);
					if (defAppe != null)
					{
						UIAppearance.CopyText(ref a, defAppe);
						return;
					}
				}
				UIAppearance.ResetText(a);
			}
		}

		protected virtual void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			Invalidate();
		}

		/// <summary>
		/// Gets or sets foreground color, which is used when control is focused.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color FocusedForeColor
		{
			get
			{
				UIText txt = UIAppearance.GetText(m_baseAppearance.Focused);
				if (txt == null)
					return ForeColor;
				return txt.ForeColor;
			}
			// The comparison goes through the getter, so a value equal to the inherited normal
			// colour does not clone a focused text.
			set
			{
				if (FocusedForeColor != value)
				{
					FocusedText.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets text properties, which are used when control is focused.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public UIText FocusedText
		{
			get
			{
				return GetClonedText(m_baseAppearance.Focused, ElementState.Focused);
			}
			set
			{
				SetClonedText(ElementState.Focused, value);
			}
		}

		protected virtual bool ShouldSerializeFocusedText()
		{
			return m_baseAppearance.TextChanged(ElementState.Focused);
		}

		public void ResetFocusedText()
		{
			ResetText(ElementState.Focused);
		}

		/// <summary>
		/// Gets or sets text properties, which are used when control is disabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public UIText DisabledText
		{
			get
			{
				return GetClonedText(m_baseAppearance.Disabled, ElementState.Disabled);
			}
			set
			{
				SetClonedText(ElementState.Disabled, value);
			}
		}

		protected virtual bool ShouldSerializeDisabledText()
		{
			return m_baseAppearance.TextChanged(ElementState.Disabled);
		}

		public void ResetDisabledText()
		{
			ResetText(ElementState.Disabled);
		}

		/// <summary>
		/// Gets or sets foreground color, which is used when control is disabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color DisabledForeColor
		{
			get
			{
				UIText txt = UIAppearance.GetText(m_baseAppearance.Disabled);
				if (txt == null)
					return ForeColor;
				return txt.ForeColor;
			}
			set
			{
				if (DisabledForeColor != value)
				{
					DisabledText.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// Apply style to element.
		/// </summary>
		protected internal override void OnApplyStyle(UIStyle style)
		{
			TextAlignment = style.m_textAlignment;
			base.OnApplyStyle(style);
		}

		#region Data binding

		object m_dataContext;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object DataContext
		{
			get
			{
				if (m_dataContext != null)
					return m_dataContext;
				if (Parent != null)
					return Parent.GetDataContext();
				return null;
			}
			set
			{
				SetDataContext(value, false);
			}
		}

		protected virtual bool ShouldSerializeDataContext()
		{
			return m_dataContext != null;
		}

		public virtual void ResetDataContext()
		{
			DataContext = null;
		}

		protected virtual object GetDataContext()
		{
			return DataContext;
		}

		private void SetDataContext(object value, bool force)
		{
			if (m_dataContext != value || force)
			{
				m_dataContext = value;
				SetAutoSizeInvalid();
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				if (BindingContext != null)
				{
					OnDataContextChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		ElementBindingsCollection m_elementBindings;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ElementBindingsCollection DataBindings
		{
			get
			{
				if (m_elementBindings == null)
				{
					m_elementBindings = new ElementBindingsCollection(this);
					m_elementBindings.CollectionChanged += new CollectionChangeEventHandler(OnElementBindingsCollectionChanged);
				}
				return m_elementBindings;
			}
		}

		protected virtual bool ShouldSerializeDataBindings()
		{
			return m_elementBindings != null && m_elementBindings.Count > 0;
		}


		BindingContext m_bindingContext;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual BindingContext BindingContext
		{
			get
			{
				if (m_bindingContext != null)
					return m_bindingContext;

				if (Parent != null)
				{
					// A template inside a non-template parent gets its own binding context, so its
					// bindings stay apart from the host's. Any other child shares its parent's
					// context.
					if (Parent.IsTemplate || !IsTemplate)
					{
						return Parent.BindingContext;
					}
					else if (m_bindingContext == null)
					{
						BindingContext bindingContext = new BindingContext();
						// Assigning through the property raises OnBindingContextChanged once.
						// Later reads then return the stored context from the first check.
						BindingContext = bindingContext;
					}
				}
				// Templates never fall back to the container's binding context.
				if(!IsTemplate && ElementContainer != null)
					return ElementContainer.BindingContext;
				return m_bindingContext;
			}
			set
			{
				if (m_bindingContext != value)
				{
					m_bindingContext = value;
					OnBindingContextChanged(EventArgs.Empty);
				}
			}
		}

		protected internal virtual Rectangle GetElementArea(UIElement element)
		{
			Rectangle rect = ContentRectangle;
			rect.Location = Point.Empty;
			return rect;
		}

		/// <summary>
		/// Called when data context is changed, invalidate control 
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnDataContextChanged(EventArgs e)
		{
			m_displayText = null;
			UpdateBindings();
			// Only children whose DataContext equals the new value are notified. A child with its
			// own context keeps it and is left alone.
			if (this is UIPanel)
			{
				object value = DataContext;
				UIPanel panel = (UIPanel)this;
				UIElementCollection col = panel.Children;
				if (col != null)
				{
					for (int i = 0; i < col.Count; i++)
					{
						// Children that are not UIControl, or are null, are skipped.
						UIControl child = col[i] as UIControl;
						if (child != null && child.DataContext == value)
							child.OnDataContextChanged(e);
					}
				}
			}
		}

		/// <summary>
		/// Occures when control changes BindingContext.
		/// </summary>
		public event EventHandler BindingContextChanged;
		/// <summary>
		/// Called when BindingContext is changed.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected internal virtual void OnBindingContextChanged(EventArgs e)
		{
			// This is a re-entrancy guard. SetDataContext and the child notifications can lead
			// back to this method on the same control, and the guard stops that loop. The flag is
			// cleared only at the end, so an exception in a handler leaves it set.
			if (m_bBindingContextChanging)
				return;
			m_bBindingContextChanging = true;
			// A data context set on this control is pushed again with force, so its bindings are
			// rebuilt against the new binding context even though the value itself is unchanged.
			if (m_dataContext != null)
			{
				SetDataContext(m_dataContext, true);
			}
			UpdateBindings();
			if (BindingContextChanged != null) BindingContextChanged(this, e);
			if (this is UIPanel)
			{
				UIPanel panel = (UIPanel)this;
				UIElementCollection col = panel.Children;
				if (col != null)
				{
					for (int i = 0; i < col.Count; i++)
					{
						UIControl child = col[i] as UIControl;
						if (child != null)
							child.OnParentBindingContextChanged(e);
					}
				}
			}
			m_bBindingContextChanging = false;
		}
		bool m_bBindingContextChanging = false;

		/// <summary>
		/// Called when parent binding context is changed, if bindingcontext is not set for this control.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected internal virtual void OnParentBindingContextChanged(EventArgs e)
		{
			if (m_bindingContext == null)
			{
				m_displayText = null;
				OnBindingContextChanged(e);
			}
		}

		private void OnElementBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			// Only newly added bindings are bound straight away, and only when a data context is
			// already present. Removals are left alone here.
			object value = DataContext;
			if (value != null && e.Action == CollectionChangeAction.Add && e.Element is ElementBinding)
			{
				((ElementBinding)e.Element).BindTo(value);
			}
		}

		/// <summary>
		/// Children already placed in a container refresh their inherited binding context before
		/// the base handler runs.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if (ElementContainer != null)
				OnParentBindingContextChanged(e);
			base.OnParentChanged(e);
		}

		private void UpdateBindings()
		{
			if (m_elementBindings != null)
				m_elementBindings.UpdateDataBindings(DataContext);
		}

		#endregion

		#region validation
		/// <summary>
		/// Occrues when focus is changed, before the control losing focus 
		/// can be aborted using Cancel property.
		/// </summary>
		public event CancelEventHandler Validating;
		/// <summary>
		/// Occurs after the control is switched off focus.
		/// </summary>
		public event EventHandler Validated;
		protected internal override void OnLostFocus()
		{
			base.OnLostFocus();
			DoValidation();
		}
		internal bool m_fSkipValidation = false;
		internal bool DoValidation()
		{
			if (!m_fSkipValidation)
			{
				// The flag is raised before raising Validating so that focus moves caused by a
				// handler, or by the Focus call below, do not start a second validation of this
				// control.
				m_fSkipValidation = true;
				try
				{
					if (Validating != null)
					{
						CancelEventArgs e = new CancelEventArgs();
						Validating(this, e);
						if (e.Cancel)
						{
							// When validation is cancelled, the element that had just taken focus
							// is told to skip its own validation, since focus is about to be
							// pulled back here and it must not validate on losing it.
							UIControl c = ElementContainer != null ? ElementContainer.FocusedElement as UIControl : null;
							if (c != null)
								c.m_fSkipValidation = true;
							Focus();
							if (c != null)
								c.m_fSkipValidation = false;
							m_fSkipValidation = false;
							return false;
						}
					}
					// The flag is set again because a cancelling path above may have cleared it;
					// Validated handlers must not trigger validation on this control.
					m_fSkipValidation = true;
					if (Validated != null) Validated(this, EventArgs.Empty);
				}
				finally
				{
					m_fSkipValidation = false;
				}
			}
			return true;
		}
		#endregion

		protected internal override void OnLayoutResumed()
		{
			// Templates are fetched before the base call, and each non-null template then gets its
			// own layout resume.
			TemplateList templs = Templates;
			base.OnLayoutResumed();
			if (templs != null)
			{
				for (int i = 0; i < templs.List.Count; i++)
				{
					UIControl c = templs[i];
					if (c != null)
						c.OnLayoutResumed();
				}
			}
		}

		internal override void ResetChildrenDrawObject(DrawObjects.Flags flags)
		{
			TemplateList templs = Templates;
			if (templs != null)
			{
				templs.ResetDrawObjects(flags);
			}
		}

		/// <summary>
		/// Only the disabled text colour is seeded from the style; the normal and focused states
		/// keep whatever the appearance already holds. The alignment is reset here so a new style
		/// starts from MiddleLeft.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			UIAppearance.SetForeColor(ref p.Disabled, style.DefaultColors.DisabledText);
			m_textAlignment = Alignment.MiddleLeft;
		}

		internal override void AddAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
				UIText text;
				if ((text = appearance.m_text) != null && !text.HasPropertyChangedEvent)
					text.PropertyChanged += OnForegroundChanged;
			}
			base.AddAppearanceEvents(appearance);
		}

		internal override void RemoveAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
				UIText text;
				if ((text = appearance.m_text) != null && text.HasPropertyChangedEvent)
					text.PropertyChanged -= OnForegroundChanged;
			}
			base.RemoveAppearanceEvents(appearance);
		}

		/// <summary>
		/// Existing bindings and cached text are dropped before loading, so reading XML replaces
		/// them rather than adding duplicates.
		/// </summary>
		protected internal override void OnReadXml(UIReader reader)
		{
			m_displayText = null;
			if (m_elementBindings != null)
			{
				m_elementBindings.Clear();
			}
			base.OnReadXml(reader);
		}

		protected internal override bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			bool result = base.OnReadDescendantElement(reader, elementName);
			if (!result)
			{
				if (elementName == "Text")
				{
					string name = reader["Name"];
					// This relies on the states running contiguously from Normal to Disabled and
					// on txtNames being indexed by state. A name that matches none of them falls
					// through to a plain property set.
					for (ElementState i = ElementState.Normal; i <= ElementState.Disabled; i++)
					{
						if (name == UIStyle.txtNames[(int)i])
						{
							UIText txt = new UIText(reader);
							SetClonedText(i, txt);
							return true;
						}
					}
					return reader.SetProperty(this, name);
				}
				else if (elementName == "Binding")
				{
					ElementBinding elem = new ElementBinding(reader);
					DataBindings.Add(elem);
					return true;
				}
			}
			return result;
		}

		protected internal override void OnWriteXml(UIWriter writer)
		{
			base.OnWriteXml(writer);
			if (m_elementBindings != null && m_elementBindings.Count > 0)
			{
				writer.WriteCollection(m_elementBindings, null, "Binding", false);
			}
		}
	}
}
