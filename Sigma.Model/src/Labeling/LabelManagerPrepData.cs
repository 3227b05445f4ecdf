/*
 * Holds the inputs for preparing labels: the labeling type, a label template file name, the
 * preparation behavior, memory-list settings, the standard template type and a site name. Its
 * fields are public and are set directly on an instance made by GetEmptyContainer.
 */
namespace Sigma.Model.Labeling
{
    /// <summary>
    /// Sigma.Model.Labeling.LabelManagerPrepData
    /// </summary>
    public class LabelManagerPrepData
    {
        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.labelType
        /// </summary>
        public LabelingTypeE labelType;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.LbtFileName
        /// </summary>
        public string LbtFileName;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.behavior
        /// </summary>
        public LabelPreparationBehaviorE behavior;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.memListBasedSetting
        /// </summary>
        public MemoryBasedLabelListDataSettings memListBasedSetting;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.StandardLabelTemplateType
        /// </summary>
        public StandardLabelTemplateE StandardLabelTemplateType;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.SiteName
        /// </summary>
        public string SiteName;

        /// <summary>
        /// Sigma.Model.Labeling.LabelManagerPrepData.GetEmptyContainer
        /// </summary>
        public static LabelManagerPrepData GetEmptyContainer()
        {
            // Every field starts at its default: null for the strings and the settings object, and
            // the zero value for each enum.
            return new LabelManagerPrepData();
        }
    }
}
