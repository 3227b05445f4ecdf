/*
 * Holds the settings for painting one element's background and border: a fill colour, an optional
 * gradient, an optional image brush, a border colour and thickness, and rounded-corner settings.
 * SetDelegates folds these into the bit set m_flags and installs matching Fill and Draw delegates,
 * which callers invoke with a paint context and a rectangle. Solid fills go through Graphics.
 * Semi-transparent fills and borders are blended into the paint context's VirtualBuffer. Rounded
 * shapes use a corner bitmap or a corner clip region from RoundCorner. The setters change the
 * stored state, while m_tmpFlags records paint-time facts such as whether a border was drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	// background brush class
	public class UIBrushBase
	{
		// default values	
		static internal Color m_defaultBorderColor = SystemColors.WindowFrame;

		// default brushes
		static internal SolidBrush m_defaultBorderBrush = new SolidBrush(m_defaultBorderColor);
		/// <summary>
		/// Shared transparent brush that m_brush starts out as. Instances are compared against it
		/// and against m_defaultBorderBrush by reference, and SetBackBrush and SetPen dispose only
		/// brushes that are not these shared ones.
		/// </summary>
		static internal SolidBrush m_emptyBrush = new SolidBrush(Color.Transparent);

		// self
		public UIBrushBase()
		{
			// Both delegates start as the empty NoDraw, so calling Fill or Draw before
			// SetDelegates has run paints nothing instead of hitting a null delegate.
			this.Fill = this.Draw = new DrawDelegate(NoDraw);
		}

		/// <summary>
		/// A brush counts as null when it is null or has none of the Border, ImageBrush or Gradient
		/// bits, so a brush with only a solid or alpha colour fill also passes this test.
		/// </summary>
		static public bool IsNull(UIBrushBase b)
		{
			return ( b == null || (b.m_flags & (BrushFlags.Border|BrushFlags.ImageBrush|BrushFlags.Gradient)) == BrushFlags.NoBrush);
		}

		/// <summary>
		/// A null brush is treated as transparent, so callers need no separate null check before
		/// asking.
		/// </summary>
		static public bool IsTransparentBrush(UIBrushBase b)
		{
			return ( b == null || (b.m_flags & BrushFlags.IsTransparent) != BrushFlags.NoBrush);
		}

		/// <summary>
		/// True only for a pure gradient: a brush whose AlphaBrush bit is also set does not count.
		/// </summary>
		static public bool IsGradientBrush(UIBrushBase b)
		{
			return ( b != null && (b.m_flags & (BrushFlags.AlphaBrush|BrushFlags.Gradient)) == BrushFlags.Gradient);
		}

		/// <summary>
		/// A null brush reports 0, but a brush whose thickness was never set reports the field's
		/// initial -1.
		/// </summary>
		static public int GetBorderThickness(UIBrushBase b)
		{
			return (b == null) ? 0 : b.m_borderThickness;
		}

		// background brush class
		// serializing
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsTransparent
		{
			// Derived from m_flags on every read and hidden from designer serialization, so it is
			// never written out or restored on its own.
			get { return ( (m_flags & BrushFlags.IsTransparent) != BrushFlags.NoBrush); }
		}

		internal SolidBrush m_brush = m_emptyBrush;
		internal RoundCorner m_corner;
		internal GradientColor m_gradient;
		internal UIImageBrush m_imageBrush;
		internal SolidBrush m_borderBrush = m_defaultBorderBrush;
		/// <summary>
		/// A new brush starts as transparent and marked as sharing its image; SetDelegates rebuilds
		/// the fill bits from the actual brushes.
		/// </summary>
		internal BrushFlags m_flags = BrushFlags.IsTransparent | BrushFlags.ImageShared;
		/// <summary>
		/// Paint-time flags kept apart from m_flags. SolidFrame, DrawRounded and DrawRoundedRect
		/// set DrawBorder, SetClip sets TracePath and Bordered, and NeedClipRoundedArea,
		/// ExternBorderDraw and DrawRounded's return value read them.
		/// </summary>
		internal BrushFlagsEx m_tmpFlags;

		/// <summary>
		/// -1 marks an unset thickness. Every test here uses &gt; 0, so -1 and 0 both mean no
		/// border. The frame delegates inflate without checking because SetDelegates installs them
		/// only when the Border bit is set, which needs a positive thickness.
		/// </summary>
		internal short m_borderThickness = -1;

		/// <summary>
		/// Creates the image brush on first access. GetImage and the paint paths read m_imageBrush
		/// directly, so they never allocate one.
		/// </summary>
		internal UIImageBrush ImageBrush
		{
			get 
			{
				if (m_imageBrush == null)
					m_imageBrush = new UIImageBrush();

				return m_imageBrush;
			}
		}

		// internal access
		internal bool NeedRoundClip
		{
			get
			{
				if ((m_flags & BrushFlags.Rounded) == BrushFlags.NoBrush)
					return false;
				
				// The same test DrawRoundedFrame and FillRoundedFrame use to choose clipping
				// through a corner region: a pure gradient or any image cannot be shaped by the
				// corner bitmaps.
				return ( (m_flags & (BrushFlags.AlphaBrush | BrushFlags.Gradient)) == BrushFlags.Gradient ||
					(m_flags & BrushFlags.ImageBrush) != BrushFlags.NoBrush );
			}
		}

		internal Image GetImage()
		{
			return (m_imageBrush == null) ? null :  m_imageBrush.m_image;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SolidBrush FillBrush
		{
			get { return m_brush; }
		}
		
		internal SolidBrush BorderBrush
		{
			get { return m_borderBrush; }
		}
		
		internal bool HasFill
		{
			get { return (m_flags & (BrushFlags.AlphaBrush|BrushFlags.Gradient|BrushFlags.SolidBrush|BrushFlags.ImageBrush)) != BrushFlags.NoBrush ;}
		}

		internal bool HasSolidFill
		{
			get { return ( (m_flags & (BrushFlags.AlphaBrush|BrushFlags.Gradient|BrushFlags.ImageBrush)) == BrushFlags.SolidBrush) ;}
		}

		internal bool HasDefaultBorderBrush
		{
			// Reference comparison: true while the shared default brush is in use, even after a
			// different instance with the same colour has been created.
			get { return m_borderBrush == m_defaultBorderBrush ; }
		}

		internal bool NeedClipRoundedArea
		{
			get { return ((m_tmpFlags & BrushFlagsEx.RoundClipArea) != BrushFlagsEx.NoBrush) ; }
		}

		internal bool ExternBorderDraw
		{
			// Needs both a positive thickness and the Bordered flag, which SetClip sets only after
			// it has installed a corner clip region.
			get { return (m_borderThickness > 0) && ((m_tmpFlags & BrushFlagsEx.Bordered) != BrushFlagsEx.NoBrush); }
		}

		internal bool ObjectIsShared
		{
			get { return ( (m_flags & BrushFlags.ImageShared) != BrushFlags.NoBrush) ;}
			// The setter always clears the bit first, so passing false or true leaves exactly that
			// state whatever it was before.
			set
			{
				// clear object shared state
				m_flags &= ~BrushFlags.ImageShared;
				if (value)
					m_flags |= BrushFlags.ImageShared;
			}
		}

		/// <summary>
		/// Returns true when the border brush changed. It never mutates the shared default brush;
		/// it allocates a private brush instead. The Border bit and the delegates stay as they were
		/// until SetDelegates runs.
		/// </summary>
		internal bool SetPen(Color col)
		{
			bool bSetPen = false;

			// System.Drawing.Color.Equals also compares known-colour identity, so a colour with
			// the same ARGB built through FromArgb does not match the system colour and takes the
			// other branch.
			if (col.Equals(m_defaultBorderColor))
			{
				// test if nothing to delete
				if (m_borderBrush != m_defaultBorderBrush)
				{
					// dispose brush
					m_borderBrush.Dispose();
					// use default
					m_borderBrush = m_defaultBorderBrush;
					bSetPen = true;
				}
			}
			else
			{
				// While the shared default is in use, a new brush is created rather than
				// recoloured, because recolouring would change the border of every brush that
				// shares it.
				if (m_borderBrush == m_defaultBorderBrush)
				{
					// create new
					m_borderBrush = new SolidBrush(col);
					bSetPen = true;
				}
				else if (!m_borderBrush.Color.Equals(col))
				{
					m_borderBrush.Color = col;
					bSetPen = true;
				}
			}

			return bSetPen;
		}
		
		/// <summary>
		/// Any colour with alpha 0, whatever its RGB, swaps back to the shared empty brush. A
		/// private brush is reused by changing its colour, and the return value reports whether
		/// anything changed.
		/// </summary>
		internal bool SetBackBrush (Color backColor)
		{
			bool bSetBrush = false;
			// test transparency
			if (backColor.A == 0)
			{
				// test if nothing to delete
				if (m_brush != m_emptyBrush)
				{
					// free handle
					m_brush.Dispose();
					m_brush = m_emptyBrush;
					bSetBrush = true;
				}

			}
			else
			{
				if (m_brush == m_emptyBrush)
				{
					// create new
					m_brush = new SolidBrush(backColor);
					bSetBrush = true;
				}
				else if (m_brush.Color != backColor)
				{
					// set value
					m_brush.Color = backColor;
					bSetBrush = true;
				}
			}
			return bSetBrush;
		}

		// drawing
		private void NoDraw(UIPaintEventArgs e, Rectangle rect)
		{
		}
		
		/// <summary>
		/// rect is a struct passed by value, so inflating it shrinks only this copy to the area
		/// inside the border and leaves the caller's rectangle as it was.
		/// </summary>
		private void DrawSolidFill(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_borderThickness > 0)
				rect.Inflate(-m_borderThickness, -m_borderThickness);

			e.Graphics.FillRectangle(m_brush, rect);
		}
		
		/// <summary>
		/// The inner fill and the outer frame do not overlap, because the fill is shrunk by exactly
		/// the border thickness that SolidFrame paints.
		/// </summary>
		private void DrawSolidFrame(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle rectInner = rect;
			rectInner.Inflate(-m_borderThickness, -m_borderThickness);
			e.Graphics.FillRectangle(m_brush, rectInner);

			SolidFrame(e, rect);
		}

		private void DrawAlphaFill(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_borderThickness > 0)
				rect.Inflate(-m_borderThickness, -m_borderThickness);
			
			// Blending writes into the VirtualBuffer, so the target is first intersected with the
			// current clip rectangle.
			e.VirtualBuffer.BlendRect(Rectangle.Intersect(e.Clip.Rectangle, rect), m_brush.Color);
		}
		
		private void DrawAlphaFrame(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle rectInner = rect;
			rectInner.Inflate(-m_borderThickness, -m_borderThickness);
			e.VirtualBuffer.BlendRect(Rectangle.Intersect(e.Clip.Rectangle, rectInner), m_brush.Color);

			SolidFrame(e, rect);
		}
		
		private void DrawGradientFill(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_borderThickness > 0)
				rect.Inflate(-m_borderThickness, -m_borderThickness);

			m_gradient.Draw(e.Graphics, rect);
		}
		
		private void DrawGradientFrame(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle rectInner = rect;
			rectInner.Inflate(-m_borderThickness, -m_borderThickness);
			m_gradient.Draw(e.Graphics, rectInner);

			SolidFrame(e, rect);
		}
		
		/// <summary>
		/// Paints the base fill first and then the image in the area inside the border. When no
		/// single base bit matches, m_brush is passed to DrawImage as its background instead, but
		/// only if that brush is not fully transparent.
		/// </summary>
		private void DrawImageFill(UIPaintEventArgs e, Rectangle rect)
		{
			BrushFlags baseBrushFlags = m_flags & ( BrushFlags.SolidBrush | BrushFlags.Gradient | BrushFlags.AlphaBrush);
			SolidBrush bgBrush = null;
			if (m_borderThickness > 0)
				rect.Inflate(-m_borderThickness, -m_borderThickness);

			// method what we call here is little bit cazy, but unified to have at least one
			// painting algorithm
			switch (baseBrushFlags)
			{
			case BrushFlags.SolidBrush:
				e.Graphics.FillRectangle(m_brush, rect);
				break;
			case BrushFlags.Gradient:
				m_gradient.Draw(e.Graphics, rect);
				break;
			case BrushFlags.AlphaBrush:
				e.VirtualBuffer.BlendRect(Rectangle.Intersect(e.Clip.Rectangle, rect), m_brush.Color);
				break;
			// SetDelegates clears SolidBrush and AlphaBrush when the image reports a solid fill,
			// so that case lands here. For example, a white opaque m_brush under such an image is
			// handed to DrawImage rather than painted separately.
			default:
				// this must have some agreenism (this needed to be compatible for SolidFrame() for images)
				bgBrush = m_brush;
				break;
			}

			// e.ScrollPosition is passed as the image origin, which ties the image's placement to
			// the element's scroll offset.
			if (m_imageBrush != null && m_imageBrush.m_image != null)
				m_imageBrush.m_imageBrushProperties.DrawImage(e, m_imageBrush.m_image, m_imageBrush.m_imageLyout, rect, e.Clip.Rectangle, e.ScrollPosition, (bgBrush != null && bgBrush.Color.A != 0) ? bgBrush : null);
		}
		
		private void DrawImageFrame(UIPaintEventArgs e, Rectangle rect)
		{
			// DrawImageFill shrinks only its own copy of rect, so SolidFrame still receives the
			// full rectangle for the border.
			DrawImageFill(e, rect);
			SolidFrame(e, rect);
		}

		/// <summary>
		/// A pure gradient or an image is clipped to the rounded shape through a corner region,
		/// painted without a border, and then the previous clip is restored and the region
		/// disposed. If DrawRounded reports that no border was drawn, the border is added with the
		/// corner bitmaps. In every other case, including a null region, DrawRounded paints fill
		/// and border itself.
		/// </summary>
		private void DrawRoundedFrame(UIPaintEventArgs e, Rectangle rect)
		{
			if ( ( (m_flags & (BrushFlags.AlphaBrush | BrushFlags.Gradient)) == BrushFlags.Gradient ||
				(m_flags & BrushFlags.ImageBrush) != BrushFlags.NoBrush) )
			{
				Rectangle rectClip = e.Clip.Rectangle;
				Region crnReg = null;
				if ((crnReg = m_corner.CornerRegion(rect, rectClip, m_borderThickness)) != null)
				{
					UIClip saveClip = e.Clip;
					e.SetClip(crnReg);
					bool bb = DrawRounded(e, rect, Point.Empty, false);
					e.SetClip(saveClip);
					crnReg.Dispose();
					// bb reflects the DrawBorder paint flag, which SolidFrame and DrawRoundedRect
					// set whenever they draw a border.
					if (!bb)
						// in case not filled by background fill
						DrawRoundedRect(e, rect, false, true);

					return;
				}
			}

			DrawRounded(e, rect, Point.Empty, true);
		}
		
		/// <summary>
		/// Same path as DrawRoundedFrame but always without a border, so Fill never paints the
		/// frame.
		/// </summary>
		private void FillRoundedFrame(UIPaintEventArgs e, Rectangle rect)
		{
			if ( ( (m_flags & (BrushFlags.AlphaBrush | BrushFlags.Gradient)) == BrushFlags.Gradient ||
				(m_flags & BrushFlags.ImageBrush) != BrushFlags.NoBrush) )
			{
				Rectangle rectClip = e.Clip.Rectangle;
				Region crnReg = null;
				if ((crnReg = m_corner.CornerRegion(rect, rectClip, m_borderThickness)) != null)
				{
					UIClip saveClip = e.Clip;
					e.SetClip(crnReg);
					DrawRounded(e, rect, Point.Empty, false);
					e.SetClip(saveClip);
					crnReg.Dispose();
					return;
				}
			}

			DrawRounded(e, rect, Point.Empty, false);
		}
	
		/// <summary>
		/// Paints only the border, rounded or square. It does nothing when the Border bit is unset,
		/// for example when the thickness is not positive or the border colour is fully
		/// transparent.
		/// </summary>
		internal void DrawFrame(UIPaintEventArgs e, Rectangle rect)
		{
			if ((m_flags & BrushFlags.Border) != BrushFlags.NoBrush)
			{
				if ((m_flags & BrushFlags.Rounded) != BrushFlags.NoBrush)
					DrawRoundedRect(e, rect, false, true);
				else
					SolidFrame(e, rect);
			}
		}

		/// <summary>
		/// Creates a corner when either the radius is positive or the style is not None, and
		/// updates an existing corner in place without freeing it. Values are stored as short, and
		/// SetDelegates reruns only when something changed.
		/// </summary>
		internal void SetCorners(int radius, RoundedCornerStyles style)
		{
			if (m_corner != null)
			{
				// update corner radius/style
				if (m_corner.m_radius != radius || m_corner.m_style != style)
				{
					m_corner.m_radius = (short)radius;
					m_corner.m_style = style;
					SetDelegates();
				}
			}
			else
			{
				// update corner radius/style
				if (radius > 0 || style != RoundedCornerStyles.None)
				{
					m_corner = new RoundCorner((short)radius, style);
					SetDelegates();
				}
			}
		}

		/// <summary>
		/// Rebuilds m_flags from the current brushes and settings, then installs Fill and Draw.
		/// Setters that change the brush, border or corner state rely on it being called
		/// afterwards. Example: m_brush alpha 128, no gradient, no image, thickness 2, opaque
		/// border gives AlphaBrush, IsTransparent and Border, so Fill becomes DrawAlphaFill and
		/// Draw becomes DrawAlphaFrame.
		/// </summary>
		internal void SetDelegates()
		{
			// free base flags
			m_flags &= ~BrushFlags.BrushMask;

			// take basic brush flag
			if (m_gradient != null && m_gradient.CanDraw)
			{
				// A gradient that can draw takes precedence, and the fill colour is then ignored
				// for the base bit.
				m_flags |= BrushFlags.Gradient;
			}
			else if (m_brush != null)
			{
				// Color.Transparent has alpha 0, so this tests for alpha 255 (SolidBrush). Alpha 1
				// to 254 gives AlphaBrush plus IsTransparent, and alpha 0 sets no fill bit. After
				// this, an image adds ImageBrush, the Border bit needs a positive thickness and a
				// non-transparent border colour, and Rounded needs a positive radius and a style
				// other than None.
				if (m_brush.Color.A == Color.Transparent.A + 0xff)
					m_flags |= BrushFlags.SolidBrush;
				else if (m_brush.Color.A > Color.Transparent.A)
					m_flags |= BrushFlags.AlphaBrush | BrushFlags.IsTransparent;
			}

			// process image brush
			if (m_imageBrush != null && m_imageBrush.m_image != null)
			{
				// set base image flags
				m_flags |= BrushFlags.ImageBrush;
				// test
				if (!m_imageBrush.HasSolidFill)
					m_flags |= BrushFlags.IsTransparent;
				else
					m_flags &= ~(BrushFlags.SolidBrush | BrushFlags.AlphaBrush);
			}

			
			// test transparency
			if ((m_flags & (BrushFlags.SolidBrush | BrushFlags.AlphaBrush | BrushFlags.Gradient | BrushFlags.ImageBrush)) == BrushFlags.NoBrush)
				m_flags |= BrushFlags.IsTransparent;

			// update border state
			if (m_borderThickness > 0 && m_borderBrush != null)
				if (m_borderBrush.Color.A != Color.Transparent.A)
					m_flags |= BrushFlags.Border;

			// test corners
			if (m_corner != null && m_corner.m_radius > 0 && m_corner.m_style != RoundedCornerStyles.None)
				m_flags |= BrushFlags.Rounded|BrushFlags.IsTransparent;

			// install border drawing
			bool bFrame = ((m_flags & BrushFlags.Border) != BrushFlags.NoBrush);
			
			// take image brush style draw (it supplies gradient and alpha effects)
			if ((m_flags & BrushFlags.Rounded) != BrushFlags.NoBrush)
			{
				// Delegate priority is Rounded, then image, gradient, alpha, solid, and finally no
				// fill. Without a border, Draw is the same delegate instance as Fill.
				Draw = new DrawDelegate(DrawRoundedFrame);
				Fill = new DrawDelegate(FillRoundedFrame);
			}
			else if ((m_flags & BrushFlags.ImageBrush) == BrushFlags.ImageBrush)
			{
				Fill = new DrawDelegate(DrawImageFill);
				Draw = (bFrame) ? new DrawDelegate(DrawImageFrame) : Fill;
			}
			else if ((m_flags & BrushFlags.Gradient) == BrushFlags.Gradient)
			{
				Fill = new DrawDelegate(DrawGradientFill);
				Draw = bFrame ? new DrawDelegate(DrawGradientFrame) : Fill;
			}
			else if ((m_flags & BrushFlags.AlphaBrush) == BrushFlags.AlphaBrush)
			{
				Fill = new DrawDelegate(DrawAlphaFill);
				Draw = (bFrame) ? new DrawDelegate(DrawAlphaFrame) : Fill;
			}
			else if ((m_flags & BrushFlags.SolidBrush) == BrushFlags.SolidBrush)
			{
				Fill = new DrawDelegate(DrawSolidFill);
				Draw = (bFrame) ? new DrawDelegate(DrawSolidFrame) : Fill;
			}
			else
			{
				// With no fill, Fill paints nothing and Draw paints only the frame, if there is
				// one.
				Fill = new DrawDelegate(NoDraw);
				Draw = (bFrame) ? new DrawDelegate(SolidFrame) : Fill;
			}
		}

		/// <summary>
		/// Paints the four border bands of m_borderThickness inside rect, limited to the clip
		/// rectangle. Each band is skipped when the clip does not reach it, so a clip lying wholly
		/// inside the border-free interior paints nothing.
		/// </summary>
		internal void SolidFrame(UIPaintEventArgs e, Rectangle rect)
		{
			VirtualBitmap vBmp;
			Rectangle rectClip = e.Clip.Rectangle;
			int alpha = m_borderBrush.Color.A;

			int x0 = rect.X;
			int y0 = rect.Y;
			int x1 = rect.Right;
			int y1 = rect.Bottom;

			int x, y, w, h;
			int x0i = rectClip.X;
			int y0i = rectClip.Y;
			int x1i = rectClip.Right;
			int y1i = rectClip.Bottom;

			// test to be not empty
			if (x0i < x0) x0i = x0;
			// The clip bounds are clamped to rect, so w and h below are the clipped width and
			// height that the bands use.
			if (y0i < y0) y0i = y0;
			if (x1i > x1) x1i = x1;
			if (y1i > y1) y1i = y1;

			// test to be not empty
			w = x1i - x0i;
			h = y1i - y0i;

			// Recorded so that DrawRounded's return value shows a border has been drawn.
			m_tmpFlags |= BrushFlagsEx.DrawBorder;

			// Semi-transparent borders are blended. Overlapping rectangles are painted once, and
			// the top and bottom span the clipped width while the sides span the rows between them.
			if (alpha > 0 && alpha < 0xff && (vBmp = e.VirtualBuffer) != null)
			{
				Color border = m_borderBrush.Color;
				// ys..ye are the rows between the top and bottom bands. The side bands use only
				// these rows, so corner pixels are blended once and not twice. Example: rect
				// (0,0,100,50), thickness 3, full clip: top (0,0,100,3), bottom (0,47,100,3), left
				// (0,3,3,44), right (97,3,3,44).
				int ys = Math.Max(y0i, y0 + m_borderThickness);
				int ye = Math.Min(y1i, y1 - m_borderThickness);
				// top rect
				if (y0i < y0 + m_borderThickness)
				{
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(x0i, y0, w, m_borderThickness), rectClip), border);
				}

				// bottom rectangle
				if (y1i > (y = y1 - m_borderThickness))
				{
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(x0i, y, w, m_borderThickness), rectClip), border);
				}

				// left rectangle
				if (x0i < x0 + m_borderThickness)
				{
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(x0, ys, m_borderThickness, ye - ys), rectClip), border);
				}

				// right rectangle
				if (x1i > (x = x1 - m_borderThickness))
				{
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(x, ys, m_borderThickness, ye - ys), rectClip), border);
				}
				// With alpha 1 to 254 and a VirtualBuffer present, blending replaces the Graphics
				// fills entirely. Opaque borders, or a missing buffer, take the path below.
				return;
			}				

			Graphics g = e.Graphics;
			
			// top rect
			if (y0i < y0 + m_borderThickness)
			{
				g.FillRectangle(m_borderBrush, x0i, y0, w, m_borderThickness);
			}
			
			// bottom rectangle
			if (y1i > (y = y1 - m_borderThickness))
			{
				g.FillRectangle(m_borderBrush, x0i, y, w, m_borderThickness);
			}
			
			// left rectangle
			if (x0i < x0 + m_borderThickness)
			{
				// In the opaque path the side bands span the full clipped height h and overlap the
				// top and bottom bands at the corners.
				g.FillRectangle(m_borderBrush, x0, y0i, m_borderThickness, h);
			}

			// right rectangle
			if (x1i > (x = x1 - m_borderThickness))
			{
				g.FillRectangle(m_borderBrush, x, y0i, m_borderThickness, h);
			}
		}

		/// <summary>
		/// Draws the straight parts of a rounded border. At each corner with a rounded style, a
		/// band stops the corner radius short of the end, leaving the curve to the corner bitmaps.
		/// The parameter names starting with m_ are locals here, not fields.
		/// </summary>
		private void RoundedFrameLines(UIPaintEventArgs e, Rectangle rect, RoundedCornerStyles m_cornerStyle, int m_cornerRadius)
		{
			VirtualBitmap vBmp;
			Rectangle rectClip = e.Clip.Rectangle;
			int alpha = m_borderBrush.Color.A;

			int x0 = rect.X;
			int x1 = rect.Right;
			int y0 = rect.Y;
			int y1 = rect.Bottom;

			int x, y;
			int x0i = rectClip.X;
			int y0i = rectClip.Y;
			int x1i = rectClip.Right;
			int y1i = rectClip.Bottom;

			// test to be not empty
			if (x0i < x0) x0i = x0;
			if (y0i < y0) y0i = y0;
			if (x1i > x1) x1i = x1; 
			if (y1i > y1) y1i = y1;

			if (alpha > 0 && alpha < 0xff && (vBmp = e.VirtualBuffer) != null)
			{
				Color border = m_borderBrush.Color;
				// top rect
				if (y0i < y0 + m_borderThickness)
				{
					// Example: x from 0 to 100, radius 8, only TopLeft rounded: the top band runs
					// from x 8 to x 100.
					int xFrom = x0 + (((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0) ? m_cornerRadius : 0);
					int xTo = x1 - (((m_cornerStyle & RoundedCornerStyles.TopRight) != 0) ? m_cornerRadius : 0);
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(xFrom, y0, xTo-xFrom, m_borderThickness), rectClip), border);
				}
					
				// bottom rectangle
				if (y1i > (y = y1 - m_borderThickness))
				{
					int xFrom = x0 + (((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0) ? m_cornerRadius : 0);
					int xTo = x1 - (((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0) ? m_cornerRadius : 0);
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(xFrom, y, xTo-xFrom, m_borderThickness), rectClip), border);
				}
					
				// left rectangle
				if (x0i < x0 + m_borderThickness)
				{
					// Side bands start and end at the radius next to a rounded corner. Next to a
					// square corner they start and end at the border thickness, so they meet the
					// top and bottom bands without overlapping them.
					int yFrom = y0 + (((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0) ? m_cornerRadius : m_borderThickness);
					int yTo = y1 - (((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0) ? m_cornerRadius : m_borderThickness);
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(rect.X, yFrom, m_borderThickness, yTo-yFrom), rectClip), border);
				}
					
				// right rectangle
				if (x1i > (x = x1 - m_borderThickness))
				{
					int yFrom = y0 + (((m_cornerStyle & RoundedCornerStyles.TopRight) != 0) ? m_cornerRadius : m_borderThickness);
					int yTo = y1 - (((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0) ? m_cornerRadius : m_borderThickness);
					vBmp.BlendRect(Rectangle.Intersect(new Rectangle(x, yFrom, m_borderThickness, yTo-yFrom), rectClip), border);
				}
				return;
			}
				
			// Opaque border, or no VirtualBuffer: the same band geometry is filled through
			// Graphics, each band intersected with the clip.
			Graphics g = e.Graphics;
			// top rect
			if (y0i < y0 + m_borderThickness)
			{
				int xFrom = x0 + (((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0) ? m_cornerRadius : 0);
				int xTo = x1 - (((m_cornerStyle & RoundedCornerStyles.TopRight) != 0) ? m_cornerRadius : 0);
				g.FillRectangle(m_borderBrush, Rectangle.Intersect(new Rectangle(xFrom, rect.Y, xTo-xFrom, m_borderThickness), rectClip));
			}
					
			// bottom rectangle
			if (y1i > (y = y1 - m_borderThickness))
			{
				int xFrom = x0 + (((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0) ? m_cornerRadius : 0);
				int xTo = x1 - (((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0) ? m_cornerRadius : 0);
				g.FillRectangle(m_borderBrush, Rectangle.Intersect(new Rectangle(xFrom, y, xTo-xFrom, m_borderThickness), rectClip));
			}
					
			// left rectangle
			if (x0i < x0 + m_borderThickness)
			{
				int yFrom = y0 + (((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0) ? m_cornerRadius : m_borderThickness);
				int yTo = y1 - (((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0) ? m_cornerRadius : m_borderThickness);
				g.FillRectangle(m_borderBrush, Rectangle.Intersect(new Rectangle(rect.X, yFrom, m_borderThickness, yTo-yFrom), rectClip));
			}
					
			// right rectangle
			if (x1i > (x = x1 - m_borderThickness))
			{
				int yFrom = y0 + (((m_cornerStyle & RoundedCornerStyles.TopRight) != 0) ? m_cornerRadius : m_borderThickness);
				int yTo = y1 - (((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0) ? m_cornerRadius : m_borderThickness);
				g.FillRectangle(m_borderBrush, Rectangle.Intersect(new Rectangle(x, yFrom, m_borderThickness, yTo-yFrom), rectClip));
			}
		}

		/// <summary>
		/// Paints the background inside r shrunk by the border, then the image, then the border if
		/// it is still requested. origin shifts the gradient and image placement. The return value
		/// is the DrawBorder paint flag, which also reflects a border drawn earlier by SolidFrame
		/// or DrawRoundedRect.
		/// </summary>
		internal bool DrawRounded(UIPaintEventArgs e, Rectangle r, Point origin, bool bDrawBorder)
		{
			// tmp brushes
			BrushFlags brushClass = (m_flags & (BrushFlags.AlphaBrush | BrushFlags.Gradient));
			Rectangle rb = r;
			SolidBrush bgBrush = null;

			// The caller's request for a border is ignored when the Border bit is unset.
			if ((m_flags & BrushFlags.Border) == BrushFlags.NoBrush)
				bDrawBorder = false;

			if (m_borderThickness > 0)
				rb.Inflate(-m_borderThickness, -m_borderThickness);
			
			// process background
			if ( (m_flags & BrushFlags.Rounded) == BrushFlags.NoBrush )
			{
				if (brushClass == BrushFlags.SolidBrush)
				{
					e.Graphics.FillRectangle(m_brush, Rectangle.Intersect(e.Clip.Rectangle, rb));
				}
				else if (brushClass == BrushFlags.Gradient)
				{
					// The gradient is drawn in the inner rectangle moved by -origin.
					rb.Offset(-origin.X, -origin.Y);
					m_gradient.Draw(e.Graphics, rb);
				}
				else if (brushClass == BrushFlags.AlphaBrush)
				{
					e.VirtualBuffer.BlendRect(Rectangle.Intersect(e.Clip.Rectangle, rb), m_brush.Color);
				}
				else
					bgBrush = m_brush;
			}
			else if (brushClass == BrushFlags.Gradient)
			{
				// A rounded gradient is drawn over the whole inner rectangle. The rounded shape
				// comes from the corner clip region that DrawRoundedFrame and FillRoundedFrame set
				// before calling.
				rb.Offset(-origin.X, -origin.Y);
				m_gradient.Draw(e.Graphics, rb);
			}
			else if (brushClass != BrushFlags.NoBrush)
			{
				// A rounded alpha fill is painted with corner bitmaps, and the border with it when
				// requested. bDrawBorder is then cleared so the border is not painted a second
				// time below.
				DrawRoundedRect(e, r, true, bDrawBorder);
				bDrawBorder = false;
			}
			else
				bgBrush = m_brush;
			
			// draw image brush
			if (m_imageBrush != null && m_imageBrush.m_image != null)
				m_imageBrush.m_imageBrushProperties.DrawImage(e, m_imageBrush.m_image, m_imageBrush.m_imageLyout, rb, e.Clip.Rectangle,
				origin, (bgBrush != null && bgBrush.Color.A != 0) ? bgBrush : null);

			// test the completition of the brush draw
			if (bDrawBorder)
			{
				m_tmpFlags |= BrushFlagsEx.DrawBorder;
				if ((m_flags & BrushFlags.Rounded) != BrushFlags.NoBrush)
					DrawRoundedRect(e, r, false, true);
				else
					SolidFrame(e, r);
			}

			// The result reports DrawBorder from m_tmpFlags, not just whether this call drew a
			// border.
			return ((m_tmpFlags & BrushFlagsEx.DrawBorder) != BrushFlagsEx.NoBrush);
		}

		/// <summary>
		/// Paints a rounded rectangle's fill and/or border. Straight bands and the centre are
		/// filled or blended, and each corner is blended from one corner bitmap mirrored into
		/// position. Without a corner bitmap, only a plain rectangle fill is painted.
		/// </summary>
		internal void DrawRoundedRect(UIPaintEventArgs e, Rectangle m_rect, bool bDrawFill, bool bDrawBorder)
		{
			RoundedCornerStyles m_cornerStyle = RoundedCornerStyles.None;
			Color m_backColor = m_brush.Color;
			Bitmap bmp = null;
			int m_cornerRadius = 0;
			int bmpRound;
			int borderEffect = m_borderThickness;

			// A gradient that can draw suppresses this fill, because the gradient is painted
			// separately.
			if (m_gradient != null && m_gradient.CanDraw)
			{
				m_backColor = Color.Transparent;
				bDrawFill = false;
			}

			// Color.Transparent.A is 0, so a fully transparent fill colour disables the fill. When
			// only the border is wanted, the back colour keeps its RGB but gets alpha 0, so the
			// corner bitmap's interior stays clear.
			if (m_backColor.A == Color.Transparent.A)
				bDrawFill = false;
			else if (!bDrawFill)
				m_backColor = ColorEx.FromArgb((int)Color.Transparent.A, (int)m_backColor.R, (int)m_backColor.G, (int)m_backColor.B);

			// borderEffect goes to CornerBitmap by ref and may come back changed. Any shortfall
			// against m_borderThickness insets m_rect. Example: thickness 4 and returned
			// borderEffect 2 inset the rectangle by 2 on every side.
			if (m_corner != null)
			{
				Color m_borderColor = m_borderBrush.Color;
				int offs = 0;
				m_cornerStyle = m_corner.m_style;

				// create bitmap corner
				if (!bDrawBorder)
				{
					// Without a border, a corner bitmap is built only when the radius exceeds the
					// border thickness. Otherwise borderEffect becomes 0, the radius stays 0, and
					// the plain-fill branch below is taken.
					if (m_corner.m_radius > borderEffect)
					{
						if ((bmp = m_corner.CornerBitmap(m_backColor, (m_borderColor.A > 0) ? m_backColor : Color.Transparent, ref borderEffect)) != null)
							m_cornerRadius = bmp.Width;
					}
					else
						borderEffect = 0;
				}
				else if ((bmp = m_corner.CornerBitmap(m_backColor, m_borderColor, ref borderEffect)) != null)
					m_cornerRadius = bmp.Width;
				
				// need to be inflated
				if ((offs = m_borderThickness - borderEffect) > 0)
					m_rect.Inflate(-offs, -offs);
			}
			
			// process rounded content
			if (m_cornerRadius > 0)
			{
				// take lastUsed bitmaps
				VirtualBitmap vBmp = e.VirtualBuffer;
				// m_cornerRadius is positive only when a corner bitmap exists, and it is that
				// bitmap's width.
				Rectangle rectClip = e.Clip.Rectangle;
				Graphics g = e.Graphics;
				// Semi-transparent fills are blended into the VirtualBuffer; opaque fills use
				// Graphics with m_brush.
				bool bBlend = bDrawFill && m_backColor.A < 0xff;
				
				int tcin = m_rect.Width;
				int minx = 0, maxx = 0;
				// Height of the top and bottom bands between the border and the end of the corner.
				// Example: radius 10, borderEffect 2 gives 8 rows.
				int maxy = m_cornerRadius - borderEffect;

				if ((m_cornerStyle & (RoundedCornerStyles.TopLeft|RoundedCornerStyles.TopRight)) != 0)
				{
					// draw rectangles
					int fromx = ((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0) ?
						m_cornerRadius : 0;
					int tox = ((m_cornerStyle & RoundedCornerStyles.TopRight) != 0) ?
						m_cornerRadius : 0;
					
					// Corners the clip rectangle cannot reach are removed from the local style, so
					// their bitmaps are not blended. The trimmed style is what RoundedFrameLines
					// receives.
					if (rectClip.Top >= m_rect.Top + m_cornerRadius)
						m_cornerStyle &= ~(RoundedCornerStyles.TopLeft|RoundedCornerStyles.TopRight);
					else
					{
						if (rectClip.Left >= m_rect.Left + fromx)
							m_cornerStyle &= ~RoundedCornerStyles.TopLeft;
						
						if (rectClip.Right <= m_rect.Right - tox)
							m_cornerStyle &= ~RoundedCornerStyles.TopRight;

						// border thickness can be greater then border radius
						if (maxy > 0)
						{
							// minx holds a y coordinate: the first row of the top band. After the
							// band it is moved to the first row below it, which is where the
							// centre fill starts.
							minx = m_rect.Top + borderEffect;

							// The strip between the two top corners is filled only when the corner
							// widths leave room. On a square side the strip starts at borderEffect
							// instead of at the radius.
							if (bDrawFill && fromx + tox < tcin)
							{
								int xMin = m_rect.Left + ((fromx > 0) ? fromx : borderEffect);
								int xMax = m_rect.Right - ((tox > 0) ? tox : borderEffect);
								int xTic = xMax - xMin;
								if (xTic > 0)
								{
									Rectangle crc = new Rectangle(xMin, minx, xTic, maxy);
									crc.Intersect(rectClip);
									// test blend
									if (bBlend)
										vBmp.BlendRect(crc, m_backColor);
									else
										g.FillRectangle(m_brush, crc);
								}
							}

							minx += maxy;
						}
					}
				}
				
				if ((m_cornerStyle & (RoundedCornerStyles.BottomLeft|RoundedCornerStyles.BottomRight)) != 0)
				{
					// draw rectangles
					int fromx = ((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0) ?
						m_cornerRadius : 0;
					int tox = ((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0) ?
						m_cornerRadius : 0;
					if (rectClip.Bottom <= m_rect.Bottom - m_cornerRadius)
						m_cornerStyle &= ~(RoundedCornerStyles.BottomLeft|RoundedCornerStyles.BottomRight);
					else
					{
						if (rectClip.Left >= m_rect.Left + fromx)
							m_cornerStyle &= ~RoundedCornerStyles.BottomLeft;
						
						if (rectClip.Right <= m_rect.Right - tox)
							m_cornerStyle &= ~RoundedCornerStyles.BottomRight;
						
						// border thickness can be greater then border radius
						if (maxy > 0)
						{
							int yIndex = m_rect.Bottom - borderEffect;
							// maxx also holds a y coordinate: the first row of the bottom band,
							// which is where the centre fill stops.
							maxx = m_rect.Bottom - m_cornerRadius;

							if (bDrawFill && fromx + tox < tcin)
							{
								int xMin = m_rect.Left + ((fromx > 0) ? fromx : borderEffect);
								int xMax = m_rect.Right - ((tox > 0) ? tox : borderEffect);
								int xTic = xMax - xMin;
								if (xTic > 0)
								{
									Rectangle crc = new Rectangle(xMin, maxx, xTic, yIndex - maxx);
									crc.Intersect(rectClip);
									// test blend
									if (bBlend)
										vBmp.BlendRect(crc, m_backColor);
									else
										g.FillRectangle(m_brush, crc);
								}
							}
						}
					}
				}

				// Example: top 0, height 50, radius 10, borderEffect 2, all four corners rounded:
				// top band rows 2 to 10, centre rows 10 to 40, bottom band rows 40 to 48, each
				// clipped.
				if (bDrawFill)
				{
					// fill the whole central part
					int fromy, toy, bky;
					// minx or maxx still 0 means that band was not processed, so the centre
					// reaches the inner edge on that side.
					fromy = (minx == 0) ? m_rect.Top + borderEffect : minx;
					toy = (maxx == 0) ? m_rect.Bottom - borderEffect : maxx;
					if ((bky = toy - fromy) > 0)
					{
						Rectangle rfill = new Rectangle(m_rect.Left + borderEffect, fromy, tcin - 2 * borderEffect, bky);
						// clip area
						rfill.Intersect(rectClip);
						// test blend
						if (bBlend)
							vBmp.BlendRect(rfill, m_backColor);
						else
							g.FillRectangle(m_brush, rfill);
					}
				}
				
				// draw corners
				if (m_cornerStyle != RoundedCornerStyles.None)
				{
					// make image bitmaps and borders thickness seam together
					bmpRound = bmp.Width;
					// bmp is non-null here, because m_cornerRadius is set only from a created
					// bitmap.
					int rndx = bmp.Height;
					
					// draw corners
					Rectangle bmpsrc;
					if ((m_cornerStyle & RoundedCornerStyles.TopLeft) != 0)
					{
						// The source offset is taken from how much of the corner the clip cuts
						// off, so a partly visible corner samples the matching bitmap pixels. The
						// other corners reuse the same bitmap with horizontal, vertical or
						// both-axis mirroring.
						bmpsrc = new Rectangle(m_rect.X, m_rect.Y, bmpRound, rndx);
						Rectangle clparea = Rectangle.Intersect(bmpsrc, rectClip);

						if (!clparea.IsEmpty)
							vBmp.BlendRect(clparea, bmp,
								clparea.Left - bmpsrc.Left, 
								clparea.Top - bmpsrc.Top, VirtualBitmap.BlendMirroring.Normal);
					}
					
					if ((m_cornerStyle & RoundedCornerStyles.TopRight) != 0)
					{
						bmpsrc = new Rectangle(m_rect.Right - bmpRound, m_rect.Top, bmpRound, rndx);
						Rectangle clparea = Rectangle.Intersect(bmpsrc, rectClip);
						
						if (!clparea.IsEmpty)
							vBmp.BlendRect(clparea, bmp,
								clparea.Left - bmpsrc.Left, 
								clparea.Top - bmpsrc.Top, VirtualBitmap.BlendMirroring.Horizontal);
					}
					
					if ((m_cornerStyle & RoundedCornerStyles.BottomLeft) != 0)
					{
						bmpsrc = new Rectangle(m_rect.Left, m_rect.Bottom - rndx, bmpRound, rndx);
						Rectangle clparea = Rectangle.Intersect(bmpsrc, rectClip);
						
						if (!clparea.IsEmpty)
							vBmp.BlendRect(clparea, bmp,
								clparea.Left - bmpsrc.Left, 
								clparea.Top - bmpsrc.Top, VirtualBitmap.BlendMirroring.Vertical);
					}
					
					if ((m_cornerStyle & RoundedCornerStyles.BottomRight) != 0)
					{
						bmpsrc = new Rectangle(m_rect.Right - bmpRound, m_rect.Bottom - rndx, bmpRound, rndx);
						Rectangle clparea = Rectangle.Intersect(bmpsrc, rectClip);
						
						if (!clparea.IsEmpty)
							vBmp.BlendRect(clparea, bmp,
								clparea.Left - bmpsrc.Left, 
								clparea.Top - bmpsrc.Top, VirtualBitmap.BlendMirroring.OppositeCorner);
					}
				}
			}
			else
			{
				// fill rectangle
				if (bDrawFill)
				{
					// Without corner bitmaps the fill covers m_rect, blended when alpha is below
					// 255.
					Rectangle rfill = m_rect;
					rfill.Intersect(e.Clip.Rectangle);
					if (m_backColor.A < 0xff)
						e.VirtualBuffer.BlendRect(rfill, m_backColor);
					else
						e.Graphics.FillRectangle(m_brush, rfill);
				}
			}
			// draw border
			if (bDrawBorder)
			{
				// DrawBorder is recorded even when borderEffect is 0 and no line is painted.
				m_tmpFlags |= BrushFlagsEx.DrawBorder;

				// Only the straight border segments are drawn here; curved corners come from the
				// bitmaps blended above.
				if (borderEffect > 0)
					RoundedFrameLines(e, m_rect, m_cornerStyle, m_cornerRadius);
			}
		}

		internal UIClip SetClip(UIPaintEventArgs e, Rectangle rect, bool bClipContent)
		{
			// Uses the current clip rectangle of the paint context as the clip.
			return SetClip(e, rect, e.Clip.Rectangle, bClipContent);
		}

		/// <summary>
		/// Returns a UIClip built from the corner region when the brush has a corner and either
		/// content clipping is requested or RoundClipArea is set. In that case it also sets
		/// TracePath and Bordered and increments e.RoundClipCounter. Otherwise it returns
		/// UIClip.Empty. TracePath is cleared first so it never carries over from an earlier call.
		/// </summary>
		internal UIClip SetClip(UIPaintEventArgs e, Rectangle rect, Rectangle clip, bool bClipContent)
		{
			// clip elemnt rectangle
			Rectangle crt = ((clip.IsEmpty) ? rect : Rectangle.Intersect(rect, clip));

			// clear
			m_tmpFlags &= ~BrushFlagsEx.TracePath;

			if (m_corner != null)
			{
				if (bClipContent || this.NeedClipRoundedArea)
				{
					// setup clip area
					Region crnReg = m_corner.CornerRegion(rect, crt, m_borderThickness);
					if (crnReg != null)
					{
						// Bordered is what ExternBorderDraw reads.
						m_tmpFlags |= (BrushFlagsEx.TracePath|BrushFlagsEx.Bordered);
						e.RoundClipCounter++;
						return new UIClip(e, crnReg);
					}
				}
			}

			return UIClip.Empty;
		}

		internal void SetCornerRound(int radius, RoundedCornerStyles style)
		{
			// Unlike SetCorners, this needs both a positive radius and a style other than None. It
			// frees the corner's cached data before changing it, and it drops the corner object
			// altogether when rounding is switched off. An unchanged radius and style does
			// nothing.
			if (radius > 0 && style != RoundedCornerStyles.None)
			{
				// test value
				if (m_corner == null)
				{
					m_flags |= BrushFlags.Rounded;
					m_corner = new RoundCorner((short)radius, style);
					// update base register
					SetDelegates();
					return;
				}
				else if (m_corner.m_radius != (short)radius || m_corner.m_style != style)
				{
					m_corner.Free();
					m_corner.m_radius = (short)radius;
					m_corner.m_style = style;
					m_flags |= BrushFlags.Rounded;
					// update base register
					SetDelegates();
					return;
				}
			}
			else if (m_corner != null)
			{
				m_flags &= ~ BrushFlags.Rounded;
				m_corner.Free();
				m_corner = null;
				// update base register
				SetDelegates();
			}
		}

		/// <summary>
		/// Inset from the element edge to where the inner arc meets the 45-degree diagonal, plus
		/// the border. Example: radius 10, border 2: d is 8, 64/2 is 32 in integer division, sqrt
		/// gives 5.66, rounded to 6, so the result is 2 + (8 - 6) = 4. A radius not larger than the
		/// border gives 0.
		/// </summary>
		internal static int CornerRoundOffset(int radius, int border)
		{
			int d = radius - border;
			return (d > 0) ? border + (d - (int)(Math.Sqrt(d * d / 2) + 0.5)) : 0;
		}

		/// <summary>
		/// Same calculation using this brush's own corner radius and border thickness. It returns 0
		/// without a corner and ignores the corner style.
		/// </summary>
		internal int CornerRoundOffset()
		{
			if (m_corner == null)
				return 0;

			int d = m_corner.m_radius - m_borderThickness;
			return (d > 0) ? m_borderThickness + (d - (int)(Math.Sqrt(d * d / 2) + 0.5)) : 0;
		}

		/// <summary>
		/// True when r comes within the corner inset of any edge of an element of the given size.
		/// Example: size 100x50, inset 4: r (10,10,20,20) gives false, and r (2,10,20,20) gives
		/// true. Every edge is tested along its whole length and the corner style is not consulted.
		/// </summary>
		internal bool RectContainRoundedCorners(Size elementRect, Rectangle r)
		{
			if (m_corner == null)
				return false;

			if (m_corner.m_radius > 0)
			{
				int d;
				if ((d = m_corner.m_radius - m_borderThickness) > 0)
				{
					// counting offset for circle and border rounding
					if ((d = m_borderThickness + (d - (int)(Math.Sqrt(d * d / 2) + 0.5))) > 0)
					{
						if (
							r.X < d ||
							r.Y < d ||
							r.Right > elementRect.Width - d ||
							r.Bottom > elementRect.Height - d)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Fill paints the background only, and Draw paints the background plus the border.
		/// SetDelegates replaces both public fields whenever it runs.
		/// </summary>
		public delegate void DrawDelegate(UIPaintEventArgs e, Rectangle r);
		public DrawDelegate Fill;
		public DrawDelegate Draw;
	}
}
