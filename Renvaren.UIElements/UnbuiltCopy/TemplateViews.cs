using System;
using Renvaren.Controls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.Helpers;
using Renvaren.Controls.OutlookControls;

namespace Renvaren.UIElements
{
	#region UIContainersCollection - UIContainerView
	/// <summary>
	/// Standard Delegate for Event SelectedIndexChanged
	/// </summary>
	public delegate void SelectedIndexChangedEventHandler(object sender, SelectedIndexChangedEventArgs e);
	/// <summary>
	/// Standard Delegate for Event SelectedIndexChanging
	/// </summary>
	public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);
	/// <summary>
	/// Standard Delegate for Event SelectTemplateEvent
	/// </summary>
	public delegate void SelectTemplateEventHandler(object sender, SelectTemplateEventArgs e);
	#endregion
}
