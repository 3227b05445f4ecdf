using Sigma.Model.Data;
using BelnoLor.Base;
using System.Linq;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Ui utitlity to show the pair of dc resistance.
    /// </summary>
    public interface IAutotestUiPairShow
    {
        /// <summary>
        /// Does the currently selected pair from control contain pair w or its counter part.
        /// </summary>
        /// <param name="rf">The radio-button.</param>
        /// <returns></returns>
        bool DoesPairContain(PairwiseRF rf);
        /// <summary>
        /// Gets the u string pair.
        /// </summary>
        /// <param name="rf">The radio-button.</param>
        /// <returns></returns>
        string GetUiStringPair(PairwiseRF rf);
        /// <summary>
        /// Gets the u string pair from the pair combo.
        /// </summary>
        /// <param name="rf">The radio-button.</param>
        /// <returns></returns>
        string GetUiStringPair(PairComboRF rf);
        /// <summary>
        /// Is the cable coax?
        /// </summary>
        /// <returns></returns>
        bool isCoax();
        /// <summary>
        /// Differentiates the dc r and u pair  page controls for usability / ui purposes
        /// </summary>
        /// <param name="rf">The rf.</param>
        /// <returns></returns>
        bool OverrideClearPair(PairwiseRF rf);        
    }
}
