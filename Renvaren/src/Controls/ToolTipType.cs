namespace Renvaren.Controls
{
    /// <summary>
    /// Denotes type of Icon that is appended to the tooltip.
    /// </summary>
    public enum ToolTipType
    {
        /// <summary>A triangle.</summary>
        Triangle = 0,

        /// <summary>Three aligned dots.</summary>
        Dots = 1,

        /// <summary>Only the first line of the text is shown.</summary>
        FirstLineOnly = 2,

        /// <summary>The whole text is shown in a balloon.</summary>
        Balloon = 3
    }

}
