using Renvaren.Drawing;
using Resco.Effects;
using Renvaren.Controls;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Not marked [Flags], but the members are separate bits, so the header and footer can both be
	/// visible (0x03).
	/// </summary>
	internal enum ListViewFlags : byte
	{
		HeaderVisible = 0x01,
		FooterVisible = 0x02,
	}

	/// <summary>
	/// Controls which rows can show the active template.
	/// </summary>
	public enum UIListViewActiveTemplateMode
	{
		OnSelectedRowOnly,
		OnAnyRow,
		OnAnyRowWithSelect,
	}

	/// <summary>
	/// Options about showing UITabPages.
	/// </summary>
	public enum UITabPagesShowMode
	{
		/// <summary>
		/// UITabPages are shown normally.
		/// </summary>
		Show,
		/// <summary>
		/// UITabPages are shown with the push animation effect.
		/// </summary>
		Push,
		/// <summary>
		/// UITabPages are shown with the cover animation effect.
		/// </summary>
		Cover
	}

	#region UITabPanelMode
	/// <summary>
	/// Mode of the UITabPanel or UITab placement.
	/// </summary>
	public enum UITabPanelMode
	{
		/// <summary>
		/// The UITabPanel and the tabs are placed at the bottom of the listview.
		/// </summary>
		Bottom,
		/// <summary>
		/// The UITabPanel and the tabs are placed at the top of the listview.
		/// </summary>
		Top,
		/// <summary>
		/// The UITabPanel and the tabs are placed at the left side of the listview.
		/// </summary>
		Left,
		/// <summary>
		/// The UITabPanel and the tabs are placed at the right side of the listview.
		/// </summary>
		Right,
	}
	#endregion
}
