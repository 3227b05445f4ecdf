// Stand-in: the two enumerations ImageManager.cs and ImageManagerMapping.cs switch on; no file held them.
namespace Renvaren.ImageManager
{
    /// <summary>
    /// Where an ImageManager finds its images.
    /// </summary>
    public enum ImageManagerType
    {
        /// <summary>In a .resources file embedded in the assembly.</summary>
        ResX,

        /// <summary>As embedded manifest resources named "&lt;source&gt;.&lt;name&gt;.&lt;W&gt;x&lt;H&gt;.&lt;ext&gt;".</summary>
        Embedded,

        /// <summary>As files in a content folder.</summary>
        Content
    }

    /// <summary>
    /// How one image mapping is loaded: Default from the manager's own source, Content from a file.
    /// </summary>
    internal enum ImageManagerMappingType
    {
        Default,
        Content
    }
}
