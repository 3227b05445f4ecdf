namespace BelnoLor.Common
{
    /// <summary>
    /// These values are ordinal. Undefined is 0, so a default-initialised field reads as Undefined.
    /// Appending new values keeps the existing numbers stable.
    /// </summary>
    public enum ListControlTypeBehavior
    {
        /// <summary>
        /// The undefined
        /// </summary>
        Undefined,
        /// <summary>
        /// The selection add manage
        /// </summary>
        SelectionAddManage,
        /// <summary>
        /// The select and exit
        /// </summary>
        SelectAndExit,
        /// <summary>
        /// The inside manage
        /// </summary>
        InsideManage,
        /// <summary>
        /// The selection manage with no add
        /// </summary>
        SelectionManageWithNoAdd
    };
}
