/*
 * Lists the tips the inspection probe offers and applies the picked one in the same way as the
 * profile list. It calls setTip, stores inspection_tip, saves to memory and file, then goes back
 * and pushes the settings to the remote.
 */
using System.Collections.Generic;

namespace BelnoLor.Common
{
    public class InspectionProbeTipList : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                var tipList = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.getTipList();
                mListString.AddRange(tipList);
                return mListString;
            }
        }

        public override string title
        {
            get
            {
                return AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Label_Tip);
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            // The index is read from mListString as filled by Item_List, so it refers to a
            // position in the result of getTipList.
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setTip(mListString[selected_index]);
            var cSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            cSettings.TestSettingsFx.inspection_tip = mListString[selected_index];
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cSettings);
            protGoBackAndPushMessageToRemote();
        }

        public override string GetItemSelected()
        {
            // Returns empty rather than the stored inspection_tip.
            return string.Empty;
        }

    }
}
