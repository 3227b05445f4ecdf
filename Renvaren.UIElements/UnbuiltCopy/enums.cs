using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	/// represents the type of option label.
	/// </summary>
	public enum OptionLabelType : byte
	{
		/// <summary>
		/// Default OptionLabelType, says; OnlyText if label text is empty otherwise LabelAndText.
		/// </summary>
		Default,
		/// <summary>
		/// Only (checked) text is displayed.
		/// </summary>
		OnlyText,
		/// <summary>
		/// Label and (checked) text are displayed, label is over text or left according to align property setting.
		/// </summary>
		LabelAndText,
		/// <summary>
		/// Label is shown below the text.
		/// </summary>
		LabelUnderText,
		/// <summary>
		/// Text is at left side and label at right.
		/// </summary>
		LeftTextAndRightLabel,
		/// <summary>
		/// Label is at left side and text at right.
		/// </summary>
		LeftLabelAndRightText,
		/// <summary>
		/// Text is shown below the label (label AboveText).
		/// </summary>
		TextUnderLabel,
	}

	/// <summary>
	/// Kind of day, used for special display of days in a calendar.
	/// </summary>
	public enum SpecialDayType
	{
		Normal,
		Actual,
		Saturday,
		Sunday,
	}

	/// <summary>
	/// Starts at 1, so the default value 0 is not a defined member.
	/// </summary>
	public enum UIComboBoxStyle
	{
		DropDown = 1,
		DropDownList = 2,
	}
}
