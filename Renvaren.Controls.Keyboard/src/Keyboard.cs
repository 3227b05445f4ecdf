// Stand-in: the layout collection of CustomKeyboard (its KeyboardLayouts), written from
// CustomKeyboard.cs and the program's designer code.
namespace Renvaren.Controls.Keyboard
{
	using System;

	/// <summary>
	/// The layouts of a keyboard; passes their refresh and resize requests on to the control.
	/// </summary>
	public class Keyboard : System.Collections.CollectionBase, IDisposable
	{
		internal event EventHandler RefreshRequired;
		internal event EventHandler ResizeRequired;
		internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;

		private IParentControl m_ParentControl;

		/// <summary>The hosting control; handed on to every layout.</summary>
		internal IParentControl m_Parent
		{
			get { return m_ParentControl; }
			set
			{
				m_ParentControl = value;
				for (int i = 0; i < Count; i++)
					this[i].Parent = value;
			}
		}

		public Keyboard() : base() { }

		public void Add(Layout aLayout)
		{
			aLayout.Parent = m_ParentControl;
			aLayout.RefreshRequired += new EventHandler(Layout_RefreshRequired);
			aLayout.ResizeRequired += new EventHandler(Layout_ResizeRequired);
			aLayout.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(Layout_RefreshKeyRequired);
			this.List.Add(aLayout);
		}

		public Layout this[int index]
		{
			get { return (Layout)List[index]; }
			set { List[index] = value; }
		}

		private void Layout_RefreshRequired(object sender, EventArgs e)
		{
			if (RefreshRequired != null)
				RefreshRequired(this, e);
		}

		private void Layout_ResizeRequired(object sender, EventArgs e)
		{
			if (ResizeRequired != null)
				ResizeRequired(this, e);
		}

		private void Layout_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
		{
			if (RefreshKeyRequired != null)
				RefreshKeyRequired(this, e);
		}

		public void Dispose()
		{
			for (int i = 0; i < Count; i++)
				this[i].Dispose();
			List.Clear();
		}
	}
}
