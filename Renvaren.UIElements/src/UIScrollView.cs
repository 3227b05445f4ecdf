/*
 * UIScrollView is a UI element that holds a document size, a scroll position and optional
 * horizontal and vertical scrollers, and it shifts its children's coordinates by that position.
 * Gesture input creates a TouchScrollHelper, while the ScrollPosition property, EnsureVisible and
 * scroller events send their changes through SetScrollPosition, which validates or clamps the
 * point, moves the scrollers and raises OnTouchScroll. OnTouchScroll builds a ScrollHelper on
 * Start, repaints through ScrollDC whenever the drawn position differs from the current one, and
 * closes the helper on End. ScrollDC either shifts pixels that are already painted and redraws
 * only the exposed part, or redraws the whole clip into a back buffer and copies it to the
 * container. UpdateScrollIndicators keeps scroller visibility, maximum values and the autohide
 * timer in step, and ScrollViewFlags bits plus bSetDocumentLocked stop layout and document updates
 * from re-entering themselves.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using SDrawing = System.Drawing;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Controls;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    #region UIScrollView

	/// <summary>
	/// This class implements scrolling functions of touch-oriented UI control. 
	/// </summary>
	public class UIScrollView : UIControl
	{
        #region members
        /// <summary>
        /// Corner filler that ScrollBarBox creates on first use; it covers the square between a
        /// horizontal and a vertical UIScrollBar when both are shown in Permanent or OutOfContent
        /// mode.
        /// </summary>
        private UIElement m_scrollBarBox = null;
        /// <summary>
        /// Set by ScrollDC after it restores the background under the scrollers, so the following
        /// DrawScrollers call redraws every visible scroller even when the clip does not touch it;
        /// DrawScrollers clears it again at its end.
        /// </summary>
        private bool m_backgroundWasRestored = false;
        /// <summary>
        /// Drawing state for one scroll, built by GetScrollHelper and dropped by CloseScrollHelper
        /// or StopScroll; ScrollDC uses it to know which element to redraw, where it sits in the
        /// container and whether pixel shifting is allowed.
        /// </summary>
        private ScrollHelper m_scrollHelper = null;
		private ScrollSnapMode m_snapMode;
		/// <summary>
		/// Re-entrancy guard shared by SetDocument and CorrectDocumentHeight: while it is true, a
		/// nested call changes no document size, grid size or scroller state.
		/// </summary>
		private bool bSetDocumentLocked;
		/// <summary>
		/// Scroll position at the end of the last DrawElement; ScrollDC shifts pixels by the
		/// difference between this and m_scrollPosition. Both constructors set X to -1, so a view
		/// at position 0 counts as moved until it is drawn once.
		/// </summary>
		private System.Drawing.Point m_lastDrawPosition = System.Drawing.Point.Empty;
		private ScrollBarsMode m_scrollBarsMode = ScrollBarsMode.Autohide;

		/// <summary>
		/// Occurs when scrolling is changed by the user.
		/// </summary>
		public event UIScrollEventHandler	TouchScroll;
		/// <summary>
		/// Read by GestureEnabled and SetScrollPosition: NoSides clamps unvalidated positions to
		/// the document, and the AlwaysVertical and AlwaysHorizontal bits accept a gesture on that
		/// axis even when the document fits the view.
		/// </summary>
		private BounceMode					m_bounceMode = BounceMode.BothSides;

		/// <summary>
		/// Axes the user may currently scroll; the TouchScrollDirection setter masks it with
		/// m_allowedScrollDirection. An axis missing here makes ValidateScrollPosition,
		/// SetScrollPosition and OnScrollPropertyChanged force that coordinate to 0.
		/// </summary>
		private ScrollDirection				m_touchScrollDirection = ScrollDirection.Both;
		internal ScrollDirection			m_allowedScrollDirection = ScrollDirection.Both;
		/// <summary>
		/// Document pixel shown at the top-left of the content area; children are drawn and
		/// hit-tested shifted by m_viewOrigin minus this value.
		/// </summary>
		private System.Drawing.Point		m_scrollPosition = System.Drawing.Point.Empty;
		/// <summary>
		/// Extra shift of the document inside the content area, set only by the five-argument
		/// SetDocument; the maximum scroll computations subtract it from the viewport size.
		/// </summary>
		private System.Drawing.Point		m_viewOrigin = System.Drawing.Point.Empty;
		/// <summary>
		/// Pixel size of one document cell: SetDocument multiplies rows and columns by it,
		/// SnapToGrid rounds maxima up to a multiple of it, and page indicators divide by it. It
		/// starts at 1x1, and SetDocument rejects zero or negative cell sizes.
		/// </summary>
		internal System.Drawing.Size		m_gridSize = new System.Drawing.Size(1, 1);
		/// <summary>
		/// Lower bound for each document dimension; SetDocument, CorrectDocumentHeight and
		/// OnDocumentMinSizeChanged raise a smaller width or height up to it.
		/// </summary>
		private System.Drawing.Size			m_docMinSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Document size in pixels, as returned by DocumentSize and MeasureContentSize; all maximum
		/// scroll positions are derived from it.
		/// </summary>
		private System.Drawing.Size			m_documentSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Scaled by the width factor in ScaleElement; ShouldSerializeTouchScrollSensitivity treats
		/// 10 as the default.
		/// </summary>
		private int							m_touchScrollSensitivity = 10;
		/// <summary>
		/// Passed to each new TouchScrollHelper when a gesture starts; the setter rejects values
		/// below 1.
		/// </summary>
		private int							m_touchScrollFriction = 10;

		/// <summary>
		/// Monitor object held by DrawElement for the whole draw, so two draws of this view never
		/// interleave.
		/// </summary>
		private object						m_lockDraw = new object();
		/// <summary>
		/// Lock held by StopScroll while it detaches and disposes m_autoScrolling.
		/// </summary>
		private object	m_autoScrollingSync = new object();
		/// <summary>
		/// Single event-args instance reused by SetScrollPosition for every notification instead of
		/// allocating one per position change.
		/// </summary>
		internal UIScrollEventArgs			m_scrollEvent = null;
		private System.Windows.Forms.ScrollBars m_scrollBars = System.Windows.Forms.ScrollBars.Both;
		/// <summary>
		/// Gesture scroll driver created in OnMouseGestureStarted and removed by StopScroll; while
		/// it is non-null, OnMouseDown cancels clicks and autohide scrollers may stay visible.
		/// </summary>
		internal TouchScrollHelper			m_autoScrolling = null;
		/// <summary>
		/// Starts with DrawScrollers and EnableScroll set; HasScrollers is recomputed by
		/// UpdateScrollIndicators and cleared by ResetScrollers.
		/// </summary>
		internal ScrollViewFlags			m_scrollViewFlags = ScrollViewFlags.DrawScrollers | ScrollViewFlags.EnableScroll;

		/// <summary>
		/// Document size last pushed into the scrollers' maxima; UpdateScrollIndicators recomputes
		/// a maximum when the matching dimension differs from m_documentSize, and SetDocument
		/// empties it to force that.
		/// </summary>
		private System.Drawing.Size			m_scrollDocSize = System.Drawing.Size.Empty;
		private UIBaseScroller				m_horizontalScroller = null;
		private UIBaseScroller				m_verticalScroller = null;
		/// <summary>
		/// Created on first use by StartAutohideScrollerTimer with a 1000 ms interval; its tick
		/// hides autohide scrollers.
		/// </summary>
		private System.Windows.Forms.Timer	m_autoHideTimer = null;
		/// <summary>
		/// Requested vertical scroller size kept even while no scroller exists; 0 means the
		/// scroller keeps its own width.
		/// </summary>
		private short						m_vScrollerSize = 0;
		private short						m_hScrollerSize = 0;
        #endregion

        #region public properties
        /// <summary>
        /// On first access the box takes the horizontal scroller's back color, or the theme control
        /// color when there is no horizontal scroller; a fully transparent color (alpha 0) is
        /// replaced by the theme color as well, so the corner is always painted opaque.
        /// </summary>
        private UIElement ScrollBarBox
        {
            get
            {
                if (null == m_scrollBarBox)
                {
                    System.Drawing.Color backCol = (m_horizontalScroller != null) ? m_horizontalScroller.BackColor : UIThemeManager.CurrentTheme.DefaultColors.Control;
                    m_scrollBarBox = new UIElement
                    {
                        IsHitTestVisible = true
                    };
                    if (backCol.A == 0)
                    {
                        backCol = UIThemeManager.CurrentTheme.DefaultColors.Control;
                    }
                    m_scrollBarBox.BackColor = backCol;
                }
                return m_scrollBarBox;
            }
        }
        /// <summary>
        /// Restores this element's background, then the area under each visible scroller offset by
        /// pos, then the corner box when two scroll bars meet; the result is true when any of these
        /// calls reported a restore.
        /// </summary>
        internal override bool RestoreBackground(UIPaintEventArgs e, System.Drawing.Point pos)
        {
            System.Drawing.Rectangle rcV = System.Drawing.Rectangle.Empty;
            System.Drawing.Rectangle rcH = System.Drawing.Rectangle.Empty;
            bool bRes = base.RestoreBackground(e, pos);

            if (HasHorizontalScroller)
            {
                rcH = this.m_horizontalScroller.Bounds;
                rcH.Offset(pos.X, pos.Y);
                bRes |= this.m_horizontalScroller.RestoreBackground(e, rcH.Location);
            }
            if (HasVerticalScroller)
            {
                rcV = this.m_verticalScroller.Bounds;
                rcV.Offset(pos.X, pos.Y);
                bRes |= this.m_verticalScroller.RestoreBackground(e, rcV.Location);
            }

            // Only these two modes reserve space for full scroll bars, so only here can an
            // uncovered corner exist.
            if ((ScrollBarsMode.Permanent == m_scrollBarsMode) || (ScrollBarsMode.OutOfContent == m_scrollBarsMode))
            {
                if ((m_horizontalScroller is UIScrollBar) && (m_verticalScroller is UIScrollBar))
                {
                    //fill empty region
                    System.Drawing.Rectangle rcBox = new System.Drawing.Rectangle(rcH.Right, rcV.Bottom, rcV.Width, rcH.Height);
                    // The box spans from the horizontal bar's right edge and the vertical bar's
                    // bottom edge, one bar-thickness each way; for example bars at (0,190,180,10)
                    // and (180,0,10,190) give a box of (180,190,10,10).
                    ScrollBarBox.SetFixedBounds(rcBox);
                    
                    bRes |= m_scrollBarBox.RestoreBackground(e, rcBox.Location);
               }
            }
            return bRes;
        }


        /// <summary>
        /// Read when a ScrollHelper is built; true turns off pixel shifting, so every scroll frame
        /// redraws the whole clip.
        /// </summary>
        internal bool DisableScrollDC
        {
            get
            {
                return 0 != (this.m_scrollViewFlags & ScrollViewFlags.DisableScrollDC);
            }
            set
            {
                SetFlags(ScrollViewFlags.DisableScrollDC, value);
            }
        }

        /// <summary>
        /// One-shot request for a full redraw: ScrollDC reads it and clears it at once, and
        /// OnNotInvalidated sets it while a scroll is running.
        /// </summary>
        internal bool ForceRedrawScrollDC
        {
            get
            {
                return 0 != (this.m_scrollViewFlags & ScrollViewFlags.ForceRedrawScrollDC);
            }
            set
            {
                SetFlags(ScrollViewFlags.ForceRedrawScrollDC, value);
            }
        }

        /// <summary>
        /// Repaints this view after its scroll position changed, using the ScrollHelper snapshot:
        /// it either shifts the already painted pixels and redraws the exposed area plus scrollers,
        /// or redraws the whole element clip, and then copies the updated rectangle from the back
        /// buffer to the container.
        /// </summary>
        private void ScrollDC()
        {
            // Offset is last drawn position minus current position, so last (0,100) and now
            // (0,130) give (0,-30); a zero offset means nothing moved and nothing is drawn.
            System.Drawing.Point offset = m_lastDrawPosition;
            offset.X -= m_scrollPosition.X;
            offset.Y -= m_scrollPosition.Y;
            if (offset.X == 0 && offset.Y == 0)
                return;

            UIElementControl container = ElementContainer;
            if (container == null || container.IsDisposed || false == IsEnabledVisible)
                return;
            if (IsTemplate || !container.CanScroll)
                return;

            // Without a helper, one is created only while an animation or a scroll is running;
            // otherwise the scroll has ended and a plain invalidate and update of the container
            // replaces the incremental path.
            if (null == m_scrollHelper)
            {
                if (HasFlags(ElementInternalFlags.IsAnimating) || HasFlags(ElementInternalFlags.IsScrolling))
                {
                    GetScrollHelper(DoInvalidate);
                }
                else
                {
                    //scrolling stopped
                    if (DoInvalidate)
                    {
                        Invalidate();
                        container.Update();
                    }
                    return;
                }
            }

            ScrollHelper helper = m_scrollHelper;
            System.Drawing.Rectangle rectClip = helper.m_elementClip;
            // Pixel shifting needs no forced redraw, a helper that allows it, and movement on one
            // axis only; a diagonal offset such as (5,-30) always takes the full redraw path.
            bool bUseScrollDC = (!ForceRedrawScrollDC) && helper.m_bUseScrollDC && (offset.X == 0 || offset.Y == 0);
            // Cleared right away so a forced redraw affects only this frame.
            ForceRedrawScrollDC = false;

            // Limits the clip to the content area in container coordinates, so borders and padding
            // are never shifted with the content.
            rectClip.Intersect(helper.m_clientRectInContainer);
            
            using (System.Drawing.Graphics xgContainer = container.CreateGraphics())
            {
                VirtualBackBuffer bbuf = helper.m_backBuffer;
                System.Drawing.Rectangle rectUpdate = rectClip;

                // When the container has no valid back buffer for this clip, the buffer is rebuilt
                // instead of shifted, because shifting pixels that were never painted would copy
                // garbage.
                if (bUseScrollDC && false == container.HasValidBackBuffer(helper.m_elementClip))
                {
                    System.Drawing.Rectangle update = helper.m_elementClip;
                    container.UpdateBackBuffer(bbuf, ref update, xgContainer);
                }
                else
                {
                    // Draws into the back buffer when one exists and otherwise straight onto the
                    // container's graphics; the copy at the end runs only for the back buffer
                    // case.
                    System.Drawing.Graphics xg = (bbuf != null) ? container.GetBackBufferGraphics(bbuf, helper.m_elementClip) : xgContainer;

                    bool bHasScrollers = this.HasFlags(ScrollViewFlags.HasScrollers);
                    UIPaintEventArgs realPaintArgs = UIPaintEventArgs.Create(xg, helper.m_elementClip, xgContainer);
                    // The rounded clip region is applied first, so the clips added below are
                    // intersected with it.
                    realPaintArgs.IntersectClip(helper.m_roundedClipRegion);

                    if (!bUseScrollDC)
                    {
                        // With scrollers or a panorama background the whole element clip is
                        // redrawn, because scrollers overlay the content and the panorama image
                        // moves at its own rate.
                        if (bHasScrollers || this.PanoramaView)
                            rectUpdate = rectClip = helper.m_elementClip;
                        // m_fillColor is only non-transparent when FindDrawElement walked up to
                        // the root without finding an opaque background, so the area is first
                        // filled with the container's parent back color.
                        if (helper.m_fillColor.A != 0) //container must be transparent
                        {
                            using (System.Drawing.Brush fillBot = new System.Drawing.SolidBrush(helper.m_fillColor))
                            {
                                xg.FillRectangle(fillBot, rectClip);
                            }
                        }
                        realPaintArgs.IntersectClip(rectClip);
                        helper.m_drawElement.DrawElement(realPaintArgs, helper.m_drawElementOrigin);
                        realPaintArgs.Dispose();
                    }
                    else
                    {
                        if (bHasScrollers)
                        {
                            rectUpdate = helper.m_elementClip;
                            // With scrollers present, the update rectangle grows to the whole
                            // element clip and the background under the scrollers is restored
                            // before the shift; the flag this sets makes DrawScrollers below
                            // redraw all of them.
                            m_backgroundWasRestored = RestoreBackground(realPaintArgs, helper.m_elementRectInContainer.Location);
                        }
                        //rectClip is the invalid rect we need to redraw -> the area occupied by scrollers
                        System.Drawing.Rectangle scrollAreaRect = rectClip;

                        // When the shift succeeds, the out rectangle replaces the clip, so only
                        // the area the shift left invalid is redrawn; when it fails, the whole
                        // clip is redrawn.
                        if (ScrollDCApi.ScrollDC(xg, offset.X, offset.Y, rectClip, rectClip, out scrollAreaRect))
                        {
                            rectClip = scrollAreaRect; //we will only redraw the invalid rect
                        }

                        // Same root fill as in the full redraw path, limited to the area that will
                        // be redrawn.
                        if (helper.m_fillColor.A != 0) //container must be transparent
                        {
                            using (System.Drawing.Brush fillBot = new System.Drawing.SolidBrush(helper.m_fillColor))
                            {
                                xg.FillRectangle(fillBot, rectClip);
                            }
                        }

                        UIClip oldClip = realPaintArgs.Clip;
                        {
                            // Temporary clip restricted to the invalid area; its region is
                            // disposed after the drawing below.
                            UIClip c = new UIClip(realPaintArgs, rectClip);
                            realPaintArgs.SetClip(c);

                            if (bHasScrollers)
                            {
                                // DrawElement draws scrollers only while DrawScrollers and
                                // HasScrollers are both set, so clearing DrawScrollers keeps them
                                // out of the clipped content pass; they are then drawn once with
                                // the old clip so they cover their full area and never appear
                                // shifted.
                                SetFlags(ScrollViewFlags.DrawScrollers, false);
                                helper.m_drawElement.DrawElement(realPaintArgs, helper.m_drawElementOrigin);
                                SetFlags(ScrollViewFlags.DrawScrollers, true);
                                realPaintArgs.SetClip(oldClip);
                                DrawScrollers(realPaintArgs, helper.m_elementRectInContainer.Location);
                            }
                            else
                            {
                                helper.m_drawElement.DrawElement(realPaintArgs, helper.m_drawElementOrigin);
                                realPaintArgs.SetClip(oldClip);
                            }
                            
                            realPaintArgs.Dispose();
                            if (null != c.Region)
                            {
                                c.Region.Dispose();
                            }
                        }
                    }
                }

                // Copies only rectUpdate from the back buffer image to the screen, at the same
                // position it has in the container.
                if ((null != xgContainer) && (null != bbuf))
                {
                    xgContainer.DrawImageEx(bbuf.GetImage(container), rectUpdate.X, rectUpdate.Y, rectUpdate);
                }
            }
        }

        /// <summary>
        /// Returns the existing helper or builds one; bNeedRefresh asks the new helper to refresh
        /// the back buffer and is ignored when a helper already exists.
        /// </summary>
        internal ScrollHelper GetScrollHelper(bool bNeedRefresh)
        {
            if (null == m_scrollHelper)
            {
                m_scrollHelper = new ScrollHelper(this, bNeedRefresh);
            }
            return m_scrollHelper;
        }

        /// <summary>
        /// Releases the helper's clip region, drops it and clears IsScrolling; it is called at
        /// scroll End, on resize and from ResetScrollers.
        /// </summary>
        internal void CloseScrollHelper()
        {
            if (null != m_scrollHelper)
            {
                m_scrollHelper.Close();
                m_scrollHelper = null;
            }
            SetFlags(ElementInternalFlags.IsScrolling, false);
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="UIScrollView"/> class.
        /// </summary>
        public UIScrollView()
            : this(null, null)
        {
        }
		/// <summary>
		/// X of -1 makes Moved and ScrollDC treat the first draw as a position change.
		/// </summary>
		internal UIScrollView(UIStyle style, string name) : base(style, name)
		{
			m_lastDrawPosition.X = -1;
		}
		/// <summary>
		/// Returns the default flags of the UIScrollView element.
		/// </summary>
		/// <returns>Default flags.</returns>
		internal override ElementInternalFlags DefaultFlags()
		{
			// Scroll views are focusable tab stops and clip their children to the content area.
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop;
		}
		/// <summary>
		/// Copy constructor. Copy from source.
		/// </summary>
		/// <param name="src">Source to copy from. If null default values are used.</param>
		public UIScrollView(UIScrollView src)
		{
			// Copies the scroll configuration and position from src; with a null src only the -1
			// draw position and whatever Copy sets apply.
			m_lastDrawPosition.X = -1;
			Copy(src);
			if (null != src)
			{
				UIScrollView scrollView = src;
				m_touchScrollSensitivity = scrollView.m_touchScrollSensitivity;
				m_allowedScrollDirection = scrollView.m_allowedScrollDirection;
				m_touchScrollDirection = scrollView.m_touchScrollDirection;
				m_scrollPosition = scrollView.m_scrollPosition;
				m_touchScrollFriction = scrollView.m_touchScrollFriction;
				m_scrollViewFlags = scrollView.m_scrollViewFlags;
				m_viewOrigin = scrollView.m_viewOrigin;
				m_snapMode = scrollView.m_snapMode;
				m_gridSize = scrollView.m_gridSize;
				m_documentSize = scrollView.m_documentSize;
				m_docMinSize = scrollView.m_docMinSize;
				// The scroller fields are not taken from src here, so the copy must not claim to
				// have scrollers, and LockDoDrawStretch is cleared as well.
				m_scrollViewFlags &= ~(ScrollViewFlags.HasScrollers | ScrollViewFlags.LockDoDrawStretch);
			}
		}
		#region methods
		/// <summary>
		/// Releases the unmanaged resources used.
		/// </summary>
		/// <param name="disposing">If true, dispose managed resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The gesture helper is unsubscribed before it is disposed, so no finished-scroll
			// callback reaches this view afterwards; each scroller is likewise unsubscribed from
			// OnScrollPositionChanged before disposal.
			if (disposing)
			{
				if (null != m_autoScrolling)
				{
					m_autoScrolling.ScrollFinished -= new EventHandler(OnScrollFinished);
					m_autoScrolling.Dispose();
					m_autoScrolling = null;
					m_scrollHelper = null;
					SetFlags(ElementInternalFlags.IsScrolling, false);
				}
				
				CloseScrollHelper();
                
                if (null != m_horizontalScroller)
                {
                    m_horizontalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
                    m_horizontalScroller.Dispose();
                }
                
                if (null != m_verticalScroller)
                {
                    m_verticalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
                    m_verticalScroller.Dispose();
                }
               
				if (null != m_autoHideTimer)
				{
					m_autoHideTimer.Dispose();
				}
			}
			// These references are cleared on both the disposing and finalizer paths, so nothing
			// keeps the helper, scrollers or timer reachable from this object.
			m_scrollEvent	= null;
			m_autoScrolling	= null;
			m_horizontalScroller	= null;
			m_verticalScroller	= null;
			m_autoHideTimer	= null;
			base.Dispose(disposing);
		}

        /// <summary>
        /// The scrollers are scaled with the same factors as the view, so their thickness follows
        /// the new size.
        /// </summary>
        internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
        {
            base.Scale(includedFactor, excludedFactor);

            if (m_verticalScroller != null)
                m_verticalScroller.Scale(includedFactor, excludedFactor);

            if (m_horizontalScroller != null)
                m_horizontalScroller.Scale(includedFactor, excludedFactor);
        }

		/// <summary>
		/// Scale element size according to given factors.
		/// </summary>
		/// <param name="factor">Scale factor.</param>
		protected override void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// Sensitivity follows the width factor only; the minimum size goes through the
			// DocumentMinSize setter so it can grow the document, for example 100x200 with factors
			// 1.5 and 2 becomes 150x400.
			m_touchScrollSensitivity = (int)(m_touchScrollSensitivity * factor.Width);
			DocumentMinSize = new Size((int)(m_docMinSize.Width * factor.Width), (int)(m_docMinSize.Height * factor.Height));
			base.ScaleElement(factor, specified);
		}
        #endregion
        #region properties
		/// <summary>
		/// Get/Set allowed BounceMode for scrolling.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public BounceMode BounceMode
		{
			get
			{
				return m_bounceMode;
			}
			set
			{
				m_bounceMode = value;
			}
		}
		/// <summary>
		/// This method is used to check, if <see cref="BounceMode"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="BounceMode"/> should be serialized, false otherwise.</returns>
		protected virtual bool ShouldSerializeBounceMode()
		{
			// Only a non-default mode is written out, matching the BothSides field initializer.
			return m_bounceMode != BounceMode.BothSides;
		}
		/// <summary>
		/// Reset <see cref="BounceMode"/> property. Sets the property to default value.
		/// </summary>
		public virtual void ResetBounceMode()
		{
			BounceMode = BounceMode.BothSides;
		}
		/// <summary>
		/// When set to AutoHide, scrollers will be displayed only if <see cref="IsScrolling"/> is true. 
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ScrollBarsMode ScrollBarsMode
		{
			get
			{
				return m_scrollBarsMode;
			}
			set
			{
				if (m_scrollBarsMode != value)
				{
					// Changing the mode changes ContentRectangle and scroller rectangles, so
					// bounds are marked for recalculation and layout runs at once.
					m_scrollBarsMode = value;
					SetFlags(ElementInternalFlags.RecalculateBounds, true);
					DoLayoutUpdate();
				}
			}
		}
		/// <summary>
		/// This method is used to check, if <see cref="ScrollBarsMode"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="ScrollBarsMode"/> should be serialized, false otherwise.</returns>
		protected virtual bool ShouldSerializeScrollBarsMode()
		{
			return m_scrollBarsMode != ScrollBarsMode.Autohide;
		}
		/// <summary>
		/// True if user is scrolling the <see cref="UIScrollView"/>, else false.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsScrolling
		{
			get
			{
				return HasFlags(ElementInternalFlags.IsScrolling);
			}
		}
		/// <summary>
		/// True if the scrolling animation is in progres.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsAnimating
		{
			get
			{
				return HasFlags(ElementInternalFlags.IsAnimating);
			}
		}
		/// <summary>
		/// Return current scrolling offset (position) of the <see cref="UIScrollView"/>.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point ScrollPosition
		{
			get
			{
				return m_scrollPosition;
			}
			set
			{
				// Any gesture is stopped first, and pending layout is applied so that validation
				// against the document and viewport uses current sizes; the change is then
				// validated and reported as ScrollType.None.
				StopScroll();
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
					DoLayoutUpdate();
				SetScrollPosition(value, ScrollType.None);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the scrolling is enabled.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool EnableScroll
		{
			get
			{
				// Reports false while spinning even if the EnableScroll bit is set, because both
				// bits are masked and compared with EnableScroll alone.
				return (m_scrollViewFlags & (ScrollViewFlags.EnableScroll | ScrollViewFlags.SpinningMode)) == ScrollViewFlags.EnableScroll;
			}
			set
			{
				SetFlags(ScrollViewFlags.EnableScroll, value);
			}
		}
		/// <summary>
		/// True if the scrolling is enabled (<see cref="EnableScroll"/> == true) and the control is enabled and visible, else false;
		/// </summary>
		protected virtual bool CanScroll
		{
			get
			{
				return EnableScroll && IsEnabledVisible;
			}
		}
		/// <summary>
		/// Get or set scrolling direction of the control.
		/// </summary>
		protected internal ScrollDirection TouchScrollDirection
		{
			get
			{
				return m_touchScrollDirection;
			}
			set
			{
				// The requested value is masked by the allowed directions; on a real change the
				// running scroll stops and OnScrollPropertyChanged zeroes the coordinates of any
				// axis that is now off.
				value = ValidateScrollDirection(value);
				if (m_touchScrollDirection != value)
				{
					StopScroll();
					m_touchScrollDirection = value;
					OnScrollPropertyChanged();
					UpdateScrollIndicators();
				}
			}
		}
		/// <summary>
		/// Get/Set allowed directions for scrolling of the control.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ScrollDirection AllowedScrollDirection
		{
			get
			{
				return m_allowedScrollDirection;
			}
			set
			{
				if (m_allowedScrollDirection != value)
				{
					m_allowedScrollDirection = value;
					// Reassigning the current direction re-validates it against the new allowed
					// set, so a Both direction becomes Vertical when only Vertical is allowed.
					TouchScrollDirection = m_touchScrollDirection;
				}
			}
		}
		/// <summary>
		/// This method is used to check, if <see cref="AllowedScrollDirection"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="AllowedScrollDirection"/> should be serialized, false otherwise.</returns>
		protected virtual bool ShouldSerializeAllowedScrollDirection()
		{
			return m_allowedScrollDirection != ScrollDirection.Both;
		}
		/// <summary>
		/// Reset <see cref="AllowedScrollDirection"/> property. Sets the property to default value.
		/// </summary>
		public virtual void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.Both;
		}
		/// <summary>
		/// Masks the direction with the allowed set; when BothSingle is allowed and both axis bits
		/// survive the mask, the result is BothSingle itself rather than Both.
		/// </summary>
		private ScrollDirection ValidateScrollDirection(ScrollDirection direction)
		{
			direction &= m_allowedScrollDirection;
			if ((direction & ScrollDirection.Both) == ScrollDirection.Both && m_allowedScrollDirection == ScrollDirection.BothSingle)
			{
				direction = ScrollDirection.BothSingle;
			}
			return direction;
		}
		/// <summary>
		/// Returns size of the underlying document.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size DocumentSize
		{
			get
			{
				return m_documentSize;
			}
		}
		/// <summary>
		/// Returns size of the underlying document in pixels.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size DocumentSizeInPixels
		{
			get
			{
				return m_documentSize;
			}
		}
		/// <summary>
		/// Gets a value of the view origin <see cref="Point"/>. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point ViewOrigin
		{
			get
			{
				return m_viewOrigin;
			}
		}
        /// <summary>
        /// Returns the size of the grid.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size GridSize
		{
			get
			{
				return m_gridSize;
			}
		}
        /// <summary>
        /// Gets or sets the minimum size of the document.
        /// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DefaultValue("0,0")]
		public System.Drawing.Size DocumentMinSize
		{
			get
			{
				return m_docMinSize;
			}
			// OnDocumentMinSizeChanged runs only when the document differs from the new minimum in
			// at least one dimension.
			set
			{
				if (m_docMinSize != value)
				{
					m_docMinSize = value;
					if (m_documentSize.Width != m_docMinSize.Width || m_documentSize.Height != m_docMinSize.Height)
						OnDocumentMinSizeChanged();
				}
			}
		}

		/// <summary>
		/// Called when the minimum document size has changed.
		/// </summary>
		protected virtual void OnDocumentMinSizeChanged()
		{
			// Only grows the document, never shrinks it: a 300x100 document with a 200x150 minimum
			// becomes 300x150. The Size overload of SetDocument is used, which also resets the
			// grid to 1x1 and stops any scroll.
			Size nowDocSize = m_documentSize;
			if (nowDocSize.Width < m_docMinSize.Width)
				nowDocSize.Width = m_docMinSize.Width;
			if (nowDocSize.Height < m_docMinSize.Height)
				nowDocSize.Height = m_docMinSize.Height;
			if (nowDocSize != m_documentSize)
				SetDocument(nowDocSize);
		}
		/// <summary>
		/// Get or set snapping mode of scrolling.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScrollSnapMode SnapMode
		{
			get
			{
				return m_snapMode;
			}
			set
			{
				if (m_snapMode != value)
				{
					// The running scroll stops before the mode changes, because the helper and the
					// maxima were built for the old mode.
					StopScroll();
					m_snapMode = value;
					OnScrollPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating friction for the scrolling with inertia. Value is in pixels. Valid values are positive numbers greater than 0.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DefaultValue(10)]
		public int TouchScrollFriction
		{
			get
			{
				return m_touchScrollFriction;
			}
			set
			{
				// Zero and negative friction are rejected with an exception; equal values are
				// ignored.
				if (value < 1)
					throw new ArgumentException("Value must be a positive number.");
				if (m_touchScrollFriction != value)
				{
					m_touchScrollFriction = value;
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the horizontal scrolling sensitivity on touch in pixels.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int TouchScrollSensitivity
		{
			get
			{
				return m_touchScrollSensitivity;
			}
			set
			{
				// Zero is accepted; only negative values throw.
				if (value < 0)
					throw new ArgumentException("Value must be a positive number.");
				m_touchScrollSensitivity = value;
			}
		}
		/// <summary>
		/// This method is used to check, if <see cref="TouchScrollSensitivity"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="TouchScrollSensitivity"/> should be serialized, false otherwise.</returns>
		private bool ShouldSerializeTouchScrollSensitivity()
		{
			return m_touchScrollSensitivity != 10;
		}

        /// <summary>
        /// Gets or sets value indicating whether the control is in panorama mode (<see cref="Background"/> must be set to be scrolled by inertia).
        /// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[DefaultValue(false)]
		public bool PanoramaView
		{
			get
			{
				return (m_scrollViewFlags & ScrollViewFlags.PanoramaView) == ScrollViewFlags.PanoramaView;
			}
			set
			{
				// Enabling panorama requires a background image; its layout is set to None so
				// OnPaintBackground can place the image at its own offset.
				UIBrush brush = null;
				if (value)
				{
					brush = m_baseAppearance.Brush;
					if (brush == null || brush.Image == null)
						throw new ArgumentException("Background.Image must be defined for PanoramaView.");
				}
				if (SetFlags(ScrollViewFlags.PanoramaView, value))
				{
					if (value)
						brush.ImageLayout = ImageLayout.None;
					Invalidate();
				}
			}
		}
		#endregion
		#region scrolling interface
		/// <summary>
		/// Set <see cref="UIScrollView"/> document.
		/// </summary>
		/// <param name="rows">Document rows.</param>
		/// <param name="cols">Document cols.</param>
		/// <param name="rowHeight">Height of a document row.</param>
		/// <param name="colWidth">Width of a document column.</param>
		/// <param name="viewOrigin">Origin of the current view.</param>
		/// <returns>True if old document size has changed, false otherwise.</returns>
		protected bool SetDocument(int rows, int cols, int rowHeight, int colWidth, System.Drawing.Point viewOrigin)
		{
			// The origin is stored before the size, so maxima computed during the update already
			// use it.
			m_viewOrigin = viewOrigin;
			return SetDocument(rows, cols, rowHeight, colWidth);
		}
		/// <summary>
		/// Set <see cref="UIScrollView"/> document (changes the number of rows and columns).
		/// </summary>
		/// <param name="rows">Number of rows in the document.</param>
		/// <param name="cols">Number of columns in the document.</param>
		/// <returns>True if document size has changed.</returns>
		protected bool SetDocument(int rows, int cols)
		{
			// Keeps the current cell size and only changes the row and column counts.
			return SetDocument(rows, cols, m_gridSize.Height, m_gridSize.Width);
		}
		/// <summary>
		/// Set <see cref="UIScrollView"/> document (changes the number of rows and columns).
		/// </summary>
		/// <param name="docSize">Size of the document. It should be rows and cols, not a document size in pixels.</param>
		/// <returns>True if document size has changed.</returns>
		protected internal bool SetDocument(System.Drawing.Size docSize)
		{
			// Width and height are passed as columns and rows of a 1x1 grid, so the document
			// becomes exactly this pixel size and the grid resets to 1x1.
			return SetDocument(docSize.Height, docSize.Width, 1, 1);
		}
		/// <summary>
		/// Overrides the <see cref="UIElement.OnVisibleChanged"/> method to raise the <see cref="UIElement.VisibleChanged"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected internal override void OnVisibleChanged(System.EventArgs e)
		{
			// Hiding or disabling the view stops its scroll, but only while some TouchScrollHelper
			// reports activity.
			if (false == IsEnabledVisible)
			{
				if (!TouchScrollHelper.NoActiveScrollers)
					StopScroll();
			}
			base.OnVisibleChanged(e);
		}
		/// <summary>
		/// Hides both scrollers and marks their bounds for recalculation; UpdateScrollIndicators
		/// shows them again when needed. closeHelper also drops the drawing helper and clears
		/// IsScrolling.
		/// </summary>
		internal void ResetScrollers(bool closeHelper)
		{
			if (null != m_horizontalScroller)
			{
				m_horizontalScroller.Visible = false;
				m_horizontalScroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
			}
			if (null != m_verticalScroller)
			{
				m_verticalScroller.Visible = false;
				m_verticalScroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
			}
			SetFlags(ScrollViewFlags.HasScrollers, false);
			if (closeHelper)
				CloseScrollHelper();
		}
		/// <summary>
		/// Changes only the document height, keeping the grid, the scrollers and any running
		/// gesture, which is told about the new size; a value below the minimum height is raised to
		/// it, and an equal height or a locked document does nothing.
		/// </summary>
		internal virtual void CorrectDocumentHeight(int docHeight)
		{
			if (docHeight < m_docMinSize.Height)
			{
				docHeight = m_docMinSize.Height;
			}
			if (docHeight != m_documentSize.Height && !bSetDocumentLocked)
			{
				bSetDocumentLocked = true;
				m_documentSize.Height = docHeight;
				if (null != m_autoScrolling)
				{
					m_autoScrolling.OnDocumentSizeChanged();
				}
				OnScrollPropertyChanged();
				m_scrollPosition = ValidateScrollPosition(m_scrollPosition);
				// prevent recursion
				bool lockLayout = (m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0;
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				OnDocumentSizeChanged(m_documentSize);
				if (!lockLayout)
				{
					m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				}
				bSetDocumentLocked = false;
			}
		}
		/// <summary>
		/// Same as the full overload with resetScroll true, so any running scroll is stopped.
		/// </summary>
		internal bool SetDocument(int rows, int cols, int rowHeight, int colWidth)
		{
			return SetDocument(true, rows, cols, rowHeight, colWidth);
		}
		/// <summary>
		/// Sets the pixel document size from rows times row height and columns times column width,
		/// raised to the minimum size, then updates the scrollers and the position. For example 10
		/// rows of 20 and 3 columns of 50 give 150x200, and a 200x100 minimum makes it 200x200.
		/// </summary>
		internal bool SetDocument(bool resetScroll, int rows, int cols, int rowHeight, int colWidth)
		{
			if (colWidth <= 0)
				throw new ArgumentException("Column width must be a positive number.");
			if (rowHeight <= 0)
				throw new ArgumentException("Row height must be a positive number.");

			Size nowDocSize = new Size(cols * colWidth, rows * rowHeight);
			if (nowDocSize.Width < m_docMinSize.Width)
			{
				nowDocSize.Width = m_docMinSize.Width;
			}
			if (nowDocSize.Height < m_docMinSize.Height)
			{
				nowDocSize.Height = m_docMinSize.Height;
			}
			// Returns false without side effects when both the pixel size and the cell size are
			// unchanged.
			if (nowDocSize == m_documentSize && m_gridSize.Width == colWidth && m_gridSize.Height == rowHeight)
				return false;
			// Emptied even for nested calls, so the next UpdateScrollIndicators recomputes both
			// maxima; a nested call while locked applies nothing else but still returns true.
			m_scrollDocSize = Size.Empty;
			if (!bSetDocumentLocked)
			{
				bSetDocumentLocked = true;
				m_gridSize.Width = colWidth;
				m_gridSize.Height = rowHeight;
				m_documentSize = nowDocSize;
				// Scrollers are hidden here and reappear through OnDocumentSizeChanged; the
				// drawing helper is closed only when the scroll is reset.
				ResetScrollers(resetScroll);
				if (resetScroll)
				{
					// A reset stops the gesture; otherwise a running gesture helper is told about
					// the new size and continues.
					StopScroll();
				}
				else if (null != m_autoScrolling)
				{
					m_autoScrolling.OnDocumentSizeChanged();
				}
				OnScrollPropertyChanged();
				// The current position is clamped to the new document so it never points past its
				// end.
				m_scrollPosition = ValidateScrollPosition(m_scrollPosition);
				// prevent recursion
				bool lockLayout = (m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0;
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				OnDocumentSizeChanged(m_documentSize);
				if (!lockLayout)
				{
					m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				}
				bSetDocumentLocked = false;
			}
			return true;
		}

		/// <summary>
		/// Called when the document size has changed.
		/// </summary>
		/// <param name="nowDocSize">Size of a document.</param>
		protected virtual void OnDocumentSizeChanged(Size nowDocSize)
		{
			// Base behaviour only refreshes the scrollers; overrides that skip the base call leave
			// scroller visibility and maxima as they were.
			UpdateScrollIndicators();
		}

        /// <summary>
        /// Returns True if the spinning animation was started, else False.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SpinningStarted
		{
			get
			{
				// While spinning, EnableScroll reports false and DrawElement dims the view.
				return ((m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0);
			}
		}
		/// <summary>
        /// Start spinning animation.
        /// </summary>
		public  void StartSpinning()
		{
			// Repaints only on a real state change; DrawElement then overlays the visible part
			// with alpha 128.
			if ((m_scrollViewFlags & ScrollViewFlags.SpinningMode) == 0)
			{
				m_scrollViewFlags |= ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}
		/// <summary>
		/// Stop spinning animation.
		/// </summary>
		public void StopSpinning()
		{
			// Clearing the bit restores EnableScroll and removes the dimming on the next draw.
			if ((m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0)
			{
				m_scrollViewFlags &= ~ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}
        #endregion
        #region Loop scrolling
        /// <summary>
        /// Returns true if scrolling in loop is enabled.
        /// </summary>
		internal virtual bool CanScrollInLoop()
		{
			// Read by ValidateScrollPosition, which skips all clamping while looping is on.
			return (m_scrollViewFlags & ScrollViewFlags.LoopScrollEnabled) == ScrollViewFlags.LoopScrollEnabled;
		}
		/// <summary>
		/// Invalidates only when the flag actually changed.
		/// </summary>
		internal void EnableScrollInLoop(bool enable)
		{
			if (SetFlags(ScrollViewFlags.LoopScrollEnabled, enable))
				Invalidate();
		}
		/// <summary>
		/// Wraps the position into the document for looping views and zeroes disabled axes. With a
		/// document height of 500, Y of -40 becomes 460 and Y of 1230 becomes 230; a single height
		/// is added for negatives, and a zero height leaves the value as it is.
		/// </summary>
		internal void ValidateLoopScroll()
		{
			if (CanScrollInLoop())
			{
				if ((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
				{
					m_scrollPosition.Y = 0;
				}
				else if (m_scrollPosition.Y < 0)
				{
					m_scrollPosition.Y += m_documentSize.Height;
				}
				else if (m_scrollPosition.Y >= m_documentSize.Height && m_documentSize.Height > 0)
				{
					m_scrollPosition.Y %= m_documentSize.Height;
				}
				if ((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
				{
					m_scrollPosition.X = 0;
				}
				else if (m_scrollPosition.X < 0)
				{
					m_scrollPosition.X += m_documentSize.Width;
				}
				else if (m_scrollPosition.X >= m_documentSize.Width && m_documentSize.Width > 0)
				{
					m_scrollPosition.X %= m_documentSize.Width;
				}
			}
		}
		#endregion
		#region protected methods
		/// <summary>
		/// Largest vertical position: document height minus the viewport height left after the
		/// origin, or 0 when the document fits. With 1000 and 300 it is 700; SnapToGrid with a 64
		/// cell rounds up to 704. As a side effect it sets the vertical scroller maximum, which for
		/// a page indicator is the page count rounded to nearest, (1000+150)/300 = 3.
		/// </summary>
		internal int CalculateVerticalMaxScrollPos()
		{
			int max = m_documentSize.Height;
			if (max > 0)
			{
				int imgHeight = ContentRectangle.Height - m_viewOrigin.Y;
				max = max > imgHeight ? max - imgHeight : 0;
				if (m_snapMode == ScrollSnapMode.SnapToGrid)
				{
					int gsize = m_gridSize.Height;
					max = (max + gsize - 1) / gsize;
					max *= gsize;
				}

				if (m_verticalScroller != null)
				{
					int scrollMax = max;
					if (m_verticalScroller is UIPageIndicator)
					{
						int pageHeight = ContentSize.Height;
						if (pageHeight > 0)
						{
							scrollMax = (m_documentSize.Height + pageHeight / 2) / pageHeight;
						}
					}
					m_verticalScroller.Maximum = scrollMax;
				}
			}
			return max;
		}

		/// <summary>
		/// Same as the vertical computation for widths. For a horizontal page indicator the maximum
		/// is the rounded page count in SnapToPage mode, otherwise the index of the last grid cell:
		/// width 1000 with 64-pixel cells gives (1000+63)/64 - 1 = 15.
		/// </summary>
		internal int CalculateHorizontalMaxScrollPos()
		{
			int max = m_documentSize.Width;
			if (max > 0)
			{
				int imgWidth = ContentRectangle.Size.Width;
				imgWidth = imgWidth - m_viewOrigin.X;
				max = max > imgWidth ? max - imgWidth : 0;
				if (m_snapMode == ScrollSnapMode.SnapToGrid)
				{
					int gsize = m_gridSize.Width;
					max = (max + gsize - 1) / gsize;
					max *= gsize;
				}

				if (m_horizontalScroller != null)
				{
					int scrollMax = max;
					if (m_horizontalScroller is UIPageIndicator)
					{
						if (m_snapMode == ScrollSnapMode.SnapToPage)
						{
							int pageWidth = ContentSize.Width;
							if (pageWidth > 0)
							{
								scrollMax = (m_documentSize.Width + pageWidth / 2) / pageWidth;
							}
						}
						else
						{
							int pageWidth= m_gridSize.Width;
							if (pageWidth > 0)
							{
								scrollMax = (m_documentSize.Width + pageWidth - 1) / pageWidth - 1;
							}
						}
					}
					m_horizontalScroller.Maximum = scrollMax;
				}
			}
			return max;
		}

		/// <summary>
		/// Clamps each coordinate into 0 through the axis maximum and forces disabled axes to 0; in
		/// loop mode the point is returned unchanged. Computing a maximum here also refreshes the
		/// scroller maximum.
		/// </summary>
		internal virtual System.Drawing.Point ValidateScrollPosition(System.Drawing.Point scrollPosition)
		{
			if (false == CanScrollInLoop())
			{
				Size viewportSize = ContentRectangle.Size;
				// Validate y position.
				int max = 0;
				if ((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical || scrollPosition.Y < 0)
				{
					scrollPosition.Y = 0;
				}
				else
				{
					max = CalculateVerticalMaxScrollPos();
					if (scrollPosition.Y > max)
					{
						scrollPosition.Y = max;
					}
				}
				// Validate x position.
				max = 0;
				if ((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal || scrollPosition.X < 0)
				{
					scrollPosition.X = 0;
				}
				else
				{
					max = CalculateHorizontalMaxScrollPos();
					if (scrollPosition.X > max)
					{
						scrollPosition.X = max;
					}
				}
			}
			return scrollPosition;
		}
		#endregion
		#region drawing
		/// <summary>
		/// Draws the element and then its scrollers over the content while holding m_lockDraw; the
		/// position recorded at the end is what ScrollDC and Moved compare against, so it must only
		/// be stored after a complete draw.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, System.Drawing.Point pos)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(m_lockDraw, ref lockTaken);

				base.DrawElement(e, pos);
				if (HasFlags(ScrollViewFlags.DrawScrollers | ScrollViewFlags.HasScrollers))
					DrawScrollers(e, pos);
				if (SpinningStarted)
				{
					System.Drawing.Rectangle rect = e.Clip.Rectangle;
					rect.Intersect(Bounds);
					// The dimming covers only the part of the clip inside this view's bounds.
					ElementContainer.ApplyAlpha(e.Graphics, rect, 128);
				}
				m_lastDrawPosition = m_scrollPosition;
			}
			finally
			{
				if (lockTaken)
					System.Threading.Monitor.Exit(m_lockDraw);
			}
		}
		/// <summary>
		/// Draws each visible scroller whose rectangle meets the clip, or every one after a
		/// background restore, and then the corner box when two scroll bars are shown in Permanent
		/// or OutOfContent mode.
		/// </summary>
		private void DrawScrollers(UIPaintEventArgs e, System.Drawing.Point pos)
		{
            if (HasFlags(ScrollViewFlags.HasScrollers))
            {
                System.Drawing.Rectangle rcV = System.Drawing.Rectangle.Empty;
                System.Drawing.Rectangle rcH = System.Drawing.Rectangle.Empty;
                int countScroller = 0;
                if (HasHorizontalScroller)
                {
                    rcH = this.m_horizontalScroller.Bounds;
                    rcH.Offset(pos.X, pos.Y);
                    ++countScroller;
                    if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(rcH))
                    {
                        this.m_horizontalScroller.DrawElement(e, rcH.Location);
                    }
                }
                if (HasVerticalScroller)
                {
                    rcV = this.m_verticalScroller.Bounds;
                    rcV.Offset(pos.X, pos.Y);
                    ++countScroller;
                    if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(rcV))
                    {
                        this.m_verticalScroller.DrawElement(e, rcV.Location);
                    }
                }

                if (countScroller == 2 && m_horizontalScroller is UIScrollBar && m_verticalScroller is UIScrollBar)
                {
                    if (m_scrollBarsMode == ScrollBarsMode.OutOfContent || m_scrollBarsMode == ScrollBarsMode.Permanent)
                    {
                        //fill empty region
                        System.Drawing.Rectangle rcBox = new System.Drawing.Rectangle(rcH.Right, rcV.Bottom, rcV.Width, rcH.Height);
                        if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(rcBox))
                        {
                            // The box rectangle is moved back to element coordinates because
                            // DrawFixedTemplate receives the draw position separately.
                            rcBox.Offset(-pos.X, -pos.Y);
                            DrawFixedTemplate(e, ScrollBarBox, rcBox, pos);
                        }
                    }
                }
            }
            // Cleared even when no scrollers were drawn, so a restore affects only one scroller
            // pass.
            m_backgroundWasRestored = false;
		}
		/// <summary>
		/// Paint the background of the item (no children) to the Graphics context.
		/// </summary>
		/// <param name="e">State needed during the drawing.</param>
		/// <param name="p">Location in the document.</param>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, System.Drawing.Point p)
		{
			// panoramic image logic
			if (m_actualDrawObjects.HasFill)
			{
				// The fill receives the scroll position so it can follow the content. In panorama
				// mode the image offset is scaled so the full document range maps onto the image
				// range: image width 1600, view 400 and document 2400 give 1200 over 2000, so
				// scroll X 1000 draws the image from X 600, capped at 1200.
				UIBrushBase brush = m_actualDrawObjects;
				e.ScrollPosition = m_scrollPosition;
				if (PanoramaView && brush != null)
				{
                    System.Drawing.Image image = brush.GetImage();
					if (image != null)
					{
						const double minRange = 0d;
						if (m_scrollPosition.X > 0)
						{
							SDrawing.Rectangle rc = Bounds;
							int width = rc.Width;
							double tempWrange = image.Width - width;
							double tempRange = m_documentSize.Width - width;
							if (tempWrange > minRange && tempRange > minRange)
							{
								p.X = (int)(m_scrollPosition.X * (tempWrange / tempRange));
								if (p.X > tempWrange) p.X = (int)tempWrange;
							}
						}
						if (m_scrollPosition.Y > 0)
						{
							int height = Bounds.Height;
							double tempHrange = image.Height - height;
							double tempRange = m_documentSize.Height - height;
							if (tempHrange > minRange && tempRange > minRange)
							{
								p.Y = (int)(m_scrollPosition.Y * (tempHrange / tempRange));
								if (p.Y > tempHrange) p.Y = (int)tempHrange;
							}
						}
						e.ScrollPosition = p;
					}
				}
				m_actualDrawObjects.FillRectangle(e, Bounds, p);
				// Reset after the fill so later painting with the same arguments is not offset.
				e.ScrollPosition = Point.Empty;
			}
		}

		/// <summary>
		/// While a scroll is running, a frame that was not invalidated forces the next ScrollDC to
		/// redraw fully instead of shifting.
		/// </summary>
		internal override void OnNotInvalidated()
		{
			if (IsScrolling)
				ForceRedrawScrollDC = true;
		}
		#endregion
		#region element overrides
		/// <summary>
		/// The drawing helper is closed because its rectangles are stale after a resize, and
		/// rebuilt afterwards without a refresh if one existed. The position is re-clamped with
		/// notification but without further validation, the scrollers get new bounds, and
		/// LayoutUpdated makes the next gesture or ScrollPosition set run DoLayoutUpdate first.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			bool closeHelper = m_scrollHelper != null;
			CloseScrollHelper();
			base.OnResize(newCtrlSize);
			Point validate = ValidateScrollPosition(m_scrollPosition);
			if (validate != m_scrollPosition)
				SetScrollPosition(validate, ScrollType.None, true, false);
			if (HasVerticalScroller)
				SetScrollerPosition(m_verticalScroller, false);
			if (HasHorizontalScroller)
				SetScrollerPosition(m_horizontalScroller, false);
			if (closeHelper)
				GetScrollHelper(false);
			SetFlags(ElementInternalFlags.LayoutUpdated, true);
		}
		
        /// <summary>
        /// Scrollers are hidden and the helper closed before the base layout, then shown again for
        /// the new layout.
        /// </summary>
        protected override void OnLayoutChanged(System.EventArgs arg)
		{
			ResetScrollers(true);
			base.OnLayoutChanged(arg);
			UpdateScrollIndicators();
		}

		/// <summary>
		/// The desired content size is the document size, whatever space is available.
		/// </summary>
		protected internal override SDrawing.Size MeasureContentSize(SDrawing.Graphics gx, SDrawing.Size availableSize)
		{
			return m_documentSize;
		}

		/// <summary>
		/// True when the position changed since the last completed draw.
		/// </summary>
		internal bool Moved()
		{
			return m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y;
		}
		#endregion
		#region navigation interface

		/// <summary>
		/// OnTouchScroll is called after successful scrolling.
		/// </summary>
		/// <param name="e">Additional data for TouchScrollEvent.</param>
		protected internal virtual void OnTouchScroll(UIScrollEventArgs e)
		{
			// Does nothing until the style is initialized. Raises TouchScroll, updates autohide
			// scrollers when the axes being scrolled changed, opens the helper and sets
			// IsScrolling on Start, repaints through ScrollDC when the position moved, and closes
			// the helper on End after that final repaint.
			if (HasFlags(ElementInternalFlags.StyleInitialized))
			{
                if (TouchScroll != null)
                {
                    TouchScroll(this, e);
                }
				if (e.Type == ScrollType.Start || e.Type == ScrollType.Scroll)
				{
					if (ScrollBarsMode == ScrollBarsMode.Autohide && m_scrollBars != ScrollBars.None && null != m_autoScrolling)
					{
						if (HasVerticalScroller != m_autoScrolling.IsScrollingVertically || HasHorizontalScroller != m_autoScrolling.IsScrollingHorizontally)
						{
							// On Start the container is not updated here, because the helper
							// created just below refreshes the back buffer itself.
							if (UpdateScrollIndicators() && (e.Type != ScrollType.Start))
							{
								Control container = ElementContainer;
								container.Update();
							}
						}
					}
				}

				if (e.Type == ScrollType.Start)
				{
					GetScrollHelper(true);
					SetFlags(ElementInternalFlags.IsScrolling, true);
				}

				if (e.Type == ScrollType.End)
				{
					SetFlags(ElementInternalFlags.IsScrolling, false);
				}

	            if (m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y)
				{
					ScrollDC();
				}

				if (e.Type == ScrollType.End)
				{
					CloseScrollHelper();
				}
			}
		}
		/// <summary>
		/// Called when <see cref="TouchScrollDirection"/>, <see cref="TouchScrollSensitivity"/> or <see cref="SnapMode"/> properties changed. Override this method to do more actions after the change.
		/// </summary>
		protected virtual void OnScrollPropertyChanged()
		{
			// Keeps the position consistent with the direction: None zeroes both coordinates, a
			// single-axis direction zeroes the other one, and negative values are raised to 0.
			if (m_touchScrollDirection == ScrollDirection.None)
			{
				m_scrollPosition.X = m_scrollPosition.Y = 0;
				return;
			}
			if (m_touchScrollDirection == ScrollDirection.Vertical)
			{
				m_scrollPosition.X = 0;
			}
			else if (m_scrollPosition.X < 0)
			{
				m_scrollPosition.X = 0;
			}
			if (m_touchScrollDirection == ScrollDirection.Horizontal)
			{
				m_scrollPosition.Y = 0;
			}
			else if (m_scrollPosition.Y < 0)
			{
				m_scrollPosition.Y = 0;
			}
		}

		/// <summary>
		/// Stops the scrolling.
		/// </summary>
		public virtual void StopScroll()
		{
            // The gesture helper is detached under the lock before it is closed, and unsubscribed
            // first, so a finished callback raised during Close does not come back here; autohide
            // scrollers get their hide timer.
            TouchScrollHelper scrollHelper;
			lock (m_autoScrollingSync)
			{
				if (null != m_autoScrolling)
				{
					scrollHelper = m_autoScrolling;
                    m_autoScrolling = null;
					scrollHelper.ScrollFinished -= new EventHandler(OnScrollFinished);
					scrollHelper.Close(false);
					scrollHelper.Dispose();
					if (ScrollBarsMode == ScrollBarsMode.Autohide)
					{
						StartAutohideScrollerTimer();
					}
				}
				// The drawing helper is dropped without Close, so its clip region is not disposed
				// here.
				m_scrollHelper = null;
				SetFlags(ElementInternalFlags.IsScrolling, false);
			}
		}
		
        /// <summary>
        /// Only while a gesture runs: when the scroller set changed, the back buffer is refreshed,
        /// or the container is updated if there is no helper.
        /// </summary>
        internal void OnTouchScrollDirectionChanged()
		{
			if (null != m_autoScrolling)
			{
				if (UpdateScrollIndicators())
				{
					if (null != m_scrollHelper)
					{
						m_scrollHelper.UpdateBackBuffer();
					}
					else
					{
						Control container = ElementContainer;
						container.Update();
					}
				}
			}
		}

		/// <summary>
		/// Runs when the gesture helper reports the end of a scroll; the timer is enabled again so
		/// autohide scrollers disappear one second later.
		/// </summary>
		private void OnScrollFinished(object sender, System.EventArgs e)
		{
			StopScroll();
			if (ScrollBarsMode == ScrollBarsMode.Autohide)
			{
				StartAutohideScrollerTimer();
			}
		}
		/// <summary>
		/// Raises each padding side to the part of the corner radius a child would otherwise
		/// overlap: edge = r - border, minus round(sqrt(edge*edge/2)). With radius 20 and no
		/// border, sqrt(200) is about 14.1, giving 20 - 14 = 6, so every side gets at least 6
		/// pixels of padding.
		/// </summary>
		protected override void OnRoundedCornerRadiusChanged(ref Thickness padding)
		{
			if (m_roundedCornerRadius > 0 && !HasFlags(ScrollViewFlags.DoNotOptimizePadding))
			{
				int edge = m_roundedCornerRadius - (m_baseAppearance != null ? BorderOffset : 0);
				edge -= (int)(System.Math.Sqrt(edge * edge / 2) + 0.5);
				if (padding.Left < edge)
				{
					padding.Left = edge;
				}
				if (padding.Top < edge)
				{
					padding.Top = edge;
				}
				if (padding.Right < edge)
				{
					padding.Right = edge;
				}
				if (padding.Bottom < edge)
				{
					padding.Bottom = edge;
				}
			}
		}
		#endregion
        #region element interface
        /// <summary>
        /// Maps a point in content coordinates to document coordinates, wrapping the position into
        /// the document first for looping views. A negative X gets 20 widths added: width 500 and X
        /// -120 give 9880 % 500 = 380, so content point (10,0) with zero origin maps to (390,0).
        /// </summary>
        internal System.Drawing.Point ContentPointToDocumentPoint(System.Drawing.Point point)
		{
			System.Drawing.Point	location = m_scrollPosition;
			if (m_documentSize.Width > 0)
			{
				if (location.X < 0) location.X += 20 * m_documentSize.Width;
				location.X %= m_documentSize.Width;			
			}
			if (m_documentSize.Height > 0)
			{
				if (location.Y < 0) location.Y += 20 * m_documentSize.Height;
				location.Y %= m_documentSize.Height;			
			}
			point.X += location.X - m_viewOrigin.X;
			point.Y += location.Y - m_viewOrigin.Y;

			return point;
		}

		/// <summary>
		/// Moves a rectangle from document coordinates into the parent's coordinates by adding the
		/// element location, the content offset and the origin minus the scroll position.
		/// </summary>
		internal void TransformToParent(ref System.Drawing.Rectangle r)
		{
			System.Drawing.Rectangle rc = ContentRectangle;
			System.Drawing.Point collectedLocation = Bounds.Location;
			int x = collectedLocation.X + rc.X;
			int y = collectedLocation.Y + rc.Y;

			x += m_viewOrigin.X - m_scrollPosition.X;
			y += m_viewOrigin.Y - m_scrollPosition.Y;

			r.X += x;
			r.Y += y;
		}

		/// <summary>
		/// Scrollers are offset only by the element location, because they do not move with the
		/// content, and the true return marks them as such. Other children also get the content
		/// offset and the scroll shift: bounds at (10,20), content at (2,2) and position (0,100)
		/// turn point (5,150) into (17,72).
		/// </summary>
		internal override bool TransformToContainer(ref System.Drawing.Point point, UIElement child)
		{
			System.Drawing.Point location = Bounds.Location;
			if (child == m_horizontalScroller || child == m_verticalScroller)
			{
				// scrollers are not shifted by the scroll position
				point.Offset(location.X, location.Y);
				return true;
			}
			System.Drawing.Point contentLocation = ContentLocation;
			int x = location.X + contentLocation.X + (m_viewOrigin.X - m_scrollPosition.X);
			int y = location.Y + contentLocation.Y + (m_viewOrigin.Y - m_scrollPosition.Y);
			point.Offset(x, y);
			return false;
		}

		/// <summary>
		/// Inverse of the content shift added by TransformToContainer, applied after the base
		/// conversion.
		/// </summary>
		internal override void TransformFromContainer(ref System.Drawing.Point point, UIElement child)
		{
			base.TransformFromContainer(ref point, child);
			point.X -= m_viewOrigin.X - m_scrollPosition.X;
			point.Y -= m_viewOrigin.Y - m_scrollPosition.Y;
		}
		#endregion
		#region input handling
		/// <summary>
		/// Returns true if scrolling is allowed in the given gesture direction.
		/// </summary>
		/// <param name="e">Mouse event argument.</param>
		/// <param name="gesture">Direction of the gesture.</param>
		/// <returns>True if the scrolling is allowed in the given gesture direction.</returns>
		protected internal virtual bool GestureEnabled(UIMouseEventArgs e, GestureDirection gesture)
		{
			// Accepts a gesture only when scrolling is allowed and the scroller on that axis is
			// missing or enabled. An Always bounce flag accepts it directly; otherwise the
			// document must exceed the content and the move vector must point toward room left, so
			// with a height of 1000 over 300 a negative dy needs Y above 0 and a positive dy needs
			// Y below 700.
			if (CanScroll && m_touchScrollDirection != ScrollDirection.None)
			{
				if ((gesture & GestureDirection.VerticalTouch) != 0)
				{
					if ((!HasVerticalScroller) || m_verticalScroller.Enabled)
					{
						//default behaviour
						if ((m_bounceMode & BounceMode.AlwaysVertical) != 0 && (m_touchScrollDirection & ScrollDirection.Vertical) != 0)
						{
							return true;
						}
						else
						{
							int max = DocumentSize.Height - ContentSize.Height;
							if (max > 0)
							{
								int dy = Renvaren.UIElements.Controls.UIElementControl.MouseGesture.MoveVector.Y;
								if (dy < 0) return m_scrollPosition.Y > 0;
								else if (dy > 0) return m_scrollPosition.Y < max;
							}
						}
					}
				}
				if ((gesture & GestureDirection.HorizontalTouch) != 0)
				{
					if ((!HasHorizontalScroller) || m_horizontalScroller.Enabled)
					{
						//default behaviour
						if ((m_bounceMode & BounceMode.AlwaysHorizontal) != 0 && (m_touchScrollDirection & ScrollDirection.Horizontal) != 0)
						{
							return true;
						}
						else
						{
							int max = DocumentSize.Width - ContentSize.Width;
							if (max > 0)
							{
								int dx = Renvaren.UIElements.Controls.UIElementControl.MouseGesture.MoveVector.X;
								if (dx < 0) return m_scrollPosition.X > 0;
								else if (dx > 0) return m_scrollPosition.X < max;
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Skipped while LockLayoutUpdate is set; otherwise the lock is held during OnLayoutUpdated
		/// and UpdateScrollIndicators so neither can re-enter this method, and the layout flags are
		/// cleared at the end.
		/// </summary>
		internal override void DoLayoutUpdate()
		{
			if ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) == 0)
			{
				SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
				// prevent recursion
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				OnLayoutUpdated();
				UpdateScrollIndicators();
				m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout, false);
			}
		}

		/// <summary>
		/// Returns the visible horizontal or vertical scroller under the point, skipping those with
		/// TransparentMouse; a hidden autohide scroller is not returned, so it does not appear on
		/// touch.
		/// </summary>
		internal UIBaseScroller GetScrollerAtPoint(Point pt)
		{
			//return the active scroller to make scrolling gestures work if I drag the finger from the viewport to the scroller
			//return only visible scroller so autohide scrollers will not show immediately on touch
			if (this.m_horizontalScroller != null && this.m_horizontalScroller.Visible && !this.m_horizontalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				Rectangle rc = this.m_horizontalScroller.Bounds;
				if (rc.Contains(pt))
                    return this.m_horizontalScroller;
			}
			if (this.m_verticalScroller != null && this.m_verticalScroller.Visible && !this.m_verticalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
                if (this.m_verticalScroller.Bounds.Contains(pt))
                    return this.m_verticalScroller;
			}
			return null;

		}

		/// <summary>
		/// Like GetScrollerAtPoint but the scroller must also be enabled; OnMouseDown uses it to
		/// route presses on a scroller.
		/// </summary>
		internal UIBaseScroller GetActiveScrollerAtPoint(Point pt)
		{
			if (this.m_horizontalScroller != null && this.m_horizontalScroller.IsEnabledVisible && !this.m_horizontalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				Rectangle rc = this.m_horizontalScroller.Bounds;
				if (rc.Contains(pt))
					return this.m_horizontalScroller;
			}
			if (this.m_verticalScroller != null && this.m_verticalScroller.IsEnabledVisible && !this.m_verticalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				if (this.m_verticalScroller.Bounds.Contains(pt))
					return this.m_verticalScroller;
			}
			return null;

		}

        /// <summary>
        /// Occurs when the <see cref="UIScrollView"/> receives mouse click.
        /// </summary>
        /// <param name="e">Mouse parameters.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// A press during a running gesture scroll is marked as a cancelled click. Otherwise a
			// press on an enabled scroller that accepts it is handed to the scroller with touch
			// capture, and the base handler is skipped.
			if (null != m_autoScrolling)
			{
				e.ClickCanceled = true;
			}
			else
			{
                UIBaseScroller scroller = GetActiveScrollerAtPoint(e.Location);
                
                if (scroller != null && scroller.DoMouseHandle(e))
                {
                    // handled by scroller
                    e.Set(scroller, true);
                    e.TouchCapture = true;
                    scroller.ProcessMouseDown(e);
                    return;
                }
			}
			base.OnMouseDown(e);
		}


        /// <summary>
        /// Occurs when the gesture event is passed to this <see cref="UIScrollView"/>.
        /// </summary>
        /// <param name="e">Mouse parameters.</param>
        /// <param name="gesture">Gesture direction.</param>
        protected internal override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// Only gestures starting inside the gesture rectangle scroll. Scrollers are refreshed
			// and pending layout applied before capture, then the running helper continues or a
			// new one is created with the current direction and friction.
			if (GetGestureRectangle(gesture).Contains(e.MouseDownLocation))
			{
                UIBaseScroller hs = HorizontalScroller, vs = VerticalScroller;
				if (hs != null || vs != null)
				{
					// update indicators before scrolling
					UpdateScrollIndicators();
				}
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
				{
					SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
					DoLayoutUpdate();
					SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout, false);
				}
				if ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) == 0)
					ApplyLayoutChanges();
				Capture = true;
				if (m_autoScrolling != null)
				{
					m_autoScrolling.OnContinueScroll(e, gesture);
				}
				else
				{
					m_autoScrolling = new TouchScrollHelper(this, TouchScrollDirection, TouchScrollFriction);
					m_autoScrolling.ScrollFinished += new EventHandler(OnScrollFinished);
					m_autoScrolling.OnGestureStarted(e, gesture);
				}
			}
		}
	
        /// <summary>
        /// Occurs when the <see cref="UIScrollView"/> receives mouse move notification.
        /// </summary>
        /// <param name="e">Mouse parameters.</param>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			// Moves reach the gesture helper before the base handler.
			if (m_autoScrolling != null)
			{
				m_autoScrolling.OnMouseMove(e);
			}
			base.OnMouseMove(e);
		}

        /// <summary>
        /// Occurs when the <see cref="UIScrollView"/> receives mouse up notification.
        /// </summary>
        /// <param name="e">Mouse parameters.</param>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			// Capture is released before the helper handles the release.
			Capture = false;
			if (m_autoScrolling != null)
			{
				m_autoScrolling.OnMouseUp(e);
			}
			base.OnMouseUp(e);
		}
		/// <summary>
		/// Scrolls the content to ensure the given rectangle is visible.
		/// </summary>
		/// <param name="r">Rectangle which should be visible.</param>
		/// <returns>True if the containing document was scrolled. False otherwise.</returns>
		public bool EnsureVisible(System.Drawing.Rectangle r)
		{
			// Scrolls the minimum distance that brings r into view, preferring its top and left
			// edges. With a 300-pixel viewport at Y 0, a rectangle from 400 to 450 moves the view
			// to 150. Nothing happens when scrolling is off or the document fits the viewport.
			if (TouchScrollDirection != ScrollDirection.None && CanScroll)
			{
				System.Drawing.Size sz = ContentRectangle.Size;
				Size fullsize = DocumentSize;
				if (fullsize.Width > sz.Width || fullsize.Height > sz.Height)
				{
					System.Drawing.Point view = ScrollPosition;
					if (r.X < view.X)
					{
						view.X = r.X;
					}
					else if (r.Right > view.X + sz.Width)
					{
						view.X = r.Right - sz.Width;
					}
					if (r.Y < view.Y)
					{
						view.Y = r.Y;
					}
					else if (r.Bottom > view.Y + sz.Height)
					{
						view.Y = r.Bottom - sz.Height;
					}
					if (view != ScrollPosition)
					{
						// The ScrollPosition setter validates the point, so the final position may
						// be clamped to the document.
						ScrollPosition = view;
                        Invalidate();
						return true;
					}
				}
			}
			return false;
		}

        /// <summary>
        /// Resets the scroll position to zero and hides the automatically hidden scrollers.
        /// </summary>
		public virtual void ResetScrollPosition()
		{
			// Moves to the origin with notification only when not already there, then hides
			// autohide scrollers in either case.
			if (m_scrollPosition.X != 0 || m_scrollPosition.Y != 0)
			{
				SetScrollPosition(System.Drawing.Point.Empty, ScrollType.None);
			}
			HideAutoScrollers();
		}

        /// <summary>
        /// Stops any gesture and sets the position with SelectionNtfLocked held only for the
        /// duration of the call.
        /// </summary>
        internal void SilentScrollPositionChange(System.Drawing.Point value)
        {
            if (value != m_scrollPosition)
            {
                StopScroll();
                m_scrollViewFlags |= ScrollViewFlags.SelectionNtfLocked;
                SetScrollPosition(value, ScrollType.None);
                m_scrollViewFlags &= ~ScrollViewFlags.SelectionNtfLocked;
            }
        }

		/// <summary>
		/// Returns true only when the stored position changed. With bValidate the point is clamped
		/// by ValidateScrollPosition; otherwise only NoSides clamps it, so document 800 over
		/// content 300 limits X to 0 through 500, and a smaller document gives 0.
		/// </summary>
		internal bool SetScrollPosition(System.Drawing.Point value, bool bValidate)
		{
			if (m_scrollPosition != value || bValidate)
			{
				Size sizeContent;
				int max;

				if (bValidate)
				{
					value = ValidateScrollPosition(value);
				}
				else
				{
					if (this.BounceMode == BounceMode.NoSides)
					{
                        sizeContent = ContentSize;
						max = m_documentSize.Width - sizeContent.Width;
						if (value.X > max) value.X = max;
						if (value.X < 0) value.X = 0;
						max = m_documentSize.Height - sizeContent.Height;
						if (value.Y > max) value.Y = max;
						if (value.Y < 0) value.Y = 0;
					}
					if ((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
					{
						value.Y = 0;
					}
					if ((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
					{
						value.X = 0;
					}
				}
                
                // Scrollers are moved only once the style is initialized, with container painting
                // locked so they do not repaint one by one.
                bool bElementVisible = HasFlags(ElementInternalFlags.StyleInitialized);
                if (bElementVisible)
                {
                    //we have to set PaintLocked when value.X or value.Y or both are changing
                    if (ElementContainer != null)
                    {
                        ElementContainer.PaintLocked = true;
                        SetScrollersPos(value);
                        ElementContainer.PaintLocked = false;
                    }
                    else
                    {
                        SetScrollersPos(value);
                    }

                    
                }
                
                int diffx = m_scrollPosition.X - value.X;
				int diffy = m_scrollPosition.Y - value.Y;
                
                if (diffx != 0 || diffy != 0)
				{
					m_scrollPosition = value;
                    return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Page indicators receive a page or cell index instead of pixels, rounded to nearest: page
        /// width 320 and X 500 give (500+160)/320 = 2, and 64-pixel cells with X 100 give 2. A zero
        /// or negative size gives 0.
        /// </summary>
        private void SetScrollersPos(System.Drawing.Point value)
        {
            int pageSize, gridSize;
            if (null != m_horizontalScroller)
            {
                if (m_horizontalScroller is UIPageIndicator)
                {
                    if (m_snapMode == ScrollSnapMode.SnapToPage)
                    {
                        System.Drawing.Rectangle rcContent = ContentRectangle;
                        pageSize = rcContent.Width;
                        value.X = (pageSize <= 0) ? 0 : (value.X + pageSize / 2) / pageSize;
                    }
                    else
                    {
                        gridSize = m_gridSize.Width;
                        value.X = (gridSize <= 0) ? 0 : (value.X + gridSize / 2) / gridSize;
                    }
                }
                m_horizontalScroller.SetScrollPos(value.X);
            }
            if (null != m_verticalScroller)
			{
                if (m_verticalScroller is UIPageIndicator)
				{
					pageSize = ContentRectangle.Height;
                    value.Y = (pageSize <= 0) ? 0 : (value.Y + pageSize / 2) / pageSize;
				}
                m_verticalScroller.SetScrollPos(value.Y);
			}
        }

		/// <summary>
		/// Only End and None positions are validated, so during Start and Scroll the position can
		/// leave the document range unless BounceMode is NoSides. Notifies when the position
		/// changed or the type is Start or End, with the position before and after.
		/// </summary>
		internal bool SetScrollPosition(System.Drawing.Point value, ScrollType type, bool notify, bool validate)
		{
			//call OnTouchScroll only if position was really changed! - reduces drawings on scroll
			System.Drawing.Point oldPos = m_scrollPosition;
			bool bScrolled = SetScrollPosition(value, validate && (type == ScrollType.End || type == ScrollType.None));
			if (notify)
			{
				if (bScrolled || type == ScrollType.Start || type == ScrollType.End)
				{
					if (null == m_scrollEvent)
					{
						m_scrollEvent = new UIScrollEventArgs(type, oldPos, m_scrollPosition);
					}
					else
					{
						m_scrollEvent.Set(type, oldPos, m_scrollPosition);
					}
					OnTouchScroll(m_scrollEvent);
				}
			}
			return bScrolled;
		}

		/// <summary>
		/// Validates and notifies.
		/// </summary>
		internal bool SetScrollPosition(System.Drawing.Point value, ScrollType type)
		{
			return SetScrollPosition(value, type, true, true);
		}

		/// <summary>
		/// Sets a value indicating offset (position) of the scrolling.
		/// </summary>
		/// <param name="value">New value representing <see cref="ScrollPosition"/>.</param>
		/// <param name="animationTime">Animation time in milliseconds. Use 0 to set the scroll position directly without animation.</param>
		public virtual void SetScrollPosition(System.Drawing.Point value, int animationTime)
		{
			// Zero or negative times, or a missing or hidden container, set the position at once;
			// otherwise the validated target is animated by ScrollAnimationHelper.
			if (m_scrollPosition == value)
			{
				return;
			}
			if (animationTime <= 0 || ElementContainer == null || !ElementContainer.Visible)
			{
                SetScrollPosition(value, ScrollType.None);
				return;
			}
			value = ValidateScrollPosition(value);
			if (m_scrollPosition != value)
			{
				ScrollAnimationHelper animationHelper = new ScrollAnimationHelper((uint)animationTime);
				animationHelper.AnimateElement(this, value);
				animationHelper.DoAnimation();
			}
		}
		#endregion
		#region element input processing
		/// <summary>
		/// Occurs when focus of the control is lost.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			// The container is read before the base call; a gesture stops only when the container
			// or its parent is hidden.
			Control container = ElementContainer;
			base.OnLostFocus();
			if (null != m_autoScrolling)
			{
				if (null != container)
				{
					if (!container.Visible || (null != container.Parent && container.Parent.Visible == false))
					{
						StopScroll();
					}
				}
			}
		}
		#endregion

		#region old scrollbars API

        /// <summary>
        /// --- OBSOLETE ---    Gets or sets automatic hiding of the scrollers.
        /// </summary>
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ", false)]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoHideScrollers
		{
            // Maps the old flag onto ScrollBarsMode, with false meaning Permanent.
            get { return ScrollBarsMode == ScrollBarsMode.Autohide; }
			set 
            { 
                ScrollBarsMode = value ? ScrollBarsMode.Autohide : ScrollBarsMode.Permanent;
            }
		}

		/// <summary>
		/// Gets or sets a value indicating visibility of the scrollers.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Windows.Forms.ScrollBars ScrollBarsVisibility
		{
			get 
            { 
                return m_scrollBars; 
            }
			set 
            { 
                // Scrollers are updated first and then disposed for axes that are no longer
                // wanted; each dispose raises the Disposed handler, which detaches the scroller
                // through its property.
                if (m_scrollBars != value)
				{
					m_scrollBars = value;
					UpdateScrollIndicators();
                    if (0 == (m_scrollBars & ScrollBars.Horizontal) && null != m_horizontalScroller)
					{
						m_horizontalScroller.Dispose();
						m_horizontalScroller = null;
					}
                    if (0 == (m_scrollBars & ScrollBars.Vertical) && null != m_verticalScroller)
					{
						m_verticalScroller.Dispose();
						m_verticalScroller = null;
					}
				}
            }
		}

		/// <summary>
		/// This method is used to check, if <see cref="ScrollBarsVisibility"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="ScrollBarsVisibility"/> should be serialized, false otherwise.</returns>
		protected virtual bool ShouldSerializeScrollBarsVisibility()
		{
            return (m_scrollBars != ScrollBars.Both);
		}

        /// <summary>
        /// Gets or sets width for vertical <see cref="ScrollBarsVisibility"/> and height for horizontal <see cref="ScrollBarsVisibility"/> values.
        /// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int HorizontalScrollBarSize
		{
			// With a scroller present, its live ScrollSize is returned rather than the stored
			// request.
			get 
			{ 
				if (m_horizontalScroller == null)
				{
					return m_hScrollerSize;
				}
				return m_horizontalScroller.ScrollSize;
			}
            
			set 
            { 
                // The value is stored as a short, so sizes beyond the short range wrap; 0 or less
                // tells an existing scroller to use its own height.
                m_hScrollerSize = (short)value;
				if (m_horizontalScroller != null && m_horizontalScroller.ScrollSize != value)
				{
					m_horizontalScroller.ScrollSize = m_hScrollerSize > 0 ? m_hScrollerSize : m_horizontalScroller.Height;
					Invalidate();
					UpdateScrollIndicators();
                }
            }
        }

		/// <summary>
		/// This method is used to check, if <see cref="HorizontalScrollBarSize"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="HorizontalScrollBarSize"/> should be serialized, false otherwise.</returns>
		protected internal virtual bool ShouldSerializeHorizontalScrollBarSize()
		{
            if (0 == (m_scrollBars & ScrollBars.Horizontal))
			{
				return false;
			}
			return m_hScrollerSize != 0;
		}
		/// <summary>
        /// Gets or sets width for vertical <see cref="ScrollBarsVisibility"/> and height for horizontal <see cref="ScrollBarsVisibility"/> values.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int VerticalScrollBarSize
		{
			get 
			{ 
				if (m_verticalScroller == null)
				{
					return m_vScrollerSize; 
				}
				return m_verticalScroller.ScrollSize; 
			}
			set 
            {
                m_vScrollerSize = (short)value;
				if (m_verticalScroller != null && m_verticalScroller.ScrollSize != value)
				{
					m_verticalScroller.ScrollSize = m_vScrollerSize > 0 ? m_vScrollerSize : m_verticalScroller.Width;
					Invalidate();
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// This method is used to check, if <see cref="VerticalScrollBarSize"/> property should be saved. This method is used by serializator.
		/// </summary>
		/// <returns>True if <see cref="VerticalScrollBarSize"/> should be serialized, false otherwise.</returns>
		protected internal virtual bool ShouldSerializeVerticalScrollBarSize()
		{
            if (0 == (m_scrollBars & ScrollBars.Vertical))
			{
				return false;
			}
			return m_vScrollerSize != 0;
		}
		#endregion

		#region scroll API
        /// <summary>
        /// True if both scrollers are displayed, else false.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasBothScrollers
		{
			get
			{
				// Needs both scrollers to exist and be visible; GetScrollerRectangle uses it to
				// leave room for the other scroller.
				return m_horizontalScroller != null && m_horizontalScroller.ElementIsVisible && m_verticalScroller != null && m_verticalScroller.ElementIsVisible;
			}
		}
        /// <summary>
        /// True if horizontal scroller is displayed, else false.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHorizontalScroller
		{
			get
			{
				return null != m_horizontalScroller && m_horizontalScroller.ElementIsVisible;
			}
		}
        /// <summary>
        /// True if vertical scroller is displayed, else false.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasVerticalScroller
		{
			get
			{
				return null != m_verticalScroller && m_verticalScroller.ElementIsVisible;
			}
		}

        /// <summary>
        /// Sets or get horizontal scroller of UIScrollView. Scroller can be different from UIScrollIndicator. This option is for advanced users, that are able 
        /// to create their element from UIBaseScroller implementation. Scroller is created automatically in the constructor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBaseScroller HorizontalScroller
		{
			// Created on first read when the horizontal axis is enabled in ScrollBarsVisibility;
			// the setter unsubscribes the old scroller, attaches the new one with the stored size
			// and refreshes the scrollers.
			get 
			{
				if (m_horizontalScroller == null && (m_scrollBars & System.Windows.Forms.ScrollBars.Horizontal) != 0)
				{
					HorizontalScroller = CreateScroller(System.Windows.Forms.Orientation.Horizontal);
				}
                
                return m_horizontalScroller;
			}
			set
			{
				if (m_horizontalScroller != value)
				{
                    if (null != m_horizontalScroller)
					{
						m_horizontalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_horizontalScroller.Disposed -= new EventHandler(OnHorizontalScrollerDisposed);
					}
					m_horizontalScroller = value;
					if (null != m_horizontalScroller)
					{
						m_horizontalScroller.AttachScroller(this, System.Windows.Forms.Orientation.Horizontal, m_hScrollerSize);
						m_horizontalScroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
                        m_horizontalScroller.Disposed += new EventHandler(OnHorizontalScrollerDisposed);
                        
                	}
					UpdateScrollIndicators();
				}
			}
		}
        /// <summary>
        /// Sets or get vertical scroller of UIScrollView. Scroller can be different from UIScrollIndicator. This option is for advanced users, that are able 
        /// to create their element from UIBaseScroller implementation. Scroller is created automatically in the constructor.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBaseScroller VerticalScroller
		{
			get 
			{
				// Same lazy creation for the vertical axis, using the stored vertical size.
				if (m_verticalScroller == null && (m_scrollBars & System.Windows.Forms.ScrollBars.Vertical) != 0)
				{
					VerticalScroller = CreateScroller(System.Windows.Forms.Orientation.Vertical);
				}
                return m_verticalScroller;
			}
			set
			{
				if (m_verticalScroller != value)
				{
					if (null != m_verticalScroller)
					{
						m_verticalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_verticalScroller.Disposed -= new EventHandler(OnVerticalScrollerDisposed);
					}
					m_verticalScroller = value;
					if (null != m_verticalScroller)
					{
						m_verticalScroller.AttachScroller(this, System.Windows.Forms.Orientation.Vertical, m_vScrollerSize);
						m_verticalScroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
                        m_verticalScroller.Disposed += new EventHandler(OnVerticalScrollerDisposed);
                	}
					UpdateScrollIndicators();
				}
			}
		}

        /// <summary>
        /// Disposing a scroller detaches it through the property, which also unsubscribes its
        /// events.
        /// </summary>
        private void OnHorizontalScrollerDisposed(object sender, EventArgs e)
        {
            this.HorizontalScroller = null;
        }
        private void OnVerticalScrollerDisposed(object sender, EventArgs e)
        {
            this.VerticalScroller = null;
        }


        /// <summary>
        /// This method may be overridden to create different type of scroller for <see cref="UIScrollView"/> instead of <see cref="UIScrollIndicator"/> or <see cref="UIPageIndicator"/>.
        /// </summary>
        /// <param name="orientation">Indicates if the scroller should be vertical (<see cref="Orientation.Vertical"/>) or horizontal (<see cref="Orientation.Horizontal"/>).</param>
        /// <returns><see cref="UIBaseScroller"/> object to be used as the scroller.</returns>
		protected virtual UIBaseScroller CreateScroller(System.Windows.Forms.Orientation orientation)
		{
			// A horizontal scroller becomes a page indicator in SnapToPage mode; a vertical one
			// does so only for UIPagePanel views in SnapToPage mode. Every other case gets a
			// scroll indicator.
			if (Orientation.Horizontal == orientation)
			{
				if (ScrollSnapMode.SnapToPage == m_snapMode)
				{
					return new UIPageIndicator(orientation);
				}
				return new UIScrollIndicator(orientation);
			}
            if (this is UIPagePanel)
            { 
                if (ScrollSnapMode.SnapToPage == m_snapMode)
                {
                    return new UIPageIndicator(orientation);
                }
                return new UIScrollIndicator(orientation);
            }
            
            return new UIScrollIndicator(orientation);
		}
		/// <summary>
		/// True for either current scroller instance.
		/// </summary>
		internal bool IsScroller(UIElement element)
		{
            return (element == m_horizontalScroller || element == m_verticalScroller);
		}

        /// <summary>
        /// Gets the UIElement in which the UIElement will be drawn.
        /// </summary>
        /// <param name="element">Element to get area for.</param>
        /// <returns></returns>
		protected internal override SDrawing.Rectangle GetElementArea(UIElement element)
		{
            // Scrollers are laid out inside GetScrollerRectangle instead of the content area.
            if (element == m_horizontalScroller)
            {
                return this.GetScrollerRectangle(Orientation.Horizontal);
            }
            else if (element == m_verticalScroller)
            {
                return this.GetScrollerRectangle(Orientation.Vertical);
            }
			return base.GetElementArea(element);
		}

		/// <summary>
		/// Gets the rectangle which represent content area of the item.
		/// </summary>
		public override SDrawing.Rectangle ContentRectangle
		{
			get 
			{
				// OutOfContent removes every visible scroller from the content; Permanent removes
				// only visible UIScrollBar scrollers; in Autohide the scrollers overlay the
				// content and take no room.
				SDrawing.Rectangle ret = base.ContentRectangle;
				if (m_scrollBarsMode == ScrollBarsMode.OutOfContent)
				{
					if (HasVerticalScroller)
						ret.Width -= m_verticalScroller.Width;
					if (HasHorizontalScroller)
						ret.Height -= m_horizontalScroller.Height;
				}
				else if (m_scrollBarsMode == ScrollBarsMode.Permanent)
				{
					if ((m_verticalScroller is UIScrollBar) && m_verticalScroller.Visible)
					{
						ret.Width -= m_verticalScroller.Width;
					}
					if ((m_horizontalScroller is UIScrollBar) && m_horizontalScroller.Visible)
					{
						ret.Height -= m_horizontalScroller.Height;
					}
				}
				return ret;
			}
		}
		/// <summary>
		/// Gets the rectangle of the scroller.
		/// </summary>
		/// <param name="scroller">Orientation of the scroller.</param>
		/// <returns>Bounds of the scroller.</returns>
		public virtual System.Drawing.Rectangle GetScrollerRectangle(Orientation scroller)
		{
			// The area inside the border where a scroller is placed. When both scrollers are
			// shown, each leaves room for the other: size 200x300, border 1 and an 8-wide vertical
			// scroller give a horizontal area of (1,1,190,298) in OutOfContent mode. Other modes
			// also honour padding and take the larger of padding and the other scroller's size.
			int offset = BorderOffset;
			Size baseSize = Size;
			if (scroller == Orientation.Horizontal)
			{
				int rightVS = HasBothScrollers ? m_verticalScroller.Size.Width : 0;
				if (m_scrollBarsMode == ScrollBarsMode.OutOfContent || ((m_scrollBarsMode == ScrollBarsMode.Permanent) && m_horizontalScroller is UIScrollBar))
				{
					return new Rectangle(offset, offset, baseSize.Width - 2 * offset - rightVS, baseSize.Height - 2 * offset);
				}
				else
				{
					int right = Padding.Right;
					return new Rectangle(offset + Padding.Left, offset, baseSize.Width - 2 * offset - Padding.Left - (right < rightVS ? rightVS : right), baseSize.Height - 2 * offset);
				}
			}
			else
			{
				int bottomHS = HasBothScrollers ? m_horizontalScroller.Size.Height : 0;
				if (m_scrollBarsMode == ScrollBarsMode.OutOfContent || ((m_scrollBarsMode == ScrollBarsMode.Permanent) && m_verticalScroller is UIScrollBar))
				{
					return new Rectangle(offset, offset, baseSize.Width - 2 * offset, baseSize.Height - 2 * offset - bottomHS);
				}
				else
				{
					int bottom = Padding.Bottom;
					return new Rectangle(offset, offset + Padding.Top, baseSize.Width - 2 * offset, baseSize.Height - 2 * offset - Padding.Top - (bottom < bottomHS ? bottomHS : bottom));
				}
			}
		}
        /// <summary>
		/// Gets the area in which the scrolling gestures are accepted.
		/// </summary>
		/// <param name="gesture">Direction of gesture.</param>
		/// <returns>Rectangle of the area in which is scrolling enabled.</returns>
		protected virtual System.Drawing.Rectangle GetGestureRectangle(GestureDirection gesture)
		{
			// The whole element accepts gestures; overrides can narrow it.
			return new Rectangle(0, 0, Width, Height);
		}
		/// <summary>
		/// Called when scrolling was changed by the scroller. Override this method to update content position.
		/// </summary>
        protected virtual void OnScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            // A vertical change keeps the current X and a horizontal one keeps the current Y; the
            // scroll type comes from the scroller.
            if (!(sender is UIPageIndicator))  //these indicators will be scrolled later - in DoAutoScrolling, OnUpdateScrollPosition
            {
                if (e.Orientation == System.Windows.Forms.Orientation.Vertical)
                {
                    SetScrollPosition(new System.Drawing.Point(m_scrollPosition.X, e.CurrentPosition), e.ScrollType);
                }
                else
                {
                    SetScrollPosition(new System.Drawing.Point(e.CurrentPosition, m_scrollPosition.Y), e.ScrollType);
                }
            }
        }
        #endregion

		#region scroller management
		/// <summary>
		/// Recomputes which scrollers are shown and their maxima and positions. Returns true when a
		/// scroller's old bounds were invalidated, which tells callers to update the container.
		/// Does nothing while layout is suspended or before the style is initialized.
		/// </summary>
		internal bool UpdateScrollIndicators()
		{
			if (m_scrollBars == ScrollBars.None && ((m_scrollViewFlags & ScrollViewFlags.HasScrollers) == 0))
			{
				return false;
			}
			if (IsLayoutSuspended || HasFlags(ElementInternalFlags.StyleInitialized) == false)
			{
				return false;
			}
			if ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) == 0)
				ApplyLayoutChanges();
			UIElementControl container = ElementContainer;
			bool horizontalVisible = false;
			bool verticalVisible = false;
			bool needResetScrollers = false;
			bool needSetScrollerPos = false;
			// Old scroller bounds are invalidated only when no scroll is running, since during a
			// scroll ScrollDC repaints them.
			bool overridePosition = !IsScrolling;
			if (null != m_autoHideTimer && m_autoHideTimer.Enabled)
				m_autoHideTimer.Enabled = false;
			if (m_scrollBars != ScrollBars.None)
			{
				System.Drawing.Size size = ContentSize;
				if ((m_scrollBars & System.Windows.Forms.ScrollBars.Horizontal) == System.Windows.Forms.ScrollBars.Horizontal)
				{
					// SnapToPage always shows the scroller; other modes show it only when the
					// document exceeds the content on that axis.
					if (m_snapMode == ScrollSnapMode.SnapToPage)
						horizontalVisible = true;
					else
						horizontalVisible = m_documentSize.Width > size.Width;
				}
				if ((m_scrollBars & System.Windows.Forms.ScrollBars.Vertical) == System.Windows.Forms.ScrollBars.Vertical)
				{
					if (m_snapMode == ScrollSnapMode.SnapToPage)
						verticalVisible = true;
					else
						verticalVisible = m_documentSize.Height > size.Height;
				}
                // Autohide scrollers show only while a gesture helper exists and no animation
                // runs; when the allowed direction is not Both, an axis the gesture is not moving
                // on stays hidden.
                if (this.ScrollBarsMode == ScrollBarsMode.Autohide)
				{
					if (IsAnimating || null == m_autoScrolling)
					{
						horizontalVisible = verticalVisible = false;
					}
					else if (m_autoScrolling != null)
					{
						if (m_allowedScrollDirection != ScrollDirection.Both)
						{
							if (!m_autoScrolling.IsScrollingHorizontally)
							{
								horizontalVisible = false;
							}
							if (!m_autoScrolling.IsScrollingVertically)
							{
								verticalVisible = false;
							}
						}
					}
					else if (IsAnimating || null == m_autoScrolling || !m_autoScrolling.IsScrolling)
					{
						//stop scrolling but not the scroller animation
                        horizontalVisible = verticalVisible = false;
					}
				}
			}
			// Painting is locked while scrollers are shown or hidden so the container does not
			// repaint between steps.
			if (null != container)
			{
				container.PaintLocked = true;
			}
			if (!horizontalVisible && HasHorizontalScroller)
			{
				HorizontalScroller.Visible = false;
				needResetScrollers = true;
			}
			if (!verticalVisible && HasVerticalScroller)
			{
				VerticalScroller.Visible = false;
				needSetScrollerPos = true;
			}

			//must be visible in Designer
			if (Site != null && Site.DesignMode)
			{
                // In design mode, scrollers that are themselves sited in the designer stay
                // visible.
                if (null != m_verticalScroller && m_verticalScroller.Site != null && m_verticalScroller.Site.DesignMode)
				{
					verticalVisible = true;
				}
                if (null != m_horizontalScroller && m_horizontalScroller.Site != null && m_horizontalScroller.Site.DesignMode)
				{
					horizontalVisible = true;
				}
			}
			SetFlags(ScrollViewFlags.HasScrollers, verticalVisible | horizontalVisible);
			if (HasFlags(ScrollViewFlags.HasScrollers))
			{
				if (horizontalVisible)
				{
					UIBaseScroller scroller = HorizontalScroller;
					scroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					scroller.Visible = true;
					CalculateHorizontalMaxScrollPos();
					needResetScrollers = true;
					m_scrollDocSize.Width = m_documentSize.Width;
				}
				if (verticalVisible)
				{
					UIBaseScroller scroller = VerticalScroller;
					scroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					scroller.Visible = true;
					CalculateVerticalMaxScrollPos();
					needSetScrollerPos = true;
					m_scrollDocSize.Height = m_documentSize.Height;
				}

				// After showing scrollers their thumbs are moved to the current position.
				SetScrollersPos(m_scrollPosition);
			}
			// A width changed since the last push updates the maximum even when the scroller stays
			// hidden.
			if (m_scrollDocSize.Width != m_documentSize.Width)
			{
				UIBaseScroller scroller = HorizontalScroller;
				if (scroller != null)
				{
					scroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					CalculateHorizontalMaxScrollPos();
				}
				m_scrollDocSize.Width = m_documentSize.Width;
			}
			if (m_scrollDocSize.Height != m_documentSize.Height)
			{
				UIBaseScroller scroller = VerticalScroller;
				if (scroller != null)
				{
					scroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					CalculateVerticalMaxScrollPos();
				}
				m_scrollDocSize.Height = m_documentSize.Height;
			}
            // The container is unlocked before old scroller bounds are invalidated.
            if (null != container)
            {
                bool bResult = false;
                container.PaintLocked = false;
                if (needSetScrollerPos && m_verticalScroller != null)
                {
                    SetScrollerPosition(m_verticalScroller, overridePosition);
                    bResult = true;
                }
                if (needResetScrollers && m_horizontalScroller != null)
                {
                    SetScrollerPosition(m_horizontalScroller, overridePosition);
                    bResult = true;
                }
 
				return bResult;
			}
			return false;
		}

		/// <summary>
		/// Forces the scroller to recompute its bounds and tracker; when asked, the old bounds are
		/// converted to container coordinates and invalidated so the scroller's previous place is
		/// repainted.
		/// </summary>
		private void SetScrollerPosition(UIBaseScroller scroller, bool bInvalidate)
		{
			scroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
			scroller.m_trackerRect = Rectangle.Empty;
			if (bInvalidate && Visible)
			{
				Rectangle rcParent = ElementToContainer();
				Rectangle rcOldBounds = scroller.Bounds;
				rcOldBounds.Offset(rcParent.X, rcParent.Y);
				ElementContainer.Invalidate(rcOldBounds);
			}
		}

		/// <summary>
		/// Only starts when a scroller is shown; the timer is created once and reused.
		/// </summary>
		private void StartAutohideScrollerTimer()
		{
			if (HasVerticalScroller || HasHorizontalScroller)
			{
				if (null == m_autoHideTimer)
				{
					m_autoHideTimer = new Timer();
					m_autoHideTimer.Interval = 1000;
					m_autoHideTimer.Tick += new EventHandler(OnAutoHideTimer);
				}
				m_autoHideTimer.Enabled = true;
			}
		}

		private void OnAutoHideTimer(object sender, EventArgs e)
		{
			// Hiding waits while either scroller holds mouse capture.
			if (m_horizontalScroller != null && m_horizontalScroller.Capture || m_verticalScroller != null && m_verticalScroller.Capture)
				return;
			HideAutoScrollers();
		}

		/// <summary>
		/// Hides by letting UpdateScrollIndicators recompute visibility, which in Autohide mode
		/// hides scrollers once no gesture helper exists.
		/// </summary>
		internal void HideAutoScrollers()
		{
			if (m_autoHideTimer != null)
				m_autoHideTimer.Enabled = false;
			if (UpdateScrollIndicators())
			{
				Control container = ElementContainer;
				container.Update();
			}
		}

		/// <summary>
		/// Returns true only when the stored bits changed; a multi-bit flag counts as set only when
		/// all its bits are set.
		/// </summary>
		internal bool SetFlags(ScrollViewFlags flag, bool bSet)
		{
			bool bOldSet = (m_scrollViewFlags & flag) == flag;
			if (bOldSet != bSet)
			{
				if (bSet)
				{
					m_scrollViewFlags |= flag;
				}
				else
				{
					m_scrollViewFlags &= ~flag;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// All bits must be set, so HasFlags(DrawScrollers | HasScrollers) in DrawElement needs
		/// both.
		/// </summary>
		internal bool HasFlags(ScrollViewFlags flag)
		{
			return (m_scrollViewFlags & flag) == flag;
		}
		#endregion
		#region ScrollHelper class
        /// <summary>
        /// Snapshot of where this view sits in the container and how it should be repainted, taken
        /// when a scroll starts; ScrollDC reads its fields on every frame, so it must be rebuilt
        /// when geometry changes.
        /// </summary>
        internal class ScrollHelper
        {
            public VirtualBackBuffer m_backBuffer = null;
            public UIScrollView m_element;
            public UIElement m_drawElement;
            public System.Drawing.Rectangle m_elementRectInContainer;
            public System.Drawing.Rectangle m_clientRectInContainer;
            public System.Drawing.Rectangle m_elementClip;
            public System.Drawing.Region m_roundedClipRegion;
            public System.Drawing.Point m_drawElementOrigin;
            public System.Drawing.Color m_fillColor = Color.Transparent;
            public bool m_bUseScrollDC;

            /// <summary>
            /// Stops other scrolls, computes container rectangles and the element to redraw, and
            /// decides whether pixel shifting is allowed; the back buffer is refreshed when asked,
            /// when other scrollers were active, or when shifting needs a buffer that is not valid.
            /// </summary>
            public ScrollHelper(UIScrollView element, bool bNeedRefresh)
            {
                UIElementControl container = element.ElementContainer;
                m_bUseScrollDC = !element.DisableScrollDC;
                m_element = element; //must be set before ElementToContainer is called
                //stop all active scrolling processes before refreshing the scroll helper
                if (!TouchScrollHelper.NoActiveScrollers)
                {
                    bNeedRefresh = true;
                    StopParentScrolls();
                }
                StopChildScrolls(m_element);

                m_elementRectInContainer = ElementToContainer(m_element, ref m_elementClip);
                m_drawElement = FindDrawElement(element);

                // When an ancestor's scrollers cut into the clip, shifting is turned off, since
                // shifted pixels would pass under those scrollers.
                if (m_bUseScrollDC)
                {
                    Rectangle scrollRect = m_elementClip;
                    m_drawElement = OptimizeScrollRect(m_drawElement, ref scrollRect);
                    if (scrollRect != m_elementClip)
                    {
                        m_bUseScrollDC = false;
                    }
                }

                // The redraw origin is this view's container location, or the container location
                // of the ancestor that must be redrawn instead.
                if (m_drawElement == m_element)
                {
                    m_drawElementOrigin = m_elementRectInContainer.Location;
                }
                else
                {
                    m_drawElementOrigin = m_drawElement.ElementToContainer().Location;
                }
                System.Drawing.Point offset = m_elementRectInContainer.Location;
                Rectangle contentRect = m_element.ContentRectangle;
                offset.Offset(contentRect.Left, contentRect.Top);
                // Content area of this view in container coordinates, which ScrollDC intersects
                // with the clip before shifting.
                m_clientRectInContainer = new System.Drawing.Rectangle(offset.X, offset.Y, contentRect.Width, contentRect.Height);

                if (m_bUseScrollDC)
                {
                    // Content reaching into rounded corners also turns shifting off.
                    m_bUseScrollDC = !m_element.ActualDrawObjects.RectContainRoundedCorners(m_element.Size, contentRect);
                }

                System.Drawing.Rectangle clipScreen = container.RectangleToScreen(m_elementClip);
                System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
                // A clip extending past the primary screen is cut to the screen and both
                // rectangles shrink with it.
                if (!screen.Contains(clipScreen))
                {
                    clipScreen.Intersect(screen);
                    m_elementClip = container.RectangleToClient(clipScreen);
                    m_clientRectInContainer.Intersect(m_elementClip);
                }

                if (null != container && !container.IsDisposed)
                {
                    m_backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
                }
                if (m_bUseScrollDC && false == container.HasValidBackBuffer(m_elementRectInContainer))
                {
                    bNeedRefresh = true;
                }
                if (bNeedRefresh)
                {
                    UpdateBackBuffer();
                }

            }

            /// <summary>
            /// Stops every scrolling UIScrollView above this one, so only one view scrolls at a
            /// time.
            /// </summary>
            private void StopParentScrolls()
            {
                UIElement parent = m_element.Parent;
                while (parent != null)
                {
                    UIScrollView view = parent as UIScrollView;
                    if (view != null && view.IsScrolling)
                    {
                        view.StopScroll();
                    }
                    parent = parent.Parent;
                }
            }

            /// <summary>
            /// Returns the element bounds in container coordinates and sets visibleClip to the
            /// visible part. Each parent adds its location, content offset and scroll shift; the
            /// clip is cut to that parent's content size first. For example a child at (5,5) inside
            /// a view at (10,10) with content offset (1,1) scrolled to Y 20 ends at (16,-4). The
            /// walk stops at an element with absolute bounds.
            /// </summary>
            internal System.Drawing.Rectangle ElementToContainer(UIElement e, ref System.Drawing.Rectangle visibleClip)
            {
                System.Drawing.Rectangle visRc = e.Bounds;
                visibleClip = visRc;
                if ((e.m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
                {
                    UIElement parent = e.Parent;
                    while (parent != null)
                    {
                        Rectangle rcParentContent = parent.ContentRectangle;
                        Rectangle rcParent = parent.Bounds;
                        int scrollX = 0, scrollY = 0;
                        if (parent is UIScrollView)
                        {
                            UIScrollView sv = (UIScrollView)parent;
                            scrollX = sv.ViewOrigin.X - sv.ScrollPosition.X;
                            scrollY = sv.ViewOrigin.Y - sv.ScrollPosition.Y;
                            visRc.X += scrollX;
                            visRc.Y += scrollY;
                            visibleClip.X += scrollX;
                            visibleClip.Y += scrollY;
                        }
                        visibleClip.Intersect(new System.Drawing.Rectangle(0, 0, rcParentContent.Width, rcParentContent.Height));
                        int x = rcParent.X + rcParentContent.Left;
                        int y = rcParent.Y + rcParentContent.Top;
                        visRc.X += x;
                        visRc.Y += y;
                        visibleClip.X += x;
                        visibleClip.Y += y;
                        if ((parent.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0)
                        {
                            break;
                        }
                        parent = parent.Parent;
                    }
                }
                return visRc;
            }

            /// <summary>
            /// True when another visible child's bounds intersect a rectangle of ctrl's content
            /// size placed at the origin.
            /// </summary>
            private bool IsCoveredByElement(UIPanel parent, UIElement ctrl)
            {
                Size size = ctrl.ContentSize;
                System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, size.Width, size.Height);
                foreach (UIElement child in parent.Children)
                {
                    if (child != ctrl && child.ElementIsVisible && child.Bounds.IntersectsWith(r))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Stops direct child scroll views and roller panels, ending early once no scroller is
            /// active.
            /// </summary>
            private void StopChildScrolls(UIElement e)
            {
                UIPanel parent = e as UIPanel;
                if (parent != null)
                {
                    if (parent.HasChildren)
                    {
                        for (int i = 0; i < parent.Children.Count && !TouchScrollHelper.NoActiveScrollers; ++i)
                        {
                            UIElement child = parent.Children[i];
                            if (child is UIRollerPanel)
                            {
                                ((UIRollerPanel)child).StopScroll();
                            }
                            else if (child is UIScrollView)
                            {
                                ((UIScrollView)child).StopScroll();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Walks every ancestor and returns the outermost one whose scrollers shrank
            /// scrollRect, leaving the narrowed rectangle in scrollRect.
            /// </summary>
            private UIElement OptimizeScrollRect(UIElement element, ref System.Drawing.Rectangle scrollRect)
            {
                UIElement parent = element.Parent;
                while (parent != null)
                {
                    UIScrollView view = parent as UIScrollView;
                    if (view != null && RecalculateScrollRect(view, ref scrollRect))
                    {
                        element = parent;
                    }
                    parent = parent.Parent;
                }
                return element;
            }

            /// <summary>
            /// Builds the area inside the border not covered by this view's scrollers: a scroller
            /// in the far half cuts the area at its start, one in the near half cuts after its end.
            /// Width 200 with a scroller at X 192 gives width 192. Returns true when scrollRect
            /// shrank.
            /// </summary>
            private bool RecalculateScrollRect(UIScrollView ctrl, ref System.Drawing.Rectangle scrollRect)
            {
                bool bHSVisible = ctrl.HasHorizontalScroller;
                bool bVSVisible = ctrl.HasVerticalScroller;
                if (bHSVisible || bVSVisible)
                {
                    Size outer = ctrl.Bounds.Size;
                    int offset = ctrl.BorderOffset;
                    Rectangle rcVisibleCC = ctrl.ContentRectangle;
                    Rectangle newArea = new Rectangle(offset, offset, outer.Width - 2 * offset, outer.Height - 2 * offset);
                    if (bVSVisible)
                    {
                        Rectangle rcScrollBarV = ctrl.VerticalScroller.Bounds;
                        int areaWidth = newArea.Width;
                        if (areaWidth - rcScrollBarV.X < areaWidth / 2)
                        {
                            newArea.Width = rcScrollBarV.X;
                        }
                        else
                        {
                            newArea.X += rcScrollBarV.Right;
                            newArea.Width -= rcScrollBarV.Right;
                        }
                    }
                    if (bHSVisible)
                    {
                        Rectangle rcScrollBarH = ctrl.HorizontalScroller.Bounds;
                        int areaHeight = newArea.Height;
                        if (areaHeight - rcScrollBarH.Y < areaHeight / 2)
                        {
                            newArea.Height = rcScrollBarH.Y;
                        }
                        else
                        {
                            newArea.Y += rcScrollBarH.Bottom;
                            newArea.Height -= rcScrollBarH.Bottom;
                        }
                    }
                    rcVisibleCC.Intersect(newArea);
                    newArea = scrollRect;
                    System.Drawing.Point offsetVisible = ctrl.ElementToContainer().Location;
                    rcVisibleCC.Offset(offsetVisible.X, offsetVisible.Y);
                    scrollRect.Intersect(rcVisibleCC);
                    if (scrollRect != newArea)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Walks up from element to the first one with an opaque solid fill, which then becomes
            /// the element to redraw. Gradients and stretched images turn shifting off, while a
            /// tiled image on this view without padding keeps it; reaching the root uses the
            /// container's parent back color as fill.
            /// </summary>
            private UIElement FindDrawElement(UIElement element)
            {
                Rectangle clipRect = m_elementClip;
                while (element != null)
                {
                    UIBrushBase brush = element.ActualDrawObjects;
                    if (null != brush)
                    {
                        if (UIBrushBase.IsGradientBrush(brush))
                        {
                            m_bUseScrollDC = false;
                            break;
                        }
                        else
                        {
                            if (null != brush.GetImage())
                            {
                                if (brush.m_imageBrush.m_imageLyout == ImageLayout.Tile)
                                {
                                    if (element.Padding == Thickness.Empty && m_element == element) //optimization for tiled backgrounds
                                    {
                                        break;
                                    }
                                    m_bUseScrollDC = false;
                                    break;
                                }
                                else
                                {
                                    m_bUseScrollDC = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (element.ActualDrawObjects.BackColor.A == 255)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (element.Parent == null)
                    {
                        m_fillColor = m_element.ElementContainer.ParentBackColor;
                        break;
                    }
                    if (m_bUseScrollDC && element is UIScrollView && RecalculateScrollRect((UIScrollView)element, ref clipRect))
                    {
                        m_bUseScrollDC = false;
                    }
                    element = element.Parent;
                }
                return element;
            }

            /// <summary>
            /// Releases the rounded clip region; the back buffer and elements stay referenced.
            /// </summary>
            public void Close()
            {
                if (m_roundedClipRegion != null)
                {
                    m_roundedClipRegion.Dispose();
                    m_roundedClipRegion = null;
                }
            }

            /// <summary>
            /// Redraws this view's container rectangle into the back buffer, or invalidates and
            /// updates the container when there is no buffer.
            /// </summary>
            internal void UpdateBackBuffer()
            {
                UIElementControl container = m_element.ElementContainer;
                if (m_backBuffer != null)
                {
                    System.Drawing.Rectangle rect = m_elementRectInContainer;
                    container.UpdateBackBuffer(m_backBuffer, ref rect, null);
                }
                else
                {
                    container.Invalidate(m_elementRectInContainer);
                    container.Update();
                }
            }
        }
		#endregion
    }

    #endregion
}
