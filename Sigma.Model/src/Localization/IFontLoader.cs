/*
 * Loads a font by FontTypeE and reports the current font as a string.
 */
namespace Sigma.Model.Localization
{
	public interface IFontLoader
	{
		bool LoadFont(FontTypeE font);

		string GetCurrentFontString();
	}
}
