using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internal;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Local generic delegate, because the framework used here does not provide Func with two
	/// arguments.
	/// </summary>
	internal delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);

	#region ### ENUM :: AdornmentType ###
	/// <summary>
	/// Type of adornment drawn by an element.
	/// </summary>
	public enum AdornmentType
	{
		/// <summary>
		/// Arrow pointing right.
		/// </summary>
		RightArrow = 0,
		/// <summary>
		/// Arrow pointing up.
		/// </summary>
		UpArrow,
		/// <summary>
		/// Arrow pointing left.
		/// </summary>
		LeftArrow,
		/// <summary>
		/// Arrow pointing down.
		/// </summary>
		DownArrow,
		/// <summary>
		/// Plus sign.
		/// </summary>
		Plus,
		/// <summary>
		/// Minus sign.
		/// </summary>
		Minus,
		/// <summary>
		/// Text.
		/// </summary>
		Text,
		/// <summary>
		/// No adornment.
		/// </summary>
		None
	};
	#endregion

	#region ### ENUM :: AnimationType ###
	/// <summary>
	/// Different types of animation.
	/// </summary>
	public enum AnimationType
	{ 
		/// <summary>
		/// The control animates the appearance of the element from right to left when the element is shown.
		/// </summary>
		FromRightToLeft = 1, 
		/// <summary>
		/// The control animates the appearance of the element from left to right when the element is shown.
		/// </summary>
		FromLeftToRight=2,
		/// <summary>
		/// The control animates the appearance of the element from right to left and back when the element is shown.
		/// </summary>
		FromRightToLeftToRight=4,
		/// <summary>
		/// The control animates the appearance of the element from left to right and back when the element is shown.
		/// </summary>
		FromLeftToRightToLeft=8,
		/// <summary>
		/// The control animates the appearance of the element from down to up when the element is shown.
		/// </summary>
		FromDownToUp=16,
		/// <summary>
		/// The control animates the appearance of the element from up to down when the element is shown.
		/// </summary>
		FromUpToDown=32,
		/// <summary>
		/// The control animates the appearance of the element from down to up and back when the element is shown.
		/// </summary>
		FromDownToUpToDown=64,
		/// <summary>
		/// The control animates the appearance of the element from up to down and back when the element is shown.
		/// </summary>
		FromUpToDownToUp=128
	};
	#endregion

	#region ### BAR ITEM ###
	/// <summary>
	/// Represents the method that handles a property change of a bar item.
	/// </summary>
	public delegate void BarItemPropertyChangedEventHandler(object sender, BarItemPropertyChangedEventArgs e);

	/// <summary>
	/// Name of the bar item property that changed.
	/// </summary>
	public enum BarItemPropertyName
	{
		/// <summary>
		/// Check state.
		/// </summary>
		Check = 0,
		/// <summary>
		/// Enabled state.
		/// </summary>
		Enabled,
		/// <summary>
		/// Visibility.
		/// </summary>
		Visible,
		/// <summary>
		/// Text.
		/// </summary>
		Text,
		/// <summary>
		/// State image.
		/// </summary>
		StateImage,
		/// <summary>
		/// Image transparent color.
		/// </summary>
		ImageTransparentColor,
		/// <summary>
		/// Image list.
		/// </summary>
		ImageList
	};
	#endregion

	#region ### ENUM :: BounceMode ###
	/// <summary>
	/// Bounce mode for UIScroller. 
	/// </summary>
	public enum BounceMode
	{
		/// <summary>
		/// No bounce.
		/// </summary>
		None = 0,
		/// <summary>
		/// If the content is wider than the viewport area, horizontal bounce is enabled.
		/// </summary>
		Horizontal = 1,
		/// <summary>
		/// If the content is higher than the viewport area, vertical bounce is enabled.
		/// </summary>
		Vertical = 2,
		/// <summary>
		/// Both directions allowed bouncing if needed.
		/// </summary>
		BothSides = 3,
		/// <summary>
		/// Horizontal bounce is always enabled.
		/// </summary>
		AlwaysHorizontal = 5,
		/// <summary>
		/// Vertical bounce is always enabled.
		/// </summary>
		AlwaysVertical = 10,
		/// <summary>
		/// Both horizontal and vertical bounce are always enabled.
		/// </summary>
		AlwaysBothSides = 15,
		/// <summary>
		/// Horizontal bounce is allowed even if the content is not wider than the viewport. Vertical bounce is enabled when needed.
		/// </summary>
		VerticalAndAlwaysHorizontal = 7,
		/// <summary>
		/// Vertical bounce is allowed even if the content is not higher than the viewport. Horizontal bounce is enabled when needed.
		/// </summary>
		HorizontalAndAlwaysVertical = 11
	};
	#endregion

	#region ### ENUM :: CheckState ###
	/// <summary>
	/// Check state of an element.
	/// </summary>
	public enum CheckState
	{
		/// <summary>
		/// Element is unchecked.
		/// </summary>
		Unchecked = 0,
		/// <summary>
		/// Element is checked.
		/// </summary>
		Checked,
		/// <summary>
		/// Element is in indeterminate state.
		/// </summary>
		Indeterminate
	};
	#endregion

	#region ### ENUM :: CoordinateSystem ###
	/// <summary>
	/// Coordinate system of a point or rectangle.
	/// </summary>
	public enum CoordinateSystem
	{
		/// <summary>
		/// Screen coordinates.
		/// </summary>
		Screen = 0,
		/// <summary>
		/// Container coordinates.
		/// </summary>
		Container,
		/// <summary>
		/// Content coordinates.
		/// </summary>
		Content,
		/// <summary>
		/// Element coordinates.
		/// </summary>
		Element
	};
	#endregion

	#region ### INTERNAL ENUM :: ElementInternalFlags ###
	/// <summary>
	/// Single bits that are combined. The masks at the end group related bits and must be updated
	/// when a bit is added.
	/// </summary>
	[Flags]
	internal enum ElementInternalFlags : uint
	{
		Hidden = 1,
		Disabled = 2,
		Pressed = 4,
		IsScaled = 8,
		PassiveTemplate = 16,
		IsFocusable = 32,
		Template = 64,
		ClipContent = 128,
		RearrangeOnChildLayoutChanged = 256,
		RedrawSuspended = 512,
		TransparentMouse = 1024,
		AutoSizeMode = 2048,
		LayoutUpdated = 4096,
		IsDrawing = 8192,
		HideInPanel = 16384,
		StyleInitialized = 32768,
		SaveBackground = 65536,
		RearrangePanel = 131072,
		IsRearranging = 262144,
		RecalculateBounds = 524288,
		StyleApplying = 1048576,
		IsScrolling = 2097152,
		IsAnimating = 4194304,
		AbsoluteBounds = 8388608,
		ClipRoundedBounds = 16777216,
		ValidAutoSize = 33554432,
		ParentDisabled = 67108864,
		ParentHidden = 134217728,
		CanInvalidateTemplate = 268435456,
		IsUpdatingLayout = 536870912,
		IsTabStop = 1073741824,
		/// <summary>
		/// Uses the top bit, which is why the enum is uint.
		/// </summary>
		AppearanceCloned = 2147483648,
		/// <summary>
		/// Either the element or a parent being disabled makes the element disabled.
		/// </summary>
		DisabledMask = Disabled | ParentDisabled,
		HiddenMask = Hidden | HideInPanel | ParentHidden,
		/// <summary>
		/// Only these bits are written out when an element is serialized.
		/// </summary>
		SerializableMask = Hidden | Disabled | Pressed | IsFocusable | Template | ClipContent | AutoSizeMode,
		LayoutChangeMask = LayoutUpdated | RearrangePanel | RecalculateBounds,
		/// <summary>
		/// If any of these bits is set, invalidation requests are skipped.
		/// </summary>
		NoInvalidationFlags = Hidden | RedrawSuspended | IsDrawing | HideInPanel | StyleApplying | IsScrolling | AbsoluteBounds | ParentHidden
	}
	#endregion

	#region ### INTERNAL ENUM :: ElementState ###
	internal enum ElementState
	{
		Normal = 0,
		Pressed,
		Disabled,
		Focused
	}
	#endregion

	#region ### ENUM :: ImageLayout ###
	/// <summary>
    ///  Specifies options to layout an image
	/// </summary>
	public enum ImageLayout
	{
        /// <summary>
        ///  Specifies that the image layout will remain the same.
        /// </summary>
		None,

        /// <summary>
        ///  Specifies that the image will be tiled horisontally and vertically
        /// </summary>
		Tile,

        /// <summary>
        ///  Specifies that the image will be centered in respect to desination rectangle
        /// </summary>
		Center,

		/// <summary>
		///  Specifies that the image will be stretched to fit desination rectangle
		/// </summary>
		Stretch,

		/// <summary>
		///  Specifies that the image size will be adjusted to fit desination rectangle while keeping the aspect ratio
		/// </summary>
		Fit = 5,

		/// <summary>
		///  Specifies that the image size will be adjusted to fit desination rectangle while filling all parts of it 
		/// </summary>
		Fill
	};
	#endregion

	#region ### ENUM :: GridLineValueType ###
	/// <summary>
	/// Value type of gridline.
	/// </summary>
	public enum GridLineValueType
	{
		/// <summary>
		/// A percent from the width of the container.
		/// </summary>
		Percentage=0,
		/// <summary>
		/// An absolute value in pixels.
		/// </summary>
		Absolute
	};
	#endregion

	#region ### HIGHLIGHT TRACK ENUMS ###
	/// <summary>
	/// Specifies the mouse interaction required for an element to be automatically highlighted (when it has an associated UIHighlighter element).
	/// </summary>
	public enum HighlightTrackMode
	{
		/// <summary>
		/// Indicates that the highlight will be displayed when either the element is pressed on or when the focus rectangle is displayed.
		/// </summary>
		Always,
		/// <summary>
		/// Indicates that the highlight will only be displayed when the element is pressed on, i.e. it has no effect on a focused element unless it is then pressed on.
		/// </summary>
		OnMouseEvent
	};
	#endregion

    #region ### DATETIME element ###
	/// <summary>
    /// Specifies the buttons displayed in the submenu of the <see cref="UIDateTime"/> element. Button positions are based on the availability and position of Cancel and OK buttons.
	/// </summary>
	public enum DateTimeButtons
	{
        /// <summary>
        /// Specifies the default value. @new{5,10,0,none}
        /// </summary>
        Default = -1,

		/// <summary>
        /// Specifies that there will be no button in the submenu. @new{5,0,0,none}
        /// </summary>
		None,

        /// <summary>
        /// Specifies that no buttons will appear in the submenu.
        /// Deprecated. Use None or Buttons_NoneToday instead. @new{5,0,0,none}
        /// </summary>
        Button_None,

		/// <summary>
        /// Specifies that the OK & CANCEL buttons will be in the bottom bar of the popup menu.
		/// </summary>
		Buttons_OKCancel,

        /// <summary>
        /// Specifies that the bottom bar of the popup menu will contain the OK, Today, and Cancel buttons.
        /// @new{6,10,8,0}
        /// </summary>
        Buttons_OKTodayCancel,
        
        /// <summary>
        /// Specifies that the OK & Cancel buttons appear in the bottom bar unless neither the OK or Cancel events are wired in which case no buttons are displayed. The Today button can be displayed
        /// along side the OK button if the OK event is not wired in.
        /// @new{5,0,0,none}
        /// </summary>
        Buttons_OKNoneCancel,

        /// <summary>
        /// Specifies that only the Today button is displayed in the bottom bar unless either the OK or Cancel events are wired in, in which case no buttons are displayed.
        /// @new{5,0,0,none}
        /// </summary> 
        Buttons_NoneToday
    };
  
	/// <summary>
    /// Specifies the type of title displayed by the <see cref="UIDateTime"/> element.
	/// </summary>
	public enum DateTimeTitleMode
	{
        /// <summary>
        /// Specifies the default value. @new{5,10,0,none}
        /// </summary>
        Default = -1,

		/// <summary>
		/// The title will not be displayed.
		/// </summary>
		None,

		/// <summary>
		/// The title will display the current date.
		/// </summary>
		CurrentDate,

		/// <summary>
		/// The title will display the current time.
		/// </summary>
		CurrentTime,
		
		/// <summary>
		/// The title will display the day of the week of the current date.
		/// </summary>
		DayName,

		/// <summary>
		/// The title will display the string supplied in the <see cref="UIDateTime.CustomText"/> property.
		/// </summary>
		Custom
	};
	
	/// <summary>
    /// DateTimeValueType is used to identify which part of a DateTime value was supplied by the NextValueChanged and PreviousValueChanged events.
	/// </summary>
	public enum DateTimeValueType
	{
        /// <summary>
        /// There is no value type, can be used as placeholder.
        /// </summary>
        None,

        /// <summary>
        /// Year was supplied.
        /// </summary>
        Year,

        /// <summary>
        /// Month was supplied.
        /// </summary>
        Month,

        /// <summary>
        /// Day of month was supplied.
        /// </summary>
        Day,

        /// <summary>
        /// Month or day was supplied, depending if <see cref="UIDateTime.Format"/> was set to DateTimePickerFormat.Time or DateTimePickerFormat.Date.
        /// </summary>
        MonthDay,

        /// <summary>
        /// Hour was supplied.
        /// </summary>
        Hour,

        /// <summary>
        /// Minute was supplied.
        /// </summary>
        Minute,

        /// <summary>
        /// Seconds was supplied.
        /// </summary>
        Second,

        /// <summary>
        /// Hour, minute, second or AM/PM was supplied, depending if <see cref="UIDateTime.Format"/> was set to DateTimePickerFormat.Time or DateTimePickerFormat.Date.
        /// </summary>
        AMPM
    };

    /// <summary>
    /// Represents an element that edits a date and time value.
    /// </summary>
    public interface IDateTimeElement
    {
        /// <summary>
        /// Gets or sets the custom format string.
        /// </summary>
        string CustomFormat { get; set; }

        /// <summary>
        /// Gets or sets the date and time value.
        /// </summary>
        DateTime Value { get; set; }

        /// <summary>
        /// Gets or sets the format of the value.
        /// </summary>
        DateTimePickerFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the culture specific date and time format information.
        /// </summary>
        DateTimeFormatInfo DateTimeFormatInfo { get; set; }

        /// <summary>
        /// Occurs when the value changes.
        /// </summary>
        event EventHandler ValueChanged;
    }
    #endregion
    #region ### Form ENUM's ###
    /// <summary>
    /// Represents the method that handles a button press in the form title bar.
    /// </summary>
    public delegate void FormButtonPressedHandler(object sender, FormButtonPressedEventArgs e);

    /// <summary>
    /// Specifies which buttons to show or hide in the title bar.
    /// </summary>
    public enum FormButtonsType
	{
        /// <summary>
        /// Specifies OK button.
        /// </summary>
        ButtonOK,

        /// <summary>
        /// Specifies Cancel button.
        /// </summary>
        ButtonCancel,

        /// <summary>
        /// Specifies custom button.
        /// </summary>
        ButtonCustom1,

        /// <summary>
        /// Specifies second custom button.
        /// </summary>
        ButtonCustom2,
    }
    #endregion
    #region ### ANIMATION ENUMS ###
    /// <summary>
    /// Specifies the type of mouse action on which highlight is invoked.
    /// </summary>
    public enum ElementAction
	{
        /// <summary>
        /// Specifies the task of clicking the mouse.
        /// </summary>
        Click = 1,
        
        /// <summary>
        /// Specifies the task of dragging the mouse.
        /// </summary>
        MouseDrag = 2,

        /// <summary>
        /// Specifies the task of pressing a Key down.
        /// </summary>
        KeyDown = 3,

        /// <summary>
        /// Specifies the task of pressing a Key.
        /// </summary>
        KeyPress = 4,
        
        /// <summary>
        /// Specifies the task of releasing a Key.
        /// </summary>
        KeyUp = 5
    }
    #endregion
}
