using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Per-control state bits, separate from the element flags.
	/// </summary>
	[Flags]
	enum ControlInternalFlags
	{
		IsDrawing			= 0x01,		// the control is drawing
		MouseIsDown			= 0x02,		// the mouse is down
		HasCapture			= 0x04,		// the control has captured the mouse
		KeyDown				= 0x08,		// down key is handled and waiting for key up 
		/// <summary>
		/// ScrollDCDisabled has no trailing comment; it is the control-level bit for turning off
		/// scroll drawing.
		/// </summary>
		ScrollDCDisabled	= 0x10,
		/// <summary>
		/// TouchMoveTested avoids repeating the test of why the external scroller canceled the
		/// gesture.
		/// </summary>
		TouchMoveTested		= 0x20, 	// we already know why the external scroller canceled pan or scroll gesture
		IsScaled			= 0x40, 	// the control is scaled
		/// <summary>
		/// NoInvalidation is the control-level counterpart of
		/// ElementInternalFlags.NoInvalidationFlags.
		/// </summary>
		NoInvalidation		= 0x80,
	}

	/// <summary>
	/// Specifies the type of the layout panel.
	/// </summary>
	public enum PanelType
	{
		/// <summary>
		/// Canvas is 0 and is the default panel type.
		/// </summary>
		Canvas,
		StackPanel,
		/// <summary>
		/// WrapPanel is the panel type UIWrapPanel implements.
		/// </summary>
		WrapPanel,
		UniformGrid,
		Grid,
	}
}

namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// This interface defines the effect animation.
	/// </summary>
	public interface IAnimationEffect
	{
		/// <summary>
		/// Called once with the source and destination bitmaps; a false return means the effect
		/// could not start.
		/// </summary>
		bool OnInit(System.Drawing.Graphics g, Rectangle rect, Renvaren.Drawing.VirtualBitmap src, Renvaren.Drawing.VirtualBitmap dst);
		/// <summary>
		/// Called for each phase of the animation; the return value reports whether the phase was
		/// prepared.
		/// </summary>
		bool PrepareScene(int scenePhase);
	};
}

namespace Renvaren.UIElements.Effects
{
	/// <summary>
	/// This interface defines the effect animation.
	/// </summary>
	public interface IEffectMath 
	{
		/// <summary>
		/// This method must be implemented.
		/// </summary>
		/// <param name="time">Time in the range 0 to 1</param>
		/// <returns>The position of the object</returns>
		float Function( float time );
	}
}

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Auto-scroll state; the low bits track the worker thread, the middle bits track touch, and
	/// the high bits track capabilities.
	/// </summary>
	[Flags]
	enum AutoScrollFlags
	{
		NONE = 0,
		THREAD_MOVE = 0X0001,
		THREAD_FINISHING = 0x0002,
		/// <summary>
		/// Either thread bit means a move or finishing step is still active.
		/// </summary>
		THREAD_MOVE_MASK = THREAD_MOVE | THREAD_FINISHING,

		HorizontalTouch = 0x0010,
		VerticalTouch = 0x0020,
		/// <summary>
		/// TouchMove is the two axis bits combined; test it with any-bit-set.
		/// </summary>
		TouchMove = HorizontalTouch | VerticalTouch,

		ExternCtrlTestedH = 0x0040,
		ExternCtrlTestedV = 0x0080,

		EnableLoopScroll = 0x00010000,
		CanScrollIn_H_or_V = 0x00020000,
		CanScrollIn_H_and_V = 0x00040000,
		ScrollStarted = 0x00080000,

		IsClosing = 0x00100000,
		CanScroll = 0x00200000,
		CanSnap = 0x00400000,
		/// <summary>
		/// CanSnapToPage includes the CanSnap bit, so a page snap also passes a CanSnap test.
		/// </summary>
		CanSnapToPage = 0x00C00000,

		/// <summary>
		/// MouseEventEnded is the last check made when scrolling to an item.
		/// </summary>
		MouseEventEnded = 0x01000000,	//Scroll To Item - Last Check
		MultyMovements = 0x02000000,
		/// <summary>
		/// THREAD_MOVE_TO_POINT matches no single thread case; ThreadRunning: the scroll thread runs.
		/// </summary>
		THREAD_MOVE_TO_POINT = THREAD_MOVE | THREAD_FINISHING,
		ThreadRunning = 0x04000000,
	};

	/// <summary>
	/// The low nibble gives the base kind and the high nibble picks the triangle direction.
	/// </summary>
	enum CacheItemType : byte
	{
		Undefined			= 0x00,
		Bitmap				= 0x01,
		CornerRegion		= 0x02,
		CornerBitmap		= 0x04,
		
		/// <summary>
		/// Each triangle value has the Bitmap bit set, so a triangle is cached as a bitmap.
		/// </summary>
		TriangleLeft		= 0x11,
		TriangleRight		= 0x21,
		TriangleUp			= 0x41,
		TriangleDown		= 0x81,
	};
}

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Represents a method that gets a value of the object.
	/// </summary>
	/// <param name="component">Component that property we want to read.</param>
	/// <returns>Value of object</returns>
	public delegate object GetValueHandler(object component); 

	/// <summary>
	/// Represents a method that sets the value.
	/// </summary>
	/// <param name="component">Component that property we want to write.</param>
	/// <param name="value">Value for set</param>
	public delegate void SetValueHandler(object component, object value);

	/// <summary>
	/// Defines an element that can be styled by a named style.
	/// </summary>
	public interface IStyleElement
	{
		/// <summary>
		/// Setting StyleName is expected to raise StyleNameChanged.
		/// </summary>
		string StyleName { get; set; }
		event EventHandler StyleNameChanged;
	}

	[Flags]
	internal enum InternalStyleFlags : byte
	{
		/// <summary>
		/// Empty is 0; HasUnknownStyles is the only flag defined.
		/// </summary>
		Empty = 0,
		HasUnknownStyles = 0x01,
		/// <summary>
		/// SetPropertyExist: unknown properties to set on the component; NotDecoded: the XML of the style is not read yet.
		/// </summary>
		SetPropertyExist = HasUnknownStyles,
		NotDecoded = 0x02,
	}

	/// <summary>
	/// The names can serve as indexes into an array of resource images; Count gives its length.
	/// </summary>
	internal enum ResourceImagesName
	{
		RollerBkgnd,
		RollerGlass,
		/// <summary>
		/// The entries from Delete to SwitchOff match StateIcon by name, but the numbers differ
		/// because StateIcon starts Delete at 2.
		/// </summary>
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

		/// <summary>
		/// Count is a sentinel; keep it last so it equals the number of images.
		/// </summary>
		Count,
	};

	/// <summary>
	/// The order here is Checked before Unchecked, which differs from the order of the CheckBox
	/// entries in ResourceImagesName.
	/// </summary>
	enum CheckBoxType
	{
		Checked,
		Unchecked,
		Disabled,
		Indeterminated,
		/// <summary>
		/// Count is a sentinel and must stay last.
		/// </summary>
		Count,
		/// <summary>
		/// Names under which callers read the values above.
		/// </summary>
		__Last = Count,
	};

}
