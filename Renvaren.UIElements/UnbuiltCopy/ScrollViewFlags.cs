/*
 * Holds scroll view behavior and state switches as uint bits, so one field carries layout fitting,
 * scrolling, scroller drawing and update locks together.
 */
using System;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.Helpers;
using Renvaren.Drawing.Layouts;
using Renvaren.Drawing;
using Renvaren.Drawing.Converters;

namespace Renvaren.UIElements
{
	[Flags]
	internal enum ScrollViewFlags:uint
	{
		FitColumnsToView		= 0x0001,
		FitRowsToView			= 0x0002,
		AutoResizeCell			= 0x0004,
		AlignCellWidth			= 0x0008,
		SelectionNtfLocked		= 0x0010,
		LoopScrollEnabled		= 0x0020,

		PanoramaView			= 0x0080,

		DrawScrollers			= 0x0100,
		HasScrollers			= 0x0400,
		EnableScroll			= 0x0800,

		SpinningMode			= 0x1000,
		IgnoreClick				= 0x2000,
		LockLayoutUpdate		= 0x4000,

		DisableScrollDC			= 0x8000,
		DoNotOptimizePadding	= 0x10000,
		ForceRedrawScrollDC		= 0x20000,

		/// <summary>
		/// RecalculateDocument sits at bit 28, far above the other flags, so values between 0x40000
		/// and 0x08000000 do not collide with any member here.
		/// </summary>
		RecalculateDocument		= 0x10000000,
	}
}
