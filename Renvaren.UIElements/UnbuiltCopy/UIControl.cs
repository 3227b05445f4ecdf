/*
 * Adds text, per-state foreground appearance, data binding and validation to UIElement. Text
 * colour, shadow and font live in UIText objects held by m_baseAppearance for each element state.
 * Every write goes through GetClonedText or SetClonedText, which clone the element style first,
 * and every change resets the cached draw objects and repaints. DataContext and BindingContext are
 * inherited from the parent or the element container when not set locally, and binding-context
 * changes are pushed down to the children of a UIPanel, which refreshes their bindings. Losing
 * focus runs Validating and then Validated, and the XML hooks read and write Text and Binding
 * child elements.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;
using System.ComponentModel;
using Renvaren.UIElements.Controls;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;


namespace Renvaren.UIElements
{
	/// <summary>
	/// Control-level element that owns the displayed string, its alignment and state-dependent text
	/// appearance, and takes part in data binding and focus validation.
	/// </summary>
	public class UIControl : UIElement, IBindableElement
	{
		// UIControl

		internal string m_displayText;

		private string m_text = string.Empty;
		/// <summary>
		/// Default alignment; SetDefaultAppearance resets it to MiddleLeft and OnApplyStyle
		/// overwrites it with the style's alignment.
		/// </summary>
		internal Alignment m_textAlignment = Alignment.MiddleLeft;

		/// <summary>
		/// Passes a null style and name to the internal constructor and then to the base.
		/// </summary>
		public UIControl()
			: this(null, null)
		{
		}

		internal UIControl(UIStyle style, string name)
			: base(style, name)
		{
		}

		/// <summary>
		/// Bindings are unhooked before they are disposed, so the collection cannot call
		/// OnElementBindingsCollectionChanged while it is torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Read once, because Templates is virtual and an override may build the list on
				// access.
				TemplateList templates = Templates;

				if (m_elementBindings != null)
				{
					m_elementBindings.CollectionChanged -= new CollectionChangeEventHandler(OnElementBindingsCollectionChanged);
					m_elementBindings.Dispose();
				}

				if (templates != null)
					templates.Dispose();
			}
			// These references are cleared whether or not disposing is true.
			m_elementBindings = null;
			m_dataContext = null;
			m_bindingContext = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns null here; overrides supply the template controls that Dispose, OnLayoutResumed
		/// and ResetChildrenDrawObject forward to.
		/// </summary>
		internal virtual TemplateList Templates
		{
			get
			{
				return null;
			}
		}

		[XmlAttribute()]
		public virtual string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				// Two nulls, or strings that String.Compare finds equal under the current culture,
				// count as unchanged and raise nothing. Otherwise the display cache is cleared,
				// auto size is marked invalid, TextChanged fires and the element repaints, in that
				// order.
				if (m_text == null && value == null)
					return;
				if (m_text != null && value != null && String.Compare(m_text, value) == 0)
					return;
				m_displayText = null;
				m_text = value;
				SetAutoSizeInvalid();
				OnTextChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		#region TextChanged Event

		/// <summary>
		/// The add and remove accessors are Synchronized, so subscribing locks on this instance.
		/// </summary>
		private EventHandler _TextChanged = null;
		public event EventHandler TextChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _TextChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _TextChanged -= value; }
		}
		/// <summary>
		/// Raises TextChanged directly from the backing field; a null field means no subscribers.
		/// </summary>
		protected virtual void OnTextChanged(EventArgs e)
		{
			if (_TextChanged != null)
				_TextChanged(this, e);
		}
		#endregion TextChanged Event
		// font
		private int m_fontHeight = 0;
		/// <summary>
		/// Weak reference to the font that m_fontHeight was measured with, so the Font getter can
		/// tell when the resolved font has changed without keeping that font alive.
		/// </summary>
		private WeakReference m_fontHeightLast = null;
		/// <summary>
		/// Shared by every control and created on first access from the current theme's text
		/// colour; nothing in this class replaces it afterwards.
		/// </summary>
		private static Brush m_defaultForeBrush = null;
		private static Font m_defaultFont = null;

		[XmlIgnore()]
		public static Brush DefaultForeBrush
		{
			get
			{
				if (m_defaultForeBrush == null)
					m_defaultForeBrush = new SolidBrush(UIThemeManager.CurrentTheme.DefaultColors.Text);
				return m_defaultForeBrush;
			}
		}

		[XmlIgnore()]
		public static Font DefaultFont
		{
			get
			{
				if (m_defaultFont == null)
					m_defaultFont = Fonts.Default.Control;
				return m_defaultFont;
			}
		}

		/// <summary>
		/// A UIText whose colour has alpha 0 counts as having no own colour, because transparency
		/// means inherit.
		/// </summary>
		internal bool HasOwnForeColor
		{
			get
			{
				UIText txt = m_baseAppearance.m_text;
				return (txt != null) ? !(txt.ForeColor.A == 0) : false;
			}
		}

		/// <summary>
		/// True only when the Normal text names a font other than the shared default.
		/// </summary>
		internal bool HasOwnFont
		{
			get
			{
				UIText txt = m_baseAppearance.m_text;
				return (txt != null) ? (txt.Font != null && txt.Font != m_defaultFont) : false;
			}
		}

		[XmlIgnore()]
		public Color ForeColor
		{
			// With TransparentForeColor set, the colour is taken from the parent, else from the
			// element container, and only then from the element's own UIText.
			get
			{
				// user default control ForeColor
				if (m_baseAppearance.m_text.TransparentForeColor)
				{
					if (Parent != null)
						return Parent.ForeColor;
					if (ElementContainer != null)
						return ElementContainer.ForeColor;
				}
				return m_baseAppearance.m_text.ForeColor;
			}
			set
			{
				// An empty colour means go back to the default: the style's colour when the
				// appearance is already cloned, otherwise Transparent, which the getter treats as
				// inherit.
				if (value.IsEmpty)
				{
					if (IsAppearanceCloned && StyleText != null)
						value = StyleText.ForeColor;
					else
						value = Color.Transparent;
				}
				if (m_baseAppearance.m_text.ForeColor != value)
				{
					// Cached draw objects are dropped before the write so the next paint builds a
					// new brush.
					ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					// GetClonedText makes sure the Normal UIText belongs to this element before it
					// is changed.
					GetClonedText(m_baseAppearance, ElementState.Normal).ForeColor = value;
					OnForeColorChanged();
					Invalidate();
				}
			}
		}
		protected virtual void OnForeColorChanged()
		{
		}
		/// <summary>
		/// Serialize only when the cloned colour differs from the style's colour, or from
		/// Transparent when there is no style text.
		/// </summary>
		protected internal virtual bool ShouldSerializeForeColor()
		{
			if (IsAppearanceCloned)
			{
				UIText styleTxt = StyleText;
				Color foreColor = (styleTxt != null) ? styleTxt.ForeColor : Color.Transparent;
				return foreColor != m_baseAppearance.m_text.ForeColor;
			}
			return false;
		}

		/// <summary>
		/// Does nothing when the appearance is not cloned, because the colour then already comes
		/// from the style.
		/// </summary>
		public virtual void ResetForeColor()
		{
			if (IsAppearanceCloned)
			{
				UIText styleTxt = StyleText;
				ForeColor = (styleTxt != null) ? styleTxt.ForeColor : Color.Transparent;
			}
		}

		[XmlIgnore()]
		public Color ForeShadow
		{
			get
			{
				return m_baseAppearance.m_text.ForeShadow;
			}
			set
			{
				// Unlike ForeColor, an empty shadow always becomes Transparent, with no lookup in
				// the style.
				if (value.IsEmpty)
					value = Color.Transparent;
				if (m_baseAppearance.m_text.ForeShadow != value)
				{
					ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
					GetClonedText(m_baseAppearance, ElementState.Normal).ForeShadow = value;
					// Shadow changes use the same override hook as colour changes.
					OnForeColorChanged();
					Invalidate();
				}
			}
		}
		protected virtual bool ShouldSerializeForeShadow()
		{
			if (IsAppearanceCloned)
			{
				UIText styleTxt = StyleText;
				Color foreShadow = (styleTxt != null) ? styleTxt.ForeShadow : Color.Transparent;
				return foreShadow != m_baseAppearance.m_text.ForeShadow;
			}
			return false;
		}

		public virtual void ResetForeShadow()
		{
			if (IsAppearanceCloned)
			{
				UIText styleTxt = StyleText;
				ForeShadow = (styleTxt != null) ? styleTxt.ForeShadow : Color.Transparent;
			}
		}
		
		[XmlIgnore()]
		public virtual Font Font
		{
			// Resolution order: own UIText font, then the parent's font, then the container's
			// font, then DefaultFont.
			get
			{
				Font font = null;
				if (m_baseAppearance.m_text == null)
				{
					return m_defaultFont; // should not happen
				}
				font = m_baseAppearance.m_text.Font;
				if (font == null)
				{
					if (Parent != null)
					{
						font = Parent.Font;
						// The parent path takes the parent's height as well and returns early, so
						// the cache check below is skipped.
						m_fontHeight = Parent.FontHeight;
						return font;
					}
					if (ElementContainer != null)
						font = ElementContainer.Font;
					if (font == null)
						font = DefaultFont;
				}
				// Example: the height was cached for font A and the container now supplies font B;
				// the weak target is not B, so m_fontHeight becomes 0 and the next FontHeight read
				// measures again.
				if (m_fontHeight != 0)
				{
					if (m_fontHeightLast == null || !m_fontHeightLast.IsAlive || (Font)m_fontHeightLast.Target != font)
						m_fontHeight = 0;
				}
				return font;
			}
			set
			{
				// Draw objects are reset even when the new font equals the current one.
				ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
				if (!EqualFonts(m_baseAppearance.m_text.Font, value))
				{
					GetClonedText(m_baseAppearance, ElementState.Normal).Font = value;
					m_fontHeight = 0;
					m_fontHeightLast = null;
					// Checks that the Normal appearance is m_baseAppearance itself, so the write
					// above landed in the text the getter reads.
					Debug.Assert(m_baseAppearance == m_baseAppearance.Appearance(ElementState.Normal));
					OnFontChanged(this, value);
					Invalidate();
				}
			}
		}
		/// <summary>
		/// True for two nulls, the same reference, or two fonts that Font.Equals finds equal.
		/// </summary>
		internal static bool EqualFonts(Font a, Font b)
		{
			return (a == null && b == null) || (a == b) || (a != null && b != null && a.Equals(b));
		}

		/// <summary>
		/// The base only marks auto size invalid; fontOwner tells overrides which element changed
		/// its font.
		/// </summary>
		protected internal virtual void OnFontChanged(UIElement fontOwner, System.Drawing.Font font)
		{
			SetAutoSizeInvalid();
		}

		protected internal virtual bool ShouldSerializeFont()
		{
			return IsAppearanceCloned && m_baseAppearance.m_text.Font != null;
		}

		/// <summary>
		/// Setting null makes the getter fall back to the parent chain; the height cache is cleared
		/// even when the setter found the font unchanged.
		/// </summary>
		public virtual void ResetFont()
		{
			Font = null;
			m_fontHeight = 0;
			m_fontHeightLast = null;
		}

		/// <summary>
		/// Clears the text of the Normal, Disabled, Focused and Pressed states so each state
		/// inherits again, then copies the parent's alignment. When CloneElementStyle returns
		/// false, the draw objects are reset here.
		/// </summary>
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
		/// The Draw* members read ActualDrawObjects, which is rebuilt after each
		/// ResetActualDrawObjects call.
		/// </summary>
		protected internal Color DrawForeColor
		{
			get { return ActualDrawObjects.ForeColor; }
		}
		protected internal SolidBrush DrawForeBrush
		{
			get { return ActualDrawObjects.ForeBrush; }
		}

		protected internal Font DrawFont
		{
			get { return ActualDrawObjects.Font; }
		}

		[XmlAttribute()]
		public virtual Alignment TextAlignment
		{
			get
			{
				return m_textAlignment;
			}
			// Repaint is skipped when HasFlags reports the StyleInitialized and StyleApplying
			// flags.
			set
			{
				if (m_textAlignment != value)
				{
					m_textAlignment = value;
					if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying))
						Invalidate();
				}
			}
		}
		/// <summary>
		/// Serialize only when a style exists and its alignment differs from the current one.
		/// </summary>
		protected bool ShouldSerializeTextAlignment()
		{
			return (m_baseAppearance.Style != null && m_baseAppearance.Style.m_textAlignment != TextAlignment);
		}
		public void ResetTextAlignment()
		{
			TextAlignment = Style.m_textAlignment;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FontHeight
		{
			// The cache is filled from UIText.FontHeight for the container when that gives a
			// positive value. Otherwise it measures the string "Q" in the resolved font, and that
			// measurement overwrites any height the Font getter copied from the parent.
			get
			{
				if (m_fontHeight == 0)
				{
					Font font;
					if ((m_fontHeight = m_baseAppearance.m_text.FontHeight(ElementContainer)) > 0)
					{
						m_fontHeightLast = new WeakReference(m_baseAppearance.m_text.Font);
					}
					else
					{
						font = Font;
						if (font == null)
							font = DefaultFont;
						m_fontHeightLast = new WeakReference(font);
						m_fontHeight = MeasureString("Q", font).Height;
					}
				}
				return m_fontHeight;
			}
		}
		public Size MeasureString(string str)
		{
			Font font = Font;
			return MeasureString(str, (font != null) ? font : DefaultFont);
		}

		/// <summary>
		/// Looks for a Graphics on the element's own container, then on the nearest ancestor that
		/// has one. A live container is measured with, otherwise a screen graphics is tried, and
		/// Size.Empty comes back when neither is available.
		/// </summary>
		private Size MeasureString(string str, Font font)
		{
			UIElementControl cnt = ElementContainer;

			if (cnt == null)
			{
				UIElement el = Parent;
				while (cnt == null && el != null)
				{
					cnt = el.ElementContainer;
					el = el.Parent;
				}
			}

			if (cnt != null && cnt.IsDisposed == false)
			{
				using (Graphics gx = cnt.CreateGraphics())
					return GraphicsEx.MeasureString(gx, str, font, false);
			}

			using (ScreenGraphics sg = new ScreenGraphics())
			{
				if (sg != null && sg.Graphics != null)
					return GraphicsEx.MeasureString(sg.Graphics, str, font, false);
			}
			return Size.Empty; 
		}
		/// <summary>
		/// Measures with wrapping at maxWidth in the resolved font, or DefaultFont when none
		/// resolves.
		/// </summary>
		public Size MeasureString(Graphics gr, string str, int maxWidth)
		{
			Font font = Font;
			return GraphicsEx.MeasureString(gr, str, (font != null) ? font : DefaultFont, maxWidth);
		}
		public Size MeasureString(Graphics gr, string str)
		{
			Font font = Font;
			return GraphicsEx.MeasureString(gr, str, (font != null) ? font : DefaultFont, false);
		}
		/// <summary>
		/// Each DrawString overload passes the element's alignment; the overload without options
		/// passes 0 as the options.
		/// </summary>
		protected void DrawString(Graphics gx, string txt, Rectangle rect, Brush foreBrush)
		{
			ActualDrawObjects.DrawString(this, gx, txt, rect, foreBrush, m_textAlignment);
		}
		protected void DrawString(Graphics gx, string txt, Rectangle rect, Renvaren.Drawing.DrawStringOptions drawOptions)
		{
			ActualDrawObjects.DrawString(this, gx, txt, rect, m_textAlignment, drawOptions);
		}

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
		/// When the appearance is not yet cloned, it is cloned and the passed appearance is
		/// discarded in favour of the state's appearance in the cloned base. A missing UIText is
		/// created and subscribed to OnForegroundChanged, so later property changes repaint.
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
			{
				Debug.Assert(a.m_text.HasPropertyChangedEvent);
				return a.m_text;
			}

			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			a.m_text = new UIText();
			a.m_text.PropertyChanged += new UITextEventHandler(OnForegroundChanged);
			return a.m_text;
		}
		/// <summary>
		/// Clones first, installs newTxt for the state, and subscribes only when newTxt has no
		/// PropertyChanged handler, so the handler is never attached twice.
		/// </summary>
		internal void SetClonedText(ElementState state, UIText newTxt)
		{
			CloneElementStyle(m_baseAppearance);
			UIAppearance a = m_baseAppearance.ValidAppearance(state);
			a.m_text = newTxt;
			if (!newTxt.HasPropertyChangedEvent)
				newTxt.PropertyChanged += new UITextEventHandler(OnForegroundChanged);

			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			Invalidate();
		}
		/// <summary>
		/// Only acts on cloned appearances: it copies the style's text for the state, or clears it
		/// when there is no style or the style has no appearance for that state.
		/// </summary>
		internal void ResetText(ElementState state)
		{
			if (HasFlags(ElementInternalFlags.AppearanceCloned))
			{
				ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
				UIAppearance a = m_baseAppearance.Appearance(state);
				UIStyle ss = m_baseAppearance.Style;
				if (ss != null)
				{
					UIAppearance styleAppearance = ss.UIBaseAppearance.Appearance(state);
					if (styleAppearance != null)
						UIAppearance.CopyText(ref a, styleAppearance);
					else
						UIAppearance.ResetText(a);
				}
				else
				{
					UIAppearance.ResetText(a);
				}
			}
		}
		/// <summary>
		/// Any property change in a subscribed UIText drops the cached brush and font and repaints.
		/// </summary>
		protected virtual void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			ResetActualDrawObjects(DrawObjects.Flags.FontChanged);
			Invalidate();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color FocusedForeColor
		{
			// With no Focused text, the Normal ForeColor is reported.
			get
			{
				UIText a = UIAppearance.GetText(m_baseAppearance.Focused);
				if (a == null)
					return ForeColor;
				return a.ForeColor;
			}
			set
			{
				// Writes only on a real change, through FocusedText, which clones the appearance.
				if (FocusedForeColor != value)
					FocusedText.ForeColor = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore()]
		public UIText FocusedText
		{
			// Reading this property clones the appearance and may create a Focused UIText.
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
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore()]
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

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color DisabledForeColor
		{
			get
			{
				UIText disabledTxt = UIAppearance.GetText(m_baseAppearance.Disabled);
				if (disabledTxt == null)
					return ForeColor;
				return disabledTxt.ForeColor;
			}
			set
			{
				if (DisabledForeColor != value)
					DisabledText.ForeColor = value;
			}
		}

		/// <summary>
		/// Alignment is taken from the style before the base applies the rest of it.
		/// </summary>
		protected internal override void OnApplyStyle(UIStyle style)
		{
			this.TextAlignment = style.m_textAlignment;
			base.OnApplyStyle(style);
		}

		#region Data Binding Members

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object DataContext
		{
			// A local value wins; otherwise the parent's virtual GetDataContext is asked. The
			// element container is not consulted.
			get
			{
				if (null != m_dataContext)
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
			return null != m_dataContext;
		}

		public virtual void ResetDataContext()
		{
			DataContext = null;
		}

		protected virtual object GetDataContext()
		{
			return DataContext;
		}

		/// <summary>
		/// force lets OnBindingContextChanged run this again with the same value. Change
		/// notification and repaint happen only once a BindingContext resolves; before that the
		/// value is only stored and layout is flagged.
		/// </summary>
		private void SetDataContext(object value, bool force)
		{
			if (m_dataContext != value || force)
			{
				m_dataContext = value;
				SetAutoSizeInvalid();

				SetFlags(ElementInternalFlags.LayoutUpdated);
				if (BindingContext != null)
				{
					OnDataContextChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}

		object m_dataContext = null;

		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementBindingsCollection DataBindings
		{
			get
			{
				// Created lazily and hooked once; Dispose unhooks it.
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

		private ElementBindingsCollection m_elementBindings;
		private BindingContext m_bindingContext = null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual BindingContext BindingContext
		{
			// A local context wins. A child takes its parent's context unless the child is a
			// template and the parent is not. In that case a new BindingContext is created and
			// assigned through the setter, which raises OnBindingContextChanged. A non-template
			// with a container then uses the container's context.
			get
			{
				if (m_bindingContext != null)
					return m_bindingContext;
				if (Parent != null)
				{
					if ((Parent.IsTemplate == true) || (IsTemplate == false))
					{
						return Parent.BindingContext;
					}
					else
					{
						if (m_bindingContext == null)
						{
							BindingContext bc = new BindingContext();
							BindingContext = bc;
						}
					}
				}
				if (IsTemplate == false && ElementContainer != null)
				{
					return ElementContainer.BindingContext;
				}
				return m_bindingContext;
			}
			set
			{
				// Notification fires only when the reference changes.
				if (m_bindingContext != value)
				{
					m_bindingContext = value;
					OnBindingContextChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Returns the content rectangle moved to the origin, in local coordinates; element is not
		/// used here.
		/// </summary>
		protected internal virtual Rectangle GetElementArea(UIElement element)
		{
			Rectangle r = ContentRectangle;
			r.Location = Point.Empty;
			return r;
		}

		protected internal virtual void OnDataContextChanged(EventArgs e)
		{
			m_displayText = null;
			UpdateBindings();
			
		}
		#region BindingContextChanged Event

		private EventHandler _BindingContextChanged = null;
		public event EventHandler BindingContextChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _BindingContextChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _BindingContextChanged -= value; }
		}
		#endregion BindingContextChanged Event

		bool m_bBindingContextChanging = false;

		/// <summary>
		/// The guard stops recursion: SetDataContext reads BindingContext, whose getter can assign
		/// a new context and call back into this method.
		/// </summary>
		protected internal virtual void OnBindingContextChanged(EventArgs e)
		{
			if (m_bBindingContextChanging)
				return;
			m_bBindingContextChanging = true;

			// The current data context is pushed again with force so it is re-announced under the
			// new binding context.
			if (m_dataContext != null)
				SetDataContext(m_dataContext, true);
			UpdateBindings();

			if (_BindingContextChanged != null)
				_BindingContextChanged(this, e);

			// Only children that are UIControl receive the change, and each ignores it when it has
			// its own context.
			if (this is UIPanel)
			{
				UIPanel panel = (UIPanel)this;
				UIElementCollection children = panel.Children;
				if (children != null)
				{
					for (int i = 0; i < children.Count; i++)
					{
						UIControl c = children[i] as UIControl;
						if (c != null)
							c.OnParentBindingContextChanged(e);
					}
				}
			}

			m_bBindingContextChanging = false;
		}
		
		/// <summary>
		/// Only elements that inherit their binding context react.
		/// </summary>
		protected internal virtual void OnParentBindingContextChanged(EventArgs e)
		{
			if (m_bindingContext == null)
			{
				m_displayText = null;
				OnBindingContextChanged(e);
			}
		}
		/// <summary>
		/// A newly added binding is bound at once to the current DataContext. Removals are ignored,
		/// and with no context the binding waits for UpdateBindings.
		/// </summary>
		void OnElementBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			object dataContext = DataContext;
			if (dataContext != null)
			{
				if (e.Action == CollectionChangeAction.Add)
				{
					ElementBinding newBinding = e.Element as ElementBinding;
					if (newBinding != null)
						newBinding.BindTo(dataContext);
				}
			}
		}

		/// <summary>
		/// Re-evaluates the inherited binding context before the base handles the parent change,
		/// but only when a container is present.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if (ElementContainer != null)
				OnParentBindingContextChanged(e);
			base.OnParentChanged(e);
		}

		// Update all existing bindings in element and all children
		private void UpdateBindings()
		{
			if (m_elementBindings != null)
				m_elementBindings.UpdateDataBindings(DataContext);
		}
		#endregion
		#region Validating and Validated

		#region Validating Event

		private CancelEventHandler _Validating = null;
		public event CancelEventHandler Validating
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _Validating += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _Validating -= value; }
		}
		#endregion Validating Event


		#region Validated Event

		private EventHandler _Validated = null;
		public event EventHandler Validated
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _Validated += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _Validated -= value; }
		}
		#endregion Validated Event


		/// <summary>
		/// Validation runs after the base has handled the focus loss.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			base.OnLostFocus();
			DoValidation();
		}

		internal bool m_fSkipValidation;
		/// <summary>
		/// m_fSkipValidation blocks re-entry while handlers run and while focus is moved back.
		/// Returns false only when a Validating handler cancels; a skipped or passed validation
		/// returns true.
		/// </summary>
		internal bool DoValidation()
		{
			if (!m_fSkipValidation)
			{				
				m_fSkipValidation = true;
				try
				{
					if (_Validating != null)
					{
						CancelEventArgs ce = new CancelEventArgs();
						_Validating(this, ce);
						if (ce.Cancel)
						{
							//Canceled
							UIControl newFE = (ElementContainer != null) ? ElementContainer.FocusedElement as UIControl : null;
							if (newFE != null)
								newFE.m_fSkipValidation = true;
							Focus();
							if (newFE != null)
								newFE.m_fSkipValidation = false;
							m_fSkipValidation = false;

							return false;
						}
					}

					m_fSkipValidation = true; // setFocus-OnLostFocus-HandleValidation
					if (_Validated != null)
						_Validated(this, EventArgs.Empty);
				}
				finally
				{
					m_fSkipValidation = false;
				}
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Templates are read before the base runs and get OnLayoutResumed after it.
		/// </summary>
		protected internal override void OnLayoutResumed()
		{
			TemplateList templates = Templates;
			base.OnLayoutResumed();
			if (templates != null)
				for (int i = 0; i < templates.List.Count; i++)
				{
					UIControl control = templates[i];
					if (control != null)
						control.OnLayoutResumed();
				}			
		}

		/// <summary>
		/// Resets only the template controls' draw objects; the base implementation is not called.
		/// </summary>
		internal override void ResetChildrenDrawObject(DrawObjects.Flags flags)
		{
			TemplateList templates = Templates;
			if (templates != null)
				templates.ResetDrawObjects(flags);
		}

		/// <summary>
		/// Only the Disabled fore colour comes from the style's DisabledText colour; alignment goes
		/// back to MiddleLeft.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			UIAppearance.SetForeColor(ref p.Disabled, style.DefaultColors.DisabledText);

			m_textAlignment = Alignment.MiddleLeft;
		}

		/// <summary>
		/// The HasPropertyChangedEvent checks keep the handler from being attached twice or removed
		/// when absent.
		/// </summary>
		internal override void AddAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
				UIText txt = appearance.m_text;
				if (txt != null && !txt.HasPropertyChangedEvent)
					txt.PropertyChanged += new UITextEventHandler(OnForegroundChanged);
			}
			base.AddAppearanceEvents(appearance);
		}
		internal override void RemoveAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
				UIText txt = appearance.m_text;
				if (txt != null && txt.HasPropertyChangedEvent)
					txt.PropertyChanged -= new UITextEventHandler(OnForegroundChanged);
			}
			base.RemoveAppearanceEvents(appearance);
		}
		/// <summary>
		/// Existing bindings are cleared before reading, so loaded Binding elements replace them
		/// instead of adding to them.
		/// </summary>
		protected internal override void OnReadXml(UIReader reader)
		{
			m_displayText = null;
			if (m_elementBindings != null)
				m_elementBindings.Clear();
			base.OnReadXml(reader);
		}
		/// <summary>
		/// Handles only what the base did not. The Name of a Text element is matched against
		/// UIStyle.txtNames from Normal through Pressed; a match installs a UIText read from the
		/// reader for that state, and any other name goes to reader.SetProperty. A Binding element
		/// is added to DataBindings, which binds it at once if a data context exists.
		/// </summary>
		protected internal override bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			bool fRet = base.OnReadDescendantElement(reader, elementName);
			if (fRet == false)
			{
				if (elementName == "Text")
				{
					string txtName = reader["Name"];
					for (ElementState state = ElementState.Normal; state <= ElementState.Pressed; state++)
					{
						if (txtName == UIStyle.txtNames[(int)state])
						{
							UIText newTxt = new UIText(reader);
							SetClonedText(state, newTxt);
							return true;
						}
					}
					return reader.SetProperty(this, txtName);
				}
				else if (elementName == "Binding")
				{
					ElementBinding binding = new ElementBinding(reader);
					DataBindings.Add(binding);
					return true;
				}
			}
			return fRet;
		}
		/// <summary>
		/// Writes bindings as Binding elements after the base content, the form
		/// OnReadDescendantElement reads back.
		/// </summary>
		protected internal override void OnWriteXml(UIWriter writer)
		{
			base.OnWriteXml(writer);

			if (m_elementBindings != null && m_elementBindings.Count > 0)
				writer.WriteCollection(m_elementBindings, null, "Binding", false);
		}

	}
}
