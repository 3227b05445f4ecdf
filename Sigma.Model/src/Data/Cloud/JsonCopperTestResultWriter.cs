/*
 * Builds the cloud JSON for one copper autotest, twisted pair or coax, and returns it serialized.
 * GetStringJsonTestResult first lets the base class fill the shared fields, then fills the wiremap
 * summary, calls getValueLimitMargin once per measurement type, side and worst mode to collect
 * worst-case points, copies the per-test pass flags, and finally reads the project's profile JSON
 * file to attach the test profile, site and location path. Coax is detected from the limit
 * standard name and limits the point lists to insertion loss and return loss.
 */
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using Sigma.Model.ViewMind;

namespace Sigma.Model.Data.Cloud
{
    public class JsonCopperTestResultWriter :ABaseJsonTestResultWriter
    {
        public override string GetStringJsonTestResult(SigmaTestResult s,
                                                       OrioleDbDataElement orioleDbDataElem)
        {
            // The match ignores case, and a coax limit standard changes the wiremap type, the test
            // type and the set of measured parameters.
            bool isCoax = s.autotestInfoCommonManaged.limitDbData.LimitStd.ToUpper() == "COAX";
            JsonTestResultContainer.CopperTestResult jsonCopper = new JsonTestResultContainer.CopperTestResult();
            JsonTestResultContainer.JsonAutotestInfoCommon jsonCommon = jsonCopper;
            populateCommonInfo(jsonCommon, s, orioleDbDataElem);

            #region Populate specific for Copper;
            jsonCommon.overallTestPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.ResultOverAll);
            #region Wiremap
            jsonCopper.wiremap.wireMapType = isCoax ? "Coax" : s.autotestInfoCommonManaged.cableDbData.CableType.ToString();
            jsonCopper.wiremap.delaySkew = (float)s.cuTestResultFullManaged.MeasData.misMeasData.RoundtripDelay.uDelaySkew;
            jsonCopper.wiremap.delaySkewLimit = s.cuTestResultFullManaged.limitLDI.Limit_delay_skew;
            // Each margin is the absolute distance between value and limit, so it is never
            // negative and does not show which side of the limit the value lies on; for example a
            // skew of 20 against a limit of 45 gives 25.
            jsonCopper.wiremap.delaySkewMargin = System.Math.Abs(jsonCopper.wiremap.delaySkew - jsonCopper.wiremap.delaySkewLimit);
            jsonCopper.wiremap.resistance = s.cuTestResultFullManaged.SummaryResults.ResistanceValue_Overall;
            jsonCopper.wiremap.resistanceLimit = s.cuTestResultFullManaged.limitLDI.Limit_loop_resistance;
            jsonCopper.wiremap.resistanceMargin = System.Math.Abs(jsonCopper.wiremap.resistance - jsonCopper.wiremap.resistanceLimit);
            jsonCopper.wiremap.wireMapPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.ResultWireMap);
            jsonCopper.wiremap.length = s.cuTestResultFullManaged.SummaryResults.Length.fOverallLength;
            jsonCopper.wiremap.nvp = s.autotestInfoCommonManaged.cableDbData.NVP;
            jsonCopper.wiremap.lengthMargin = System.Math.Abs(s.cuTestResultFullManaged.limitLDI.Limit_length - jsonCopper.wiremap.length);
            // The propagation delay is the longest of the pairs' delays.
            RoundtripDelayManaged delay = s.cuTestResultFullManaged.MeasData.misMeasData.RoundtripDelay;
            // Example: pair delays of 510, 498, 505 and 520 give 520, and with a delay limit of
            // 555 the margin below is 35.
            jsonCopper.wiremap.propagationDelay = System.Math.Max(System.Math.Max(delay.uPair12, delay.uPair36), System.Math.Max(delay.uPair45, delay.uPair78));
            jsonCopper.wiremap.propDelayMargin = System.Math.Abs(s.cuTestResultFullManaged.limitLDI.Limit_delay - jsonCopper.wiremap.propagationDelay);
            #endregion

            #region IL, RL, ACRF, NEXT, ACRN, PSNEXT, ACRF, PSACRN, PSNEXT, PSACRF
            // Insertion loss gets only the local side, worst margin then worst value, so its list
            // always holds two entries.
            jsonCopper.insertionLoss.Add(getValueLimitMargin(s, true, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstMargin, MarginType.IL));
            jsonCopper.insertionLoss.Add(getValueLimitMargin(s, true, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstValue, MarginType.IL));
            MarginType[] cuMarginType = new MarginType[] { MarginType.RL };
            // Holds references to the result's own lists, so adding to cuMargin[i] fills the
            // serialized object; its order must match cuMarginType index for index.
            System.Collections.Generic.List<System.Collections.Generic.List<JsonTestResultContainer.ValueLimitMargin>> cuMargin = new System.Collections.Generic.List<System.Collections.Generic.List<JsonTestResultContainer.ValueLimitMargin>>();
            cuMargin.Add(jsonCopper.returnLoss);

            // For twisted pair both arrays are replaced with seven entries in the same order; coax
            // keeps only return loss.
            if (!isCoax)
            {
                cuMarginType = new MarginType[] { MarginType.RL, MarginType.ACRF, MarginType.ACRN, MarginType.NEXT, 
                                                  MarginType.PSACRF, MarginType.PSACRN, MarginType.PSNEXT };
                    cuMargin.Clear();
                    cuMargin.Add(jsonCopper.returnLoss);
                    cuMargin.Add(jsonCopper.acrf);
                    cuMargin.Add(jsonCopper.acrn);
                    cuMargin.Add(jsonCopper.next);                                   
                    cuMargin.Add(jsonCopper.psacrf);
                    cuMargin.Add(jsonCopper.psacrn);
                    cuMargin.Add(jsonCopper.psnext);                                               
            }

            // Each measurement type gets four entries in fixed order: local worst margin, local
            // worst value, remote worst margin, remote worst value, giving 28 entries for twisted
            // pair and 4 for coax.
            for (int i = 0; i < cuMarginType.Length; i++)
            {
                cuMargin[i].Add(getValueLimitMargin(s, true, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstMargin, cuMarginType[i]));
                cuMargin[i].Add(getValueLimitMargin(s, true, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstValue, cuMarginType[i]));
                cuMargin[i].Add(getValueLimitMargin(s, false, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstMargin, cuMarginType[i]));
                cuMargin[i].Add(getValueLimitMargin(s, false, Sigma.Model.ViewMind.GraphViewMindWorstParamMode.WorstValue, cuMarginType[i]));
            }
            jsonCopper.insertionLossPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.IL.testResultType);
            jsonCopper.returnLossPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.RL.testResultType);
            jsonCopper.acrfPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.ACRF.testResultType);
            jsonCopper.psacrfPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.PSACRF.testResultType);
            jsonCopper.nextPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.NEXT.testResultType);
            jsonCopper.psnextPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.PSNEXT.testResultType);
            jsonCopper.acrnPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.ACRN.testResultType);
            jsonCopper.psacrnPassed = GlobalDictionaries.IsPassed(s.cuTestResultFullManaged.SummaryResults.PSACRN.testResultType);
            #endregion
            
            #endregion


            #region Testprofile has been read from Specific Orioleesque Json
            jsonCopper.info.projectId = orioleDbDataElem.ProjectId;
            jsonCopper.testType = isCoax ? "Coax" : "TwistedPair";
                          
            jsonCopper.info.projectName = FileHelper.Decodestring(orioleDbDataElem.KeyName);
            // The profile JSON found from the project key name is read from disk and parsed; no
            // exception is caught here, so a read or parse failure reaches the caller.
            string fullpath = OrioleUtility.GetJsonFullPath(orioleDbDataElem.KeyName, true);
            string strWorkflowId = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowIdFromFilename(fullpath).ToString();
            string jsonContent = FileHelper.ReadAllText(fullpath);
            var res = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.ParseJson(jsonContent);
            // The parsed value is tested against both cable set types with as; when it is neither,
            // testProfile stays null and site and locationPath keep the values set by
            // populateCommonInfo and the field initializers.
            var twistedpair = res.Value as JsonTwistedPairCableSet;
            var coax = res.Value as JsonCoaxCableSet;

            if (twistedpair != null)
            {
                jsonCopper.testProfile = twistedpair.info.testProfile;              
                jsonCopper.site = twistedpair.GetSite(); 
                jsonCopper.locationPath = twistedpair.info.locationPath;
            }
            if (coax != null)
            {
                jsonCopper.testProfile = coax.info.testProfile;
                jsonCopper.site = coax.GetSite();
                jsonCopper.locationPath = coax.info.locationPath;
            }
            #endregion

            return JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsonCopper);
        }

        /// <summary>
        /// Configures the graph helper for all pairs and one direction, then asks it for the
        /// worst-margin or worst-value point of the given measurement type and turns that point
        /// into a ValueLimitMargin. The pass flag comes from the summary result for the whole
        /// measurement type, not from the single point, and the limit is looked up at the point's
        /// sweep index.
        /// </summary>
        private JsonTestResultContainer.ValueLimitMargin getValueLimitMargin(SigmaTestResult sigmaTestRes, bool isLocal, GraphViewMindWorstParamMode worstparamMode, MarginType margin)
        {
            Sigma.Model.ViewMind.IGraphViewMind gvm = Sigma.Model.ViewMind.GraphViewMindFactory.GetDefaultGraphViewMind();
            Sigma.Model.ViewMind.PlotDataMarginData recDataWorstParam = null;
            var graphViewMindData = new Sigma.Model.ViewMind.GraphViewMindData()
            {
                 graphSetting = GraphMindSetting.AllPairs,
                 isShowLocal = isLocal,
                 isShowRemote = !isLocal,
                 marginType = margin,
                 graphState = GraphViewMindState.WorstPlot,
                 graphNextState = GraphViewMindState.Config,
                 PairsIncluded = CopperUtilities.GetPairWiseRfCombinations(sigmaTestRes.autotestInfoCommonManaged.cableDbData.PairComb),
            };

            // Reset runs before the direction and pair settings are applied to the helper; the
            // same settings are also passed in graphViewMindData to the query.
            gvm.Reset();
            gvm.SetSetting(GraphMindSetting.AllPairs);
            gvm.SetLocalDisplay(isLocal);
            gvm.SetRemoteDisplay(!isLocal);
            gvm.PostSetLocalAndRemoteBasedFromMarginType();
            gvm.PairsIncluded = graphViewMindData.PairsIncluded;

            ResultType worstResultType = sigmaTestRes.cuTestResultFullManaged.SummaryResults.GetResultTypeFromMarginType(margin);
            float[] limits = sigmaTestRes.cuTestResultFullManaged.UpdatedLimits.GetLimits(margin);

            JsonTestResultContainer.ValueLimitMargin vlm = new JsonTestResultContainer.ValueLimitMargin();
            // Only WorstMargin and WorstValue assign recDataWorstParam; any other mode leaves it
            // null and the frequency line below throws NullReferenceException.
            if (worstparamMode==GraphViewMindWorstParamMode.WorstMargin)
            {
            #region WORST MARGIN
                recDataWorstParam = gvm.GetWorstMarginData(sigmaTestRes, graphViewMindData);
                vlm.name = "Worst Margin";
            }
            #endregion
            else if (worstparamMode==GraphViewMindWorstParamMode.WorstValue)
            {
            #region WORST VALUE
                recDataWorstParam = gvm.GetWorstValueData(sigmaTestRes, graphViewMindData);
                vlm.name = "Worst Value";
            }
            #endregion
        
           
            // Example: a worst point at 250000 kHz is reported as 250 MHz.
            vlm.frequency = recDataWorstParam.freqInKhz / 1000f; //divide by 1000 because kHz to MHz
            // Insertion loss carries an empty location; other types get L->R or R->L from the base
            // class.
            vlm.location = (margin == MarginType.IL)? "":protGetLocalOrRemoteString(isLocal);
            // The state with its Cal bit cleared becomes upper-case text, and the direction,
            // config and pair words and commas are stripped from it before it is stored as the
            // pair.
            string unformatedPair = (recDataWorstParam.graphState & ~Sigma.Model.ViewMind.GraphViewMindState.Cal).ToString().ToUpper();
            vlm.pair = StringHelper.ReplaceString(unformatedPair, new string[] {"REMOTE","LOCAL","CONFIG",",","PAIR"},"");
            vlm.passed = GlobalDictionaries.IsPassed(worstResultType);
            vlm.value = recDataWorstParam.data;
            // idxFreqFromSweepFreq indexes the limit curve at the same sweep point as the worst
            // value, so limit and value refer to one frequency.
            vlm.limit = limits[recDataWorstParam.idxFreqFromSweepFreq];
            vlm.margin = recDataWorstParam.margin;
            return vlm;
        }
    }
}
