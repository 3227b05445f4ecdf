/*
 * A drawing control that records freehand strokes as lists of points with a color and width, draws
 * each segment live as the pointer moves, and repaints everything from the stored strokes.
 * Finished strokes go onto an undo list and undone ones onto a redo list; a new stroke clears the
 * redo list. A background image loaded from a file or an Image is kept in InkBoxImage, either as a
 * GDI DIB section or as a managed Image. Zoom and quarter-turn rotation transform the stored
 * points in place and rotate that image to match. The image size either follows the content area
 * or is fixed, with touch scrolling when it exceeds the control. Content can be saved to and
 * loaded from 1-bit BMP, a binary variant, SVG, or any GDI+ format on save.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Renvaren.UIElements.Internals;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	public partial class UIInkBox : UIScrollView
	{
		/// <summary>
		/// True only between a left press inside the content area and the following release; it
		/// gates move and up handling.
		/// </summary>
		private bool m_mouseDown;
		private Point m_lastPositon = new Point(0, 0);
		private System.Drawing.Color m_penColor = System.Drawing.Color.Black;
		private float m_penWidth;
		/// <summary>
		/// Tracks only whether a background image is loaded; IsEmpty also checks the stroke list.
		/// </summary>
		private bool m_isEmpty = true;
		/// <summary>
		/// Points of the stroke being drawn, in content coordinates. They are copied into a new
		/// path on release.
		/// </summary>
		private List<SVG.PointF> m_currentLine = new List<UIInkBox.SVG.PointF>();
		private List<SVG.SVGPathInfo> m_segments = new List<SVG.SVGPathInfo>();
		/// <summary>
		/// Strokes removed by Undo, with the most recent last. It is cleared whenever a new stroke
		/// is finished.
		/// </summary>
		private List<SVG.SVGPathInfo> m_redoSegments = new List<SVG.SVGPathInfo>();
		private bool m_imageSizeCustom = false;
		private Size m_imageSize;
		private ZoomPercent m_zoomLevel = ZoomPercent.Zoom100;
		private RotateAngle m_rotateLevel = RotateAngle.Angle0;
		private bool m_autoRotate;
		private InkBoxImage m_loadedImage = null;
		/// <summary>
		/// Scales the default pen with the display DPI relative to 96, so a screen at twice that
		/// DPI gets a pen twice as wide.
		/// </summary>
		private static float m_defaultPenWidth = GraphicsEx.CurrentDpi.Width / 96;

		public UIInkBox()
		{
			this.m_imageSize = DefaultSize;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.ClipContent;
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// A fixed image size is scaled along with the control so that it keeps its proportion
			// to the layout.
			if (this.ImageSizeCustom)
				this.ImageSize = new Size((int)(m_imageSize.Width * factor.Width), (int)(m_imageSize.Height * factor.Height));
			base.ScaleElement(factor, specified);
		}

		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(200, 80);
			}
		}

		[XmlAttribute]
		public Size ImageSize
		{
			get
			{
				// When the size is not fixed, the image always matches the content area and the
				// stored size is ignored here.
				if (!ImageSizeCustom)
				{
					return ContentSize;
				}
				return m_imageSize;
			}
			set
			{
				if (m_imageSize != value)
				{
					m_imageSize = value;
					OnImageSizeChanged();
				}
			}
		}

		/// <summary>
		/// Makes the designer serialize ImageSize only when it is fixed, because otherwise it is
		/// derived.
		/// </summary>
		protected virtual bool ShouldSerializeImageSize()
		{
			return ImageSizeCustom;
		}

		public virtual void ResetImageSize()
		{
			if (ImageSizeCustom)
			{
				ImageSize = ContentSize;
			}
		}

		[XmlAttribute]
		public bool ImageSizeCustom
		{
			get
			{
				return m_imageSizeCustom;
			}
			set
			{
				if (m_imageSizeCustom != value)
				{
					m_imageSizeCustom = value;
					OnImageSizeChanged();
				}
			}
		}

		[XmlAttribute]
		public Color PenColor
		{
			get
			{
				return m_penColor;
			}
			set
			{
				if (m_penColor != value)
				{
					// An empty color becomes black. Every stored stroke is then recolored, so the
					// ink always shows a single color.
					if (value.IsEmpty)
						value = Color.Black;
					if (m_segments != null)
						m_segments.ForEach(delegate(SVG.SVGPathInfo pi) { pi.Color = value; });

					m_penColor = value;
					Invalidate();
				}
			}
		}

		[XmlAttribute]
		public float PenWidth
		{
			get
			{
				return m_penWidth;
			}
			set
			{
				if (m_penWidth != value)
				{
					// Only new strokes and live drawing use the new width; stored strokes keep
					// their own widths when repainted.
					m_penWidth = value;
					Refresh();
				}
			}
		}

		private float EffectivePenWidth
		{
			get
			{
				// Zero or a negative width means no width was chosen, so the DPI-based default is
				// used.
				if (m_penWidth <= 0.0F)
					return m_defaultPenWidth;
				else
					return m_penWidth;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				return this.m_isEmpty && m_segments.Count == 0;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bitmap Image
		{
			// Renders the background color, the loaded image and all strokes at offset zero into a
			// new bitmap of ImageSize. The caller owns the bitmap and must dispose it.
			get
			{
				Size size = this.ImageSize;
				Bitmap bmp = new Bitmap(size.Width, ImageSize.Height);
				using (Graphics gr = Graphics.FromImage(bmp))
				{
					Draw(gr, true, Point.Empty);
				}
				return bmp;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZoomPercent ZoomLevel
		{
			get
			{
				return this.m_zoomLevel;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RotateAngle RotateLevel
		{
			get
			{
				return m_rotateLevel;
			}
		}

		[XmlAttribute]
		public bool AutoRotate
		{
			get
			{
				return m_autoRotate;
			}
			set
			{
				m_autoRotate = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<SVG.SVGPathInfo> Segments
		{
			get
			{
				return m_segments;
			}
		}

		public override Rectangle ContentRectangle
		{
		    get
			{
                // With a fixed image size, the space of each active scroller is removed so that
                // drawing and hit tests stay clear of the scroll bars.
                Rectangle rect = base.ContentRectangle;

				if (ImageSizeCustom)
				{
					if (VerticalScroller != null && (TouchScrollDirection & ScrollDirection.Vertical) != 0)
						rect.Width -= VerticalScroller.Width;
					if (HorizontalScroller != null && (TouchScrollDirection & ScrollDirection.Horizontal) != 0)
						rect.Height -= HorizontalScroller.Height;
				}
				return rect;
			}
		}

		/// <summary>
		/// Disposes the loaded image and empties both stroke lists; refresh is false when a load
		/// follows immediately and repaints itself.
		/// </summary>
		private void Clear(bool refresh)
		{
			if (this.m_loadedImage != null)
				m_loadedImage.Dispose();
			m_loadedImage = null;
			this.m_isEmpty = true;
			m_segments.Clear();
			m_redoSegments.Clear();

			if (refresh)
			{
				Refresh();
			}
		}

		private void Draw(Graphics gr, bool drawBackground, Point offset)
		{
			Rectangle contentRect = this.ContentRectangle;
			Size imgSize = this.ImageSize;

			if (imgSize.Width < contentRect.Width)
				imgSize.Width = contentRect.Width;
			if (imgSize.Height < contentRect.Height)
				imgSize.Height = contentRect.Height;

			if (drawBackground)
				gr.Clear(this.BackColor);

			if (m_loadedImage != null)
			{
				// The zoom scale is (enum index + 1) × 0.25, so Zoom25 gives 0.25, Zoom100 gives
				// 1.0 and Zoom200 gives 2.0.
				float zoom = ((int)m_zoomLevel + 1) * 0.25F;
				int width, height;
				width = (int)(m_loadedImage.Size.Width * zoom);
				height = (int)(m_loadedImage.Size.Height * zoom);

				// A monochrome image takes the control's background and pen colors, and pixels in
				// the background color are drawn as transparent.
				m_loadedImage.SetPalette(this.BackColor, this.PenColor);
				m_loadedImage.Draw(gr, offset.X, offset.Y, width, height, this.BackColor);
			}

			DrawLines(gr, null, offset);
		}

		/// <summary>
		/// Draws one live segment straight onto the screen, without invalidating. Content
		/// coordinates are shifted to element coordinates, and also by the scroll position when the
		/// image size is fixed, so the segment lands where the stored stroke will be repainted.
		/// </summary>
		private void DrawLine(Point p1, Point p2)
		{
			using (UIGraphics gr = this.CreateGraphicsEx())
			{
				Point contentLocation = ContentLocation;
				if (ImageSizeCustom)
				{
					Point scrollPosition = ScrollPosition;
					contentLocation.Offset(-scrollPosition.X, -ScrollPosition.Y);
				}
				Point first = new Point(p1.X + contentLocation.X, p1.Y + contentLocation.Y);
				Point second = new Point(p2.X + contentLocation.X, p2.Y + contentLocation.Y);

				DrawLine(gr.Graphics, first.X, first.Y, second.X, second.Y);
			}
		}

		private void DrawLine(Graphics gr, int x1, int y1, int x2, int y2)
		{
			using (Pen pen = CreatePen(null, EffectivePenWidth))
			{
				Rectangle contentRect;
                // When NativeMethods.UnderCE is true, the clip rectangle is converted to container
                // coordinates with ElementToContainer.
                if (NativeMethods.UnderCE)
                    contentRect = ElementToContainer(ContentRectangle);
                else
                    contentRect = ContentRectangle;
                using (Region reg = new Region(contentRect))
				{
					// Clipping keeps a live segment from being drawn over the border or the
					// scrollers; the clip is reset so later painting on the same Graphics is not
					// affected.
					gr.Clip = reg;
					gr.DrawLine(pen, x1, y1, x2, y2);
					gr.ResetClip();
				}
			}
		}

        /// <summary>
        /// forceColor replaces each stroke's own color, which the monochrome export uses. Each
        /// stroke keeps its own width, and coordinates are truncated to whole pixels before the
        /// offset is added.
        /// </summary>
        private void DrawLines(Graphics dest, Color? forceColor, Point offset)
		{
			using (Pen pen = this.CreatePen(forceColor, this.EffectivePenWidth))
			{
				for (int i = 0; i < m_segments.Count; i++)
				{
					IList<SVG.PointF> pathData = m_segments[i].PathData;
					if (pathData.Count > 0)
					{
                        if (forceColor == null)
							pen.Color = m_segments[i].Color;
						
						pen.Width = m_segments[i].Width;
						Point[] line = new Point[pathData.Count];
						for (int j = 0; j < line.Length; j++)
						{
							line[j] = new Point((int)pathData[j].X + offset.X, (int)pathData[j].Y + offset.Y);
						}
						dest.DrawLines(pen, line);
					}
				}
			}
		}

        /// <summary>
        /// The caller owns the returned pen and must dispose it.
        /// </summary>
        private Pen CreatePen(Color? forceColor, float width)
		{
			Pen pen = new Pen(forceColor ?? PenColor, width);
			try
			{
			    return pen;
			}
			catch
			{
			    if (pen != null)
				    pen.Dispose();
			    
                throw;
			}
		}

		private delegate SVG.PointF PointOpFunction(SVG.PointF p);

		/// <summary>
		/// Rewrites every stored point in place. Zoom and rotation rely on this to change the
		/// strokes themselves rather than how they are drawn.
		/// </summary>
		private void ApplyPointOperation(PointOpFunction pointOp)
		{
			foreach (SVG.SVGPathInfo sp in m_segments)
			{
				for (int i = 0; i < sp.PathData.Count;i++)
				{
					sp.PathData[i] = pointOp(sp.PathData[i]);
				}
			}
		}

		private void Zoom(ZoomPercent zoom, bool refresh)
		{
			float oldPercent = ((int)m_zoomLevel + 1) * 0.25F;
			float newPercent = ((int)zoom + 1) * 0.25F;
			m_zoomLevel = zoom;
			// Works with the ratio between the old and the new scale. For example, going from
			// Zoom100 (1.0) to Zoom50 (0.5) gives 0.5, so the points, the stroke widths and the
			// stored image size are all halved.
			float zoomPercentChange = newPercent / oldPercent;
			
			ScaleStrokes(zoomPercentChange);
			ImageSize = new Size((int)(m_imageSize.Width * zoomPercentChange), (int)(m_imageSize.Height * zoomPercentChange));

			if (refresh)
				Refresh();
		}

		private void RotateCW(int height)
		{
			// The level moves one quarter-turn clockwise, modulo 4. A negative value would be
			// folded into 0..3 first, for example -1 to 3 and -2 to 2.
			int rt = (int)m_rotateLevel + 1;
			if (rt < 0)
				rt = 3 - (Math.Abs(rt + 1) % 4);
			m_rotateLevel = (RotateAngle)(rt % 4);
			// A point (x, y) maps to (height - y, x). With height 80, (10, 5) becomes (75, 10).
			ApplyPointOperation(delegate(SVG.PointF p) { return new SVG.PointF(height - p.Y, p.X); });
		}

		private void RotateCCW(int width)
		{
			// Going below 0 wraps: from 0, the value -1 becomes 3.
			int rt = (int)m_rotateLevel - 1;
			if (rt < 0)
				rt = 3 - (Math.Abs(rt + 1) % 4);
			m_rotateLevel = (RotateAngle)(rt % 4);
			// A point (x, y) maps to (y, width - x). With width 200, (10, 5) becomes (5, 190).
			ApplyPointOperation(delegate(SVG.PointF p) { return new SVG.PointF(p.Y, width - p.X); });
		}

		/// <summary>
		/// Only when AutoRotate is set: if the image and the content area differ in orientation,
		/// the strokes and the loaded image are turned a quarter and the width and height are
		/// swapped. Both flags are true when the width is less than the height.
		/// </summary>
		private void HandleAutoResizeAndScale()
		{
			SizeF newSize = new SizeF(m_imageSize.Width, m_imageSize.Height);
			if (AutoRotate)
			{
				Size CS = this.ContentSize;
				bool imageWiderThanOrEqualHigh = m_imageSize.Width < m_imageSize.Height;
				bool controlWiderThanOrEqualHigh = CS.Width < CS.Height;

				if (imageWiderThanOrEqualHigh != controlWiderThanOrEqualHigh)
				{
					newSize.Width = m_imageSize.Height;
					newSize.Height = m_imageSize.Width;
				}

				// Taller-than-wide content in a wider control is turned counterclockwise, and the
				// opposite case is turned clockwise.
				if (imageWiderThanOrEqualHigh && !controlWiderThanOrEqualHigh)
				{
					RotateCCW(m_imageSize.Width);
					if (m_loadedImage != null)
						m_loadedImage.RotateFlip(RotateAngle.Angle270);
				}
				else if (!imageWiderThanOrEqualHigh && controlWiderThanOrEqualHigh)
				{
					RotateCW(ImageSizeCustom ? (int)newSize.Width : CS.Width);
					if (m_loadedImage != null)
						m_loadedImage.RotateFlip(RotateAngle.Angle90);
				}

				// A fixed size takes the swapped dimensions. Otherwise the stored size is reset to
				// the content area.
				m_imageSize.Width = ImageSizeCustom ? (int)newSize.Width : CS.Width;
				m_imageSize.Height = ImageSizeCustom ? (int)newSize.Height : CS.Height;
			}
		}

		private void UpdateDocumentSize()
		{
			// With no fixed size nothing scrolls, because the image always fits the content area.
			TouchScrollDirection = ScrollDirection.None;
			if (ImageSizeCustom)
			{
				ScrollDirection dir = ScrollDirection.None;
				Size contentSize = ContentSize;
				Size imageSize = this.ImageSize;
				if (imageSize.Width > contentSize.Width)
					dir |= ScrollDirection.Horizontal;
				if (imageSize.Height > contentSize.Height)
					dir |= ScrollDirection.Vertical;
				TouchScrollDirection = dir;
				// Scrolling by copying pixels is turned off when the control scrolls and also
				// shows Text.
				DisableScrollDC = (TouchScrollDirection != ScrollDirection.None) && !(String.IsNullOrEmpty((this.Text)));
			}
			SetDocument(ImageSize);
		}

		private void SetContentSize(Size size)
		{
			// The content area, not the outer control, ends up with the requested size.
			AddBorderAndPadding(ref size);
			Size = size;
		}

		public void Clear()
		{
			Clear(true);
			OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByClear));
		}

		public bool CanUndo()
		{
			return m_segments.Count > 0;
		}

		public bool CanRedo()
		{
			return m_redoSegments.Count > 0;
		}

		public void Undo()
		{
			if (CanUndo())
			{
				// The last finished stroke moves to the redo list, so Undo and Redo work in stack
				// order.
				SVG.SVGPathInfo sp = m_segments[(m_segments.Count - 1)];
				m_redoSegments.Add(sp);
				m_segments.RemoveAt(m_segments.Count - 1);
				Refresh();
				OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByUndo));
			}
		}

		public void Redo()
		{
			if (CanRedo())
			{
				SVG.SVGPathInfo sp = m_redoSegments[(m_redoSegments.Count - 1)];
				m_segments.Add(sp);
				m_redoSegments.RemoveAt(m_redoSegments.Count - 1);
				Refresh();
				OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByRedo));
			}
		}

		public void Zoom(ZoomPercent zoom)
		{
			Zoom(zoom, true);
		}

		public void Rotate(RotateAngle angle)
		{
			// Difference between the target and current levels. The strokes are then turned
			// counterclockwise one step at a time until the level matches. For example, going from
			// Angle0 to Angle90 takes three counterclockwise steps (0, 3, 2, 1), which equals one
			// clockwise turn.
			int rotations = ((int)angle - (int)m_rotateLevel);
			while (m_rotateLevel != angle)
			{
				int imageRotateLevel = (int)m_rotateLevel;
				
				if (imageRotateLevel < 0)
					imageRotateLevel = 3 - (Math.Abs(imageRotateLevel + 1) % 4);
				
				// The dimension passed for each step is chosen by the parity of the current level,
				// because the stored size is not swapped during the loop.
				int width = imageRotateLevel % 2 == 1 ? m_imageSize.Width : m_imageSize.Height;

				RotateCCW(width);
			}
			
			if (m_loadedImage != null)
			{
				// A negative difference is folded into 0..3, so going from Angle270 to Angle90
				// gives -2, which becomes 2, a half turn.
				if (rotations < 0)
					rotations = 3 - (Math.Abs(rotations + 1) % 4);

				m_loadedImage.RotateFlip((RotateAngle)rotations);
			}
			m_rotateLevel = angle;
			Refresh();
		}

		/// <summary>
		/// Scales both the point coordinates and the stroke widths, so the ink keeps its look
		/// relative to its size.
		/// </summary>
		public void ScaleStrokes(float factor)
		{
			ApplyPointOperation(delegate(SVG.PointF p) { return new SVG.PointF(p.X * factor, p.Y * factor); });
			m_segments.ForEach(delegate(SVG.SVGPathInfo pi) { pi.Width *= factor;});
		}

		public void RotateCW()
		{
			int imageRotateLevel = (int)m_rotateLevel;

			if (imageRotateLevel < 0)
				imageRotateLevel = 3 - (Math.Abs(imageRotateLevel + 1) % 4);

			// The dimension passed is chosen by the parity of the current level, which tells
			// whether the stored size is currently swapped.
			int width = imageRotateLevel % 2 == 1 ? m_imageSize.Height : m_imageSize.Width;
			RotateCW(width);
			if (m_loadedImage != null)
				m_loadedImage.RotateFlip(RotateAngle.Angle90);
			Refresh();
		}
 
		public void RotateCCW()
		{
			int imageRotateLevel = (int)m_rotateLevel;

			if (imageRotateLevel < 0)
				imageRotateLevel = 3 - (Math.Abs(imageRotateLevel + 1) % 4);

			int width = imageRotateLevel % 2 == 1 ? m_imageSize.Width : m_imageSize.Height;
			RotateCCW(width);
			if (m_loadedImage != null)
				m_loadedImage.RotateFlip(RotateAngle.Angle270);
			Refresh();
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// Text is drawn first, so the image and the ink paint over it.
			DrawString(e.Graphics, Text, rect);
			
			Point imageLocation = rect.Location;
			if (ImageSizeCustom)
			{
				if (VerticalScroller != null && (TouchScrollDirection & ScrollDirection.Vertical) != 0)
					imageLocation.Y -= ScrollPosition.Y;
				if (HorizontalScroller != null && (TouchScrollDirection & ScrollDirection.Horizontal) != 0)
					imageLocation.X -= ScrollPosition.X;
			}
			Draw(e.Graphics, false, imageLocation);
			base.OnPaint(e, rect);
		}

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Drawing needs focus. If focus cannot be taken, the press is ignored.
			if (!Focused && !Focus())
				return;
			if (e.Button == UIMouseButtons.Left)
			{
				// Only presses inside the content area start a stroke. Touch capture keeps move
				// and release events coming even if the pointer leaves the control.
				if (ContentRectangle.Contains(e.Location))
				{
					e.TouchCapture = true;
					m_mouseDown = true;
					m_lastPositon.X = e.ContentLocation.X;
					m_lastPositon.Y = e.ContentLocation.Y;

					int X = e.ContentLocation.X;
					int Y = e.ContentLocation.Y;
					m_currentLine.Clear();
					m_currentLine.Add(new SVG.PointF(X, Y));
				}
			}
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Each move draws one segment at once and records the point, so the screen shows the
			// stroke before it is stored.
			if (!Focused || !m_mouseDown || e.Button != UIMouseButtons.Left)
				return;

			int X = e.ContentLocation.X;
			int Y = e.ContentLocation.Y;

			DrawLine(m_lastPositon, new Point(X, Y));
			m_lastPositon.X = X;
			m_lastPositon.Y = Y;
			m_currentLine.Add(new SVG.PointF(X, Y));
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (Focused && m_mouseDown && e.Button == UIMouseButtons.Left)
			{
				int X = e.ContentLocation.X;
				int Y = e.ContentLocation.Y;

				// The release point is added only if it differs from the last recorded point,
				// which avoids a duplicate final point.
				if (m_lastPositon.X != X || m_lastPositon.Y != Y)
				{
					DrawLine(m_lastPositon, new Point(X, Y));
					m_currentLine.Add(new SVG.PointF(X, Y));
				}

				// A stroke needs at least two points, so a press and release without movement
				// stores nothing and leaves the redo list intact.
				if (m_currentLine != null && m_currentLine.Count > 1)
				{
					SVG.SVGPathInfo curPath = new SVG.SVGPathInfo();
					curPath.Width = this.EffectivePenWidth;
					curPath.Color = PenColor;
					// The points are copied, so clearing m_currentLine on the next press does not
					// change the stored stroke.
					curPath.PathData = new List<UIInkBox.SVG.PointF>(m_currentLine);
					m_segments.Add(curPath);
					m_redoSegments.Clear();

					OnContentsChanged(new UIInkBoxContentsChangedEventArgs(UIInkBoxContentsChangedType.ByMouse));
					Invalidate();
				}
			}
			// Reset on every release, including presses that never started a stroke.
			m_mouseDown = false;
		}
	
		protected internal override void OnLayoutUpdated()
		{
			UpdateDocumentSize();
			base.OnLayoutUpdated();
		}
		
		protected override void OnResize(Size newCtrlSize)
		{
			// Auto-rotation runs before the stored size follows the new content area, because it
			// compares the old image orientation with the new control shape.
			HandleAutoResizeAndScale();
			if (!ImageSizeCustom)
				m_imageSize = ContentSize;
			UpdateDocumentSize();
			base.OnResize(newCtrlSize);
		}

		protected override Rectangle GetGestureRectangle(GestureDirection gesture)
		{
			// Gestures use the full content area, including space taken by the scrollers.
			return base.ContentRectangle;
		}

		public event UIInkBoxContentsChangedEventHandler ContentsChanged;

		protected virtual void OnContentsChanged(UIInkBoxContentsChangedEventArgs e)
		{
			if (ContentsChanged != null)
				ContentsChanged(this, e);
		}

		private void OnImageSizeChanged()
		{
			UpdateDocumentSize();
			Invalidate();
		}

		public enum BitmapType
		{
			/// <summary>
			/// Monochrome bit-per-pixel Windows bitmap. BLACK is background, WHITE is foreground.
			/// </summary>
			Bmp1,
			/// <summary>
			/// Monochrome bit-per-pixel Windows bitmap. BLACK is background, WHITE is foreground. Colors swithed.
			/// </summary>
			Bmp1Inverted,
			/// <summary>
			/// Monochrome bit-per-pixel binary format. BLACK is background, WHITE is foreground.
			/// </summary>
			Binary,
			/// <summary>
			/// Monochrome bit-per-pixel binary format, stored top-down. BLACK is background, WHITE is foreground.
			/// </summary>
			BinaryStrict,
			/// <summary>
			/// Scalable Vector Graphic.
			/// </summary>
			SVG
		}

		public void Save(string filename, BitmapType type)
		{
			// FileMode.Create replaces any existing file.
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, type, false);
			}
		}

		public void Save(string filename, BitmapType type, bool withBorder)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, type, withBorder);
			}
		}

		public void Save(Stream stream, BitmapType type)
		{
			Save(stream, type, false);
		}

		public void Save(Stream stream, BitmapType type, bool withBorder)
		{
			switch (type)
			{
				case BitmapType.SVG:
					SaveSVG(stream, withBorder);
					break;
				default:
					SaveBmp(stream, withBorder, type);
					break;
			}
		}

		public void Save(string filename, System.Drawing.Imaging.ImageFormat imageFormat, bool withBorder)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Create))
			{
				Save(stream, imageFormat, withBorder);
			}
		}

		public void Save(Stream stream, System.Drawing.Imaging.ImageFormat imageFormat, bool withBorder)
		{
			// Renders through the Image property, so the saved picture shows the background color,
			// the loaded image and all strokes.
			using (Image img = this.Image)
			{
				if (withBorder)
				{
					using (Graphics gr = Graphics.FromImage(img))
					{
						using (Pen pen = this.CreatePen(PenColor, EffectivePenWidth))
						{
							int offset = 0;
							// On Windows CE an even pen width moves the top and left edges by one
							// pixel.
							if (Environment.OSVersion.Platform == PlatformID.WinCE)
								offset = (this.EffectivePenWidth % 2 == 0) ? 1 : 0;
							gr.DrawLine(pen, 0, offset, img.Width - 1, 0);
							gr.DrawLine(pen, img.Width - 1, offset, img.Width - 1, img.Height - 1);
							gr.DrawLine(pen, img.Width - 1, img.Height - 1, 0, img.Height - 1);
							gr.DrawLine(pen, offset, img.Height - 1, 0, 0);
						}
					}
				}
				img.Save(stream, imageFormat);
			}
		}

		private void SaveSVG(Stream stream, bool withBorder)
		{
			SVG.PointF viewport;
			viewport = new SVG.PointF(this.ImageSize.Width, this.ImageSize.Height);

			// The border is added as a temporary closed stroke so that the SVG writer outputs it
			// like any other stroke. It is removed after writing.
			if (withBorder)
			{
				List<SVG.PointF> borderpoints = new List<SVG.PointF>(5);
				borderpoints.Add(new SVG.PointF(0, 0));
				borderpoints.Add(new SVG.PointF(viewport.X, 0));
				borderpoints.Add(new SVG.PointF(viewport.X, viewport.Y));
				borderpoints.Add(new SVG.PointF(0, viewport.Y));
				borderpoints.Add(new SVG.PointF(0, 0));

				SVG.SVGPathInfo curPath = new SVG.SVGPathInfo();
				curPath.Width = this.EffectivePenWidth;
				curPath.Color = PenColor;
				curPath.PathData = new List<UIInkBox.SVG.PointF>(borderpoints);
				m_segments.Add(curPath);
			}
			UIInkBox.SVG.Parser.Save(stream, m_segments, viewport);

			if (withBorder && m_segments.Count > 0)
				m_segments.RemoveAt(m_segments.Count - 1);
		}

		private void SaveBmp(Stream stream, bool withBorder, BitmapType type)
		{
			byte[] bits = null;

			bool invert = type == BitmapType.Bmp1Inverted;
			BinaryWriter writer = new BinaryWriter(stream);
			Size imageSize = this.ImageSize;
			// Each row takes one bit per pixel, rounded up to whole bytes and then to a multiple
			// of 4. Width 200 gives 25 bytes, padded to 28; with height 80 the image data is 2240
			// bytes.
			int stride = imageSize.Width;
			if (imageSize.Width % 8 == 0)
				stride = imageSize.Width / 8;
			else
				stride = imageSize.Width / 8 + 1;
			if (stride % 4 != 0)
				stride += 4 - (stride % 4);

			BMPHEADER bmpHeader = new BMPHEADER();
			bmpHeader.Init();
			// The file size is the header length plus the image data, for example 62 + 2240 =
			// 2302.
			bmpHeader.header.bfSize = bmpHeader.header.bfOffBits + (uint)(stride * imageSize.Height);
			bmpHeader.info.bmiHeader.biWidth = imageSize.Width;
			// A negative height stores the rows top-down for BinaryStrict; the other types keep
			// the bottom-up row order.
			bmpHeader.info.bmiHeader.biHeight = (type == BitmapType.BinaryStrict) ? -imageSize.Height : imageSize.Height;
			bmpHeader.info.bmiHeader.biSizeImage = (uint)(stride * imageSize.Height);
			bmpHeader.info.bmiColors[0] = new NativeMethods.RGBQUAD(Color.Black);
			bmpHeader.info.bmiColors[1] = new NativeMethods.RGBQUAD(Color.White);

			BINARYHEADER binaryHeader;
			using (InkBoxImage dib = new InkBoxImage(bmpHeader.info, invert))
			{
				// The picture is drawn on a black/white DIB with ink forced to one color. Only the
				// palette decides the final colors, so the bits are plain 0 (background) and 1
				// (ink), or the reverse when inverted.
				Color backColor = invert ? Color.White : Color.Black;
				Color FrontColor = invert ? Color.Black : Color.White;

				using (Graphics gr = dib.CreateGraphics())
				{
					gr.Clear(backColor);

					if (m_loadedImage != null)
					{
						float zoom = ((int)m_zoomLevel + 1) * 0.25F;
						int width, height;
						width = (int)(m_loadedImage.Size.Width * zoom);
						height = (int)(m_loadedImage.Size.Height * zoom);

						m_loadedImage.SetPalette(backColor, FrontColor);
						m_loadedImage.Draw(gr, 0, 0, width, height, backColor);

						// A color image rendered into the monochrome DIB has its bits flipped
						// unless the control's background is dark.
						if (!m_loadedImage.IsMonochrome)
							dib.Invert(this.BackColor);
					}

					DrawLines(gr, FrontColor, Point.Empty);

					if (withBorder)
					{
						using (Pen pen = this.CreatePen(FrontColor, this.EffectivePenWidth))
						{
							int offset = 0;
							if (Environment.OSVersion.Platform == PlatformID.WinCE)
								offset = (this.EffectivePenWidth % 2 == 0) ? 1 : 0;
							gr.DrawLine(pen, 0, offset, imageSize.Width - 1, 0);
							gr.DrawLine(pen, imageSize.Width - 1, offset, imageSize.Width - 1, imageSize.Height - 1);
							gr.DrawLine(pen, imageSize.Width - 1, imageSize.Height - 1, 0, imageSize.Height - 1);
							gr.DrawLine(pen, offset, imageSize.Height - 1, 0, 0);
						}
					}
				}

				bits = dib.GetBits(0, (int)bmpHeader.info.bmiHeader.biSizeImage);
			}

			// After rendering, the palette is swapped for the control's real colors, so the file
			// shows BackColor and PenColor while the bits stay 0/1.
			bmpHeader.info.bmiColors[0] = invert ? new NativeMethods.RGBQUAD(PenColor) : new NativeMethods.RGBQUAD(BackColor);
			bmpHeader.info.bmiColors[1] = invert ? new NativeMethods.RGBQUAD(BackColor) : new NativeMethods.RGBQUAD(PenColor);

			switch (type)
			{
				case BitmapType.Bmp1:
				case BitmapType.Bmp1Inverted:
				default:
					bmpHeader.Write(writer);
					break;
				case BitmapType.Binary:
				// Binary formats write their own small header with the size and both colors
				// instead of the BMP headers, followed by the same padded rows.
				case BitmapType.BinaryStrict:
					binaryHeader = new BINARYHEADER();
					binaryHeader.Init();
					binaryHeader.iWidth = imageSize.Width;
					binaryHeader.iHeight = imageSize.Height;
					binaryHeader.cBackground = new NativeMethods.RGBQUAD(this.BackColor);
					binaryHeader.cForeground = new NativeMethods.RGBQUAD(this.PenColor);
					binaryHeader.Write(writer);
					break;
			}
			if (bits != null)
				writer.Write(bits);
			writer.Flush();
		}

		private struct BITMAPFILEHEADER
		{
			public ushort bfType;
			public uint bfSize;
			public ushort bfReserved1;
			public ushort bfReserved2;
			public uint bfOffBits;
			public void Init()
			{
				this.bfType = 0x4D42; // "BM"
				this.bfSize = 0;
				this.bfReserved1 = 0;
				this.bfReserved2 = 0;
				// 14-byte file header plus 40-byte info header plus the two 4-byte palette entries
				// that BITMAPINFO.Write outputs.
				this.bfOffBits = 62; 
			}

			public void Write(BinaryWriter stream)
			{
				stream.Write(this.bfType);
				stream.Write(this.bfSize);
				stream.Write(this.bfReserved1);
				stream.Write(this.bfReserved2);
				stream.Write(this.bfOffBits);
			}

			/// <summary>
			/// Returns the number of bytes consumed (14), so BMPHEADER.Read can work out how many
			/// bytes to skip before the pixel data.
			/// </summary>
			public int Read(BinaryReader stream)
			{
				this.bfType = stream.ReadUInt16();
				if (this.bfType != 0x4D42) // "BM"
				{
					throw new System.NotSupportedException("Passed image format not supported!");
				}
				this.bfSize = stream.ReadUInt32();
				this.bfReserved1 = stream.ReadUInt16();
				this.bfReserved2 = stream.ReadUInt16();
				this.bfOffBits = stream.ReadUInt32();
				return 14;
			}
		}

		/// <summary>
		/// Fields are written and read in declaration order, matching the 40-byte on-disk layout.
		/// </summary>
		private struct BITMAPINFOHEADER
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public ushort biPlanes;
			public ushort biBitCount;
			public uint biCompression;
			public uint biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public uint biClrUsed;
			public uint biClrImportant;
			public void Init()
			{
				this.biSize = 40;
				this.biWidth = 0;
				this.biHeight = 0;
				this.biPlanes = 1;
				this.biBitCount = 1;
				this.biCompression = 0; // BI_RGB;
				this.biSizeImage = 0;
				this.biXPelsPerMeter = 3780;
				this.biYPelsPerMeter = 3780;
				this.biClrUsed = 2;
				this.biClrImportant = 0;

			}
			public void Write(BinaryWriter stream)
			{
				stream.Write(this.biSize);
				stream.Write(this.biWidth);
				stream.Write(this.biHeight);
				stream.Write(this.biPlanes);
				stream.Write(this.biBitCount);
				stream.Write(this.biCompression);
				stream.Write(this.biSizeImage);
				stream.Write(this.biXPelsPerMeter);
				stream.Write(this.biYPelsPerMeter);
				stream.Write(this.biClrUsed);
				stream.Write(this.biClrImportant);
			}

			public int Read(BinaryReader stream)
			{
				this.biSize = stream.ReadInt32();
				this.biWidth = stream.ReadInt32();
				this.biHeight = stream.ReadInt32();
				this.biPlanes = stream.ReadUInt16();
				this.biBitCount = stream.ReadUInt16();
				this.biCompression = stream.ReadUInt32();
				this.biSizeImage = stream.ReadUInt32();
				this.biXPelsPerMeter = stream.ReadInt32();
				this.biYPelsPerMeter = stream.ReadInt32();
				this.biClrUsed = stream.ReadUInt32();
				this.biClrImportant = stream.ReadUInt32();
                return 40;
            }
		}

		private struct BITMAPINFO
		{
			public BITMAPINFOHEADER bmiHeader;
			/// <summary>
			/// Holds 256 entries so that the marshaled structure has room for a full color table
			/// when passed to CreateDIBSection; Write outputs only the first two.
			/// </summary>
			[MarshalAs (UnmanagedType.ByValArray, SizeConst=256)]
			public NativeMethods.RGBQUAD[] bmiColors;
			public void Init()
			{
				this.bmiHeader.Init();
				this.bmiColors = new NativeMethods.RGBQUAD[256];
				this.bmiColors[0] = new NativeMethods.RGBQUAD(255, 255, 255);
				this.bmiColors[1] = new NativeMethods.RGBQUAD( 0,   0,   0);
			}

			public void Write(BinaryWriter stream)
			{
				this.bmiHeader.Write(stream);
				this.bmiColors[0].Write(stream);
				this.bmiColors[1].Write(stream);
			}

			public int Read(BinaryReader stream)
			{
				int lenRead = bmiHeader.Read(stream);
				int noOfEntries = 0;
                // Palette size on disk: for up to 8 bits per pixel, biClrUsed, or 2^bits when that
                // is zero; for bit-field compression, 3 or 4 masks. At most 256 entries are read
                // into the array.
                if (bmiHeader.biBitCount <= 8)
                {
                    noOfEntries = (int)bmiHeader.biClrUsed;
				    if (noOfEntries == 0)
					    noOfEntries = 1 << bmiHeader.biBitCount;
                }
                else if (bmiHeader.biCompression == 3)  // BI_BITFIELDS compression
                {
                        noOfEntries = 3;
                }
                else if (bmiHeader.biCompression == 6)  // BI_ALPHABITFIELDS compression
                {
                        noOfEntries = 4;
                }

				if (noOfEntries > 0)
				{
					for (int i = 0; i < noOfEntries && i < bmiColors.Length; i++)
					{
                        lenRead = lenRead + bmiColors[i].Read(stream);

					}
				}
				return lenRead;
			}
		}

		private struct BMPHEADER
		{
			public BITMAPFILEHEADER header;
			public BITMAPINFO info;
			public void Init()
			{
				this.header.Init();
				this.info.Init();
			}

			public void Write(BinaryWriter stream)
			{
				this.header.Write(stream);
				this.info.Write(stream);
			}

			public void Read(BinaryReader stream)
			{
				//the number of read bytes is needed to skip exactly to the bits
				int lenRead = header.Read(stream);
				lenRead = lenRead + info.Read(stream);
				
				// Skips any gap between the headers read so far and the pixel data. A file with 2
				// palette entries reads 62 bytes, so with bfOffBits 62 nothing is skipped.
				int offsetToBitmap = (int)(header.bfOffBits - lenRead);   //bfOffBits is the offset of the bits from start
                if (offsetToBitmap > 0)
                    stream.ReadBytes(offsetToBitmap);

            }
		}

		/// <summary>
		/// Header of the binary formats: width, height, then the background and foreground colors.
		/// </summary>
		private struct BINARYHEADER
		{
			public int iWidth;
			public int iHeight;
			public NativeMethods.RGBQUAD cBackground;
			public NativeMethods.RGBQUAD cForeground;
			public void Init()
			{
				this.iWidth = 0;
				this.iHeight = 0;
				this.cBackground = new NativeMethods.RGBQUAD(255, 255, 255);
				this.cForeground = new NativeMethods.RGBQUAD(0, 0, 0);
			}
			public void Write(BinaryWriter stream)
			{
				stream.Write(this.iWidth);
				stream.Write(this.iHeight);
				this.cBackground.Write(stream);
				this.cForeground.Write(stream);
			}
			public void Read(BinaryReader stream)
			{
				this.iWidth = stream.ReadInt32();
				this.iHeight = stream.ReadInt32();
				this.cBackground.Read(stream);
				this.cForeground.Read(stream);
			}
		}

		public void Load(Image image, bool setSize)
		{
			Clear(false);
			// The zoom returns to 100% before loading, so the loaded content is not scaled; the
			// strokes were just cleared and only the stored size is rescaled.
			Zoom(ZoomPercent.Zoom100, false);
			LoadImage(image, setSize);
			Refresh();
		}

		public void Load(string filename, BitmapType type, bool setSize)
		{
			using (FileStream stream = new FileStream(filename, FileMode.Open))
			{
				Load(stream, type, setSize);
			}
		}

		public void Load(Stream stream, BitmapType type)
		{
			Load(stream, type, false);
		}

		public void Load(Stream stream, BitmapType type, bool setSize)
		{
			Clear(false);
			Zoom(ZoomPercent.Zoom100, false);
			switch (type)
			{
				case BitmapType.SVG:
					LoadSVG(stream, setSize);
					break;
				default:
					LoadBmp(stream, setSize, type);
					break;
			}
			Refresh();
		}

		private void LoadSVG(Stream stream, bool setSize)
		{
			// Parsed paths are appended to m_segments, which Load cleared beforehand. The viewport
			// is null when the file gives no usable viewBox.
			SVG.PointF? viewport = UIInkBox.SVG.Parser.Load(stream, m_segments);
			if (setSize && viewport.HasValue)
			{
				Size size = new Size((int)viewport.Value.X, (int)viewport.Value.Y);
				// Without a fixed image size, the control itself is resized so that its content
				// area matches the drawing.
				if (!ImageSizeCustom)
					SetContentSize(size);
				else
					ImageSize = size;
			}
		}

		private void LoadBmp(Stream stream, bool setSize, BitmapType type)
		{
			BinaryReader reader = new BinaryReader(stream);
			bool invert = type == BitmapType.Bmp1Inverted;

			Color bg = this.BackColor;
			Color fg = this.PenColor;

			BMPHEADER bmpHeader = new BMPHEADER();
			bmpHeader.Init();

			byte[] bits = null;
			int width = 0, height = 0;
			switch (type)
			{
				case BitmapType.Bmp1:
				case BitmapType.Bmp1Inverted:
					bmpHeader.Read(reader);
					width = bmpHeader.info.bmiHeader.biWidth;
					// The height may be negative for top-down files, so its absolute value gives
					// the row count.
					height = Math.Abs(bmpHeader.info.bmiHeader.biHeight);
					// Some files leave the image size at zero, so it is computed from the padded
					// row width.
					if (bmpHeader.info.bmiHeader.biSizeImage == 0)
						bmpHeader.info.bmiHeader.biSizeImage = (uint)(InkBoxImage.GetStride(width, bmpHeader.info.bmiHeader.biBitCount) * height);
					bits = reader.ReadBytes((int)bmpHeader.info.bmiHeader.biSizeImage);
					// A file with at least two palette entries supplies the colors; inverted
					// loading swaps which entry is background and which is ink.
					if (bmpHeader.info.bmiHeader.biClrUsed >= 2)
					{
						bg = invert ? bmpHeader.info.bmiColors[1].ToColor() : bmpHeader.info.bmiColors[0].ToColor();
						fg = invert ? bmpHeader.info.bmiColors[0].ToColor() : bmpHeader.info.bmiColors[1].ToColor();
					}
					break;
				case BitmapType.Binary:
				case BitmapType.BinaryStrict:
					BINARYHEADER binaryHeader = new BINARYHEADER();
					binaryHeader.Read(reader);
					int stride = binaryHeader.iWidth;
					width = binaryHeader.iWidth;
					height = binaryHeader.iHeight;
					if (stride % 8 == 0)
						stride /= 8;
					else
						stride = stride / 8 + 1;
					if (stride % 4 != 0)
						stride += 4-(stride % 4);

					bmpHeader.header.bfSize = bmpHeader.header.bfOffBits + (uint)(stride * height);
					bmpHeader.info.bmiHeader.biWidth = width;
					bmpHeader.info.bmiHeader.biHeight = (type == BitmapType.BinaryStrict) ? -height : height;
					bmpHeader.info.bmiHeader.biSizeImage = (uint)(stride * height);
					bmpHeader.info.bmiColors[0] = new NativeMethods.RGBQUAD(Color.Black);
					bmpHeader.info.bmiColors[1] = new NativeMethods.RGBQUAD(Color.White);
					// Everything after the binary header is taken as pixel data; SetBits later
					// caps it at the image capacity.
					bits = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
					fg = binaryHeader.cForeground.ToColor();
					bg = binaryHeader.cBackground.ToColor();
					break;
				default:
					break;
			}
			m_loadedImage = new InkBoxImage(bmpHeader.info, invert);

			if (m_loadedImage != null)
			{
				// SetBits copies at most stride × height bytes into the DIB.
				m_loadedImage.SetBits(bits, 0, (int)bmpHeader.info.bmiHeader.biSizeImage);
				this.m_isEmpty = false;
			}

			Size size = new Size(width, height);
			
			if (setSize)
			{
				if (!ImageSizeCustom)
					SetContentSize(size);
				else
					ImageSize = size;
			}

			// Colors are applied last. The PenColor setter recolors stored strokes, and Load has
			// cleared them.
			this.BackColor = bg;
			this.PenColor = fg;
		}

		private void LoadImage(Image image, bool setSize)
		{
			// The Image is kept by reference, not copied, and is never disposed by InkBoxImage, so
			// the caller keeps ownership and must keep it alive while it is shown.
			m_loadedImage = new InkBoxImage(image);
			if (m_loadedImage != null)
			{
				m_isEmpty = false;
				Size size = m_loadedImage.Size;
				if (setSize)
				{
					if (!ImageSizeCustom)
						SetContentSize(size);
					else
						ImageSize = size;
				}
			}
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			// The ink box defaults to a white background.
			p.m_brush.BackColor = System.Drawing.Color.White;
			UIAppearance.SetForeColor(ref p.Disabled, style.DefaultColors.DisabledText);
			m_textAlignment = default(Alignment);
		}

		private partial class InkBoxImage : IDisposable
		{
			private IntPtr m_hDC = IntPtr.Zero;
			private IntPtr m_hBitmap = IntPtr.Zero;
			private IntPtr m_pBits = IntPtr.Zero;
			private Size m_size = Size.Empty;
			private Image m_image = null;
			private IntPtr m_hOldObj = IntPtr.Zero;
			private BITMAPINFO m_bmpInfo;

			private int m_bitCount;
			private int m_sizeImage;
			private bool m_inverted;

			public InkBoxImage(BITMAPINFO info, bool inverted)
			{
				this.m_inverted = inverted;
				Init(info);
			}

			public InkBoxImage(Image image)
			{
				this.m_image = image;
				m_size = image.Size;
			}

			private void Init(BITMAPINFO info)
			{
				m_bmpInfo = info;
				m_hDC = NativeMethods.CreateCompatibleDC(System.IntPtr.Zero);
				m_pBits = IntPtr.Zero;
				// The BITMAPINFO is copied to unmanaged memory only for the CreateDIBSection call
				// and freed right after.
				IntPtr pBits = Marshal.AllocHGlobal(Marshal.SizeOf(info));
				Marshal.StructureToPtr(info, pBits, false);
				this.m_hBitmap = NativeMethods.CreateDIBSection(m_hDC, pBits, 0, ref m_pBits, System.IntPtr.Zero, 0);
				// The DC's previous object is kept so that Dispose can select it back before
				// deleting the bitmap.
				this.m_hOldObj = NativeMethods.SelectObject(m_hDC, m_hBitmap);
				Marshal.FreeHGlobal(pBits);

				// The height keeps its sign, so a top-down bitmap stays recognizable; the Size
				// property reports absolute values.
				this.m_size = new Size(info.bmiHeader.biWidth, info.bmiHeader.biHeight);

				m_bitCount = info.bmiHeader.biBitCount;
				m_sizeImage = (int)info.bmiHeader.biSizeImage;

				SetPalette(info.bmiHeader.biBitCount, info.bmiColors);	
			}

			~InkBoxImage()
			{
				Dispose(false);
			}

			protected virtual void Dispose(bool disposing)
			{
				if (m_hDC != IntPtr.Zero)
				{
					// The original object is selected back first, because a bitmap still selected
					// into a DC is not deleted by DeleteObject.
					NativeMethods.SelectObject(m_hDC, m_hOldObj);
					if (m_hBitmap != IntPtr.Zero)
						NativeMethods.DeleteObject(m_hBitmap);
					NativeMethods.DeleteDC(m_hDC);
				}
				// Every handle is zeroed, so the object can be filled again by Init, which
				// RotateFlip relies on.
				m_image = null;
				m_hDC = IntPtr.Zero;
				m_hBitmap = IntPtr.Zero;
				m_hOldObj = IntPtr.Zero;
				m_pBits = IntPtr.Zero;
				m_size = Size.Empty;
			}

			public void Dispose()
			{
				Dispose(true);
				System.GC.SuppressFinalize(this);
			}

			public Graphics CreateGraphics()
			{
				if (m_hDC != IntPtr.Zero)
				{
					return Graphics.FromHdc(m_hDC);
				}
				if (m_image != null)
				{
					return Graphics.FromImage(m_image);
				}
				return null;
			}

			public void Draw(Graphics gr, int x, int y, int width, int height, Color transparentColor)
			{
				if (gr != null)
				{
					if (m_hDC != IntPtr.Zero)
					{
						IntPtr hdc = gr.GetHdc();
						// The key is built in COLORREF order (blue high, red low).
						// TransparentImage stretches the source to width × height and skips pixels
						// of that color.
						uint colorKey = ((uint)transparentColor.B) << 16 | ((uint)transparentColor.G) << 8 | (uint)transparentColor.R;
						Size Size = this.Size;
						NativeMethods.TransparentImage(hdc, x, y, width, height, m_hDC, 0, 0, Size.Width, Size.Height, colorKey);
						gr.ReleaseHdc(hdc);
					}
					else if (m_image != null)
					{
						System.Drawing.Imaging.ImageAttributes transparency = new System.Drawing.Imaging.ImageAttributes();
						transparency.SetColorKey(transparentColor, transparentColor);
						gr.DrawImage(m_image, new Rectangle(x, y, width, height),
							0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, transparency);
					}
				}
			}

			public void Invert(Color backColor)
			{
				// Flips every byte only when the background is light, that is, when the average of
				// red, green and blue is 128 or more. White gives 255, so the bits are inverted.
				bool invert = ((backColor.R + backColor.G + backColor.B) / 3 < 128) ? true : false;
				if (!invert)
				{
					for (int i = 0; i < m_sizeImage; i++)
					{
						byte b = Marshal.ReadByte(m_pBits, i);
						Marshal.WriteByte(m_pBits, i, (byte)~b);
					}
				}
			}

			private void SetPalette(ushort bitCount, NativeMethods.RGBQUAD[] palette)
			{
				if (m_hDC != IntPtr.Zero)
				{
					// Table entries: 2^bits, capped by the palette length, so 1 bit per pixel
					// gives 2 and 24 bits gives 256.
					NativeMethods.SetDIBColorTable(m_hDC, 0, (uint)System.Math.Min(System.Math.Pow(2, bitCount), palette.Length), palette);
				}
			}

			/// <summary>
			/// Only 1-bit images are recolored. Inverted images put the foreground in entry 0.
			/// </summary>
			public void SetPalette(Color backColor, Color foreColor)
			{
				if (m_bitCount == 1)
				{
					if (m_hDC != IntPtr.Zero)
					{
						NativeMethods.RGBQUAD[] palleteData = new NativeMethods.RGBQUAD[2];
						palleteData[0] = new NativeMethods.RGBQUAD(m_inverted ? foreColor : backColor);
						palleteData[1] = new NativeMethods.RGBQUAD(m_inverted ? backColor : foreColor);
						NativeMethods.SetDIBColorTable(m_hDC, 0, 2, palleteData);
					}
				}
			}

			public void SetBits(byte[] bits, int startIndex, int length)
			{
				if (m_pBits != IntPtr.Zero)
				{
					Size size = this.Size;
					// Capacity is the padded row width times the row count, so oversized input is
					// cut rather than written past the DIB.
					long capacity = (long)GetStride(size.Width, m_bitCount) * size.Height;
					if (length > capacity)
						length = (int)capacity;
					Marshal.Copy(bits, startIndex, m_pBits, length);
				}
			}

			public byte[] GetBits(int startIndex, int length)
			{
				byte[] bits = null;
				if (m_pBits != IntPtr.Zero)
				{
					bits = new byte[length];
					// startIndex is the position in the returned array, not in the DIB.
					Marshal.Copy(m_pBits, bits, startIndex, length);
				}
				return bits;
			}

			public void RotateFlip(RotateAngle angle)
			{
				if (angle == RotateAngle.Angle0) return;

				// A managed image is first turned into a 24-bit DIB, and its rotation then comes
				// back here through the DIB path.
				if (m_image != null)
				{
					RotateFlipImage(angle);
					return;
				}

				Size size = this.m_size;

				int width = Math.Abs(size.Width);
				int height = Math.Abs(size.Height);

				int stride = GetStride(width, this.m_bitCount);
				// A quarter turn swaps the dimensions, so the new row width comes from the old
				// height. For example, 200 × 80 at 1 bit per pixel: the old stride is 28 and the
				// new one 12, giving 12 × 200 = 2400 bytes.
				int newStride = GetStride((angle == RotateAngle.Angle0 || angle == RotateAngle.Angle180) ? width : height, this.m_bitCount);

				int newSize = newStride * ((angle == RotateAngle.Angle0 || angle == RotateAngle.Angle180) ? height : width);

				IntPtr bits = this.m_pBits;

				byte[] newBits = new byte[newSize];

				if (newBits == null)
					return;

				if (angle == RotateAngle.Angle180)
				{
					switch (this.m_bitCount)
					{
						case 1:
						case 2:
						case 4:
						case 8:
							RotateFlip1To8Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount); 
							break;
						case 16:
						case 24:
						case 32:
							RotateFlip16To32Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount);
							break;
						default:
							break;
					}
				}
				else
				{
					if (angle == RotateAngle.Angle90)
					{
						switch (this.m_bitCount)
						{
							case 1:
							case 2:
							case 4:
							case 8:
								RotateCW1To8Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount);
								break;
							case 16:
							case 24:
							case 32:
								RotateCW16To32Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount);
								break;
							default:
								break;
						}
					}
					else
					{
						switch (this.m_bitCount)
						{
							case 1:
							case 2:
							case 4:
							case 8:
								RotateCCW1To8Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount);
								break;
							case 16:
							case 24:
							case 32:
								RotateCCW16To32Bit(bits, newBits, width, height, stride, newStride, this.m_bitCount);
								break;
							default:
								break;
						}
					}

					// Quarter turns need a DIB with swapped dimensions. The old one is released
					// and a new one is created, keeping the sign of the height so that the row
					// order stays the same.
					Dispose();
					BITMAPINFO info = m_bmpInfo;
					info.bmiHeader.biWidth = height;
					info.bmiHeader.biHeight = size.Height < 0 ? -width : width;
					info.bmiHeader.biSizeImage = (uint)newSize;
					Init(info);
				}
				// A half turn keeps the existing DIB and only overwrites its bits.
				SetBits(newBits, 0, newSize);
			}

			public void RotateFlipImage(RotateAngle angle)
			{
				if (angle == RotateAngle.Angle0) return;

				if (m_image == null)
					return;

				Image image = m_image;
				// Releases the reference to the Image, without disposing it, and then draws it
				// into a new 24-bit DIB of the same size, so RotateFlip can rotate raw bits.
				Dispose();

				BITMAPINFO info = new BITMAPINFO();
				info.Init();
				info.bmiHeader.biBitCount = 24;
				info.bmiHeader.biWidth = image.Width;
				info.bmiHeader.biHeight = image.Height;
				info.bmiHeader.biSizeImage = (uint)(GetStride(image.Width, 24) * image.Height);
				Init(info);

				using (Graphics gr = CreateGraphics())
				{
					gr.DrawImage(image, 0, 0);
				}
				RotateFlip(angle);
			}

			public Size Size
			{
				get
				{
					Size size = this.m_size;
					return new Size(Math.Abs(size.Width), Math.Abs(size.Height));
				}
			}

			public bool IsMonochrome
			{
				get
				{
					return this.m_bitCount == 1;
				}
			}

			/// <summary>
			/// Bytes per row: width × bits per pixel, rounded up to whole bytes and then to a
			/// multiple of 4. Width 10 at 4 bits gives 5 bytes, padded to 8; at 24 bits it gives
			/// 30, padded to 32.
			/// </summary>
			public static int GetStride(int width, int bitCount)
			{
				int stride = width;
				switch (bitCount)
				{
					case 1:
					case 2:
					case 4:
					case 8:
					default:
						int PixelPerByte = 8 / bitCount;
						if (stride % (PixelPerByte) == 0)
							stride /= PixelPerByte;
						else
							stride = (stride / PixelPerByte) + 1;
						break;
					case 16:
						stride *= 2;
						break;
					case 24:
						stride *= 3;
						break;
					case 32:
						stride *= 4;
						break;
				}
				if (stride % 4 != 0)
					stride += (4 - (stride % 4));
				return stride;
			}
		}

		/// <summary>
		/// The order matters: the scale is (index + 1) × 0.25.
		/// </summary>
		public enum ZoomPercent
		{
			Zoom25,
			Zoom50,
			Zoom75,
			Zoom100,
			Zoom125,
			Zoom150,
			Zoom175,
			Zoom200
		}

		/// <summary>
		/// The values count clockwise quarter-turns and are used directly in modulo-4 arithmetic.
		/// </summary>
		public enum RotateAngle
		{
			Angle0 = 0,
			Angle90 = 1,
			Angle180 = 2,
			Angle270 = 3
		}

		/// <summary>
		/// A minimal SVG subset: each stroke is one path with a single move followed by line
		/// points, plus a viewBox for the size.
		/// </summary>
		public class SVG
		{
			internal class Parser
			{
				static string cPathElementName = "path";
				static string cSvgElementName = "svg";
				static string cStrokeWidthAttribute = "stroke-width";
				static string cViewBoxAttribute = "viewBox";
				static string cPathDataAttribute = "d";
				static string cStrokeColorAttribute = "stroke";
				static string cPathDataBegin = "M";

				enum PathDataParserStates
				{
					Init,						// Expects "M" or "m"
					ReadCoordinatePair,			// Expects single coordinate or coordinate pair
					ReadSingleCoordinate,		// Expects single coordinate
					ReadWhiteSpace,				// Expects according to WSP definition		http://www.w3.org/TR/SVG/paths.html#PathDataBNF
					ReadNextCommandOrCoordinates,// Next character is received
					ExecuteCommand
				};

				static Dictionary<string, int> sColorNameValues = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
				{
					{ "aqua"   , 0x00ffff },
					{ "black"  , 0x000000 },
					{ "blue"   , 0x0000ff },
					{ "fuchsia", 0xff00ff },
					{ "gray"   , 0x808080 },
					{ "green"  , 0x008000 },
					{ "lime"   , 0x00ff00 },
					{ "maroon" , 0x800000 },
					{ "navy"   , 0x000080 },
					{ "olive"  , 0x808000 },
					{ "purple" , 0x800080 },
					{ "red"    , 0xff0000 },
					{ "silver" , 0xc0c0c0 },
					{ "teal"   , 0x008080 },
					{ "white"  , 0xffffff },
					{ "yellow" , 0xffff00 }
				};
	
				/// <summary>
				/// Scans every element. Each path element is appended to paths, and each svg
				/// element sets the viewport, so the last one wins.
				/// </summary>
				public static SVG.PointF? Load(Stream input, IList<SVGPathInfo> paths)
				{
					using (XmlReader reader = XmlReader.Create(input))
					{
						SVG.PointF? viewport = null;
						while (reader.Read())
						{
							if (reader.NodeType != XmlNodeType.Element)
							    continue;
							if (reader.LocalName == cPathElementName)
							{
					            LoadPathElement(reader, paths);
							}
							else if (reader.LocalName == cSvgElementName)
							{
							    viewport = ReadViewPort(reader);
					        }
						}
						return viewport;
					}
				}

				#region Saving

				static string cSVGHeaderFmt = 
					"<?xml version=\"1.0\" standalone=\"no\"?>\r\n" +
					"<svg xmlns=\"http://www.w3.org/2000/svg\" baseProfile=\"tiny\" viewBox=\"0, 0, {0}, {1}\">\r\n";

				static string cSVGPathFmt = "\t\t<path d=\"{0}\" fill=\"none\" stroke-width=\"{1}\" stroke=\"{2}\" />\r\n";
				static string cSVGFooter = "</svg>";

				/// <summary>
				/// Writes a header with a viewBox of 0, 0, width, height, then one path per
				/// non-empty stroke with no fill, its width and a #rrggbb color, all formatted with
				/// the invariant culture and encoded as UTF-8 without a byte-order mark.
				/// </summary>
				public static void Save(Stream output, IList<SVGPathInfo> paths, PointF viewport)
				{
					if (paths == null)
						return;

					StringBuilder image = new StringBuilder(String.Format(CultureInfo.InvariantCulture, cSVGHeaderFmt, viewport.X, viewport.Y));
					foreach (SVGPathInfo path in paths)
					{
						string pathData = ConstructPathData(path.PathData);
						if (pathData != null)
						{
							string color = GetColorStringValue(path.Color.ToArgb());
							image.AppendFormat(CultureInfo.InvariantCulture, cSVGPathFmt, pathData, path.Width, color);
						}
					}
					image.Append(cSVGFooter);
					UTF8Encoding encoding = new UTF8Encoding();
					byte[] encodedBytes = encoding.GetBytes(image.ToString());
					if (output != null)
						output.Write(encodedBytes, 0, encodedBytes.Length);
				}

				#endregion

				#region Loading

				static PointF? ReadViewPort(XmlReader reader)
				{
					PointF? viewport = null;
					string attr = reader.GetAttribute(cViewBoxAttribute);
					if (attr != null)
					{
						// Splits on spaces and commas and ignores empty pieces, so "0, 0, 200, 80"
						// yields four numbers and a size of (200, 80). A number that cannot be
						// read, or a non-positive size, gives null.
						string[] pp = attr.Split(' ', ',');
						float[] coords = new float[4];
						for (int i = 0, valueIndex = 0; i < pp.Length; i++)
						{
							if (!String.IsNullOrEmpty(pp[i]))
							{
								if (!TryParseFloat(pp[i], out coords[valueIndex]))
									break;
								valueIndex++;
								if (valueIndex == 4)
								{
									PointF p = new PointF(coords[2] - coords[0], coords[3] - coords[1]);
									if (p.X > 0 && p.Y > 0)
										viewport = p;
									break;
								}
							}
						}
					}
					return viewport;
				}

				/// <summary>
				/// Paths with no d attribute, or with data the parser rejects, are skipped. A
				/// missing or unreadable stroke width becomes 1, and the color is forced opaque,
				/// with black as the default.
				/// </summary>
				private static void LoadPathElement(XmlReader reader, IList<SVGPathInfo> paths)
				{
					int penColor = 0;
					float penWidth = 1;

					string attr = reader.GetAttribute(cPathDataAttribute);
					
					if (attr == null)
						return;
					
					IList<PointF> pathData = ParsePathData(attr);
					if (pathData == null)
						return;

					attr = reader.GetAttribute(cStrokeWidthAttribute);
					if (attr != null && !TryParseFloat(attr, out penWidth))
						penWidth = 1;

					attr = reader.GetAttribute(cStrokeColorAttribute);
					if (attr != null)
						penColor = TryParseColor(attr);

					paths.Add(new SVGPathInfo() { Width = penWidth, Color = Color.FromArgb((int)(0xFF000000 | penColor)), PathData = pathData });
				}

				/// <summary>
				/// A state machine that collects the absolute end point of each command. For
				/// example, "M 10,20 L 30,40 h 5" gives (10,20), (30,40) and (35,40). It returns
				/// null for data that does not start with a move, for a second move, or for input
				/// it cannot make progress on.
				/// </summary>
				private static IList<PointF> ParsePathData(string data)
				{
					List<PointF> points = new List<PointF>();

					PointF point = new PointF() {X = 0.0F, Y = 0.0F};
					PointF newPoint = new PointF() {X = 0.0F, Y = 0.0F};
					char command = '-';
					
					float singleCoord = 0.0F;

					PathDataParserStates state = PathDataParserStates.Init;
					int pos = 0, length = data.Length;
					int lastCommandPos = -1; // position of the last command
					
					pos = SkipWhitespace(data, pos);
					while (pos < length)
					{
						char ch = data[pos];

						switch (state)
						{
							case PathDataParserStates.Init:
								if (ch == 'M' || ch == 'm')
								{
									pos = SkipWhitespace(data, pos+1);
									state = PathDataParserStates.ReadCoordinatePair;
									newPoint.X = newPoint.Y = 0;
									singleCoord = 0;
									// The first move is treated as absolute; a relative move from
									// the start point (0,0) lands on the same point.
									command = 'M';
								}
								else
								{
									return null;
								}
								break;

							case PathDataParserStates.ReadCoordinatePair:
								{
									float coord;
									pos = ReadNumber(data, pos, out coord);
									newPoint.X = coord;

									// The y value and the comma are optional, so a pair that ends
									// early keeps y at 0.
									if (pos < length)
										pos = SkipWhitespace(data, pos);
									if (pos < length)
									{
										if (data[pos] == ',')
											pos = SkipWhitespace(data, pos+1);
										if (pos < length)
										{
											pos = ReadNumber(data, pos, out coord);
											newPoint.Y = coord;
										}
									}
									state = PathDataParserStates.ExecuteCommand;
								}
								break;

							case PathDataParserStates.ReadSingleCoordinate:
								{
									float coord;
									pos = ReadNumber(data, pos, out coord);
									singleCoord = coord;
									state = PathDataParserStates.ExecuteCommand;
								}
								break;

							// Runs once the parameters are read, and then resets the pending
							// values so that the next command starts from zero.
							case PathDataParserStates.ExecuteCommand:
								point = ExecuteCommand(command, newPoint, point, singleCoord, points);
								state = PathDataParserStates.ReadNextCommandOrCoordinates;
								
								newPoint.X = 0.0F;
								newPoint.Y = 0.0F;
								singleCoord = 0.0F;

								break;

							case PathDataParserStates.ReadNextCommandOrCoordinates:
								pos = SkipWhitespace(data, pos);
								if (pos < length)
								{
									ch = data[pos];
									if (ch == 'L' || ch == 'l')
									{
										state = PathDataParserStates.ReadCoordinatePair;
										command = ch;
										++pos;
									}
									else if (ch == 'H' || ch == 'h' || ch == 'V' || ch =='v')
									{
										state = PathDataParserStates.ReadSingleCoordinate;
										command = ch;
										++pos;
									}
									else if (ch == 'z' || ch == 'Z')
									{
										// close the current path and exit
										pos = length;
									}
									else if (ch == 'M' || ch == 'm')
									{
										// only a single "move" command is supported
										return null;
									}
									else if (ch == 'A' || ch == 'a' || ch == 'Q' || ch == 'q' || ch == 'T' || ch == 't' || ch == 'C' || ch == 'c' || ch == 'S' || ch == 's')
									{
										state = PathDataParserStates.ReadCoordinatePair;
										// Curve and arc commands are approximated by lines. Their
										// first pair becomes a line point, and later pairs go
										// through implicit repetition.
										command = ch > 'Z' ? 'l' : 'L';
										++pos;
									}
									else
									{
										// the next character is not a valid command or the parameter of a preceeding command
										// stop parsing to avoid infinite loops due to ill formatted input

										if (lastCommandPos == pos)
										{
											return null;
										}

										if (ch == ',')
										{
											++pos;
										}
										else
										{
											lastCommandPos = pos;
										}

										if (command == 'M' || command == 'm')
										{
											command = 'L';
											state = PathDataParserStates.ReadCoordinatePair;
										}
										else
										{
											state = command == 'L' || command == 'l' ? PathDataParserStates.ReadCoordinatePair : PathDataParserStates.ReadSingleCoordinate;
										}
									}

									pos = SkipWhitespace(data, pos);
								}
								break;
						}
					}
					// Data that ends right after the parameters leaves a command pending, and it
					// is executed here.
					if (state == PathDataParserStates.ExecuteCommand)
					{
						ExecuteCommand(command, newPoint, point, singleCoord, points);
					}
					return points;
				}

				/// <summary>
				/// Lowercase commands are relative to the current point. V and H take one
				/// coordinate and keep the other from the current point. The result becomes the new
				/// current point.
				/// </summary>
				private static PointF ExecuteCommand(char command, PointF newPoint, PointF currentPoint, float singleCoord, IList<PointF> points)
				{
					if (command == 'V' || command == 'v')
					{
						newPoint.X = currentPoint.X;
						newPoint.Y = (command == 'V') ? singleCoord : currentPoint.Y + singleCoord;
					}
					else if (command == 'H' || command == 'h')
					{
						newPoint.X = (command == 'H') ? singleCoord : currentPoint.X + singleCoord;
						newPoint.Y = currentPoint.Y;
					}
					else if (command > 'Z')
					{
						newPoint.X += currentPoint.X;
						newPoint.Y += currentPoint.Y;
					}
					points.Add(newPoint);
					return newPoint;
				}

				private static int SkipWhitespace(string data, int pos)
				{
					// defined in http://www.w3.org/TR/SVG/paths.html#PathDataBNF
					for (int length = data.Length;pos < length; pos++)
					{
						char ch = data[pos];
						if (ch != ' ' && ch != '\t' && ch != '\r' && ch != '\n')
						    break;
					}
					return pos;
				}

				/// <summary>
				/// Reads an optional sign, digits, at most one decimal point, and an exponent
				/// (which may have its own sign) only after at least two digits. It returns the
				/// position after the number. If nothing was consumed the position is unchanged,
				/// and an unreadable number gives 0.
				/// </summary>
				private static int ReadNumber(string data, int pos, out float number)
				{
					number = 0;
					try
					{
						int startPos = pos;
						int length = data.Length;
						int offsetIndex = pos;
						int expSate = 0; // 0: not read, 1: "." read, 2: "E"/"e" read
						int digitsRead = 0;
						for (; pos < length; ++pos)
						{
							char ch = data[pos];
							if ((pos == offsetIndex) && ((ch == '-') || (ch == '+')))
							    continue;
							if (ch >= '0' && ch <= '9')
							    digitsRead++;
							else if (ch == '.' && expSate == 0)
							    expSate = 1;
							else if ((ch == 'E' || ch == 'e') && (expSate != 2) && (digitsRead > 1))
							{
								expSate = 2;
								offsetIndex = pos + 1;
							}
							else
							    break;

						}
						string val = data.Substring(startPos, pos - startPos);
						TryParseFloat(val, out number);
					}
					catch
					{}
					return pos;
				}

				#endregion

				#region Private utility helper methods

				/// <summary>
				/// Writes "M" followed by space-separated x,y pairs, so every stroke is saved as
				/// one move with implicit line points; an empty stroke gives null and is left out.
				/// </summary>
				private static string ConstructPathData(IList<PointF> points)
				{
                    string pathDataBegin = cPathDataBegin;
					if (points.Count > 0)
					{
						StringBuilder pathData = new StringBuilder(pathDataBegin);
						foreach (PointF point in points)
						{
							pathData.Append(' ');
							pathData.Append(point.X.ToString(CultureInfo.InvariantCulture));
							pathData.Append(',');
							pathData.Append(point.Y.ToString(CultureInfo.InvariantCulture));
						}
						return pathData.ToString();
					}
					return null;
				}

				private static int TryParseColor(string strColor)
				{
					int color = 0;

					// Short form "#abc" is expanded to "#aabbcc" before hex parsing. rgb() values
					// and unknown names give 0.
					if (strColor.Length > 0 && strColor[0] == '#')
					{
						if (strColor.Length == 4)
							strColor = new string(new char[] { '#', strColor[1], strColor[1], strColor[2], strColor[2], strColor[3], strColor[3] });
						if (strColor.Length == 7)
						{
							try
							{
								color = Convert.ToInt32(strColor.Substring(1), 16);
							}
							catch
							{
								color = 0;
							}
						}
					}
					else if (!strColor.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase) && !sColorNameValues.TryGetValue(strColor, out color))
					{
						color = 0;
					}

					return color;
				}

				private static string GetColorStringValue(int color)
				{
					// Alpha is dropped, so opaque red becomes "#ff0000".
					return String.Format(CultureInfo.InvariantCulture, "#{0:x6}", (color & 0x00FFFFFF));
				}

				private static bool TryParseFloat(string strFloat, out float value)
				{
					bool isSuccess = true;
					value = 0.0f;
					try
					{
						// The invariant culture makes '.' the decimal separator whatever the
						// current culture is.
						value = float.Parse(strFloat, CultureInfo.InvariantCulture);
					}
					catch
					{
						isSuccess = false;
					}
					return isSuccess;
				}
				#endregion
			}
			public struct PointF
			{
				public static readonly PointF Empty;
				private float m_x;
				private float m_y;

				static PointF()
				{
					Empty = new PointF();
				}

				public PointF(float x, float y)
				{
					this.m_x = x;
					this.m_y = y;
				}

				public float X
				{
					get { return this.m_x; }
					set { this.m_x= value; }
				}

				public float Y
				{
					get { return this.m_y; }
					set { this.m_y = value; }
				}

				public bool IsEmpty
				{
					get
					{
						// True only when both coordinates are exactly zero.
						return (this.m_x == 0.0f && this.m_y == 0.0f);
					}
				}

				public override int GetHashCode()
				{
					return base.GetHashCode();
				}

				public override bool Equals(object obj)
				{
					if (!(obj is PointF)) return false;
					PointF p = (PointF)obj;
					return ((p.X == this.X) && (p.Y == this.Y));
				}

				public static bool operator ==(PointF p1, PointF p2)
				{
					return ((p1.X == p2.X) && (p1.Y == p2.Y));
				}

				public static bool operator !=(UIInkBox.SVG.PointF p1, UIInkBox.SVG.PointF p2)
				{
					return !(p1 == p2);
				}
			}
			/// <summary>
			/// One stored stroke. It starts with width 1 and an empty point list.
			/// </summary>
			public class SVGPathInfo
			{
				public SVGPathInfo()
				{
					this.PathData = new List<PointF>();
                    Width = 1;
				}
				public Color Color { get; set; }
				public float Width { get; set; }
				public IList<PointF> PathData { get; set; }
			}
		}
	}
}
