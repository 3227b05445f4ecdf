/*
 * A scroll bar element built on UIScrollIndicator, with an up/left button, a down/right button and
 * a thumb on a track between them. The layout and size properties feed two places:
 * OnLayoutUpdated, which places the two buttons, and ContentRectangle, which removes their space
 * to leave the track. Painting draws the background and whichever buttons meet the clip, then
 * optional track highlights, then the base content. OnMouseDown hit-tests the buttons and the
 * track and stores a nested handler, which steps the value on a timer, drags the thumb or jumps it
 * to the pointer. A small EventArgs class carries the orientation, scroll type and new position of
 * a scroll.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>Represents the scroll bar.</summary>
	public class UIScrollBar : UIScrollIndicator
	{
		/// <summary>Initializes a new instance of the horizontal scroll bar.</summary>
		public UIScrollBar()
			: this(System.Windows.Forms.Orientation.Horizontal)
		{
		}

		/// <summary>
		/// Read only in OnMouseDown: Jump makes a click on the track centre the thumb under the
		/// pointer, and any other value pages by LargeChange. The field starts at the enum's zero
		/// value.
		/// </summary>
		private ScrollBarTrackClickBehavior m_ScrollBarTrackClickBehavior;
		/// <summary>
		/// Read by OnLayoutUpdated and ContentRectangle; None hides both buttons and gives the
		/// whole width or height to the track.
		/// </summary>
		private ScrollBarArrowButtonsLayout m_ScrollBarArrowButtonsLayout = ScrollBarArrowButtonsLayout.Edges;
		/// <summary>
		/// Both highlight brushes stay null until their getters first run; OnPaint checks them with
		/// UIBrushBase.IsNull before drawing.
		/// </summary>
		private UIRoundedBrush m_HighTrackHighlight = null;
		private UIRoundedBrush m_LowTrackHighlight = null;

		/// <summary>
		/// LargeChange is the step for a click on the track beside the thumb, and SmallChange is
		/// the step for the arrow buttons; both setters refuse values of zero or less.
		/// </summary>
		private int m_largeChange = 10;
		private int m_smallChange = 1;

		/// <summary>
		/// The thickness of each arrow button along the scroll axis, in pixels.
		/// </summary>
		private int m_buttonSize = 18;

		private Renvaren.UIElements.Thickness m_buttonPadding = Renvaren.UIElements.Thickness.Empty;

		/// <summary>
		/// Timer interval in milliseconds for repeats after the first 300 ms pause of a held press.
		/// </summary>
		private int m_repeatDelay = 20;

		/// <summary>
		/// Always paints both track highlights on every paint; otherwise a highlight shows only
		/// while the track is held down for paging.
		/// </summary>
		private HighlightTrackMode m_highLowHighlightMode = HighlightTrackMode.OnMouseEvent;

		/// <summary>Determines the orientation of the scroll bar.</summary>
		/// <param name="bOrientation">Orientation.</param>
		public UIScrollBar(Orientation bOrientation)
			: base(bOrientation)
		{
			m_minTrackSize = 20;
			SetFlags(ElementInternalFlags.TransparentMouse, false);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// The button size scales by the width factor only, whatever the orientation, and the
			// cast truncates: 18 * 1.25 = 22.5 gives 22. Padding scales per axis.
			m_buttonSize = (int)(m_buttonSize * factor.Width);
			m_buttonPadding.Scale(factor.Width, factor.Height);
			base.ScaleElement(factor, specified);
		}


		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(200, 20);
			}
		}

		/// <summary>Determines whether the scroll bar shows up-down buttons or not.</summary>
		[DefaultValue(ScrollBarArrowButtonsLayout.Edges), XmlAttribute]
		public ScrollBarArrowButtonsLayout ArrowButtonsLayout
		{
			get { return m_ScrollBarArrowButtonsLayout; }
			set
			{
				if (m_ScrollBarArrowButtonsLayout != value)
				{
					m_ScrollBarArrowButtonsLayout = value;
					// The bounds flag is raised before UpdateLayout, because both the button
					// placement and ContentRectangle depend on this layout.
					SetFlags(ElementInternalFlags.RecalculateBounds, true);
					UpdateLayout();
				}
			}
		}

		/// <summary>Specifies how the Scroller responds to mouse clicks on the scroll bar.</summary>
		[XmlAttribute, DefaultValue(ScrollBarTrackClickBehavior.Scroll)]
		public ScrollBarTrackClickBehavior TrackClickBehavior
		{
			get { return m_ScrollBarTrackClickBehavior; }
			set
			{
				if (m_ScrollBarTrackClickBehavior != value)
				{
					// Only stored; the new behaviour applies from the next OnMouseDown.
					m_ScrollBarTrackClickBehavior = value;
				}
			}
		}

		/// <summary>Determines the value that is added or subtracted when a mouse is clicked.</summary>
		[DefaultValue(10), XmlAttribute]
		public int LargeChange
		{
			get { return m_largeChange; }
			set
			{
				// A value that is unchanged, zero or negative is ignored without notice, so no
				// change event is raised.
				if (m_largeChange != value && value > 0)
				{
					m_largeChange = value;
					OnScrollPropertyChanged(ScrollerPropery.LargeChange);
				}
			}
		}

		/// <summary>Determines the value that is added or subtracted when scrolled one mouse wheel click.</summary>
		[DefaultValue(1), XmlAttribute]
		public int SmallChange
		{
			get { return m_smallChange; }
			set
			{
				if (m_smallChange != value && value > 0)
				{
					m_smallChange = value;
					OnScrollPropertyChanged(ScrollerPropery.SmallChange);
				}
			}
		}

		/// <summary>Determines the size of up-down buttons.</summary>
		[XmlAttribute, DefaultValue(18)]
		public int ButtonSize
		{
			get { return m_buttonSize; }
			set
			{
				if (m_buttonSize != value)
				{
					// Any value is accepted here, including zero or negative, and the layout is
					// redone straight away.
					m_buttonSize = value;
					UpdateLayout();
				}
			}
		}

		protected bool ShouldSerializeButtonSize()
		{
			// The default is compared as 18 scaled by Constants.DPIScaleX, so a size equal to that
			// scaled value is not serialized.
			return (m_buttonSize != Constants.DPIScaleX(18));
		}


		/// <summary>Determines the button padding for up-down buttons.</summary>
		[XmlAttribute]
		public Thickness ButtonPadding
		{
			get { return m_buttonPadding; }
			set
			{
				if (m_buttonPadding != value)
				{
					m_buttonPadding = value;
					UpdateLayout();
				}
			}
		}

		protected bool ShouldSerializeButtonPadding()
		{
			return m_buttonPadding != Renvaren.UIElements.Thickness.Empty;
		}

		/// <summary>Determines the speed of repeat actions when two buttons areclicked.</summary>
		[XmlAttribute, DefaultValue(20)]
		public int RepeatDelay
		{
			get { return m_repeatDelay; }
			set
			{
				if (m_repeatDelay != value)
				{
					// Only stored; MouseHandler reads it on the first timer tick of each press, so
					// a change applies to the next hold.
					m_repeatDelay = value;
				}
			}
		}

		/// <summary>Button that is placed on top or on the left.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton UpButton
		{
			get
			{
				// The button template is created on first access. The cast relies on
				// OnCreateButton returning a UISpinButton for every non-thumb type.
				if (m_templates[(int)ButtonType.UpButton] == null)
					CreateButton(ButtonType.UpButton);
				return (UISpinButton)m_templates[(int)ButtonType.UpButton];
			}
		}

		/// <summary>Button that is placed at buttom or right.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton DownButton
		{
			get
			{
				if (m_templates[(int)ButtonType.DownButton] == null)
					CreateButton(ButtonType.DownButton);
				return (UISpinButton)m_templates[(int)ButtonType.DownButton];
			}
		}

		[DefaultValue(HighlightTrackMode.OnMouseEvent), XmlAttribute]
		public HighlightTrackMode HighLowTrackHighlightMode
		{
			get { return m_highLowHighlightMode; }
			set
			{
				if (m_highLowHighlightMode != value)
				{
					m_highLowHighlightMode = value;
					Invalidate();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRoundedBrush HighTrackHighlight
		{
			get
			{
				// Reading this property allocates a brush. ShouldSerializeHighTrackHighlight and
				// ShouldSerializeLowTrackHighlight test the fields directly, so asking whether to
				// serialize does not create a brush.
				if (m_HighTrackHighlight == null)
					m_HighTrackHighlight = new UIRoundedBrush();
				return m_HighTrackHighlight;
			}
		}
		protected bool ShouldSerializeHighTrackHighlight()
		{
			return m_HighTrackHighlight != null && !m_HighTrackHighlight.IsEmpty;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRoundedBrush LowTrackHighlight
		{
			get
			{
				if (m_LowTrackHighlight == null)
					m_LowTrackHighlight = new UIRoundedBrush();
				return m_LowTrackHighlight;
			}
		}
		protected bool ShouldSerializeLowTrackHighlight()
		{
			return m_LowTrackHighlight != null && !m_LowTrackHighlight.IsEmpty;
		}

		[XmlAttribute]
		public Color ArrowsColor
		{
			// ArrowsColor reads and writes ForeColor. The setter also sets each button's own
			// ForeColor to Transparent; reading UpButton and DownButton there creates the buttons
			// if they do not exist yet.
			get { return this.ForeColor; }
			set
			{
				this.ForeColor = value;
				UpButton.ForeColor = Color.Transparent;
				DownButton.ForeColor = Color.Transparent;
			}
		}

		protected bool ShouldSerializeArrowsColor()
		{
			return ShouldSerializeForeColor();
		}

		#region Platform dependent implementation
		internal override UIButton OnCreateButton(ButtonType type)
		{
			// The thumb gets a UIScrollThumb with line grips; every other type gets a
			// UISpinButton.
			if (type == ButtonType.Thumb)
				return new UIScrollThumb(ScrollBarThumbGripStyle.Lines);
			return new UISpinButton();
		}

		protected internal override void OnLayoutUpdated()
		{
			// The base layout runs first, then each arrow button gets an ElementLayout anchored by
			// orientation and ArrowButtonsLayout. With End, the up button is offset from the
			// bottom by one extra button size so it sits next to the down button; with Beginning,
			// the down button is offset from the top the same way. For example, with size 18 and
			// zero padding, the two buttons fill the last 36 pixels.
			base.OnLayoutUpdated();
			UISpinButton a = null;
			if (null != (a = this.UpButton))
			{
				if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.None)
				{
					a.Visible = false;
				}
				else
				{
					a.Visible = true;
					if (Orientation == Orientation.Vertical)
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges ||
							m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
							a.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, m_buttonPadding.Left,
								m_buttonPadding.Top, m_buttonPadding.Right, 0, 0, m_buttonSize);
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
							a.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, m_buttonPadding.Left, 0,
								m_buttonPadding.Right, m_buttonPadding.Bottom + m_buttonSize, 0, m_buttonSize);
						a.AdornmentType = AdornmentType.UpArrow;
					}
					else
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges ||
							m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
							a.m_layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, m_buttonPadding.Left,
								m_buttonPadding.Top, 0, m_buttonPadding.Bottom, m_buttonSize, 0);
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
							a.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0,
								m_buttonPadding.Top, m_buttonPadding.Right + m_buttonSize, m_buttonPadding.Bottom, m_buttonSize, 0);
						a.AdornmentType = AdornmentType.LeftArrow;
					}
					// The arrow picked for this orientation is also stored as the default
					// adornment.
					a.DefaultAdornmentType = a.AdornmentType;
				}
			}
			if (null != (a = this.DownButton))
			{
				if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.None)
				{
					a.Visible = false;
				}
				else
				{
					a.Visible = true;
					if (Orientation == Orientation.Vertical)
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges ||
							m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
							a.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, m_buttonPadding, new Size(0, m_buttonSize));
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
							a.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, m_buttonPadding.Left,
								m_buttonPadding.Top + m_buttonSize, m_buttonPadding.Right, 0, 0, m_buttonSize);
						a.AdornmentType = AdornmentType.DownArrow;
					}
					else
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges ||
							m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
							a.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, m_buttonPadding, new Size(m_buttonSize, 0));
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
							a.m_layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, m_buttonPadding.Left + m_buttonSize,
								m_buttonPadding.Top, 0, m_buttonPadding.Bottom, m_buttonSize, 0);
						a.AdornmentType = AdornmentType.RightArrow;
					}
					a.DefaultAdornmentType = a.AdornmentType;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Rectangle ContentRectangle
		{
			get
			{
				// The track area is the element size minus the border and Padding on each side,
				// minus the space the buttons take. Example: horizontal, Edges, width 200, height
				// 20, border 1, Padding 2, ButtonSize 18, zero button padding. Left = 1 + 2 + 18 =
				// 21, width = 200 - 36 - (2 + 4) = 158, top = 3, height = 20 - 6 = 14.
				Size sz = this.Size;

				int border = BorderOffset;
				int left = border + Padding.Left;
				int top = border + Padding.Top;
				if (m_ScrollBarArrowButtonsLayout != ScrollBarArrowButtonsLayout.None)
				{
					if (Orientation == Orientation.Horizontal)
					{
						if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							// Beginning puts both buttons before the track, so the track is
							// shifted and shrunk by two button sizes plus the leading padding.
							int offset = this.m_buttonPadding.Left + 2 * this.ButtonSize;
							left += offset;
							sz.Width -= offset;
						}
						else if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							// End leaves the left edge alone and only cuts two button sizes plus
							// the trailing padding from the width.
							sz.Width -= this.ButtonSize * 2 + this.ButtonPadding.Right;
						}
						else
						{
							left += this.ButtonSize + this.ButtonPadding.Left;
							sz.Width -= this.ButtonSize * 2 + this.ButtonPadding.Horizontal;
						}
					}
					else
					{
						if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							int offset = this.m_buttonPadding.Top + 2 * this.ButtonSize;
							top += offset;
							sz.Height -= offset;
						}
						else if (ArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							sz.Height -= this.ButtonSize * 2 + this.ButtonPadding.Bottom;
						}
						else
						{
							top += this.ButtonSize + this.ButtonPadding.Top;
							sz.Height -= this.ButtonSize * 2 + this.ButtonPadding.Vertical;
						}
					}
				}

				// The border is subtracted on both sides of each axis.
				border = 2 * border;
				return new Rectangle(left, top,
							sz.Width - (border + Padding.Horizontal),
							sz.Height - (border + Padding.Vertical));
			}
		}

		/// <summary>
		/// Each out parameter gets a visible button that needs painting, or null. Each button is
		/// first laid out against parentArea with SetBounds. Its bounds are relative to the scroll
		/// bar, so they are offset by m_Bounds.Location before the test. On WinCE the test is GDI
		/// RectVisible on the device context; elsewhere it is the paint clip rectangle.
		/// </summary>
		private void IsInvalidated(UIPaintEventArgs e, out UIButton upBtn, out UIButton downBtn, Rectangle parentArea)
		{
			Point p = m_Bounds.Location;
			upBtn = UpButton;
			if (upBtn != null && !upBtn.ElementIsVisible)
				upBtn = null;
			downBtn = DownButton;
			if (downBtn != null && !downBtn.ElementIsVisible)
				downBtn = null;

			System.Drawing.Graphics g = null;
			if (UIRectangle.WinCEPlatform)
				g = e.OutGraphics;
			if (g != null)
			{
				// The device context is released in finally, so the Graphics can be used again
				// even if a test throws.
				IntPtr hdc = g.GetHdc();
				try
				{
					if (upBtn != null)
					{
						upBtn.SetBounds(parentArea);
						Rectangle r =
							upBtn.Bounds;
						r.Offset(p.X, p.Y);
						HDCApi.RECT rect = new HDCApi.RECT(r);
						if (HDCApi.RectVisible(hdc, ref rect) == 0)
						{
							upBtn = null;
						}
					}

					if (downBtn != null)
					{
						downBtn.SetBounds(parentArea);
						Rectangle r = downBtn.Bounds;
						r.Offset(p.X, p.Y);
						HDCApi.RECT rect = new HDCApi.RECT(r);
						if (HDCApi.RectVisible(hdc, ref rect) == 0)
							downBtn = null;
					}
				}
				finally
				{
					g.ReleaseHdc(hdc);
				}
			}
			else
			{
				Rectangle clip = e.ClipRectangle;
				if (upBtn != null)
				{
					upBtn.SetBounds(parentArea);
					Rectangle r = upBtn.Bounds;
					r.Offset(p.X, p.Y);
					if (!clip.IntersectsWith(r))
						upBtn = null;
				}

				if (downBtn != null)
				{
					downBtn.SetBounds(parentArea);
					Rectangle r =
						downBtn.Bounds;
					r.Offset(p.X, p.Y);
					if (!clip.IntersectsWith(r))
						downBtn = null;
				}
			}
		}

		internal protected override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			int border = BorderThickness;
			UIClip recycleClip = UIClip.Empty;
			UIClip oldClip = e.Clip;
			// parentRect is the element's own area inset by BorderThickness on every side; for a
			// 200x20 bar with border 1 it is (1, 1, 198, 18).
			Rectangle parentRect = new Rectangle(border, border,
						m_Bounds.Width - 2 * border,
						m_Bounds.Height - 2 * border);
			if (m_actualDrawObjects.HasFill)
				m_actualDrawObjects.FillRectangle(e, m_Bounds, p);
			// When this condition holds, a temporary clip to m_Bounds is installed and kept in
			// recycleClip so it can be undone after the buttons are drawn.
			if (!m_actualDrawObjects.HasRoundClip &&
				m_buttonPadding.Top < -border ||
				m_buttonPadding.Left < -border ||
				m_buttonPadding.Right < -border ||
				m_buttonPadding.Bottom < -border)
			{
				recycleClip = new UIClip(e, m_Bounds);
				e.SetClip(recycleClip);
			}
			UIButton up, down;
			IsInvalidated(e, out up, out down, parentRect);
			if (up != null)
				this.DrawTemplate(e, up, parentRect, m_Bounds.Location);
			if (down != null)
				this.DrawTemplate(e, down, parentRect, m_Bounds.Location);

			// recycleClip keeps its Empty value unless the clip branch ran; only then is the
			// earlier clip restored and the region disposed.
			if (recycleClip.Region != null)
			{
				e.SetClip(oldClip);
				recycleClip.Region.Dispose();
			}
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// The tracker is measured lazily when it has no extent yet, for example on the first
			// paint.
			if (m_trackerRect.Right == 0)
				m_trackerRect = MeasureTracker();
			// In Always mode the high highlight runs from the track start to the thumb's start,
			// and the low highlight from the thumb's end to the track end. Example horizontal:
			// track width 150, thumb X 40, Right 70; high width 40, low X shifted by 70 with width
			// 80.
			if (m_highLowHighlightMode == HighlightTrackMode.Always)
			{
				Rectangle highLit = rect;
				if (!UIBrushBase.IsNull(m_HighTrackHighlight))
				{
					if (this.Orientation == Orientation.Horizontal)
						highLit.Width = m_trackerRect.X;
					else
						highLit.Height = m_trackerRect.Y;
					// The test skips a highlight that is empty because the thumb touches that end
					// of the track.
					if (highLit.Width > 0 && highLit.Height > 0)
					{
						Rectangle clip = e.ClipRectangle;
						// A highlight is drawn whenever any part of it lies inside the clip
						// rectangle.
						if (clip.IntersectsWith(highLit))
						{
							m_HighTrackHighlight.Draw(e, highLit);
						}
					}
				}

				if (!UIBrushBase.IsNull(m_LowTrackHighlight))
				{
					if (this.Orientation == Orientation.Horizontal)
					{
						highLit.X += m_trackerRect.Right;
						highLit.Width = rect.Width - m_trackerRect.Right;
					}
					else
					{
						highLit.Y += m_trackerRect.Bottom;
						highLit.Height = rect.Height - m_trackerRect.Bottom;
					}
					if (highLit.Width > 0 && highLit.Height > 0)
					{
						Rectangle clip = e.ClipRectangle;
						if (clip.IntersectsWith(highLit))
						{
							m_LowTrackHighlight.Draw(e, highLit);
						}
					}
				}
			}
			else if (m_mouseHandler is MouseHandler && ((MouseHandler)m_mouseHandler).IsPageScroll)
			{
				UIRoundedBrush highliter = null;
				Rectangle highLit = rect;
				if (!UIBrushBase.IsNull(m_HighTrackHighlight) && ((MouseHandler)m_mouseHandler).ScrollUnits < 0)
				{
					highliter = m_HighTrackHighlight;
					if (this.Orientation == Orientation.Horizontal)
						highLit.Width = m_trackerRect.X;
					else
						highLit.Height = m_trackerRect.Y;
				}
				if (!UIBrushBase.IsNull(m_LowTrackHighlight) && ((MouseHandler)m_mouseHandler).ScrollUnits > 0)
				{
					highliter = m_LowTrackHighlight;
					if (this.Orientation == Orientation.Horizontal)
					{
						highLit.X += m_trackerRect.Right;
						highLit.Width = rect.Width - m_trackerRect.Right;
					}
					else
					{
						highLit.Y += m_trackerRect.Bottom;
						highLit.Height = rect.Height - m_trackerRect.Bottom;
					}
				}
				if (highliter != null)
					if (e.ClipRectangle.IntersectsWith(highLit))
					{
						highliter.Draw(e, highLit);
					}
			}
			// The highlights are painted before base.OnPaint, so whatever the base draws lies over
			// them.
			base.OnPaint(e, rect);
		}

		internal override bool DoMouseHandle(UIMouseEventArgs e)
		{
			// The tracker is measured if it is still empty; the method returns true in every case.
			if (m_trackerRect.Size.IsEmpty)
			{
				m_trackerRect = MeasureTracker();
			}
			return true;
		}

		/// <summary>
		/// Returns the template only if it exists, is enabled and visible, and its bounds, in the
		/// scroll bar's coordinates, contain p.
		/// </summary>
		private UIElement ButtonIsUnderPoint(Point p, ButtonType button)
		{
			UIElement e = m_templates[(int)button];

			if (e != null && e.IsEnabledVisible)
			{
				if (e.Bounds.Contains(p))
				{
					return e;
				}
			}
			return null;
		}

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (!Enabled)
				return;                           //no scrolling while diabled

			UIElement up;
			Point p = e.Location;
			int scrollUnits = 0;
			// The handler is reset on each press and stays null when no button is hit and the
			// thumb is missing or hidden. The down button is tested first, so it wins where the
			// two overlap.
			m_mouseHandler = null;
			if (null != (up = ButtonIsUnderPoint(p, UIScrollIndicator.ButtonType.DownButton)))
			{
				m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, (UIButton)up, UIScrollIndicator.ButtonType.DownButton);
			}
			else if (null != (up = ButtonIsUnderPoint(p, UIScrollIndicator.ButtonType.UpButton)))
			{
				m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, (UIButton)up, UIScrollIndicator.ButtonType.UpButton);
			}
			else
			{
				UIElement th;
				if (null != (th = this.m_templates[(int)UIScrollIndicator.ButtonType.Thumb])
				&& th.IsEnabledVisible)
				{
					Rectangle r = this.ContentRectangle;
					Rectangle b = th.Bounds;
					// The thumb bounds are relative to the track, so the point is moved into
					// ContentRectangle coordinates. Example vertical: content top 21, thumb Y 40
					// to 70. A click at y 50 gives 29, which is above the thumb, so the step is
					// -LargeChange. A click at y 95 gives 74, which is below it, so the step is
					// +LargeChange.
					p.Offset(-r.X, -r.Y);
					if (this.Orientation == Orientation.Vertical)
					{
						if (p.Y < b.Top)
						{
							scrollUnits = -LargeChange;
						}
						else if (p.Y < b.Bottom)
						{
							m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
						}
						else
						{
							scrollUnits = LargeChange;
						}
					}
					else
					{
						if (p.X < b.Left)
						{
							scrollUnits = -LargeChange;
						}
						else if (p.X < b.Right)
						{
							m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
						}
						else
						{
							scrollUnits = LargeChange;
						}
					}
					if (m_mouseHandler == null)
					{
						// A track click with Jump behaviour centres the thumb on the pointer
						// instead of paging.
						if (m_ScrollBarTrackClickBehavior == ScrollBarTrackClickBehavior.Jump)
						{
							m_mouseHandler = new JumpMouseHandler(this, m_trackerRect);
						}
						else
						{
							m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, scrollUnits);
						}
					}
				}
			}
			// The base handler runs for every enabled press, even when no mouse handler was
			// chosen.
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Sets the default theme: the bar gets padding 2, the Control back colour and an unscaled
		/// 1 px dark gray border. Each named sub-style then gets its own settings. p is reassigned
		/// to that sub-style's appearance, so the following lines edit the button or thumb style,
		/// not the bar. The thumb also gets corner radius 2.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			Renvaren.UIElements.Themes.UIStyle st;
			Renvaren.UIElements.Themes.Colors colors = style.DefaultColors;
			this.Padding = new Thickness(2);
			p.m_brush.BackColor = colors.Control;
			p.m_brush.BorderThickness = 1;
			p.m_brush.DisableBorderScale = true;
			p.m_brush.BorderColor = Color.DarkGray;

			if (null != (st = style.AddElementStyle("UpButton")))
			{
				p = st.UIBaseAppearance;
				p.ResetBrush();
				UIAppearance.SetForeColor(ref p.Pressed, Color.White);
				UIAppearance.SetForeColor(ref p.Disabled, Color.Gray);
			}

			if (null != (st = style.AddElementStyle("DownButton")))
			{
				p = st.UIBaseAppearance;
				p.ResetBrush();
				UIAppearance.SetForeColor(ref p.Pressed, Color.White);
				UIAppearance.SetForeColor(ref p.Disabled, Color.Gray);
			}

			if (null != (st = style.AddElementStyle("Thumb")))
			{
				p = st.UIBaseAppearance;
				st.m_roundedCornerRadius = 2;
				p.Set(Color.White, Color.Gray, Color.Transparent, 1);
				UIAppearance.Set(ref p.Disabled, Color.LightGray, Color.Gray, Color.Transparent, 1);
				p.Brush.DisableBorderScale = true;
				p.Disabled.m_brush.DisableBorderScale = true;
			}
		}
		#endregion

		/// <summary>
		/// On press, moves the thumb so its centre is under the pointer, then goes on as a thumb
		/// drag from that new position.
		/// </summary>
		class JumpMouseHandler : ThumbMouseHandler
		{
			Rectangle m_trackerRect;

			public JumpMouseHandler(UIScrollBar ctrl, Rectangle trackerRect)
				: base(ctrl, trackerRect)
			{
				this.m_trackerRect = trackerRect;
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				int value;
				if (m_scroller.Orientation == Orientation.Vertical)
				{
					Point p = e.Location;
					// Example: content top 21, thumb height 30, click at y 100 gives 100 - 21 - 15
					// = 64, which CalculatePosition turns into a value.
					value = p.Y - m_scroller.ContentRectangle.Top - m_trackerRect.Height / 2;
				}
				else
				{
					value = e.Location.X - m_scroller.ContentRectangle.Left - m_trackerRect.Width / 2;
				}
				m_scroller.Value = CalculatePosition(value);
				base.ProcessMouseDown(e);
				// Update lets the scroller re-measure the thumb; the fresh tracker rectangle then
				// resets downPosition, so the drag continues from where the thumb landed.
				m_scroller.Update();
				m_trackerRect = m_scroller.m_trackerRect;
				downPosition = (m_scroller.Orientation == Orientation.Vertical ? m_trackerRect.Y : m_trackerRect.X);
			}
		}

		/// <summary>
		/// Handles a held arrow button or a held track press. It steps the value once at once, then
		/// on a timer until release. Track paging stops once the thumb reaches the pointer.
		/// </summary>
		class MouseHandler : UIBaseScroller.IMouseHandler
		{
			UIButton m_activeTmp;
			UIScrollIndicator.ButtonType m_buttonType;
			System.Windows.Forms.Timer m_timer;
			Point m_mousePos;
			int m_thumbOffset;
			int m_scrollUnits;
			int m_timerState;

			public MouseHandler(UIScrollBar ctrl, Size trackerSize, int scrollUnits)
				: base(ctrl, trackerSize)
			{
				this.m_activeTmp = null;
				this.m_scrollUnits = scrollUnits;
				this.m_buttonType = UIScrollIndicator.ButtonType.Thumb;
			}

			public MouseHandler(UIScrollBar ctrl, Size trackerSize, UIButton activeTmp, UIScrollIndicator.ButtonType type)
				: base(ctrl, trackerSize)
			{
				m_activeTmp = activeTmp;
				m_buttonType = type;
				m_scrollUnits = 0;
			}

			/// <summary>
			/// True only for the track-paging constructor; OnPaint uses it to decide whether to
			/// show a highlight.
			/// </summary>
			public bool IsPageScroll { get { return m_activeTmp == null; } }

			public int ScrollUnits { get { return m_scrollUnits; } }

			#region IMouseHandler Members

			public override void ProcessMouseUp(UIMouseEventArgs e)
			{
				// Release disposes the timer, which stops the repeats. It unchecks any pressed
				// button and repaints the whole bar so a paging highlight disappears.
				if (m_timer != null)
				{
					m_timer.Dispose();
					m_timer = null;
				}
				if (m_activeTmp != null)
				{
					m_activeTmp.Check = false;
				}
				m_scroller.Invalidate();
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				m_mousePos = e.Location;
				// Checks the pressed button and repaints only its bounds. Up steps by -SmallChange
				// and down by +SmallChange, each with its own timer.
				if (m_activeTmp != null)
				{
					if (m_activeTmp != null)
					{
						m_activeTmp.Check = true;

						m_scroller.Invalidate(m_activeTmp.Bounds);
					}
					if (m_buttonType == UIScrollIndicator.ButtonType.UpButton)
					{
						// Arrow buttons step by SmallChange.
						m_scrollUnits = -((UIScrollBar)m_scroller).SmallChange;
						m_timer = new System.Windows.Forms.Timer();
					}
					else if (m_buttonType == UIScrollIndicator.ButtonType.DownButton)
					{
						m_scrollUnits = ((UIScrollBar)m_scroller).SmallChange;
						m_timer = new System.Windows.Forms.Timer();
					}
					else
					{
						Point r = m_activeTmp.Location;
						m_thumbOffset = m_scroller.Orientation == Orientation.Vertical ?
							m_mousePos.Y - r.Y : m_mousePos.X - r.X;
					}
				}
				else if (m_scrollUnits != 0)
				{
					m_timer = new System.Windows.Forms.Timer();
				}
				// The first step is applied on the press itself. The first tick comes 300 ms
				// later, and ticks then repeat every RepeatDelay: with defaults, steps at 0, 300,
				// 320, 340 ms and so on.
				if (m_timer != null)
				{
					m_scroller.Value += m_scrollUnits;
					m_timer.Interval = 300;
					m_timer.Tick += new EventHandler(OnTimerTick);
					m_timer.Enabled = true;
				}
				m_scroller.Update();
			}

			void OnTimerTick(object sender, EventArgs e)
			{
				// A button press whose pointer has left the button skips ticks without stopping
				// the timer, so stepping resumes when the pointer returns.
				if (m_activeTmp != null)
				{
					if (!m_activeTmp.Bounds.Contains(m_mousePos))
					{
						return;
					}
				}
				else if (m_buttonType == UIScrollIndicator.ButtonType.Thumb)
				{
					Rectangle r = m_scroller.ContentRectangle;
					Rectangle b = ((UIScrollBar)m_scroller).Thumb.Bounds;
					Point p = m_mousePos;
					p.Offset(-r.X, -r.Y);
					if (m_scroller.Orientation == Orientation.Vertical)
					{
						// Paging stops once the thumb has passed the pointer: moving up halts when
						// the pointer is no longer above the thumb's top, and moving down halts
						// when it is no longer below the thumb's bottom.
						if (m_scrollUnits < 0 && p.Y > b.Top)
						{
							return;
						}
						if (m_scrollUnits > 0 && p.Y < b.Bottom)
						{
							return;
						}
					}
					else
					{
						if (m_scrollUnits < 0 && p.X > b.Left)
						{
							return;
						}
						if (m_scrollUnits > 0 && p.X < b.Right)
						{
							return;
						}
					}
				}
				m_scroller.Value += m_scrollUnits;
				// m_timerState changes the interval only once, from the initial 300 ms to
				// RepeatDelay.
				if (m_timerState == 0)
				{
					m_timerState = 1;
					m_timer.Interval = ((UIScrollBar)m_scroller).RepeatDelay;
				}
			}

			public override void ProcessMouseMove(UIMouseEventArgs e)
			{
				// The pointer position is kept for the tick tests; the drag branch runs only when
				// the active template is the thumb.
				m_mousePos = e.Location;
				if (m_activeTmp != null && m_buttonType == UIScrollIndicator.ButtonType.Thumb)
				{
					Rectangle r = m_activeTmp.Bounds;
					if (m_scroller.Orientation == Orientation.Vertical)
					{
						r.Y = m_mousePos.Y - this.m_thumbOffset;
						m_scroller.Value = this.CalculatePosition(r.Y);
					}
					else
					{
						r.X = m_mousePos.X - this.m_thumbOffset;
						m_scroller.Value = this.CalculatePosition(r.X);
					}
				}
			}

			#endregion
		}
	}

	/// <summary>Initializes the new instance of the UIScrollPositionChangedEvent that contains the event data.</summary>
	public class UIScrollPositionChangedEvent : EventArgs
	{
		/// <summary>
		/// All three values are set only by the constructor and exposed read-only.
		/// </summary>
		Orientation m_orientation;
		ScrollType m_type;
		int m_newPos;

		/// <summary>Initializes the new instance of the UIScrollPositionChangedEvent that contains the event data.</summary>
		/// <param name="type">Specifies the type of scroll bar.</param>
		/// <param name="orientation">Determines the orientation of the scroll bar.</param>
		/// <param name="newPos">New position.</param>
		public UIScrollPositionChangedEvent(ScrollType type, Orientation orientation, int newPos)
		{
			m_orientation = orientation;
			m_newPos = newPos;
			m_type = type;
		}

		/// <summary>Gets the type of scroll bar: horizontal or vertical.</summary>
		public ScrollType ScrollType
		{
			get { return m_type; }
		}

		/// <summary>Gets the orientation of the scroll bar.</summary>
		public Orientation Orientation
		{
			get { return m_orientation; }
		}

		/// <summary>Gets the new thumb position.</summary>
		public int CurrentPosition
		{
			get { return m_newPos; }
		}
	}
}
