namespace Renvaren.Controls.CompactChart
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Represents margins of chart area.
    /// </summary>
    /// <remarks>
    /// CompactChart control does not provide calculation of its area. Therefore margins and paddings must be integer.
    /// </remarks>
    public class MarginPadding
    {
        private int m_Left;
        private int m_Right;
        private int m_Top;
        private int m_Bottom;
        /// <summary>
        /// Shared instances; every member is read only, so sharing them is harmless.
        /// </summary>
        private static readonly MarginPadding m_Empty = new MarginPadding(0);
        private static readonly MarginPadding m_Default = new MarginPadding();


        /// <summary>
        /// Initializes a new instance of the <see cref="MarginPadding"/> struct.
        /// </summary>
        public MarginPadding()
            : this(16)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarginPadding"/> struct.
        /// </summary>
        /// <param name="all">The width of margins.</param>
        public MarginPadding(int all)
        {
            m_Left = all;
            m_Right = all;
            m_Top = all;
            m_Bottom = all;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarginPadding"/> struct.
        /// </summary>
        /// <param name="left">The width of left margins.</param>
        /// <param name="top">The width of top margins.</param>
        /// <param name="right">The width of right margins.</param>
        /// <param name="bottom">The width of bottom margins.</param>
        public MarginPadding(int left, int top, int right, int bottom)
        {
            m_Left = left;
            m_Right = right;
            m_Top = top;
            m_Bottom = bottom;
        }

        #region Properties

        /// <summary>
        /// Gets the width of left margin.
        /// </summary>
        public int Left
        {
            get { return m_Left; }
        }

        /// <summary>
        /// Gets the width of right margin.
        /// </summary>
        public int Right
        {
            get { return m_Right; }
        }

        /// <summary>
        /// Gets the width of top margin.
        /// </summary>
        public int Top
        {
            get { return m_Top; }
        }

        /// <summary>
        /// Gets the width of bottom margin.
        /// </summary>
        public int Bottom
        {
            get { return m_Bottom; }
        }

        /// <summary>
        /// Gets the no margins.
        /// </summary>
        public static MarginPadding Empty
        {
            get { return m_Empty; }
        }

        /// <summary>
        /// Gets the standard margins.
        /// </summary>
        public static MarginPadding Default
        {
            get { return m_Default; }
        }

        #endregion Properties

        #region Public methods overrides

        /// <summary>
        /// Determines the string of the current instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Convert.ToString(m_Left) + "; " + Convert.ToString(m_Top) + "; "
                + Convert.ToString(m_Right) + "; " + Convert.ToString(m_Bottom);
        }

        /// <summary>
        /// Determines if the current instance equals to the specified one.
        /// </summary>
        /// <param name="o">The second instance.</param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            // This compares by value through the == operator, not by reference.
            return (o is MarginPadding) && (MarginPadding)o == this;
        }

        /// <summary>
        /// Gets the hash code of current instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Each side is shifted into its own byte, e.g. 16 on every side gives
            // 16^4096^1048576^268435456.
            return m_Left ^ (m_Top << 8) ^ (m_Right << 16) ^ (m_Bottom << 24);
        }

        #endregion Public methods overrides

        /// <summary>
        /// Determines if the first instance equals to the second one.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns></returns>
        public static bool operator ==(MarginPadding left, MarginPadding right)
        {
            // Compares the four sides by value; a null equals only another null.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            if (left.Left == right.Left && left.Top == right.Top && left.Right == right.Right && left.Bottom == right.Bottom)
                return true;
            return false;
        }

        /// <summary>
        /// Determines if the first instance not equals the second one.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns></returns>
        public static bool operator !=(MarginPadding left, MarginPadding right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Multiplies a MarginPadding with the SizeF.
        /// </summary>
        /// <param name="left">The left MarginPadding.</param>
        /// <param name="right">The right SizeF.</param>
        /// <returns></returns>
        public static MarginPadding operator *(MarginPadding left, SizeF right)
        {
            // Scales the horizontal sides by the width and the vertical sides by the height,
            // truncating the results, e.g. 16 times 1.5 gives 24.
            return new MarginPadding((int)(left.Left * right.Width), (int)(left.Top * right.Height), (int)(left.Right * right.Width), (int)(left.Bottom * right.Height));
        }
    }
}
