/*
 * Turns a finished autotest result into a short list of worst-margin rows for display, with one
 * subclass per test family. The base class keeps the last built list in a protected field, maps
 * result types to images and holds the UI data and display type that callers set. The copper
 * variant builds eight rows, can sort them by value, and caches the list until it is reset or
 * forced. The fiber and MPO variants build a new two-row list on every call. AutoTestUiMindData
 * and WorstMarginDataAutoTestDisplay are plain data holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Sigma.Model.Utilities;
using Sigma.Model.Data;
using Sigma.Model.Rules;


namespace Sigma.Model.ViewMind
{
    public abstract class ABaseAutotestDisplayResults
    {
        private AutoTestUiMindData mAutoTestUiMindData;
        /// <summary>
        /// Holds the last list built by a subclass; null means nothing has been built yet, which
        /// the copper variant treats as a cache miss.
        /// </summary>
        protected List<WorstMarginDataAutoTestDisplay> mlstWorstMarginDataAutoTestDisplay;
        private AutotestDisplayType mAutotestDisplayType;

        public abstract List<WorstMarginDataAutoTestDisplay> CreateKeyPairListMargins(Sigma.Model.Data.SigmaTestResult s, bool sorted,bool forceCreate,RulesCopperShowDetailsonGuiData rulesCopperShowOnGui);
        
        /// <summary>
        /// Clears the stored list so the next copper build reads the test result again.
        /// </summary>
        public void ResetListMargins()
        {
            mlstWorstMarginDataAutoTestDisplay = null;
        }

        /// <summary>
        /// Returns null until a list has been built, and again after a reset.
        /// </summary>
        public List<WorstMarginDataAutoTestDisplay> GetListMargin()
        {
            return mlstWorstMarginDataAutoTestDisplay;
        }

        public AutoTestUiMindData autoTestUiMindData
        {
            set
            {
                mAutoTestUiMindData = value;
            }
            get
            {
                return mAutoTestUiMindData;
            }
        }
        /// <summary>
        /// Any result type other than the four listed keeps the Fail image.
        /// </summary>
        public AutotestImagesE GetIndexImg(ResultType r)
        {
            AutotestImagesE returnindex = AutotestImagesE.Fail;
            switch (r)
            {
                case ResultType.PASS:
                    returnindex = AutotestImagesE.Pass;
                    break;
                case ResultType.MPAS:
                    returnindex = AutotestImagesE.MarginalPass;
                    break;
                case ResultType.MFAI:
                    returnindex = AutotestImagesE.MarginalFail;
                    break;
                case ResultType.INFO:
                    returnindex = AutotestImagesE.Info;
                    break;
                default:
                    break;
            }

            return returnindex;
        }

        public AutotestDisplayType DisplayType
        {
            set
            {
                mAutotestDisplayType = value;
            }
            get
            {
                return mAutotestDisplayType;
            }
        }
    }

    public class AutoTestUiMindCopperData
    {
        public bool shouldgoToWiremapPage;

    }

    public class AutoTestUiMindData
    {
        public AutoTestUiMindCopperData subMindCopperData;
        public AutotestMenuStrategyE strategy;

        public bool doManualSave;
        public bool isFileBased;
        public bool isMemoryBased;
        public bool isNoneLabel;
        public bool isSimpleLabel;
        public bool isTemplateBasedLabel;
        public Sigma.Model.Data.ResultType overallResult;
        public bool isAutoSaveEnabled;

        public bool shouldsave;
        public bool shouldgoToSummaryResult;
        
        /// <summary>
        /// The container comes back with its copper sub-data already created, so callers can set
        /// those fields without a null check; every other field starts at its default.
        /// </summary>
        public static AutoTestUiMindData GetContainer()
        {
            return new AutoTestUiMindData() { subMindCopperData = new AutoTestUiMindCopperData() };
        }
    }

    public class WorstMarginDataAutoTestDisplay
    {
        public MarginType marginType;
        /// <summary>
        /// Null means no number is shown, as for MPO polarity or for a copper INFO value that fails
        /// the limit check.
        /// </summary>
        public float? value;
        public bool show;
        public AutotestImagesE imageindex;
        public String marginStringEquivalent;        

        
        public WorstMarginDataAutoTestDisplay(MarginType m, float? val,bool show,AutotestImagesE imgIdx,String marginStringEq)
        {
            marginType = m;
            this.value = val;
            this.show = show;
            this.imageindex = imgIdx;
            this.marginStringEquivalent = marginStringEq;            
        }
    }

    public class AutotestDisplayResultsCopperV1 : ABaseAutotestDisplayResults
    {
        /// <summary>
        /// Values must be in the same order as the columns created in CreateKeyPairListMargins:
        /// margin, value, show flag, image, title, result.
        /// </summary>
        private void addRow(DataTable dt,MarginType m, float floatVal, bool rulesCopper,ResultType resultType,String title)
        {
            dt.Rows.Add(new object[] {m,floatVal,rulesCopper, GetIndexImg(resultType), title,resultType});           
        }

        public override List<WorstMarginDataAutoTestDisplay> CreateKeyPairListMargins(Sigma.Model.Data.SigmaTestResult sigmaTestRes, bool sorted,bool forceCreate,RulesCopperShowDetailsonGuiData rulesCopperShowOnGui)
        {
            // The summary is read before the cache check, so sigmaTestRes must carry copper
            // results even when the cached list is returned.
            CopperTestResultsSummaryManaged cmsummary = sigmaTestRes.cuTestResultFullManaged.SummaryResults;
            if (forceCreate)
            {
                this.ResetListMargins();
            }
            // On a cache hit the stored list is returned as is, and the sorted flag and show rules
            // passed this time are ignored.
            if (this.mlstWorstMarginDataAutoTestDisplay != null)
            {
                return mlstWorstMarginDataAutoTestDisplay;
            }

            // The DataTable exists only so Select can sort rows by value; it is disposed once the
            // rows have been copied into display objects.
            DataTable dt = new DataTable();
            dt.Columns.Add("Margin", typeof(MarginType));
            dt.Columns.Add("FData", typeof(float));
            dt.Columns.Add("BoolShow", typeof(bool));
            dt.Columns.Add("IntImgIdx", typeof(AutotestImagesE));
            dt.Columns.Add("MarginString", typeof(string));
            dt.Columns.Add("ResType", typeof(ResultType));

            // The insertion loss row shows the value at its worst margin, while the other seven
            // rows show the worst margin itself.
            float IL_Value = cmsummary.WorstValue_IL.fValueAtWorstMargin;
            this.addRow(dt, MarginType.IL, IL_Value, rulesCopperShowOnGui.IL,cmsummary.IL.testResultType,"Insertion Loss");
            this.addRow(dt, MarginType.RL, cmsummary.RL.fWorstMargin, rulesCopperShowOnGui.RL, cmsummary.RL.testResultType,"Return Loss");
            this.addRow(dt, MarginType.NEXT, cmsummary.NEXT.fWorstMargin, rulesCopperShowOnGui.NEXT, cmsummary.NEXT.testResultType, "NEXT");
            this.addRow(dt, MarginType.PSNEXT, cmsummary.PSNEXT.fWorstMargin, rulesCopperShowOnGui.PSNext, cmsummary.PSNEXT.testResultType, "PS-NEXT");
            this.addRow(dt, MarginType.ACRF, cmsummary.ACRF.fWorstMargin, rulesCopperShowOnGui.ACRF, cmsummary.ACRF.testResultType, "ACRF");            
            this.addRow(dt, MarginType.PSACRF, cmsummary.PSACRF.fWorstMargin, rulesCopperShowOnGui.PSACRF, cmsummary.PSACRF.testResultType, "PS-ACRF");            
            this.addRow(dt, MarginType.ACRN, cmsummary.ACRN.fWorstMargin, rulesCopperShowOnGui.ACRN,cmsummary.ACRN.testResultType, "ACRN");            
            this.addRow(dt, MarginType.PSACRN, cmsummary.PSACRN.fWorstMargin, rulesCopperShowOnGui.PSACRN, cmsummary.PSACRN.testResultType, "PS-ACRN");

            DataRow[] rows=null;            
            // Sorting ascending puts the smallest number first; for example, 3.2, -1.5 and 0.4
            // come out as -1.5, 0.4, 3.2.
            if (sorted)
                rows = dt.Select("", "FData ASC");

            // When not sorted, Select returns the rows in the order they were added: IL, RL, NEXT,
            // PS-NEXT, ACRF, PS-ACRF, ACRN, PS-ACRN.
            if (rows == null)
                rows = dt.Select();

            List<WorstMarginDataAutoTestDisplay> newlist = new List<WorstMarginDataAutoTestDisplay>();
            foreach (DataRow r in rows)
            {
                ResultType resType = (ResultType)r["ResType"];

                float? fValLocal = new float?((float)r["FData"]);
                MarginType m = (MarginType)r["Margin"];

                // For an INFO row, a value that CopperUtilities.IsLimitValueValid rejects becomes
                // null so no number is displayed; the switch lists all eight copper margin types.
                if (resType == ResultType.INFO)
                {
                    switch (m)
                    {
                        case MarginType.IL:
                        case MarginType.RL:                        
                        case MarginType.NEXT:                        
                        case MarginType.PSNEXT:
                        case MarginType.ACRF:
                        case MarginType.PSACRF:
                        case MarginType.ACRN:
                        case MarginType.PSACRN:
                            if (fValLocal.HasValue && !CopperUtilities.IsLimitValueValid(fValLocal.Value))
                            {
                                fValLocal = null;
                            }
                            break;
                    }
                }                

                WorstMarginDataAutoTestDisplay wm = new WorstMarginDataAutoTestDisplay(m,
                    fValLocal,
                    (bool)r["BoolShow"],
                    (AutotestImagesE)r["IntImgIdx"],
                    (string)r["MarginString"]);
                newlist.Add(wm);
            }

            dt.Dispose();
            mlstWorstMarginDataAutoTestDisplay = newlist;

            return mlstWorstMarginDataAutoTestDisplay;

        }

    }

    public class AutotestDisplayResultsFiberV1 : ABaseAutotestDisplayResults
    {
        /// <summary>
        /// Always builds a new two-row list, so the sorted flag, the copper show rules and the
        /// cache are not used here; both rows are always shown.
        /// </summary>
        public override List<WorstMarginDataAutoTestDisplay> CreateKeyPairListMargins(Sigma.Model.Data.SigmaTestResult sigmaTestRes, bool sorted, bool forceCreate,RulesCopperShowDetailsonGuiData rulesCopperShowOnGui)
        {

            if (forceCreate)
            {
                this.ResetListMargins();
            }


            FiberTestResultSummaryManaged fturwSummary = sigmaTestRes.fxTestResultFullManaged.fiber_test_result_summary;

            SYNELOR_ProbeType ProbeType = sigmaTestRes.autotestInfoCommonManaged.dualDeviceInfoManaged.NearDeviceInfo.probeInfo.probeType;
            // The near device's probe type selects the wavelength pair whose strings label the
            // rows; for example, a StrWaveLenLo of 850 becomes "850nm".
            FiberWLCombinationData fc = FiberDictionary.GetFiberCombinationData(ProbeType);            
            String wvln1 = fc.StrWaveLenHi+"nm";
            String wvln2 = fc.StrWaveLenLo+"nm";
            AutotestImagesE wvln1passFail = sigmaTestRes.fxTestResultFullManaged.IsWavelength1ResultPassed() ? AutotestImagesE.Pass : AutotestImagesE.Fail;
            AutotestImagesE wvln2passFail = sigmaTestRes.fxTestResultFullManaged.IsWavelength2ResultPassed() ? AutotestImagesE.Pass : AutotestImagesE.Fail;

            List<WorstMarginDataAutoTestDisplay> newlist = new List<WorstMarginDataAutoTestDisplay>();
            // The FiberWL_Low row carries wavelength 1's margin and pass state with the
            // low-wavelength label; the FiberWL_Hi row carries wavelength 2's with the high label.
            newlist.Add(new WorstMarginDataAutoTestDisplay(Data.MarginType.FiberWL_Low, new float?((float)fturwSummary.wavelength1_WorstMargin), true, wvln1passFail, wvln2));
            newlist.Add(new WorstMarginDataAutoTestDisplay(Data.MarginType.FiberWL_Hi, new float?((float)fturwSummary.wavelength2_WorstMargin), true, wvln2passFail, wvln1));

            mlstWorstMarginDataAutoTestDisplay = newlist;

            return mlstWorstMarginDataAutoTestDisplay;

        }
    }

    public class AutotestDisplayResultsMPOV1 : ABaseAutotestDisplayResults
    {
        public override List<WorstMarginDataAutoTestDisplay> CreateKeyPairListMargins(Sigma.Model.Data.SigmaTestResult sigmaTestRes, bool sorted, bool forceCreate,RulesCopperShowDetailsonGuiData rulesCopperShowOnGui)
        {
            if (forceCreate)
            {
                this.ResetListMargins();
            }

            MPOTestResultManaged mpolocal = sigmaTestRes.mpoTestResultFullManaged;
            List<short> lstLosses = new List<short>(12);

            // Entries of 9999 or more are left out. Each kept entry becomes LossLimit minus loss,
            // cast to short; for example, a limit of 75 and a loss of 80 give -5.
            for (int i = 0; i < mpolocal.loss.Length; i++)
            {
                if (mpolocal.loss[i] < 9999)
                {
                    lstLosses.Add((short)(mpolocal.mpo_test_settings.LossLimit - mpolocal.loss[i]));
                }
            }            

            // After the ascending sort, the first entry is the worst margin, and a negative value
            // marks the loss as Fail. If no entry was kept, the list is empty and indexing it
            // throws.
            lstLosses.Sort();            
            AutotestImagesE ImgIndexLoss=lstLosses[0]<0?AutotestImagesE.Fail:AutotestImagesE.Pass;
            AutotestImagesE ImgIndexPolarity = AutotestImagesE.Pass;


            // Polarity fails as soon as any connection-map result is not PASS; an empty map leaves
            // it at Pass.
            foreach (ResultType rt in mpolocal.connectMapResult)
            {
                if (rt != ResultType.PASS)
                {
                    ImgIndexPolarity = AutotestImagesE.Fail;
                    break;
                }
            }

            List<WorstMarginDataAutoTestDisplay> newlist = new List<WorstMarginDataAutoTestDisplay>();
            newlist.Add(new WorstMarginDataAutoTestDisplay(MarginType.MPO_Loss, new float?((float)lstLosses[0]), true, ImgIndexLoss,"Worst Margin"));
            // Polarity has no numeric value, so its value is null.
            newlist.Add(new WorstMarginDataAutoTestDisplay(MarginType.MPO_Polarity, null, true, ImgIndexPolarity, "Polarity"));
            
            mlstWorstMarginDataAutoTestDisplay = newlist;

            return mlstWorstMarginDataAutoTestDisplay;
        }
    }



}
