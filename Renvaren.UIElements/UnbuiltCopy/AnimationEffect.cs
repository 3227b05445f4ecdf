/*
 * Lists the transition effect kinds; None is the first member and so the default value.
 */
namespace Renvaren.UIElements
{
	public enum AnimationEffect
	{ 
		None,
		MoveLeft,
		MoveRight,
		MoveUp,
		MoveDown,
		PushLeft,
		PushRight,
		PushUp,
		PushDown,
		CoverLeft,
		CoverRight,
		CoverUp,
		CoverDown,
		UncoverLeft,
		UncoverRight,
		UncoverUp,
		UncoverDown,
		AlphaBlend
	};
}
