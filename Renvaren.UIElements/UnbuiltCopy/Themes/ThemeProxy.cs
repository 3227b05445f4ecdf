/*
 * Declares a style flag set and the contract for elements with a changeable, change-notifying
 * style name.
 */
using System;
using System.ComponentModel.Design;
using Renvaren.Controls;
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements.Themes
{
	[Flags()]
	internal enum InternalStyleFlags : byte
	{
		Empty = 0x00,
		HasUnknownStyles = 0x01,
	}

	public interface IStyleElement
	{
		string StyleName { get; set; }
		event EventHandler StyleNameChanged;
	}
}
