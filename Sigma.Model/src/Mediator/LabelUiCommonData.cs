/*
 * Plain mutable bundle of labeling choices handed to SetLabelingParameter; which fields are read
 * depends on LabelType, and GetContainer returns a fresh instance with default fields.
 */
using Sigma.Model.Labeling;

namespace Sigma.Model.Mediator
{
    public class LabelUiCommonData
    {
        public LabelingTypeE LabelType;
        public MemoryBasedLabelListDataSettings memBasedData;
        public StandardLabelTemplateE stdLabelTemplate;
        public string lbtFileName;
        public string siteName;
        public long projectId;
        
        public static LabelUiCommonData GetContainer()
        {
            return new LabelUiCommonData();
        }
    }
}
