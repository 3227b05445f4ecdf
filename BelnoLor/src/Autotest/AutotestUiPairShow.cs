using System.Collections.Generic;
using Sigma.Model.Data;
using Sigma.Model.Localization;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Dieses interface vervollstaendigt die Anzeige der Pair Wise Ergebnisse
    /// Entweder man hat die Ergebnisse als einzelne meas results (dann word es deleteted)
    /// Oder man zeigt das original Combo resultat an. 
    /// 
    /// Das interface wird benoetigt da der View Data Gui mapper kein Insight in die Domainklassen
    /// hat, die diese Entscheidung benoetigt.
    /// 
    /// Singleton ist wegen Testbarkeit ungeeignet.
    /// </summary>
    public class AutotestUiPairShow : IAutotestUiPairShow
    {
        /// <summary>
        /// Holds the pairs parsed from the combination string given to the constructor; pairs not
        /// in it are treated as untested.
        /// </summary>
        private readonly List<PairwiseRF> mlstPairWiseRf;
        private readonly SYNELOR_ProbeType mSYNELOR_ProbeType;
        private readonly string alkPairCommon;

        public AutotestUiPairShow(string pairComb, ABaseLanguageManager langmgr, SYNELOR_ProbeType probeType)
        {
            mlstPairWiseRf = CopperUtilities.GetPairWiseRfCombinations(pairComb);
            mSYNELOR_ProbeType = probeType;
            // The localized pair word is read once here, so later changes of language are not
            // picked up by this instance.
            alkPairCommon = langmgr.GetString(LanguageKey.Msg_306_Pair);
        }

        #region Implementation of IAutotestUiPairShow

        public bool DoesPairContain(PairwiseRF rf)
        {
            return mlstPairWiseRf.Contains(rf);
        }

        public string GetUiStringPair(PairComboRF rf)
        {
            // The combo variant always returns null.
            return null;
        }

        public string GetUiStringPair(PairwiseRF rf)
        {
            if (DoesPairContain(rf) == false)
            {
                // Returns an empty string, not null, for pairs outside the tested combination.
                return "";
            }

            string strPair = null;

            // A value not listed below leaves strPair null even if the combination contains it.
            switch (rf)
            {
                case PairwiseRF.PairwiseRF12:
                    // The label is the localized pair word followed by the pin numbers, for
                    // example "Pair 12".
                    strPair = alkPairCommon + " 12";
                    break;

                case PairwiseRF.PairwiseRF36:
                    strPair = alkPairCommon + " 36";
                    break;

                case PairwiseRF.PairwiseRF45:
                    strPair = alkPairCommon + " 45";
                    break;

                case PairwiseRF.PairwiseRF78:
                    strPair = alkPairCommon + " 78";
                    break;
            }
            return strPair;
        }

        /// <summary>
        /// True means the pair was not tested and its result should be cleared.
        /// </summary>
        public bool OverrideClearPair(PairwiseRF rf)
        {
            return !DoesPairContain(rf);
        }

        public bool isCoax()
        {
            return CopperUtilities.IsProbeCoax(mSYNELOR_ProbeType);
        }

        #endregion
        
    }

}
