/*
 * Loads the skin's images from files on disk into separate image lists and returns single images
 * by enum index. Init picks a theme folder from its flag and then fills each list. Each init
 * method takes a fixed array of file names, builds a folder path, and passes both to
 * getNewImageListEx, which loads the files as Bitmaps in array order. The GetImage overrides cast
 * the requested enum to int and index the matching list, so each array's order is what links an
 * enum value to its picture. Init must run before any getter, because the list fields stay null
 * until then.
 */
using System;
using System.IO;
using System.Drawing;
using Renvaren.Controls;

namespace BelnoLor.Skins
{
    public class FileBasedImageLoader_Notinuse : ABaseImageLoader
    {
        private const string IMG_RESOURCES_STRING = "Sigma.Images.Themes.Black.";
        /// <summary>
        /// Root theme folder that ends in a backslash. Init overwrites it before any list is built,
        /// so this starting value only matters if the path helpers run before Init.
        /// </summary>
        private string IMG_DIR = @"\ResidentFlash2\Sigma\Images\Themes\Black\";

        /// <summary>
        /// Each list is filled once by Init and only read afterwards. Image positions follow the
        /// matching GetArrString array.
        /// </summary>
        private ImageListEx autotest_img_list;
        private ImageListEx fiber_img_list;
        private ImageListEx notification_img_list;
        private ImageListEx statusbar_img_list;
        private ImageListEx footerbutton_img_list;
        private ImageListEx misc_img_list;
        private ImageListEx tools_img_list;
        private ImageListEx switch_img_list;
        private ImageListEx autotestfiber_img_list;


        /// <summary>
        /// Rebuilds every list on each call, so calling it again with the other flag switches the
        /// whole theme. If any file is missing, the Bitmap constructor throws partway through, and
        /// lists assigned earlier in the sequence keep their new contents.
        /// </summary>
        public override void Init(bool local) 
        {
            // A true flag selects the Black theme folder and false selects LightGray. Only paths
            // built through GetDirWithSubFolder follow this choice.
            if(local)
                IMG_DIR = @"\ResidentFlash2\Sigma\Images\Themes\Black\";
            else
                IMG_DIR = @"\ResidentFlash2\Sigma\Images\Themes\LightGray\";

            // The order here does not matter, because each list reads only IMG_DIR and its own
            // file array.
            autotest_img_list = initAutotestImgList();
            fiber_img_list = initFiberImgList();
            notification_img_list = initNotificationImgList();
            statusbar_img_list = initStatusBarImgList();
            footerbutton_img_list = initFooterButtonImgList();
            misc_img_list = initMiscImgList();
            tools_img_list = initToolsImgList();
            switch_img_list = initSwitchImgList();
            autotestfiber_img_list = initAutotestFiberImgList();
        }

        /// <summary>
        /// The position of each name is its index in the list. For example, an AutotestImgIDX whose
        /// numeric value is 2 returns the image loaded from autotest_status_pass.png. Inserting a
        /// name anywhere but the end shifts every later index.
        /// </summary>
        protected string[] GetArrString_Autotest()
        {
            String[] arr_imgstr = { 
                "autotest_device_local.png", 
                "autotest_device_remote.png", 
                "autotest_status_pass.png", 
                "autotest_status_fail.png",
                "autotest_status_sphere_idle.png",
                "autotest_status_sphere_progress.png",
                "autotest_status_sphere_pass.png",
                "autotest_status_sphere_fail.png"
            };

            return arr_imgstr;
        }

        protected string[] GetArrString_FiberImgList()
        {
            String[] arr_imgstr = {
                "1L-MMEF-01.png",
                "2L-MMEF-01.png",
                "3L-MMEF-01.png",
                "1R-MMEF-01.png",
                "2R-MMEF-01.png",
                "3R-MMEF-01.png"
            };

            return arr_imgstr;
        }

        protected string[] GetArrString_Notification()
        {
            String[] arr_imgstr = {
                "warning.png",
                "icon_help.png"
            };
            return arr_imgstr;
        }

        protected string[] GetArrString_StatusBar()
        {
            // Fifteen entries. Any StatusBarImgIDX value must map to a position from 0 to 14 for
            // GetImageFromStatusBar to find an image.
            String[] arr_imgstr = {
                "icon_StatusBar_Batt_low.png",
                "icon_StatusBar_Batt_normal.png",
                "icon_StatusBar_Connection_Connected_Local.png",
                "icon_StatusBar_Connection_Connected_Remote.png",
                "icon_StatusBar_Connection_NotConnected_Local.png",
                "icon_StatusBar_Connection_NotConnected_Remote.png",
                "icon_StatusBar_loading_1.png",
                "icon_StatusBar_loading_2.png",
                "icon_StatusBar_loading_3.png",
                "icon_StatusBar_loading_4.png",
                "icon_StatusBar_Talkset_Idle.png",
                "icon_StatusBar_Talkset_InUse.png",
                "icon_StatusBar_Talkset_NotInUse.png",
                "icon_StatusBar_battcharge.png",
                "icon_StatusBar_USB.png"
            };

            return arr_imgstr;
        }

        protected string[] GetArrString_Footer()
        {
            String[] arr_imgstr = {
                "button_footer_autotest.png",
                "button_footer_back.png",
                "button_footer_details.png",
                "button_footer_exit.png",
                "button_footer_format.png",
                "button_footer_okay.png",
                "button_footer_plotByPair.png",
                "button_footer_reset.png",
                "button_footer_restart.png",
                "button_footer_save.png",
                "button_footer_USB.png",
                "button_footer_worstPair.png",
                "button_footer_details_manage.png",
                "button_footer_fwd.png",
                "button_footer_site_add.png",
                "button_footer_add.png",
                "button_footer_delete.png",
                "button_footer_deleteAll.png",
                "button_footer_rename.png",
                "button_footer_cancel.png",
                "button_footer_deviceInfo.png",
                "button_footer_peakdetector.png"
            };

            return arr_imgstr;
        }

        protected string[] GetArrString_Misc()
        {
            String[] arr_imgstr = {
                "divider.png",
                "button_arrow_right.png",
                "arrow_bitmap.png"
            };
            return arr_imgstr;
        }

        protected string[] GetArrString_Tools()
        {
            String[] arr_imgstr = {
                "icons_toolsMenu_about.png",
                "icons_toolsMenu_AXT.png",
                "icons_toolsMenu_continuousTest.png",
                "icons_toolsMenu_demoMode.png",
                "icons_toolsMenu_factoryCalibration.png",
                "icons_toolsMenu_learnNVP.png",
                "icons_toolsMenu_lengthDelay.png",
                "icons_toolsMenu_listBasedTesting.png",
                "icons_toolsMenu_resetProbe.png",
                "icons_toolsMenu_setReference.png",
                "icons_toolsMenu_wiremap.png",
                "icons_toolsMenu_Wifi.png",
                "icons_toolsMenu_Cloud.png"
            };
            return arr_imgstr;
        }

        protected string[] GetArrString_Switch()
        {
            String[] arr_imgstr = {
                "switchOn.png",
                "switchOff.png",
                "switchdownplot.png",
                "switchUpPlot.png",
                "switchMeter.png",
                "switchFeet.png",
                "switchA.png",
                "switchB.png",
                "switch_local.png",
                "switch_remote.png"
            };
            return arr_imgstr;
        }

        /// <summary>
        /// Holds 36 entries in three blocks of 12, one block per leading digit. Each block has six
        /// L entries followed by six R entries, and each group of six repeats MM, SM, MMEF twice.
        /// The position is (digit-1)*12 + side*6 + offset. For example, 14 is 12 + 0 + 2, which
        /// gives 2L-MMEF.png, and 15 loads 2L-MM.png again, the same file as 12.
        /// </summary>
        protected string[] GetArrString_FiberImgProbeIdx()
        {
            String[] arr_imgstr = {
                "1L-MM.png", /* 1 <*/
                "1L-SM.png",
                "1L-MMEF.png",
                "1L-MM.png",
                "1L-SM.png",
                "1L-MMEF.png",
                "1R-MM.png",
                "1R-SM.png",
                "1R-MMEF.png",
                "1R-MM.png",
                "1R-SM.png",
                "1R-MMEF.png",
                "2L-MM.png", /* 2 <*/
                "2L-SM.png",
                "2L-MMEF.png",
                "2L-MM.png",
                "2L-SM.png",
                "2L-MMEF.png",
                "2R-MM.png",
                "2R-SM.png",
                "2R-MMEF.png",
                "2R-MM.png",
                "2R-SM.png",
                "2R-MMEF.png",
                "3L-MM.png", /* 3 <*/
                "3L-SM.png",
                "3L-MMEF.png",
                "3L-MM.png",
                "3L-SM.png",
                "3L-MMEF.png",
                "3R-MM.png",
                "3R-SM.png",
                "3R-MMEF.png",
                "3R-MM.png",
                "3R-SM.png",
                "3R-MMEF.png"
            };
            return arr_imgstr;
        }

        #region Utility
        /// <summary>
        /// Concatenates fullpath and filename directly, so fullpath must already end in a
        /// separator. Files load eagerly, one Bitmap per name, so list position i holds
        /// filenames[i]. An empty array yields an empty list.
        /// </summary>
        private ImageListEx getNewImageListEx(string fullpath, string[] filenames)
        {
            ImageListEx imglst = new ImageListEx();

            foreach (string filename in filenames)
            {
                // The Bitmap constructor reads the file immediately and throws if the file is
                // missing or is not a valid image, which stops the whole Init.
                imglst.Images.Add(new Bitmap(fullpath + filename));
            }

            return imglst;
        }

        /// <summary>
        /// With the Black theme and "Autotest", this returns
        /// \ResidentFlash2\Sigma\Images\Themes\Black\Autotest\, including the trailing backslash
        /// that getNewImageListEx depends on.
        /// </summary>
        private string GetDirWithSubFolder(string subfoldername)
        {
            return IMG_DIR + subfoldername + @"\";
        }
        /// <summary>
        /// Path.Combine joins with a separator only where one is needed. The caller's @"icons\"
        /// keeps the trailing backslash required for filename concatenation.
        /// </summary>
        private string GetCommonImagePathWithSubFolder(string path)
        {
            return Path.Combine(COMMON_IMAGE_PATH, path);
        }

        private ImageListEx initAutotestImgList()
        {
            string[] arr_imgstr = GetArrString_Autotest();

            return getNewImageListEx(GetDirWithSubFolder("Autotest"), arr_imgstr);
        }

        private ImageListEx initFiberImgList()
        {
            string[] arr_imgstr = GetArrString_FiberImgList();

            return getNewImageListEx(GetDirWithSubFolder("Fiber"), arr_imgstr);
        }

        private ImageListEx initNotificationImgList()
        {
            string[] arr_imgstr = GetArrString_Notification();

            return getNewImageListEx(GetDirWithSubFolder("Notification"), arr_imgstr);
        }

        private ImageListEx initStatusBarImgList()
        {
            string[] arr_imgstr = GetArrString_StatusBar();

            return getNewImageListEx(GetDirWithSubFolder("StatusBar"), arr_imgstr);
        }

        private ImageListEx initFooterButtonImgList()
        {
            string[] arr_imgstr = GetArrString_Footer();

            return getNewImageListEx(GetDirWithSubFolder("FooterButton"), arr_imgstr);
        }

        private ImageListEx initMiscImgList()
        {
            string[] arr_imgstr = GetArrString_Misc();

            return getNewImageListEx(GetDirWithSubFolder("Misc"), arr_imgstr);
        }

        private ImageListEx initToolsImgList()
        {
            string[] arr_imgstr = GetArrString_Tools();

            return getNewImageListEx(GetDirWithSubFolder("Tools"), arr_imgstr);
        }

        private ImageListEx initSwitchImgList()
        {
            string[] arr_imgstr = GetArrString_Switch();
            // Builds its path from COMMON_IMAGE_PATH instead of IMG_DIR, so the switch images stay
            // the same whichever theme Init selected.
            return getNewImageListEx(GetCommonImagePathWithSubFolder(@"icons\"),  arr_imgstr);
        }
        /// <summary>
        /// Reads from the same Fiber subfolder as initFiberImgList but with a different file array,
        /// so the two lists index different sets of pictures.
        /// </summary>
        private ImageListEx initAutotestFiberImgList()
        {
            string[] arr_imgstr = GetArrString_FiberImgProbeIdx();
            return getNewImageListEx(GetDirWithSubFolder("Fiber"), arr_imgstr);
        }
        #endregion 

        /// <summary>
        /// An index cast outside the list's range makes the indexer fail instead of returning a
        /// default image.
        /// </summary>
        public override Image GetImageFromAutotestImgList(AutotestImgIDX idx)
        {
            return autotest_img_list.Images[(int)idx];
        }

        public override Image GetImageFromCopperImgList(CopperImgIDX idx)
        {
            throw new NotImplementedException();
        }

        public override Image GetImageSetRefFiberImgList(AutotestFiberImgProbeIDX idx)
        {
            throw new NotImplementedException();
        }

        public override Image GetImageFromFiberImgList(FiberImgIDX idx)
        {
            return fiber_img_list.Images[(int)idx];
        }

        public override Image GetImageFromNotificationImgList(NotificationImgIDX idx)
        {
            return notification_img_list.Images[(int)idx];
        }

        public override Image GetImageFromStatusBar(StatusBarImgIDX idx)
        {
            return statusbar_img_list.Images[(int)idx];
        }

        /// <summary>
        /// The footer list has 22 entries, so FooterButtonImgIDX values must stay between 0 and 21.
        /// </summary>
        public override Image GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX idx)
        {
            return footerbutton_img_list.Images[(int)idx];
        }

        public override Image GetImageFromMiscImgList(MiscImgIDX idx)
        {
            return misc_img_list.Images[(int)idx];
        }

        public override Image GetImageFromToolsImgList(ToolsImgIDX idx)
        {
            return tools_img_list.Images[(int)idx];
        }

        public override Image GetImageFromSwitchImgList(SwitchImgIDX idx)
        {
            return switch_img_list.Images[(int)idx];
        }


        /// <summary>
        /// Duplicate file names in the probe array mean that different indices can return identical
        /// pictures loaded as separate Bitmaps.
        /// </summary>
        public override Image GetImageAutotestFiberImgList(AutotestFiberImgProbeIDX idx)
        {
            return autotestfiber_img_list.Images[(int)idx];
        }
    }
}
