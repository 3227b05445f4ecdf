/*
 * Choices for how label preparation treats defaults, stored settings and passed parameters.
 */
namespace Sigma.Model.Labeling
{
	public enum LabelPreparationBehaviorE
	{
		ForceDefaultSettings,
		ForceDefaultSettingsIfNoExistingSetting,
		PushNewSettingsUsingParameter,
		GetStoredMemoryDataSettings,
		PushParameterSettingIfNoExistingSetting
	};
}
