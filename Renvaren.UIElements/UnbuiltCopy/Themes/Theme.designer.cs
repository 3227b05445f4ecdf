using System.Resco.ComponentModel.Design;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Resco.Localization;
using System.Windows.Forms;

namespace Renvaren.UIElements.Themes
{
	internal enum ResourceImagesName
	{
		RollerBkgnd,
		RollerGlass,
		Delete,
		ArrowRight,
		CheckBoxOn,
		CheckBoxOff,
		CheckBoxDisabled,
		CheckBoxIndeterminated,
		RadioBoxOn,
		RadioBoxOff,
		RadioBoxDisabled,
		SwitchOn,
		SwitchOff,
		Count,
	}
	internal enum CheckBoxType
	{
		Checked,
		Unchecked,
		Disabled,
		Indeterminated,
		Count,
	}

	public delegate void SetValueHandler(object component, object value);
	public delegate object GetValueHandler(object component);
}
