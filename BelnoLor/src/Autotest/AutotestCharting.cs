/*
 * Shows one measured autotest result as a frequency chart with a vertical cross line, a floating
 * readout box and a footer of three buttons, and keeps the chart, the buttons and GraphViewMind's
 * shared graph state in step. SetupBeforeShow runs first: it reads the result type, picks the
 * chart-setting strategy, loads the curves through DisplayGraph and resets zoom.
 * IViewCommonProcessAfterShow_ProcessAfterShow then places the cross line on the worst margin or
 * worst value. Clicks, arrow keys and the right button change GraphViewMind and re-read its data
 * with GetData before redrawing. The cross line's index into the sweep frequency array feeds the
 * readout through reflectDataBasedFromCrossLine, and the hidden scroll bar's value drives the X
 * zoom, with three InterLocker guards skipping a handler body while its guard is held.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using BelnoLor.Common;
using Sigma.Model.Interfaces;
using Sigma.Model;
using Sigma.Model.Data;
using System.Collections.Generic;
using Sigma.Model.ViewMind;
using BelnoLor.Base;
using Sigma.Model.Localization;
using BelnoLor.Skins;
using Sigma.Model.Utilities;
using Renvaren.UIElements;
using Renvaren.UICharts;
using System.Windows.Forms;
using System.Threading;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Chart screen that implements the before-show setup, after-show processing and dynamic theme
    /// hooks of the three interfaces.
    /// </summary>
    public class AutotestCharting : CommonView, IViewCommonProcessAfterShow, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {

        /// <summary>
        /// Chosen in SetupBeforeShow from graphSetting and null until then, so SetupBeforeShow must
        /// run before any cross line update reaches setPairInfoLabel.
        /// </summary>
        ABaseChartSettingStrategy mIChartSettingStrategy;

        /// <summary>
        /// Instance used only in DisplayGraph to load GraphInfo into the chart; cross line reads
        /// and moves use UiGraphUtility's static methods instead.
        /// </summary>
        private UiGraphUtility mUiGraphUtility = new UiGraphUtility();

        /// <summary>
        /// Guard for freeClickOnChart, which runs from both chart clicks and chart key presses.
        /// </summary>
        private InterLocker mInterLockerIsPressed = new InterLocker();

        /// <summary>
        /// Turns the scroll bar value into zoom actions: fit to window, or one step in or out.
        /// </summary>
        private IZoomChartForScrollbarUtility mIZoomChartForScrollbarUtility = new ZoomChartForScrollbarUtility();
        /// <summary>
        /// Held while uiScrollBarXZoom_ScrollPositionChanged runs; the zoom buttons leave the
        /// scroll bar alone while it is held.
        /// </summary>
        private InterLocker mmInterLockerIsScrollPositionChanged = new InterLocker();

        /// <summary>
        /// Guard around the chart KeyDown handler body.
        /// </summary>
        private InterLocker mInterlockerisUiChartKeyDown = new InterLocker();

        /// <summary>
        /// Index of the next mPointFloatingBox entry to use; wraps to 0 after the last one.
        /// </summary>
        int idxPointFloatingBox = 0;
        /// <summary>
        /// Result type of the shown margin, set in SetupBeforeShow; NA forces the worst-value mode
        /// in SetupBeforeShow, after show, and on every middle-button update.
        /// </summary>
        ResultType Restype;

        /// <summary>
        /// The floating box's four positions, the corners of one rectangle, visited in this order,
        /// one step per click on the box.
        /// </summary>
        private readonly Point[] mPointFloatingBox = new Point[]{
            new Point(129,252),
            new Point(35,252),
            new Point(35,93),
            new Point(129,93),
        };

        /// <summary>
        /// Designer container, disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonRightClick;
        private UIButton uiButtonWorstMarginValue;
        private UIButton uiButtonBack;
        private UIPanel uiPanelCharting;
        private UIChart uiChart;
        private UIPanel uiPanel1;
        /// <summary>
        /// Big pass/fail image, cleared and reset from Restype in SetupBeforeShow.
        /// </summary>
        private UIImage uiImagePassOrFail;
        private UILabel uiLabelTitle;
        /// <summary>
        /// Floating readout box holding the frequency, pair, data and margin labels; clicking it
        /// moves it to the next corner.
        /// </summary>
        private UIPanel uiPanelFloatingBox;
        private UILabel uiLabelFreq;
        private UILabel uiLabel1;
        private UILabel uiLabelPairInfo;
        private UILabel uiLabelData;
        private UILabel uiLabelMargin;
        /// <summary>
        /// Start and end of the visible X range, written by threadedUpdateOfStartAndEndText and
        /// cleared in SetupBeforeShow.
        /// </summary>
        private UILabel uilblStartFreq;
        private UILabel uilblEndFreq;
        private UIButton uiButtomZoomOut;
        private UIButton uiButtonZoomIn;
        /// <summary>
        /// Hidden zoom level holder with Maximum 5; its value is what the zoom buttons change.
        /// </summary>
        private UIScrollBar uiScrollBarXZoom;


        public AutotestCharting()
        {
            // The controls must exist before the theme, event and floating-box steps below touch
            // them.
            InitializeComponent();
            iniThemesLocal();
            initEvents();

            // This first call moves the box to (129,252) and leaves the index at 1, so the first
            // click on the box moves it to (35,252).
            switchToNextStateFloatingPointBox();
        }

        private void switchToNextStateFloatingPointBox()
        {
            // The location is read before the increment, so the index always names the next
            // position. With index 3 the box goes to (129,93), the index becomes 4, equals Length
            // and wraps to 0.
            this.uiPanelFloatingBox.Location = this.mPointFloatingBox[this.idxPointFloatingBox];
            this.idxPointFloatingBox++;
            if (this.idxPointFloatingBox == this.mPointFloatingBox.Length)
            {
                this.idxPointFloatingBox = 0;
            }
            mAbstractActionController.MasterView_ForceRefresh();
        }
        #region Init methods
        /// <summary>
        /// Applies themes and images, including a Config right-button image and a PASSED image as
        /// defaults that SetupBeforeShow replaces from the real graph state and result type.
        /// </summary>
        public void iniThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle,true);
            ThemeManager.applyUIImageTheme(uiImagePassOrFail);
            ThemeManager.applyUIPanelTheme(uiPanel1);
            ThemeManager.applyUIChartTheme(uiChart);
            ThemeManager.applyUILabelRegularTheme(uilblStartFreq);
            ThemeManager.applyUILabelRegularTheme(uilblEndFreq);

            ThemeManager.applyUILabelRegularTheme(uiLabel1);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle);

            this.uiButtonBack.Image = this.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            // The middle button shows text only, set by setMiddleClick.
            this.uiButtonWorstMarginValue.Image = null;
            setImageRightClick(GraphViewMindState.Config);
            setImageBasedOnResultType(ResultType.PASSED);

            ThemeManager.applyUIButtonTheme(uiButtonZoomIn, 2, true);
            ThemeManager.applyUIButtonTheme(uiButtomZoomOut, 2, true);
            this.uiButtonZoomIn.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_ZoomIn);
            this.uiButtomZoomOut.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.Autotest_ZoomOut);
            ThemeManager.applyUIButtonRoundedRadius(uiButtomZoomOut, AutoTestUiStaticUtility.GetRoundedRadiusButtonZoomInZoomOut());
            ThemeManager.applyUIButtonRoundedRadius(uiButtonZoomIn, AutoTestUiStaticUtility.GetRoundedRadiusButtonZoomInZoomOut());

            this.uiLabelFreq.Visible = true;

            ThemeManager.applyUiLabelFontOnly(this.uiLabelPairInfo, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(this.uiLabelMargin, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(this.uiLabelData, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(this.uiLabelFreq, FontTypeSizeE.Pt9);
        }

        /// <summary>
        /// The text comes from the strategy chosen in SetupBeforeShow, so the label format follows
        /// the graph setting.
        /// </summary>
        private void setPairInfoLabel(GraphViewMindData data, PlotDataMarginData pmargindata)
        {
            string strpi = this.mIChartSettingStrategy.GetPairInfoLabel(data, pmargindata);
            this.uiLabelPairInfo.Text = strpi;
        }


        /// <summary>
        /// Config and WorstPlotModeButDontShowWorstPlotYet show the Detail_Manage image, WorstPlot
        /// shows the localized Worst text with no image, and every other state shows Plot_By_Pair.
        /// </summary>
        private void setImageRightClick(GraphViewMindState g)
        {
            // Cleared first so Worst text from an earlier WorstPlot call does not stay under a new
            // image.
            this.uiButtonRightClick.Text = string.Empty;
            switch (g)
            {
                case GraphViewMindState.Config:
                case GraphViewMindState.WorstPlotModeButDontShowWorstPlotYet:

                    this.uiButtonRightClick.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail_Manage);
                    break;
                case GraphViewMindState.WorstPlot:

                    //workaround to display worst in the bottom
                    this.uiButtonRightClick.Image = null;
                    this.uiButtonRightClick.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Worst);
                    break;

                default:
                    this.uiButtonRightClick.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Plot_By_Pair);
                    break;
            }
        }

        /// <summary>
        /// Free shows the WorstMargin string, WorstValue shows the WorstValue string, WorstMargin
        /// leaves the button empty, and any other value throws NotSupportedException.
        /// </summary>
        private void setMiddleClick(GraphViewMindWorstParamMode worst)
        {

            string text = string.Empty;

            switch (worst)
            {
                case GraphViewMindWorstParamMode.Free:
                    text =mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.WorstMargin);

                    break;
                case GraphViewMindWorstParamMode.WorstValue:
                    text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.WorstValue);
                    break;
                case GraphViewMindWorstParamMode.WorstMargin:
                    text = string.Empty;

                    break;
                default:
                    throw new NotSupportedException();

            }
            this.uiButtonWorstMarginValue.Text = text;
        }

        private void setImageBasedOnResultType(ResultType r)
        {
            // AutoTestUiStaticUtility picks the big image for the result type from the current
            // theme.
            this.uiImagePassOrFail.Image = AutoTestUiStaticUtility.GetBigImageBasedFromResultsType(r,this.ThemeManager);

        }

        /// <summary>
        /// Called from the constructor; each further call would attach every handler again, since
        /// += adds a new subscription.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += uiButtonBack_Click;
            this.uiButtonRightClick.Click += uiButtonRightClick_Click;
            this.uiScrollBarXZoom.ScrollPositionChanged += uiScrollBarXZoom_ScrollPositionChanged;
            this.uiChart.KeyDown += uiChart_KeyDown;
            this.uiPanelFloatingBox.Click += uiPanelFloatingBox_Click;

            this.uiChart.Click += uiChart_Click;
            this.uiButtonWorstMarginValue.Click += uiButtonWorstMarginValue_Click;
            this.uiButtomZoomOut.Click += uiButtomZoomOut_Click;
            this.uiButtonZoomIn.Click += uiButtonZoomIn_Click;

        }

        /// <summary>
        /// Raises the scroll bar value by one; the chart zoom itself is done in
        /// uiScrollBarXZoom_ScrollPositionChanged, and the step is skipped while that handler holds
        /// its guard.
        /// </summary>
        void uiButtonZoomIn_Click(object sender, UIMouseEventArgs e)
        {
            if (mmInterLockerIsScrollPositionChanged.IsFree())
            {
                uiScrollBarXZoom.Value++;
            }

        }

        /// <summary>
        /// Lowers the scroll bar value by one, under the same guard as zoom in.
        /// </summary>
        void uiButtomZoomOut_Click(object sender, UIMouseEventArgs e)
        {
            if (mmInterLockerIsScrollPositionChanged.IsFree())
            {
                uiScrollBarXZoom.Value--;
            }
        }

        /// <summary>
        /// Flips GraphViewMind between worst value and worst margin, then re-reads its data so the
        /// middle button and the cross line follow the new mode.
        /// </summary>
        void uiButtonWorstMarginValue_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.ToggleWorstValueWorstMargin();
            GraphViewMindData graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();
            SigmaTestResult testResult = this.getSigmaTestResult();
            setWorstMarginOrWorstValueAndMiddleButton(graphViewMindData, testResult);
        }

        /// <summary>
        /// When Restype is NA the mode on the data object is forced to WorstValue before the button
        /// text is chosen. Free moves the cross line to the worst margin, WorstValue moves it to
        /// the worst value, and any other mode, WorstMargin included, leaves it where it is.
        /// </summary>
        private void setWorstMarginOrWorstValueAndMiddleButton(GraphViewMindData graphViewMindData, SigmaTestResult testResult)
        {

            // Gives the chart focus so its KeyDown handler, which moves the cross line, gets the
            // next key.
            this.uiChart.Focus();


            if (Restype == ResultType.NA)
            {
                graphViewMindData.worstmarginorworstvalue = GraphViewMindWorstParamMode.WorstValue;
            }

            this.setMiddleClick(graphViewMindData.worstmarginorworstvalue);


            switch (graphViewMindData.worstmarginorworstvalue)
            {
                case GraphViewMindWorstParamMode.Free:
                    this.setWorstMarginCrossLine(testResult, graphViewMindData);
                    break;

                case GraphViewMindWorstParamMode.WorstValue:
                    this.setWorstValueCrossLine(testResult, graphViewMindData);
                    break;
                default:
                    return;
            }


        }

        private void uiChartRefresh()
        {
            this.uiChart.Refresh();
        }

        void uiChart_Click(object sender, UIMouseEventArgs e)
        {
          this.freeClickOnChart();
        }

        /// <summary>
        /// Treats the current cross line as the user's pick: sets the mode to Free, reads the cross
        /// line's X index from the chart and shows the margin data at that index. While another
        /// call holds the guard the body is skipped.
        /// </summary>
        private void freeClickOnChart()
        {
            if (this.mInterLockerIsPressed.CheckLockAndSetIfFree())
            {
                mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetWorstMarginModeToFree();
                GraphViewMindData graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();
                SigmaTestResult testResult = this.getSigmaTestResult();
                this.setMiddleClick(graphViewMindData.worstmarginorworstvalue);
                // X of the returned point is used as a sweep point index, truncated by the int
                // cast.
                Renvaren.Controls.OutlookControls.SVG.PointF p = UiGraphUtility.GetCrossLineFromValueToIndex(this.uiChart);
                this.setWorstMarginCrossLine(testResult, graphViewMindData, (int)p.X);
                this.mInterLockerIsPressed.ReleaseLock();
            }
        }

        /// <summary>
        /// The result data on this screen comes from this one strategy source; GetSweepFreq and
        /// DisplayGraph read through it too.
        /// </summary>
        private SigmaTestResult getSigmaTestResult()
        {
            return mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult();
        }

        /// <summary>
        /// Fills the floating box from one data point: the frequency at the cross line, data and
        /// margin to two decimals, pair text from the strategy, then the start and end labels. A
        /// null point returns at once and leaves the box as it was.
        /// </summary>
        private void reflectDataBasedFromCrossLine(PlotDataMarginData worstPlotData)
        {
            if (worstPlotData == null)
            {
                return;
            }
            GraphViewMindData graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();

            PlotDataMarginData worstmargindata = worstPlotData;

            int[] axixFreqa = this.GetSweepFreq();
            
            if (axixFreqa != null)
            {
                Renvaren.Controls.OutlookControls.SVG.PointF crossLinep = UiGraphUtility.GetCrossLineFromValueToIndex(this.uiChart);
                // Sweep entries are divided by 1000, so an entry of 250000 at the cross line index
                // shows as Freq: 250.00. The index must lie inside the sweep array.
                float axixFreq = axixFreqa[(int)crossLinep.X] / 1000f;

                this.uiLabelFreq.Text = string.Format("Freq: {0:F2}", axixFreq);
            }



            string data = string.Empty;
            string margin = string.Empty;

            if (worstmargindata != null)
            {
                // F2 rounds to two decimals, so a data value of -3.456 shows as Data: -3.46.
                data = "Data: " + worstPlotData.data.ToString("F2");
                margin = "Margin: " + worstPlotData.margin.ToString("F2");
            }

         
            this.setPairInfoLabel(graphViewMindData, worstmargindata);
            // CopperUtilities decides from the margin value whether the margin line is shown at
            // all.
            this.uiLabelMargin.Visible = CopperUtilities.ShouldShowMarginInfoOnUi(worstmargindata.margin);
            this.uiLabelData.Text = data;
            this.uiLabelMargin.Text = margin;
            this.threadedUpdateOfStartAndEndText();
        }

        void uiPanelFloatingBox_Click(object sender, UIMouseEventArgs e)
        {
            switchToNextStateFloatingPointBox();
        }

        /// <summary>
        /// The utility may ask for fit to window, a zoom step, or both. A step changes
        /// GraphViewMind's zoom and the chart's X axis together so the stored factor matches the
        /// view, and the start and end labels are refreshed only when the zoom changed.
        /// </summary>
        void  uiScrollBarXZoom_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            // SetZoom writes Value = 0 while this guard is held, so a handler run caused by that
            // write finds the guard taken and does nothing.
            if (mmInterLockerIsScrollPositionChanged.CheckLockAndSetIfFree())
            {

                int val = this.uiScrollBarXZoom.Value;

                ZoomChartScrollbarData z = this.mIZoomChartForScrollbarUtility.ScrollPositionChanged(val);
                bool mDidChangeZoomLevel = false;
                if (z.zoomFitToWindow)
                {
                    SetZoom(GraphZoomFactor.FitToWindow);
                    mDidChangeZoomLevel = true;
                }

             

                if (z.doZoom)
                {

               
                    if (z.zoomIn)
                    {
                        mAbstractActionController.ModelMediatorFacade.GraphViewMind.IncreaseZoom();
                        this.uiChart.AxisX.ZoomIn();
                    }

                    else
                    {
                        mAbstractActionController.ModelMediatorFacade.GraphViewMind.DecreaseZoom();
                        this.uiChart.AxisX.ZoomOut();
                    }
                    mDidChangeZoomLevel = true;

                }
                if (mDidChangeZoomLevel)
                {
                    this.threadedUpdateOfStartAndEndText();
                }
                mmInterLockerIsScrollPositionChanged.ReleaseLock();

            }

        }

        /// <summary>
        /// Advances GraphViewMind to its next graph state. Config leaves this screen for the chart
        /// options menu. Otherwise a Free mode becomes worst margin, the graph is redrawn, the
        /// cross line and middle button are set, and the right button shows the image for
        /// graphNextState.
        /// </summary>
        void uiButtonRightClick_Click(object sender, UIMouseEventArgs e)
        {
  
            SigmaTestResult testResult = this.getSigmaTestResult();

            mAbstractActionController.ModelMediatorFacade.GraphViewMind.Next();
            GraphViewMindData graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();

            switch (graphViewMindData.graphState)
            {
                case GraphViewMindState.Config:

                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Autotest_ChartOptionsMenu);
                    return;
              
            }



            mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetToWorstMarginIfModeIsFree();
            // GetData is called again after each call that changes GraphViewMind, so the later
            // steps see the changed mode and state.
            graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();
            DisplayGraph(graphViewMindData);
            graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();
            this.setWorstMarginOrWorstValueAndMiddleButton(graphViewMindData, testResult);
            setImageRightClick(graphViewMindData.graphNextState);

            
        }

        //old hack to grab uiChart key
        void uiChart_KeyDown(object sender, KeyEventArgs e)
        {
            // After the arrow check freeClickOnChart runs for any key, so a non-arrow key also
            // re-reads the cross line and refreshes the box; nothing happens while the screen is
            // hidden.
            if (this.mInterlockerisUiChartKeyDown.CheckLockAndSetIfFree())
            {
                if (this.Visible)
                {

                    this.processKeyForGraphCrossLine(e.KeyValue);
     
                  this.freeClickOnChart();
                }
                this.mInterlockerisUiChartKeyDown.ReleaseLock();

            }

        }


        /// <summary>
        /// Only Left (37) and Right (39), the WinForms Keys values, move the cross line one step,
        /// right for 39 and left for 37; other keys return without moving it.
        /// </summary>
        private void processKeyForGraphCrossLine(int keyVal)
        {

            bool rightDirection = true;
            if (keyVal == 37)
            {

                rightDirection = false;
            }
            else if (keyVal == 39)
            {
                rightDirection = true;
            }
            else
            {
                return;
            }



            UiGraphUtility.IncreaseOrDecreaseCrossLineValueUseValue(this.uiChart, rightDirection);

        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {

            // Goes back to the previous UI state through the state machine.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Builds one GraphInfo from the current test result and graphData and loads it into the
        /// chart. The margin type picks the local and remote measurement sets, the limit array and
        /// the summary result type, and an unknown type throws. Local and remote plots are merged
        /// as graphData's show flags allow, and in the worst-plot case the merged plots are
        /// replaced by the worst-plot info.
        /// </summary>
        private void DisplayGraph(GraphViewMindData graphData)
        {
            IGraphViewMind mngdIGraphViewMind = mAbstractActionController.ModelMediatorFacade.GraphViewMind;

            TestResultsFullManaged fullManagedTestResult = this.getSigmaTestResult().cuTestResultFullManaged;

            GraphInfo gi = GraphInfo.GetEmptyContainer();


            bool bShowLocal = graphData.isShowLocal;
            bool bShowRemote = graphData.isShowRemote;



            //Type3dB Rule project
            gi.type3dbRuleManaged = fullManagedTestResult.Info_3dB_rule;




            SystemSettingsData systemSettingsDat = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();

            MarginType marginType = graphData.marginType;

            //Plot lines directions

            gi.plotDirection = systemSettingsDat.plotDirection;
            gi.marginType = marginType;

            gi.uiChart = this.uiChart;
            //Number of points



            gi.numPointsToDisplay = fullManagedTestResult.MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay;



            // The loop copies numPointsToDisplay entries, so nSweepFreq must hold at least that
            // many; with 5 display points, indices 0 to 4 are copied into doubles.
            int[] ptsint = fullManagedTestResult.MeasData.misMeasData.RFSweepFreq.nSweepFreq;


            int cnt = gi.numPointsToDisplay;
            gi.xFreqPointsInt = ptsint;
            double[] pts = new double[cnt];
            for (int i = 0; i < cnt; i++)
            {
                pts[i] = ptsint[i];
            }
            // X values are the real sweep frequencies, not point indices.
            gi.useFreqIdxInsteadOfData = false;

            gi.xFreqPoints = pts;


            TestLimitsManaged limitsmngd = fullManagedTestResult.UpdatedLimits;
            gi.limitMaxFreq = fullManagedTestResult.UpdatedLimits.nMaxLimitFreq;

            TestPairComboRFManaged localTestPairCombo = null;
            TestPairwiseRFManaged localTestPariWise = null;
            TestPairComboACRFManaged localTestPairComboACRF = null;


            TestPairComboRFManaged remoteTestPairCombo = null;
            TestPairwiseRFManaged remoteTestPariWise = null;
            TestPairComboACRFManaged remoteTestPairComboACRF = null;
            ResultType resultType = ResultType.FAILED;
            switch (marginType)
            {
                case Sigma.Model.Data.MarginType.NEXT:
                    localTestPairCombo = fullManagedTestResult.MeasData.LocalMeasData.NEXT_PairCombo;
                    remoteTestPairCombo = fullManagedTestResult.MeasData.RemoteMeasData.NEXT_PairCombo;

                    gi.limitMarginData = limitsmngd.fLimits_Next;
                    resultType = fullManagedTestResult.SummaryResults.NEXT.testResultType;

                    break;

                case Sigma.Model.Data.MarginType.IL:
                    localTestPariWise = fullManagedTestResult.MeasData.LocalMeasData.IL_SweepFreq;
                    // IL takes only a local measurement set; the remote set stays null.
                    remoteTestPariWise = null;

                    gi.limitMarginData = limitsmngd.fLimits_InsertionLoss;
                    resultType = fullManagedTestResult.SummaryResults.IL.testResultType;
                    break;

                case Sigma.Model.Data.MarginType.ACRF:
                    localTestPairComboACRF = fullManagedTestResult.MeasData.LocalMeasData.ACRF_PairComboAcrf;
                    remoteTestPairComboACRF = fullManagedTestResult.MeasData.RemoteMeasData.ACRF_PairComboAcrf;

                    gi.limitMarginData = limitsmngd.fLimits_Acrf;
                    resultType = fullManagedTestResult.SummaryResults.ACRF.testResultType;
                    break;


                case Sigma.Model.Data.MarginType.PSACRF:
                    localTestPariWise = fullManagedTestResult.MeasData.LocalMeasData.PSACRF_SweepFreq;
                    remoteTestPariWise = fullManagedTestResult.MeasData.RemoteMeasData.PSACRF_SweepFreq;


                    gi.limitMarginData = limitsmngd.fLimits_PsAcrf;
                    resultType = fullManagedTestResult.SummaryResults.PSACRF.testResultType;
                    break;

                case Sigma.Model.Data.MarginType.PSNEXT:


                    localTestPariWise = fullManagedTestResult.MeasData.LocalMeasData.PSNEXT_SweepFreq;
                    remoteTestPariWise = fullManagedTestResult.MeasData.RemoteMeasData.PSNEXT_SweepFreq;

                    gi.limitMarginData = limitsmngd.fLimits_PsNext;
                    resultType = fullManagedTestResult.SummaryResults.PSNEXT.testResultType;
                    break;

                case Sigma.Model.Data.MarginType.RL:
                    localTestPariWise = fullManagedTestResult.MeasData.LocalMeasData.RL_SweepFreq;
                    remoteTestPariWise = fullManagedTestResult.MeasData.RemoteMeasData.RL_SweepFreq;
                    gi.limitMarginData = limitsmngd.fLimits_ReturnLoss;
                    resultType = fullManagedTestResult.SummaryResults.RL.testResultType;
                    break;

                case Sigma.Model.Data.MarginType.ACRN:
                    localTestPairCombo = fullManagedTestResult.MeasData.LocalMeasData.ACRN_PairCombo;
                    remoteTestPairCombo = fullManagedTestResult.MeasData.RemoteMeasData.ACRN_PairCombo;

                    gi.limitMarginData = limitsmngd.fLimits_AcrN;
                    resultType = fullManagedTestResult.SummaryResults.ACRN.testResultType;
                    break;


                case Sigma.Model.Data.MarginType.PSACRN:
                    localTestPariWise = fullManagedTestResult.MeasData.LocalMeasData.PSACRN_SweepFreq;
                    remoteTestPariWise = fullManagedTestResult.MeasData.RemoteMeasData.PSACRN_SweepFreq;


                    gi.limitMarginData = limitsmngd.fLimits_PsAcrN;
                    resultType = fullManagedTestResult.SummaryResults.PSACRN.testResultType;
                    break;


                default:
                    throw new Exception("Why did it went here?");
            }

            //Check if is N.A
            int limitSize = gi.limitMarginData.GetLength(0);
            float[] empty = new float[limitSize];

            // An NA result hides the margin label, and margin drawing stays on only when the 3dB
            // rule was applied; any other result shows the label and draws the margin.
            if (resultType == ResultType.NA)
            {
                if (gi.limitMarginData != empty && gi.type3dbRuleManaged.b3dB_Rule_Applied)
                {
                    this.uiLabelMargin.Visible = false;
                    gi.bDrawMargin = true;


                }
                else
                {
                   this.uiLabelMargin.Visible = false;
                    gi.bDrawMargin = false;
                }
            }
            else
            {
                this.uiLabelMargin.Visible = true;
                gi.bDrawMargin = true;
            }


            // Both start empty so a margin type whose sets are all null still merges into an empty
            // graph.
            GraphPlotInfo localGraphPlotInfo = GraphPlotInfo.GetEmptyContainer();
            GraphPlotInfo remoteGraphPlotInfo = GraphPlotInfo.GetEmptyContainer();

            // The switch fills at most one of the three local sets, so the first non-null branch
            // builds both the local and the remote info.
            if (localTestPairCombo != null)
            {
                localGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(localTestPairCombo, graphData, true);
                remoteGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(remoteTestPairCombo, graphData, false);
            }
            else if (localTestPariWise != null)
            {
                localGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(localTestPariWise, graphData, true);
                remoteGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(remoteTestPariWise, graphData, false);
            }
            else if (localTestPairComboACRF != null)
            {
                localGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(localTestPairComboACRF, graphData, true);
                remoteGraphPlotInfo = mngdIGraphViewMind.GetGraphPlotInfoFromTestPairwiseRFManaged(remoteTestPairComboACRF, graphData, false);
            }


            GraphPlotInfo graphPlotInfo = GraphPlotInfo.GetEmptyContainer();

            if (bShowLocal && localGraphPlotInfo != null)
            {

                graphPlotInfo.Merge(localGraphPlotInfo);

            }

            if (bShowRemote && remoteGraphPlotInfo != null)
            {

                graphPlotInfo.Merge(remoteGraphPlotInfo);

            }

            // The worst plot is built only in the WorstPlotMargin setting while the state is
            // WorstPlotModeButDontShowWorstPlotYet.
            Boolean isWorstGraph = graphData.graphSetting == GraphMindSetting.WorstPlotMargin &&
                                   graphData.graphState == GraphViewMindState.WorstPlotModeButDontShowWorstPlotYet;

            if (isWorstGraph)
            {

                graphPlotInfo = mngdIGraphViewMind.GetGraphWorstPlotInfo(graphPlotInfo, this.getSigmaTestResult(), graphData);

            }
            
            gi.numPlots = graphPlotInfo.Count;
            gi.graphPlotInfo = graphPlotInfo;
            gi.testLimitGrade = this.getSigmaTestResult().cuTestResultFullManaged.UpdatedLimits.LimitGrade;

            // Clears the chart and loads the new curves, then forces the master view to repaint.
            this.mUiGraphUtility.ClearAndLoadGraphData(gi);
            mAbstractActionController.MasterView_ForceRefresh();
        }


        /// <summary>
        /// Moves the cross line to the sweep point whose frequency equals freqInKhz exactly. With
        /// sweep {1000, 2000, 4000} and 2000 the index is 1; 3000 matches nothing and the cross
        /// line stays put, as it does when the sweep array is null.
        /// </summary>
        private void setCrossLineValue(Renvaren.UICharts.UIChart uiChart, int freqInKhz)
        {

            int[] sweepFreqList = this.GetSweepFreq();
            if (sweepFreqList != null)
            {
                List<int> l = new List<int>(this.GetSweepFreq());
                int idx = l.IndexOf(freqInKhz);

                if (idx != -1)
                {

                    DebuggerFactory.DefaultDebugger.WriteLine("setCrossLineValue: idx " + idx + " freqinKHz:"+ freqInKhz );

                    UiGraphUtility.SetCrossLineValueFromIndex(uiChart, idx);
                }

            }

        }

        /// <summary>
        /// GraphViewMind picks the worst-margin point, the cross line is moved by matching its
        /// frequency, then the box is filled and the chart redrawn. A null point changes nothing.
        /// </summary>
        private void setWorstMarginCrossLine(SigmaTestResult testResult, GraphViewMindData graphViewMindData)
        {
            PlotDataMarginData worstmargindata = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetWorstMarginData(testResult, graphViewMindData);
            if (worstmargindata != null)
            {
                this.setCrossLineValue(this.uiChart, worstmargindata.freqInKhz);
                this.reflectDataBasedFromCrossLine(worstmargindata);
                this.uiChartRefresh();
            }
        }

        /// <summary>
        /// For a picked X index the margin data is looked up at that index and the cross line is
        /// set straight to it, with no frequency search and no extra chart refresh.
        /// </summary>
        private void setWorstMarginCrossLine(SigmaTestResult testResult, GraphViewMindData graphViewMindData, int xAxis)
        {
            PlotDataMarginData worstmargindata = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetWorstMarginData(testResult, graphViewMindData, xAxis);
            if (worstmargindata != null)
            {
               
                UiGraphUtility.SetCrossLineValueFromIndex(this.uiChart, xAxis);
                this.reflectDataBasedFromCrossLine(worstmargindata);
            }
          
        }





        /// <summary>
        /// Same steps as the frequency form of setWorstMarginCrossLine, but with the worst-value
        /// point from GraphViewMind.
        /// </summary>
        private void setWorstValueCrossLine(SigmaTestResult testResult, GraphViewMindData graphViewMindData)
        {
          
            PlotDataMarginData worstvaluedata = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetWorstValueData(testResult, graphViewMindData);

            this.setCrossLineValue(this.uiChart, worstvaluedata.freqInKhz);
            this.reflectDataBasedFromCrossLine(worstvaluedata);
            this.uiChartRefresh();
        }




        /// <summary>
        /// Places the first cross line once the screen is shown, with the same NA override and the
        /// same mode choice as setWorstMarginOrWorstValueAndMiddleButton; WorstMargin mode leaves
        /// the cross line alone.
        /// </summary>
        public void IViewCommonProcessAfterShow_ProcessAfterShow()
        {
           
            GraphViewMindData graphViewMindData = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetData();
            SigmaTestResult testResult = this.getSigmaTestResult();


           
            //If results type is n.a set worst as value by default
            if (Restype == ResultType.NA)
            {
                graphViewMindData.worstmarginorworstvalue = GraphViewMindWorstParamMode.WorstValue;
               
            }



            switch (graphViewMindData.worstmarginorworstvalue)
            {
                case GraphViewMindWorstParamMode.Free:
                    this.setWorstMarginCrossLine(testResult, graphViewMindData);
                    
                    break;
               
                case GraphViewMindWorstParamMode.WorstValue:
                    this.setWorstValueCrossLine(testResult, graphViewMindData);
                    break;
               
            }
            //Focus to handle the click event if you press at the graph
            this.uiChart.Focus();

        }


        /// <summary>
        /// Stores the zoom factor in GraphViewMind; only FitToWindow also resets the chart, and
        /// every other value returns right after storing it.
        /// </summary>
        private void SetZoom(GraphZoomFactor z)
        {
            mAbstractActionController.ModelMediatorFacade.GraphViewMind.SetZoomFactor(z);

            switch (z)
            {
                case GraphZoomFactor.FitToWindow:
                    break;
                case GraphZoomFactor.Zoom2x:
                case GraphZoomFactor.Zoom3x:
                case GraphZoomFactor.Zoom4x:
                case GraphZoomFactor.Zoom5x:
                    return;
                default:
                    return;
             
            }

            // Resets the scroll position to 0, fits all axes, switches to view ranges and resets
            // the zoom utility's scroll value.
            this.uiScrollBarXZoom.Value = 0;
            this.uiChart.AxisX.ZoomToFit = true;
            this.uiChart.AxisY.ZoomToFit = true;
            this.uiChart.AxisSecondaryY.ZoomToFit = true;

            this.uiChart.AxisX.RangeMode = RangeMode.ViewRange;
            this.uiChart.AxisY.RangeMode = RangeMode.ViewRange;
            this.uiChart.ArgumentRangeMode = RangeMode.ViewRange;
            this.mIZoomChartForScrollbarUtility.ResetScrollBarValue();
        }




        /// <summary>
        /// Sweep frequency array of the current result, or null when any link in the chain is null;
        /// callers treat null as no data and skip their frequency work.
        /// </summary>
        private int[] GetSweepFreq()
        {
            try
            {
                SigmaTestResult sigmaTestResult = this.getSigmaTestResult();


                SweepFreqManaged sweepFreqManaged = sigmaTestResult.cuTestResultFullManaged.MeasData.misMeasData.RFSweepFreq;

                int[] axix = sweepFreqManaged.nSweepFreq;

                return axix;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }


        /// <summary>
        /// Redraws the chart, waits 10 ms, then, if the screen is visible, writes the chart's
        /// visible X range divided by 1000 to the start and end labels; a range of 1000 to 100000
        /// shows as 1.00 and 100.00. The sweep array is only checked for null here.
        /// </summary>
        private void threadedUpdateOfStartAndEndText()
        {
            this.uiChart.Refresh();
            Thread.Sleep(10);
            if (this.Visible)
            {
                ValueRange mValueRange = this.uiChart.AxisX.Series.VisibleRange;
                int[] axixFreqa = this.GetSweepFreq();
                if (axixFreqa != null)
                {
                    double rangex0 = mValueRange.Min / 1000f; 
                    double rangex1= mValueRange.Max / 1000f;

                    this.SetTextStartAndEnd((rangex0).ToString("F2"), (rangex1).ToString("F2"));
                }

            }
        }




        #endregion

        /// <summary>
        /// Order matters: Restype and the NA override come before the strategy and the graph,
        /// DisplayGraph loads the curves before SetZoom fits them, and the readout labels are
        /// cleared afterwards so no text from an earlier result remains.
        /// </summary>
        public void SetupBeforeShow()
        {

            SigmaTestResult sigmaTestResults = this.getSigmaTestResult();


            IGraphViewMind iGraphViewMind = mAbstractActionController.ModelMediatorFacade.GraphViewMind;

            GraphViewMindData graphViewMindData = iGraphViewMind.GetData();

            this.Restype = mAbstractActionController.ModelMediatorFacade.GraphViewMind.GetResultType(graphViewMindData.marginType, sigmaTestResults);

            //If results type is N.A so force to be selected on value, in order to handle crosslines properly
           
            if (this.Restype == ResultType.NA)
            {
                graphViewMindData.worstmarginorworstvalue = GraphViewMindWorstParamMode.WorstValue;
            }

            // The strategy and its shared IGraphViewMind reference are set before anything can ask
            // for pair info.
            this.mIChartSettingStrategy = ABaseChartSettingStrategy.GetIChartSettingStrategy(graphViewMindData.graphSetting);
            ABaseChartSettingStrategy.SetIGraphViewMind(iGraphViewMind);




            // The title is the margin type's enum name.
            this.uiLabelTitle.Text = graphViewMindData.marginType.ToString();
            this.uiChart.Text = string.Empty;
            this.SetTextStartAndEnd(string.Empty, string.Empty);
            this.setImageRightClick(graphViewMindData.graphState);
            this.DisplayGraph(graphViewMindData);

            this.SetZoom(GraphZoomFactor.FitToWindow);
            // In the WorstPlotMargin setting the middle button is disabled and left empty through
            // the WorstMargin text; otherwise it shows the text for the current mode.
            if (graphViewMindData.graphSetting == GraphMindSetting.WorstPlotMargin)
            {
                this.uiButtonWorstMarginValue.Enabled = false;
                this.setMiddleClick(GraphViewMindWorstParamMode.WorstMargin);
            }
            else
            {
                this.uiButtonWorstMarginValue.Enabled = true;
                this.setMiddleClick(graphViewMindData.worstmarginorworstvalue);
            }



            this.uiLabelFreq.Text = string.Empty;
            this.uiLabelData.Text = string.Empty;
            this.uiLabelMargin.Text = string.Empty;
            this.uiLabelPairInfo.Text = string.Empty;

            this.uiImagePassOrFail.Image = null;
            this.setImageBasedOnResultType(this.Restype);



            this.uiChartRefresh();



        }

        private void SetTextStartAndEnd(string strStart,string strEnd)
        {
            this.uilblStartFreq.Text = strStart;
            this.uilblEndFreq.Text = strEnd;
        }

        /// <summary>
        /// Reapplies the footer button theme to the right and middle buttons when the theme
        /// changes.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            this.ThemeManager.applyUIButtonThemeFooterButton(uiButtonRightClick);
            this.ThemeManager.applyUIButtonThemeFooterButton(uiButtonWorstMarginValue);
        }

        /// <summary>
        /// Disposes the designer container when called with disposing true, then the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: a grid with a stretch row for the chart panel and a 60 px
        /// footer row of three equal columns for back, middle and right buttons, a header panel
        /// with the pass/fail image, title and zoom controls, the floating box with its four
        /// readout labels, and a chart with an always-shown vertical cross line and an X total
        /// range of 0 to 85. Layout is suspended during setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonRightClick = new UIButton();
            this.uiButtonWorstMarginValue = new UIButton();
            this.uiButtonBack = new UIButton();
            this.uiPanelCharting = new UIPanel();
            this.uiChart = new UIChart();
            this.uiPanel1 = new UIPanel();
            this.uiImagePassOrFail = new UIImage();
            this.uiLabelTitle = new UILabel();
            this.uiButtomZoomOut = new UIButton();
            this.uiButtonZoomIn = new UIButton();
            this.uiScrollBarXZoom = new UIScrollBar();
            this.uiPanelFloatingBox = new UIPanel();
            this.uiLabelFreq = new UILabel();
            this.uiLabelPairInfo = new UILabel();
            this.uiLabelData = new UILabel();
            this.uiLabelMargin = new UILabel();
            this.uiLabel1 = new UILabel();
            this.uilblStartFreq = new UILabel();
            this.uilblEndFreq = new UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.Gray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelCharting, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            this.uiGridPanel.TabIndex = 1;
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonRightClick, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonWorstMarginValue, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonRightClick
            // 
            this.uiButtonRightClick.BorderColor = Color.DarkSlateGray;
            this.uiButtonRightClick.ForeColor = Color.White;
            this.uiButtonRightClick.ImageTransparentColor = Color.Black;
            this.uiButtonRightClick.IsFocusable = false;
            this.uiButtonRightClick.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonRightClick.Name = "uiButtonRightClick";
            this.uiButtonRightClick.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonRightClick.TabIndex = 3;
            // 
            // uiButtonWorstMarginValue
            // 
            this.uiButtonWorstMarginValue.BorderColor = Color.DarkSlateGray;
            this.uiButtonWorstMarginValue.ForeColor = Color.White;
            this.uiButtonWorstMarginValue.ImageTransparentColor = Color.Black;
            this.uiButtonWorstMarginValue.IsFocusable = false;
            this.uiButtonWorstMarginValue.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonWorstMarginValue.Name = "uiButtonWorstMarginValue";
            this.uiButtonWorstMarginValue.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonWorstMarginValue.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiPanelCharting
            // 
            this.uiPanelCharting.Children.Add(this.uiChart);
            this.uiPanelCharting.Children.Add(this.uiPanel1);
            this.uiPanelCharting.Children.Add(this.uiPanelFloatingBox);
            this.uiPanelCharting.Children.Add(this.uiLabel1);
            this.uiPanelCharting.Children.Add(this.uilblStartFreq);
            this.uiPanelCharting.Children.Add(this.uilblEndFreq);
            this.uiPanelCharting.EnableScroll = false;
            this.uiPanelCharting.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelCharting.Name = "uiPanelCharting";
            this.uiPanelCharting.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            this.uiPanelCharting.TabIndex = 2;
            // 
            // uiChart
            // 
            this.uiChart.AxisSecondaryY.DisplayType = AxisDisplay.Hidden;
            this.uiChart.AxisSecondaryY.Grids.MinorColor = Color.FromArgb(211, 211, 211);
            this.uiChart.AxisSecondaryY.Grids.MinorStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.uiChart.AxisSecondaryY.Labels.DisplayType = AxisLabelDisplay.Auto;
            this.uiChart.AxisSecondaryY.Labels.StringFormat = " ";
            this.uiChart.AxisSecondaryY.MaxPointSpacing = 0;
            this.uiChart.AxisSecondaryY.PointSpacing = 0;
            this.uiChart.AxisSecondaryY.RangeMode = RangeMode.Auto;
            this.uiChart.AxisSecondaryY.Tickmarks.DisplayType = MarksDisplay.None;
            this.uiChart.AxisX.Color = Color.LightGray;
            this.uiChart.AxisX.HighlightCrossLineValue = false;
            this.uiChart.AxisX.Labels.DisplayType = AxisLabelDisplay.Auto;
            this.uiChart.AxisX.PointSpacing = 1;
            this.uiChart.AxisX.RangeMode = RangeMode.Auto;
            ((UIScrollBar)this.uiChart.AxisX.Scroller).ArrowButtonsLayout = ScrollBarArrowButtonsLayout.None;
            this.uiChart.AxisX.Tickmarks.DisplayType = MarksDisplay.Auto;
            this.uiChart.AxisX.TotalRange = new ValueRange(0D, 85D);
            this.uiChart.AxisY.Color = Color.White;
            this.uiChart.AxisY.Labels.ForeColor = Color.White;
            this.uiChart.AxisY.RangeMode = RangeMode.Auto;
            this.uiChart.AxisY.Tickmarks.DisplayType = MarksDisplay.Auto;
            this.uiChart.BackColor = Color.Transparent;
            this.uiChart.BorderColor = Color.White;
            this.uiChart.BorderThickness = -1;
            this.uiChart.CrossLines.DisplayType = CrossLinesDisplayType.Always;
            this.uiChart.CrossLines.Type = CrossLinesType.Vertical;
            this.uiChart.Font = new Font("Verdana", 9F, FontStyle.Regular);
            this.uiChart.ForeColor = Color.LightGray;
            this.uiChart.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 3, 55, 59, 159, 260, 319);
            this.uiChart.Legend.ForeColor = Color.RosyBrown;
            this.uiChart.Legend.HorizontalAlignment = HAlignment.Left;
            this.uiChart.Legend.Margin = new Thickness(111, 7, 2, 2);
            this.uiChart.Name = "uiChart";
            this.uiChart.TabIndex = 1;
            this.uiChart.Text = "Insertion Loss";
            this.uiChart.TextAlignment = Renvaren.Drawing.Alignment.BottomRight;
            // 
            // uiPanel1
            // 
            this.uiPanel1.BorderColor = SystemColors.Info;
            this.uiPanel1.BorderThickness = 1;
            this.uiPanel1.Children.Add(this.uiImagePassOrFail);
            this.uiPanel1.Children.Add(this.uiLabelTitle);
            this.uiPanel1.Children.Add(this.uiButtomZoomOut);
            this.uiPanel1.Children.Add(this.uiButtonZoomIn);
            this.uiPanel1.Children.Add(this.uiScrollBarXZoom);
            this.uiPanel1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 3, 2, 0, 0, 269, 53);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.Padding = new Thickness(4);
            this.uiPanel1.RoundedCornerRadius = 15;
            this.uiPanel1.TabIndex = 2;
            // 
            // uiImagePassOrFail
            // 
            this.uiImagePassOrFail.BorderColor = SystemColors.HighlightText;
            this.uiImagePassOrFail.BorderThickness = 1;
            this.uiImagePassOrFail.ImageSizeMode = ImageSizeMode.StretchImage;
            this.uiImagePassOrFail.ImageTransparentColor = Color.Black;
            this.uiImagePassOrFail.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 7, 0, 0, 28, 27);
            this.uiImagePassOrFail.Name = "uiImagePassOrFail";
            // 
            // uiLabelTitle
            // 
            this.uiLabelTitle.BorderColor = SystemColors.HighlightText;
            this.uiLabelTitle.BorderThickness = 1;
            this.uiLabelTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 39, 9, 0, 0, 54, 17);
            this.uiLabelTitle.Name = "uiLabelTitle";
            this.uiLabelTitle.TabIndex = 1;
            this.uiLabelTitle.Text = "Title Here";
            // 
            // uiButtomZoomOut
            // 
            this.uiButtomZoomOut.BackColor = Color.Transparent;
            this.uiButtomZoomOut.BorderColor = Color.White;
            this.uiButtomZoomOut.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 128, 4, 0, 0, 33, 33);
            this.uiButtomZoomOut.Name = "uiButtomZoomOut";
            this.uiButtomZoomOut.TabIndex = 2;
            // 
            // uiButtonZoomIn
            // 
            this.uiButtonZoomIn.BackColor = Color.Transparent;
            this.uiButtonZoomIn.BorderColor = Color.White;
            this.uiButtonZoomIn.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 217, 4, 0, 0, 33, 33);
            this.uiButtonZoomIn.Name = "uiButtonZoomIn";
            this.uiButtonZoomIn.TabIndex = 3;
            // 
            // uiScrollBarXZoom
            // 
            this.uiScrollBarXZoom.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 157, 12, 0, 0, 62, 20);
            this.uiScrollBarXZoom.Maximum = 5;
            this.uiScrollBarXZoom.Name = "uiScrollBarXZoom";
            this.uiScrollBarXZoom.TabIndex = 4;
            this.uiScrollBarXZoom.Visible = false;
            // 
            // uiPanelFloatingBox
            // 
            this.uiPanelFloatingBox.BackColor = Color.FromArgb(207, 223, 238);
            this.uiPanelFloatingBox.BackgroundGradient = new Renvaren.Drawing.GradientColor(Color.FromArgb(207, 223, 238), Color.FromArgb(129, 145, 161), Color.FromArgb(129, 145, 161), Color.FromArgb(207, 223, 238), 50, 50, Renvaren.Drawing.FillDirection.Vertical);
            this.uiPanelFloatingBox.Children.Add(this.uiLabelFreq);
            this.uiPanelFloatingBox.Children.Add(this.uiLabelPairInfo);
            this.uiPanelFloatingBox.Children.Add(this.uiLabelData);
            this.uiPanelFloatingBox.Children.Add(this.uiLabelMargin);
            this.uiPanelFloatingBox.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 35, 93, 0, 0, 122, 95);
            this.uiPanelFloatingBox.Name = "uiPanelFloatingBox";
            this.uiPanelFloatingBox.Padding = new Thickness(3);
            this.uiPanelFloatingBox.RoundedCornerRadius = 10;
            this.uiPanelFloatingBox.TabIndex = 3;
            // 
            // uiLabelFreq
            // 
            this.uiLabelFreq.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 68, 0, 0, 24, 15);
            this.uiLabelFreq.Name = "uiLabelFreq";
            this.uiLabelFreq.Text = "Freq";
            // 
            // uiLabelPairInfo
            // 
            this.uiLabelPairInfo.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 7, 0, 0, 46, 15);
            this.uiLabelPairInfo.Name = "uiLabelPairInfo";
            this.uiLabelPairInfo.TabIndex = 1;
            this.uiLabelPairInfo.Text = "Pair Info";
            // 
            // uiLabelData
            // 
            this.uiLabelData.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 27, 0, 0, 25, 15);
            this.uiLabelData.Name = "uiLabelData";
            this.uiLabelData.TabIndex = 2;
            this.uiLabelData.Text = "Data";
            // 
            // uiLabelMargin
            // 
            this.uiLabelMargin.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 48, 0, 0, 36, 15);
            this.uiLabelMargin.Name = "uiLabelMargin";
            this.uiLabelMargin.TabIndex = 3;
            this.uiLabelMargin.Text = "Margin";
            // 
            // uiLabel1
            // 
            this.uiLabel1.ForeColor = Color.White;
            this.uiLabel1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 126, 374, 0, 0, 23, 15);
            this.uiLabel1.Name = "uiLabel1";
            this.uiLabel1.TabIndex = 4;
            this.uiLabel1.Text = "MHz";
            // 
            // uilblStartFreq
            // 
            this.uilblStartFreq.ForeColor = Color.White;
            this.uilblStartFreq.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 21, 371, 0, 0, 44, 15);
            this.uilblStartFreq.Name = "uilblStartFreq";
            this.uilblStartFreq.TabIndex = 5;
            this.uilblStartFreq.Text = "uiLabel2";
            // 
            // uilblEndFreq
            // 
            this.uilblEndFreq.ForeColor = Color.White;
            this.uilblEndFreq.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 205, 371, 0, 0, 44, 15);
            this.uilblEndFreq.Name = "uilblEndFreq";
            this.uilblEndFreq.TabIndex = 6;
            this.uilblEndFreq.Text = "uiLabel3";
            // 
            // AutotestCharting
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AutotestCharting";
            this.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}
