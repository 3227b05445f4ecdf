/*
 * Builds the default label list settings for the simple and none labeling modes, each starting
 * from a container obtained from MemoryBasedLabelListDataSettings.GetContainer.
 */
namespace Sigma.Model.Labeling
{ 
    /// <summary>
    /// Sigma.Model.Labeling.DefaultLabelParameters
    /// </summary>
    public class DefaultLabelParameters
    {
        /// <summary>
        /// Sigma.Model.Labeling.DefaultLabelParameters.GetSimpleLabelDefaultParam
        /// </summary>
        public static MemoryBasedLabelListDataSettings GetSimpleLabelDefaultParam()
        {
            MemoryBasedLabelListDataSettings n = MemoryBasedLabelListDataSettings.GetContainer();
            // Simple labels get a numeric range of 1 to 9999, a current digit of 1 and the
            // starting string "A".
            n.Max = 9999;
            n.Min = 1;
            n.CurrentDigit = 1;
            n.StartingString = "A";
            return n;
        }


        /// <summary>
        /// Sigma.Model.Labeling.DefaultLabelParameters.GetNoneLabelDefaultParam
        /// </summary>
        public static MemoryBasedLabelListDataSettings GetNoneLabelDefaultParam()
        {
            MemoryBasedLabelListDataSettings n = MemoryBasedLabelListDataSettings.GetContainer();
            // Only the current string is set, to empty; every other setting keeps whatever
            // GetContainer provided.
            n.CurrentString = "";
            return n;
        }

    }
}
