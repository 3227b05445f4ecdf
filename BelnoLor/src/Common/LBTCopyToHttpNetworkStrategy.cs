/*
 * Lets the user pick .lbt label files from an HTTP network source, downloads them, and then
 * reloads the local label list. SetupBeforeShow requests the file list on a worker thread. The
 * network layer answers through EnumCallBackSetListString, which fills the check boxes on the UI
 * thread. CopyFiles collects the ticked names and starts the download on a worker thread. Done
 * reports the result, sets the touch-lens and event restriction flag back to true, and rescans the
 * label folder.
 */
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Sigma.Model.Utilities;
using System;
using System.Collections.Generic;
namespace BelnoLor.Common {
    public class LBTCopyToHttpNetworkStrategy : CheckBoxListStrategy, INetworkObserverUpdate {
        /// <summary>
        /// Taken by the Done rescan, so two rescans started by this instance never run
        /// ClearAndAddLbtFiles at the same time.
        /// </summary>
        object lock_obj = new object(); //lock obj for LBT file copy

        public override void SetupBeforeShow() {
            // Until the file list has been fetched from the network,
            // show a running progress bar to the user.
            mCheckBoxList.SetProgressBarVisibility(true);
            // Set to false here and back to true once the list arrives in
            // EnumCallBackSetListString, and again in Done.
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(false);         
            mCheckBoxList.SetProgressBarRunning();
            // All three texts show the same fetching string until EnumCallBackSetListString
            // replaces them.
            mCheckBoxList.SetText(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenFetching), mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenFetching), mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenFetching));
            ClearCheckBoxItems();
                      
            // Runs on a thread pool thread so that showing the screen does not wait on the
            // network; this object is passed as the observer that receives the list.
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                mAbstractController.ModelMediatorFacade.NetworkHttpFileTransfer.GetLbtList(this);
            }
            ;
            ThreadPoolHelper.StaticStart(scheduledActionTask);

        }

        /// <summary>
        /// Returns false because labels come through NetworkHttpFileTransfer in CopyFiles, not
        /// through a USB copy.
        /// </summary>
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            // we cannot use this.
            return false;
        }

        public override void CopyFiles() {
            // Built on the calling thread before the worker starts, so the download uses the ticks
            // as they were when CopyFiles ran. An empty selection still starts a download call
            // with an empty list.
            List<string> files = new List<string>();
            foreach( var item in mUiOptionSection.Items ) {
                var optionCheckBox = item as Renvaren.UIElements.OptionCheckBox;
                if( optionCheckBox.Checked ) {
                    // Trimmed so that surrounding whitespace in the check-box text does not become
                    // part of the requested file name.
                    string optionCheckBoxText = StringHelper.SafeTrimmer( optionCheckBox.Text );
                    files.Add( optionCheckBoxText );
                }
            }
            
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                mAbstractController.ModelMediatorFacade.NetworkHttpFileTransfer.DownloadMultiplelbt(this, files);
            }
            ;
            mCheckBoxList.SetProgressBarRunning();
            ThreadPoolHelper.StaticStart(scheduledActionTask);
        }
        /// <summary>
        /// Called by the network layer when the download ends. The label rescan below runs whether
        /// success is true or false.
        /// </summary>
        public void Done(bool success) {
            mCheckBoxList.Done(success);
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
           // reload labels after copying
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(lock_obj, ref lockTaken);
                    // Reads every .lbt file in the local Label List folder and replaces the label
                    // manager's list with it, so the downloaded labels become usable.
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
        /// Called by the network layer with the names found there; it may arrive on a worker
        /// thread, so the UI work goes through ViewMethodAutoInvokeIfNeeded.
        /// </summary>
        public void EnumCallBackSetListString(List<string> lstString) {//from base class
            DelegateVoidReturnVoidParam scheduledActionTask = delegate {
                mCheckBoxList.SetText(LanguageKey.fmCopyScreenInfoSelectLangFile, LanguageKey.fmCopyScreenInfoSelectLbtFile, LanguageKey.fmCopyScreenDesLabels);
                // With a null or empty list the check boxes stay cleared, but the texts still
                // switch from the fetching string to the selection prompt.
                if( lstString != null && lstString.Count != 0 ) {
                    List<string> aList = new List<string>();
                    foreach( string one in lstString ) {
                        // Case-sensitive suffix test: for example ["a.lbt", "b.txt", "c.LBT"]
                        // gives a single check box, a.lbt.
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
            mAbstractController.ModelMediatorFacade.AutotestRestrictions.SetTouchlensAndEventRestrictionFlag(true);
        }
    }
}
