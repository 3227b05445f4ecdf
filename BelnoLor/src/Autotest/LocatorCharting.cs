/*
 * Shows the locator results of a copper autotest as a chart, for whichever margin type (RL or
 * NEXT) the LocatorViewMind reports. SetupBeforeShow fills the pair check boxes and their
 * local/remote result images from the test result, draws one chart series per checked pair and
 * jumps to the first peak. After the view is shown, IViewCommonProcessAfterShow_ProcessAfterShow
 * fits the zoom and fills the start/end position labels. From then on, user events share this
 * state: the chart's cross line, the peak counter held by LocatorViewMind, and the zoom scroll bar
 * value with its zoom utility. Clicks and arrow keys read values at the cross line, the peak
 * button steps through peaks, and the zoom buttons move the hidden scroll bar.
 */
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Base;
using BelnoLor.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Sigma.Model.ViewMind;
using Renvaren.UIElements;
using System.Drawing;

namespace BelnoLor.Autotest
{
    public partial class LocatorCharting : CommonView,
        Sigma.Model.Interfaces.IViewCommonSetupBeforeShow,
        Sigma.Model.Interfaces.IChangeThemeDynamic,
        Sigma.Model.Interfaces.IViewCommonProcessAfterShow
    {
        /// <summary>
        /// Chart loader bound to uiLocatorChart in the constructor; SetGraph hands it each rebuilt
        /// GraphInfo.
        /// </summary>
        private Base.ILocatorGraphUtility iLocatorGraphUtil = null;
        /// <summary>
        /// Turns the zoom scroll bar value into zoom decisions and keeps its own state between
        /// calls; SetFitToWindowZoom resets that state.
        /// </summary>
        private IZoomChartForScrollbarUtility mIZoomChartForScrollbarUtility = new ZoomChartForScrollbarUtility();


        /// <summary>
        /// InitializeComponent must run first, because the theme, event and graph-utility steps all
        /// use the designer-created elements, which are null before it.
        /// </summary>
        public LocatorCharting()
        {
            InitializeComponent();
            initThemes();
            initEvents();
            iLocatorGraphUtil = new UiGraphUtilityLocator(uiLocatorChart);
        }
        /// <summary>
        /// Applies skin styles and images to every element, then registers the Save button with the
        /// shared autotest saving object.
        /// </summary>
        void initThemes()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiBtnPeakDetector);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);

            ThemeManager.applyUICheckBoxTheme(uiCheckBox00);
            ThemeManager.applyUICheckBoxTheme(uiCheckBox01);
            ThemeManager.applyUICheckBoxTheme(uiCheckBox02);
            ThemeManager.applyUICheckBoxTheme(uiCheckBox10);
            ThemeManager.applyUICheckBoxTheme(uiCheckBox11);
            ThemeManager.applyUICheckBoxTheme(uiCheckBox12);

            ThemeManager.applyUIImageTheme(imgL00);
            ThemeManager.applyUIImageTheme(imgL01);
            ThemeManager.applyUIImageTheme(imgL02);
            ThemeManager.applyUIImageTheme(imgL10);
            ThemeManager.applyUIImageTheme(imgL11);
            ThemeManager.applyUIImageTheme(imgL12);
            ThemeManager.applyUIImageTheme(imgR00);
            ThemeManager.applyUIImageTheme(imgR01);
            ThemeManager.applyUIImageTheme(imgR02);
            ThemeManager.applyUIImageTheme(imgR10);
            ThemeManager.applyUIImageTheme(imgR11);
            ThemeManager.applyUIImageTheme(imgR12);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle,true);
            ThemeManager.applyUIImageTheme(uiImagePassOrFail);

            ThemeManager.applyUIPanelTheme(uiPanel1);
            ThemeManager.applyUILabelRegularTheme(uilblStartX);
            ThemeManager.applyUILabelRegularTheme(uilblEndX);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle);
            ThemeManager.applyUILabelRegularTheme(uilblData);
            ThemeManager.applyUILabelRegularTheme(uilblXAxis);
            ThemeManager.applyUIChartTheme(uiLocatorChart);
            ThemeManager.applyUILabelRegularTheme(uiLabelLR0);
            ThemeManager.applyUILabelRegularTheme(uiLabelLR1);
            ThemeManager.applyUILabelRegularTheme(uiLabelPairs0);
            ThemeManager.applyUILabelRegularTheme(uiLabelPairs1);



            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiBtnPeakDetector.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.PeakDetector);


            ThemeManager.applyUIButtonTheme(this.uiBtnZoomOut, 2, true);
            ThemeManager.applyUIButtonTheme(this.uiBtnZoomIn, 2, true);
            this.uiBtnZoomOut.Image = ThemeManager.GetImageFromAutotestImgList(Skins.AutotestImgIDX.Autotest_ZoomOut);
            this.uiBtnZoomIn.Image = ThemeManager.GetImageFromAutotestImgList(Skins.AutotestImgIDX.Autotest_ZoomIn);
            ThemeManager.applyUIButtonRoundedRadius(this.uiBtnZoomOut, AutoTestUiStaticUtility.GetRoundedRadiusButtonZoomInZoomOut());
            ThemeManager.applyUIButtonRoundedRadius(this.uiBtnZoomIn, AutoTestUiStaticUtility.GetRoundedRadiusButtonZoomInZoomOut());
            // The saving container records that saves come from the copper locator view and which
            // button triggers them; uiButtonSave_Click later calls PerformSaveResult on the same
            // AutotestCommonSaving object.
            AutotestSaveDataUi autoSaveUi = AutotestSaveDataUi.GetContainer();
            autoSaveUi.Origin = SaveFromE.CopperLocatorView;
            autoSaveUi.UiButtonSave = this.uiButtonSave;
            mAbstractActionController.AutotestCommonSaving.Subscribe(autoSaveUi);
        }
        /// <summary>
        /// All six pair check boxes share one handler, which rebuilds the whole chart from the
        /// current state of every box.
        /// </summary>
        void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
            this.uiLocatorChart.Click += new Renvaren.UIElements.UIMouseEventHandler(uiLocatorChart_Click);
            this.uiLocatorChart.KeyDown += new System.Windows.Forms.KeyEventHandler(uiLocatorChart_KeyDown);
            this.uiCheckBox00.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiCheckBox01.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiCheckBox02.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiCheckBox10.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiCheckBox11.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiCheckBox12.CheckStateChanged += new System.EventHandler(uiCheckBoxForChartShow_CheckStateChanged);
            this.uiBtnPeakDetector.Click += new Renvaren.UIElements.UIMouseEventHandler(uiBtnPeakDetector_Click);
            this.uiScrollBarXZoom.ScrollPositionChanged += new Renvaren.UIElements.UIScrollPositionChangedEventHandler(uiScrollBarXZoom_ScrollPositionChanged);
            this.uiButtonSave.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonSave_Click);
            this.uiBtnZoomOut.Click += new Renvaren.UIElements.UIMouseEventHandler(uiBtnZoomOut_Click);
            this.uiBtnZoomIn.Click += new Renvaren.UIElements.UIMouseEventHandler(uiBtnZoomIn_Click);
        }
        /// <summary>
        /// Zooming is driven only through the scroll bar value: the zoom buttons just step it by
        /// one, and uiScrollBarXZoom_ScrollPositionChanged applies the zoom. The designer gives
        /// that scroll bar a Maximum of 5 and keeps it hidden.
        /// </summary>
        void uiBtnZoomIn_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            this.uiScrollBarXZoom.Value += 1;
        }
        void uiBtnZoomOut_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            this.uiScrollBarXZoom.Value -= 1;
        }
        void uiButtonSave_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }
        /// <summary>
        /// Keys are ignored while the view is hidden, so the shared cross line and labels are not
        /// changed off screen.
        /// </summary>
        void uiLocatorChart_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.Visible)
                processKeyForGraphCrossLine(this.uiLocatorChart, e.KeyValue);
        }

        /// <summary>
        /// Accepts only the Left (37) and Right (39) arrow key codes; any other key returns before
        /// the cross line moves.
        /// </summary>
        void processKeyForGraphCrossLine(Renvaren.UICharts.UIChart uiChart, int keyVal)
        {
            bool isRight = true;
            if (keyVal == 37) //left pressed,
            {
                isRight = false;
            }
            else if (keyVal == 39) //right pressed
            {
                isRight = true;
            }
            else
            {
                return;
            }
            // Moves the cross line one step, then reads the chart data at its new position with
            // the same logic a chart click uses.
            UiGraphUtility.IncreaseOrDecreaseCrossLineValue(uiChart, isRight);
            peakDetectionAlgo(PeakDetectionUserInput.CrossLine);
        }
        /// <summary>
        /// Runs on the calling thread; the call it makes includes a chart refresh and a 50 ms
        /// pause.
        /// </summary>
        void ThreadedChangeOfStartAndEndingLabel()
        {
            changeStartAndEndingXLabel(uiLocatorChart);
        }
        /// <summary>
        /// Asks the zoom utility what the new scroll value means. When zoomFitToWindow is set, the
        /// chart is reset to fit. When doZoom is set, the X axis zooms in or out by one step. If
        /// both are set, both run in that order, and the start/end labels are refreshed after each.
        /// </summary>
        private void uiScrollBarXZoom_ScrollPositionChanged(object sender, Renvaren.UIElements.UIScrollPositionChangedEvent e)
        {
            Renvaren.UICharts.UIChart chart = uiLocatorChart;
            int iZoomValue = uiScrollBarXZoom.Value;

            ZoomChartScrollbarData data = mIZoomChartForScrollbarUtility.ScrollPositionChanged(iZoomValue);
            if (data.zoomFitToWindow)
            {
                SetFitToWindowZoom();
                ThreadedChangeOfStartAndEndingLabel();
            }
            if (data.doZoom)
            {
                if (data.zoomIn)
                    chart.AxisX.ZoomIn();
                else
                    chart.AxisX.ZoomOut();
                ThreadedChangeOfStartAndEndingLabel();
                return;
            }
        }
        /// <summary>
        /// Each press shows the next peak and advances the shared peak counter.
        /// </summary>
        private void uiBtnPeakDetector_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            peakDetectionAlgo(PeakDetectionUserInput.PressedPeakDetectButton);
        }

        /// <summary>
        /// Every RL/NEXT branch in this view depends on this value; any other margin type makes
        /// those branches throw NotSupportedException.
        /// </summary>
        MarginType getMarginType()
        {
            return mAbstractActionController.ModelMediatorFacade.LocatorViewMind.GetMarginType();
        }
        /// <summary>
        /// Selects what peakDetectionAlgo does: read the data under the cross line, or jump to the
        /// next stored peak.
        /// </summary>
        private enum PeakDetectionUserInput
        {
            CrossLine,
            PressedPeakDetectButton
        };
        /// <summary>
        /// First picks the peak indexes, x positions and peak list that match the margin type, and
        /// returns without changes when there are no peak indexes. Button mode uses the shared
        /// counter to pick a LocatorPeakData entry, shows its value and position, moves the cross
        /// line to its index and advances the counter. Cross-line mode uses the cross line's X as
        /// an array index into the plotted data.
        /// </summary>
        private void peakDetectionAlgo(PeakDetectionUserInput userinput)
        {
            Renvaren.Controls.OutlookControls.SVG.PointF pointFCrossLine = Base.UiGraphUtility.GetCrossLine(uiLocatorChart);
            int currentPeakCtr;
            var copperLocator = this.getCopperLocatorManaged();
            List<LocatorPeakData> myLocatorPeakDataList = null;
            int[] peakIndexes = null;
            float[] locatorPositions = null;
            switch (getMarginType())
            {
                case MarginType.RL:
                    peakIndexes = copperLocator.iRLlocator_Peak;
                    locatorPositions = copperLocator.RLlocatorPosition_pair12;
                    myLocatorPeakDataList = copperLocator.LocatorPeakDataListRL;
                    break;
                case MarginType.NEXT:
                    peakIndexes = copperLocator.iNEXTlocator_Peak;
                    locatorPositions = copperLocator.NEXTlocatorPosition_pair1236;
                    myLocatorPeakDataList = copperLocator.LocatorPeakDataListNEXT;
                    break;
                default:
                    throw new NotSupportedException();
            }

            if (peakIndexes == null)
            {
                return;
            }

            int idx = -1;

            if (userinput == PeakDetectionUserInput.PressedPeakDetectButton)
            {
                // The counter's range is set in SetupBeforeShow through SetPeakCtrMax and
                // ResetPeakCtr; the list entry at this counter supplies the label values and the
                // new cross line index.
                currentPeakCtr = mAbstractActionController.ModelMediatorFacade.LocatorViewMind.GetPeakCtr();
                idx = peakIndexes[currentPeakCtr];
                currentPeakCtr = mAbstractActionController.ModelMediatorFacade.LocatorViewMind.GetPeakCtr();
                setLabelData(myLocatorPeakDataList[currentPeakCtr].PeakData);
                setLabelXAxis(myLocatorPeakDataList[currentPeakCtr].PeakPosition, getCurrentLengthUnit());
                UiGraphUtility.SetCrossLineValue(uiLocatorChart, myLocatorPeakDataList[currentPeakCtr].PeakPositionIdx);
                mAbstractActionController.ModelMediatorFacade.LocatorViewMind.IncreamentPeakCtr();
            }
            // The chart's x values are point indexes (see SetGraph), so truncating the cross line
            // X gives an array index. For example, X = 12.7 gives idx 12, and the labels then show
            // floatDatas[peakIdx][12] and locatorPositions[12].
            if (userinput == PeakDetectionUserInput.CrossLine)
            {
                idx = (int)pointFCrossLine.X;
                var floatDatas = mAbstractActionController.ModelMediatorFacade.LocatorViewMind.GetArrayFloatListLocatorData(copperLocator, getMarginType());
                // LocatorViewMind chooses which plotted series to read at this index; -1 means
                // none, and the method returns without touching any label.
                int peakIdx = findPeakIndex(floatDatas, idx);

                if (peakIdx == -1)
                {
                    return;
                }

                var floatData = floatDatas[peakIdx];
                float data = floatData[idx];
                setLabelData(data);
                setLabelXAxis(locatorPositions[idx], getCurrentLengthUnit());

            }
            // Reached after both modes, but not after the early returns above.
            ThreadedChangeOfStartAndEndingLabel();
        }

        /// <summary>
        /// Delegates the choice of series at a given index to LocatorViewMind.
        /// </summary>
        private int findPeakIndex(List<float[]> floatData, int idx)
        {
            return mAbstractActionController.ModelMediatorFacade.LocatorViewMind.FindPeakIndex(floatData, idx);
        }

        void uiCheckBoxForChartShow_CheckStateChanged(object sender, System.EventArgs e)
        {
            this.checkStateChanged();
        }


        /// <summary>
        /// Holds one flag per pair check box. The first digit is the column (left 0, right 1) and
        /// the second is the row (0 to 2), matching the designer layout of uiCheckBoxXY.
        /// </summary>
        class CheckBoxStatus
        {
            public bool checked00;
            public bool checked01;
            public bool checked02;
            public bool checked10;
            public bool checked11;
            public bool checked12;
            /// <summary>
            /// Sets all six flags to the same value.
            /// </summary>
            static public CheckBoxStatus GetEmptyContainer(bool defaultvalue)
            {
                CheckBoxStatus result = new CheckBoxStatus();
                result.checked00 = defaultvalue;
                result.checked01 = defaultvalue;
                result.checked02 = defaultvalue;
                result.checked10 = defaultvalue;
                result.checked11 = defaultvalue;
                result.checked12 = defaultvalue;
                return result;
            }
            /// <summary>
            /// Leaves all six flags at the bool default, false.
            /// </summary>
            static public CheckBoxStatus GetEmptyContainer()
            {
                return new CheckBoxStatus();
            }
        }

        /// <summary>
        /// Reads all six boxes, including the row-2 boxes hidden in RL mode; SetGraph ignores
        /// checked02 and checked12 for RL.
        /// </summary>
        void checkStateChanged()
        {
            CheckBoxStatus chkboxstatus = CheckBoxStatus.GetEmptyContainer();
            chkboxstatus.checked00 = this.uiCheckBox00.Checked;
            chkboxstatus.checked01 = this.uiCheckBox01.Checked;
            chkboxstatus.checked02 = this.uiCheckBox02.Checked;
            chkboxstatus.checked10 = this.uiCheckBox10.Checked;
            chkboxstatus.checked11 = this.uiCheckBox11.Checked;
            chkboxstatus.checked12 = this.uiCheckBox12.Checked;

            this.SetGraph(chkboxstatus);

        }

        /// <summary>
        /// Puts the scroll bar back at 0, switches every axis to zoom-to-fit and auto range,
        /// redraws, and resets the zoom utility, so the next zoom step starts from the fitted view.
        /// </summary>
        void SetFitToWindowZoom()
        {
            Renvaren.UICharts.UIChart chart = this.uiLocatorChart;
            this.uiScrollBarXZoom.Value = 0;
            chart.AxisX.ZoomToFit = true;
            chart.AxisY.ZoomToFit = true;
            chart.AxisSecondaryY.ZoomToFit = true;
            chart.ArgumentRangeMode = Renvaren.UICharts.RangeMode.Auto;
            chart.AxisX.RangeMode = Renvaren.UICharts.RangeMode.Auto;
            chart.Refresh();
            mIZoomChartForScrollbarUtility.ResetScrollBarValue();
        }

        /// <summary>
        /// Reads data wherever the cross line is after the click, the same way the arrow keys do.
        /// </summary>
        void uiLocatorChart_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            this.peakDetectionAlgo(PeakDetectionUserInput.CrossLine);
        }

        void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        SigmaTestResult getSigmaTestResult()
        {
            return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        /// <summary>
        /// Every data read in this view goes through the current SigmaTestResult, so the arrays
        /// always match the latest result.
        /// </summary>
        CopperLocatorManaged getCopperLocatorManaged()
        {
            return this.getSigmaTestResult().cuTestResultFullManaged.CopperLocatorData;
        }

        /// <summary>
        /// Small result icons are used for the per-pair local/remote images;
        /// setImageBasedOnResultType uses the big ones.
        /// </summary>
        Image getImage(ResultType t)
        {
            return AutoTestUiStaticUtility.GetSmallImageBasedFromResultsType(t, ThemeManager);
        }

        /// <summary>
        /// Labels the pair boxes and sets their local/remote icons from fWorstMarginPerPlot. The
        /// plot index order here must match the series order in SetGraph, so that a box, its icons
        /// and its curve all refer to the same pair or pair combination. A box is enabled only when
        /// its pairs are in the cable's pair combination; for NEXT, both pairs must be present.
        /// </summary>
        void SetUiBasedFromLocatorData(SigmaTestResult testResult, MarginType marginType)
        {
            WorstMarginPerPlotManaged local, remote;
            ILocatorViewMind locatorViewMind = mAbstractActionController.ModelMediatorFacade.LocatorViewMind;
            List<PairwiseRF> pairs = CopperUtilities.GetPairWiseRfCombinations(testResult.autotestInfoCommonManaged.cableDbData.PairComb);
            int plotIdx;
            switch (marginType)
            {
                // RL has four single-pair plots, so the third row is hidden and plots 0 to 3 go to
                // Loc00, Loc01, Loc10 and Loc11, in that column-first order.
                case MarginType.RL:
                    setVisibility(LocatorElementXY.Loc02, false);
                    setVisibility(LocatorElementXY.Loc12, false);
                    local = testResult.cuTestResultFullManaged.SummaryResults.RL.Local;
                    remote = testResult.cuTestResultFullManaged.SummaryResults.RL.Remote;
                    uiCheckBox00.Text = "(1,2)";
                    uiCheckBox01.Text = "(3,6)";
                    uiCheckBox10.Text = "(4,5)";
                    uiCheckBox11.Text = "(7,8)";
                    plotIdx = 0;
                    setValues(LocatorElementXY.Loc00, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair12));
                    plotIdx = 1;
                    setValues(LocatorElementXY.Loc01, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair36));
                    plotIdx = 2;
                    setValues(LocatorElementXY.Loc10, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair45));
                    plotIdx = 3;
                    setValues(LocatorElementXY.Loc11, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair78));
                    return;
                // NEXT uses all six slots for the six pair combinations. It does not make hidden
                // elements visible again, so callers must restore visibility first, as
                // SetupBeforeShow does. For example, a cable with only pairs 1,2 and 3,6 leaves
                // only Loc00 enabled.
                case MarginType.NEXT:
                    local = testResult.cuTestResultFullManaged.SummaryResults.NEXT.Local;
                    remote = testResult.cuTestResultFullManaged.SummaryResults.NEXT.Remote;
                    uiCheckBox00.Text = "(1,2)/(3,6)";
                    uiCheckBox01.Text = "(4,5)/(1,2)";
                    uiCheckBox02.Text = "(1,2)/(7,8)";
                    uiCheckBox10.Text = "(4,5)/(3,6)";
                    uiCheckBox11.Text = "(3,6)/(7,8)";
                    uiCheckBox12.Text = "(4,5)/(7,8)";
                    plotIdx = 0;
                    setValues(LocatorElementXY.Loc00, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair12) && pairs.Contains(PairwiseRF.Pair36));
                    plotIdx = 1;
                    setValues(LocatorElementXY.Loc01, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair12) && pairs.Contains(PairwiseRF.Pair45));
                    plotIdx = 2;
                    setValues(LocatorElementXY.Loc02, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair12) && pairs.Contains(PairwiseRF.Pair78));
                    plotIdx = 3;
                    setValues(LocatorElementXY.Loc10, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair36) && pairs.Contains(PairwiseRF.Pair45));
                    plotIdx = 4;
                    setValues(LocatorElementXY.Loc11, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair36) && pairs.Contains(PairwiseRF.Pair78));
                    plotIdx = 5;
                    setValues(LocatorElementXY.Loc12, true, locatorViewMind.GetResultType(local.fWorstMarginPerPlot[plotIdx]), locatorViewMind.GetResultType(remote.fWorstMarginPerPlot[plotIdx]), pairs.Contains(PairwiseRF.Pair45) && pairs.Contains(PairwiseRF.Pair78));
                    return;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Names the grid slot of each check box and icon pair. Undefined has no slot, so
        /// GetCheckBoxAndImages returns null members for it and setVisibility or setValues would
        /// then throw NullReferenceException.
        /// </summary>
        enum LocatorElementXY
        {
            Loc00, Loc01, Loc02, Loc10, Loc11, Loc12,
            Undefined
        };
        /// <summary>
        /// Groups the check box of one grid slot with its local and remote result images.
        /// </summary>
        class CheckBoxAndImages
        {
            public Renvaren.UIElements.UICheckBox chkbox;
            public UIImage uiImageLocal;
            public UIImage uiImageRemote;
        }
        /// <summary>
        /// Maps a grid slot to its check box and its L/R images by the naming pattern XY.
        /// </summary>
        CheckBoxAndImages GetCheckBoxAndImages(LocatorElementXY xy)
        {
            CheckBoxAndImages result = new CheckBoxAndImages();
            UICheckBox chkbox = null;
            UIImage uiimageLocal = null;
            UIImage uiimageRemote = null;
            switch (xy)
            {
                case LocatorElementXY.Loc00:
                    chkbox = uiCheckBox00;
                    uiimageLocal = imgL00;
                    uiimageRemote = imgR00;
                    break;
                case LocatorElementXY.Loc01:
                    chkbox = uiCheckBox01;
                    uiimageLocal = imgL01;
                    uiimageRemote = imgR01;
                    break;
                case LocatorElementXY.Loc02:
                    chkbox = uiCheckBox02;
                    uiimageLocal = imgL02;
                    uiimageRemote = imgR02;
                    break;
                case LocatorElementXY.Loc10:
                    chkbox = uiCheckBox10;
                    uiimageLocal = imgL10;
                    uiimageRemote = imgR10;
                    break;
                case LocatorElementXY.Loc11:
                    chkbox = uiCheckBox11;
                    uiimageLocal = imgL11;
                    uiimageRemote = imgR11;
                    break;
                case LocatorElementXY.Loc12:
                    chkbox = uiCheckBox12;
                    uiimageLocal = imgL12;
                    uiimageRemote = imgR12;
                    break;
            }
            result.chkbox = chkbox;
            result.uiImageLocal = uiimageLocal;
            result.uiImageRemote = uiimageRemote;
            return result;
        }
        /// <summary>
        /// Shows or hides the box and both icons of a slot together.
        /// </summary>
        void setVisibility(LocatorElementXY xy, bool visibility)
        {
            var container = GetCheckBoxAndImages(xy);
            container.chkbox.Visible = visibility;
            container.uiImageLocal.Visible = visibility;
            container.uiImageRemote.Visible = visibility;
        }
        /// <summary>
        /// When the pairs of a slot are available, sets the box's check, icons and enabled state
        /// from the arguments. Otherwise it unchecks and disables the box and clears both icons, so
        /// SetGraph never plots a pair the cable does not have.
        /// </summary>
        void setValues(LocatorElementXY xy, bool checkBoxVal, ResultType resTypeLocal, ResultType resTypeRemote, bool enabled)
        {
            if (enabled)
            {
                var container = this.GetCheckBoxAndImages(xy);
                container.chkbox.Check = checkBoxVal;
                container.uiImageLocal.Image = getImage(resTypeLocal);
                container.uiImageRemote.Image = getImage(resTypeRemote);
                container.chkbox.Enabled = true;
                return;
            }

            var container2 = this.GetCheckBoxAndImages(xy);
            container2.chkbox.Check = false;
            container2.uiImageLocal.Image = null;
            container2.uiImageRemote.Image = null;
            container2.chkbox.Enabled = false;


        }
        /// <summary>
        /// Rebuilds the chart from scratch, adding one series for each checked box in a fixed
        /// order. The color index is tied to the slot, not to the number of series, so a pair keeps
        /// its color when others are unchecked. For example, RL with only boxes 01 and 11 checked
        /// gives two series: pair36 in color[1] and pair78 in color[3], with numPlots 2. The theme
        /// color array needs at least four entries for RL and six for NEXT.
        /// </summary>
        void SetGraph(CheckBoxStatus chkboxstatus)
        {
            GraphInfo graphInfo = GraphInfo.GetEmptyContainer();
            MarginType mt = this.getMarginType();
            graphInfo.plotDirection = PlotDirection.LR;
            graphInfo.bDrawMargin = false;
            graphInfo.uiChart = uiLocatorChart;
            CopperLocatorManaged copperLocator = getCopperLocatorManaged();
            Color[] color = this.ThemeManager.getLocatorChartColor();
            switch (mt)
            {
                case MarginType.RL:
                    {
                        graphInfo.numPointsToDisplay = copperLocator.iRLlocator_PtNumber;
                        // The x positions are stored for the chart, but the chart is told below to
                        // plot by point index instead.
                        graphInfo.xFreqPoints = ConversionUtility.ConvertFloatArrayToDouble(copperLocator.RLlocatorPosition_pair12);
                        int numPlots = 0;
                        if (chkboxstatus.checked00)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.RLlocatorData_pair12);
                            graphInfo.graphPlotInfo.color.Add(color[0]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked01)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.RLlocatorData_pair36);
                            graphInfo.graphPlotInfo.color.Add(color[1]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked10)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.RLlocatorData_pair45);
                            graphInfo.graphPlotInfo.color.Add(color[2]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked11)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.RLlocatorData_pair78);
                            graphInfo.graphPlotInfo.color.Add(color[3]);
                            numPlots++;
                        }
                        graphInfo.numPlots = numPlots;
                        break;
                    }
                case MarginType.NEXT:
                    {
                        graphInfo.numPointsToDisplay = copperLocator.iNEXTlocator_PtNumber;
                        graphInfo.xFreqPoints = ConversionUtility.ConvertFloatArrayToDouble(copperLocator.NEXTlocatorPosition_pair1236);
                        int numPlots = 0;
                        if (chkboxstatus.checked00)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair1236);
                            graphInfo.graphPlotInfo.color.Add(color[0]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked01)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair1245);
                            graphInfo.graphPlotInfo.color.Add(color[1]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked02)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair1278);
                            graphInfo.graphPlotInfo.color.Add(color[2]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked10)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair3645);
                            graphInfo.graphPlotInfo.color.Add(color[3]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked11)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair3678);
                            graphInfo.graphPlotInfo.color.Add(color[4]);
                            numPlots++;
                        }
                        if (chkboxstatus.checked12)
                        {
                            graphInfo.graphPlotInfo.arrayOfFloat.Add(copperLocator.NEXTlocatorData_pair4578);
                            graphInfo.graphPlotInfo.color.Add(color[5]);
                            numPlots++;
                        }
                        graphInfo.numPlots = numPlots;
                        break;
                    }
                default:
                    throw new NotSupportedException();
            }

            // Builds the index axis 0 to length-1; five positions give 0,1,2,3,4. Because the
            // chart plots by index, the cross line X in peakDetectionAlgo and the visible range in
            // changeStartAndEndingXLabel can be used directly as array indexes.
            int length = graphInfo.xFreqPoints.Length;
            graphInfo.xFreqPointsIdx = new double[length];
            for (int i = 0; i < length; ++i)
            {
                graphInfo.xFreqPointsIdx[i] = i;
            }
            graphInfo.useFreqIdxInsteadOfData = true;
            this.iLocatorGraphUtil.LoadGraph(graphInfo);
        }

        /// <summary>
        /// Rebuilds the chart from the current state of the check boxes.
        /// </summary>
        void SetGraph()
        {
            this.checkStateChanged();
        }

        /// <summary>
        /// Sets the big pass/fail image in the title bar.
        /// </summary>
        void setImageBasedOnResultType(ResultType r)
        {
            uiImagePassOrFail.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(r, ThemeManager);
        }
        #region IViewCommonSetupBeforeShow Members

        /// <summary>
        /// Clears the start/end labels, checks every box and makes every slot visible before the
        /// margin type decides which slots to hide, uncheck or disable. It then draws the chart,
        /// sets the title to the margin type name and the overall result image, and resets the peak
        /// counter for this margin type's peak count.
        /// </summary>
        public void SetupBeforeShow()
        {
            this.uilblStartX.Text = string.Empty;
            this.uilblEndX.Text = string.Empty;

            uiCheckBox00.Check = true;
            uiCheckBox01.Check = true;
            uiCheckBox02.Check = true;
            uiCheckBox10.Check = true;
            uiCheckBox11.Check = true;
            uiCheckBox12.Check = true;

            //We first set all te visilibity variables
            this.setVisibility(LocatorElementXY.Loc00, true);
            this.setVisibility(LocatorElementXY.Loc01, true);
            this.setVisibility(LocatorElementXY.Loc02, true);
            this.setVisibility(LocatorElementXY.Loc10, true);
            this.setVisibility(LocatorElementXY.Loc11, true);
            this.setVisibility(LocatorElementXY.Loc12, true);
            CopperLocatorManaged cu = getCopperLocatorManaged();
            SigmaTestResult result = getSigmaTestResult();
            MarginType mt = getMarginType();
            SetUiBasedFromLocatorData(result, mt);
            // Must follow SetUiBasedFromLocatorData, so that boxes it unchecked for missing pairs
            // are already left out of the chart.
            SetGraph();

            clearLabelDataXAxis();
            this.uiLabelTitle.Text = mt.ToString();
            setImageBasedOnResultType(result.cuTestResultFullManaged.SummaryResults.ResultOverAll);
            mAbstractActionController.ModelMediatorFacade.LocatorViewMind.SetPeakCtrMax(mt == MarginType.RL ? cu.iRLlocator_Peak_Number : cu.iNEXTlocator_Peak_Number);
            mAbstractActionController.ModelMediatorFacade.LocatorViewMind.ResetPeakCtr();
            // Shows the first stored peak straight away; this also advances the peak counter, so
            // the first button press shows the next peak.
            this.peakDetectionAlgo(PeakDetectionUserInput.PressedPeakDetectButton);
            this.uiLocatorChart.AxisX.EnableScrolling = false;
            this.uiLocatorChart.AxisX.Scroller.Visible = false;

            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SaveFromE.CopperLocatorView);
        }
        /// <summary>
        /// Formats with two decimals: 3.14159 shows "Data: 3.14".
        /// </summary>
        private void setLabelData(double data)
        {
            uilblData.Text = "Data: " + data.ToString("F2");
        }
        /// <summary>
        /// The position arrives in meters and is converted only when the setting is Feet; for
        /// example, 12.5 in meters shows "Location: 12.50 m".
        /// </summary>
        private void setLabelXAxis(double data, LengthUnit unit)
        {
            if (unit == LengthUnit.Feet)
                data = ConversionUtility.ConvertMeterToFeet((float)data);
            uilblXAxis.Text = String.Format("Location: {0:F2} {1}", data, getUnitString(unit));
        }
        private void clearLabelDataXAxis()
        {
            uilblData.Text = String.Empty;
            uilblXAxis.Text = string.Empty;
        }

        /// <summary>
        /// Reads the unit from system settings on every call, so a changed setting applies on the
        /// next label update.
        /// </summary>
        private LengthUnit getCurrentLengthUnit()
        {
            return mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData().LengthMetricUnit;
        }
        /// <summary>
        /// Any unit other than Feet is labelled as meters.
        /// </summary>
        private string getUnitString(LengthUnit unit)
        {
            if (unit == LengthUnit.Feet)
                return "ft";
            else
                return "m";
        }
        /// <summary>
        /// Shows the positions at both ends of the visible x range. It returns when there is no
        /// locator data. It refreshes the chart and blocks the calling thread for 50 ms before
        /// reading the visible range, and skips the label update while the view is hidden.
        /// </summary>
        private void changeStartAndEndingXLabel(Renvaren.UICharts.UIChart chart)
        {
            CopperLocatorManaged cu = this.getCopperLocatorManaged();
            if (cu == null)
                return;
            float[] locatorPositions = null;
            switch (getMarginType())
            {
                case MarginType.RL:
                    locatorPositions = cu.RLlocatorPosition_pair12;
                    break;
                case MarginType.NEXT:
                    locatorPositions = cu.NEXTlocatorPosition_pair1236;
                    break;
                default:
                    throw new NotSupportedException();
            }

            chart.Refresh();
            Thread.Sleep(50);

            if (this.Visible)
            {
                if (locatorPositions == null)
                    return;
                // The visible range is in point indexes and is truncated to pick positions; for
                // example, Min 10.6 and Max 99.2 read locatorPositions[10] and
                // locatorPositions[99].
                Renvaren.UICharts.ValueRange xAxisVisibleRange = chart.AxisX.VisibleRange;
                float min = locatorPositions[(int)xAxisVisibleRange.Min];
                float max = locatorPositions[(int)xAxisVisibleRange.Max];

                LengthUnit unit = getCurrentLengthUnit();
                var unitString = getUnitString(unit);
                if (unit == LengthUnit.Feet)
                {
                    min = ConversionUtility.ConvertMeterToFeet(min);
                    max = ConversionUtility.ConvertMeterToFeet(max);
                }

                this.uilblStartX.Text = String.Format("{0:F2} {1}", min, unitString);
                this.uilblEndX.Text = String.Format("{0:F2} {1}", max, unitString);
                this.uiPanelLocatorChart.Refresh();
                mAbstractActionController.MasterView_ForceRefresh();
            }
        }
        #endregion
        #region IChangeThemeDynamic Members

        /// <summary>
        /// Re-applies the label style and reloads the localized "Pairs" text; the L/R headers are
        /// fixed strings.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLR1);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLR0);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPairs1);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPairs0);

            this.uiLabelPairs1.Text = langMgr.GetString(LanguageKey.Common_Pairs);
            this.uiLabelPairs0.Text = langMgr.GetString(LanguageKey.Common_Pairs);
            this.uiLabelLR0.Text = "L/R";
            this.uiLabelLR1.Text = "L/R";
        }

        #endregion

        #region IViewCommonProcessAfterShow Members

        /// <summary>
        /// Focuses the chart so that arrow keys reach uiLocatorChart_KeyDown, fits the zoom, fills
        /// the start/end labels, then focuses the chart again after those refreshes.
        /// </summary>
        public void IViewCommonProcessAfterShow_ProcessAfterShow()
        {
            this.uiLocatorChart.Focus();
            SetFitToWindowZoom();
            ThreadedChangeOfStartAndEndingLabel();
            this.uiLocatorChart.Focus();
        }

        #endregion
    }
}
