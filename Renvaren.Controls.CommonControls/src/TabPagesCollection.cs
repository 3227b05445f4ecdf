/*
 * Keeps an ordered list of TabPage objects in step with the parent control's Controls and a
 * toolbar item collection, so each page fills the parent and is shown by its TabItem. Add, Clear,
 * RemoveAt and both indexer setters go through Insert, Remove or the integer indexer, and each
 * change ends with OnChanged on the tab control.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Renvaren.Controls.CommonControls
{
	public class TabPagesCollection : IList
	{
		private Control m_parent;
		private TabControl m_tabControl;
		private ArrayList m_list;
		private ToolbarItemCollection m_ToolbarItemCollection;

		public TabPagesCollection(TabControl tabControl, Control parent, ToolbarItemCollection aToolbarItemCollection)
		{
			m_parent = parent;
			m_tabControl = tabControl;
			m_list = new ArrayList();
			m_ToolbarItemCollection = aToolbarItemCollection;
		}

		public void Add(TabPage page)
		{
			Insert(this.Count, page);
		}

		public void Clear()
		{
			// Removing index 0 until empty sends each page through Remove, so the parent and
			// toolbar are cleared page by page, not only the list.
			while (this.Count > 0)
				this.RemoveAt(0);
		}

		public bool Contains(TabPage page)
		{
			return m_list.Contains(page);
		}

		public int IndexOf(TabPage page)
		{
			return m_list.IndexOf(page);
		}

		public void Insert(int index, TabPage page)
		{
			// The list is updated first, so an index outside 0..Count makes ArrayList throw before
			// the parent or toolbar are touched.
			m_list.Insert(index, page);
			page.Dock = DockStyle.Fill;
			m_parent.Controls.Add(page);
			m_ToolbarItemCollection.Insert(index, page.TabItem);
			m_tabControl.OnChanged();
		}

		public void Remove(TabPage page)
		{
			m_parent.Controls.Remove(page);
			m_list.Remove(page);
			m_ToolbarItemCollection.Remove(page.TabItem);
			m_tabControl.OnChanged();
		}

		public void RemoveAt(int index)
		{
			this.Remove((TabPage)m_list[index]);
		}
		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

			
		public bool IsReadOnly 
		{
			get { return false; }
		}

		public TabPage this [int index] 
		{
			get { return (TabPage)m_list[index]; }
			set {
				TabPage l_oldPage = (TabPage)m_list[index];
				m_parent.Controls.Remove(l_oldPage);
				m_ToolbarItemCollection.Remove(l_oldPage.TabItem);
				// The new page takes the old page's slot, and its TabItem is inserted at the same
				// index so toolbar order follows list order.
				m_list[index] = value;
				value.Dock = DockStyle.Fill;
				m_parent.Controls.Add(value);
				m_ToolbarItemCollection.Insert(index, value.TabItem);
				m_tabControl.OnChanged();
			}
		}

		public TabPage this[string name]
		{
			get
			{
				int count = m_list.Count;
				// Linear search by Name: the first match wins, and null is returned when none
				// matches.
				for(int i = 0; i < count; i++)
				{
					TabPage l_curPage = (TabPage)m_list[i];
					if(l_curPage.Name == name)
						return l_curPage;
				}
				return null;
			}
			// Replaces only the first page with that name; with no match nothing changes.
			set
			{
				int count = m_list.Count;
				for(int i = 0; i < count; i++)
				{
					TabPage l_curPage = (TabPage)m_list[i];
					if(l_curPage.Name == name)
					{
						this[i] = value;
						return;
					}
				}

			}
		}

		public int Count 
		{
			get { return m_list.Count; }
		}

		#region Explicit interface implementation for IList
        int IList.Add(object value) 
        {
            Add((TabPage)value);
            // Returns the page's first position, which is the last slot unless the same page was
            // already in the list.
            return IndexOf((TabPage)value);
		}

		bool IList.Contains(object value) 
		{
			return Contains ((TabPage)value);
		}

        int IList.IndexOf(object value) 
        {
            return IndexOf ((TabPage)value);
		}

        void IList.Insert(int index, object value) 
        {
            Insert (index, (TabPage)value);
        }

        bool IList.IsFixedSize 
        {
            get { return false; }
        }

        void IList.Remove(object value) 
        {
            Remove ((TabPage)value);
        }

        object IList.this [int index] 
        {
            get { return this [index]; }
            set { this [index] = (TabPage)value; }
        }
		#endregion

		#region Explicit interface implementation for ICollection
		void ICollection.CopyTo(Array array, int index)
		{
			m_list.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot 
		{
			get { return this; }
		}
		#endregion
	}
}
