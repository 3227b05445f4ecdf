/*
 * Builds chart series for a frequency plot: a hidden X_AXIS series that carries the x values, then
 * optional limit-margin series, then one series per measurement plot, all sign-flipped when the
 * plot direction is negative. GraphInfo holds every input, and UiGraphUtility consumes it.
 * UiGraphUtility records in xAxisIndex where X_AXIS sits, and ClearGraph relies on that index to
 * keep X_AXIS while removing every other series. UiGraphUtilityLocator wraps one chart and one
 * UiGraphUtility and loads the X axis as soon as it is constructed. Static helpers read, clamp,
 * step and set the X-axis cross line, either as a raw value or by looking up a value at an index
 * in the axis series.
 */
using Renvaren.UICharts;
using Renvaren.Controls.OutlookControls.SVG;
using System;
using System.Drawing;
using Sigma.Model.Utilities;
using Sigma.Model.Data;
using Sigma.Model;
using Sigma.Model.ViewMind;
namespace BelnoLor.Base
{
    /// <summary>
    /// Input bundle for ClearAndLoadGraphData. limitMarginData, xFreqPointsInt and each array in
    /// graphPlotInfo are read at indices 0 to numPointsToDisplay-1, so each must be at least that
    /// long. Either xFreqPoints or xFreqPointsIdx becomes the X_AXIS values, depending on
    /// useFreqIdxInsteadOfData.
    /// </summary>
    public class GraphInfo
    {
        public UIChart uiChart;
        public int numPlots;
        public int numPointsToDisplay;
        /// <summary>
        /// Multiplied by 1000 before it is compared with xFreqPointsInt; limit points above the
        /// product are drawn as NaN gaps. For example, 250 cuts off every point above 250000.
        /// </summary>
        public int limitMaxFreq;
        public int maxNumPoints;
        public MarginType marginType;
        /// <summary>
        /// Limit value per point. Entries that fail CopperUtilities.IsLimitValueValid become NaN
        /// gaps instead of plotted values.
        /// </summary>
        public float[] limitMarginData;
        public Type3dBruleManaged type3dbRuleManaged;
        public double[] xFreqPoints ;
        public int[] xFreqPointsInt ;
        public double[] xFreqPointsIdx;
        public GraphPlotInfo graphPlotInfo ;
        /// <summary>
        /// Negative flips the sign of every limit and measurement value that is drawn.
        /// </summary>
        public PlotDirection plotDirection;
        public bool bDrawMargin;
        public bool useFreqIdxInsteadOfData;
        /// <summary>
        /// Starts with margin drawing on, frequency values rather than indices for the X axis, and
        /// an empty plot list. The caller fills the remaining fields, and the arrays stay null
        /// until they are set.
        /// </summary>
        public static GraphInfo GetEmptyContainer()
        {
            GraphInfo g = new GraphInfo();
            g.bDrawMargin = true;
            g.graphPlotInfo = GraphPlotInfo.GetEmptyContainer();
            g.useFreqIdxInsteadOfData = false;
            return g;
        }
        public TestLimitGrade testLimitGrade;
    }
    public class UiGraphUtility
    {
        /// <summary>
        /// Position of the X_AXIS series, set by ClearAndLoadNumericXAxisArgumentToGraph. Until
        /// then it holds INVALID_X_IDX, which matches no real index, so ClearGraph would remove
        /// series starting from the first one.
        /// </summary>
        private int xAxisIndex = -5;
        const int INVALID_X_IDX = -5;
        /// <summary>
        /// Hides point labels and markers so that only the line itself is drawn.
        /// </summary>
        private void setSeriesCommonAttrib(Renvaren.UICharts.Series s)
        {
            s.Labels.DisplayType = Renvaren.UICharts.PointDisplayType.Never;
            s.Markers.DisplayType = Renvaren.UICharts.PointDisplayType.Never;
        }

        public void ClearAndLoadNumericXAxisArgumentToGraph(UIChart uiChart)
        {
            // Clearing first means X_AXIS is added to an empty list, so the recorded index is 0.
            uiChart.Series.Clear();

            NumericSeries xAxis = new NumericSeries();
            // A zero ARGB value has zero alpha, so the series is invisible and only supplies x
            // values.
            xAxis.Color = Color.FromArgb(0);
            xAxis.Name = "X_AXIS";
            xAxis.DisplayType = Renvaren.UICharts.DisplayType.Points;
            xAxis.ViewType = Renvaren.UICharts.ViewType.Line;
            setSeriesCommonAttrib(xAxis);
            uiChart.Series.Add(xAxis);

            this.xAxisIndex = uiChart.Series.IndexOf(xAxis);
        }
        public  void ClearGraph(UIChart uiChart)
        {
            // Each pass removes one series that is not X_AXIS, then breaks out and rescans, so the
            // foreach never continues over a collection that has just changed. The loop stops when
            // one series remains.
            while (uiChart.Series.Count != 1)
            {
                int indexToRemove = -1;
                foreach (Renvaren.UICharts.Series s in uiChart.Series)
                {
                    indexToRemove = uiChart.Series.IndexOf(s);
                    if (indexToRemove != xAxisIndex)
                    {
                        uiChart.Series.RemoveAt(indexToRemove);
                        break;
                    }
                }
            }
        }
        public void AddSeriesToGraph(UIChart uichart, NumericSeries nser)
        {
            // Measurement and margin series use Spline, while X_AXIS uses Line.
            nser.ViewType = Renvaren.UICharts.ViewType.Spline;
            setSeriesCommonAttrib(nser);
            uichart.Series.Add(nser);
        }
        public  void ClearAndLoadGraphData(GraphInfo graphInfo)
        {
            UIChart uiChart = graphInfo.uiChart;
            int numPointsToDisplay = graphInfo.numPointsToDisplay;
            int numPlots = graphInfo.numPlots;
            bool bAddedMargin = false;
            MarginType mType = graphInfo.marginType;
            int max_f = graphInfo.limitMaxFreq*1000;
            float[] limitMarginData =  graphInfo.limitMarginData;
            int multiplier = 1;
            if (graphInfo.plotDirection == PlotDirection.Negative)
            {
                multiplier = -1;
            }
            //
            // This loads X values  into X_AXIS, to be done ONCE FOR A CLEAN REDRAW
            //
            ClearAndLoadNumericXAxisArgumentToGraph(uiChart);
            // Need the reference now...
            NumericSeries s_xAxis = (NumericSeries)uiChart.Series[xAxisIndex];

            // Sets the X_AXIS values to point indices when useFreqIdxInsteadOfData is set, and to
            // frequency values otherwise.
            if (graphInfo.useFreqIdxInsteadOfData)
            {
                s_xAxis.Values = graphInfo.xFreqPointsIdx;
            }
            else
            {
                s_xAxis.Values = graphInfo.xFreqPoints;

            }
            
           
            //
            // ADD THE LIMIT DATA
            //
            if (graphInfo.bDrawMargin)
            {   
                double [] dataForLimit;
                bool bAdded1stMarginSeries = false;
                bool bAdded2ndMarginSeries = false;

                int[] xFreqPointsInt = graphInfo.xFreqPointsInt;
                float limitVal;
                bool doing3dbMarginComputation = false;
                int idx3db = 0;
                // The split margin is used only when the 3dB rule was applied and mType is a
                // supported rule type. Positive_3dB_RULE splits at IL_3dB_freqPts. The 4dB rule
                // types split at IL_4dB_freqPts, but only for grades at or above LIMIT_CAT_7A. Any
                // other case falls back to a single margin series.
                if (graphInfo.type3dbRuleManaged.b3dB_Rule_Applied)
                {
                    idx3db = graphInfo.type3dbRuleManaged.IL_3dB_freqPts;
                    doing3dbMarginComputation = true;
                    switch (mType)
                    {
                        case MarginType.Positive_3dB_RULE:
                        {
                            idx3db = graphInfo.type3dbRuleManaged.IL_3dB_freqPts;
                            break;
                        }
                        case MarginType.Positive_4dB_RULE:
                        case MarginType.Negative_4dB_RULE:
                        case MarginType.Symmetric_4dB_RULE:
                        case MarginType.Symmetric_4dB_RULE_INVERTED:
                        {
                            // only affects cat 7A
                            if (graphInfo.testLimitGrade >= TestLimitGrade.LIMIT_CAT_7A)
                            {
                                idx3db = graphInfo.type3dbRuleManaged.IL_4dB_freqPts;
                            }
                            else
                            {
                                doing3dbMarginComputation = false;
                            }
                            break;
                        }
                        default:
                        {
                            doing3dbMarginComputation = false;
                            break;
                        }
                    }
                    // A split index of 0 would put every point in 1ST_MARGIN, so it counts as no
                    // split and the single-series path runs instead.
                    if (idx3db == 0)
                    {
                        doing3dbMarginComputation = false;
                    }
                }

                if (doing3dbMarginComputation)
                {
                    //-- 3db margin
                    dataForLimit = new double[numPointsToDisplay];
                    double[] dataForAfter3db = new double[numPointsToDisplay];
                    // Each valid, in-range point goes into exactly one of the two arrays and is
                    // NaN in the other. Example: with idx3db 3 and five points, indices 0 to 2
                    // fill the green 2ND_MARGIN series and indices 3 to 4 fill the red 1ST_MARGIN
                    // series. An invalid or out-of-range point is NaN in both.
                    for (int i = 0; i < numPointsToDisplay; i++)
                    {
                        limitVal = multiplier * limitMarginData[i];
                        int freq = xFreqPointsInt[i];
                        if ((xFreqPointsInt[i] <= max_f) && CopperUtilities.IsLimitValueValid(limitMarginData[i]))
                        {
                            if (i >= idx3db)
                            {
                                dataForLimit[i] = limitVal;
                                dataForAfter3db[i] = Double.NaN;
                                if (bAdded1stMarginSeries == false)
                                {
                                    bAdded1stMarginSeries = true;
                                }
                            }
                            else
                            {
                                dataForLimit[i] = Double.NaN;
                                dataForAfter3db[i] = limitVal;
                                if (bAdded2ndMarginSeries == false)
                                {
                                    bAdded2ndMarginSeries = true;
                                }

                            }
                        }
                        else
                        {
                            dataForLimit[i] = Double.NaN;
                            dataForAfter3db[i] = Double.NaN;
                        }
                    }
                    // Each series is added only if it received at least one value. 2ND_MARGIN is
                    // added before 1ST_MARGIN in the series order.
                    if (bAdded2ndMarginSeries)
                    { AddSeriesToGraph(uiChart, new NumericSeries(Color.Green, "2ND_MARGIN", dataForAfter3db)); }
                    if (bAdded1stMarginSeries)
                    { AddSeriesToGraph(uiChart, new NumericSeries(Color.Red, "1ST_MARGIN", dataForLimit)); }
                } 
                // Runs whenever the split was not chosen, including when the 3dB rule checks above
                // turned it off.
                if(doing3dbMarginComputation == false)
                {
                    dataForLimit = new double[numPointsToDisplay];
                    for (int i = 0; i < numPointsToDisplay; i++)
                    {   
                        // now lets draw if possible, else put NaN
                        if (CopperUtilities.IsLimitValueValid(limitMarginData[i]))
                        {
                            if (xFreqPointsInt[i] <= max_f)
                            {
                                dataForLimit[i] = multiplier * limitMarginData[i];
                                bAddedMargin = true;
                            }
                            else
                            {
                                dataForLimit[i] = Double.NaN;
                            }
                        }
                        else
                        {
                            dataForLimit[i] = Double.NaN;
                        }

                    }
                    // bAddedMargin is true only if some point was plotted, so a margin that is
                    // entirely NaN adds no series.
                    if (bAddedMargin)
                    {
                        // mainly for g.h. cable frequency (5 mhz) that is before
                        // the minimum frequency of the plat, an NaN will be based for the 0th entry.
                        if(Double.IsNaN(dataForLimit[0]))
                        {
                            // Only index 0 is patched; later NaN entries stay as gaps.
                            dataForLimit[0] = 0.0;
                        }
                        AddSeriesToGraph(uiChart, new NumericSeries(Color.Red, "FIRST_MARGIN", dataForLimit));
                    }
                }
            }
            

            //
            // ADD THE MEASUREMENT DATA
            //
            graphDisplay(graphInfo, uiChart, multiplier);
        }
        /// <summary>
        /// Adds one spline series per entry in graphPlotInfo, using color k and the first
        /// numPointsToDisplay values of float array k, multiplied by multiplier and widened to
        /// double. Every series gets the same name, so they differ only by position and color.
        /// numPlots is read, but the loop count comes from graphPlotInfo.Count.
        /// </summary>
        private void graphDisplay(GraphInfo graphInfo, UIChart uiChart, int multiplier)
        {
            GraphPlotInfo graphPlotInfo = graphInfo.graphPlotInfo;
            int numPlots = graphInfo.numPlots;
            int numPointsToDisplay = graphInfo.numPointsToDisplay;
            System.Drawing.Color color;
            for (int k = 0; k < graphPlotInfo.Count; k++)
            {
                float[] dispData = graphPlotInfo.arrayOfFloat[k];
                color = graphPlotInfo.color[k];
                double[] dataMinVal = new double[numPointsToDisplay];
                for (int i = 0; i < numPointsToDisplay; i++)
                {
                    dataMinVal[i] = multiplier * dispData[i];
                }
                AddSeriesToGraph(uiChart, new NumericSeries(color, "NAME", dataMinVal));

            }

        }
        
        /// <summary>
        /// Clamps the current cross-line value into range without changing the chart. A value below
        /// 0 becomes 0, a value above TotalRange.Max becomes Max-1, and a value exactly equal to
        /// Max is returned unchanged. Only X is set in the returned point.
        /// </summary>
        public static Renvaren.Controls.OutlookControls.SVG.PointF GetCrossLine(UIChart uiChart)
        {
            float crosslineVal =(float)uiChart.AxisX.CrossLineValue;//This is in octaves-- Axis is log scale, x is logX
            if(crosslineVal < 0)
            {
                crosslineVal=  0;
            }
            else
            {
                if (crosslineVal > uiChart.AxisX.Series.TotalRange.Max)
                {
                    crosslineVal = (float)(uiChart.AxisX.Series.TotalRange.Max-1);

                }
            }
            return new Renvaren.Controls.OutlookControls.SVG.PointF() { X = crosslineVal };
        }
        /// <summary>
        /// Converts the current cross-line value into a position in the axis series with ToIndex
        /// and returns that position in X.
        /// </summary>
        public static Renvaren.Controls.OutlookControls.SVG.PointF GetCrossLineFromValueToIndex(UIChart uiChart)
        {
            
            float crosslineVal =(float)uiChart.AxisX.CrossLineValue;//This is in octaves-- Axis is log scale, x is logX
            int crosslineIdx = uiChart.AxisX.Series.ToIndex(crosslineVal);
            return new Renvaren.Controls.OutlookControls.SVG.PointF() { X = crosslineIdx };
        }
        /// <summary>
        /// Truncates the clamped cross-line value to an int, steps it by one, keeps the result
        /// within 0 to Count-1, and passes it to SetCrossLineValue as a value without any series
        /// lookup. Example: 4.7 becomes 4, increasing gives 5, and 5 is set only if it does not
        /// exceed TotalRange.Max.
        /// </summary>
        public static bool IncreaseOrDecreaseCrossLineValue(UIChart chart, bool increaseVal)
        {
            Renvaren.Controls.OutlookControls.SVG.PointF ptfLocation = GetCrossLine(chart);
            int crosslineIdx = (int)ptfLocation.X;
            crosslineIdx = increaseVal ? crosslineIdx + 1 : crosslineIdx - 1;

            if (crosslineIdx < 0) { crosslineIdx = 0; }
            if (crosslineIdx >= chart.AxisX.Series.Count) { crosslineIdx = chart.AxisX.Series.Count - 1; }
            return SetCrossLineValue(chart, crosslineIdx);

        }

        /// <summary>
        /// Index-based variant: moves one position in the axis series and sets the cross line to
        /// the value stored there. Each step therefore lands on an actual series value, however
        /// unevenly those values are spaced.
        /// </summary>
        public static bool IncreaseOrDecreaseCrossLineValueUseValue(UIChart chart, bool increaseVal)
        {
            Renvaren.Controls.OutlookControls.SVG.PointF ptfLocation = GetCrossLineFromValueToIndex(chart);
            int crosslineIdx = (int)ptfLocation.X;
            crosslineIdx = increaseVal ? crosslineIdx + 1 : crosslineIdx - 1;

            if (crosslineIdx < 0) { crosslineIdx = 0; }
            if (crosslineIdx >= chart.AxisX.Series.Count) { crosslineIdx = chart.AxisX.Series.Count - 1; }
            return SetCrossLineValueFromIndex(chart, crosslineIdx);

        }
        /// <summary>
        /// Truncates toward zero before the range check, so 7.9 is set as 7. Returns false and
        /// leaves the chart unchanged when the value is outside 0 to TotalRange.Max.
        /// </summary>
        public static bool SetCrossLineValue(UIChart chart, float crosslineVal)
        {
            float val = (int)crosslineVal;
            if (val < 0 || val > chart.AxisX.Series.TotalRange.Max) { return false; }
            chart.AxisX.CrossLineValue = val;
            return true;
        }
        public static bool SetCrossLineValueFromIndex(UIChart chart, float crosslineIdx)
        {
            object o = chart.AxisX.Series[(int)crosslineIdx];
            double v = Convert.ToDouble(o);
            chart.AxisX.CrossLineValue = v;
            return true;
        }
    }
    /// <summary>
    /// Binds one chart to a private UiGraphUtility so that callers through ILocatorGraphUtility
    /// need not pass the chart. The constructor loads X_AXIS so that xAxisIndex is valid before any
    /// ClearGraph call.
    /// </summary>
    public class UiGraphUtilityLocator : ILocatorGraphUtility
    {
        private UIChart mUIChart;
        private UiGraphUtility uigraphutil = new UiGraphUtility();
        public UiGraphUtilityLocator(UIChart uichart)
        {
            mUIChart = uichart;
            ClearAndLoadNumericXAxisArgumentToGraph();
        }
        public void ClearGraph()
        {
            uigraphutil.ClearGraph(mUIChart);
        }
        public void ClearAndLoadNumericXAxisArgumentToGraph()
        {
            uigraphutil.ClearAndLoadNumericXAxisArgumentToGraph(mUIChart);
        }
        /// <summary>
        /// Loads into g.uiChart, not the chart given to the constructor, and recomputes the
        /// helper's xAxisIndex from g.uiChart; ClearGraph later uses that index on mUIChart.
        /// g.xFreqPoints must be set even when indices are plotted, because its Length is read
        /// here.
        /// </summary>
        public void LoadGraph(GraphInfo g)
        {
            uigraphutil.ClearAndLoadGraphData(g);
            UIChart uiChart = g.uiChart;
            double xMax = ArrayHelper.GetMax(g.xFreqPoints, g.xFreqPoints.Length);
            int numPointsToDisplay = g.numPointsToDisplay;
            uiChart.AxisX.RangeMode = Renvaren.UICharts.RangeMode.ExactMinMax; // this does required lines and first datapoint touch--in upper and lower cases
        }

    }
 }
