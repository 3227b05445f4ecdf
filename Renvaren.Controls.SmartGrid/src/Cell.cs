/*
 * A grid cell tied to one row and column of its parent grid. It exposes the cell's position, size,
 * selection, data and style, and it paints itself. Width, Height, Style and Image are read live
 * from the row and column. Data goes through the row indexed by the column. Writing Data and
 * changing the selection both report to the parent through SetChangeLocal. Draw fills the
 * background, splits the cell into image and text boxes according to the style's ImagePosition,
 * draws the image and then the text, with a tooltip when the text is not drawn, and finally an
 * optional border.
 */
namespace Renvaren.Controls.SmartGrid {
    using System.Drawing;
    using System;

    public class Cell {
        #region Members

        protected SmartGrid Parent;
        public readonly int RowIndex;
        public readonly int ColumnIndex;

        public readonly Column Column;
        public readonly Row Row;

        /// <summary>
        /// Pixel position of the cell's top-left corner; the three-argument constructor leaves both
        /// values at -1.
        /// </summary>
        private int m_X;
        private int m_Y;

        /// <summary>
        /// Size captured at construction; Width and Height read these only when Column or Row is
        /// null.
        /// </summary>
        private int m_Width;
        private int m_Height;

        private Style m_Style;

        private bool m_bSelected;

        // Border
        private bool m_border;
        /// <summary>
        /// Default to Color.Black and 0, because neither constructor sets the width.
        /// </summary>
        private Color m_borderColor;
        private int m_borderWidth;
        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Delegates with position (-1, -1) and the cell not selected.
        /// </summary>
        internal Cell(SmartGrid parent, int rowIndex, int columnIndex)
            : this(parent, rowIndex, columnIndex, -1, -1, false) {
        }

        internal Cell(SmartGrid parent, int rowIndex, int columnIndex, int x, int y, bool bSelected) {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;

            Parent = parent;
            this.m_X = x;
            this.m_Y = y;

            // Column and Row are looked up before the size and style fields because those are
            // derived from them.
            Column = parent.Columns[columnIndex];
            Row = parent.Rows[rowIndex];

            // A missing column or row falls back to the grid-wide defaults.
            m_Width = Column != null ? Column.Width : SmartGrid.DefaultColumnWidth;
            m_Height = Row != null ? Row.Height : SmartGrid.DefaultRowHeight;

            m_Style = Column.GetStyle(this);

            this.m_bSelected = bSelected;

            this.m_border = false;
            this.m_borderColor = Color.Black;
        }

        /// <summary>
        /// Copies the index, position and selection of the other cell, but derives Column, Row,
        /// size and style again from the parent.
        /// </summary>
        internal Cell(Cell cell) : this(cell.Parent, cell.RowIndex, cell.ColumnIndex, cell.X, cell.Y, cell.Selected) {
        }

        #endregion

        #region Properties

        public virtual bool IsInEditMode {
            get { return Parent.IsInEditMode(this); }
        }

        public int X {
            get { return this.m_X; }
        }

        public int Y {
            get { return this.m_Y; }
        }

        /// <summary>
        /// True for odd row indexes: row 3 gives 3 &amp; 1 = 1, so it is true, while row 0 gives
        /// false.
        /// </summary>
        public bool Alternating {
            get { return (RowIndex & 0x01) == 0x01; }
        }

        /// <summary>
        /// A negative index on either axis marks a header cell, so a cell in column -1 counts as a
        /// row header.
        /// </summary>
        public bool Header {
            get { return (ColumnIndex < 0) || (RowIndex < 0); }
        }

        /// <summary>
        /// The setter notifies the parent only when the value actually changes, passing false,
        /// whereas the Data setter passes true.
        /// </summary>
        public virtual bool Selected {
            get { return this.m_bSelected; }
            set {
                if (this.m_bSelected != value) {
                    this.m_bSelected = value;
                    Parent.SetChangeLocal(this, false);
                }
            }
        }

        /// <summary>
        /// The live column width is returned, so a resized column is reflected without rebuilding
        /// the cell.
        /// </summary>
        public int Width {
            get {
                if (Column != null)
                    return Column.Width;

                return m_Width;
            }
        }

        public int Height {
            get {
                if (Row != null)
                    return Row.Height;

                return m_Height;
            }
        }

        /// <summary>
        /// The image is asked from the column on every read; the setter is a no-op here and
        /// CustomCell overrides it.
        /// </summary>
        public virtual Image Image {
            get { return Column.GetImage(this); }
            set { }
        }

        /// <summary>
        /// The value is stored in the row under this cell's column; each write is followed by
        /// SetChangeLocal(this, true).
        /// </summary>
        public Object Data {
            get {
                return Row[Column];
            }
            set {
                Row[Column] = value;
                Parent.SetChangeLocal(this, true);
            }
        }

        /// <summary>
        /// Text is Data formatted through the current Style, so changing Data or the style changes
        /// Text.
        /// </summary>
        public virtual string Text {
            get {
                return Style.Format(Data);
            }
            set {
            }
        }

        public virtual Style Style {
            get { return Column.GetStyle(this); }
            set { }
        }

        /// <summary>
        /// Only stores the flag; Draw reads it when painting the border.
        /// </summary>
        public bool Border {
            get { return m_border; }
            set {
                if (m_border != value) {
                    m_border = value;
                }
            }
        }

        public Color BorderColor {
            get { return m_borderColor; }
            set { m_borderColor = value; }
        }

        public int BorderWidth {
            get { return m_borderWidth; }
            set { m_borderWidth = value; }
        }

        #endregion

        #region internal Methods

        /// <summary>
        /// Precedence is Header, then Selected, then Alternating, then Normal. A selected cell on
        /// row 3 therefore gets Selected. The result indexes the parent's colors and offsets the
        /// foreground color in Draw.
        /// </summary>
        internal int CellTypeIndex {
            get {
                if (Header)
                    return (int)SmartGrid.CellType.Header;

                if (Selected)
                    return (int)SmartGrid.CellType.Selected;

                if (Alternating)
                    return (int)SmartGrid.CellType.Alternating;

                return (int)SmartGrid.CellType.Normal;
            }
        }

        #endregion

        protected internal virtual void Draw(Graphics gr) {
            #region Draw Cell Box

            Rectangle imageBox;//area where Image should be drawn if any
            Rectangle textBox;//area where Textwill be drawn

            bool rtl = Parent != null ? Parent.RightToLeft : false;
            Style style = this.Style;

            int width = this.Width;
            int height = this.Height;

            int ct = this.CellTypeIndex;

            // A Transparent BackColor means the cell takes the grid's color for its cell type.
            Color backgroundColor = style.BackColor;
            if (backgroundColor == Color.Transparent)
                backgroundColor = Parent.GetColor(ct);

            bool gridLines = (Parent != null) ? Parent.GridLines : false;
            // With a vertical grid line the fill is one pixel narrower; in right-to-left layout it
            // is also shifted right by one. Header cells, and all cells when grid lines are on,
            // fill one pixel less in height, leaving room for the lines.
            bool drawVertical = Column != null ? Column.GridLine : false;//vertical grid line

            //light vista gradient in Header and Selected cells
            if ((Header && Parent != null ? Parent.HeaderVistaStyle : false) || (Selected && Parent != null ? Parent.SelectionVistaStyle : false))
                GradientFill.DrawVistaGradient(gr,
                    backgroundColor,
                    new Rectangle(this.m_X + (rtl && drawVertical ? 1 : 0), this.m_Y, width - (drawVertical ? 1 : 0), height - (((!Header && !gridLines) ? 0 : 1))),
                    FillDirection.Vertical);
            else
                gr.FillRectangle(SmartGrid.GetBrush(backgroundColor),
                    this.m_X + (rtl && drawVertical ? 1 : 0), this.m_Y, width - (drawVertical ? 1 : 0), height - (((!Header && !gridLines) ? 0 : 1)));

            // Foreground position drops the text and None drops the image.
            ImagePosition stylePosition = style.ImagePosition;
            string text;
            if (stylePosition == ImagePosition.Foreground)
                text = null;
            else
                text = Text;

            Image cellImage;
            if (stylePosition == ImagePosition.None)
                cellImage = null;
            else
                cellImage = Image;

            // Scale is relative to 96 DPI. At 144 DPI the factor is 1.5, giving border_padding_x
            // 3, border_padding_y 1, padding1 6 and padding2 3.
            float scalex = gr.DpiX / 96f;
            float scaley = gr.DpiY / 96f;
            int border_padding_x = (int)(2 * scalex);
            int border_padding_y = (int)(1 * scaley);
            int padding1 = (int)(4 * scalex);
            int padding2 = (int)(2 * scaley);

            // A background or foreground image spans the whole cell, while the text keeps the
            // usual inset.
            if (stylePosition == ImagePosition.Background || stylePosition == ImagePosition.Foreground) {
                imageBox = new Rectangle(this.m_X, this.m_Y, width, height);
                textBox = new Rectangle(this.m_X + border_padding_x, this.m_Y + border_padding_y, width - padding1, height - padding2);
            }
            else if (cellImage != null) {
                int img_width = cellImage.Width;
                // With AutoResize and a custom scale factor the image width is scaled, so 16
                // pixels at 1.5 becomes 24 before being clamped to the cell width.
                if (style.AutoResize && SmartGrid.ScaleFactor.Width != 1) // custom scale
                    img_width = (int)(SmartGrid.ScaleFactor.Width * img_width);

                img_width = Math.Min(img_width, width);

                // Left placement puts the text after the image. With a 100-pixel cell, a 16-pixel
                // image and 96 DPI, the text box starts at X + 18 and is 80 pixels wide.
                if (stylePosition == ImagePosition.Left) {
                    imageBox = new Rectangle(this.m_X, this.m_Y, img_width, height);
                    textBox = new Rectangle(this.m_X + img_width + border_padding_x, this.m_Y + border_padding_y, width - img_width - padding1, height - padding2);
                    // When no positive width remains, the text is skipped entirely.
                    if (textBox.Width <= 0)
                        text = null;//no room for text
                }
                else {
                    // Otherwise the image sits against the right edge, and the text box keeps the
                    // left inset but is narrowed by the image width.
                    imageBox = new Rectangle(this.m_X + width - img_width, this.m_Y, img_width, height);//Right or center image
                    if (imageBox.X < 0)
                        imageBox.X = 0;//make at least part of the image visible within the grid
                    textBox = new Rectangle(this.m_X + border_padding_x, this.m_Y + border_padding_y, width - img_width - padding1, height - padding2);
                    if (textBox.Width <= 0)
                        text = null;//no room for text
                }
            }
            else {
                imageBox = Rectangle.Empty;
                textBox = new Rectangle(this.m_X + border_padding_x, this.m_Y + border_padding_y, width - padding1, height - padding2);
            }

            if (cellImage != null) {
                // Default image alignment falls back to the column's alignment.
                Alignment imagealign = style.ImageAlignment;
                if (imagealign == Alignment.Default)
                    imagealign = Column.Alignment;

                Color tc = style.TransparentColor;
                // AutoTransparent uses the image's top-left pixel as the transparent color, which
                // requires the image to be a Bitmap.
                if (style.AutoTransparent)
                    tc = ((Bitmap)cellImage).GetPixel(0, 0);

                Drawing.Utility.DrawImage(gr, cellImage, imageBox, tc, imagealign, style.AutoResize);
            }

            if (text != null) {
                Color foreColor = style.ForeColor;

                // Rows that are not enabled use DisabledColor, falling back to the grid's Disabled
                // color.
                if (!this.Row.Enabled) {
                    foreColor = style.DisabledColor;
                    if (foreColor == Color.Transparent)
                        foreColor = Parent.GetColor((int)SmartGrid.CellType.Disabled);
                }

                // Still Transparent: the foreground is read at NormalForeground + ct, so a
                // Selected cell uses NormalForeground + Selected.
                if (foreColor == Color.Transparent)
                    foreColor = Parent.GetColor((int)SmartGrid.CellType.NormalForeground + ct);

                Alignment textAlignment = style.TextAlignment;
                if (textAlignment == Alignment.Default)
                    textAlignment = Column.Alignment;

                // The grid's right-to-left setting selects the word-wrap flag, and Balloon is
                // added when balloon tooltips are shown.
                Renvaren.Drawing.DrawStringOptions options = 0;
                if (Parent != null) {
                    options |= SmartGrid.GetRtlWordWrap(Parent.RightToLeft);
                    if (Parent.ShowToolTips && Parent.ToolTipType == ToolTipType.Balloon)
                        options |= Renvaren.Drawing.DrawStringOptions.Balloon;
                }
                Rectangle boundingBox = Rectangle.Empty;
                bool isDrawn = Renvaren.Drawing.GraphicsEx.DrawAlignedString(gr, text, style.Font, SmartGrid.GetBrush(foreColor), textBox, (Renvaren.Drawing.Alignment)textAlignment, options, out boundingBox);
                // When the helper reports the text as not drawn and tooltips are on, DrawToolTip
                // receives the text box and the bounding box the helper returned.
                if (!isDrawn && Parent != null && Parent.ShowToolTips) {
                    Renvaren.Drawing.Utility.DrawToolTip(Parent, gr, SmartGrid.GetBrush(foreColor), textBox, boundingBox, text,
                        Column != null ? Column.ToolTipClickWeight : -1);// weight could be -1 -> default
                }
            }

            if (m_border) {
                Pen borderPen = SmartGrid.GetPen(m_borderColor);
                borderPen.Width = m_borderWidth;
                // The rectangle is inset by half the pen width so a thick pen stays inside the
                // cell. A width of 4 gives an offset of 2 and a size of width - 6 by height - 6.
                Rectangle r = new Rectangle(m_X + m_borderWidth / 2, m_Y + m_borderWidth / 2, width - 2 - (m_borderWidth / 2) * 2, height - 2 - (m_borderWidth / 2) * 2);
                gr.DrawRectangle(borderPen, r);
                // Sets the pen obtained from GetPen back to width 1 after drawing.
                borderPen.Width = 1;
            }

            #endregion
        }
    }
}
