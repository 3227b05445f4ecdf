using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	#region UISpinChangedEventArgs
	/// <summary>
	/// Passes the <see cref="UISpinButton.SpinChanged" /> event parameter.
	/// </summary>
	public class UISpinChangedEventArgs: EventArgs
	{
		private int m_increaseRate;

		/// <summary>
		/// Creates a new instance of the UISpinChangedEventArgs class.
		/// </summary>		
		public UISpinChangedEventArgs(int increaseRate)
		{
			m_increaseRate = increaseRate;
		}

		/// <summary>
		/// Gets the increase rate of the button.
		/// </summary>
		public int IncreaseRate
		{
			get
			{
				return m_increaseRate;
			}
		}
	}
		
	#endregion

	/// <summary>
	/// Displays a spin button that increases or descreases value of a related control.
	/// </summary>
	/// <remarks>The SpinButton is usually in two instances within <see cref="UISplitButton" /> control.</remarks>
	public class UISpinButton: UIButton
	{
		public AdornmentType DefaultAdornmentType;

		private AdornmentType m_adornmentType;
		private int m_adornmentSize;
		private short m_triangelIndex;
		private Timer m_timer;
		private int m_repeatDelay;
		private int m_repeatRate;
		private int m_repeatIncreaseRate;
		private int m_repeatCount;
		private int m_increaseRate;

		/// <summary>
		/// Creates a new instance of the <see cref="UISpinButton" /> class.
		/// </summary>
		/// <remarks>The UISpinButton instances usually current in two instances within one <see cref="UISplitButton" /> control.</remarks>
		public UISpinButton()
		{
			// DefaultAdornmentType is an instance field that is still at its default value at this
			// point, so it cannot be set beforehand for this instance.
			m_adornmentType = DefaultAdornmentType;
			m_adornmentSize = 8;

			m_timer = new Timer();
			m_timer.Enabled = false;
			m_timer.Tick += new EventHandler(OnTimerTick);

			m_repeatDelay = 500;
			m_repeatRate = 100;
			m_repeatIncreaseRate = 20;
			m_repeatCount = 0;
			m_increaseRate = 1;
		}

		protected override void Dispose( bool disposing )
		{
			// Release the native resources
			if(disposing && m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;	
			}
			// A positive index means this button holds a reference in RoundCornerCache, which must
			// be released whether or not disposing is true.
			if(m_triangelIndex > 0)
			{
				RoundCornerCache.DelRef(ref m_triangelIndex);
			}

			base.Dispose( disposing );
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				// The triangle width follows the horizontal scale factor, for example 8 at a
				// factor of 1.5 becomes 12. The cached bitmap is released so it is rebuilt at the
				// new size.
				m_adornmentSize = (int)(m_adornmentSize * factor.Width);
				if (m_triangelIndex > 0)
				{
					RoundCornerCache.DelRef(ref m_triangelIndex);
				}
			}
			base.ScaleElement(factor, specified);
		}

		#region Public properties
		/// <summary>
		/// Gets or sets the type of the adornment for the button.
		/// </summary>
		[XmlAttribute]
		public AdornmentType AdornmentType
		{
			get
			{
				return m_adornmentType;
			}
			set
			{
				if(m_adornmentType != value)
				{
					m_adornmentType = value;

					// The cached triangle belongs to the old adornment type, so its reference is
					// dropped and the next paint creates a new one.
					if(m_triangelIndex > 0)
					{
						RoundCornerCache.DelRef(ref m_triangelIndex);
					}

					if (AutoSize) 
					{
						SetAutoSizeInvalid();
					}
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeAdornmentType()
		{
			return m_adornmentType != DefaultAdornmentType;
		}

		/// <summary>
		/// Gets or sets the size of the adornment for the button.
		/// </summary>
		[XmlAttribute]
		public int AdornmentSize
		{
			get
			{
				return m_adornmentSize;
			}
			set
			{
				if(m_adornmentSize != value)
				{
					if(m_triangelIndex > 0)
					{
						RoundCornerCache.DelRef(ref m_triangelIndex);
					}

					m_adornmentSize = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeAdornmentSize()
		{
			// The default is compared after DPI scaling, while the constructor stores an unscaled
			// 8.
			return m_adornmentSize != Constants.DPIScaleX(8);
		}

		/// <summary>
		/// Gets or sets the amount of delay in milliseconds after 
		/// the button is pressed and before the <see cref="UISpinButton.SpinChanged"/> event is fired.
		/// </summary>
		[XmlAttribute, DefaultValue(500)]
		public int RepeatDelay
		{
			get
			{
				return m_repeatDelay;
			}
			set
			{
				if (m_repeatDelay != value)
				{
					m_repeatDelay = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount of delay in milliseconds between the 
		/// <see cref="UISpinButton.SpinChanged"/> event being fired once the button is pressed and hold.
		/// </summary>
		[XmlAttribute, DefaultValue(100)]
		public int RepeatRate
		{
			get
			{
				return m_repeatRate;
			}
			set
			{
				if (m_repeatRate != value)
				{
					m_repeatRate = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the count of repeats after which the <see cref="UISpinButton.IncreaseRate"/> is increased on the  
		/// <see cref="UISpinButton.SpinChanged"/> event firing.
		/// </summary>
		[XmlAttribute, DefaultValue(20)]
		public int RepeatIncreaseRate
		{
			get
			{
				return m_repeatIncreaseRate;
			}
			set
			{
				if (m_repeatIncreaseRate != value)
				{
					m_repeatIncreaseRate = value;
				}
			}
		}

		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(23, 23);
			}
		}

		protected override Size OnCalculateDesiredContentSize()
		{
			if(this.AdornmentType == AdornmentType.Text)
			{
				return base.OnCalculateDesiredContentSize ();
			}
			// Only text adornments give the content a size. Arrows and plus/minus drawings report
			// no content size.
			return Size.Empty;
		}
		#endregion

		/// <summary>
		/// Starts increasing/descreasing the values by <see cref="UISpinButton"/>.
		/// </summary>
		public void Start()
		{
			// Each press starts again at rate 1 with an empty repeat count, so a long earlier hold
			// does not carry over.
			m_repeatCount = 0;
			m_increaseRate = 1;
			// The first tick waits RepeatDelay. OnTimerTick switches the interval to RepeatRate
			// for later ticks.
			m_timer.Interval = m_repeatDelay;
			m_timer.Enabled = true;
			// One SpinChanged is raised at once on press, before any timer tick.
			OnSpinChanged(new UISpinChangedEventArgs(m_increaseRate));
		}

		/// <summary>
		/// Stops increasing/descreasing the values by <see cref="UISpinButton"/>.
		/// </summary>
		public void Stop()
		{
			m_timer.Enabled = false;
		}

		#region Public events
		/// <summary>
		/// Occurs when the spin value changes.
		/// </summary>
		public event UISpinChangedEventHandler SpinChanged;

		protected virtual void OnSpinChanged(UISpinChangedEventArgs e)
		{
			if ( SpinChanged != null)
			{
				SpinChanged(this, e);
			}
		}
		#endregion

		#region Event handlers
		private void OnTimerTick(object sender, EventArgs e)
		{
			// Every RepeatIncreaseRate ticks the rate goes up by one. With the defaults of 20
			// ticks at 100 ms, the rate becomes 2 about 2.5 s after the press (500 ms delay plus
			// 20 ticks) and 3 two seconds after that.
			m_repeatCount++;
			if (m_repeatCount >= m_repeatIncreaseRate)
			{
				m_increaseRate++;
				m_repeatCount = 0;
			}
			OnSpinChanged(new UISpinChangedEventArgs(m_increaseRate));
			m_timer.Interval = m_repeatRate;
		}
		#endregion

		protected override void OnForeColorChanged()
		{
			// The triangle bitmap is cached in the enabled fore color, so a color change drops it.
			if(m_triangelIndex > 0)
			{
				RoundCornerCache.DelRef(ref m_triangelIndex);
			}
			base.OnForeColorChanged ();
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Internals.CacheItemType rArrow = Internals.CacheItemType.Undefined;
			switch(m_adornmentType)
			{
				case AdornmentType.Text:
				{
					base.OnPaint (e, rect);
					break;
				}
				case AdornmentType.RightArrow:
				{
					rArrow = Internals.CacheItemType.TriangleRight;
					goto default;
				}
				case AdornmentType.UpArrow:
				{
					rArrow = Internals.CacheItemType.TriangleUp;
					goto default;
				}
				case AdornmentType.LeftArrow:
				{
					rArrow = Internals.CacheItemType.TriangleLeft;
					goto default;
				}
				case AdornmentType.DownArrow:
				{
					rArrow = Internals.CacheItemType.TriangleDown;
					goto default;
				}
				case AdornmentType.Plus:
				case AdornmentType.Minus:
				{
					// The shift makes the plus or minus sign look pressed, matching the pressed
					// content offset.
					if (IsPressed)
					{
						rect.X += PressedContentOffset;
						rect.Y += PressedContentOffset;
					}

					OnDrawImageAndText(e, rect, this.AdornmentType == AdornmentType.Plus ? "+" : "-", ImageToDraw);

					break;
				}
				case AdornmentType.None:
				{
					goto default;
				}
				default:
				{
					// This is reached only by the arrow cases. Undefined, None and any other type
					// draw nothing.
					if(rArrow != Internals.CacheItemType.Undefined)
					{
						Bitmap tmpBitmap;
						if (this.Enabled == false)
						{
							tmpBitmap = TriangleImage(rArrow, DisabledText.ForeColor, m_adornmentSize);
						}
						else if (this.IsPressed)
						{
							tmpBitmap = TriangleImage(rArrow, PressedText.ForeColor, m_adornmentSize);
						}
						else
						{
							tmpBitmap = TriangleImage(rArrow, this.ForeColor, m_adornmentSize);
						}

						Size imageSize = rect.Size;
						// The triangle is drawn, centered, only when it fits inside the content
						// rectangle. Otherwise it is skipped rather than clipped.
						if ((tmpBitmap != null) && (tmpBitmap.Width > 0) 
							&& (tmpBitmap.Width <= imageSize.Width) && (tmpBitmap.Height <= imageSize.Height))
						{
							int ileft =	rect.Left + (imageSize.Width - tmpBitmap.Width)/2;
							int itop =	rect.Top + (imageSize.Height - tmpBitmap.Height)/2;

							Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics,tmpBitmap, ileft,itop);	
						}
					}
					break;
				}
			}
		}


		private Bitmap TriangleImage(Internals.CacheItemType type, Color triangelColor, int width)
		{
			// Zero means no cached triangle is held. A held entry that no longer matches the
			// width, color or type is released and replaced, so a color change for the disabled or
			// pressed state swaps the cache entry.
			if(m_triangelIndex == 0)
			{
				m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
			}
			else
			{
				if(!RoundCornerCache.IsValidTriangle(m_triangelIndex, width, triangelColor, type))
				{
					RoundCornerCache.DelRef(ref m_triangelIndex);
					m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
				}						
			}
			// A result that is not positive means the cache gave no triangle, and null is
			// returned.
			if(m_triangelIndex > 0)
			{					
				return ((Internals.BitmapItem)RoundCornerCache.Get(m_triangelIndex)).TriangleBmp;					
			}
			return null;
		}

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// Start raises the first SpinChanged before the base press handling runs.
			Start();
			base.OnMouseDown (e);
		}

		internal protected override void OnMouseUp(UIMouseEventArgs e)
		{
			// The repeat timer stops on release. Releasing ends the repeats, while the counters
			// are reset only on the next Start.
			Stop();
			base.OnMouseUp (e);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			style.DefaultColors.DefaultButtonAppearance(p, 1);
			this.TextAlignment = Alignment.BottomLeft;
		}
	}
}
