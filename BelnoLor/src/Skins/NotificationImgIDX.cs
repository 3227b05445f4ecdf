/*
 * Names notification images. Its PCConnect (2) is separate from StatusBarImgIDX.PCConnect (15).
 */
namespace BelnoLor.Skins
{
	public enum NotificationImgIDX
	{
		Warning,
		Help,
        PCConnect,
	}
}
