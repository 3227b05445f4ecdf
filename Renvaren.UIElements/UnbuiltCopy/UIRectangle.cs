/*
 * Implements the base visual element as a designer Component: it holds layout, padding, corner
 * rounding and an appearance with per-state brushes, and turns property writes into invalidation
 * and relayout requests. Visual data starts out as the style's appearance; the first brush write
 * moves the element to a private appearance through CloneElementStyle, called from
 * GetClonedBackground. The single field m_privateFlags carries the state the methods share:
 * pending bounds recalculation, auto-size validity, visibility, template status, scaling and
 * whether the appearance is private. Bounds are computed lazily from m_layout against the parent's
 * content rectangle, and points are mapped through the parent chain. DrawElement paints background
 * and then content, with rounded-corner or content clipping. WriteXml and ReadXml persist the same
 * layout, padding, flags and private appearance.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Panels;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Derived types extend this class through virtual hooks such as OnPaint, OnLayoutChanged,
	/// OnResize, OnInvalidated and ResetActualDrawObjects; their base versions here do nothing, so
	/// these calls only take effect through an override.
	/// </summary>
	[Design.FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class UIRectangle : Component, IUISerializable
	{
                /// <summary>
                /// Set first in Dispose; GetClonedBackground, CloneElementStyle, RecalculateBounds,
                /// ValidateAutoSize and several ShouldSerialize checks test it and return early for
                /// a disposed element.
                /// </summary>
                internal bool m_isDisposed;
		/// <summary>
		/// Appearance with the normal-state brush and the Disabled, Focused and Pressed
		/// sub-appearances; it is the style's appearance until AppearanceCloned is set, and
		/// UIElementAppearance.Invalid after DisposeAppearance.
		/// </summary>
		internal UIElementAppearance m_baseAppearance;
		/// <summary>
		/// Several methods clear one flag by AND-ing with a long list of all the other flags, so a
		/// flag added to ElementInternalFlags must also be added to every such list, or those
		/// statements will clear it too.
		/// </summary>
		internal ElementInternalFlags m_privateFlags;
		/// <summary>
		/// Hosting WinForms control used for invalidation, Update and creating Graphics;
		/// ElementContainer fills it lazily from the parent when it is null.
		/// </summary>
		internal UIElementControl m_control;
		/// <summary>
		/// Containing element; RecalculateBounds computes m_Bounds from m_layout inside this
		/// parent's ContentRectangle.
		/// </summary>
		internal UIControl m_parent;
		/// <summary>
		/// Holds null rather than an empty string, so the Name getter can fall back to the designer
		/// site name.
		/// </summary>
		private string m_name;
		internal RoundedCornerStyles m_roundedCornerStyles = RoundedCornerStyles.All;
		/// <summary>
		/// Layout description (location, size, margin, alignments) that setters and serialization
		/// change; m_Bounds is derived from it and is not the source of truth.
		/// </summary>
		internal ElementLayout m_layout = ElementLayout.Empty;
		/// <summary>
		/// Decides whether the Location, Width, Height, Size, Bounds and alignment setters may move
		/// or resize the element.
		/// </summary>
		internal LayoutBehaviorRules m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
		/// <summary>
		/// Cached bounds relative to the parent's content area, refreshed by RecalculateBounds or
		/// SetBounds; DrawElement overwrites its location with the paint position for the duration
		/// of a paint.
		/// </summary>
		internal Rectangle m_Bounds = Rectangle.Empty;
		/// <summary>
		/// Space between border and content; with MaxAvailableBorder it yields ContentRectangle and
		/// grows DesiredSize.
		/// </summary>
		internal Thickness m_padding = Thickness.Empty;

		/// <summary>
		/// Designer constructor: no style and no style name, so OnInitializeStyle lets the current
		/// theme apply a style chosen for this element.
		/// </summary>
		public UIRectangle() : this(null, null)
		{
		}

		internal UIRectangle(UIStyle style, string name)
		{
			// The style is applied before the flags are set, and OnInitializeStyle may set
			// AppearanceCloned; the flag assignment below keeps that bit.
			OnInitializeStyle(style, name);
			// -1 is written here and after every style, theme or border change; BorderOffset,
			// ContentRectangle and the padding math read this value.
			m_baseAppearance.MaxAvailableBorder = -1;
			// Replaces the flags with DefaultFlags plus LayoutUpdated, StyleInitialized and
			// RecalculateBounds, keeping only AppearanceCloned from style application.
			// StyleInitialized is what allows Invalidate, InvalidateContent and CanInvalidate to
			// do anything.
			m_privateFlags = DefaultFlags() | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RecalculateBounds | (m_privateFlags & ElementInternalFlags.AppearanceCloned);
		}

		protected override void Dispose(bool disposing)
		{
			// Marked disposed before detaching, so code reached while detaching sees the element
			// as disposed and skips cloning and layout work.
			m_isDisposed = true;
			// Through the Parent setter a UIElement leaves its panel's Children; other types get
			// m_parent and m_control cleared.
			if (disposing)
				Parent = null;
			m_parent = null;
			base.Dispose(disposing);
			// The appearance is released only after the component base is disposed;
			// DisposeAppearance acts only on a private appearance, so a style's appearance is left
			// in place.
			if (disposing)
				DisposeAppearance();
			m_parent = null;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDisposed
		{
			get { return m_isDisposed; }
		}

		/// <summary>
		/// True once ScaleElement has scaled this element; later scale requests are ignored until
		/// ResetScaleFlag clears the flag.
		/// </summary>
		internal bool IsScaled
		{
			get { return ((m_privateFlags & ElementInternalFlags.IsScaled) != 0); }
		}

		/// <summary>
		/// Virtual entry point for scaling; the base forwards to ScaleElement.
		/// </summary>
		internal virtual void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			ScaleElement(includedFactor, excludedFactor);
		}
		/// <summary>
		/// Applies includedFactor to the fields still pending in m_requiredScaling and
		/// excludedFactor to the remaining fields of BoundsSpecified.All, then clears the pending
		/// set if an included factor was given. Example: a first call with included (1.5,1.5)
		/// scales with All pending, skips the excluded pass because ~All &amp; All is None, and
		/// leaves None pending; a later included (2,2) finds nothing pending, so only the excluded
		/// pass can run, with All.
		/// </summary>
		internal void ScaleElement(SizeF includedFactor, SizeF excludedFactor)
		{
			bool bCalculateIncludedValues = !includedFactor.IsEmpty;
			if (bCalculateIncludedValues && m_requiredScaling != BoundsSpecified.None)
			{
				ScaleElement(includedFactor, m_requiredScaling);
			}
			if (!excludedFactor.IsEmpty)
			{
				// Complement of the pending fields, limited to the All bits so no bits outside
				// BoundsSpecified are passed on.
				BoundsSpecified excludedFields = ~m_requiredScaling & BoundsSpecified.All;
				if (excludedFields != BoundsSpecified.None)
				{
					ScaleElement(excludedFactor, excludedFields);
				}
			}
			if (bCalculateIncludedValues)
			{
				// Pending fields are consumed only by an included factor; a call with only an
				// excluded factor leaves them for a later included scale.
				m_requiredScaling = BoundsSpecified.None;
			}
		}

		/// <summary>
		/// The specified fields are not examined: any factor other than (1,1) scales layout,
		/// padding, corner radius and appearance together, and only once while IsScaled is clear.
		/// </summary>
		protected virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (factor.Width != 1.0f || factor.Height != 1.0f)
			{
				if ((m_privateFlags & ElementInternalFlags.IsScaled) == 0)
				{	// if not scaled yet
					ScaleLayout(factor);
					// IsScaled blocks repeated scaling; LayoutUpdated and RearrangePanel ask for
					// the element to be laid out again.
					SetFlags(ElementInternalFlags.IsScaled | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

        private BoundsSpecified RequiredScaling
        {
            get { return m_requiredScaling; }
            // Masked with All so no bits outside BoundsSpecified enter the pending set.
            set { m_requiredScaling = value & BoundsSpecified.All; }
        }
		/// <summary>
		/// Starts with every field pending, so the first included scale covers location and size.
		/// </summary>
		private BoundsSpecified m_requiredScaling = BoundsSpecified.All;
        
		
		
		/// <summary>
		/// Scales layout and padding by both factors and the corner radius by the width factor
		/// only, truncated to short: radius 5 at factor 1.5 gives 7.5, stored as 7.
		/// </summary>
		internal void ScaleLayout(SizeF factor)
		{
			m_layout.Scale(factor.Width, factor.Height);
			m_padding.Scale(factor.Width, factor.Height);
            m_roundedCornerRadius = (short)(m_roundedCornerRadius * factor.Width);
			// The appearance is told whether the site is in design mode; an element without a site
			// counts as not in design mode.
			if (m_baseAppearance != null)
				m_baseAppearance.Scale(factor.Width, factor.Height, Site != null && Site.DesignMode);
            // All layout-change flags are raised and ValidAutoSize cleared, so the next size read
            // measures again; cached drawing objects are dropped.
            SetFlags(ElementInternalFlags.LayoutChangeMask);
			ResetFlags(ElementInternalFlags.ValidAutoSize);
			ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
		}

		/// <summary>
		/// Clears IsScaled on this element and, for a panel, recursively on every child, so the
		/// whole subtree accepts the next scale.
		/// </summary>
		internal void ResetScaleFlag()
		{
			ResetFlags(ElementInternalFlags.IsScaled );
			if (this is UIPanel)
			{
				foreach (UIElement e in ((UIPanel)this).Children)
				{
					e.ResetScaleFlag();
				}
			}
		}


		#region UIElement methods

		// Background
		#region Background
		[XmlIgnore]
		public Color BackColor
		{
			get { return m_baseAppearance.m_brush.BackColor; }
			set
			{
				// An empty color is stored as Transparent, so this setter never stores
				// Color.Empty.
				if (value.IsEmpty)
					value = Color.Transparent;
				// Cached background objects are dropped even when the value does not change.
				ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.BackColor != value)
				{
					// The write goes to GetClonedBackground, which switches the element to its own
					// appearance on the first write instead of changing the style's.
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BackColor = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Serialized only for a private, undisposed appearance whose color differs from the style
		/// brush's color, or from Transparent when there is no style brush.
		/// </summary>
		protected internal virtual bool ShouldSerializeBackColor()
		{
			if (!m_isDisposed && this.IsAppearanceCloned)
			{
				UIBrush msb = this.StyleBackground;
				return this.BackColor != (msb != null ? msb.BackColor : Color.Transparent);
			}
			return false;
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Opacity
		{
			get { return m_baseAppearance.m_brush.Opacity; }
			set
			{
				ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				// Written to the normal-state brush of the private appearance; no range check is
				// made here.
				if (m_baseAppearance.m_brush.Opacity != value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).Opacity = value;
					Invalidate();
				}
			}
		}

		[XmlIgnore]
		public GradientColor BackgroundGradient
		{
			get { return m_baseAppearance.m_brush.Gradient; }
			set
			{
				ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				// Compared by reference, so a different gradient object with equal settings still
				// counts as a change.
				if ((object)m_baseAppearance.m_brush.Gradient != (object)value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).Gradient = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Serialized only when a gradient is set and it reports CanDraw.
		/// </summary>
		protected virtual bool ShouldSerializeBackgroundGradient()
		{
			return !m_isDisposed && ((object)BackgroundGradient != null && BackgroundGradient.CanDraw);
		}

        /// <summary>
        /// Setting null clears the gradient; this too makes the appearance private if it was still
        /// the style's.
        /// </summary>
        public virtual void ResetBackgroundGradient()
        {
            BackgroundGradient = null;
        }
        
        [XmlIgnore]
		public Image BackgroundImage
		{
			get { return m_baseAppearance.m_brush.Image; }
			set 
			{
                ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				// Images are compared by reference.
				if (m_baseAppearance.m_brush.Image != value)
				{
                    GetClonedBackground(m_baseAppearance, ElementState.Normal).Image = value;
                    Invalidate();
				}
            }
		}

		protected virtual bool ShouldSerializeBackgroundImage()
		{
			return (BackgroundImage != null);
		}

        public virtual void ResetBackgroundImage()
        {
            BackgroundImage = null;
        }
        
        [XmlIgnore]
		public ImageLayout BackgroundImageLayout
		{
			get { return m_baseAppearance.m_brush.ImageLayout; }
			set
			{
				// Unlike the other background setters, this one does not reset cached drawing
				// objects; only Invalidate is called.
				if (m_baseAppearance.m_brush.ImageLayout != value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).ImageLayout = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeBackgroundImageLayout()
		{
			// Tile counts as the default; every other layout is written.
			return !m_isDisposed && ( BackgroundImageLayout != ImageLayout.Tile);
		}

        public virtual void ResetBackgroundImageLayout()
        {
            BackgroundImageLayout = ImageLayout.Tile;
        }
        
        [XmlIgnore]
		public ImageBrushProperties BackgroundImageProperties
		{
			get { return m_baseAppearance.m_brush.ImageBrushProperties; }
			// Always writes to the private normal-state brush, even when the value is unchanged.
			set { GetClonedBackground(m_baseAppearance, ElementState.Normal).ImageBrushProperties = value; }
		}

		protected virtual bool ShouldSerializeBackgroundImageProperties()
		{
			// Empty properties count as the default and are not written.
			return (BackgroundImageProperties.IsEmpty == false);
		}

        public virtual void ResetBackgroundImageProperties()
        {
            BackgroundImageProperties = ImageBrushProperties.Empty;
        }
		#endregion
		
		// Border
		#region Border
		[XmlIgnore]
		public int BorderThickness
		{
			get { return m_baseAppearance.m_brush.BorderThickness; }
			set
			{
				// Writes when the value differs or the brush has its Border flag set. The setter
				// calls neither ResetActualDrawObjects nor Invalidate; further handling is left to
				// OnBackgroundChanged, which is subscribed to the brush.
				if (m_baseAppearance.m_brush.BorderThickness != value || (m_baseAppearance.m_brush.m_flags & BrushFlags.Border) != 0)
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BorderThickness = value;
			}
		}
		/// <summary>
		/// The default is the style brush's thickness, or 1 without a style brush, passed through
		/// Constants.DPIScaleX, so a value that only reflects DPI scaling of the default is not
		/// written.
		/// </summary>
		protected internal virtual bool ShouldSerializeBorderThickness()
		{
			if (!m_isDisposed && this.IsAppearanceCloned)
			{
				UIBrush msb = this.StyleBackground;
				return !(this.BorderThickness == Constants.DPIScaleX(msb != null ? msb.BorderThickness : 1));
			}
			return false;
		}

		[XmlIgnore]
		public Color BorderColor
		{
			get { return m_baseAppearance.m_brush.BorderColor; }
			set
			{
				// Same empty-to-Transparent rule as BackColor.
				if (value.IsEmpty)
					value = Color.Transparent;
				ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.BorderColor != value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BorderColor = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Same rule as ShouldSerializeBackColor, applied to the border color read directly from
		/// the brush field.
		/// </summary>
		protected internal virtual bool ShouldSerializeBorderColor()
		{
			if (!m_isDisposed && this.IsAppearanceCloned)
			{
				UIBrush msb = this.StyleBackground;
				return this.m_baseAppearance.m_brush.BorderColor != (msb != null ? msb.BorderColor : Color.Transparent);
			}
			return false;
		}

		
		internal bool DoInvalidate = true;

		[Obsolete("Use DisableBorderScale event instead.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DoNotScaleBorders
		{
			// Obsolete alias that forwards both reads and writes to DisableBorderScale.
			get { return DisableBorderScale; }
			set { DisableBorderScale = value; }
		}
		[XmlIgnore]
		public bool DisableBorderScale
		{
			get 
			{ 
				return m_baseAppearance.m_brush.DisableBorderScale; 
			}
			set
			{
				// Only a changed value makes the appearance private; reading never does.
				if (m_baseAppearance.m_brush.DisableBorderScale != value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).DisableBorderScale = value; 
				}
			}
		}

		#endregion

		
		// Rounded corners
		#region Rounded corners

		internal int GetCornerRoundRadius {
			// Effective radius for clipping: 0 when the radius is zero or negative or no corner is
			// rounded, otherwise the stored radius.
			get {
				if (m_roundedCornerRadius <= 0 || m_roundedCornerStyles == RoundedCornerStyles.None)
					return 0;
				return m_roundedCornerRadius;
			}
		}

		[XmlAttribute]
        public int RoundedCornerRadius
		{
			get
            {
                return m_roundedCornerRadius;
            }
			set
			{
                if (m_roundedCornerRadius != value)
                {
                    ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
                    // Stored as short: values outside the short range wrap, so 40000 becomes
                    // -25536, which GetCornerRoundRadius then treats as 0.
                    m_roundedCornerRadius = (short) value;
                    // Derived types can adjust padding for the new radius; the field is passed by
                    // reference so they can change it in place.
                    OnRoundedCornerRadiusChanged(ref m_padding);
                    Invalidate();
                }
            }
		}

		protected internal virtual bool ShouldSerializeRoundedCornerRadius()
		{
            // Only a private appearance is written; the default is the style's radius (0 without a
            // style) passed through DPIScaleX.
            if (this.IsAppearanceCloned)
            {
                int defVal = Style == null ? 0 : this.Style.m_roundedCornerRadius;
                return Constants.DPIScaleX(defVal) != this.RoundedCornerRadius;
            }
            else
                return false;
		}

        /// <summary>
        /// No-op in this class.
        /// </summary>
        protected virtual void OnRoundedCornerRadiusChanged(ref Thickness padding) 
		{ }
		
		[XmlAttribute]
        public RoundedCornerStyles RoundedCornerStyles
		{
			get {
                return m_roundedCornerStyles;
            }
			set {
                if (m_roundedCornerStyles != value)
                {
                    // Changing which corners are rounded drops cached background objects and
                    // repaints.
                    ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
                    m_roundedCornerStyles = value;
                    Invalidate();
                }
            }
		}

        protected virtual bool ShouldSerializeRoundedCornerStyles()
		{
			// All is the default; any other combination is written.
			return (RoundedCornerStyles != RoundedCornerStyles.All);
		}

        public virtual void ResetRoundedCornerStyles()
        {
            RoundedCornerStyles = RoundedCornerStyles.All;
        }
        #endregion
		
        // background

        internal UIBrush GetClonedBackground(UIAppearance a, ElementState state)
        {
            // Returns the brush to change for a state; a disposed element gets UIBrush.Empty and
            // the appearance is left alone.
            if (m_isDisposed)
                return UIBrush.Empty;
            // On the first write the appearance is made private and the passed appearance is
            // ignored, because it belongs to the appearance used before; the state's appearance is
            // looked up in the new one.
            if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) == 0)
            {
                CloneElementStyle(m_baseAppearance);
                a = m_baseAppearance.ValidAppearance(state);
            }
            else if (a == null)
            {                
                a = m_baseAppearance.ValidAppearance(state);
            }
            if (a.m_brush != null)
                return a.m_brush;
            // A state without a brush gets a new one, attached to its appearance and subscribed to
            // OnBackgroundChanged so later property changes of the brush reach this element.
            UIBrush brush = new UIBrush((short)-1);
            a.m_brush = brush;
            this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
            if (!brush.HasPropertyChangedEvent)
                brush.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
            return brush;

        }
        /// <summary>
        /// Replaces the brush for a state, making the appearance private first if needed. The old
        /// brush is unsubscribed and disposed, so callers must not keep using it; the new brush is
        /// subscribed unless it already reports a handler.
        /// </summary>
        internal void SetClonedBackground(ElementState state, UIBrush brush)
        {
            this.CloneElementStyle(m_baseAppearance);
            UIAppearance a = m_baseAppearance.ValidAppearance(state);
            if (a.m_brush != null)
            {
                if (a.m_brush.HasPropertyChangedEvent)
                    a.m_brush.PropertyChanged -= new UIBrushEventHandler(OnBackgroundChanged);
                a.m_brush.Dispose();
            }
            if (!brush.HasPropertyChangedEvent)
                brush.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
            a.m_brush = brush;
            this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
        }
        public void SetTransparentBackground()
        {
            // CloneElementStyle already resets cached drawing objects when it switches
            // appearances, so this reset only runs when it returned false.
            if (!this.CloneElementStyle(m_baseAppearance))
                this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
            m_baseAppearance.SetTransparent();
        }
        
		/// <summary>
		/// Hook for derived types to drop cached drawing objects; the base does nothing.
		/// </summary>
		internal virtual void ResetActualDrawObjects(DrawObjects.Flags flags)
		{
		}

        protected virtual void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
		}

		/// <summary>
		/// Handles property changes of any subscribed brush. Outside WinCE a gradient change marks
		/// the appearance Custom only if the brush is now a gradient brush; every other change, and
		/// every change on WinCE, marks it Custom.
		/// </summary>
		protected virtual void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			if (!WinCEPlatform)
			{
				if (e.Property != BrushProperty.Gradiend || UIBrushBase.IsGradientBrush((UIBrush)sender))
					m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;
			}
			else
				m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;

			ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
			// A border-thickness change alters the content area, so the border offset is reset,
			// derived types may adjust padding, the auto size is invalidated and relayout is
			// requested instead of a plain repaint.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
			{
				m_baseAppearance.MaxAvailableBorder = -1;
				OnRoundedCornerRadiusChanged(ref m_padding);
				SetAutoSizeInvalid();
				SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
				OnLayoutChanged(EventArgs.Empty);
			}
			else
				Invalidate();
		}

		[Obsolete("Use CreateGraphicsEx instead.")]
		public Graphics CreateGraphics()
		{
			// Returns the Graphics inside a new UIGraphics for this element; CreateGraphicsEx
			// returns the UIGraphics itself.
			UIGraphics g = UIGraphics.FromElement(this);
			return g.Graphics;
		}

		public UIGraphics CreateGraphicsEx()
		{
			return UIGraphics.FromElement(this);
		}

		#region Invalidate

		/// <summary>
		/// Invalidate the given rectangle. The rectangle is relative to UIElement Bounds.
		/// </summary>
		/// <param name="r">Bounds relative rectangle</param>
		/// <returns>True if invalidate event is generated, otherwise false</returns>
		public bool Invalidate(Rectangle r)
		{
            // Nothing is invalidated while any NoInvalidationFlags bit is set, or before
            // StyleInitialized is set by the constructor or ReadXml.
            if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                return false;
			// A template without CanInvalidateTemplate only raises OnInvalidated with the
			// element-relative area and returns false; with that flag it returns false when its
			// parent is hidden.
			if ((m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template)
			{
				if ((m_privateFlags & ElementInternalFlags.CanInvalidateTemplate) == 0)
				{
					// X equal to int.MaxValue is the whole-element sentinel passed by
					// Invalidate(); here it becomes (0,0,width,height) of the cached bounds.
					OnInvalidated(new UIInvalidateEventArgs(
						(r.X == int.MaxValue) ? new Rectangle(0, 0, m_Bounds.Width, m_Bounds.Height) : r));
					return false;
				}
				else if (m_parent != null && !m_parent.ElementIsVisible)
					return false;
			}

			// Only a hosting control that can invalidate receives the request; otherwise
			// OnNotInvalidated is called and false is returned.
			if (m_control != null && m_control.CanInvalidate)
			{
                // Whole element: for an element 80 wide and 20 high the area becomes (0,0,80,20).
                if (r.X == int.MaxValue)
                {
                    r = new Rectangle(0, 0, this.Width, this.Height);
                }
                // A zero or negative width or height leaves nothing to repaint and false is
                // returned.
                if (r.Width <= 0 || r.Height <= 0)
                    return false;
				// The event arguments keep the element-relative rectangle; only the control gets
				// container coordinates.
				UIInvalidateEventArgs e = new UIInvalidateEventArgs(r);
				// ElementToContainer adds this element's location and every parent's transform,
				// giving coordinates in the hosting control.
				r = ElementToContainer(r);

                // notify
                m_control.Invalidate(r);
				this.OnInvalidated(e);
				return true;
			}
			else
				OnNotInvalidated();
			return false;
		}
		public bool Invalidate()
		{
			// The int.MaxValue sentinel stands for the whole element.
			return Invalidate(new Rectangle(int.MaxValue, 0, 0, 0));
		}

		/// <summary>
		/// Invalidate given Content rectangle. Content rectangle is relative to Bounds and doesn't contain
		/// darwed border and padding.
		/// </summary>
		/// <param name="r">Content relative rectangle</param>
		/// <returns>True if invalidate event is generated, otherwise false</returns>
		public bool InvalidateContent(Rectangle r)
		{
            // Same gating as Invalidate; only the rectangle handling below differs.
            if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                return false;
			if ((m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template)
			{
				if ((m_privateFlags & ElementInternalFlags.CanInvalidateTemplate) == 0)
				{
					OnInvalidated(new UIInvalidateEventArgs(
						(r.X == int.MaxValue) ? new Rectangle(0, 0, m_Bounds.Width, m_Bounds.Height) : r));
					return false;
				}
				else if (m_parent != null && !m_parent.ElementIsVisible)
					return false;
			}

			if (m_control != null && m_control.CanInvalidate)
			{
                // The full content rectangle is already relative to the element's bounds, so it
                // goes through ElementToContainer; a caller's rectangle is relative to the content
                // area and goes through ContentToContainer.
                bool fullRect = (r.X == int.MaxValue);
                if (fullRect)
                    r = ContentRectangle;
                if (r.Width <= 0 || r.Height <= 0 )
                    return false;
				UIInvalidateEventArgs e = new UIInvalidateEventArgs(r);
                if (fullRect)
				    r = ElementToContainer(r);
                else
                    r = ContentToContainer(r);

                // notify
                m_control.Invalidate(r);
				this.OnInvalidated(e);
				return true;
			}
			else
				OnNotInvalidated();
			return false;
		}
		public bool InvalidateContent()
		{
			return InvalidateContent(new Rectangle(int.MaxValue, 0, 0, 0));
		}

		/// <summary>
		/// Called when neither invalidation method found a control able to invalidate; no-op here.
		/// </summary>
		internal virtual void OnNotInvalidated()
		{
		}

		#endregion
		#region Refresh
		public void Update()
		{
			// Makes the hosting control process pending paints now; without a control nothing
			// happens.
			if (m_control != null)
				m_control.Update();
		}

		public virtual void Refresh()
		{
			// The control is updated only when invalidation actually happened, so a hidden or
			// uninitialized element does not force an update.
			if (Invalidate())
			{
				if (m_control != null)
					m_control.Update();
			}
		}
		#endregion

		internal bool CanInvalidate
		{
			get
			{
                // Mirrors Invalidate's checks with no side effects: false for uninitialized or
                // suppressed elements, for templates without CanInvalidateTemplate, and when no
                // control can invalidate.
                if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                    return false;
                if ((m_privateFlags & (ElementInternalFlags.Template | ElementInternalFlags.CanInvalidateTemplate)) == ElementInternalFlags.Template)
					return false;
				return (m_control != null && m_control.CanInvalidate);
			}
		}

        /// <summary>
		/// Invalidate cange
		/// </summary>
		/// <param name="newRect">New rect of element</param>
		/// <returns>True if event is rised, otherwise false</returns>
        private bool InvalidateChange(Rectangle newRect)
        {
            // Repaints the union of the current area and the new one so both old and new pixels
            // are redrawn. Example: at (10,10) with size 50x20 moving to (30,10), the new
            // rectangle becomes (20,0,50,20) relative to the old location, and the union is
            // (0,0,70,20).
            Size size = Size;
            Point loc = Location;
            Rectangle r1 = new Rectangle(0, 0, size.Width, size.Height);
            newRect = new Rectangle(newRect.X - loc.X, newRect.Y - loc.Y, newRect.Width, newRect.Height);
            return Invalidate(Rectangle.Union(r1, newRect));
        }

        /// <summary>
        /// Rise invalidate event. All argumetns of this event are relative to Bounds.
        /// </summary>
        /// <param name="e">Event data</param>
		protected virtual void OnInvalidated(UIInvalidateEventArgs e)
		{
		}
		
        
        internal virtual bool TransformToContainer(ref Point point, UIElement child)
        {
            // Moves a point from this element's content area into its parent's content area by
            // adding the bounds location and the content offset; the base ignores child and
            // returns false.
            Point elementLocation = Bounds.Location;
            Point containerLocation = ContentLocation;
            point.Offset(elementLocation.X + containerLocation.X, elementLocation.Y + containerLocation.Y);
            return false;
        }

        internal virtual void TransformFromContainer(ref Point point, UIElement child)
        {
            // Inverse of TransformToContainer: subtracts the same two offsets.
            Point elementLocation = Bounds.Location;
            Point containerLocation = ContentLocation;
            point.Offset(-(elementLocation.X + containerLocation.X), -(elementLocation.Y + containerLocation.Y));
        }

        public Point ElementFromContainer(Point containerCoordinates)
        {
            // Converts control coordinates to element coordinates: subtracts this element's
            // location, then lets each parent up the chain undo its own offsets.
            Rectangle bounds = this.Bounds;
            containerCoordinates.Offset(-bounds.X, -bounds.Y);

            for (UIElement parent = this.Parent, child = this as UIElement; parent != null; child = parent, parent = parent.Parent)
            {
                parent.TransformFromContainer(ref containerCoordinates, child);
            }
            return containerCoordinates;
        }
        public Rectangle ElementFromContainer(Rectangle containerCoordinates)
        {
            Point locationInElement = this.ElementFromContainer(containerCoordinates.Location);
            return new Rectangle(locationInElement.X, locationInElement.Y, containerCoordinates.Width, containerCoordinates.Height);
        }

        public Rectangle ElementToContainer()
        {
            // The location is translated into control coordinates, while the size is read from
            // m_Bounds without recalculation.
            Point containerLocation = this.ElementToContainer(Point.Empty);
            return new Rectangle(containerLocation.X, containerLocation.Y, m_Bounds.Width, m_Bounds.Height);
        }
        public Point ElementToContainer(Point point)
        {
            // Reading Bounds first recalculates m_Bounds if needed, so the m_Bounds.Y read next
            // matches the X just added.
            point.X += this.Bounds.Location.X;
            point.Y += m_Bounds.Y;
            // With AbsoluteBounds set, as during DrawElement, m_Bounds already holds a
            // control-relative position and no parent offsets are added; the walk also stops after
            // the first parent that has AbsoluteBounds.
            if ((m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
            {
                for (UIElement parent = this.Parent, child = this as UIElement; parent != null; child = parent, parent = parent.Parent)
                {
                    parent.TransformToContainer(ref point, child);
                    if ((parent.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0)
                        break;
                }
            }
            return point;
        }

        public Rectangle ElementToContainer(Rectangle r)
        {
            Point containerLocation = this.ElementToContainer(r.Location);
            return new Rectangle(containerLocation.X, containerLocation.Y, r.Width, r.Height);
        }

        public Rectangle ContentToContainer()
        {
            // ContentRectangle is relative to the element's bounds, so it is converted like any
            // element rectangle.
            return ElementToContainer(ContentRectangle);
        }
        public Rectangle ContentToContainer(Rectangle r)
        {
            Point containerLocation = this.ContentToContainer(r.Location);
            return new Rectangle(containerLocation.X, containerLocation.Y, r.Width, r.Height);
        }
        public Point ContentToContainer(Point point)
        {
            // Starts with this element, which moves the point from its own content area into its
            // parent's, then each parent adds its own location and content offset in turn.
            for (UIElement child = this as UIElement; child != null; child = child.Parent)
            {
                child.TransformToContainer(ref point, child);
            }
            return point;
        }

        public Rectangle ContentFromContainer(Rectangle containerCoordinates)
        {
            Point loc = this.ContentFromContainer(containerCoordinates.Location);
            return new Rectangle(loc.X, loc.Y, containerCoordinates.Width, containerCoordinates.Height);
        }

        public Point ContentFromContainer(Point containerCoordinates)
        {
            // Subtracts the same per-level offsets in the same order, from this element upward.
            for (UIElement child = this as UIElement; child != null; child = child.Parent)
            {
                child.TransformFromContainer(ref containerCoordinates, child);
            }
            return containerCoordinates;
        }

        /// <summary>
        /// Raised after layout-affecting changes; no-op here.
        /// </summary>
        protected virtual void OnLayoutChanged(EventArgs e)
		{
		}
		
		/// <summary>
		/// Tests whether the clip lies entirely inside this element placed at location and shrunk
		/// on every side by the rounded-corner offset. On success location moves to that inner
		/// top-left corner and true is returned; a hidden element always returns false.
		/// </summary>
		internal bool ContainClip(ref Rectangle clip, ref Point location)
		{
			bool result = false;
			if ((m_privateFlags & ElementInternalFlags.HiddenMask) == 0)
			{
				Rectangle r = Bounds;
				r.Offset(location.X, location.Y);

				int roundRadius = GetCornerRoundRadius;
				// A positive corner offset shrinks the test rectangle; a zero or negative one
				// leaves it as is, and that same value is later added to the location.
				if (roundRadius > 0)
					if ((roundRadius = UIBrushBase.CornerRoundOffset(roundRadius, BorderOffset)) > 0)
						r.Inflate(-roundRadius, -roundRadius);
				if (r.Contains(clip))
				{
					location = r.Location;
					location.Offset(roundRadius, roundRadius);
					result = true;
				}
			}
			return result;
		}
		
		#region Draw

		/// <summary>
		/// Paints the element at pos, given in control coordinates: background first, then content
		/// through OnPaint, clipped to the rounded shape or the content area when needed. While
		/// painting, m_Bounds.Location holds pos and AbsoluteBounds is set, so coordinate
		/// conversions use the absolute position; both are undone at the end.
		/// </summary>
		internal virtual void DrawElement(UIPaintEventArgs e, Point pos)
		{
			UIBrush brush = m_baseAppearance.m_brush;
			Point prevLoc = Bounds.Location;        // previous available bounds of element relative to UIControl

            Graphics g = e.Graphics;
			UIClip _clipElement = UIClip.Empty, oldClip = e.Clip;

			// Clipping is forced by ClipRoundedBounds, or turned on below when the corner rounding
			// reaches into the content area.
			bool clipRect = ((m_privateFlags & ElementInternalFlags.ClipRoundedBounds) != 0);
			bool resetClip = false;
			int oldRoundClipCounter = e.RoundClipCounter;

			brush.SetCorners(m_roundedCornerRadius, m_roundedCornerStyles);
			SetFlags(ElementInternalFlags.AbsoluteBounds);
			m_Bounds.Location = pos;                // cached bounds of element relative to UIControl

            Rectangle contentRect = ContentRectangle;
            contentRect.Offset(pos.X, pos.Y);
            
			if (!clipRect)
			{
				if (m_roundedCornerRadius > 0)
				{
					// Example: with a corner offset of 4 and content starting 2 pixels inside the
					// left edge, Left plus 4 passes the content's left edge and clipping is turned
					// on.
					int roundOffset = brush.CornerRoundOffset();
					if (roundOffset > 0)
						if (m_Bounds.Left + roundOffset > contentRect.Left
							|| m_Bounds.Top + roundOffset > contentRect.Top
							|| m_Bounds.Right - roundOffset < contentRect.Right
							|| m_Bounds.Bottom - roundOffset < contentRect.Bottom)
						{
							clipRect = true;
						}
				}
			}
			// Fill marks that filling waits until the clip is in place; ExtraFill is cleared too
			// so flags from an earlier paint do not carry over.
			brush.m_tmpFlags &= ~(BrushFlagsEx.Fill | BrushFlagsEx.ExtraFill);
			if (clipRect)
				brush.m_tmpFlags |= BrushFlagsEx.Fill;//delay fill after drawing clip

			// The brush builds the element clip; it is applied before the background only when the
			// brush needs rounded-area clipping or draws its border outside.
			_clipElement = brush.SetClip(e, m_Bounds, clipRect);
			if (_clipElement.Region != null && brush != null)
				if (brush.NeedClipRoundedArea || brush.ExternBorderDraw)
				{
					e.SetClip(_clipElement);
					resetClip = true;
				}

			OnPaintBackground(e, Point.Empty);
            
			// With ClipContentArea an existing element clip is narrowed to the content rectangle;
			// otherwise a content clip is created only when the current clip reaches outside the
			// content.
			if (ClipContentArea)
			{
				if (_clipElement.Region != null)
					_clipElement.IntersectClip(e.Graphics, contentRect);
				else
				{
					Rectangle r = e.Clip.Rectangle;
					if (r.Left < contentRect.Left || r.Top < contentRect.Top
						|| r.Right > contentRect.Right || r.Bottom > contentRect.Bottom)
					{
						if (resetClip)
						{
							resetClip = false;
							e.SetClip(oldClip);
							_clipElement.Region.Dispose();
						}
                        _clipElement = new UIClip(e, contentRect);
    				}
				} // clip element
			}

			if (_clipElement.Region == null)
			{
				OnPaint(e, contentRect);
			}
			else
			{
				// The element clip is applied for OnPaint unless already set, then the clip the
				// paint started with is restored and the region disposed.
				if (!resetClip)
					e.SetClip(_clipElement);
				OnPaint(e, contentRect);
				e.SetClip(oldClip);     // original clip
				_clipElement.Region.Dispose();
				// If the paint arguments' round-clip counter changed while this clip was active,
				// it is decremented by one.
				if (oldRoundClipCounter != e.RoundClipCounter)
					e.RoundClipCounter--;
			}

			// When filling was delayed and ExtraFill is not set, the frame is drawn last, over the
			// content.
			if ((brush.m_tmpFlags & (BrushFlagsEx.ExtraFill | BrushFlagsEx.Fill)) == BrushFlagsEx.Fill)
				brush.DrawFrame(e, m_Bounds);

			// reset state to original one
			m_Bounds.Location = prevLoc;

			// Clears only AbsoluteBounds, set at the start of the paint; the list holds every
			// other flag.
			m_privateFlags &= (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled
				 | ElementInternalFlags.Pressed | ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate 
					| ElementInternalFlags.IsFocusable | ElementInternalFlags.Template | ElementInternalFlags.ClipContent
						| ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended 
							| ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.LayoutUpdated 
                            | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging 
									| ElementInternalFlags.RecalculateBounds | ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating 
										| ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize 
											| ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                    | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);
		}

		/// <summary>
		/// Starting flags for the constructor and ReadXml, and the baseline WriteXml compares
		/// against; the base returns Template only.
		/// </summary>
		internal virtual ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.Template;
		}
		
		/// <summary>
		/// Fills when DrawElement delayed the fill for clipping, otherwise draws the brush
		/// normally; p is not used by the base.
		/// </summary>
		protected internal virtual void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			UIBrush brush = m_baseAppearance.m_brush;
			if  (brush != null && brush.HasFill)
			{
				if ((brush.m_tmpFlags & BrushFlagsEx.Fill) != 0)
					brush.Fill(e, m_Bounds);
				else
					brush.Draw(e, m_Bounds);
			}
		}

		#endregion
		#endregion

		#region Hierarchy
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElementControl ElementContainer
		{
			get 
			{
				// Cached on first read; stays null while neither a control nor a parent is set.
				if (m_control == null && m_parent != null)
					m_control = m_parent.ElementContainer;
				return m_control;
			}
		}
        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIControl Parent
		{
			get { return m_parent; }
			set
			{
				// A UIElement moves between panels through their Children collections and m_parent
				// is not written in this branch; other types set m_parent directly and take the
				// parent's control.
				if (this is UIElement)
				{
					if (m_parent is UIPanel)
						((UIPanel)m_parent).Children.Remove((UIElement)this);
					if (value is UIPanel)
						((UIPanel)value).Children.Add((UIElement)this);
				}
				else {
					m_parent = value;
					m_control = (m_parent != null) ?  m_parent.m_control : null;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SuspendedRedraw
		{
			get { return ((m_privateFlags & ElementInternalFlags.RedrawSuspended) == ElementInternalFlags.RedrawSuspended); }
			// The setter only stores RedrawSuspended.
			set { if (value) SetFlags(ElementInternalFlags.RedrawSuspended); else ResetFlags(ElementInternalFlags.RedrawSuspended); }
		}
		[XmlIgnore]
		public bool Visible
		{
			get 
			{
                // Any HiddenMask bit makes the element invisible.
                if ((m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
                    return false;
					
				// A non-template element with a control but no parent element is invisible when
				// any control up the WinForms parent chain is hidden.
				if ((m_privateFlags & ElementInternalFlags.Template) != ElementInternalFlags.Template)
				{
                    if (m_parent == null && m_control != null)
                    {
                        for (System.Windows.Forms.Control c = m_control; c != null; c = c.Parent)
                        {
                            if (!c.Visible)
                                return false;
                        }
                    }
				}
                return true;
			}
			set
			{
				// Showing clears Hidden by keeping every other flag; hiding sets Hidden.
				ElementInternalFlags mask = m_privateFlags;
				if (value)
				{
					mask &= (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed 
						 | ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate 
							| ElementInternalFlags.IsFocusable | ElementInternalFlags.Template | ElementInternalFlags.ClipContent
								| ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended 
									| ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.LayoutUpdated 
                                        | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                            | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging 
												| ElementInternalFlags.RecalculateBounds | ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating 
													| ElementInternalFlags.AbsoluteBounds
														| ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize 
															| ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                                | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);
				}
				else
					mask |= ElementInternalFlags.Hidden;

				// Nothing happens when the flag is already in the requested state.
				if (mask != m_privateFlags)
				{
					if (this.IsTemplate)
					{
						// Templates change state and notify without invalidating.
						m_privateFlags = mask;
						OnVisibleChanged(EventArgs.Empty);
					}
					else if (value) // set
					{
						m_privateFlags = mask;
						OnVisibleChanged(EventArgs.Empty);
						Invalidate();
					}
					else     // hide
					{
						// When hiding, invalidation is requested before the flag changes; when
						// showing, after it.
						Invalidate();
						m_privateFlags = mask;
						OnVisibleChanged(EventArgs.Empty);
					}
				}
			}
		}
		
		
		protected internal virtual void OnVisibleChanged(EventArgs e)
		{
		}

        internal bool ElementIsVisible
        {
            // Unlike Visible, this checks only the flags and not the control chain.
            get { return ((m_privateFlags & ElementInternalFlags.HiddenMask) == 0); }
        }
        
		#region Tag
		private object m_tag;
		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		protected virtual bool ShouldSerializeTag()
		{
			// Written only when a tag is set.
			return (Tag != null);
		}

        public virtual void ResetTag()
        {
            Tag = null;
        }
		#endregion

		#region Layout
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual LayoutBehaviorRules LayoutBehavior
		{
			get { return m_layoutRules; }
        }

		internal virtual void SetLayoutBehavior(LayoutBehaviorRules layoutRules)
		{
			// In AutoSizeMode the Override bit is dropped and Stretch on an axis that may not be
			// resized becomes Center.
			if (HasFlags(ElementInternalFlags.AutoSizeMode))
			{
				m_layoutRules = (layoutRules & (~LayoutBehaviorRules.Override));
				if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0
					&& m_layout.HorizontalAlignment == HAlignment.Stretch )
					m_layout.HorizontalAlignment = HAlignment.Center;
				if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0
					&& m_layout.VerticalAlignment == VAlignment.Stretch)
					m_layout.VerticalAlignment = VAlignment.Center;
			}
			else
                m_layoutRules = layoutRules;
		}

		protected virtual void OnAutoSizeChanged()
		{
		}

		#region AutoSize validation

		internal virtual void SetAutoSizeInvalid()
		{
			// Only the first invalidation in auto-size mode repaints the old bounds through the
			// parent and schedules recalculation; ValidAutoSize is cleared on every call so the
			// next size read measures again.
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode 
				| ElementInternalFlags.RecalculateBounds)) == ElementInternalFlags.AutoSizeMode)
			{
				if (m_parent != null)
					m_parent.Invalidate(m_Bounds);

				SetFlags(ElementInternalFlags.RecalculateBounds);
            }
            ResetFlags(ElementInternalFlags.ValidAutoSize);
        }

		#endregion


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size ActualSize
		{
			// Cached size read without recalculation, so it can be older than Size while
			// RecalculateBounds is pending.
			get { return m_Bounds.Size; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point ActualLocation
		{
			get { return m_Bounds.Location; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point Location
		{
			get { return this.Bounds.Location; }
			set
			{
				// Only movable elements that are not the control's own panel move; old and new
				// areas are invalidated before the layout changes.
				if (!IsContainersPanel && (LayoutBehavior & LayoutBehaviorRules.Moveable) == LayoutBehaviorRules.Moveable)
				{
					InvalidateChange(new Rectangle(value.X, value.Y, m_Bounds.Width, m_Bounds.Height));

                    // At run time the layout location is set directly; in design mode Move
                    // receives the current and new location.
                    if (Site == null || !Site.DesignMode)
                        m_layout.Location = value;
                    else
                        m_layout.Move(m_Bounds.Location, value);

					SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width
		{
			get 
			{
				// Returns the cached width when no recalculation is pending; in auto-size mode the
				// measured size is validated and a non-stretched width comes from the layout;
				// otherwise Bounds recalculates.
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == 0)
					return m_Bounds.Width;
				else if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
                {
                    if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
                    {
                        this.ValidateAutoSize();
                    }
					if (m_layout.HorizontalAlignment != HAlignment.Stretch)
						return m_layout.Width;
                }
				return Bounds.Width;
            }
			set
			{
				// Negative widths are clamped to 0.
				if (value < 0)
					value = 0;
                // on set change only when WidthHasChanged
                // test on flag isn't critical
				if (m_layout.Width != value
					&& (this.LayoutBehavior & LayoutBehaviorRules.HorizontalSizeable) == LayoutBehaviorRules.HorizontalSizeable)
				{
					// For the control's own panel the hosting control is resized unless its size
					// is locked, and the layout is left unchanged.
					if (IsContainersPanel)
					{
						if (!m_control.bSizeLocked)
							m_control.Size = new Size(value, this.Height);
					}
					else
					{
						InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, value, m_Bounds.Height));
						m_layout.Width = value;
                        SetFlags(ElementInternalFlags.LayoutChangeMask);
					}
					OnLayoutChanged(EventArgs.Empty);
                }
            }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height
		{
			get 
			{ 
				// Same order of checks as Width, for the vertical axis.
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == 0)
					return m_Bounds.Height;
				else if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
				{
					if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
						ValidateAutoSize();
					if (m_layout.VerticalAlignment != VAlignment.Stretch)
						return m_layout.Height;
				}
				return Bounds.Height; 
			}
			set
			{
				// Negative heights are clamped to 0.
				if (value < 0)
					value = 0;
                if (m_layout.Height != value
					&& (this.LayoutBehavior & LayoutBehaviorRules.VerticalSizeable) == LayoutBehaviorRules.VerticalSizeable)
				{
					if (IsContainersPanel)
					{
						if (!m_control.bSizeLocked)
							m_control.Size = new Size(Width, value);
					}
					else
					{
						InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, m_Bounds.Width, value));
						m_layout.Height = value;
						SetFlags(ElementInternalFlags.LayoutChangeMask);
					}
					OnLayoutChanged(EventArgs.Empty);
				}            
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size Size
		{
			get
			{
				// Cached when no recalculation is pending; in auto-size mode the validated layout
				// size is returned even on stretched axes; without auto size and with neither axis
				// stretched the layout size is used; otherwise Bounds recalculates.
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == 0)
					return m_Bounds.Size;
				else if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
				{
					if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
						this.ValidateAutoSize();
					return m_layout.Size;
				}
				else
					if (m_layout.HorizontalAlignment != HAlignment.Stretch
						&& m_layout.VerticalAlignment != VAlignment.Stretch)
					return m_layout.Size;
				return Bounds.Size;
			}
			set
			{
                LayoutBehaviorRules lyb = this.LayoutBehavior;
                if (value.Width < 0)
                    value.Width = 0;
                if (value.Height < 0)
                    value.Height = 0;
                // Axis locks apply only once the element has a parent or control. Example: without
                // HorizontalSizeable, a value of (200,50) keeps the current Width and takes the
                // height 50.
                if (this.m_parent != null || this.m_control != null)
                {
                    if ((lyb & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
                        value.Width = this.Width;
                    if ((lyb & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
                        value.Height = this.Height;
                }
                // Resize changes the layout and repaints only when the layout reports a new size.
                this.Resize(value);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle Bounds
		{
			get 
			{
				// Recalculates lazily, so reading Bounds can run RecalculateBounds and OnResize.
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == ElementInternalFlags.RecalculateBounds)
					RecalculateBounds();

				return m_Bounds; 
			}
			set
			{
				// The control's own panel accepts only bounds at the origin; other values are
				// ignored.
				if (!IsContainersPanel || (value.Left == 0 && value.Top == 0))
				{
                    LayoutBehaviorRules lyb = this.LayoutBehavior;
					// Locked axes keep their current size and mark LayoutUpdated; a non-movable
					// element keeps its location.
					if ((lyb & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
					{
						SetFlags(ElementInternalFlags.LayoutUpdated);
						value.Width = Width;
					}
					if ((lyb & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
					{
						SetFlags(ElementInternalFlags.LayoutUpdated);
						value.Height = Height;
					}
					if ((lyb & LayoutBehaviorRules.Moveable) != LayoutBehaviorRules.Moveable) 
					{
						value.Location = Location;
					}
					// The layout becomes a top-left absolute layout built from value; nothing
					// changes when it already is one with the same margin and size.
					if (m_layout.VerticalAlignment != VAlignment.Top || m_layout.HorizontalAlignment != HAlignment.Left
						|| m_layout.LeftMargin != value.Left || m_layout.Width != value.Width
						|| m_layout.TopMargin != value.Top || m_layout.Height != value.Height)
					{
						InvalidateChange(value);
						m_layout = new ElementLayout(value);
						SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
						OnLayoutChanged(EventArgs.Empty);
					}
				}
			}
		}

        [XmlIgnore]
        public ElementLayout Layout
		{
			get { return m_layout; }
			set 
			{
				if (m_layout != value && !IsContainersPanel)
				{
					// Size or stretch changes mark LayoutUpdated for new measurement; every
					// accepted change schedules rearrangement and bounds recalculation.
					if (value.Size != m_layout.Size
						|| value.HorizontalAlignment == HAlignment.Stretch || value.VerticalAlignment == VAlignment.Stretch)
						SetFlags(ElementInternalFlags.LayoutUpdated);
					SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds);
					m_layout = value;
					OnLayoutChanged(EventArgs.Empty);
				}
			}
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Thickness Margin
		{
			get { return m_layout.Margin; }
			set
			{
				if (m_layout.Margin != value && !IsContainersPanel)
				{
					// Ignored for the control's own panel; otherwise all layout-change flags are
					// raised.
					m_layout.Margin = value;
					SetFlags(ElementInternalFlags.LayoutChangeMask);
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HAlignment HorizontalAlignment
		{
			get { return m_layout.HorizontalAlignment; }
			set
			{
				if (m_layout.HorizontalAlignment != value && !IsContainersPanel)
				{
					// Stretch is refused on an axis the layout rules do not allow to resize; the
					// call returns unchanged.
					if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0
						&& value == HAlignment.Stretch)
						return;

					// In auto-size mode, switching into or out of Stretch changes whether the
					// measured width is used, so the auto size is invalidated.
					if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
					{
						if (m_layout.HorizontalAlignment == HAlignment.Stretch || value == HAlignment.Stretch)
							SetAutoSizeInvalid();
					}
					m_layout.HorizontalAlignment = value;
					SetFlags(ElementInternalFlags.LayoutChangeMask);
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VAlignment VerticalAlignment
		{
			get { return m_layout.VerticalAlignment; }
			set
			{
				if (m_layout.VerticalAlignment != value && !IsContainersPanel)
				{
					// Same rules as HorizontalAlignment, for the vertical axis.
					if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0
						&& value == VAlignment.Stretch)
						return;

					if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
					{
						if (m_layout.VerticalAlignment == VAlignment.Stretch || value == VAlignment.Stretch)
							SetAutoSizeInvalid();
					}
					m_layout.VerticalAlignment = value;
					SetFlags(ElementInternalFlags.LayoutChangeMask);
					OnLayoutChanged(EventArgs.Empty);
				}
			
			}
		}

		[XmlIgnore]
		public Thickness Padding
		{
			get { return m_padding; }
			set
			{
				if (m_padding != value)
				{
					m_padding = value;
					// While a style is being applied or the layout is updating, only the flags are
					// set; auto-size invalidation and OnLayoutChanged are skipped.
					if ((m_privateFlags & (ElementInternalFlags.StyleApplying | ElementInternalFlags.IsUpdatingLayout)) == 0)
					{
						SetAutoSizeInvalid();
						SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
						OnLayoutChanged(EventArgs.Empty);
					}
					else
						SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
				}
			}
		}

		protected virtual bool ShouldSerializePadding()
		{
			// The default is the style's padding, or Empty without a style.
			if (m_baseAppearance.Style != null)
				return (m_baseAppearance.Style.m_padding != m_padding);
			return (m_padding != Thickness.Empty);
		}

        public virtual void ResetPadding()
        {
            // Resets to the style's padding when there is a style, so ShouldSerializePadding
            // returns false afterwards.
            if (m_baseAppearance.Style != null)
                Padding = m_baseAppearance.Style.m_padding;
            else
                Padding = Thickness.Empty;
        }
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Rectangle ContentRectangle
		{
			// relative to m_Bounds
            get 
            {
                // Built from Size, not m_Bounds, so the result is relative to the element's own
                // top-left: padding and border offset are removed from (0,0,width,height).
                Size sz = this.Size;
                return m_padding.ToRectangle(sz, m_baseAppearance.MaxAvailableBorder);
            }
		}
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point ContentLocation
        {
            get { return this.ContentRectangle.Location; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Size ContentSize
        {
            get { return this.ContentRectangle.Size; }
        }
        internal int BorderOffset
        {
            // Border width used in content and size calculations; -1 after a reset.
            get { return m_baseAppearance.MaxAvailableBorder; }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal virtual Size DefaultSize
		{
			// Fallback that MeasureBoundingSize returns when there is no control.
			get { return new Size(100, 20); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore]
		public Size DesiredSize
		{
			get
			{
				// Measures the content, then grows it by padding and border offset.
				Size contentSize = OnCalculateDesiredContentSize();
                m_padding.Inflate(ref contentSize, m_baseAppearance.MaxAvailableBorder);
				return contentSize;
			}
		}

		protected virtual Size OnCalculateDesiredContentSize()
		{
			// Without a parent there is no area to measure in and Empty is returned; otherwise the
			// parent's content size is the limit, measured without a Graphics.
			if (m_parent != null)
				return MeasureContentSize(null, m_parent.ContentSize);
			return Size.Empty;
		}
		[Obsolete("Use property \"de\" instead of \"MeasureBoundingSize\" ", false)]
		public Size Measure(Size desiredArea)
		{
			return MeasureBoundingSize(desiredArea);
		}
		/// <summary>
		/// The base measurement is the layout's bounds inside the parent size; overrides that
		/// measure text or images receive the Graphics.
		/// </summary>
		protected internal virtual Size MeasureContentSize(Graphics gx, Size parentSize)
		{
			//"desiredSize = element bound"
			return m_layout.GetBounds(parentSize).Size;
		}


		public Size MeasureContentSize(Size parentSize)
		{
			// A Graphics is created from the hosting control for the measurement and disposed
			// right after; without a control the result is Empty.
			if (m_control == null)
				return Size.Empty;

			Size ret;
			using (Graphics gx = m_control.CreateGraphics())
			{
				ret = MeasureContentSize(gx, parentSize);
			}
			return ret;
		}

		public Size MeasureBoundingSize(Graphics gx, Size parentSize)
		{
			// A given Graphics is used first, else one created from the control; with neither,
			// DefaultSize (100x20) is returned unmeasured.
			if (gx != null)
			{
				Size desiredSize = MeasureContentSize(gx, parentSize);
				AddBorderAndPadding(ref desiredSize);
				return desiredSize;
			}

			if (m_control == null)
				return DefaultSize;

			Size r;
			using (Graphics g = m_control.CreateGraphics())
			{
				Size desiredSize = MeasureContentSize(g, parentSize);
                AddBorderAndPadding(ref desiredSize);
                r = desiredSize;
			}
			return r;
		}

		public Size MeasureBoundingSize(Size parentSize)
		{
			// Without any stretch the layout's fixed size is returned directly, skipping
			// measurement.
			if (!m_layout.ContainStretch)
				return m_layout.Size;
			return MeasureBoundingSize(null, parentSize);
		}

		[Obsolete("Use property \"de\" instead of \"OnMeasureContentSize\" ", false)]
		protected Size Measure(Graphics gx, Size parentSize)
		{
			Size desiredSize = MeasureContentSize(gx, parentSize);
            AddBorderAndPadding(ref desiredSize);
            return desiredSize;
		}

        protected virtual void OnResize(Size newCtrlSize) {
		}

		internal Size EstimatedSize(Size availableArea)
		{
			// A stale auto size is validated first, then the layout clips the available area and
			// that clipped size is returned.
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
				ValidateAutoSize();

			m_layout.ClipSize(ref availableArea);
			return availableArea;
		}

		internal void SetBounds(Rectangle parentArea)
		{
			// Computes bounds from an explicit parent area instead of the parent's content
			// rectangle and clears RecalculateBounds; OnResize fires only when the size changed.
			Size size = m_Bounds.Size;
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_Bounds = m_layout.GetBounds(parentArea);
			if (size != m_Bounds.Size)
				OnResize(m_Bounds.Size);
		}

		internal void AddBorderAndPadding(ref Rectangle r)
		{
            // Turns a rectangle into the area left inside padding and border.
            r = m_padding.ToRectangle(r, m_baseAppearance.MaxAvailableBorder);
		}

		internal void AddBorderAndPadding(ref Size contentSize)
		{
            int borderOffset = m_baseAppearance.MaxAvailableBorder;
            m_padding.Inflate(ref contentSize, borderOffset);
		}
        internal void AddBorderAndPaddingForStretch(ref Size contentSize)
        {
            // The border counts twice, once per side. Stretched axes add padding and border to the
            // content size, others take the fixed layout size. Example: border 1, horizontal
            // padding 4 and content width 100 with Stretch give 106; without Stretch the width
            // becomes m_layout.Width.
            int borderOffset = 2 * m_baseAppearance.MaxAvailableBorder;
            if (m_layout.HorizontalAlignment == HAlignment.Stretch)
                contentSize.Width += (m_padding.Horizontal + borderOffset);
            else
                contentSize.Width = m_layout.Width;
            if (m_layout.VerticalAlignment == VAlignment.Stretch)
                contentSize.Height += (m_padding.Vertical + borderOffset);
            else
                contentSize.Height = m_layout.Height;
        }
		#endregion
		#endregion

		#region Internal
		

		internal bool HasFlags(ElementInternalFlags flag)
		{
			// True only when every bit of flag is set; HasSomeFlag is true when any is.
			return ((m_privateFlags & flag) == flag);
		}
		internal bool HasSomeFlag(ElementInternalFlags flag)
		{
			return ((m_privateFlags & flag) != 0);
		}

		internal ElementInternalFlags GetFlags(ElementInternalFlags mask)
		{
			return m_privateFlags & (mask);
		}

		internal bool SetFlags(ElementInternalFlags flag, ElementInternalFlags mask)
		{
			// Replaces the bits under mask with flag and always returns true. A change touching
			// Disabled, Pressed or ParentDisabled drops cached drawing objects, since the drawn
			// state changes.
			if ((m_privateFlags & mask) != flag)
			{
				m_privateFlags &= ~mask;
				m_privateFlags |= flag;
				if ((mask & (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed | ElementInternalFlags.ParentDisabled)) != 0)
					ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			}
			return true;
		}

		internal bool SetFlags(ElementInternalFlags flag)
		{
			// Returns true only when at least one bit was missing and has now been set.
			if ((m_privateFlags & flag) != flag)
			{
				m_privateFlags |= flag;
				if ((flag & (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed | ElementInternalFlags.ParentDisabled)) != 0)
					ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
				return true;
			}
			return false;
		}

		internal bool ResetFlags(ElementInternalFlags flag)
		{
			// Returns true when any of the bits were set and have now been cleared.
			if ((m_privateFlags & flag) != 0)
			{
				m_privateFlags &= ~flag;
				if ((flag & (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed | ElementInternalFlags.ParentDisabled)) != 0)
					ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
				return true;
			}
			return false;
        }
        
		internal bool IsEnabledVisible
		{
			// False when hidden, disabled or hidden in a panel, directly or through a parent.
			get { return ((m_privateFlags & (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.HideInPanel
        						| ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden)) == 0); }
        }

		internal virtual void SetContainer(UIElementControl control, UIControl parent)
		{
			// Sets parent and control together, then raises OnParentChanged.
			m_parent = parent;
			m_control = control;
			OnParentChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Invalidate bounds if this is the autosize element.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnParentChanged(EventArgs e)
		{
			// An auto-size element whose size is not validated gets its bounds marked for
			// recalculation.
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
		}

		internal void ValidateBounds()
		{
			// Recalculates only when the RecalculateBounds flag is set.
			if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == ElementInternalFlags.RecalculateBounds)
				RecalculateBounds();
		}

		internal virtual void RecalculateBounds()
		{
			// Clears RecalculateBounds first by keeping every other flag, so Bounds reads during
			// the work do not recurse; a disposed element stops after this.
			m_privateFlags &= (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled
				 | ElementInternalFlags.Pressed | ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate
					| ElementInternalFlags.IsFocusable | ElementInternalFlags.Template | ElementInternalFlags.ClipContent
						| ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended
							| ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.LayoutUpdated 
                            | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging 
									| ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating | ElementInternalFlags.AbsoluteBounds
										| ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize | ElementInternalFlags.ParentDisabled
                                            | ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);
            if (m_isDisposed)
                return;

			Rectangle oldrect = m_Bounds;

			// Without a parent m_Bounds keeps its old value.
			if (m_parent != null)
				m_Bounds = m_layout.GetBounds(m_parent.ContentRectangle);

			// A size change marks LayoutUpdated and raises OnResize; RecalculateBounds is cleared
			// again afterwards in case OnResize set it.
			if (m_Bounds.Size != oldrect.Size)
            {
                this.SetFlags(ElementInternalFlags.LayoutUpdated);
                OnResize(m_Bounds.Size);
                m_privateFlags &= (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled
                     | ElementInternalFlags.Pressed | ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate
                        | ElementInternalFlags.IsFocusable | ElementInternalFlags.Template | ElementInternalFlags.ClipContent
                            | ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended
                                | ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.LayoutUpdated 
                                | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                    | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging 
										| ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating | ElementInternalFlags.AbsoluteBounds
											| ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize | ElementInternalFlags.ParentDisabled
												| ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                    | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);
            }
		}

		internal virtual void ValidateAutoSize()
		{
            // ValidAutoSize is set before measuring, so Width, Height or Size read during the
            // measurement do not call ValidateAutoSize again.
            this.SetFlags(ElementInternalFlags.ValidAutoSize);
            if (m_isDisposed)
                return;
            Size desiredSize = DesiredSize;
            // The layout takes the desired size, and bounds are rescheduled, when the measured
            // size differs from the layout or the cached bounds or the layout stretches.
            if (desiredSize != m_layout.Size
                || m_layout.ContainStretch
                || m_Bounds.Size != desiredSize)
            {
                m_layout.SetSize(desiredSize);
                SetFlags(ElementInternalFlags.RecalculateBounds);
            }
		}

		internal virtual void Resize(Size sz)
		{
			// Only when SetSize reports a change: RecalculateBounds is cleared, the m_Bounds
			// rectangle is invalidated, layout-change flags are raised and the whole element is
			// invalidated after OnLayoutChanged.
			if (m_layout.SetSize(sz))
			{
                ResetFlags(ElementInternalFlags.RecalculateBounds);
				Invalidate(m_Bounds);
				SetFlags(ElementInternalFlags.LayoutChangeMask);
				OnLayoutChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		#region Style
		internal bool StyleApplying
		{
			get { return (m_privateFlags & ElementInternalFlags.StyleApplying) == ElementInternalFlags.StyleApplying; }
			set
			{
				// Clearing keeps every flag except StyleApplying.
				if (value)
					SetFlags(ElementInternalFlags.StyleApplying);
				else
					m_privateFlags &= (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled
						 | ElementInternalFlags.Pressed | ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate
							| ElementInternalFlags.IsFocusable | ElementInternalFlags.Template | ElementInternalFlags.ClipContent
								| ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended
									| ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.LayoutUpdated 
                                    | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                        | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel 
                                            | ElementInternalFlags.IsRearranging | ElementInternalFlags.RecalculateBounds | ElementInternalFlags.IsScrolling 
												| ElementInternalFlags.IsAnimating | ElementInternalFlags.AbsoluteBounds
													| ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize | ElementInternalFlags.ParentDisabled
														| ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                            | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);
			}
		}

		internal bool IsTemplate
		{
			get { return (m_privateFlags & ElementInternalFlags.Template) != 0 ; }
		}

		/// <summary>
		/// Is this element the element of the UIElementControl or of the UIFormAdapter
		/// </summary>
		internal bool IsContainersPanel 
		{
			// Compared by reference with the control's own element.
			get { return (m_control != null && (object)m_control.m_elementCtrl == (object)this); }
		}

		internal short m_roundedCornerRadius;
		internal static bool WinCEPlatform;

		/// <summary>
		/// Set once per type from the OS platform; OnBackgroundChanged, OnSaveAppearanceToTheme and
		/// OnApplyStyle behave differently on WinCE.
		/// </summary>
		static UIRectangle()
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
				WinCEPlatform = true;
        }
        
		protected internal virtual bool ClipContentArea
		{
			get { return (m_privateFlags & ElementInternalFlags.ClipContent) == ElementInternalFlags.ClipContent; }
			// The base stores the flag that DrawElement checks before clipping to the content
			// area.
			set { if (value) SetFlags(ElementInternalFlags.ClipContent); else ResetFlags(ElementInternalFlags.ClipContent); }
		}


		#region Appearance


		public bool SaveAppearanceToTheme()
		{
			return SaveAppearanceToTheme(null);
		}

		internal virtual void OnSetTheme(UITheme theme)
		{
			// Reapplies the theme's matching style; when the theme has none, nothing changes.
			UIStyle style = theme.FindStyle(this);
			if (style != null)
			{
				ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
				OnInitializeStyle(style, null);
				m_baseAppearance.MaxAvailableBorder = -1;
			}
		}

		public bool SaveAppearanceToTheme(string name)
		{
			// Gets or creates a style for this element in the current theme and passes it on; the
			// base OnSaveAppearanceToTheme only makes the appearance private and does not write to
			// the style.
			UIStyle style = UIThemeManager.CurrentTheme.GetOrCreateStyle(this, name);
			return OnSaveAppearanceToTheme(style);
		}
		internal virtual bool OnSaveAppearanceToTheme(UIStyle style)
		{
			ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			if (!WinCEPlatform && m_baseAppearance != null)
			{
				CloneElementStyle(m_baseAppearance);
            }
			return true;
		}

		protected virtual void OnInitializeStyle(UIStyle style, string styleName)
		{
			// A given style, or its named sub-style, applies itself to this element; otherwise the
			// current theme applies a style by name or for the element. If none left an
			// appearance, a private empty one is created, marked cloned and subscribed for all
			// four states.
			if (style != null)
			{
				if (styleName != null)
					style = style.GetOrCreateElementStyle(styleName);
				//approach with only style_object is usefull only on css implementation
				if (style != null)
					style.ApplyStyle(this);

			}
			else if (styleName != null)
			{
				UIThemeManager.CurrentTheme.ApplyStyle(this, styleName);
			}
			else
			{
				UIThemeManager.CurrentTheme.ApplyStyle(this);
			}

			if (m_baseAppearance == null)
			{
				m_baseAppearance = new UIElementAppearance((UIStyle)null);
				this.m_privateFlags |= ElementInternalFlags.AppearanceCloned;
				SetDefaultAppearance(m_baseAppearance, UIStyle.Empty);
				AddAppearanceEvents(m_baseAppearance);
				AddAppearanceEvents(m_baseAppearance.Disabled);
				AddAppearanceEvents(m_baseAppearance.Focused);
				AddAppearanceEvents(m_baseAppearance.Pressed);
			}
		}

		internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
		}


		internal bool IsAppearanceCloned
		{
			get { return ((m_privateFlags & ElementInternalFlags.AppearanceCloned) != 0); }
		}
		#endregion


		internal UIStyle Style
		{
			get
			{
				return m_baseAppearance.Style;
			}
		}

        internal UIBrush StyleBackground
		{
			get 
            {
                // The style's normal-state brush, null without a style; the ShouldSerialize checks
                // compare against it.
                if (m_baseAppearance.Style == null)
					return null;
				return m_baseAppearance.Style.UIBaseAppearance.m_brush;
			}
		}

        internal UIText StyleText
		{
			get 
            {
                if (m_baseAppearance.Style == null)
					return null;
				return m_baseAppearance.Style.UIBaseAppearance.m_text;
			}
		}

		internal object StyleValue(string propertyName)
		{
			// Returns null without a style; otherwise the style resolves the property by name.
			if (m_baseAppearance.Style == null)
				return null;
			return m_baseAppearance.Style.Get(propertyName);
        }
        
		internal bool DisposeAppearance()
		{
			// Only a private appearance is disposed: brush handlers are detached for all four
			// states, and the field becomes UIElementAppearance.Invalid rather than null.
			if (IsAppearanceCloned)
			{
				RemoveAppearanceEvents(m_baseAppearance);
				RemoveAppearanceEvents(m_baseAppearance.Disabled);
				RemoveAppearanceEvents(m_baseAppearance.Focused);
				RemoveAppearanceEvents(m_baseAppearance.Pressed);
				m_baseAppearance.Dispose();
				m_baseAppearance = UIElementAppearance.Invalid;
				ResetFlags(ElementInternalFlags.AppearanceCloned);
				return true;
			}
			return false;
		}
		internal bool CloneElementStyle()
		{
			return CloneElementStyle(m_baseAppearance);
		}

		internal bool CloneElementStyle(UIElementAppearance src)
		{
			// The first call gives the element its own appearance from src, marks it Default,
			// subscribes its brushes and resets the border offset. Returns true only for the call
			// that did this; later calls and disposed elements get false.
			if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) == 0 && !m_isDisposed)
			{
				SetFlags(ElementInternalFlags.AppearanceCloned);
				m_baseAppearance = src.Clone();
				m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
				ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
				AddAppearanceEvents(m_baseAppearance);
				AddAppearanceEvents(m_baseAppearance.Disabled);
				AddAppearanceEvents(m_baseAppearance.Focused);
                AddAppearanceEvents(m_baseAppearance.Pressed);
                m_baseAppearance.MaxAvailableBorder = -1;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Acts only while the appearance is cloned. It copies the style's brush for the state,
		/// or resets the brush when the style has none.
		/// </summary>
		internal void ResetBackground(ElementState state)
		{
			if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) != 0)
			{
				ResetActualDrawObjects(DrawObjects.Flags.BkgndChanged);
				UIAppearance msp = m_baseAppearance.Appearance(state);
				UIAppearance bsp = null;
				if (m_baseAppearance.Style != null)
					bsp = m_baseAppearance.Style.UIBaseAppearance.Appearance(state);
				if (bsp != null)
					UIAppearance.CopyBrush(ref msp, bsp);
				else
					UIAppearance.ResetBrush(msp);
				// The border offset is reset because the state's brush, and with it the border,
				// may have changed.
				m_baseAppearance.MaxAvailableBorder = -1;
			}
		}

		internal virtual void AddAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
                UIBrush brush = appearance.m_brush;
				// Brushes that already report a handler are skipped, so repeated calls do not
				// subscribe twice.
				if (brush != null && !brush.HasPropertyChangedEvent)
				{
					brush.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
				}
			}
		}
		internal virtual void RemoveAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null)
			{
                UIBrush brush = appearance.m_brush;
				if (brush != null && brush.HasPropertyChangedEvent)
				{
					brush.PropertyChanged -= new UIBrushEventHandler(OnBackgroundChanged);
				}
			}
		}

		protected internal virtual void OnApplyStyle(UIStyle style)
		{		
			// Copies padding and corner settings from the style, and its size only when the
			// element has no parent. A private appearance is disposed and the style's appearance
			// taken; outside WinCE it is then made private again and marked Custom, so on WinCE
			// the element keeps the style's appearance.
			UIElementAppearance appearance = style.UIBaseAppearance;
			m_padding = style.m_padding;
            m_roundedCornerStyles = style.m_roundedCornerStyles;
			m_roundedCornerRadius = style.m_roundedCornerRadius;
			if (m_parent == null && !style.Size.IsEmpty)
				this.Size = style.Size;
			if (appearance != null)
			{
				if (m_baseAppearance != null && IsAppearanceCloned)
					DisposeAppearance();
				ResetFlags(ElementInternalFlags.AppearanceCloned);
				m_baseAppearance = appearance;
			}
			if(!WinCEPlatform && m_baseAppearance != null)
			{
				CloneElementStyle(m_baseAppearance);
				m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;
			}

            // Runs after the possible switch so it resets the appearance the element keeps.
            m_baseAppearance.MaxAvailableBorder = -1;

        }
        #endregion



		#endregion

		#region IUISerializable

		#region Identification
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get
			{
				// Unset names fall back to the designer site name, then to an empty string, so
				// Name never returns null.
				string n = m_name;
				if (String.IsNullOrEmpty(n))
				{
					if (Site != null)
						n = Site.Name;
					if (n == null)
						n = "";
				}
				return n;
			}
			set 
			{
				// Empty strings are stored as null, so a cleared name also falls back to the site
				// name.
				if (String.IsNullOrEmpty(value))
					m_name = null;
				else
					m_name = value;
			}
		}
		#endregion

		#region Serialization
        public void WriteXml(UIWriter writer, string name)
        {
            System.Type type = this.GetType();
            string typeName = type.FullName;
            writer.WriteStartElement(name);
            // Types in the two library namespaces are written without that prefix (a type named
            // Renvaren.UIElements.X.Y becomes X.Y); all others use the assembly-qualified name.
            if (typeName.StartsWith("Renvaren.UIElements."))
                writer.WriteAttributeString("Type", typeName.Substring("Renvaren.UIElements.".Length));
            else if (typeName.StartsWith("Renvaren.UICharts."))
                writer.WriteAttributeString("Type", typeName.Substring("Renvaren.UICharts.".Length));
            else
                writer.WriteAttributeString("Type", type.AssemblyQualifiedName);

			// Templates and passive templates write neither name nor flags.
			if ((m_privateFlags & (ElementInternalFlags.Template | ElementInternalFlags.PassiveTemplate)) == 0)
			{
                name = this.Name;
                if (!String.IsNullOrEmpty(name))
                    writer.WriteAttributeString("Name", name);
                // Only serializable flags are written, and only when they differ from DefaultFlags
                // limited by the same constant mask that ReadXml applies.
                ElementInternalFlags mask = (m_privateFlags & ElementInternalFlags.SerializableMask);
                if ((uint)mask != ((uint)DefaultFlags() & 2279))
                    writer.WriteAttributeString("Flags", ((uint)mask).ToString());
			}
            OnWriteXml(writer);
            writer.WriteEndElement();
        }

        protected internal virtual void OnWriteXml(UIWriter writer)
		{
			// Writes layout, then padding when it differs from the style (unscaled by the writer's
			// DPI factors), then cached properties, then the private appearance if any.
			PropertyCache src = writer.GetProperties(this);
			m_layout.WriteXml(writer, null);
            if (this.ShouldSerializePadding())
                writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));

            src.Write(writer, this, null, false);
			if (this.IsAppearanceCloned)
				this.m_baseAppearance.Write(writer);
        }        

		public void ReadXml(UIReader reader)
		{
			// Starts from the defaults, so flags missing from the attributes keep their default
			// values.
			m_privateFlags = DefaultFlags();
			ElementLayout l = ElementLayout.Empty;
			Thickness padding = Thickness.Empty;
			Size sz = Size.Empty;
			// Recorded before the attribute loop moves the reader off the element node.
			bool emptyContent = reader.IsEmptyElement;
			while (reader.MoveToNextAttribute())
			{
				string name = reader.Name;
				switch (name)
				{
					case "Name":
						Name = reader.Value;
						break;
					case "Flags":
                        // Keeps only the listed flags, dropping among others Hidden, Disabled,
                        // Pressed, IsFocusable, Template, ClipContent and AutoSizeMode, then ORs
                        // in the attribute's bits limited by the same constant mask WriteXml uses.
                        m_privateFlags &= (ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate
							| ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.RedrawSuspended
								| ElementInternalFlags.TransparentMouse | ElementInternalFlags.LayoutUpdated 
                                | ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized 
                                    | ElementInternalFlags.SaveBackground | ElementInternalFlags.RearrangePanel 
                                        | ElementInternalFlags.IsRearranging | ElementInternalFlags.RecalculateBounds 
                                            | ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating
												| ElementInternalFlags.AbsoluteBounds | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize
													| ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden 
                                                        | ElementInternalFlags.CanInvalidateTemplate | ElementInternalFlags.IsUpdatingLayout 
                                                            | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned);

						m_privateFlags |= (ElementInternalFlags)((uint)System.Convert.ToUInt32(reader.Value) & 2279);
						break;						
					case "Padding":
						m_padding.FromShortString(reader.Value);
						break;
                    case "GridLocation":
                        UIElement me = this as UIElement;
                        me.GridLocation = new GridLocation(reader.Value);
                        break;
					#region layout
					case "Location":
						l.Location = (Point)TypeConverterEx.ToPoint(reader.Value);
						break;
					case "Size":
						l.Size = (Size)TypeConverterEx.ToSize(reader.Value);
						break;
					// Margin implies stretching on both axes; a later HAlignment or VAlignment
					// attribute overrides that.
					case "Margin":
						l.Margin = new Thickness(reader.Value);
						l.HorizontalAlignment = HAlignment.Stretch;
						l.VerticalAlignment = VAlignment.Stretch;
						break;
					case "HAlignment":
						l.HorizontalAlignment = (HAlignment)Enum.Parse(typeof(HAlignment), reader.Value, true);
						break;
					case "VAlignment":
						l.VerticalAlignment = (VAlignment)Enum.Parse(typeof(VAlignment), reader.Value, true);
						break;
					// Left, Top, Right and Bottom are collected in a local and applied as the
					// layout margin; Width and Height become its size.
					case "Left":
						padding.Left = System.Convert.ToInt32(reader.Value);
						break;
					case "Top":
						padding.Top = System.Convert.ToInt32(reader.Value);
						break;
					case "Right":
						padding.Right = System.Convert.ToInt32(reader.Value);
						break;
					case "Bottom":
						padding.Bottom = System.Convert.ToInt32(reader.Value);
						break;
					case "Width":
						sz.Width = System.Convert.ToInt32(reader.Value);
						break;
					case "Height":
						sz.Height = System.Convert.ToInt32(reader.Value);
						break;
					#endregion
					case "Type": // strange attribute, we dont need it here
						break;
					case "Assembly": // strange attribute, we dont need it here
						break;

					default:
                        // Any other attribute is set as a property of the same name through the
                        // reader.
                        reader.SetPropertyValue(this, name, reader.Value);
						break;
				}
				// Runs after every attribute, so the layout reflects everything read so far; an
				// all-zero size or side set does not replace values from Size or Margin.
				if (!sz.IsEmpty)
					l.Size = sz;
				if (!padding.IsEmpty)
					l.Margin = padding;
				m_layout = l;
			}
			// check also child elements
			if (!emptyContent)
				OnReadXml(reader);
			// Same finishing flags as the constructor: StyleInitialized enables invalidation and
			// RecalculateBounds makes the first Bounds read recompute.
			m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RecalculateBounds;
			ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
		}

		protected internal virtual void OnReadXml(UIReader reader)
		{
			// Reads child elements until the matching end element: Property elements set a
			// property, elements accepted by OnReadDescendantElement are consumed there, and
			// others set a property named after the element.
			while (reader.Read())
			{
                if (reader.NodeType == XmlNodeType.Element)
                {
					string elementName = reader.Name;

                    if (elementName == "Property")
                        reader.ReadAndSetPropertyElement(this);
                    else if (!this.OnReadDescendantElement(reader, elementName))
                        reader.SetProperty(this, elementName);
                }
				else if (reader.NodeType == XmlNodeType.EndElement)
					return;
			} // end while
		}

		protected internal virtual bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			// A Brush element whose Name matches one of the state background names, from Normal to
			// Disabled, becomes that state's brush through SetClonedBackground, which makes the
			// appearance private; other brush names are set as a property of that name.
			if (elementName == "Brush")
			{
                string brushName = reader["Name"];
                for (ElementState state = ElementState.Normal; state <= ElementState.Disabled; state++)
                {
                    if (brushName == UIStyle.bkgndNames[(int)state])
                    {
                        UIBrush brush = new UIBrush(reader);
                        this.SetClonedBackground(state, brush);
                        return true;
                    }
                }
                return reader.SetProperty(this, brushName);
			}
			return false;
		}
		#endregion

		#endregion
	}
}
