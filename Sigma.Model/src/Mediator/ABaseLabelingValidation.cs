/*
 * Decides what the UI should do after an autotest: save the result automatically, ask for a manual
 * save, and show either the summary page or the wiremap page. GetValidationAfterAutotest reads
 * several inputs through the shared static mediator: labeling mode, auto-save setting, whether the
 * run is local and the device state. It records its decisions as flags on an AutoTestUiMindData
 * container. Subclasses supply only the overall result and whether a wiremap exists, so one
 * decision tree serves every test type. SetMediator must be called before any validation runs.
 */
using System;
using Sigma.Model.ViewMind;
using Sigma.Model.Data;
using Sigma.Model.Utilities;

namespace Sigma.Model.Mediator
{
    public abstract class ABaseLabelingValidation
    {
        /// <summary>
        /// Static, so one mediator is shared by every subclass instance; until SetMediator assigns
        /// it, GetValidationAfterAutotest throws a NullReferenceException at its first mediator
        /// access.
        /// </summary>
        protected static SigmaModelMediatorFacade mSigmaModelMediatorFacade;

        public static void SetMediator(SigmaModelMediatorFacade a)
        {
            mSigmaModelMediatorFacade= a;
        }
        
        
        public AutoTestUiMindData GetValidationAfterAutotest(SigmaTestResult s)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("Inside GetValidationAfterAutotest");
            Boolean isLocal = mSigmaModelMediatorFacade.UnitInfo.IsLocal();
            AutoTestUiMindData mind = AutoTestUiMindData.GetContainer();
            ConsolidatedSettings csettings = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            LabelSettingsData lndata = mSigmaModelMediatorFacade.LabelSettingData.FetchData();
            DeviceState dev = mSigmaModelMediatorFacade.DalrovoFacade.Common.DeviceState;
            mind.isFileBased = lndata.IsFileBasedLabeling();
            mind.isNoneLabel = lndata.IsNoneBasedLabeling();
            mind.isMemoryBased = lndata.IsMemoryBasedLabeling();
            mind.isSimpleLabel = lndata.IsSimpleLabel();
            mind.isTemplateBasedLabel = lndata.IsTemplateBasedLabeling();
            mind.overallResult = protGetOverallTestResult(s);
            // Starts as FAIL and is read from the copper summary only when the subclass reports a
            // wiremap; for the other test types it stays FAIL, which in the remote branch sends
            // them down the non-PASS path.
            ResultType CUResultFromWiremap = ResultType.FAIL;
            if (protHasWiremap())
            {
                CUResultFromWiremap = s.cuTestResultFullManaged.SummaryResults.ResultWireMap;
            }
            mind.isAutoSaveEnabled = csettings.TestSettingsCu.IsAutoSaveEnabled;
            if (isLocal)
            {
                #region Run Locally
                // Local file-based labeling saves a passing result automatically; a failing one
                // goes to the wiremap page only when the wiremap itself did not pass, otherwise to
                // the summary.
                if (mind.isFileBased)
                {
                    //PFBR,F
                    if (mind.overallResult == ResultType.PASS)
                    {
                        mind.shouldsave = true;
                    }
                    else
                    {
                        if (protHasWiremap())
                        {
                            if (CUResultFromWiremap == ResultType.PASS)
                            {
                                mind.shouldgoToSummaryResult = true;
                            }
                            else
                            {
                                mind.subMindCopperData.shouldgoToWiremapPage = true;
                            }
                        }
                        else
                        {
                            mind.shouldgoToSummaryResult = true;
                        }
                    }
                }
                else
                {
                    //NA,M,S
                    if (mind.isNoneLabel)
                    {
                        mind.doManualSave = true;
                    }
                    else
                    {
                        // With auto-save on, only a PASS is saved; a non-PASS leaves shouldsave
                        // false and this branch sets no manual save flag for it.
                        if (mind.isAutoSaveEnabled)
                        {
                            //PF,AS
                            if (mind.overallResult == ResultType.PASS)
                            {
                                mind.shouldsave = true;
                            }
                            else
                            {
                                mind.shouldsave = false;
                            }
                        }
                        else
                        {
                            //PF,NA
                            mind.doManualSave = true;
                        }
                    }
                    // Here INFO counts like PASS, unlike the file-based branch; e.g. a copper run
                    // with wiremap INFO and overall FAIL still lands on the summary page.
                    if (protHasWiremap())
                    {
                        if ((CUResultFromWiremap == ResultType.PASS) || (CUResultFromWiremap == ResultType.INFO))
                        {
                            mind.shouldgoToSummaryResult = true;
                        }
                        else
                        {
                            mind.subMindCopperData.shouldgoToWiremapPage = true;
                        }
                    }
                    else
                    {
                        mind.shouldgoToSummaryResult = true;
                    }
                }
                #endregion
            }
            else
            {
                #region Run Remote
                // Remote runs: only a passing file-based result skips the wiremap check. Example:
                // a remote MPO run, not file-based, with FAIL keeps CUResultFromWiremap at FAIL,
                // protHasWiremap is false, so it goes to the summary page.
                if (mind.isFileBased && mind.overallResult == ResultType.PASS)
                {
                    //PFBR/F
                    mind.shouldsave = false;
                    mind.shouldgoToSummaryResult = true;
                }
                else
                {
                    //NA/S/M
                    if (CUResultFromWiremap == ResultType.PASS)
                    {
                        mind.shouldgoToSummaryResult = true;
                    }
                    else
                    {
                        if (protHasWiremap())
                        {
                            mind.subMindCopperData.shouldgoToWiremapPage = true;
                        }
                        else
                        {
                            mind.shouldgoToSummaryResult = true;
                        }
                    }
                }
                // Any remote run that reaches here with shouldsave false asks for a manual save;
                // the remote branch itself never sets shouldsave to true.
                if (!(mind.shouldsave))
                {
                    mind.doManualSave = true;
                }
                #endregion
            }
            // Device state is applied last and only sets a navigation flag without clearing the
            // other, so WiremapFromTools sets the wiremap page even if the summary flag was set
            // above; AtDataMenu and other states change nothing.
            switch (dev)
            {
                case DeviceState.Idle:
                    mind.shouldgoToSummaryResult = true;
                    break;
                case DeviceState.SetRef:
                    mind.shouldgoToSummaryResult = true;
                    break;
                case DeviceState.ToolsLengthAndDelay:
                    mind.shouldgoToSummaryResult = true;
                    break;
                case DeviceState.WiremapFromTools:
                    mind.subMindCopperData.shouldgoToWiremapPage = true;
                    break;
                case DeviceState.AtDataMenu:
                    break;
                default:
                    break;
            }
            return mind;
        }

    
        

        /// <summary>
        /// Supplies the overall result that drives the save decision.
        /// </summary>
        protected abstract ResultType protGetOverallTestResult(SigmaTestResult s);

        /// <summary>
        /// Returning true makes the base read cuTestResultFullManaged, so only types whose result
        /// carries copper summary data may return true.
        /// </summary>
        protected abstract bool protHasWiremap();

        
    }

    
}
