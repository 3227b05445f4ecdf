/*
 * Provides three list strategies built on ListControlTypeAStrategy: custom fiber cables, stored
 * task configurations and license files. Each one is tied to its own ListControlTypeEnum value.
 * Each strategy uses inherited helpers for the same cycle. FillListViewWithDataHandler rebuilds
 * the option section from its data source, and the checked rows decide what is counted and
 * deleted. After deleting, each strategy refills the list so the view matches what remains.
 * Choosing a row hands its trimmed text to SelectItemFromListViewHandlerPassATrimmedString, which
 * applies or displays that entry. All work goes through the inherited mAbstractGenericController
 * and its ModelMediatorFacade.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.CustomUnits;
using Sigma.Model.Utilities;
using Renvaren.UIElements;
using BelnoLor.Base;
using BelnoLor.Skins;
using Sigma.Controller;
using System;
using Sigma.Model;
using Sigma.Model.Labeling;

namespace BelnoLor.Common
{
    /// <summary>
    /// Lists the names of user-defined fiber cables. Choosing one makes it the cable in the test
    /// settings. Deleting the cable that is in use replaces it with a generic one.
    /// </summary>
    public class CustomFiberCableListHandler : ListControlTypeAStrategy
    {
        public CustomFiberCableListHandler()
            : base(ListControlTypeEnum.CustomFiberCable)
        {
            
        }
        public override void FillListViewWithDataHandler()
        {
            List<string> textList = new List<string>();
            CustomFiberCableDbData data = mAbstractGenericController.ModelMediatorFacade.CustomFiberCableManager.GetDataList();
            // Only the Name of each entry in CustomCables is shown, in the order the manager
            // returns them.
            foreach (FiberCableDbData sp in data.CustomCables)
            {
                textList.Add(sp.Name);

            }
            string[] innerArray = textList.ToArray();
            ClearOptionSectionAndPushStringArray(innerArray, false);
        }

        public override bool SetFileListThenUpdateViewHandler(String data)
        {
            throw new System.Exception("The method or operation is not implemented.");

        }
        /// <summary>
        /// Counts the checked rows rather than a single highlighted row. When nothing is checked it
        /// returns 0.
        /// </summary>
        public override int ReturnSelectedItemCount()
        {

            List<string> textList = getCheckedItemsFromOptionSection();

            return textList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            //Retrieve the fiber cable in the setting
            ConsolidatedSettings settings = mAbstractGenericController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // The cable in the current settings is read before anything is deleted, because its
            // name is needed for the in-use comparison below.
            FiberCableDbData fc = settings.TestSettingsFx.fiber_cable;
            string fcName = fc.Name;


            //Check to see if the delete selection contain the in-use element
            bool bFiberCableInUse = false;
            List<string> textList = getCheckedItemsFromOptionSection();
            // Each checked name is compared exactly against the in-use name. For example, checked
            // rows {"A","B"} with cable "B" in use set the flag. Only checked names are examined,
            // even when deleteAll is set.
            foreach (string s in textList)
            {
                if (s == fcName) bFiberCableInUse = true;
            }

            // With deleteAll, the checked rows are ignored and the manager drops every entry and
            // restores its default list. Otherwise only the checked names are removed and the
            // result is written to file.
            if (deleteAll)
            {
                // Delete all the structures
                mAbstractGenericController.ModelMediatorFacade.CustomFiberCableManager.DeleteAllDataAndResetDefaultList();
            }
            else
            {
                mAbstractGenericController.ModelMediatorFacade.CustomFiberCableManager.DeleteElementsAndPushToFile(textList.ToArray());
            }

            // Refills the view from the manager so the list shows what remains before the settings
            // may change.
            FillListViewWithDataHandler();

            // Update the fiber cable if the fiber cable in the setting has been removed
            if (bFiberCableInUse)
            {
                //Retrieve the info. to auto generate the fiber cable
                DualDeviceInfoManaged ddim = mAbstractGenericController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                // The near device's probe type decides which generic cable replaces the deleted
                // one.
                bool isSM = FiberDictionary.IsSMProbe(ddim.NearDeviceInfo.probeInfo.probeType);

                //Auto generate the fiber cable
                if (isSM)
                {
                    // For a single-mode probe, the fields of the settings' cable object are
                    // overwritten in place with a generic OS1 single-mode cable.
                    fc.Name = "OS1";
                    fc.Manufacturer = "Generic SMF";
                    fc.CableType = FiberCableType.SMF;
                    fc.PerformanceGrade = FiberCableGradeType.OS1;
                    fc.RefractiveIndex = 1.4930f;
                }
                else
                {
                    // Any other probe gets a generic OM1_50 multimode cable. Both branches use
                    // refractive index 1.4930.
                    fc.Name = "OM1_50";
                    fc.Manufacturer = "Generic MMF";
                    fc.CableType = FiberCableType.MMF;
                    fc.PerformanceGrade = FiberCableGradeType.OM1_50;
                    fc.RefractiveIndex = 1.4930f;
                }

                // The rebuilt cable is stored as the FxCable setting first and then sent to the
                // remote side, in the same order used when a cable is chosen.
                mAbstractGenericController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(fc, TestSettingParameterUpdate.FxCable);
                mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }


            // Returns true on every path that does not throw.
            return true;
        }
        public override bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {

            // Looks the entry up by its trimmed name, applies it as the FxCable setting, pushes
            // the settings to the remote side, and then leaves the list by going back one UI
            // state.
            FiberCableDbData data = mAbstractGenericController.ModelMediatorFacade.CustomFiberCableManager.GetElementFromList(datatrimmed);
            mAbstractGenericController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(data, TestSettingParameterUpdate.FxCable);
            mAbstractGenericController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();

            mAbstractGenericController.ModelMediatorFacade.StateMachineController.BackPrevUIStateNumJumps(1);
            return true;
        }
    
        /// <summary>
        /// This strategy reports no preselected item.
        /// </summary>
        protected override string protGetSelectedItem()
        {
            return string.Empty;
        }
    }




    /// <summary>
    /// Lists stored task configurations by their decoded names. Choosing one asks for confirmation
    /// before loading it. Deleting removes the configuration's json file and its lbt clone files.
    /// </summary>
    public class ZalronexTasks : ListControlTypeAStrategy
    {
        public ZalronexTasks()
            : base(ListControlTypeEnum.ZalronexTasks)
        {
            
        }

        public override void FillListViewWithDataHandler()
        {
            string[] innerArray = mAbstractGenericController.ModelMediatorFacade.ComplexCloudController.GetConfigList();
            
            // The names arrive encoded and are decoded in place in the returned array. As a
            // result, the rows and every later checked or chosen name are decoded text.
            for (int i = 0; i < innerArray.Length; i++)
            {
                innerArray[i] = FileHelper.Decodestring(innerArray[i]);
            }

            ClearOptionSectionAndPushStringArray(innerArray, false);
        }

        public override bool SetFileListThenUpdateViewHandler(String data)
        {
            throw new System.Exception("The method or operation is not implemented.");

        }

        public override int ReturnSelectedItemCount()
        {

            List<string> textList = getCheckedItemsFromOptionSection();

            return textList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            MemoryBasedLabelListDataSettings mbd;
            LabelUiCommonData dat;
            bool isNeedToResetLabeling = false;      
            if (deleteAll)
            {
                throw new System.Exception("Not implemented");
                
                
            }

            List<string> textList = getCheckedItemsFromOptionSection();

            if (textList.Count != 0)
            {
                // If it was deleted, then need to reset to use the memory based
                String nameToCheck = string.Empty;
                // When file-based labeling is active, its list name is trimmed and decoded the
                // same way as the rows so it can be compared with the checked names. A match means
                // the labeling source is about to be deleted.
                if (mAbstractGenericController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling())
                {
                    // need to decode
                    nameToCheck = StringHelper.SafeTrimmer(mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.GetName());
                    nameToCheck = FileHelper.Decodestring(nameToCheck);
                    if (textList.Contains( nameToCheck))
                    {
                        isNeedToResetLabeling = true;
                    }
                }
            }

            if (textList.Count != 0)
            {
                
                string fullpath;
                // Each checked name is turned into a json path by OrioleUtility and deleted. The
                // lbt clone files are keyed by the re-encoded name, which reverses the decoding
                // done in FillListViewWithDataHandler.
                foreach(string s in textList)
                {
                    fullpath = OrioleUtility.GetJsonFullPath(s, false);
                    FileHelper.DeleteUnconditional( fullpath);
                    // deleting the lbt clone files
                    mAbstractGenericController.ModelMediatorFacade.LabelManagerController.FileBasedLabelManager.DeleteWorkflowLbtFile(FileHelper.Encodestring(s));                    
                }
            }

            // The list is refilled before labeling is reset, so the view already reflects the
            // deletion.
            FillListViewWithDataHandler();
            if (isNeedToResetLabeling)
            {
                // Set back to memory base
                mbd = MemoryBasedLabelListDataSettings.GetContainer();
                mbd.Max = 9999;
                mbd.Min = 1;
                mbd.StartingString = "A";
                dat = LabelUiCommonData.GetContainer();
                dat.LabelType = LabelingTypeE.SimpleLabel;
                dat.memBasedData = mbd;
                mAbstractGenericController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(dat);

            }
            
            return true;
            
        }

        public override bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            // Asks a Yes/No question using the localized LOAD text. Any answer other than Yes
            // returns false without loading anything.
            DialogResult dr = mAbstractGenericController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LOAD), MessageBoxIcon.None, MessageBoxButtons.YesNo);


            if (dr == DialogResult.Yes)
            {
                // Load the config file from the selection
                bool didItWork = mAbstractGenericController.ModelMediatorFacade.ComplexCloudController.LoadConfig(datatrimmed);
                // A failed load shows the CANT_LOAD_TEST_PLAN message and returns false, and the
                // UI state is left unchanged.
                if (!didItWork)
                {
                    mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CANT_LOAD_TEST_PLAN));
                    return false;
                }
                else
                {
                    // On success the user is told first, and then the UI state is set to
                    // Setup_ZalronexTasks.
                    mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(mAbstractGenericController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LOADED_TEST_PLAN));
                    mAbstractGenericController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_ZalronexTasks, true);
                   
                    return true;
                }
            }
            return false;
        }
         

       
        protected override string protGetSelectedItem()
        {
            return string.Empty;
        }
    }





    /// <summary>
    /// Lists the valid license files in a fixed features directory. Choosing one shows its details,
    /// and deleting removes the checked files from that directory.
    /// </summary>
    public class DeleteLicenses : ListControlTypeAStrategy
    {
        public DeleteLicenses()
            : base(ListControlTypeEnum.DeleteLic)
        {
            
        }

        public override void FillListViewWithDataHandler()
        {
            List<string> textList = new List<string>();
            // The licensing operations supply the file names for the features directory. The
            // one-argument form of the inherited fill helper is used here.
            textList = mAbstractGenericController.ModelMediatorFacade.LicensingOps.GetValidLicfiles("\\ResidentFlash3\\Features\\");
            
            string[] innerArray = textList.ToArray();
            ClearOptionSectionAndPushStringArray(innerArray);
        }

        public override bool SetFileListThenUpdateViewHandler(String data)
        {
            throw new System.Exception("The method or operation is not implemented.");

        }
        public override int ReturnSelectedItemCount()
        {

            List<string> textList = getCheckedItemsFromOptionSection();

            return textList.Count;
        }

        public override bool DeleteOnFileListThenUpdateViewHandler(bool deleteAll)
        {
            if (deleteAll)
            {
                throw new System.Exception("Not implemented");


            }

            List<string> textList = getCheckedItemsFromOptionSection();

            if (textList.Count != 0)
            {
                
                // Each checked row is a bare file name, which is joined to the same directory path
                // to form the file to delete. The list is refilled only when at least one row was
                // checked.
                for (int i = 0; i < textList.Count; i++)
                {
                    FileHelper.DeleteUnconditional("\\ResidentFlash3\\Features\\" + textList[i]);
                }
                FillListViewWithDataHandler();
            }
            return true;

        }
        public override bool SelectItemFromListViewHandlerPassATrimmedString(string datatrimmed)
        {
            /* See the details of the license file being selected  */
            string received = mAbstractGenericController.ModelMediatorFacade.LicensingOps.GetLicFileDetails(datatrimmed, "\\ResidentFlash3\\Features\\");
            // An empty details string shows no message. The method returns true either way.
            if (received != "")
            {
                /* Show the message */
                mAbstractGenericController.SigmaMessageBox.ShowMessageBoxOk(received);
            }
            return true;
        }

        protected override string protGetSelectedItem()
        {
            return string.Empty;
        }

    }
}
