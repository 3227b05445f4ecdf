/*
 * Static helpers for copper test data: building and counting space-separated pair-combination
 * strings, turning them into PairwiseRF lists, building device paths for standard and custom limit
 * files, keeping a short recent list of standard limits, choosing a UI state from result flags,
 * and computing and range-checking margins. The class holds no state; only ProcessLimitRecentList
 * changes its argument, editing the passed list in place.
 */
using System; 
using System.Collections.Generic; 
using System.Collections; 
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>Cannot be inherited from.</summary>
    public sealed class CopperUtilities
    {
        /// <summary>
        /// Counts the tokens that are not blank after splitting on commas and spaces, so "P12, P36"
        /// gives 2 even though the comma is followed by a space.
        /// </summary>
        public static byte PairCombinationCounter(string str)
        {
            string[] arr = StringHelper.SafeSplitter(str, new char[] { ',', ' ' });
            byte pcount = 0;

            foreach (string s in arr)
            {
                string _str = StringHelper.SafeTrimmer(s);
                if (!String.IsNullOrEmpty(_str))
                {
                    pcount++;
                }
            }

            return pcount;
        }//PairCombinationCounter
        
        /// <summary>
        /// Names are added in the fixed order P12, P36, P45, P78 and joined by single spaces. For
        /// example, true, false, true, false gives "P12 P45", and all false gives an empty string.
        /// </summary>
        public static string GetPairCombinationString(bool bP12, bool bP36, bool bP45, bool bP78)
        {
            List<string> lstPairCombo = new List<string>();
            if (bP12)
                lstPairCombo.Add("P12");
            if (bP36)
                lstPairCombo.Add("P36");
            if (bP45)
                lstPairCombo.Add("P45");
            if (bP78)
                lstPairCombo.Add("P78");

            string strPairCombo = string.Join(" ", lstPairCombo.ToArray());
            return strPairCombo;
        }//GetPairCombinationString
         
        /// <summary>
        /// c.f. FULLY_QUALIFIED_NAME_SEPARATOR.
        /// Keep in sync with this: ORM T4_Templates
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="children"></param>
        /// <returns></returns>
        public static string GetFullPathForStdLimit(string parent, string children)
        {    
            // If either part is null, the result is an empty string rather than a partial path.
            if (parent == null || children == null) return string.Empty;
            string s_theSeparator = "/";
            // Slashes in the parent become hyphens and slashes in the child become spaces, so a
            // name containing "/" does not add a folder level. For example, parent "A/B" and child
            // "C/D" give "\ResidentFlash\Limits\Copper\2.5G\A-B\C D".
            string strLimitFullPath = "\\ResidentFlash\\Limits\\Copper\\2.5G\\"
                    + StringHelper.SafeTrimmer(parent.Replace(s_theSeparator, "-")) + "\\"
                    + StringHelper.SafeTrimmer(children.Replace(s_theSeparator, " "));
            return strLimitFullPath;
        }//GetFullPathForStdLimit

        
        public static string GetFullPathForCustomLimit(string limitName)
        { 
            // Custom limit names are only trimmed; unlike standard limits, no separator
            // replacement is done.
            string strLimitFullPath = "\\ResidentFlash2\\SigmaData\\CustomCopperLimit\\" 
                                        + StringHelper.SafeTrimmer(limitName);
            return strLimitFullPath;

        }

        /// <summary>
        /// Only standard limits are recorded, and custom limits leave the list untouched. A limit
        /// is appended only if no entry matches it under AreLimitsEqual, and an existing match
        /// keeps its place. Entries are then dropped from the front until at most three remain, so
        /// [A,B,C] plus D becomes [B,C,D].
        /// </summary>
        public static List<LimitDbData> ProcessLimitRecentList(bool isCustomLimit, 
                                                        LimitDbData limitdbData,
                                                        List<LimitDbData> lstRecentLimitDbData)
        {
            if (!isCustomLimit)
            {
                bool isInRecentLimit = false;
                if (lstRecentLimitDbData.Count != 0)
                {
                    foreach (LimitDbData lim in lstRecentLimitDbData)
                    {
                        if (AreLimitsEqual(lim, limitdbData)) isInRecentLimit = true;
                    }
                }
                if (!isInRecentLimit) lstRecentLimitDbData.Add(limitdbData);
                while (lstRecentLimitDbData.Count > 3)
                {
                    lstRecentLimitDbData.RemoveAt(0);
                }
            }//if
            return lstRecentLimitDbData;
        }//ProcessLimitRecentList

        /// <summary>
        /// Two limits are equal when IsCustomLimit, LimitName and LimitStd all match. A null on
        /// either side gives false, even when both are null.
        /// </summary>
        public static bool AreLimitsEqual(LimitDbData lim1, LimitDbData lim2)
        {
            if (lim1==null || lim2==null)
                return false;
            if (lim1.IsCustomLimit!=lim2.IsCustomLimit)
                return false;
            if (lim1.LimitName!=lim2.LimitName) 
                return false;
            if (lim1.LimitStd!=lim2.LimitStd) 
                return false;
            return true;
        }
        
        public static List<PairwiseRF> GetPairWiseRfCombinations(string paircomb)
        {
            List<PairwiseRF> lstPairwiseRF=new List<PairwiseRF>();
            lock (((ICollection)lstPairwiseRF).SyncRoot)
			{
            // This is a plain substring test, so "P36 P12" and "12,36" both match. The result is
            // always ordered 12, 36, 45, 78, whatever the input order.
            if (paircomb.IndexOf("12") != -1) lstPairwiseRF.Add(PairwiseRF.PAIR_12);
            if (paircomb.IndexOf("36") != -1) lstPairwiseRF.Add(PairwiseRF.PAIR_36);
            if (paircomb.IndexOf("45") != -1) lstPairwiseRF.Add(PairwiseRF.PAIR_45);
            if (paircomb.IndexOf("78") != -1) lstPairwiseRF.Add(PairwiseRF.PAIR_78);

            lstPairwiseRF.TrimExcess();
            return lstPairwiseRF;
			}
        }

        /// <summary>
        /// Each listed combination yields a two-element list with its second pair at index 1. For
        /// the three combinations with pair 12, index 0 is left at the array's default PairwiseRF
        /// value.
        /// </summary>
        public static List<PairwiseRF> GetPairWiseRfCombinations(PairComboRF r)
        {
            PairwiseRF [] p=null;
            switch(r)
            {
                case PairComboRF.PAIR_1236:  
                    p=new PairwiseRF[2];
                    p[1] = PairwiseRF.PAIR_36;
                    break;
                case PairComboRF.PAIR_1245: 
                    p=new PairwiseRF[2];
                    p[1] = PairwiseRF.PAIR_45;
                    break;
                case PairComboRF.PAIR_1278: 
                    p=new PairwiseRF[2];
                    p[1] = PairwiseRF.PAIR_78;
                    break;
                case PairComboRF.PAIR_3645: 
                    p=new PairwiseRF[2];
                    p[0] = PairwiseRF.PAIR_36;
                    p[1] = PairwiseRF.PAIR_45;
                    break;
                   
                case PairComboRF.PAIR_3678: 
                    p=new PairwiseRF[2];
                    p[0] = PairwiseRF.PAIR_36;
                    p[1] = PairwiseRF.PAIR_78;
                    break;
                case PairComboRF.PAIR_4578: 
                    p=new PairwiseRF[2];
                    p[0] = PairwiseRF.PAIR_45;
                    p[1] = PairwiseRF.PAIR_78;
                    break;
                   
            }
            return new List<PairwiseRF> ( p );
        }
        
        public static UIStates GetUiStateForDataDisplay(CopperTestResultParameter c)
        {
            CopperTestResultParameter x;

            // Tests run from most to least specific. Flags bWiremap|bLength|bSingleEndAutoTest
            // give TouchLens_Autotest, bWiremap alone gives Autotest_Wiremap, and no matching flag
            // gives Undefined.
            x = CopperTestResultParameter.bWiremap | CopperTestResultParameter.bLength;
            Boolean t = ((c & x) == x);
            if (t) return UIStates.TouchLens_Autotest;

            x = CopperTestResultParameter.bLength;
            t = ((c & x) == x);
            if (t) return UIStates.Autotest_LengthAndDelay;

            x = CopperTestResultParameter.bWiremap;
            t = ((c & x) == x);
            if (t) return UIStates.Autotest_Wiremap;

            x = CopperTestResultParameter.bSingleEndAutoTest;
            t = ((c & x) == x);
            if (t) return UIStates.Autotest_Detail;

            return UIStates.Undefined;
        }

        /// <summary>
        /// The margin is data minus limit, with the sign flipped for IL. For example, limit 20 and
        /// data 24.5 give 4.5, or -4.5 when marginType is IL.
        /// </summary>
        public static float ComputeMargin(float limit, float data, MarginType marginType)
        {
            float m = data-limit;
            if (marginType == MarginType.IL)
                m *= (-1);

            return m;
        }

        /// <summary>
        /// True for both coax impedances and for the Type N probe; every other probe type gives
        /// false.
        /// </summary>
        public static bool IsProbeCoax(SYNELOR_ProbeType z)
        {
            return (z == SYNELOR_ProbeType.PROBE_COAX_50OHMS) || (z == SYNELOR_ProbeType.PROBE_COAX_75OHMS) || (z == SYNELOR_ProbeType.PROBE_Type_N);
        }

        #region UI.POST.PROC
        /// <summary>
        /// Bounds are inclusive and come from CopperConstants, so -120 and 120 both pass.
        /// </summary>
        public static bool IsLimitValueValid(float val)
        {
            return (val >= CopperConstants.LIMIT_BOUND_MIN && val <= CopperConstants.LIMIT_BOUND_MAX);
        }

        /// <summary>
        /// Margins within ±500 inclusive are shown; values outside that range are not.
        /// </summary>
        public static bool ShouldShowMarginInfoOnUi(float val)
        {
            return (val >= -500F && val <= 500F);
        }
        #endregion 
    }//class
}//namespace
