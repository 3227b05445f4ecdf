using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Multi direction progress bar.
	/// </summary>
	public class UIProgressBar : UILabel
	{
		ProgressBarMarqueeStyle _marqueeStyle;
		int _marqueePosition;

		private System.Windows.Forms.Timer _marqueeTimer;

		/// <summary>
		/// Creates a progress bar with default parameters.
		/// </summary>
		public UIProgressBar()
		{
			// Turns focus and content clipping off, and keeps the transparent mouse, auto size and
			// rounded-bounds clipping flags.
			SetFlags(ElementInternalFlags.TransparentMouse | ElementInternalFlags.ClipRoundedBounds,
				ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent |
				ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | 
				ElementInternalFlags.ClipRoundedBounds);

			TextFormat = "{0:P0}";
		}

#region Dispose

		/// <summary>
		/// Releases all used resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_progressBackground != null)
				{
					m_progressBackground.Dispose();
					m_progressBackground = null;
				}
				if (m_progressFill != null)
				{
					m_progressFill.Dispose();
					m_progressFill = null;
				}
				if (_marqueeTimer != null)
				{
					// The timer is stopped before it is disposed so no further Tick reaches
					// PerformStep on a disposed element.
					_marqueeTimer.Enabled = false;
					_marqueeTimer.Dispose();
					_marqueeTimer = null;
				}
				if (_usefulRegion != null)
				{
					_usefulRegion.Dispose();
					_usefulRegion = null;
				}
			}
			base.Dispose(disposing);
		}

#endregion

//////////////////////////////////
///// Bar properties
//////////////////////////////////

#region Orientation

		Orientation m_orientation = Orientation.Horizontal;
		/// <summary>
		/// Gets or sets a value indicating whether the progress bar is displayed horizontally or vertically. The default is <see cref="Orientation.Horizontal"/>.
		/// </summary>
		/// <value>One of the <see cref="Orientation"/> values.</value>
		[DefaultValue(Orientation.Horizontal)]
		[XmlAttribute]
		public Orientation Orientation
		{
			get { return m_orientation; }
			set
			{
				if (m_orientation != value)
				{
					m_orientation = value;
					Invalidate();
				}
			}
		}

#endregion


#region DisplayText

		/// <summary>
		/// Gets a text that should be painted. Returns ForamtedText if exists otherwise formatted numeric value.
		/// </summary>
		/// <value>text that should be painted.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string DisplayText
		{
			get
			{
				// The text is built lazily and reused until Value, Minimum or Maximum clears it.
				if (m_displayText == null)
				{
					// An empty range counts as complete (100%), which avoids dividing by zero.
					float progress = 1.0f;
					if (m_minimum != m_maximum)
						progress = (float)(Value - m_minimum) / (float)(m_maximum - m_minimum);

					// Format arguments are {0} the progress fraction from 0 to 1, {1} Value, {2}
					// Minimum and {3} Maximum. The default "{0:P0}" shows 0.25 as a whole percent.
					if (this.TextFormat != null)
						m_displayText = string.Format(TextFormat, progress, Value, Minimum, Maximum);
					else
						m_displayText = string.Format("{0:P0}", progress, Value, Minimum, Maximum);
				}
				return m_displayText;
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		/// <remarks>
		/// This property has no affect, the text is displayed through the
		/// <see cref="DisplayText">Text property</see>.
		/// </remarks>
		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get 
			{
				return this.DisplayText;
			}
			// Assigned text is ignored. The text shown always comes from DisplayText.
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the text format used for non-string 
		/// </summary>
		[XmlAttribute]
		[DefaultValue("{0:P0}")]
		public override string TextFormat
		{
			get
			{
				return base.TextFormat;
			}
			set
			{
				base.TextFormat = value;
			}
		}

#endregion

		private Thickness m_BarMargins = Thickness.Empty;
		/// <summary>
		/// Gets or sets a member that indicates the position of the bar within the UIProgressBar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlAttribute]
		public Thickness BarMargins
		{
			get { return m_BarMargins; }
			set
			{
				if (m_BarMargins != value)
				{
					m_BarMargins = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Invoked by the designer to determine whether the BarMargins property should be serialized.
		/// </summary>
		/// <returns><b>true</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeBarMargins()
		{
			return m_BarMargins != Thickness.Empty;
		}
		/// <summary>
		/// Invoked by the designer to reset the BarMargins property.
		/// </summary>
		public virtual void ResetBarMargins()
		{
			this.BarMargins = Thickness.Empty;
		}

		/// <summary>
		/// Gets or sets a member that indicates the padding for the bar within the UIProgressBar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlAttribute]
		public Thickness BarPadding
		{
			get { return m_BarPadding; }
			set
			{
				if (m_BarPadding != value)
				{
					m_BarPadding = value;
					Invalidate();
				}
			}
		}
		Thickness m_BarPadding = new Thickness(1);
		/// <summary>
		/// Invoked by the designer to determine whether the BarPadding property should be serialized.
		/// </summary>
		/// <returns><b>true</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeBarPadding()
		{
			// The default padding is compared in DPI-scaled pixels, so a scaled one-pixel padding
			// is not serialized.
			return m_BarPadding.All != Constants.DPIScaleX(1);
		}
		/// <summary>
		/// Invoked by the designer to reset the BarPadding property.
		/// </summary>
		public virtual void ResetBarPadding()
		{
			this.BarPadding = new Thickness(Constants.DPIScaleX(1));
		}

		bool _rightToLeft;
		/// <summary>
		/// Gets or sets a value indicating whether the control's elements are aligned to support locales using right-to-left fonts.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute]
		public bool RightToLeft
		{
			get { return _rightToLeft; }
			set
			{
				if (_rightToLeft != value)
				{
					_rightToLeft = value;
					Invalidate();
				}
			}
		}

		UIBrush m_progressBackground;
		/// <summary>
		/// Gets a brush for filling the background of empty progress area. (read only)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush ProgressBackground
		{
			get
			{
				if (m_progressBackground == null)
				{
					m_progressBackground = new UIBrush();
					m_progressBackground.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_progressBackground;
			}
		}
		/// <summary>
		/// Allows to serialize the progress background.
		/// </summary>
		protected bool ShouldSerializeProgressBackground()
		{
			return m_baseAppearance.ShouldSerialize(m_progressBackground, "ProgressBackground");
		}
		/// <summary>
		/// Removes all updates made to the progress background and sets the progress background to the inherited or default value.
		/// </summary>
		public virtual void ResetProgressBackground()
		{
			m_baseAppearance.Reset(m_progressBackground, "ProgressBackground");
		}

		UIBrush m_progressFill;
		/// <summary>
		/// Gets a brush for filling the progress area. (read only)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush ProgressFill
		{
			get
			{
				if (m_progressFill == null)
				{
					m_progressFill = new UIBrush();
					m_progressFill.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_progressFill;
			}
		}
		/// <summary>
		/// Allows to serialize the progress fill.
		/// </summary>
		protected bool ShouldSerializeProgressFill()
		{
			return m_baseAppearance.ShouldSerialize(m_progressFill, "ProgressFill");
		}
		/// <summary>
		/// Removes all updates made to the progress fill and sets the progress fill to the inherited or default value.
		/// </summary>
		public virtual void ResetProgressFill()
		{
			m_baseAppearance.Reset(m_progressFill, "ProgressFill");
		}

		/// <summary>
		/// Gets or sets the radius of an arc used to round bar corners.
		/// Value is measured in pixels and should be larger or equal to zero.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0)]
		public int ProgressCornerRadius
		{
			get
			{
				// The corner settings live on the background brush. Reading them does not create
				// that brush.
				if (m_progressBackground != null && m_progressBackground.m_corner != null)
					return m_progressBackground.m_corner.m_radius;
				return 0;
			}
			set
			{
				if (ProgressCornerRadius != value)
				{
					// Setting a corner creates the background brush on demand and keeps the
					// current style or radius.
					ProgressBackground.SetCornerRound(value, ProgressCornerStyles);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets values indicating which corners are to be rounded.
		/// </summary>
		[DefaultValue(RoundedCornerStyles.All)]
		[XmlAttribute]
		public RoundedCornerStyles ProgressCornerStyles
		{
			get
			{
				if (m_progressBackground != null && m_progressBackground.m_corner != null)
					return m_progressBackground.m_corner.m_style;
				return RoundedCornerStyles.All;
			}
			set
			{
				if (ProgressCornerStyles != value)
				{
					ProgressBackground.SetCornerRound(ProgressCornerRadius, value);
					this.Invalidate();
				}
			}
		}

//////////////////////////////////
///// Text properties
//////////////////////////////////

#region ShowText

		bool m_showText = true;
		/// <summary>
		/// Gets or sets a value indicating whether text should be displayed over the progress bar control.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(true)]
		public bool ShowText
		{
			get { return m_showText; }
			set
			{
				if (m_showText != value)
				{
					m_showText = value;
					Invalidate();
				}
			}
		}

#endregion

//////////////////////////////////
///// Styles of bars
//////////////////////////////////

		ProgressBarBarStyle _barStyle = ProgressBarBarStyle.Continuous;
		/// <summary>
		/// Gets or sets the style of the progress bar.
		/// </summary>
		[XmlAttribute]
		public ProgressBarBarStyle BarStyle
		{
			get { return _barStyle; }
			set
			{
				if (_barStyle != value)
				{
					_barStyle = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the bar style should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeBarStyle()
		{
			return this._barStyle != ProgressBarBarStyle.Continuous;
		}

//////////////////////////////////
///// Values of properties
//////////////////////////////////

#region Value

		private double m_value;
		/// <summary>
		/// Gets or sets the current position of the progress bar. The default is 0.
		/// </summary>
		[DefaultValue(0.0)]
		[XmlAttribute]
		public double Value
		{
			get { return m_value; }
			set
			{
				// Value is always clamped to Minimum..Maximum, so an out-of-range value is
				// accepted silently instead of throwing.
				if (value < m_minimum)
				{
					value = m_minimum;
				}
				else if (value > m_maximum)
				{
					value = m_maximum;
				}
				if (m_value != value)
				{
					double oldPos = m_value;
					// DisplayText is cached, so every change to Value, Minimum or Maximum must
					// clear it.
					m_displayText = null;
					m_value = value;
					InvalidateChange(oldPos);
				}
			}
		}

#endregion

#region Maximum

		private double m_maximum = 100;
		/// <summary>
		/// Gets or sets the maximum value of the range of the control. The default is 100.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(100.0)]
		public double Maximum
		{
			get { return m_maximum; }
			set
			{
				// Maximum never drops below Minimum. A smaller value is raised to Minimum.
				if (value < m_minimum)
				{
					value = m_minimum;
				}
				if (m_maximum != value)
				{
					m_maximum = value;
					m_displayText = null;
					// Reassigning Value clamps it into the new range.
					this.Value = m_value;// to update position
					Invalidate();
				}
			}
		}

#endregion

#region Minimum

		double m_minimum = 0;
		/// <summary>
		/// Gets or sets the minimum value of the range of the control. The default is 0.
		/// </summary>
		[DefaultValue(0.0)]
		[XmlAttribute]
		public double Minimum
		{
			get { return m_minimum; }
			set
			{
				// Minimum never rises above Maximum. A larger value is lowered to Maximum.
				if (value > m_maximum)
				{
					value = m_maximum;
				}
				if (m_minimum != value)
				{
					m_minimum = value;
					m_displayText = null;
					this.Value = m_value;// to update position
					Invalidate();
				}
			}
		}

#endregion

#region Step

		int m_step = 10;
		/// <summary>
		/// Gets or sets the number that will be added to value for the progress bar controls when the <see cref="PerformStep"/> method is called.
		/// The default is 10.
		/// </summary>
		[DefaultValue(10)]
		[XmlAttribute]
		public int Step
		{
			get { return m_step; }
			set { m_step = value; }
		}

#endregion


//////////////////////////////////
///// Marquee fill style
//////////////////////////////////

		/// <summary>
		/// Gets or sets the marquee style, when BarStyle is MarqueeBlocks or MarqueeContinuous.
		/// </summary>
		[XmlAttribute]
		public ProgressBarMarqueeStyle MarqueeStyle
		{
			get { return _marqueeStyle; }
			set
			{
				if (_marqueeStyle != value)
				{
					_marqueeStyle = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the marquee style should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeMarqueeStyle()
		{
			return this._marqueeStyle != ProgressBarMarqueeStyle.Move;
		}

		int _marqueeWidth = 20;
		/// <summary>
		/// Gets or sets the width of a bar in pixels, when MarqueeStyle is MoveInside. Must be at least 1.
		/// When BarStyle is MarqueeBlocks the width is changed in steps by one bar block with space.
		/// </summary>
		[XmlAttribute]
		public int MarqueeWidth
		{
			get { return _marqueeWidth; }
			set
			{
				// This property throws on values below 1, unlike BarBlockWidth and BarBlockSpace,
				// which clamp instead.
				if (value < 1)
					throw new ArgumentOutOfRangeException("MarqueeWidth", "Value of '" + value.ToString() + "' is not valid for 'MarqueeWidth'. 'MarqueeWidth' must be greater than or equal to 1.");
				if (_marqueeWidth != value)
				{
					_marqueeWidth = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the marquee width of a marquee bar should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeMarqueeWidth()
		{
			return this._marqueeWidth != Constants.DPIScaleX(20);
		}

		int _barBlockWidth = 10;
		/// <summary>
		/// Gets the width of single block in pixels, where BarStyle is MarqueeBlocks. Must be at least 2.
		/// </summary>
		[XmlAttribute]
		public int BarBlockWidth
		{
			get { return _barBlockWidth; }
			set
			{
				// Values below 2 are clamped silently rather than rejected.
				if (value < 2)
					value = 2;
				if (_barBlockWidth != value)
				{
					_barBlockWidth = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the block width should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeBarBlockWidth()
		{
			return this._barBlockWidth != Constants.DPIScaleX(10);
		}

		int _barBlockSpace = 2;
		/// <summary>
		/// Gets the space between blocks, where BarStyle is MarqueeBlocks. Must be at least 1.
		/// </summary>
		[XmlAttribute]
		public int BarBlockSpace
		{
			get { return _barBlockSpace; }
			set
			{
				if (value < 1)
					value = 1;
				if (_barBlockSpace != value)
				{
					_barBlockSpace = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether the space between blocks should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeBarBlockSpace()
		{
			return this._barBlockSpace != Constants.DPIScaleX(2);
		}

		int _marqueeBlockCount = 3;
		/// <summary>
		/// Number of blocks in marquee sequence when BarStyle is MarqueeBlocks. Must be at least 1. Default is 3.
		/// </summary>
		[DefaultValue(3)]
		[XmlAttribute]
		public int MarqueeBlockCount
		{
			get { return _marqueeBlockCount; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("MarqueeBlockCount", "Value of '" + value.ToString() + "' is not valid for 'MarqueeBlockCount'. 'MarqueeBlockCount' must be greater than or equal to 1." );
				if (_marqueeBlockCount != value)
				{
					_marqueeBlockCount = value;
					Invalidate();
				}
			}
		}

		int _marqueeDirection = 1;

		[DefaultValue(100)]
		[XmlAttribute]
		public int MarqueeAnimationSpeed
		{
			// Reading the speed creates the timer. The value is the timer interval in
			// milliseconds, and the default is 100.
			get { return MarqueeTimer.Interval; }
			set
			{
				if (MarqueeTimer.Interval != value)
					this._marqueeTimer.Interval = value;
			}
		}

		#region Increment and PerformStep

		/// <summary>
		/// Advances the current position of the progress bar by
		/// the amount of the <see cref="Step"/> property.
		/// </summary>
		public void PerformStep()
		{
			double oldPos = m_value;
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				Rectangle barRect = GetBarRectangle();
				Rectangle oldBar = Rectangle.Empty, newBar = Rectangle.Empty;

				int marqueeWidth = _marqueeWidth;
				int barFullLength = (m_orientation == Orientation.Horizontal) ? barRect.Width : barRect.Height;
				// With text shown, the whole bar is repainted because the text overlaps the bar.
				// Otherwise only the union of the old and new marquee rectangles is repainted.
				bool invalidateFull = m_showText;
				// The old rectangle must be taken before the position changes. If either rectangle
				// cannot be computed (MoveInside wrapping), the whole bar is repainted.
				if (!invalidateFull && !GetMarqueeBarRectangle(barRect, out oldBar))
					invalidateFull = true;

				if(_barStyle == ProgressBarBarStyle.MarqueeBlocks)
					marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

				// The marquee moves by Step pixels per tick in the current direction. Value is
				// never changed here.
				_marqueePosition += m_step * _marqueeDirection;
				switch (_marqueeStyle)
				{
					case ProgressBarMarqueeStyle.Move:
						// Move lets the bar leave the track completely and wrap around. Positions
						// run from -marqueeWidth up to barFullLength, a cycle of barFullLength +
						// marqueeWidth.
						if (_marqueePosition >= barFullLength)
							_marqueePosition -= (barFullLength + marqueeWidth);
						else if (_marqueePosition <= -marqueeWidth)
							_marqueePosition += (barFullLength + marqueeWidth);
						break;
					case ProgressBarMarqueeStyle.MoveInside:
						// MoveInside wraps within the track length only. The part that runs past
						// the end is drawn again at the start by DoDrawMarquee.
						if (_marqueePosition >= barFullLength)
							_marqueePosition -= barFullLength;
						else if (_marqueePosition < 0)
							_marqueePosition += barFullLength;
						break;
					case ProgressBarMarqueeStyle.Bounce:
						if (_marqueePosition < -marqueeWidth)
						{
							_marqueeDirection *= -1;
							// Reflects the overshoot past -marqueeWidth back inside. Example:
							// width 20 and position -25 becomes -15.
							_marqueePosition -= marqueeWidth + _marqueePosition;
						}
						else if (_marqueePosition >= barFullLength)
						{
							_marqueeDirection *= -1;
							// This leaves the position at exactly barFullLength. The next tick
							// then moves it back by one step.
							_marqueePosition -= _marqueePosition - barFullLength;
						}
						break;
					case ProgressBarMarqueeStyle.BounceInside:
						if (_marqueePosition < 0)
						{
							_marqueeDirection *= -1;
							// Mirrors the negative overshoot around 0, for example -4 becomes 4.
							_marqueePosition *= -1;
						}
						else if (_marqueePosition + marqueeWidth >= barFullLength)
						{
							_marqueeDirection *= -1;
							// Pulls the bar back so its far end sits exactly on barFullLength.
							_marqueePosition -= _marqueePosition + marqueeWidth - barFullLength;
						}
						break;
				}

				if (!invalidateFull && !GetMarqueeBarRectangle(barRect, out newBar))
					invalidateFull = true;
				if (!invalidateFull)
				{
					// Union of the old and new bars, so the trail left behind is erased as well.
					barRect.X = newBar.X < oldBar.X ? newBar.X : oldBar.X;
					barRect.Y = newBar.Y < oldBar.Y ? newBar.Y : oldBar.Y;
					barRect.Width = ((newBar.Right > oldBar.Right) ? newBar.Right : oldBar.Right) - barRect.X;
					barRect.Height = ((newBar.Bottom > oldBar.Bottom) ? newBar.Bottom : oldBar.Bottom) - barRect.Y;
				}
				Invalidate(barRect);
			}
			else
			{
				// In non-marquee styles Step can be negative. The result is clamped to
				// Minimum..Maximum, as in the Value setter.
				m_value += m_step;
				if (m_value < m_minimum)
					m_value = m_minimum;
				else if (m_value > m_maximum)
					m_value = m_maximum;
				m_displayText = null;
				// The cached text is cleared first so the next paint formats the new Value.
				InvalidateChange(oldPos);
			}
		}

		/// <summary>
		/// Advances the current position of the progress bar by the specified amount.
		/// </summary>
		/// <param name="value">The amount by which to increment the progress bar's current position.</param>
		/// <remarks>
		/// Execution of the Increment method has no effect when BarStyle property is set to 
		/// one of ProgressBarBarStyle.MarqueeBlocks and ProgressBarBarStyle.MarqueeContinuous.
		/// </remarks>
		public void Increment(int value)
		{
			// Marquee styles use PerformStep for animation only. Value is not changed by
			// increments in those styles.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
				return;
			double oldPos = m_value;
			m_value += value;
			if (m_value < m_minimum)
				m_value = m_minimum;
			else if (m_value > m_maximum)
				m_value = m_maximum;
			m_displayText = null;
			InvalidateChange(oldPos);
		}

		#endregion

		/// <summary>
		/// Created lazily and disabled, so bars that never animate never get a timer.
		/// </summary>
		System.Windows.Forms.Timer MarqueeTimer{
			get{
				if (this._marqueeTimer == null)
				{
					this._marqueeTimer = new Timer();
					this._marqueeTimer.Tick += new EventHandler(MarqueeTimerTick);
					this._marqueeTimer.Interval = 100;
					this._marqueeTimer.Enabled = false;
				}
				return this._marqueeTimer;
			}
		}

		/// <summary>
		/// Functions on marquee progress bars are automatically invoked at intervals of a few hundred milliseconds. 
		/// Call the StartMarquee method to explicitly start these functions on marquee progress bars.
		/// </summary>
		public void StartMarquee()
		{
			// Starting has no effect unless BarStyle is a marquee style.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
				MarqueeTimer.Enabled = true;
		}
		/// <summary>
		/// Call this method to stop progress bar marquee functions. When marquee functions are disabled, the marquee control does not consume processor time.
		/// </summary>
		public void StopMarquee()
		{
			if (_marqueeTimer != null)
				_marqueeTimer.Enabled = false;
		}
		/// <summary>
		/// Call this method to stop progress bar marquee functions and sets the current position to the beginning of the progress bar (value property is not changed).
		/// </summary>
		public void ResetMarquee()
		{
			this.StopMarquee();
			// Only the marquee position is reset. Value and the direction of travel stay as they
			// are.
			this._marqueePosition = 0;
			this.Invalidate(GetBarRectangle());
		}

		/// <summary>
		/// Is called on marquee timer tick.
		/// Calls the <see cref="PerformStep"/> method to advance the current position.
		/// </summary>
		private void MarqueeTimerTick(object sender, EventArgs e)
		{
			this.PerformStep();
		}

		#region Drawing

		/// <summary>
		/// Draw the bar.
		/// </summary>
		/// <param name="rect">Rectangle area where the background of control is displayed.</param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// Nothing is drawn unless the area left after the bar margins has a positive area. The
			// text is still drawn.
			Rectangle outerRect = m_BarMargins.ToRectangle(rect);
			if (outerRect.Width * outerRect.Height > 0)
			{
				Region prevClipRegion = null;
				UIClip prevClip = e.Clip;
				int borderThickness = 0;
				// A visible background draws its own rounded shape. With a null background brush
				// that still has corners, the bar is clipped to the rounded region instead.
				if (!UIBrush.IsNull(m_progressBackground))
				{
					borderThickness = m_progressBackground.BorderThickness;
					m_progressBackground.Draw(e, outerRect);
				}
				else if (m_progressBackground != null && m_progressBackground.m_corner != null)
				{
					prevClipRegion = m_progressBackground.m_corner.CornerRegion(outerRect, prevClip.Rectangle, borderThickness);
					if (prevClipRegion != null)
					{
						e.SetClip(new UIClip(e, prevClipRegion));
						// The counter is raised for each rounded clip that is pushed and lowered
						// again below, once the clip is restored.
						e.RoundClipCounter++;
					}
				}

				// draw bar inset
				outerRect = m_BarPadding.ToRectangle(outerRect, borderThickness);
				if (outerRect.Width * outerRect.Height > 0)
					OnDrawBar(e, outerRect);

				if (prevClipRegion != null)
				{
					prevClipRegion.Dispose();

					e.SetClip(prevClip);
					e.RoundClipCounter--;
				}
			}

			// draw text
			if (m_showText)
				OnDrawImageAndText(e, rect, this.DisplayText, base.ImageToDraw);
		}


        Region _usefulRegion;

		/// <summary>
		/// Computes the filled part of clientRect for the current Value and returns false when
		/// nothing is drawn. Example: width 100, range 0..200, value 50 gives a length of
		/// 100*50/200 = 25.
		/// </summary>
		private bool CalculateBarRectangle(ref Rectangle clientRect, bool bBlocks)
		{
			double maxMinDiff = m_maximum - m_minimum;

			if (bBlocks)
			{
				int barWidth = _barBlockWidth;
				int barSpace = _barBlockSpace;
				int blockWidth = barWidth + barSpace;

				if (m_orientation == Orientation.Horizontal)
				{
					int iRight = clientRect.Right;
					int iWidth = clientRect.Width;

					int iLength = iWidth;
					if (m_value < m_maximum)
					{
						// Integer division truncates, so a small value over a wide range can come
						// out as 0. An empty range (Minimum equal to Maximum) gives 0 instead of
						// dividing by zero.
						iLength = maxMinDiff <= 0 ? 0 : (int)(iLength * (m_value - m_minimum) / maxMinDiff);
						// Any value above Minimum shows at least one pixel, so the bar never looks
						// empty once progress has started.
						if (iLength == 0 && m_value > m_minimum)
							iLength = 1;
					}

					// Rounds up to whole blocks. Example: length 25 with block 10 and space 2
					// (unit 12) gives (25+11)/12 = 3 blocks.
					int iBlockCount = (iLength + blockWidth - 1) / blockWidth;
					if (iBlockCount <= 0)
						return false;

					if(_barStyle == ProgressBarBarStyle.ContinuousBlocks)
						clientRect.Width = iLength;
					else
					{
						// Only the last block has no trailing space. With 3 blocks this is 2*12+10
						// = 34, clamped below to the available length.
						clientRect.Width = (iBlockCount - 1) * (barWidth + barSpace) + barWidth;
						if (clientRect.Width > iWidth)
							clientRect.Width = iWidth;
					}

					// Right-to-left anchors the bar at the right edge. Its width is already final,
					// so X can simply be moved.
					if (_rightToLeft)
						clientRect.X = iRight - clientRect.Width;
				}
				else
				{
					int iBottom = clientRect.Bottom;
					int iHeight = clientRect.Height;

					int iLength = iHeight;
					if (m_value < m_maximum)
					{
						iLength = maxMinDiff <= 0 ? 0 : (int)(iLength * (m_value - m_minimum) / maxMinDiff);
						if (iLength == 0 && m_value > m_minimum)
							iLength = 1;
					}

					int iBlockCount = (iLength + blockWidth - 1) / blockWidth;
					if (iBlockCount <= 0)
						return false;

					if(_barStyle == ProgressBarBarStyle.ContinuousBlocks)
						clientRect.Height = iLength;
					else
					{
						clientRect.Height = (iBlockCount - 1) * (barWidth + barSpace) + barWidth;
						if (clientRect.Height > iHeight)
							clientRect.Height = iHeight;
					}

					// Vertical bars grow upward from the bottom by default. With RightToLeft set
					// they grow downward from the top, so Y keeps its value.
					if (!_rightToLeft)
						clientRect.Y = iBottom - clientRect.Height;
				}
			}
			else
			{
				if (m_orientation == Orientation.Horizontal)
				{
                    int iWidth = clientRect.Width;
					if (m_value < m_maximum)
					{
						iWidth = maxMinDiff <= 0 ? 0 : (int)(iWidth * (m_value - m_minimum) / maxMinDiff);
						if (iWidth == 0 && m_value > m_minimum)
							iWidth = 1;
					}
					if (_rightToLeft)
						clientRect = new Rectangle(clientRect.Right - iWidth, clientRect.Top, iWidth, clientRect.Height );
					else
						clientRect = new Rectangle(clientRect.Left, clientRect.Top, iWidth, clientRect.Height );
				}
				else
				{
					int iHeight = clientRect.Height;
					if (m_value < m_maximum)
					{
						iHeight = maxMinDiff <= 0 ? 0 : (int)(iHeight * (m_value - m_minimum) / maxMinDiff);
						if (iHeight == 0 && m_value > m_minimum)
							iHeight = 1;
					}
					// In the vertical case RightToLeft means the fill starts at the top; otherwise
					// it is anchored at the bottom.
					if (_rightToLeft)
						clientRect = new Rectangle(clientRect.Left, clientRect.Top, clientRect.Width, iHeight);
					else
						clientRect = new Rectangle(clientRect.Left, clientRect.Bottom - iHeight, clientRect.Width, iHeight);
				}
			}
			return true;
		}

		private void OnDrawBar(UIPaintEventArgs e, Rectangle clientRect)
		{
			// get fill corners
			RoundedCornerStyles fillCorners = 0;
			UIClip clipRegion = UIClip.Empty;

			int roundClipCounter = e.RoundClipCounter;
			UIClip prevClip = e.Clip;
			int prevRoundClipCounter = e.RoundClipCounter;
			int radius = 0;
			if (m_progressBackground != null && m_progressBackground.m_corner != null)
			{
				radius = m_progressBackground.m_corner.m_radius;
				fillCorners = m_progressBackground.m_corner.m_style;
				// A corner style of 0 falls back to the element's own RoundedCornerStyles. A zero
				// radius turns rounding off.
				if (fillCorners == 0)
					fillCorners = RoundedCornerStyles;
				if (fillCorners == 0 || radius <= 0)
				{
					radius = 0;
					fillCorners = 0;
				}
			}

			// calculate radius for background corners
			if (radius > 0)
			{
				// The fill is inset by the border and padding, so its radius shrinks by the same
				// amount to stay concentric. Example: radius 8, border 1 and padding 1 give 6.
				radius -= m_progressBackground.BorderThickness + m_BarPadding.All;
			}
			else
			{
				// Without background corners, the element radius is used, minus every inset
				// between the outer edge and the fill.
				radius = GetCornerRoundRadius - (BorderOffset + m_BarMargins.All + m_BarPadding.All);
				fillCorners = RoundedCornerStyles;
			}

			// remove flags for right side of corners
			if (radius > 0 && m_value < m_maximum)
			{
				if (_rightToLeft)
				{
					if (m_orientation == Orientation.Horizontal)
						fillCorners &= ~(RoundedCornerStyles.TopLeft | RoundedCornerStyles.BottomLeft);
					else
						fillCorners &= ~(RoundedCornerStyles.TopRight | RoundedCornerStyles.TopLeft);
				}
				else
				{
					if (m_orientation == Orientation.Horizontal)
						fillCorners &= ~(RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomRight);
					else
						fillCorners &= ~(RoundedCornerStyles.BottomRight | RoundedCornerStyles.BottomLeft);
				}
			}
			else if (radius < 0)
			{
				radius = 0;
			}

			// update fill brush to draw bar
			m_progressFill.SetCornerRound(radius, fillCorners);

			if(this._barStyle == ProgressBarBarStyle.Continuous || _barStyle == ProgressBarBarStyle.ContinuousBlocks)
			{
				Rectangle barRect = clientRect;
				// The Continuous style is also sized with block rounding here, so its length is a
				// whole number of block units.
				if (CalculateBarRectangle(ref barRect, true))
				{
					if (radius > 0)
					{
                        // The rounded clip is limited to the filled part, so the rounded shape of
                        // the full track cuts the filled part.
                        Rectangle clip = e.Clip.Rectangle;
                        clip.Intersect(barRect);
                        clipRegion = m_progressFill.SetClip(e, clientRect, clip, true);
                        if (clipRegion.Region != null)
							e.SetClip(clipRegion);
						roundClipCounter = e.RoundClipCounter;
					}

					DoDrawBlocks(e, clientRect, barRect, _rightToLeft, clipRegion);
				}
			}
			else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				if (radius > 0)
				{
					clipRegion = m_progressFill.SetClip(e, clientRect, true);
					if (clipRegion.Region != null)
						e.SetClip(clipRegion);
					roundClipCounter = e.RoundClipCounter;
				}

				DoDrawMarquee(e, clientRect, clipRegion);
			}
			else
			{
				Rectangle barRect = clientRect;
				CalculateBarRectangle(ref barRect, false);
				DoDrawContinuous(e, clientRect, barRect, clipRegion);
			}

			if (clipRegion.Region != null)
				clipRegion.Region.Dispose();
			// restore clip
			e.SetClip( prevClip );
			// The counter is lowered only if the rounded clip raised it, which keeps nested
			// clipping balanced.
			if (prevRoundClipCounter != roundClipCounter)
				e.RoundClipCounter--;
		}

		/// <summary>
		/// Draws blocks across drawRect. A solid fill is drawn as rectangles; any other fill is
		/// drawn once through a region that excludes the gaps.
		/// </summary>
		private void DoDrawBlocks(UIPaintEventArgs e, Rectangle clientRect, Rectangle drawRect, bool rtl, UIClip clipRegion)
		{
			int barWidth = _barBlockWidth;
			int barSpace = _barBlockSpace;
			int barUnit = barWidth + barSpace;

			int barFullLength = (m_orientation == Orientation.Horizontal) ?
				drawRect.Width : drawRect.Height;

			// Rounds up, so a final partial block is also counted.
			int blockCount = (barFullLength + barUnit - 1) / barUnit;

			if(blockCount == 0)
				return;

            int partialBarLen = 0, firstBarLength = 0;
			if(rtl)
			{
				// calculate length of first bar
				int width = barFullLength - (blockCount - 1) * barUnit;
				if(width > barWidth)
				{
					firstBarLength = width - barWidth;
					width = barWidth;
				}
				partialBarLen = width;
			}

			Graphics g = e.Graphics;
            int totalMark = 0;
            int barIndex = 0;
            Rectangle barRect;
            if (m_progressFill.HasSolidFill)
            {
                // Corner rounding is cleared on the fill brush before the blocks are drawn as
                // plain rectangles.
                m_progressFill.SetCornerRound(0, RoundedCornerStyles.None);
                SolidBrush brush = m_progressFill.FillBrush;
                if (m_orientation == Orientation.Horizontal)
                {
                    barRect = new Rectangle(drawRect.Left, drawRect.Top, barWidth, drawRect.Height);

                    if (rtl)
                    {
                        if (firstBarLength > 0)
                        {
                            totalMark += firstBarLength;
                            barRect.X = drawRect.Left + totalMark;
                        }
                        if (partialBarLen > 0)
                        {
                            barRect.Width = partialBarLen;
                            g.FillRectangle(brush, barRect);
                        }
                        barRect.Width = barWidth;
                        totalMark += partialBarLen + barSpace;
                        barIndex++;
                    }

                    int barRightRest = drawRect.Width;
                    for (; barIndex < blockCount; barIndex++)
                    {
                        barRect.X = drawRect.Left + totalMark;
                        // A block that does not fit entirely is cut to the remaining length, and
                        // drawing ends there.
                        if (barRightRest - totalMark > barWidth)
                        {
                            g.FillRectangle(brush, barRect);
                            totalMark += barWidth;
                            if ((this.Width - totalMark) > barSpace)
                                totalMark += barSpace;
                            else
                                totalMark = barRightRest;
                        }
                        else
                        {
                            barRect.Width = barRightRest - totalMark;
                            g.FillRectangle(brush, barRect);
                            totalMark = barRightRest; // stop
                        }
                    }
                }
                else
                {
                    barRect = new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width, barWidth);
                    if (rtl)
                    {
                        if (firstBarLength > 0)
                        {
                            totalMark += firstBarLength;
                            barRect.Y = drawRect.Top + totalMark;
                        }
                        if (partialBarLen > 0)
                        {
                            barRect.Height = partialBarLen;
                            g.FillRectangle(brush, barRect);
                        }
                        barRect.Height = barWidth;
                        totalMark += partialBarLen + barSpace;
                        barIndex++;
                    }

                    int barRightRest = drawRect.Height;
                    for (; barIndex < blockCount; barIndex++)
                    {
                        barRect.Y = drawRect.Top + totalMark;
                        if (barRightRest - totalMark > barWidth)
                        {
                            g.FillRectangle(brush, barRect);
                            totalMark += barWidth;
                            if ((this.Height - totalMark) > barSpace)
                                totalMark += barSpace;
                            else
                                totalMark = barRightRest;
                        }
                        else
                        {
                            barRect.Height = barRightRest - totalMark;
                            g.FillRectangle(brush, barRect);
                            totalMark = barRightRest; // stop
                        }
                    }
                }
                return;
            }


            // The region is reused between paints to avoid allocating a new one each time. It is
            // disposed in Dispose.
            if (_usefulRegion == null)
                _usefulRegion = new Region();
            _usefulRegion.MakeEmpty();
            // Starts from the whole draw area. Each gap rectangle is then cut out, so a gradient
            // flows continuously across all blocks.
            _usefulRegion.Union(drawRect);
            if (m_orientation == Orientation.Horizontal)
            {
				barRect = new Rectangle(drawRect.Left, drawRect.Top, barSpace, drawRect.Height);
				if (rtl)
				{
					if (firstBarLength > 0)
					{
						barRect.Width = firstBarLength;
						_usefulRegion.Exclude(barRect);
						barRect.Width = barSpace;
						totalMark += firstBarLength;
					}
					totalMark += partialBarLen;
					barRect.X = drawRect.Left + totalMark;
					_usefulRegion.Exclude(barRect);
					totalMark += barSpace;
					barIndex++;
				}

				int iRest = drawRect.Width;
                for (; barIndex < blockCount; barIndex++)
                {
                    if ((totalMark + barWidth) < iRest)
                    {
                        totalMark += barWidth;
                        barRect.X = drawRect.Left + totalMark;
                        _usefulRegion.Exclude(barRect);
                        if ((totalMark + barSpace) < iRest)
                            totalMark += barSpace;
                        else
                            totalMark = iRest;
                    }
                    else
                    {
                        totalMark = iRest;
                    }
                }
                if (iRest > totalMark)
                {
                    barRect.X = drawRect.X + totalMark;
                    barRect.Width = iRest - totalMark;
                    _usefulRegion.Exclude(barRect);
                }
            }
            else
            {
                barRect = new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width, barSpace);
                if (rtl)
                {
					if (firstBarLength > 0)
					{
						barRect.Height = firstBarLength;
						_usefulRegion.Exclude(barRect);
						barRect.Height = barSpace;
						totalMark += firstBarLength;
					}
					totalMark += partialBarLen;
					barRect.Y = drawRect.Top + totalMark;
					_usefulRegion.Exclude(barRect);
					totalMark += barSpace;
					barIndex++;
				}

				int iRest = drawRect.Height;
                for (; barIndex < blockCount; barIndex++)
                {
                    if ((totalMark + barWidth) < iRest)
                    {
                        totalMark += barWidth;
                        barRect.Y = drawRect.Top + totalMark;
                        _usefulRegion.Exclude(barRect);
                        if ((totalMark + barSpace) < iRest)
                            totalMark += barSpace;
                        else
                            totalMark = iRest;
                    }
                    else
                    {
                        totalMark = iRest;
                    }
                }
                if (iRest > totalMark)
                {
                    barRect.Y = drawRect.Y + totalMark;
                    barRect.Height = iRest - totalMark;
                    _usefulRegion.Exclude(barRect);
                }
            }

			UIClip curClip = e.Clip;
			e.SetClip(_usefulRegion);
			// The fill is drawn over the full client rectangle and clipped to the blocks, which
			// keeps gradients aligned with the track rather than with each block.
			m_progressFill.Draw(e, clientRect);
			e.SetClip(curClip);
        }


		private void DoDrawContinuous(UIPaintEventArgs e, Rectangle clientArea, Rectangle barRect, UIClip clipRegion )
		{
			Graphics g = e.Graphics;

			// special case when FillDirection of Gradient brush is ToLeft or ToTop
			UIClip ownClipRegion = UIClip.Empty;
			UIClip workClipRegion = clipRegion;
			// A gradient running toward the start is drawn across the whole track and clipped to
			// the bar, so the colour at any point does not change as the value grows.
			if (UIBrushBase.IsGradientBrush(m_progressFill))
			{
				bool drawStretch = false;
				if (m_orientation == Orientation.Horizontal)
					drawStretch = m_progressFill.Gradient.FillDirection == FillDirection.Horizontal;
				else
					drawStretch = m_progressFill.Gradient.FillDirection == FillDirection.Vertical;

				if (drawStretch)
				{
					if (workClipRegion.Region == null)
						workClipRegion = ownClipRegion = new UIClip(barRect);

					barRect = clientArea;
				}
			}

			if (workClipRegion.Region != null)
			{
				UIClip prevClip = e.Clip;
				e.SetClip(workClipRegion);
				m_progressFill.Draw(e, barRect);
				e.SetClip(prevClip);

				if (ownClipRegion.Region != null)
				{
					ownClipRegion.Region.Dispose();
				}
			}
			else
			{
				m_progressFill.Draw(e, barRect);
			}
		}

		/// <summary>
		/// Clips the marquee bar to the track. A negative position cuts off the leading part and
		/// sets rtl so the block pattern is aligned from the far end.
		/// </summary>
		private void CalculateMarqueeBar1(ref Rectangle clientRect, ref bool rtl)
		{
			int width = clientRect.Width;
			int height = clientRect.Height;
			int x = 0;
			int y = 0;

			int marqueeWidth = _marqueeWidth;
			rtl = false;

			if(_barStyle == ProgressBarBarStyle.MarqueeBlocks)
				marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

			if (m_orientation == Orientation.Horizontal)
			{
				x = _marqueePosition;
				width = marqueeWidth;
				if (_marqueePosition < 0)
				{
					x = 0;
					// For example, width 20 at position -5 leaves 15 visible pixels starting at 0.
					width += _marqueePosition;
					rtl = true;
				}
				else if (_marqueePosition + marqueeWidth >= clientRect.Width)
				{
					width = clientRect.Width - _marqueePosition;
				}
			}
			else
			{
				y = _marqueePosition;
				height = marqueeWidth;
				if (_marqueePosition < 0)
				{
					y = 0;
					height += _marqueePosition;
					rtl = true;
				}
				else if (_marqueePosition + marqueeWidth >= clientRect.Height)
				{
					height = clientRect.Height - _marqueePosition;
				}
			}
			clientRect = new Rectangle(clientRect.Left + x, clientRect.Top + y, width, height);
		}

		private void DoDrawMarquee(UIPaintEventArgs e, Rectangle clientRect, UIClip clipRegion)
		{
			switch (this._marqueeStyle)
			{
				// aiming forward
				case ProgressBarMarqueeStyle.Move:
				case ProgressBarMarqueeStyle.Bounce:
				case ProgressBarMarqueeStyle.BounceInside:
					bool rtl = false;
					Rectangle barRect = clientRect;
					CalculateMarqueeBar1(ref barRect, ref rtl);

					if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						DoDrawContinuous(e, clientRect, barRect, clipRegion);
					else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						DoDrawBlocks(e, clientRect, barRect, rtl, clipRegion);
					break;
				case ProgressBarMarqueeStyle.MoveInside:
					int width = clientRect.Width;
					int height = clientRect.Height;
					int barLength;
					int offsetx = 0, offsety = 0;

					int barWidth = _marqueeWidth;
					if(_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						barWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

					if (m_orientation == Orientation.Horizontal)
					{
						barLength = width;
						offsetx = _marqueePosition;
						width = barWidth;
					}
					else
					{
						barLength = height;
						offsety = _marqueePosition;
						height = barWidth;
					}
					// When the bar runs past the end, MoveInside draws the overflow at the start
					// and the rest up to the end. Example: track 100, position 90 and width 20
					// give 10 pixels at 0 and 10 pixels at 90.
					if (_marqueePosition + barWidth < barLength)
					{
						Rectangle rect = new Rectangle(clientRect.Left + offsetx, clientRect.Top + offsety, width, height);
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
							DoDrawContinuous(e, clientRect, rect, clipRegion);
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
							DoDrawBlocks(e, clientRect, rect, false, clipRegion);
					}
					else
					{
						int insideWidth = clientRect.Width;
						int insideHeight = clientRect.Height;
						if (m_orientation == Orientation.Horizontal)
							insideWidth = (_marqueePosition + barWidth) - barLength;
						else
							insideHeight = (_marqueePosition + barWidth) - barLength;
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						{
							DoDrawContinuous(e, clientRect, new Rectangle(clientRect.Left, clientRect.Top, insideWidth, insideHeight), clipRegion);
							DoDrawContinuous(e, clientRect, new Rectangle(clientRect.Left + offsetx, clientRect.Top + offsety, clientRect.Width - offsetx, clientRect.Height - offsety), clipRegion);
						}
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						{
							DoDrawBlocks(e, clientRect, new Rectangle(clientRect.Left, clientRect.Top, insideWidth, insideHeight), true, clipRegion);
							DoDrawBlocks(e, clientRect, new Rectangle(clientRect.Left + offsetx, clientRect.Top + offsety, clientRect.Width - offsetx, clientRect.Height - offsety), false, clipRegion);
						}
					}
					break;
			}
		}

		#endregion

		#region places of bar

		private Rectangle GetBarRectangle()
		{
			// The border thickness of the fill brush is used as the inset here, not the border of
			// the background brush as in OnPaint.
			Rectangle outter = this.m_BarMargins.ToRectangle(this.ContentRectangle, m_progressFill != null ? m_progressFill.BorderThickness : 0);
			return this.m_BarPadding.ToRectangle(outter);
		}

		/// <summary>
		/// The bar is computed for the value pos, or from the marquee position.
		/// </summary>
		private bool GetBarRectangle(double pos, Rectangle barRect, out Rectangle bar)
		{
			if(this._barStyle == ProgressBarBarStyle.Continuous || _barStyle == ProgressBarBarStyle.ContinuousBlocks)
			{
				bar = barRect;
				double curValue = m_value;
				m_value = pos;
				bool calculated = CalculateBarRectangle(ref bar, true);
				m_value = curValue;
				if (!calculated)
					return false;
			}
			else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				return this.GetMarqueeBarRectangle(barRect, out bar);
			}
			else
			{
				bar = barRect;
				double curValue = m_value;
				m_value = pos;
				CalculateBarRectangle(ref bar, false);
				m_value = curValue;
			}
			return true;
		}

		private bool GetMarqueeBarRectangle( Rectangle barRect, out Rectangle bar)
		{
			if (_marqueeStyle == ProgressBarMarqueeStyle.MoveInside)
			{
				int width = barRect.Width;
				int height = barRect.Height;
				int barLength, x = 0, y = 0;

				int barWidth = _marqueeWidth;
				if(_barStyle == ProgressBarBarStyle.MarqueeBlocks)
					barWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

				if (m_orientation == Orientation.Horizontal)
				{
					barLength = width;
					x = _marqueePosition;
					width = barWidth;
				}
				else
				{
					barLength = height;
					y = _marqueePosition;
					height = barWidth;
				}
				// MoveInside cannot give a single rectangle when the bar wraps. In that case it
				// returns false and the caller repaints the whole bar.
				if (_marqueePosition + barWidth < barLength)
				{
					bar = new Rectangle(barRect.Left + x, barRect.Top + y, width, height);
					return true;
				}
				else
				{
					bar = Rectangle.Empty;
					return false;
				}
			}
			else
			{
				bool rtl = false;
				bar = barRect;
				CalculateMarqueeBar1(ref bar, ref rtl);
				return true;
			}
		}

		#endregion


		private void InvalidateChange(double oldPos)
		{
			if (oldPos == m_value)
				return;

			// With text shown the whole element is repainted, because the text can overlap any
			// part of it.
			if (m_showText)
				Invalidate();
			else
			{
				Rectangle inflatedRect = this.GetBarRectangle();
				Rectangle oldBar, newBar;
				if (this.GetBarRectangle(oldPos, inflatedRect, out oldBar) &&
					this.GetBarRectangle(this.m_value, inflatedRect, out newBar))
				{
					inflatedRect.X = newBar.X < oldBar.X ? newBar.X : oldBar.X;
					inflatedRect.Y = newBar.Y < oldBar.Y ? newBar.Y : oldBar.Y;
					inflatedRect.Width = ((newBar.Right > oldBar.Right) ? newBar.Right : oldBar.Right) - inflatedRect.X;
					inflatedRect.Height = ((newBar.Bottom > oldBar.Bottom) ? newBar.Bottom : oldBar.Bottom) - inflatedRect.Y;
				}

				Invalidate(inflatedRect);
			}
		}

		private void OnBrushPropertyChanged(object obj, UIBrushEventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Gets default size of the control.
		/// </summary>
		internal protected override Size DefaultSize { get { return new Size(164, 20); } }

		/// <summary>
		/// Recalculates preferred size of element based on its content.
		/// </summary>
		/// <returns>Preferred size of content.</returns>
		protected override System.Drawing.Size OnCalculateDesiredContentSize()
		{
			// used default dimensions
			return new System.Drawing.Size(this.DefaultSize.Width - (this.Padding.Horizontal + this.BorderOffset), this.FontHeight + 2 * Constants.DPIScaleY(2));
		}

		/// <summary>
		/// Scales the element.
		/// </summary>
		/// <param name="factor">Scale factors in both dimensions.</param>
		/// <param name="specified">Specifies which part of size should be scaled.</param>
		protected override void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			bool inDesignMode = this.Site != null && this.Site.DesignMode;

			m_BarMargins.Scale(factor.Width, factor.Height);
			m_BarPadding.Scale(factor.Width, factor.Height);
			this.ProgressBackground.Scale(factor.Width, factor.Height, inDesignMode);
			this.ProgressFill.Scale(factor.Width, factor.Height, inDesignMode);

			// Sizes are truncated after scaling, so a small factor can bring them below the setter
			// minimums of 1 and 2, because the fields are written directly.
			this._marqueeWidth = (int)(this._marqueeWidth*factor.Width);
			this._barBlockWidth = (int)(this._barBlockWidth*factor.Width);
			this._barBlockSpace = (int)(this._barBlockSpace*factor.Width);

			base.ScaleElement (factor, specified);
		}

	
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			Size = DefaultSize;

			this.m_textAlignment = Alignment.TopLeft;

			style.DefaultColors.DefaultControlAppearance(p, 1, false);
			// A negative theme radius means the current corner radius is kept.
			if (style.Theme.DefaultCornerRadius >= 0)
				this.m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;

			Renvaren.UIElements.Themes.UIBrushStyle brushAppearance;
			if ((brushAppearance = style.AddBrushStyle("ProgressFill")) != null)
				brushAppearance.Brush.SetBrush(System.Drawing.Color.DarkGray, System.Drawing.Color.Black, 0, false);

			if ((brushAppearance = style.AddBrushStyle("ProgressBackground")) != null)
				brushAppearance.Brush.MakeNULL();
		}
	}
}
