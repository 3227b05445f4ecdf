/*
 * Provides the base element type for a retained-mode UI: a component with a rectangle, a requested
 * layout, padding, rounded corners and a background brush, which a hosting control paints and
 * invalidates. Properties write into m_layout, m_padding and the appearance's brush, then raise
 * flags in m_privateFlags such as RecalculateBounds or LayoutUpdated; getters such as Bounds,
 * Width and Size turn those flags back into computed m_Bounds only when they are read. The
 * appearance is shared with a style until the first edit clones it, which also subscribes
 * OnBackgroundChanged to its brushes. DrawElement temporarily switches the element to absolute
 * drawing coordinates, sets up rounded and content clips, and calls OnPaintBackground and OnPaint.
 * WriteXml and ReadXml save and restore the flags, layout, padding, properties and cloned brushes
 * through UIWriter and UIReader.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Renvaren.UIElements
{
	#region class UIRectangle
	/// <summary>
	/// Base element that keeps layout, bounds, appearance and flag state, and relies on overrides
	/// such as ResetActualDrawObjects, OnPaint, OnLayoutChanged and OnResize for the work specific
	/// to derived elements.
	/// </summary>
	[FilterElement("Renvaren.UIElements.Design.FilterElement")]
	public class UIRectangle : Component, IUISerializable
	{

		// private fields
		internal bool			m_isDisposed = false;

		/// <summary>
		/// Either the style's shared appearance or this element's own clone; the AppearanceCloned
		/// flag in m_privateFlags tells which, and only a clone is changed, unhooked or disposed
		/// here.
		/// </summary>
		internal UIElementAppearance m_baseAppearance = null;

		/// <summary>
		/// Set once by the static constructor; on Windows CE, style appearances are not cloned in
		/// OnApplyStyle or OnSaveAppearanceToTheme, and every brush change marks the appearance
		/// Custom.
		/// </summary>
		internal static bool WinCEPlatform = false;

		/// <summary>
		/// Stored as short, so RoundedCornerRadius and ScaleLayout truncate their int or float
		/// results on assignment.
		/// </summary>
		internal short			m_roundedCornerRadius;

		// ElementInternalFlags that indicates the default element appearance
		// (valid for all derived controls, not valid for panel or containers) are
		// [Hidden | LayoutUpdated | StyleInitialized | RecalculateBounds ]

		internal ElementInternalFlags	m_privateFlags = 0;

		/// <summary>
		/// Which corners get rounded; None makes GetCornerRoundRadius report 0 whatever the radius.
		/// </summary>
		internal RoundedCornerStyles	m_roundedCornerStyles = RoundedCornerStyles.All;

		/// <summary>
		/// The requested layout (location, size, margin, alignments); m_Bounds is computed from it
		/// against the parent's content rectangle.
		/// </summary>
		internal ElementLayout		m_layout = ElementLayout.Empty;
		/// <summary>
		/// Returned by LayoutBehavior and checked by the Location, Width, Height, Size and Bounds
		/// setters before they change anything.
		/// </summary>
		internal LayoutBehaviorRules m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;

		internal Rectangle			m_Bounds = Rectangle.Empty;                         // the internal representation of bounds with absolute coordinates

		/// <summary>
		/// Inner spacing between the border and the content; ContentRectangle, DesiredSize and the
		/// AddBorderAndPadding helpers add it together with the border width.
		/// </summary>
		internal Thickness			m_padding	= Thickness.Empty;

		internal UIControl			m_parent = null;                                    // control parent

		internal UIElementControl		m_control = null;                                   // UIElementControl container

		/// <summary>
		/// Arbitrary user data, neither read nor changed by the element itself.
		/// </summary>
		private object				m_tag;
		/// <summary>
		/// Holds null rather than an empty string; the Name getter then falls back to the designer
		/// site name.
		/// </summary>
		private string				m_name;
		/// <summary>
		/// Which bounds parts still wait for the included scaling factor; it starts as All and
		/// becomes None after the first included scaling.
		/// </summary>
		private BoundsSpecified		m_requiredScaling = BoundsSpecified.All;

		/// <summary>
		/// Public-style switch left in the field list; the methods here decide on invalidation
		/// through m_privateFlags only.
		/// </summary>
		internal bool				DoInvalidate = true;

		// constructors
		static UIRectangle()
		{
            // Detects Windows CE once per process, before any instance is built, so the
            // per-instance checks only read a static bool.
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				WinCEPlatform = true;
			}
		}

		/// <summary>
		/// Builds the element from the current theme's default style, because a null style sends
		/// OnInitializeStyle to UIThemeManager.CurrentTheme.
		/// </summary>
		public UIRectangle(): this(null, null)
		{
		}

        /// <summary>
        /// Applies the given style, or the theme's one when style is null, optionally choosing a
        /// named sub-style; name is a style name, not the element's Name.
        /// </summary>
        internal UIRectangle(UIStyle style, string name)
        {
            // Must run first: it assigns m_baseAppearance, which the next line writes to.
            OnInitializeStyle(style, name);
			
			// -1 marks the border width as not yet known, so border-dependent sizes are worked out
			// again from the applied appearance.
			m_baseAppearance.MaxAvailableBorder = -1;

            // Replaces every flag set during style initialisation except AppearanceCloned, which
            // records whether the style step left this element owning its appearance; the three
            // added flags force a first layout and bounds pass.
            m_privateFlags = DefaultFlags() | 
                ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RecalculateBounds |
                (m_privateFlags & ElementInternalFlags.AppearanceCloned);
        }

        /// <summary>
        /// Flags a freshly built or freshly read element starts with; ReadXml resets to them and
        /// WriteXml compares against them to skip a redundant Flags attribute.
        /// </summary>
        internal virtual ElementInternalFlags DefaultFlags()
        {
            return ElementInternalFlags.Template;
        }

		// disposable pattern
		protected override void Dispose( bool disposing )
		{
			// Set before detaching, so ShouldSerialize methods and GetClonedBackground treat the
			// element as disposed from here on.
			m_isDisposed = true;

			// On explicit disposal the element is removed from its parent panel through the Parent
			// setter.
			if(disposing)
				this.Parent = null;

			// Cleared even on the finalizer path, where the Parent setter is not run.
			m_parent = null;

			// Component disposal runs before the appearance is released below.
			base.Dispose (disposing);

			// Only an owned, cloned appearance is unhooked and disposed; a shared style appearance
			// is left alone.
			if (disposing)
			{
				DisposeAppearence();
			}

			m_parent = null;
		}

		/// <summary>
		/// Becomes true at the start of Dispose and never returns to false.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDisposed
		{
			get { return m_isDisposed; }
		}

		// Scaling -------------------------------------------------------------

		internal bool IsScaled
		{
			// Set by the protected ScaleElement after the layout is scaled once; ResetScaleFlag
			// clears it so a later scaling pass applies again.
			get { return (m_privateFlags & ElementInternalFlags.IsScaled) != 0; }
		}

		/// <summary>
		/// Entry point for scaling; derived elements can override it to scale more before or after
		/// the base step.
		/// </summary>
		internal virtual void Scale(SizeF includedFactor, SizeF excludedFactor)
		{   
			ScaleElement(includedFactor, excludedFactor);
		}
		

		// call it on UIForm or UIControl after scaling of all childs
		internal void ScaleElement(SizeF includedFactor, SizeF excludedFactor)
		{
			// An empty SizeF (0 by 0) means no included factor was passed.
			bool included = (!includedFactor.IsEmpty);

			// The included factor applies to the parts still listed in m_requiredScaling, so an
			// element already scaled once (None) skips it.
			if (included && m_requiredScaling != BoundsSpecified.None)
			{
				ScaleElement(includedFactor, m_requiredScaling);
			}

			// The excluded factor covers the complementary parts.
			if (!excludedFactor.IsEmpty)
			{
				// Example: with m_requiredScaling = All the complement is None and nothing is
				// applied here; after the first included pass it is None, so the complement is All
				// and the excluded factor scales everything.
				BoundsSpecified unusedScaling = ~m_requiredScaling & BoundsSpecified.All;
				if (unusedScaling != BoundsSpecified.None)
				{
					ScaleElement(excludedFactor, unusedScaling);
				}
			}

			// we are unscaled because UIElement.Bounds is scaled after scaling of whole tree, not ealier
			if (included)
			{
				// Recorded only when an included factor was given, so later calls use just the
				// excluded factor.
				m_requiredScaling = BoundsSpecified.None;
			}
		}

		// scales all loaded properties
		protected virtual void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// A factor of exactly 1 by 1 changes nothing, so no flags or events are raised.
			if (factor.Width == 1 && factor.Height == 1)
				return;

			// The base version ignores specified and scales the layout at most once until
			// ResetScaleFlag clears IsScaled.
			if ((m_privateFlags & ElementInternalFlags.IsScaled) == 0)
			{
				ScaleLayout(factor);
				m_privateFlags |= ElementInternalFlags.IsScaled | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel;
				OnLayoutChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Assigning masks the value to BoundsSpecified.All so stray bits are dropped.
		/// </summary>
		private BoundsSpecified RequiredScaling
		{
			get {return m_requiredScaling;}
			set {m_requiredScaling = value & BoundsSpecified.All;}
		}

		/// <summary>
		/// Scales layout, padding, corner radius and the appearance together, so a 1.5 factor turns
		/// a radius of 6 into 9 and a 3-pixel padding side into the layout type's scaled result.
		/// </summary>
		internal void ScaleLayout(SizeF factor)
		{
			m_layout.Scale(factor.Width, factor.Height);
			m_padding.Scale(factor.Width, factor.Height);
			// Only the horizontal factor is used for the radius; 7 × 1.5 = 10.5 is truncated to 10
			// by the short cast.
			m_roundedCornerRadius = (short)(m_roundedCornerRadius * factor.Width);

			if (m_baseAppearance != null)
			{
				m_baseAppearance.Scale(factor.Width, factor.Height, (Site != null && Site.DesignMode));
			}
			
			// Scaled sizes make every cached layout value stale, so all layout-change bits are
			// raised and the autosize result is dropped.
			m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
			m_privateFlags &= ~ElementInternalFlags.ValidAutoSize;

			// Cached drawing objects built for the old sizes must be rebuilt.
			ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
		}

		/// <summary>
		/// Clears IsScaled on this element and, for a UIPanel, recursively on every child, so a
		/// whole subtree can be scaled again.
		/// </summary>
		internal void ResetScaleFlag()
		{
			m_privateFlags &= ~ElementInternalFlags.IsScaled;

			// Only panels have children to recurse into; other elements stop here.
			if (this is UIPanel)
			{
				foreach(UIElement element in ((UIPanel)this).Children)
				{
					element.ResetScaleFlag();
				}
			}
		}
		// Background brush properties ---------------------------------------------------

		[XmlIgnore]
		public Color BackColor
		{
			// Reads the brush of the current appearance, which may still be the style's shared
			// one.
			get {return m_baseAppearance.m_brush.BackColor;}
			set 
			{
				// An empty colour is stored as Transparent, so ShouldSerializeBackColor compares
				// against Transparent when there is no style.
				if (value.IsEmpty)
					value = Color.Transparent;

				// Cached drawing objects are reset even when the colour does not change.
				ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.BackColor != value) 
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BackColor = value;
					Invalidate();
				}
			}
		}

        /// <summary>
        /// Only an owned appearance is serialised, and only when its colour differs from the
        /// style's back colour, or from Transparent when there is no style brush.
        /// </summary>
        protected internal virtual bool ShouldSerializeBackColor()
        {
            if (m_isDisposed || !IsAppearanceCloned)
                return false;
            UIBrush styleBack = StyleBackground;
            return BackColor != (styleBack != null ? styleBack.BackColor : Color.Transparent);
       }

		/// <summary>
		/// Writing any differing value clones the appearance first, through GetClonedBackground, so
		/// the style stays unchanged.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public int Opacity
		{
			get {return m_baseAppearance.m_brush.Opacity;}
			set 
			{
				ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.Opacity != value) 
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).Opacity = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Replacing the gradient follows the same clone-then-write path as BackColor; null removes
		/// it.
		/// </summary>
		[XmlIgnore]
		public GradientColor BackgroundGradient
		{
			get {return m_baseAppearance.m_brush.Gradient;}
			set 	
			{
				ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.Gradient != value)
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).Gradient = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// A gradient is written only when the brush reports it can draw it.
		/// </summary>
		protected virtual bool ShouldSerializeBackgroundGradient()
		{
            return !m_isDisposed && (BackgroundGradient != null) && BackgroundGradient.CanDraw;
		}

		public virtual void ResetBackgroundGradient()
		{
			BackgroundGradient = null;
		}

		/// <summary>
		/// The image is held by the brush; a differing value clones the appearance and invalidates
		/// the element.
		/// </summary>
		[XmlIgnore]
		public Image BackgroundImage
		{
			get 
			{
				return m_baseAppearance.m_brush.Image;
			}
			set 
			{
				ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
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

		/// <summary>
		/// Unlike the other background setters this one does not reset the cached drawing objects
		/// before writing.
		/// </summary>
		[XmlIgnore]
		public ImageLayout BackgroundImageLayout
		{
			get {return m_baseAppearance.m_brush.ImageLayout;}
			set 
			{
				if (m_baseAppearance.m_brush.ImageLayout != value) 
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).ImageLayout = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Tile is treated as the default and is not written.
		/// </summary>
		protected virtual bool ShouldSerializeBackgroundImageLayout()
		{
			return !m_isDisposed && (BackgroundImageLayout != ImageLayout.Tile);
		}

		public virtual void ResetBackgroundImageLayout()
		{
			BackgroundImageLayout = ImageLayout.Tile;
		}
	

		/// <summary>
		/// Always writes through a cloned background, even when the value is unchanged, and does
		/// not invalidate.
		/// </summary>
		[XmlIgnore]
		public ImageBrushProperties BackgroundImageProperties
		{
			get {return m_baseAppearance.m_brush.ImageBrushProperties;}
			set 
			{
				GetClonedBackground(m_baseAppearance, ElementState.Normal).ImageBrushProperties = value;
			}
		}

		protected virtual bool ShouldSerializeBackgroundImageProperties()
		{
			return !BackgroundImageProperties.IsEmpty;
		}
		
		public virtual void ResetBackgroundImageProperties()
		{
			BackgroundImageProperties = ImageBrushProperties.Empty;
		}

		/// <summary>
		/// Border width in pixels, read from the current brush.
		/// </summary>
		[XmlIgnore]
		public int BorderThickness
		{
			get {return m_baseAppearance.m_brush.BorderThickness;}
			set 
			{
				// Also writes when the brush flags a modified thickness, so an equal value can
				// still be stored again; no Invalidate is called here.
				if ((m_baseAppearance.m_brush.BorderThickness != value) ||
					((m_baseAppearance.m_brush.m_flags & BrushFlags.ModifiedThickness) != 0))
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BorderThickness = value;
					
				}
			}
		}

        /// <summary>
        /// Compares with the style thickness, or 1 without a style, after DPI scaling; e.g. style
        /// thickness 1 at a scale that maps 1 to 2 means a stored 2 is not written.
        /// </summary>
        protected internal virtual bool ShouldSerializeBorderThickness()
        {
            if (m_isDisposed || !IsAppearanceCloned)
                return false;
            UIBrush styleBack = StyleBackground;
            return BorderThickness != Constants.DPIScaleX(styleBack != null ? styleBack.BorderThickness : 1);
        }

		/// <summary>
		/// Empty colours become Transparent, as with BackColor.
		/// </summary>
		[XmlIgnore]
		public Color BorderColor
		{
			get {return m_baseAppearance.m_brush.BorderColor;}
			set 
			{
				if (value.IsEmpty)
					value = Color.Transparent;

				ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
				if (m_baseAppearance.m_brush.BorderColor != value) 
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).BorderColor = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Same rule as ShouldSerializeBackColor but for the border colour, read straight from the
		/// brush field.
		/// </summary>
		protected internal virtual bool ShouldSerializeBorderColor()
		{
            if (m_isDisposed || !IsAppearanceCloned)
                return false;
            UIBrush styleBack = StyleBackground;
            return m_baseAppearance.m_brush.BorderColor != (styleBack != null ? styleBack.BorderColor : Color.Transparent);
		}

		/// <summary>
		/// Forwards both ways to DisableBorderScale and is hidden from designer serialisation, so
		/// only the newer property is saved.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore][Obsolete("Use DisableBorderScale event instead.")]
		public bool DoNotScaleBorders
		{
			get {return DisableBorderScale;}
			set {DisableBorderScale = value;}
		}

		/// <summary>
		/// Stored on the brush; only a differing value clones the appearance.
		/// </summary>
		[XmlIgnore]
		public bool DisableBorderScale
		{
			get {return m_baseAppearance.m_brush.DisableBorderScale;}
			set 
			{
				if (m_baseAppearance.m_brush.DisableBorderScale != value) 
				{
					GetClonedBackground(m_baseAppearance, ElementState.Normal).DisableBorderScale = value;
				}
			}
		}

		// rounded corners ---------------------------------------------------
		internal int GetCornerRoundRadius
		{
			// 0 whenever the radius is not positive or no corner is selected, so callers can test
			// > 0 alone.
			get {return (m_roundedCornerRadius > 0 && m_roundedCornerStyles != RoundedCornerStyles.None)
				? m_roundedCornerRadius : 0;}
		}

		/// <summary>
		/// Serialised as an XML attribute; the setter truncates to short.
		/// </summary>
		[XmlAttribute]
		public int RoundedCornerRadius
		{
			get {return m_roundedCornerRadius;}
			set 
			{
				if (m_roundedCornerRadius != value) 
				{
					ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
					// The cached objects were reset before this store, so a later paint rebuilds
					// the rounded shape.
					m_roundedCornerRadius = (short)value;
					// Lets a derived element adjust its padding in place, passed by reference,
					// when the corner size changes.
					OnRoundedCornerRadiusChanged(ref m_padding);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Only for owned appearances, and only when different from the style radius after DPI
		/// scaling (0 without a style).
		/// </summary>
		protected internal virtual bool ShouldSerializeRoundedCornerRadius()
		{
			if (!IsAppearanceCloned)
				return false;
            return Constants.DPIScaleX(Style == null ? 0 : Style.m_roundedCornerRadius) != RoundedCornerRadius;
		}

		/// <summary>
		/// Base version leaves padding unchanged.
		/// </summary>
		protected virtual void OnRoundedCornerRadiusChanged(ref Thickness padding)
		{
		}

		/// <summary>
		/// Which corners are rounded; changes reset cached drawing objects and invalidate.
		/// </summary>
		[XmlAttribute]
		public RoundedCornerStyles RoundedCornerStyles
		{
			get {return m_roundedCornerStyles;}
			set 
			{
				if (m_roundedCornerStyles != value) 
				{
					ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);
					m_roundedCornerStyles = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeRoundedCornerStyles()
		{
			return RoundedCornerStyles != RoundedCornerStyles.All;
		}

		public virtual void ResetRoundedCornerStyles()
		{
			RoundedCornerStyles = RoundedCornerStyles.All;
		}

		// helper functions ---------------------------------------------------
		internal UIBrush GetClonedBackground(UIAppearance a, ElementState state)
		{
			// A disposed element gets the shared UIBrush.Empty, so setters after Dispose do not
			// build new brushes.
			if (m_isDisposed)
				return UIBrush.Empty;

			// First edit: clone the shared appearance, then use the clone's appearance for the
			// state, so the caller's appearance argument is ignored because it may belong to the
			// style.
			if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) == 0) 
			{
				CloneElementStyle(m_baseAppearance);
				a = m_baseAppearance.ValidAppearance(state);
			} else if (a == null) {
				// Already owned and no appearance given: pick the one for the state from the owned
				// appearance.
				a = m_baseAppearance.ValidAppearance(state);
			}

			// An existing brush is returned as is; its change handler was hooked when it was
			// cloned or created.
			if (a.m_brush != null)
				return a.m_brush;

			// A state appearance without a brush gets a new one, built with the argument -1.
			UIBrush b = new UIBrush(-1);
			a.m_brush = b;
			ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);

			// Hooked at most once, so brush property changes reach OnBackgroundChanged a single
			// time.
			if (!b.HasPropertyChangedEvent)
				b.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);

			return b;
		}

		/// <summary>
		/// Replaces the brush of one state on the owned appearance, unhooking and disposing the
		/// previous brush.
		/// </summary>
		internal void SetClonedBackground(ElementState state, UIBrush brush)
		{
			// Ensures the appearance is owned before its brush is replaced, so the style keeps its
			// own brushes.
			CloneElementStyle(m_baseAppearance);
			UIAppearance a = m_baseAppearance.ValidAppearance(state);
			// The old brush is unhooked before Dispose so it cannot call back into this element
			// afterwards.
			if (a.m_brush != null) 
			{
				if (a.m_brush.HasPropertyChangedEvent)
					a.m_brush.PropertyChanged -= new UIBrushEventHandler(OnBackgroundChanged);

				a.m_brush.Dispose();
			}

			// The new brush is subscribed unless it already has a PropertyChanged handler.
			if (!brush.HasPropertyChangedEvent)
				brush.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);

			a.m_brush = brush;
			ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
		}

		/// <summary>
		/// Makes the owned appearance transparent, cloning it first if needed.
		/// </summary>
		public void SetTransparentBackground()
		{
			// When cloning happens, CloneElementStyle resets the drawing objects itself; otherwise
			// it is done here.
			if (!CloneElementStyle(m_baseAppearance)) 
			{
				ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
			}

			m_baseAppearance.SetTransparent();
		}

		/// this function is very important, it must call on appearance change
		internal virtual void ResetActualDrawObjects(Internals.DrawObjects.Flags flags)
		{}

		// on paint overrided for interior drawing
		protected virtual void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
		}

		// bkgnd changed event
		protected virtual void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
            // On desktop platforms a gradient change on a brush that is not a gradient brush
            // leaves the appearance style as it is; any other change marks it Custom.
            if (!WinCEPlatform)
            {
                // Gradiend is the enum's own spelling; IsGradientBrush decides whether the
                // gradient actually takes effect.
                if (e.Property != BrushProperty.Gradiend || UIBrushBase.IsGradientBrush((UIBrush)sender))
                    m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;
            }
            else
            {
                m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;
            }
            
            ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);

			// A border thickness change alters the content area, so it takes the layout path
			// instead of a plain repaint.
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
			{
				// Forces the maximal border width to be worked out again, then lets derived
				// padding follow, drops the autosize result and asks for a panel rearrangement.
				m_baseAppearance.MaxAvailableBorder = -1;
				OnRoundedCornerRadiusChanged(ref m_padding);
				SetAutoSizeInvalid();
				m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel;
				OnLayoutChanged(EventArgs.Empty);
			} else {
				this.Invalidate();
			}
		}

		// Invalidate, Update and Refresh functions
		// --------------------------------------------------------------------

		[Obsolete("Use CreateGraphicsEx instead.")]
		public Graphics CreateGraphics()
		{
			UIGraphics uig = UIGraphics.FromElement(this);
			return uig.Graphics;
		}

		public UIGraphics CreateGraphicsEx()
		{
			return (UIGraphics.FromElement(this));
		}

        /// <summary>
        /// Asks the hosting control to repaint r, given in element coordinates; a rectangle whose X
        /// is int.MaxValue stands for the whole element. Returns true only when the control was
        /// asked to repaint.
        /// </summary>
        public bool Invalidate(Rectangle r)
		{
            // Elements with suppressing flags, or whose style is not yet initialised, never
            // invalidate.
            if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                return false;
            // Template elements that may not invalidate only raise OnInvalidated in local
            // coordinates, so painting code can observe the request.
            if ((m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template)
            {
                // Both template bits are tested; a template also needs CanInvalidateTemplate to
                // reach the control.
                if ((m_privateFlags & ElementInternalFlags.CanInvalidateTemplate) == 0)
                {
                    // this is for invalidation eventing from the painting code
                    OnInvalidated(new UIInvalidateEventArgs(r.X == int.MaxValue ? 
                        new Rectangle(0, 0, m_Bounds.Width, m_Bounds.Height) : r));
                    return false;
                }

                // block invalidation if any of parents is hidden
                if (m_parent != null && !m_parent.ElementIsVisible)
                    return false;
            }

            // Without a control that can invalidate, OnNotInvalidated is called instead.
            if (m_control != null && m_control.CanInvalidate)
			{
                // The sentinel becomes 0,0,Width,Height; reading Width may first recalculate
                // bounds.
                if (r.X == int.MaxValue)
                    r = new Rectangle(0, 0, Width, Height);

                // Empty or negative areas are not sent to the control.
                if (r.Width <= 0 || r.Height <= 0)
                    return false;

                // The event keeps the element-relative rectangle, captured before conversion.
                UIInvalidateEventArgs e = new UIInvalidateEventArgs(r);
                // The control expects its own coordinates, so the rectangle is moved through the
                // parent chain.
                r = ElementToContainer(r);
				m_control.Invalidate(r);
                OnInvalidated(e);
                return true;
            }
            else
            {
                OnNotInvalidated();
                return false;
            }
        }

        /// <summary>
        /// Invalidates the whole element by passing the int.MaxValue sentinel.
        /// </summary>
        public bool Invalidate()
		{
			return Invalidate(new Rectangle(int.MaxValue, 0, 0, 0));
		}

        /// <summary>
        /// Like Invalidate, but an explicit r is relative to the content area (inside padding and
        /// border) and the sentinel means the whole content rectangle.
        /// </summary>
        public bool InvalidateContent(Rectangle r)
		{
            if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                return false;
            if ((m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template)
            {
                if ((m_privateFlags & ElementInternalFlags.CanInvalidateTemplate) == 0)
                {
                    // this is for invalidation eventing from the painting code
                    OnInvalidated(new UIInvalidateEventArgs(r.X == int.MaxValue ?
                        new Rectangle(0, 0, m_Bounds.Width, m_Bounds.Height) : r));
                    return false;
                }

                // block invalidation if any of parents is hidden
                if (m_parent != null && !m_parent.ElementIsVisible)
                    return false;
            }

            if (m_control != null && m_control.CanInvalidate)
			{
                // ContentRectangle is in element coordinates, so the sentinel case converts with
                // ElementToContainer below.
                bool bkgndInvalidation = (r.X == int.MaxValue);
                // An element with no room left inside padding and border yields an empty rectangle
                // and returns false.
                if (bkgndInvalidation) r = ContentRectangle;
                
                if (r.Width <= 0 || r.Height <= 0)
                    return false;

                // The event receives the rectangle before conversion, in element or content
                // coordinates depending on the case.
                UIInvalidateEventArgs e = new UIInvalidateEventArgs(r);
                // An explicit r is content-relative and is converted with ContentToContainer,
                // which also adds this element's content offset.
                if (bkgndInvalidation) r = ElementToContainer(r);
                else r = ContentToContainer(r);
                m_control.Invalidate(r);
                OnInvalidated(e);
                return true;
			}
            else
            {
                OnNotInvalidated();
                return false;
            }
		}

		/// <summary>
		/// Invalidates the whole content area through the sentinel.
		/// </summary>
		public bool InvalidateContent()
		{
			return InvalidateContent(new Rectangle(int.MaxValue, 0, 0, 0));
		}

        /// <summary>
        /// Hook called when an invalidation could not be sent to a control.
        /// </summary>
        internal virtual void OnNotInvalidated()
        { }

		/// <summary>
		/// Forces the hosting control to process pending paints; does nothing without a control.
		/// </summary>
		public void Update()
		{
			if (m_control != null)
				m_control.Update();
		}

		/// <summary>
		/// Updates only when the invalidation actually reached the control.
		/// </summary>
		public virtual void Refresh()
		{
			if (Invalidate())
				if (m_control != null)
					m_control.Update();
		}

        /// <summary>
        /// Same gates as Invalidate without side effects; unlike Invalidate it does not check
        /// whether the parent is hidden.
        /// </summary>
        internal bool CanInvalidate
        {
            get
            {
                if ((m_privateFlags & ElementInternalFlags.NoInvalidationFlags) != 0 || (m_privateFlags & ElementInternalFlags.StyleInitialized) == 0)
                    return false;
                // True only for a template lacking CanInvalidateTemplate, which then cannot
                // invalidate.
                if ((m_privateFlags & (ElementInternalFlags.Template | ElementInternalFlags.CanInvalidateTemplate)) == ElementInternalFlags.Template)
                    return false;
                return m_control != null && m_control.CanInvalidate;
            }
        }

		/// <summary>
		/// Invalidates the union of the current area and a new one given in parent coordinates.
		/// </summary>
		private bool InvalidateChange(Rectangle newRect)	// absolute, old + new
		{
			Size size = this.Size;
			Point loc = this.Location;
			Rectangle oldRect = new Rectangle(0, 0, size.Width, size.Height);
			// Example: Location (10,10), size 50×20, new (15,10,50,20) becomes local (5,0,50,20);
			// the union with (0,0,50,20) is (0,0,55,20).
			newRect = new Rectangle(newRect.X - loc.X, newRect.Y - loc.Y, newRect.Width, newRect.Height);
			return Invalidate(Rectangle.Union(oldRect, newRect));
		}

        protected virtual void OnInvalidated(UIInvalidateEventArgs e)
        { }

		// Transformation functions ------------------------------------------

		// transform point between parent and one's subelement
		internal virtual bool TransformToContainer(ref Point point, UIElement child)
		{
			// Adds this element's position and content offset, turning a point in its content area
			// into its parent's content coordinates.
			Point pLoc = this.Bounds.Location;
			Point cLoc = this.ContentLocation;

			point.Offset(pLoc.X + cLoc.X, pLoc.Y + cLoc.Y);
			// The base version always returns false; ElementToContainer ignores the result.
			return false;
		}

		/// <summary>
		/// Exact inverse of TransformToContainer for the base element: subtracts position plus
		/// content offset.
		/// </summary>
		internal virtual void TransformFromContainer(ref Point point, UIElement child)
		{
			Point pLoc = this.Bounds.Location;
			Point cLoc = this.ContentLocation;

			point.Offset(-(pLoc.X + cLoc.X), -(pLoc.Y + cLoc.Y));
		}

		/// <summary>
		/// Converts a point from control coordinates to this element's coordinates by removing its
		/// own position and then each ancestor's offsets.
		/// </summary>
		public Point ElementFromContainer(Point containerCoordinates)
		{
			Rectangle b = this.Bounds;
			// Bounds may first recalculate, so the offset is current.
			containerCoordinates.Offset(-b.X, -b.Y);
			
			UIElement parent = Parent;
			UIElement child = this as UIElement;

			// Walks to the root; every ancestor removes its position and content offset.
			while(parent != null)
			{
				parent.TransformFromContainer(ref containerCoordinates, child);
				child = parent;
				parent = parent.Parent;
			}

			return containerCoordinates;
		}

		/// <summary>
		/// Only the location is converted; the size is kept.
		/// </summary>
		public Rectangle ElementFromContainer(Rectangle containerCoordinates)
		{
			Point p = ElementFromContainer(containerCoordinates.Location);
			return new Rectangle(p.X, p.Y, containerCoordinates.Width, containerCoordinates.Height);
		}

		/// <summary>
		/// This element's whole rectangle in control coordinates.
		/// </summary>
		public Rectangle ElementToContainer()
		{
			Point p = ElementToContainer(Point.Empty);
			return new Rectangle(p.X, p.Y, m_Bounds.Width, m_Bounds.Height);
		}

		/// <summary>
		/// Converts a point from this element's coordinates into the hosting control's coordinates.
		/// </summary>
		public Point ElementToContainer(Point point)
		{
			// Reading Bounds recalculates pending bounds, so the m_Bounds.Y read next is current.
			point.X += Bounds.Location.X;
			point.Y += m_Bounds.Y;

			// While painting, DrawElement sets AbsoluteBounds and puts the drawing position into
			// m_Bounds, which is already in control coordinates, so no walk is needed.
			if ((m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
			{
				UIElement parent = Parent;
				UIElement child = this as UIElement;

				while(parent != null)
				{
                    parent.TransformToContainer(ref point, child);

					// Stops at an ancestor being drawn, since its bounds already hold its drawing
					// position. Example: element at (10,5), parent at (20,30) with content offset
					// (2,2): (0,0) becomes (10,5) then (32,37).
					if ((parent.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0)
						return point;

					child = parent;
					parent = parent.Parent;
				}
			}

			return point;
		}
    		
		/// <summary>
		/// Moves only the location and keeps the size.
		/// </summary>
		public Rectangle ElementToContainer(Rectangle r)
		{
			Point p = ElementToContainer(r.Location);
			return new Rectangle(p.X, p.Y, r.Width, r.Height);
		}

        /// <summary>
        /// The content area in control coordinates.
        /// </summary>
        public Rectangle ContentToContainer()
		{
			return ElementToContainer(ContentRectangle);
		}

		/// <summary>
		/// Converts a content-relative rectangle, keeping its size.
		/// </summary>
		public Rectangle ContentToContainer(Rectangle r)
		{
			Point p = ContentToContainer(r.Location);
			return new Rectangle(p.X, p.Y, r.Width, r.Height);
		}

		/// <summary>
		/// Starts with this element itself, so its own position and content offset are added before
		/// each ancestor's; a non-UIElement returns the point unchanged.
		/// </summary>
		public Point ContentToContainer(Point point)
		{
			UIElement element = (this as UIElement);

			// Each step passes the element as its own child argument, which the base transform
			// ignores.
			while(element != null)
			{
				element.TransformToContainer(ref point, element);
				element = element.Parent;
			}

			return point;
		}

		/// <summary>
		/// Inverse of ContentToContainer for rectangles, keeping the size.
		/// </summary>
		public Rectangle ContentFromContainer(Rectangle containerCoordinates)
		{
			Point p = ContentFromContainer(containerCoordinates.Location);
			return new Rectangle(p.X, p.Y, containerCoordinates.Width, containerCoordinates.Height);
		}

		/// <summary>
		/// Subtracts this element's and every ancestor's offsets; the order does not matter for
		/// plain offsets.
		/// </summary>
		public Point ContentFromContainer(Point containerCoordinates)
		{
            UIElement element = (this as UIElement);

			while(element != null)
			{
				element.TransformFromContainer(ref containerCoordinates, element);
				element = element.Parent;
			}

			return containerCoordinates;
		}

        // Protected functions ------------------------------------------------

        // protected methods for derivered controls ---------------------------
        
		protected virtual void OnLayoutChanged(System.EventArgs e)
		{}

        /// <summary>
        /// Tests whether a visible element, placed at location, fully covers the clip rectangle
        /// inside its rounded corners; on success location is moved to the covering area.
        /// </summary>
        internal bool ContainClip(ref Rectangle clip, ref Point location)
        {
            // can be optimized, non-visible element should be detected by parent before this call
            if ((m_privateFlags & ElementInternalFlags.HiddenMask) == 0)
            {
                // Bounds are in parent coordinates; location shifts them into the caller's frame.
                Rectangle r = Bounds;
                r.Offset(location.X, location.Y);

                // check for roundedarea
                int roundOffset = this.GetCornerRoundRadius;
                // Rounded corners shrink the safe area by the offset that the corner radius and
                // border imply.
                if (roundOffset > 0)
                {
                    // CornerRoundOffset combines the radius with the maximal border width; a
                    // non-positive result leaves the rectangle as is.
                    roundOffset = UIBrushBase.CornerRoundOffset( roundOffset, BorderOffset );
                    if ( roundOffset > 0 )
                        r.Inflate(-roundOffset, -roundOffset);
                }

                // check if clip contain this element
                if (r.Contains(clip))
                {
                    // The new location is the shrunken rectangle's origin moved once more by
                    // roundOffset.
                    location = r.Location;
                    location.Offset(roundOffset, roundOffset);
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Paints the element at pos in drawing coordinates: background, content and optional
		/// external frame, using clip regions for rounded corners and content.
		/// </summary>
		internal virtual void DrawElement(UIPaintEventArgs e, Point pos)
		{
			UIBrush brush = m_baseAppearance.m_brush;
			Point oldPoint = Bounds.Location;
			Graphics g = e.Graphics;
			UIClip newClip = UIClip.Empty;
			UIClip oldClip = e.Clip;
			// A rounded clip may already be requested through ClipRoundedBounds, or is decided
			// below.
			bool clipRoundedArea = (m_privateFlags & ElementInternalFlags.ClipRoundedBounds) != 0;
            bool replaceClip = false;
			int oldRoundClipCounter = e.RoundClipCounter;

			// The brush needs the current corner geometry before it builds any clip or path.
			brush.SetCorners(m_roundedCornerRadius, m_roundedCornerStyles);
			// From here until the end of the method, bounds and transforms use absolute drawing
			// coordinates, so children and ElementToContainer see the drawing position.
			this.m_privateFlags |= ElementInternalFlags.AbsoluteBounds;
			this.m_Bounds.Location = pos;

			// The content rectangle is element-relative and is moved to the drawing position.
			Rectangle contentRect = ContentRectangle;
			contentRect.Offset(pos.X, pos.Y);

			// check this element for rounded clipping
			if (!clipRoundedArea && m_roundedCornerRadius > 0)
			{
				// How far the rounding eats into the rectangle.
				int roundOffset = brush.CornerRoundOffset();
                if (roundOffset > 0)
                {
                    // The rounded area is clipped only if the rounding would cut into the content
                    // rectangle on any side.
                    if (m_Bounds.Left + roundOffset > contentRect.Left
                        || m_Bounds.Top + roundOffset > contentRect.Top
                        || m_Bounds.Right - roundOffset < contentRect.Right
                        || m_Bounds.Bottom - roundOffset < contentRect.Bottom)
                        clipRoundedArea = true;
                }
			}

			// reset the border flags
			brush.m_tmpFlags &= ~(BrushFlagsEx.ExternBorder | BrushFlagsEx.InternBorder);
			// ExternBorder asks for the frame to be drawn after content; the check near the end
			// draws it only if InternBorder has not been added by then.
			if (clipRoundedArea)
				brush.m_tmpFlags |= BrushFlagsEx.ExternBorder;

			// set up the round area if exists
			newClip = brush.SetClip(e, m_Bounds, clipRoundedArea);

			// set up the new clip region for all subsequent paints
			if (newClip.Region != null && brush != null)
			{
				// reset clip only if clip rounded filling or external border when border color is different
				if (brush.NeedClipRoundedArea || brush.ExternBorderDraw)
				{
					// The rounded clip replaces the caller's clip before the background is drawn,
					// and replaceClip records that it must be restored.
					e.SetClip(newClip);
                    replaceClip = true;
				}
			}

			// paint the element's background
			OnPaintBackground(e, Point.Empty);

			// perhaps we need to clip the content
			if (ClipContentArea) 
			{
				// With a rounded clip present, it is narrowed to the content rectangle.
				if (newClip.Region != null)
				{
					// combine with roundclip area, erase the old one
					newClip.IntersectClip(e.Graphics, contentRect);
				} else {
					// check if clip is limited
					Rectangle r = e.Clip.Rectangle;
					// Without a rounded clip, a new clip is needed only if the current one reaches
					// outside the content rectangle.
					if (r.Left < contentRect.Left
						|| r.Top < contentRect.Top
						|| r.Right > contentRect.Right
						|| r.Bottom > contentRect.Bottom)
					{
						// A brush clip already installed is restored and disposed before the
						// content clip takes its place.
						if (replaceClip) 
						{
							replaceClip = false;
							e.SetClip(oldClip);
							newClip.Region.Dispose();
						}
						// The content clip becomes newClip and is installed and disposed in the
						// paint step below.
						newClip = new UIClip(e, contentRect);
					}
				}
			}

			// paint the content
			if (newClip.Region == null) 
			{
				// No clip change needed: content paints under the caller's clip.
				OnPaint(e, contentRect);
			} else {
                // Installs newClip if it is not already in place from the background step.
                if (!replaceClip)
					e.SetClip(newClip);
				OnPaint(e, contentRect);
				// The caller's clip is restored and the temporary region released, so siblings
				// paint unaffected.
				e.SetClip(oldClip);
				newClip.Region.Dispose();

				// Brings the rounded-clip nesting count back down if setting the clip raised it.
				if (oldRoundClipCounter != e.RoundClipCounter) { e.RoundClipCounter--; }
			}

			// draw the final frame if needed
			if ((brush.m_tmpFlags & (BrushFlagsEx.ExternBorder | BrushFlagsEx.InternBorder)) == BrushFlagsEx.ExternBorder)
				brush.DrawFrame(e, m_Bounds);

			// Restores the parent-relative location and leaves absolute mode, so later layout
			// reads are unaffected.
			m_Bounds.Location = oldPoint;
            m_privateFlags &= ~ElementInternalFlags.AbsoluteBounds;
		}

		// abstract page paint methods
		protected internal virtual void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			// Paints nothing when there is no brush or the brush has no fill.
			UIBrush brush = m_baseAppearance.m_brush;
			if (brush != null && brush.HasFill)
			{
				// With an external border, only the fill is painted here and the frame is drawn
				// after the content by DrawElement; otherwise Draw paints fill and border
				// together.
				if ((brush.m_tmpFlags & BrushFlagsEx.ExternBorder) != 0) // region clipped means external border
				{
					brush.Fill(e, m_Bounds);
				}
				else
				{
					brush.Draw(e, m_Bounds);
				}
			}
		}

        // Public properties --------------------------------------------------

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElementControl ElementContainer
		{
			// Lazily taken from the parent and cached in m_control.
			get 
			{ 
				// Only filled when still unset, so a control set by SetContainer is kept.
				if (m_control == null && m_parent != null) 
				{
					m_control = m_parent.ElementContainer;
				}
				return m_control;
			}
		}

		/// <summary>
		/// Returns the stored parent; what setting it does depends on whether this is a UIElement.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIControl Parent
		{
			get {return m_parent;}
			set
			{
                // UIElements change parent only through panel Children collections; this setter
                // assigns no field for them.
                if (this is UIElement)
                {
                    // Detaches from a panel parent first, so the element is never in two Children
                    // collections.
                    if (m_parent is UIPanel)
                        ((UIPanel)m_parent).Children.Remove((UIElement)this);
                    if (value is UIPanel)
                        ((UIPanel)value).Children.Add((UIElement)this);
                } else {
                    // Non-UIElement rectangles store the parent directly and take its control, or
                    // none when value is null.
                    m_parent = value;
                    m_control = (m_parent==null) ? null : m_parent.m_control;
                }
			}
		}

		/// <summary>
		/// Reads and toggles the RedrawSuspended bit only; no repaint is triggered here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SuspendedRedraw
		{
			get { return (m_privateFlags & ElementInternalFlags.RedrawSuspended) == ElementInternalFlags.RedrawSuspended; }
			set 
			{
				if (value) {
					m_privateFlags |= ElementInternalFlags.RedrawSuspended;
				} else {
					m_privateFlags &= ~ElementInternalFlags.RedrawSuspended;
				}
			}
		}

        /// <summary>
        /// Reports whether the element and, for a parentless non-template element, every WinForms
        /// control above its host are visible.
        /// </summary>
        [XmlIgnore]
        public bool Visible
        {
            get 
            {
                // Any hidden-mask bit hides the element regardless of its controls.
                if ((m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
                    return false;

                // if container panel and has no parent - check hierarchy to top
                if ((m_privateFlags & ElementInternalFlags.Template) != ElementInternalFlags.Template)
                {
                    // A parentless element hosted directly by a control inherits that control's
                    // visibility.
                    if (m_parent == null && m_control != null)
                    {
                        // Walks Control.Parent up to the top; any hidden control hides the
                        // element.
                        Control c = m_control;
                        while (c != null)
                        {
                            if (!c.Visible)
                                return false;
                            c = c.Parent;
                        }
                    }
                }
                return true;
            }
            set
            {
                // Proceeds only when the state really changes, since Hidden equals value exactly
                // when showing a hidden element or hiding a shown one. Templates just flip the bit
                // and notify; showing clears Hidden before invalidating, hiding invalidates first
                // while the element is still shown.
                if ((HasFlags(ElementInternalFlags.Hidden)) == value)
                {
                    if (IsTemplate)
                    {
                        // need to be eventing hidden
                        if (value)
                        {
                            m_privateFlags &= ~ElementInternalFlags.Hidden;
                        }
                        else
                        {
                            m_privateFlags |= ElementInternalFlags.Hidden;
                        }
                        OnVisibleChanged(EventArgs.Empty);
                    }
                    else if (value)
                    {
                        // show first
                        if(value)
                            m_privateFlags &= ~ElementInternalFlags.Hidden;
                        else
                            m_privateFlags |= ElementInternalFlags.Hidden;

                        // Notify first, then repaint the area now that it is shown.
                        OnVisibleChanged(EventArgs.Empty);
                        Invalidate();
                    }
                    else
                    {
                        // hide first
                        Invalidate();
                        // Hidden is set only after the repaint request, which covered the area
                        // while still visible.
                        if(value)
                            m_privateFlags &= ~ElementInternalFlags.Hidden;
                        else
                            m_privateFlags |= ElementInternalFlags.Hidden;

                        OnVisibleChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Called after the Hidden bit has changed.
        /// </summary>
        protected internal virtual void OnVisibleChanged(EventArgs e)
        { }

        /// <summary>
        /// Checks only this element's hidden-mask bits, unlike Visible, which also looks at hosting
        /// controls.
        /// </summary>
        internal bool ElementIsVisible
        {
            get { return ((m_privateFlags & ElementInternalFlags.HiddenMask) == 0); }
        }

		// Tag Property --------------------------------------------------------
		public Object Tag 
		{
			// Stored and returned unchanged.
			get { return m_tag; }
			set	{	m_tag = value;	}
		}

		/// <summary>
		/// Serialised whenever a tag is set.
		/// </summary>
		protected virtual bool ShouldSerializeTag()
		{
            return Tag != null;
		}

		public virtual void ResetTag()
		{
			Tag = null;
		}

		// Layout properties ------------------------------------------------

	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual LayoutBehaviorRules LayoutBehavior
        {
            // Rules checked before move and size changes; derived elements may override to report
            // other rules.
            get { return m_layoutRules; }
        }

        /// <summary>
        /// In autosize mode SizeRestore is removed, and an axis that may not be sized loses Stretch
        /// in favour of Center, since stretching would resize it.
        /// </summary>
        internal virtual void SetLayoutBehavior(LayoutBehaviorRules layoutRules)
        {
            // Outside autosize mode the rules are stored unchanged.
            if (HasFlags(ElementInternalFlags.AutoSizeMode))
            {
                m_layoutRules = layoutRules & ~LayoutBehaviorRules.SizeRestore;
                // Example: rules without HorizontalSizeable and a Stretch horizontal alignment
                // leave the element horizontally centred.
                if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0 && m_layout.HorizontalAlignment == HAlignment.Stretch)
                    m_layout.HorizontalAlignment = HAlignment.Center;
                if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0 && m_layout.VerticalAlignment == VAlignment.Stretch)
                    m_layout.VerticalAlignment = VAlignment.Center;
            }
            else
            {
                m_layoutRules = layoutRules;
            }
        }

        /// <summary>
        /// Hook for derived elements whose autosize setting changes.
        /// </summary>
        protected virtual void OnAutoSizeChanged()
        {}

        /// <summary>
        /// Drops the cached autosize result and, the first time in autosize mode, repaints the old
        /// area in the parent and schedules a bounds recalculation.
        /// </summary>
        internal virtual void SetAutoSizeInvalid()
        {
            // True only for AutoSizeMode set and RecalculateBounds not yet set, so the parent is
            // invalidated once per pending recalculation.
            if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.RecalculateBounds)) == ElementInternalFlags.AutoSizeMode)
            {
                if (m_parent != null)
                {
                    m_parent.Invalidate(m_Bounds);
                }
                m_privateFlags |= ElementInternalFlags.RecalculateBounds;
            }
			// Always cleared, so the next size read measures again.
			m_privateFlags &= ~ElementInternalFlags.ValidAutoSize;
        }

		// location and size
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size ActualSize
		{
			// The last computed size, with no recalculation.
			get { return m_Bounds.Size; }
		}

		/// <summary>
		/// The last computed location, with no recalculation.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point ActualLocation
		{
			get { return m_Bounds.Location; }
		}

		/// <summary>
		/// Getter may recalculate bounds; the setter moves only non-container elements whose rules
		/// allow moving.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point Location
		{
			get { return Bounds.Location; }
			set
			{
                // The containers panel's position belongs to its hosting control, so it is not
                // moved here.
                if (!IsContainersPanel && (LayoutBehavior & LayoutBehaviorRules.Moveable) == LayoutBehaviorRules.Moveable) 
                {
	                // Repaints both the old and the new area before the layout changes.
	                InvalidateChange(new Rectangle(value.X, value.Y, m_Bounds.Width, m_Bounds.Height));

	                // At design time the layout is moved by the difference from the current
	                // position, otherwise the location is set directly.
	                if (Site != null && Site.DesignMode)
	                    m_layout.Move(m_Bounds.Location, value);
	                else
	                    m_layout.Location = value;
		
					m_privateFlags |= ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;
		
					OnLayoutChanged(EventArgs.Empty);
                }
			}
		}

		/// <summary>
		/// Reads cached bounds when current; otherwise an autosize element returns its measured
		/// width unless stretched, and others recalculate through Bounds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width
		{
			get 
			{ 
				// No recalculation pending: the cached width is exact.
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == 0)
					return m_Bounds.Width;
				else if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
				{
					// Measuring first makes m_layout.Width hold the autosized value.
					if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
						ValidateAutoSize();

					// A stretched width depends on the parent, so it falls through to a full
					// bounds recalculation.
					if (m_layout.HorizontalAlignment != HAlignment.Stretch)
						return m_layout.Width;
				}

				// Reading Bounds recalculates m_Bounds when RecalculateBounds is set.
				return Bounds.Width; 
			}
			set 
			{
				// Negative widths become 0, and only an actual change on a horizontally sizeable
				// element goes on.
				if (value < 0) value = 0;
                if (m_layout.Width != value && (LayoutBehavior & LayoutBehaviorRules.HorizontalSizeable) == LayoutBehaviorRules.HorizontalSizeable) 
                {
					// The containers panel is sized by resizing its hosting control, unless the
					// control has locked its size.
					if (IsContainersPanel) 
					{
						if (!m_control.bSizeLocked)
							m_control.Size = new System.Drawing.Size(value, Height);
					} else {
		                // Repaints the old and new extents, then stores the width and raises every
		                // layout-change bit.
		                InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, value, m_Bounds.Height));
		                m_layout.Width = value;
		                m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
					}
					OnLayoutChanged(EventArgs.Empty);
                }
			}
		}

		/// <summary>
		/// Same as Width on the vertical axis, using VerticalAlignment and VerticalSizeable.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height
		{
			get 
			{ 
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
                if (value < 0) value = 0;
                if (m_layout.Height != value && (LayoutBehavior & LayoutBehaviorRules.VerticalSizeable) == LayoutBehaviorRules.VerticalSizeable) 
                {
					if (IsContainersPanel) 
					{
						if (!m_control.bSizeLocked)
							m_control.Size = new System.Drawing.Size(Width, value);
					} else {
	                    InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, m_Bounds.Width, value));
		                m_layout.Height = value;
		                m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
					}
					OnLayoutChanged(EventArgs.Empty);
                }
			}
		}

		/// <summary>
		/// Combines the Width and Height rules: cached bounds when current, measured layout size in
		/// autosize mode, layout size when neither axis stretches, otherwise recalculated bounds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size Size
		{
			get 
			{
                // The cached size is used while no recalculation is pending.
                if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == 0)
                    return m_Bounds.Size;
                else if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
                {
                    if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
                        ValidateAutoSize();
                    // In autosize mode the measured layout size is returned even for stretched
                    // axes, unlike Width and Height.
                    return m_layout.Size;
                }
                else if (m_layout.HorizontalAlignment != HAlignment.Stretch && m_layout.VerticalAlignment != VAlignment.Stretch)
                    return m_layout.Size;
				return Bounds.Size;
			}
			set 
			{
				// Negative parts are clamped to 0 before the rules are applied.
				LayoutBehaviorRules r = LayoutBehavior;
				if (value.Width < 0) value.Width = 0;
                if (value.Height < 0) value.Height = 0;
                // Only an attached element keeps its current width or height on axes it may not
                // size; a detached one takes any size.
                if (m_parent != null || m_control != null)
                {
                    if ((r & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
                        value.Width = Width;
                    if ((r & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
                        value.Height = Height;
                }
                // Resize stores the size in the layout and repaints only when the layout size
                // really changed.
                Resize(value);
			}
		}

        /// <summary>
        /// Getter recalculates when needed; setter replaces the layout with an absolute rectangle
        /// in parent coordinates.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle Bounds
        {
            get
            {
                // Pending changes are turned into m_Bounds here, so every read of Bounds is
                // current.
                if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == ElementInternalFlags.RecalculateBounds)
                    RecalculateBounds();
                return m_Bounds;
            }
            set
            {
                // The containers panel accepts only an origin of 0,0, since its host control owns
                // its position.
                if (!IsContainersPanel || (value.Left == 0 && value.Top == 0))
                {
                    LayoutBehaviorRules r = LayoutBehavior;
                    // Axes that may not be sized keep the current extent, and LayoutUpdated is
                    // raised since the stored value differs from the requested one.
                    if ((r & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
                    {
                        m_privateFlags |= ElementInternalFlags.LayoutUpdated;
                        value.Width = Width;
                    }
                    if ((r & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
                    {
                        m_privateFlags |= ElementInternalFlags.LayoutUpdated;
                        value.Height = Height;
                    }
                    // A fixed element keeps its location.
                    if ((r & LayoutBehaviorRules.Moveable) != LayoutBehaviorRules.Moveable)
                        value.Location = Location;

                    // Writing is skipped only when both axes are non-stretched and margins and
                    // size already match the requested rectangle.
                    if (m_layout.VerticalAlignment != VAlignment.Stretch || m_layout.HorizontalAlignment != HAlignment.Stretch
                        || m_layout.LeftMargin != value.Left || m_layout.Width != value.Width || m_layout.TopMargin != value.Top
                        || m_layout.Height != value.Height)
                    {
                        InvalidateChange(value);
                        // The new layout is absolute, so any stretch alignment is replaced by the
                        // given rectangle.
                        m_layout = new ElementLayout(value);
                        m_privateFlags |= ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;
                        OnLayoutChanged(EventArgs.Empty);
                    }
                }
            }
        }

        // direct manipulation
		[XmlIgnore]
		public ElementLayout Layout
		{
			// Direct access to the requested layout, with no recalculation.
			get	{	return m_layout; }
			set	
			{
				// Ignored for the containers panel and when nothing changed.
				if (m_layout != value && !IsContainersPanel) 
				{
					// AutoSizeMode
					if (value.Size != m_layout.Size || 
						value.HorizontalAlignment == HAlignment.Stretch || value.VerticalAlignment == VAlignment.Stretch)
						m_privateFlags |= ElementInternalFlags.LayoutUpdated;

					// Every accepted change asks for a panel rearrangement and a bounds
					// recalculation; LayoutUpdated is added when the size changes or either axis
					// stretches.
					m_privateFlags |= ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds;
					m_layout = value;
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Changes to the margin raise every layout-change bit; the containers panel ignores them.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Thickness Margin
		{
			get	{	return m_layout.Margin; }
			set	
			{
				if (m_layout.Margin != value && !IsContainersPanel) 
				{
					m_layout.Margin = value;
					m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
					OnLayoutChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Alignment inside the parent's content area; changes are ignored for the containers
		/// panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HAlignment HorizontalAlignment
		{
			get {return m_layout.HorizontalAlignment;}
			set
			{
                if (!IsContainersPanel && m_layout.HorizontalAlignment != value)
                {
                    // Stretch is refused on an axis the rules forbid to size, matching
                    // SetLayoutBehavior.
                    if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0 && value == HAlignment.Stretch)
                        return;
                    // Entering or leaving Stretch in autosize mode changes how the width is
                    // decided, so the measured size is dropped.
                    if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0 && (m_layout.HorizontalAlignment == HAlignment.Stretch || value == HAlignment.Stretch))
                        SetAutoSizeInvalid();

                    m_layout.HorizontalAlignment = value;
                    m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
                    OnLayoutChanged(EventArgs.Empty);
                }
			}
		}
        
		/// <summary>
		/// Vertical counterpart of HorizontalAlignment, using VerticalSizeable.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VAlignment VerticalAlignment
		{
			get {return m_layout.VerticalAlignment;}
			set	
			{
                if (!IsContainersPanel && m_layout.VerticalAlignment != value)
                {
                    if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0 && value == VAlignment.Stretch)
                        return;
                    if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0 && (m_layout.VerticalAlignment == VAlignment.Stretch || value == VAlignment.Stretch))
                        SetAutoSizeInvalid();

                    m_layout.VerticalAlignment = value;
                    m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
                    OnLayoutChanged(EventArgs.Empty);
                }
			}
		}
		
		/// <summary>
		/// Inner spacing; changing it resizes the content area and affects autosize.
		/// </summary>
		[XmlIgnore]
		public Thickness Padding
		{
			get	{	return m_padding; }
			set	
			{
				if (m_padding != value) 
				{
					m_padding = value;
					// While a style is applied or the layout is updating, only flags are raised,
					// so no autosize reset or layout event fires in the middle.
					if ((m_privateFlags & (ElementInternalFlags.StyleApplying | ElementInternalFlags.IsUpdatingLayout)) == 0)
					{	
						SetAutoSizeInvalid();
						m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel;
						OnLayoutChanged(EventArgs.Empty);
					}
					else
						m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel;
				}
			}
		}

		/// <summary>
		/// Written when it differs from the style's padding, or from Thickness.Empty without a
		/// style.
		/// </summary>
		protected virtual bool ShouldSerializePadding()
		{
			if (m_baseAppearance.Style != null)
				return m_baseAppearance.Style.m_padding != m_padding;
			return m_padding != Thickness.Empty;
		}

		/// <summary>
		/// Restores the style's padding, or none without a style.
		/// </summary>
		public virtual void ResetPadding()
		{
			if (m_baseAppearance.Style != null)
				Padding = m_baseAppearance.Style.m_padding;
			else
				Padding = Thickness.Empty;
		}

		// this function must be public, returns actual rectangle wit border and padding
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Rectangle ContentRectangle
		{
			get 
			{
				System.Drawing.Size size = Size;
				// The padding type derives the rectangle from the size and the maximal border
				// width, which may be -1 while it has not been worked out again.
				return m_padding.ToRectangle(size, m_baseAppearance.MaxAvailableBorder); 
			}
		}

		/// <summary>
		/// Top-left of the content area in element coordinates.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point ContentLocation
		{
			get { return ContentRectangle.Location; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size ContentSize
		{
			get { return ContentRectangle.Size; }
		}

        /// <summary>
        /// Maximal border width of the appearance; -1 after appearance changes until it is worked
        /// out again.
        /// </summary>
        internal int BorderOffset
        {
            get { return m_baseAppearance.MaxAvailableBorder; }
        }

        // Auto size properties ---------------------------------------

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal virtual System.Drawing.Size DefaultSize
		{
			// Fallback 100×20 used by MeasureBoundingSize when there is neither a Graphics nor a
			// control.
			get { return new Size(100, 20); }
		}

		// content autosizing -----------------------------------
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XmlIgnore]
		public System.Drawing.Size DesiredSize
		{
			// Content size from OnCalculateDesiredContentSize, grown by padding and border;
			// ValidateAutoSize stores it in the layout.
			get
			{
                // Derived elements measure their content here; the base version uses the layout.
                Size size = OnCalculateDesiredContentSize();
				// Adds padding on both sides plus the border width.
				m_padding.Inflate(ref size, m_baseAppearance.MaxAvailableBorder);
				return size;
			}
		}

        /// <summary>
        /// With a parent, measures against its content size without a Graphics; without one, the
        /// size is empty.
        /// </summary>
        protected virtual Size OnCalculateDesiredContentSize()
        {
            // Passes null as Graphics, which the base measure ignores.
            if (m_parent != null)
                return MeasureContentSize(null, m_parent.ContentSize);
            else
                return Size.Empty;
        }

		/// <summary>
		/// Forwards to MeasureBoundingSize(Size).
		/// </summary>
		[Obsolete("Use property \"de\" instead of \"MeasureBoundingSize\" ", false)]
		public Size Measure(Size desiredArea)
		{
			return MeasureBoundingSize(desiredArea);
		}

		/// <summary>
		/// The base content size is the layout's rectangle resolved inside parentSize, so stretched
		/// axes take the parent's size minus margins.
		/// </summary>
		protected internal virtual System.Drawing.Size MeasureContentSize(Graphics gx, Size parentSize)
		{
			return m_layout.GetBounds(parentSize).Size;
		}

        /// <summary>
        /// Creates a temporary Graphics from the host control for measuring and disposes it;
        /// without a control the result is empty.
        /// </summary>
        public System.Drawing.Size MeasureContentSize(System.Drawing.Size parentSize)
        {
            if (m_control != null)
            using(Graphics gx = m_control.CreateGraphics())
            {
                return MeasureContentSize(gx, parentSize);
            }
            else
                return System.Drawing.Size.Empty;
        }

        /// <summary>
        /// Measures content with gx, a temporary Graphics or neither, then adds padding and border;
        /// the last case returns DefaultSize.
        /// </summary>
        public System.Drawing.Size MeasureBoundingSize(Graphics gx, System.Drawing.Size parentSize)
        {
            // A caller-supplied Graphics is used and left undisposed.
            if (gx != null)
            {
                System.Drawing.Size size = MeasureContentSize(gx, parentSize);
                AddBorderAndPadding(ref size);
                return size;
            }
            else if (m_control != null)
            {
                // The temporary Graphics is disposed when measuring ends.
                using (Graphics tmpgx = m_control.CreateGraphics())
                {
                    System.Drawing.Size size = MeasureContentSize(tmpgx, parentSize);
                    AddBorderAndPadding(ref size);
                    return size;
                }
            }
            else
                return DefaultSize;
        }

        /// <summary>
        /// Without stretch the fixed layout size is returned as is, without adding padding or
        /// border.
        /// </summary>
        public System.Drawing.Size MeasureBoundingSize(System.Drawing.Size parentSize)
        {
            // Only layouts with a stretched axis are measured.
            if (!m_layout.ContainStretch)
                return m_layout.Size;
            return MeasureBoundingSize(null, parentSize);
        }

        /// <summary>
        /// Same as MeasureBoundingSize with a caller Graphics.
        /// </summary>
        [Obsolete("Use property \"de\" instead of \"OnMeasureContentSize\" ", false)]
		protected Size Measure(Graphics gx, Size parentSize)
		{
			System.Drawing.Size size = MeasureContentSize(gx, parentSize);
			AddBorderAndPadding(ref size);
			return size;
		}

		
		/// <summary>
		/// Called by SetBounds and RecalculateBounds after the computed size changed.
		/// </summary>
		protected virtual void OnResize(System.Drawing.Size newCtrlSize)
		{
		}
		
		/// evaluate estimated size, including margin
		internal System.Drawing.Size EstimatedSize(System.Drawing.Size availableArea)
		{
            // Measures only when in autosize mode and the result is not yet valid.
            if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
                ValidateAutoSize();

			// The layout trims the available area to what it will use.
			m_layout.ClipSize(ref availableArea);
			return availableArea;
		}

        // sets itself up according to given available area
		internal void SetBounds(Rectangle parentArea)
		{
			// Stores the old size so OnResize fires only on a real change.
			System.Drawing.Size size = m_Bounds.Size;

			// Clears the pending flag, since the bounds are set explicitly from parentArea.
			this.m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			this.m_Bounds = m_layout.GetBounds(parentArea);

			if (size != m_Bounds.Size)
				OnResize(m_Bounds.Size);
		}

		/// <summary>
		/// Turns r into the content rectangle inside padding and border; despite the name, the
		/// rectangle shrinks.
		/// </summary>
		internal void AddBorderAndPadding(ref Rectangle r)
		{
			r = m_padding.ToRectangle(r, m_baseAppearance.MaxAvailableBorder);
		}

		/// <summary>
		/// Grows a content size by padding on both sides and the border width, as DesiredSize does.
		/// </summary>
		internal void AddBorderAndPadding(ref Size contentSize)
		{
			int border = m_baseAppearance.MaxAvailableBorder;
			m_padding.Inflate(ref contentSize, border);
		}

		/// <summary>
		/// Stretched axes get padding plus the border on both sides; fixed axes take the layout
		/// size. Example: padding Horizontal 4, border 1, stretched width 50 becomes 56.
		/// </summary>
		internal void AddBorderAndPaddingForStretch(ref Size contentSize)
		{
			// The border counts once per side.
			int border = 2 * m_baseAppearance.MaxAvailableBorder;
			if (m_layout.HorizontalAlignment == HAlignment.Stretch)
				contentSize.Width += m_padding.Horizontal + border;
			else
				contentSize.Width = m_layout.Width;
			if (m_layout.VerticalAlignment == VAlignment.Stretch)
				contentSize.Height += m_padding.Vertical + border;
			else
				contentSize.Height = m_layout.Height;
		}

		/// <summary>
		/// True only when every bit of flag is set; HasFlags(A | B) is false when only A is set.
		/// </summary>
		internal bool HasFlags(ElementInternalFlags flag)
		{
			return (m_privateFlags & flag) == flag;
		}

        /// <summary>
        /// True when any bit of flag is set.
        /// </summary>
        internal bool HasSomeFlag(ElementInternalFlags flag)
        {
            return ((m_privateFlags & flag) != 0);
        }

		/// <summary>
		/// Returns only the requested bits.
		/// </summary>
		internal ElementInternalFlags GetFlags(ElementInternalFlags mask)
		{
			return m_privateFlags & mask;
		}

		/// <summary>
		/// True only when none of the hidden or disabled bits, on this element or inherited from
		/// its parent, is set.
		/// </summary>
		internal bool IsEnabledVisible
		{
			get {return (m_privateFlags & (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.HideInPanel | ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden)) == 0;}
		}

        /// <summary>
        /// Sets parent and host control directly, then lets OnParentChanged react.
        /// </summary>
        internal virtual void SetContainer(UIElementControl control, UIControl parent)
		{
            m_parent = parent;
            m_control = control;
			OnParentChanged(EventArgs.Empty);
		}

		/// <summary>
		/// A new parent changes the available area, so an autosize element without a valid size
		/// recalculates its bounds.
		/// </summary>
		protected virtual void OnParentChanged(EventArgs e)
		{
            if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
                m_privateFlags |= ElementInternalFlags.RecalculateBounds;
		}

		/// <summary>
		/// Brings m_Bounds up to date when needed, with no return value.
		/// </summary>
		internal void ValidateBounds()
		{
			if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == ElementInternalFlags.RecalculateBounds)
				RecalculateBounds();
		}

		/// <summary>
		/// Computes m_Bounds from the layout inside the parent's content rectangle; without a
		/// parent the old bounds stay.
		/// </summary>
		internal virtual void RecalculateBounds()
		{
			// Cleared first so that Bounds reads made during this work do not recurse.
			this.m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			if (!m_isDisposed)
			{
				System.Drawing.Rectangle oldBounds = this.m_Bounds;

				// The parent's ContentRectangle may itself recalculate its size first.
				if (m_parent != null)
					this.m_Bounds = m_layout.GetBounds(m_parent.ContentRectangle);

				if (m_Bounds.Size != oldBounds.Size)
				{
					this.m_privateFlags |= ElementInternalFlags.LayoutUpdated;
					OnResize(this.m_Bounds.Size);
					// Cleared again after OnResize, so a flag raised during that callback does not
					// survive.
					this.m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				}
			}
		}

		/// <summary>
		/// Measures DesiredSize and, if it differs or the layout stretches, writes it into the
		/// layout and asks for a bounds recalculation.
		/// </summary>
		internal virtual void ValidateAutoSize()
		{
			// Marked valid before measuring, so Width, Height, Size or EstimatedSize read during
			// measurement do not start it again.
			this.m_privateFlags |= ElementInternalFlags.ValidAutoSize;

			if (!m_isDisposed)
			{
				System.Drawing.Size size = DesiredSize;
				// Stretched layouts always take the update, so the parent-relative size is
				// recalculated.
				if (size != m_layout.Size  || m_layout.ContainStretch || m_Bounds.Size != size)
				{
					m_layout.SetSize(size);
					m_privateFlags |= ElementInternalFlags.RecalculateBounds;
				}
			}
		}

		/// <summary>
		/// Stores the size in the layout; when it changed, repaints the old area, raises
		/// layout-change bits, notifies, and repaints the whole element.
		/// </summary>
		internal virtual void Resize(System.Drawing.Size sz)
		{
			// SetSize reports whether anything changed; no change means no repaint or event.
			if(m_layout.SetSize(sz))
			{
				// Cleared so the Invalidate below uses the current m_Bounds without recalculating.
				this.m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				this.Invalidate(m_Bounds);
				this.m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
				OnLayoutChanged(EventArgs.Empty);
				this.Invalidate();
			}
		}

        // element states
        internal bool StyleApplying
        {
            // Set while a style is being applied; Padding reads it to defer layout events.
            get { return (m_privateFlags & ElementInternalFlags.StyleApplying) == ElementInternalFlags.StyleApplying; }
            set
            {
                if (value)
                {
                    m_privateFlags |= ElementInternalFlags.StyleApplying;
                }
                else
                {
                    m_privateFlags &= ~ElementInternalFlags.StyleApplying;
                }
            }
        }

        /// <summary>
        /// True when any Template bit is set, unlike the full-mask test in Invalidate.
        /// </summary>
        internal bool IsTemplate
        {
            get { return (m_privateFlags & ElementInternalFlags.Template) != 0; }
        }

		/// <summary>
		///  We distinguish, if we have container panel (panel with no parent set)
		///  Cocntainers has m_privateFlags with different default value:
		///	 e.g.: ElementInternalFlags.Hidden, or maybe different overriden class (button ...)
		/// </summary>
		internal bool IsContainersPanel
		{
			get 
			{ 
				// True only when the host control's element is this element, so an element without
				// a control is never the containers panel.
				return ((m_control != null) && 
						(m_control.m_elementCtrl == this)); 
			}
		}

        /// <summary>
        /// Decides whether DrawElement clips OnPaint to the content rectangle; stored in the
        /// ClipContent flag.
        /// </summary>
        protected internal virtual bool ClipContentArea
        {
            get { return (m_privateFlags & ElementInternalFlags.ClipContent) == ElementInternalFlags.ClipContent; }
            set
            {
                if (value)
                {
                    m_privateFlags |= ElementInternalFlags.ClipContent;
                }
                else
                {
                    m_privateFlags &= ~ElementInternalFlags.ClipContent;
                }
            }
        }

        // themes designer supporting -----------------------------
		
        public bool SaveAppearanceToTheme()
        {
            // Saves into the current theme under the default style name.
            return SaveAppearanceToTheme(null);
        }
        
        /// <summary>
        /// Re-applies the theme's style for this element; nothing happens when the theme has none.
        /// </summary>
        internal virtual void OnSetTheme(UITheme theme)
        {
            // The theme chooses the style from this element.
            UIStyle style = theme.FindStyle(this);
            if (style != null)
            {
                ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
                OnInitializeStyle(style, null);
                // The applied appearance has a new border, so its width is worked out again.
                m_baseAppearance.MaxAvailableBorder = -1;
            }
        }

		/// <summary>
		/// Gets or creates the style in the current theme and hands it to OnSaveAppearanceToTheme.
		/// </summary>
		public bool SaveAppearanceToTheme(string name)
		{
			UIStyle style = UIThemeManager.CurrentTheme.GetOrCreateStyle(this, name);
            return OnSaveAppearanceToTheme(style);
        }

		/// <summary>
		/// The base version ignores style, ensures an owned appearance outside Windows CE, and
		/// always returns true.
		/// </summary>
		internal virtual bool OnSaveAppearanceToTheme(UIStyle style)
		{
            ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);

			// On Windows CE the appearance stays shared.
			if (!WinCEPlatform && m_baseAppearance != null) 
			{
				CloneElementStyle(m_baseAppearance);
			}

			return true;
		}

        /// <summary>
        /// Applies the given style, a named sub-style of it, or the current theme's style; if none
        /// sets an appearance, builds an owned default one.
        /// </summary>
        protected virtual void OnInitializeStyle(UIStyle style, string styleName)
        {
            if (style != null)
            {
                // With a name, the sub-style is fetched or created inside the given style.
                if (styleName != null)
                {
                    style = style.GetOrCreateElementStyle(styleName);
                }
                if (style != null)
                {
                    style.ApplyStyle(this);
                }
            }
            else
            {
                // is design time
                if (styleName != null)
                {
                    UIThemeManager.CurrentTheme.ApplyStyle(this, styleName);
                }
                else
                {
                    UIThemeManager.CurrentTheme.ApplyStyle(this);
                }
            }

            // validate background
            if (m_baseAppearance == null)
            {
                // Built without a style and marked owned, so later edits need no clone and Dispose
                // releases it.
                m_baseAppearance = new UIElementAppearance((UIStyle)null);
                m_privateFlags |= ElementInternalFlags.AppearanceCloned;

                SetDefaultAppearance(m_baseAppearance, UIStyle.Empty);
                // The normal, disabled, focused and pressed appearances all report brush changes
                // to OnBackgroundChanged.
                AddAppearanceEvents(m_baseAppearance);
                AddAppearanceEvents(m_baseAppearance.Disabled);
                AddAppearanceEvents(m_baseAppearance.Focused);
                AddAppearanceEvents(m_baseAppearance.Pressed);
            }
        }

        /// <summary>
        /// Hook that fills the default appearance with derived-element values; the base leaves it
        /// unchanged.
        /// </summary>
        internal virtual void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
        }

        /// <summary>
        /// True when m_baseAppearance belongs to this element.
        /// </summary>
        internal bool IsAppearanceCloned
        {
            get { return (m_privateFlags & ElementInternalFlags.AppearanceCloned) != 0; }
        }

        /// <summary>
        /// Style behind the appearance; null for an owned default appearance.
        /// </summary>
        internal UIStyle Style
        {
            get { return m_baseAppearance.Style; }
        }

        /// <summary>
        /// The style's normal brush, or null without a style; used as the serialisation baseline.
        /// </summary>
        internal UIBrush StyleBackground
        {
            get 
            {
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

        /// <summary>
        /// Looks up a named style value, or null without a style.
        /// </summary>
        internal object StyleValue(string propertyName)
        {
            if (m_baseAppearance.Style == null)
                return null;
            return m_baseAppearance.Style.Get(propertyName);
        }

		/// <summary>
		/// Unhooks, disposes and replaces an owned appearance with UIElementAppearance.Invalid;
		/// returns false and does nothing when it is shared.
		/// </summary>
		internal bool DisposeAppearence()
        {
            if (IsAppearanceCloned)
            {
                RemoveAppearanceEvents(m_baseAppearance);
                RemoveAppearanceEvents(m_baseAppearance.Disabled);
                RemoveAppearanceEvents(m_baseAppearance.Focused);
                RemoveAppearanceEvents(m_baseAppearance.Pressed);
                m_baseAppearance.Dispose();
                // A placeholder is stored instead of null, so later reads of m_baseAppearance stay
                // valid.
                m_baseAppearance = UIElementAppearance.Invalid;

                m_privateFlags &= ~ElementInternalFlags.AppearanceCloned;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clones the current appearance.
        /// </summary>
        internal bool CloneElementStyle()
        {
            return CloneElementStyle(m_baseAppearance);
        }

        /// <summary>
        /// Makes src into this element's own copy, once: true when the clone happened now, false
        /// when already owned or disposed.
        /// </summary>
        internal bool CloneElementStyle(UIElementAppearance src)
        {
			// Calls after the first clone do nothing, so edits keep going to the same owned copy.
			if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) == 0 && !m_isDisposed) 
			{
                m_privateFlags |= ElementInternalFlags.AppearanceCloned;
                m_baseAppearance = src.Clone();
                // The clone starts as Default; brush changes later mark it Custom through
                // OnBackgroundChanged.
                m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;

				ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);

                AddAppearanceEvents(m_baseAppearance);
                AddAppearanceEvents(m_baseAppearance.Disabled);
                AddAppearanceEvents(m_baseAppearance.Focused);
                AddAppearanceEvents(m_baseAppearance.Pressed);

				// The clone's border width is worked out again.
				m_baseAppearance.MaxAvailableBorder = -1;

				return true;
			}

			return false;
		}

        internal void ResetBackground(ElementState state)
        {
            // Only cloned appearances are reset, from the style brush when one exists; otherwise
            // the brush is cleared.
            if ((m_privateFlags & ElementInternalFlags.AppearanceCloned) != 0)
            {
                ResetActualDrawObjects(Internals.DrawObjects.Flags.BkgndChanged);

                UIAppearance a = m_baseAppearance.Appearance(state);
                bool copied = false;
                if (m_baseAppearance.Style != null)
                {
                    UIAppearance src = m_baseAppearance.Style.UIBaseAppearance.Appearance(state);
                    if (src != null)
                    {
                        UIAppearance.CopyBrush(ref a, src);
                        copied = true;
                    }
                }

                // just to clear
                if (!copied)
                    UIAppearance.ResetBrush(a);
                // The border may have changed, so its width is worked out again.
                m_baseAppearance.MaxAvailableBorder = -1;
            }
        }

		/// <summary>
		/// Hooks OnBackgroundChanged on the appearance's brush; null appearances or brushes are
		/// skipped.
		/// </summary>
		internal virtual void AddAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null) 
			{
				UIBrush brush = appearance.m_brush;
				// Skips brushes that already have a handler.
				if (brush != null && !brush.HasPropertyChangedEvent)
				   brush.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
			}
		}

		/// <summary>
		/// Unhooks the brush handler, skipping null appearances, null brushes and brushes without a
		/// handler.
		/// </summary>
		internal virtual void RemoveAppearanceEvents(UIAppearance appearance)
		{
			if (appearance != null) 
			{
                UIBrush brush = appearance.m_brush;
				if ( brush != null && brush.HasPropertyChangedEvent )
					brush.PropertyChanged -= new UIBrushEventHandler(OnBackgroundChanged);
			}
		}

		/// <summary>
		/// Copies padding and corners from the style, takes its size for root elements, and adopts
		/// its appearance, cloning it at once outside Windows CE.
		/// </summary>
		protected internal virtual void OnApplyStyle(UIStyle style)
		{
			UIElementAppearance appearance = style.UIBaseAppearance;

            m_padding = style.m_padding;
            m_roundedCornerStyles = style.m_roundedCornerStyles;
			m_roundedCornerRadius = style.m_roundedCornerRadius;

			// Only elements without a parent take the style's size; others are sized by their
			// layout.
			if (m_parent == null && !style.Size.IsEmpty)
				this.Size = style.Size;

			if (appearance != null) 
			{
				// An earlier appearance that this element cloned is released before the style's
				// appearance is adopted.
				if (m_baseAppearance != null && IsAppearanceCloned)
				{
					DisposeAppearence();
				}

                // The style's appearance is adopted shared, so the element no longer owns one.
                m_privateFlags &= ~ElementInternalFlags.AppearanceCloned;

                m_baseAppearance = appearance;
			}

			// Outside Windows CE the shared appearance is copied straight away and marked Custom,
			// so later edits never touch the style.
			if (!WinCEPlatform && m_baseAppearance != null) 
			{   
                CloneElementStyle(m_baseAppearance);
                m_baseAppearance.AppearanceStyle = AppearanceStyle.Custom;
			}

            // The new appearance's border width is worked out again.
            m_baseAppearance.MaxAvailableBorder = -1;
		}

		// name property
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get 
			{
				// Falls back to the designer site name, then to an empty string, so the getter
				// never returns null.
				string name = m_name;
				if (string.IsNullOrEmpty(name))
				{
					if (Site != null)
					{
						name = Site.Name;
					}
					if (name == null)
					{
						name = string.Empty;
					}
				}
				return name;
			}
			set 
			{
				// Empty strings are stored as null, so the fallback applies.
				if (string.IsNullOrEmpty(value))
				{
					m_name = null;
				} 
				else 
				{
					m_name = value;
				}
			}
		}

		// Visual Serialization ------------------------------------------------------------

		public void WriteXml( UIWriter writer, string name )
		{
			// The Type attribute lets a reader rebuild the right class.
			Type t = this.GetType();
            string typeName = t.FullName;

			writer.WriteStartElement(name);
            // Types from this library and its charts library get a shortened name; others get the
            // assembly-qualified name.
            if (typeName.StartsWith("Renvaren.UIElements."))
                writer.WriteAttributeString( "Type", typeName.Substring(17));
            else if (typeName.StartsWith("Renvaren.UICharts."))
                writer.WriteAttributeString("Type", typeName.Substring(15));
            else
                writer.WriteAttributeString( "Type", t.AssemblyQualifiedName);

			// Templates, passive or not, write no Name or Flags.
			if ((m_privateFlags & (ElementInternalFlags.PassiveTemplate | ElementInternalFlags.Template)) == 0)
			{
				string s = Name;
				if (!string.IsNullOrEmpty(s))
					writer.WriteAttributeString("Name", s);

				// Only the serialisable flag bits are written, and only when they differ from
				// DefaultFlags, as a decimal unsigned number.
				ElementInternalFlags f = m_privateFlags & ElementInternalFlags.SerializableMask;
                if (f != (DefaultFlags() & ElementInternalFlags.SerializableMask))
					writer.WriteAttributeString("Flags", ((uint)f).ToString());
			}

			OnWriteXml(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes layout, padding, cached properties and an owned appearance as attributes or
		/// children of the open element.
		/// </summary>
		protected internal virtual void OnWriteXml( UIWriter writer )
		{
            PropertyCache cache = writer.GetProperties(this);

			// Layout attributes are written first.
			m_layout.WriteXml( writer, null );

            // Padding is written unscaled by the writer's DPI factors, so it is stored
            // DPI-independent.
            if (this.ShouldSerializePadding())
    			writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));

            cache.Write(writer, this, null, false);

			// A shared style appearance is not written; only an owned one is.
			if (IsAppearanceCloned)
				m_baseAppearance.Write(writer);
		}

		/// <summary>
		/// Rebuilds the element from attributes and child elements; flags start from DefaultFlags
		/// and the layout is rebuilt from attributes.
		/// </summary>
		public void ReadXml( UIReader reader )
		{
			// Defaults are restored first, so flags missing from the XML take their default
			// values.
			m_privateFlags = DefaultFlags();
			ElementLayout eLay = ElementLayout.Empty; Thickness eMargin = Thickness.Empty; System.Drawing.Size aSize = System.Drawing.Size.Empty;
			// Read before moving to attributes, since an empty element has no children to read.
			bool isEmpty = reader.IsEmptyElement;

			while(reader.MoveToNextAttribute())
			{
                string name = reader.Name;
				switch(name)
				{
					case "Name" :
						this.Name = reader.Value;
						break;

					case "Flags" :
						// Keeps the listed runtime bits and clears the rest, which the
						// serialisable bits from the value then replace.
						m_privateFlags &= ElementInternalFlags.IsScaled | ElementInternalFlags.PassiveTemplate | ElementInternalFlags.RearrangeOnChildLayoutChanged |
							ElementInternalFlags.RedrawSuspended | ElementInternalFlags.TransparentMouse | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsDrawing |
							ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleInitialized | ElementInternalFlags.SaveBackground |
							ElementInternalFlags.RearrangePanel | ElementInternalFlags.IsRearranging | ElementInternalFlags.RecalculateBounds |
                            ElementInternalFlags.StyleApplying | ElementInternalFlags.IsScrolling | ElementInternalFlags.IsAnimating | 
							ElementInternalFlags.AbsoluteBounds | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.ValidAutoSize | 
							ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden | ElementInternalFlags.CanInvalidateTemplate |
							ElementInternalFlags.IsUpdatingLayout | ElementInternalFlags.IsTabStop | ElementInternalFlags.AppearanceCloned;
						// Bits outside SerializableMask in the value are discarded.
						m_privateFlags |= (ElementInternalFlags)(Convert.ToUInt32(reader.Value) & (uint)ElementInternalFlags.SerializableMask);
						break;

                    case "Padding":
                        m_padding.FromShortString(reader.Value);
                        break;

                    // The cast requires this element to be a UIElement.
                    case "GridLocation":
                        ((UIElement)this).GridLocation = new GridLocation(reader.Value);
                        break;

					case "Location":
						eLay.Location = (Point)TypeConverterEx.ToPoint(reader.Value);
						break;

					case "Size":
						eLay.Size = (Size)TypeConverterEx.ToSize(reader.Value);
						break;

					// A margin implies stretch on both axes; alignment attributes read later
					// override it.
					case "Margin":
						eLay.Margin = new Thickness(reader.Value);
                        eLay.HorizontalAlignment = HAlignment.Stretch;
                        eLay.VerticalAlignment = VAlignment.Stretch;
						break;

					case "HAlignment":
                        eLay.HorizontalAlignment = (HAlignment)Enum.Parse(typeof(HAlignment), reader.Value, true);
						break;

					case "VAlignment":
                        eLay.VerticalAlignment = (VAlignment)Enum.Parse(typeof(VAlignment), reader.Value, true);
						break;

					// Single margin sides build eMargin, which is merged into the layout after
					// each attribute.
					case "Left": eMargin.Left = Convert.ToInt32(reader.Value); break;
					case "Top": eMargin.Top = Convert.ToInt32(reader.Value); break;
					case "Right": eMargin.Right = Convert.ToInt32(reader.Value); break;
					case "Bottom": eMargin.Bottom = Convert.ToInt32(reader.Value); break;

					// Width and Height build a size that replaces the layout size once non-empty.
					case "Width": aSize.Width = Convert.ToInt32(reader.Value); break;
					case "Height": aSize.Height = Convert.ToInt32(reader.Value); break;

                    // Type and Assembly were already used to create this element.
                    case "Type": break;
                    case "Assembly": break;

                    // Any other attribute is set as a property by name through the reader.
                    default:
                        reader.SetPropertyValue(this, name, reader.Value);
                        break;
				}
				// Runs after each attribute, so m_layout always holds the layout read so far.
				if (!aSize.IsEmpty) eLay.Size = aSize;
				if (!eMargin.IsEmpty) eLay.Margin = eMargin;
				m_layout = eLay;
			}

            // Empty elements have no children, and the reader must not step into the next element.
            if (!isEmpty)
			    OnReadXml( reader );

			// Forces layout, bounds and drawing objects to be rebuilt from the read values.
			m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RecalculateBounds;
			ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);

		}

		/// <summary>
		/// Reads child elements until the end element of this element; Property children set
		/// properties, others go to OnReadDescendantElement or are set as properties by name.
		/// </summary>
		protected internal virtual void OnReadXml( UIReader reader )
		{
			// Each child is consumed in turn; the loop leaves the reader on this element's end
			// tag.
			while(reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					string name = reader.Name;

					if (name == "Property")
					{
						reader.ReadAndSetPropertyElement( this );
					}
					else
                    {
                        // Derived elements may consume a child first; unhandled ones are set as a
                        // property by name.
                        if (!OnReadDescendantElement(reader, name))
                            reader.SetProperty(this, name);
                    }
				} else	if (reader.NodeType == XmlNodeType.EndElement) {
					// The first end element seen is taken as the end of this element.
					break;
				}
			}
		}

        /// <summary>
        /// Turns a Brush child whose Name matches a state's background name into that state's owned
        /// brush; returns true when it was used.
        /// </summary>
        protected internal virtual bool OnReadDescendantElement(UIReader reader, string elementName)
        {
            if (elementName == "Brush")
            {
                string bkgName = reader["Name"];
                // Relies on ElementState values Normal through Pressed being contiguous and
                // indexing UIStyle.bkgndNames.
                for (ElementState i = ElementState.Normal; i <= ElementState.Pressed; i++)
                {
                    if (bkgName == UIStyle.bkgndNames[(int)i])
                    {
                        UIBrush brush = new UIBrush(reader);
                        this.SetClonedBackground(i, brush);
                        return true;
                    }
                }
                // A Brush whose name matches no state is set as the property of that name.
                return (reader.SetProperty(this, bkgName));
            }
            return false;
        }
	}
	#endregion
}
