/*
 * Shows the progress of an operation as an element derived from UILabel. It keeps an integer value
 * clamped to a minimum–maximum range, turns it into cached display text, and paints three layers:
 * a background brush, a fill brush for the completed part, and optional text on top. The
 * value-driven styles size the fill from the value. The marquee styles instead move an indicator
 * of fixed width, and a WinForms timer calls PerformStep on each tick to advance it. A change of
 * value or marquee position repaints only the union of the old and new bar rectangles unless text
 * is shown. Painting runs from OnPaint through OnDrawBar into DoDrawBlocks, DoDrawContinuous or
 * DoDrawMarquee, which share the fill brush's corner settings and the paint clip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A ProgressBar element - a control for displaying progress of an operation.
	/// </summary>
	public class UIProgressBar: UILabel
	{
		#region Creation
		/// <summary>
		/// Creates a new ProgressBar instance.
		/// </summary>
		public UIProgressBar()
		{
			// TransparentMouse and ClipRoundedBounds go in the first argument, and a wider set
			// goes in the second. That second set also names IsFocusable, ClipContent and
			// AutoSizeMode, so the split between the two arguments decides which of these flags
			// the bar ends up with.
			SetFlags(ElementInternalFlags.TransparentMouse | ElementInternalFlags.ClipRoundedBounds, ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent |
				ElementInternalFlags.TransparentMouse | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ClipRoundedBounds);

			// Format argument 0 is the completed fraction, so "{0:P0}" shows a whole-number
			// percentage. DisplayText also passes the value, minimum and maximum as arguments 1 to
			// 3, so a format such as "{1} / {3}" works too.
			TextFormat = "{0:P0}";
		}

		/// <summary>
		/// Cleans up any resources used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only an explicit dispose releases the brushes, the timer and the cached region. Each
			// field is nulled after disposal, so a second Dispose call skips it.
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
					// Disabling the timer before disposing it keeps a pending Tick from running
					// PerformStep during teardown.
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

		#region Properties		
				
		/// <summary>
		/// Gets or sets the direction and orientation in which the ProgressBar is displayed.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return m_orientation; }
			set
			{
				// Like the other appearance setters, this one compares before it assigns, so
				// setting an equal value causes no repaint.
				if (m_orientation != value)
				{
					m_orientation = value;
					Invalidate();
				}
			}
		}	

		/// <summary>
		/// Gets a text that will be displayed to represent the current progress.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string DisplayText
		{
			get
			{
				// m_displayText is a cache, and null means stale. Value, Minimum, Maximum,
				// Increment and PerformStep clear it whenever the numbers change.
				if (m_displayText == null)
				{
					float progress = 1.0f;
					// Example with minimum 0, maximum 200 and value 50: 50 / 200 = 0.25, shown as
					// about "25 %" under the default format. When minimum equals maximum the
					// fraction stays 1, which avoids a division by zero.
					if (m_minimum != m_maximum)
						progress = (float)(m_value - m_minimum) / (float)(m_maximum - m_minimum);
					// A null TextFormat falls back to the same default percentage pattern, so
					// DisplayText is never built from a null format.
					if (TextFormat != null)
						m_displayText = String.Format(TextFormat, progress, m_value, m_minimum, m_maximum);
					else
						m_displayText = String.Format("{0:P0}", progress, m_value, m_minimum, m_maximum);
				}
				return m_displayText;
			}
		}

		/// <summary>
		/// Gets a text that will be displayed to represent the current progress.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlAttribute()]
		public override string Text
		{
			// Text always mirrors DisplayText. The setter discards whatever is assigned, so the
			// shown text can change only through the value, the range or TextFormat.
			get { return DisplayText; }
			set {}
		}

		/// <summary>
		/// Gets or sets the text format to be used to get the displayed text.
		/// </summary>
		[DefaultValue("{0:P0}")]
		[XmlAttribute()]
		public override string TextFormat
		{
			// The override only forwards to the base property. It is re-declared so the "{0:P0}"
			// default attribute applies to this element.
			get { return base.TextFormat; }
			set { base.TextFormat = value; }
		}

		/// <summary>
		/// Gets or sets the margin for the progress bar.
		/// </summary>
		[XmlAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Thickness BarMargins
		{
			get { return m_BarMargins; }
			set
			{
				// BarMargins are taken off the paint rectangle in OnPaint before the background is
				// drawn, so they shrink both the background and the fill.
				if (m_BarMargins != value)
				{
					m_BarMargins = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether to persist the BarMargins property.
		/// </summary>
		protected virtual bool ShouldSerializeBarMargins()
		{
			// Persisted only when it differs from Thickness.Empty, the field's initial value.
			return (m_BarMargins != Thickness.Empty);
		}
		/// <summary>
		/// Reset BarMargins property.
		/// </summary>
		public virtual void ResetBarMargins()
		{
			BarMargins = Thickness.Empty;
		}

		/// <summary>
		/// Gets or sets the padding for the progress bar.
		/// </summary>
		[XmlAttribute()]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Thickness BarPadding
		{
			get { return m_BarPadding; }
			set
			{
				// BarPadding is applied inside the background and its border thickness, so it is
				// the gap between the background's edge and the fill.
				if (m_BarPadding != value)
				{
					m_BarPadding = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether to persist the BarPadding property.
		/// </summary>
		protected virtual bool ShouldSerializeBarPadding()
		{
			// The default for persistence is one DPI-scaled pixel, the value that ResetBarPadding
			// restores.
			return (m_BarPadding.All != Constants.DPIScaleX(1));
		}
		/// <summary>
		/// Reset BarPadding property.
		/// </summary>
		public virtual void ResetBarPadding()
		{
			BarPadding = new Thickness(Constants.DPIScaleX(1));
		}

		/// <summary>
		/// Gets or sets a value indicating whether the progress bar should layout from right to left.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(false)]
		public bool RightToLeft
		{
			get { return _rightToLeft; }
			set
			{
				// Horizontally, true makes the fill grow from the right edge. Vertically, false
				// makes the fill grow upward from the bottom, and true makes it grow down from the
				// top.
				if (_rightToLeft != value)
				{
					_rightToLeft = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the appearance for the background of the progress bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush ProgressBackground
		{
			get
			{
				// The brush is created on first read and hooked to OnBrushPropertyChanged, so any
				// later edit to it repaints the element. Internal drawing code reads the field and
				// checks it for null instead of calling this getter, so painting does not allocate
				// a brush.
				if (m_progressBackground == null)
				{
					m_progressBackground = new UIBrush();
					m_progressBackground.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_progressBackground;
			}
		}
		/// <summary>
		/// Returns whether the ProgressBackground should be serialised.
		/// </summary>
		protected bool ShouldSerializeProgressBackground()
		{
			// Persistence and reset go to the base appearance under the key "ProgressBackground".
			// SetDefaultAppearance registers a brush style under the same name.
			return m_baseAppearance.ShouldSerialize(m_progressBackground, "ProgressBackground");
		}
		/// <summary>
		/// Resets the ProgressBackground to its default value.
		/// </summary>
		public virtual void ResetProgressBackground()
		{
			m_baseAppearance.Reset(m_progressBackground, "ProgressBackground");
		}

		/// <summary>
		/// Gets the appearance for the progress indicator (the part that indicates the progress of the bar).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush ProgressFill
		{
			get
			{
				// Same lazy creation and repaint hook as ProgressBackground, applied to the brush
				// that paints the completed part.
				if (m_progressFill == null)
				{
					m_progressFill = new UIBrush();
					m_progressFill.PropertyChanged += new UIBrushEventHandler(OnBrushPropertyChanged);
				}
				return m_progressFill;
			}
		}
		/// <summary>
		/// Returns whether the ProgressFill should be serialised.
		/// </summary>
		protected bool ShouldSerializeProgressFill()
		{
			return m_baseAppearance.ShouldSerialize(m_progressFill, "ProgressFill");
		}
		/// <summary>
		/// Resets the ProgressFill to its default value.
		/// </summary>
		public virtual void ResetProgressFill()
		{
			m_baseAppearance.Reset(m_progressFill, "ProgressFill");
		}

		/// <summary>
		/// Gets or sets the radius of the rounded corners of the background.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute()]
		public int ProgressCornerRadius
		{
			get
			{
				// The radius lives in the background brush's corner data. With no brush or no
				// corner data it reads as 0, matching the declared default.
				if (m_progressBackground != null && m_progressBackground.m_corner != null)
					return m_progressBackground.m_corner.m_radius;
				return 0;
			}
			set
			{
				if (ProgressCornerRadius != value)
				{
					// Passing the current styles means only the radius changes. Going through the
					// ProgressBackground getter creates the background brush if it does not exist
					// yet.
					ProgressBackground.SetCornerRound(value, ProgressCornerStyles);
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets or sets the styles of the rounded corners of the background.
		/// </summary>
		[DefaultValue(Renvaren.Drawing.RoundedCornerStyles.TopLeft |
			Renvaren.Drawing.RoundedCornerStyles.TopRight |
			Renvaren.Drawing.RoundedCornerStyles.BottomLeft |
			Renvaren.Drawing.RoundedCornerStyles.BottomRight)]
		[XmlAttribute()]
		public RoundedCornerStyles ProgressCornerStyles
		{
			get
			{
				if (m_progressBackground != null && m_progressBackground.m_corner != null)
					return m_progressBackground.m_corner.m_style;
				// With no corner data the styles read as all four corners, which matches the
				// DefaultValue attribute.
				return RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight;
			}
			set
			{
				if (ProgressCornerStyles != value)
				{
					// Keeps the current radius and replaces only the corner styles.
					ProgressBackground.SetCornerRound(ProgressCornerRadius, value);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the progress bar should show its Text property.
		/// </summary>
		[DefaultValue(true)]
		[XmlAttribute()]
		public bool ShowText
		{
			get { return m_showText; }
			set
			{
				// When true, text is drawn over the bar. InvalidateChange and PerformStep then
				// repaint the whole control or the whole bar area, since the text can change with
				// the value.
				if (m_showText != value)
				{
					m_showText = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the style of the progress indicator.
		/// </summary>
		[XmlAttribute()]
		public ProgressBarBarStyle BarStyle
		{
			get { return _barStyle; }
			set
			{
				// The style picks value-driven drawing or marquee drawing. In marquee styles
				// Increment does nothing and PerformStep moves the indicator instead of the value.
				if (_barStyle != value)
				{
					_barStyle = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether to persist the BarStyle property.
		/// </summary>
		protected virtual bool ShouldSerializeBarStyle()
		{
			return (_barStyle != ProgressBarBarStyle.Continuous);
		}

		#region Range and current value of the progress bar

		/// <summary>
		/// Gets or sets the current value of the ProgressBar, in the range specified by the Minimum and Maximum properties.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute()]
		public int Value
		{
			get { return m_value; }
			set
			{
				// Out-of-range values are clamped, not rejected. With range 0–100, assigning 150
				// stores 100 and assigning -5 stores 0.
				if (value < m_minimum) value = m_minimum;
				else if (value > m_maximum) value = m_maximum;
				if (m_value != value)
				{
					// The previous value is passed to InvalidateChange so it can repaint just the
					// span between the old and new fill ends.
					int oldVal = m_value;
					m_displayText = null;
					m_value = value;
					InvalidateChange(oldVal);
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of the range of the control.
		/// </summary>
		[DefaultValue(100)]
		[XmlAttribute()]
		public int Maximum
		{
			get { return m_maximum; }
			set
			{
				// The maximum can never drop below the minimum. With minimum 10, assigning 5
				// stores 10, so the range computed during drawing is never negative.
				if (value < m_minimum) value = m_minimum;
				if (m_maximum != value)
				{
					m_maximum = value;
					m_displayText = null;
					// Re-assigning Value clamps the current value into the new range. For example,
					// lowering the maximum from 100 to 40 with value 70 leaves 40. The full
					// Invalidate follows because every fill length changes with the range.
					Value = m_value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of the range of the control.
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute()]
		public int Minimum
		{
			get { return m_minimum; }
			set
			{
				// Mirrors Maximum: the minimum is clamped to the maximum, and the current value is
				// then re-clamped.
				if (value > m_maximum) value = m_maximum;
				if (m_minimum != value)
				{
					m_minimum = value;
					m_displayText = null;
					Value = m_value;
					Invalidate();
				}
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the amount by which a call to the PerformStep method increases the current position of the ProgressBar.
		/// </summary>
		[DefaultValue(10)]
		[XmlAttribute()]
		public int Step
		{
			get { return m_step; }
			// Not validated. In value styles a negative step lowers the value. In marquee styles
			// the step is the pixel distance moved per tick, multiplied by the current direction.
			set { m_step = value; }
		}

		/// <summary>
		/// Gets or sets the style of movement for the marquee indicator
		/// </summary>
		[XmlAttribute()]
		public ProgressBarMarqueeStyle MarqueeStyle
		{
			get { return _marqueeStyle; }
			set
			{
				// The marquee style decides how PerformStep wraps or reverses _marqueePosition and
				// how DoDrawMarquee splits the indicator.
				if (_marqueeStyle != value)
				{
					_marqueeStyle = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Determines whether to persist the MarqueeStyle property.
		/// </summary>
		protected virtual bool ShouldSerializeMarqueeStyle()
		{
			// Move, the field's initial value, is treated as the default for persistence.
			return (_marqueeStyle != ProgressBarMarqueeStyle.Move);
		}

		/// <summary>
		/// Gets or sets an width of the marquee indicator, in pixels.
		/// </summary>
		[XmlAttribute()]
		public int MarqueeWidth
		{
			get { return _marqueeWidth; }
			set
			{
				// A width below 1 throws here. The block size setters below clamp instead.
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
		/// Determines whether to persist the MarqueeWidth property.
		/// </summary>
		protected virtual bool ShouldSerializeMarqueeWidth()
		{
			// The persistence default is 20 scaled for DPI, while the field starts at an unscaled
			// 20.
			return (_marqueeWidth != Constants.DPIScaleX(20));
		}

		/// <summary>
		/// Gets or sets an amount of pixels that one block of BlocksStyleBar should have.
		/// </summary>
		[XmlAttribute()]
		public int BarBlockWidth
		{
			get { return _barBlockWidth; }
			set
			{
				// Widths below 2 are raised to 2 without an error.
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
		/// Determines whether to persist the BarBlockWidth property.
		/// </summary>
		protected virtual bool ShouldSerializeBarBlockWidth()
		{
			return (_barBlockWidth != Constants.DPIScaleX(10));
		}

		/// <summary>
		/// Gets or sets an amount of pixels between blocks of blocks style bar and blocks style marquee.
		/// </summary>
		[XmlAttribute()]
		public int BarBlockSpace
		{
			get { return _barBlockSpace; }
			set
			{
				// Gaps below 1 are raised to 1, so blocks always stay visibly separated.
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
		/// Determines whether to persist the BarBlockSpace property.
		/// </summary>
		protected virtual bool ShouldSerializeBarBlockSpace()
		{
			return (_barBlockSpace != Constants.DPIScaleX(2));
		}

		/// <summary>
		/// Gets or sets the number of blocks for the block style marquee.
		/// </summary>
		[DefaultValue(3)]
		[XmlAttribute()]
		public int MarqueeBlockCount
		{
			get { return _marqueeBlockCount; }
			set
			{
				// Rejects counts below 1, since the block marquee's length is derived from this
				// count.
				if (value < 1)
					throw new ArgumentOutOfRangeException("MarqueeBlockCount", "Value of '" + value.ToString() + "' is not valid for 'MarqueeBlockCount'. 'MarqueeBlockCount' must be greater than or equal to 1.");
				if (_marqueeBlockCount != value)
				{
					_marqueeBlockCount = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the interval between marquee step performing in milliseconds.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(100)]
		public int MarqueeAnimationSpeed
		{
			// Both accessors go through MarqueeTimer, so reading or setting the speed creates the
			// timer. The setter therefore finds _marqueeTimer non-null. The Interval is in
			// milliseconds, and the WinForms timer rejects values below 1.
			get { return MarqueeTimer.Interval; }
			set { if (MarqueeTimer.Interval != value) _marqueeTimer.Interval = value; }
		}

		#endregion

		#region Progress Behaviour
		/// <summary>
		/// Advances the current position of the progress bar by the specified amount.
		/// </summary>
		public void Increment(int value)
		{
			// Marquee styles ignore Increment. Otherwise the value is added, clamped to the range,
			// and repainted through InvalidateChange, which returns early when nothing moved.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
				return;
			int oldPos = m_value;
			m_value += value;
			if (m_value < m_minimum)
			{
				m_value = m_minimum;
			}
			else if (m_value > m_maximum)
			{
				m_value = m_maximum;
			}
			m_displayText = null;
			InvalidateChange(oldPos);
		}

		/// <summary>
		/// Increases the value of the Value property by the value of the Step property.
		/// </summary>
		public void PerformStep()
		{
			int oldPos = m_value;
			// In marquee styles a step moves the indicator by Step pixels in the current direction
			// and repaints only the area covering its old and new rectangles. In other styles it
			// advances the value.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				// invRect starts as the whole bar area and is used unchanged whenever a partial
				// repaint is not possible.
				Rectangle invRect = GetBarRectangle();
				Rectangle barTotalRect = System.Drawing.Rectangle.Empty;
				Rectangle barNewRect = System.Drawing.Rectangle.Empty;
				int marqueeWidth = this._marqueeWidth;
				// An Orientation cast of 0 is Horizontal, so fullWidth is the length along the
				// bar's axis.
				int fullWidth = (int)m_orientation == 0 ? invRect.Width : invRect.Height;
				// With text shown, the whole bar area is repainted instead of just the two marquee
				// positions.
				bool invalidateAll = m_showText;

				// GetMarqueeBarRectangle returns false when a MoveInside indicator is wrapped into
				// two pieces, so no single old rectangle exists and everything is repainted.
				if (!invalidateAll && !GetMarqueeBarRectangle(invRect, ref barTotalRect))
					invalidateAll = true;

				// The block marquee's length is derived from its blocks. Three blocks of width 10
				// with gap 2 give 2 * 12 + 10 = 34 pixels.
				if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
					marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

				// _marqueeDirection is +1 or -1, and only the Bounce styles flip it.
				_marqueePosition += m_step * _marqueeDirection;
				switch (_marqueeStyle)
				{
					case ProgressBarMarqueeStyle.Move:
						// Move lets the indicator leave fully, then re-enter from the other side.
						// With fullWidth 100, marquee 20 and position 105, the position becomes
						// 105 - 120 = -15, partly hidden at the start.
						if (_marqueePosition >= fullWidth)
							_marqueePosition -= fullWidth + marqueeWidth;
						else if (_marqueePosition <= -marqueeWidth)
							_marqueePosition += fullWidth + marqueeWidth;
						break;
					case ProgressBarMarqueeStyle.MoveInside:
						// MoveInside wraps modulo the track length. A part that runs past the end
						// is drawn again at the start by DoDrawMarquee.
						if (_marqueePosition >= fullWidth)
							_marqueePosition -= fullWidth;
						else if (_marqueePosition < 0)
							_marqueePosition += fullWidth;
						break;
					case ProgressBarMarqueeStyle.Bounce:
						// Bounce turns around once the indicator is fully outside. Past the start
						// it snaps to -marqueeWidth, and past the end it snaps to fullWidth. For
						// example, position 105 on a 100-pixel track becomes 100 and starts moving
						// back.
						if (_marqueePosition < -marqueeWidth)
						{
							_marqueeDirection *= -1;
							_marqueePosition -= marqueeWidth + _marqueePosition;
						}
						else if (_marqueePosition >= fullWidth)
						{
							_marqueeDirection *= -1;
							_marqueePosition -= _marqueePosition - fullWidth;
						}
						break;
					case ProgressBarMarqueeStyle.BounceInside:
						// BounceInside keeps the indicator inside. A negative position is
						// mirrored, so -4 becomes 4. At the far end it rests flush: position 85
						// with width 20 on a track of 100 becomes 80.
						if (_marqueePosition < 0)
						{
							_marqueeDirection *= -1;
							_marqueePosition *= -1;
						}
						else if (_marqueePosition + marqueeWidth >= fullWidth)
						{
							_marqueeDirection *= -1;
							_marqueePosition -= _marqueePosition + marqueeWidth - fullWidth;
						}
						break;
				}

				if (!invalidateAll && !GetMarqueeBarRectangle(invRect, ref barNewRect))
					invalidateAll = true;

				if (!invalidateAll)
				{
					// Builds the bounding union of the old and new rectangles by hand, so one
					// Invalidate covers both the area to erase and the area to paint.
					invRect.X = barNewRect.X < barTotalRect.X ? barNewRect.X : barTotalRect.X;
					invRect.Y = barNewRect.Y < barTotalRect.Y ? barNewRect.Y : barTotalRect.Y;
					invRect.Width = (barNewRect.Right > barTotalRect.Right ? barNewRect.Right : barTotalRect.Right) - invRect.X;
					invRect.Height = (barNewRect.Bottom > barTotalRect.Bottom ? barNewRect.Bottom : barTotalRect.Bottom) - invRect.Y;
				}
				Invalidate(invRect);
				return;
			}			

			// Value styles share the clamping rule of Increment.
			m_value += m_step;
			if (m_value < m_minimum)
			{
				m_value = m_minimum;
			}
			else if (m_value > m_maximum)
			{
				m_value = m_maximum;
			}
			m_displayText = null;
			InvalidateChange(oldPos);
		}
		#endregion

		#region Marquee Behaviour
		// regulates the speed of marquee animation
		private System.Windows.Forms.Timer MarqueeTimer
		{
			get
			{
				// The timer is created on first use and left disabled. Its 100 ms interval matches
				// the DefaultValue of MarqueeAnimationSpeed. Each Tick calls PerformStep on the UI
				// thread.
				if (_marqueeTimer == null)
				{
					_marqueeTimer = new System.Windows.Forms.Timer();
					_marqueeTimer.Tick += new EventHandler(MarqueeTimerTick);
					_marqueeTimer.Interval = 100;
					_marqueeTimer.Enabled = false;
				}
				return _marqueeTimer;
			}
		}

		/// <summary>
		/// Starts performing the marquee animation.
		/// </summary>
		public void StartMarquee()
		{
			// In value styles this call does nothing, so the timer never runs for them through
			// this method.
			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
				MarqueeTimer.Enabled = true;
		}

		/// <summary>
		/// Stops performing the marquee animation.
		/// </summary>
		public void StopMarquee()
		{
			// If no timer was ever created, there is nothing to stop.
			if (_marqueeTimer != null)
				_marqueeTimer.Enabled = false;			
		}

		/// <summary>
		/// Resets the state of the marquee animation to the initial state.
		/// </summary>
		public void ResetMarquee()
		{
			StopMarquee();
			// Only the position returns to 0. _marqueeDirection is left as it is, so a bounced
			// marquee resumes in its last direction.
			_marqueePosition = 0;
			Invalidate(GetBarRectangle());
		}

		/// <summary>
		/// Handles the Tick event of the marqueeTimer control.
		/// </summary>        
		private void MarqueeTimerTick(object sender, EventArgs e)
		{
			PerformStep();
		}
		#endregion


		#region Drawing

		/// <summary>
		/// Draws the progress bar.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle rect)
		{
			// Margins come off first. If the remaining area is empty, no background or fill is
			// painted, though text still can be.
			Rectangle clientRect = m_BarMargins.ToRectangle(rect);
			if (clientRect.Width * clientRect.Height > 0)
			{
				Region roundBounds = null;
				UIClip oldClip = e.Clip;
				int bord = 0;
				// When the background brush counts as null, nothing is drawn behind the fill. Its
				// corner data, if any, still becomes a rounded clip so the fill keeps the rounded
				// shape. RoundClipCounter is raised here and lowered below in a matching pair.
				if (UIBrushBase.IsNull(m_progressBackground))
				{
					if (m_progressBackground != null && m_progressBackground.m_corner != null)
					{
						if ((roundBounds = m_progressBackground.m_corner.CornerRegion(clientRect, oldClip.Rectangle, bord)) != null)
						{
							e.SetClip(new UIClip(e, roundBounds));
							e.RoundClipCounter++;
						}
					}
				}
				else
				{
					// A drawn background passes its border thickness to the padding step so the
					// fill sits inside the border.
					bord = m_progressBackground.BorderThickness;
					m_progressBackground.Draw(e, clientRect);
				}
				// The fill area is the margin rectangle minus the background border and
				// BarPadding. It is drawn only if it keeps a positive area.
				clientRect = m_BarPadding.ToRectangle(clientRect, bord);
				if (clientRect.Width * clientRect.Height > 0)
					OnDrawBar(e, clientRect);
				// The clip is restored only if this method replaced it, and the region this method
				// created is disposed here.
				if (roundBounds != null)
				{
					roundBounds.Dispose();
					e.SetClip(oldClip);
					e.RoundClipCounter--;
				}
			}
      
			// Text uses the full rect, not the margin rectangle, and is painted last so it sits
			// above the fill.
			if (m_showText)
				OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);
		}

		/// <summary>
		/// Shrinks clientRect in place to the filled part for the current m_value and returns false
		/// only in block mode when not even one block would show. The length is computed with a
		/// long product so that size × (value − minimum) cannot overflow. Any value above the
		/// minimum gets at least 1 pixel, and the maximum keeps the full length. Example: width
		/// 160, range 0–100, value 37 gives 160 * 37 / 100 = 59.
		/// </summary>
		private bool CalculateBarRectangle(ref Rectangle clientRect, bool bBlocks)
		{
			int range = m_maximum - m_minimum;
			if (bBlocks)
			{
				int blockSize = _barBlockWidth;
				int blockDist = _barBlockSpace;
				int blockWidth = blockSize + blockDist;
				if ((int)m_orientation == 0)
				{
					int du, yu = clientRect.Right;
					du = clientRect.Width;
					int yn = du;
					if (m_value < m_maximum)
					{
						yn = (range <= 0) ? 0 : (int)(((long)yn * (m_value - m_minimum)) / range);
						if (yn == 0 && m_value > m_minimum)
							yn = 1;
					}
					// Block count is the filled length divided by the block pitch, rounded up.
					// With length 59, block 10 and gap 2 that is (59 + 11) / 12 = 5.
					// ContinuousBlocks keeps the exact 59, while other styles take 4 * 12 + 10 =
					// 58, capped at the full width.
					int nb = (yn + blockWidth - 1) / blockWidth;
					if (nb <= 0)
						return false;
					if (_barStyle == ProgressBarBarStyle.ContinuousBlocks)
						clientRect.Width = yn;
					else
					{
						clientRect.Width = (nb - 1) * (blockSize + blockDist) + blockSize;
						if (clientRect.Width > du) clientRect.Width = du;
					}
					// Right-to-left anchors the fill to the right edge, keeping its width.
					if (_rightToLeft)
						clientRect.X = yu - clientRect.Width;
				}
				else
				{
					// In the vertical branch yn holds the full height and du the filled height.
					// When RightToLeft is false the fill is anchored to the bottom, so it grows
					// upward.
					int yu = clientRect.Bottom;
					int yn = clientRect.Height;
					int du = yn;
					if (m_value < m_maximum)
					{
						du = (range <= 0) ? 0 : (int)(((long)du * (m_value - m_minimum)) / range);
						if (du == 0 && m_value > m_minimum)
							du = 1;
					}
					int nb = (du + blockWidth - 1) / blockWidth;
					if (nb <= 0)
						return false;
					if (_barStyle == ProgressBarBarStyle.ContinuousBlocks)
						clientRect.Height = du;
					else
					{
						clientRect.Height = (nb - 1) * (blockSize + blockDist) + blockSize;
						if (clientRect.Height > yn) clientRect.Height = yn;
					}
					if (!_rightToLeft)
						clientRect.Y = yu - clientRect.Height;
				}
			}
			else
			{
				// The non-block path only computes the exact filled length, with the same rounding
				// and 1-pixel rule. It always succeeds.
				if ((int)m_orientation == 0)
				{
					int yn = clientRect.Width;
					if (m_value < m_maximum)
					{
						yn = (range <= 0) ? 0 : (int)(((long)yn * (m_value - m_minimum)) / range);
						if (yn == 0 && m_value > m_minimum)
							yn = 1;
					}
					if (_rightToLeft)
						clientRect = new Rectangle(clientRect.Right - yn, clientRect.Top, yn, clientRect.Height);
					else
						clientRect = new Rectangle(clientRect.Left, clientRect.Top, yn, clientRect.Height);
				}
				else
				{
					int yn = clientRect.Height;
					if (m_value < m_maximum)
					{
						yn = (range <= 0) ? 0 : (int)(((long)yn * (m_value - m_minimum)) / range);
						if (yn == 0 && m_value > m_minimum)
							yn = 1;
					}
					if (_rightToLeft)
						clientRect = new Rectangle(clientRect.Left, clientRect.Top, clientRect.Width, yn);
					else
						clientRect = new Rectangle(clientRect.Left, clientRect.Bottom - yn, clientRect.Width, yn);
				}
			}
			return true;
		}

		/// <summary>
		/// Chooses a corner radius and corner styles for the fill so it matches the background's
		/// rounded shape, inset by the border and padding. It then sends the drawing to the routine
		/// for the current style and finally restores the clip and RoundClipCounter.
		/// </summary>
		private void OnDrawBar(UIPaintEventArgs e, Rectangle clientRect)
		{
      RoundedCornerStyles drawRoundedCornerStyles = (RoundedCornerStyles)0;
      UIClip roundClipRgn = UIClip.Empty;
      UIClip oldClip = e.Clip;
      int oldRoundClipCount = e.RoundClipCounter;
      int drawRoundRadius = 0;
      int roundRadiusParam = e.RoundClipCounter;

      // The background's corner data wins. Corner styles of 0 fall back to the element's own
      // styles, and a radius of 0 or less, or no styles at all, turns rounding off.
      if (m_progressBackground != null && m_progressBackground.m_corner != null)
      {
        drawRoundRadius = m_progressBackground.m_corner.m_radius;
        drawRoundedCornerStyles = m_progressBackground.m_corner.m_style;
        
        if (drawRoundedCornerStyles == (RoundedCornerStyles)0)
          drawRoundedCornerStyles = this.RoundedCornerStyles;
        if (drawRoundedCornerStyles == (RoundedCornerStyles)0 || drawRoundRadius <= 0)
        {
          drawRoundRadius = 0;
          drawRoundedCornerStyles = (RoundedCornerStyles)0;
        }
      }
      // The fill's radius is inset from the background's. Radius 8 with border 1 and padding 1
      // leaves 6.
      if(drawRoundRadius > 0)
        drawRoundRadius -= m_progressBackground.BorderThickness + m_BarPadding.All;
      else
      {
        // Without background rounding, the radius comes from the element's own corner radius minus
        // its border offset, margins and padding.
        drawRoundRadius = this.GetCornerRoundRadius - (BorderOffset + m_BarMargins.All + m_BarPadding.All);
        drawRoundedCornerStyles = this.RoundedCornerStyles;
      }
      if (drawRoundRadius > 0)
      {
        // While the bar is not full, the fill's leading edge stays square. Horizontally that
        // removes the right corners, or the left ones in right-to-left mode. Vertically it removes
        // the top corners, or the bottom ones in right-to-left mode.
        if (m_value < m_maximum)
        {
          if (_rightToLeft)
          {
            if ((int)m_orientation == 0)
              drawRoundedCornerStyles &= (RoundedCornerStyles)~(RoundedCornerStyles.TopLeft | RoundedCornerStyles.BottomLeft);
            else
              drawRoundedCornerStyles &= (RoundedCornerStyles)~(RoundedCornerStyles.BottomRight | RoundedCornerStyles.BottomLeft);
          }
          else
          {
            if ((int)m_orientation == 0)
              drawRoundedCornerStyles &= (RoundedCornerStyles)~(RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomRight);
            else
              drawRoundedCornerStyles &= (RoundedCornerStyles)~(RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight);
          }
        }
      }
      else if (drawRoundRadius < 0)
        drawRoundRadius = 0;

      // The fill's corners are set on every paint. DoDrawBlocks may zero them for solid fills, and
      // the next paint sets them again.
      this.m_progressFill.SetCornerRound(drawRoundRadius, drawRoundedCornerStyles);

      // Both styles go through the block calculation and DoDrawBlocks. ContinuousBlocks keeps the
      // exact filled length, while Continuous rounds it to whole blocks as CalculateBarRectangle
      // does.
      if (_barStyle == ProgressBarBarStyle.Continuous || _barStyle == ProgressBarBarStyle.ContinuousBlocks)
      {
        Rectangle barRect = clientRect;
        if (CalculateBarRectangle(ref barRect, true))
        {        
          if (drawRoundRadius > 0)
          {
            // The rounded clip is built only over the part of the current clip that the fill
            // covers.
            Rectangle intRect = e.Clip.Rectangle;
            intRect.Intersect(barRect);
            roundClipRgn = m_progressFill.SetClip(e, clientRect, intRect, true);
            if (roundClipRgn.Region != null)
              e.SetClip(roundClipRgn);
            // If setting the rounded clip changed RoundClipCounter, the change is caught at the
            // end of the method and the counter is lowered once.
            roundRadiusParam = e.RoundClipCounter;
          }
          
          DoDrawBlocks(e, clientRect, barRect, _rightToLeft, roundClipRgn);
        }
      }
      else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
      {
        // The moving indicator can be anywhere, so the rounded clip covers the whole track.
        if (drawRoundRadius > 0)
        {
          roundClipRgn = m_progressFill.SetClip(e, clientRect, true);
          if (roundClipRgn.Region != null)
            e.SetClip(roundClipRgn);
          roundRadiusParam = e.RoundClipCounter;
        }
        DoDrawMarquee(e, clientRect, roundClipRgn);
      }
      else
      {
        // Any other style is drawn as a single rectangle. The result of the calculation is ignored
        // because the non-block path always succeeds.
        Rectangle barRect = clientRect;
        CalculateBarRectangle(ref barRect, false);
               
        DoDrawContinuous(e, clientRect, barRect, roundClipRgn);        
      }
      // Disposes the rounded region made above and puts back the clip that was in place on entry.
      if (roundClipRgn.Region != null)
        roundClipRgn.Region.Dispose();
      e.SetClip(oldClip);
      if (roundRadiusParam != oldRoundClipCount)
        e.RoundClipCounter--;
		}

		/// <summary>
		/// Paints drawRect as blocks of _barBlockWidth separated by _barBlockSpace. Solid fills are
		/// painted block by block with FillRectangle. Other brushes draw once over the whole
		/// clientRect, clipped to drawRect with the gaps cut out, so gradients stretch over the
		/// full track. In right-to-left mode the partial block goes first, so whole blocks line up
		/// with the far end.
		/// </summary>
		private void DoDrawBlocks(UIPaintEventArgs e, Rectangle clientRect, Rectangle drawRect , bool rtl, UIClip clipRegion)
		{
			int blockWidth = _barBlockWidth;
			int space = _barBlockSpace;
			int blockSize = blockWidth + space;	
			int totalWidth = (int)m_orientation == 0 ? drawRect.Width : drawRect.Height; //total width
			// Number of blocks, rounded up: a length of 58 with pitch 12 gives 5.
			int blocks = (totalWidth + blockSize - 1) / blockSize;
			if (blocks == 0)
				return;
			int firstBlockWidth = 0;
			int addedWidth = 0;
			if (rtl)
			{
				// In right-to-left mode the first block gets the leftover length, and any excess
				// over one block becomes empty lead space. Length 58 gives 58 − 48 = 10. Length 59
				// gives 11, which splits into 1 pixel of lead space and a first block of 10.
				firstBlockWidth = totalWidth - (blocks - 1) * blockSize;
				if (firstBlockWidth > blockWidth)
				{
					addedWidth = firstBlockWidth - blockWidth;
					firstBlockWidth = blockWidth;
				}
			}

			Graphics grf = e.Graphics;
			int  barWidth = 0;
			int blockPos = 0;

			if (m_progressFill.HasSolidFill)
			{
				// Solid blocks are plain rectangles, so rounding on the fill brush is switched off
				// for them.
				m_progressFill.SetCornerRound(0, (Renvaren.Drawing.RoundedCornerStyles)0);
				SolidBrush bg = m_progressFill.FillBrush;
				if ((int)m_orientation == 0)
				{
					Rectangle fillRect = new Rectangle(drawRect.Left, drawRect.Top, blockWidth, drawRect.Height);
					if (rtl)
					{
						// Skips the empty lead space, paints the shortened first block, then moves
						// past its gap.
						if (addedWidth > 0)
						{
							barWidth += addedWidth;
							fillRect.X = drawRect.Left + barWidth;
						}
						if (firstBlockWidth > 0)
						{
							fillRect.Width = firstBlockWidth;
							grf.FillRectangle(bg, fillRect);
						}
						fillRect.Width = blockWidth;
						barWidth += firstBlockWidth + space;
						blockPos++;
					}

					int totWidth = drawRect.Width;
					for(;blockPos < blocks; blockPos++)
					{
						fillRect.X = drawRect.Left + barWidth;
						// A block is drawn at full size while more than one block width remains.
						// The last one is cut to the remaining length, and barWidth then jumps to
						// the end.
						if (totWidth - barWidth > blockWidth)
						{
							grf.FillRectangle(bg, fillRect);
							barWidth += blockWidth;
							if (Width - barWidth > space)
								barWidth += space;
							else
								barWidth = totWidth;
						}
						else
						{
							fillRect.Width = totWidth - barWidth;
							grf.FillRectangle(bg, fillRect);
							barWidth = totWidth;
						}
					}
				}				
				else
				{
					Rectangle fillRect = new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width, blockWidth);
					if (rtl)
					{
						if (addedWidth > 0)
						{
							barWidth += addedWidth;
							fillRect.Y = drawRect.Top + barWidth;
						}
						if (firstBlockWidth > 0)
						{
							fillRect.Height = firstBlockWidth;
							grf.FillRectangle(bg, fillRect);
						}
						fillRect.Height = blockWidth;
						barWidth += firstBlockWidth + space;
						blockPos++;
					}

					int totHeight = drawRect.Height;
					for(;blockPos < blocks; blockPos++)
					{
						fillRect.Y = drawRect.Top + barWidth;
						if (totHeight - barWidth > blockWidth)
						{
							grf.FillRectangle(bg, fillRect);
							barWidth += blockWidth;
							if (Height - barWidth > space)
								barWidth += space;
							else
								barWidth = totHeight;
						}
						else
						{
							fillRect.Height = totHeight - barWidth;
							grf.FillRectangle(bg, fillRect);
							barWidth = totHeight;
						}
					}
				}
			}
			else
			{
				// The region is kept between paints and emptied each time, so it is not
				// reallocated on every paint.
				if(_usefulRegion == null)
					_usefulRegion = new Region();
				_usefulRegion.MakeEmpty();
				_usefulRegion.Union(drawRect);			
				if ((int)m_orientation == 0)
				{
					Rectangle space_line = new Rectangle(drawRect.Left, drawRect.Top, space, drawRect.Height);
					if (rtl)
					{
						if (addedWidth > 0)
						{
							// In right-to-left mode the lead space and the gap after the first
							// block are cut out of the region before the loop starts.
							space_line.Width = addedWidth;
							_usefulRegion.Exclude(space_line);
							space_line.Width = space;
							barWidth += addedWidth;
						}
						barWidth += firstBlockWidth;
						space_line.X = drawRect.Left + barWidth;
						_usefulRegion.Exclude(space_line);
						barWidth += space;
						blockPos++;
					}
					int totWidth = drawRect.Width;
					for (;blockPos < blocks; blockPos++)
					{
						// Each whole block is followed by a gap that is cut out. When a block no
						// longer fits, the loop moves straight to the end.
						if (barWidth + blockWidth < totWidth)
						{
							barWidth += blockWidth;
							space_line.X = drawRect.Left + barWidth;
							_usefulRegion.Exclude(space_line);
							if (barWidth + space < totWidth)
								barWidth += space;
							else
								barWidth = totWidth;   
						}
						else  // finishing the repainting of the last block ...
							barWidth = totWidth;
					}
					// Any length the loop did not reach is cut out as well, so the brush draws
					// nothing past the last counted block.
					if (totWidth > barWidth)  // repaint the rest that left clean ...
					{
						space_line.X = drawRect.X + barWidth;
						space_line.Width = totWidth - barWidth;
						_usefulRegion.Exclude(space_line);
					}
				}								
				else            
				{
					Rectangle space_line = new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width, space);
					if (rtl)
					{
						if (addedWidth > 0)
						{
							space_line.Height = addedWidth;
							_usefulRegion.Exclude(space_line);
							space_line.Height = space;
							barWidth += addedWidth;
						}
						barWidth += firstBlockWidth;
						space_line.Y = drawRect.Top + barWidth;
						_usefulRegion.Exclude(space_line);
						barWidth += space;
						blockPos++;
					}
					int totHeight = drawRect.Height;
					for (; blockPos < blocks; blockPos++)
					{
						if (barWidth + blockWidth < totHeight)
						{
							barWidth += blockWidth;
							space_line.Y = drawRect.Top + barWidth;
							_usefulRegion.Exclude(space_line);
							if (barWidth + space < totHeight)
								barWidth += space;
							else
								barWidth = totHeight;   
						}
						else  // finishing the repainting of the last block ...
							barWidth = totHeight;
					}
					if (totHeight > barWidth)  // repaint the rest that left clean ...
					{
						space_line.Y = drawRect.Y + barWidth;
						space_line.Height = totHeight - barWidth;
						_usefulRegion.Exclude(space_line);
					}
				}
				// The clip is swapped only around the brush draw and restored right after, so the
				// caller's clip is unchanged afterwards.
				UIClip tempClip = e.Clip;
				e.SetClip(_usefulRegion);
				this.m_progressFill.Draw(e, clientRect);			
				e.SetClip(tempClip);
			}
		}

		/// <summary>
		/// Draws the fill as one rectangle. For a gradient running along the bar's axis, the brush
		/// is painted over the whole clientArea, and without an incoming clip a clip of the
		/// original barRect is created. This keeps the gradient fixed to the track while only the
		/// filled part shows.
		/// </summary>
		private void DoDrawContinuous(UIPaintEventArgs e, Rectangle clientArea, Rectangle barRect, UIClip clipRegion)
		{         
			Graphics grf = e.Graphics;
			UIClip ownClipRgn = UIClip.Empty;
			UIClip drawClipRgn = clipRegion;
			if (UIBrushBase.IsGradientBrush(m_progressFill))			
			{
				bool barRectUsed = false;
				if ((int)m_orientation == 0)
					barRectUsed = m_progressFill.Gradient.FillDirection == FillDirection.LeftRight;
				else
					barRectUsed = m_progressFill.Gradient.FillDirection == FillDirection.TopBottom;
                
				if (barRectUsed)
				{
					if (drawClipRgn.Region == null)
					{
						ownClipRgn = new UIClip(barRect);
						drawClipRgn = ownClipRgn;
					}
					barRect = clientArea;
				}
      }
			if (drawClipRgn.Region != null)
			{
				UIClip oldClip = e.Clip;
				e.SetClip(drawClipRgn);
				this.m_progressFill.Draw(e, barRect);
				e.SetClip(oldClip);
				// Only a clip created here is disposed. One passed in by the caller stays the
				// caller's to release.
				if (ownClipRgn.Region != null)
					ownClipRgn.Region.Dispose();
			}
			else
				this.m_progressFill.Draw(e, barRect);
		}
		/// <summary>
		/// Turns _marqueePosition into the visible indicator rectangle, trimming whatever lies
		/// outside either end. rtl is set when the start is cut off, so block drawing aligns to the
		/// far end. Example with marquee length 34: position -8 gives x 0 and length 26. On a track
		/// of 100, position 80 is cut to 20.
		/// </summary>
		private void CalculateMarqueeBar1(ref Rectangle clientRect, ref bool rtl)
		{
			int width = clientRect.Width;
			int height = clientRect.Height;
			int x = 0;
			int y = 0;
			int marqueeWidth = this._marqueeWidth;
			rtl = false;

			if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
				marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

			if ((int)m_orientation == 0)
			{
				x = _marqueePosition;
				width = marqueeWidth;
				if (_marqueePosition < 0)
				{
					x = 0;
					width += _marqueePosition;
					rtl = true;
				}
				else if (_marqueePosition + marqueeWidth >= clientRect.Width)
					width = clientRect.Width - _marqueePosition;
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
					height = clientRect.Height - _marqueePosition;
			}
			clientRect = new System.Drawing.Rectangle(clientRect.Left + x, clientRect.Top + y, width, height);
		}
		private void DoDrawMarquee(UIPaintEventArgs e, Rectangle clientRect, UIClip clipRegion)
		{
			// Move and both Bounce styles draw one trimmed rectangle. MoveInside may instead wrap
			// around the end of the track.
			switch (_marqueeStyle)
			{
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
					int fullWidth;
					int x = 0;
					int y = 0;
					int marqueeWidth = this._marqueeWidth;
					if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;

					if ((int)m_orientation == 0)
					{
						fullWidth = width;  
						x = _marqueePosition;
						width = marqueeWidth;
					}
					else
					{
						fullWidth = height;
						y = _marqueePosition;
						height = marqueeWidth;
					}

					// displaying one Rectangle
					if (_marqueePosition + marqueeWidth < fullWidth)
					{
						Rectangle innerRect = new System.Drawing.Rectangle(clientRect.Left + x, clientRect.Top + y, width, height);
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
							DoDrawContinuous(e, clientRect, innerRect, clipRegion);
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
							DoDrawBlocks(e, clientRect, innerRect, false, clipRegion);
					}
					else // displaying two Rectangles
					{
						int w1 = clientRect.Width;
						int h1 = clientRect.Height;
						if ((int)m_orientation == 0)
							w1 = _marqueePosition + marqueeWidth - fullWidth;
						else
							h1 = _marqueePosition + marqueeWidth - fullWidth;
						if (_barStyle == ProgressBarBarStyle.MarqueeContinuous)
						{
							DoDrawContinuous(e, clientRect, new Rectangle(clientRect.Left, clientRect.Top, w1, h1), clipRegion);
							DoDrawContinuous(e, clientRect, new Rectangle(clientRect.Left + x, clientRect.Top + y, clientRect.Width - x, clientRect.Height - y), clipRegion);
						}
						else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
						{
							// The piece at the start is drawn right-to-left, so its blocks line up
							// with the indicator's trailing end.
							DoDrawBlocks(e, clientRect, new Rectangle(clientRect.Left, clientRect.Top, w1, h1), true, clipRegion);
							DoDrawBlocks(e, clientRect, new Rectangle(clientRect.Left + x, clientRect.Top + y, clientRect.Width - x, clientRect.Height - y), false, clipRegion);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Gives the track rectangle used for invalidation. It is the content rectangle minus the
		/// margins (also given the fill's border thickness), then minus the padding.
		/// </summary>
		private Rectangle GetBarRectangle()
		{
			Rectangle rect = m_BarMargins.ToRectangle(ContentRectangle, (m_progressFill != null) ? m_progressFill.BorderThickness : 0);
			return m_BarPadding.ToRectangle(rect);
		}

		/// <summary>
		/// Computes the fill rectangle for an assumed value pos. CalculateBarRectangle reads
		/// m_value, so the field is set to pos for the call and restored right after.
		/// </summary>
		private bool GetBarRectangle(int pos, Rectangle barRect, ref Rectangle bar)
		{
			if (_barStyle == ProgressBarBarStyle.Continuous || _barStyle == ProgressBarBarStyle.ContinuousBlocks)
			{
				bar = barRect;
				int curValue = m_value;
				m_value = pos;
				bool calculated = CalculateBarRectangle(ref bar, true);
				m_value = curValue;
				if (!calculated)
					return false;
			}
			else if (_barStyle == ProgressBarBarStyle.MarqueeBlocks || _barStyle == ProgressBarBarStyle.MarqueeContinuous)
			{
				return GetMarqueeBarRectangle(barRect, ref bar);
			}
			else
			{
				bar = barRect;
				int curValue = m_value;
				m_value = pos;
				CalculateBarRectangle(ref bar, false);
				m_value = curValue;
			}  
			return true;
		}

		/// <summary>
		/// A wrapped MoveInside indicator has no single rectangle and returns false, which makes
		/// callers repaint the whole track. Every other case is computed by CalculateMarqueeBar1
		/// and returns true.
		/// </summary>
		private bool GetMarqueeBarRectangle(Rectangle barRect, ref Rectangle bar)
		{
			if (_marqueeStyle == ProgressBarMarqueeStyle.MoveInside)
			{
				int width = barRect.Width;
				int height = barRect.Height;
				int x = 0;
				int y = 0;
				int marqueeWidth = this._marqueeWidth;
				if (_barStyle == ProgressBarBarStyle.MarqueeBlocks)
					marqueeWidth = (_marqueeBlockCount - 1) * (_barBlockWidth + _barBlockSpace) + _barBlockWidth;
        			
				int fullWidth;
				if ((int)m_orientation == 0)
				{
					fullWidth = width;
					x = _marqueePosition;
					width = marqueeWidth;
				}
				else
				{
					fullWidth = height;
					y = _marqueePosition;
					height = marqueeWidth;
				}

				if (_marqueePosition + marqueeWidth < fullWidth)
				{
					bar = new Rectangle(barRect.Left + x, barRect.Top + y, width, height);
					return true;
				}
				else
					return false;
			}
			bool rtl = false;
			bar = barRect;
			CalculateMarqueeBar1(ref bar, ref rtl);
			return true;
		}

		/// <summary>
		/// Nothing is repainted if the value did not change. With text shown the whole element
		/// repaints. Otherwise the union of the old and new fill rectangles is repainted, or the
		/// whole track if either rectangle cannot be computed. On a 160-pixel bar from 30 to 50,
		/// the old fill of 48 and new fill of 80 give a repaint 80 pixels wide from the left edge.
		/// </summary>
		private void InvalidateChange(int oldPos)
		{
			if (oldPos == m_value)
				return;
			if (m_showText)
			{
				Invalidate();
				return;
			}
			Rectangle totalRect = GetBarRectangle();
			Rectangle oldRect = System.Drawing.Rectangle.Empty;
			Rectangle newRect = System.Drawing.Rectangle.Empty;
			if (GetBarRectangle(oldPos, totalRect, ref oldRect) && GetBarRectangle(m_value, totalRect, ref newRect))
			{
				totalRect.X = newRect.X < oldRect.X ? newRect.X : oldRect.X;
				totalRect.Y = newRect.Y < oldRect.Y ? newRect.Y : oldRect.Y;
				totalRect.Width = (newRect.Right > oldRect.Right ? newRect.Right : oldRect.Right) - totalRect.X;
				totalRect.Height = (newRect.Bottom > oldRect.Bottom ? newRect.Bottom : oldRect.Bottom) - totalRect.Y;
			}

			Invalidate(totalRect);			
		}
    #endregion

    #region Re-drawing
    /// <summary>
    /// Any change to either brush repaints the whole element.
    /// </summary>
    private void OnBrushPropertyChanged(object obj,
		UIBrushEventArgs e)
		{
			Invalidate();
		}
		#endregion

		#region Core methods

		/// <summary>
		/// Returns the Size at which the control will work correctly.
		/// </summary>
		protected internal override System.Drawing.Size DefaultSize
		{
			// The default size is 164 × 20 pixels and is not scaled for DPI here.
			get { return new System.Drawing.Size(164, 20); }
		}
            
		/// <summary>
		/// Calculates value of DesiredSize property.
		/// </summary>
		protected override System.Drawing.Size OnCalculateDesiredContentSize()
		{
			// Width is the default width less horizontal padding and border offset. Height is the
			// font height plus two DPI-scaled pixels above and below.
			return new System.Drawing.Size(DefaultSize.Width - (Padding.Horizontal + BorderOffset), FontHeight + 2 * Constants.DPIScaleY(2));
		}

		/// <summary>
		/// Scales the element with the given scaling ratio.
		/// </summary>
		/// <param name="factor">Scaling ratio.</param>
		protected override void ScaleElement(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// Marquee and block sizes scale by the horizontal factor even for vertical bars and
			// are truncated to int. They are written straight to the fields, so the setter
			// minimums are not applied. Reading ProgressBackground and ProgressFill here creates
			// those brushes if they are missing.
			bool designMode = (Site != null && Site.DesignMode);
			m_BarMargins.Scale(factor.Width, factor.Height);
			m_BarPadding.Scale(factor.Width, factor.Height);
			ProgressBackground.Scale(factor.Width, factor.Height, designMode);
			ProgressFill.Scale(factor.Width, factor.Height, designMode);
			_marqueeWidth = (int)((int)_marqueeWidth * factor.Width);
			_barBlockWidth = (int)((int)_barBlockWidth * factor.Width);
			_barBlockSpace = (int)((int)_barBlockSpace * factor.Width);			
			base.ScaleElement(factor, specified);
		}
		#endregion

		#region Implementation
    #region Private fields

    /* General members */
    private Orientation m_orientation = Orientation.Horizontal;
	  private bool _rightToLeft = false;
	  private Thickness m_BarMargins = Thickness.Empty;
	  /// <summary>
	  /// Starts at one unscaled pixel, while persistence and ResetBarPadding use one DPI-scaled
	  /// pixel.
	  /// </summary>
	  private Thickness m_BarPadding = new Thickness(1);
	  private UIBrush m_progressBackground = null;
	  private UIBrush m_progressFill = null;
		private bool m_showText = true;

    /* The default value members */
    private ProgressBarBarStyle _barStyle = ProgressBarBarStyle.Continuous;
    private int m_minimum = 0;
    private int m_maximum = 100;
    /// <summary>
    /// Kept within m_minimum to m_maximum by the Value setter, the range setters, Increment and
    /// PerformStep.
    /// </summary>
    private int m_value = 0;
    private int m_step = 10;
    private int _marqueeWidth = 20;
    private int _barBlockWidth = 10;
    private int _barBlockSpace = 2;
		private ProgressBarMarqueeStyle _marqueeStyle = ProgressBarMarqueeStyle.Move;
		private int _marqueeBlockCount = 3;
		/// <summary>
		/// Pixel offset of the indicator's start from the track's start. Move and Bounce can drive
		/// it negative while the indicator is partly outside.
		/// </summary>
		private int _marqueePosition = 0;
		/// <summary>
		/// Either +1 or -1, flipped only by the Bounce marquee styles.
		/// </summary>
		private int _marqueeDirection = 1;
		/// <summary>
		/// Reused by DoDrawBlocks for non-solid fills and released in Dispose.
		/// </summary>
		private Region _usefulRegion = null;

		private System.Windows.Forms.Timer _marqueeTimer = null;

		
		#endregion

		#region Default values
		/// <summary>Default appearance of the control.</summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			// Applies theme defaults: the default size, top-left text alignment, and the theme's
			// corner radius when it is not negative.
			this.Size = this.DefaultSize;
			this.m_textAlignment = Alignment.TopLeft;
			style.DefaultColors.DefaultControlAppearance(p, 1, false);
			if (style.Theme.DefaultCornerRadius >= 0)
				m_roundedCornerRadius = (short) style.Theme.DefaultCornerRadius;

			// Registers brush styles under the names that the serialize and reset methods use. The
			// fill gets a preset brush, and the background is made null, so by default OnPaint
			// takes the rounded-clip path instead of drawing a background.
			UIBrushStyle brStyle = style.AddBrushStyle("ProgressFill");
			if (brStyle != null)
			{
				brStyle.Brush.SetBrush(Color.DarkGray, Color.Black, 0, false);
			}
                    
			brStyle = style.AddBrushStyle("ProgressBackground");
			if (brStyle != null)
				brStyle.Brush.MakeNULL();
		}
		#endregion
		#endregion
	}
}
