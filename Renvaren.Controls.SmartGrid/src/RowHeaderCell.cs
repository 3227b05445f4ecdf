/*
 * A row-header cell that shows the row number or its text, plus a triangular pointer on the grid's
 * active row. Selection comes from the parent's ActiveRowIndex rather than from a stored flag.
 * Draw fills the background, draws the text without ellipsis, then draws the pointer through
 * DrawPointer.
 */
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Drawing;

	public class RowHeaderCell : CustomCell
	{
		public RowHeaderCell(Cell cell) : base(cell) {}
        internal RowHeaderCell(SmartGrid parent, int rowIndex, int columnIndex, int x, int y, bool bSelected) : base(parent, rowIndex, columnIndex, x, y, bSelected) { }

		/// <summary>
		/// True only when this row is the grid's active row and that index is not -1. The inherited
		/// setter still stores its flag, but this getter ignores it.
		/// </summary>
		public override bool Selected
		{
			get
			{
				int selectedRowIndex = Parent.ActiveRowIndex;
				if (selectedRowIndex == RowIndex && selectedRowIndex != -1)
					return true;
				return false;
			}
		}

		protected internal override void Draw(Graphics gr)
		{
			bool rtl = Parent != null ? Parent.RightToLeft : false;
			Style style = this.Style;
			int width = this.Width;
			int height = this.Height;

			Color backgroundColor = style.BackColor;
			if (backgroundColor == Color.Transparent)
				backgroundColor = Parent.GetColor(this.CellTypeIndex);

			Color foreColor = this.Style.ForeColor;
			if (foreColor == Color.Transparent)
				foreColor = Parent.GetColor((int)SmartGrid.CellType.NormalForeground + this.CellTypeIndex);
			
			gr.FillRectangle(SmartGrid.GetBrush(backgroundColor), this.X + (rtl ? 1 : 0), this.Y, width - 1, height - ((Parent!=null && Parent.GridLines)?1:0));

			float scalex = gr.DpiX / 96f;
			float scaley = gr.DpiY / 96f;
			int imagespace = (int)(3 * scalex);
			int imagespace2 = (int)(5 * scalex);
			int imagespace3 = (int)(5 * scaley);
             
			
#region Draw Number
 
			String text = null;
			// Auto numbering is one-based, so row 0 shows "1"; header rows with negative indexes
			// show Text instead.
			if (Parent.RowHeaderAutoNumber && RowIndex >= 0)
				text = Convert.ToString(RowIndex + 1);
			else
				text = Text;

			if (!string.IsNullOrEmpty(text)) {
				int paddingRight = (int)(2 * scalex);
				int paddingTop = (int)(1 * scaley);
				// For body rows at 96 DPI, 2 * 3 + 5 = 11 pixels are kept free for the pointer.
				// The gap is on the left, or on the right in right-to-left layout.
				int padding = RowIndex < 0 ? paddingRight : 2 * imagespace + imagespace2;//Keep empty margins for pointer for non-header cells

				Rectangle boundingBox = new Rectangle(this.X + (rtl ? paddingRight : padding), this.Y + paddingTop, width - padding - paddingRight, height - paddingTop * 2);

				Alignment textAlignment = style.TextAlignment;
				if (textAlignment == Alignment.Default)
					textAlignment = Column.Alignment;
				// A second fallback: when the column also says Default, alignment follows the
				// reading direction.
				if (textAlignment == Alignment.Default)
					textAlignment = rtl ? Alignment.Right : Alignment.Left;

				Renvaren.Drawing.DrawStringOptions options = Renvaren.Drawing.DrawStringOptions.IgnoreEllipsis;//never word wrap header cells, also don't scale
				Renvaren.Drawing.GraphicsEx.DrawAlignedString(gr, text, style.Font, SmartGrid.GetBrush(foreColor), boundingBox, (Renvaren.Drawing.Alignment)textAlignment, options);
			}
#endregion

#region Draw Pointer
			if(this.Selected)
			{	
				// In right-to-left layout the pointer is mirrored to the cell's right side.
				int pointerX = this.X + (rtl ? (width - imagespace2 - imagespace) : imagespace);
				// The triangle is 2 * imagespace3 tall, so this centers it, one pixel high. At 96
				// DPI in a 20-pixel row it spans Y + 4 to Y + 14.
				int pointerY = this.Y + (height/2 - imagespace3 - 1);

				DrawPointer(gr, foreColor, pointerX, pointerY, imagespace2, imagespace3, rtl);
			}
#endregion
		}

		/// <summary>
		/// Fills a triangle with a vertical edge of height 2h at x and its tip w pixels away at
		/// mid-height. Without right-to-left it points right; with right-to-left the vertical edge
		/// is at x + w and the tip points left to x.
		/// </summary>
		public static void DrawPointer(Graphics gr, Color color, int x, int y, int w, int h, bool rightToLeft ) {
			Point[] points = new Point[3];

			if (rightToLeft) {
				points[0].X = x + w;
				points[1].X = x + w;
				points[2].X = x;

				points[1].Y = y;
				y = y + h;
				points[2].Y = y;
				y = y + h;
				points[0].Y = y;
			}
			else {
				points[0].X = x;
				points[1].X = x;
				points[2].X = x + w;

				points[0].Y = y;
				y = y + h;
				points[2].Y = y;
				y = y + h;
				points[1].Y = y;
			}
			gr.FillPolygon(SmartGrid.GetBrush(color), points);
		}
	}
}
