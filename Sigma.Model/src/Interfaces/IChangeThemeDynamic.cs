using Sigma.Model.Localization;

namespace Sigma.Model.Interfaces
{
	public interface IChangeThemeDynamic
	{
		// implement within the object to change the font that belongs to the object
		void ChangeFontAndDisplayText(ABaseLanguageManager langMgr);
	}
}
