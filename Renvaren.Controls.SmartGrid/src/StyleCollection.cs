// Stand-in: the SmartGrid's collection of named styles, written from its uses in SmartGrid
// (Styles.Add, Styles[name], Clear, Dispose) and in the program (grid.Styles[styleName]).
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Collections;

	/// <summary>
	/// Collection of <see cref="Style">Styles</see> that columns refer to by name.
	/// </summary>
	public class StyleCollection : CollectionBase, IDisposable
	{
		private SmartGrid Parent;

		internal StyleCollection(SmartGrid parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Stops listening to the styles and drops the grid; the styles themselves belong to their
		/// owner and are not disposed.
		/// </summary>
		public void Dispose()
		{
			foreach (Style s in this.InnerList)
				s.Changed -= new EventHandler(OnStyleChanged);
			Parent = null;
		}

		public int Add(Style style)
		{
			return this.List.Add(style);
		}

		public void Remove(Style style)
		{
			this.List.Remove(style);
		}

		public int IndexOf(Style style)
		{
			return this.InnerList.IndexOf(style);
		}

		public Style this[int index]
		{
			get { return (Style)this.InnerList[index]; }
		}

		/// <summary>
		/// The first style with this name, or null when the name is null or not found.
		/// </summary>
		public Style this[string name]
		{
			get
			{
				if (name == null)
					return null;
				foreach (Style s in this.InnerList)
				{
					if (s.Name == name)
						return s;
				}
				return null;
			}
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			((Style)value).Changed += new EventHandler(OnStyleChanged);
			UpdateParent();
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			((Style)oldValue).Changed -= new EventHandler(OnStyleChanged);
			((Style)newValue).Changed += new EventHandler(OnStyleChanged);
			UpdateParent();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			((Style)value).Changed -= new EventHandler(OnStyleChanged);
			UpdateParent();
		}

		protected override void OnClear()
		{
			foreach (Style s in this.InnerList)
				s.Changed -= new EventHandler(OnStyleChanged);
			base.OnClear();
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			UpdateParent();
		}

		/// <summary>
		/// A changed style can change any cell that uses it, so the whole grid is laid out again.
		/// </summary>
		private void OnStyleChanged(object sender, EventArgs e)
		{
			UpdateParent();
		}

		private void UpdateParent()
		{
			if (Parent != null)
				Parent.UpdateLayout();
		}
	}
}
