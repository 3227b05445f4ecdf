/*
 * Implements a drawable, focusable element that is hosted by a container control (m_control) and
 * may sit inside a parent panel (m_parent). Pending work is tracked in m_privateFlags:
 * LayoutUpdated marks layout work still to do, and RecalculateBounds marks bounds that must be
 * recomputed. That work is done lazily by DoLayoutUpdate, RecalculateBounds or DrawElement, and
 * the nesting counter m_layoutSuspend holds it back. Painting goes through DrawElement. It
 * rebuilds the per-state DrawObjects cache when its flags say so, sets up clipping, and paints the
 * background, the content, the Paint event and the border, in that order. The nested
 * UIElementCollection holds a panel's children, hands out tab indexes, reorders the z-order and
 * finds the next element for Tab and arrow navigation. Focus, capture and Invoke calls are
 * delegated to the host container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	public class UIElement : UIRectangle
	{
		// data bind context
		public static readonly string DataContextSource = "(DataContext)";

		/// <summary>
		/// Cached brushes and borders for the current state, rebuilt by the ActualDrawObjects
		/// getter when its flags mark a change. Dispose sets it to null, and that getter,
		/// DrawElement and OnVisibleChanged use it without a null check, so they are only valid
		/// before disposal.
		/// </summary>
		internal DrawObjects m_actualDrawObjects;
		/// <summary>
		/// Pixels captured from under the element while the SaveBackground flag is set. The bitmap
		/// is reused while it is large enough, and it is released when the flag is cleared, when
		/// the element is hidden, or on Dispose.
		/// </summary>
		internal VirtualBitmap _SavedBackground;
		private ContextMenu m_contextMenu;
		/// <summary>
		/// Nesting count of SuspendLayout calls; any value above zero makes IsLayoutSuspended true.
		/// </summary>
		internal int m_layoutSuspend;
		/// <summary>
		/// -1 means no tab index has been assigned yet. UIElementCollection.Add/Insert then gives
		/// the element the next free number, and the TabIndex getter reports 0 in the meantime.
		/// </summary>
		private int _TabIndex = -1;
		/// <summary>
		/// Cell and span used by a UIGridPanel parent; OnWriteXml writes it only when it differs
		/// from GridLocation.Empty.
		/// </summary>
		private GridLocation m_gridPosition = Renvaren.UIElements.GridLocation.Empty;

		public UIElement()
		{
			this.m_actualDrawObjects = new DrawObjects();
		}

		internal UIElement(UIStyle style, string name)
			:
			base(style, name)
		{
			this.m_actualDrawObjects = new DrawObjects();
		}

		/// <summary>
		/// New elements start out both focusable and tab stops; the IsFocusable and TabStop
		/// properties read and change these bits.
		/// </summary>
		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.IsTabStop;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The base class is disposed first. The draw cache and the saved bitmap are released
			// only on the managed (disposing) path.
			base.Dispose(disposing);
			if( disposing )
			{
				// update the resources
				if (m_actualDrawObjects != null)
				{
					m_actualDrawObjects.Empty();
					m_actualDrawObjects = null;
				}

				// saved background
				if (this._SavedBackground != null)
				{
					this._SavedBackground.Dispose();
					this._SavedBackground = null;
				}
			}
		}

		#region Scaling
		/// <summary>
		/// Scales only when the parent is already scaled and this element is not, so an element
		/// attached to a scaled tree catches up once; the result tells whether scaling happened.
		/// </summary>
		internal bool ScaleIfNotScaled()
		{
			if ((m_parent != null) &&
				(0 == (m_privateFlags & ElementInternalFlags.IsScaled)) &&
				((m_parent.m_privateFlags & ElementInternalFlags.IsScaled) != 0))
			{
				Scale(Constants.ScaleFactor);
				return true;
			}
			return false;
		}


		// Summary:
		//     Scales the position, size, and padding of the window
		public void Scale(SizeF factor)
		{
			// A hosted element suspends layout through the container's m_bSuspendLayout counter. A
			// detached element suspends its whole subtree instead. In both cases try/finally
			// undoes the suspension even if scaling throws.
			if (m_control != null)
			{
				m_control.m_bSuspendLayout++;
				try
				{
					Scale(factor, factor);
				}
				finally
				{
					m_control.m_bSuspendLayout--;
				}
			}
			else
			{
				// ResumeAllLayout resumes the children before this element, so pending layouts in
				// the subtree run from the leaves upward as each counter returns to zero.
				this.SuspendAllLayout(this);
				try
				{
					Scale(factor, factor);
				}
				finally
				{
					this.ResumeAllLayout(this);
				}
			}
		}
		#endregion

		#region Appearance
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush NormalBackground
		{
			get
			{
				return this.GetClonedBackground(m_baseAppearance, ElementState.Normal);
			}
		}
		/// <summary>
		/// The ShouldSerializeX/ResetX pairs follow the designer convention that the Windows Forms
		/// property grid and code serializer find by reflection to decide what to persist and what
		/// "Reset" does.
		/// </summary>
		protected virtual bool ShouldSerializeNormalBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Normal);
		}
		public virtual void ResetNormalBackground()
		{
			this.ResetBackground(ElementState.Normal);
		}

		/// <summary>
		/// Excluded from XML because state backgrounds are written by m_baseAppearance.Write in
		/// OnWriteXml and read back as Brush child elements in OnReadDescendantElement.
		/// </summary>
		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush DisabledBackground
		{
			get
			{
				return this.GetClonedBackground(m_baseAppearance.Disabled, ElementState.Disabled);
			}
		}
		protected virtual bool ShouldSerializeDisabledBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Disabled);
		}
		public virtual void ResetDisabledBackground()
		{
			this.ResetBackground(ElementState.Disabled);
		}

		[XmlIgnore()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush FocusedBackground
		{
			get
			{
				return this.GetClonedBackground(m_baseAppearance.Focused, ElementState.Focused);
			}
		}
		protected virtual bool ShouldSerializeFocusedBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Focused);
		}
		public virtual void ResetFocusedBackground()
		{
			this.ResetBackground(ElementState.Focused);
		}
		#endregion

		#region Layout
		public event UIPaintEventHandler Paint;

		public event UIInvalidateEventHandler Invalidated;

		protected override void OnInvalidated(UIInvalidateEventArgs e)
		{
			if (this.Invalidated != null)
				this.Invalidated(this, e);
		}

		public event EventHandler LayoutChanged;

		protected override void OnLayoutChanged(EventArgs e)
		{
			// Flag cases: neither bit set, only RecalculateBounds set, or both set all run
			// DoLayoutUpdate now. Only LayoutUpdated without RecalculateBounds skips it, leaving
			// the pending update to DrawElement or ApplyLayoutChanges. Nothing runs while layout
			// is suspended.
			if (((m_privateFlags &
				(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds)) !=
				ElementInternalFlags.LayoutUpdated)
				&& !this.IsLayoutSuspended)
			{
				this.DoLayoutUpdate();
			}

			if (m_control != null)
			{
				// A hosted child of a panel that rearranges on child layout changes marks the
				// parent for rearrangement. The rearrangement happens at once only when
				// CanInvalidate holds; otherwise the flags keep it pending.
				if ((m_parent != null) &&
					(m_parent is UIPanel) &&
					m_parent.HasFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged))
				{
					m_parent.m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel;
					if (CanInvalidate)
					{
						((UIPanel)m_parent).RearrangeElements(true);
					}
				}
			}

			if (this.LayoutChanged != null)
				this.LayoutChanged(this, e);
		}

		/// <summary>
		/// Paints the parent's back color where the element's own fill will not cover the surface.
		/// When the draw objects are transparent, the whole clip rectangle is filled (skipped if
		/// the color's alpha is 0), and the method returns false. With rounded corners, only the
		/// corner squares the clip reaches are filled, and the method returns true. Otherwise
		/// nothing is drawn and it returns false.
		/// </summary>
		private bool FillRoundedOrAlphaControlBkgnd(UIPaintEventArgs e)
		{


			if (ActualDrawObjects.IsTransparent)
			{
				Color color = ElementContainer.ParentBackColor;
				if (color.A > 0)
				{
					using (Brush brush = new SolidBrush(color))
					{
						e.Graphics.FillRectangle(brush, e.Clip.Rectangle);
					}
				}
			}
			else
			{
				int radius = GetCornerRoundRadius;
				if (radius > 0)
				{
					Rectangle outerRectangle = new Rectangle(0, 0, Size.Width, Size.Height);
					Rectangle clip = e.Clip.Rectangle;
					Rectangle innerRectangle;
					// innerRectangle is the element shrunk by the corner offset on every side. A
					// corner square is filled only when the clip crosses both inner edges of that
					// corner. For example, a clip of (0,0,50,20) on a 100x40 element with radius 8
					// reaches only the top-left corner when the offset is below 8, so only
					// edgeArea[0] = (0,0,8,8) is painted.
					int x = UIBrushBase.CornerRoundOffset(radius, BorderOffset);
					innerRectangle = outerRectangle;
					innerRectangle.Inflate(-x, -x);
					Rectangle[] edgeArea = new Rectangle[4];
					if (clip.Top < innerRectangle.Top)
					{
						if (clip.Left < innerRectangle.Left)
							edgeArea[0] = new Rectangle(outerRectangle.Left, outerRectangle.Top, radius, radius); // left-top
						if (clip.Right > innerRectangle.Right)
							edgeArea[1] = new Rectangle(outerRectangle.Right - radius, outerRectangle.Top, radius, radius); // right-top
					}
					if (clip.Bottom > innerRectangle.Bottom)
					{
						if (clip.Left < innerRectangle.Left)
							edgeArea[2] = new Rectangle(outerRectangle.Left, outerRectangle.Bottom - radius, radius, radius); // left-bottom
						if (clip.Right > innerRectangle.Right)
							edgeArea[3] = new Rectangle(outerRectangle.Right - radius, outerRectangle.Bottom - radius, radius, radius); // right-bottom
					}
					Brush brush = null;
					for (int i = 0; i < 4; i++)
					{
						// Unset entries keep the default empty Rectangle (Right == 0), while set
						// ones have Right >= radius > 0. The brush is created once, on the first
						// corner that needs it, and disposed after the loop.
						if (edgeArea[i].Right != 0)
						{
							if (brush == null)
							{
								brush = new SolidBrush(ElementContainer.ParentBackColor);
							}
							e.Graphics.FillRectangle(brush, edgeArea[i]);
						}
					}
					if (brush != null)
					{
						brush.Dispose();
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// DrawObjects.Flags.Empty clears the cache outright. Any other flag is OR-ed into
		/// m_flagsEx so that the ActualDrawObjects getter rebuilds on its next access. The ushort
		/// casts imply the flag values fit in 16 bits.
		/// </summary>
		internal override void ResetActualDrawObjects(DrawObjects.Flags flags)
		{
			if (m_actualDrawObjects != null)
			{
				if (flags == DrawObjects.Flags.Empty)
				{
					m_actualDrawObjects.Empty();
				}
				else
					m_actualDrawObjects.m_flagsEx = (DrawObjects.Flags)((ushort)(m_actualDrawObjects.m_flagsEx) | ((ushort)flags));
			}
			return;
		}
		/// <summary>
		/// Does nothing here; OnVisibleChanged calls it so that container types can override it and
		/// clear their children's caches as well.
		/// </summary>
		internal virtual void ResetChildrenDrawObject(DrawObjects.Flags flags)
		{
		}

		internal DrawObjects ActualDrawObjects
		{
			get
			{
				// The cache is rebuilt only when BrushColorsChanged or DrawChanged is pending. For
				// passive templates it is emptied first, so no settings from a previous draw carry
				// over.
				if ((m_actualDrawObjects.m_flagsEx & (DrawObjects.Flags.BrushColorsChanged | DrawObjects.Flags.DrawChanged)) != 0)
				{
					ElementState state = State;
					if ((ElementInternalFlags.PassiveTemplate & m_privateFlags) != 0)
						m_actualDrawObjects.Empty();
					m_actualDrawObjects.Initialize(this, state);
				}
				return m_actualDrawObjects;
			}
		}

		/// <summary>
		/// Initializes the cache for the given state without checking its change flags; templates
		/// drawn under a forced state rely on this.
		/// </summary>
		internal DrawObjects CreateActualDrawObjects(ElementState style)
		{
			m_actualDrawObjects.Initialize(this, style);
			return m_actualDrawObjects;
		}

		/// <summary>
		/// Precedence, highest first: passive template (always Normal), then Disabled, Pressed,
		/// Focused and Normal. For example, an element that is both disabled and pressed reports
		/// Disabled. Focus counts only when a container hosts the element.
		/// </summary>
		internal ElementState State
		{
			get
			{
				// is passive template
				if ((m_privateFlags & ElementInternalFlags.PassiveTemplate) != 0)
					return ElementState.Normal;

				// is disabled ot hidden
				if ((m_privateFlags & ElementInternalFlags.DisabledMask) != 0)
					return ElementState.Disabled;

				// is oressed
				if ((m_privateFlags & ElementInternalFlags.Pressed) != 0)
					return ElementState.Pressed;

				// is focused
				if (m_control != null)
				{
					if (this.Focused)
						return ElementState.Focused;
				}

				return ElementState.Normal;
			}
		}

		// image
		public Bitmap ToImage(int width, int height)
		{
			// Renders the element into a new bitmap of the given size, which the caller owns.
			// Layout and bounds are swapped for an origin-based rectangle of that size, and
			// RecalculateBounds is cleared so that drawing uses them as set. Afterwards the
			// originals are restored and RecalculateBounds is set again so that the next use
			// recomputes the bounds.
			Bitmap bmpRet = new Bitmap(width, height);
			Graphics g = Graphics.FromImage(bmpRet);
			if (g != null)
			{
				// save the layout info
				ElementLayout curLayout = m_layout;
				Rectangle bounds = this.m_Bounds;
				Size size = new Size(width, height);

				// set the new layout
				m_layout = ElementLayout.Empty;
				m_Bounds = new Rectangle(0, 0, width, height);
				m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				// With a transparent background brush, the bitmap is first filled with white, so
				// transparent areas come out white instead of keeping the new bitmap's initial
				// pixels.
				if (UIBrushBase.IsTransparentBrush(m_baseAppearance.m_brush))
				{
					using (SolidBrush eraseBrush = new SolidBrush(Color.White))
					{
						g.FillRectangle(eraseBrush, m_Bounds);
					}
				}
				this.DrawElement(new UIPaintEventArgs(g, null, this.m_Bounds), Point.Empty);

				// restore the layout
				m_Bounds = bounds;
				m_layout = curLayout;
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;

				g.Dispose();
				return bmpRet;
			}
			bmpRet.Dispose();
			return null;
		}

		/// <summary>
		/// Draws a helper element at a fixed rectangle inside this one. The helper takes this
		/// element's Enabled value, so its state (and therefore its brushes) follows the owner.
		/// parentDrawPos is a Point struct passed by value, so offsetting it by the helper's
		/// location does not affect the caller.
		/// </summary>
		protected void DrawFixedTemplate(UIPaintEventArgs e, UIElement element, Rectangle elementRect, Point parentDrawPos)
		{
			element.Enabled = this.Enabled;
			element.SetFixedBounds(elementRect);
			Point loc = element.Bounds.Location;
			parentDrawPos.Offset(loc.X, loc.Y);
			element.ActualDrawObjects.Initialize(element, element.State);
			element.DrawElement(e, parentDrawPos);
		}

		/// <summary>
		/// Like DrawFixedTemplate, except that the helper's bounds come from its own layout applied
		/// to parentArea. Here Enabled is copied after the bounds are set.
		/// </summary>
		protected void DrawTemplate(UIPaintEventArgs e, UIElement element, Rectangle parentArea, Point parentDrawPos)
		{
			element.SetBounds(parentArea);
			Point loc = element.Bounds.Location;
			parentDrawPos.Offset(loc.X, loc.Y);
			element.Enabled = this.Enabled;
			element.ActualDrawObjects.Initialize(element, element.State);
			element.DrawElement(e, parentDrawPos);
		}

		/// <summary>
		/// Positions the element inside an area, draws it at the resulting absolute location, then
		/// subtracts the area offset so m_Bounds is left relative to the area. For example, an area
		/// at (10,20) and a layout offset of (5,5) draw at (15,25) and store (5,5).
		/// </summary>
		internal void DrawElement(UIPaintEventArgs e, Point areaLocation, Size areaSize)
		{
			SetPosition(areaLocation, areaSize);
			DrawElement(e, m_Bounds.Location);
			m_Bounds.X -= areaLocation.X;
			m_Bounds.Y -= areaLocation.Y;
		}
		/// <summary>
		/// Order matters here. Pending layout is applied first. m_Bounds then temporarily holds the
		/// drawing position, with AbsoluteBounds set so that RecalculateBounds does not invalidate
		/// the parent during painting. The background is saved, corners are cleared, the cache is
		/// prepared, clipping is set, and the background, the content, the Paint event and the
		/// border are drawn. Finally the location and the flag are restored.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if ((m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
			{
				// reset the layout updated flag
				m_privateFlags &= ~ElementInternalFlags.LayoutUpdated;
				// this will make I known to check my layout
				this.DoLayoutUpdate();
			}

			// store original bnds
			Point tmpLoc = Bounds.Location;

			// acquire the grapchis
			Graphics g = e.Graphics;

			bool bContainersPanel = IsContainersPanel;

			// Set before m_Bounds is moved to pos; the bounds and the flag are restored at the end
			// of this method.
			SetFlags(ElementInternalFlags.AbsoluteBounds, true);

			// is in saveBackground mode?
			if ((m_privateFlags & ElementInternalFlags.SaveBackground) != 0)
			{
				// save the background first
				SaveBackground(e, pos);
			}
			else
			{
				// Without the SaveBackground flag, any previously captured bitmap is released so
				// it does not hold memory.
				if (_SavedBackground != null)
				{
					_SavedBackground.Dispose();
					_SavedBackground = null;
				}
			}

			// ste the new rect
			m_Bounds.Location = pos;

			// clear area
			if (bContainersPanel)
			{
				// Only for container panels, which clear transparent or rounded areas to the
				// parent's back color before the element's own fill is drawn.
				FillRoundedOrAlphaControlBkgnd(e);
			}

			// start drawing
			this.ActualDrawObjects.StartDraw(this);
			// Clipping markers left over from the previous paint are cleared. A focused brush with
			// a border thicker than the appearance's MaxAvailableBorder then forces that thickness
			// and rounded-area clipping for this paint.
			m_actualDrawObjects.m_tmpFlags &= ~(BrushFlagsEx.DrawClipping | BrushFlagsEx.NeedClipRoundedArea);
			if (this.Focused && m_baseAppearance.Focused != null && m_baseAppearance.Focused.m_brush != null)
			{
				int bt = m_baseAppearance.Focused.m_brush.m_borderThickness;
				if (bt > m_baseAppearance.MaxAvailableBorder)
				{
					m_actualDrawObjects.m_borderThickness = (short)bt;
					m_actualDrawObjects.m_tmpFlags |= BrushFlagsEx.NeedClipRoundedArea;
				}
			}


			// The content rectangle is moved to the same absolute drawing position as m_Bounds;
			// OnPaint, the Paint event and the content clip all use it.
			Rectangle rectContent = ContentRectangle;
			rectContent.Offset(pos.X, pos.Y);

			// do we need clipping?
			if (0 != (m_privateFlags & ElementInternalFlags.ClipContent) || (m_roundedCornerRadius > 0))
			{
				// Clipping is set up when ClipContent is set or when corners are rounded. Exact
				// (rounded-region) clipping is requested by ClipRoundedBounds, or chosen below
				// when the corner arcs reach into the content area.
				UIClip oldClip = e.Clip;
				UIClip clip = UIClip.Empty;

				// do we need excat clipping?
				bool bExact = (0 != (m_privateFlags & ElementInternalFlags.ClipRoundedBounds));
				int nRoundClipCounter = e.RoundClipCounter;

				// exact clipping is set -> we should also test background round corner radius
				if (!bExact && (m_roundedCornerRadius > 0))
				{
					// For example, with bounds starting at Left 0, an arc offset of 4 and content
					// starting at Left 2, 0 + 4 > 2, so the corner curve cuts into the content and
					// exact clipping is chosen.
					int arcOffset = m_actualDrawObjects.CornerRoundOffset();
					if (arcOffset > 0)
					{
						if ((m_Bounds.Left + arcOffset > rectContent.Left) ||
							(m_Bounds.Top + arcOffset > rectContent.Top) ||
							(m_Bounds.Right - arcOffset < rectContent.Right) ||
							(m_Bounds.Bottom - arcOffset < rectContent.Bottom))
						{
							bExact = true;
						}
					}
				}
				if (bExact)
				{
					m_actualDrawObjects.m_tmpFlags |= BrushFlagsEx.NeedClipRoundedArea;
				}
				else
				{
					m_actualDrawObjects.m_tmpFlags &= (~BrushFlagsEx.NeedClipRoundedArea);
				}

				// The clip is applied before the background only when rounded-area clipping or an
				// external border is needed, so that the fill follows the rounded shape.
				clip = m_actualDrawObjects.SetClip(e, m_Bounds, bExact);
				if (clip.Region != null)
				{
					if (m_actualDrawObjects.NeedClipRoundedArea || m_actualDrawObjects.ExternBorderDraw)
					{
						e.SetClip(clip);
					}
				}

				// draw background (clipping area setted up for controlls containers)
				OnPaintBackground(e, Point.Empty);

				// The clip is narrowed to the content rectangle. If no region exists yet, a new
				// one is created only when the current clip rectangle extends past the content on
				// some side; otherwise the existing clip already suffices.
				if ((ElementInternalFlags.ClipContent & m_privateFlags) != 0)
				{
					if (clip.Region != null)
					{
						clip.IntersectClip(e.Graphics, rectContent);
					}
					else
					{
						Rectangle r = e.Clip.Rectangle;
						if (r.Left < rectContent.Left || r.Top < rectContent.Top || r.Right > rectContent.Right || r.Bottom > rectContent.Bottom)
						{
							clip = new UIClip(e, rectContent);
						}
					}
				}

				// The region is owned here: it is applied for OnPaint, the previous clip is
				// restored, and then the region is disposed. If the round-clip counter changed
				// while it was active, the counter is stepped back by one.
				if (clip.Region != null)
				{
					e.SetClip(clip);
					OnPaint(e, rectContent);
					e.SetClip(oldClip);
					clip.Region.Dispose();

					if (nRoundClipCounter != e.RoundClipCounter)
					{
						e.RoundClipCounter = e.RoundClipCounter - 1;
					}
				}
				else
				{
					OnPaint(e, rectContent);
				}
			}
			else
			{
				// call basic implementation
				OnPaintBackground(e, Point.Empty);
				OnPaint(e, rectContent);
			}
			// notify for items painting
			if (Paint != null)
				Paint(this, e, rectContent);

			// we didnt paint the border while clipping
			if (0 == (ushort)(m_actualDrawObjects.m_tmpFlags & BrushFlagsEx.DrawClipping))
				m_actualDrawObjects.DrawBorder(e, m_Bounds);

			// resto the original bounds
			m_Bounds.Location = tmpLoc;
			SetFlags(ElementInternalFlags.AbsoluteBounds, false);
		}

		// fill the background (behind) the UIElement area with style's brush either to shade the previous area or
		// to fill the animated (element's size) controls area.
		// The controls's background is already drawn and therefore we are not allowed to simply fill the area!
		protected internal override void OnPaintBackground(UIPaintEventArgs e, System.Drawing.Point p)
		{
			// Draws the style's fill over m_Bounds, which during DrawElement holds the absolute
			// drawing position. Nothing is drawn when the draw objects have no fill.
			if (this.m_actualDrawObjects.HasFill)
			{
				this.m_actualDrawObjects.FillRectangle(e, m_Bounds, p);
			}
		}

		/// <summary>
		/// Copies the pixels currently under the element into a 16-bit RGB565 bitmap. The bitmap is
		/// reallocated only when the element grows in either dimension and is never shrunk. For
		/// example, a 100x50 bitmap is replaced for a 120x40 element because the width exceeds it.
		/// A zero-sized element allocates nothing and copies nothing.
		/// </summary>
		internal virtual void SaveBackground(UIPaintEventArgs e, Point pos)
		{
			Rectangle bounds = this.Bounds;
			Size sz = bounds.Size;
			if (this._SavedBackground == null)
			{
				if (0 < sz.Width && 0 < sz.Height)
				{
					this._SavedBackground = new VirtualBitmap(sz.Width, sz.Height, PixelFormat.Format16bppRgb565);
				}
			}
				// check if virtual bitmap is large enough
			else if (sz.Width > this._SavedBackground.Width || sz.Height > this._SavedBackground.Height)
			{
				// make a larger one
				this._SavedBackground.Dispose();
				this._SavedBackground = new Renvaren.Drawing.VirtualBitmap(sz.Width, sz.Height, PixelFormat.Format16bppRgb565);
			}

			if (this._SavedBackground != null)
			{
				// copy the background into the bitmap--source and destination are the same 
				this._SavedBackground.BlitFrom(e.Graphics, bounds, 0, 0);
			}
		}

		/// <summary>
		/// Copies back only the part of the saved bitmap that lies inside both the bounds and the
		/// clip, with the source rectangle shifted into bitmap coordinates. For example, bounds
		/// (10,10,100,50) and a clip of (0,0,40,30) give area (10,10,30,20) and source (0,0,30,20).
		/// Returns false when there is no bitmap or no overlap.
		/// </summary>
		internal virtual bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			if (this._SavedBackground != null)
			{
				Rectangle bounds = this.Bounds;
				Rectangle area = Rectangle.Intersect(bounds, e.Clip.Rectangle);
				if (!area.IsEmpty)
				{
					// copy back. The source and deststination image are the same.
					GraphicsEx.DrawImageEx(e.Graphics, this._SavedBackground,
						area.X, area.Y,
						new Rectangle(area.X - bounds.X, area.Y - bounds.Y, area.Width, area.Height));

					return true;
				}
			}
			return false;
		}
		#endregion

		#region Visible
		public event EventHandler VisibleChanged;

		protected internal override void OnVisibleChanged(EventArgs e)
		{
			// Hiding frees the saved background, which would be stale by the time the element is
			// shown again. Showing empties this element's draw cache and its children's caches,
			// and applies any layout left pending while hidden.
			if ((this.m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
			{
				// free saved background
				if (this._SavedBackground != null)
				{
					this._SavedBackground.Dispose();
					this._SavedBackground = null;
				}
			}
			else
			{
				this.m_actualDrawObjects.Empty();
				this.ResetChildrenDrawObject(DrawObjects.Flags.Empty);
				if ((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
				{
					// reset the layout updated flag
					this.m_privateFlags &= ~ElementInternalFlags.LayoutUpdated;
					// this will make I known to check my layout
					this.DoLayoutUpdate();
				}
			}

			// A stack panel parent positions only visible children, so this element's bounds are
			// recomputed whenever its visibility changes.
			if (m_parent is UIStackPanel)
				RecalculateBounds();

			if (this.VisibleChanged != null)
				this.VisibleChanged(this, e);
		}
		#endregion

		#region Disabled
		[XmlIgnore()]
		public bool Enabled
		{
			// The getter tests the whole DisabledMask, which covers more than the Disabled bit.
			// The setter changes only Disabled, so Enabled can stay false after setting true, for
			// example while the parent is disabled.
			get { return 0 == (m_privateFlags & ElementInternalFlags.DisabledMask); }
			set
			{
				// SetFlags returns false when the bit already has the requested value, so repeated
				// assignments do nothing. Templates skip the cache reset, the notification and the
				// repaint.
				if (this.SetFlags(ElementInternalFlags.Disabled, !value))
				{
					if (!this.IsTemplate)
					{
						this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
						this.OnEnabledChanged();
						this.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Runs on both enabling and disabling; the focus handling below only has an effect when
		/// this element currently holds focus.
		/// </summary>
		protected internal virtual void OnEnabledChanged()
		{
			if (this.Focused)
			{
				// focus next op if we are diabled
				this.SelectNextControl(true);
				// If no other element accepted focus, focus is cleared in the container so a
				// disabled element does not keep it.
				if (this.Focused && m_control != null)
				{
					m_control.SetFocusedElement(null);
				}
			}
		}
		#endregion

		#region Z-order
		/// <summary>
		/// BringToFront and SendToBack work only inside a UIPanel parent that has children. They
		/// move this element to the last or first index of the children collection.
		/// </summary>
		public void BringToFront()
		{
			if ((m_parent != null) && (m_parent is UIPanel))
			{
				UIPanel parent = m_parent as UIPanel;
				if (parent.HasChildren)
				{
					parent.Children.BringToFront(this);
				}
			}
		}

		public void SendToBack()
		{
			if ((m_parent != null) && (m_parent is UIPanel))
			{
				UIPanel parent = m_parent as UIPanel;
				if (parent.HasChildren)
				{
					parent.Children.SendToBack(this);
				}
			}
		}
		#endregion

		#region ContextMenu
		virtual public ContextMenu ContextMenu
		{
			get { return m_contextMenu; }
			set { m_contextMenu = value; }
		}

		protected virtual bool ShouldSerializeContextMenu()
		{
			return this.ContextMenu != null;
		}

		public virtual void ResetContextMenu()
		{
			this.ContextMenu = null;
		}


		/// <summary>
		/// A menu opens only when the element is hosted and has a ContextMenu. It is triggered by
		/// the right mouse button or by a gesture that the native helper recognizes at the
		/// container point. ContextMenuPopup handlers can cancel it. Returns true only when the
		/// menu was shown.
		/// </summary>
		internal bool HandleContextMenu(UIMouseEventArgs e)
		{
			if (this.ElementContainer != null)
			{
				if (this.ContextMenu != null)
				{
					// The menu is placed in container coordinates, and the gesture test also uses
					// them.
					Point pt = e.Convert(e.Location, CoordinateSystem.Container);

					if (e.Button == MouseButtons.Right ||
						Renvaren.UIElements.Internals.NativeMethods.RecognizeGesture(ElementContainer.Handle, pt.X, pt.Y))
					{
						UIContextMenuPopupEventArgs cmea = new UIContextMenuPopupEventArgs(e.Location);
						OnContextMenuPopup(cmea);
						if (!cmea.Cancel)
						{
							ContextMenu.Show(this.ElementContainer, pt);
							return true;
						}
					}
				}
			}
			return false;
		}

		public event UIContextMenuPopupEventHandler ContextMenuPopup;
		protected virtual void OnContextMenuPopup(UIContextMenuPopupEventArgs e)
		{
			if (this.ContextMenuPopup != null)
				this.ContextMenuPopup(this, e);
		}
		#endregion

		#region Invoke
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InvokeRequired
		{
			get
			{
				// Without a container, InvokeRequired is false and Invoke runs the delegate
				// synchronously via reflection on the calling thread. BeginInvoke and EndInvoke
				// throw NotSupportedException, since there is no control to queue the call on.
				return this.ElementContainer != null && this.ElementContainer.InvokeRequired;
			}
		}

		public object Invoke(Delegate method)
		{
			if (this.ElementContainer != null)
				return this.ElementContainer.Invoke(method);
			else
				return method.Method.Invoke(method.Target, null);
		}

		public object Invoke(Delegate method, params object[] args)
		{
			if (this.ElementContainer != null)
				return this.ElementContainer.Invoke(method, args);
			else
				return method.Method.Invoke(method.Target, args);
		}

		public IAsyncResult BeginInvoke(Delegate method)
		{
			if (this.ElementContainer != null)
				return this.ElementContainer.BeginInvoke(method);
			else
				throw new NotSupportedException("No UIElementPanelControl container!");
		}

		public IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			if (this.ElementContainer != null)
				return this.ElementContainer.BeginInvoke(method, args);
			else
				throw new NotSupportedException("No UIElementPanelControl container!");
		}

		public object EndInvoke(IAsyncResult asyncResult)
		{
			if (this.ElementContainer != null)
				return this.ElementContainer.EndInvoke(asyncResult);
			throw new NotSupportedException("No UIElementPanelControl container!");
		}
		#endregion

		#region AutoSize
		[XmlIgnore]
		public bool AutoSize
		{
			get
			{
				return (ElementInternalFlags.AutoSizeMode & m_privateFlags) != 0;
			}
			set
			{

				// Changing the flag notifies OnAutoSizeChanged. Only switching AutoSize on also
				// marks the auto size invalid and repaints; assigning the current value does
				// nothing.
				if (this.SetFlags(ElementInternalFlags.AutoSizeMode, value))
				{
					if (value)
					{
						this.SetAutoSizeInvalid();
					}
					OnAutoSizeChanged();
					// invalidate element to show size changes
					if (value)
					{
						Invalidate();
					}
				}
			}
		}
		protected override void OnAutoSizeChanged()
		{
			// Inside a panel, the panel reinitializes this child's layout and default behavior,
			// and the bounds are marked for recalculation. Outside a panel, the layout rules
			// return to MoveableAndSizeable.
			if (m_parent != null && m_parent is UIPanel)
			{
				((UIPanel)m_parent).InitChildLayout(this);
				((UIPanel)m_parent).SetDefaultChildBehavior(this);
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}
			else
			{
				SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
			}
		}
		#endregion

		#region Hit test
		/// <summary>
		/// Returns true when hit testing should ignore the element for a point given in parent
		/// coordinates. Invisible mode tests HiddenMask. Disabled mode tests the hidden and
		/// disabled bits, including the parent ones. Transparent mode tests the background brush.
		/// Any element the chosen mode does not exclude is still skipped when the point lies
		/// outside Bounds.
		/// </summary>
		internal bool Skip(Point parentsPoint, GetElementAtPointSkip skipValue)
		{
			if (skipValue == GetElementAtPointSkip.Invisible)
			{
				if ((this.m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
				{
					return true;
				}
			}
			else if (skipValue == GetElementAtPointSkip.Disabled)
			{
				if ((this.m_privateFlags &
					(ElementInternalFlags.Hidden |
					ElementInternalFlags.Disabled |
					ElementInternalFlags.HideInPanel |
					ElementInternalFlags.ParentDisabled |
					ElementInternalFlags.ParentHidden)) != 0)
				{
					return true;
				}
			}
			else if (skipValue == GetElementAtPointSkip.Transparent)
			{
				if (UIBrushBase.IsTransparentBrush(UIAppearance.GetBrush(m_baseAppearance)))
				{
					return true;
				}
			}
			return (false == this.Bounds.Contains(parentsPoint));
		}

		// virtual for container search
		public virtual UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (!Skip(p, skipValue))
			{
				UIElement e = this;
				// Elements with TransparentMouse (IsHitTestVisible false) pass the hit to their
				// nearest ancestor without that flag. The result is null if every ancestor is
				// transparent as well.
				while ((e != null) && (e.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0)
				{
					e = e.m_parent;
				}
				return e;
			}
			return null;
		}
		#endregion

		#region Layout suspend
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLayoutSuspended
		{
			get
			{
				// The element counts as suspended while its own counter is positive or after
				// disposal. A hosted element then defers to the container. An unhosted element
				// counts as suspended unless it is a template, so detached non-templates never lay
				// out immediately.
				if (this.m_layoutSuspend > 0 || m_isDisposed)
					return true;
				if (this.m_control != null)
					return this.m_control.IsLayoutSuspended;

				return (0 == (m_privateFlags & ElementInternalFlags.Template));
			}
		}

		public virtual void SuspendLayout()
		{
			this.m_layoutSuspend++;
		}

		public virtual void ResumeLayout()
		{
			// The counter never goes below zero. OnLayoutResumed runs each time the counter ends
			// up at zero, including on an unmatched extra call.
			if (this.m_layoutSuspend > 0)
				this.m_layoutSuspend--;
			if (this.m_layoutSuspend == 0)
			{
				this.OnLayoutResumed();
			}
		}

		internal void SuspendAllLayout(UIElement start)
		{
			// Suspends the parent before its children, while ResumeAllLayout resumes the children
			// before the parent. This way, when the parent lays out on resume, its children have
			// already applied their own pending layouts.
			start.SuspendLayout();
			UIPanel panel = start as UIPanel;
			if (panel != null)
			{
				foreach (UIElement child in panel.Children)
				{
					SuspendAllLayout(child);
				}
			}
		}

		internal void ResumeAllLayout(UIElement start)
		{
			UIPanel panel = start as UIPanel;
			if (panel != null)
			{
				foreach (UIElement child in panel.Children)
				{
					ResumeAllLayout(child);
				}
			}
			start.ResumeLayout();
		}

		protected internal virtual void OnLayoutResumed()
		{
			// Applies layout that was deferred while suspended; DoLayoutUpdate clears both the
			// LayoutUpdated and the IsUpdatingLayout bits afterwards.
			if ((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
			{
				// temporary suspend layouting
				this.m_privateFlags |= ElementInternalFlags.IsUpdatingLayout;
				// reset the layout updated flag
				this.m_privateFlags &= ~ElementInternalFlags.LayoutUpdated;
				// this will make I known to check my layout
				this.DoLayoutUpdate();
			}
		}
		#endregion

		#region Layout update
		public void UpdateLayout()
		{
			m_privateFlags |= ElementInternalFlags.LayoutUpdated;
			// Only marks layout as pending. The work happens later in DrawElement, OnLayoutResumed
			// or ApplyLayoutChanges. A repaint is requested only when DoInvalidate allows it.
			if (DoInvalidate)
			{
				Invalidate();
			}
		}

		internal void RecalculateLayout()
		{
			// Unlike UpdateLayout, this also forces the bounds to be recomputed, and it always
			// invalidates.
			m_privateFlags |= (ElementInternalFlags.RecalculateBounds | ElementInternalFlags.LayoutUpdated);
			Invalidate();
		}


		// do dont call on suspend layout!
		internal virtual void DoLayoutUpdate()
		{
			// temporary suspend layouting
			this.m_privateFlags |= ElementInternalFlags.IsUpdatingLayout;
			// IsUpdatingLayout stays set for the duration of OnLayoutUpdated, and both bits are
			// cleared after it returns. The method does not check suspension itself, so callers
			// must check it first.
			OnLayoutUpdated();
			// reset the layout updated and updating flags
			this.m_privateFlags &= ~(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
		}

		internal void ApplyLayoutChanges()
		{
			// Applies only when LayoutUpdated is set and none of the hidden bits are. Hidden
			// elements keep the pending flag until OnVisibleChanged handles it when they are
			// shown.
			if ((m_privateFlags &
				(ElementInternalFlags.Hidden |
				ElementInternalFlags.LayoutUpdated |
				ElementInternalFlags.HideInPanel |
				ElementInternalFlags.ParentHidden)) == ElementInternalFlags.LayoutUpdated)
			{
				// test if not supended
				if (!this.IsLayoutSuspended)
				{
					// temporary suspend layouting
					this.m_privateFlags |= ElementInternalFlags.IsUpdatingLayout;
					// reset the layout updated flag
					this.m_privateFlags &= ~ElementInternalFlags.LayoutUpdated;
					// this will make I known to check my layout
					this.DoLayoutUpdate();
				}
			}
		}
		/// <summary>
		/// An auto-sized element whose size has not been validated marks its bounds for
		/// recalculation. ValidAutoSize keeps this from repeating until the size becomes invalid
		/// again.
		/// </summary>
		protected internal virtual void OnLayoutUpdated()
		{
			// if we are in auto size mode, try to recalculate our size
			if ((this.m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize))
				== ElementInternalFlags.AutoSizeMode)
			{
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}
		}
		#endregion

		#region Mouse
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Capture
		{
			get
			{
				// Capture is delegated to the container. Without one, the getter reports false and
				// the setter does nothing.
				UIElementControl elementCtrl = this.ElementContainer;
				return (elementCtrl != null && elementCtrl.MouseCapture == this);
			}
			set
			{
				UIElementControl elementCtrl = this.ElementContainer;
				if (elementCtrl != null)
				{
					if (value)
						elementCtrl.SetCapture(this);
					else
						elementCtrl.ReleaseCapture(this);
				}
			}
		}

		public event UIMouseEventHandler MouseDown;
		protected virtual void OnMouseDown(UIMouseEventArgs e)
		{
			if (this.MouseDown != null)
				this.MouseDown(this, e);
		}

		internal virtual bool ProcessMouseDown(UIMouseEventArgs e)
		{
			// Returns false when the press opened the context menu; in that case MouseDown is not
			// raised.
			if (!this.HandleContextMenu(e))
			{
				OnMouseDown(e);
				return true;
			}
			return false;
		}

		public event UIMouseEventHandler MouseGestureStarted;
		protected internal virtual void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			if (this.MouseGestureStarted != null)
				this.MouseGestureStarted(this, e);
		}


		public event UIMouseEventHandler MouseMove;
		protected internal virtual void OnMouseMove(UIMouseEventArgs e)
		{
			if (this.MouseMove != null)
				this.MouseMove(this, e);
		}

		public event UIMouseEventHandler MouseUp;
		protected internal virtual void OnMouseUp(UIMouseEventArgs e)
		{
			if (this.MouseUp != null)
				this.MouseUp(this, e);
		}

		public event UIMouseEventHandler Click;
		protected internal virtual void OnClick(UIMouseEventArgs e)
		{
			if (this.Click != null)
				this.Click(this, e);
		}
		#endregion

		#region UIElement collection
		/// <summary>
		/// Children collection of a UIPanel. Add and Insert assign tab indexes, and an element
		/// inserted here while it belongs to another panel is first removed from that panel. Added
		/// and removed notifications are forwarded to the owner panel.
		/// </summary>
		public class UIElementCollection : UIBaseElementCollection
		{
			/// <summary>
			/// Highest tab index seen so far, or -1 when none. For example, after adding children
			/// with 0 and 5, an unassigned child gets 6. It is never lowered on removal.
			/// </summary>
			private int m_maxTabIndex = -1;

			public UIElementCollection(UIPanel owner) : base(owner)
			{
			}

			protected UIPanel Owner
			{
				get { return (UIPanel)m_owner; }
			}

			public virtual int Add(UIElement value)
			{
				// Tab indexes are assigned after the element is in the list; AddRange simply calls
				// Add for each element in array order.
				int res = List.Add(value);

				UpdateTabIndex(value);

				return res;
			}

			public void AddRange(UIElement[] values)
			{
				foreach (UIElement value in values)
					Add(value);
			}

			public void Insert(int index, UIElement value)
			{
				List.Insert(index, value);

				UpdateTabIndex(value);
			}

			public void Remove(UIElement value)
			{
				int index = List.IndexOf(value);
				if (index >= 0)
					RemoveAt(index);
			}

			private void UpdateTabIndex(UIElement value)
			{
				// An unassigned element (-1) gets the next number above the highest so far. An
				// explicit index above the maximum raises the maximum instead.
				if (value._TabIndex < 0)
				{
					value._TabIndex = ++m_maxTabIndex;
				}
				else if (value._TabIndex > m_maxTabIndex)
				{
					m_maxTabIndex = value._TabIndex;
				}
			}


			#region Child elements setting
			internal void BringToFront(UIElement child)
			{
				this.SetChildIndex(child, this.Count - 1);
			}

			public void SendToBack(UIElement child)
			{
				this.SetChildIndex(child, 0);
			}

			/// <summary>
			/// A negative target is ignored, and a target past the end is clamped to the last slot.
			/// An element that is absent or already in place is left alone. After the move, the
			/// owning panel may rearrange and the child is repainted.
			/// </summary>
			public void SetChildIndex(UIElement child, int newIndex)
			{
				int oldChildIndex = List.IndexOf(child);
				if (newIndex < 0)
				{
					return;
				}
				if (newIndex >= this.Count)
				{
					newIndex = this.Count - 1;
				}
				if (oldChildIndex < 0 || oldChildIndex == newIndex)
				{
					return;
				}

				int delta = newIndex - oldChildIndex;
				switch (delta)
				{
					// Adjacent slots: the neighbour takes the child's old slot and the child is
					// written to newIndex below, which amounts to a swap.
					case -1:
					case 1:
						// source and destination indices adjacent
						this.InnerList[oldChildIndex] = this.InnerList[newIndex];
						break;
					default:
						int offset;
						int destinationIndex;
						// Moving forward shifts the elements between the old and new slots down by
						// one; moving backward shifts them up by one. For example, moving B from 1
						// to 3 in [A,B,C,D,E] copies C and D to slots 1–2 and gives [A,C,D,B,E].
						// The backward case depends on Copy handling overlapping ranges.
						if (delta > 0)
						{
							offset = oldChildIndex + 1;
							destinationIndex = oldChildIndex;
						}
						else
						{
							offset = newIndex;
							destinationIndex = newIndex + 1;
							delta = -delta;
						}
						UITemplateCollection.Copy(this, offset, this, destinationIndex, delta);
						break;
				}

				this.InnerList[newIndex] = child;

				child.RearrangePanel();

				child.Invalidate();
			}

			/// <summary>
			/// Searches this collection first and then nested panels depth-first. nestedCollection
			/// receives the collection that holds the child. When the child is not found, the
			/// result is -1 with nestedCollection set to this collection.
			/// </summary>
			public int GetChildIndex(UIElement child, out UIElementCollection nestedCollection)
			{
				int index = List.IndexOf(child);
				if (index < 0)
				{
					// conotrols - search nested collections
					foreach (UIElement cntrl in List)
					{
						if (cntrl is UIPanel)
						{
							index = ((UIPanel)cntrl).Children.GetChildIndex(child, out nestedCollection);
							if (index >= 0)
							{
								return index;
							}
						}
					}
				}
				nestedCollection = this;
				return index;
			}
			#endregion


			#region selecting next control

			private static bool HigherTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex > elemToCompare.TabIndex;
			}

			private static bool LowerTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex < elemToCompare.TabIndex;
			}

			/// <summary>
			/// Finds the element that follows 'element' in tab order. Candidates must be enabled
			/// and visible, and either focusable (and a tab stop when tabStopOnly is set) or, when
			/// nested, tab-stop panels. Going forward, the winner has the smallest tab index
			/// greater than the current one, where an equal index counts only if it appears after
			/// the current element in the list. Going backward mirrors this.
			/// </summary>
			public UIElement GetNextByTabIndex(UIElement element, bool forward, bool tabStopOnly, bool nested)
			{
				Func<UIElement, UIElement, bool> fun;
				Func<UIElement, UIElement, bool> other;
				int startIndex, endIndex, iDir;

				if (forward)
				{
					fun = HigherTabIndex;
					other = LowerTabIndex;
					startIndex = 0;
					endIndex = this.Count;
					iDir = 1;
				}
				else
				{
					fun = LowerTabIndex;
					other = HigherTabIndex;
					startIndex = this.Count - 1;
					endIndex = -1;
					iDir = -1;
				}

				UIElement targetElement = null;

				// For example, going forward from an element with tab 2 through tabs
				// [1,3,2(current),2,4]: tab 3 is taken first, then the later tab 2 replaces it
				// because 2 < 3, so index 3 wins.
				if (element != null)
				{
					bool bElementFound = false;
					for (int i = startIndex; i != endIndex; i += iDir)
					{
						UIElement control = this[i];
						if (control.IsEnabledVisible)
						{
							if ((control.IsFocusable && (!tabStopOnly || control.TabStop)) ||
								(control.TabStop && nested && control is UIPanel))
							{
								// bElementFound is set only after this test, so the current
								// element never matches itself through the equal-index rule.
								if (fun(control, element) || ((control.TabIndex == element.TabIndex) && bElementFound))
								{
									// The comparison is strict, so among candidates with the same
									// tab index the first one in scan order is kept.
									if (targetElement == null || other(control, targetElement))
									{
										targetElement = control;
									}
								}
							}
						}
						if (control == element)
						{
							bElementFound = true;
						}
					}
				}
				else
				{
					// With no current element, the lowest tab index (forward) or the highest
					// (backward) among the candidates is chosen.
					for (int i = startIndex; i != endIndex; i += iDir)
					{
						UIElement control = this[i];
						if (control.IsEnabledVisible)
						{
							if ((control.IsFocusable && (!tabStopOnly || control.TabStop)) ||
								(control.TabStop && nested && control is UIPanel))
							{
								if (targetElement == null || other(control, targetElement))
								{
									targetElement = control;
								}
							}
						}
					}
				}
				// When the winner is a panel, navigation descends to its first child in tab order.
				// If the panel has no eligible child, the search continues past the panel in this
				// collection.
				if (nested)
				{
					if (targetElement is UIPanel)
					{
						var nextElement = (targetElement as UIPanel).Children.GetNextByTabIndex(null, forward, tabStopOnly, nested);
						if (nextElement == null)
						{
							nextElement = this.GetNextByTabIndex(targetElement, forward, tabStopOnly, nested);
						}
						return nextElement;
					}
				}
				return targetElement;
			}
			#endregion


			#region UICollectionBase

			public UIElement this[int index]
			{
				get
				{
					// Out-of-range reads return null instead of throwing, and out-of-range writes
					// are ignored.
					if ((index >= 0) && (index < List.Count))
						return (UIElement)InnerList[index];
					else
						return null;
				}

				set
				{
					if ((index >= 0) && (index < List.Count))
						List[index] = value;
				}

			}

			protected override void OnInsert(int index, object value)
			{
				// An element that already belongs to another panel is removed from that panel
				// first, so it never sits in two children lists at once.
				UIElement element = value as UIElement;
				if ((element != null) && (element.Parent != null) && (element.Parent != m_owner) && (element.Parent is UIPanel))
				{
					((UIPanel)element.Parent).Children.Remove(element);
				}
				base.OnInsert(index, value);
			}
			#endregion


			/// <summary>
			/// The owner panel receives the element together with its index.
			/// </summary>
			internal override void OnElementAdded(UIElement e, int index)
			{
				((UIPanel)m_owner).OnControlAdded(new UIElementIndexEventArgs(e, index));
			}

			internal override void OnElementRemoved(UIElement e, int index)
			{
				((UIPanel)m_owner).OnControlRemoved(new UIElementIndexEventArgs(e, index));
			}
		}

		#endregion

		#region Keyboard
		public event KeyEventHandler KeyDown;
		protected virtual void OnKeyDown(KeyEventArgs e)
		{
			if (this.KeyDown != null)
				this.KeyDown(this, e);
		}

		internal void ProcessKeyDown(KeyEventArgs e)
		{
			// Handlers run first. If they leave the key unhandled and this is not a template,
			// Right/Down move focus forward and Left/Up move it backward. The Left..Down range
			// covers the four contiguous arrow-key codes.
			OnKeyDown(e);

			if (!e.Handled && !IsTemplate)
			{
				Keys keyCode = e.KeyCode;
				if (keyCode >= Keys.Left && keyCode <= Keys.Down)
				{
					bool forward = (keyCode == Keys.Right || keyCode == Keys.Down);
					if (this.SelectNextControl(forward))
					{
						e.Handled = true;
					}
				}
				else if (keyCode == Keys.Tab)
				{
					// Tab moves focus forward and Shift+Tab moves it backward. Handled is set only
					// when focus actually moved.
					if (this.SelectNextControl(!e.Shift))
					{
						e.Handled = true;
					}

				}
			}
		}

		public event KeyEventHandler KeyUp;
		protected virtual void OnKeyUp(KeyEventArgs e)
		{
			if (this.KeyUp != null)
				this.KeyUp(this, e);
		}

		internal void ProcessKeyUp(KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		public event KeyPressEventHandler KeyPress;
		protected virtual void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.KeyPress != null)
				this.KeyPress(this, e);
		}

		internal void ProcessKeyPress(KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}
		#endregion

		#region Focus
		/// <summary>
		/// A panel searches its own children after ctl. If that fails, or this is not a panel, the
		/// search bubbles up by asking the parent to search after this element. At the root, focus
		/// may be passed to the Windows Forms parent of the host control, and then, when wrapping,
		/// the search restarts from the top panel.
		/// </summary>
		public virtual bool SelectNextControl(UIElement ctl,
			bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
		{
			if (this.m_isDisposed)
				return false;
			if (this is UIPanel)
			{
				UIElement.UIElementCollection ctls = (this as UIPanel).Children;
				UIElement nextControl = ctls.GetNextByTabIndex(ctl, forward, tabStopOnly, nested);
				if (nextControl != null)
				{
					nextControl.Focus();
					return true;
				}
			}
			// Passing 'this' as ctl makes the parent continue the search with the siblings that
			// follow this element.
			if (this.m_parent != null)
			{
				return this.m_parent.SelectNextControl(this, forward, tabStopOnly, nested, wrap, allowOutsideControls);
			}
			else if (m_control != null)
			{
				if (allowOutsideControls)
				{
					Control ctrlParent = m_control.Parent;
					if (ctrlParent != null)
					{
						if (ctrlParent.SelectNextControl(m_control, forward, tabStopOnly, nested, wrap))
							return true;
					}
				}
				if (wrap)
				{
					// The wrap restart passes null as ctl, with wrap and outside controls
					// disabled. It therefore starts at the beginning (or end) and cannot wrap
					// again.
					UIPanel panel = m_control.m_elementCtrl as UIPanel;
					if (panel != null)
					{
						if (panel.SelectNextControl(null, forward, tabStopOnly, nested, false, false))
							return true;
					}
				}
			}
			return false;
		}

		public bool SelectNextControl(bool forward)
		{
			// Keyboard navigation uses tab stops only, nested panels, wrapping and hand-off to the
			// Windows Forms parent. Without a parent element, the Windows Forms parent does the
			// search directly.
			if (m_parent != null)
			{
				return m_parent.SelectNextControl(this, forward, true, true, true, true);
			}
			if (m_control != null)
			{
				Control parent = m_control.Parent;
				if (parent != null)
				{
					return parent.SelectNextControl(m_control, forward, true, true, true);
				}
			}
			return false;
		}

		public event CancelEventHandler GettingFocus;
		public event EventHandler GotFocus;
		public event EventHandler LostFocus;

		protected internal virtual void OnGettingFocus(CancelEventArgs e)
		{
			if (this.GettingFocus != null)
				this.GettingFocus(this, e);
		}
		protected internal virtual void OnGotFocus()
		{
			// The draw cache is rebuilt so the focused brush takes effect. When a focused brush
			// exists, the parent panel (unless it is a page panel) is asked to scroll this element
			// into view, and the explicit Invalidate is skipped when EnsureVisible returns true.
			this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			if (this.GotFocus != null)
				this.GotFocus(this, EventArgs.Empty);
			if (UIAppearance.HasBrush(m_baseAppearance.Focused))
			{
				UIPanel parent = m_parent as UIPanel;
				if (parent != null && !(m_parent is UIPagePanel) && parent.EnsureVisible(this))
					return;
				Invalidate();
			}
		}
		protected internal virtual void OnLostFocus()
		{
			this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			if (this.LostFocus != null)
				this.LostFocus(this, EventArgs.Empty);
			if (UIAppearance.HasBrush(m_baseAppearance.Focused))
			{
				Invalidate();
			}
		}


		/// <summary>
		/// Gets or sets whether the <see cref="UIElement"/> is able to accept focus from the UI.
		/// </summary>
		[XmlIgnore]
		public bool IsFocusable
		{
			get
			{
				return (m_privateFlags & ElementInternalFlags.IsFocusable) == ElementInternalFlags.IsFocusable;
			}
			set
			{
				// Clearing the flag also tells the container to reset focus if this element holds
				// it. Setting it does not take focus.
				SetFlags(ElementInternalFlags.IsFocusable, value);
				if (!value && m_control != null)
				{
					m_control.ResetFocus(this);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this UIElement will receive mouse events. 
		/// If IsHitTestVisible is false, then this UIElement and UIElements that its bounds may overlay does not receive mouse events.
		/// </summary>
		[XmlIgnore]
		public bool IsHitTestVisible
		{
			get
			{
				// Inverse of TransparentMouse; GetElementAtPoint passes hits on such elements to
				// the nearest non-transparent ancestor.
				return !((m_privateFlags & ElementInternalFlags.TransparentMouse) == ElementInternalFlags.TransparentMouse);
			}
			set
			{
				SetFlags(ElementInternalFlags.TransparentMouse, !value);
			}
		}

		#region Focused

		/// <summary>
		/// Gets a value indicating whether the control has input focus.
		/// </summary>
		/// <value>
		/// true if the control has focus; otherwise, false.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Focused
		{
			get
			{
				// Focus requires a container whose FocusedElement is this element; passive
				// templates never report focus.
				return
					(m_control != null) &&
					((m_privateFlags & ElementInternalFlags.PassiveTemplate) == 0) &&
					(m_control.FocusedElement == this);
			}
		}

		/// <summary>
		/// Sets input focus to control.
		/// Note: This method has no affect unless the ancestor UIPanelControl is visible.
		/// </summary>
		/// <returns>
		/// </returns>
		public bool Focus()
		{
			// Returns false when the element is not hosted; otherwise it returns whatever the
			// container's SetFocusedElement reports.
			return (m_control != null && m_control.SetFocusedElement(this));
		}
		#endregion


		#region TabIndex
		/// <summary>
		/// Gets or sets a value representing the position of the control in the form's tab order.
		/// </summary>
		/// <value>
		/// The position the control has within the tab order of its container or
		/// its parent UIPanelControl.
		/// </value>
		[XmlAttribute]
		public int TabIndex
		{
			get
			{
				// The getter reports 0 for an unassigned index. The setter rejects negatives, so
				// the property cannot return an element to the unassigned state.
				if (_TabIndex >= 0)
					return _TabIndex;
				return 0;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("TabIndex", String.Format("Value of '{0}' is not valid for 'TabIndex'. 'TabIndex' must be greater than or equal to 0.", value));
				_TabIndex = value;
			}
		}

		private bool ShouldSerializeTabIndex()
		{
			// 0 is not written, because an element with no assigned index reads as 0 too.
			return _TabIndex > 0;
		}
		#endregion

		#region TabStop
		[XmlIgnore]
		public bool TabStop
		{
			get
			{
				return (m_privateFlags & ElementInternalFlags.IsTabStop) == ElementInternalFlags.IsTabStop;
			}
			set
			{
				SetFlags(ElementInternalFlags.IsTabStop, value);
			}
		}
		#endregion

		#endregion

		#region Private flags
		internal bool SetFlags(ElementInternalFlags flag, ElementInternalFlags mask)
		{
			// Replaces the bits under mask with flag; for example, mask Disabled|Pressed with flag
			// Pressed clears Disabled and sets Pressed. It always returns true, even when nothing
			// changed, and it resets the draw cache only on a change that touches a state bit.
			if ((this.m_privateFlags & mask) != flag)
			{
				this.m_privateFlags &= ~mask;
				this.m_privateFlags |= flag;
				// check mask for drwa flags only
				if ((mask & (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed | ElementInternalFlags.ParentDisabled)) != 0)
				{
					this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
				}
			}
			return true;
		}

		internal bool SetFlags(ElementInternalFlags flag, bool bSet)
		{
			// Returns false when nothing changes. For a multi-bit flag, setting counts as done
			// only when every bit is already set, and clearing only when none is. Changing a bit
			// that affects the draw state marks the draw cache as changed.
			if (bSet)
			{
				if ((this.m_privateFlags & flag) == flag)
				{
					return false;
				}
				this.m_privateFlags |= flag;
			}
			else
			{
				if ((this.m_privateFlags & flag) == 0)
				{
					return false;
				}
				this.m_privateFlags &= ~flag;
			}
			// flags suited only for draw checking
			if ((flag & (ElementInternalFlags.Disabled | ElementInternalFlags.Pressed | ElementInternalFlags.ParentDisabled)) != 0)
			{
				ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			}
			return true;
		}
		#endregion

		#region Copy
		/// <summary>
		/// Copies geometry, layout, padding, flags, host control and corner settings. A cloned
		/// appearance is cloned again, while a shared one stays shared by reference. Parent, tab
		/// index, grid position and context menu are not copied.
		/// </summary>
		internal virtual void Copy(UIElement src)
		{
			m_Bounds = src.m_Bounds;
			m_layout = src.m_layout;
			m_padding = src.m_padding;
			m_privateFlags = src.m_privateFlags;
			m_control = src.m_control;
			m_roundedCornerRadius = src.m_roundedCornerRadius;
			m_roundedCornerStyles = src.m_roundedCornerStyles;

			// The element's own appearance is released before it is replaced.
			DisposeAppearence();
			if (src.IsAppearanceCloned)
				CloneElementStyle(src.m_baseAppearance);
			else
				m_baseAppearance = src.m_baseAppearance;
		}
		#endregion

		#region Parent changed
		public event EventHandler ParentChanged;

		protected override void OnParentChanged(EventArgs e)
		{
			// An auto-sized element whose size is not yet validated recomputes its bounds under
			// its new parent.
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
			{
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}

			if (ParentChanged != null)
				ParentChanged(this, EventArgs.Empty);
		}
		#endregion

		#region GridPanel position support functions
		internal GridLocation GridLocation
		{
			get { return m_gridPosition; }
			set
			{
				if (m_gridPosition != value)
				{
					// Spans below 1 are raised to 1. The parent grid is notified only when the
					// value changed, and the comparison uses the value before it is clamped.
					if (value.ColumnSpan < 1)
						value.ColumnSpan = 1;
					if (value.RowSpan < 1)
						value.RowSpan = 1;
					m_gridPosition = value;
					if (Parent is UIGridPanel)
						((UIGridPanel)Parent).UpdateGridPosition(this);
				}
			}
		}

		internal void SetGridPanelPosition(Rectangle parentArea, bool bInvalidate)
		{
			// A zero-width or zero-height cell hides the element through HideInPanel rather than
			// Hidden. Focus moves to the parent so a hidden element does not keep it.
			if ((parentArea.Width == 0) || (parentArea.Height == 0))
			{
				// hide the element, element will not be drawn
				this.m_privateFlags |= ElementInternalFlags.HideInPanel;
				// reset the recalculate bounds flag
				this.m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				if (Focused && m_parent != null)
				{
					m_parent.Focus();
				}
				return;
			}
			// show the element in the panel again
			this.m_privateFlags &= ~ElementInternalFlags.HideInPanel;
			RecalculateBounds(parentArea, bInvalidate);
		}
		#endregion

		#region StackPanel stuff
		internal void SetStackPanelPosition(Rectangle parentArea, bool bVertical)
		{
			// check if we are in autosize mode
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize))
				== ElementInternalFlags.AutoSizeMode)
			{
				ValidateAutoSize();
			}

			// In a vertical stack, the horizontal alignment is kept, the vertical alignment
			// becomes Center, and only the margins on the aligned side survive. For example, Left
			// with margin (5,3,7,2) becomes (5,0,0,0). The horizontal case mirrors this with Top
			// and Bottom.
			if (bVertical)
			{
				HAlignment horz = m_layout.HorizontalAlignment;
				switch (horz)
				{
					case HAlignment.Left:
						m_layout = new ElementLayout(horz, VAlignment.Center,
							new Thickness(m_layout.Margin.Left, 0, 0, 0), m_layout.Size);
						break;
					case HAlignment.Right:
						m_layout = new ElementLayout(horz, VAlignment.Center,
							new Thickness(0, 0, m_layout.Margin.Right, 0), m_layout.Size);
						break;
					case HAlignment.Center:
						m_layout = new ElementLayout(horz, VAlignment.Center,
							Thickness.Empty, m_layout.Size);
						break;
					case HAlignment.Stretch:
						m_layout = new ElementLayout(horz, VAlignment.Center,
							new Thickness(m_layout.Margin.Left, 0, m_layout.Margin.Right, 0), m_layout.Size);
						break;
				}
			}
			else
			{
				VAlignment vert = m_layout.VerticalAlignment;
				switch (vert)
				{
					case VAlignment.Top:
						m_layout = new ElementLayout(HAlignment.Center, vert,
							new Thickness(0, m_layout.Margin.Top, 0, 0), m_layout.Size);
						break;
					case VAlignment.Bottom:
						m_layout = new ElementLayout(HAlignment.Center, vert,
							new Thickness(0, 0, 0, m_layout.Margin.Bottom), m_layout.Size);
						break;
					case VAlignment.Center:
						m_layout = new ElementLayout(HAlignment.Center, vert,
							Thickness.Empty, m_layout.Size);
						break;
					case VAlignment.Stretch:
						m_layout = new ElementLayout(HAlignment.Center, vert,
							new Thickness(0, m_layout.Margin.Top, 0, m_layout.Margin.Bottom),
							m_layout.Size);
						break;
				}
			}
			RecalculateBounds(parentArea, false);
		}
		#endregion

		#region Recacluate bounds
		private void RearrangePanel()
		{
			UIPanel parent = m_parent as UIPanel;
			// Rearranges only a hosted, non-template child. The parent must have
			// RearrangeOnChildLayoutChanged set and must not already be rearranging, which
			// prevents re-entry.
			if ((parent != null)
				&& ((m_privateFlags & ElementInternalFlags.Template) == 0)
				&& (m_control != null)
				&& ((m_parent.m_privateFlags &
					(ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.IsRearranging))
					== ElementInternalFlags.RearrangeOnChildLayoutChanged))
			{
				parent.Rearrange(true);
			}
		}

		internal override void RecalculateBounds()
		{
			// reset some flags
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			// The flag is cleared before the disposed check, so a disposed element stops asking
			// for recalculation.
			if (m_isDisposed)
				return;

			// With a parent, the area comes from the parent, and the parent may then rearrange.
			if (m_parent != null)
			{
				RecalculateBounds(m_parent.GetElementArea(this), false);
				RearrangePanel();
				return;
			}
			else if (m_control != null)
			{
				// A hosted element that is not the container's root element fills the whole
				// control and invalidates its parent.
				if (m_control.m_elementCtrl != this)
				{
					RecalculateBounds(new Rectangle(0, 0, m_control.Width, m_control.Height), true);
					return;
				}
				else if (AutoSize)
				{
					// The auto-sized root takes the size its layout validated and pushes it to the
					// control. bSizeLocked is set while it does so, so the control's resize does
					// not feed back into this element.
					Size sz;
					if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
					{
						ValidateAutoSize();
					}
					sz = m_layout.Size;
					RecalculateBounds(new Rectangle(0, 0, sz.Width, sz.Height), false);
					if (!m_control.bSizeLocked && m_control.Size != sz)
					{
						m_control.bSizeLocked = true;
						m_control.Size = sz;
						m_control.bSizeLocked = false;
					}
					return;
				}
				else
				{
					// set the container's size
					Size oldSize = m_Bounds.Size;
					// A fixed-size root takes the control's size. On a change, it marks its layout
					// as updated and raises OnResize.
					Size dim = m_control.Size;
					m_Bounds = new Rectangle(0, 0, dim.Width, dim.Height);
					m_layout = ElementLayout.Empty;
					if (m_Bounds.Size != oldSize)
					{
						SetFlags(ElementInternalFlags.LayoutUpdated, true);
						OnResize(m_Bounds.Size);
					}
					// reset some flags
					m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				}
			}
			else
			{
				// A detached element uses its layout's location and size but keeps
				// RecalculateBounds set, so its bounds are computed again once it is attached.
				Point pos;
				Size sz;
				ElementLayout layout = this.Layout;
				pos = layout.Location;
				sz = this.Layout.Size;
				m_Bounds = new Rectangle(pos.X, pos.Y, sz.Width, sz.Height);
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}
		}

		internal void RecalculateBounds(Rectangle parentArea, bool bInvalidateParent)
		{
			Rectangle oldBounds = this.m_Bounds;

			// The auto size is validated only when layout is not suspended; during suspension the
			// previous layout size is used.
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize))
				== ElementInternalFlags.AutoSizeMode)
			{
				if (!this.IsLayoutSuspended)
				{
					// validate minimum size by parent border collapsing
					ValidateAutoSize();
				}
			}

			// reste some flags
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			// calculate new bounds
			m_Bounds = m_layout.GetBounds(parentArea);
			// A size change marks layout as pending and raises OnResize. RecalculateBounds is
			// cleared again after OnResize, so the bounds just computed stand.
			if (m_Bounds.Size != oldBounds.Size)
			{
				m_privateFlags |= ElementInternalFlags.LayoutUpdated;
				OnResize(m_Bounds.Size);
				// reset some flags
				m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			}

			// invaldate parent for redrawing
			if (bInvalidateParent &&
				((m_privateFlags &
				(ElementInternalFlags.Hidden |
				ElementInternalFlags.Template |
				ElementInternalFlags.RedrawSuspended |
				ElementInternalFlags.IsDrawing |
				ElementInternalFlags.HideInPanel |
				ElementInternalFlags.StyleApplying |
				ElementInternalFlags.IsScrolling |
				ElementInternalFlags.AbsoluteBounds |
				ElementInternalFlags.ParentHidden))
				== 0))
			{
				// The parent repaints the union of the old and new bounds. For example,
				// (0,0,50,20) and (10,0,50,30) give (0,0,60,30). This is skipped while the element
				// is hidden, a template, drawing, scrolling, applying a style, or holding absolute
				// bounds.
				if (m_parent != null)
					m_parent.InvalidateContent(Rectangle.Union(oldBounds, m_Bounds));
			}
		}

		internal override void ValidateAutoSize()
		{
			// do our layout if has to
			if ((m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
			{
				// Pending layout is applied first so that DesiredSize reflects it.
				DoLayoutUpdate();
			}
			// ValidAutoSize is set before DesiredSize is read, so an auto-size check reached while
			// computing it does not trigger validation again.
			m_privateFlags |= ElementInternalFlags.ValidAutoSize;
			Size dimension = DesiredSize;

			// The stored layout size is updated and the bounds are marked when the desired size
			// differs from the layout size or from the current bounds, or when the layout
			// stretches.
			if ((dimension != m_layout.Size) || m_layout.ContainStretch ||
				(m_Bounds.Size != dimension))
			{
				m_layout.SetSize(dimension);
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}
			return;
		}


		#endregion

		#region Layout
		internal void OnContainerResized(Size sz)
		{
			// set the container's size
			Size oldSize = m_Bounds.Size;
			// The root element fills the container at the origin. All layout-change bits are
			// marked, and OnResize is raised only when the size actually changed.
			m_Bounds = new Rectangle(0, 0, sz.Width, sz.Height);
			m_layout = ElementLayout.Empty;
			m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
			// reset the recalculate bounds flag
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			if (oldSize != sz)
			{
				OnResize(sz);
			}
		}

		internal override void Resize(Size sz)
		{
			// For the root element, the host control is resized (unless locked) and LayoutChanged
			// is raised. Nothing happens when the control already has that size.
			if ((m_control != null) && (m_control.m_elementCtrl == this))
			{
				if (m_control.Size != sz)
				{
					if (!m_control.bSizeLocked)
					{
						m_control.Size = sz;
					}
					m_Bounds = new Rectangle(0, 0, sz.Width, sz.Height);
					m_layout = ElementLayout.Empty;
					// reset the recalculate bounds flag
					m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(EventArgs.Empty);
				}
			}
			else if (m_layout.SetSize(sz))
			{
				// reset the recalculate bounds flag
				m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				// For other elements, when the layout size changes, the old area is invalidated,
				// layout changes are raised, and the element is invalidated again at its new size.
				Invalidate(m_Bounds);
				m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
				OnLayoutChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		internal void SetAlignment(HAlignment h, VAlignment v)
		{
			m_layout.HorizontalAlignment = h;
			m_layout.VerticalAlignment = v;
			// Only marks layout as changed; nothing is recomputed or repainted until the flags are
			// processed.
			m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
		}
		#endregion

		#region Uncategorized
		internal void RegisterAsTemplate(UIControl owner)
		{
			bool bWasTemplate = (m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template;
			UIControl elementParent = m_parent;

			OnRegisterAsTemplate(owner, true);
			// ParentChanged is raised only when the owner differs from the previous parent or the
			// element was not a template before.
			if (elementParent != owner || !bWasTemplate)
			{
				OnParentChanged(EventArgs.Empty);
			}
		}

		internal virtual void OnRegisterAsTemplate(UIControl owner, bool bRegister)
		{
			// if we are ceoming a sub template, we must reset focus
			if (bRegister && this.Focused)
			{
				// An element that becomes a template gives up focus first.
				if (m_control != null)
				{
					m_control.SetFocusedElement(null);
				}
			}
			// disconnect from possible prevoius control
			UIControl parent = m_parent;
			// The Parent setter detaches the element from a different previous parent. The new
			// owner is then assigned to m_parent directly.
			if (parent != null && parent != owner)
			{
				// we can do this safley because the DoLayout() functin checks
				// me if my parent is a container
				this.Parent = null;
			}
			// rest the drwaing style
			this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);

			// reset the layout rules
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;

			// set the new owner
			m_parent = owner;

			if (owner != null)
			{
				// The template uses the owner's container. It is scaled once if the owner is
				// scaled and the template is not yet.
				m_control = owner.ElementContainer;
				// scale the template if the grandparent is scaled
				if ((owner.m_privateFlags & ElementInternalFlags.IsScaled) != 0 &&
					(m_privateFlags & ElementInternalFlags.IsScaled) == 0)
				{
					// scaling was not done before
					Scale(Constants.ScaleFactor);
				}
			}

			// Registering clears auto size and marks the element as a template. Unregistering
			// clears the template bit and forces a bounds recalculation.
			if (bRegister)
			{
				// reset the auto size mode and mark as template
				m_privateFlags &= ~ElementInternalFlags.AutoSizeMode;
				m_privateFlags |= ElementInternalFlags.Template;
			}
			else
			{
				// don't cache for paint
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
				// reset the tmeplate flag
				m_privateFlags &= ~ElementInternalFlags.Template;

			}
		}

		internal void CalculateBounds(Rectangle parentArea)
		{
			// Same as RecalculateBounds(area, …) but without auto-size validation, layout flags or
			// parent invalidation.
			Size prevSz = m_Bounds.Size;

			// reset the recalculate bounds flag
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			m_Bounds = m_layout.GetBounds(parentArea);
			if (prevSz != m_Bounds.Size)
			{
				OnResize(m_Bounds.Size);
			}
		}
		internal void SetRollerPosition(Point p, Size sz)
		{
			bool bSizeChanged = (m_Bounds.Size != sz);
			// reset the recalculate bounds flag
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			// The layout is anchored top-left, with the position given as the left and top
			// margins, and the bounds are resolved inside an area of size sz.
			m_layout = new ElementLayout(HAlignment.Left, VAlignment.Top, new Thickness(p.X, p.Y, 0, 0), sz);
			m_Bounds = m_layout.GetBounds(sz);
			if (bSizeChanged)
			{
				OnResize(sz);
			}
		}

		internal void SetFixedBounds(Rectangle bounds)
		{
			Size prevSz = m_Bounds.Size;

			// reset the recalculate bounds flag
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			m_Bounds = bounds;
			// The layout is built from the rectangle, so a later recalculation reproduces the same
			// bounds.
			m_layout = new ElementLayout(bounds);

			if (prevSz != m_Bounds.Size)
			{
				OnResize(m_Bounds.Size);
			}
		}

		internal void SetPosition(Point p, Size sz)
		{
			Size prevSz = m_Bounds.Size;
			// reset the recalculate bounds flag
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			// The bounds are resolved in an area of size sz at the origin and then shifted by p;
			// OnResize fires before the shift when the size changed.
			m_Bounds = m_layout.GetBounds(sz);
			if (prevSz != m_Bounds.Size)
			{
				OnResize(m_Bounds.Size);
			}
			m_Bounds.Offset(p.X, p.Y);
		}
		internal void ShiftElement(int shiftX, int shiftY)
		{
			// Moves the bounds only; no flags change and nothing is invalidated.
			m_Bounds.Offset(shiftX, shiftY);
		}
		#endregion

		#region IXmlSerializable
		protected internal override void OnWriteXml(UIWriter writer)
		{
			// get properties
			PropertyCache props = writer.GetProperties(this);

			// write properties which have no attribute
			// layoutRules need layout
			this.m_layout.WriteXml(writer, null);
			// The layout is written first, then the grid location (only when not Empty), then the
			// padding converted by the writer's DPI unscale factors, then the reflected
			// properties.
			if (m_gridPosition != GridLocation.Empty)
				writer.WriteAttributeString("GridLocation", m_gridPosition.ToString());

			if (ShouldSerializePadding())
				writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));

			// properties
			props.Write(writer, this, null, false);

			// An appearance shared with the style is not written; only a per-element cloned one
			// is.
			if (this.IsAppearanceCloned)
			{
				this.m_baseAppearance.Write(writer);
			}
		}

		protected internal override bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			if (elementName == "Brush")
			{
				//read the background element
				string name = reader["Name"];
				// special case, we do brushes by hand
				for (ElementState i = ElementState.Normal; i <= ElementState.Focused; i++)
				{
					// A Brush whose Name matches a state background name (Normal through Focused)
					// becomes that state's cloned background. Any other name falls back to the
					// standard property reader, and elements that are not Brush return false. The
					// loop relies on ElementState values from Normal to Focused being contiguous
					// indexes into bkgndNames.
					if (name == UIStyle.bkgndNames[(int)i])
					{
						UIBrush brush = new UIBrush(reader);
						SetClonedBackground(i, brush);
						return true;
					}
				}
				// normal case, use standard read
				return reader.SetProperty(this, name);
			}
			else
				return false;
		}
		#endregion
	}
}
