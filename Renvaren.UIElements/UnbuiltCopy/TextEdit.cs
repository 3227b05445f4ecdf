using System;
using Renvaren.Controls;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;
using Renvaren.Drawing.Layouts;

namespace Renvaren.UIElements
{
	#region UIButtonBase class

	/// <summary>
	/// Standard Delegate for Event UITextBoxButton
	/// </summary>
	public delegate void UITextBoxButtonEventHandler(object sender, UITextBoxButtonEventArgs e);
	#endregion
}
