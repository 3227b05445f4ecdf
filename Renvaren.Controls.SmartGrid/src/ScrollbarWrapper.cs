// Stand-in: the SmartGrid's adapter around its scroll bar control, written from its uses in
// SmartGrid (ShowScrollV/ShowScrollH, ScrollVUpdate, the touch scrolling and the VScrollBar and
// HScrollBar properties).
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Gives the grid one interface to its scroll bar, which is either a standard
	/// <see cref="System.Windows.Forms.ScrollBar"/> or a control supplied by the host. A host
	/// control that is not a ScrollBar must have a public ValueChanged event and the Minimum,
	/// Maximum, SmallChange, LargeChange and Value properties; they are reached by reflection.
	/// The events are raised with the wrapper as sender.
	/// </summary>
	internal class ScrollbarWrapper
	{
		private Control m_scrollBar;
		private ScrollOrientation m_orientation;
		private SmartGrid m_grid;
		private bool m_visible;

		private EventHandler m_onValueChanged;
		private EventHandler m_onResize;

		public ScrollbarWrapper(Control scrollBar, ScrollOrientation orientation)
		{
			m_scrollBar = scrollBar;
			m_orientation = orientation;
			m_visible = scrollBar.Visible;
			m_onValueChanged = new EventHandler(OnScrollBarValueChanged);
			m_onResize = new EventHandler(OnScrollBarResize);
		}

		/// <summary>
		/// The wrapped control.
		/// </summary>
		public Control ScrollBar
		{
			get { return m_scrollBar; }
		}

		public ScrollOrientation Orientation
		{
			get { return m_orientation; }
		}

		/// <summary>
		/// Puts the bar on the grid (unless it is already there) and starts forwarding its events.
		/// </summary>
		public void Attach(SmartGrid grid)
		{
			m_grid = grid;
			if (m_scrollBar.Parent != grid)
				grid.Controls.Add(m_scrollBar);

			if (m_scrollBar is ScrollBar)
				((ScrollBar)m_scrollBar).ValueChanged += m_onValueChanged;
			else
			{
				EventInfo ei = m_scrollBar.GetType().GetEvent("ValueChanged");
				if (ei != null)
					ei.AddEventHandler(m_scrollBar, m_onValueChanged);
			}
			m_scrollBar.Resize += m_onResize;
			m_scrollBar.Visible = m_visible;
		}

		/// <summary>
		/// Stops forwarding the events and takes the bar off the grid.
		/// </summary>
		public void Detach()
		{
			if (m_scrollBar is ScrollBar)
				((ScrollBar)m_scrollBar).ValueChanged -= m_onValueChanged;
			else
			{
				EventInfo ei = m_scrollBar.GetType().GetEvent("ValueChanged");
				if (ei != null)
					ei.RemoveEventHandler(m_scrollBar, m_onValueChanged);
			}
			m_scrollBar.Resize -= m_onResize;
			if (m_grid != null && m_scrollBar.Parent == m_grid)
				m_grid.Controls.Remove(m_scrollBar);
			m_grid = null;
		}

		public int Minimum
		{
			get
			{
				if (m_scrollBar is ScrollBar)
					return ((ScrollBar)m_scrollBar).Minimum;
				return Convert.ToInt32(GetPropertyValue("Minimum"));
			}
			set
			{
				if (m_scrollBar is ScrollBar)
					((ScrollBar)m_scrollBar).Minimum = value;
				else
					SetPropertyValue("Minimum", value);
			}
		}

		public int Maximum
		{
			get
			{
				if (m_scrollBar is ScrollBar)
					return ((ScrollBar)m_scrollBar).Maximum;
				return Convert.ToInt32(GetPropertyValue("Maximum"));
			}
			set
			{
				if (m_scrollBar is ScrollBar)
					((ScrollBar)m_scrollBar).Maximum = value;
				else
					SetPropertyValue("Maximum", value);
			}
		}

		public int SmallChange
		{
			get
			{
				if (m_scrollBar is ScrollBar)
					return ((ScrollBar)m_scrollBar).SmallChange;
				return Convert.ToInt32(GetPropertyValue("SmallChange"));
			}
			set
			{
				if (m_scrollBar is ScrollBar)
					((ScrollBar)m_scrollBar).SmallChange = value;
				else
					SetPropertyValue("SmallChange", value);
			}
		}

		public int LargeChange
		{
			get
			{
				if (m_scrollBar is ScrollBar)
					return ((ScrollBar)m_scrollBar).LargeChange;
				return Convert.ToInt32(GetPropertyValue("LargeChange"));
			}
			set
			{
				if (m_scrollBar is ScrollBar)
					((ScrollBar)m_scrollBar).LargeChange = value;
				else
					SetPropertyValue("LargeChange", value);
			}
		}

		/// <summary>
		/// The value is kept inside Minimum..Maximum, because the bar accepts no other.
		/// </summary>
		public int Value
		{
			get
			{
				if (m_scrollBar is ScrollBar)
					return ((ScrollBar)m_scrollBar).Value;
				return Convert.ToInt32(GetPropertyValue("Value"));
			}
			set
			{
				int min = this.Minimum;
				int max = this.Maximum;
				if (value > max)
					value = max;
				if (value < min)
					value = min;
				if (m_scrollBar is ScrollBar)
					((ScrollBar)m_scrollBar).Value = value;
				else
					SetPropertyValue("Value", value);
			}
		}

		/// <summary>
		/// The requested visibility; VisibleChanged is raised when it changes.
		/// </summary>
		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_scrollBar.Visible = value;
				if (m_visible != value)
				{
					m_visible = value;
					if (VisibleChanged != null)
						VisibleChanged(this, new ScrollVisibleEventArgs(value));
				}
			}
		}

		public bool TabStop
		{
			get { return m_scrollBar.TabStop; }
			set { m_scrollBar.TabStop = value; }
		}

		public DockStyle Dock
		{
			get { return m_scrollBar.Dock; }
			set { m_scrollBar.Dock = value; }
		}

		public Rectangle Bounds
		{
			get { return m_scrollBar.Bounds; }
			set
			{
				if (m_scrollBar.Bounds != value)
					m_scrollBar.Bounds = value;
			}
		}

		public int Width
		{
			get { return m_scrollBar.Width; }
		}

		public int Height
		{
			get { return m_scrollBar.Height; }
		}

		public void BringToFront()
		{
			m_scrollBar.BringToFront();
		}

		public event EventHandler ValueChanged;

		public event EventHandler Resize;

		public event ScrollVisibleEventHandler VisibleChanged;

		private void OnScrollBarValueChanged(object sender, EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		private void OnScrollBarResize(object sender, EventArgs e)
		{
			if (Resize != null)
				Resize(this, e);
		}

		private object GetPropertyValue(string name)
		{
			PropertyInfo pi = m_scrollBar.GetType().GetProperty(name);
			return pi.GetValue(m_scrollBar, null);
		}

		private void SetPropertyValue(string name, object value)
		{
			PropertyInfo pi = m_scrollBar.GetType().GetProperty(name);
			pi.SetValue(m_scrollBar, value, null);
		}
	}
}
