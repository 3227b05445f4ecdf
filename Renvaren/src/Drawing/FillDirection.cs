namespace Renvaren.Drawing
{
    /// <summary>
    /// Enumerates fill directions.
    /// </summary>
    public enum FillDirection
    {
        /// <summary>Horizontal fill.</summary>
        Horizontal = 0,

        /// <summary>Vertical fill.</summary>
        Vertical = 1
    }
}
