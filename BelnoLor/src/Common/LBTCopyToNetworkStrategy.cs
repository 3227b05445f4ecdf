/*
 * Lets the user pick .lbt label files in a network folder, downloads them into the local Label
 * List folder, and then reloads the label list. SetupBeforeShow asks NetworkFileTransfer for the
 * files in the folder given by GetLbtFullPath. The answer comes back through
 * EnumCallBackSetListString, which fills the check boxes on the UI thread. CopyFiles pairs each
 * ticked name with a local destination and starts the download on a worker thread. Done shows the
 * result, sets the restriction flag back to true, and rescans the label folder.
 */
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Utilities;
using System;
using System.Collections.Generic;
namespace BelnoLor.Common {
    public class LBTCopyToNetworkStrategy : CheckBoxListStrategy, INetworkObserverUpdate {
        /// <summary>
        /// Taken by the Done rescan, so two rescans started by this instance never run
        /// ClearAndAddLbtFiles at the same time.
        /// </summary>
        object lock_obj = new object(); //lock obj for LBT file copy

        public override void SetupBeforeShow() {
            mCheckBoxList.SetProgressBarVisibility(true);
            // The bar is only prepared here; CopyFiles sets it running.
            mCheckBoxList.SetProgressBarInit();
            mCheckBoxList.SetText("Fetching...", "Fetching...", "Fetching...");
            ClearCheckBoxItems();
            // Restrictions are turned off before the file list request starts, and the callback
            // turns them back on.
                mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(false);         
            // Called directly on the current thread instead of through the thread pool; this
            // object is the observer that receives the names.
            mAbstractController.ModelMediatorFacade.NetworkViewMind.NetworkFileTransfer.GetFiles(this, mAbstractController.ModelMediatorFacade.NetworkViewMind.GetLbtFullPath());
        }
        /// <summary>
        /// Returns false because files come through NetworkFileTransfer in CopyFiles, not through a
        /// USB copy.
        /// </summary>
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            // we cannot use this.
            return false;
        }

        public override void CopyFiles() {

            // Collected before anything starts, so the download uses the ticks as they were when
            // CopyFiles ran.
            List<string> selectedFilepath = new List<string>();
            foreach (var item in mUiOptionSection.Items )
            {
                var optionCheckBox = item as Renvaren.UIElements.OptionCheckBox;
                if( optionCheckBox.Checked ) {
                    string optionCheckBoxText = StringHelper.SafeTrimmer( optionCheckBox.Text );
                    selectedFilepath.Add(optionCheckBoxText);
                }
            }
            // With nothing ticked the method does nothing: no flag change, no progress bar, no
            // transfer.
            if (selectedFilepath.Count > 0) {
                mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(false);

                List<string> srcFiles = new List<string>();
                List<string> destFiles = new List<string>();

                // Each source is a bare name relative to the folder passed separately to
                // DownloadFile, and each destination is the same name under the local label
                // folder. For example, a.lbt goes to \ResidentFlash2\SigmaData\Label List\a.lbt.
                // Both lists keep the same index order.
                for (int i = 0; i < selectedFilepath.Count; i++) {
                    srcFiles.Add(selectedFilepath[i]);
                    string temp = @"\ResidentFlash2\SigmaData\Label List\" + selectedFilepath[i];
                    destFiles.Add(temp);
                }
                
                // The lists are complete before the worker starts and are not changed afterwards,
                // so the worker can read them without locking.
                DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                    mAbstractController.ModelMediatorFacade.NetworkViewMind.NetworkFileTransfer.DownloadFile(this, mAbstractController.ModelMediatorFacade.NetworkViewMind.GetLbtFullPath(), srcFiles, destFiles);
                }
                ;
                mCheckBoxList.SetProgressBarRunning();
                ThreadPoolHelper.StaticStart(scheduledActionTask);
            }
        }
        /// <summary>
        /// Called by the network layer when the download ends. The label rescan runs whether
        /// success is true or false.
        /// </summary>
        public void Done(bool success) {
            mCheckBoxList.Done(success);
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(lock_obj, ref lockTaken);
                    // Reads every .lbt file in the local Label List folder and replaces the label
                    // manager's list with it, so the new files become usable labels.
                    List<string> filenameList = FileHelper.GetFileList(@"\ResidentFlash2\SigmaData\Label List\", "*.lbt", false, true);
                    mAbstractController.ModelMediatorFacade.LabelManagerController.FileBasedLabelManager.ClearAndAddLbtFiles(filenameList);
                } finally {
                    if (lockTaken) System.Threading.Monitor.Exit(lock_obj);
                }
            }
            ;
            ThreadPoolHelper.StaticStart(scheduledActionTask);
        }
        public void SetProgress(int currflCount, int totalflCount, int currbytecount, int totalbytecount) {
            //As of now we dont want to show any progress bar for multiple file download.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// May arrive on a worker thread, so the UI work goes through ViewMethodAutoInvokeIfNeeded.
        /// </summary>
        public void EnumCallBackSetListString(List<string> lstString) {//from base class
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                mCheckBoxList.SetText(LanguageKey.fmCopyScreenInfoSelectLangFile, LanguageKey.fmCopyScreenInfoSelectLbtFile, LanguageKey.fmCopyScreenDesLabels);
                // With a null or empty list the check boxes stay cleared, but the texts still
                // switch from "Fetching..." to the selection prompt.
                if( lstString != null && lstString.Count != 0 ) {
                    List<string> aList = new List<string>();
                    foreach( string one in lstString ) {
                        // Case-sensitive suffix test: for example ["a.lbt", "b.txt"] gives a
                        // single check box, a.lbt.
                        if( one.EndsWith( ".lbt" ) ) {
                            aList.Add( one );
                        }
                    }
                    string[] stringList = aList.ToArray();
                    prvSetCheckBoxItemOnShow( stringList );
                }
            }
            ;
            mAbstractController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(scheduledActionTask);
            // Sets back to true the flag that SetupBeforeShow set to false.
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
        }
    }
}
