namespace BelnoLor.Common
{
    /// <summary>
    /// Specify what menu type will be reset
    /// </summary>
    public enum SetupMenuType
    {
        /// <summary>
        /// The limit
        /// </summary>
        Limit,
        /// <summary>
        /// The cable
        /// </summary>
        Cable,
        /// <summary>
        /// The fiber cable
        /// </summary>
        Fiber_Cable,
        /// <summary>
        /// The connector
        /// </summary>
        Connector,
        /// <summary>
        /// The MPO fiber cable
        /// </summary>
        MPO_Cable,
        /// <summary>
        /// The MPO connector
        /// </summary>
        MPO_Connector,
        /// <summary>
        /// The preload data tables
        /// </summary>
        PreloadDataTables,
        /// <summary>
        /// The undefined
        /// </summary>
        Undefined

    };
    /// <summary>
    /// Reset menu construct.
    /// </summary>
    public interface ResetMenuStrategy
    {
        /// <summary>
        /// Resets the setup menu.
        /// </summary>
        /// <param name="menutype">The menutype.</param>
        void resetSetupMenu(SetupMenuType menutype);
    }
}
