using System;
using System.Windows.Forms;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements
{
	#region ### ENUM :: ColorFormClose ###
	/// <summary>
	/// Type of <see cref="UIColorItem"/> close.
	/// </summary>
	public enum ColorFormClose
	{
		/// <summary>
		/// Close by selecting color.
		/// </summary>
		CloseBySelection=0,

		/// <summary>
		/// Close by selecting color and by pressing close button.
		/// </summary>
		CloseBySelectionAndCloseButton,

		/// <summary>
		/// Close button is replaced by OK and Cancel buttons.
		/// </summary>
		CloseByOKCancel
	};
	#endregion

	#region ### ENUM :: ColorPickerMode ###
	/// <summary>
	/// Type of showing colors in <see cref="UIColorItem"/>.
	/// </summary>
	public enum ColorPickerMode
	{
		/// <summary>
		/// A simple drop down list of colors.
		/// </summary>
		SimpleList=0,
		/// <summary>
		/// Grouped set of colors.
		/// </summary>
		ColorSets,
		/// <summary>
		/// User can provide own list of colors.
		/// </summary>
		UserDefined
	};
	#endregion

    #region ### ENUM :: FormLocationType ###
	/// <summary>
    /// Location type for a modal form.
	/// </summary>
	public enum FormLocationType
	{
		/// <summary>
		/// Form is displayed using the default location specified in the element layout settings.
		/// Note	This value is the default.
		/// </summary>
		Default = 0,
		/// <summary>
		/// Form location is such that it fits into the owner container area.
		/// </summary>
		FitFormToParentsArea,
		/// <summary>
        /// Form location is such that it fits in the client area of the control that displayed it, , taking into account the location of the element where the form is located.
		/// </summary>
		FitFormToOptionViewArea,
	};
    #endregion

    #region DropDownList enums
    /// <summary>
	/// Specifies horizontal alignment of the window in <see cref="UIDropDownList"/>.
	/// </summary>
	public enum DropDownAlign
	{
		/// <summary>
		/// Left align label and window
		/// </summary>
		Left = 0,
		/// <summary>
		/// Right align label and window
		/// </summary>
		Right,
		/// <summary>
		/// Top align label and window
		/// </summary>
		Top,
		/// <summary>
		/// Bottom align label and window
		/// </summary>
		Bottom,
		/// <summary>
		/// Center align label and window
		/// </summary>
		Center,
		/// <summary>
		/// Center align window and parent
		/// </summary>
		ParentCenter
	};

	/// <summary>
	/// Specifies position of the window in <see cref="UIDropDownList"/> relative to the label.
	/// </summary>
	public enum DropDownPosition
	{
		/// <summary>
		/// Window opens automatically at the first position that fits a window. 
		/// </summary>
		Auto = 0,
		/// <summary>
		/// Open window at the left from the label
		/// </summary>
		Left,
		/// <summary>
		/// Open window at the right from the label
		/// </summary>
		Right,
		/// <summary>
		/// Open window at the top from the label
		/// </summary>
		Top,
		/// <summary>
		/// Open window at the bottom from the label
		/// </summary>
		Bottom
	};

	#endregion

	#region ### ENUM :: GetElementAtPointSkip ###
	/// <summary>
	/// Specifies element type that are not picked by <see cref="UIElement.GetElementAtPoint"/>, <see cref="UIElement.GetElementAtPointFromParent"/>, and <see cref="UIElementControl.GetElementAt"/>.
	/// </summary>
    public enum GetElementAtPointSkip
    {
        /// <summary>
        /// None of the elements are not picked.
        /// </summary>
        None = 0,
        /// <summary>
        /// Invisible elements are not picked.
        /// </summary>
        Invisible,
        /// <summary>
        /// Disabled elements are not picked.
        /// </summary>
        Disabled,
        /// <summary>
        /// Transparent elements are not picked (also known as ghost elements).
        /// @deprecated Use <see cref="Invisible"/> instead.
        /// </summary>
        Transparent
    };
    #endregion

    #region ### ENUM :: ButtonMode ###
    /// <summary>
    /// Button mode for checkbox element.
	/// </summary>
    public enum ButtonMode
	{
		/// <summary>
        /// Checking the control invokes an event that the parent container must respond to, unchecking invokes another event.
		/// </summary>
		Default,

		/// <summary>
        /// Multiple UIImageItem elements in the same container can be checked at the same time if SegmentedCheckBox for ImageStripMode was set.
		/// </summary>
		SegmentedCheckBox,

		/// <summary>
        /// UIImageItem elements in the same container behave like radio buttons if SegmentedRadioButton for ImageStripMode was set.
		/// </summary>
		SegmentedRadioButton
    }
    #endregion

    #region ### AUTOSIZE ENUM's ###

    /// <summary>
    /// Specifies horizontal alignment of an element in the layout.
    /// </summary>
    ///<remarks>
    ///This type of alignment is only used if the child element value is required by the context.
    /// </remarks>
    public enum HAlignment
    {
        /// <summary>
        /// Align left.
        /// </summary>
        Left,

        /// <summary>
        /// Align horizontally centered.
        /// </summary>
        Center,

        /// <summary>
        /// Align right.
        /// </summary>
        Right,

        /// <summary>
        /// Stretch horizontally.
        /// </summary>
        Stretch,
    }

    /// <summary>
    /// Specifies vertical alignment of an element in the layout.
    /// </summary>
    ///<remarks>
    ///This type of alignment is only used if the child element value is required by the context.
    /// </remarks>
    ///
    public enum VAlignment
    {
        /// <summary>
        /// Align top.
        /// </summary>
        Top,

        /// <summary>
        /// Align vertically centered.
        /// </summary>
        Center,

        /// <summary>
        /// Align bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Stretch vertically.
        /// </summary>
        Stretch,
    }

    #endregion
}
