/*
 * Holds auto-scroll state bits; THREAD_MOVE_MASK and TouchMove each combine two lower bits, so a
 * masked result must be compared with the whole mask.
 */
using System;
using Renvaren.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;

namespace Renvaren.UIElements.Internals
{
	[Flags]
	internal enum AutoScrollFlags
	{
		NONE = 0,
		THREAD_MOVE = 0x01,
		THREAD_FINISHING = 0x02,
		THREAD_MOVE_MASK = 0x03,
		HorizontalTouch = 0x10,
		VerticalTouch = 0x20,
		TouchMove = 0x30,
		ExternCtrlTestedH = 0x40,
		ExternCtrlTestedV = 0x80,
		EnableLoopScroll = 0x10000,
		CanScrollIn_H_or_V = 0x20000,
		CanScrollIn_H_and_V = 0x40000,
		ScrollStarted = 0x80000,
		IsClosing = 0x100000,
		CanScroll = 0x200000,
		CanSnap = 0x400000,
		/// <summary>
		/// Testing CanSnap alone matches both snap kinds; (flags &amp; CanSnapToPage) ==
		/// CanSnapToPage picks out page snapping.
		/// </summary>
		CanSnapToPage = 0xC00000,	//bits CanSnap + 0x800000
		MouseEventEnded = 0x1000000,
		MultyMovements = 0x2000000,
	}
}
