/*
 * State icon kinds whose values match the positions of same-named ResourceImagesName members; for
 * example, CheckBoxOn is 4 in both.
 */
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements
{
	public enum StateIcon
	{
		None = 0,
		Delete = 2,
		ArrowRight = 3,
		CheckBoxOn = 4,
		CheckBoxOff = 5,
		CheckBoxDisabled = 6,
		CheckBoxIndeterminated = 7,
		RadioBoxOn = 8,
		RadioBoxOff = 9,
		RadioBoxDisabled = 10,
		SwitchOn = 11,
		SwitchOff = 12,
	}
}
