/*
 * Packs option item state and layout switches into a ushort bit set, so every flag value must stay
 * below 0x10000.
 */
using System;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.Helpers;
using Renvaren.Controls.DialogControls;
using Renvaren.Drawing;
using Renvaren.Drawing.Converters;
using Renvaren.Drawing.Layouts;

namespace Renvaren.UIElements
{
	[Flags]
	internal enum InternalOptionItemFlags : ushort
	{
		None = 0,
		Disabled = 0x0001,
		ShowIcon = 0x0002,
		ShowHeader = 0x0004,
		AutoSetLabel = 0x0008,
		AutoSetText = 0x0010,
		AutoBack = 0x0020,
		FullRowCheck = 0x0040,
		EditMode = 0x0080,
		/// <summary>
		/// Bit 0x0100 lies between EditMode and RecalculateCtrl without a name here.
		/// </summary>
		RecalculateCtrl = 0x0200,
		WrapText = 0x0400,
		WrapLabel = 0x0800,
		AutoHeight = 0x1000,
		UserDefinedHeight = 0x2000,
	}
}
