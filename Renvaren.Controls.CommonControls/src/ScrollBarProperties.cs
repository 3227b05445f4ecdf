/*
 * Wraps a scroll bar control hosted in a parent's control collection. It keeps the range, step,
 * value, visibility and bounds in local fields so these settings survive when the hosted control
 * is swapped. The constructor attaches the subclass's default scroll bar. Assigning ScrollBar
 * detaches the current control and attaches another, and Attach then pushes the cached fields onto
 * it. Controls derived from ScrollBar are accessed directly; any other control is reached through
 * reflection on same-named properties and a ValueChanged event. The hosted control's ValueChanged
 * and Resize are re-raised as this object's ValueChanged and Changed events.
 */
namespace Renvaren.Controls.CommonControls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;

	public abstract class ScrollBarProperties : IDisposable
	{
		/// <summary>
		/// The control currently hosted: DefaultScrollBar, a control supplied through ScrollBar, or
		/// null after Detach or disposal.
		/// </summary>
		protected Control m_scrollBar;
		private Control.ControlCollection m_parentControls;
		/// <summary>
		/// The delegates are created once and kept, so Detach can unsubscribe the same instances it
		/// subscribed.
		/// </summary>
		private EventHandler m_onValueChanged;
		private EventHandler m_onChange;
		private EventHandler m_onDisposed;

		/// <summary>
		/// Cached settings. Getters refresh them from the hosted control, and setters store them
		/// first, so Attach can replay them onto a newly attached control.
		/// </summary>
		private int fMinimum;
		private int fMaximum = 100;
		private int fSmallChange = 1;
		private int fLargeChange = 10;
		private int fValue;
		private bool fEnabled = true;
		private bool fShow = true;
		private bool fVisible;

		/// <summary>
		/// Read only through AllowScroll, which also requires Enabled.
		/// </summary>
		private bool fAllowScroll;

		/// <summary>
		/// Shared with the subclasses, whose Width and Height properties edit one dimension of it.
		/// </summary>
		protected Rectangle m_bounds = new Rectangle(0, 0, 16, 16);

		internal ScrollBarProperties(Control.ControlCollection parentControls)
		{
			m_scrollBar = null;
			m_parentControls = parentControls;
			m_onValueChanged = new EventHandler(OnValueChanged);
			m_onChange = new EventHandler(OnChanged);
			m_onDisposed = new EventHandler(OnDisposed);
			// The abstract DefaultScrollBar is read from the base constructor. C# runs the
			// subclass field initializers before this body, so the default control already exists
			// here.
			Attach(DefaultScrollBar);
		}

		~ScrollBarProperties()
		{
			// The finalizer passes false, so no controls are touched and only references are
			// dropped.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// On explicit disposal the hosted control is removed from the parent, and the default
			// bar is disposed. A bar assigned through ScrollBar is detached but not disposed here.
			if (disposing && DefaultScrollBar != null)
			{
				Detach();
				DefaultScrollBar.Dispose();
			}

			// Setting the events to null also drops every external subscriber.
			DefaultScrollBar = null;
			ValueChanged = null;
			Changed = null;
			m_parentControls = null;
			m_scrollBar = null;
		}

		public void Scale(SizeF factor)
		{
			if (m_scrollBar != null)
				m_scrollBar.Scale(factor);
		}

		public void SuspendLayout()
		{
			if (m_scrollBar != null)
				m_scrollBar.SuspendLayout();
		}

		public void ResumeLayout()
		{
			if (m_scrollBar != null)
				m_scrollBar.ResumeLayout();
		}

		public void Refresh()
		{
			if (m_scrollBar != null)
				m_scrollBar.Refresh();
		}

		public override string ToString() {
			return "ScrollBarProperties";
		}

		private void Attach(Control scrollbar)
		{
			if (scrollbar == null)
				return;

			m_scrollBar = scrollbar;
			// Index 0 is the front of the parent's z-order, so the bar is drawn above its sibling
			// controls.
			m_parentControls.Add(m_scrollBar);
			m_parentControls.SetChildIndex(m_scrollBar, 0);

			if (m_scrollBar is ScrollBar)
			{
				((ScrollBar) m_scrollBar).ValueChanged += m_onValueChanged;
			}
			else
			{
				// For other control types, the event is found by name on the runtime type. A
				// control with no public ValueChanged event makes GetEvent return null, and the
				// next line then throws.
				EventInfo ei = m_scrollBar.GetType().GetEvent("ValueChanged");
				ei.AddEventHandler(m_scrollBar, m_onValueChanged);
			}

			// Resizing the hosted control raises Changed, so the owner can react to the new size.
			m_scrollBar.Resize += m_onChange;

			// Minimum and Maximum are replayed before Value so the value lands inside the new
			// range, because a ScrollBar rejects a Value outside Minimum..Maximum.
			m_scrollBar.TabStop = false;
			this.Minimum = fMinimum;
			this.Maximum = fMaximum;
			this.SmallChange = fSmallChange;
			this.LargeChange = fLargeChange;
			this.Value = fValue;
			// Going through the Visible setter re-applies the Enabled and Show gating to the new
			// control.
			this.Visible = fVisible;
			this.Bounds = m_bounds;
		}

		private void Detach()
		{
			if (m_scrollBar != null)
			{
				if (m_scrollBar is ScrollBar)
				{
					((ScrollBar)m_scrollBar).ValueChanged -= m_onValueChanged;
				}
				else
				{
					EventInfo ei = m_scrollBar.GetType().GetEvent("ValueChanged");
					ei.RemoveEventHandler(m_scrollBar, m_onValueChanged);
				}

				m_scrollBar.Resize -= m_onChange;
				// Disposed is only subscribed for caller-supplied bars. Removing a handler that
				// was never added has no effect.
				m_scrollBar.Disposed -= m_onDisposed;
				if (m_parentControls != null)
					m_parentControls.Remove(m_scrollBar);
			}
			m_scrollBar = null;
		}

		/// <summary>
		/// Lets the wrapper be passed wherever a Control is expected, yielding the hosted control
		/// or null.
		/// </summary>
		public static implicit operator Control(ScrollBarProperties properties)
		{
			return properties == null ? null : properties.m_scrollBar;
		}

		public Control ScrollBar
		{
			// Reports null while the default bar is hosted, so only a caller-supplied control is
			// exposed and serialized.
			get { return m_scrollBar == DefaultScrollBar ? null : m_scrollBar; }
			set
			{
				// The comparison uses the getter, so assigning null while the default bar is
				// active does nothing.
				if (this.ScrollBar != value)
				{
					Detach();
					if (value == null)
						value = DefaultScrollBar;
					else
						value.Disposed += m_onDisposed;
					Attach(value);
					this.OnChanged(this, EventArgs.Empty);
				}
			}
		}

		protected virtual bool ShouldSerializeScrollBar()
		{
			return this.ScrollBar != null;
		}

		public int Minimum {
			get
			{
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						fMinimum = ((ScrollBar)m_scrollBar).Minimum;
					else
						fMinimum = Convert.ToInt32(GetPropertyValue("Minimum"));
				}
				return fMinimum;
			}
			set
			{
				fMinimum = value;
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						((ScrollBar)m_scrollBar).Minimum = value;
					else
						SetPropertyValue("Minimum", value);
				}
			}
		}

		public int Maximum {
			get
			{
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						fMaximum = ((ScrollBar)m_scrollBar).Maximum;
					else
						fMaximum = Convert.ToInt32(GetPropertyValue("Maximum"));
				}
				return fMaximum;
			}
			set
			{
				fMaximum = value;
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						((ScrollBar) m_scrollBar).Maximum = value;
					else
						SetPropertyValue("Maximum", value);
				}
			}
		}

		[DefaultValue(1)]
		public int SmallChange {
			get
			{
				// The control is only consulted while AllowScroll is true; otherwise the last
				// cached step is returned.
				if (m_scrollBar != null && AllowScroll)
				{
					if (m_scrollBar is ScrollBar)
						fSmallChange = ((ScrollBar)m_scrollBar).SmallChange;
					else
						fSmallChange = Convert.ToInt32(GetPropertyValue("SmallChange"));
				}
				return fSmallChange;
			}
			set
			{
				fSmallChange = value;
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						((ScrollBar)m_scrollBar).SmallChange = value;
					else
						SetPropertyValue("SmallChange", value);
				}
			}
		}

		public int LargeChange {
			get
			{
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						fLargeChange = ((ScrollBar)m_scrollBar).LargeChange;
					else
						fLargeChange = Convert.ToInt32(GetPropertyValue("LargeChange"));
				}
				return fLargeChange;
			}
			set
			{
				fLargeChange = value;
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						((ScrollBar)m_scrollBar).LargeChange = value;
					else
						SetPropertyValue("LargeChange", value);
				}
			}
		}

		public int Value {
			get
			{
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						fValue = ((ScrollBar)m_scrollBar).Value;
					else
						fValue = Convert.ToInt32(GetPropertyValue("Value"));
				}
				return fValue;
			}
			set
			{
				fValue = value;
				if (m_scrollBar != null)
				{
					if (m_scrollBar is ScrollBar)
						((ScrollBar)m_scrollBar).Value = value;
					else
						SetPropertyValue("Value", value);
				}
			}
		}

		[DefaultValue(true)]
		public bool Enabled {
			get { return fEnabled; }
			set {
				if (fEnabled != value) {
					fEnabled = value;
					OnChanged(this, EventArgs.Empty);
				}
			}
		}

		[DefaultValue(true)]
		public bool Show {
			get { return fShow; }
			set {
				if (fShow != value) {
					fShow = value;
					OnChanged(this, EventArgs.Empty);
				}
			}
		}

		public bool Visible {
			get { return fVisible; }
			set {
				// The stored value is forced to false unless both Enabled and Show are true. For
				// example, with Show false, assigning true stores false.
				this.fVisible = (this.Enabled && this.Show) ? value : false;
				if (m_scrollBar != null)
					m_scrollBar.Visible = this.fVisible;
			}
		}

		public bool AllowScroll {
			get { return Enabled && fAllowScroll; }
			set { fAllowScroll = value; }
		}

		public Rectangle Bounds
		{
			get
			{
				if (m_scrollBar != null)
					m_bounds = m_scrollBar.Bounds;
				return m_bounds;
			}
			set
			{
				m_bounds = value;
				// The control's bounds are written only when they differ from the new value.
				if (m_scrollBar != null && m_scrollBar.Bounds != value)
					m_scrollBar.Bounds = value;
			}
		}

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged(Object sender, EventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		public event EventHandler Changed;

		protected virtual void OnChanged(Object sender, EventArgs e)
		{
			if (this.Changed != null)
				this.Changed(this, e);
		}

		protected virtual void OnDisposed(Object sender, EventArgs e)
		{
			// Assigning null detaches the disposed bar, re-attaches the default one and raises
			// Changed.
			this.ScrollBar = null;
		}

		/// <summary>
		/// Reflection helpers for non-ScrollBar controls. The named property must be public on the
		/// control's runtime type; the int getters convert the boxed result with Convert.ToInt32.
		/// </summary>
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

        /// <summary>
        /// Read during base construction and disposed by Dispose(true).
        /// </summary>
        protected abstract Control DefaultScrollBar { get; set; }
	}

	public class VScrollBarProperties : ScrollBarProperties
	{
		/// <summary>
		/// Initialized before the base constructor runs, which is what allows the base class to
		/// attach it.
		/// </summary>
		Control m_defaultScrollBar = new VScrollBar();
		
		internal VScrollBarProperties(Control.ControlCollection parentControls)
			: base(parentControls)
		{
		}

		[DefaultValue(16)]
		public int Width
		{
			get
			{
				// Keeps m_bounds in step with the control, so Bounds and Width agree.
				if (m_scrollBar != null)
					m_bounds.Width = m_scrollBar.Width;
				return(m_bounds.Width);
			}
			set
			{
				m_bounds.Width = value;
				if (m_scrollBar != null)
					m_scrollBar.Width = value;
			}
		}

        protected override Control DefaultScrollBar
        {
            get { return m_defaultScrollBar; }
            set { m_defaultScrollBar = value; }
        }

		public override string ToString() {
			return "VScrollBarProperties";
		}
	}

	public class HScrollBarProperties : ScrollBarProperties
	{
		Control m_defaultScrollBar = new HScrollBar();
		
		internal HScrollBarProperties(Control.ControlCollection parentControls)
			: base(parentControls)
		{
		}

		[DefaultValue(16)]
		public int Height
		{
			get
			{
				// Keeps m_bounds in step with the control, so Bounds and Height agree.
				if (m_scrollBar != null)
					m_bounds.Height = m_scrollBar.Height;
				return(m_bounds.Height);
			}
			set
			{
				m_bounds.Height = value;
				if (m_scrollBar != null)
					m_scrollBar.Height = value;
			}
		}

        protected override Control DefaultScrollBar
        {
            get { return m_defaultScrollBar; }
            set { m_defaultScrollBar = value; }
        }

		public override string ToString() {
			return "HScrollBarProperties";
		}
	}
}
