namespace Renvaren.Location.Services.Map
{
    /// <summary>
    /// Defines the type of the map which will be shown by Google map service
    /// </summary>
    public enum eMapType
    {
        /// <summary>
        /// Map shows the roads, damages and places
        /// </summary>
        Roadmap,
        /// <summary>
        /// Map shows the high resolution satellite image
        /// </summary>
        Satellite,
        /// <summary>
        /// Map shows both satellite image with information about streets etc.
        /// </summary>
        Hybrid,
        /// <summary>
        /// Map shows the relief provided with the highway, streets, etc.
        /// </summary>
        Terrain
    }
}
