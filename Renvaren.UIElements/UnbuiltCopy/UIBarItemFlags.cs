/*
 * Byte-sized bit flags for bar item pressed, disabled, hidden and auto-check state.
 */
using System;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;

namespace Renvaren.UIElements
{
	[Flags]
	internal enum UIBarItemFlags : byte
	{
		Pressed = 0x01,
		Disabled = 0x02,
		Hidden = 0x04,
		AutoCheck = 0x08,
	}
}
