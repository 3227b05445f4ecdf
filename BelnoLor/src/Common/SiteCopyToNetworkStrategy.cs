/*
 * Uploads the files of the ticked sites into a network folder. SetupBeforeShow lists the site
 * names and prepares the progress bar. CopyFiles maps each ticked name to a local source path and
 * a network destination path, closes the database, sets the restriction flag to false, and starts
 * the upload on a worker thread. The network layer reports back through SetProgress, which shows
 * file-count progress, and through Done, which reopens the database and sets the flag back to
 * true.
 */
using System.Collections.Generic;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Site;
using Sigma.Model.Utilities;

namespace BelnoLor.Common {
    public class SiteCopyToNetworkStrategy : CheckBoxListStrategy, INetworkObserverUpdate {

        public override void SetupBeforeShow() {
            mCheckBoxList.SetProgressBarVisibility(true);
            // The bar is only prepared here; CopyFiles sets it running once an upload starts.
            mCheckBoxList.SetProgressBarInit();
            mCheckBoxList.SetText(LanguageKey.fmCopyScreenTitleTestData, LanguageKey.fmCopyScreenInfoSiteFile, LanguageKey.fmCopyScreenDesTestData);
            // The site list is read without RefreshList, unlike in SiteCopyStrategy.
            var list = mAbstractController.ModelMediatorFacade.SiteFacade.SiteManager.GetDataList();
            List < SiteDbData>   mSiteList= list.SiteList;
            ClearCheckBoxItems();
            if (mSiteList.Count > 0) {
                List<string> aList = new List<string>();
                foreach (SiteDbData one in mSiteList) {
                    aList.Add(one.Name);
                }
                string[] stringList = aList.ToArray();
                prvSetCheckBoxItemOnShow(stringList);
            }
        }
        //file type change based on features
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            // we cannot use this.
            return false;
        }

        public override void CopyFiles() {
            // Collected before anything starts, so the upload uses the ticks as they were when
            // CopyFiles ran.
            List<string> selectedFilepath = new List<string>();
            foreach (var item in mUiOptionSection.Items)
            {
                var optionCheckBox = item as Renvaren.UIElements.OptionCheckBox;
                if (optionCheckBox.Checked)
                {
                    string optionCheckBoxText = StringHelper.SafeTrimmer(optionCheckBox.Text);
                    selectedFilepath.Add(optionCheckBoxText);

                }
            }
            // With no ticks nothing is uploaded, restrictions are left on, the database stays
            // open and the progress bar does not start.
            if (selectedFilepath.Count > 0) {
                mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(false);
                // The database is closed for the upload; Done reopens it.
                mAbstractController.ModelMediatorFacade.Db.closeAndDiposeDbConnection();
                List<string> srcFiles = new List<string>();
                List<string> destFiles = new List<string>();
                for (int i = 0; i < selectedFilepath.Count; i++) {
                    // The source is the full local site file path from GetSiteFullName. The
                    // destination is the network site folder from GetSiteFullPath joined to the
                    // name with the extension added by AppendDbExtensionToFileName. Index i in
                    // both lists refers to the same site.
                    srcFiles.Add(FilenameTransformer.GetSiteFullName(selectedFilepath[i]));
                    string temp = mAbstractController.ModelMediatorFacade.NetworkViewMind.GetSiteFullPath() + FilenameTransformer.AppendDbExtensionToFileName(selectedFilepath[i]);
                    destFiles.Add(temp);
                }
                DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                    // The lists are complete before the worker starts and are not changed
                    // afterwards.
                    mAbstractController.ModelMediatorFacade.NetworkViewMind.NetworkFileTransfer.UploadFile(this, srcFiles, destFiles);
                }
                ;
                mCheckBoxList.SetProgressBarRunning();
                ThreadPoolHelper.StaticStart(scheduledActionTask);
            }
        }
        /// <summary>
        /// Called by the network layer when the upload ends. It reopens the database even when
        /// success is false, then sets the restriction flag back to true.
        /// </summary>
        public void Done(bool success) {
            mCheckBoxList.Done(success);
            mAbstractController.ModelMediatorFacade.Db.ReOpenDbAndCheckForVersion();
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
        }
        public void SetProgress(int currflCount, int totalflCount, int currbytecount, int totalbytecount) {
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                // Progress counts whole files with integer division: file 1 of 3 gives 1 * 100 / 3
                // = 33, shown as "1/3  (33%)".
                mCheckBoxList.SetProgressBarText(string.Format("{0}/{1}  ({2}%)", currflCount, totalflCount, currflCount * 100 / totalflCount));
            }
            ;
            // SetProgress can arrive from the transfer thread, so the label update goes through
            // ViewMethodAutoInvokeIfNeeded.
            mAbstractController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(scheduledActionTask);
        }
        public void EnumCallBackSetListString(List<string> lsstring) { }  //not used in this class
    }
}
