/*
 * Names four miscellaneous skin images, valued 0 to 3 in declaration order.
 */
namespace BelnoLor.Skins
{
	public enum MiscImgIDX
	{
		Underline,
		Arrow_Right,
		Arrow_Bitmap,
		Language,
	}
}
