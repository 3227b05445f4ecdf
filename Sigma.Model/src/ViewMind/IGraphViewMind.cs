/*
 * Graph view state for test plots: which sides and pairs are shown, the margin type, zoom level,
 * and the worst-value, worst-margin or free mode. It adds helpers that build plot info and
 * worst-case margin or value points from a SigmaTestResult and GraphViewMindData.
 * GraphViewMindState is a bit set that combines a side, a pair or pair combination, and mode bits;
 * GetPairsOnly and DoesMindStateContains take values of that set.
 */
using System.Collections.Generic;
using Sigma.Model.Data;
using System;
using System.Drawing;

namespace Sigma.Model.ViewMind
{
    public enum GraphMindSetting
    {
        AllPairs,
        PlotByPairs,
        WorstPlotMargin,
    }

    public enum GraphViewMindWorstParamMode
    {
        WorstValue,
        WorstMargin,
        Free
    }

    /// <summary>
    /// FitToWindow is 0 and Zoom2x to Zoom5x are 1 to 4; Zoom1x comes last with value 5, so numeric
    /// order does not follow magnification.
    /// </summary>
    public enum GraphZoomFactor
    {
        FitToWindow,
        Zoom2x,
        Zoom3x,
        Zoom4x,
        Zoom5x,
        Zoom1x,
    }

    /// <summary>
    /// Bits 0-1 are the sides, bits 2-5 single pairs, bits 6-17 the twelve two-pair combinations
    /// and bits 18-20 modes; e.g. Local | Pair36 = 1 | 8 = 9.
    /// </summary>
    [Flags]
    public enum GraphViewMindState
    {
        Local                                 = 1,
        Remote                              = 2,
        Pair12                               = (1 << 2),
        Pair36                               = (1 << 3),
        Pair45                               = (1 << 4),
        Pair78                               = (1 << 5),
        Pair4512                           = (1 << 6),
        Pair4536                           = (1 << 7),
        Pair4578                           = (1 << 8),
        Pair1236                           = (1 << 9),
        Pair1278                           = (1 << 10),
        Pair3678                           = (1 << 11),
        Pair1245                           = (1 << 12),
        Pair3645                           = (1 << 13),
        Pair7845                           = (1 << 14),
        Pair3612                           = (1 << 15),
        Pair7812                           = (1 << 16),
        Pair7836                           = (1 << 17),
        Config                             = (1 << 18),
        WorstPlot                         = (1 << 19),
        WorstPlotModeButDontShowWorstPlotYet = (1 << 20),
        /// <summary>
        /// Cal is an alias with the same bit (1 &lt;&lt; 18) as Config, so a value cannot tell the
        /// two apart.
        /// </summary>
        Cal = Config,
    }

    public interface IGraphViewMind
    {
        void Reset();
        void Next();
        List<PairwiseRF> PairsIncluded { set; }
        void SetPlotColorArray(Color[] colorArray);

        void SetMarginType(MarginType m);
        void SetSetting(GraphMindSetting g);

        void SetLocalDisplay(bool s);
        void SetRemoteDisplay(bool s);

        void SetZoomFactor(GraphZoomFactor s);
        void IncreaseZoom();
        void DecreaseZoom();

        void PostSetLocalAndRemoteBasedFromMarginType();

        GraphViewMindData GetData();

        bool ToggleWorstValueWorstMargin();

        void SetToWorstMarginIfModeIsFree();

        GraphPlotInfo GetGraphPlotInfoFromTestPairwiseRFManaged<T>(T testData, GraphViewMindData graphData, bool isLocal);

        ResultType GetResultType(MarginType m, SigmaTestResult s);

        PlotDataMarginData GetWorstMarginData(SigmaTestResult testResult, GraphViewMindData graphData);

        PlotDataMarginData GetWorstValueData(SigmaTestResult testResult, GraphViewMindData graphData);

        PlotDataMarginData GetWorstMarginData(SigmaTestResult testResult, GraphViewMindData graphData, int? xAxis);

        GraphViewMindState GetPairsOnly(GraphViewMindState state);

        bool DoesMindStateContains(GraphViewMindState fullstate, GraphViewMindState specificstate);

        void SetWorstMarginModeToFree();

        GraphPlotInfo GetGraphWorstPlotInfo(GraphPlotInfo g, Sigma.Model.Data.SigmaTestResult s, GraphViewMindData graphData);
    }
}
