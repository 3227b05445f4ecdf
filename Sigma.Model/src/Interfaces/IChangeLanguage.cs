/*
 * Switches language, with flags for dynamic controls and lower-level propagation.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IChangeLanguage
	{
		void ChangeLanguage(LanguageID lang, bool changeAllDynamicControls, bool callLowerLevelLanguageChange);
	}
}
