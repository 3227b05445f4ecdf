/*
 * Draws a single color swatch with an optional text label beside it, and serves as the base for
 * the color-set template. The box and the label are each placed by their own ElementLayout.
 * MeasureContentSize and OnPaint read those layouts, and OnColorBoxSizeChanged, ScaleElement and
 * the layout setters replace them. Every instance starts out sharing the same static default
 * layouts, so any code that changes a layout in place must first make a private copy. Whenever a
 * layout is replaced, the parent is flagged with LayoutUpdated.
 */
namespace Renvaren.UIElements.Templates
{
	using System.Windows.Forms;
	using System.Drawing;
	using Renvaren.UIElements.Themes;
	using Renvaren.Drawing;
	/// <summary>
	/// Displays a color box with an optional color name.
	/// </summary>
	public class UIColorItem : UIControl
	{
		#region Protected members

		/// <summary>
		/// Default box width and the gap between the box and the label. The default label layout is
		/// built from both, so its left margin is 30 + 4 = 34.
		/// </summary>
		internal static int m_colorBoxWidth = 30;
		internal static int m_colorLabelMarginX = 4;
		/// <summary>
		/// Shared by every instance until ScaleElement or OnColorBoxSizeChanged gives the instance
		/// its own layout.
		/// </summary>
		internal static ElementLayout m_defaultColorBoxLayout = new ElementLayout(0)
																		   { Width = m_colorBoxWidth, HorizontalAlignment = HAlignment.Left };
		internal static ElementLayout m_defaultColorLabelLayout = new ElementLayout(new Thickness(
																				 m_colorLabelMarginX + m_colorBoxWidth, 0, 0, 0));
		protected Pen m_blackPen;
		protected Pen m_whitePen;
		private Color m_color = Color.Empty;
		private ElementLayout m_colorBoxLayout = m_defaultColorBoxLayout;
		private bool m_bShowColorName = true;
		private ElementLayout m_labelLayout = m_defaultColorLabelLayout;

		#endregion

		#region Public implementation

		/// <summary>
		/// Initializes a new instance of the <b>UIColorItem</b> class.
		/// </summary>
		public UIColorItem()
		{
			// Dark outline pen used for the outer box border and for the crossed empty-color box.
			m_blackPen = new Pen(Color.FromArgb(60, 60, 60));
			m_whitePen = new Pen(Color.White);
		}

		/// <summary>
		/// Pens are disposed only on the managed path, but the fields are cleared on both paths.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_blackPen != null)
					m_blackPen.Dispose();

				if (m_whitePen != null)
					m_whitePen.Dispose();
			}
			m_blackPen = null;
			m_whitePen = null;

			base.Dispose(disposing);
		}

		#region Properties

		public Color Color
		{
			get { return m_color; }
			set
			{
				if (m_color != value)
				{
					m_color = value;
					Invalidate();
				}
			}
		}
		#endregion

		/// <summary>
		/// Starts from the fixed box size and adds the margin on the aligned side; a stretched axis
		/// takes the available extent instead. Text is measured only when the control's own layout
		/// contains stretch. In that case a Left-aligned box gives the label margin's Horizontal
		/// value plus the text width, so a margin of 34 and text 50 wide yield 84.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			Size sz = m_colorBoxLayout.Size;
			if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
				sz.Width = availableSize.Width;
			else if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Left)
				sz.Width += m_colorBoxLayout.Margin.Left;
			else if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Right)
				sz.Width += m_colorBoxLayout.Margin.Right;

			// MAX_CONTENT_SIZE means the height is unbounded, so FontHeight is used for a
			// stretched box instead of an infinite height.
			if (m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch)
				sz.Height = (availableSize.Height == UIBaseListView.MAX_CONTENT_SIZE ? FontHeight : availableSize.Height);
			else if (m_colorBoxLayout.VerticalAlignment == VAlignment.Top)
				sz.Height += m_colorBoxLayout.Margin.Top;
			else if (m_colorBoxLayout.VerticalAlignment == VAlignment.Bottom)
				sz.Height += m_colorBoxLayout.Margin.Bottom;

			if (m_layout.ContainStretch)
			{
				if (m_bShowColorName)
				{
					string sText = Text;
					if (!string.IsNullOrEmpty(sText))
					{
						Size szText = MeasureString(gx, Text);
						if (m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
						{
							if (sz.Width < szText.Width)
								sz.Width = szText.Width;
						}
						else
							sz.Width = m_labelLayout.Margin.Horizontal + szText.Width;

						if (szText.Height > sz.Height)
							sz.Height = szText.Height;
					}
				}
				else if (sz.Height == 0)
					sz.Height = FontHeight;
			}

			return sz;
		}

		public bool ShowColorName
		{
			get { return m_bShowColorName; }
			set
			{
				if (m_bShowColorName != value)
				{
					m_bShowColorName = value;
				}
			}
		}
		//sets the color box size
		public Size ColorBoxSize
		{
			get
			{
				return m_colorBoxLayout.Size;
			}
			set
			{
				OnColorBoxSizeChanged(value);
			}
		}
		/// <summary>
		/// A zero width or height means stretch on that axis. The method returns false only when
		/// both axes already match, counting zero against an existing stretch as a match. Otherwise
		/// the box layout is rebuilt, the label margin follows the new width (width 40 gives a left
		/// margin of 44), and true is returned.
		/// </summary>
		internal virtual bool OnColorBoxSizeChanged(Size sz)
		{
			if (sz.Width == m_colorBoxLayout.Width || (sz.Width == 0 && m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch))
				if (sz.Height == m_colorBoxLayout.Height || (sz.Height == 0 && m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch))
					return false;

			m_colorBoxLayout = new ElementLayout((sz.Width == 0) ? HAlignment.Stretch : HAlignment.Left,
				(sz.Height == 0) ? VAlignment.Stretch : VAlignment.Center,
				0, 0, 0, 0, sz.Width, sz.Height);

			m_labelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + sz.Width, 0, 0, 0));

			// The parent re-lays out its items on this flag; a control with no parent is only
			// updated in its own fields.
			if (this.Parent != null)
				this.Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);

			return true;
		}

		//gets or sets the ColorBox layout.
		public ElementLayout ColorBoxLayout
		{
			get
			{
				return m_colorBoxLayout;
			}
			set
			{
				m_colorBoxLayout = value;
				if (this.Parent != null)
					this.Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		//gets or sets the Label layout.
		public ElementLayout LabelLayout
		{
			get
			{
				return m_labelLayout;
			}
			set
			{
				m_labelLayout = value;
				if (this.Parent != null)
					this.Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		/// <summary>
		/// Renders the element (<see cref="UIControl"/>).
		/// </summary>
		/// <param name="e">Contains information about paint parameters.</param>
		protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle rect)
		{
			Graphics gx = e.Graphics;
			// When the element is at least as tall as the box layout, the box is stretched to the
			// element height minus one, so its outline stays inside the row.
			Rectangle rectBox = m_colorBoxLayout.GetBounds(rect);
			if (rect.Height >= rectBox.Height)
			{
				rectBox.Height = rect.Height - 1;
			}
			// The box is painted only when it falls inside the clip; the label is still drawn
			// regardless.
			if (rectBox.IntersectsWith(e.Clip.Rectangle))
			{
				if (!Color.IsEmpty)
				{
					using (Brush brush = new SolidBrush(Color))
					{
						// The fill and the white inner border sit one pixel inside the dark outer
						// border.
						Rectangle colorBoxInner = rectBox;
						colorBoxInner.Inflate(-1, -1);
						gx.FillRectangle(brush, colorBoxInner);
						gx.DrawRectangle(m_whitePen, colorBoxInner);
						gx.DrawRectangle(m_blackPen, rectBox);
					}
				}
				else
				{
					//Empty color - draw transparent crossed box
					gx.DrawRectangle(m_blackPen, rectBox);
					// The two diagonals mark an empty color.
					gx.DrawLine(m_blackPen, rectBox.Left, rectBox.Top, rectBox.Right, rectBox.Bottom);
					gx.DrawLine(m_blackPen, rectBox.Left, rectBox.Bottom, rectBox.Right, rectBox.Top);
				}
			}
			if (ShowColorName && !string.IsNullOrEmpty(Text))
			{
				Rectangle rectText = m_labelLayout.GetBounds(rect);

				DrawString(gx, Text, rectText);
			}
		}

		/// <summary>
		/// Copies a layout before scaling it if it is still the shared static default, so scaling
		/// one item cannot change the defaults used by others.
		/// </summary>
		protected override void ScaleElement(System.Drawing.SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);

			if (specified != BoundsSpecified.None)//any bit scalable
			{
				if (object.ReferenceEquals(m_colorBoxLayout, m_defaultColorBoxLayout))
					m_colorBoxLayout = new ElementLayout(m_defaultColorBoxLayout);
				if (object.ReferenceEquals(m_labelLayout, m_defaultColorLabelLayout))
					m_labelLayout = new ElementLayout(m_defaultColorLabelLayout);
				m_colorBoxLayout.Scale(factor.Width, factor.Height);
				m_labelLayout.Scale(factor.Width, factor.Height);
			}
		}
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			//default colorpicker style
			Padding = new Thickness(2, 1, 2, 1);

			m_textAlignment = Alignment.MiddleLeft;
		}
		#endregion
	}
}
