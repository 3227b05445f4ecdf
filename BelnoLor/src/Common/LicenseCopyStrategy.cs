/*
 * When USB storage reports license files, reads the license details from the \Hard Disk\Features\
 * folder and lists the file names marked valid for this device. The ticked names are copied by
 * BaseCopyFiles_Lic, with protActualFileCopy copying each one through the USB storage interface.
 */
using Sigma.Model.Data;
using SigmaModel;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using System.Collections.Generic;
namespace BelnoLor.Common {
    public class LicenseCopyStrategy : CheckBoxListStrategy {

        public override void SetupBeforeShow() {
            mCheckBoxList.SetText(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenInfoNoLicense), mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenInfoLicense), mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.fmCopyScreenDesLicense));
            UsbStorageDataInfo usbInfo = mAbstractController.ModelMediatorFacade.UsbStorage.GetUsbDataStorageInfo(true);
            ClearCheckBoxItems();
            if (usbInfo.LicenseFilesFound) {
                LicenseDetails[] lics = new LicenseDetails[20];
                lics = mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.GetLicdetails("\\Hard Disk\\Features\\");
                List<string> AllfileNames = new List<string>();
                // Scans until the end of the array or the first entry with a null filename. For
                // example, [valid A, invalid B, null, valid D] lists only A.
                for (int i = 0; i < lics.GetLength(0); i++) {
                    if (lics[i].filename == null) break;
                    if (lics[i].validforthisdev) AllfileNames.Add(lics[i].filename);
                }
                string[] stringList = AllfileNames.ToArray();
                prvSetCheckBoxItemOnShow(stringList);
            }
        }
        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText) {
            return iUsb.CopyLicenseFilesToDevice(optionCheckBoxText);
        }

        public override void CopyFiles() {
            // Uses the license-specific base routine, BaseCopyFiles_Lic, and not BaseCopyFiles.
            BaseCopyFiles_Lic();
        }

    }
}
