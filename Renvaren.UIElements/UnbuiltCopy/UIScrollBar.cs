using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a scroll bar on a <see cref="UIContainer" />.
	/// </summary>
	public class UIScrollBar : UIScrollIndicator
	{
		#region Variables
		/// <summary>
		/// Edges puts the up arrow at the start and the down arrow at the end; Beginning and End
		/// put both arrows together on one side.
		/// </summary>
		private ScrollBarArrowButtonsLayout m_ScrollBarArrowButtonsLayout = ScrollBarArrowButtonsLayout.Edges;
		private ScrollBarTrackClickBehavior m_ScrollBarTrackClickBehavior;

		private int m_largeChange = 10;  //amount of change on large steps (Page Up/Down), must be greater than 0
		private int m_smallChange = 1;  //amount of change on small steps, must be greater than 0

		private UIRoundedBrush m_HighTrackHighlight;
		private UIRoundedBrush m_LowTrackHighlight;

		private int m_buttonSize = 18;
		private Thickness m_buttonPadding = Thickness.Empty;

		private int m_repeatDelay = 20; //time in millisec between scroll handling when mouse is down 

		private HighlightTrackMode m_highLowHighlightMode = HighlightTrackMode.OnMouseEvent;
		#endregion

		#region Con-Destruction
		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollBar"/> class.
		/// </summary>
		public UIScrollBar()
			: this(Orientation.Horizontal)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIScrollBar"/> class.
		/// </summary>
		public UIScrollBar(Orientation bOrientation)
			: base(bOrientation)
		{
			// The thumb is never made shorter than this along the track.
			this.m_minTrackSize = 20;
			// The bar must receive mouse input itself, because track clicks and arrow hits are
			// resolved in OnMouseDown instead of by the child buttons.
			this.ResetFlags(ElementInternalFlags.TransparentMouse);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Only the horizontal factor scales the button size, and the result is truncated. For
			// example, 18 at a factor of 1.5 becomes 27.
			this.m_buttonSize = (int)(this.m_buttonSize * factor.Width);
			// Padding scales on both axes, unlike the button size.
			this.m_buttonPadding.Scale(factor.Width, factor.Height);
			base.ScaleElement(factor, specified);
		}

		#endregion

		/// <summary>
		/// Gets the default size of elements of this type.
		/// </summary>
		/// <value>The default size of elements of this type.</value>
		protected internal override System.Drawing.Size DefaultSize
		{
			get { return new Size(200, 20); }
		}

		#region Arrow Layout
		/// <summary>
		/// Gets or sets the arrow buttons layout.
		/// </summary>
		/// <value>The position of the arrow buttons. The default is <see cref="ScrollBarArrowButtonsLayout.Edges"/>.</value>
		[System.ComponentModel.DefaultValue(ScrollBarArrowButtonsLayout.Edges)]
		[XmlAttribute]
		public ScrollBarArrowButtonsLayout ArrowButtonsLayout
		{
			get { return m_ScrollBarArrowButtonsLayout; }
			set
			{
				if (m_ScrollBarArrowButtonsLayout != value)
				{
					m_ScrollBarArrowButtonsLayout = value;
					this.SetFlags(ElementInternalFlags.RecalculateBounds);
					this.UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the track click behavior.
		/// </summary>
		/// <value>The track click behavior.</value>
		[XmlAttribute]
		[System.ComponentModel.DefaultValue(ScrollBarTrackClickBehavior.Scroll)]
		public ScrollBarTrackClickBehavior TrackClickBehavior
		{
			get { return m_ScrollBarTrackClickBehavior; }
			set
			{
				if (m_ScrollBarTrackClickBehavior != value)
				{
					m_ScrollBarTrackClickBehavior = value;
				}
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the amount of units to increment or decrement on large value changes.
		/// </summary>
		/// <value>The amount of units to increment or decrement on large value changes.</value>
		[System.ComponentModel.DefaultValue(10)]
		[XmlAttribute]
		public int LargeChange
		{
			get { return m_largeChange; }
			set
			{
				// Values of zero or less are ignored without notice, so LargeChange is always at
				// least 1.
				if (m_largeChange != value && value > 0)
				{
					m_largeChange = value;
					this.OnScrollPropertyChanged(ScrollerPropery.LargeChange);
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount of units to increment or decrement on small value changes.
		/// </summary>
		/// <value>The amount of units to increment or decrement on small value changes.</value>
		[XmlAttribute]
		[System.ComponentModel.DefaultValue(1)]
		public int SmallChange
		{
			get { return m_smallChange; }
			set
			{
				// Values of zero or less are ignored without notice, so SmallChange is always at
				// least 1.
				if (m_smallChange != value && value > 0)
				{
					m_smallChange = value;
					this.OnScrollPropertyChanged(ScrollerPropery.SmallChange);
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the up and down arrow buttons.
		/// </summary>
		/// <value>The height of the up and down buttons.</value>
		[System.ComponentModel.DefaultValue(18)]
		[XmlAttribute]
		public int ButtonSize
		{
			get { return m_buttonSize; }
			set
			{
				if (m_buttonSize != value)
				{
					m_buttonSize = value;
					this.UpdateLayout();
				}
			}
		}

		protected bool ShouldSerializeButtonSize()
		{
			// The default is compared after DPI scaling, so a button size that only came from
			// scaling is not written out.
			return this.m_buttonSize != Constants.DPIScaleX(18);
		}

		/// <summary>
		/// Gets or sets the space between button and edge of scroll bar.
		/// </summary>
		/// <value>The button padding.</value>
		[XmlAttribute]
		public Thickness ButtonPadding
		{
			get { return m_buttonPadding; }
			set
			{
				if (m_buttonPadding != value)
				{
					m_buttonPadding = value;
					this.UpdateLayout();
				}
			}
		}

		protected bool ShouldSerializeButtonPadding()
		{
			return m_buttonPadding != Thickness.Empty;
		}

		/// <summary>
		/// Gets or sets the amount of time, in milliseconds, between repeated scroll steps while the mouse is held down.
		/// </summary>
		/// <value>The repeat delay.</value>
		[System.ComponentModel.DefaultValue(20)]
		[XmlAttribute]
		public int RepeatDelay
		{
			get { return m_repeatDelay; }
			set
			{
				if (m_repeatDelay != value)
				{
					m_repeatDelay = value;
				}
			}
		}

		/// <summary>
		/// Gets an up spin button that decreases the scroll bar value when clicked once
		/// </summary>
		/// <value>The up button.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton UpButton
		{
			// The button is created on first access, so this getter never returns null.
			get
			{
				//handled here because local resources (themes) mights not be loaded yet
				if (m_templates[(int)ButtonType.UpButton] == null)
					CreateButton(ButtonType.UpButton);
				return (UISpinButton)m_templates[(int)ButtonType.UpButton];
			}
		}

		/// <summary>
		/// Gets a down spin button that increases the scroll bar value when clicked once
		/// </summary>
		/// <value>The down button.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UISpinButton DownButton
		{
			// The button is created on first access, so this getter never returns null.
			get
			{
				//handled here because local resources (themes) mights not be loaded yet
				if (m_templates[(int)ButtonType.DownButton] == null)
					CreateButton(ButtonType.DownButton);
				return (UISpinButton)m_templates[(int)ButtonType.DownButton];
			}
		}

		/// <summary>
		/// Specifies how to highlight mouse track click action
		/// </summary>
		[XmlAttribute]
		[DefaultValue(HighlightTrackMode.OnMouseEvent)]
		public HighlightTrackMode HighLowTrackHighlightMode
		{
			get { return m_highLowHighlightMode; }
			set
			{
				if (m_highLowHighlightMode != value)
				{
					m_highLowHighlightMode = value;
					this.Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRoundedBrush HighTrackHighlight
		{
			get
			{
				if (this.m_HighTrackHighlight == null)
				{
					// The brush is created on first read, so reading this property never returns
					// null. ShouldSerializeHighTrackHighlight still skips a brush that is empty.
					this.m_HighTrackHighlight = new UIRoundedBrush();
				}

				return this.m_HighTrackHighlight;
			}
		}

		protected bool ShouldSerializeHighTrackHighlight()
		{
			return this.m_HighTrackHighlight != null && !this.m_HighTrackHighlight.IsEmpty;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRoundedBrush LowTrackHighlight
		{
			get
			{
				if (this.m_LowTrackHighlight == null)
				{
					// The brush is created on first read, so reading this property never returns
					// null. ShouldSerializeLowTrackHighlight still skips a brush that is empty.
					this.m_LowTrackHighlight = new UIRoundedBrush();
				}

				return this.m_LowTrackHighlight;
			}
		}

		protected bool ShouldSerializeLowTrackHighlight()
		{
			return this.m_LowTrackHighlight != null && !this.m_LowTrackHighlight.IsEmpty;
		}

		/// <summary>
		/// Gets or sets the color of the arrows.
		/// </summary>
		/// <value>The color of the arrow.</value>
		[XmlAttribute]
		public Color ArrowsColor
		{
			get { return ForeColor; }
			set
			{
				// The colour is stored in the bar's ForeColor, and both buttons have their own
				// ForeColor set to Transparent. Serialization therefore follows ForeColor.
				ForeColor = value;
				// This getter creates the button if it does not exist yet.
				UpButton.ForeColor = Color.Transparent;
				DownButton.ForeColor = Color.Transparent;
			}
		}

		protected bool ShouldSerializeArrowsColor()
		{
			return this.ShouldSerializeForeColor();
		}

		#endregion

		#region Private methods

		internal override UIButton OnCreateButton(ButtonType type)
		{
			if (type == ButtonType.Thumb)
				return new UIScrollThumb(ScrollBarThumbGripStyle.Lines);

			return new UISpinButton();
		}

		/// <summary>
		/// Called when laying out child elements needs to be done.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
			// The base layout runs first, and the arrow layouts below are then set over it.
			base.OnLayoutUpdated();
			UISpinButton btn;
			if ((btn = this.UpButton) != null)
			{

				if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Hidden)
				{
					btn.Visible = false;
				}
				else
				{
					btn.Visible = true;

					if (this.Orientation == Orientation.Vertical)
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges || m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							// The up arrow is placed first along the track, inset by the padding.
							btn.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, m_buttonPadding.Left, m_buttonPadding.Top, m_buttonPadding.Right, 0, 0, m_buttonSize);
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							// With End the up arrow is shifted inward by one button size, so it
							// sits just before the down arrow at the far edge.
							btn.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, m_buttonPadding.Left, 0, m_buttonPadding.Right, m_buttonPadding.Bottom + m_buttonSize, 0, m_buttonSize);
						}
						UISpinButton spinBtn = (UISpinButton)btn;
						spinBtn.AdornmentType = AdornmentType.UpArrow;

					}
					else
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges || m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							btn.m_layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, m_buttonPadding.Left, m_buttonPadding.Top, 0, m_buttonPadding.Bottom, m_buttonSize, 0);
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							btn.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, m_buttonPadding.Top, m_buttonPadding.Right + m_buttonSize, m_buttonPadding.Bottom, m_buttonSize, 0);
						}
						UISpinButton spinBtn = (UISpinButton)btn;
						spinBtn.AdornmentType = AdornmentType.LeftArrow;
					}
					UISpinButton spinBtn2 = (UISpinButton)btn;
					// The chosen arrow is recorded as the default adornment, so it matches the
					// current orientation.
					spinBtn2.DefaultAdornmentType = spinBtn2.AdornmentType;
				}
			}

			if ((btn = this.DownButton) != null)
			{

				if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Hidden)
				{
					btn.Visible = false;
				}
				else
				{
					btn.Visible = true;

					if (this.Orientation == Orientation.Vertical)
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges || m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							btn.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Bottom, m_buttonPadding, new Size(0, m_buttonSize));
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							// With Beginning the down arrow is shifted by one button size, so it
							// follows the up arrow at the start.
							btn.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, m_buttonPadding.Left, m_buttonPadding.Top + m_buttonSize, m_buttonPadding.Right, 0, 0, m_buttonSize);
						}
						UISpinButton spinBtn = (UISpinButton)btn;
						spinBtn.AdornmentType = AdornmentType.DownArrow;

					}
					else
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Edges || m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							btn.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, m_buttonPadding, new Size(m_buttonSize, 0));
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							// With Beginning the down arrow is shifted by one button size, so it
							// follows the up arrow at the start.
							btn.m_layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, m_buttonPadding.Left + m_buttonSize, m_buttonPadding.Top, 0, m_buttonPadding.Bottom, m_buttonSize, 0);
						}
						UISpinButton spinBtn = (UISpinButton)btn;
						spinBtn.AdornmentType = AdornmentType.RightArrow;
					}
					UISpinButton spinBtn2 = (UISpinButton)btn;
					spinBtn2.DefaultAdornmentType = spinBtn2.AdornmentType;
				}
			}
		}

		/// <summary>
		/// Gets the content's client rectangle.
		/// This excludes the boundaries of the container.
		/// </summary>
		/// <value>The client's rectangle for the container's content.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Rectangle ContentRectangle
		{
			get
			{
				Size size = Size;
				int borderMargin = BorderOffset;
				int left = borderMargin + Padding.Left;
				int top = borderMargin + Padding.Top;

				int bottom, right;
				if (m_ScrollBarArrowButtonsLayout != ScrollBarArrowButtonsLayout.Hidden)
				{
					if (Orientation == Orientation.Horizontal)
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							// Both buttons are at the start, so the track begins after two button
							// sizes plus the leading padding.
							right = m_buttonPadding.Left + 2 * m_buttonSize;
							left += right;
							size.Width -= right;
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							// Both buttons are at the end, so only the width shrinks and left
							// stays where it is.
							size.Width -= m_buttonPadding.Right + 2 * m_buttonSize;
						}
						else
						{
							// With Edges, for example: width 200, button size 18, empty button
							// padding, border 1 and Padding 2 give left = 1+2+18 = 21. The width
							// is 200-36 = 164, and after line 492 subtracts 6 for border and
							// padding it becomes 158.
							left += m_buttonPadding.Left + m_buttonSize;
							size.Width -= 2 * m_buttonSize + m_buttonPadding.Horizontal;
						}
					}
					else
					{
						if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.Beginning)
						{
							bottom = m_buttonPadding.Top + 2 * m_buttonSize;
							top += bottom;
							size.Height -= bottom;
						}
						else if (m_ScrollBarArrowButtonsLayout == ScrollBarArrowButtonsLayout.End)
						{
							size.Height -= m_buttonPadding.Bottom + 2 * m_buttonSize;
						}
						else
						{
							top += m_buttonPadding.Top + m_buttonSize;
							size.Height -= 2 * m_buttonSize + m_buttonPadding.Vertical;
						}
					}
				}

				// The border is taken off both sides.
				borderMargin *= 2;
				return new Rectangle(left, top, size.Width - (borderMargin + Padding.Horizontal), size.Height - (borderMargin + Padding.Vertical));
			}
		}

		/// <summary>
		/// Both buttons are returned as null when they are hidden or when their area does not need
		/// repainting, so the caller draws only the buttons that are returned.
		/// </summary>
		private void IsInvalidated(UIPaintEventArgs e, out UIButton upBtn, out UIButton downBtn, Rectangle parentArea)
		{
			upBtn = (this.UpButton is UIButton) ? upBtn = this.UpButton : upBtn = null;
			if (upBtn != null && !upBtn.ElementIsVisible) upBtn = null;
			downBtn = (this.DownButton is UIButton) ? downBtn = this.DownButton : downBtn = null;
			if (downBtn != null && !downBtn.ElementIsVisible) downBtn = null;

			Graphics g = null;
			// On Windows CE the device-context clip region is asked directly. Elsewhere a button
			// is repainted if the clip rectangle overlaps it.
			if (UIRectangle.WinCEPlatform)
			{
				g = e.OutGraphics;
			}
			if (g != null)
			{
				System.IntPtr hdc = g.GetHdc();
				try
				{
					if (upBtn != null)
					{
						// The bounds must be computed against the parent area before they are
						// read.
						upBtn.SetBounds(parentArea);
						Rectangle absBounds = upBtn.Bounds;
						Point p = this.m_Bounds.Location;
						// The button bounds are relative to this element, so they are shifted by
						// its location to match the paint coordinates.
						absBounds.Offset(p.X, p.Y);
						HDCApi.RECT r = new HDCApi.RECT(absBounds);
						if (HDCApi.RectVisible(hdc, ref r) == 0)
						{
							upBtn = null;
						}
					}
					if (downBtn != null)
					{
						downBtn.SetBounds(parentArea);
						Rectangle absBounds = downBtn.Bounds;
						Point p = this.m_Bounds.Location;
						absBounds.Offset(p.X, p.Y);
						HDCApi.RECT r = new HDCApi.RECT(absBounds);
						if (HDCApi.RectVisible(hdc, ref r) == 0)
						{
							downBtn = null;
						}
					}
				}
				finally
				{
					// The HDC is released in finally so the Graphics object stays usable even if
					// the visibility test throws.
					g.ReleaseHdc(hdc);
				}
			}
			else
			{
				Rectangle clipRect = e.ClipRectangle;

				if (upBtn != null)
				{
					upBtn.SetBounds(parentArea);
					Rectangle absBounds = upBtn.Bounds;
					Point p = this.m_Bounds.Location;
					absBounds.Offset(p.X, p.Y);
					if (clipRect.IntersectsWith(absBounds) == false)
					{
						upBtn = null;
					}
				}
				if (downBtn != null)
				{
					downBtn.SetBounds(parentArea);
					Rectangle absBounds = downBtn.Bounds;
					Point p = this.m_Bounds.Location;
					absBounds.Offset(p.X, p.Y);
					if (clipRect.IntersectsWith(absBounds) == false)
					{
						downBtn = null;
					}
				}
			}
		}

		/// <summary>
		/// Occurs when background of scroll bar is being rendered.
		/// </summary>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, System.Drawing.Point p)
		{
			int border = BorderThickness;
			UIClip bgClip = UIClip.Empty;
			UIClip prevClip = e.Clip;
			Rectangle parentArea = new Rectangle(border, border, this.m_Bounds.Width - 2 * border, this.m_Bounds.Height - 2 * border);

			if (this.m_actualDrawObjects.HasFill)
			{
				this.m_actualDrawObjects.FillRectangle(e, this.m_Bounds, p);
			}

			// Negative button padding larger than the border lets the buttons reach outside the
			// element, so painting is clipped to the element bounds.
			if (!this.m_actualDrawObjects.HasRoundClip && (m_buttonPadding.Left < -border) || (m_buttonPadding.Top < -border || m_buttonPadding.Right < -border || m_buttonPadding.Bottom < -border))
			{
				bgClip = new UIClip(e, this.m_Bounds);
				e.SetClip(bgClip);
			}

			/*only draw correct button and always redraw all if something changed */
			UIButton upBtn, downBtn;
			this.IsInvalidated(e, out upBtn, out downBtn, parentArea);
			if (upBtn != null)
			{
				DrawTemplate(e, upBtn, parentArea, this.m_Bounds.Location);
			}
			if (downBtn != null)
			{
				DrawTemplate(e, downBtn, parentArea, this.m_Bounds.Location);
			}

			/*end of draw correct button and always redraw all if something changed-*/

			if (bgClip.Region != null)
			{
				// The caller's clip is restored before the temporary region is disposed.
				e.SetClip(prevClip);
				bgClip.Region.Dispose();
			}
		}

		/// <summary>
		/// Occurs when content in the container is being rendered.
		/// </summary>
		/// <param name="e">Opaque <see cref="UIPaintEventArgs" /> for internal use.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// The tracker rectangle is measured lazily the first time a zero rectangle is seen.
			if (m_trackerRect.Right == 0)
				m_trackerRect = MeasureTracker();

			// mode OnHighLow is ruling, this should be used when track (high/low) area is not visible
			if (HighLowTrackHighlightMode == HighlightTrackMode.OnHighLow)
			{
				// The high part runs from the track start to the thumb start, and the low part
				// runs from the thumb end to the track end.
				Rectangle r = rect;
				//Part High

				if (UIBrushBase.IsNull(m_HighTrackHighlight) == false)
				{
					if (Orientation == Orientation.Horizontal)
						r.Width = m_trackerRect.X;
					else
						r.Height = m_trackerRect.Y;

					if (r.Width > 0 && r.Height > 0)
					{
						Rectangle clipRect = e.ClipRectangle;
						// A part is drawn whenever any part of it lies inside the clip
						// rectangle.
						if (clipRect.IntersectsWith(r))
						{
							m_HighTrackHighlight.Draw(e, r);   // -->  clipping is done in OnPaintBackground
						}
					}
				}
				//Part Low
				if (UIBrushBase.IsNull(m_LowTrackHighlight) == false)
				{
					if (Orientation == Orientation.Horizontal)
					{
						// This works on the same r, but X was never changed above, so the low part
						// starts right after the thumb.
						r.X += m_trackerRect.Right;
						r.Width = rect.Width - m_trackerRect.Right;
					}
					else
					{
						r.Y += m_trackerRect.Bottom;
						r.Height = rect.Height - m_trackerRect.Bottom;
					}
					if (r.Width > 0 && r.Height > 0)
					{
						Rectangle clipRect = e.ClipRectangle;
						if (clipRect.IntersectsWith(r))
						{
							m_LowTrackHighlight.Draw(e, r);   // -->  clipping is done in OnPaintBackground
						}
					}
				}
			}
			else //  Mode OnMouseEvent is active : display Scroll side for PageUpDn 
				if (m_mouseHandler is UIScrollBar.MouseHandler && ((UIScrollBar.MouseHandler)m_mouseHandler).IsPageScroll)
				{
					UIRoundedBrush rb = null;
					Rectangle r = rect;
					if (UIBrushBase.IsNull(m_HighTrackHighlight) == false && ((UIScrollBar.MouseHandler)m_mouseHandler).ScrollUnits < 0)
					{
						// high part only if high side scrolling
						rb = m_HighTrackHighlight;
						if (Orientation == Orientation.Horizontal)
							r.Width = m_trackerRect.X;
						else
							r.Height = m_trackerRect.Y;
					}

					if (UIBrushBase.IsNull(m_LowTrackHighlight) == false && ((UIScrollBar.MouseHandler)m_mouseHandler).ScrollUnits > 0)
					{
						// low part only if low side scrolling
						rb = m_LowTrackHighlight;
						//Part Low
						if (Orientation == Orientation.Horizontal)
						{
							r.X += m_trackerRect.Right;
							r.Width = rect.Width - m_trackerRect.Right;
						}
						else
						{
							r.Y += m_trackerRect.Bottom;
							r.Height = rect.Height - m_trackerRect.Bottom;
						}
					}
					if (rb != null)
					{
						Rectangle clipRect = e.ClipRectangle;
						if (clipRect.IntersectsWith(r))
						{
							rb.Draw(e, r);   // -->  clipping is done in OnPaintBackground
						}
					}
				}

			base.OnPaint(e, rect);
		}


		internal override bool DoMouseHandle(UIMouseEventArgs e)
		{
			// The tracker is measured if needed, and the event is always reported as handled.
			if (m_trackerRect.Size.IsEmpty)
				m_trackerRect = MeasureTracker();
			return true;
		}

		private UIElement ButtonIsUnderPoint(Point p, ButtonType button)
		{
			UIElement btn = m_templates[(int)button];
			if (btn != null && btn.IsEnabledVisible)
			{
				if (btn.Bounds.Contains(p))
					return btn;
			}
			return null;
		}

		/// <summary>
		/// Occurs when the mouse button is pressed over the scroll bar.
		/// </summary>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (!Enabled)
				return;

			UIElement btn;
			Point p = e.Location;
			int scrollUnits = 0;
			m_mouseHandler = null;

			// The down button is tested before the up button, so if the two overlap the down
			// button wins.
			if ((btn = ButtonIsUnderPoint(p, ButtonType.DownButton)) != null)
			{
				m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, (UIButton)btn, ButtonType.DownButton);
			}
			else if ((btn = ButtonIsUnderPoint(p, ButtonType.UpButton)) != null)
			{
				m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, (UIButton)btn, ButtonType.UpButton);
			}
			else
			{
				btn = m_templates[(int)ButtonType.Thumb];
				if (btn != null && btn.IsEnabledVisible)
				{
					Rectangle rect = ContentRectangle;
					Rectangle thumbRect = btn.Bounds;
					// Thumb bounds are relative to the content rectangle, so the point is moved
					// into the same coordinates.
					p.Offset(-rect.X, -rect.Y);
					if (Orientation == Orientation.Vertical)
					{
						// A click before the thumb pages back by LargeChange, a click on the thumb
						// starts a drag, and a click after the thumb pages forward.
						if (p.Y < thumbRect.Top)
							scrollUnits = -LargeChange;
						else if (p.Y < thumbRect.Bottom)
							m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
						else
							scrollUnits = LargeChange;
					}
					else
					{
						if (p.X < thumbRect.Left)
							scrollUnits = -LargeChange;
						else if (p.X < thumbRect.Right)
							m_mouseHandler = new ThumbMouseHandler(this, m_trackerRect);
						else
							scrollUnits = LargeChange;
					}

					// A track click with Jump behaviour ignores scrollUnits and moves the thumb
					// under the pointer.
					if (m_mouseHandler == null)
					{
						if (m_ScrollBarTrackClickBehavior == ScrollBarTrackClickBehavior.Jump)
							m_mouseHandler = new JumpMouseHandler(this, m_trackerRect);
						else
							m_mouseHandler = new MouseHandler(this, m_trackerRect.Size, scrollUnits);
					}
				}
			}

			base.OnMouseDown(e);
		}

		/// <summary>
		/// This handler handles the arrow buttons and track paging. m_activeTmp is null for paging,
		/// which is what IsPageScroll reports.
		/// </summary>
		private class MouseHandler : UIBaseScroller.IMouseHandler
		{
			UIButton m_activeTmp;
			UIScrollBar.ButtonType m_buttonType;
			Timer m_timer;
			Point m_mousePos;
			int m_thumbOffset;
			int m_scrollUnits;
			int m_timerState;

			public MouseHandler(UIScrollBar ctrl, Size trackerSize, int scrollUnits)
				: base(ctrl, trackerSize)
			{
				this.m_activeTmp = null;
				this.m_scrollUnits = scrollUnits;
				this.m_buttonType = UIScrollBar.ButtonType.Thumb;
			}

			public MouseHandler(UIScrollBar ctrl, Size trackerSize, UIButton activeTmp, UIScrollBar.ButtonType type)
				: base(ctrl, trackerSize)
			{
				this.m_activeTmp = activeTmp;
				this.m_buttonType = type;
				this.m_scrollUnits = 0;
			}

			public bool IsPageScroll
			{
				get { return this.m_activeTmp == null; }
			}

			public int ScrollUnits
			{
				get { return this.m_scrollUnits; }
			}

			public override void ProcessMouseUp(UIMouseEventArgs e)
			{
				if (this.m_timer != null)
				{
					this.m_timer.Dispose();
					this.m_timer = null;
				}
				// Releasing the button stops the repeat timer and clears the button's pressed
				// state.
				if (this.m_activeTmp != null)
					this.m_activeTmp.Check = false;

				this.m_scroller.Invalidate();
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				m_mousePos = e.Location;
				if (m_activeTmp != null)
				{
					if (m_activeTmp != null)
					{
						m_activeTmp.Check = true;
						m_scroller.Invalidate(m_activeTmp.Bounds);
					}

					if (m_buttonType == ButtonType.UpButton)
					{
						// The up button decreases the value by SmallChange and the down button
						// increases it.
						m_scrollUnits = -((UIScrollBar)m_scroller).SmallChange;
						m_timer = new Timer();
					}
					else if (m_buttonType == ButtonType.DownButton)
					{
						m_scrollUnits = ((UIScrollBar)m_scroller).SmallChange;
						m_timer = new Timer();
					}
					else
					{
						Point p = m_activeTmp.Location;
						m_thumbOffset = (m_scroller.Orientation == Orientation.Vertical) ? (m_mousePos.Y - p.Y) : (m_mousePos.X - p.X);
					}
				}
				else if (m_scrollUnits != 0)
				{
					m_timer = new Timer();
				}

				if (m_timer != null)
				{
					// One step is applied immediately. The first repeat follows after 300 ms, and
					// later repeats use RepeatDelay, which OnTimerTick sets.
					m_scroller.Value += m_scrollUnits;
					m_timer.Interval = 300;
					m_timer.Tick += new EventHandler(OnTimerTick);
					m_timer.Enabled = true;
				}

				m_scroller.Update();
			}

			private void OnTimerTick(object sender, EventArgs e)
			{
				if (m_activeTmp != null)
				{
					// While the pointer is off the pressed button, steps pause but the timer keeps
					// running, so stepping resumes when the pointer returns.
					if (m_activeTmp.Bounds.Contains(m_mousePos) == false) return;
				}
				else if (m_buttonType == ButtonType.Thumb)
				{
					//if thumb and mouse is over thumb, stop scrolling
					Rectangle rect = m_scroller.ContentRectangle;
					Rectangle thumbRect = ((UIScrollBar)m_scroller).Thumb.Bounds;
					Point p = m_mousePos;
					p.Offset(-rect.X, -rect.Y);
					if (m_scroller.Orientation == Orientation.Vertical)
					{
						// Paging pauses once the thumb has reached the pointer, which prevents the
						// thumb from overshooting past the click point.
						if (m_scrollUnits < 0 && p.Y > thumbRect.Top) return;
						if (m_scrollUnits > 0 && p.Y < thumbRect.Bottom) return;
					}
					else
					{
						if (m_scrollUnits < 0 && p.X > thumbRect.Left) return;
						if (m_scrollUnits > 0 && p.X < thumbRect.Right) return;
					}
				}

				m_scroller.Value += m_scrollUnits;

				// The interval switches only once, after the first tick, from the initial delay to
				// RepeatDelay.
				if (m_timerState == 0)
				{
					m_timerState = 1;
					m_timer.Interval = ((UIScrollBar)m_scroller).RepeatDelay;
				}
			}

			public override void ProcessMouseMove(UIMouseEventArgs e)
			{
				m_mousePos = e.Location;
				if (m_activeTmp != null && m_buttonType == ButtonType.Thumb)
				{
					Rectangle r = m_activeTmp.Bounds;
					if (m_scroller.Orientation == Orientation.Vertical)
					{
						// The value comes from the pointer position minus the offset where the
						// thumb was grabbed, so the thumb does not jump to the pointer.
						r.Y = m_mousePos.Y - m_thumbOffset;
						m_scroller.Value = CalculatePosition(r.Y);
					}
					else
					{
						r.X = m_mousePos.X - m_thumbOffset;
						m_scroller.Value = CalculatePosition(r.X);
					}
				}
			}
		}

		/// <summary>
		/// This handler centres the thumb on the click point and then continues as an ordinary
		/// thumb drag.
		/// </summary>
		private class JumpMouseHandler : ThumbMouseHandler
		{
			Rectangle m_trackerRect;

			public JumpMouseHandler(UIScrollBar ctrl, Rectangle trackerRect)
				: base(ctrl, trackerRect)
			{
				this.m_trackerRect = trackerRect;
			}

			public override void ProcessMouseDown(UIMouseEventArgs e)
			{
				int dragOffset;
				if (m_scroller.Orientation == Orientation.Vertical)
				{
					Point p = e.Location;
					// The thumb start is placed half a thumb before the click. For example, a
					// click at Y 100 with content top 20 and thumb height 30 gives 100-20-15 = 65.
					dragOffset = p.Y - m_scroller.ContentRectangle.Top - m_trackerRect.Height / 2;
				}
				else
				{
					dragOffset = e.Location.X - m_scroller.ContentRectangle.Left - m_trackerRect.Width / 2;
				}
				m_scroller.Value = base.CalculatePosition(dragOffset);
				base.ProcessMouseDown(e);
				// Update re-measures the tracker, so the drag origin below comes from the thumb's
				// new position.
				m_scroller.Update();

				m_trackerRect = m_scroller.m_trackerRect;
				// The drag origin is reset to where the thumb landed, so a following drag
				// continues from there instead of from its old position.
				this.downPosition = (m_scroller.Orientation == Orientation.Vertical) ? m_trackerRect.Y : m_trackerRect.X;
			}
		}


		#endregion

		#region Default Appearance

		/// <summary>
		/// Sets the default appearance of the element.
		/// Invoked only by CLR theme constructor.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			UIStyle bs;
			Colors colors = style.DefaultColors;//from theme

			// Padding is set on the element itself, not on the appearance, so it applies only
			// while this style is set up.
			this.Padding = new Thickness(2);

			p.m_brush.BackColor = colors.Control;
			p.m_brush.BorderThickness = 1;
			// The border stays one pixel at every DPI.
			p.m_brush.DisableBorderScale = true;

			p.m_brush.BorderColor = Color.DarkGray;

			if ((bs = style.AddElementStyle("UpButton")) != null)
			{
				p = bs.UIBaseAppearance;
				p.ResetBrush();
				UIAppearance.SetForeColor(ref p.Pressed, Color.White);
				UIAppearance.SetForeColor(ref p.Disabled, Color.Gray);
			}

			if ((bs = style.AddElementStyle("DownButton")) != null)
			{
				p = bs.UIBaseAppearance;
				p.ResetBrush();
				UIAppearance.SetForeColor(ref p.Pressed, Color.White);
				UIAppearance.SetForeColor(ref p.Disabled, Color.Gray);
			}

			if ((bs = style.AddElementStyle("Thumb")) != null)
			{
				p = bs.UIBaseAppearance;
				// The thumb gets its own corner radius and a fixed one-pixel border in both the
				// normal and disabled states.
				bs.m_roundedCornerRadius = 2;
				p.Set(Color.White, Color.Gray, Color.Transparent, 1);
				UIAppearance.Set(ref p.Disabled, Color.LightGray, Color.Gray, Color.Transparent, 1);
				p.Brush.DisableBorderScale = true;
				p.Disabled.m_brush.DisableBorderScale = true;
			}
		}

		#endregion

	}

	/// <summary>
	/// The XmlObjects dictionary.
	/// </summary>
	class XmlObjects : Dictionary<string, object>
	{
		/// <summary>
		/// Initializes a new instance of the XmlObjects class.
		/// </summary>
		public XmlObjects()
			: base()
		{
		}

		/// <summary>
		/// Disposes of the disposable values.
		/// </summary>
		public void ClearAndDispose()
		{
			// Only values that implement IDisposable are disposed. Other values are left
			// untouched.
			foreach (object o in this.Values)
			{
				if (o is IDisposable) ((IDisposable)o).Dispose();
			}
		}
	}
}
