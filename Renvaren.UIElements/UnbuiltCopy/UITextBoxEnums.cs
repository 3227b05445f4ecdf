using System;

using Renvaren.Controls;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Drawing.Layouts;

namespace Renvaren.UIElements
{
	#region UITextBox
	/// <summary>
	/// Selection behavior of the UITextBox.
	/// </summary>
	public enum UITextBoxSelectionMode
	{
		/// <summary>
		/// The user cannot select any text.
		/// </summary>
		Never,
		/// <summary>
		/// AutoSelection takes place on UITextBox.OnGotFocus event. No further user action selects text.
		/// </summary>
		AutoOff,
		/// <summary>
		/// Double click selects the word under the mouse pointer.
		/// </summary>
		DoubleClick,
		/// <summary>
		/// Automatic selection and user selection possible..
		/// </summary>
		Always
	}
	#endregion

	#region definitions UITextBoxButtonVisibleMode, UITextBoxDefaultTextMode, UITextBoxCharacterCasing
	/// <summary>
	/// Visibility of the Buttons.
	/// </summary>
	public enum UITextBoxButtonVisibleMode
	{
		/// <summary>
		/// The Buttons are never visible.
		/// </summary>
		Never,
		/// <summary>
		/// The Buttons are only visible, when the control is focused.
		/// </summary>
		WhileEditing,
		/// <summary>
		/// The Buttons are not visible, when the control is focused (instead of the Clear button).
		/// </summary>
		UnlessEditing,
		/// <summary>
		/// The Buttons are visible always.
		/// </summary>
		Always
	}

	/// <summary>
	/// Visibility of the PromptMessage (Hint, DefaultText...).
	/// </summary>
	public enum UITextBoxDefaultTextVisibleMode
	{
		/// <summary>
		/// The default text is visible unless the Control does not have the focus.
		/// </summary>
		UnlessFocused,
		/// <summary>
		/// The default text is visible unless the Control is in the edit state.
		/// </summary>
		UnlessEditing,
	}

	/// <summary>
	/// Case of the characters to be edited in the UITextBox.
	/// </summary>
	public enum UITextBoxCharacterCasing
	{
		/// <summary>
		/// Normal case (i.e. case do not checking while editing).
		/// </summary>
		Normal,
		/// <summary>
		/// Upper case (i.e. non upper case characters will not be accepted).
		/// </summary>
		Upper,
		/// <summary>
		/// Lower case  (i.e. non lower case characters will not be accepted).
		/// </summary>
		Lower,
		/// <summary>
		/// Non numeric characters / case won't be accepted.
		/// </summary>
		Numeric
	}
	#endregion

	/// <summary>
	/// Desribes the currently executed action in the UITextBox
	/// </summary>
	public enum TextBoxAction
	{
		/// <summary>
		/// No user action in progress
		/// </summary>
		None,
		/// <summary>
		/// User executes the clear button
		/// </summary>
		Clear,
		/// <summary>
		/// User selects text
		/// </summary>
		Select,
		/// <summary>
		/// User executes copy action
		/// </summary>
		Copy,
		/// <summary>
		/// User executes cut action
		/// </summary>
		Cut,
		/// <summary>
		/// User executes paste action
		/// </summary>
		Paste
	}
}
