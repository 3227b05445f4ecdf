/*
 * Loads the copper limit file named by the current test settings and recovers when that load
 * fails. LoadLimitFile reads the settings, builds the path for a custom or standard limit and
 * hands it to the common facade. If the load fails and the flag file is present, it switches the
 * copper profile to the CAT 5e default, saves and pushes those settings, steps the UI back and
 * loads again. If the flag file is absent, it shows the error code. FileInfoAndFiberLimitType only
 * holds two lists.
 */
using System.Collections.Generic;
using System.IO;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;
using Sigma.Model.Profile;
using Sigma.Model.ViewMind;
using Sigma.Model.Utilities;

namespace Sigma.Model.Mediator
{
    public class CopperLimitLoader:ILimitLoader
    {
        /// <summary>
        /// Gives access to the settings, message box, profiles, state machine and the loader used
        /// for the second load; it is set once in the constructor.
        /// </summary>
        SigmaModelMediatorFacade mSigmaModelMediatorFacade;

        public CopperLimitLoader(SigmaModelMediatorFacade a)
        {
            mSigmaModelMediatorFacade = a;
        }

        public SynelorError LoadLimitFile()
        {
            SynelorError rc = SynelorError.SYNELOR_NO_ERROR;
            ConsolidatedSettings tmpTestSettings = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            LimitDbData limitDbData = tmpTestSettings.TestSettingsCu.limitDbData;
            string std = limitDbData.LimitStd;
            string name = limitDbData.LimitName;

            string datafilepath = null;
            // A custom limit's path comes from its name alone, while a standard limit's path comes
            // from both the standard and the name.
            if (limitDbData.IsCustomLimit)
            {
                datafilepath = CopperUtilities.GetFullPathForCustomLimit(name);
            }
            else
            {
                datafilepath = CopperUtilities.GetFullPathForStdLimit(std, name);                        
            }
                       
            rc = mSigmaModelMediatorFacade.DalrovoFacade.Common.LoadLimitFile(datafilepath);
            
            if (rc != SynelorError.SYNELOR_NO_ERROR)
            {                
                // The default-profile recovery runs only when this flag file exists; otherwise the
                // else branch below just shows the error.
                if (System.IO.File.Exists("\\ResidentFlash2\\Sigma\\LIMIT_FLAG.TXT"))
                {
                    mSigmaModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mSigmaModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SYNELOR_CU_LIMITOPS_SHOW_DELETED_FILE_ERROR));
                    // The flag is deleted before the fallback reload, and even when no default profile
                    // was found, so the fallback is tried only once per flag.
                    FileHelper.DeleteUnconditional("\\ResidentFlash2\\Sigma\\LIMIT_FLAG.TXT");
                    ProfileData copper_cat5edefault_ProfileData = mSigmaModelMediatorFacade.ProfileControllerOps.GetProfileDataBasedFromString("CAT 5e", CableType.UTP, SYNELOR_ProbeType.PROBE_NO_PROBE);
                    if (copper_cat5edefault_ProfileData != null)
                    {
                        tmpTestSettings.TestSettingsCu.ProfileName = "CAT 5e";
                        tmpTestSettings.TestSettingsCu.limitDbData = copper_cat5edefault_ProfileData.limitDbData;
                        tmpTestSettings.TestSettingsCu.cableDbData = copper_cat5edefault_ProfileData.cableDbData;
                        tmpTestSettings.TestSettingsCu.connectorDbData = copper_cat5edefault_ProfileData.connectorDbData;
                        // Crossover is worked out from the settings object just updated, so it has
                        // to follow the three data assignments above.
                        tmpTestSettings.TestSettingsCu.Crossover = CopperCrossoverViewMindFactory.DefaultCopperCrossover.GetCrossOverStatus(tmpTestSettings.TestSettingsCu);

                        // The new settings are stored before the second load below, so a load that
                        // fetches the settings, as this method does, finds the CAT 5e limit.
                        mSigmaModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(tmpTestSettings);                        
                        mSigmaModelMediatorFacade.PushMessageController.PushSettingsToRemote();

                        mSigmaModelMediatorFacade.StateMachineController.BackPrevUIState();
                        // The flag file is gone, so if the default limit also fails, this nested
                        // reload only shows the error code.
                        mSigmaModelMediatorFacade.LimitLoader.LoadLimitFile();
                    }
                }
                else
                {
                    // The error enum's name is shown as is, with no localized text on this path.
                    mSigmaModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(rc.ToString());
                }                
            }
            else
            {                
                // A successful load clears any leftover flag, so a later failure only shows the
                // error code.
                if (System.IO.File.Exists("\\ResidentFlash2\\Sigma\\LIMIT_FLAG.TXT"))
                {
                    FileHelper.DeleteUnconditional("\\ResidentFlash2\\Sigma\\LIMIT_FLAG.TXT");
                }
            }

            // Returns the result of the first load; when the second load runs, its outcome does
            // not change this value.
            return rc;
        }
    }


    /// <summary>
    /// Two separate lists that start empty rather than null; nothing here keeps their lengths or
    /// order in step.
    /// </summary>
    public class FileInfoAndFiberLimitType
    {
        public List<FileInfo> lstFileInfo = new List<FileInfo>();
        public List<FiberLimitTypeE> fiberLimitType = new List<FiberLimitTypeE>();                
    }
}
