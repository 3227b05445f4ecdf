/*
 * Static helpers for option lists: they create a text-only option entry, dispose and clear a
 * section's items, and enable or disable an entry. The arrow bitmap for enabled entries is one
 * static value shared by every caller, so SetDefaultArrowBitmap must run first or enabled entries
 * get a null arrow.
 */
using System;
using System.Drawing;
using Sigma.Model.Data;
using System.Windows.Forms;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Controller;
using Renvaren.UIElements;
using Sigma.Model;
using BelnoLor.Base;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Common
{
    public class ListControlCommon
    {
        private static Bitmap DefaultArrowBitmap;
        public static void SetDefaultArrowBitmap(Bitmap bitmap)
        {
            DefaultArrowBitmap = bitmap;
        }

        public static OptionLabel GetOptionLabelDefaultTextOnly(String subtitle)
        {
            return new OptionBasePage(OptionLabelType.OnlyText,string.Empty,subtitle);
        }

        /// <summary>
        /// Each item is disposed before the collection is cleared, and an empty section is left
        /// untouched.
        /// </summary>
        public static void OptionSectionCleanup(OptionSection optSection)
        {
            Int32 totalCount = optSection.Items.Count;
            if (totalCount != 0)
            {
                for (Int32 i = 0; i < totalCount; i++)
                {
                    optSection.Items[i].Dispose();
                }
                optSection.Items.Clear();
            }
        }

        /// <summary>
        /// The two casts are checked separately, so an object of both types gets both updates; a
        /// disabled OptionBasePage needs a non-null theme for its transparent arrow.
        /// </summary>
        public static void OptionBasePageEnableOrDisable(Object basepage, AbstractSkinTemplate theme ,Boolean enabled )
        {
            OptionItem item = basepage as OptionItem;
            if (item != null)
            {
                item.Enabled = enabled;
            }
            OptionBasePage basePage = basepage as OptionBasePage;
            if (basePage != null)
            {
                basePage.ArrowBitmap = enabled ? DefaultArrowBitmap : theme.GetBitmapForTransparentArrowBmp();
            }
        }
    }
}
