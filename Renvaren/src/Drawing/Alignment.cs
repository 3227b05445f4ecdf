namespace Renvaren.Drawing
{
    /// <summary>
    /// Enumerates alignments of content within an area.
    /// </summary>
    public enum Alignment
    {
        /// <summary>Vertically centered, horizontally centered.</summary>
        MiddleCenter = 0,

        /// <summary>Vertically centered, aligned to the right.</summary>
        MiddleRight = 1,

        /// <summary>Vertically centered, aligned to the left.</summary>
        MiddleLeft = 2,

        /// <summary>Aligned to the bottom, horizontally centered.</summary>
        BottomCenter = 4,

        /// <summary>Aligned to the bottom and to the right.</summary>
        BottomRight = 5,

        /// <summary>Aligned to the bottom and to the left.</summary>
        BottomLeft = 6,

        /// <summary>Aligned to the top, horizontally centered.</summary>
        TopCenter = 8,

        /// <summary>Aligned to the top and to the right.</summary>
        TopRight = 9,

        /// <summary>Aligned to the top and to the left.</summary>
        TopLeft = 10,

        /// <summary>Single-axis values, combined with | : horizontally centered, right, left; vertically centered, bottom, top.</summary>
        Center = 0, Right = 1, Left = 2, Middle = 0, Bottom = 4, Top = 8
    }

    /// <summary>
    /// Enumerates alignments of content within an area, including the default alignment.
    /// </summary>
    public enum AlignmentDefault
    {
        /// <summary>Default alignment.</summary>
        Default = -1,

        /// <summary>Vertically centered, horizontally centered.</summary>
        MiddleCenter = 0,

        /// <summary>Vertically centered, aligned to the right.</summary>
        MiddleRight = 1,

        /// <summary>Vertically centered, aligned to the left.</summary>
        MiddleLeft = 2,

        /// <summary>Aligned to the bottom, horizontally centered.</summary>
        BottomCenter = 4,

        /// <summary>Aligned to the bottom and to the right.</summary>
        BottomRight = 5,

        /// <summary>Aligned to the bottom and to the left.</summary>
        BottomLeft = 6,

        /// <summary>Aligned to the top, horizontally centered.</summary>
        TopCenter = 8,

        /// <summary>Aligned to the top and to the right.</summary>
        TopRight = 9,

        /// <summary>Aligned to the top and to the left.</summary>
        TopLeft = 10
    }
}
