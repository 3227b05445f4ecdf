/*
 * Declares single-bit internal control state flags that can be combined, and the kinds of layout
 * panel.
 */
using System;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls;

namespace Renvaren.UIElements.Controls
{
	[Flags]
	internal enum ControlInternalFlags
	{
		IsDrawing = 1,
		MouseIsDown = 2,
		HasCapture = 4,
		KeyDown = 8,
		ScrollDCDisabled = 16,
		TouchMoveTested = 32,
		IsScaled = 64,
		NoInvalidation = 128,
	}

	public enum PanelType
	{
		Canvas,
		StackPanel,
		WrapPanel,
		UniformGrid,
		Grid,
	}
}
