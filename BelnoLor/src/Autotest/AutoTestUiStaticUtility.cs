/*
 * Static helpers that connect autotest results to the user interface. They configure the graph
 * view from a result's cable pair combination and a margin type before switching UI state. They
 * also map result types to status images from the active skin, let the user pick a locator type
 * from a list box, choose the autotest initiator for fiber units and turn margin types into
 * localized labels. The class has no fields; each method works only from its arguments or returns
 * a fixed value.
 */
using System;
using System.Drawing;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Skins;
using System.Collections.Generic;

namespace BelnoLor.Autotest
{
    public class AutoTestUiStaticUtility
    {
        /// <summary>
        /// Loads the current autotest result, turns its pair combination string into pairwise RF
        /// combinations for the graph view, then applies margin type m and moves the state machine
        /// to nextState.
        /// </summary>
        public static void SetMarginResetDisplayGraphSetNextState(
            AbstractGenericActionController controller,
            Sigma.Model.Data.MarginType m, 
            UIStates nextState)
        {
            // The pair combination comes from the cable database data stored with the result's
            // common autotest info.
            SigmaTestResult t = controller
                .StrategyAutotestDataToGuiManager
                .IStrategyAutotestDataToGui
                .GetSigmaTestResult();

            string rfPairComb = t.autotestInfoCommonManaged.cableDbData.PairComb;

            List<PairwiseRF>pc =  CopperUtilities.GetPairWiseRfCombinations(rfPairComb);
            controller.ModelMediatorFacade.GraphViewMind.PairsIncluded = pc;
          
            // Pairs and margin type are set before Reset and the local/remote step, and the state
            // switch comes only after the graph view is fully configured.
            controller.ModelMediatorFacade.GraphViewMind.SetMarginType(m);
            controller.ModelMediatorFacade.GraphViewMind.Reset();
            controller.ModelMediatorFacade.GraphViewMind.PostSetLocalAndRemoteBasedFromMarginType();
            controller.ModelMediatorFacade.StateMachineController.SetCurrentState(nextState);
        }

        public static Size getWiremapBitmapSize()
        {
            return new Size(170, 85);
        }

        /// <summary>
        /// Maps a result type to the large sphere image from the skin; Fail and any type not listed
        /// fall back to the fail sphere, because imgIdx starts there.
        /// </summary>
        public static Image GetBigImageBasedFromResultsType(ResultType r, AbstractSkinTemplate ThemeManager)
        {
            AutotestImgIDX imgIdx = AutotestImgIDX.Autotest_Status_Sphere_Fail;
            switch(r)
            {
                case ResultType.Pass:
                    imgIdx = AutotestImgIDX.Autotest_Status_Sphere_Pass;
                    break;
                case ResultType.MarginalFail:
                    imgIdx = AutotestImgIDX.Autotest_Status_Sphere_MarginalFail;
                    break;
                case ResultType.MarginalPass:
                    imgIdx = AutotestImgIDX.Autotest_Status_Sphere_MarginalPass;
                    break;
                case ResultType.Info:
                    imgIdx = AutotestImgIDX.Autotest_Status_Sphere_Info;
                    break;
                default:
                    break;               
            }

            return ThemeManager.GetImageFromAutotestImgList(imgIdx);
        }

        /// <summary>
        /// Same mapping as the big variant but with the small status icons; unlisted result types
        /// also give the fail icon.
        /// </summary>
        public static Image GetSmallImageBasedFromResultsType(ResultType r, AbstractSkinTemplate ThemeManager)
        {
            AutotestImgIDX imgIdx = AutotestImgIDX.Autotest_Status_Fail;
            switch (r)
            {
                case ResultType.Pass:
                    imgIdx = AutotestImgIDX.Autotest_Status_Pass;
                    break;
                case ResultType.MarginalFail:
                    imgIdx = AutotestImgIDX.Autotest_Status_MarginalFail;
                    break;
                case ResultType.MarginalPass:
                    imgIdx = AutotestImgIDX.Autotest_Status_MarginalPass;
                    break;
                case ResultType.Info:
                    imgIdx = AutotestImgIDX.Autotest_Status_Info;
                    break;
                default:
                    break;
            }

            return ThemeManager.GetImageFromAutotestImgList(imgIdx);
        }

        /// <summary>
        /// Asks the user which locator view to open. When neither NEXT nor RL locator data is
        /// enabled for result s, only a metallic-only notice is shown and the state is not changed.
        /// </summary>
        public static void AutoTestLocatorProcessing(SigmaTestResult s, AbstractGenericActionController controller)
        {
            CopperLocatorManaged cd = s.cuTestResultFullManaged.CopperLocatorData;

            bool isRlEnabled = LocatorUtility.isRLLocatorEnabled(s);
            bool isNextEnabled = LocatorUtility.isNextLocatorEnabled(s);

            if (isNextEnabled || isRlEnabled)
            {
                //Launch list box for choices and show them
                int RlIdx = -1;
                // -1 stands for an option that was not added to the list.
                int NextIdx = -1;
               
                // Three slots hold at most NEXT, RL and Metallic; enabled entries are packed from
                // index 0. Example: only RL enabled gives {RL, Metallic, empty}, RlIdx 0, NextIdx
                // -1; both enabled give {NEXT, RL, Metallic}, NextIdx 0, RlIdx 1.
                string [] dispString = {string.Empty, string.Empty, string.Empty};
                int dispStringIdx = 0;
                //First lets stablize the index for all the probe types

                if (isNextEnabled)
                {
                    dispString[dispStringIdx] = controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LocatorTypeValueNext);
                    NextIdx = 0 + dispStringIdx;
                    dispStringIdx++;
                }
                if (isRlEnabled)
                {
                    dispString[dispStringIdx] = controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LocatorTypeValueRL);
                    RlIdx = 0 + dispStringIdx;
                    dispStringIdx++;
                }
                // Metallic is added unconditionally and always last, so the list has at least two
                // real choices here.
                dispString[dispStringIdx] = controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LocatorTypeValueMetallic);
                dispStringIdx++;

               
                int? idx = controller.SigmaMessageBox.ShowListBox(string.Empty, string.Empty, dispString);

                // A selection that matches neither recorded index, such as Metallic or a null
                // result, leaves the state Undefined and sets no locator margin type.
                UIStates nextUiState = UIStates.Undefined;
                if(idx == NextIdx && idx != null)
                {
                    controller.ModelMediatorFacade.LocatorViewMind.SetMarginType(MarginType.LocatorNextMarginType);
                    nextUiState = UIStates.Locator_Charting;                   
                }
                else if(idx == RlIdx && idx != null)
                {
                    nextUiState = UIStates.Locator_Charting;
                    controller.ModelMediatorFacade.LocatorViewMind.SetMarginType(MarginType.LocatorRLMarginType);
                }
             
                controller.ModelMediatorFacade.StateMachineController.SetCurrentStateIfNotUndefined(nextUiState);


            }
            else
            {
                controller.SigmaMessageBox.ShowMessageBoxOk(controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LocatorTypeMetallicOnly));
                return;
            }
        }

        /// <summary>
        /// Returns Button for non-fiber units; a unit that booted as Fiber gets FxStart, or
        /// FxEndpoint when its fiber test settings use single-direction testing.
        /// </summary>
        public static AutoTestInitiator TransformAutotestInitiatorIfFiberLocalOnly(AbstractGenericActionController a)
        {
            AutoTestInitiator ret = AutoTestInitiator.Button;
            if(a.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber)
            {
                ret = AutoTestInitiator.FxStart;
                ConsolidatedSettings c = a.ModelMediatorFacade.ManagedTestSetting.FetchData();
                // Only the FX test settings' method is checked; any method other than
                // SingleDirection keeps FxStart.
                if (c.TestSettingsFx.testMethod == TestMethod.SingleDirection)
                {
                    ret = AutoTestInitiator.FxEndpoint;
                }
            }
            return ret;
        }

        public static int GetRoundedRadiusButtonZoomInZoomOut()
        {
            return 5;
        }

        /// <summary>
        /// Throws for margin types without a label: the copper RF margins and the eight listed
        /// margin types have one (the RL and NEXT locator types are RL and NEXT).
        /// </summary>
        public static string GetStringFromMarginType(Sigma.Model.Data.MarginType m, ABaseLanguageManager langMgr)
        {
            switch(m)
            {
                case Sigma.Model.Data.MarginType.LocatorLossMarginType:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DisplayKeyLocatorLossMargin);
                case Sigma.Model.Data.MarginType.NT3LossMarginType:
                    return langMgr.GetString(LanguageKey.LocatorTypeValueNT3Loss);
                case Sigma.Model.Data.MarginType.LossMarginType:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DisplayKeyLossMargin);
                case Sigma.Model.Data.MarginType.LocatorNextMarginType:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DisplayKeyLocatorNextMargin);
                case Sigma.Model.Data.MarginType.LocatorXtkMasterMarginType:
                    return langMgr.GetString(LanguageKey.LocatorAutoMarginLabel);
                case Sigma.Model.Data.MarginType.NT3XtkMarginType:
                    return langMgr.GetString(LanguageKey.LocatorTypeValueNT3Xtk);
                case Sigma.Model.Data.MarginType.XTKMarginType:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DisplayKeyXtkMargin);
                case Sigma.Model.Data.MarginType.LocatorRLMarginType:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DisplayKeyLocatorRLMargin);
                case Sigma.Model.Data.MarginType.IL:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_INSERTION_LOSS);
                case Sigma.Model.Data.MarginType.PSNEXT:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSNEXT_TITLE);
                case Sigma.Model.Data.MarginType.ACRF:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_ACRF_TITLE);
                case Sigma.Model.Data.MarginType.PSACRF:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSACRF_TITLE);
                case Sigma.Model.Data.MarginType.ACRN:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_ACRN_TITLE);
                case Sigma.Model.Data.MarginType.PSACRN:
                    return langMgr.GetString(LanguageKey.AUTOTEST_DETAIL_PSACRN_TITLE);
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// True only when labeling is file-based and the main UI state is the LBT workflow; either
        /// condition alone returns false.
        /// </summary>
        public static bool IsLbtAndAtAutotest(AbstractGenericActionController mAbstractActionController)
        {
            bool islbt = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData().IsFileBasedLabeling();
            MainUIStates m = mAbstractActionController.ModelMediatorFacade.StateMachineController.MainUiStates;
            return islbt && m == MainUIStates.LbtWorkFlowState;
        }
    }
}
