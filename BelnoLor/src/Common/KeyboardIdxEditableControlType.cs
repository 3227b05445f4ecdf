namespace BelnoLor.Common
{
    /// <summary>
    /// These values are implicit (0 to 2). Inserting a new value in the middle shifts every value
    /// after it.
    /// </summary>
    public enum KeyboardIdxEditableControlType
    {
        /// <summary>
        /// The site top
        /// </summary>
        SiteTop,
        /// <summary>
        /// The site middle
        /// </summary>
        SiteMiddle,
        /// <summary>
        /// The site bottom
        /// </summary>
        SiteBottom

    };
}
