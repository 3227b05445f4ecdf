/*
 * Lists the fiber standard limits that sit under the parent standard chosen earlier, and applies
 * the one the user picks to the fiber test settings. Item_List looks up limit names by three keys:
 * that parent, the attached probe's ID and the fiber cable's performance grade. SetSelectedItem
 * reads the picked index from the same mListString and fetches the full limit data with those keys
 * plus the name. Depending on ShowNextFiberStandardPage, a pick is either written into the
 * settings and saved, or kept as a temporary name while the UI moves to a further standard-limit
 * menu. GetItemSelected reads the saved name back.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace BelnoLor.Common
{
    public class FiberLimitList : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                // Only a fiber probe offers limits here; with any other probe the getter shows an
                // error message and returns null instead of a list.
                if (AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
                {
                    // The performance grade comes from the current consolidated settings, so the
                    // names offered depend on the cable configured when the list is built.
                    ConsolidatedSettings cSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

                    string[] limitItemsFromDAL = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetStandardLimitsChildTree(
                                                                                                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.StandardLimitParent,
                                                                                                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID(),
                                                                                                cSettings.TestSettingsFx.fiber_cable.PerformanceGrade );

                    // An empty result only shows a notice; the getter still goes on and returns
                    // mListString with nothing added by this call.
                    if (limitItemsFromDAL.Length == 0)
                    {
                        AbstractListControlTypeBStrategy.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Message_NotAllowed_Standard_Limit));

                    }

                    mListString.AddRange(limitItemsFromDAL);
                    return mListString;
                }

                AbstractListControlTypeBStrategy.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                                            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Message_CableIpEndFaceItem_Not_Valid));
                return null;
            }
        }

        public override string title
        {
            get
            {
                return AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Label_StandardType);
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            // The name is trimmed because it is used as the lookup key for GetLimitData and is
            // then stored as the selected limit name.
            string limitName = StringHelper.SafeTrimmer(mListString[selected_index]);
            SYNELOR_ProbeType probeID = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
            var cSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            FiberLimitData fiberLimit = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetLimitData(
                                                                                                       AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.StandardLimitParent, limitName, probeID,
                                                                                                       cSettings.TestSettingsFx.fiber_cable.PerformanceGrade);

            // When ShowNextFiberStandardPage returns false, the limit is applied at once;
            // otherwise the name is kept in FiberLimitsViewMind, another menu takes over, and the
            // saved settings are left unchanged here.
            if (!FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(limitName, fiberLimit.StandardType))
            {
                cSettings.TestSettingsFx.fiber_limit_data.Name = limitName;
                cSettings.TestSettingsFx.IsLinkValidation = true;
                cSettings.TestSettingsFx.fiber_limit_data.StandardType = fiberLimit.StandardType;
                cSettings.TestSettingsFx.fiber_limit_data.CableType = fiberLimit.CableType;

                // Both wavelength losses are narrowed to float to fit the link validation fields.
                cSettings.TestSettingsFx.link_validation.loss_wavelength1 = (float)fiberLimit.Loss1;
                cSettings.TestSettingsFx.link_validation.loss_wavelength2 = (float)fiberLimit.Loss2;

                // This runs before the save so that whatever it changes, including a replacement
                // of cSettings through ref, is what gets written to memory and file and pushed to
                // the remote.
                FiberLimitOpsFactory.DefaultFiberLimitOps.ChangeConsolidatedTestSettings(ref cSettings);
                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cSettings);
                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Test_Settings_Menu);
                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }
            else
            {
                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.TemporaryFiberLimitStandardNameString = limitName;
                AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Standard_Limit_Menu);
            }

        }

        public override string GetItemSelected()
        {
            var sigmaSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            return sigmaSettings.TestSettingsFx.fiber_limit_data.Name;
        }
    }
}
