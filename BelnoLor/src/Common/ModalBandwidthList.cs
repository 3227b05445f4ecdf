/*
 * Offers five fixed modal bandwidth choices and stores the picked one in the fiber test settings.
 * CustomFiberUiDictionary maps between the enum values and their display strings.
 */
using System.Collections.Generic;
using Sigma.Model.Data;

namespace BelnoLor.Common
{
    public class ModalBandwidthList : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                // Entries are added in the order ML_33, ML_50, ML_80, ML_90, ML_100.
                // SetSelectedItem turns the row index straight into the enum, so this order must
                // match the enum's underlying values: picking row 2 stores (ModalBandwidth)2.
                mListString.Add(CustomFiberUiDictionary.getStringFromModalBandWidth(ModalBandwidth.ML_33));
                mListString.Add(CustomFiberUiDictionary.getStringFromModalBandWidth(ModalBandwidth.ML_50));
                mListString.Add(CustomFiberUiDictionary.getStringFromModalBandWidth(ModalBandwidth.ML_80));
                mListString.Add(CustomFiberUiDictionary.getStringFromModalBandWidth(ModalBandwidth.ML_90));
                mListString.Add(CustomFiberUiDictionary.getStringFromModalBandWidth(ModalBandwidth.ML_100));
                return mListString;
            }
        }

        public override string title
        {
            get
            {
                return AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Label_ModalBandwidth);
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            var consolidated = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            consolidated.TestSettingsFx.modal_bandwidth = (ModalBandwidth)selected_index;
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(consolidated);
            protGoBackAndPushMessageToRemote();
        }

        public override string GetItemSelected()
        {
            var consolidated = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Converts the stored enum back through the same mapping that builds the rows, so for
            // any of the five values the returned text equals one of the row strings.
            return CustomFiberUiDictionary.getStringFromModalBandWidth(consolidated.TestSettingsFx.modal_bandwidth);
        }
    }
}
