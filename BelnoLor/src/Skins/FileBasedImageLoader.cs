/*
 * Turns skin image indices into PNG files on the device and loads them as bitmaps. Init picks a
 * theme folder from the local/remote flag and stores it. Each public getter maps its enum value to
 * a file name with a switch and passes a category folder plus that name to getImage. getImage
 * builds the full path, reads the file and returns a new bitmap, or a 1x1 blank bitmap if anything
 * throws. Init has to run before any getter except the switch list, whose "Common" category uses a
 * fixed path with no theme segment.
 */
using System;
using System.Drawing;

namespace BelnoLor.Skins
{
    /// <summary>
    /// Loads each requested image from disk on every call, with no caching, so two calls for the
    /// same index return two separate bitmaps.
    /// </summary>
    public class FileBasedImageLoader : ABaseImageLoader
    {
        /// <summary>
        /// Relative theme folder chosen by Init, ending in a backslash so getImage can append the
        /// category directly; it stays null until Init runs.
        /// </summary>
        private String mStrImgResource;

        /// <summary>
        /// Selects the theme folder for all later non-Common lookups; calling it again switches the
        /// theme for images loaded afterwards but leaves images already returned unchanged.
        /// </summary>
        public override void Init( bool isLocal )
        {
            // A true flag selects the Black theme and false the LightGray one, e.g. Init(false)
            // makes later paths contain "Images\Themes\LightGray\".
            if( isLocal )
                mStrImgResource = "Images\\Themes\\Black\\";
            else
                mStrImgResource = "Images\\Themes\\LightGray\\";
        }

        /// <summary>
        /// Builds "\ResidentFlash2\Sigma\" + theme folder + category + "\" + name + ".png" and
        /// decodes that file; the category may itself hold a subfolder, as in
        /// "Fiber\Configuration".
        /// </summary>
        private Bitmap getImage(String category, String name)
        {
            Bitmap result;

            // The path is always assigned by one of the two branches below, so the null start
            // value is never used.
            String path = null;
            // "Common" ignores the theme folder, so these icons load even before Init; e.g. name
            // "switchOn" gives "\ResidentFlash2\Sigma\Images\Themes\Common\icons\switchOn.png".
            // Any other category uses the theme, e.g. Black, "Copper" and "A_Straight" give
            // "\ResidentFlash2\Sigma\Images\Themes\Black\Copper\A_Straight.png". A null theme or
            // name joins as an empty string under C# string concatenation.
            if( category == "Common" )
                path = "\\ResidentFlash2\\Sigma\\Images\\Themes\\Common\\icons\\" + name + ".png";
            else
                path = "\\ResidentFlash2\\Sigma\\" + mStrImgResource + category + "\\" + name + ".png";
            // The whole file is read into memory before decoding, so the finished Bitmap works
            // from the byte array and not from the file.
            try
            {
                // Read through the file API, which takes the device's backslashed path.
                result = new Bitmap( new System.IO.MemoryStream( System.IO.File.ReadAllBytes( path ) ) );
            }
            catch
            {
                // Any failure, such as a missing file, an unreadable path or bytes that are not an
                // image, gives a blank 1x1 bitmap, so callers never get null or an exception from
                // this method.
                result = new Bitmap( 1, 1 );
            }

            // A fresh Bitmap is created on each call, so the caller owns the result and disposing
            // it does not affect other callers.
            return result;
        }

        /// <summary>
        /// Maps autotest status, device, sphere, zoom and light-source indices to files in the
        /// theme's "Autotest" folder.
        /// </summary>
        public override Image GetImageFromAutotestImgList( AutotestImgIDX idx )
        {
            // Stays null for any index without a case, so the path ends in just ".png"; unless
            // such a file exists, the catch in getImage returns the 1x1 bitmap.
            String img = null;

            // Most names are the lower-case enum name with underscores, but the zoom cases use
            // "button_zoom_" names; they still load from the Autotest folder.
            switch( idx )
            {
                case AutotestImgIDX.Autotest_Device_Local:
                    img = "autotest_device_local";
                    break;
                case AutotestImgIDX.Autotest_Device_Remote:
                    img = "autotest_device_remote";
                    break;
                case AutotestImgIDX.Autotest_Status_Fail:
                    img = "autotest_status_fail";
                    break;
                case AutotestImgIDX.Autotest_Status_Pass:
                    img = "autotest_status_pass";
                    break;
                case AutotestImgIDX.Autotest_Status_MarginalFail:
                    img = "autotest_status_marginalfail";
                    break;
                case AutotestImgIDX.Autotest_Status_MarginalPass:
                    img = "autotest_status_marginalpass";
                    break;
                case AutotestImgIDX.Autotest_Status_Info:
                    img = "autotest_status_info";
                    break;
                // The sphere marginal names put the result before the word "marginal"
                // ("autotest_status_sphere_fail_marginal"), the reverse order of the plain
                // marginal status names above.
                case AutotestImgIDX.Autotest_Status_Sphere_Fail:
                    img = "autotest_status_sphere_fail";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_Idle:
                    img = "autotest_status_sphere_idle";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_Pass:
                    img = "autotest_status_sphere_pass";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_MarginalFail:
                    img = "autotest_status_sphere_fail_marginal";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_MarginalPass:
                    img = "autotest_status_sphere_pass_marginal";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_Progress:
                    img = "autotest_status_sphere_progress";
                    break;
                case AutotestImgIDX.Autotest_Status_Sphere_Info:
                    img = "autotest_status_sphere_info";
                    break;
                case AutotestImgIDX.Autotest_ZoomIn:
                    img = "button_zoom_in";
                    break;
                case AutotestImgIDX.Autotest_ZoomOut:
                    img = "button_zoom_out";
                    break;
                case AutotestImgIDX.MPO_Lightsource:
                    img = "mpo_lightsource";
                    break;
                // This group loads files whose names start with "imglist" rather than with the
                // "autotest_status" prefix.
                case AutotestImgIDX.Autotest_Status_ImgIdxPass:
                    img = "imglistpass";
                    break;
                case AutotestImgIDX.Autotest_Status_ImgIdxFail:
                    img = "imglistfail";
                    break;
                case AutotestImgIDX.Autotest_Status_ImgIdxMarginalPass:
                    img = "imglistmarginalpass";
                    break;
                case AutotestImgIDX.Autotest_Status_ImgIdxMarginalFail:
                    img = "imglistmarginalfail";
                    break;
                case AutotestImgIDX.Autotest_Status_ImgIdxInfo:
                    img = "imglistmarginalinfo";
                    break;
            }

            // For example, Autotest_Status_Pass under the Black theme reads
            // "\ResidentFlash2\Sigma\Images\Themes\Black\Autotest\autotest_status_pass.png".
            return getImage( "Autotest", img );
        }

        /// <summary>
        /// Maps set-reference, probe-calibration and cable crossover indices to files in the
        /// theme's "Copper" folder.
        /// </summary>
        public override Image GetImageFromCopperImgList( CopperImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case CopperImgIDX.Copper_Set_Reference:
                    img = "autotest_copper_setref";
                    break;
                case CopperImgIDX.Copper_Probe_Calibration:
                    img = "autotest_probe_calibration";
                    break;
                case CopperImgIDX.Tera_To_Tera_Set_Ref:
                    img = "setref_tera-tera";
                    break;
                case CopperImgIDX.Coax_Set_Ref:
                    img = "setref_coax";
                    break;
                // The "_Warn" variants add a suffix to the name of their plain counterpart, so
                // each warning image is a separate file beside it.
                case CopperImgIDX.Copper_Set_Reference_Warn:
                    img = "autotest_copper_setref_Warn";
                    break;
                case CopperImgIDX.Tera_To_Tera_Set_Ref_Warn:
                    img = "setref_tera-tera_Warn";
                    break;
                // The crossover indices form three groups with prefixes "A_", "B_" and "G_"
                // (Grey), and within each group 0 to 4 map to the same five suffixes: Straight,
                // 1236_cross, 12364578_cross, 12364578_cross_reversed and 1236.
                case CopperImgIDX.A_Crossover_0:
                    img = "A_Straight";
                    break;
                case CopperImgIDX.A_Crossover_1:
                    img = "A_1236_cross";
                    break;
                case CopperImgIDX.A_Crossover_2:
                    img = "A_12364578_cross";
                    break;
                case CopperImgIDX.A_Crossover_3:
                    img = "A_12364578_cross_reversed";
                    break;
                case CopperImgIDX.A_Crossover_4:
                    img = "A_1236";
                    break;
                case CopperImgIDX.B_Crossover_0:
                    img = "B_Straight";
                    break;
                case CopperImgIDX.B_Crossover_1:
                    img = "B_1236_cross";
                    break;
                case CopperImgIDX.B_Crossover_2:
                    img = "B_12364578_cross";
                    break;
                case CopperImgIDX.B_Crossover_3:
                    img = "B_12364578_cross_reversed";
                    break;
                case CopperImgIDX.B_Crossover_4:
                    img = "B_1236";
                    break;
                case CopperImgIDX.Grey_Crossover_0:
                    img = "G_Straight";
                    break;
                case CopperImgIDX.Grey_Crossover_1:
                    img = "G_1236_cross";
                    break;
                case CopperImgIDX.Grey_Crossover_2:
                    img = "G_12364578_cross";
                    break;
                case CopperImgIDX.Grey_Crossover_3:
                    img = "G_12364578_cross_reversed";
                    break;
                case CopperImgIDX.Grey_Crossover_4:
                    img = "G_1236";
                    break;
            }

            // E.g. B_Crossover_1 under the LightGray theme reads
            // "...\Themes\LightGray\Copper\B_1236_cross.png".
            return getImage( "Copper", img );
        }

        /// <summary>
        /// Maps fiber configuration indices for the MMEF, MM and SM fiber types to files in the
        /// theme's "Fiber\Configuration" subfolder.
        /// </summary>
        public override Image GetImageFromFiberImgList( FiberImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                // Names follow the pattern jumper count, then "R" for Dual or "L" for Single, then
                // the fiber type, e.g. Fiber_MMEF_Single_3_Jumper gives "3L-MMEF".
                case FiberImgIDX.Fiber_MMEF_Dual_1_Jumper:
                    img = "1R-MMEF";
                    break;
                case FiberImgIDX.Fiber_MMEF_Dual_2_Jumper:
                    img = "2R-MMEF";
                    break;
                case FiberImgIDX.Fiber_MMEF_Dual_3_Jumper:
                    img = "3R-MMEF";
                    break;
                case FiberImgIDX.Fiber_MMEF_Single_1_Jumper:
                    img = "1L-MMEF";
                    break;
                case FiberImgIDX.Fiber_MMEF_Single_2_Jumper:
                    img = "2L-MMEF";
                    break;
                case FiberImgIDX.Fiber_MMEF_Single_3_Jumper:
                    img = "3L-MMEF";
                    break;
                // Only the two-jumper configurations have "-disabled" images; no one- or
                // three-jumper index maps to a disabled file.
                case FiberImgIDX.Fiber_MMEF_Dual_2_Jumper_Disable:
                    img = "2R-MMEF-disabled";
                    break;
                case FiberImgIDX.Fiber_MMEF_Single_2_Jumper_Disable:
                    img = "2L-MMEF-disabled";
                    break;

                case FiberImgIDX.Fiber_MM_Dual_1_Jumper:
                    img = "1R-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Dual_2_Jumper:
                    img = "2R-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Dual_3_Jumper:
                    img = "3R-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Single_1_Jumper:
                    img = "1L-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Single_2_Jumper:
                    img = "2L-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Single_3_Jumper:
                    img = "3L-MM";
                    break;
                case FiberImgIDX.Fiber_MM_Dual_2_Jumper_Disable:
                    img = "2R-MM-disabled";
                    break;
                case FiberImgIDX.Fiber_MM_Single_2_Jumper_Disable:
                    img = "2L-MM-disabled";
                    break;

                case FiberImgIDX.Fiber_SM_Dual_1_Jumper:
                    img = "1R-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Dual_2_Jumper:
                    img = "2R-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Dual_3_Jumper:
                    img = "3R-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Single_1_Jumper:
                    img = "1L-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Single_2_Jumper:
                    img = "2L-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Single_3_Jumper:
                    img = "3L-SM";
                    break;
                case FiberImgIDX.Fiber_SM_Dual_2_Jumper_Disable:
                    img = "2R-SM-disabled";
                    break;
                case FiberImgIDX.Fiber_SM_Single_2_Jumper_Disable:
                    img = "2L-SM-disabled";
                    break;
            }

            // The category carries a subfolder, so e.g. Fiber_SM_Dual_2_Jumper under Black reads
            // "\ResidentFlash2\Sigma\Images\Themes\Black\Fiber\Configuration\2R-SM.png".
            return getImage( "Fiber\\Configuration", img );
        }

        /// <summary>
        /// Maps the three notification indices to files in the theme's "Notification" folder.
        /// </summary>
        public override Image GetImageFromNotificationImgList( NotificationImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case NotificationImgIDX.Help:
                    img = "icon_help";
                    break;
                case NotificationImgIDX.Warning:
                    img = "warning";
                    break;
                case NotificationImgIDX.PCConnect:
                    img = "PCConnect";
                    break;
            }

            // E.g. Warning under Black reads "...\Themes\Black\Notification\warning.png".
            return getImage( "Notification", img );
        }

        /// <summary>
        /// Maps status-bar indices for battery, loading, connection, talkset, USB, PC, Wi-Fi and
        /// Bluetooth to files in the theme's "StatusBar" folder.
        /// </summary>
        public override Image GetImageFromStatusBar( StatusBarImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case StatusBarImgIDX.Battery_Low:
                    img = "icon_StatusBar_Batt_low";
                    break;
                case StatusBarImgIDX.Battery_Normal:
                    img = "icon_StatusBar_Batt_normal";
                    break;
                case StatusBarImgIDX.BatteryChargeOnly:
                    img = "icon_StatusBar_battcharge";
                    break;
                // The four loading indices map to numbered files 1 to 4, one file per index.
                case StatusBarImgIDX.Loading_1:
                    img = "icon_StatusBar_loading_1";
                    break;
                case StatusBarImgIDX.Loading_2:
                    img = "icon_StatusBar_loading_2";
                    break;
                case StatusBarImgIDX.Loading_3:
                    img = "icon_StatusBar_loading_3";
                    break;
                case StatusBarImgIDX.Loading_4:
                    img = "icon_StatusBar_loading_4";
                    break;
                // Connection images are split by local or remote device and by connected state,
                // giving four separate files.
                case StatusBarImgIDX.Local_Connected:
                    img = "icon_StatusBar_Connection_Connected_Local";
                    break;
                case StatusBarImgIDX.Local_NotConnected:
                    img = "icon_StatusBar_Connection_NotConnected_Local";
                    break;
                case StatusBarImgIDX.Remote_Connected:
                    img = "icon_StatusBar_Connection_Connected_Remote";
                    break;
                case StatusBarImgIDX.Remote_NotConnected:
                    img = "icon_StatusBar_Connection_NotConnected_Remote";
                    break;
                case StatusBarImgIDX.Talkset_Idle:
                    img = "icon_StatusBar_Talkset_Idle";
                    break;
                case StatusBarImgIDX.Talkset_InUse:
                    img = "icon_StatusBar_Talkset_InUse";
                    break;
                case StatusBarImgIDX.Talkset_NotInUse:
                    img = "icon_StatusBar_Talkset_NotInUse";
                    break;
                case StatusBarImgIDX.UsbFlashDrive:
                    img = "icon_StatusBar_USB";
                    break;
                case StatusBarImgIDX.PCConnect:
                    img = "icon_StatusBar_PCConnect";
                    break;
                case StatusBarImgIDX.WifiConnected:
                    img = "icon_StatusBar_wifi_connected";
                    break;
                case StatusBarImgIDX.Bluetoothenabled:
                    img = "icon_StatusBar_bluetooth_enabled";
                    break;
                case StatusBarImgIDX.BluetoothPaired:
                    img = "icon_StatusBar_bluetooth_Paired";
                    break;
            }

            // E.g. Loading_3 under LightGray reads
            // "...\Themes\LightGray\StatusBar\icon_StatusBar_loading_3.png".
            return getImage( "StatusBar", img );
        }

        /// <summary>
        /// Maps footer-button indices, an enum nested in AbstractSkinTemplate, to files in the
        /// theme's "FooterButton" folder; each name is "button_footer_" plus a short action name.
        /// </summary>
        public override Image GetImageFromFooterButtonImgList( AbstractSkinTemplate.FooterButtonImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case AbstractSkinTemplate.FooterButtonImgIDX.Add:
                    img = "button_footer_add";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Add_Site:
                    img = "button_footer_site_add";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Autotest:
                    img = "button_footer_autotest";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Back:
                    img = "button_footer_back";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Cancel:
                    img = "button_footer_cancel";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Delete:
                    img = "button_footer_delete";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.DeleteAll:
                    img = "button_footer_deleteAll";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Detail:
                    img = "button_footer_details";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Detail_Manage:
                    img = "button_footer_details_manage";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Exit:
                    img = "button_footer_exit";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Format:
                    img = "button_footer_format";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Forward:
                    img = "button_footer_fwd";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Info:
                    img = "button_footer_deviceInfo";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Okay:
                    img = "button_footer_okay";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.PeakDetector:
                    img = "button_footer_peakdetector";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Plot_By_Pair:
                    img = "button_footer_plotByPair";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Rename:
                    img = "button_footer_rename";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Reset:
                    img = "button_footer_reset";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Restart:
                    img = "button_footer_restart";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Save:
                    img = "button_footer_save";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.USB:
                    img = "button_footer_USB";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.Worst_Pair:
                    img = "button_footer_worstPair";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.SelectOrDeselectAll:
                    img = "button_footer_selectAll";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.FiberMap:
                    img = "button_footer_fibermap";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.MPOChart:
                    img = "button_footer_mpo_chart";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.MPOGrid:
                    img = "button_footer_mpo_grid";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.ScopeLive:
                    img = "button_footer_scope_live";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.ScopeTest:
                    img = "button_footer_scope_test";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.SetRef:
                    img = "button_footer_setref";
                    break;
                // The transmit off and on states load two different files, so a caller toggling
                // transmission must request the index for the current state.
                case AbstractSkinTemplate.FooterButtonImgIDX.TransmitOff:
                    img = "button_footer_transmitOFF";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.TransmitOn:
                    img = "button_footer_transmitON";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.CloudSiteTransfer:
                    img = "button_footer_upsite";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.CloudLbtTransfer:
                    img = "button_footer_uplbt";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.CloudLogout:
                    img = "button_footer_logout";
                    break;
                case AbstractSkinTemplate.FooterButtonImgIDX.PCConectEject:
                    img = "button_footer_eject";
                    break;
            }

            // E.g. Save under Black reads "...\Themes\Black\FooterButton\button_footer_save.png".
            return getImage( "FooterButton", img );
        }

        /// <summary>
        /// Maps the four miscellaneous indices to files in the theme's "Misc" folder; Underline
        /// loads the file named "divider".
        /// </summary>
        public override Image GetImageFromMiscImgList( MiscImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case MiscImgIDX.Arrow_Bitmap:
                    img = "arrow_bitmap";
                    break;
                case MiscImgIDX.Arrow_Right:
                    img = "button_arrow_right";
                    break;
                case MiscImgIDX.Underline:
                    img = "divider";
                    break;
                case MiscImgIDX.Language:
                    img = "Languages";
                    break;
            }

            // E.g. Arrow_Right under Black reads "...\Themes\Black\Misc\button_arrow_right.png".
            return getImage( "Misc", img );
        }

        /// <summary>
        /// Maps tools-menu indices to files in the theme's "Tools" folder, each named
        /// "icons_toolsMenu_" plus a feature name.
        /// </summary>
        public override Image GetImageFromToolsImgList( ToolsImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case ToolsImgIDX.About:
                    img = "icons_toolsMenu_about";
                    break;
                case ToolsImgIDX.AXT:
                    img = "icons_toolsMenu_AXT";
                    break;
                case ToolsImgIDX.ContinuosAT:
                    img = "icons_toolsMenu_continuousTest";
                    break;
                case ToolsImgIDX.DemoMode:
                    img = "icons_toolsMenu_demoMode";
                    break;
                case ToolsImgIDX.FactoryCalibration:
                    img = "icons_toolsMenu_factoryCalibration";
                    break;
                case ToolsImgIDX.LearnNVP:
                    img = "icons_toolsMenu_learnNVP";
                    break;
                case ToolsImgIDX.LengthDelay:
                    img = "icons_toolsMenu_lengthDelay2";
                    break;
                case ToolsImgIDX.ListBased:
                    img = "icons_toolsMenu_listBasedTesting";
                    break;
                case ToolsImgIDX.ResetProbe:
                    img = "icons_toolsMenu_resetProbe";
                    break;
                case ToolsImgIDX.SetReference:
                    img = "icons_toolsMenu_setReference";
                    break;
                case ToolsImgIDX.ProbeCalibration:
                    img = "icons_toolsMenu_probeCalibration";
                    break;
                case ToolsImgIDX.Wiremap:
                    img = "icons_toolsMenu_wiremap";
                    break;
                case ToolsImgIDX.FiberMap:
                    img = "icons_toolsMenu_fiberMap";
                    break;
                case ToolsImgIDX.FiberScope:
                    img = "icons_toolsMenu_fiberScope";
                    break;
                case ToolsImgIDX.LightSource:
                    img = "icons_toolsMenu_lightSource";
                    break;
                case ToolsImgIDX.MPOFiber:
                    img = "icons_toolsMenu_MPO-fiber";
                    break;
                case ToolsImgIDX.PowerMeter:
                    img = "icons_toolsMenu_powerMeter";
                    break;
                // The visual fault locator on and off states load two separate files.
                case ToolsImgIDX.VFLOn:
                    img = "icons_toolsMenu_VFL_ON";
                    break;
                case ToolsImgIDX.VFLOff:
                    img = "icons_toolsMenu_VFL_OFF";
                    break;
                case ToolsImgIDX.Wifi:
                    img = "icons_toolsMenu_Wifi";
                    break;
                case ToolsImgIDX.Cloud:
                    img = "icons_toolsMenu_Cloud";
                    break;
                case ToolsImgIDX.Bluetooth:
                    img = "icons_toolsMenu_Bluetooth";
                    break;
                case ToolsImgIDX.Upgrade:
                    img = "icons_toolsMenu_upgrade";
                    break;
                case ToolsImgIDX.ToneGen:
                    img = "icons_toolsMenu_tonegen";
                    break;
            }

            // E.g. Wiremap under LightGray reads
            // "...\Themes\LightGray\Tools\icons_toolsMenu_wiremap.png".
            return getImage( "Tools", img );
        }

        /// <summary>
        /// Maps switch-control indices to the shared icons folder through the "Common" category, so
        /// these images are the same for both themes and load even if Init has not run.
        /// </summary>
        public override Image GetImageFromSwitchImgList( SwitchImgIDX idx )
        {
            String img = null;

            switch( idx )
            {
                case SwitchImgIDX.DeviceLocal :
                    img = "switch_local";
                    break;
                case SwitchImgIDX.DeviceRemote:
                    img = "switch_remote";
                    break;
                case SwitchImgIDX.DownPlot:
                    img = "switchdownplot";
                    break;
                case SwitchImgIDX.Feet:
                    img = "switchFeet";
                    break;
                case SwitchImgIDX.Meter:
                    img = "switchMeter";
                    break;
                case SwitchImgIDX.Off:
                    img = "switchOff";
                    break;
                case SwitchImgIDX.On:
                    img = "switchOn";
                    break;
                case SwitchImgIDX.T568A:
                    img = "switchA";
                    break;
                case SwitchImgIDX.T568B:
                    img = "switchB";
                    break;
                case SwitchImgIDX.UpPlot:
                    img = "switchUpPlot";
                    break;
            }

            // getImage's "Common" branch discards the theme, so e.g. T568B reads
            // "\ResidentFlash2\Sigma\Images\Themes\Common\icons\switchB.png" whether Init chose
            // Black or LightGray.
            return getImage( "Common", img );
        }

        /// <summary>
        /// Maps autotest fiber probe indices to files in the theme's "Fiber\Autotest" subfolder;
        /// each name gives the jumper count, the L or R side and the fiber type, and the _Bi
        /// members carry an extra suffix.
        /// </summary>
        public override Image GetImageAutotestFiberImgList( AutotestFiberImgProbeIDX idx )
        {
            String img = null;

            switch( idx )
            {
                // Several names here match names used by the configuration list, but the category
                // folder differs, so they load different files.
                case AutotestFiberImgProbeIDX.Fiber_1L_MM:
                    img = "1L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MM_Bi:
                    img = "1L-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MMEF:
                    img = "1L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MMEF_Bi:
                    img = "1L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_SM:
                    img = "1L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_SM_Bi:
                    img = "1L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MM:
                    img = "1R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MM_Bi:
                    img = "1R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MMEF:
                    img = "1R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MMEF_Bi:
                    img = "1R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_SM:
                    img = "1R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_SM_Bi:
                    img = "1R-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MM:
                    img = "2L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MM_Bi:
                    img = "2L-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MMEF:
                    img = "2L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MMEF_Bi:
                    img = "2L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_SM:
                    img = "2L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_SM_Bi:
                    img = "2L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MM:
                    img = "2R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MM_Bi:
                    img = "2R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MMEF:
                    img = "2R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MMEF_Bi:
                    img = "2R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_SM:
                    img = "2R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_SM_Bi:
                    img = "2R-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MM:
                    img = "3L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MM_Bi:
                    img = "3L-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MMEF:
                    img = "3L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MMEF_Bi:
                    img = "3L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_SM:
                    img = "3L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_SM_Bi:
                    img = "3L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MM:
                    img = "3R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MM_Bi:
                    img = "3R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MMEF:
                    img = "3R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MMEF_Bi:
                    img = "3R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_SM:
                    img = "3R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_SM_Bi:
                    img = "3R-SM-Bi";
                    break;
            }

            // E.g. Fiber_2L_MM under Black reads
            // "\ResidentFlash2\Sigma\Images\Themes\Black\Fiber\Autotest\2L-MM.png".
            return getImage( "Fiber\\Autotest", img );

        }

        /// <summary>
        /// Takes the same probe index enum as the autotest fiber list and builds names the same
        /// way, but loads from the theme's "Fiber\setref" subfolder, so one index yields the
        /// set-reference version of the image.
        /// </summary>
        public override Image GetImageSetRefFiberImgList( AutotestFiberImgProbeIDX idx )
        {
            // A null name, left by any index without a case, produces a path ending in ".png" and
            // normally the 1x1 fallback from getImage.
            String img = null;

            switch( idx )
            {
                case AutotestFiberImgProbeIDX.Fiber_1L_MM:
                    img = "1L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MM_Bi:
                    img = "1L-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MMEF:
                    img = "1L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_MMEF_Bi:
                    img = "1L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_SM:
                    img = "1L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1L_SM_Bi:
                    img = "1L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MM:
                    img = "1R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MM_Bi:
                    img = "1R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MMEF:
                    img = "1R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_MMEF_Bi:
                    img = "1R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_SM:
                    img = "1R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_1R_SM_Bi:
                    img = "1R-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MM:
                    img = "2L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MM_Bi:
                    img = "2L-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MMEF:
                    img = "2L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_MMEF_Bi:
                    img = "2L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_SM:
                    img = "2L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2L_SM_Bi:
                    img = "2L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MM:
                    img = "2R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MM_Bi:
                    img = "2R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MMEF:
                    img = "2R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_MMEF_Bi:
                    img = "2R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_SM:
                    img = "2R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_2R_SM_Bi:
                    img = "2R-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MM:
                    img = "3L-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MM_Bi:
                    img = "3L-MM-Bi";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MMEF:
                    img = "3L-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_MMEF_Bi:
                    img = "3L-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_SM:
                    img = "3L-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3L_SM_Bi:
                    img = "3L-SM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MM:
                    img = "3R-MM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MM_Bi:
                    img = "3R-MM2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MMEF:
                    img = "3R-MMEF";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_MMEF_Bi:
                    img = "3R-MMEF2";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_SM:
                    img = "3R-SM";
                    break;
                case AutotestFiberImgProbeIDX.Fiber_3R_SM_Bi:
                    img = "3R-SM2";
                    break;
            }

            // E.g. Fiber_1R_SM under LightGray reads
            // "\ResidentFlash2\Sigma\Images\Themes\LightGray\Fiber\setref\1R-SM.png".
            return getImage( "Fiber\\setref", img );

        }
    }
}
