namespace Renvaren.Controls.SmartGrid {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	
	#region CheckBoxCell
	/// <summary>
	/// Checkbox cell that draws a cached, recoloured checked or unchecked image chosen from the
	/// cell data.
	/// </summary>
	public class CheckBoxCell : CustomCell {
		public CheckBoxCell(Cell c) : base(c) { }
        internal CheckBoxCell(SmartGrid parent, int rowIndex, int columnIndex, int x, int y, bool bSelected) : base(parent, rowIndex, columnIndex, x, y, bSelected) { }

		public bool Checked {
			get { return IsDataChecked(Data); }
		}

		protected internal override void Draw(Graphics gr) {
			Rectangle boundingBox;

			bool rtl = Parent != null ? Parent.RightToLeft : false;
			Style style = this.Style;
			int width = this.Width;
			int height = this.Height;
			int x = this.X;
			int y = this.Y;
			int ct = this.CellTypeIndex;
			bool gridLines = (Parent != null) ? Parent.GridLines : false;
			bool drawVertical = Column != null ? Column.GridLine : false;//vertical grid line

			Color backgroundColor = style.BackColor;
			if (backgroundColor == Color.Transparent)
				backgroundColor = Parent.GetColor(ct);

			Color checkBoxBackColor = style.CheckBoxBackColor;
			if (checkBoxBackColor == Color.Transparent)
				checkBoxBackColor = backgroundColor;

			Color checkBoxForeColor = style.CheckBoxForeColor;

			if (Selected && Parent != null ? Parent.SelectionVistaStyle : false)
				GradientFill.DrawVistaGradient(gr,
					backgroundColor,
					new Rectangle(this.X + (rtl && drawVertical ? 1 : 0), this.Y, width - (drawVertical ? 1 : 0), height - (gridLines ? 1 : 0)),
					FillDirection.Vertical);
			else
				gr.FillRectangle(SmartGrid.GetBrush(backgroundColor),
					this.X + (rtl && drawVertical ? 1 : 0), this.Y, width - (drawVertical ? 1 : 0), height - (gridLines ? 1 : 0));

			bool cbChecked = Checked;
			// Recoloured images are cached per colour pair and per checked state, so each
			// combination is built only once.
			int key = GetHashKey(checkBoxForeColor, checkBoxBackColor);
			Hashtable ht;
			if (cbChecked)
				ht = Parent.m_htCheckBoxesChecked;
			else
				ht = Parent.m_htCheckBoxesUnchecked;

			Image img;
			if (!ht.Contains(key)) {
				img = GetCheckBoxImage((cbChecked ? Parent.imgChecked : Parent.imgUnchecked), checkBoxForeColor, checkBoxBackColor);
				ht[key] = img;
			}
			else
				img = (Image)ht[key];
            boundingBox = new Rectangle(X + (rtl && drawVertical ? 1 : 0), Y, Width - 1, Height - 1);
			Alignment imagealign = this.Style.ImageAlignment;
			if (imagealign == Alignment.Default)
				imagealign = Column.Alignment;

            Drawing.Utility.DrawCheckBox(gr, img, boundingBox, imagealign);
		}

		protected virtual Image GetCheckBoxImage(Image original, Color foreColor, Color backColor) {
			// Black on white is taken as the source image's own colouring, so it is returned
			// unchanged and not copied.
			if (foreColor == Color.Black && backColor == Color.White)
				return original;

			Image ret = null;
			ImageAttributes attributes = new ImageAttributes();

			Rectangle destinationRectangle = new Rectangle(0, 0, original.Width, original.Height);

			//Reverse colors
			if (backColor == Color.Black && foreColor == Color.White) {
				ret = new Bitmap(original.Width, original.Height);
				Image first = new Bitmap(original.Width, original.Height);

				Graphics bitmapGraph = Graphics.FromImage(ret);
				Graphics tmpGraph = Graphics.FromImage(first);

				//FG = make FG transparent -> DA = 1(SA) * 0(DA) + 1(SC) * (1 - 0(DA) = draw cb image  in black
				bitmapGraph.FillRectangle(SmartGrid.GetBrush(Color.Violet), destinationRectangle);//Fill with color that is neither black nor white since it will be reversed below
				attributes.SetColorKey(Color.Black, Color.Black);
				bitmapGraph.DrawImage(original, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height, GraphicsUnit.Pixel, attributes);

				//BG = make black transparent
				//DA = 1(SA) * 1(DA) + 0(SC) * (1 - 1(DA) = draw white in white
				tmpGraph.FillRectangle(SmartGrid.GetBrush(Color.Black), destinationRectangle);
				attributes.SetColorKey(Color.White, Color.White);
				tmpGraph.DrawImage(ret, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height, GraphicsUnit.Pixel, attributes);

				//FG 
				//have to reverse all FG colored bits again -> draw FG (= Violet) bits in transparent color
				//draw everything else in black
				//SA = (1 - 1(DA)) + 0(DA)
				//DA = 1(SA) * 1(DA) + 0(SC) * (1 - 1(DA) = draw white in white (reverts it to original)
				bitmapGraph.FillRectangle(SmartGrid.GetBrush(Color.White), destinationRectangle);
				attributes.SetColorKey(Color.Violet, Color.Violet);
				bitmapGraph.DrawImage(first, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height, GraphicsUnit.Pixel, attributes);

				return ret;
			}
			else if (backColor == Color.Black && foreColor != Color.Black) {
				//FG = make white transparent -> draw white bits in black (later everything will be drawn in FG color)
				//SA = (1 - 0(DA)) + 1(DA)
				//DA = 1(SA) * 0(DA) + 1(SC) * (1 - 0(DA) = draw cbimage in black
				ret = new Bitmap(original.Width, original.Height);
				attributes.SetColorKey(Color.Black, Color.Black);

				Graphics img = Graphics.FromImage(ret);
				if (foreColor != Color.White)
					img.FillRectangle(SmartGrid.GetBrush(foreColor), destinationRectangle);
				img.DrawImage(original, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height,
					GraphicsUnit.Pixel, attributes);

				Image third = new Bitmap(ret.Width, ret.Height);
				Graphics graph = Graphics.FromImage(third);
				graph.FillRectangle(SmartGrid.GetBrush(Color.Black), destinationRectangle);
				//BG = make bitmap white transparent
				//additionally there is FG and BG mixed now. We need to revert only FG which is black at the moment. We need to set the other color transparent (white) that all the mix will be visible except the original colors of FG (black)
				//SA = (1 - 0(DA)) + 1(DA)
				//DA = 1(SA) * 0(DA) + 0(SC) * (1 - 0(DA) = draw black in black (we revert to the orig. colors after)
				attributes.SetColorKey(Color.White, Color.White);
				graph.DrawImage(ret, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height,
					GraphicsUnit.Pixel, attributes);

				return third;
			}

			//BG
			if (backColor != Color.White) {
				ret = new Bitmap(original.Width, original.Height);
				attributes.SetColorKey(Color.White, Color.White);

				Graphics bitmapGraph = Graphics.FromImage(ret);
				bitmapGraph.FillRectangle(SmartGrid.GetBrush(backColor), destinationRectangle);
				bitmapGraph.DrawImage(original, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height,
					GraphicsUnit.Pixel, attributes);
			}

			//FG
			if (foreColor != Color.Black) {
				attributes.SetColorKey(Color.Black, Color.Black);

				Image bm = new Bitmap(original.Width, original.Height);
				Graphics graph = Graphics.FromImage(bm);
				graph.FillRectangle(SmartGrid.GetBrush(foreColor), destinationRectangle);
				graph.DrawImage(ret != null ? ret : original, destinationRectangle, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height,
					GraphicsUnit.Pixel, attributes);

				return bm;
			}
			// Reached only when foreColor is black and backColor is not white, so ret holds the
			// background-only image.
			return ret;
		}

		/// <summary>
		/// Digits are concatenated with no separator, so different colour pairs can produce the
		/// same string and share a cache entry.
		/// </summary>
		private int GetHashKey(Color foreColor, Color backColor) {
			string str = foreColor.A.ToString() + foreColor.R.ToString() + foreColor.G.ToString() + foreColor.B.ToString() +
				backColor.A.ToString() + backColor.R.ToString() + backColor.G.ToString() + backColor.B.ToString();
			return str.GetHashCode();
		}

		/// <summary>
		/// Reads bool, integer types, numeric text or "true"/"false" text as checked; anything
		/// unparsable ends up unchecked.
		/// </summary>
		internal static bool IsDataChecked(Object data) {
			try {
				if (data is bool)
					return Convert.ToBoolean(data);

				// Nonzero integers are checked, e.g. 5 is checked and 0 is not.
				if (data is int || data is short || data is byte)
					return (Convert.ToInt32(data) == 0 ? false : true);

				string str = (data is string)?(string)data:Convert.ToString(data);
				// This cast throws for non-string data, which moves to the ChangeType fallback
				// below.
				if (string.IsNullOrEmpty((string)data))
					return false;

				try {
					return (int.Parse(str) == 0 ? false : true);
				}
				catch {
				}
				return bool.Parse(str);
			}
			catch {
			}

			try {
				// Last attempt uses the current culture conversion, for example for other numeric
				// types such as double.
				return (bool)Convert.ChangeType(data, TypeCode.Boolean, System.Globalization.CultureInfo.CurrentCulture);
			}
			catch {
			}

			return false;
		}
	}
	#endregion
}
