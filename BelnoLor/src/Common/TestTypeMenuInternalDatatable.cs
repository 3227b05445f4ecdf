namespace BelnoLor.Common
{
    /// <summary>
    /// Control that implements an internal datatable.
    /// The datatable is used in conjunction with other controls.
    /// By themselves the controls have no semantic meaning but by pairing
    /// the controls, they take on a more specific meaning.
    /// </summary>
    public enum TestTypeMenuInternalDatatable
    {
        /// <summary>
        /// The l1
        /// </summary>
        L1,
        /// <summary>
        /// The l2
        /// </summary>
        L2,
        /// <summary>
        /// The L1L2
        /// </summary>
        L1L2
    }
}
