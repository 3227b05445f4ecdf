using System;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.Helpers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Drawing;
using Resco.Effects;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents the Stack of a (MultiColumn) Combobox/Expander
	/// </summary>
	public enum UpDownAlignment
	{
		/// <summary>
		/// Represents a Combobox/Expander with the "Arrows" on the Right side
		/// </summary>
		Right,
		/// <summary>
		/// Represents a Combobox/Expander with the "Arrows" on the Left side
		/// </summary>
		Left,
		/// <summary>
		/// Represents a Combobox with both Zahlenwalzen on the left side
		/// Represents an Expander with both Zahlenwalzen on both sides of the Textbox
		/// </summary>
		HorizontalSplit,
		/// <summary>
		/// Represents a Combobox/Expander in normal position with the "Arrows" on the Right side
		/// </summary>
		Up,
		/// <summary>
		/// Represents a Combobox/Expander upside down with the "Arrows" on the Right side
		/// </summary>
		Down,
		/// <summary>
		/// Represents a Combobox/Expander with both Zahlenwalzne on the right side
		/// Represents an Expander with both Zahlenwalzne over/under the Textbox
		/// </summary>
		VerticalSplit,
		/// <summary>
		/// Represents a Combobox/Expander without "Arrows" (only Textbox is drawn)
		/// </summary>
		None
	}

	/// <summary>
	/// Represens a single control or two conjoined the single checkbuttons as the elements of the up down control.
	/// </summary>
	public enum UpDownStyle
	{
		/// <summary>
		///Represens the two conjoined checkbuttons as the elements of the up down control with more priority for the upper-sided ckeckbutton.
		/// </summary>
		UpDown,
		/// <summary>
		///Represens the two conjoined checkbuttons as the elements of the up down control with more priority for the down-sided ckeckbutton.
		/// </summary>
		DownUp,
	}

	/// <summary>
	/// Standard Delegate for Event UISpinChanged 
	/// </summary>
	public delegate void UISpinChangedEventHandler(object sender, UISpinChangedEventArgs e);
}
