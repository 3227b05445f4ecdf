/*
 * A cell whose Text, Image and Style can be overridden per cell. Each setter stores its value, and
 * each getter returns that value when it is not null, otherwise the column-derived value from
 * Cell. Setting null restores the fallback.
 */
namespace Renvaren.Controls.SmartGrid {
    using System;
    using System.Drawing;

    public class CustomCell : Cell {
        #region Constructor

        public CustomCell(Cell cell) : base(cell) { }
        internal CustomCell(SmartGrid parent, int rowIndex, int columnIndex, int x, int y, bool bSelected) : base(parent, rowIndex, columnIndex, x, y, bSelected) { }
        #endregion

        public override string Text {
            get {
                if (this.m_Text == null)
                    return base.Text;
                return this.m_Text;
            }
            set {
                this.m_Text = value;
            }
        }

        public override Image Image {
            get {
                if (this.m_Image == null)
                    return base.Image;
                return this.m_Image;
            }
            set {
                m_Image = value;
            }
        }

        public override Style Style {
            get {
                if (this.m_Style == null)
                    return base.Style;
                return this.m_Style;
            }
            set {
                m_Style = value;
            }
        }

        /// <summary>
        /// Null until set; these are separate from Cell's private fields.
        /// </summary>
        private String m_Text;
        private Image m_Image;
        private Style m_Style;
    }
}
