/*
 * Lists the inspection probe's profiles in the order getProfileList returns them. The picked
 * profile is applied both to the probe, through InspectionProbeOps, and to the saved test
 * settings. The list then closes through protGoBackAndPushMessageToRemote.
 */
using System.Collections.Generic;

namespace BelnoLor.Common
{
    public class InspectionProbeProfileList : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                var sigmaProfiles = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.getProfileList();
                mListString.AddRange(sigmaProfiles);
                return mListString;
            }
        }

        public override string title
        {
            get
            {
                return AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.Label_Profile);
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            // The probe is switched first, then the same string is stored as inspection_profile,
            // so the saved settings match the probe's active profile.
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setProfile(mListString[selected_index]);
            var cSettings = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            cSettings.TestSettingsFx.inspection_profile = mListString[selected_index];
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cSettings);
            protGoBackAndPushMessageToRemote();
        }

        public override string GetItemSelected()
        {
            // Returns empty rather than the stored inspection_profile, so no entry is reported as
            // the current one.
            return string.Empty;
        }

    }
}
