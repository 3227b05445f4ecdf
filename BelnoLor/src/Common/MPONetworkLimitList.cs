/*
 * Lists the MPO network application limits by name and applies the picked one to the MPO test
 * settings. It sets the name, the loss adjusted for the cable's performance grade, and the channel
 * under test. The choice is then saved, and the list closes through
 * protGoBackAndPushMessageToRemote.
 */
using System.Collections.Generic;
using Sigma.Model.Data;

namespace BelnoLor.Common
{
    public class MPONetworkLimitList : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                string[] limitItemsFromDAL = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.MPOLimitsConnectorCable.GetNetworkLimitNames();
                mListString.AddRange(limitItemsFromDAL);
                return mListString;
            }
        }

        public override string title
        {
            get
            {
                return AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Label_NetworkApplication);
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            var cSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            // The limit is looked up by the displayed name, so the index must refer to the list
            // built by Item_List.
            MPOLimitData mpoProperty = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.MPOLimitsConnectorCable.GetNetworkLimit(mListString[selected_index]);
            cSettings.TestSettingsMPO.loss_limit.Name = mpoProperty.Name;
            // The loss is not copied directly; ChangeLossIfPerformanceGradeIsOM4 receives it
            // together with the MPO cable's performance grade, so the grade can affect the stored
            // value.
            cSettings.TestSettingsMPO.loss_limit.ChangeLossIfPerformanceGradeIsOM4(mpoProperty.Loss, cSettings.TestSettingsMPO.cable.PerformanceGrade);
            cSettings.TestSettingsMPO.loss_limit.channelUnderTest = mpoProperty.channelUnderTest;
            // Saves settings, goes back and pushes them to the remote, as the other lists do.
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cSettings);

            protGoBackAndPushMessageToRemote();
        }

        public override string GetItemSelected()
        {
            return string.Empty;
        }
    }
}
