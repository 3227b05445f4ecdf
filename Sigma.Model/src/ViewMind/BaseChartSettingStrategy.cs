/*
 * Builds the pair label shown on a chart by picking a strategy object from the selected
 * GraphMindSetting. All strategies share one static IGraphViewMind, which must be supplied through
 * SetIGraphViewMind before ChartPlotByPair builds a label. ZoomChartForScrollbarUtility turns
 * successive scrollbar positions into zoom commands by comparing each value with the previous one.
 */
using System;

namespace Sigma.Model.ViewMind
{
	public abstract class ABaseChartSettingStrategy
	{
		public const string STR_LOCAL = "Local : ";
		public const string STR_REMOTE = "Remote : ";
		
		protected static IGraphViewMind sIGraphViewMind;


		/// <summary>
		/// call this method before any other call.
		/// </summary>
		/// <param name="i"></param>
		public static void SetIGraphViewMind(IGraphViewMind i)
		{
			// Only the first non-null instance is kept; later calls are ignored once it is set.
			if (sIGraphViewMind == null)
			{
				sIGraphViewMind = i;
			}
		}

		/// <summary>
		/// get a subclass instance for the enum
		/// SetIGraphViewMind(IGraphViewMind i) must be called initially to set the interface instance.
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		public static ABaseChartSettingStrategy GetIChartSettingStrategy(GraphMindSetting g)
		{
			// Returns a new instance on every call, and null for any setting not listed.
			switch (g)
			{
				case GraphMindSetting.AllPairs:
					return new ChartAllPlot();
				case GraphMindSetting.PlotByPairs:
					return new ChartPlotByPair();
				case GraphMindSetting.WorstPlotMargin:
					return new WorstPlotMargin();
			}
			return null;
		}
		public abstract string GetPairInfoLabel(GraphViewMindData data, PlotDataMarginData pmargindata);

		/// <summary>
		/// Shared by the all-pairs and worst-margin strategies. When local or remote display is on,
		/// the label is the name of pmargindata.graphState; with both off it is null.
		/// </summary>
		protected string getPairInfoLabelForAllPlotAndWorstPlotMargin(GraphViewMindData data, PlotDataMarginData pmargindata)
		{
			string pairinfo = null;
			if (data.isShowLocal || data.isShowRemote)
			{
				pairinfo = "Lx+Rx";
				pairinfo = pmargindata.graphState.ToString();
			}
			else if (data.isShowLocal)
			{
				pairinfo = "Lx";
				pairinfo = pmargindata.graphState.ToString();
			}
			else if (data.isShowRemote)
			{
				pairinfo = "Rx";
				pairinfo = pmargindata.graphState.ToString();
			}
			return pairinfo;
		}
	}

	public class ChartAllPlot : ABaseChartSettingStrategy
	{
		public override string GetPairInfoLabel(GraphViewMindData data, PlotDataMarginData pmargindata)
		{
			return getPairInfoLabelForAllPlotAndWorstPlotMargin(data, pmargindata);
		}
	}

	public class ChartPlotByPair : ABaseChartSettingStrategy
	{
		public override string GetPairInfoLabel(GraphViewMindData data, PlotDataMarginData pmargindata)
		{
			string pairinfo = null;
			string leftInfo = null;
			GraphViewMindState tempstate = data.graphState;
			// The Local flag in the state picks the prefix; any state without it is labelled
			// Remote.
			if (sIGraphViewMind.DoesMindStateContains(tempstate, GraphViewMindState.Local))
			{
				leftInfo = ABaseChartSettingStrategy.STR_LOCAL;
			}
			else
			{
				leftInfo = ABaseChartSettingStrategy.STR_REMOTE;
			}
			
			// GetPairsOnly reduces the state to its pair part so it can be matched against a
			// single pair value below; any state not listed throws NotSupportedException.
			tempstate = sIGraphViewMind.GetPairsOnly(tempstate);
			switch (tempstate)
			{
				case GraphViewMindState.Pair12:
					pairinfo = "1,2";
					break;
				case GraphViewMindState.Pair36:
					pairinfo = "3,6";
					break;
				case GraphViewMindState.Pair45:
					pairinfo = "4,5";
					break;
				case GraphViewMindState.Pair78:
					pairinfo = "7,8";
					break;

				case GraphViewMindState.Pair4512:
					pairinfo = "4512";
					break;
				case GraphViewMindState.Pair4536:
					pairinfo = "4536";
					break;
				case GraphViewMindState.Pair4578:
					pairinfo = "4578";
					break;
				case GraphViewMindState.Pair1236:
					pairinfo = "1236";
					break;
				case GraphViewMindState.Pair1278:
					pairinfo = "1278";
					break;
				case GraphViewMindState.Pair3678:
					pairinfo = "3678";
					break;
				case GraphViewMindState.Pair1245:
					pairinfo = "1245";
					break;
				case GraphViewMindState.Pair3645:
					pairinfo = "3645";
					break;
				case GraphViewMindState.Pair7845:
					pairinfo = "7845";
					break;
				case GraphViewMindState.Pair3612:
					pairinfo = "3612";
					break;
				case GraphViewMindState.Pair7812:
					pairinfo = "7812";
					break;
				case GraphViewMindState.Pair7836:
					pairinfo = "7836";
					break;
				default:
					throw new NotSupportedException();
			}

			// STR_LOCAL already ends with a space, so the result reads, for example, "Local :
			// 1,2" with two spaces.
			return leftInfo + " " + pairinfo;
		}
	}

	public class WorstPlotMargin : ABaseChartSettingStrategy
	{
		public override string GetPairInfoLabel(GraphViewMindData data, PlotDataMarginData pmargindata)
		{
			return getPairInfoLabelForAllPlotAndWorstPlotMargin(data, pmargindata);
		}
	}

	public class ZoomChartScrollbarData
	{
		public const int MIN_VALUE_X_ZOOM_SCROLLBAR = 0;

		public bool doZoom;		//whether we actually zoom
		public bool zoomIn;		//zoom in instead of out
		public bool zoomFitToWindow;		// zoom to fit
		public int scrollbarValue;		//the new scroll bar value

		/// <summary>
		/// Default result meaning no zoom and no fit, with the scrollbar at its minimum.
		/// </summary>
		public static ZoomChartScrollbarData GetEmptyContainer()
		{
			ZoomChartScrollbarData dat = new ZoomChartScrollbarData();
			dat.doZoom = false;
			dat.zoomFitToWindow = false;
			dat.zoomIn = false;
			dat.scrollbarValue = MIN_VALUE_X_ZOOM_SCROLLBAR;
			return dat;
		}
	}

	
	/// <summary>
	/// Add the missing functionality to scrollbar/zoom plot
	/// </summary>
	public class ZoomChartForScrollbarUtility : IZoomChartForScrollbarUtility
	{
		/// <summary>
		/// Last scrollbar value seen; starts at 0, the minimum.
		/// </summary>
		private int mPrevScrollBar;

		/// <summary>
		/// pass in the scrollbarvalue. get back ZoomChartScrollbarData.
		/// </summary>
		/// <param name="scrollbarValue"></param>
		/// <returns></returns>
		public ZoomChartScrollbarData ScrollPositionChanged(int scrollbarValue)
		{
			ZoomChartScrollbarData zoomScroll = ZoomChartScrollbarData.GetEmptyContainer();
			int newScrollbarVal = scrollbarValue;

			// An unchanged value returns the empty container. Otherwise a move to 0 means fit to
			// window without zooming, a larger value zooms in, and a smaller nonzero value zooms
			// out. For example, 0 to 3 zooms in, 3 to 1 zooms out, and 1 to 0 fits the window.
			if (mPrevScrollBar != newScrollbarVal)
			{
				bool zoomIn = false;
				bool doZoom = true;
				if (newScrollbarVal == ZoomChartScrollbarData.MIN_VALUE_X_ZOOM_SCROLLBAR)
				{
					doZoom = false;
					zoomScroll.zoomFitToWindow = true;
				}
				else if (newScrollbarVal > mPrevScrollBar)
				{
					zoomIn = true;
				}
				zoomScroll.doZoom = doZoom;
				zoomScroll.zoomIn = zoomIn;

				mPrevScrollBar = newScrollbarVal;
			}
			return zoomScroll;
		}

		public void ResetScrollBarValue()
		{
			// After a reset, the next nonzero position is treated as a zoom in.
			mPrevScrollBar = ZoomChartScrollbarData.MIN_VALUE_X_ZOOM_SCROLLBAR;
		}
	}
}
