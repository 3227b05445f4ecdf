/*
 * Declares the animation-type bit flags for the animated label along with its default format,
 * type, speed, timer interval, step and loop-repeat limit.
 */
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	#region UIAnimatedlabel

	public enum AnimationType
	{
		None = 0x0000,
		FromRightToLeft = 0x0001,
		FromLeftToRight = 0x0002,
		FromBottomToTop = 0x0010,
		FromTopToBottom = 0x0020,
		/// <summary>
		/// These three values are masks. 0x55 holds the bits 0x01, 0x04, 0x10 and 0x40, 0x33 holds
		/// all four direction bits, and 0xf0 holds every vertical bit.
		/// </summary>
		ToLeft = 0x0055,
		ScrollAreInLoop = 0x0033,
		OnBlockEnd = 0x000c,
		OnBlockEndVertical = 0x00c0,
		StyleVertical = 0x00f0
	}
	public partial class UIAnimatedLabel : UIScrollView
	{
		/// <summary>
		/// Default TextFormat
		/// </summary>
		public const string DefaultFormatString = "{0}";
		/// <summary>
		/// Default animation type.
		/// </summary>
		public const AnimationType DefaultAnimationType = AnimationType.FromRightToLeft;
		/// <summary>
		/// Default speed.
		/// </summary>
		public const int DefaultAnimationSpeed = 3000;

		internal const int DefaultTimerInterval = 30;
		internal const int DefaultMoveOffset = 1;
		internal const int MaxLoopRepeat = 20;
	}
	#endregion
}
