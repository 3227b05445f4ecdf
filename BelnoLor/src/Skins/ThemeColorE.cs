/*
 * Names theme colors. NoColor is 0, so it is the default value of the type.
 */
namespace BelnoLor.Skins
{
	public enum ThemeColorE
	{
        NoColor,
		TextColor,
		HighlightTextColor,
	}
}
