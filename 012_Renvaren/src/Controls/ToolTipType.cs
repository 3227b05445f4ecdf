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
        Dots = 1
    }

}
