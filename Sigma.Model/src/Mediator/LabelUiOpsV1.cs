/*
 * Applies a requested labeling mode. It reads the current label settings and test settings from
 * the mediator facade, edits them according to the requested type, and saves the label settings.
 * It then prepares the label manager, saves the test settings, and finally pushes settings to the
 * remote side. SetToSimpleLabelIfLbt and SetToNoneLabelIfLbt act only when the unit is local and
 * the current labeling is file-based, and both route through SetLabelingParameter.
 */
using System;

using Sigma.Model.Data;
using Sigma.Model.Labeling;

using Sigma.Model.Site;

namespace Sigma.Model.Mediator
{
    public class LabelUiOpsV1: ILabelUiOps
    {
        private SigmaModelMediatorFacade mAbstractActionController;
        public LabelUiOpsV1(SigmaModelMediatorFacade abstrActionController)
        {
            mAbstractActionController = abstrActionController;
        }

        /// <summary>
        /// Both flags are fetched before either is tested, so FetchData runs even on a remote unit.
        /// The switch resets the simple-label counter to start at 1 with prefix "A".
        /// </summary>
        public void SetToSimpleLabelIfLbt()
        {
            bool isUnitLocal = mAbstractActionController.UnitInfo.IsLocal();
            bool isLabelFileBased = mAbstractActionController.LabelSettingData.FetchData().IsFileBasedLabeling();

            if (isUnitLocal)
            {
                if (isLabelFileBased)
                {
                    //Reset auto-labeling
                    MemoryBasedLabelListDataSettings manualLabelingData = MemoryBasedLabelListDataSettings.GetContainer();
                    manualLabelingData.Min = 1;
                    manualLabelingData.StartingString = "A";

                    LabelUiCommonData labelUiCommonData = LabelUiCommonData.GetContainer();
                    // SetSimpleLabelIfLbt is only a request marker; SetLabelingParameter stores
                    // SimpleLabel in the saved settings instead.
                    labelUiCommonData.LabelType = LabelingTypeE.SetSimpleLabelIfLbt;
                    labelUiCommonData.memBasedData = manualLabelingData;

                    this.SetLabelingParameter(labelUiCommonData);
                }
            }
        }

        public void SetToNoneLabelIfLbt()
        {
            bool isUnitLocal = mAbstractActionController.UnitInfo.IsLocal();
            bool isLabelFileBased = mAbstractActionController.LabelSettingData.FetchData().IsFileBasedLabeling();

            if (isUnitLocal)
            {
                if (isLabelFileBased)
                {
                    LabelUiCommonData labelUiCommonData = LabelUiCommonData.GetContainer();
                    // memBasedData stays null here, which is fine because the None branch never
                    // reads it.
                    labelUiCommonData.LabelType = LabelingTypeE.None;

                    this.SetLabelingParameter(labelUiCommonData);
                }
            }
        }

        /// <summary>
        /// Returns true whenever it returns. Bad input is reported only by throwing, and every
        /// throw happens inside the switch, before step 3. As a result, a rejected request saves
        /// nothing, prepares nothing and pushes nothing.
        /// </summary>
        public bool SetLabelingParameter(
            LabelUiCommonData labelData)
        {
            LabelingTypeE userLabelType = labelData.LabelType;
            //1) Fetch existing settings
            LabelSettingsData tmpLabelSetting = mAbstractActionController.LabelSettingData.FetchData();
            LabelManagerPrepData prepareParam = LabelManagerPrepData.GetEmptyContainer();
            ConsolidatedSettings userTestSettingContainer = mAbstractActionController.ManagedTestSetting.FetchData();

            //2) Prepare new information
            LabelingTypeE newInternalLabelType;
            switch (userLabelType)
            {
                case LabelingTypeE.SetSimpleLabelIfLbt:
                    {
                        newInternalLabelType = LabelingTypeE.SimpleLabel;

                        //enusre we don't save TS file if we just do a switch
                        userTestSettingContainer.TestSettingsCu.IsAutoSaveEnabled = false;

                        tmpLabelSetting.LabelingType = newInternalLabelType;

                        prepareParam.labelType = newInternalLabelType;

                        prepareParam.memListBasedSetting = labelData.memBasedData;

                        prepareParam.behavior = LabelPreparationBehaviorE.PushNewSettingsUsingParameter;
                    }
                break;
                case LabelingTypeE.None:
                    {
                        tmpLabelSetting.LabelingType = userLabelType;

                        prepareParam.labelType = userLabelType;

                        // None asks the label manager to fall back to its default settings rather
                        // than take parameters from the caller.
                        prepareParam.behavior = LabelPreparationBehaviorE.ForceDefaultSettings;

                        //ensure we don't save TS file if we just do a switch
                        userTestSettingContainer.TestSettingsCu.IsAutoSaveEnabled = false;
                    }

                break;
                // Unlike the other branches, a plain SimpleLabel request leaves IsAutoSaveEnabled
                // at whatever value was fetched.
                case LabelingTypeE.SimpleLabel:
                    {
                        tmpLabelSetting.LabelingType = userLabelType;

                        prepareParam.labelType = userLabelType;

                        prepareParam.memListBasedSetting = labelData.memBasedData;

                        prepareParam.behavior = LabelPreparationBehaviorE.PushNewSettingsUsingParameter;
                    }
                break;
                // Both types also record the standard template, in the saved settings and in the
                // preparation parameters alike.
                case LabelingTypeE.TemplateBasedLabel:
                case LabelingTypeE.FreeformBasedLabel:
                    {
                        tmpLabelSetting.LabelingType = userLabelType;

                        tmpLabelSetting.StandardLabelTemplateType = labelData.stdLabelTemplate;

                        prepareParam.labelType = userLabelType;

                        prepareParam.memListBasedSetting = labelData.memBasedData;

                        prepareParam.behavior = LabelPreparationBehaviorE.PushNewSettingsUsingParameter;

                        prepareParam.StandardLabelTemplateType = labelData.stdLabelTemplate;
                    }
                break;
                case LabelingTypeE.ListBasedTesting:
                case LabelingTypeE.ZalronexTasks:
                    {
                        tmpLabelSetting.LabelingType = userLabelType;
                        tmpLabelSetting.LbtFilename = labelData.lbtFileName;
                        tmpLabelSetting.ProjectOrioleId = labelData.projectId;

                        prepareParam.labelType = userLabelType;
                        // The parameters are used only when the label manager has no existing
                        // setting, so an existing list keeps its state.
                        prepareParam.behavior = LabelPreparationBehaviorE.PushParameterSettingIfNoExistingSetting;
                        prepareParam.SiteName = labelData.siteName;

                        prepareParam.LbtFileName = labelData.lbtFileName;
                        // A null or empty site name throws a bare Exception. The earlier edits to
                        // tmpLabelSetting are then discarded, because nothing has been persisted
                        // yet.
                        if (String.IsNullOrEmpty(labelData.siteName))
                        {
                            throw new Exception();
                        }

                        //enable autosave after adapting LTB
                        userTestSettingContainer.TestSettingsCu.IsAutoSaveEnabled = true;
                    }
                break;
                // Any other LabelingTypeE value, including a bare SetSimpleLabelIfLbt-style marker
                // not handled above, throws before anything is saved.
                default:
                    throw new NotImplementedException();
            }

            //3) Save new information
            mAbstractActionController.LabelSettingData.PushDataToMemoryAndFile(tmpLabelSetting);

            //4) Prepare the label manager
            mAbstractActionController.LabelManagerController.SetAndPrepareLabelingType(prepareParam);

            //5) Test Setting CU save
            mAbstractActionController.ManagedTestSetting.PushDataToMemoryAndFile(userTestSettingContainer);

            // Runs last, after both the label settings and the test settings are persisted, so the
            // remote side receives the saved state.
            mAbstractActionController.PushMessageController.PushSettingsToRemote();

            return true;
        }
    }
}
