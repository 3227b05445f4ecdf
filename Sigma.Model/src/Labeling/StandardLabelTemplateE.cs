/*
 * Standard label templates with explicit values 0 to 4; Undefined follows as 5.
 */
namespace Sigma.Model.Labeling
{
	public enum StandardLabelTemplateE
	{
		TIA_606_Class_1_Horizontal = 0,
		TIA_606_Class_2_Horizontal = 1,
		TIA_606_Class_2_Backbone = 2,
		TIA_606_Class_3_Backbone = 3,
		FREE_FORM = 4,
		Undefined
	};
}
