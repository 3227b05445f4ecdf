/*
 * Wraps an IList and presents it to data binding as an IBindingList and ITypedList without copying
 * it. Public edits check read-only state and index range, then reach the wrapped list through
 * protected virtual hooks that a subclass can override. Binding features such as sorting,
 * searching, indexing, AddNew and change events are passed on only when the wrapped list
 * implements IBindingList; otherwise they answer with fixed defaults (false, null, -1 or
 * Ascending) or do nothing. ListChanged handlers are attached straight to the wrapped list and
 * also recorded, so that Dispose can detach each one before dropping the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace Renvaren.UIElements.Internals
{
	internal class TemplateDataCollection : IBindingList, IList, ICollection, IEnumerable, ITypedList, IDisposable
	{
		/// <summary>
		/// The wrapped list itself; every read and write lands here, and Dispose sets it to null.
		/// </summary>
		private IList m_items;

		/// <summary>
		/// Each handler that was added through ListChanged while the wrapped list was an
		/// IBindingList, kept so that Dispose can detach it later.
		/// </summary>
		private List<ListChangedEventHandler> m_listChanged = new List<ListChangedEventHandler>();

		public TemplateDataCollection(IList list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}
			m_items = list;
		}

		#region IList protected methods

		/// <summary>
		/// The public members run their checks before they call these hooks, so an override sees
		/// each change in one place with an index already validated.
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

		#endregion

		#region IList public methods

		public int Add(object value)
		{
			if (m_items.IsReadOnly)
			{
				throw new NotSupportedException("ReadOnlyCollection");
			}
			// The item is appended, so the returned index is the count before insertion; with 3
			// items the new item gets index 3.
			int num = m_items.Count;
			this.InsertItem(num, value);
			return num;
		}

		public void Clear()
		{
			if (m_items.IsReadOnly)
			{
				throw new NotSupportedException("ReadOnlyCollection");
			}
			this.ClearItems();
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
			// An index equal to Count is accepted and means append; for 3 items the valid range is
			// 0 to 3.
			if ((index < 0) || (index > m_items.Count))
			{
				throw new ArgumentOutOfRangeException("index");
			}
			this.InsertItem(index, value);
		}

		bool IList.IsFixedSize
		{
			get { return m_items.IsFixedSize; }
		}

		bool IList.IsReadOnly
		{
			get { return m_items.IsReadOnly; }
		}

		public void Remove(object value)
		{
			if (m_items.IsReadOnly)
			{
				throw new NotSupportedException("ReadOnlyCollection");
			}
			// Removing a value that is not in the list is a silent no-op rather than an error.
			int num = m_items.IndexOf(value);
			if (num < 0)
			{
				return;
			}
			this.RemoveItem(num);
		}

		public void RemoveAt(int index)
		{
			if (m_items.IsReadOnly)
			{
				throw new NotSupportedException("ReadOnlyCollection");
			}
			// Unlike Insert, the index here must name an existing item, so for 3 items the range
			// is 0 to 2.
			if ((index < 0) || (index >= m_items.Count))
			{
				throw new ArgumentOutOfRangeException("index");
			}
			this.RemoveItem(index);
		}

		public object this[int index]
		{
			get { return m_items[index]; }
			set
			{
				if (m_items.IsReadOnly)
				{
					throw new NotSupportedException("ReadOnlyCollection");
				}
				if ((index < 0) || (index >= m_items.Count))
				{
					throw new ArgumentOutOfRangeException("index");
				}
				this.SetItem(index, value);
			}
		}

		#endregion

		#region ICollection methods

		public void CopyTo(Array array, int index)
		{
			m_items.CopyTo(array, index);
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>
		/// This reports false whatever the wrapped list says, although SyncRoot below comes from
		/// the wrapped list.
		/// </summary>
		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return m_items.SyncRoot; }
		}

		#endregion

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		#region IBindingList

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			 if (m_items is IBindingList)
			{
				 (m_items as IBindingList).AddIndex(property);
			}
		 }
		/// <summary>
		/// Without an IBindingList underneath, no item is created and null is returned.
		/// </summary>
		object IBindingList.AddNew()
		{
			if (m_items is IBindingList) 
			{
				return (m_items as IBindingList).AddNew();
			}
			return null;
		}
		bool IBindingList.AllowEdit
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).AllowEdit;
			}
		}
		bool IBindingList.AllowNew
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).AllowNew;
			}
		}
		bool IBindingList.AllowRemove
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).AllowRemove;
			}
		}
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			if (m_items is IBindingList) 
			{
				(m_items as IBindingList).ApplySort(property, direction);
			}
		}
		/// <summary>
		/// The value -1 matches the not-found result of IndexOf.
		/// </summary>
		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			if (m_items is IBindingList) 
			{
				return (m_items as IBindingList).Find(property, key);
			}
			return -1;
		}
		bool IBindingList.IsSorted
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).IsSorted;
			}
		}
		/// <summary>
		/// When the wrapped list is not an IBindingList, adding or removing a handler is silently
		/// ignored and the handler is not recorded.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add 
			{
				if(m_items is IBindingList)
				{
					(m_items as IBindingList).ListChanged += value;
					m_listChanged.Add(value);
				}
			}
			remove 
			{
				if(m_items is IBindingList)
				{
					(m_items as IBindingList).ListChanged -= value;
					m_listChanged.Remove(value);
				}
			}
		}
		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			if (m_items is IBindingList) 
			{
				(m_items as IBindingList).RemoveIndex(property);
			}
		}
		void IBindingList.RemoveSort()
		{
			if (m_items is IBindingList) 
			{
				(m_items as IBindingList).RemoveSort();
			}
		}
		ListSortDirection IBindingList.SortDirection
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return ListSortDirection.Ascending;
				}
				return (m_items as IBindingList).SortDirection;
			}
		}
		PropertyDescriptor IBindingList.SortProperty
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return null;
				}
				return (m_items as IBindingList).SortProperty;
			}
		}
		bool IBindingList.SupportsChangeNotification
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).SupportsChangeNotification;
			}
		}
		bool IBindingList.SupportsSearching
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).SupportsSearching;
			}
		}
		bool IBindingList.SupportsSorting
		{
			get 
			{
				if (!(m_items is IBindingList)) 
				{
					return false;
				}
				return (m_items as IBindingList).SupportsSorting;
			}
		}

		#endregion

		#region ITypedList

		/// <summary>
		/// ListBindingHelper can describe a plain IList as well, so item properties are available
		/// even when GetListName below falls back to an empty string.
		/// </summary>
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return System.Windows.Forms.ListBindingHelper.GetListItemProperties(m_items, listAccessors);
		}
		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			if (m_items is ITypedList)
			{
				return (m_items as ITypedList).GetListName(listAccessors);
			}

			return String.Empty;
		}

		#endregion

		/// <summary>
		/// unregister events
		/// </summary>
		public void Dispose()
		{
			// A second Dispose finds this list already null and skips detaching.
			if (m_listChanged != null)
			{
				if (m_items is IBindingList)
				{
					foreach (ListChangedEventHandler handler in m_listChanged)
					{
						(m_items as IBindingList).ListChanged -= handler;
					}
					m_listChanged.Clear();
				}
			}

			// After this, members that touch the wrapped list throw NullReferenceException.
			m_items = null;
			m_listChanged = null;
		}
	}
}
