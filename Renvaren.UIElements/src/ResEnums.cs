using System;
using System.Diagnostics;
using System.Drawing;
using Renvaren.UIElements.Effects;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies the animation effect.
	/// </summary>
	public enum AnimationEffect
	{
		///<summary>No effect.</summary>
		None = 0,
		///<summary>The bitmap move to the left.</summary>
		MoveLeft,
		///<summary>The bitmap move to the right.</summary>
		MoveRight,
		///<summary>The bitmap move up.</summary>
		MoveUp,
		///<summary>The bitmap move down.</summary>
		MoveDown,
		///<summary>The bitmap pushes the destination bitmap to the left.</summary>
		PushLeft,
		///<summary>The bitmap pushes the destination bitmap to the right.</summary>
		PushRight,
		///<summary>The bitmap pushes the destination bitmap up.</summary>
		PushUp,
		///<summary>The bitmap pushes the destination bitmap down.</summary>
		PushDown,
		///<summary>The bitmap covers the destination bitmap to the left.</summary>
		CoverLeft,
		///<summary>The bitmap covers the destination bitmap to the right.</summary>
		CoverRight,
		///<summary>The bitmap covers the destination bitmap up.</summary>
		CoverUp,
		///<summary>The bitmap covers the destination bitmap down.</summary>
		CoverDown,
		///<summary>The bitmap uncovers the destination bitmap to the left.</summary>
		UncoverLeft,
		///<summary>The bitmap uncovers the destination bitmap to the right.</summary>
		UncoverRight,
		///<summary>The bitmap uncovers the destination bitmap up.</summary>
		UncoverUp,
		///<summary>The bitmap uncovers the destination bitmap down.</summary>
		UncoverDown,
		///<summary>The destination bitmap shows up by alpha blending</summary>
		AlphaBlend,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		Undefined = None,
	};

	/// <summary>
	/// Specifies the appearance style of the drop down menu
	/// </summary>
	[Flags()]
	public enum AppearanceStyle
	{
		///<summary>
		///Undefined.
		///</summary>
		Custom,
		///<summary>
		///The style of the arrow toolbar buttons.
		///</summary>
		Default,
		///<summary>
		/// Windows Vista.
		///</summary>
		Vista,
		///<summary>
		/// Colorized theme.
		///</summary>
		Colorized,
		///<summary>
		/// Colorized theme with gradient background.
		///</summary>
		ColorizedGradient,
	};

	/// <summary>
	/// Specifies the actions of the button.
	/// </summary>
	public enum BarItemPropertyName
	{
		/// <summary>
		/// The button lose/gain a checked state.
		/// </summary>
		Check,
		/// <summary>
		/// The item is enabled/disabled .
		/// </summary>
		Enabled,
		/// <summary>
		/// The item is visible/hidden .
		/// </summary>
		Visible,
		/// <summary>
		/// Text on the bar item was changed .
		/// </summary>
		Text,
		/// <summary>
		/// The state image for the button is changed.
		/// </summary>
		StateImage,
		/// <summary>
		/// Transparent color of the button image was changed.
		/// </summary>
		ImageTransparentColor,
		/// <summary>
		/// Image list of the button was changed.
		/// </summary>
		ImageList,
	};

	/// <summary>
	/// Specifies the scrolling bounce mode of <see cref='Renvaren.UIElements.UIScrollView'/>.
	/// </summary>
	public enum BounceMode
	{
		///<summary>
		/// Without bounce.
		///</summary> 
		None						= 0x00,
		///<summary>
		/// The horizontal bounce is active if the content is showed only in horizontal scroll direction.
		///</summary> 
		Horizontal					= 0x01,
		///<summary>
		/// The vertical bounce is active if the content is showed only in vertical scroll direction.
		///</summary> 
		Vertical					= 0x02,
		///<summary>
		/// Both sides bounce are active if the content is showed only in vertical or horizontal scroll direction.
		///</summary> 
		BothSides					= Vertical + Horizontal,
		///<summary>
		/// During scroll to the edge the horizontal bounce is always showed.
		///</summary> 
		AlwaysHorizontal			= 0x04 + Horizontal,
		///<summary>
		/// During scroll to the edge the vertical bounce is always showed.
		///</summary> 
		AlwaysVertical				= 0x08 + Vertical,
		///<summary>
		/// During scroll to edges the horizontal and vertical bounces is always showed.
		///</summary> 
		AlwaysBothSides				= AlwaysHorizontal + AlwaysVertical,
		///<summary>
		/// During scroll to the side the horizontal bounce is always and vertical only if the content is showed 
		/// only in vertical scroll direction.
		///</summary> 
		VerticalAndAlwaysHorizontal	= AlwaysHorizontal | Vertical,
		///<summary>
		/// During scroll to the side the vertical bounce is always and horizontal only if the content is showed 
		/// only in horizontal scroll direction.
		///</summary> 
		HorizontalAndAlwaysVertical	= AlwaysVertical | Horizontal,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		NoSides = None,

	};

	/// <summary>
	/// Bit flags for the internal state of a brush; the low byte holds the fill kind and feature
	/// bits, the high byte holds scaling and ownership state.
	/// </summary>
	[Flags]
	enum BrushFlags : uint
	{
		/// <summary>
		/// None and NoBrush: no fill, no border, no image.
		/// </summary>
		None				= 0x0000,
		NoBrush				= 0x0000,
		/// <summary>
		/// SolidBrush, AlphaBrush and Gradient share the two low bits, so they are exclusive values
		/// read through FillMask, not independent flags.
		/// </summary>
		SolidBrush			= 0x0001,
		AlphaBrush			= 0x0002,
		/// <summary>
		/// Gradient equals SolidBrush | AlphaBrush; test the fill kind with (flags &amp; FillMask)
		/// == Gradient, never with a single-bit HasFlag check.
		/// </summary>
		Gradient			= 0x0003,
		/// <summary>
		/// FillMask has the same value as Gradient, so a brush with any fill kind has a nonzero
		/// result under this mask.
		/// </summary>
		FillMask			= 0x0003,
		/// <summary>
		/// Feature bits start at 0x10 so they never overlap the fill kind in the low two bits.
		/// </summary>
		HasRound			= 0x0010,
		HasImage			= 0x0020,
		HasBorder			= 0x0040,
		IsTransparent		= 0x0080,
		/// <summary>
		/// BrushMask keeps the low byte and drops the scaling and sharing bits above 0x00ff.
		/// </summary>
		BrushMask			= 0x00ff,
		/// <summary>
		/// A brush draws something when it has a border, an image or any fill kind; HasRound alone
		/// does not count.
		/// </summary>
		NotEmpty			= (HasBorder | HasImage | FillMask),
		/// <summary>
		/// The Scaled bits record scaling already applied, so a second scale pass can tell what is
		/// done.
		/// </summary>
		BorderScaled		= 0x0100,
		RepeatScaled		= 0x0200,
		RoundScaled			= 0x0400,
		/// <summary>
		/// ObjectShared and ImageShared mark resources held by reference rather than owned by this
		/// brush.
		/// </summary>
		ObjectShared		= 0x0800,
		ImageShared			= 0x1000,
		/// <summary>
		/// ImageCreated is separate from ImageShared so an image made by the brush can be told
		/// apart from one it was given.
		/// </summary>
		ImageCreated		= 0x2000,
		DisableBorderScale	= 0x4000,
		/// <summary>
		/// Names under which UIBrushBase, UIBrush and the drawing objects read the bits above.
		/// </summary>
		ImageBrush			= HasImage,
		Border				= HasBorder,
		Rounded				= HasRound,
		HasCorner			= HasRound,
		ScaledBorder		= BorderScaled,
		ScaledRepeatBlockCenter	= RepeatScaled,
		ScaledCornerRadius	= RoundScaled,
		Scaled				= BorderScaled | RepeatScaled | RoundScaled,
		SharedImage			= ImageShared,
		OwnedImage			= ImageShared,
		/// <summary>
		/// A gradient is set, and it can be drawn; both sit in the low byte, so a reset of the fill
		/// clears them.
		/// </summary>
		HasGradient			= 0x0004,
		CanDrawGradient		= 0x0008,
		/// <summary>
		/// State bits that do not fit the low 16 bits.
		/// </summary>
		PreventImageSerialization = 0x00010000,
		ModifiedThickness	= 0x00020000,
		DontInvalidate		= 0x00040000,
		ScaleCacheChanged	= 0x00080000,
	};

	/// <summary>
	/// A second set of brush bits, kept apart from BrushFlags because that ushort has only one free
	/// bit left above 0x4000.
	/// </summary>
	enum BrushFlagsEx : ushort
	{
		/// <summary>
		/// Values are single bits and are combined, even though this enum has no Flags attribute.
		/// </summary>
		BorderDone			= 0x0001,
		ExternBorderDraw	= 0x0002,
		NeedClipRoundedArea	= 0x0004,
		IgnoreChangeEvent	= 0x0008,
		HasRoundClip		= 0x0010,
		/// <summary>
		/// Names under which UIBrushBase, UIBrush and the drawing objects read the bits above, and
		/// the bits only they use.
		/// </summary>
		None				= 0x0000,
		NoBrush				= 0x0000,
		DrawBorder			= BorderDone,
		Bordered			= ExternBorderDraw,
		ExternBorder		= ExternBorderDraw,
		RoundClipArea		= NeedClipRoundedArea,
		TracePath			= HasRoundClip,
		InternBorder		= 0x0020,
		DrawClipping		= 0x0040,
		DrawImage			= 0x0080,
		FillRect			= 0x0100,
		StateChanged		= 0x0200,
		PendingSizeChanged	= 0x0400,
		Tile				= 0x0800,
	}


	/// <summary>
	/// Specifies the properties of the element brush that can be changed.
	/// </summary>
	public enum BrushProperty
	{
		///<summary>
		/// No brush property is changed.
		///</summary> 
		None = 0,
		///<summary>
		/// The <see cref='Brush.Image'/> property was changed.
		///</summary> 
		Image = 0x0001,
		///<summary>
		/// The <see cref='Brush.ImageLayout'/> property was changed.
		///</summary> 
		ImageLayout = 0x0002,
		///<summary>
		/// The <see cref='Brush.BackColor'/> property was changed.
		///</summary> 
		BackColor = 0x0004,
		///<summary>
		/// The <see cref='Brush.Border'/> property was changed.
		///</summary> 
		Border = 0x0008,
		///<summary>
		/// The <see cref='Brush.GradientColorsDirection'/> property was changed.
		///</summary> 
		Gradiend = 0x0010,
		///<summary>
		/// The <see cref='Brush.BorderColor'/> property was changed.
		///</summary> 
		BorderColor = 0x0020,
		///<summary>
		/// The <see cref='Brush.BorderThickness'/> property was changed.
		///</summary> 
		BorderThickness = 0x0040,
		///<summary>
		/// The <see cref='Brush.CornerRadius'/> property was changed.
		///</summary> 
		CornerRadius = 0x0080,
		///<summary>
		/// The <see cref='Brush.CornerStyle'/> property was changed.
		///</summary> 
		CornerStyle = 0x0100,
		///<summary>
		/// More then one brush properties were changed.
		///</summary> 
		All = 0x0fffffff,
		/// <summary>
		/// Text color changed; border brush replaced (compare the brushes byte-wise).
		/// </summary>
		ForeColor = 0x0200,
		BrushByteWiseEquality = 0x0400,
	};

	/// <summary>
	/// Indicates the action performed when mouse or keyboard is used.
	/// </summary>
	public enum ChangeAction
	{
		///<summary>
		/// No action is performed.
		///</summary> 
		None = 0,
		///<summary>
		/// The value was changed by mouse.
		///</summary> 
		Mouse = 0x1,
		///<summary>
		/// The value was changed by key.
		///</summary> 
		Key = 0x2,
		///<summary>
		/// The value was changed by return key.
		///</summary> 
		Return = 0x82,
	};

	/// <summary>
	/// Determines whether the control is checked, unchecked,
	/// or in an indeterminate state. 
	/// </summary>
	/// <remarks>
	/// The indeterminate state is visualised by checkbox willl is not tic symbol inside.
	/// The indeterminate state have priority before checked and unchenked state.
	/// </remarks>
	public enum CheckState
	{
		///<summary>
		/// The control is unchecked.
		///</summary> 
		Unchecked,
		///<summary>
		/// The control is checked.
		///</summary> 
		Checked,
		///<summary>
		/// The control is indeterminate.
		///</summary> 
		Indeterminate,
	};

	/// <summary>
	/// Specifies selected color index close action. Property is of type <see cref='Renvaren.UIElements.UIColorPickerMode'/>. 
	/// </summary>
	public enum ColorFormClose 
	{
		///<summary>
		/// When you touch a color index, the form is closed.
		///</summary> 
		CloseBySelection = 0,
		///<summary>
		/// The form is closed as a result after touch in selecting color index 
		/// or after touch <see cref='UseDialogControl.ClosingButton '/>close button.
		///</summary> 
		CloseBySelectionAndCloseButton = 1,
		///<summary>
		/// The form is closed as a result after touch in <see cref='UseDialogControl.ClosingButton'/>.
		///</summary> 
		CloseByOKCancel,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		CloseByDefault = CloseBySelection,
	};

	/// <summary>
	/// Specifies the color picker options.
	/// </summary>
	public enum ColorPickerMode
	{
		///<summary>
		///The color is available from a simple list combobox.
		///</summary>
		SimpleList = 0,
		///<summary>
		///The color is available from a list combobox with color sets.
		///</summary>
		ColorSets = 1,
		/// <summary>
		///User can define set of visible colors.
		/// Id is an index in a set of colors, 
		/// value is color from a list. This option is available only at the Pocket PC and Smartphone.
		///</summary>
		UserDefined = 2,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		Colors = SimpleList,
	}


	/// <summary>
	/// Specifies the coordinates system of the returned element.
	/// </summary>
	public enum CoordinateSystem
	{
		/// <summary>
		/// Top left corner of the screen.
		/// </summary>
		Screen,
		/// <summary>
		/// Top left corner of the container.
		/// </summary>
		Container,
		/// <summary>
		/// Top left corner of the contents of the document.
		/// </summary>
		Content,
		/// <summary>
		/// Top left corner of the UIElement.
		/// </summary>
		Element,
	}

	/// <summary>
	/// Defines the behavior of the transformation when more then one datetime part changed.
	/// </summary>
	public enum DateTimeButtons
	{
		///<summary>
		/// No automatical change is performed.
		///</summary> 
		None = 0,
		///<summary>
		/// User need to touch the change button confirm date and time change  (default).
		///</summary> 
		Button_None,
		///<summary>
		/// User need to touch the OK button confirm date and time change.
		///</summary> 
		Buttons_OKCancel,
		///<summary>
		/// Additional Today button is available. 
		/// User need to touch the OK button confirm date and time change.
		///</summary> 
		Buttons_OKTodayCancel,
		///<summary>
		/// User need to touch the OK button confirm date and time change.
		///</summary> 
		Buttons_OKNoneCancel,
		///<summary>
		/// Additional Today button is available. 
		/// The date and the time is automatically changed more then one preferred part of date and time is changed.
		///</summary> 
		Buttons_NoneToday = 5,
		///<summary>
		/// Not used.
		///</summary> 
		Default = -1,
	};

	/// <summary>
	/// Defines the display type of UITitle element is UIDatePickerPlus.
	/// </summary>
	public enum DateTimeTitleMode
	{
		/// <summary>Title text is hide.</summary> 
		None,
		/// <summary>The text from unit Date part is used (Year, Month, Day),</summary> 
		CurrentDate,
		/// <summary>The text from unit Time part is used (Hour, Minute, Second),</summary> 
		CurrentTime,
		/// <summary>The text is taken from day name and repeat each week.</summary> 
		DayName,
		/// <summary>User can set fixed text in the property <see cref='UITemplate.Text '/>.</summary> 
		Custom,
		///<summary>
		/// Not used.
		///</summary> 
		Default = -1,
	};

	/// <summary>
	/// Specifies identifiers for date and time parts.
	/// </summary>
	public enum DateTimeValueType
	{
		/// <summary>
		/// Not specifies.
		/// </summary>
		None,
		/// <summary>
		/// Year part.
		/// </summary>
		Year,
		/// <summary>
		/// Month part.
		/// </summary>
		Month,
		/// <summary>
		/// Day part.
		/// </summary>
		Day,
		/// <summary>
		/// Month with zero filled day part.
		/// </summary>
		MonthDay,
		/// <summary>
		/// Hour part.
		/// </summary>
		Hour,
		/// <summary>
		/// Minute part.
		/// </summary>
		Minute,
		/// <summary>
		/// Second part.
		/// </summary>
		Second,
		/// <summary>
		/// AM and PM part.
		/// </summary>
		AMPM,
	};

	/// <summary>
	/// Specifies the align of a drop down panel.
	/// </summary>
	public enum DropDownAlign
	{
		///<summary>
		/// The align is left.
		///</summary> 
		Left = 0,
		///<summary>
		/// The align is right.
		///</summary> 
		Right,
		///<summary>
		/// The align is top.
		///</summary> 
		Top,
		///<summary>
		/// The align is bottom.
		///</summary> 
		Bottom,
		///<summary>
		/// The align is center.
		///</summary> 
		Center,
		///<summary>
		/// The drop down panel is displayed all the width of the drop down button.
		/// </summary> 
		ParentCenter,
	};

	/// <summary>
	/// Specifies the position of a drop down panel after calling the <see cref='UIDropDown.ShowDropDown'/>.
	/// </summary>
	public enum DropDownPosition
	{
		///<summary>
		/// The position is place automatically.
		///</summary> 
		Auto = 0,
		///<summary>
		/// The position is on the left from the rest of the drop down parent.
		///</summary> 
		Left,
		///<summary>
		/// The position is on the right from the rest of the drop down parent.
		///</summary> 
		Right,
		///<summary>
		/// The position is on the top from the rest of the drop down parent.
		///</summary> 
		Top,
		///<summary>
		/// The position is on the bottom from the rest of the drop down parent.
		///</summary> 
		Bottom
	};

	/// <summary>
	/// Specifies the action performed by an element.
	/// </summary>
	public enum ElementAction
	{
		///<summary>
		/// The element was clicked.
		///</summary> 
		Click = 1,
		///<summary>
		/// Indicates a mouse drag.
		///</summary> 
		MouseDrag = 2,
		///<summary>
		/// A key was pressed down.
		///</summary> 
		KeyDown = 3,
		///<summary>
		/// A key was pressed and released.
		///</summary> 
		KeyPress = 4,
		///<summary>
		/// A key was released.
		///</summary> 
		KeyUp = 5,
	};

	/// <summary>
	/// Per-element state bits; every bit of the uint is used, with AppearanceCloned at the top.
	/// </summary>
	[Flags]
	internal enum ElementInternalFlags : uint
	{
		//Common bits for main class and all derived elements
		Hidden						= 0x00000001,	//Element set as invisible
		Disabled					= 0x00000002,	//Element is disabled
		Pressed						= 0x00000004,
		IsScaled					= 0x00000008,
		PassiveTemplate				= 0x00000010,
		/// <summary>
		/// IsFocusable is one of the bits SerializableMask keeps when the state is written out.
		/// </summary>
		IsFocusable					= 0x00000020,

		Template					= 0x00000040,
		ClipContent					= 0x00000080,
		RearrangeOnChildLayoutChanged = 0x00000100,
		RedrawSuspended				= 0x00000200,
		TransparentMouse			= 0x00000400,
		/// <summary>
		/// AutoSizeMode is stored in this flag word and is serialized through SerializableMask.
		/// </summary>
		AutoSizeMode				= 0x00000800,

		LayoutUpdated				= 0x00001000,
		IsDrawing					= 0x00002000,
		/// <summary>
		/// HideInPanel hides the element only when its parent container rearranges, and it counts
		/// toward HiddenMask.
		/// </summary>
		HideInPanel					= 0x00004000,	//Hide element in Parent container's Rearrange
		StyleInitialized			= 0x00008000,
		SaveBackground				= 0x00010000,
		RearrangePanel				= 0x00020000,
		/// <summary>
		/// IsRearranging, IsUpdatingLayout and IsDrawing act as in-progress flags that reentrant
		/// calls can check.
		/// </summary>
		IsRearranging				= 0x00040000,
		RecalculateBounds			= 0x00080000,
		StyleApplying				= 0x00100000,
		IsScrolling					= 0x00200000,

		IsAnimating					= 0x00400000,
		AbsoluteBounds				= 0x00800000,
		ClipRoundedBounds			= 0x01000000,
		ValidAutoSize				= 0x02000000,
		/// <summary>
		/// ParentDisabled and ParentHidden hold state inherited from ancestors, separate from the
		/// element's own Disabled and Hidden bits.
		/// </summary>
		ParentDisabled				= 0x04000000,
		ParentHidden				= 0x08000000,
		CanInvalidateTemplate		= 0x10000000,
		IsUpdatingLayout			= 0x20000000,
		IsTabStop					= 0x40000000,
		/// <summary>
		/// The top bit is 0x80000000, which is why the underlying type is uint and not int.
		/// </summary>
		AppearanceCloned			= 0x80000000,	

		//Masks
		DisabledMask				= ParentDisabled | Disabled,
		/// <summary>
		/// An element counts as hidden when it, a parent or its panel hides it.
		/// </summary>
		HiddenMask					= ParentHidden | Hidden | HideInPanel,
		/// <summary>
		/// Only these bits are persisted; every other bit is runtime state rebuilt after loading.
		/// </summary>
		SerializableMask			= AutoSizeMode | ClipContent | Template | IsFocusable | Pressed | Disabled | Hidden,
		/// <summary>
		/// Any one of these bits means the layout has to be recomputed.
		/// </summary>
		LayoutChangeMask			= RecalculateBounds | RearrangePanel | LayoutUpdated, 
		/// <summary>
		/// While any of these bits is set, invalidation requests are not needed: the element is
		/// hidden, being drawn, scrolled, styled, has redraw suspended or uses absolute bounds.
		/// </summary>
		NoInvalidationFlags			= HiddenMask | AbsoluteBounds | IsScrolling | StyleApplying | IsDrawing | RedrawSuspended,
	};

	/// <summary>
	/// Specifies the look of the element.
	/// </summary>
	enum ElementState
	{
		///<summary>
		/// Normal element.
		///</summary> 
		Normal = 0,
		///<summary>
		/// Pressed element.
		///</summary> 
		Pressed,
		///<summary>
		/// Disabled element.
		///</summary> 
		Disabled,
		///<summary>
		/// Focused element.
		///</summary> 
		Focused,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		Default = Normal,
	};

	/// <summary>
	/// Defines the button type.
	/// </summary>
	public enum FormButtonsType
	{
		///<summary>
		/// OK type button.
		///</summary> 
		ButtonOK,
		///<summary>
		/// Cancel type button.
		///</summary> 
		ButtonCancel,
		///<summary>
		/// Custom type 1 button.
		///</summary> 
		ButtonCustom1,
		///<summary>
		/// Custom type 2 button.
		///</summary> 
		ButtonCustom2,
	}

	/// <summary>
	/// Specify the placement of Dialog forms. 
	/// </summary>
	public enum FormLocationType
	{
		/// <summary>The dialog is placed on the position based on  typical behavior of Windows Forms.</summary>
		Default,
		/// <summary>The dialog is placed on the position that fit in parent's work area of the dialog.</summary>
		FitFormToParentsArea,
		/// <summary>The dialog is placed on the position that fit in option view's work area of the dialog.</summary>
		FitFormToOptionViewArea
	};

	/// <summary>
	/// Specifies the scrolling gesture.
	/// </summary>
	public enum GestureDirection
	{
		/// <summary>
		/// No movement is done.
		/// </summary>
		None,
		/// <summary>
		/// Horizontal movement is done.
		/// </summary>
		HorizontalTouch,
		/// <summary>
		/// Vertical movement is done.
		/// </summary>
		VerticalTouch,
		/// <summary>
		/// Unspecified movement is done.
		/// </summary>
		TouchMove,
	}

	/// <summary>
	/// Specifies flags for controlling which elements should be skipped during element search.
	/// </summary>
	public enum GetElementAtPointSkip
	{
		/// <summary>
		/// No element skipped.
		/// </summary>
		None,
		/// <summary>
		/// Skip invisible elements.
		/// </summary>
		Invisible,
		/// <summary>
		/// Skip disabled elements.
		/// </summary>
		Disabled,
		/// <summary>
		/// Skip transparent elements.
		/// </summary>
		Transparent
	}


	/// <summary>
	/// Specifies the grid line value.
	/// </summary>
	public enum GridLineValueType
	{
		/// <summary>
		/// Percentage
		/// </summary>
		Percentage,
		/// <summary>
		/// Absolute
		/// </summary>
		Absolute
	};

	/// <summary>
	/// Specifies the horizontal alignment of the element.
	/// </summary>
	public enum HAlignment 
	{
		/// <summary>
		/// Aligns the object left corner on the coordinates.
		/// </summary>
		Left,
		/// <summary>
		/// Aligns the object center on the coordinates.
		/// </summary>
		Center, 
		/// <summary>
		/// Aligns the object right corner on the coordinates.
		/// </summary>
		Right,
		/// <summary>
		/// Stretches the object horizontal size.
		/// </summary>
		Stretch
	};

	/// <summary>
	/// Specifies the tracking event in UIToolbar.
	/// </summary>
	/// <remarks>
	/// After the item is tracked, the user can invoke a floating toolbar by clicking the arrow.
	/// </remarks> 
	public enum HighlightTrackMode
	{
		///<summary>
		/// The tracked etem is always highlighted.
		///</summary> 
		Always = 0,
		///<summary>
		/// The tracked etem is highlighted only while a mouse is over it.
		///</summary> 
		OnMouseEvent,
	};

	/// <summary>
	/// Specifies the position of an image in the element background.
	/// </summary>
	public enum ImageLayout
	{
		///<summary>
		/// An image is its original size and placed to the center of the element.
		///</summary> 
		None = 0,
		///<summary>
		/// An image is displayed over all of the element background.
		///</summary> 
		Tile,
		///<summary>
		/// An image is displayed from the center of the element.
		///</summary> 
		Center,
		///<summary>
		/// An image is stretched over all of the element background.
		///</summary> 
		Stretch,
		///<summary>
		/// An image is displayed to the place of the element place.
		///</summary> 
		///<remarks>
		/// If the image is smaller then the element, so there is a free place all around the image,
		/// the image is displaced as center, and the free space are filled with transparent color.
		///</remarks>
		Fit = 5,
		///<summary>
		/// An image fills the element where additional paintings are not needed.
		///</summary> 
		///<remarks>
		/// Image is located from left corner to right corner of the element.
		/// If the image size differs from the element size, then:
		///<p>- Next the right side of the element the width of the image is increased so additional image parts are displayed,</p>
		///		<p>if the element width is larger then the image width.</p>
		///<p>- Next the left side of the element the width of the image is clipped so only left part of the image is displayed,</p>
		///		<p>if the element is smaller then the image width.</p>
		///<p>- Next the left or the right side of the element the height of the image is increased so additional image parts are displayed,</p>
		///		<p>if the element height is larger then the image height.</p>
		///<p>- Next the left or the right side of the element the height of the image is clipped so only left or the right part of the image is displayed,</p>
		///		<p>if the element is smaller then the image height.</p>
		///<p>- The image do not need to be squared, all sizes and orientations of the image are supported.</p>
		Fill = 6,
	};

	/// <summary>
	/// Specifies the images size mode.
	/// </summary>
	public enum ImageSizeMode
	{
		///<summary>
		/// The image is displayed at its original size and the image is clipped by the agent's size.
		///</summary> 
		Normal = 0,
		///<summary>
		/// The image is stretch to the current agent's size.
		///</summary> 
		StretchImage,
		///<summary>
		/// The image is centered in the center of the element. 
		/// The agent's size is adjusted so it fit all the element size.
		///</summary> 
		AutoSize,
		///<summary>
		/// The image is displayed at its original size and the image is centered in the center of the element.
		///</summary> 
		CenterImage,
		///<summary>
		/// The image is stretched to fit all the element, preserving the aspect ratio.
		///</summary> 
		Zoom	, 
		///<summary>
		/// The image is stretched to smallest allowable value, where no empty space remains in the direction of assist image.
		///</summary> 
		Fit,
	};

	/// <summary>
	/// Specifies options for initializing image resource of UIImage.
	/// </summary>
	public enum ImageSourceType
	{
		/// <summary>
		/// System.Drawing.Image
		/// </summary>
		Image,
		/// <summary>
		/// System.IO.Stream
		/// </summary>
		Stream,
		/// <summary>
		/// Byte array.
		/// </summary>
		ByteArray,
		/// <summary>
		/// Image file.
		/// </summary>
		FilePath,
		/// <summary>
		/// Base64 string.
		/// </summary>
		Base64,
	}

	/// <summary>
	/// Option item bits; 0x100 is unused, so RecalculateCtrl is 0x200.
	/// </summary>
	[Flags]
	internal enum InternalOptionItemFlags : ushort
	{
		None = 0,
		Disabled = 0x1,
		ShowIcon = 0x2,
		ShowHeader = 0x4,
		AutoSetLabel = 0x8,
		AutoSetText = 0x10,
		AutoBack = 0x20,
		FullRowCheck = 0x40,
		EditMode = 0x80,
		/// <summary>
		/// The value 0x100 lies between EditMode and RecalculateCtrl and has no name.
		/// </summary>
		RecalculateCtrl = 0x200,
		WrapText = 0x400,
		WrapLabel = 0x800,
		/// <summary>
		/// AutoHeight and UserDefinedHeight are separate bits, so both can be set at once.
		/// </summary>
		AutoHeight = 0x1000,
		UserDefinedHeight = 0x2000,
		/// <summary>
		/// The item has the focus (its editor is live).
		/// </summary>
		Focused = 0x4000,
		/// <summary>
		/// The cached label and text sizes of the item are to be measured again.
		/// </summary>
		ResetLabelSizes = 0x8000,
		/// <summary>
		/// Names under which the option items, rows and the view read the bits above.
		/// </summary>
		Image = ShowIcon,
		ModifyParentsLabel = AutoSetLabel,
		ModifyParentsText = AutoSetText,
		AutoBackOnPrevPage = AutoBack,
		ToggleOnCheckboxOnly = FullRowCheck,
		LayoutPending = RecalculateCtrl,
		UpdateLayout = RecalculateCtrl,
		RefreshAnchorPositions = RecalculateCtrl,
		IsWrappingText = WrapText,
		IsWrappingLabel = WrapLabel,
		HasCustomHeight = UserDefinedHeight,
		FixedHeight = UserDefinedHeight
	}

	/// <summary>
	/// Internal flags of the UITabStop and UIHead/Foot element.
	/// </summary>
	[Flags()]
	internal enum LabelInternalFlags : uint
	{
		/// <summary>
		/// The values 0x08 through 0x20 have no names between NoWrap and Indeterminate.
		/// </summary>
		AutoEllipsis = 0x00000001,
		AutoCheck = 0x00000002,
		NoWrap = 0x00000004,

		Indeterminate = 0x00000040,
		/// <summary>
		/// The literal has nine hex digits but its value is 0x80.
		/// </summary>
		IsTwoStateButton = 0x000000080,

		StateIconsCloned = 0x00000100,

	}
	

	/// <summary>
	/// Determines whether the element can be moved or sized in a UIGridPanel control.
	/// </summary>
	public enum LayoutBehaviorRules
	{
		/// <summary>
		/// No behavior.
		/// </summary>
		None = 0,
		/// <summary>
		/// The element can be sized horizontally.
		/// </summary>
		HorizontalSizeable = 0x01,
		/// <summary>
		/// The element can be sized vertically.
		/// </summary>
		VerticalSizeable = 0x02,
		/// <summary>
		/// The element can be sized horizontally and vertically.
		/// </summary>
		Sizeable = HorizontalSizeable + VerticalSizeable,
		/// <summary>
		/// The element can be moved horizontally.
		/// </summary>
		HorizontalMoveable = 0x04,
		/// <summary>
		/// The element can be moved vertically.
		/// </summary>
		VerticalMoveable = 0x08,
		/// <summary>
		/// The element can be moved horizontally and vertically.
		/// </summary>
		Moveable = HorizontalMoveable + VerticalMoveable,
		/// <summary>
		/// The element can be moved and sized.
		/// </summary>
		MoveableAndSizeable = Moveable + Sizeable,
		/// <summary>
		/// Names under which the panels read the values above, and the rules only they set.
		/// </summary>
		Movable = Moveable,
		AutoSizable = Sizeable,
		AllowHsizeGrow = HorizontalSizeable,
		AllowHsizeShrink = HorizontalSizeable,
		AllowVsizeShrink = VerticalSizeable,
		CanResizeWidth = HorizontalSizeable,
		CanResizeHeight = VerticalSizeable,
		CanMoveX = HorizontalMoveable,
		CanMoveY = VerticalMoveable,
		SizeToContent = 0x10,
		SizeRestore = 0x20,
		RecalculateWidthOrHeight = 0x40,
		WidthChangeAffectsHeight = 0x80,
		HeightChangeAffectsWidth = 0x100,
		RearrangeOnChildsChange = 0x200,
	}

	/// <summary>
	/// Internal mouse flags used by the UIScrollView class.
	/// </summary>
	internal enum MouseFlags
	{
		/// <summary>
		/// Touch-move bits start at 0x02; TouchMove is the horizontal and vertical bits combined.
		/// </summary>
		None = 0,
		HorizontalTouchMove = 0x02,
		VerticalTouchMove = 0x04,
		/// <summary>
		/// TouchMove covers both axes, so test it with any-bit-set rather than equality.
		/// </summary>
		TouchMove = 0x06,

		/// <summary>
		/// Cancellation bits are placed high so they do not overlap the movement bits.
		/// </summary>
		UpEventCanceled = 0x80,
		ClickCanceled = 0x100,
		TouchCapture = 0x200,
	};

	/// <summary>
	/// define the look of the UIMultiWindow 
	/// </summary>
	public enum NavigationMode
	{
		/// <summary>
		/// Set the Default view
		/// </summary>
		Default,
		/// <summary>
		/// Show the only one item centered
		/// </summary>
		CenteredOneItem,
		/// <summary>
		/// Show the previous, actual and next item centered
		/// use the UIListViewItem.NavigationImageAlign for the precision align of the previous,actual and next item
		/// </summary>
		CenteredThreeItems,
		/// <summary>
		/// Show all items centered
		/// use the UIListViewItem.NavigationImageAlign for the precision align of the actual item
		/// </summary>
		CenteredItems,
	};

	/// <summary>
	/// Specifies the placement of the label and the text of an option item.
	/// </summary>
	public enum OptionLabelType : byte
	{ 
		/// <summary>
		/// Default is 0, the value a new byte field starts with.
		/// </summary>
		Default,
		OnlyText,
		LabelAndText,
		LabelUnderText,
		LeftTextAndRightLabel,
		LeftLabelAndRightText,
		TextUnderLabel,
	}

	/// <summary>
	/// Specifies the style of the progress bar in the control.
	/// </summary>
	public enum ProgressBarBarStyle
	{
		///<summary>
		/// The progress bar metrics are divided to blocks (cells). Number of dispayed blocks is picked up to dispaly the progress bar value.
		///</summary> 
		///<remarks>
		/// The block size, count and distances are compute from element's size and metric properties (<see cref='UIProgressBar.Minimum'/>, <see cref='UIProgressBar.Maximum'/>, <see cref='UIProgressBar.Value'/>)
		/// and predefined settings properties (<see cref='UIProgressBar.DistanceType'/>, <see cref='UIProgressBar.DistanceBetweenBlocks'/>, <see cref='UIProgressBar.DistanceFromBorder'/>, <see cref='UIProgressBar.BlockWidth'/>)
		///</remarks>
		Blocks = 0,
		///<summary>
		/// The progress bar metrics are divided to blocks (cells). The size of the blocks is precalculated from element size, and number of the blocks increase with the progress bar value.
		///</summary> 
		///<remarks>
		/// The block size, count and distances are compute from element's size and metric properties (<see cref='UIProgressBar.Minimum'/>, <see cref='UIProgressBar.Maximum'/>, <see cref='UIProgressBar.Value'/>)
		/// and predefined settings properties (<see cref='UIProgressBar.DistanceType'/>, <see cref='UIProgressBar.DistanceBetweenBlocks'/>, <see cref='UIProgressBar.DistanceFromBorder'/>)
		///</remarks>
		ContinuousBlocks,
		///<summary>
		/// The progress bar is filled without any blocks from left side of the bar to the progress value. 
		///</summary> 
		///<remarks>
		/// The size of the bar is compute from element's size and metric properties (<see cref='UIProgressBar.Minimum'/>, <see cref='UIProgressBar.Maximum'/>, <see cref='UIProgressBar.Value'/>)
		/// and predefined settings properties (<see cref='UIProgressBar.DistanceFromBorder'/>).
		///</remarks>
		Continuous,
		///<summary>
		/// The blocks moves to the left and right sied of the progress bar with fixed count of the blocks (default 3).  
		///</summary> 
		///<remarks>
		/// The size of the blocks is precalculated from element size, and number is fixed. The settings distances between bloks is not regraded.
		///</remarks>
		MarqueeBlocks,
		///<summary>
		/// The only one block is displayed that moves to the left end to right side of the progress bar. 
		///</summary> 
		///<remarks>
		/// The block size is computed from element's size and the predefined settings properties (<see cref='UIProgressBar.DistanceFromBorder'/>, <see cref='UIProgressBar.BlockWidth'/>)
		///</remarks>
		MarqueeContinuous,
	};

	/// <summary>
	/// Specifies the style of the marquee (unknowed metrics) progress bar with the 
	/// <see cref='UIProgressBar.Style'/> property set to 
	/// <see cref='ProgressBarBarStyle.MarqueeBlocks'/> or <see cref='ProgressBarBarStyle.MarqueeContinuous'/>.
	/// </summary>
	public enum ProgressBarMarqueeStyle
	{
		///<summary>
		/// The markers moves round in cycle. Blocks moves from from left to right and the appear on left side. 
		///</summary> 
		Move ,
		///<summary>
		/// The markers are displayed from beginning to end and vice versa.
		/// The direction changed automaticaly.
		///</summary> 
		MoveInside,
		///<summary>
		/// The markers cycles in the range of the progress bar, blocks moves from side to side.
		///</summary> 
		Bounce,
		///<summary>
		/// The markers are moves in the progress bar area in cycle  only in the one direction. 
		/// If blocks reaches the edge, it appears from other end of the bar.
		///</summary> 
		BounceInside
	};

	/// <summary>
	/// Specfies the layout mode of the arrow buttons.
	/// </summary>
	public enum ScrollBarArrowButtonsLayout
	{
		/// <summary>
		/// Hidden is 0, so a new field shows no arrow buttons.
		/// </summary>
		Hidden,
		Beginning,
		End,
		Edges,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		None = Hidden,
	}
	
	/// <summary>
	/// Specifies the style of the grip in the scroll bar.
	/// </summary>
	public enum ScrollBarThumbGripStyle
	{
		/// <summary>
		/// None is 0, so the default thumb has no grip.
		/// </summary>
		None,
		Lines,
		Dots,
	}
	
	/// <summary>
	/// Specifies the way the scroll bar behaves when the user clicks on the track.
	/// </summary>
	public enum ScrollBarTrackClickBehavior
	{
		/// <summary>
		/// Scroll is 0 and is therefore the default track-click behavior.
		/// </summary>
		Scroll,
		Jump,
	}

	/// <summary>
	/// Specifies the look and behavior of the scroll bars.
	/// </summary>
	public enum ScrollBarsMode
	{
		///<summary>
		/// The scroll bar visibility is controled by  <see cref='UIWindow.AutoHideScroller'/> property. 
		/// If the property is false, the scroll bar is displayed(default).
		/// If the property is true, the scroll bar is clipped if the content is fit to the window,
		/// and the scroll bar is hidden while scrolling.
		///</summary> 
		Default = 0,
		///<summary>
		///	The scroll bar is hidden, while scrolling or while document can not be moved.
		///</summary> 
		Autohide,
		///<summary>
		/// The scroll bar is displayed over the content and cover the content.
		///</summary> 
		OverContent,
		///<summary>
		/// The scroll bar is dispalyed all time, and out of content.
		///</summary> 
		OutOfContent,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		None = Default,
		Permanent = OverContent,
		StandardScrollBars = OverContent,
		AutoHide = Autohide,
	};

	/// <summary>
	/// Specifies the scrolling bounce mode of <see cref='Renvaren.UIElements.UIScrollView'/>.
	/// </summary>
	public enum ScrollBounceMode
	{
		///<summary>
		/// No bounce visualisation.
		///</summary> 
		None = 0,
		///<summary>
		/// The vertical bounce is shown when scrolling to the side.
		///</summary> 
		Vertical,
		///<summary>
		/// The horizontal bounce is shown when scrolling to the side.
		///</summary> 
		Horizontal,
		///<summary>
		/// The both sides bounce are shown when scrolling to the sides.
		///</summary> 
		Both,
	}

	/// <summary>
	/// Specfies the scroll direction.
	/// </summary>
	public enum ScrollDirection
	{
		/// <summary>
		/// These are plain sequential values, not flags; Both is 3 and equals Vertical | Horizontal
		/// only by value.
		/// </summary>
		None,
		/// <summary>
		/// Vertical moves along y.
		/// </summary>
		Vertical, //y	
		/// <summary>
		/// Horizontal moves along x.
		/// </summary>
		Horizontal,	//x 
		Both,
		/// <summary>
		/// BothSingle is 7, which has all three low bits set, so a bitwise test against Vertical or
		/// Horizontal also matches it.
		/// </summary>
		BothSingle = 7,
	};

	/// <summary>
	/// Specifies the snap mode.
	/// </summary>
	public enum ScrollSnapMode
	{
		/// <summary>
		/// No snap.
		/// </summary>
		None,
		/// <summary>
		/// Snap to grid when scrolling ends.
		/// </summary>
		SnapToGrid,
		/// <summary>
		/// Snap to page when scrolling ends.
		/// </summary>
		SnapToPage,
	}

	/// <summary>
	/// Specfies the type of the scroll action.
	/// </summary>
	public enum ScrollType
	{
		/// <summary>
		/// None is 0; the other values are single bits and can be combined, for example Start | End
		/// for a tap without a drag.
		/// </summary>
		None,
		///<summary>
		/// On the beginning of the scroll (ACTION_DOWN)
		///</summary> 
		Start		= 1,
		///<summary>
		/// While scrolling (ACTION_DRAG)
		///</summary> 
		Scroll		= 2,
		///<summary>
		/// On the end of the scroll (ACTION_UP)
		///</summary> 
		End			= 4,
	};

	/// <summary>
	/// Scroll view bits; 0x40 and 0x200 are unused, and RecalculateDocument sits far above the rest
	/// at 0x10000000.
	/// </summary>
	[Flags]
	enum ScrollViewFlags : uint
	{
		FitColumnsToView    = 0x00000001,
		FitRowsToView       = 0x00000002,
		AutoResizeCell      = 0x00000004,
		AlignCellWidth      = 0x00000008,
		/// <summary>
		/// SelectionNtfLocked is a lock bit that holds back selection notifications while it is
		/// set.
		/// </summary>
		SelectionNtfLocked  = 0x00000010,
		LoopScrollEnabled   = 0x00000020,
		PanoramaView        = 0x00000080,
		DrawScrollers       = 0x00000100,
		HasScrollers		= 0x00000400,
		EnableScroll		= 0x00000800,
		SpinningMode		= 0x00001000,
		IgnoreClick			= 0x00002000,
		/// <summary>
		/// LockLayoutUpdate stops layout updates while it is set and has to be cleared to let them
		/// run again.
		/// </summary>
		LockLayoutUpdate	= 0x00004000,
		DisableScrollDC		= 0x00008000,
		DoNotOptimizePadding = 0x00010000,
		ForceRedrawScrollDC	= 0x00020000,
		/// <summary>
		/// RecalculateDocument is kept apart from the feature bits so it can be set and cleared on
		/// its own.
		/// </summary>
		RecalculateDocument = 0x10000000,
		/// <summary>
		/// Drawing of the stretched content is locked.
		/// </summary>
		LockDoDrawStretch = 0x00000040,
	};
	
	/// <summary>
	/// Specify the property of scroblar that triggered the event.
	/// </summary>
	public enum ScrollerPropery
	{
		/// <summary>
		/// Orientation
		/// </summary>
		Orientation,
		/// <summary>
		/// Minimum value
		/// </summary>
		Minimal,
		/// <summary>
		/// Maximum value
		/// </summary>
		Maximal,
		/// <summary>
		/// Small change value
		/// </summary>
		SmallChange,
		/// <summary>
		/// Larege change value
		/// </summary>
		LargeChange
	};

	/// <summary>
	/// Defines the type of selection that is allowed for items in a UIChoice control.
	/// </summary>
	public enum SelectionMode
	{
		///<summary>
		/// No items in the UIChoice control can be selected.
		///</summary> 
		None,
		///<summary>
		/// Only one item in the UIChoice control can be selected.
		///</summary> 
		Simple,
		///<summary>
		/// Multiple items can be checked in the UIChoice control.
		///</summary> 
		SimpleCheck
	};

	/// <summary>
	/// Specifies the type of the day in the calendar. 
	/// In the DateTimePicker days are changed in the current template.
	/// The special day templates are used in the following order: day of week, month day.
	/// </summary>
	public enum SpecialDayType
	{
		/// <summary>
		/// Normal
		/// </summary>
		Normal = 0,
		/// <summary>
		/// Actual
		/// </summary>
		Actual,
		/// <summary>
		/// Saturday.
		/// </summary>
		Saturday,
		/// <summary>
		/// Sunday.
		/// </summary>
		Sunday,
	};

	/// <summary>
	/// Specifies the state icons of the UITabStop element.
	/// </summary>
	public enum StateIcon
	{
		/// <summary>
		/// None state icon.
		/// </summary>
		None = 0,
		///<summary>
		/// Icon "Delete".
		///</summary> 
		Delete = 2,
		///<summary>
		/// Icon "Right arrow".
		///</summary> 
		ArrowRight,
		///<summary>
		/// Checked icon or icon of two state button while two state button is is on.
		///</summary> 
		CheckBoxOn,
		///<summary>
		/// Unchecked icon or icon of two state button while two state button is is off.
		///</summary> 
		CheckBoxOff,
		///<summary>
		/// Disabled icon of two state button.
		///</summary> 
		CheckBoxDisabled,
		///<summary>
		/// Indeterminate icon.
		///</summary> 
		CheckBoxIndeterminated,
		///<summary>
		/// Radio on, it shows radio box as checked.
		///</summary> 
		RadioBoxOn,
		///<summary>
		/// Radio off, it shows radio box as unchecked.
		///</summary> 
		RadioBoxOff,
		///<summary>
		/// Radio disabled, it shows radio box as disabled.
		///</summary> 
		RadioBoxDisabled,
		///<summary>
		/// Switch on icon, it shows switch on icon. 
		///</summary> 
		SwitchOn,
		///<summary>
		/// Switch off icon, it shows switch off icon.
		///</summary> 
		SwitchOff,
	}


	/// <summary>
	/// Predefined actions of text box button. 
	/// </summary>
	public enum TextBoxAction
	{
		///<summary>
		/// No action is performed
		///</summary> 
		None = 0,
		///<summary>
		/// The action is set to empty the text entry.
		///</summary> 
		Clear,
		///<summary>
		/// Highlights current text.
		///</summary> 
		Select,
		///<summary>
		/// Copies currently selected text into the clipbaord.
		///</summary> 
		Copy,
		///<summary>
		/// Copies currently selected text into the clipboard and deletes selected text.
		///</summary> 
		Cut, 
		///<summary>
		/// Pates clipboard content into the editor.
		///</summary> 
		Paste,
	};

	/// <summary>
	/// Specifies the relative to each other of the image and the text.
	/// </summary>
	public enum TextImageRelation
	{
		///<summary>
		/// The text and the image are aligned to the same location, overlaying each other.
		///</summary> 
		Overlay = 0,
		///<summary>
		/// Place an image before a text.
		///</summary> 
		ImageBeforeText,
		///<summary>
		/// Place an image after a text.
		///</summary> 
		TextBeforeImage,
		///<summary>
		/// Place an image above a text.
		///</summary> 
		ImageAboveText,
		///<summary>
		/// Place an image below a text.
		///</summary> 
		TextAboveImage
	}

	/// <summary>
	/// Specifies the property of the element brush that changes.
	/// </summary>
	public enum TextProperty
	{
		///<summary>
		/// No property change.
		///</summary> 
		None = 0,
		///<summary>
		/// Property <see cref='UILabelElement.Font'/>  changes.
		///</summary> 
		Font = 0x01,
		///<summary>
		/// Property <see cref='UILabelElement.ForeColor'/> changes.
		///</summary> 
		ForeColor = 0x02,
		///<summary>
		/// Property <see cref='UILabelElement.ShadowForeColor'/> changes. 
		///</summary> 
		ShadowForeColor = 0x04,
		///<summary>
		/// Property <see cref='UILabelElement.Alignment'/> changes. 
		///</summary> 
		Alignment = 0x08,
		///<summary>
		/// Property <see cref='UILabelElement.Spacing'/> changes. 
		///</summary> 
		Spacing = 0x10,
		///<summary>
		/// More then one brush properties changes.
		///</summary> 
		All = 0x0fffffff,
	};

	/// <summary>
	/// Determines the behavior of ToolBar scrolling.
	/// </summary>
	public enum ToolbarScrollMode
	{
		///<summary>
		/// A scroll button is shown on the right, which reveal additional items.
		///</summary> 
		Default = 0,
		///<summary>
		/// The task bar scroll in touch mode.
		///</summary> 
		Panoramatic,
	}

	/// <summary>
	/// Bar item state in one byte; only the low four bits are used.
	/// </summary>
	[Flags]
	internal enum UIBarItemFlags : byte
	{
		/// <summary>
		/// Pressed, Disabled and Hidden use the same relative order as the low bits of
		/// ElementInternalFlags, but the values differ.
		/// </summary>
		Pressed			= 0x01,
		Disabled		= 0x02,
		Hidden			= 0x04,
		AutoCheck		= 0x08,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		Checked = Pressed,
	};

	/// <summary>
	/// Specifies the style for a UIComboBox.
	/// </summary>
	public enum UIComboBoxStyle
	{
		///<summary>
		/// The style to use a drop-down list that may contain additional items to select from.
		///</summary> 
		DropDown = 1,
		///<summary>
		/// Style to use a drop-down list of items that are not editable.
		///</summary> 
		DropDownList = 2,
	};

	/// <summary>
	/// Defines type of indicator shown in toolbar buttons for secondary commands.
	/// </summary>
	public enum AdornmentType
	{
		///<summary>
		/// The indicator is Right arrow.
		///</summary> 
		RightArrow=0,
		///<summary>
		/// The indicator is Up arrow.
		///</summary> 
		UpArrow,
		///<summary>
		/// The indicator is left arrow.
		///</summary> 
		LeftArrow,
		///<summary>
		/// The indicator is down arrow.
		///</summary> 
		DownArrow,
		///<summary>
		/// The indicator is PLUS (+).
		///</summary> 
		Plus,
		///<summary>
		/// The indicator is MINUS (-).
		///</summary> 
		Minus,
		///<summary>
		/// The indicator is custom text.
		///</summary> 
		Text,
		///<summary>
		/// No indicator.
		///</summary> 
		None
	};

	/// <summary>
	/// Specifies whether a InkBox has been changed and why.
	/// </summary>
	public enum UIInkBoxContentsChangedType
	{
		///<summary>
		/// InkBox has been changed by a call to Clear.
		///</summary>
		ByClear = 0,
		///<summary>
		/// InkBox has been changed by a call to AddInkObject or Reset (call to AddInkObject internally).
		///</summary> 
		ByLoad = 1,
		///<summary>
		/// InkBox has been changed by mouse input.
		///</summary> 
		ByMouse = 2,
		///<summary>
		/// InkBox has been changed by an undo operation.
		///</summary> 
		ByUndo = 3,
		///<summary>
		/// InkBox has been changed by a redo operation.
		///</summary> 
		ByRedo = 4
	}

	/// <summary>
	/// Specifies when to use active template.
	/// </summary>
	public enum UIListViewActiveTemplateMode
	{
		///<summary>
		/// The template is used always if the UIList View is <see cref='UIListView.Selectable'/>. 
		/// Use this option if you don't want to disable the selection (<see cref='UIListView.Selectable'/>= false)
		/// for devices like SmartPhone where we can use second menu containing item specific commands.
		///</summary> 
		OnSelectedRowOnly = 0,
		///<summary>
		/// Active template is used on all rows.
		///</summary> 
		OnAnyRow,
		///<summary>
		/// The template is used always.
		///</summary> 
		OnAnyRowWithSelect
	}

	/// <summary>
	/// Changes the refresing mode how the templates are shown in the UIDateTimePlus.
	/// </summary>
	public enum UITabPagesShowMode
	{
		/// <summary>
		/// A pages are showen immediatelly, <see cref='UITabPages.ShowMode'/>.
		/// </summary>
		Show = 0,
		/// <summary>
		/// Next or previous pages is seen during swith to the current pages by the push animation.
		/// Widths of the whole page is involved.
		/// </summary>
		Push,
		/// <summary>
		/// Next or previous pages is seen during swith to the current pages by the cover animation.
		/// Widths of the whole page is involved.
		/// </summary>
		Cover,
	}

	/// <summary>
	/// Defines the panel's tabs positions.
	/// </summary>
	public enum UITabPanelMode
	{
		///<summary>
		///Tabs are shown on the bottom of the panels.
		///</summary> 
		Bottom = 0,
		///<summary>
		///Tabs are shown on the top of the panels.
		///</summary> 
		Top,
		///<summary>
		///Tabs are shown on the left of the tabs panel.
		///</summary> 
		Left,
		///<summary>
		///Tabs are shown on the right of the tabs panel.
		///</summary> 
		Right
	}

	/// <summary>
	/// Specifies the behavior for displaying the buttons that set and revert text in the text box.
	/// </summary>
	public enum UITextBoxButtonVisibleMode
	{
		///<summary>
		/// Never display the buttons. Property <see cref='UITextBoxButton.VisibleMode'/>.
		///</summary> 
		Never,
		///<summary>
		/// Automatic display the buttons only if the text in the text box has been changed (editing is started).
		///</summary> 
		WhileEditing,
		///<summary>
		/// Automatic display the buttons only if the text in the text box has not been changed (editing is not started).
		///</summary> 
		UnlessEditing,
		///<summary>
		/// Always display the buttons
		///</summary> 
		Always
	}

	/// <summary>
	/// Specifies the case of the characters in a UITextBox.
	/// </summary>
	public enum UITextBoxCharacterCasing
	{
		///<summary>
		/// The case of the characters is left unchanged.
		///</summary> 
		Normal,
		///<summary>
		/// The characters are converted to uppercase.
		///</summary> 
		Upper,
		///<summary>
		/// The characters are converted to lowercase.
		///</summary> 
		Lower,
		///<summary>
		/// Numeric input.
		///</summary> 
		Numeric,
	}


	/// <summary>
	/// Specifies the text qualities of a UITextBox.
	/// </summary>
	/// <remarks>
	/// The currently selected text in a text box is indicated by a different background color to the text itself.
	/// It behavior depends on a <see cref='UITextBox.SelectionMode'/> mode and on first entring the text box. 
	///</remarks> 
	public enum UITextBoxDefaultTextVisibleMode
	{
		///<summary>
		/// The Default text is visible. Bot is hiden once the focus is getting.
		///</summary> 
		UnlessFocused,
		///<summary>
		/// The default text is visible while the focus is only in a text part. The text is hiden during editing.
		///</summary> 
		UnlessEditing,
	}

	/// <summary>
	/// Specifies the behavior mode for selecting the text in the text box.
	/// </summary>
	public enum UITextBoxSelectionMode
	{
		///<summary>
		/// The text is not selected on the first time the text box is tabbed.
		/// A text cursor is displayed in the text box. Default selection mode.
		///</summary> 
		Never,
		///<summary>
		/// The entire text is displayed as selected (highlighted) when first entering.
		/// After a key press, the highlighting is removed.
		///</summary> 
		AutoOff,
		///<summary>
		/// A mouse double-click selects the word around the cursor.
		///</summary> 
		DoubleClick,
		///<summary>
		/// The text is displayed as selected all time and a key press does not remove the highlighting.
		///</summary> 
		Always,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		None = Never,
	}


	/// <summary>
	/// Specifies the direction to move the UIUpDownButton or the UIUpDownControl.
	/// </summary>
	public enum UpDownAlignment
	{
		///<summary>
		/// The up and down buttons are on the right of a text, both buttons are one above the other.
		///</summary> 
		Right = 0,
		///<summary>
		/// The up and down buttons are on the left of a text, both buttons are one above the other.
		///</summary> 
		Left = 1,
		///<summary>
		/// The up and down buttons are on the right of a text, both buttons are horizontal splitted on the half.
		///</summary> 
		HorizontalSplit=2,
		///<summary>
		/// The up and down buttons are below a text, both buttons are next to the other.
		///</summary> 
		Up=3,
		///<summary>
		/// The up and down buttons are below a text, both buttons are next to the other.
		///</summary> 
		Down=4,
		///<summary>
		/// The up and down buttons are on the right of a text, both buttons are vertical splitted on the half.
		///</summary> 
		VerticalSplit=5,
		///<summary>
		/// It is not displayed any buttons around a text field.
		///</summary> 
		None=6,
	};

	/// <summary>
	/// Specifies whether the up button is displayed above or below the down button.
	/// </summary>
	public enum UpDownStyle
	{
		///<summary>
		/// The up button of the choise controll is displayed over the down button.
		///</summary> 
		UpDown = 0,
		///<summary>
		/// The up button of the choise controll is displayed under the down button.
		///</summary> 
		DownUp = 1
	}

	/// <summary>
	/// Specifies the vertical alignment of the element.
	/// </summary>
	public enum VAlignment
	{
		/// <summary>
		/// Aligns the object top corner on the coordinates.
		/// </summary>
		Top,
		/// <summary>
		/// Aligns the object center on the coordinates.
		/// </summary>
		Center,
		/// <summary>
		/// Aligns the object bottom corner on the coordinates.
		/// </summary>
		Bottom,
		/// <summary>
		/// Stretches the object vertical size.
		/// </summary>
		Stretch,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		Default = Top,
	};

	/// <summary>
	/// The platform the library is running on; PocketPC is 0 and is the default.
	/// </summary>
	enum ePlatforms
	{
		/// <summary>
		/// PocketPC is 0, so an uninitialized field reads as PocketPC.
		/// </summary>
		PocketPC,
		Desktop,
		/// <summary>
		/// Designer is a separate value from Desktop so design-time behavior can branch on it.
		/// </summary>
		Designer,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		WindowsCE = PocketPC,
		WindowsNT = Desktop,
	}
}
