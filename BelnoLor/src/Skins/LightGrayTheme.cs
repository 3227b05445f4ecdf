/*
 * Supplies the light gray skin: a white background, black text, one fixed RGB color for
 * highlighted text and borders, and fixed color lists for charts. Each gradient getter builds its
 * GradientColor on the first call and stores it in a field inherited from the base template, so
 * later calls return that same object. The plain color getters return constant colors on every
 * call.
 */
using BelnoLor;
using BelnoLor.Common;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Microsoft.WindowsCE.Forms;
using Renvaren.Drawing;
using System.Drawing;
namespace BelnoLor.Skins
{
    internal class LightGrayTheme : AbstractSkinTemplate
    {
        private const string IMG_RESOURCES_STRING = "Sigma.Images.Themes.LightGray.";
        /// <summary>
        /// Set once in the constructor and returned by both getHighlightTextColor and
        /// getBorderColor, so changing it recolors highlighted text and borders together.
        /// </summary>
        private readonly Color mBlueColor;

        public LightGrayTheme()
            : base(false)
        {
            //Using custom colors

            mBlueColor = Color.FromArgb(0x00, 0x33, 0x99);
        }


        protected override Renvaren.Drawing.GradientColor getMessageBoxBackgroundGradientColor()
        {
            // The field starts null, is filled on the first call and reused afterward; the other
            // gradient getters below follow the same pattern with their own fields.
            if (pMsgBoxBackgroundgradientColor == null)
            {
                pMsgBoxBackgroundgradientColor = new Renvaren.Drawing.GradientColor(Color.Silver, Color.White, Color.White, Color.Silver, FillDirection.Horizontal);
            }
            return pMsgBoxBackgroundgradientColor;
        }

        protected override Renvaren.Drawing.GradientColor getBackgroundGradientColor()
        {
            if (pBackgroundgradientColor == null)
            {
                // Both stops are white, so this gradient matches the flat white returned by
                // getBackgroundColor.
                pBackgroundgradientColor = new Renvaren.Drawing.GradientColor(Color.White, Color.White);
            }

            return pBackgroundgradientColor;
        }

        public override Color getBackgroundColor()
        {
            return Color.White;
        }

        protected override Color getContrastingBackGroundColor()
        {

            return Color.Black;
        }

        protected override Renvaren.Drawing.GradientColor getButtonGradientColor()
        {
            if (pButtongradientColor == null)
            {
                pButtongradientColor = new Renvaren.Drawing.GradientColor(Color.White, FillDirection.Horizontal);
            }

            return pButtongradientColor;
        }

        protected override Renvaren.Drawing.GradientColor getFooterButtonGradientColor()
        {
            if (pFooterButtongradientColor == null)
            {
                pFooterButtongradientColor = new Renvaren.Drawing.GradientColor(Color.LightGray, FillDirection.Horizontal);
            }

            return pFooterButtongradientColor;
        }


        public override Color getTextColor()
        {
            return Color.Black;
        }

        public override Color getTextContrastingTextColor()
        {
            return Color.White;
        }

        public override Color getListViewBackgroundColor()
        {
            // Each channel is 0xC0, which is 192.
            return Color.FromArgb(0xC0, 0xC0, 0xC0);
        }


        public override Color getHighlightTextColor()
        {
            return mBlueColor;
        }

        public override Color getBorderColor()
        {
            return mBlueColor;
        }


        public override Color getTransparentImgColor()
        {
            return Color.White;
        }

        public override Color[] getPlotChartColor()
        {
            // A new array is built on every call, so a caller that changes it does not affect
            // later calls; it holds ten plot colors.
            return new Color[] { Color.Black, Color.Maroon, Color.Chocolate, Color.DarkGoldenrod, Color.ForestGreen, Color.DarkCyan, Color.SteelBlue, Color.DarkViolet, Color.DarkMagenta, Color.SaddleBrown };
        }

        public override Color[] getLocatorChartColor()
        {
            // These six colors are the first six entries of getPlotChartColor, in the same order.
            return new Color[6] { Color.Black, Color.Maroon, Color.Chocolate, Color.DarkGoldenrod, Color.ForestGreen, Color.DarkCyan };
        }


    }

}
