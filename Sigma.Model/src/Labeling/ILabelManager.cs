/*
 * Top-level labeling access: it prepares a labeling type from LabelManagerPrepData, exposes the
 * memory-based, file-based and template label sources, and steps through labels by incrementing or
 * peeking at the next one.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Labeling
{
	public interface ILabelManager
	{
		bool SetAndPrepareLabelingType(LabelManagerPrepData prepData);

		ABaseMemoryBasedLabelList MemoryBasedLabelList { get; }

		IFileBasedLabelList FileBasedLabelList { get; }

		string GetCurrentTrimmedLabel();

		bool IncrementLabel();

		LabelData PeekNext();

		FileBasedLabelListDoneData GetFilebasedListDoneData();

		string[] GetTemplateListStrings();

		ITemplateLabelManager LabelTemplate { get;  }

		void SetStandardLabelTempate(StandardLabelTemplateE s);

		StandardLabelTemplateE GetStandardTemplateType();

		ABaseFileBasedLabelManager FileBasedLabelManager { get; }
	}
}
