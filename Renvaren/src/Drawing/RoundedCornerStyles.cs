using System;

namespace Renvaren.Drawing
{
    /// <summary>
    /// Enumerates quadrants of a region.
    /// </summary>
    public enum RegionQuadrant
    {
        /// <summary>Top left quadrant.</summary>
        TopLeft = 2,

        /// <summary>Top right quadrant.</summary>
        TopRight = 3,

        /// <summary>Bottom right quadrant.</summary>
        BottomRight = 0,

        /// <summary>Bottom left quadrant.</summary>
        BottomLeft = 1
    }

    /// <summary>
    /// Specifies which corners are rounded.
    /// </summary>
    [Flags]
    public enum RoundedCornerStyles
    {
        /// <summary>No corner is rounded.</summary>
        None = 0,

        /// <summary>Top left corner is rounded.</summary>
        TopLeft = 1,

        /// <summary>Top right corner is rounded.</summary>
        TopRight = 2,

        /// <summary>Bottom left corner is rounded.</summary>
        BottomLeft = 4,

        /// <summary>Bottom right corner is rounded.</summary>
        BottomRight = 8,

        /// <summary>All corners are rounded.</summary>
        All = 15
    }
}
