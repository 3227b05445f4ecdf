/*
 * Lists the sites known to the site manager and copies each ticked site's file into a per-device
 * folder under \Hard Disk\Test Data\. CopyFiles closes the database connection, sets mTargetDir
 * and creates that folder, runs the base class copy, and then reopens the database.
 * protActualFileCopy reads mTargetDir, so the folder must be set before BaseCopyFiles runs.
 */
using System.Collections.Generic;
using System.IO;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Site;
using Sigma.Model.Utilities;

namespace BelnoLor.Common {
    public class SiteCopyStrategy : CheckBoxListStrategy {
        /// <summary>
        /// Destination folder, written in CopyFiles and read by protActualFileCopy; it is null
        /// until CopyFiles has run.
        /// </summary>
        string mTargetDir;
        public override void SetupBeforeShow() {
            mCheckBoxList.SetText(LanguageKey.fmCopyScreenTitleTestData, LanguageKey.fmCopyScreenInfoSiteFile, LanguageKey.fmCopyScreenDesTestData);
            ListSiteDbData SiteList = mAbstractController.ModelMediatorFacade.SiteFacade.SiteManager.GetDataList();
            // The list is refreshed before its names are read, which the network site strategies
            // do not do.
            SiteList.RefreshList();
            List<SiteDbData> actualSiteList = SiteList.SiteList;
            ClearCheckBoxItems();
            if (actualSiteList.Count > 0) {
                List<string> aList = new List<string>();
                foreach (SiteDbData one in actualSiteList) {
                    aList.Add(one.Name);
                }
                //Unspecified file will not exist if Site Management sub-feature is not visible
                if (!File.Exists(@"\ResidentFlash\Test Data\Unspecified.wsd") && aList.Contains("Unspecified")) {
                    // Remove drops only the first entry named "Unspecified".
                    aList.Remove("Unspecified");
                }
                string[] stringList = aList.ToArray();
                prvSetCheckBoxItemOnShow(stringList);
            }
        }
        //file type change based on features
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            // The check-box text is a site name; GetSiteFullName turns it into the source file
            // path, which is copied into mTargetDir.
            return FileHelper.CopyFile(FilenameTransformer.GetSiteFullName(optionCheckBoxText), mTargetDir);
        }

        public override void CopyFiles() {
            // Closed before any site file is copied and reopened with a version check only after
            // BaseCopyFiles returns.
            mAbstractController.ModelMediatorFacade.Db.closeAndDiposeDbConnection();
            DualDeviceInfoManaged InfoManaged = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            // Each device gets its own folder, for example serial 1234 gives \Hard Disk\Test
            // Data\1234\.
            mTargetDir = @"\Hard Disk\Test Data\" + InfoManaged.NearDeviceInfo.SerialNumber + @"\";
            DirectoryHelper.CreateDirectoryIfNotExistOnly(mTargetDir);
            BaseCopyFiles();
            mAbstractController.ModelMediatorFacade.Db.ReOpenDbAndCheckForVersion();
        }
    }
}
