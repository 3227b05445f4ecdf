/*
 * Byte-backed labeling modes; SimpleLabel is 0, the default value.
 */
namespace Sigma.Model.Labeling
{
	public enum LabelingTypeE : byte
	{
		SimpleLabel = 0,
		ListBasedTesting,
		TemplateBasedLabel,
		None,
		SetSimpleLabelIfLbt,
		ZalronexTasks,
		FreeformBasedLabel
	};
}
