/*
 * Uploads the files of the ticked sites over HTTP. SetupBeforeShow lists the site names with the
 * progress bar hidden. CopyFiles starts the bar, sets the restriction flag to false, closes the
 * database, and then collects the ticked names and uploads them on a worker thread. The network
 * layer reports back through SetProgress, which shows byte-based progress, and through Done, which
 * reopens the database and sets the flag back to true.
 */
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Site;
using Sigma.Model.Utilities;
using System;
using System.Collections.Generic;
namespace BelnoLor.Common {
    public class SiteCopyToHttpNetworkStrategy : CheckBoxListStrategy, INetworkObserverUpdate {

        public override void SetupBeforeShow() {
            // Hidden while sites are chosen; CopyFiles sets it running.
            mCheckBoxList.SetProgressBarVisibility(false);
            mCheckBoxList.SetText(LanguageKey.fmCopyScreenTitleTestData, LanguageKey.fmCopyScreenInfoSiteFile, LanguageKey.fmCopyScreenDesTestData);
            List < SiteDbData> mSiteList= mAbstractController.ModelMediatorFacade.SiteFacade.SiteManager.GetDataList().SiteList;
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

        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            // we cannot use this.
            return false;
        }
        public override void CopyFiles() {
            mCheckBoxList.SetProgressBarRunning();
            // No check for an empty selection: the flag change and the database close happen even
            // when nothing is ticked, and Done undoes both.
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(false);
            mAbstractController.ModelMediatorFacade.Db.closeAndDiposeDbConnection();

            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                // The check boxes are read inside the worker delegate, so the ticks are taken when
                // the thread pool thread runs, not when CopyFiles is called.
                List<string> srcFiles = new List<string>();
                foreach (var item in mUiOptionSection.Items) {
                    var optionCheckBox = item as Renvaren.UIElements.OptionCheckBox;
                    if (optionCheckBox.Checked) {
                        string siteFileName = StringHelper.SafeTrimmer(optionCheckBox.Text);
                        srcFiles.Add(siteFileName);
                    }
                }

                // Plain site names are passed, not full file paths.
                mAbstractController.ModelMediatorFacade.NetworkHttpFileTransfer.Uploadmultipewsd(this, srcFiles);
            }
            ;
            ThreadPoolHelper.StaticStart(scheduledActionTask);

        }
        public void Done(bool success) {
            mCheckBoxList.Done(success);
            mAbstractController.ModelMediatorFacade.Db.ReOpenDbAndCheckForVersion();
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
        }
        public void SetProgress(int currflCount, int totalflCount, int currbytecount, int totalbytecount) {
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                // Multiplying by 100.0 keeps the division in floating point; for example 512 of
                // 2048 bytes gives 25, shown for file 1 of 3 as "25% (1/3)".
                double per = currbytecount * 100.0 / totalbytecount;
                per = Math.Round(per);
                mCheckBoxList.SetProgressBarText(string.Format("{2}% ({0}/{1})", currflCount, totalflCount, per));
            }
            ;
            // SetProgress can arrive from the transfer thread, so the label update goes through
            // ViewMethodAutoInvokeIfNeeded.
            mAbstractController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(scheduledActionTask);
        }
        public void EnumCallBackSetListString(List<string> lstString) { }  //not used in this class
    }
}
