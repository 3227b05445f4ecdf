/*
 * Draws a row of equal color boxes from ColorList, with an optional name line above them, and
 * tracks which box is selected. MeasureContentSize, GetCellAtPoint and OnPaint share the same
 * geometry: a name line FontHeight + 1 tall when the name is shown, then boxes laid out left to
 * right at ColorBoxSize width. A zero box height is treated as square. The constructor and
 * OnColorBoxSizeChanged install label layouts aligned Top-Left and box layouts aligned Bottom-Left
 * through the inherited setters.
 */
namespace Renvaren.UIElements.Templates
{
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using Renvaren.UIElements.Themes;
	using Renvaren.Drawing;
	



	/// <summary>
	/// Displays a row of color boxes with an optional name above them.
	/// </summary>
	public class UIColorSet : UIColorItem
	{
		#region Protected members
		protected Pen m_darkSelectedPen;
		protected Pen m_lightSelectedPen;
		private List<Color> m_colorList = null;
		private int m_selectedIndex = -1;
		#endregion

		#region Public implementation

		/// <summary>
		/// Initializes a new instance of the <see cref="UIColorSet"/> class.
		/// </summary>
		public UIColorSet()
		{
			//create selected pens
			int iScale = Constants.DPIScaleX(1) + 1;
			// The selection pen width is one more than one DPI-scaled pixel, so at DPIScaleX(1) =
			// 1 the pens are 2 pixels wide.
			m_darkSelectedPen = new Pen(Color.FromArgb(60, 60, 60), iScale);
			m_lightSelectedPen = new Pen(Color.FromArgb(240, 240, 240), iScale);

			LabelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + m_colorBoxWidth, 0, 0, 0))
				{HorizontalAlignment = HAlignment.Left, VerticalAlignment = VAlignment.Top};

			ColorBoxLayout = new ElementLayout(0)
				{Width = m_colorBoxWidth, Height = 25, HorizontalAlignment = HAlignment.Left, VerticalAlignment = VAlignment.Bottom};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_darkSelectedPen != null)
					m_darkSelectedPen.Dispose();

				if (m_lightSelectedPen != null)
					m_lightSelectedPen.Dispose();
			}
			m_darkSelectedPen = null;
			m_lightSelectedPen = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Unlike the base, a zero height does not mean stretch: it is replaced by 20 DPI-scaled
		/// pixels. The existing box margin is kept, the label margin follows the new width, and the
		/// base method is not called.
		/// </summary>
		internal override bool OnColorBoxSizeChanged(Size sz)
		{
			//colorset needs fixed size
			if (sz.Height == 0) sz.Height = Constants.DPIScaleX(20);
			if (sz == ColorBoxLayout.Size)
				return false;

			Thickness margin = ColorBoxLayout.Margin;

			//set label layout eg. for color name
			LabelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + sz.Width, 0, 0, 0))
				{HorizontalAlignment = HAlignment.Left, VerticalAlignment = VAlignment.Top};

			ColorBoxLayout = new ElementLayout(0)
				{Width = sz.Width, Height = sz.Height, HorizontalAlignment = HAlignment.Left, VerticalAlignment = VAlignment.Bottom, Margin = margin};

			if (this.Parent != null)
				this.Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);

			return true;
		}

		/// <summary>
		/// Width is the box count times the box width, so 8 colors at 30 gives 240. Without a list,
		/// a single box is measured.
		/// </summary>
		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			Size sz = ColorBoxSize;

			if (this.ColorList != null)
				sz.Width = ColorList.Count * ColorBoxSize.Width;

			if (sz.Height == 0)
				sz.Height = ColorBoxSize.Width;

			// When stretched, a name wider than the boxes widens the item, and its measured height
			// plus one is added above the boxes.
			if
			(
				this.HorizontalAlignment == HAlignment.Stretch
				||
				this.VerticalAlignment == VAlignment.Stretch
			)
			{
				if (this.ShowColorName)
				{
					string sText = this.Text;
					if (!string.IsNullOrEmpty(sText))
					{
						Size szText = MeasureString(gx, sText);
						if (szText.Width > sz.Width)
							sz.Width = szText.Width;

						sz.Height += szText.Height + 1;
					}
				}
			}
			else if (this.ShowColorName)
			{
				// OnPaint always reserves the name line above the boxes.
				sz.Height += FontHeight + 1;
			}

			return sz;
		}

		/// <summary>
		/// Takes a point in the same coordinates as Bounds and returns the box index, or -1 outside
		/// the row. With an origin at x = 2 and boxes 30 wide, pX = 65 gives (65 - 2) / 30 = 2. The
		/// y origin skips the name line exactly as OnPaint does.
		/// </summary>
		protected internal virtual int GetCellAtPoint(int pX, int pY)
		{
			int colorBoxWidth, colorBoxHeight, x, y, count;
			colorBoxWidth = ColorBoxSize.Width;
			colorBoxHeight = ColorBoxSize.Height;
			x = 0;
			y = ShowColorName ? FontHeight + 1 : 0;
			count = this.ColorList != null ? ColorList.Count : 1;
			if (colorBoxHeight == 0)
				colorBoxHeight = colorBoxWidth;

			x += Bounds.Left + Padding.Left;
			y += Bounds.Top + Padding.Top;
			if (pX >= x && pX < (x + ((count) * colorBoxWidth)) && pY >= y && pY < y + colorBoxHeight)
				return (pX - x) / colorBoxWidth;
			return -1;
		}

		#region Properties

		public List<Color> ColorList
		{
			get { return m_colorList; }
			set
			{
				// Changes are detected by reference only, so editing the items of the same list
				// does not repaint through this setter.
				if (m_colorList != value)
				{
					m_colorList = value;
					Invalidate();
				}
			}
		}

		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set
			{
				if (m_selectedIndex != value)
				{
					m_selectedIndex = value;
					Invalidate();
				}
			}
		}

		#endregion

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics gx = e.Graphics;
			int x = rect.Left;
			int y = rect.Top;

			if (this.ShowColorName)
			{
				DrawString(gx, Text, new Rectangle(x, y, rect.Width, FontHeight));
				y += (FontHeight + 1);
			}

			if (this.ColorList != null)
			{
				// Boxes start one pixel in and are filled one pixel short in height, which leaves
				// room for the surrounding outline drawn after the loop.
				int nX = x + 1;
				int nWidth = this.ColorBoxSize.Width;
				int nHeight = this.ColorBoxSize.Height;
				if (nHeight == 0)
					nHeight = this.ColorBoxSize.Width;

				for (int i = 0; i < this.ColorList.Count; i++)
				{
					Color color = this.ColorList[i];
					using (Brush brush = new SolidBrush(color))
					{
						gx.FillRectangle(brush, nX, y, nWidth, nHeight - 1);
					}
					if (this.SelectedIndex == i)
					{
						// The average of R, G and B picks a contrasting frame: yellow (255,255,0)
						// averages 170, so it gets the dark pen.
						int iBrightness = (color.R + color.G + color.B) / 3;
						gx.DrawRectangle(iBrightness > 128 ? this.m_darkSelectedPen : this.m_lightSelectedPen, nX, y, nWidth - 2, nHeight - 2);
					}
					nX += nWidth;
				}
				// The outline starts one pixel above the boxes and spans all of them.
				gx.DrawRectangle(this.m_blackPen, x, (y - 1), (this.ColorList.Count * nWidth), (nHeight));
			}
		}
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			//default colorpicker style
			Padding = new Thickness(Constants.DPIScaleX(2));

			TextAlignment = Alignment.MiddleLeft;
		}
		#endregion
	}
}
