/*
 * Supplies the default autotest image handler, which refills an image list with the skin's 16x16
 * status icons at 96 DPI scaling.
 */
using System.Drawing;
using Renvaren.Controls;
using BelnoLor.Skins;

namespace BelnoLor.Autotest
{
    public class AutotestImageHandlerFactory
    {
        public static IAutotestImageHandler GetDefaultIAutotestImageHandler()
        {
            return new AutotestImageHandler();
        }
    }

    public class AutotestImageHandler : IAutotestImageHandler
    {
        public void ProcessImageList(ImageListEx i, AbstractSkinTemplate a)
        {
            // Clearing first keeps repeated calls from appending duplicates; the add order fixes
            // the indices at 0 Pass, 1 Fail, 2 MarginalPass, 3 MarginalFail, 4 Info.
            i.Images.Clear();
            i.AutoScaleDimensions = new SizeF(96F, 96F);
            i.ImageSize = new Size(16, 16);
            i.Images.Add(a.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Status_ImgIdxPass));
            i.Images.Add(a.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Status_ImgIdxFail));
            i.Images.Add(a.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Status_ImgIdxMarginalPass));
            i.Images.Add(a.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Status_ImgIdxMarginalFail));
            i.Images.Add(a.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_Status_ImgIdxInfo));
        }
    }
}
