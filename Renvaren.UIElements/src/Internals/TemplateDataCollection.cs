/*
 * Wraps an IList given at construction and exposes it through IList, IBindingList and ITypedList
 * so it can serve as a binding data source. Mutating members check IsReadOnly and the index range
 * first, then go through the protected virtual InsertItem, ClearItems, RemoveItem and SetItem,
 * which a subclass can override to intercept changes. IBindingList members forward to the inner
 * list when it implements IBindingList; otherwise they do nothing or return false, null, -1 or
 * Ascending. The inner list is kept by reference, so changes made to it directly show through the
 * wrapper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvaren.UIElements.Internals
{
	internal class TemplateDataCollection : IBindingList, IList, ICollection, IEnumerable, ITypedList
	{
		/// <summary>
		/// Assigned only in the constructor, which rejects null, so it is never null afterwards.
		/// </summary>
		IList m_items;

		public TemplateDataCollection(IList list)
		{
			if (list == null) 
			{
				throw new ArgumentNullException("list");
			} 
			m_items = list;
		}

		/// <summary>
		/// These override points receive only indices the public members have already checked
		/// against Count or obtained from IndexOf.
		/// </summary>
		protected virtual void InsertItem(int index, object value)
		{
			m_items.Insert(index, value);
		}

		protected virtual void ClearItems()
		{
			m_items.Clear();
		}

		protected virtual void RemoveItem(int index)
		{
			m_items.RemoveAt(index);
		}

		protected virtual void SetItem(int index, object value)
		{
			m_items[index] = value;
		}

		/// <summary>
		/// Appends at the current Count and returns that position. For example, with 3 items the
		/// value goes to index 3 and 3 is returned.
		/// </summary>
		public int Add(object value) 
		{ 
			if (m_items.IsReadOnly) 
				throw new NotSupportedException("ReadOnlyCollection"); 

			int count = m_items.Count; 
			InsertItem(count, value); 
			return count; 
		} 

		public void Clear() 
		{ 
			if (m_items.IsReadOnly) 
				throw new NotSupportedException("ReadOnlyCollection"); 

			ClearItems(); 
		} 

		public bool Contains(object value) 
		{ 
			return m_items.Contains(value); 
		} 

		public int IndexOf(object value) 
		{ 
			return m_items.IndexOf(value); 
		} 

		public void Insert(int index, object value) 
		{ 
			if (index < 0 || index > m_items.Count) 
				throw new ArgumentOutOfRangeException("index"); 

			InsertItem(index, value); 
		} 

		bool IList.IsFixedSize 
		{ 
			get { return m_items.IsFixedSize; } 
		} 

		bool IList.IsReadOnly 
		{ 
			get { return m_items.IsReadOnly; } 
		} 
		
		/// <summary>
		/// A value that is not in the list is ignored without error, and only its first occurrence
		/// is removed, since IndexOf finds the first.
		/// </summary>
		public void Remove(object value) 
		{ 
			if (m_items.IsReadOnly) 
				throw new NotSupportedException("ReadOnlyCollection"); 

			int index = m_items.IndexOf(value); 
			if (index < 0) 
				return; 

			RemoveItem(index); 
		} 

		public void RemoveAt(int index) 
		{ 
			if (m_items.IsReadOnly) 
				throw new NotSupportedException("ReadOnlyCollection"); 

			if (index < 0 || index >= m_items.Count) 
				throw new ArgumentOutOfRangeException("index"); 

			RemoveItem(index); 
		} 

		public object this[int index] 
		{ 
			get 
			{ 
				return m_items[index]; 
			} 
			set 
			{ 
				if (m_items.IsReadOnly) 
					throw new NotSupportedException("ReadOnlyCollection"); 

				if (index < 0 || index >= m_items.Count) 
					throw new ArgumentOutOfRangeException("index"); 

				SetItem(index, value); 
			} 
		} 

		public void CopyTo(Array array, int index) 
		{ 
			m_items.CopyTo(array, index); 
		} 

		public int Count 
		{ 
			get { return m_items.Count; } 
		} 

		/// <summary>
		/// Always reports unsynchronized, even though SyncRoot is borrowed from the inner list.
		/// </summary>
		bool ICollection.IsSynchronized 
		{ 
			get { return false; } 
		} 

		object ICollection.SyncRoot 
		{ 
			get { return m_items.SyncRoot; } 
		} 

		public IEnumerator GetEnumerator() 
		{ 
			return m_items.GetEnumerator(); 
		} 

		#region Interface IBindingList implementation

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			if (m_items is IBindingList)
				((IBindingList) m_items).AddIndex(property);
		}

		/// <summary>
		/// Returns null when the inner list is not a binding list; AllowNew is then false as well.
		/// </summary>
		object IBindingList.AddNew()
		{
			if (m_items is IBindingList)
				return ((IBindingList) m_items).AddNew();
			return null;
		}

		bool IBindingList.AllowEdit
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).AllowEdit : false; }
		}

		bool IBindingList.AllowNew
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).AllowNew : false; }
		}

		bool IBindingList.AllowRemove
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).AllowRemove : false; }
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			if (m_items is IBindingList)
				((IBindingList) m_items).ApplySort(property, direction);
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			if (m_items is IBindingList)
				return ((IBindingList) m_items).Find(property, key);
			return -1;
		}

		bool IBindingList.IsSorted
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).IsSorted : false; }
		}

		/// <summary>
		/// Handlers are attached straight to the inner list's event. When the inner list is not an
		/// IBindingList, subscriptions are dropped and no notification ever arrives.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add {if (m_items is IBindingList) ((IBindingList) m_items).ListChanged += value;}
			remove {if (m_items is IBindingList) ((IBindingList) m_items).ListChanged -= value;}
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			if (m_items is IBindingList)
				((IBindingList) m_items).RemoveIndex(property);
		}

		void IBindingList.RemoveSort()
		{
			if (m_items is IBindingList)
				((IBindingList) m_items).RemoveSort();
		}

		/// <summary>
		/// With no inner binding list this reports Ascending, while IsSorted reports false.
		/// </summary>
		ListSortDirection IBindingList.SortDirection
		{
			get
			{ 
				if (!(m_items is IBindingList))
					return ListSortDirection.Ascending;
				return ((IBindingList) m_items).SortDirection;
			}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{ 
				if (!(m_items is IBindingList))
					return null;
				return ((IBindingList) m_items).SortProperty;
			}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).SupportsChangeNotification : false; }
		}

		bool IBindingList.SupportsSearching
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).SupportsSearching : false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return (m_items is IBindingList) ? ((IBindingList) m_items).SupportsSorting : false; }
		}

		#endregion

		#region Interface ITypedList implementation

		/// <summary>
		/// ListBindingHelper works out the item properties for any inner list, whether or not it
		/// implements ITypedList itself.
		/// </summary>
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return ListBindingHelper.GetListItemProperties(m_items, listAccessors);
		}

		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			if (m_items is ITypedList)
			{
				return (m_items as ITypedList).GetListName(listAccessors);
			}
			// Inner lists that are not ITypedList get an empty name.
			return String.Empty;
		}

		#endregion
	}

}
