using Sigma.Controller;
using BelnoLor.Skins;
using System.Drawing;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Presentation control to set presentation layer for retest button ui.
    /// </summary>
    public interface IAutotestUiRetestButtonUtility
    {
        /// <summary>
        /// Gets the data for test button
        /// </summary>
        /// <param name="mAbstractActionController">The m abstract action controller.</param>
        /// <param name="themeManager">The theme manager.</param>
        void GetAutotestUiRetestData(AbstractGenericActionController mAbstractActionController,
            AbstractSkinTemplate themeManager);
        /// <summary>
        /// Gets the image autotest retest.
        /// </summary>
        /// <returns>Image</returns>
        Image GetImageAutotestRetest();
    }
}
