/*
 * Loads fiber limit CSV files into Fiberware through DalrovoFacade and records the loaded set in
 * the consolidated test settings. LoadLimitFile erases the limits held by Fiberware. On its first
 * call per instance, it also rebuilds FiberLimitsViewMind from the active entries saved in the
 * settings. It then scans the Ethernet, Fiber Channel and custom limit folders, picked by the near
 * probe's SM/MM type and the cable grade. Each file gets an id from LoadFiberLimit, and files that
 * match a FiberLimitsViewMind entry are flagged editable and take that entry's type and SM flag.
 * The parallel lists built in the loop replace the saved limit set, and a negative id ends the
 * scan.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sigma.Model.Data;
using System.IO;
using Sigma.Model.Utilities;
using Sigma.Model.Localization;
using Talrevio.APIs;

using Sigma.Model.Interfaces;

namespace Sigma.Model.Mediator
{
	public class FiberLimitLoader: ILimitLoader
	{

        SigmaModelMediatorFacade mSigmaModelMediatorFacade;
        /// <summary>
        /// Cleared after the first LoadLimitFile call, so the saved limits are restored into
        /// FiberLimitsViewMind only once per instance.
        /// </summary>
        private bool firstTime = true;
		public FiberLimitLoader(SigmaModelMediatorFacade a)
		{
            mSigmaModelMediatorFacade = a;
        }


        private FileInfoAndFiberLimitType getLstFileInfo(bool isSm, FiberCableGradeType Cablegrade)
        {
            string[] folder = null;
            FiberLimitTypeE[] fiberLimitType = null;
            // Index i of this array labels the files found in folder[i]: 0 is Ethernet, 1 is
            // Channel, 2 is Custom.
            fiberLimitType = new FiberLimitTypeE[3] { FiberLimitTypeE.Ethernet, FiberLimitTypeE.Channel, FiberLimitTypeE.Custom };
            if (isSm)
            {
                // For grade X and an SM probe, the first folder is ...\EthernetStandards\SM\X\.
                // The custom folder is the same for SM and MM and does not depend on grade.
                folder = new string[]
					{
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\EthernetStandards\SM\"+Cablegrade.ToString()+@"\",
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\FiberChannel\SM\"+Cablegrade.ToString()+@"\",
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\CustomLimits\"
					};
            }
            else
            {
                folder = new string[]
					{
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\EthernetStandards\MM\"+Cablegrade.ToString()+@"\",
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\FiberChannel\MM\"+Cablegrade.ToString()+@"\",
						@"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\CustomLimits\"
					};
            }
            DirectoryInfo di;
            List<FileInfo> infoFiles = new List<FileInfo>();
            List<FiberLimitTypeE> filetype = new List<FiberLimitTypeE>();
            for (int i = 0; i < folder.Length; i++)
            {
                string item = folder[i];
                // A folder that does not exist is skipped, so its type simply contributes no
                // files.
                di = DirectoryHelper.GetDirectoryInfo(item);
                if (di.Exists)
                {
                    foreach (FileInfo fi in di.GetFiles("*.csv"))
                    {
                        // Sample.csv is never loaded as a limit. Each file added here gets a type
                        // added in step, so lstFileInfo[k] and fiberLimitType[k] describe the same
                        // file.
                        if (fi.Name != "Sample.csv")
                        {
                            infoFiles.Add(fi);
                            filetype.Add(fiberLimitType[i]);
                        }

                    }
                }
            }
            infoFiles.TrimExcess();
            filetype.TrimExcess();
            FileInfoAndFiberLimitType fAndCt = new FileInfoAndFiberLimitType();
            fAndCt.lstFileInfo = infoFiles;
            fAndCt.fiberLimitType = filetype;
            return fAndCt;
        }

        private void loadlimitFirstTime()
        {
            // load all the limit from the xml into memory
            ConsolidatedSettings cs = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            mSigmaModelMediatorFacade.FiberLimitsViewMind.Clear();
            FiberLimitSaved fls = cs.TestSettingsFx.fiberLimitSaved;
            List<string> limitName = fls.fiber_network_limit;
            List<FiberLimitTypeE> limitType = fls.fiber_network_limit_type;
            List<bool> islmSM = fls.lstIsSMProbe;
            // The saved lists are indexed in parallel with limitName, so lstIsLimitActive,
            // fiber_network_limit_type and lstIsSMProbe must be at least as long as it. Only
            // entries marked active are re-added.
            for (int i = 0; i < limitName.Count; i++)
            {
                if (fls.lstIsLimitActive[i])
                {
                    mSigmaModelMediatorFacade.FiberLimitsViewMind.Add(limitType[i], limitName[i], islmSM[i]);
                }
            }
        }

        public SynelorError LoadLimitFile()
        {
            // All limits are erased from Fiberware first, so the files are loaded onto an empty
            // set each time.
            mSigmaModelMediatorFacade.DalrovoFacade.Fiberware.EraseFiberLimits();
            ConsolidatedSettings cs = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            // On the first call, FiberLimitsViewMind is filled from the settings before
            // loadlimitfiles reads it through GetListLimit. Later calls use whatever the view mind
            // holds by then.
            if (this.firstTime)
            {
                loadlimitFirstTime();
                firstTime = false;
            }
            // at start-up the control loads the limits that stored in the consolidatedsetting
            loadlimitfiles(true, cs.TestSettingsFx.fiber_cable.PerformanceGrade);
            // The bool from loadlimitfiles is not used; this method returns SYNELOR_NO_ERROR in
            // every case.
            return SynelorError.SYNELOR_NO_ERROR;
        }

        private bool checkIfCurrentProbeIsSM()
        {
            DualDeviceInfoManaged dm = mSigmaModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            return FiberDictionary.IsSMProbe(dm.NearDeviceInfo.probeInfo.probeType);
        }

        private bool loadlimitfiles(bool pushToConsolidateSettings, FiberCableGradeType Cablegrade)
        {
            bool IsSMProbe = checkIfCurrentProbeIsSM();

            FileInfoAndFiberLimitType flt = getLstFileInfo(IsSMProbe, Cablegrade);
            List<FileInfo> fi = flt.lstFileInfo;
            FiberLimitSaved fls = mSigmaModelMediatorFacade.FiberLimitsViewMind.GetListLimit();
            List<FiberLimitTypeE> type = fls.fiber_network_limit_type;
            List<string> name = fls.fiber_network_limit;
            List<bool> isSM = fls.lstIsSMProbe;
            int accodelimitidFail = -1;

            bool IsSMProbeTemp;
            List<int> idsDalrovoLimit = new List<int>(100);
            List<string> limitNames = new List<string>(100);
            List<bool> lstIslEditable = new List<bool>(100);
            List<bool> lstIsLimitActive = new List<bool>(100);

            List<FiberLimitTypeE> fiberLimitType = new List<FiberLimitTypeE>(100);

            // The probe type decides the folder rebuilt for each Ethernet or Channel file below,
            // and it is the SM flag a file keeps when it matches no saved entry.
            bool isCurrentProbeSMProbe = checkIfCurrentProbeIsSM();

            for (int i = 0; i < fi.Count; i++)
            {
                string fullfilename = fi[i].FullName;
                FiberLimitTypeE ft = flt.fiberLimitType[i];
                string folder = null;
                IsSMProbeTemp = isCurrentProbeSMProbe;

                // This rebuilds the folder the file came from, in the same form as getLstFileInfo,
                // so folder + name + ".csv" can be compared with the file's full path.
                switch (ft)
                {
                    case FiberLimitTypeE.Ethernet:
                        if (IsSMProbeTemp)
                        {
                            folder = @"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\EthernetStandards\SM\" + Cablegrade.ToString() + @"\";
                        }
                        else
                        {
                            folder = @"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\EthernetStandards\MM\" + Cablegrade.ToString() + @"\";
                        }
                        break;

                    case FiberLimitTypeE.Channel:
                        if (IsSMProbeTemp)
                        {
                            folder = @"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\FiberChannel\SM\" + Cablegrade.ToString() + @"\";
                        }
                        else
                        {
                            folder = @"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\FiberChannel\MM\" + Cablegrade.ToString() + @"\";
                        }                        
                        break;

                    case FiberLimitTypeE.Custom:
                        folder = @"\ResidentFlash2\Sigma\CSVFiles\NetworkLimits\CustomLimits\";

                        break;
                }
                // find out if the user customized the file e.g. makes the custom file editable
                // retrieve info from the file-level item

                bool isEditable = false;
                // A file counts as editable when a FiberLimitsViewMind entry's name, placed in
                // that folder, equals its path ignoring case. For example, saved name "mylimit"
                // matches ...\CustomLimits\MyLimit.csv, and the file then takes that entry's type
                // and SM flag.
                for (int j = 0; j < name.Count; j++)
                {
                    string xmlFileName = folder + name[j] + ".csv";
                    if (StringHelper.IsEqualIgnoreCase(xmlFileName, fullfilename))
                    {
                        ft = type[j];
                        isEditable = true;
                        IsSMProbeTemp = isSM[j];
                        break;
                    }
                }
                // LoadFiberLimit returns the id Fiberware assigns to the limit; a negative value
                // is treated as failure.
                accodelimitidFail = mSigmaModelMediatorFacade.DalrovoFacade.Fiberware.LoadFiberLimit(fullfilename, isEditable);
                // On failure the view mind is cleared and a message box is shown. Files loaded
                // before this one stay in Fiberware, and nothing is written to the settings.
                if (accodelimitidFail < 0)
                {
                    // push the error to box
                    mSigmaModelMediatorFacade.FiberLimitsViewMind.Clear();
                    mSigmaModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mSigmaModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ADD_LIMIT_ID_FAILED_IS_NEGATIVE_NUMBER));
                	return false;
            	}
                string limitname = FileHelper.GetOnlyTheNameOnTheFileName(fullfilename, false, false);

                limitNames.Add(limitname);
                idsDalrovoLimit.Add(accodelimitidFail);

                // The SM flag chosen above is what gets stored in lstIsLimitActive; when the lists
                // are saved, this is what loadlimitFirstTime later reads as the active flag.
                lstIsLimitActive.Add(IsSMProbeTemp);
                fiberLimitType.Add(ft);
                lstIslEditable.Add(isEditable);
            }

            if (pushToConsolidateSettings)
            {

                limitNames.TrimExcess();
                idsDalrovoLimit.TrimExcess();
                fiberLimitType.TrimExcess();
                lstIsLimitActive.TrimExcess();
                lstIslEditable.TrimExcess();
                ConsolidatedSettings cs = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
                // The new FiberLimitSaved replaces the saved limit set and is written to memory
                // and to file.
                cs.TestSettingsFx.fiberLimitSaved = FiberLimitSaved.CreateFiberLimitSaved(limitNames, idsDalrovoLimit, fiberLimitType, lstIsLimitActive, lstIslEditable);
                mSigmaModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cs);

                // Each loop pass adds one entry to every list, so the counts agree; a mismatch
                // throws a plain Exception, after the settings have already been pushed.
                int limitCount = limitNames.Count;
                if (limitCount != idsDalrovoLimit.Count)
                {
                    throw new Exception();
                }
                if (limitCount != fiberLimitType.Count)
                {
                    throw new Exception();
                }
                if (limitCount != lstIsLimitActive.Count)
                {
                    throw new Exception();
                }

            }
            return true;
        }

    }
}
