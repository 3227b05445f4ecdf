/*
 * Fills a check-box list with the custom limit files that USB storage reports and copies the
 * ticked ones to the device. SetupBeforeShow rebuilds the list each time the screen is shown.
 * CopyFiles uses the base class copy routine, and protActualFileCopy copies one named file through
 * the USB storage interface.
 */
using Sigma.Model.Data;
using SigmaModel;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using System.Collections.Generic;
namespace BelnoLor.Common {
    public class CustomLimitStrategy : CheckBoxListStrategy {
        
        //title change based on features
        public override void SetupBeforeShow() {
            mCheckBoxList.SetText(LanguageKey.fmCopyScreenTitlePsiCustLimits, LanguageKey.fmCopyScreenInfoSelectPsiSFF, LanguageKey.fmCopyScreenDesPsiCustLimits);
            UsbStorageDataInfo usbInfo = mAbstractController.ModelMediatorFacade.UsbStorage.GetUsbDataStorageInfo(true);
            // Cleared before the check, so when no custom limit files are found the screen shows
            // an empty list instead of the previous one.
            ClearCheckBoxItems();
            if (usbInfo.customLimitsFilesFound) {
                List<string> AllSFfs = FileHelper.GetFileList(usbInfo.customLimitFiles, true, true);
                string[] stringList = AllSFfs.ToArray();
                prvSetCheckBoxItemOnShow(stringList);
            }
        }
        //file type change based on features
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            return iUsb.CopyCustomLimitFilesToDevice(optionCheckBoxText);
        }

        public override void CopyFiles() {
            BaseCopyFiles();
        }

    }

}
