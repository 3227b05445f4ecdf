/*
 * Implements a combo box that is drawn as two child templates, an arrow button and a content part,
 * plus a drop-down part shown in a popup window. The three parts sit in a fixed-size template list
 * indexed by the private Template enum. Each part is created lazily the first time its property is
 * read. Subclasses supply the content and drop-down controls through CreateContentElement and
 * CreateDropDownContent. Mouse and keyboard input is routed to whichever part received the
 * mouse-down, and opening or closing goes through the DroppedDown setter, which raises cancelable
 * events, places the popup and moves focus and mouse capture. Layout changes call SetSizes and,
 * while the popup is open, recompute the popup position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Design;
using Renvaren.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Base class for combo box elements with an arrow button, content and drop-down part.
	/// </summary>
    public class UIBaseComboBox : UIControl
    {
        /// <summary>
        /// Indices into m_templates; Count equals the capacity of three passed to the TemplateList
        /// constructor, so a new part needs both a new value here and a larger list.
        /// </summary>
        private enum Template
        {
            Arrow = 0,
            Content = 1,
            DropDown = 2,
            Count = 3
        }
        /// <summary>
        /// Size written into the layout by SetDefaultAppearance when a style is applied;
        /// DefaultSize below reports 120 x 23 on its own.
        /// </summary>
        private static Size m_defaultComboBoxSize = new Size(120, 20);
        /// <summary>
        /// Default padding applied by SetDefaultAppearance; ShouldSerializePadding compares against
        /// this same instance, so padding is saved only when it differs.
        /// </summary>
        private static Thickness m_defaultComboBoxPadding = new Thickness(2, 0, 0, 0);

        #region Members
        /// <summary>
        /// Created together with _DropDownContainer the first time DropDownContainer is read, and
        /// null until then, which DroppedDown treats as closed.
        /// </summary>
        private Renvaren.UIElements.Internals.PopupWindow _DropDownPopup = null;
        /// <summary>
        /// Wrapper that hosts the drop-down template inside the popup; it receives mouse capture
        /// while open so clicks outside the list can close it.
        /// </summary>
        private UIElementControl _DropDownContainer = null;
        private DropDownPosition _DropDownPosition = DropDownPosition.Auto;
        private DropDownAlign _DropDownAlign = DropDownAlign.Left;
        /// <summary>
        /// Part that received the last mouse-down (this control, the arrow or the content), so
        /// later move and up events go to the same part; OnMouseUp clears it.
        /// </summary>
        private UIElement m_activeElement;

        /// <summary>
        /// Storage for the arrow, content and drop-down parts, exposed through Templates so the
        /// base class can scale and enable all of them together.
        /// </summary>
        private TemplateList m_templates = new TemplateList(3);

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UIBaseComboBox"/> class.
        /// </summary> 
        public UIBaseComboBox()
            : base(null, null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UIBaseComboBox"/> class with style.
        /// </summary>
        /// <param name="style"></param>
        /// <param name="name"></param>
        internal UIBaseComboBox(UIStyle style, string name)
            : base(style, name)
        {
        }

        /// <summary>
        /// Makes the combo box focusable and a tab stop, and clips its drawing to the rounded
        /// bounds.
        /// </summary>
        internal override ElementInternalFlags DefaultFlags()
        {
            return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.IsTabStop;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Release resources
        /// </summary>
        /// <param name="disposing">set to true to release both managed and unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            // The popup is disposed only on an explicit dispose; the references are cleared in
            // both paths so later DroppedDown reads report closed.
            if (disposing)
            {
                if (_DropDownPopup != null) _DropDownPopup.Dispose();
            }
            _DropDownContainer = null;
            _DropDownPopup = null;
            base.Dispose(disposing);
        }
        #endregion

        #region TemplateList
        /// <summary>
        /// Gives the base class access to the part list; Scale and OnEnabledChanged here also pass
        /// through it.
        /// </summary>
        internal override TemplateList Templates
        {
            get { return m_templates; }
        }
        #endregion

        #region DefaultSize

        protected internal override Size DefaultSize
        {
            get
            {
                return new Size(120, 23);
            }
        }

        #endregion

        #region Scale
        /// <summary>
        /// Scales the control first and then every created part with the same factors.
        /// </summary>
        internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
        {
            base.Scale(includedFactor, excludedFactor);
            m_templates.Scale(includedFactor, excludedFactor);
        }

        /// <summary>
        /// A custom arrow width is scaled with the horizontal factor, for example 20 * 1.5 gives
        /// 30, while the -1 default is left as is so the automatic width keeps applying; SetSizes
        /// then pushes the result into the part layouts.
        /// </summary>
        protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleElement(factor, specified);
            if (m_buttonWidth > 0)
            {
                m_buttonWidth = (int)(m_buttonWidth * factor.Width);
            }
            SetSizes();
        }
        #endregion 

        #region ArrowStyle
        /// <summary>
        /// Upper limit for the automatic arrow width, 30 scaled for the current DPI by
        /// Constants.DPIScaleX.
        /// </summary>
        private int m_maxArrowElementWidth = Constants.DPIScaleX(30);
        /// <summary>
        /// Custom arrow width in pixels; any value of zero or less selects the automatic width.
        /// </summary>
        private int m_buttonWidth = -1;

        /// <summary>
        /// Style of arrow UI element.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [FilterElement("Renvaren.UIElements.Design.FilterUIBaseComboBoxArrowElement")]
        public UIArrowElement ArrowElement
        {
            get
            {
                // The arrow is built on first read, with the same width rule as SetSizes: the
                // custom width when positive, otherwise the inner height capped at
                // m_maxArrowElementWidth.
                if (m_templates[(int)Template.Arrow] == null)
                {
                    // Inner height inside the border, for example Height 23 with BorderOffset 1
                    // gives 21, which is below the cap of 30 at 96 DPI, so the arrow becomes 21
                    // wide.
                    int arrowHeigh = Height - 2 * BorderOffset;
                    int arrowWidth;
                    if (m_buttonWidth > 0)
                    {
                        arrowWidth = m_buttonWidth;
                    }
                    else
                    {
                        arrowWidth = (arrowHeigh > m_maxArrowElementWidth) ? m_maxArrowElementWidth : arrowHeigh;
                    }
                    // When the container is scaled, the size is converted back to 96-DPI units,
                    // for example 30 * 96 / 144 = 20 at 144 DPI, because ScaleIfNotScaled in the
                    // setter scales it up again.
                    if (ElementContainer != null && ElementContainer.IsScaled)
                    {
                        arrowWidth = arrowWidth * 96 / Renvaren.Drawing.GraphicsEx.CurrentDpi.Width;
                        arrowHeigh = arrowHeigh * 96 / Renvaren.Drawing.GraphicsEx.CurrentDpi.Height;
                    }
                    // Assigning through the setter instead of the slot means the new arrow is
                    // attached to the container, scaled and given the disabled state.
                    ArrowElement = new UIArrowElement() { Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, arrowWidth, arrowHeigh) };
                }
                return (UIArrowElement)m_templates[(int)Template.Arrow];
            }
            set
            {
                // Replacing the arrow disposes the previous one, so a caller must not keep using
                // an arrow it has swapped out.
                if (m_templates[(int)Template.Arrow] != value)
                {
                    UIArrowElement oldArrow = (UIArrowElement)m_templates[(int)Template.Arrow];
                    if(oldArrow != null )
                        oldArrow.Dispose();
                    UIArrowElement newArrow = (UIArrowElement)(m_templates[(int)Template.Arrow] = value);
                    if (newArrow != null)
                    {
                        // The new arrow is bound to this control's container, scaled once, and
                        // marked ParentDisabled to match Enabled.
                        newArrow.SetContainer(ElementContainer, this);
                        newArrow.ScaleIfNotScaled();
                        newArrow.SetFlags(ElementInternalFlags.ParentDisabled, !Enabled);
                    }
                }
            }
        }
        /// <summary>
        /// Checks the slot before reading ArrowElement so that serialization does not create an
        /// arrow; it is saved only when its appearance was cloned from the shared style.
        /// </summary>
        protected virtual bool ShouldSerializeArrowElement()
        {
            return m_templates[(int)Template.Arrow] != null && ArrowElement.IsAppearanceCloned;
        }

        /// <summary>
        /// Color of the arrow triangle
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Color), "ControlText")]
        [XmlAttribute]
        public Color TriangleColor
        {
            // Reading or setting this forwards to the arrow and creates it if it does not exist
            // yet.
            get
            {
                return ArrowElement.TriangleColor;
            }
            set
            {
                if (ArrowElement.TriangleColor != value)
                {
                    ArrowElement.TriangleColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Width of drop-down button in pixels, -1 for default size
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute]
        public int ArrowElementWidth
        {
            get { return m_buttonWidth; }
            // Changing the width relayouts both parts right away; -1 returns to the automatic
            // width.
            set
            {
                if (m_buttonWidth != value)
                {
                    m_buttonWidth = value;
                    SetSizes();
                    Invalidate();
                }
            }
        }
        #endregion

        #region ContentStyle

        /// <summary>
        /// Resets the <see cref="ForeColor"/> property to its default value, 
        ///  which is <see cref="T:System.Drawing.Color.Empty"></see>.
        /// </summary>
        public override void ResetForeColor()
        {
            // The content is reset only while the control has a container, because reading
            // ContentElement would otherwise create the content part too early.
            if (ElementContainer != null) ContentElement.ResetForeColor();
            base.ResetForeColor();
        }

        /// <summary>
        /// Resets the <see cref="Font"/> property to its default value.
        /// </summary>
        public override void ResetFont()
        {
            if (ElementContainer != null) ContentElement.ResetFont();
            base.ResetFont();
        }

        /// <summary>
        /// Content alignment
        /// </summary>
        [XmlIgnore]
        public override Alignment TextAlignment
        {
            get
            {
                return base.TextAlignment;
            }
            // The base value is always stored; it is copied to an existing content part only when
            // HasFlags reports false for the StyleInitialized and StyleApplying flags.
            set
            {
                base.TextAlignment = value;
                if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying) && m_templates[(int)Template.Content] != null && ContentElement != null)
                    ContentElement.TextAlignment = value;
            }
        }

        /// <summary>
        /// Custom template for editbox content
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public UIControl ContentElement
        {
            get
            {
                // On first read the content comes from CreateContentElement, which throws
                // NotSupportedException unless a subclass overrides it.
                if (m_templates[(int)Template.Content] == null)
                {
                    ContentElement = CreateContentElement();
                    // A value of -1 is treated as "no alignment set", so only a real alignment is
                    // copied to the new content.
                    if (TextAlignment != (Alignment)(-1))
                        ContentElement.TextAlignment = TextAlignment;
                }
                return m_templates[(int)Template.Content];
            }
            set
            {
                if (m_templates[(int)Template.Content] != value)
                {
                    // The old content is hidden before it is disposed, so it no longer draws as
                    // part of this control.
                    UIControl oldContent = m_templates[(int)Template.Content];
                    if (oldContent != null)
                    {
                        oldContent.Visible = false;
                        oldContent.Dispose();
                    }
                    UIControl newContent = m_templates[(int)Template.Content] = value;
                    if (newContent != null)
                    {
                        newContent.ResetFont();
                        // to avoid additional invalidation
                        newContent.ForeColor = Color.Transparent;

                        // Registering the content as a template of this control and giving it
                        // ClipContent and CanInvalidateTemplate lets it draw clipped inside the
                        // combo box and request repaints through it.
                        newContent.RegisterAsTemplate(this);
                        newContent.SetFlags(ElementInternalFlags.ClipContent | ElementInternalFlags.CanInvalidateTemplate,
                            ElementInternalFlags.ClipContent | ElementInternalFlags.CanInvalidateTemplate);
                        newContent.SetFlags(ElementInternalFlags.ParentDisabled, !Enabled);
                        // SetSizes runs before SetContainer, so the content's layout already
                        // leaves room for the arrow when it is attached.
                        SetSizes();
                        if (newContent != null) newContent.TextAlignment = TextAlignment;
                        if (newContent.Parent != this) 
                            newContent.SetContainer(ElementContainer, this);
                        newContent.ScaleIfNotScaled();
                        // The content shares this control's BindingContext so that data bindings
                        // on it resolve against the same binding managers.
                        newContent.BindingContext = BindingContext;
                    }
                    Invalidate();
                }
            }
        }
        #endregion

        #region DropDownUI
        /// <summary>
        /// Custom template for editbox drop-down content
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public UIControl DropDownContent
        {
            get
            {
                // Created on first read by CreateDropDownContent, which throws
                // NotSupportedException in this class, so subclasses must override it before the
                // popup can be opened.
                if (m_templates[(int)Template.DropDown] == null)
                    DropDownContent = CreateDropDownContent();
                return m_templates[(int)Template.DropDown];
            }
            set
            {
                // The change happens only when OnDropDownContentChanging returns true; an existing
                // popup container is switched to the new control instead of being rebuilt.
                if (value != m_templates[(int)Template.DropDown] && OnDropDownContentChanging())
                {
                    m_templates[(int)Template.DropDown] = value;
                    if (_DropDownContainer != null) _DropDownContainer.UIControl = value;
                    OnDropDownContentChanged();
                }
            }
        }

        /// <summary>
        /// Casts DropDownContent UIControl to UIElementControl
        /// </summary>
        protected internal virtual UIElementControl DropDownContainer
        {
            get
            {
                // Built lazily: the drop-down content is wrapped in a hidden UIElementControl, and
                // a popup window is created for it with ElementContainer as its owner.
                if (_DropDownContainer == null)
                {
                    UIControl control = DropDownContent;
                    // When there is no drop-down content, this returns null and no popup is
                    // created, so DroppedDown stays false.
                    if (control == null) return null;
                    _DropDownContainer = new UIElementControl(control);
                    // Mouse-downs on the container are hit-tested in OnContainerMouseDown to close
                    // the popup when the click lands outside it.
                    _DropDownContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(OnContainerMouseDown);
                    _DropDownContainer.Visible = false;
                    _DropDownPopup = new Renvaren.UIElements.Internals.PopupWindow(_DropDownContainer, ElementContainer);
                    // When the popup loses activation, for example because the user clicks another
                    // window, it is closed through DroppedDown.
                    _DropDownPopup.Deactivated += new EventHandler(OnPopupDeactivated);
                    _DropDownContainer.ScaleControl();
                }
                return _DropDownContainer;
            }
        }

        /// <summary>
        /// Handler for the popup's Deactivated event; it closes through the DroppedDown setter so
        /// the closing events still run and can cancel.
        /// </summary>
        private void OnPopupDeactivated(object sender, EventArgs e)
        {
            this.DroppedDown = false;
        }

        /// <summary>
        /// Determines visibility of drop-down content
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool DroppedDown
        {
            // Open means the popup exists and is visible; it reads false before the popup is first
            // created.
            get { return (_DropDownPopup != null && _DropDownPopup.Visible); }
            set
            {
                // Setting the current value again does nothing, so no events are raised twice.
                if (value != DroppedDown)
                {
                    // Reading DropDownContainer first makes sure the popup exists before it is
                    // shown.
                    UIElementControl dropContainer = DropDownContainer;
                    bool show = value;
                    CancelEventArgs args = new CancelEventArgs();
                    // Pending repaints of the container are flushed before the events run, unless
                    // layout is suspended.
                    if (!IsLayoutSuspended) ElementContainer.Update();
                    if (show)
                        OnDroppingDown(args);
                    else
                        OnDropDownClosing(args);
                    // A handler that sets Cancel in DroppingDown or DropDownClosing stops the
                    // change before any state is touched.
                    if (args.Cancel) return;
                    if (dropContainer != null)
                    {
                        if (show)
                        {
                            // The position is worked out just before showing, so the popup follows
                            // where the control is now on screen.
                            RecalculateDropDownBounds(_DropDownPosition);
                            _DropDownPopup.Show();
                            _DropDownPopup.Focus();
                            // Capture on the container sends every mouse-down to
                            // OnContainerMouseDown while open, which is how outside clicks close
                            // the list.
                            dropContainer.Capture = true;
                        }
                        else
                        {
                            // The arrow is released only if it already exists, so closing never
                            // creates an arrow.
                            if (m_templates[(int)Template.Arrow] != null)
                                ArrowElement.IsPressed = false;
                            _DropDownPopup.Hide();
                            dropContainer.Capture = false;
                            // Clearing the focused element stops a part inside the drop-down from
                            // keeping focus after the popup hides.
                            if (_DropDownContainer != null)
                                _DropDownContainer.SetFocusedElement(null);
                        }
                        if (show)
                        {
                            OnDropDown(EventArgs.Empty);
                        }
                        else
                        {
                            // Focus goes to the hosting container and then to this control, so
                            // keyboard input returns to the combo box before DropDownClosed is
                            // raised.
                            ElementContainer.Focus();
                            Focus();
                            OnCloseUp(EventArgs.Empty);
                        }
                        Invalidate();
                    }
                }
            }
        }


        /// <summary>
        /// Determines drop-down position.
        /// </summary>
        [DefaultValue(DropDownPosition.Auto)]
        [XmlAttribute]
        public DropDownPosition DropDownPosition
        {
            // Changing the position or alignment while open moves the popup at once.
            get { return _DropDownPosition; }
            set
            {
                if (value != _DropDownPosition)
                {
                    _DropDownPosition = value;
                    if (DroppedDown)
                        RecalculateDropDownBounds(_DropDownPosition);
                }
            }
        }

        /// <summary>
        /// Determines drop-down alignment.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(DropDownAlign.Left)]
        public DropDownAlign DropDownAlign
        {
            get { return _DropDownAlign; }
            set
            {
                if (value != _DropDownAlign)
                {
                    _DropDownAlign = value;
                    if (DroppedDown)
                        RecalculateDropDownBounds(_DropDownPosition);
                }
            }
        }

        // events
        #region events
        /// <summary>
        /// Occurs before the drop-down portion of a combo box is displayed.
        /// </summary>
        public event CancelEventHandler DroppingDown;
        /// <summary>
        /// Occurs when the drop-down portion of a combo box is shown.
        /// </summary>
        public event EventHandler DropDown;

        /// <summary>
        /// Occurs when the DropDown is going to be closed.
        /// </summary>
        public event CancelEventHandler DropDownClosing;
        /// <summary>
        /// Occurs when the DropDown is closed.
        /// </summary>
        public event EventHandler DropDownClosed;
        #endregion
        #endregion

        #region DropDownStyle
        /// <summary>
        /// DropDownStyle of combobox.
        /// </summary>
        [XmlAttribute]
        public UIComboBoxStyle DropDownStyle
        {
            // Switching style also swaps the background between the style's Control and
            // EditableControl colors, if a style is attached.
            get { return _DropDownStyle; }
            set
            {
                if (_DropDownStyle != value)
                {
                    _DropDownStyle = value;
                    if (Style != null) BackColor = (value == UIComboBoxStyle.DropDownList) ? 
                        Style.DefaultColors.Control : Style.DefaultColors.EditableControl;
                    OnDropDownStyleChanged();
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the DropDownStyle Property needs to be serialized.
        /// </summary>
        protected virtual bool ShouldSerializeDropDownStyle()
        {
            // DropDownList is the initial value, so only other styles are saved.
            return _DropDownStyle != UIComboBoxStyle.DropDownList;
        }
        private UIComboBoxStyle _DropDownStyle = UIComboBoxStyle.DropDownList;
        #endregion

        #region Functions

        /// <summary>
        /// Create new instance of UIControl as ContentElement
        /// </summary>
        /// <returns>created control</returns>
        protected virtual UIControl CreateContentElement()
        {
            // Subclasses must override this; the ContentElement getter calls it on first access.
            throw new System.NotSupportedException("Function CreateContentElement() must be implemented"); 
        }
        /// <summary>
        /// Create new instance of UIControl as DropDownContent
        /// </summary>
        /// <returns>created control</returns>
        protected virtual UIControl CreateDropDownContent()
        {
            // Subclasses must override this; the DropDownContent getter calls it on first access.
            throw new System.NotSupportedException("Function CreateDropDownContent() must be implemented"); 
            }

        /// <summary>
        /// Called before the drop-down content changes.
        /// </summary>
        /// <returns>true if the change is allowed</returns>
        protected virtual bool OnDropDownContentChanging()
        {
            // Returning false from an override makes the DropDownContent setter keep the current
            // content.
            return true;
        }
        
        /// <summary>
        /// Called after the drop-down content has changed.
        /// </summary>
        protected virtual void OnDropDownContentChanged()
        {
        }
        

        /// <summary>
        /// Raises the <see cref="E:DroppingDown"/> event.
        /// </summary>
        protected virtual void OnDroppingDown(CancelEventArgs args)
        {
            // Any handler can set args.Cancel to keep the drop-down from opening.
            if (DroppingDown != null) DroppingDown(this, args);
        }
        /// <summary>
        /// Raises the <see cref="E:DropDown"/> event.
        /// </summary>
        protected virtual void OnDropDown(EventArgs args)
        {
            if (DropDown != null) DropDown(this, args);
        }
        /// <summary>
        /// Raises the <see cref="E:DropDownClosing"/> event.
        /// </summary>
        protected virtual void OnDropDownClosing(CancelEventArgs args)
        {
            // Any handler can set args.Cancel to keep the drop-down open.
            if (DropDownClosing != null) DropDownClosing(this, args);
        }
        /// <summary>
        /// Raises the <see cref="E:DropDownClosed"/> event.
        /// </summary>
        protected virtual void OnCloseUp(EventArgs args)
        {
            if (DropDownClosed != null) DropDownClosed(this, args);
        }
        /// <summary>
        /// Called when the DropDownStyle property has changed.
        /// </summary>
        protected virtual void OnDropDownStyleChanged()
        {
        }

        /// <summary>
        /// Places the popup in screen coordinates next to the control, kept inside the primary
        /// screen's working area, and then sizes the popup to its container.
        /// </summary>
        private void RecalculateDropDownBounds(DropDownPosition dropDownPos)
        {
            // Does nothing until the popup has been created by DropDownContainer.
            if (_DropDownContainer == null || _DropDownPopup == null) return;
            // The control's location in its container is turned into screen coordinates, since the
            // popup is a separate window.
            Point point = ElementToContainer().Location;
            Point p = ElementContainer.PointToScreen(point);
            Rectangle screenRect = Screen.PrimaryScreen.WorkingArea;
            int dropHeight = _DropDownContainer.Height;
            int dropWidth = _DropDownContainer.Width;
            // if DropDownContent has smaller width then UIComboBox resize it.
            if (m_templates[(int)Template.DropDown] != null && dropWidth < this.Width && 
                this.DropDownPosition != DropDownPosition.Left && this.DropDownPosition != DropDownPosition.Right &&
                (this.DropDownAlign == DropDownAlign.Right || this.DropDownAlign == DropDownAlign.Left))
            {
                // For example, a drop-down 80 wide under a combo box 120 wide has its content
                // widened by 40 so it lines up with the box.
                this.DropDownContent.Width += this.Width - dropWidth;
                dropWidth = this.Width;
            }
            int x;
            int y;

            // Bottom and Top align along the horizontal axis and clamp the vertical one; Right and
            // Left do the reverse. The popup overlaps the box by BorderThickness above or below so
            // the borders meet.
            switch (dropDownPos)
            {
                case DropDownPosition.Bottom:
                    x = AlignPosition(_DropDownAlign, p.X, this.Width, dropWidth, screenRect.Left, screenRect.Right);
                    y = p.Y + this.Height - BorderThickness;
                    // A popup that would run past the bottom of the screen is pushed up so that
                    // its lower edge sits at the screen bottom.
                    if (y + dropHeight > screenRect.Bottom) y = screenRect.Bottom - dropHeight;
                    _DropDownPopup.Location = new Point(x, y);
                    break;
                case DropDownPosition.Top:
                    x = AlignPosition(_DropDownAlign, p.X, this.Width, dropWidth, screenRect.Left, screenRect.Right);
                    y = p.Y - dropHeight + BorderThickness;
                    if (y < screenRect.Top) y = screenRect.Top;
                    _DropDownPopup.Location = new Point(x, y);
                    break;
                case DropDownPosition.Right:
                    y = AlignPosition(_DropDownAlign, p.Y, this.Height, dropHeight, screenRect.Top, screenRect.Bottom);
                    x = p.X + this.Width;
                    if (x + dropWidth > screenRect.Right) x = screenRect.Right - dropWidth;
                    _DropDownPopup.Location = new Point(x, y);
                    break;
                case DropDownPosition.Left:
                    y = AlignPosition(_DropDownAlign, p.Y, this.Height, dropHeight, screenRect.Top, screenRect.Bottom);
                    x = p.X - dropWidth;
                    if (x < screenRect.Left) x = screenRect.Left;
                    _DropDownPopup.Location = new Point(x, y);
                    break;
                // Opens upward only when there is no room below and enough room above; otherwise
                // it opens downward even if it then has to be pushed up. The recursive call also
                // sets the size, which is why this case returns.
                case DropDownPosition.Auto:

                    if (p.Y + this.Height + dropHeight > screenRect.Bottom && p.Y - dropHeight >= screenRect.Top)
                    {
                        RecalculateDropDownBounds(DropDownPosition.Top);
                    }
                    else
                    {
                        RecalculateDropDownBounds(DropDownPosition.Bottom);
                    }
                    return;
            }
            // The popup takes the size of the container, including any widening done above.
            _DropDownPopup.Size = _DropDownContainer.Size;

        }

        /// <summary>
        /// Returns the start coordinate of the drop-down on one axis, with pos and comboSize taken
        /// from the box and the bounds from the screen. For example, with pos 100, box 120, drop
        /// 300 and bounds 0 to 350: Left would end at 400, so it returns 350 - 300 = 50; Right
        /// gives 100 + 120 - 300 = -80, which is at or below 0, so it returns 0; Center gives 100 +
        /// (120 - 300) / 2 = 10.
        /// </summary>
        private int AlignPosition(DropDownAlign align, int pos, int comboSize, int dropDownSize, int parentLeft, int parentRight)
        {
            switch (align)
            {
                case DropDownAlign.Left:
                case DropDownAlign.Top:
                    // If the box starts before the near bound, start alignment hands off to end
                    // alignment.
                    if (pos < parentLeft)
                    {
                        return AlignPosition(DropDownAlign.Right, pos, comboSize, dropDownSize, parentLeft, parentRight);
                    }
                    if (pos + dropDownSize > parentRight)
                    {
                        // Moves the drop-down back so its far edge touches the far bound, but
                        // never before the near bound.
                        return parentRight - dropDownSize > parentLeft ? parentRight - dropDownSize : parentLeft;
                    }
                    return pos;
                case DropDownAlign.Right:
                case DropDownAlign.Bottom:
                    if (pos + comboSize > parentRight && pos >= parentLeft)
                    {
                        // End-alignment falls back to start-alignment when the box itself passes
                        // the far bound. Because each branch can hand off to the other, a
                        // box that is outside both bounds depends on these guards to stop the
                        // recursion.
                        return AlignPosition(DropDownAlign.Left, pos, comboSize, dropDownSize, parentLeft, parentRight);
                    }
                    return (pos + comboSize - dropDownSize <= parentLeft) ? parentLeft : pos + comboSize - dropDownSize;
                case DropDownAlign.Center:
                    // Centers the drop-down on the box with no clamping, so it can extend past the
                    // screen.
                    return pos + (comboSize - dropDownSize) / 2;
                case DropDownAlign.ParentCenter:
                    // Centers the drop-down within the bounds, which here are the screen's working
                    // area.
                    return parentLeft + (parentRight - parentLeft - dropDownSize) / 2;
                default:
                    return pos;
            }
        }

        #endregion
        #region State

        #region OnPaint Methods
        /// <summary>
        /// Raises the <see cref="PaintBackground"/> event.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
        {
            // The arrow is drawn during the background pass, inside the bounds shrunk by the
            // border thickness on every side; reading ArrowElement creates the arrow on the first
            // paint.
            base.OnPaintBackground(e, p);

            UIArrowElement arrow = ArrowElement;
            if (arrow != null && arrow.ElementIsVisible)
            {
                Rectangle rect = Bounds;
                int borderThickness = BorderThickness;
                rect.Inflate(-borderThickness, -borderThickness);
                arrow.DrawElement(e, rect.Location, rect.Size);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Paint"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
        /// <param name="rect">A <see cref="Rectangle"/> indicating the content Bounds with applied <see cref="UIControl.Padding"/>.</param>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            // The content is drawn in the padded rectangle supplied by the base class; reading
            // ContentElement creates it on the first paint.
            UIControl content = ContentElement;
            if (content != null && content.ElementIsVisible)
            {
                content.DrawElement(e, rect.Location, rect.Size);
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.ParentChanged"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnParentChanged(EventArgs e)
        {
            // Only parts that already exist are rebound to the new container; the slots are
            // checked directly so that none are created here.
            base.OnParentChanged(e);
            if (ElementContainer != null)
            {
                if (m_templates[(int)Template.Content] != null) ContentElement.SetContainer(ElementContainer, this);
                if (m_templates[(int)Template.Arrow] != null) ArrowElement.SetContainer(ElementContainer, this);
            }
        }
        /// <summary>
        /// Recomputes the arrow width with the same rule as the ArrowElement getter and writes it
        /// into both parts' layouts. The content is stretched with arrowWidth passed into its
        /// layout while the arrow is right-aligned with that width, and both are flagged to
        /// recalculate their bounds.
        /// </summary>
        private void SetSizes()
        {
            int arrowHeigh = Height - 2 * BorderOffset;
            int arrowWidth;
            if (m_buttonWidth > 0)
            {
                arrowWidth = m_buttonWidth;
            }
            else
            {
                arrowWidth = (arrowHeigh > m_maxArrowElementWidth) ? m_maxArrowElementWidth : arrowHeigh;
            }
            if (m_templates[(int)Template.Content] != null)
            {
                ContentElement.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, arrowWidth, 0, 0, 0);
                ContentElement.SetFlags(ElementInternalFlags.RecalculateBounds, true);
            }
            if (m_templates[(int)Template.Arrow] != null)
            {
                UIArrowElement Arrow = (UIArrowElement)m_templates[(int)Template.Arrow];
                Size arrowSize = Arrow.Size;
                Arrow.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, arrowWidth, arrowHeigh);
                Arrow.SetFlags(ElementInternalFlags.RecalculateBounds, true);
                Rectangle arrowRect = Arrow.Bounds;
                // If the arrow's size changed, its cached triangle image is released so the next
                // paint builds one at the new width.
                if (arrowSize != Arrow.Size)
                    Arrow.ResetTriangleBmp();
            } 
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"></see> event.
        /// </summary>
        protected override void OnResize(Size newCtrlSize)
        {
            // The base resize is not called; part sizes and an open popup's position are refreshed
            // here instead.
            SetSizes();
            if (_DropDownContainer != null && DroppedDown)
                RecalculateDropDownBounds(_DropDownPosition);
        }
        /// <summary>
        /// Occurs when element size have changed
        /// </summary>
        protected internal override void OnLayoutUpdated()
        {
            base.OnLayoutUpdated();
            SetSizes();
            if (_DropDownContainer != null && DroppedDown)
                RecalculateDropDownBounds(_DropDownPosition);
        }
        #endregion

        #region Mouse and Keyboard
        /// <summary>
        /// The container holds capture while open, so this sees clicks anywhere; coordinates
        /// outside its client rectangle count as a click outside the list.
        /// </summary>
        private void OnContainerMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!DropDownContainer.ClientRectangle.Contains(new Point(e.X, e.Y)))
                OnMouseDownOutsideDropDown(e);
        }

        /// <summary>
        /// Called when the mouse is pressed outside the drop-down content.
        /// </summary>
        protected virtual void OnMouseDownOutsideDropDown(System.Windows.Forms.MouseEventArgs e)
        {
            // The default reaction closes the drop-down; overrides can do something else instead.
            DroppedDown = false;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // In DropDownList style the whole control acts as the button. Otherwise a hit on the
            // arrow presses it, and any other hit goes to the content unless the content is marked
            // TransparentMouse, in which case no part becomes active.
            m_activeElement = null;
            if (_DropDownStyle == UIComboBoxStyle.DropDownList)
            {

                m_activeElement = this;
                base.OnMouseDown(e);
                ArrowElement.IsPressed = true;
                // Capture keeps move and up events coming to this control even when the pointer
                // leaves it, so the press can be tracked and released.
                Capture = true;
            }
            else
            {
                Rectangle arrowRect = ArrowElement.Bounds;

                if (m_templates[(int)Template.Arrow] != null && arrowRect.Contains(e.Location))
                {
                    m_activeElement = ArrowElement;
                    ArrowElement.IsPressed = true;
                    m_activeElement.ProcessMouseDown(e);
                    Capture = true;
                }
                else
                    if (!ContentElement.HasFlags(ElementInternalFlags.TransparentMouse))
                    {
                        m_activeElement = ContentElement;
                        m_activeElement.ProcessMouseDown(e);
                        // The event arguments are adjusted to the content part before it is
                        // captured and later events are forwarded to it.
                        e.Set(m_activeElement);
                        Capture = true;
                    }

            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseMove"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            if (m_activeElement != null)
            {
                // In list style the arrow shows as pressed only while the pointer is inside the
                // control, so releasing outside does not open the list.
                if (m_activeElement == this && _DropDownStyle == UIComboBoxStyle.DropDownList)    // when dropDownStyle is list, combobox is the only active element
                    ArrowElement.IsPressed = e.MouseInElement(this);
                else
                {
                    if (m_activeElement == ArrowElement)
                    {
                        Rectangle arrowRect = ArrowElement.Bounds;
                        // The arrow stays pressed only while the pointer is over it, which decides
                        // in OnMouseUp whether the list opens.
                        ArrowElement.IsPressed = arrowRect.Contains(e.Location);
                    }
                    else
                    {
                        e.Set(m_activeElement);
                    }
                    // Moves go to the active part only; the base handler is skipped for them.
                    m_activeElement.OnMouseMove(e);
                    return;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            // Capture is released first whatever the outcome. A canceled up event leaves the arrow
            // pressed only if the drop-down is already open.
            Capture = false;
            if (e.UpEventCanceled)
            {
                ArrowElement.IsPressed = DroppedDown;
            }
            else
                if (m_activeElement == null) base.OnMouseUp(e);
                else
                {
                    if (m_activeElement != this)
                    {
                        if (m_activeElement != ArrowElement) e.Set(m_activeElement);
                        m_activeElement.OnMouseUp(e);
                    }
                    else base.OnMouseUp(e);
                    // The drop-down opens only when the release happens while the arrow still
                    // shows as pressed, that is with the pointer still over the arrow or, in list
                    // style, over the control.
                    if (ArrowElement.IsPressed) DroppedDown = true;
                }
            // The active part is cleared so the next press starts a new hit test.
            m_activeElement = null;
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyDown"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"></see> that contains the event data.</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                // Enter (key value 13) opens the drop-down when the base handler left the key
                // unhandled.
                if (e.KeyValue == 13)   // Enter
                {
                    DroppedDown = true;
                    e.Handled = true;
                }
                else
                {
                    // Other keys reach the content only in DropDown style, where the content
                    // accepts input; in DropDownList style they stop here.
                    if (DropDownStyle == UIComboBoxStyle.DropDown)
                    {
                        ContentElement.ProcessKeyDown(e);
                    }
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyUp"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"></see> that contains the event data.</param>
        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (!e.Handled)
            {
                if (DropDownStyle == UIComboBoxStyle.DropDown)
                {
                    ContentElement.ProcessKeyUp(e);
                }
            }
        }
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.KeyPress"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.KeyPressEventArgs"></see> that contains the event data.</param>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled)
            {
                if (DropDownStyle == UIComboBoxStyle.DropDown)
                {
                    ContentElement.ProcessKeyPress(e);
                }
            }
        }
        #endregion

        #region Mouse and Keyboard
        /// <summary>
        /// Occurs when the <see cref="P:System.Windows.Forms.Control.Enabled"></see> property value changes.
        /// </summary>
        protected internal override void OnEnabledChanged()
        {
            // All parts are marked disabled or enabled before the base handler runs.
            m_templates.Enabled(Enabled);
            base.OnEnabledChanged();
        }
        #endregion

        #region Focus
        /// <summary>
        /// Gets a value indicating whether the control has input focus.
        /// </summary>
        public override bool Focused
        {
            // Counts as focused while the popup has focus too, so moving focus into the open list
            // does not look like leaving the control.
            get { return base.Focused || (_DropDownPopup != null ? _DropDownPopup.Focused : false); }
        }
        /// <summary>
        /// Occurs when the control receives focus.
        /// </summary>
        protected internal override void OnGotFocus()
        {
            // When the last focus loss was only into the popup, the matching got-focus is not
            // raised again.
            if (!m_internalLostFocus)
                base.OnGotFocus();
            m_internalLostFocus = false;
        }
        /// <summary>
        /// Occurs when the control loses focus.
        /// </summary>
        protected internal override void OnLostFocus()
        {
            // The flag is cleared first; if focus only moved into the popup, base lost-focus is
            // skipped and the flag marks that the next got-focus must be skipped as well.
            m_internalLostFocus = false;
            if (!Focused)
            {
                base.OnLostFocus(); 
            }
            else
            {
                m_internalLostFocus = true;
            }
        }
        /// <summary>
        /// Set while focus has gone from the control into its own popup; read and reset by
        /// OnGotFocus.
        /// </summary>
        private bool m_internalLostFocus = false;
        #endregion

        #endregion
        /// <summary>
        /// Applies the style's default control appearance and, if the theme gives a corner radius
        /// of zero or more, uses it. Then sets the default size, padding and middle-left text
        /// alignment.
        /// </summary>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            style.DefaultColors.DefaultControlAppearance(p, 1, true);
            if (style.Theme.DefaultCornerRadius >= 0)
            {
                m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;
            }
            m_layout.Size = m_defaultComboBoxSize;
            Padding = m_defaultComboBoxPadding;
            m_textAlignment = Alignment.MiddleLeft;
        }


        protected override bool ShouldSerializePadding()
        {
            return (Padding != m_defaultComboBoxPadding);
        }    

        #region UIArrowElement
        /// <summary>
        /// Defines appearance of a button element for UIBaseComboBox.
        /// </summary>
        [DesignTimeVisible(false)]
        public class UIArrowElement : UIControl
        {
            /// <summary>
            /// The triangle color starts from the current theme's text color, and the arrow is made
            /// unable to take focus so focus stays with the combo box.
            /// </summary>
            public UIArrowElement()
            {
                _TriangleColor = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.Text;
                this.SetFlags(UIElements.ElementInternalFlags.IsFocusable, false);
            }

            /// <summary>
            /// Color of arrow triangle.
            /// </summary>
            [XmlAttribute]
            [System.ComponentModel.DefaultValue(typeof(Color), "ControlText")]
            public Color TriangleColor
            {
                get { return _TriangleColor; }
                set
                {
                    // An empty color is stored as Transparent, which OnPaint treats as "use the
                    // current fore color".
                    if (value.IsEmpty) value = Color.Transparent;
                    if (value != _TriangleColor)
                    {
                        _TriangleColor = value;
                        // The cached triangle image is released so the next paint builds it in the
                        // new color.
                        ResetTriangleBmp();
                        if (Parent != null) Parent.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Determines whether triangle should be drawn
            /// </summary>
            [XmlAttribute]
            [DefaultValue(true)]
            public bool ShowTriangle
            {
                get
                {
                    return _ShowTriangle;
                }
                set
                {
                    if (value != _ShowTriangle)
                    {
                        _ShowTriangle = value;
                        if (Parent != null)
                            Parent.Invalidate();
                    }
                }
            }

            /// <summary>
            /// Brush used for rendering when pressed
            /// </summary>
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            [XmlIgnore]
            public UIBrush PressedBackground
            {
                // Returns the pressed-state brush in cloned form, so changing it does not alter
                // the shared style appearance.
                get { return GetClonedBackground(m_baseAppearance.Pressed, ElementState.Pressed); }
            }
            /// <summary>
            /// Returns a value indicating whether the <see cref="PressedBackground"/> should be serialized.
            /// </summary>
            protected virtual bool ShouldSerializePressedBackground()
            {
                // Saved only when a pressed brush exists and is not empty.
                return PressedBackground != null && !PressedBackground.IsEmpty;
            }
            /// <summary>
            /// Resets <see cref="PressedBackground"/> property to default values.
            /// </summary>
            public void ResetPressedBackground()
            {
                if (PressedBackground != null) PressedBackground.MakeNULL();
            }

            #region TriangelImage
            private Color _TriangleColor;

            /// <summary>
            /// Reference to the cached triangle image; zero means none is held, and a positive
            /// value is a reference that must be released with DelRef.
            /// </summary>
            private short m_triangelIndex;

            /// <summary>
            /// Resets current TriangleBmp image, so new image with different size or another color can be created
            /// </summary>
            public void ResetTriangleBmp()
            {
                // Releases the cache reference only when one is held; TriangleImage gets a new one
                // on the next paint.
                if (m_triangelIndex > 0)
                    RoundCornerCache.DelRef(ref m_triangelIndex);
            }

            #endregion

            #region State

            /// <summary>
            /// Defines ArrowElement pressed flags.
            /// </summary>
            [XmlIgnore]
            public bool IsPressed
            {
                get { return HasFlags(ElementInternalFlags.Pressed); }
                set
                {
                    // The parent is repainted only when SetFlags reports that the pressed flag
                    // changed.
                    if (SetFlags(ElementInternalFlags.Pressed, value))
                        if (Parent != null) Parent.Invalidate();
                }
            }
            #endregion

            #region OnPaint Methods
            private bool _ShowTriangle = true;

            protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
            {
                if (ShowTriangle)
                {
                    // Transparent means no explicit color, so the triangle uses the current fore
                    // color.
                    Color triangleCol = (TriangleColor != Color.Transparent) ? TriangleColor : ActualDrawObjects.ForeColor;
                    // Triangle width is half the arrow width rounded up, for example 21 gives 11;
                    // arrows narrower than 5 pixels give 2 or less and no triangle is drawn.
                    int width = (Width + 1)/2;
                    if (width > 2)
                    {
                        Image image = TriangleImage(CacheItemType.TriangleDown, triangleCol, width);
                        Size innerSize = rect.Size;
                        // The image is drawn only if it fits inside the content rectangle, and it
                        // is centered there; for example an 11 x 6 image in a 21 x 21 rectangle
                        // starts 5 pixels in from the left and 7 from the top.
                        if (image != null && image.Width > 0 && image.Width <= innerSize.Width && image.Height <= innerSize.Height)
                        {
                            int x = rect.Left + (innerSize.Width - image.Width)/2;
                            int y = rect.Top + (innerSize.Height - image.Height)/2;
                            GraphicsEx.DrawImageEx(e.Graphics, image, x, y);
                        }
                    }
                }
            }
            #endregion


            /// <summary>
            /// Raises the <see cref="E:MouseMove"/> event.
            /// </summary>
            protected internal override void OnMouseMove(UIMouseEventArgs e)
            {
                // While tracking a press, the arrow stays pressed only while the pointer is within
                // its bounds.
                this.IsPressed = Bounds.Contains(e.Location);
            }

            /// <summary>
            /// Gets the triangle image from the cache, creating it when needed
            /// </summary>
            /// <param name="type">type of the requested triangle</param>
            /// <param name="triangelColor">Color of the triangle</param>
            /// <param name="width"></param>
            /// <returns>The cached triangle image, or null if the cache is not available</returns>
            private Bitmap TriangleImage(CacheItemType type, Color triangelColor, int width)
            {
                // With no reference held, one is taken from the cache. An existing reference that
                // no longer matches the width, color or type is released and replaced, so the
                // element holds at most one reference at a time.
                if (m_triangelIndex == 0)
                {
                    m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
                }
                else if (!RoundCornerCache.IsValidTriangle(m_triangelIndex, width, triangelColor, type))
                {
                    RoundCornerCache.DelRef(ref m_triangelIndex);
                    m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
                }

                // A non-positive index means the cache gave no image, and null is returned;
                // OnPaint then skips drawing.
                if (m_triangelIndex > 0)
                {
                    return ((BitmapItem)RoundCornerCache.Get(m_triangelIndex)).TriangleBmp;
                }

                return null;
            }

            protected override void Dispose(bool disposing)
            {
                // The cache reference is released before the base disposal so the shared bitmap's
                // reference count stays balanced.
                if (m_triangelIndex > 0)
                    RoundCornerCache.DelRef(ref m_triangelIndex);
                base.Dispose(disposing);
            }

            internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
            {
                // The pressed brush takes the style's focused background color, and TriangleColor
                // is added to the style with the style's text color as its value.
                UIAppearance.GetBrush(ref p.Pressed).BackColor = style.DefaultColors.FocusedBkgnd;
                if (style != null)
                    style.Add("TriangleColor", style.DefaultColors.Text);
            }
        }
        #endregion
    }
}
