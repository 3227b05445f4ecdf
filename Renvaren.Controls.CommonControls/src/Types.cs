// Stand-in: enumerations, event data and delegates of the CommonControls library that no file of
// this part held, written from their uses in TouchControl, TouchPanel, TouchPanelHelper,
// TouchTextBox and TouchTextBoxButton.
namespace Renvaren.Controls.CommonControls
{
	using System;

	/// <summary>
	/// How the background of a touch control is laid out while it scrolls: over the control's own
	/// size, or over the display rectangle of its scrolling parent so it moves with the content.
	/// </summary>
	public enum BackgroundStyle
	{
		ContentSize,
		DisplaySize
	}

	/// <summary>
	/// The directions a scroll moved in.
	/// </summary>
	[Flags]
	public enum ScrollOrientation
	{
		None = 0,
		HScroll = 1,
		VScroll = 2
	}

	/// <summary>
	/// Stage of a scroll: a gesture starts, the position changes, the gesture ends.
	/// </summary>
	public enum ScrollEventType
	{
		Start,
		Scroll,
		End
	}

	public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

	/// <summary>
	/// The axes touch scrolling follows. BothSingle follows only the axis the gesture started on.
	/// </summary>
	[Flags]
	public enum TouchScrollMode
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical,
		BothSingle = 4
	}

	/// <summary>
	/// The axes on which touch scrolling may run past the edge and bounce back.
	/// </summary>
	[Flags]
	public enum TouchScrollBounceMode
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		Both = Horizontal | Vertical
	}

	/// <summary>
	/// Stage of a touch scroll.
	/// </summary>
	public enum TouchScrollType
	{
		Start,
		Scroll,
		End
	}

	/// <summary>
	/// A touch scroll stage; for Scroll, DX and DY are the change of the scroll position (old
	/// minus new).
	/// </summary>
	public class TouchScrollEventArgs : EventArgs
	{
		private TouchScrollType m_type;
		private int m_dx;
		private int m_dy;

		public TouchScrollEventArgs(TouchScrollType type, int dx, int dy)
		{
			m_type = type;
			m_dx = dx;
			m_dy = dy;
		}

		public TouchScrollType Type
		{
			get { return m_type; }
		}

		public int DX
		{
			get { return m_dx; }
		}

		public int DY
		{
			get { return m_dy; }
		}
	}

	public delegate void TouchScrollEventHandler(object sender, TouchScrollEventArgs e);

	/// <summary>
	/// A control that reports its own visibility, independent of its parents'.
	/// </summary>
	public interface ISupportVisible
	{
		bool Visible { get; }
	}

	/// <summary>
	/// Letter case applied to the text of a TouchTextBox; Numeric keeps only digits.
	/// </summary>
	public enum TouchTextBoxCharacterCasing
	{
		Normal,
		Upper,
		Lower,
		Numeric
	}

	/// <summary>
	/// When the user may select text in a TouchTextBox.
	/// </summary>
	public enum TouchTextBoxSelectionMode
	{
		Always,
		Never
	}

	/// <summary>
	/// When a TouchTextBox shows its default text in place of an empty text.
	/// </summary>
	public enum TouchTextBoxDefaultTextVisibleMode
	{
		UnlessFocused,
		UnlessEditing
	}

	/// <summary>
	/// Side of the TouchTextBox a button sits on.
	/// </summary>
	public enum TouchTextBoxButtonAlignment
	{
		Left,
		Right
	}

	/// <summary>
	/// Whether a TouchTextBox button acts on each press or toggles.
	/// </summary>
	public enum TouchTextBoxButtonStyle
	{
		PushButton,
		ToggleButton
	}

	/// <summary>
	/// When a TouchTextBox button is shown, relative to the box holding text.
	/// </summary>
	public enum TouchTextBoxButtonVisibleMode
	{
		Always,
		Never,
		WhileEditing,
		UnlessEditing
	}

	public delegate void TouchTextBoxButtonEventHandler(object sender, TouchTextBoxButtonEventArgs e);
}
