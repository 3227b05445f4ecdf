using System;
using System.ComponentModel;
using Renvaren.Controls.AdvancedList;

namespace Renvaren.UIElements
{
	internal enum ePlatforms
	{
		PocketPC,
		Desktop,
		Designer
	}

	/// <summary>
	/// Delegate for UIBrushEvents.
	/// </summary>
	public delegate void UIBrushEventHandler(object sender, UIBrushEventArgs e);
	/// <summary>
	/// Delegate for events that carry all information about contextmenu events.
	/// </summary>
	public delegate void UIContextMenuPopupEventHandler(object sender, UIContextMenuPopupEventArgs e);
	/// <summary>
	/// Delegate for UIElementEvents.
	/// </summary>
	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
	/// <summary>
	/// Delegate for events that carry all information about UIInvalidateEvents.
	/// </summary>
	public delegate void UIInvalidateEventHandler(object sender, UIInvalidateEventArgs e);
	/// <summary>
	/// Standard Delegate for Event UITemplateAction
	/// </summary>
	public delegate void UITemplateActionEventHandler(object sender, UITemplateActionEventArgs e);
	#region UIListView delegates
	/// <summary>
	/// Standard Delegate for Event UITemplateAction
	/// </summary>
	public delegate void UIListViewTemplateActionEventHandler(object sender, UIListViewTemplateActionEventArgs e);
	#endregion

	/// <summary>
	/// Standard Delegate for Event UIMouse.
	/// </summary>
	public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);
	#region UIOptionView / UIPossibleValues / UIStringPossibleValues / UINullableValue delegates
	/// <summary>
	/// Handler signatures for option view events; each takes its matching event args type.
	/// </summary>
	public delegate void UIOptionViewSelectionEventHandler(object sender, UIOptionViewSelectionEventArgs e);
	public delegate void UIOptionItemEventHandler(object sender, UIOptionItemEventArgs e);
	public delegate void UIOptionItemChangingEventHandler(object sender, UIOptionItemChangingEventArgs e);
	public delegate void UIOptionActionEventArgsHandler(object sender, UIOptionActionEventArgs e);
	public delegate void UIOptionSectionEventHandler(object sender, UIOptionSectionEventArgs e);
	#endregion
}
