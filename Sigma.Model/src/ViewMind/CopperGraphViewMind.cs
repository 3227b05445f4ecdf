using System;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
using System.Collections.Generic;
using System.Drawing;
using Sigma.Model.Utilities;

namespace Sigma.Model.ViewMind
{
	/// <summary>
	/// Decides what the copper result screen plots: the current plot setting, zoom step,
	/// local/remote flags and pair selection. It also picks the worst margin or worst value point
	/// for the chosen margin type. The sequence of states to plot lives in
	/// mLstGraphViewMindStateNextPlots, and mIdxNextState walks it until the Config state is
	/// reached.
	/// </summary>
	public class CopperGraphViewMind : IGraphViewMind
	{
		private const GraphViewMindWorstParamMode DEFAULT_WORST_MARGIN_PLOT_MODE = GraphViewMindWorstParamMode.WorstMargin;
		
		/// <summary>
		/// Ordered states for the external plotter to draw. SetSetting rebuilds it and always ends
		/// it with GraphViewMindState.Config, which is the terminating state.
		/// </summary>
		private List<GraphViewMindState> mLstGraphViewMindStateNextPlots = new List<GraphViewMindState>();
		/// <summary>
		/// Written only by GetGraphWorstPlotInfo. GetData and the WorstPlot branches of
		/// GetWorstMarginData/GetWorstValueData read it, so GetGraphWorstPlotInfo must run first
		/// for the current result.
		/// </summary>
		private GraphViewMindState mWorstPlotState;
		private GraphViewMindWorstParamMode mWorstMarginOrWorstValue;
		
		private GraphMindSetting mSetting;
		private GraphZoomFactor mZoomFactor;
		private MarginType mMarginType;
		/// <summary>
		/// Index into mLstGraphViewMindStateNextPlots. It is reset to 0 by SetSetting and advanced
		/// only by Next().
		/// </summary>
		private int mIdxNextState;
		/// <summary>
		/// Zoom steps in order. IncreaseZoom/DecreaseZoom move one position through this list, so
		/// its order defines the zoom sequence.
		/// </summary>
		private readonly List<GraphZoomFactor> lstGraphZoomFactor; 
		
		// Private set through SetRemoteDisplay()
		// A summary:
		//     '[show remote(bool)',
		//     '[True if remote should be displayed]
		private bool bShowRemote;
		
		// Private set through SetLocalDisplay()
		// 	A summary:
		//     '[show local(bool)','[True if local should be displayed]
		private bool bShowLocal;
		
		private List<PairwiseRF> mPairsIncluded;
		private System.Drawing.Color[] mColorArr;
		
		
		public CopperGraphViewMind()
		{
			GraphZoomFactor[] arr = {
				GraphZoomFactor.Zoom1x,
				GraphZoomFactor.Zoom2x,
				GraphZoomFactor.Zoom3x,
				GraphZoomFactor.Zoom4x,
				GraphZoomFactor.Zoom5x
			};
			// FitToWindow is deliberately not in this list. IndexOf returns -1 for it, which
			// IncreaseZoom relies on to step from FitToWindow to Zoom1x.
			this.lstGraphZoomFactor = new List<GraphZoomFactor>(arr);
		}
		
		public List<PairwiseRF> PairsIncluded {
			// Read by SetSetting (PlotByPairs) when the plot list is built. Set it before calling
			// SetSetting, or the list reflects the old selection.
			set { this.mPairsIncluded = value; }
		}
		
		/// <summary>
		/// A summary:
		/// 'Reset():
		/// '''Retains the local flag/remote flag
		/// 
		/// A remark:
		/// 'Only use this if you want to initialize graph mind
		/// </summary>
		public void Reset()
		{
			// SetSetting runs before the show flags below are reset. That is harmless here,
			// because AllPairs only adds Config and ignores the local/remote flags.
			this.SetSetting(GraphMindSetting.AllPairs);
			this.mZoomFactor = GraphZoomFactor.FitToWindow;
			this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstMargin;
			// Relies on SetMarginType having been called before Reset. IL starts in worst value
			// mode, every other margin type in worst margin mode.
			if (this.mMarginType == MarginType.IL)
				this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstValue;
			this.bShowRemote = true;
			this.bShowLocal = true;
		}
		
		/// <summary>
		/// 'SetSetting():
		/// ''' 3 settings:
		/// 'All Pairs: Include all pairs, show one graph per margin. Local=True, Remote=True
		/// 'Plot By Pair - Include one or more pairs, IL or RL show one graph per margin, NXT/ACRF/ACRN/PSUM show two graphs, (pair 1,2 and 3,4 claculations).
		/// '                  Line -> pair selection; L/R -> local remote selection.
		/// 'WorstPlot Margin (Worst margin by plot(max of 8)) - Include one or more pairs, but display only WORST MARGIN(max of 8) for each plot; i.e. ONLY 1 graph per 7 margins.
		/// 
		/// A summary:
		/// 'Handles the initial setting of the graph
		/// </summary>
		/// <param name="g"></param>
		public void SetSetting(GraphMindSetting g)
		{
			// Any change of setting restarts the sequence at its first state. The list is rebuilt
			// from scratch, so previous plot states are dropped.
			this.mSetting = g;
			this.mLstGraphViewMindStateNextPlots.Clear();
			this.mIdxNextState = 0;
			
			GraphViewMindStaticUtility.ChangeShouldShowCurrentState(mMarginType);
			switch (g) {
				case GraphMindSetting.AllPairs:
					this.mLstGraphViewMindStateNextPlots.Add(GraphViewMindState.Config);
					break;
				case GraphMindSetting.PlotByPairs:
					PlotCombinationData ppplotcomb = GraphViewMindStaticUtility.getPlotCombinationData(mMarginType);
					// The plot list is built from bShowLocal/bShowRemote and mPairsIncluded as
					// they are at this moment. Changing them later has no effect until SetSetting
					// is called again.
					if (bShowLocal) // Local == True
						foreach (GraphViewMindState state in ppplotcomb.Local) {
							if (GraphViewMindStaticUtility.shouldShowCurrentState(state, mPairsIncluded)) {
								this.mLstGraphViewMindStateNextPlots.Add(state);
							}
						}
					
					if (bShowRemote) // Remote == True
						foreach (GraphViewMindState state in ppplotcomb.Remote) {
							if (GraphViewMindStaticUtility.shouldShowCurrentState(state, mPairsIncluded)) {
								this.mLstGraphViewMindStateNextPlots.Add(state);
							}
						}
					// Config is appended last so that getNextState/Next stop here. Without it,
					// Next would run past the end of the list.
					this.mLstGraphViewMindStateNextPlots.Add(GraphViewMindState.Config);
					break;
				case GraphMindSetting.WorstPlotMargin:
					this.mLstGraphViewMindStateNextPlots.Add(GraphViewMindState.WorstPlot);
					this.mLstGraphViewMindStateNextPlots.Add(GraphViewMindState.Config);
					break;
				default:
					// Only the three known settings are accepted. Any other value leaves the list
					// empty after the Clear above.
					throw new System.NotSupportedException();
			}
		}
		
		public void SetPlotColorArray(System.Drawing.Color[] colorArray)
		{
			this.mColorArr = colorArray;
		}
		
		private System.Drawing.Color[] getPlotColorArray()
		{
			return this.mColorArr;
		}
		
		public void SetWorstMarginModeToFree()
		{
			this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.Free;
		}
		
		/// <summary>
		/// Restores the default worst margin mode only when the mode is Free. WorstValue and
		/// WorstMargin are left as they are.
		/// </summary>
		public void SetToWorstMarginIfModeIsFree()
		{
			if (this.mWorstMarginOrWorstValue == GraphViewMindWorstParamMode.Free)
				this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstMargin;
		}
		
		/// <summary>
		/// 'ToggleWorstValueWorstMargin():
		/// '''  RL and IL will be in worst value mode by default. All other margins will be in worst margin mode by default.
		/// '''  User can toggle back and forth through left arrow/right arrow key.
		/// '''  The following rule will apply:
		/// '''
		/// '''       All Pairs Plot:         User can toggle between worst margin and worst value
		/// '''       PlotByPairs:                  User can toggle between worst margin and worst value
		/// '''       Worst Plot Margin:       User can toggle between worst margin and worst value
		/// </summary>
		public bool ToggleWorstValueWorstMargin()
		{
			bool bReusePlot = false;
			// Free is first normalised to WorstMargin, so toggling from Free always lands on
			// WorstValue.
			if (this.mWorstMarginOrWorstValue == GraphViewMindWorstParamMode.Free)  {
				this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstMargin;
			}
			switch (this.mSetting) {
				case GraphMindSetting.AllPairs:
				case GraphMindSetting.PlotByPairs:
				case GraphMindSetting.WorstPlotMargin:
					// toggle between worst margin and worst value
					if (this.mWorstMarginOrWorstValue == GraphViewMindWorstParamMode.WorstMargin)
						this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstValue;
					else 
						this.mWorstMarginOrWorstValue = GraphViewMindWorstParamMode.WorstMargin;
					// All three settings reuse the current plot: only the marker point changes,
					// not the series.
					bReusePlot = true;
					break;
				default:
					throw new System.NotSupportedException();
			}
			return bReusePlot;
			
		}
		
		public void IncreaseZoom()
		{
			// Zoom5x is the last entry of lstGraphZoomFactor. Without this guard, idx + 1 would
			// index past the end of the list.
			if (this.mZoomFactor == GraphZoomFactor.Zoom5x)
				return;
			
			// From FitToWindow, IndexOf gives -1, so the next step is index 0, Zoom1x.
			int idx = this.lstGraphZoomFactor.IndexOf(this.mZoomFactor);
			this.mZoomFactor = this.lstGraphZoomFactor[idx + 1];
		}
		
		public void DecreaseZoom()
		{
			// Zoom1x is the first entry. Without this guard, idx - 1 would be out of range.
			if (this.mZoomFactor == GraphZoomFactor.Zoom1x || this.mZoomFactor == GraphZoomFactor.FitToWindow)
				return;
			
			int idx = this.lstGraphZoomFactor.IndexOf(this.mZoomFactor);
			this.mZoomFactor = this.lstGraphZoomFactor[idx - 1]; 
			
		}
		
		public void SetLocalDisplay(bool s)
		{
			this.bShowLocal = s;
		}
		
		public void SetRemoteDisplay(bool s)
		{
			this.bShowRemote = s;
		}
		
		public void PostSetLocalAndRemoteBasedFromMarginType()
		{
			// IL is plotted from local data only (see getLocalAndRemoteGraphPlotInfo), so remote
			// display is switched off for it.
			if (this.mMarginType == MarginType.IL) {
				this.bShowLocal = true;
				this.bShowRemote = false;
			}
		}
		
		public void SetMarginType(MarginType m)
		{
			this.mMarginType = m;
		}
		
		public void SetZoomFactor(GraphZoomFactor s)
		{
			this.mZoomFactor = s;
		}
		
		/// <summary>
		/// 'GetData()
		/// '''  This routine returns the current display setting and requests for bar plot data needed. Graph data is managed and sent to graph object in 2 parts,
		/// '''   (1) The summary data:   Graph mind object provides graph setting(MARGIN vs VALUE mode), local/remote flags, margin type setting.
		/// '''   (2) The Detailed data: Graph mind object provides a series of states.The external object will be asked to plot this series of graph by plot mind object.
		/// '''                                   Once an item has been plotted, the mind object will then change the NextState to update the next data. external object
		/// '''                                   will keep calling GetData() to update the series of states, one by one INCLUDING the TERMINATING state.
		/// '''                                   A terminating state can is the final state.
		/// '''******************************************************************************
		/// '''Tip: Everytime the plot structure needs regeneration, JUST call GetData()!!
		/// '''******************************************************************************
		/// '''DataType:
		/// '''TESTRESULT    Normal testresult from file
		/// '''PLOTPT            Plot point data
		/// '''MAXDATAPLOT   Maximum 8 data for white box.
		/// 
		/// A summary:
		/// 'GetData() - Get the current graph state of the object
		/// </summary>
		/// <returns></returns>
		public GraphViewMindData GetData()
		{
			// The returned object shares mLstGraphViewMindStateNextPlots and mPairsIncluded by
			// reference, so later changes here are visible through it. Callers call this again
			// after each Next() to get the refreshed current and next state.
			return new GraphViewMindData {
				graphSetting = this.mSetting,
				graphState = this.getCurrentState(),
				graphNextState = this.getNextState(),
				isShowLocal = this.bShowLocal,
				isShowRemote = this.bShowRemote,
				marginType = this.mMarginType,
				worstmarginorworstvalue = this.mWorstMarginOrWorstValue,
				worstPlotState = this.mWorstPlotState,
				PairsIncluded = this.mPairsIncluded,
				LstGraphViewMindStateNextPlots = this.mLstGraphViewMindStateNextPlots
			};
		}
		
		private GraphViewMindState getCurrentState()
		{
			// Requires a prior SetSetting. On an empty list, this index access throws.
			return this.mLstGraphViewMindStateNextPlots[this.mIdxNextState];
		}
		
		private GraphViewMindState getNextState()
		{
			// Next state is the next in the list OR the current state if Config == last state (config is the terminating state)
			GraphViewMindState current = this.getCurrentState();
			// With a single state (AllPairs gives only Config), current and next are the same.
			if (this.mLstGraphViewMindStateNextPlots.Count <= 1)
				return current;
			
			// Config is terminal, so mIdxNextState + 1 is only read when a later entry exists.
			if (current == GraphViewMindState.Config)
				return current;
			else
				return this.mLstGraphViewMindStateNextPlots[this.mIdxNextState + 1];
			
		}
		
		public void Next()
		{
			// Increments the current index (as in what is the current state in the list of plots stored)
			GraphViewMindState current = this.getCurrentState();
			// Next() never moves past Config. Repeated calls at the end leave the index unchanged.
			if (current == GraphViewMindState.Config)
				return;
			
			this.mIdxNextState++;
		}
		
		/// <summary>
		/// 'GetPairsOnly
		/// 'Strips out local/remote part of a state. (Equal to pair combinations in context of RL or IL)
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public GraphViewMindState GetPairsOnly(GraphViewMindState state)
		{
			return GraphViewMindStaticUtility.GetPairsOnly(state);
		}
		
		/// <summary>
		/// 'DoesMindStateContains
		/// 'Checks whether state contains partstate. For example: Mindstate.Pair12 or MindState.Local || MindState.Pair12
		/// </summary>
		/// <param name="fullstate"></param>
		/// <param name="specificstate"></param>
		/// <returns></returns>
		public bool DoesMindStateContains(GraphViewMindState fullstate, GraphViewMindState specificstate)
		{
			// GraphViewMindState is combined bitwise. For example, (Local | Pair12) contains Local
			// and contains Pair12, but not Remote.
			if ((fullstate & specificstate) == specificstate) {
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// 'GetGraphPlotInfoFromTestPairwiseRFManaged
		/// 'From test results, filter out local or remote data needed.
		/// </summary>
		/// <param name="testData"></param>
		/// <param name="graphData"></param>
		/// <param name="isLocal"></param>
		/// <returns></returns>
		public GraphPlotInfo GetGraphPlotInfoFromTestPairwiseRFManaged<T>(T testData, GraphViewMindData graphData, bool isLocal)
		{
			return GetGraphPlotInfoFromTestPairwiseRFManaged<T>(testData, graphData, isLocal, false);
		}
		
		private GraphPlotInfo GetGraphPlotInfoFromTestPairwiseRFManaged<T>(T testData, GraphViewMindData graphData, bool isLocal, bool getAllGraphUnconditional)
		{
			// No data for this end, for example the remote end for IL.
			// getLocalAndRemoteGraphPlotInfo then leaves that side null.
			if (testData == null)
				return null;
			
			GraphViewMindState graphstate = graphData.graphState;
			
			bool isallpairs = false;
			// flags
			switch (graphData.graphSetting) {
				// AllPairs and WorstPlotMargin take every shown pair. PlotByPairs takes only the
				// series equal to the current state.
				case GraphMindSetting.AllPairs:
				case GraphMindSetting.WorstPlotMargin:
					isallpairs = true;
					break;
			}
			
			GraphPlotInfo graphtoreturn = GraphPlotInfo.GetEmptyContainer();
			List<float[]> lstneeded = new List<float[]>();
			List<float[]> lstfiltered = new List<float[]>();
			// filter plot state - remove unnecessary plots while retaining the overal order
			var marginType = graphData.marginType;
			GraphViewMindState[] stateArr = null;
			// stateArr[i] must describe lstfiltered[i]. The series order in
			// getSortedListFloatArrayFromTestPairwiseRFManaged and the state order from
			// getSortedGraphViewMindStateArray must therefore match one to one.
			stateArr = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(marginType, isLocal);
			lstfiltered = getSortedListFloatArrayFromTestPairwiseRFManaged(testData);
			for (int i = 0; i < lstfiltered.Count; i++) {
				GraphViewMindState currentState = stateArr[i];
				// With getAllGraphUnconditional, the pair selection is ignored so every series is
				// kept. This keeps indices equal to the plot ids stored in the worst margin
				// results.
				bool shouldshow = getAllGraphUnconditional || GraphViewMindStaticUtility.shouldShowCurrentState(currentState, graphData.PairsIncluded);
				System.Drawing.Color[] colorPlot = this.getPlotColorArray();
				// && binds tighter than ||. The check reads (isallpairs && shouldshow) ||
				// graphstate == currentState, so in PlotByPairs only the single matching series is
				// kept.
				if (isallpairs && shouldshow || graphstate == currentState) {
					lstneeded.Add(lstfiltered[i]);
					graphtoreturn.graphViewMindState.Add(stateArr[i]);
					// Colours are added only when SetPlotColorArray was called. Otherwise color
					// stays shorter than arrayOfFloat.
					if (colorPlot != null)
						graphtoreturn.color.Add(GraphViewMindStaticUtility.PlotGetColor(stateArr[i], colorPlot));
				} else {
					continue;
				}
			}
			
			// lstneeded sorting order should already be correct since the pairsIncluded check is done by order
			
			graphtoreturn.arrayOfFloat = lstneeded;
			return graphtoreturn;
		}
		
		/// <summary>
		/// 'GetResultType
		/// 'Returns the result type (FAIL, WARNING, GOOD) based on testresult and margin type.
		/// </summary>
		/// <param name="m"></param>
		/// <param name="s"></param>
		/// <returns></returns>
		public ResultType GetResultType(MarginType m, SigmaTestResult s)
		{
			CopperTestResultsSummaryManaged resultSummary = s.cuTestResultFullManaged.SummaryResults;
			switch (m) {
				case MarginType.ACRF:
					return resultSummary.ACRF.testResultType;
				case MarginType.ACRN:
					return resultSummary.ACRN.testResultType;
				case MarginType.IL:
					return resultSummary.IL.testResultType;
				case MarginType.NEXT:
					return resultSummary.NEXT.testResultType;
				case MarginType.PSACRF:
					return resultSummary.PSACRF.testResultType;
				case MarginType.PSACRN:
					return resultSummary.PSACRN.testResultType;
				case MarginType.PSNEXT:
					return resultSummary.PSNEXT.testResultType;
				case MarginType.RL:
					return resultSummary.RL.testResultType;
				default:
					// Unknown margin types are reported as FAIL rather than throwing.
					return ResultType.FAIL;
			}
		}
		
		// ************** processDataMarginValue()  functions  *****************
		private LocalAndRemoteGraphPlotInfo getLocalAndRemoteGraphPlotInfo(SigmaTestResult s, GraphViewMindData grphData)
		{
			return getLocalAndRemoteGraphPlotInfo(s, grphData, false);
		}
		
		private LocalAndRemoteGraphPlotInfo getLocalAndRemoteGraphPlotInfo(SigmaTestResult s, GraphViewMindData grphData, bool getAllPlotsUnconditional)
		{
			var localData = s.cuTestResultFullManaged.MeasData.LocalMeasData;
			var remoteData = s.cuTestResultFullManaged.MeasData.RemoteMeasData;
			GraphPlotInfo localGraphInfo = null;
			GraphPlotInfo remoteGraphInfo = null;
			
			switch (grphData.marginType) {
				case MarginType.RL:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(localData.RL_SweepFreq, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(remoteData.RL_SweepFreq, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.IL:
					// IL has no remote branch, so Remote stays null and only local series reach
					// CombinedListOfFloat.
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(localData.IL_SweepFreq, grphData, true, getAllPlotsUnconditional);
					break;
				case MarginType.PSACRN:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(localData.PSACRN_SweepFreq, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(remoteData.PSACRN_SweepFreq, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.PSACRF:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(localData.PSACRF_SweepFreq, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(remoteData.PSACRF_SweepFreq, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.PSNEXT:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(localData.PSNEXT_SweepFreq, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairwiseRFManaged>(remoteData.PSNEXT_SweepFreq, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.NEXT:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboRFManaged>(localData.NEXT_PairCombo, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboRFManaged>(remoteData.NEXT_PairCombo, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.ACRN:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboRFManaged>(localData.ACRN_PairCombo, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboRFManaged>(remoteData.ACRN_PairCombo, grphData, false, getAllPlotsUnconditional);
					break;
				case MarginType.ACRF:
					localGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboACRFManaged>(localData.ACRF_PairComboAcrf, grphData, true, getAllPlotsUnconditional);
					remoteGraphInfo = GetGraphPlotInfoFromTestPairwiseRFManaged<TestPairComboACRFManaged>(remoteData.ACRF_PairComboAcrf, grphData, false, getAllPlotsUnconditional);
					break;
			}
			
			LocalAndRemoteGraphPlotInfo g = LocalAndRemoteGraphPlotInfo.GetEmptyContainer();
			g.Local = localGraphInfo;
			g.Remote = remoteGraphInfo;
			
			// Combined order is all local series first, then all remote series. Indices into
			// CombinedListOfFloat depend on that order.
			if (localGraphInfo != null)
				g.CombinedListOfFloat.AddRange(localGraphInfo.arrayOfFloat);
			if (remoteGraphInfo != null)
				g.CombinedListOfFloat.AddRange(remoteGraphInfo.arrayOfFloat);
			
			return g;
		}
		
		/// <summary>
		/// 'getGraphViewMindStateFromPlotId() - Given unique worst margin plot id, temporarily converts it to graph VIEWMIND STATE.
		/// 'Example: PlotId of 0->(mindstate.local || mindstate.pair12)
		/// 
		/// 'unique worst margin plot id = the pair info only( from graphdata.worstplotid) - NOT local/remote info!
		/// </summary>
		/// <param name="id"></param>
		/// <param name="m"></param>
		/// <param name="devicetype"></param>
		/// <returns></returns>
		private GraphViewMindState getGraphViewMindStateFromPlotId(int id, MarginType m, SYNELOR_DeviceType devicetype)
		{
			// Config serves as a "not matched" marker. No pair mapping yields it, so the check
			// below can detect an unknown id.
			GraphViewMindState pairdata = GraphViewMindState.Config;
			
			switch (m) {
				// 4 PAIR PROCESS
				case MarginType.IL:
				case MarginType.RL:
				case MarginType.PSNEXT:
				case MarginType.PSACRF:
				case MarginType.PSACRN:
					// The id is the position within the margin type's series order (4 pairs, 12
					// ACRF combos or 6 combos). It carries no local/remote information; devicetype
					// supplies that.
					switch ((PairwiseRF)id) {
						case PairwiseRF.PAIR_12:
							pairdata = GraphViewMindState.Pair12;
							break;
						case PairwiseRF.PAIR_36:
							pairdata = GraphViewMindState.Pair36;
							break;
						case PairwiseRF.PAIR_45:
							pairdata = GraphViewMindState.Pair45;
							break;
						case PairwiseRF.PAIR_78:
							pairdata = GraphViewMindState.Pair78;
							break;
					}
					break;
					// 12 PAIR PROCESS (6 will be discarded as a result)
				case MarginType.ACRF:
					switch ((PairComboACRF)id) {
						case PairComboACRF.PAIR_ACRF_1278:
							pairdata = GraphViewMindState.Pair1278;
							break;
						case PairComboACRF.PAIR_ACRF_3612:
							pairdata = GraphViewMindState.Pair3612;
							break;
						case PairComboACRF.PAIR_ACRF_4512:
							pairdata = GraphViewMindState.Pair4512;
							break;
						case PairComboACRF.PAIR_ACRF_4536:
							pairdata = GraphViewMindState.Pair4536;
							break;
						case PairComboACRF.PAIR_ACRF_7836:
							pairdata = GraphViewMindState.Pair7836;
							break;
						case PairComboACRF.PAIR_ACRF_7845:
							pairdata = GraphViewMindState.Pair7845;
							break;
						case PairComboACRF.PAIR_ACRF_7812:
							pairdata = GraphViewMindState.Pair7812;
							break;
						case PairComboACRF.PAIR_ACRF_1236:
							pairdata = GraphViewMindState.Pair1236;
							break;
						case PairComboACRF.PAIR_ACRF_1245:
							pairdata = GraphViewMindState.Pair1245;
							break;
						case PairComboACRF.PAIR_ACRF_3645:
							pairdata = GraphViewMindState.Pair3645;
							break;
						case PairComboACRF.PAIR_ACRF_3678:
							pairdata = GraphViewMindState.Pair3678;
							break;
						case PairComboACRF.PAIR_ACRF_4578:
							pairdata = GraphViewMindState.Pair4578;
							break;
					}
					break;
					// 6 PAIR PROCESS
				case MarginType.NEXT:
				case MarginType.ACRN:
					switch ((PairComboRF)id) {
						case PairComboRF.PAIR_1236:
							pairdata = GraphViewMindState.Pair1236;
							break;
						case PairComboRF.PAIR_1245:
							pairdata = GraphViewMindState.Pair1245;
							break;
						case PairComboRF.PAIR_1278:
							pairdata = GraphViewMindState.Pair1278;
							break;
						case PairComboRF.PAIR_3645:
							pairdata = GraphViewMindState.Pair3645;
							break;
						case PairComboRF.PAIR_3678:
							pairdata = GraphViewMindState.Pair3678;
							break;
						case PairComboRF.PAIR_4578:
							pairdata = GraphViewMindState.Pair4578;
							break;
					}
					break;
			}
			
			if(pairdata == GraphViewMindState.Config)
				throw new NotSupportedException();
			
			// Any device type other than DEVICE_LOCAL is treated as remote.
			GraphViewMindState localOrRemoteData = devicetype == SYNELOR_DeviceType.DEVICE_LOCAL ? GraphViewMindState.Local : GraphViewMindState.Remote;
			
			// For example, id 0 for RL on the local device gives Local | Pair12.
			return localOrRemoteData | pairdata;
		}
		
		/// <summary>
		/// 'getIdFromGraphViewMindState() - Given a view mind state, returns the location of the pair or pair combination on the worst plot lstAddAtLast struct. NOTE: Does not store device local information.
		/// </summary>
		/// <param name="state"></param>
		/// <param name="m"></param>
		/// <returns></returns>
		private int getIdFromGraphViewMindState(GraphViewMindState state, MarginType m)
		{
			// The local/remote bits are stripped first so that only the pair or combo value is
			// matched below.
			state = this.GetPairsOnly(state);
			switch (m) {
				case MarginType.IL:
				case MarginType.RL:
				case MarginType.PSNEXT:
				case MarginType.PSACRF:
				case MarginType.PSACRN:
					// These ids must stay equal to the positions used in
					// getSortedListFloatArrayFromTestPairwiseRFManaged and
					// getGraphViewMindStateFromPlotId. They are used as indices into the per-plot
					// worst margin and worst value arrays.
					switch (state) {
						case GraphViewMindState.Pair12:
							return 0;
						case GraphViewMindState.Pair36:
							return 1;
						case GraphViewMindState.Pair45:
							return 2;
						case GraphViewMindState.Pair78:
							return 3;
					}
					break;
				case MarginType.ACRF:
					switch (state) {
						case GraphViewMindState.Pair1278:
							return 0;
						case GraphViewMindState.Pair3612:
							return 1;
						case GraphViewMindState.Pair4512:
							return 2;
						case GraphViewMindState.Pair4536:
							return 3;
						case GraphViewMindState.Pair7836:
							return 4;
						case GraphViewMindState.Pair7845:
							return 5;
						case GraphViewMindState.Pair7812:
							return 6;
						case GraphViewMindState.Pair1236:
							return 7;
						case GraphViewMindState.Pair1245:
							return 8;
						case GraphViewMindState.Pair3645:
							return 9;
						case GraphViewMindState.Pair3678:
							return 10;
						case GraphViewMindState.Pair4578:
							return 11;
					}
					break;
				case MarginType.NEXT:
				case MarginType.ACRN:
					switch (state) {
						case GraphViewMindState.Pair1236:
							return 0;
						case GraphViewMindState.Pair1245:
							return 1;
						case GraphViewMindState.Pair1278:
							return 2;
						case GraphViewMindState.Pair3645:
							return 3;
						case GraphViewMindState.Pair3678:
							return 4;
						case GraphViewMindState.Pair4578:
							return 5;
					}
					break;
			}

			// Reached when the state has no pair part, such as Config or WorstPlot, or when the
			// pair is not valid for this margin type.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Number of series per device for the margin type. It limits the GetIndexOfMin searches to
		/// the valid part of the per-plot arrays.
		/// </summary>
		private int getNumPairsFromMargin(MarginType m)
		{
			switch (m) {
				case MarginType.IL:
				case MarginType.RL:
				case MarginType.PSNEXT:
				case MarginType.PSACRF:
				case MarginType.PSACRN:
					return 4;
				case MarginType.ACRF:
					return 12;
				case MarginType.NEXT:
				case MarginType.ACRN:
					return 6;
			}
			
			// Unknown margin type gives 0 series.
			return 0;
		}
		
		/// <summary>
		/// 'getUpdatedLimits()  Helper function - Get the updated limits directly from testresult
		/// </summary>
		/// <param name="m"></param>
		/// <param name="s"></param>
		/// <returns></returns>
		private float[] getUpdatedLimits(MarginType m, SigmaTestResult s)
		{
			var fLimits = s.cuTestResultFullManaged.UpdatedLimits;
			switch (m) {
				case MarginType.RL:
					return fLimits.fLimits_ReturnLoss;
				case MarginType.IL:
					return fLimits.fLimits_InsertionLoss;
				case MarginType.ACRF:
					return fLimits.fLimits_Acrf;
				case MarginType.ACRN:
					return fLimits.fLimits_AcrN;
				case MarginType.NEXT:
					return fLimits.fLimits_Next;
				case MarginType.PSACRF:
					return fLimits.fLimits_PsAcrf;
				case MarginType.PSACRN:
					return fLimits.fLimits_PsAcrN;
				case MarginType.PSNEXT:
					return fLimits.fLimits_PsNext;
			}
			// Unknown margin type gives null. Indexing the result would then throw.
			return null;
		}
		
		/// <summary>
		/// 'getTestResWorstMarginBasedFromMargin() - given Test Results and margin type, 
		/// returns a structure containing worst margin infomation -- worst margin is described by freq-plot combinations, value, location
		/// </summary>
		/// <param name="testResult"></param>
		/// <param name="marginType"></param>
		/// <returns></returns>
		private TestResultWorstMarginManaged getTestResWorstMarginBasedFromMargin(SigmaTestResult testResult, MarginType marginType)
		{
			var summary = testResult.cuTestResultFullManaged.SummaryResults;
			TestResultWorstMarginManaged worstmargin = null;
			switch (marginType) {
				case MarginType.ACRF:
					worstmargin = summary.ACRF;
					break;
				case MarginType.ACRN:
					worstmargin = summary.ACRN;
					break;
				case MarginType.IL:
					worstmargin = summary.IL;
					break;
				case MarginType.NEXT:
					worstmargin = summary.NEXT;
					break;
				case MarginType.PSACRF:
					worstmargin = summary.PSACRF;
					break;
				case MarginType.PSACRN:
					worstmargin = summary.PSACRN;
					break;
				case MarginType.PSNEXT:
					worstmargin = summary.PSNEXT;
					break;
				case MarginType.RL:
					worstmargin = summary.RL;
					break;
				default:
					throw new NotSupportedException();
			}
			
			return worstmargin;
		}
		
		/// <summary>
		/// 'getSortedListFloatArrayFromTestPairwiseRFManaged() - 
		/// Grabs list of float array from testpairwiseRF and sort it. Sorting is VERY IMPORTANT! Assumes 4 pairs in testpairwise RF,
		/// or 6 pairs in test pair combo. 
		/// </summary>
		/// <param name="testData"></param>
		/// <returns></returns>
		private List<float[]> getSortedListFloatArrayFromTestPairwiseRFManaged<T>(T testData)
		{
			// The order added below is the plot id order. It must match
			// getSortedGraphViewMindStateArray and getIdFromGraphViewMindState.
			if (testData == null)
				return null;
			
			List<float[]> lstofarr = new List<float[]>();
			
			if (typeof(T).Equals(typeof(TestPairwiseRFManaged))) {
				TestPairwiseRFManaged manTest = (TestPairwiseRFManaged)(object)testData;
				lstofarr.Add(manTest.fpair_12);
				lstofarr.Add(manTest.fpair_36);
				lstofarr.Add(manTest.fpair_45);
				lstofarr.Add(manTest.fpair_78);
			} else if (typeof(T).Equals(typeof(TestPairComboRFManaged))) {
				TestPairComboRFManaged manComboTest = (TestPairComboRFManaged)(object)testData;
				lstofarr.Add(manComboTest.fpair_1236);
				lstofarr.Add(manComboTest.fpair_1245);
				lstofarr.Add(manComboTest.fpair_1278);
				lstofarr.Add(manComboTest.fpair_3645);
				lstofarr.Add(manComboTest.fpair_3678);
				lstofarr.Add(manComboTest.fpair_4578);
			} else if (typeof(T).Equals(typeof(TestPairComboACRFManaged))) {
				TestPairComboACRFManaged manComboTest = (TestPairComboACRFManaged)(object)testData;
				lstofarr.Add(manComboTest.fpair_1278);
				lstofarr.Add(manComboTest.fpair_3612);
				lstofarr.Add(manComboTest.fpair_4512);
				lstofarr.Add(manComboTest.fpair_4536);
				lstofarr.Add(manComboTest.fpair_7836);
				lstofarr.Add(manComboTest.fpair_7845);
				lstofarr.Add(manComboTest.fpair_7812);
				lstofarr.Add(manComboTest.fpair_1236);
				lstofarr.Add(manComboTest.fpair_1245);
				lstofarr.Add(manComboTest.fpair_3645);
				lstofarr.Add(manComboTest.fpair_3678);
				lstofarr.Add(manComboTest.fpair_4578);
			}
			
			// For any other T, the list is empty, not null.
			return lstofarr;
		}
		
		/// <summary>
		/// 'getSortedListFloatsIndexedFromTestPairwiseRFManaged() - 
		/// Based on testpairwiseRF object and index given, get a sorted list of floats at index from the testpairwiseRF float arrays. Sorting is VERY IMPORTANT! Assumes 4 pairs in testpairwise RF,
		/// or 6 pairs in test pair combo. 
		/// </summary>
		/// <param name="testData"></param>
		/// <param name="idx"></param>
		/// <returns></returns>
		private List<float> getSortedListFloatsIndexedFromTestPairwiseRFManaged<T>(T testData, int idx)
		{
			if (testData == null)
				return null;
			
			List<float[]> arrfloat = this.getSortedListFloatArrayFromTestPairwiseRFManaged<T>(testData);
			List<float> lst = new List<float>();
			
			for (int i = 0; i < arrfloat.Count; i++)
				lst.Add(arrfloat[i][idx]);
			
			return lst;
		}
		
		// Part 1 : Graph for regular plots: Margin only (not entire graph)
		// There are two types of graphs possible for each margin mode -  1. One that shows both local and remote 2. One that shows either local or remote
		// Essentially it follows these 3 steps:
		//  (1) Get local plot, remote plot float information if required
		//  (2) Filter graph (mindstate(ViewMindState) ) graph information - remove unneeded ones, retaining the overall order of what will be plotted
		//  (3) Grab data, limits, margin based on xCrossLine, a cross index line to worst frequency.
		//  (the values of (1),(2),(3) are all based on the selected pairs)
		private PlotDataMarginData processDataMarginValue(SigmaTestResult s, GraphViewMindData grphData, int xCrossLine)
		{
			var localData = s.cuTestResultFullManaged.MeasData.LocalMeasData;
			var remoteData = s.cuTestResultFullManaged.MeasData.RemoteMeasData;
			var summaryData = s.cuTestResultFullManaged.SummaryResults; // unused
			var updatedLimits = s.cuTestResultFullManaged.UpdatedLimits; // unused
			
			bool shouldshowlocal = grphData.isShowLocal;
			bool shouldshowremote = grphData.isShowRemote;
			
			System.Collections.Generic.List<float> localValues = null;
			System.Collections.Generic.List<float> remoteValues = null;
			GraphViewMindState[] localStates = null;
			GraphViewMindState[] remoteStates = null;
			
			// (1) Grab local and/or remote state and values depending on state
			MarginType m = grphData.marginType;
			switch (m) {
				case MarginType.PSNEXT:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.PSNEXT_SweepFreq, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.PSNEXT_SweepFreq, xCrossLine);
					}
					break;
				case MarginType.PSACRN:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.PSACRN_SweepFreq, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.PSACRN_SweepFreq, xCrossLine);
					}
					break;
				case MarginType.PSACRF:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.PSACRF_SweepFreq, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.PSACRF_SweepFreq, xCrossLine);
					}
					break;
				case MarginType.RL:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.RL_SweepFreq, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.RL_SweepFreq, xCrossLine);
					}
					break;
				case MarginType.IL:
					// IL reads local data whenever either end is shown, because only local IL
					// series are plotted.
					if (shouldshowlocal || shouldshowremote) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.IL_SweepFreq, xCrossLine);
					}
					break;
				case MarginType.ACRF:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.ACRF_PairComboAcrf, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.ACRF_PairComboAcrf, xCrossLine);
					}
					break;
				case MarginType.ACRN:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.ACRN_PairCombo, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(remoteData.ACRN_PairCombo, xCrossLine);
					}
					break;
				case MarginType.NEXT:
					if (shouldshowlocal) {
						localStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
						localValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged(localData.NEXT_PairCombo, xCrossLine);
					}
					if (shouldshowremote) {
						remoteStates = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						remoteValues = getSortedListFloatsIndexedFromTestPairwiseRFManaged<TestPairComboRFManaged>(remoteData.NEXT_PairCombo, xCrossLine);
					}
					break;
				default:
					throw new NotSupportedException();
			}
			
			
			// States and values are added in the same order as the plotted series, local before
			// remote. The selection inside the utility sees them in that order.
			DataMarginSortingUtility marginSorter = new DataMarginSortingUtility(grphData.PairsIncluded);
			
			// (2) Filter the mindstates/(view mind states)
			if (shouldshowlocal && localStates != null && localValues != null) {
				for (int i = 0; i < localStates.Length; i++) {
					GraphViewMindState state = localStates[i];
					marginSorter.Add(state, localValues[i]);
				}
			}
			
			if (shouldshowremote && remoteStates != null && remoteValues != null) {
				for (int i = 0; i < remoteStates.Length; i++) {
					GraphViewMindState state = remoteStates[i];
					marginSorter.Add(state, remoteValues[i]);
				}
			}
			
			float[] updatedlimits = getUpdatedLimits(grphData.marginType, s);
			
			// (3) Grab Data, Margin, Limits
			bool probablysuccess = marginSorter.ProcessDataRow(m);
			// When ProcessDataRow finds nothing to report, null is returned. Callers must handle a
			// missing marker.
			if (probablysuccess) {
				float data = marginSorter.GetVal();
				// Limit and data are taken at the same sweep index xCrossLine, so the margin
				// belongs to the marker frequency.
				float margin = this.computeMargin(updatedlimits[xCrossLine], data, m);
				
				var plotdatamargin = PlotDataMarginData.GetEmptyContainer();
				plotdatamargin.graphState = marginSorter.GetMindState();
				plotdatamargin.data = data;
				plotdatamargin.margin = margin;
				plotdatamargin.idxFreqFromSweepFreq = xCrossLine;
				return plotdatamargin;
			} else {
				return null;
			}
		}
		
		private float computeMargin(float limit, float data, MarginType marginType)
		{
			return CopperUtilities.ComputeMargin(limit, data, marginType);
		}
		
		/// <summary>
		/// 'processDataMarginValuePairsOnly()  -- 
		/// Part 2: Used when mind state is set to pairs plot - graphs will now contain pairs only, either local or remote, combining both information does not happen like in the above graph.
		/// Essentially the same code as above except will always pick the mindstate 
		/// </summary>
		/// <param name="s"></param>
		/// <param name="grphData"></param>
		/// <param name="xCrossLine"></param>
		/// <returns></returns>
		private PlotDataMarginData processDataMarginValuePairsOnly(SigmaTestResult s, GraphViewMindData grphData, int xCrossLine)
		{			
			var m = grphData.marginType;
			
			// (1) Augment plot data to underlying TestPairwiseRFManaged structure - record state; preprocess values!  
			LocalAndRemoteGraphPlotInfo plotinfo = getLocalAndRemoteGraphPlotInfo(s, grphData);
			// Takes the first series at the cross line. This relies on the filtered plot info
			// holding only the series of the current state, as in PlotByPairs.
			float value = plotinfo.CombinedListOfFloat[0][xCrossLine];
			// Note: mcombined, cross line is based on Getworstmargin(), not this function
			
			// 3) Grab Data and Limits, freqinkhz, margin -- supplied
			float[] updatedlimits = getUpdatedLimits(m, s);
			
			PlotDataMarginData dataMarginReturning = PlotDataMarginData.GetEmptyContainer();
			dataMarginReturning.data = value;
			dataMarginReturning.margin = computeMargin(updatedlimits[xCrossLine], value, grphData.marginType);
			dataMarginReturning.idxFreqFromSweepFreq = xCrossLine;
			dataMarginReturning.graphState = grphData.graphState;
			
			return dataMarginReturning;
		}
		
		// ************** getWorstValue()  functions  *****************
		private TestResultWorstValueManaged getWorstValue(MarginType m, SigmaTestResult s, bool isLocal)
		{
			// Local data is used when isLocal is true; otherwise remote.
			RFCopperTestResultsManaged data = isLocal ? s.cuTestResultFullManaged.MeasData.LocalMeasData : s.cuTestResultFullManaged.MeasData.RemoteMeasData;
			switch (m) {
				case MarginType.RL:
					return data.WorstVal_RL;
				case MarginType.IL:
					return data.WorstVal_IL;
				case MarginType.PSACRF:
					return data.WorstVal_PSACRF;
				case MarginType.PSACRN:
					return data.WorstVal_PSACRN;
				case MarginType.PSNEXT:
					return data.WorstVal_PSNEXT;
				case MarginType.ACRF:
					return data.WorstVal_ACRF;
				case MarginType.ACRN:
					return data.WorstVal_ACRN;
				case MarginType.NEXT:
					return data.WorstVal_NEXT;
				default:
					throw new NotSupportedException();
			}
		}
		
		// ************** FindIndexOfTheFrequency()  *****************
		private int findIndexOfTheFrequency(float freqMHz,SigmaTestResult s)
		{
			// Frequency is converted to whole kHz by truncation. For example, 2.5 MHz gives 2500
			// kHz.
			int freqKHz = (int)(freqMHz * 1000);
			int[] nSweepFreq = s.cuTestResultFullManaged.MeasData.misMeasData.RFSweepFreq.nSweepFreq;
			int nTotalFreqPtsDisplay = s.cuTestResultFullManaged.MeasData.misMeasData.RFSweepFreq.nTotalFreqPtsDisplay;
			
			
			// Returns the first displayed sweep point at or above the frequency, so it rounds up
			// to the next point. -1 means the frequency is above every displayed point.
			for (int i = 0; i < nTotalFreqPtsDisplay; i++) {
				if (freqKHz <= nSweepFreq[i])
					return i;
			}
			return -1;
		}
		
		private int getFreqInKhzFromTestResult(SigmaTestResult s, int idx)
		{
			return s.cuTestResultFullManaged.MeasData.misMeasData.RFSweepFreq.nSweepFreq[idx];
		}
		
		// ************* GetWorstMarginData()
		public PlotDataMarginData GetWorstMarginData(SigmaTestResult testResult, GraphViewMindData graphData)
		{
			var m = graphData.marginType;
			var worstmargin = this.getTestResWorstMarginBasedFromMargin(testResult, m);  // for worst margin mode
			
			bool localFlag = graphData.isShowLocal;
			bool remoteFlag = graphData.isShowRemote;
			bool displayBoth = (localFlag && remoteFlag);
			
			var dataMarginPlotReturning = PlotDataMarginData.GetEmptyContainer();
			
			// Built unconditionally, ignoring the pair selection, so plot ids from the summary
			// index the right series in arrayOfFloat.
			var fullGraphPlot = getLocalAndRemoteGraphPlotInfo(testResult, grphData: graphData, getAllPlotsUnconditional: true);
			
			// (1) Get plot data - a double array is returned. 1st - the (pair combo or pair) , 2nd - the freq point plot
			// handles the display - using local flag and display both flag (from ViewMind struct)
			switch (graphData.graphSetting) {
				case GraphMindSetting.AllPairs:
				case GraphMindSetting.WorstPlotMargin:
					// Getthe worst from all segments -- max of 8 available
					if (displayBoth) {
						// With both ends shown, the overall worst point stored in the summary is
						// used directly. Its device decides whether local or remote series are
						// read.
						int worstmarginplotid = worstmargin.worstPlot.plotPairID;  // worst margin, in terms of (pair or pair combination)
						int worstmarginfreqidx = worstmargin.worstPlot.nWorstMarginFreq; // worst margin, in terms of index to graph point (315xMHz)
						dataMarginPlotReturning.margin = worstmargin.fWorstMargin;
						List<float[]> arr = null;
						SYNELOR_DeviceType worstdevicetype = worstmargin.worstPlot.worstPlotDevice;
						if (worstdevicetype == SYNELOR_DeviceType.DEVICE_LOCAL)
							arr = fullGraphPlot.Local.arrayOfFloat;
						else
							arr = fullGraphPlot.Remote.arrayOfFloat;
						
						dataMarginPlotReturning.data = arr[worstmarginplotid][worstmarginfreqidx];
						dataMarginPlotReturning.freqInKhz = getFreqInKhzFromTestResult(testResult, worstmarginfreqidx);
						dataMarginPlotReturning.graphState = this.getGraphViewMindStateFromPlotId(worstmarginplotid, m, worstdevicetype);  // this function needed to broaden scope of marginworst.worstPlotDevice
						dataMarginPlotReturning.idxFreqFromSweepFreq = worstmarginfreqidx;
						
						return dataMarginPlotReturning;
					} else {
						
						// Get the worst per plot margin( limit 7, range is (numpairs - 1), because index starts at 0)
						WorstMarginPerPlotManaged singleDeviceWorstMargin = null;
						// Only the first validPairs entries of the per-plot arrays hold data for
						// this margin type. For example, 4 for RL and 12 for ACRF.
						int validPairs = this.getNumPairsFromMargin(m);
						
						// float[][]
						GraphPlotInfo graphSingleDevice = null;
						int iPlotPairIDwithWorstMargin = -99999999;
						int iFreqPtIdxwithWorstMargin = -99999999;
						
						SYNELOR_DeviceType deviceType  = SYNELOR_DeviceType.DEVICE_LOCAL;
						
						// Local wins when only one end is displayed and both flags are somehow set
						// elsewhere. With neither flag set, singleDeviceWorstMargin stays null.
						if (localFlag) {
							graphSingleDevice = fullGraphPlot.Local;
							singleDeviceWorstMargin = worstmargin.Local; // graph display in terms of (pairs or pair combos and freq points) (4-1)*2, (12-1)*1, (6-1)*2
							deviceType = SYNELOR_DeviceType.DEVICE_LOCAL;
						} else if (remoteFlag) {
							graphSingleDevice = fullGraphPlot.Remote;
							singleDeviceWorstMargin = worstmargin.Remote;
							deviceType = SYNELOR_DeviceType.DEVICE_REMOTE;
						}
						
						// The plot with the lowest worst margin on this device. Its index is both
						// the plot id and the index into the full series list.
						iPlotPairIDwithWorstMargin = ArrayHelper.GetIndexOfMin(singleDeviceWorstMargin.fWorstMarginPerPlot, validPairs);
						iFreqPtIdxwithWorstMargin = singleDeviceWorstMargin.nWorstMarginFreqPerPlot[iPlotPairIDwithWorstMargin];
						
						dataMarginPlotReturning.margin = singleDeviceWorstMargin.fWorstMarginPerPlot[iPlotPairIDwithWorstMargin];
						dataMarginPlotReturning.idxFreqFromSweepFreq = iFreqPtIdxwithWorstMargin;
						dataMarginPlotReturning.freqInKhz = getFreqInKhzFromTestResult(testResult, iFreqPtIdxwithWorstMargin);
						dataMarginPlotReturning.data = graphSingleDevice.arrayOfFloat[iPlotPairIDwithWorstMargin][iFreqPtIdxwithWorstMargin];

						dataMarginPlotReturning.graphState = this.getGraphViewMindStateFromPlotId(iPlotPairIDwithWorstMargin, m, deviceType);
				
						return dataMarginPlotReturning;
					}
				case GraphMindSetting.PlotByPairs:
					GraphViewMindState state = graphData.graphState;
					// (1) Select plot type - Local or Remote plot - An graph will only contains local only, remote only, combined plot only - NEVER combined local and remote.
					var devicetype = this.DoesMindStateContains(state, GraphViewMindState.Local) == true ? SYNELOR_DeviceType.DEVICE_LOCAL : SYNELOR_DeviceType.DEVICE_REMOTE;
					WorstMarginPerPlotManaged graphdatasingledev = null;
					
					GraphPlotInfo graphinfo = null;
					graphdatasingledev = devicetype == SYNELOR_DeviceType.DEVICE_LOCAL ? worstmargin.Local : worstmargin.Remote;
					graphinfo = devicetype == SYNELOR_DeviceType.DEVICE_LOCAL ? fullGraphPlot.Local : fullGraphPlot.Remote;
					
					// (2) Select worst margin based on unique worstplotid(this is pair(combo) -only result, no local/remote gives 1 of 8 values
					// (ie. this.GetPairsOnly(), from a sucessful state will give you this uniqueId)
					int uniqueId = getIdFromGraphViewMindState(state, m);
					int idxFreqWithWorstFreq = graphdatasingledev.nWorstMarginFreqPerPlot[uniqueId];
					dataMarginPlotReturning.margin = graphdatasingledev.fWorstMarginPerPlot[uniqueId];
					dataMarginPlotReturning.idxFreqFromSweepFreq = idxFreqWithWorstFreq;
					// Index 0 holds the current state's series here, because in PlotByPairs only
					// that series survives filtering.
					dataMarginPlotReturning.data = graphinfo.arrayOfFloat[0][idxFreqWithWorstFreq]; // [0], as this based on GraphInfo return from GetPairswiseRFManaged based on arrFloat, this as arrFloat always allocated as various arrFloat type[1]
					
					// (3) Prepare final data reporting
					dataMarginPlotReturning.freqInKhz = getFreqInKhzFromTestResult(testResult, idxFreqWithWorstFreq);
					dataMarginPlotReturning.graphState = state;
					break;
			}
			
			return dataMarginPlotReturning;
		}
		
		// ************* GetWorstMarginData()
		public PlotDataMarginData GetWorstMarginData(SigmaTestResult testResult, GraphViewMindData graphData, int? xAxis)
		{
			// xAxis must have a value; Value on a null int? throws.
			int xCrossLine = xAxis.Value;
			PlotDataMarginData data = null;
			GraphViewMindState state = graphData.graphState;
			switch (graphData.graphSetting) {
				case GraphMindSetting.AllPairs:
					data = processDataMarginValue(testResult, graphData, xCrossLine);
					return data;
				case GraphMindSetting.PlotByPairs:
					data = processDataMarginValuePairsOnly(testResult, graphData, xCrossLine);
					return data;
				case GraphMindSetting.WorstPlotMargin:
					if (state == GraphViewMindState.WorstPlot) {
						GraphViewMindData worstPlotData = graphData.Clone();
						worstPlotData.graphSetting = GraphMindSetting.PlotByPairs;
						worstPlotData.graphState = graphData.worstPlotState;
						data = processDataMarginValuePairsOnly(testResult, worstPlotData, xCrossLine);
						// In the WorstPlot state, the reported state is the plot chosen by
						// GetGraphWorstPlotInfo rather than the WorstPlot marker state.
						data.graphState = graphData.worstPlotState;
						return data;
					} else {
						data = processDataMarginValue(testResult, graphData, xCrossLine);
						return data;
					}
				default:
					throw new NotSupportedException();
			}
		}
		
		public PlotDataMarginData GetWorstValueData(SigmaTestResult testResult, GraphViewMindData graphData)
		{
			var m = graphData.marginType;
			
			TestResultWorstMarginManaged worstmargin = getTestResWorstMarginBasedFromMargin(testResult, m);
			DelegateFloatArrIntSzReturnInt operandIdxWorstValue;
			
			// final plot of the function needs to be known to this in advance to reproduce the identical graph, that is 
			bool ArrayFloatIdxList_ZtoA_reverseforOrder = false;
			
			// For IL, the worst value is the largest; for the other margin types it is the
			// smallest. The order flag is passed on so that the same point is picked as on the
			// graph.
			if (m == MarginType.IL) {
				operandIdxWorstValue = ArrayHelper.GetIndexOfMax<float>;
				ArrayFloatIdxList_ZtoA_reverseforOrder = true;
			} else {
				operandIdxWorstValue = ArrayHelper.GetIndexOfMin<float>;
				ArrayFloatIdxList_ZtoA_reverseforOrder = false;
			}
			
			GraphViewMindState state = graphData.graphState;
			
			bool localflag = graphData.isShowLocal;
			bool remoteflag = graphData.isShowRemote;
			bool displayboth = localflag && remoteflag;
			PlotDataMarginData returningData = PlotDataMarginData.GetEmptyContainer();
			
			// Local or remote flag based on graphdata - data source where we grab min from
			var fullgraphinfo = getLocalAndRemoteGraphPlotInfo(testResult, grphData: graphData);
			
			// (0) MindState(graphdata) - anly plot state is selected
			bool IsAllPairs = false, IsWorstPlotMargin = false, IsPlotByPairs = false, IsGetWorstPlotMemberId = false;
			// WorstPlotMargin in its WorstPlot state behaves like PlotByPairs for the stored worst
			// plot. In its Config state, it behaves like AllPairs.
			switch (graphData.graphSetting) {
				case GraphMindSetting.WorstPlotMargin:
					if (state == GraphViewMindState.WorstPlot){
						IsGetWorstPlotMemberId = true;
						IsWorstPlotMargin = false;
					} else {
						IsGetWorstPlotMemberId = false;
						IsWorstPlotMargin = true;
					}
					break;
				case GraphMindSetting.AllPairs:
					IsAllPairs = true;
					break;
				case GraphMindSetting.PlotByPairs:
					IsPlotByPairs = true;
					break;
			}
			
			if (IsAllPairs || IsWorstPlotMargin) {
				TestResultWorstValueManaged data_local, data_remote;
				
				if (displayboth) {
					// All data from local, then remote(l->r)
					data_local = this.getWorstValue(m, testResult, true);
					data_remote = this.getWorstValue(m, testResult, false);
					
					// (b) Process eachplot
					GraphViewMindState[] lst_local = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
					GraphViewMindState[] lst_remote = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
						
					// States, values and frequency indices are concatenated in the same
					// local-then-remote order, so entry k of each list describes the same series.
					List<GraphViewMindState> lstMind = new List<GraphViewMindState>();
					lstMind.AddRange(lst_local);
					lstMind.AddRange(lst_remote);
						
					List<float> lstVal = new List<float>();
					lstVal.AddRange(data_local.value);
					lstVal.AddRange(data_remote.value);
						
					List<float> lstIdx = new List<float>();
					lstIdx.AddRange(data_local.arrIdx);
					lstIdx.AddRange(data_remote.arrIdx);
					
					GraphViewMindWorstValueUtility worstValueFinder = new GraphViewMindWorstValueUtility();
					
					// arrIdx holds sweep indices as floats. GetFreqIdx returns the chosen one as
					// an int for the limit and frequency lookups.
					for (int k = 0; k < lstMind.Count; k++)
						worstValueFinder.AddData(lstMind[k], lstIdx[k], lstVal[k], graphData.PairsIncluded);
						
					// (c) Extract the data row in the required order
					worstValueFinder.ExtractDataRow(ArrayFloatIdxList_ZtoA_reverseforOrder);
						
					// += Y AXIS = (on both graphs,),  -- calculate the lowest margin). other wise choose constrainted freqidx the minof that
					int freqidx = worstValueFinder.GetFreqIdx();
					float[] updatedlimits = this.getUpdatedLimits(m, testResult);
					
					returningData.data = worstValueFinder.GetVal();
					returningData.graphState = worstValueFinder.GetViewMindState();
					// The margin is computed against the limit at the worst value's own sweep
					// index, not at the cross line.
					returningData.margin = this.computeMargin(updatedlimits[freqidx], returningData.data, m);
					returningData.idxFreqFromSweepFreq = freqidx;
					returningData.freqInKhz = getFreqInKhzFromTestResult(testResult, freqidx);
						
					return returningData;
				} else  {
						
					TestResultWorstValueManaged data_combined = null;
					GraphViewMindState[] lst_combined = null;
						
					if (localflag) {
						data_combined = this.getWorstValue(m, testResult, true);
						lst_combined = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, true);
					} else if (remoteflag) {
						data_combined = this.getWorstValue(m, testResult, false);
						lst_combined = GraphViewMindStaticUtility.getSortedGraphViewMindStateArray(m, false);
					}
					
					GraphViewMindWorstValueUtility mp = new GraphViewMindWorstValueUtility();
					int i;

					// Requires at least one end shown; with neither, lst_combined is null.
					for (i = 0; i < lst_combined.Length; i++)
						mp.AddData(lst_combined[i], data_combined.arrIdx[i], data_combined.value[i], graphData.PairsIncluded);
					
					mp.ExtractDataRow(ArrayFloatIdxList_ZtoA_reverseforOrder);
					
					int freqidxworstvalexist = mp.GetFreqIdx();
					
					returningData.data = mp.GetVal();
					returningData.graphState = mp.GetViewMindState();
					returningData.margin = this.computeMargin(this.getUpdatedLimits(m, testResult)[freqidxworstvalexist], returningData.data, m);
					returningData.idxFreqFromSweepFreq = freqidxworstvalexist;
					returningData.freqInKhz = getFreqInKhzFromTestResult(testResult, freqidxworstvalexist);
					
					return returningData;
				
				}
			} else if (IsPlotByPairs || IsGetWorstPlotMemberId) {
				GraphViewMindState actualstate = graphData.graphState;
				if (IsGetWorstPlotMemberId) {
					actualstate = graphData.worstPlotState;
				}
				int plotpairid = this.getIdFromGraphViewMindState(actualstate, m);
				bool localfinal = this.DoesMindStateContains(actualstate, GraphViewMindState.Local);
				TestResultWorstValueManaged manTestWorst = this.getWorstValue(m, testResult, localfinal);
				
				returningData.data = manTestWorst.value[plotpairid];
				returningData.graphState = actualstate;
				// The stored sweep index is a float and is truncated to int for indexing.
				int findfreqid = (int)manTestWorst.arrIdx[plotpairid];
				returningData.margin = this.computeMargin(this.getUpdatedLimits(m, testResult)[findfreqid], returningData.data, m);
				returningData.idxFreqFromSweepFreq = findfreqid;
				returningData.freqInKhz = getFreqInKhzFromTestResult(testResult, findfreqid);
				
				return returningData;
			}
			
			// Reached only for a setting outside the three known ones.
			return null;
		}
		
		// ************* GetGraphWorstPlotInfo()
		public GraphPlotInfo GetGraphWorstPlotInfo(GraphPlotInfo g, SigmaTestResult s, GraphViewMindData graphData)
		{
			// (0) Obtain the data flags needed
			bool localflag = graphData.isShowLocal;
			bool remoteflag = graphData.isShowRemote;
			bool displayboth = localflag && remoteflag;
			MarginType m = graphData.marginType;
			
			// (1) Get worst margin sets the worstmark per plot,		 
			TestResultWorstMarginManaged worstmargin = this.getTestResWorstMarginBasedFromMargin(s, m);
			
			// (1a) Get plot isShowLocalRemote of single plot
			if (displayboth) {
				// pairsonlympstate == plotid from worstmargin (should only be a unique id only contains pair(combo)infomation)
				// (plotid is the location in the struct that contains the pair(and tpair combo for acrf) information only)
				int plotid = worstmargin.worstPlot.plotPairID;
				
				var graphInfoCurPlot = GraphPlotInfo.GetEmptyContainer();
				graphInfoCurPlot.arrayOfFloat.Add(g.arrayOfFloat[plotid]);
				
				this.mWorstPlotState = g.graphViewMindState[plotid];
				// A new container is returned so that g and its states remain unchanged for the
				// plot being drawn.
				graphInfoCurPlot.color.Add(GraphViewMindStaticUtility.PlotGetColor(this.mWorstPlotState, this.getPlotColorArray())); // don't want to change the current executing plot mindstate, so a new structure is used for this
				graphInfoCurPlot.graphViewMindState.Add(this.mWorstPlotState);
				
				return graphInfoCurPlot;
			} else {
				
				WorstMarginPerPlotManaged graphdatasingledev = null;
				int validPairs = this.getNumPairsFromMargin(m);
				
				// Variables for display plot
				GraphPlotInfo graphSingleDevice = null;

				var localAndRemote = getLocalAndRemoteGraphPlotInfo(s, graphData, true);
				
				if (localflag) {
					graphSingleDevice = localAndRemote.Local;
					graphdatasingledev = worstmargin.Local;
				} else if (remoteflag) {
					graphSingleDevice = localAndRemote.Remote;
					graphdatasingledev = worstmargin.Remote;
				}
				
				// Lowest worst margin among the first validPairs plots of the shown device. For
				// example, with per-plot margins [3.1, -0.4, 2.0, 5.5] for RL, this gives id 1.
				int idMinFromWorstMarginPerPlot = ArrayHelper.GetIndexOfMin(graphdatasingledev.fWorstMarginPerPlot, validPairs);
				
				// Set the worst plot state
				this.mWorstPlotState = graphSingleDevice.graphViewMindState[idMinFromWorstMarginPerPlot];
				
				// Generate the single plot for displaying at worst plot
				var graphInfoCurPlot = GraphPlotInfo.GetEmptyContainer();
				graphInfoCurPlot.arrayOfFloat.Add(graphSingleDevice.arrayOfFloat[idMinFromWorstMarginPerPlot]);
				graphInfoCurPlot.color.Add(GraphViewMindStaticUtility.PlotGetColor(this.mWorstPlotState, this.getPlotColorArray()));
				graphInfoCurPlot.graphViewMindState.Add(this.mWorstPlotState);
				
				return graphInfoCurPlot;
			}
			
		}
		

	}
}
