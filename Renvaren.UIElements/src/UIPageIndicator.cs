/*
 * Shows one dot per page, with the dot at index Value drawn in the selected brush and the others
 * in the unselected brush. MeasureTracker sizes and centers the whole run of dots as the
 * scroller's tracker rectangle. OnPaint then steps across that rectangle, one square dot per page,
 * separated by DotsPadding. Both indicator brushes are created on first access and repaint the
 * content when their properties change.
 */
namespace Renvaren.UIElements
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using Renvaren.UIElements.Themes;
	using Renvaren.Drawing;

	/// <summary>
	/// Used for indicating the current page in a group of pages.
	/// </summary>
	public class UIPageIndicator : UIBaseScroller
	{
		private Renvaren.Drawing.RoundedCornerStyles m_dotsCornerStyle = Renvaren.Drawing.RoundedCornerStyles.All;
		private Thickness m_dotsPadding = new Thickness(1);
		private int m_dotsCornerRadius = -1;
		private UIBrush m_selectedDot;
		private UIBrush m_unselectedDot;

		/// <summary>
		/// Creates a new <see cref="UIPageIndicator"/> element.
		/// </summary>
		public UIPageIndicator()
			: this(Orientation.Horizontal)
		{ }
		/// <summary>
		/// Creates a new <see cref="UIPageIndicator"/> element.
		/// </summary>
		public UIPageIndicator(Orientation bOrientation)
			: base(bOrientation)
		{
			// Starts with three pages.
			m_maximum = 3;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_selectedDot != null)
				{
					m_selectedDot.PropertyChanged -= new Renvaren.UIElements.UIBrushEventHandler(OnDotBrushChanged);
					m_selectedDot.Dispose();
					m_selectedDot = null;
				}
				if (m_unselectedDot != null)
				{
					m_unselectedDot.PropertyChanged -= new Renvaren.UIElements.UIBrushEventHandler(OnDotBrushChanged);
					m_unselectedDot.Dispose();
					m_unselectedDot = null;
				}
			}
			base.Dispose(disposing);
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return (base.DefaultFlags() | ElementInternalFlags.ClipContent);
		}

		protected internal override Size DefaultSize
		{ get { return new Size(200, 8); } }


		/// <summary>
		/// A negative radius means automatic (half the dot side), so only a positive radius is
		/// scaled. Padding and both brushes are scaled before the base call.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (m_dotsCornerRadius > 0)
				m_dotsCornerRadius = (int)(m_dotsCornerRadius * factor.Width);
			m_dotsPadding.Scale(factor.Width, factor.Height);
			UnselectedIndicator.Scale(factor.Width, factor.Height, false);
			SelectedIndicator.Scale(factor.Width, factor.Height, false);

			base.ScaleElement(factor, specified);
		}


		/// <summary>Corner radius of dots</summary>
		[DefaultValue(-1)]
		public int DotsCornerRadius
		{
			get
			{
				return m_dotsCornerRadius;
			}
			set
			{
				if (m_dotsCornerRadius != value)
				{
					m_dotsCornerRadius = value;
					InvalidateContent();
				}
			}
		}
		/// <summary>
		/// Corner style of dots
		/// </summary>
		[DefaultValue(Renvaren.Drawing.RoundedCornerStyles.All)]
		public Renvaren.Drawing.RoundedCornerStyles DotsRoundedCornerStyles
		{
			get
			{
				return m_dotsCornerStyle;
			}
			set
			{
				if (m_dotsCornerStyle != value)
				{
					m_dotsCornerStyle = value;
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Space between dots
		/// </summary>
		public Thickness DotsPadding
		{
			get
			{
				return m_dotsPadding;
			}
			set
			{
				if (m_dotsPadding != value)
				{
					m_dotsPadding = value;
					// Padding changes the tracker width, so a layout pass is needed, not just a
					// repaint.
					UpdateLayout();
				}
			}
		}
		protected bool ShouldSerializeDotsPadding()
		{
			return (m_dotsPadding != Constants.DPIScaleThickness(1, 1, 1, 1));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush SelectedIndicator
		{
			// Created on first access and subscribed so brush edits repaint the dots; Dispose
			// removes the subscription.
			get
			{
				if (m_selectedDot == null)
				{
					m_selectedDot = new UIBrush();
					m_selectedDot.PropertyChanged += OnDotBrushChanged;
				}
				return m_selectedDot;
			}
		}
		protected bool ShouldSerializeSelectedIndicator()
		{
			return m_baseAppearance.ShouldSerialize(m_selectedDot, "SelectedIndicator");
		}
		/// <summary>
		/// Resets the <see cref="SelectedIndicator"/> property to its default value.
		/// </summary>
		public virtual void ResetSelectedIndicator()
		{
			m_baseAppearance.Reset(m_selectedDot, "SelectedIndicator");
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush UnselectedIndicator
		{
			get
			{
				if (m_unselectedDot == null)
				{
					m_unselectedDot = new UIBrush();
					m_unselectedDot.PropertyChanged += OnDotBrushChanged;
				}
				return m_unselectedDot;
			}
		}
		protected bool ShouldSerializeUnselectedIndicator()
		{
			return m_baseAppearance.ShouldSerialize(m_unselectedDot, "UnselectedIndicator");
		}
		/// <summary>
		/// Resets the <see cref="UnselectedIndicator"/> property to its default value.
		/// </summary>
		public virtual void ResetUnselectedIndicator()
		{
			m_baseAppearance.Reset(m_unselectedDot, "UnselectedIndicator");
		}

		void OnDotBrushChanged(object sender, UIBrushEventArgs e)
		{
			InvalidateContent();
		}

		/// <summary>
		/// Clears the cached tracker rectangle so the next measurement uses the new size.
		/// </summary>
		protected override void OnResize(Size newCtrlSize)
		{
			m_trackerRect = Rectangle.Empty;
			base.OnResize(newCtrlSize);
		}

		/// <summary>
		/// Dots are squares whose side is the content's cross extent. Horizontally, a height of 8,
		/// 3 pages and a padding Horizontal of 2 give 8×3 + 2×2 = 28. In a width of 200, that run
		/// is placed at (200 − 28) / 2 = 86. With no pages, the whole content area is returned.
		/// </summary>
		protected override Rectangle MeasureTracker()
		{
			Size size = this.ContentRectangle.Size;
			int cX = size.Width, cY = size.Height;
			int cWin = this.Maximum;
			if (cWin <= 0)
				return new System.Drawing.Rectangle(0, 0, cX, cY);

			if (this.Orientation == Orientation.Horizontal)
			{
				int nSizeOfAll = cY * cWin + m_dotsPadding.Horizontal * (cWin - 1);
				return new Rectangle((cX - nSizeOfAll) / 2, 0, nSizeOfAll, cY);
			}
			else
			{
				int nSizeOfAll = cX * cWin + m_dotsPadding.Vertical * (cWin - 1);
				return new Rectangle(0, (cY - nSizeOfAll) / 2, cX, nSizeOfAll);
			}
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			int cWin = Maximum;
			if (cWin <= 0)
				return;

			// The tracker rectangle is relative to the content, so it is shifted by the paint
			// origin before the clip test.
			Rectangle trackerRect = m_trackerRect;
			trackerRect.Offset(rect.X, rect.Y);
			if (e.Clip.Rectangle.IntersectsWith(trackerRect))
			{
				bool bHorz = this.Orientation == Orientation.Horizontal;
				Graphics gx = e.Graphics;

				int nSide;
				int nDelta;
				int iSel = this.Value;
				int nMargin;
				Point pt = trackerRect.Location;
				int nRound = m_dotsCornerRadius;

				if (bHorz)
				{
					nSide = rect.Height;
					nDelta = nSide + m_dotsPadding.Horizontal;
				}
				else
				{
					nSide = rect.Width;
					nDelta = nSide + m_dotsPadding.Vertical;
				}
				// The default radius of half the side (4 for an 8-pixel dot) makes each dot round.
				if (nRound < 0)
					nRound = nSide / 2;

				// Calling the indicator properties ensures both brushes exist before the loop uses
				// the fields directly.
				SelectedIndicator.SetCornerRound(nRound, m_dotsCornerStyle);
				UnselectedIndicator.SetCornerRound(nRound, m_dotsCornerStyle);
				for (int i = 0; i < cWin; i++)
				{
					Rectangle rectDot = new Rectangle(pt.X, pt.Y, nSide, nSide);
					if (i == iSel)
					{
						m_selectedDot.Draw(e, rectDot);
					}
					else
					{
						m_unselectedDot.Draw(e, rectDot);
					}

					if (bHorz)
						pt.X += nDelta;
					else
						pt.Y += nDelta;
				}
			}
		}
		#region Defaults

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			UIBrushStyle brushStyle;
			// The style entries use the same names that ShouldSerialize and Reset pass for the two
			// indicators.
			brushStyle = style.AddBrushStyle("SelectedIndicator");
			if (brushStyle != null)
			{
				UIBrush brush = brushStyle.Brush;
				brush.SetBrush(Color.DarkGray, Color.Black, 1, false);
				brush.DisableBorderScale = true;
			}
			brushStyle = style.AddBrushStyle("UnselectedIndicator");
			if (brushStyle != null)
			{
				UIBrush brush = brushStyle.Brush;
				brush.SetBrush(Color.White, Color.DarkGray, 1, false);
				brush.DisableBorderScale = true;
			}
		}

		#endregion
	}
}
