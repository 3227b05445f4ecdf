// Stand-in for the copper chart helpers (plot states, worst value / margin pickers) and the copper
// post processing (power sum and ACR-N curves) that no file of the project holds, written from
// their callers (CopperGraphViewMind, Database_1_0.CopperReader, the program's controller). The plot order is the one
// CopperGraphViewMind lists its series in.
using System;
using System.Collections.Generic;
using System.Drawing;
using Sigma.Model.Data;

namespace Sigma.Model.Data
{
    /// <summary>
    /// The twelve directional pair combinations of ACRF, in the block order of the ACRF arrays.
    /// </summary>
    public enum PairComboACRF
    {
        PAIR_ACRF_1278 = 0,
        PAIR_ACRF_3612,
        PAIR_ACRF_4512,
        PAIR_ACRF_4536,
        PAIR_ACRF_7836,
        PAIR_ACRF_7845,
        PAIR_ACRF_7812,
        PAIR_ACRF_1236,
        PAIR_ACRF_1245,
        PAIR_ACRF_3645,
        PAIR_ACRF_3678,
        PAIR_ACRF_4578,
    }
}

namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Plot states of the copper charts: which series a margin type has, in plot order, and
    /// whether a series belongs to the pairs the cable uses.
    /// </summary>
    public static class GraphViewMindStaticUtility
    {
        private const GraphViewMindState LOCAL_REMOTE = GraphViewMindState.Local | GraphViewMindState.Remote;

        private static readonly GraphViewMindState[] PAIRS = {
            GraphViewMindState.Pair12, GraphViewMindState.Pair36, GraphViewMindState.Pair45, GraphViewMindState.Pair78 };

        private static readonly GraphViewMindState[] COMBOS = {
            GraphViewMindState.Pair1236, GraphViewMindState.Pair1245, GraphViewMindState.Pair1278,
            GraphViewMindState.Pair3645, GraphViewMindState.Pair3678, GraphViewMindState.Pair4578 };

        private static readonly GraphViewMindState[] ACRF_COMBOS = {
            GraphViewMindState.Pair1278, GraphViewMindState.Pair3612, GraphViewMindState.Pair4512,
            GraphViewMindState.Pair4536, GraphViewMindState.Pair7836, GraphViewMindState.Pair7845,
            GraphViewMindState.Pair7812, GraphViewMindState.Pair1236, GraphViewMindState.Pair1245,
            GraphViewMindState.Pair3645, GraphViewMindState.Pair3678, GraphViewMindState.Pair4578 };

        private static MarginType sMarginType = MarginType.IL;

        /// <summary>
        /// The margin type whose series the next calls talk about.
        /// </summary>
        public static void ChangeShouldShowCurrentState(MarginType m)
        {
            sMarginType = m;
        }

        private static GraphViewMindState[] pairStatesOf(MarginType m)
        {
            switch (m)
            {
                case MarginType.NEXT:
                case MarginType.ACRN:
                    return COMBOS;
                case MarginType.ACRF:
                    return ACRF_COMBOS;
                default:
                    return PAIRS;
            }
        }

        /// <summary>
        /// The series states of a margin type in plot order, marked local or remote.
        /// </summary>
        public static GraphViewMindState[] getSortedGraphViewMindStateArray(MarginType m, bool isLocal)
        {
            GraphViewMindState[] pairs = pairStatesOf(m);
            GraphViewMindState side = isLocal ? GraphViewMindState.Local : GraphViewMindState.Remote;
            GraphViewMindState[] ret = new GraphViewMindState[pairs.Length];
            for (int i = 0; i < pairs.Length; i++)
            {
                ret[i] = pairs[i] | side;
            }
            return ret;
        }

        public static PlotCombinationData getPlotCombinationData(MarginType m)
        {
            PlotCombinationData p = new PlotCombinationData();
            p.Local = new List<GraphViewMindState>(getSortedGraphViewMindStateArray(m, true));
            p.Remote = new List<GraphViewMindState>(getSortedGraphViewMindStateArray(m, false));
            return p;
        }

        public static GraphViewMindState GetPairsOnly(GraphViewMindState state)
        {
            return state & ~LOCAL_REMOTE;
        }

        /// <summary>
        /// The pairs a pair or pair-combination state is made of.
        /// </summary>
        private static List<PairwiseRF> pairsOf(GraphViewMindState state)
        {
            List<PairwiseRF> ret = new List<PairwiseRF>();
            string name = GetPairsOnly(state).ToString();
            if (!name.StartsWith("Pair")) return ret;
            string digits = name.Substring(4);
            for (int i = 0; i + 1 < digits.Length; i += 2)
            {
                switch (digits.Substring(i, 2))
                {
                    case "12": ret.Add(PairwiseRF.PAIR_12); break;
                    case "36": ret.Add(PairwiseRF.PAIR_36); break;
                    case "45": ret.Add(PairwiseRF.PAIR_45); break;
                    case "78": ret.Add(PairwiseRF.PAIR_78); break;
                }
            }
            return ret;
        }

        /// <summary>
        /// A series is shown when every pair it is made of is one of the cable's pairs; with no
        /// pair list every series is shown.
        /// </summary>
        public static bool shouldShowCurrentState(GraphViewMindState state, List<PairwiseRF> pairsIncluded)
        {
            if (pairsIncluded == null) return true;
            List<PairwiseRF> pairs = pairsOf(state);
            if (pairs.Count == 0) return true;
            foreach (PairwiseRF p in pairs)
            {
                if (!pairsIncluded.Contains(p)) return false;
            }
            return true;
        }

        /// <summary>
        /// The colour of a series: its position in the plot order of the current margin type
        /// picks the colour.
        /// </summary>
        public static Color PlotGetColor(GraphViewMindState state, Color[] colors)
        {
            if (colors == null || colors.Length == 0) return Color.Black;
            GraphViewMindState pairOnly = GetPairsOnly(state);
            GraphViewMindState[] pairs = pairStatesOf(sMarginType);
            int idx = Array.IndexOf(pairs, pairOnly);
            if (idx < 0)
            {
                idx = Array.IndexOf(PAIRS, pairOnly);
                if (idx < 0) idx = Math.Max(0, Array.IndexOf(ACRF_COMBOS, pairOnly));
            }
            return colors[idx % colors.Length];
        }
    }

    /// <summary>
    /// Picks, at one frequency, the worst of the values of the shown series: the largest for IL,
    /// the smallest for the other parameters.
    /// </summary>
    public class DataMarginSortingUtility
    {
        private readonly List<PairwiseRF> mPairsIncluded;
        private readonly List<GraphViewMindState> mStates = new List<GraphViewMindState>();
        private readonly List<float> mValues = new List<float>();
        private float mVal;
        private GraphViewMindState mState;

        public DataMarginSortingUtility(List<PairwiseRF> pairsIncluded)
        {
            mPairsIncluded = pairsIncluded;
        }

        public void Add(GraphViewMindState state, float value)
        {
            mStates.Add(state);
            mValues.Add(value);
        }

        public bool ProcessDataRow(MarginType m)
        {
            bool found = false;
            for (int i = 0; i < mStates.Count; i++)
            {
                if (!GraphViewMindStaticUtility.shouldShowCurrentState(mStates[i], mPairsIncluded)) continue;
                float v = mValues[i];
                if (!found || (m == MarginType.IL ? v > mVal : v < mVal))
                {
                    mVal = v;
                    mState = mStates[i];
                    found = true;
                }
            }
            return found;
        }

        public float GetVal()
        {
            return mVal;
        }

        public GraphViewMindState GetMindState()
        {
            return mState;
        }
    }

    /// <summary>
    /// Picks the worst value among the per-series worst values of the shown series: the largest
    /// when asked for the reverse order (IL), else the smallest.
    /// </summary>
    public class GraphViewMindWorstValueUtility
    {
        private readonly List<GraphViewMindState> mStates = new List<GraphViewMindState>();
        private readonly List<float> mIdx = new List<float>();
        private readonly List<float> mValues = new List<float>();
        private int mChosen = -1;

        public void AddData(GraphViewMindState state, float freqIdx, float value, List<PairwiseRF> pairsIncluded)
        {
            if (!GraphViewMindStaticUtility.shouldShowCurrentState(state, pairsIncluded)) return;
            mStates.Add(state);
            mIdx.Add(freqIdx);
            mValues.Add(value);
        }

        public void ExtractDataRow(bool largestFirst)
        {
            mChosen = -1;
            for (int i = 0; i < mValues.Count; i++)
            {
                if (mChosen < 0 || (largestFirst ? mValues[i] > mValues[mChosen] : mValues[i] < mValues[mChosen]))
                {
                    mChosen = i;
                }
            }
        }

        public int GetFreqIdx()
        {
            return mChosen < 0 ? 0 : (int)mIdx[mChosen];
        }

        public float GetVal()
        {
            return mChosen < 0 ? 0f : mValues[mChosen];
        }

        public GraphViewMindState GetViewMindState()
        {
            return mChosen < 0 ? GraphViewMindState.Config : mStates[mChosen];
        }
    }
}

namespace Talrevio.APIs.PostProcessingModule
{
    /// <summary>
    /// Which of the four pairs the cable uses.
    /// </summary>
    public class PSFourPairsValidity
    {
        public bool Pair12;
        public bool Pair36;
        public bool Pair45;
        public bool Pair78;

        public bool IsValid(int pairIdx)
        {
            switch (pairIdx)
            {
                case 0: return Pair12;
                case 1: return Pair36;
                case 2: return Pair45;
                case 3: return Pair78;
            }
            return false;
        }
    }

    /// <summary>
    /// Curves the result files do not store, rebuilt from the stored ones: power sum NEXT / ACRF
    /// / ACR-N per pair from the pair-combination curves, and ACR-N from NEXT and IL. Values are
    /// losses in dB (larger is better for the crosstalk parameters).
    /// </summary>
    public static class CopperPostProcessing
    {
        // Pair indices (0..3 = 12, 36, 45, 78) of each combination of the six-combination order
        // 1236, 1245, 1278, 3645, 3678, 4578.
        private static readonly int[,] COMBO_PAIRS = { { 0, 1 }, { 0, 2 }, { 0, 3 }, { 1, 2 }, { 1, 3 }, { 2, 3 } };

        // Disturber and victim pair of each ACRF combination, in the ACRF order
        // 1278, 3612, 4512, 4536, 7836, 7845, 7812, 1236, 1245, 3645, 3678, 4578.
        private static readonly int[,] ACRF_PAIRS = {
            { 0, 3 }, { 1, 0 }, { 2, 0 }, { 2, 1 }, { 3, 1 }, { 3, 2 },
            { 3, 0 }, { 0, 1 }, { 0, 2 }, { 1, 2 }, { 1, 3 }, { 2, 3 } };

        private static double[] sPowTable;

        /// <summary>
        /// Builds the dB-to-power table the power sums use (0.01 dB steps up to 150 dB).
        /// </summary>
        public static void initLookupTables()
        {
            if (sPowTable != null) return;
            double[] t = new double[15001];
            for (int i = 0; i < t.Length; i++)
            {
                t[i] = Math.Pow(10.0, -(i / 100.0) / 10.0);
            }
            sPowTable = t;
        }

        private static double toPower(float db)
        {
            if (sPowTable != null && db >= 0 && db <= 150f)
            {
                return sPowTable[(int)Math.Round(db * 100)];
            }
            return Math.Pow(10.0, -db / 10.0);
        }

        private static float toDb(double power)
        {
            if (power <= 0) return 0f;
            return (float)(-10.0 * Math.Log10(power));
        }

        public static PSFourPairsValidity getPSValidity(string pairComb)
        {
            PSFourPairsValidity v = new PSFourPairsValidity();
            string s = pairComb ?? string.Empty;
            v.Pair12 = s.Contains("12");
            v.Pair36 = s.Contains("36");
            v.Pair45 = s.Contains("45");
            v.Pair78 = s.Contains("78");
            return v;
        }

        private static float[] comboArr(TestPairComboRFManaged c, int i)
        {
            switch (i)
            {
                case 0: return c.fpair_1236;
                case 1: return c.fpair_1245;
                case 2: return c.fpair_1278;
                case 3: return c.fpair_3645;
                case 4: return c.fpair_3678;
                default: return c.fpair_4578;
            }
        }

        private static float[] acrfArr(TestPairComboACRFManaged c, int i)
        {
            switch (i)
            {
                case 0: return c.fpair_1278;
                case 1: return c.fpair_3612;
                case 2: return c.fpair_4512;
                case 3: return c.fpair_4536;
                case 4: return c.fpair_7836;
                case 5: return c.fpair_7845;
                case 6: return c.fpair_7812;
                case 7: return c.fpair_1236;
                case 8: return c.fpair_1245;
                case 9: return c.fpair_3645;
                case 10: return c.fpair_3678;
                default: return c.fpair_4578;
            }
        }

        private static TestPairwiseRFManaged powerSum(List<KeyValuePair<int, float[]>>[] perPair, int points)
        {
            TestPairwiseRFManaged ret = TestPairwiseRFManaged.GetEmptyContainer();
            float[][] outArr = new float[4][];
            for (int p = 0; p < 4; p++)
            {
                outArr[p] = new float[points];
                for (int k = 0; k < points; k++)
                {
                    double sum = 0;
                    foreach (KeyValuePair<int, float[]> d in perPair[p])
                    {
                        if (d.Value != null && k < d.Value.Length) sum += toPower(d.Value[k]);
                    }
                    outArr[p][k] = toDb(sum);
                }
            }
            ret.fpair_12 = outArr[0];
            ret.fpair_36 = outArr[1];
            ret.fpair_45 = outArr[2];
            ret.fpair_78 = outArr[3];
            return ret;
        }

        private static List<KeyValuePair<int, float[]>>[] newPerPair()
        {
            List<KeyValuePair<int, float[]>>[] perPair = new List<KeyValuePair<int, float[]>>[4];
            for (int p = 0; p < 4; p++) perPair[p] = new List<KeyValuePair<int, float[]>>();
            return perPair;
        }

        /// <summary>
        /// Power sum per pair of the combinations that pair is part of, over the used pairs.
        /// </summary>
        public static TestPairwiseRFManaged GetPairwiseRfFromComboRf(TestPairComboRFManaged combo, PSFourPairsValidity valid, int points)
        {
            List<KeyValuePair<int, float[]>>[] perPair = newPerPair();
            for (int i = 0; i < 6; i++)
            {
                int a = COMBO_PAIRS[i, 0], b = COMBO_PAIRS[i, 1];
                if (!valid.IsValid(a) || !valid.IsValid(b)) continue;
                float[] arr = comboArr(combo, i);
                perPair[a].Add(new KeyValuePair<int, float[]>(b, arr));
                perPair[b].Add(new KeyValuePair<int, float[]>(a, arr));
            }
            return powerSum(perPair, points);
        }

        /// <summary>
        /// Power sum per victim pair of the far-end couplings into it, over the used pairs.
        /// </summary>
        public static TestPairwiseRFManaged GetPairwiseRfFromComboAcRf(TestPairComboACRFManaged combo, PSFourPairsValidity valid, int points)
        {
            List<KeyValuePair<int, float[]>>[] perPair = newPerPair();
            for (int i = 0; i < 12; i++)
            {
                int disturber = ACRF_PAIRS[i, 0], victim = ACRF_PAIRS[i, 1];
                if (!valid.IsValid(disturber) || !valid.IsValid(victim)) continue;
                perPair[victim].Add(new KeyValuePair<int, float[]>(disturber, acrfArr(combo, i)));
            }
            return powerSum(perPair, points);
        }

        /// <summary>
        /// ACR-N of each combination: its NEXT less the insertion loss of its second pair.
        /// </summary>
        public static TestPairComboRFManaged GetPairComboRfFromNextAndIL(TestPairComboRFManaged next, TestPairwiseRFManaged il, int points)
        {
            float[][] ilArr = { il.fpair_12, il.fpair_36, il.fpair_45, il.fpair_78 };
            float[][] outArr = new float[6][];
            for (int i = 0; i < 6; i++)
            {
                float[] n = comboArr(next, i);
                float[] l = ilArr[COMBO_PAIRS[i, 1]];
                outArr[i] = new float[points];
                for (int k = 0; k < points; k++)
                {
                    float nv = (n != null && k < n.Length) ? n[k] : 0f;
                    float lv = (l != null && k < l.Length) ? l[k] : 0f;
                    outArr[i][k] = nv - lv;
                }
            }
            TestPairComboRFManaged ret = TestPairComboRFManaged.GetEmptyContainer();
            ret.fpair_1236 = outArr[0];
            ret.fpair_1245 = outArr[1];
            ret.fpair_1278 = outArr[2];
            ret.fpair_3645 = outArr[3];
            ret.fpair_3678 = outArr[4];
            ret.fpair_4578 = outArr[5];
            return ret;
        }
    }
}
