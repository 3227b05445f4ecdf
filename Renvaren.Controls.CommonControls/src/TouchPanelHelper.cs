/*
 * Measures the content of a scrolling panel and lays out its custom scrollbars. ComputeContentSize
 * reads the host control's AutoScroll property and, when it is on, grows the size to cover the
 * right and bottom edges of qualifying child controls, then adds the margin. LayoutControls takes
 * that size, decides which scrollbars are needed, sets their bounds and ranges, and offsets the
 * panel by the scroll values. GetControlVisible reads the window's visible style bit through the
 * platform's GetWindowLong.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Renvaren.Controls.CommonControls
{
	internal static class TouchPanelHelper
	{
		const int GWL_STYLE = -16;
		const int WS_VISIBLE = 0x10000000;

		/// <summary>
		/// Windows CE exports GetWindowLong from coredll.dll and desktop Windows from user32.dll,
		/// so GetControlVisible picks one at run time.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Unicode)]
		static extern int GetWindowLongCE(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Unicode)]
		static extern int GetWindowLongDSK(IntPtr hWnd, int nIndex);

		public static void ComputeContentSize(
			Control control, Control panel, Rectangle displayRectangle, Size autoScrollMinSize,
			Size autoScrollMargin, ref Size contentSize, object host)
		{
			// The property is looked up by name, so any control type works; if it is missing or
			// false, the content just fills the display rectangle.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(control)["AutoScroll"];
			if (pd == null || !(bool)pd.GetValue(control))
			{
				contentSize = displayRectangle.Size;
				return;
			}

			Size computedSize = autoScrollMinSize;
			bool hasHorizScrollbar, hasVertScrollbar;

			foreach (Control c in panel.Controls)
			{
				bool visible = (c is ISupportVisible)
					? ((ISupportVisible)c).Visible
					: GetControlVisible(c);

				// `&&` binds tighter than `||`, so in design mode every child counts even when
				// hidden.
				if (control.Site != null && control.Site.DesignMode || visible)
				{
					// A child anchored Right, or docked Right, Fill or Bottom, stretches with the
					// panel, so only the other children push out the width (likewise Bottom/Top
					// for height). Example: a child at X=10, width 200 gives Right=210; with
					// minimum width 150 the width becomes 210, and a margin of 5 makes 215.
					hasHorizScrollbar = (((int)c.Anchor & (int)AnchorStyles.Right) != (int)AnchorStyles.Right)
						&& (c.Dock == DockStyle.None || c.Dock == DockStyle.Left);
					hasVertScrollbar = (((int)c.Anchor & (int)AnchorStyles.Bottom) != (int)AnchorStyles.Bottom)
						&& (c.Dock == DockStyle.None || c.Dock == DockStyle.Top);

					Rectangle r = c.Bounds;

					if (hasHorizScrollbar && r.Right > computedSize.Width)
						computedSize.Width = r.Right;

					if (hasVertScrollbar && r.Bottom > computedSize.Height)
						computedSize.Height = r.Bottom;
				}
			}

			computedSize = new Size(computedSize.Width + autoScrollMargin.Width,
				computedSize.Height + autoScrollMargin.Height);

			contentSize = computedSize;
		}

		internal static Size LayoutControls(
			Control control,
			Size contentSize,
			HScrollBarProperties hScrollBar,
			VScrollBarProperties vScrollBar,
			Control panel,
			Control dummyPanel)
		{
			if (control == null)
				return Size.Empty;

			bool hasHorizScrollbar = false;
			bool hasVertScrollbar = false;
			Size csz = contentSize;
			Size parentSize = control.ClientSize;

			// A disabled bar forces that axis to the client size, so it never scrolls.
			if (!hScrollBar.Enabled)
				csz.Width = parentSize.Width;

			if (!vScrollBar.Enabled)
				csz.Height = parentSize.Height;

			if (csz.Width > parentSize.Width)
				hasHorizScrollbar = hScrollBar.Enabled;

			// If the content fits, its height is stretched to fill the space above a shown
			// horizontal bar.
			if (csz.Height > parentSize.Height - ((hasHorizScrollbar && hScrollBar.Show) ? hScrollBar.Height : 0))
				hasVertScrollbar = vScrollBar.Enabled;
			else
				csz.Height = parentSize.Height - ((hasHorizScrollbar && hScrollBar.Show) ? hScrollBar.Height : 0);

			// The vertical bar takes width, which can now force a horizontal bar. Example: client
			// 200x200, content 190x300, bar width 16: 190 > 184, so one is added.
			if (hasVertScrollbar && vScrollBar.Show && !hasHorizScrollbar && csz.Width > parentSize.Width - vScrollBar.Width)
				hasHorizScrollbar = hScrollBar.Enabled;

			if (csz.Width <= parentSize.Width - ((hasVertScrollbar && vScrollBar.Show) ? vScrollBar.Width : 0))
				csz.Width = parentSize.Width - ((hasVertScrollbar && vScrollBar.Show) ? vScrollBar.Width : 0);

			// A bar can be in use but hidden (Show false); it then allows scrolling but takes no
			// space.
			bool visibleHorizScrollbar = hasHorizScrollbar && hScrollBar.Show;
			bool visibleVertScrollbar = hasVertScrollbar && vScrollBar.Show;
			vScrollBar.AllowScroll = hasVertScrollbar;

			if (hasVertScrollbar)
			{
				vScrollBar.SuspendLayout();
				vScrollBar.Bounds = new Rectangle(parentSize.Width - vScrollBar.Width, 0, vScrollBar.Width,
					control.ClientSize.Height - ((visibleHorizScrollbar) ? hScrollBar.Height : 0));
				vScrollBar.Minimum = 0;
				// Example: content height 300, no horizontal bar, client 200: Maximum 299,
				// LargeChange 200, so the value is clamped to at most 100.
				vScrollBar.Maximum = csz.Height - 1 + ((visibleHorizScrollbar) ? hScrollBar.Height : 0);
				vScrollBar.LargeChange = parentSize.Height;
				vScrollBar.SmallChange = vScrollBar.SmallChange;
				int newValue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
				if (newValue < 0) newValue = 0;
				if (vScrollBar.Value > newValue) vScrollBar.Value = newValue;
				vScrollBar.Visible = visibleVertScrollbar;
				vScrollBar.ResumeLayout();
			}
			else
			{
				// Resetting the value to zero keeps the panel at the top when it no longer
				// scrolls.
				vScrollBar.Visible = false;
				vScrollBar.Value = 0;
				vScrollBar.Maximum = 0;
			}

			hScrollBar.AllowScroll = hasHorizScrollbar;

			if (hasHorizScrollbar)
			{
				hScrollBar.SuspendLayout();
				hScrollBar.Bounds = new Rectangle(0, parentSize.Height - hScrollBar.Height,
					parentSize.Width - ((visibleVertScrollbar) ? vScrollBar.Width : 0), hScrollBar.Height);
				hScrollBar.Minimum = 0;
				hScrollBar.Maximum = csz.Width - 1 + ((visibleVertScrollbar) ? vScrollBar.Width : 0);
				hScrollBar.LargeChange = parentSize.Width;
				hScrollBar.SmallChange = hScrollBar.SmallChange;
				int newValue = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
				if (newValue < 0) newValue = 0;
				if (hScrollBar.Value > newValue) hScrollBar.Value = newValue;
				hScrollBar.Visible = visibleHorizScrollbar;
				hScrollBar.ResumeLayout();
			}
			else
			{
				hScrollBar.Visible = false;
				hScrollBar.Value = 0;
				hScrollBar.Maximum = 0;
			}

			// The small panel fills the corner square left between two visible bars.
			if (visibleHorizScrollbar && visibleVertScrollbar)
			{
				dummyPanel.Bounds = new Rectangle(control.ClientSize.Width - vScrollBar.Width,
					control.ClientSize.Height - hScrollBar.Height, vScrollBar.Width, hScrollBar.Height);
				dummyPanel.Visible = true;
			}
			else
			{
				dummyPanel.Visible = false;
			}

			// Negative offsets move the content up and left by the current scroll amounts.
			panel.Bounds = new Rectangle(-hScrollBar.Value, -vScrollBar.Value, csz.Width, csz.Height);

			// Panels that expose InvalidateBackground are asked to redraw their background too.
			MethodInfo mi = panel.GetType().GetMethod("InvalidateBackground");
			if (mi != null)
				mi.Invoke(panel, new Object[] { true });
			else
				panel.Invalidate();

			// Returns how far the laid-out area extends past the client area on each axis.
			return new Size(csz.Width + (visibleVertScrollbar ? vScrollBar.Width : 0) - parentSize.Width,
			   csz.Height + (visibleHorizScrollbar ? hScrollBar.Height : 0) - parentSize.Height);
		}

		internal static bool GetControlVisible(Control c)
		{
			if (c == null)
				return false;

			bool visible = false;

			try
			{
				int style = 0;

				if (Environment.OSVersion.Platform == PlatformID.WinCE)
					style = GetWindowLongCE(c.Handle, GWL_STYLE);
				else
					style = GetWindowLongDSK(c.Handle, GWL_STYLE);

				// This reads the window's own style bit rather than Control.Visible. Any
				// exception, such as a missing DLL, falls back to Control.Visible.
				visible = (style & WS_VISIBLE) == WS_VISIBLE;
			}
			catch
			{
				visible = c.Visible;
			}

			return visible;
		}
	}
}
