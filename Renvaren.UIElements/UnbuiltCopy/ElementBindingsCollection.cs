/*
 * Holds the data bindings of one IBindableElement and keeps each binding attached to that element
 * while it is in the collection. Add, Remove and Clear each raise CollectionChanging, do the work
 * in an overridable Core method, and then raise CollectionChanged with the same event args. Adding
 * a binding first removes any binding with the same property name, compared ignoring case, so each
 * name appears once. Removing or clearing unbinds each binding from its data and detaches it from
 * the element, and UpdateDataBindings rebinds every binding to a new data source.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;



using Renvaren.UIElements.Binding;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Collection of Element data bindings
	/// </summary>
	public class ElementBindingsCollection : BaseCollection, IDisposable
	{
		#region IDisposable Members

		/// <summary>
		/// The finalizer only drops the element reference; bindings are cleared only through
		/// Dispose().
		/// </summary>
		~ElementBindingsCollection()
		{
			Dispose(false);   
		}

		/// <summary>
		/// Dispose - calls Clear().
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Clear();
			}
			m_bindableElement = null;
		}
		#endregion

		/// <summary>
		/// The owning element, set by the constructor and handed to each added binding; it is null
		/// after Dispose.
		/// </summary>
		private IBindableElement m_bindableElement	= null;
		ArrayList m_list = null;

		public event CollectionChangeEventHandler	CollectionChanging;
		public event CollectionChangeEventHandler	CollectionChanged;

		public ElementBindingsCollection(IBindableElement element)
		{
			m_bindableElement = element;
		}

		/// <summary>
		/// Adds new Binding
		/// </summary>
		/// <param name="binding"></param>
		public void Add(ElementBinding binding)
		{
			CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Add, binding);
			OnCollectionChanging(ccevent);

			AddCore(binding);
			OnCollectionChanged(ccevent);
		}
		
		public void Add(string propertyName, string dataMember)
		{
			// Takes this collection's DefaultDataSourceUpdateMode, so changing that property
			// affects only later additions.
			this.Add( new ElementBinding(propertyName, dataMember, this.DefaultDataSourceUpdateMode, false));
		}

        public void Add(string propertyName, string dataMember, DataSourceUpdateMode updateMode)
        {
			this.Add( new ElementBinding(propertyName, dataMember, updateMode, false));
		}

		public void Add(string propertyName, string dataMember, IElementBindingValueConverter converter)
		{
			this.Add( new ElementBinding(propertyName, dataMember, this.DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, null));
		}

		/// <summary>
		/// Clears all Bindings inside
		/// </summary>
		public void Clear()
		{
			// Clear reports one Refresh action with no element instead of one Remove per binding.
			CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null);
			OnCollectionChanging(ccevent);

			ClearCore();
			OnCollectionChanged(ccevent);
		}
		
		/// <summary>
		/// Removes binding
		/// </summary>
		/// <param name="binding"></param>
		public void Remove(ElementBinding binding)
		{
			CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Remove, binding);
			OnCollectionChanging(ccevent);

			RemoveCore(binding);
			OnCollectionChanged(ccevent);
		}

		/// <summary>
		/// Removes binding by property name, but only the first occurence
		/// </summary>
		/// <param name="propertyName"></param>
		public void Remove(string propertyName)
		{
			ElementBinding binding = this[propertyName];
			if ( binding != null )
			{
				this.Remove(binding);
			}
		}

		/// <summary>
		/// Removes binding by index
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		protected virtual void AddCore(ElementBinding dataBinding)
		{
			if (dataBinding == null)
			{
				throw new ArgumentNullException("dataBinding");
			}
			// A binding whose element equals this collection's element is rejected, and so is one
			// attached to any other element.
			if (dataBinding.BindableElement == this.BindableElement)
			{
				throw new ArgumentException("bindableElement already assigned");
			}

			if (dataBinding.BindableElement != null)
			{
				throw new ArgumentException("bindableComponent already assigned to different ElementBindingsCollection");
			}
			// Remove "similar" databinding
			Remove(dataBinding.PropertyName);

			// The call above removes any existing binding with the same property name and raises
			// its own Remove events inside this Add's Changing and Changed pair; the binding is
			// attached only after all checks pass.
			dataBinding.SetBindableElement(this.BindableElement);
			this.List.Add(dataBinding);
		}

		protected virtual void RemoveCore(ElementBinding dataBinding)
		{
			// A binding of another element throws before anything changes; otherwise it is unbound
			// from its data first, then detached and dropped from the list.
			if (dataBinding.BindableElement != this.BindableElement)
			{
				throw new ArgumentException("bindableElement does not belong this ElementBindingsCollection");
			}
			dataBinding.BindTo(null);

			dataBinding.SetBindableElement(null);
			this.List.Remove(dataBinding);
		}

		protected virtual void ClearCore() 
		{
			// Each binding is unbound and detached without per-item events, and the list is then
			// emptied in one step.
			int n = this.Count;
			for (int i = 0; i < n; i++) 
			{
				((ElementBinding)this[i]).BindTo(null);
				((ElementBinding)this[i]).SetBindableElement(null);
			}
			this.List.Clear();
		}

		/// <summary>
		/// Returns Binding by index
		/// </summary>
		public ElementBinding this[int index]
		{
			// An out-of-range index throws from the underlying ArrayList.
			get {return (ElementBinding) List[index];}
		}

		/// <summary>
		/// Returns Binding by property name
		/// </summary>
		public ElementBinding this[string propertyName]
		{
			get 
			{
				foreach(ElementBinding binding in this)
				{
					// Returns the first binding whose name matches ignoring case, or null when
					// none does.
					if (string.Equals(binding.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase))
					{
						return binding;
					}
				}
				return null;
			}
		}

		protected override ArrayList List 
		{
			get 
			{
				// The list is created on first use, so an empty collection allocates nothing.
				if (m_list == null)
				{
					m_list = new ArrayList();
				}
				return m_list;
			}
		}

		protected virtual void OnCollectionChanging(CollectionChangeEventArgs e)
		{
			if (this.CollectionChanging != null)
				this.CollectionChanging(this, e);
		}

		protected virtual void OnCollectionChanged(CollectionChangeEventArgs ccevent) 
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, ccevent);
		}

		/// <summary>
		/// Return element this collection is assigned to
		/// </summary>
		public IBindableElement BindableElement
		{
			get
			{
				return m_bindableElement;
			}
		}

		/// <summary>
		/// Updates bindings - calls BindTo of all ElementBindings in this collection
		/// </summary>
		/// <param name="dataSource"></param>
		public void UpdateDataBindings(object dataSource)
		{
			foreach(ElementBinding dataBinding in this)
			{
				// A null dataSource is passed on to each binding unchanged.
				dataBinding.BindTo(dataSource);
			}
		}


		/// <summary>
		/// Starts from ElementBinding's default and is applied to bindings created by the Add
		/// overloads that take no update mode.
		/// </summary>
		DataSourceUpdateMode m_defaultDataSourceUpdateMode = ElementBinding.DefaultDataSourceUpdateMode;

        /// <summary>
        /// Gets or sets the DefaultDataSourceUpdateModevalue.
        /// </summary>
        public DataSourceUpdateMode DefaultDataSourceUpdateMode
        {
			get
			{
				return m_defaultDataSourceUpdateMode;
			}
			set
			{
				m_defaultDataSourceUpdateMode = value;
			}
		}

		internal void CheckDuplicates(ElementBinding binding)
		{
			if(binding.PropertyName.Length!=0)
			{
				for(int i=0;i<this.Count;i++)
				{
					// Skips the binding itself and unnamed bindings. This comparison is
					// case-sensitive under the invariant culture, unlike the name indexer, so
					// "Text" and "text" do not count as duplicates here.
					if((object)binding!=(object)this[i] &&
						this[i].PropertyName.Length>0 &&
						string.Compare(binding.PropertyName, this[i].PropertyName,false,System.Globalization.CultureInfo.InvariantCulture)==0)
					{
						throw new ArgumentException(string.Format("This causes two bindings in the collection to bind to the same property '{0}'.",binding.PropertyName),"binding");
					}
				}
			}
		}
	}
}
