using Renvaren.Controls;
using BelnoLor.Skins;
namespace BelnoLor.Autotest
{
    /// <summary>
    /// Sets all the images and bitmaps to the list
    /// </summary>
    public interface IAutotestImageHandler
    {
        /// <summary>
        /// Processes the image list.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="a">a.</param>
        void ProcessImageList(ImageListEx i, AbstractSkinTemplate a);
    }
}
