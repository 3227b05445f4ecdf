/*
 * Font sizes for IFontManager.GetFont. Each size is followed by its bold form, so bold values are
 * odd.
 */
namespace BelnoLor.Skins
{
	public enum FontTypeSizeE
	{
		Pt9,
		Pt9Bold,

		Pt10,
		Pt10Bold,

        Pt11,
        Pt11Bold,

        Pt13,
        Pt13Bold,

        Pt20,
        Pt20Bold,
	}
}
