using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.Drawing;

namespace Renvaren.Controls.ProgressBar
{	
	/// <summary>
	/// Represents a ProgressBar control.
	/// </summary>
	[ToolboxItem(true)]
	public class ProgressBar : Control
	{
		private enum ProgressBarChangeType
		{
			ProgressBarPropertyChanged = 0x01,
			BorderPropertyChanged		= 0x02,
			BackgroundPropertyChanged	= 0x04,
			BarPropertyChanged			= 0x08,
			TextPropertyChanged			= 0x10,
		}

		private enum ProgressBarBufferType
		{
			BackBuffer = 0,
			BackgroundBuffer = 1,
		}

		/// <summary>
		/// Represents the method handling the <see cref="DrawBackground"/> event.
		/// </summary>
		public delegate void DrawBackgroundHandler(object sender, Renvaren.Controls.ProgressBar.DrawEventArgs e);
		/// <summary>
		/// Represents the method handling the <see cref="DrawBar"/> event.
		/// </summary>
		public delegate void DrawBarHandler(object sender, Renvaren.Controls.ProgressBar.DrawEventArgs e);
		/// <summary>
		/// Represents the method handling the <see cref="DrawText"/> event.
		/// </summary>
		public delegate void DrawTextHandler(object sender, Renvaren.Controls.ProgressBar.DrawEventArgs e);

		/// <summary>
		/// Occurs when the control's background should be drawn. 
		/// </summary>
		public event DrawBackgroundHandler DrawBackground;
		
		/// <summary>
		/// Occurs when the control's bar should be drawn. 
		/// </summary>
		public event DrawBarHandler DrawBar;
		
		/// <summary>
		/// Occurs when the control's text should be drawn. 
		/// </summary>
		public event DrawTextHandler DrawText;

		#region members
		// cached variables
		private Rectangle _clientRect;

		private Region _usefulRegion;
		private ImageAttributes _imageAttributes;
		private StringFormat _stringFormat;
		private int _marqueePosition;
		private int _marqueeDirection;

		private Bitmap _backgroundBufferBitmap;
		private Graphics _backgroundBufferGraphics;
		private Bitmap _backBufferBitmap;
		private Graphics _backBufferGraphics;
		private bool _backgroundValid;

		// variables holding property data
		private int _minimum;
		private int _maximum;
		private int _value;
		private int _step;
		private bool _rightToLeft;
		private ProgressBarBorderStyle _borderStyle;
		private Color _borderColor;
		private Color _backgroundColor;
		private GradientColor _backgroundGradientColor;
		private Image _backgroundImage;
		private ProgressBarBarStyle _barStyle;
		private Color _barColor;
		private GradientColor _barGradientColor;
		private int _barBlockWidth;
		private int _barBlockSpace;
		private MarginPadding _barMargins;
		private ProgressBarBarFillStyle _barFillStyle;
		private ProgressBarBorderStyle _barBorderStyle;
		private Color _barBorderColor;
		private Image _barImage;
		private Color _barImageTransparentColor;
		private Timer _marqueeTimer;
		private int _marqueeBlockCount;
		private int _marqueeWidth;
		private ProgressBarMarqueeStyle _marqueeStyle;
		private bool _showText;
		private string _textOutputFormat;
		private HorizontalAlignment _textAlignment;
		#endregion

		#region internal
		#region properties
		private Graphics GetBackgroundBuffer()
		{
			return CreateBackBuffer(ProgressBarBufferType.BackgroundBuffer);
		}

		private Graphics GetBackBuffer()
		{
			return CreateBackBuffer(ProgressBarBufferType.BackBuffer);
		}
		/// <summary>
		/// This returns the Graphics for the requested buffer, creating or recreating the bitmap
		/// when it is missing or the control size has changed. The result is written back to the
		/// matching fields, so the two buffers are never mixed up.
		/// </summary>
		private Graphics CreateBackBuffer(ProgressBarBufferType type)
		{
			Bitmap toReturnBitmap = null;
			Graphics gr = null;
			switch (type)
			{
				case ProgressBarBufferType.BackBuffer:
					toReturnBitmap = _backBufferBitmap;
					gr = _backBufferGraphics;
					break;
				case ProgressBarBufferType.BackgroundBuffer:
					toReturnBitmap = _backgroundBufferBitmap;
					gr = _backgroundBufferGraphics;
					break;
				default:
					return null;
			}


			if (toReturnBitmap == null || toReturnBitmap.Width != Width || toReturnBitmap.Height != Height)
			{
				if (toReturnBitmap != null)
				{
					toReturnBitmap.Dispose();
					toReturnBitmap = null;
					if (gr != null)
					{
						gr.Dispose();
						gr = null;
					}
				}

				// A new background bitmap is blank, so the cached background must be redrawn.
				toReturnBitmap = new Bitmap(Width, Height);
				if (type == ProgressBarBufferType.BackgroundBuffer)
				{
					_backgroundValid = false;
				}
			}

			if (gr == null)
			{
				gr = Graphics.FromImage(toReturnBitmap);
			}
			else if (toReturnBitmap == null)
			{
				gr.Dispose();
				gr = null;
			}

			switch (type)
			{
				case ProgressBarBufferType.BackBuffer:
					_backBufferBitmap = toReturnBitmap;
					_backBufferGraphics = gr;
					break;
				case ProgressBarBufferType.BackgroundBuffer:
					_backgroundBufferBitmap = toReturnBitmap;
					_backgroundBufferGraphics = gr;
					break;
				default:
					return null;
			}

			return gr;
		}



		#endregion

		#region cachedVariables
		/// <summary>
		/// These drawing objects are static and shared by every ProgressBar. GetPen and GetBrush
		/// recolour the same object on each call, so a returned pen or brush must be used before
		/// the next call asks for another colour.
		/// </summary>
		internal static Pen _cachedPen;
		internal static SolidBrush _cachedSolidBrush;
		internal static Bitmap _fakePixel;

		internal static Pen GetPen(Color c)
		{
			if (_cachedPen == null)
			{
				_cachedPen = new Pen(c);
			}
			else
			{
				_cachedPen.Color = c;
			}
			return _cachedPen;
		}

		internal static SolidBrush GetBrush(Color c)
		{
			if (_cachedSolidBrush == null)
			{
				_cachedSolidBrush = new SolidBrush(c);
			}
			else
			{
				_cachedSolidBrush.Color = c;
			}
			return _cachedSolidBrush;
		}

		/// <summary>
		/// This sets a single pixel by drawing a 1x1 bitmap recoloured on each call. It reuses the
		/// shared bitmap in the same way as the pen and brush.
		/// </summary>
		internal static void DrawPixel(Graphics gr, Color c, int x, int y)
		{
			if (_fakePixel == null)
			{
				_fakePixel = new Bitmap(1, 1);
			}
			_fakePixel.SetPixel(0, 0, c);
			gr.DrawImage(_fakePixel, x, y);
		}
		#endregion
		#endregion

		#region public
		#region constructor
		/// <summary>
		/// Initializes a new instance of the ProgressBar class.
		/// </summary>
		public ProgressBar()
		{
			_minimum = 0;
			_maximum = 100;
			_value = 0;
			_step = 10;
			_rightToLeft = false;
			_borderStyle = ProgressBarBorderStyle.Solid;
			_borderColor = SystemColors.ControlText;
			_backgroundColor = SystemColors.Control;
			_backgroundGradientColor = new GradientColor(FillDirection.Horizontal);
			_backgroundGradientColor.PropertyChanged += new EventHandler(BackgroundGradientColor_PropertyChanged);
			_backgroundImage = null;
			_barStyle = ProgressBarBarStyle.Continuous;
			_barColor = SystemColors.Highlight;
			_barGradientColor = new GradientColor(FillDirection.Horizontal);
			_barGradientColor.PropertyChanged += new EventHandler(BarGradientColor_PropertyChanged);
			_barBlockWidth = 10;
			_barBlockSpace = 2;
			_barMargins = new MarginPadding();
			_barFillStyle = ProgressBarBarFillStyle.Stretched;
			_barBorderStyle = ProgressBarBorderStyle.None;
			_barBorderColor = SystemColors.ControlDark;
			_barImage = null;
			_barImageTransparentColor = Color.Transparent;
			_marqueeTimer = new Timer();
			_marqueeTimer.Tick += new EventHandler(this.MarqueeTimerTick);
			_marqueeTimer.Interval = 100;
			_marqueeTimer.Enabled = false;
			_marqueeBlockCount = 3;
			_marqueeWidth = 20;
			_marqueeStyle = ProgressBarMarqueeStyle.Move;
			_marqueePosition = 0;
			_marqueeDirection = 1;
			_showText = false;
			_textAlignment = HorizontalAlignment.Center;
			_textOutputFormat = "{0:P0}";

			// This assumes the default Solid border, with a 1-pixel inset on every side. OnResize
			// and BorderStyle recompute it later.
			_clientRect = new Rectangle(1, 1, Width-2, Height-2);
			_usefulRegion = new Region();
			_imageAttributes = new ImageAttributes();
			// With no colour key, the bar image is drawn fully opaque until
			// BarImageTransparentColor is set.
			_imageAttributes.ClearColorKey();
			_stringFormat = new StringFormat();
			_stringFormat.LineAlignment = StringAlignment.Center;
			_stringFormat.Alignment = StringAlignment.Center;

			_backgroundBufferBitmap = null;
			_backgroundBufferGraphics = null;
			_backgroundValid = false;

			_backBufferBitmap = null;
			_backBufferGraphics = null;
		}
		#endregion
		
		#region desctructor
		/// <summary>
		/// Disposes of the resources (other than memory) used by the <see cref="ProgressBar"/>.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Event handlers are detached so a GradientColor shared with other controls does not
			// keep calling into a disposed one.
			if (disposing)
			{
				if (_backgroundGradientColor != null)
				{
					_backgroundGradientColor.PropertyChanged -= new EventHandler(BackgroundGradientColor_PropertyChanged);
				}
				if (_barGradientColor != null)
				{
					_barGradientColor.PropertyChanged -= new EventHandler(BarGradientColor_PropertyChanged);
				}

				if (_usefulRegion != null)
				{
					_usefulRegion.Dispose();
				}
				if (_stringFormat != null)
				{
					_stringFormat.Dispose();
				}
				if (_marqueeTimer != null)
				{
					// The timer is stopped before disposal, so no Tick arrives at PerformStep
					// while the control is being torn down.
					_marqueeTimer.Enabled = false;
					_marqueeTimer.Dispose();
				}

				if (_cachedPen != null)
				{
					_cachedPen.Dispose();
				}
				if (_cachedSolidBrush != null)
				{
					_cachedSolidBrush.Dispose();
				}
				if (_fakePixel != null)
				{
					_fakePixel.Dispose();
				}

				if (_backgroundBufferBitmap != null)
				{
					_backgroundBufferBitmap.Dispose();
				}
				if (_backgroundBufferGraphics != null)
				{
					_backgroundBufferGraphics.Dispose();
				}
				if (_backBufferGraphics != null)
				{
					_backBufferGraphics.Dispose();
				}
				if (_backBufferBitmap != null)
				{
					_backBufferBitmap.Dispose();
				}
			}
			_backgroundGradientColor = null;
			_backgroundImage = null;
			_barGradientColor = null;
			_barImage = null;
			_usefulRegion = null;
			_stringFormat = null;
			_marqueeTimer = null;
			_cachedPen = null;
			_cachedSolidBrush = null;
			_fakePixel = null;
			_backgroundBufferBitmap = null;
			_backgroundBufferGraphics = null;
			_backBufferGraphics = null;
			_backBufferBitmap = null;
			base.Dispose(disposing);
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// Raises the <see cref="Control.PaintBackground"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Raises the <see cref="Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			PaintEventArgs paargs = null;
			Graphics gr = GetBackBuffer();
			if (gr != null)
			{
				paargs = new PaintEventArgs(gr, new Rectangle(0, 0, Width, Height));
			}
			else
			{
				paargs = e;
			}

			DoDrawBorderAndBackground(paargs);
			// The bar area is the client rectangle shrunk by BarMargins. Text uses the unshrunk
			// client rectangle.
			Rectangle rect = _clientRect;
			rect.Offset(_barMargins.Left, _barMargins.Top);
			rect.Width -= _barMargins.Left + _barMargins.Right;
			rect.Height -= _barMargins.Top + _barMargins.Bottom;

			OnDrawBar(new DrawEventArgs(paargs.Graphics, rect));

			if (_showText)
			{
				OnDrawText(new DrawEventArgs(paargs.Graphics, _clientRect));
			}

			if (paargs != e)
			{
				// The copy to the screen happens only after background, bar and text are finished,
				// so a partly drawn frame never reaches the screen.
				e.Graphics.DrawImage(_backBufferBitmap, 0, 0);
			}

			base.OnPaint(e);
		}

		#endregion

		#region OnDrawBackground
		/// <summary>
		/// Raises the <see cref="DrawBackground"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Renvaren.Controls.ProgressBar.DrawEventArgs"/> that contains the event data.</param>
		protected internal virtual void OnDrawBackground(DrawEventArgs e)
		{
			if (DrawBackground != null)
			{
				DrawBackground(this, e);
			}
			else
			{
				DoDrawBackground(e.Graphics);
			}
		}

		#endregion

		#region OnDrawBar
		/// <summary>
		/// Raises the <see cref="DrawBar"/> event.
		/// </summary>
		/// <param name="e">A <see cref="Renvaren.Controls.ProgressBar.DrawEventArgs"/> that contains the event data.</param>
		protected internal virtual void OnDrawBar(DrawEventArgs e)
		{
			if (DrawBar != null)
			{
				DrawBar(this, e);
			}
			else
			{
				Rectangle barRect = e.Bounds;

				if (barRect.Width > 0 && barRect.Height > 0)
				{
					switch (_barStyle)
					{
						case ProgressBarBarStyle.Blocks:
						case ProgressBarBarStyle.ContinuousBlocks:
							{
								int blockWidth = _barBlockWidth;
								int blockSpace = _barBlockSpace;
								int blockStep = blockWidth + blockSpace;
								int fullRectWidth = barRect.Width;
								// At or above Maximum the whole width is used, which also avoids
								// dividing by zero when Minimum equals Maximum. Otherwise the
								// width is proportional. For example, a 100-pixel bar at value 37
								// of 0..100 gives 37 pixels.
								if (_value < _maximum)
								{
									fullRectWidth = fullRectWidth * (_value-_minimum) / (_maximum-_minimum);
									// A nonzero value that rounds down to 0 pixels still shows 1
									// pixel. For example, a value of 1 out of 0..1000 on a
									// 100-pixel bar gives 100 / 1000 = 0, which is raised to 1.
									if (fullRectWidth == 0 && _value > _minimum)
									{
										fullRectWidth = 1;
									}
								}
								// This rounds up to whole blocks. Any filled pixel lights at least
								// one block.
								int nbBlocks = (fullRectWidth + blockStep - 1) / blockStep;

								if (nbBlocks > 0)
								{
									Rectangle drawRect = barRect;
									// ContinuousBlocks cuts the last block at the exact filled
									// width. Blocks snaps to whole blocks, capped at the bar
									// width.
									if (_barStyle == ProgressBarBarStyle.ContinuousBlocks)
									{
										drawRect.Width = fullRectWidth;
									}
									else
									{
										drawRect.Width = (nbBlocks - 1) * (blockWidth + blockSpace) + blockWidth;
										if (drawRect.Width > barRect.Width)
										{
											drawRect.Width = barRect.Width;
										}
									}
									if (_rightToLeft)
									{
										// Right-to-left fill is anchored at the right edge of the
										// bar.
										drawRect.X = barRect.Right - drawRect.Width;
									}

									DoDrawBlocks(e.Graphics, barRect, drawRect, _rightToLeft);
								}
							}
							break;
						case ProgressBarBarStyle.Continuous:
							{
								int fullRectWidth = barRect.Width;
								if (_value < _maximum)
								{
									fullRectWidth = fullRectWidth * (_value-_minimum) / (_maximum-_minimum);
									if (fullRectWidth == 0 && _value > _minimum)
									{
										fullRectWidth = 1;
									}
								}
								Rectangle drawRect = new Rectangle(barRect.Left, barRect.Top, fullRectWidth, barRect.Height);
								if (_rightToLeft)
								{
									drawRect.X = barRect.Right - drawRect.Width;
								}

								DoDrawContinuous(e.Graphics, barRect, drawRect);
							}
							break;
						case ProgressBarBarStyle.MarqueeBlocks:
						case ProgressBarBarStyle.MarqueeContinuous:
							DoDrawMarquee(e.Graphics, barRect);
							break;
					}
				}
			}
		}
		#endregion

		#region OnDrawText
		/// <summary>
		/// Raises the <see cref="DrawText"/> event.
		/// </summary>
		/// <param name="e">A <see cref="DrawEventArgs"/> that contains the event data.</param>
		protected internal virtual void OnDrawText(DrawEventArgs e)
		{
			if (DrawText != null)
			{
				DrawText(this, e);
			}
			else
			{
				DoDrawText(e.Graphics);
			}
		}

		#endregion

		#region OnResize
		/// <summary>
		/// Raises the <see cref="Control.Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Without a border the client area is the whole control. Otherwise a 1-pixel frame is
			// kept on every side. BorderStyle applies the same rule when the style changes.
			if (_borderStyle == ProgressBarBorderStyle.None)
			{
				_clientRect.Size = base.Size;
				_clientRect.X = _clientRect.Y = 0;
			}
			else
			{
				_clientRect.X = _clientRect.Y = 1;
				_clientRect.Width = base.Width - 2;
				_clientRect.Height = base.Height - 2;
			}
		}
		#endregion

		#region ScaleControl
		/// <summary>
		/// Scales the control's location, size, bar blocks, marquee width and bar margins.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of the control will be scaled.</param>
		/// <param name="specified">A <see cref="BoundsSpecified"/> value that specifies the bounds of the control to use when defining its size and position.</param>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Block sizes, marquee width and the left and right margins scale with the horizontal
			// factor. The top and bottom margins scale with the vertical factor. The property
			// setters apply their usual minimums, so for example a block space scaled to 0 becomes
			// 1.
			float scaleX = factor.Width;
			if (scaleX != 1f)
			{
				BarBlockSpace = (int)(BarBlockSpace * scaleX);
				BarBlockWidth = (int)(BarBlockWidth * scaleX);
				MarqueeWidth = (int)(MarqueeWidth * scaleX);
				BarMargins = new MarginPadding((int)(BarMargins.Left * scaleX), BarMargins.Top, (int)(BarMargins.Right * scaleX), BarMargins.Bottom);
			}

			float scaleY = factor.Height;
			if (scaleY != 1f)
			{
				BarMargins = new MarginPadding(BarMargins.Left, (int)(BarMargins.Top * scaleY), BarMargins.Right, (int)(BarMargins.Bottom * scaleY));
			}

			base.ScaleControl(factor, specified);
		}
		#endregion

		/// <summary>
		/// Returns a string that represents the current value, minimum and maximum of the control.
		/// </summary>
		/// <returns>A string that represents the control.</returns>
		public override string ToString()
		{
			return string.Format("Value = {0}, Minimum = {1}, Maximum = {2}", Value, Minimum, Maximum);
		}
		#endregion

		#region private
		#region DoDraw...
		/// <summary>
		/// The border and background are drawn into their own buffer and reused until something
		/// marks them invalid. Each paint then only copies that bitmap and redraws the bar and text
		/// over it.
		/// </summary>
		private void DoDrawBorderAndBackground(PaintEventArgs e)
		{
			bool drawBackground = true;
			PaintEventArgs paintEventArgs = null;
			Graphics gr = GetBackgroundBuffer();
			if (gr != null)
			{
				if (_backgroundValid == true)
				{
					drawBackground = false;
				}
				else
				{
					paintEventArgs = new PaintEventArgs(gr, new Rectangle(0, 0, Width, Height));
				}
			}
			else
			{
				paintEventArgs = e;
			}

			if (drawBackground)
			{

				if (_borderStyle != ProgressBarBorderStyle.None)
				{
					DoDrawBorder(paintEventArgs.Graphics);
				}

				DrawEventArgs drawArgs = new DrawEventArgs(paintEventArgs.Graphics, _clientRect);
				OnDrawBackground(drawArgs);

				// The cache is only valid when the drawing went to the background buffer. A direct
				// draw onto e leaves nothing to reuse.
				_backgroundValid = (paintEventArgs != e);
			}

			// Copying the cached background first makes it the bottom layer beneath the bar and
			// text.
			if (paintEventArgs != e)
			{
				e.Graphics.DrawImage(_backgroundBufferBitmap, 0, 0);
			}
		}

		private void DoDrawBorder(Graphics gr)
		{
			int rightX = Width - 1;
			int bottomY = Height - 1;

			Pen pen = GetPen(_borderColor);

			gr.DrawRectangle(pen, 0, 0, rightX, bottomY);

			if (_borderStyle == ProgressBarBorderStyle.Rounded)
			{
				if (Parent == null)
				{
					pen = GetPen(SystemColors.Window);
				}
				else
				{
					pen = GetPen(Parent.BackColor);
				}


				// Rounded corners are made by painting the four corner pixels of the square
				// outline in the parent's back colour, or in the window colour when there is no
				// parent. Each line runs from one pixel outside the control to the corner, so only
				// the corner pixel is covered.
				gr.DrawLine(pen, -1, 0, 0, 0);
				gr.DrawLine(pen, rightX, 0, rightX + 1, 0);
				gr.DrawLine(pen, -1, bottomY, 0, bottomY);
				gr.DrawLine(pen, rightX, bottomY, rightX + 1, bottomY);
			}
		}

		private void DoDrawBackground(Graphics gr)
		{
			SolidBrush brush = GetBrush(_backgroundColor);

			if (_backgroundImage != null)
			{
				gr.DrawImage(_backgroundImage, _clientRect, new Rectangle(0, 0, _backgroundImage.Width, _backgroundImage.Height), GraphicsUnit.Pixel);
			}
			else if (_backgroundGradientColor.CanDraw())
			{
				_backgroundGradientColor.DrawGradient(gr, _clientRect);
			}
			else
			{
				gr.FillRectangle(brush, _clientRect);
			}
		}

		/// <summary>
		/// This draws a one-pixel outline around rect. Rounded leaves out the four corner pixels.
		/// Degenerate sizes fall back to a single pixel, a line, or a plain rectangle, because a
		/// rectangle that small has no corners to round.
		/// </summary>
		private void DoDrawBarBorder(Graphics gr, ProgressBarBorderStyle style, Color c, Rectangle rect)
		{
			if (style == ProgressBarBorderStyle.None || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}

			Pen pen = GetPen(c);

			// A 1x1 rectangle is drawn through DrawPixel, which blits a one-pixel bitmap instead
			// of drawing with the pen.
			if (rect.Width == 1 && rect.Height == 1)
			{
				DrawPixel(gr, c, rect.Left, rect.Top);
			}
			else if (rect.Width == 1)
			{
				gr.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
			}
			else if (rect.Height == 1)
			{
				gr.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
			}
			else
			{
				// A Rounded rectangle only 2 pixels across has no inner edge to keep, so it is
				// drawn square.
				if (style == ProgressBarBorderStyle.Solid || 
					(style == ProgressBarBorderStyle.Rounded && (rect.Width == 2 || rect.Height == 2)))
				{
					gr.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
				}
				else
				{
					int rightPos = rect.Right - 1;
					int bottomPos = rect.Bottom - 1;

					// When the width is 3, the top and bottom edges minus their corners are one
					// pixel each, so they are set as pixels rather than as zero-length lines.
					if (rect.Width == 3)
					{
						DrawPixel(gr, c, rect.Left + 1, rect.Top);
						DrawPixel(gr, c, rect.Left + 1, bottomPos);
					}
					else
					{
						gr.DrawLine(pen, rect.Left + 1, rect.Top, rightPos - 1, rect.Top);
						gr.DrawLine(pen, rect.Left + 1, bottomPos, rightPos - 1, bottomPos);
					}

					if (rect.Height == 3)
					{
						DrawPixel(gr, c, rect.Left, rect.Top + 1);
						DrawPixel(gr, c, rightPos, rect.Top + 1);
					}
					else
					{
						gr.DrawLine(pen, rect.Left, rect.Top + 1, rect.Left, bottomPos - 1);
						gr.DrawLine(pen, rightPos, rect.Top + 1, rightPos, bottomPos - 1);
					}
				}
			}
		}

		/// <summary>
		/// This draws a row of blocks across drawRect. nbBlocks rounds up, so a trailing partial
		/// block counts. For example, a width of 25 with 10-pixel blocks and 2-pixel gaps gives (25
		/// + 11) / 12 = 3 blocks, the last one 1 pixel wide. clientRect is used only when the fill
		/// is FixedToControl.
		/// </summary>
		private void DoDrawBlocks(Graphics gr, Rectangle clientRect, Rectangle drawRect, bool rtl)
		{
			int blockWidth = _barBlockWidth;
			int blockSpace = _barBlockSpace;
			int blockStep = blockWidth + blockSpace;
			int nbBlocks = (drawRect.Width + blockStep - 1) / blockStep;

			if (nbBlocks == 0)
			{
				return;
			}

			int rtlBlockStart = 0;
			int rtlBlockWidth = 0;
			if (rtl)
			{
				// In right-to-left mode the partial block goes at the left, so the full blocks end
				// flush with the right edge. For a width of 30 and a step of 12 the first block is
				// 30 - 24 = 6 pixels. For a width of 35 it would be 11, which is wider than a
				// block, so a 1-pixel leading gap (rtlBlockWidth) is skipped and a full 10-pixel
				// block follows.
				rtlBlockStart = drawRect.Width - ((nbBlocks - 1) * blockStep);
				if (rtlBlockStart > blockWidth)
				{
					rtlBlockWidth = rtlBlockStart - blockWidth;
					rtlBlockStart = blockWidth;
				}
			}

			int drawnWidth = 0;
			Rectangle tmp_brect = new Rectangle(drawRect.Left, drawRect.Top, blockWidth, drawRect.Height);

			if (_barBorderStyle != ProgressBarBorderStyle.None)
			{
				int blocksDrawn = 0;
				if (rtl)
				{
					if (rtlBlockWidth > 0)
					{
						drawnWidth += rtlBlockWidth;
						tmp_brect.X = drawRect.Left + drawnWidth;
					}
					tmp_brect.Width = rtlBlockStart;
					DoDrawBarBorder(gr, _barBorderStyle, _barBorderColor, tmp_brect);
					drawnWidth += rtlBlockStart + blockSpace;
					tmp_brect.Width = blockWidth;
					blocksDrawn++;
					// The fill pass below is inset by one pixel on each side of every border, so
					// the leading partial block loses 2 pixels of width too.
					rtlBlockStart -= 2;
				}
				while (blocksDrawn < nbBlocks)
				{
					tmp_brect.X = drawRect.Left + drawnWidth;
					if (drawnWidth + blockWidth < drawRect.Width)
					{
						DoDrawBarBorder(gr, _barBorderStyle, _barBorderColor, tmp_brect);
						drawnWidth	+= blockWidth;
						if (drawnWidth + blockSpace < drawRect.Width)
						{
							drawnWidth += blockSpace;
						}
						else
						{
							drawnWidth = drawRect.Width;
						}
					}
					else
					{
						tmp_brect.Width = drawRect.Width - drawnWidth;
						DoDrawBarBorder(gr, _barBorderStyle, _barBorderColor, tmp_brect);
						drawnWidth = drawRect.Width;
					}

					blocksDrawn++;
				}

				// After the borders, the fill is drawn inside them. Each block shrinks by 2, each
				// gap grows by 2, and the area is inflated by -1, so the fills land exactly within
				// the outlines drawn above.
				drawnWidth = 0;
				blockWidth -= 2;
				blockSpace += 2;
				drawRect.Inflate(-1, -1);

				if (drawRect.Width <= 0 || drawRect.Height <= 0)
				{
					return;
				}

				tmp_brect.X = drawRect.Left;
				tmp_brect.Y = drawRect.Top;
				tmp_brect.Width = blockWidth;
				tmp_brect.Height = drawRect.Height;
			}

			// With a block width of 2 and a bar border, the inner block width becomes 0. Only the
			// borders are drawn then.
			if (tmp_brect.Width <= 0 || tmp_brect.Height <= 0)
			{
				return;
			}

			Region clipRegion;
			if (_barImage != null || _barGradientColor.CanDraw())
			{
				// FixedToBlock draws the image or gradient once per block, so each block shows the
				// whole image scaled to its own size.
				if (_barFillStyle == ProgressBarBarFillStyle.FixedToBlock)
				{
					int blocksDrawn = 0;
					if (rtl)
					{
						if (rtlBlockWidth > 0)
						{
							drawnWidth += rtlBlockWidth;
							tmp_brect.X = drawRect.Left + drawnWidth;
						}
						if (rtlBlockStart > 0)
						{
							tmp_brect.Width = rtlBlockStart;
							if (_barImage != null)
							{
								gr.DrawImage(_barImage, tmp_brect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
							}
							else
							{
								_barGradientColor.DrawGradient(gr, tmp_brect);
							}
						}
						drawnWidth += rtlBlockStart + blockSpace;
						tmp_brect.Width = blockWidth;
						blocksDrawn++;
					}
					while (blocksDrawn < nbBlocks)
					{
						tmp_brect.X = drawRect.Left + drawnWidth;
						if (drawnWidth + blockWidth < drawRect.Width)
						{
							if (_barImage != null)
							{
								gr.DrawImage(_barImage, tmp_brect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
							}
							else
							{
								_barGradientColor.DrawGradient(gr, tmp_brect);
							}
							drawnWidth += blockWidth;
							if (drawnWidth + blockSpace < drawRect.Width)
							{
								drawnWidth += blockSpace;
							}
							else
							{
								drawnWidth = drawRect.Width;
							}
						}
						else
						{
							if (drawRect.Width > drawnWidth)
							{
								tmp_brect.Width = drawRect.Width - drawnWidth;
								if (_barImage != null)
								{
									gr.DrawImage(_barImage, tmp_brect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
								}
								else
								{
									_barGradientColor.DrawGradient(gr, tmp_brect);
								}
							}
							drawnWidth = drawRect.Width;
						}

						blocksDrawn++;
					}
				}
				else
				{
					// The other fill styles draw a single image or gradient through a clip region
					// made of drawRect minus every gap. One picture then spans all the blocks. The
					// region is rebuilt on each call.
					_usefulRegion.MakeEmpty();
					_usefulRegion.Union(drawRect);
					tmp_brect.Width = blockSpace;

					int blocksDrawn;

					blocksDrawn = 0;
					if (rtl)
					{
						if (rtlBlockWidth > 0)
						{
							tmp_brect.Width = rtlBlockWidth;
							_usefulRegion.Exclude(tmp_brect);
							tmp_brect.Width = blockSpace;
							drawnWidth += rtlBlockWidth;
						}
						drawnWidth += rtlBlockStart;
						tmp_brect.X = drawRect.Left + drawnWidth;
						_usefulRegion.Exclude(tmp_brect);
						drawnWidth += blockSpace;
						blocksDrawn++;
					}
					while (blocksDrawn < nbBlocks)
					{
						if (drawnWidth + blockWidth < drawRect.Width)
						{
							drawnWidth += blockWidth;
							tmp_brect.X = drawRect.Left + drawnWidth;
							_usefulRegion.Exclude(tmp_brect);
							if (drawnWidth + blockSpace < drawRect.Width)
							{
								drawnWidth += blockSpace;
							}
							else
							{
								drawnWidth = drawRect.Width;
							}
						}
						else
						{
							drawnWidth = drawRect.Width;
						}

						blocksDrawn++;
					}
					// The tail after the last block is excluded as well, so nothing is drawn past
					// the final whole block.
					if (drawRect.Width > drawnWidth)
					{
						tmp_brect.X = drawRect.X + drawnWidth;
						tmp_brect.Width = drawRect.Width - drawnWidth;
						_usefulRegion.Exclude(tmp_brect);
					}

					// The caller's clip is saved and restored, so later drawing on the shared
					// Graphics is not limited to the blocks.
					clipRegion = gr.Clip;
					gr.Clip = _usefulRegion;
					if (_barFillStyle == ProgressBarBarFillStyle.FixedToControl)
					{
						// FixedToControl stretches the image over the whole bar, and the clip
						// reveals only the part under the blocks. The picture then stays still as
						// progress grows.
						drawRect = clientRect;
					}
					if (_barImage != null)
					{
						gr.DrawImage(_barImage, drawRect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
					}
					else
					{
						_barGradientColor.DrawGradient(gr, drawRect);
					}
					gr.Clip = clipRegion;
				}
			}
			else
			{
				SolidBrush brush = GetBrush(_barColor);
				int blocksDrawn;
				blocksDrawn = 0;
				if (rtl)
				{
					if (rtlBlockWidth > 0)
					{
						drawnWidth += rtlBlockWidth;
						tmp_brect.X = drawRect.Left + drawnWidth;
					}
					if (rtlBlockStart > 0)
					{
						tmp_brect.Width = rtlBlockStart;
						gr.FillRectangle(brush, tmp_brect);
					}
					drawnWidth += rtlBlockStart + blockSpace;
					tmp_brect.Width = blockWidth;
					blocksDrawn++;
				}
				while (blocksDrawn < nbBlocks)
				{
					tmp_brect.X = drawRect.Left + drawnWidth;
					if (drawRect.Width - drawnWidth > blockWidth)
					{
						gr.FillRectangle(brush, tmp_brect);
						drawnWidth += blockWidth;
						if (base.Width - drawnWidth > blockSpace)
						{
							drawnWidth += blockSpace;
						}
						else
						{
							drawnWidth = drawRect.Width;
						}
					}
					else
					{
						tmp_brect.Width = drawRect.Width - drawnWidth;
						gr.FillRectangle(brush, tmp_brect);
						drawnWidth = drawRect.Width;
					}
					blocksDrawn++;
				}
			}
		}

		private void DoDrawContinuous(Graphics gr, Rectangle clientRect, Rectangle barRect)
		{
			if (_barBorderStyle != ProgressBarBorderStyle.None)
			{
				DoDrawBarBorder(gr, _barBorderStyle, _barBorderColor, barRect);
				// The bar border takes the outer pixel ring of the filled area. The fill goes
				// inside it, and a bar 2 pixels wide or less ends up with no fill.
				barRect.Inflate(-1, -1);
			}

			if (barRect.Width <= 0 || barRect.Height <= 0)
			{
				return;
			}

			// An image takes precedence over a gradient, and a gradient over the plain bar colour.
			// The same order is used in DoDrawBlocks and, for the background, in DoDrawBackground.
			if (_barImage != null || _barGradientColor.CanDraw())
			{
				if (_barFillStyle == ProgressBarBarFillStyle.FixedToControl)
				{
					// This clips to the filled part while stretching the image or gradient over
					// the whole bar, so the fill reveals a fixed picture instead of squeezing it.
					_usefulRegion.MakeEmpty();
					_usefulRegion.Union(barRect);
					Region clipRegion = gr.Clip;
					gr.Clip = _usefulRegion;
					if (_barImage != null)
					{
						gr.DrawImage(_barImage, clientRect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
					}
					else
					{
						_barGradientColor.DrawGradient(gr, clientRect);
					}
					gr.Clip = clipRegion;
				}
				else
				{
					if (_barImage != null)
					{
						gr.DrawImage(_barImage, barRect, 0, 0, _barImage.Width, _barImage.Height, GraphicsUnit.Pixel, _imageAttributes);
					}
					else
					{
						_barGradientColor.DrawGradient(gr, barRect);
					}
				}
			}
			else
			{
				SolidBrush brush = GetBrush(_barColor);
				gr.FillRectangle(brush, barRect);
			}

		}

		private void DoDrawMarquee(Graphics gr, Rectangle clientRect)
		{
			int marqueeWidth = _marqueeWidth;
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
			{
				// Block marquees span a whole number of blocks rather than MarqueeWidth. For
				// example, 3 blocks 10 wide with 2-pixel gaps give 2 * 12 + 10 = 34 pixels.
				// PerformStep repeats the same formula, and the two must stay equal so wrapping
				// and drawing agree.
				marqueeWidth = ((_marqueeBlockCount -1) * (_barBlockWidth + _barBlockSpace)) + _barBlockWidth;
			}

			switch (_marqueeStyle)
			{
				case ProgressBarMarqueeStyle.Move:
				case ProgressBarMarqueeStyle.Bounce:
				case ProgressBarMarqueeStyle.BounceInside:
					{
						// For Move and the bounce styles the marquee may hang partly off either
						// edge, so only the visible part is drawn. A negative position shortens
						// the width by that overhang and draws from the left edge. An overhang on
						// the right is clipped to the remaining width.
						int width = marqueeWidth;
						int position = _marqueePosition;
						bool rtl = false;
						if (_marqueePosition < 0)
						{
							position = 0;
							width += _marqueePosition;
							// Block marquees clipped on the left are drawn right-to-left. Any
							// partial block then appears at the clipped (left) edge, and the
							// blocks stay aligned to the marquee's trailing edge.
							rtl = true;
						}
						else if (_marqueePosition + marqueeWidth >= clientRect.Width)
						{
							width = (clientRect.Width - _marqueePosition);
						}

						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						{
							DoDrawContinuous(gr, clientRect, new Rectangle(clientRect.Left + position, clientRect.Top, width, clientRect.Height));
						}
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						{
							DoDrawBlocks(gr, clientRect, new Rectangle(clientRect.Left + position, clientRect.Top, width, clientRect.Height), rtl);
						}
					}
					break;
				case ProgressBarMarqueeStyle.MoveInside:
					if (_marqueePosition + marqueeWidth < clientRect.Width)
					{
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						{
							DoDrawContinuous(gr, clientRect, new Rectangle(clientRect.Left + _marqueePosition, clientRect.Top, marqueeWidth, clientRect.Height));
						}
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						{
							DoDrawBlocks(gr, clientRect, new Rectangle(clientRect.Left + _marqueePosition, clientRect.Top, marqueeWidth, clientRect.Height), false);
						}
					}
					else
					{
						int goaround = (((_marqueePosition + marqueeWidth) - clientRect.Width));
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						{
							DoDrawContinuous(gr, clientRect, new Rectangle(clientRect.Left, clientRect.Top, goaround, clientRect.Height));
							DoDrawContinuous(gr, clientRect, new Rectangle(clientRect.Left + _marqueePosition, clientRect.Top, (clientRect.Width - _marqueePosition), clientRect.Height));
						}
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						{
							DoDrawBlocks(gr, clientRect, new Rectangle(clientRect.Left, clientRect.Top, goaround, clientRect.Height), true);
							DoDrawBlocks(gr, clientRect, new Rectangle(clientRect.Left + _marqueePosition, clientRect.Top, (clientRect.Width - _marqueePosition), clientRect.Height), false);
						}
					}
					break;
			}
		}

		private void DoDrawText(Graphics gr)
		{
			gr.DrawString(this.Text, this.Font, GetBrush(this.ForeColor), new RectangleF(_clientRect.Left, _clientRect.Top, _clientRect.Width, _clientRect.Height), _stringFormat);
		}
		#endregion

		private void MarqueeTimerTick(object sender, EventArgs e)
		{
			PerformStep();
		}

		#region HandleChange
		/// <summary>
		/// Only border and background changes invalidate the background cache. Bar, text and value
		/// changes just repaint over the cached background.
		/// </summary>
		private void HandleChange(ProgressBarChangeType type)
		{
			if ((type & (ProgressBarChangeType.BorderPropertyChanged | ProgressBarChangeType.BackgroundPropertyChanged)) != 0)
			{
				_backgroundValid = false;
			}
			base.Invalidate();
		}
		#endregion
		#endregion

		#region properties

		#region Value

		/// <summary>
		/// Gets or sets the minimum value for the control. 
		/// </summary>
		/// <value> The minimum value for the control. </value>
		[Category("Behavior"), DefaultValue(0)]
		[Description("The minimum value for the control.")]
		public int Minimum
		{
			get { return _minimum; }
			set
			{
				// Negative minimums are raised to 0. Maximum and Value are then pulled up, so
				// Minimum <= Value <= Maximum always holds.
				if (value < 0)
				{
					value = 0;
				}

				if (_minimum != value)
				{
					_minimum = value;
					if (_minimum > _maximum)
					{
						_maximum = _minimum;
					}
					if (_minimum > _value)
					{
						_value = _minimum;
					}
					HandleChange(ProgressBarChangeType.ProgressBarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value for the control. 
		/// </summary>
		/// <value> The maximum value for the control. </value>
		[Category("Behavior"), DefaultValue(100)]
		[Description("The maximum value for the control.")]
		public int Maximum
		{
			get { return _maximum; }
			set
			{
				// Negative maximums are raised to 0. Minimum and Value are pulled down to keep
				// Minimum <= Value <= Maximum.
				if (value < 0)
				{
					value = 0;
				}

				if (_maximum != value)
				{
					_maximum = value;
					if (_maximum < _minimum)
					{
						_minimum = _maximum;
					}
					if (_maximum < _value)
					{
						_value = _maximum;
					}
					HandleChange(ProgressBarChangeType.ProgressBarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the current value for the control. 
		/// </summary>
		/// <value> The current value for the control. </value>
		[Category("Appearance"), DefaultValue(0)]
		[Description("The current value for the control.")]
		public int Value
		{
			get { return _value; }
			set
			{
				// Out-of-range values are clamped rather than rejected.
				if (value < _minimum)
				{
					value = _minimum;
				}
				if (value > _maximum)
				{
					value = _maximum;
				}

				if (_value != value)
				{
					_value = value;
					HandleChange(ProgressBarChangeType.ProgressBarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount by which a call to the <see cref="PerformStep"/> method increases the current position.
		/// </summary>
		/// <value> The amount by which a call to the <see cref="PerformStep"/> method increases the current position of the control.</value>
		[Category("Behavior"), DefaultValue(10)]
		[Description("The amount by which a call to the 'PerformStep' method increases the current position.")]
		public int Step
		{
			get { return _step; }
			// Step is used as-is, so it can be negative. In marquee mode it is the number of
			// pixels moved per tick.
			set { _step = value; }
		}

		#endregion

		#region RightToLeft

		/// <summary>
		/// Gets or sets a value indicating whether the control displays text from right to left.
		/// </summary>
		/// <value>
		/// <b>true</b> if the control will display text from right to left; otherwise, <b>false</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(false)]
		[Description("Determines if the control will display text from right to left.")]
		public bool RightToLeft
		{
			get { return _rightToLeft; }
			set
			{
				if (_rightToLeft != value)
				{
					_rightToLeft = value;
					HandleChange(ProgressBarChangeType.ProgressBarPropertyChanged);
				}
			}
		}
		#endregion

		#region border

		/// <summary>
		/// Gets or sets the border style for the control.
		/// </summary>
		/// <value>One of the <see cref="ProgressBarBorderStyle"/> values.</value>
		[Category("Appearance"), DefaultValue(ProgressBarBorderStyle.Solid)]
		[Description("Determines the border style for the control.")]
		public ProgressBarBorderStyle BorderStyle
		{
			get
			{
				return _borderStyle;
			}
			set
			{
				if (_borderStyle != value)
				{
					// The client rectangle is only adjusted when switching to or from None,
					// because Solid and Rounded share the same 1-pixel inset.
					if (value == ProgressBarBorderStyle.None)
					{
						_clientRect.Size = base.Size;
						_clientRect.X = _clientRect.Y = 0;
					}
					else if (_borderStyle == ProgressBarBorderStyle.None)
					{
						_clientRect.X = _clientRect.Y = 1;
						_clientRect.Width = base.Width - 2;
						_clientRect.Height = base.Height - 2;
					}
					_borderStyle = value;
					HandleChange(ProgressBarChangeType.BorderPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="BorderStyle"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBorderStyle()
		{
			return _borderStyle != ProgressBarBorderStyle.Solid;
		}

		/// <summary>
		/// Gets or sets the border color for the control.
		/// </summary>
		/// <value>The border color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "ControlText")]
		[Description("Determines the border color for the control.")]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				if (_borderColor != value)
				{
					_borderColor = value;
					// The border colour is not drawn when the style is None, so no repaint is
					// needed.
					if (_borderStyle != ProgressBarBorderStyle.None)
					{
						HandleChange(ProgressBarChangeType.BorderPropertyChanged);
					}
				}
			}
		}

		#endregion

		#region background

		/// <summary>
		/// Gets or sets the background color for the control.
		/// </summary>
		/// <value>The background color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "Control")]
		[Description("Determines the background color for the control.")]
		public Color BackgroundColor
		{
			get
			{
				return _backgroundColor;
			}
			set
			{
				if (_backgroundColor != value)
				{
					_backgroundColor = value;
					HandleChange(ProgressBarChangeType.BackgroundPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the background gradient color for the control.
		/// </summary>
		/// <value>The background gradient color for the control.</value>
		[Category("Appearance")]
		[Description("Determines the background gradient color for the control.")]
		public GradientColor BackgroundGradientColor
		{
			get
			{
				return _backgroundGradientColor;
			}
			set
			{
				if (_backgroundGradientColor != value)
				{
					// The old gradient is unsubscribed before the swap, so its later changes no
					// longer repaint this control. A null value is not accepted here.
					_backgroundGradientColor.PropertyChanged -= new EventHandler(BackgroundGradientColor_PropertyChanged);
					_backgroundGradientColor = value;
					_backgroundGradientColor.PropertyChanged += new EventHandler(BackgroundGradientColor_PropertyChanged);
					HandleChange(ProgressBarChangeType.BackgroundPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="BackgroundGradientColor"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBackgroundGradientColor()
		{
			// The default gradient is all-transparent, with middle offsets of 50 and a horizontal
			// direction. Anything else is saved.
			return (_backgroundGradientColor.StartColor != Color.Transparent ||
				_backgroundGradientColor.EndColor != Color.Transparent ||
				_backgroundGradientColor.MiddleColor1 != Color.Transparent ||
				_backgroundGradientColor.MiddleColor2 != Color.Transparent ||
				_backgroundGradientColor.MiddleColor1Offset != 50 ||
				_backgroundGradientColor.MiddleColor2Offset != 50 ||
				_backgroundGradientColor.FillDirection != FillDirection.Horizontal);
		}

		private void BackgroundGradientColor_PropertyChanged(object sender, EventArgs e)
		{
			HandleChange(ProgressBarChangeType.BackgroundPropertyChanged);
		}

		/// <summary>
		/// Gets or sets a image used to draw the background for the control.
		/// </summary>
		/// <value>An <see cref="Image"/> used to draw the background for the control.</value>
		[Category("Appearance")]
		[Description("Determines an image used to draw the background for the control.")]
		public Image BackgroundImage
		{
			get
			{
				return _backgroundImage;
			}
			set
			{
				if (_backgroundImage != value)
				{
					_backgroundImage = value;
					HandleChange(ProgressBarChangeType.BackgroundPropertyChanged);
				}
			}
		}
		#endregion

		#region bar

		/// <summary>
		/// Gets or sets the bar style for the control.
		/// </summary>
		/// <value>One of the <see cref="ProgressBarBarStyle"/> values.</value>
		[Category("Appearance"), DefaultValue(ProgressBarBarStyle.Continuous)]
		[Description("Determines the style of the bar.")]
		public ProgressBarBarStyle BarStyle
		{
			get
			{
				return _barStyle;
			}
			set
			{
				if (_barStyle != value)
				{
					_barStyle = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="BarStyle"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBarStyle()
		{
			return _barStyle != ProgressBarBarStyle.Continuous;
		}

		/// <summary>
		/// Gets or sets the bar color for the control.
		/// </summary>
		/// <value>The bar color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "Highlight")]
		[Description("Determines the bar color for the control.")]
		public Color BarColor
		{
			get
			{
				return _barColor;
			}
			set
			{
				if (_barColor != value)
				{
					_barColor = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the bar gradient color for the control.
		/// </summary>
		/// <value>The bar gradient color for the control.</value>
		[Category("Appearance")]
		[Description("Determines the bar gradient color for the control.")]
		public GradientColor BarGradientColor
		{
			get
			{
				return _barGradientColor;
			}
			set
			{
				if (_barGradientColor != value)
				{
					_barGradientColor.PropertyChanged -= new EventHandler(BarGradientColor_PropertyChanged);
					_barGradientColor = value;
					_barGradientColor.PropertyChanged += new EventHandler(BarGradientColor_PropertyChanged);
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="BarGradientColor"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBarGradientColor()
		{
			return (_barGradientColor.StartColor != Color.Transparent ||
				_barGradientColor.EndColor != Color.Transparent ||
				_barGradientColor.MiddleColor1 != Color.Transparent ||
				_barGradientColor.MiddleColor2 != Color.Transparent ||
				_barGradientColor.MiddleColor1Offset != 50 ||
				_barGradientColor.MiddleColor2Offset != 50 ||
				_barGradientColor.FillDirection != FillDirection.Horizontal);
		}

		private void BarGradientColor_PropertyChanged(object sender, EventArgs e)
		{
			HandleChange(ProgressBarChangeType.BarPropertyChanged);
		}

		/// <summary>
		/// Gets or sets the bar block width for the control.
		/// </summary>
		/// <value>The bar block width for the control.</value>
		[Category("Appearance"), DefaultValue(10)]
		[Description("Determines the bar block width for the control.")]
		public int BarBlockWidth
		{
			get
			{
				return _barBlockWidth;
			}
			set
			{
				// Blocks are at least 2 pixels wide. With a bar border each fill is inset by 2,
				// which leaves at least 0.
				if (value < 2)
				{
					value = 2;
				}
				if (_barBlockWidth != value)
				{
					_barBlockWidth = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the bar block space for the control.
		/// </summary>
		/// <value>The bar block space for the control.</value>
		[Category("Appearance"), DefaultValue(2)]
		[Description("Determines the bar block space for the control.")]
		public int BarBlockSpace
		{
			get
			{
				return _barBlockSpace;
			}
			set
			{
				// The gap is at least 1 pixel, so blockStep is always positive and the block-count
				// division is never by zero.
				if (value < 1)
				{
					value = 1;
				}
				if (_barBlockSpace != value)
				{
					_barBlockSpace = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the bar margins for the control.
		/// </summary>
		/// <value>The bar margins for the control.</value>
		[Category("Appearance")]
		[Description("Determines the bar margins for the control.")]
		public MarginPadding BarMargins
		{
			get
			{
				return _barMargins;
			}
			set
			{
				// Negative margins are rejected with an exception, unlike the value properties,
				// which clamp.
				if (value.Left < 0 || value.Right < 0 || value.Top < 0 || value.Bottom < 0)
				{
					throw new ArgumentOutOfRangeException("BarMargins", "Value of '" + value.ToString() + "' is not valid for 'BarMargins'. 'BarMargins' must be greater than or equal to 0.");
				}
				if (_barMargins != value)
				{
					_barMargins = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="BarMargins"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected bool ShouldSerializeBarMargins()
		{
			return _barMargins != MarginPadding.Default;
		}

		/// <summary>
		/// Gets or sets a value indicating how the control's bar is filled.
		/// </summary>
		/// <value>One of the <see cref="ProgressBarBarFillStyle"/> values.</value>
		[Category("Appearance"), DefaultValue(ProgressBarBarFillStyle.Stretched)]
		[Description("Determines how the control's bar is filled.")]
		public ProgressBarBarFillStyle BarFillStyle
		{
			get
			{
				return _barFillStyle;
			}
			set
			{
				if (_barFillStyle != value)
				{
					_barFillStyle = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="BarFillStyle"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBarFillStyle()
		{
			return _barFillStyle != ProgressBarBarFillStyle.Stretched;
		}

		/// <summary>
		/// Gets or sets the bar border style for the control.
		/// </summary>
		/// <value>One of the <see cref="ProgressBarBorderStyle"/> values.</value>
		[Category("Appearance"), DefaultValue(ProgressBarBorderStyle.None)]
		[Description("Determines the bar border style for the control.")]
		public ProgressBarBorderStyle BarBorderStyle
		{
			get
			{
				return _barBorderStyle;
			}
			set
			{
				if (_barBorderStyle != value)
				{
					_barBorderStyle = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="BarBorderStyle"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeBarBorderStyle()
		{
			return _barBorderStyle != ProgressBarBorderStyle.None;
		}

		/// <summary>
		/// Gets or sets the bar border color for the control.
		/// </summary>
		/// <value>The bar border color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "ControlDark")]
		[Description("Determines the bar border color for the control.")]
		public Color BarBorderColor
		{
			get
			{
				return _barBorderColor;
			}
			set
			{
				if (_barBorderColor != value)
				{
					_barBorderColor = value;
					if (_barBorderStyle != ProgressBarBorderStyle.None)
					{
						HandleChange(ProgressBarChangeType.BarPropertyChanged);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a image used to draw the control's bar.
		/// </summary>
		/// <value>An <see cref="Image"/> used to draw the control's bar.</value>
		[Category("Appearance")]
		[Description("Determines an image used to draw the control's bar.")]
		public Image BarImage
		{
			get
			{
				return _barImage;
			}
			set
			{
				if (_barImage != value)
				{
					_barImage = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets a color that will appear as transparent when the <see cref="BarImage"/> is drawn.
		/// </summary>
		/// <value>A <see cref="Color"/> that will appear as transparent when the <see cref="BarImage"/> is drawn.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "Transparent")]
		[Description("Determines a color that will appear as transparent when the 'BarImage' is drawn.")]
		public Color BarImageTransparentColor
		{
			get
			{
				return _barImageTransparentColor;
			}
			set
			{
				if (_barImageTransparentColor != value)
				{
					_barImageTransparentColor = value;
					// Color.Transparent means no colour key. Any other colour becomes an
					// exact-match key, making that colour see-through in the bar image.
					if (_barImageTransparentColor == Color.Transparent)
					{
						_imageAttributes.ClearColorKey();
					}
					else
					{
						_imageAttributes.SetColorKey(_barImageTransparentColor, _barImageTransparentColor);
					}

					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}


		#endregion

		#region marquee
		/// <summary>
		/// Gets or sets the current animation speed of the bar style marquee.
		/// </summary>
		/// <value>The animation speed of the bar style marquee.</value>
		[Category("Behavior"), DefaultValue(100)]
		[Description("Determines the current animation speed of the bar style marquee.")]
		public int MarqueeAnimationSpeed
		{
			get
			{
				return _marqueeTimer.Interval;
			}
			set
			{
				// This changes the timer interval only. It does not start the animation;
				// StartMarquee does.
				if (_marqueeTimer.Interval != value)
				{
					_marqueeTimer.Interval = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the current number of blocks in the bar style marquee visualization.
		/// </summary>
		/// <value>The number of blocks in the bar style marquee visualization.</value>
		[Category("Behavior"), DefaultValue(3)]
		[Description("Determines the current number of blocks in the bar style marquee visualization.")]
		public int MarqueeBlockCount
		{
			get
			{
				return _marqueeBlockCount;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("MarqueeBlockCount", "Value of '" + value.ToString() + "' is not valid for 'MarqueeBlockCount'. 'MarqueeBlockCount' must be greater than or equal to 1.");
				}


				if (_marqueeBlockCount != value)
				{
					_marqueeBlockCount = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the current width of the bar style marquee.
		/// </summary>
		/// <value>The width of the bar style marquee.</value>
		[Category("Behavior"), DefaultValue(20)]
		[Description("Determines the current width of the bar style marquee.")]
		public int MarqueeWidth
		{
			get
			{
				return _marqueeWidth;
			}
			set
			{
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException("MarqueeWidth", "Value of '" + value.ToString() + "' is not valid for 'MarqueeWidth'. 'MarqueeWidth' must be greater than or equal to 1.");
				}

				if (_marqueeWidth != value)
				{
					_marqueeWidth = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}


		/// <summary>
		/// Gets or sets the current style of the bar style marquee.
		/// </summary>
		/// <value>One of the <see cref="ProgressBarMarqueeStyle"/> values.</value>
		[Category("Behavior"), DefaultValue(ProgressBarMarqueeStyle.Move)]
		[Description("Determines the current style of the bar style marquee.")]
		public ProgressBarMarqueeStyle MarqueeStyle
		{
			get
			{
				return _marqueeStyle;
			}
			set
			{
				if (_marqueeStyle != value)
				{
					_marqueeStyle = value;
					HandleChange(ProgressBarChangeType.BarPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="MarqueeStyle"/> property should be serialized.
		/// </summary>
		/// <returns><b>false</b> if the current value is the default value, otherwise <b>true</b>.</returns>
		protected virtual bool ShouldSerializeMarqueeStyle()
		{
			return _marqueeStyle != ProgressBarMarqueeStyle.Move;
		}
		#endregion

		#region text

		/// <summary>
		/// Gets or sets the text output format for the current progress visualization.
		/// </summary>
		/// <value>The text to display if the text visualization is enabled.</value>
		[Browsable(false)]
		[Description("Determines the text to display if the text visualization is enabled.")]
		public override string Text
		{
			// The displayed text is always computed from the format, so the setter ignores what is
			// assigned. {0} is the fraction done, {1} the value, {2} the minimum and {3} the
			// maximum. For example, value 25 of 0..100 gives 0.25, which "{0:P0}" shows as 25
			// percent in the current culture's style.
			get
			{
				float position = 1;
				// When Minimum equals Maximum the fraction is taken as 1, to avoid dividing by
				// zero.
				if (_minimum != _maximum)
				{
					position = (float)(_value - _minimum) / (float)(_maximum - _minimum);
				}
				if (_textOutputFormat != null)
				{
					return string.Format(_textOutputFormat, position, _value, _minimum, _maximum);
				}
				else
				{
					return "{0:P0}";
				}
			}
			set
			{
				// nothing to do here
			}
		}

		/// <summary>
		/// Gets or sets the fore color for the control.
		/// </summary>
		/// <value>The fore color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "ControlText")]
		[Description("Determines the fore color for the control.")]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				if (base.ForeColor != value)
				{
					base.ForeColor = value;
					HandleChange(ProgressBarChangeType.TextPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of the control.
		/// </summary>
		/// <value>The font of the control.</value>
		[Category("Appearance")]
		[Description("Determines the font of the control.")]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (base.Font != value)
				{
					base.Font = value;
					HandleChange(ProgressBarChangeType.TextPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text output format for the current progress visualization.
		/// </summary>
		/// <value>The text to display if the text visualization is enabled.</value>
		[Category("Appearance")]
		[Description("Determines the current progress visualization.")]
		public string TextOutputFormat
		{
			get
			{
				return _textOutputFormat;
			}
			set
			{
				if (_textOutputFormat != value)
				{
					_textOutputFormat = value;
					HandleChange(ProgressBarChangeType.TextPropertyChanged);
				}
			}
		}


		/// <summary>
		/// Gets or sets the text alignment for the current progress visualization.
		/// </summary>
		/// <value>An <see cref="HorizontalAlignment"/> value that determines the text alignment.</value>
		[Category("Appearance"), DefaultValue(HorizontalAlignment.Center)]
		[Description("Determines the current text alignment for the text visualization.")]
		public HorizontalAlignment TextAlignment
		{
			get
			{
				return _textAlignment;
			}
			set
			{
				if (_textAlignment != value)
				{
					_textAlignment = value;
					// Only horizontal alignment changes. Vertical alignment stays centred, as set
					// in the constructor.
					switch (_textAlignment)
					{
						case HorizontalAlignment.Left:
							_stringFormat.Alignment = StringAlignment.Near;
							break;
						case HorizontalAlignment.Center:
							_stringFormat.Alignment = StringAlignment.Center;
							break;
						case HorizontalAlignment.Right:
							_stringFormat.Alignment = StringAlignment.Far;
							break;
						default:
							break;
					}
					HandleChange(ProgressBarChangeType.TextPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show text in the control.
		/// </summary>
		/// <value><b>true</b> if the control displays text, otherwise <b>false</b>.</value>
		[Category("Appearance"), DefaultValue(false)]
		[Description("Determines whether to show text in the control.")]
		public bool ShowText
		{
			get
			{
				return _showText;
			}
			set
			{
				if (_showText != value)
				{
					_showText = value;
					HandleChange(ProgressBarChangeType.TextPropertyChanged);
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the background color for the control.
		/// Note that background behind the progress bar is determined by the control's parent.
		/// </summary>
		/// <value>The background color for the control.</value>
		[Category("Appearance"), DefaultValue(typeof(Color), "Control")]
		[Description("Determines the background color for the control.")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			// The setter ignores assignments. The area behind the control comes from the parent,
			// and the Rounded corners are painted in the parent's back colour.
			set
			{
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Advances the current position of the progress bar by the specified value.
		/// </summary>
		/// <param name="value">The amount by which to increment.</param>
		public void Increment(int value)
		{
			// Increment does nothing in marquee styles, where the value is not shown. Results are
			// clamped to the range.
			if (_barStyle != ProgressBarBarStyle.MarqueeBlocks && _barStyle != ProgressBarBarStyle.MarqueeContinuous)
			{
				this._value += value;
				if (this._value < this._minimum)
					this._value = this._minimum;
				if (this._value > this._maximum)
					this._value = this._maximum;
				base.Invalidate();
			}
		}

		/// <summary>
		/// Advances the current position of the progress bar by one <see cref="Step"/>.
		/// </summary>
		public void PerformStep()
		{
			// In marquee styles PerformStep moves the animation instead of changing Value. The
			// marquee timer calls it on each tick.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				// This must match the bar rectangle that OnPaint builds from _clientRect and the
				// margins, or the wrap points will not match what is drawn.
				Rectangle clientRect = _clientRect;
				clientRect.Offset(_barMargins.Left, _barMargins.Top);
				clientRect.Width -= _barMargins.Left + _barMargins.Right;
				clientRect.Height -= _barMargins.Top + _barMargins.Bottom;
				int rectWidth = _marqueeWidth;
				if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
				{
					rectWidth = ((_marqueeBlockCount -1) * (_barBlockWidth + _barBlockSpace)) + _barBlockWidth;
				}

				// The marquee advances by Step pixels in the current direction (+1 or -1). The
				// branches below then wrap it or bounce it back into range.
				_marqueePosition = _marqueePosition + _step * _marqueeDirection;


				switch (_marqueeStyle)
				{
					case ProgressBarMarqueeStyle.Move:
						if (_marqueePosition >= clientRect.Width)
						{
							// Move wraps once the marquee is fully off one side. For example, with
							// a width of 100, a marquee of 20 and position 105, the new position
							// is 105 - 120 = -15, so it re-enters partly visible on the left.
							_marqueePosition = _marqueePosition - (clientRect.Width + rectWidth);
						}
						else if (_marqueePosition <= -rectWidth)
						{
							_marqueePosition = _marqueePosition + (clientRect.Width + rectWidth);
						}
						break;
					case ProgressBarMarqueeStyle.MoveInside:
						if (_marqueePosition >= clientRect.Width)
						{
							// MoveInside wraps by the bar width alone, because drawing splits an
							// overflowing marquee across both edges instead of letting it leave
							// the bar.
							_marqueePosition = _marqueePosition - (clientRect.Width);
						}
						else if (_marqueePosition < 0)
						{
							_marqueePosition = _marqueePosition + (clientRect.Width);
						}
						break;
					case ProgressBarMarqueeStyle.Bounce:
						// Bounce turns around only after the marquee has fully left the left edge.
						// The position is then pinned to -rectWidth, so for a 20-pixel marquee at
						// -25 it becomes -20 and heads back in.
						if (_marqueePosition < -rectWidth)
						{
							_marqueeDirection = _marqueeDirection * -1;
							_marqueePosition = _marqueePosition - (rectWidth + _marqueePosition);
						}
						else if ((_marqueePosition) >= clientRect.Width)
						{
							_marqueeDirection = _marqueeDirection * -1;
							// On the right, Bounce pins the position to the bar width, which is
							// just fully off the right edge, before reversing.
							_marqueePosition = _marqueePosition - ((_marqueePosition) - (clientRect.Width));
						}
						break;
					case ProgressBarMarqueeStyle.BounceInside:
						if (_marqueePosition < 0)
						{
							_marqueeDirection = _marqueeDirection * -1;
							// BounceInside reflects a negative position about zero, so -4 becomes
							// 4, keeping the marquee fully inside.
							_marqueePosition = _marqueePosition * -1;
						}
						else if (_marqueePosition + rectWidth >= clientRect.Width)
						{
							_marqueeDirection = _marqueeDirection * -1;
							// This pulls the marquee back so its right edge touches the bar edge.
							// For example, with a width of 100, a marquee of 20 and position 85,
							// the new position is 85 - 5 = 80.
							_marqueePosition = _marqueePosition - ((_marqueePosition + rectWidth) - (clientRect.Width));
						}
						break;
				}
			}
			else
			{
				_value += _step;
				if (_value < _minimum)
				{
					_value = _minimum;
				}
				if (_value > _maximum)
				{
					_value = _maximum;
				}
			}
			base.Invalidate();
		}

		/// <summary>
		/// Starts marquee animation on the control.
		/// </summary>
		/// <remarks>The marquee animation only works on <see cref="BarStyle"/> marquee values.</remarks>
		public void StartMarquee()
		{
			// The timer starts only for marquee styles. Changing BarStyle later does not stop a
			// running timer, though PerformStep then changes Value on each tick.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				_marqueeTimer.Enabled = true;
			}
		}
		/// <summary>
		/// Stops marquee animation on the control.
		/// </summary>
		/// <remarks>The marquee animation only works on <see cref="BarStyle"/> marquee values.</remarks>
		public void StopMarquee()
		{
			_marqueeTimer.Enabled = false;
		}
		/// <summary>
		/// Restarts marquee animation on the control.
		/// </summary>
		/// <remarks>The marquee animation only works on <see cref="BarStyle"/> marquee values.</remarks>
		public void ResetMarquee()
		{
			// The marquee returns to the left edge moving right. The timer state is left as it
			// was.
			_marqueePosition = 0;
			_marqueeDirection = 1;
			base.Invalidate();
		}
		#endregion
	}
}
