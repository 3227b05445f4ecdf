using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.Controls;
using Renvaren.Controls.Impl;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Helpers;
using Renvaren.Drawing.Layouts;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Called after the scroll bar paints, with the position at which to draw extra content.
	/// </summary>
	internal delegate void ScrollPostPaintDescriptorHandler (UIPaintEventArgs e, Point pos);

	/// <summary>
	/// Standard Delegate for Event UIScrollPositionChanged
	/// </summary>
	public delegate void UIScrollPositionChangedEventHandler (object sender, UIScrollPositionChangedEvent e);
	/// <summary>
	/// Standard Delegate for Event UIScrollPropertyChanged
	/// </summary>
	public delegate void UIScrollPropertyChangedEventHandler (object sender, UIScrollPropertyChangedEvent e);

	/// <summary>
	/// Is used as a parameter of the UIScrollBar.OnBounceScroll() event method
	/// </summary>
	public enum ScrollBounceMode
	{
		/// <summary>
		/// Cancels the bouncing event.
		/// </summary>
		None = 0,
		/// <summary>
		/// Allows vertical scrolling during the bouncing event.
		/// </summary>
		Vertical = 1,
		/// <summary>
		/// Allows horizontal scrolling during the bouncing event.
		/// </summary>
		Horizontal = 2,
		/// <summary>
		/// Allows both horizontal and vertical scrolling during the bouncing event.
		/// </summary>
		Both = 3,
	}
}
