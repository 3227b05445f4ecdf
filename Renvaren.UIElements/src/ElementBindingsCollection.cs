using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents the collection of bindings for <see cref="IBindableElement"/>.
    /// </summary>
    public class ElementBindingsCollection : BaseCollection, IDisposable 
    {
        #region Fields and Members

        private IBindableElement m_bindableElement;
        private ArrayList m_list;
        /// <summary>
        /// Starts from ElementBinding's default and applies only to bindings created later by the
        /// Add overloads that take no update mode. Changing it leaves existing bindings untouched.
        /// </summary>
        private DataSourceUpdateMode m_defaultDataSourceUpdateMode = ElementBinding.DefaultDataSourceUpdateMode;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementBindingsCollection"/> class.
        /// </summary>
        /// <param name="element">Bindable element.</param>
        public ElementBindingsCollection(IBindableElement element)
        {
            this.m_bindableElement = element;
        }

        /// <summary>
        /// Runs Dispose(false), which skips Clear. Bindings are neither detached nor unowned during
        /// finalization, and only the element reference is dropped.
        /// </summary>
        ~ElementBindingsCollection()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases any resources associated with this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer would only repeat the element reset, so it is suppressed once Dispose
            // has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources used by the <see cref="ElementBindingsCollection"/> object.
        /// </summary>
        /// <param name="disposing">True, if method was called directly.
        /// False, if called by the garbage collector.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Clear();
            }
            m_bindableElement = null;
        }

        #endregion

        #region Public Interface methods

        /// <summary>
        /// Adds a new element binding to the colection.
        /// </summary>
		/// <param name="binding">Element binding to add.</param>
        public void Add(ElementBinding binding)
        {
            // One event args object is shared by both events. Changing fires before AddCore, so if
            // AddCore throws, listeners have seen Changing but never get Changed.
            CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Add, binding);
            OnCollectionChanging(ccevent);
            AddCore(binding);
            OnCollectionChanged(ccevent);
        }

        /// <summary>
        /// Creates <see cref="ElementBinding"/> with passed values and adds it to the collection.
        /// </summary>
        /// <param name="propertyName">Name of property to bind.</param>
        /// <param name="dataMember">The data property from data source for source property <paramref name="propertyName"/>.</param>
        public void Add(string propertyName, string dataMember)
        {
            // Takes this collection's DefaultDataSourceUpdateMode, which may differ from
            // ElementBinding's static default.
            Add(new ElementBinding(propertyName, dataMember, DefaultDataSourceUpdateMode, false));
        }

        /// <summary>
        /// Creates <see cref="ElementBinding"/> with passed values and adds it to the collection.
        /// </summary>
        /// <param name="propertyName">Name of property to bind.</param>
        /// <param name="dataMember">The data property from data source for source property <paramref name="propertyName"/>.</param>
		/// <param name="updateMode">DataSourceUpdateMode.OnValidation = 0, DataSourceUpdateMode.OnPropertyChanged = 1, DataSourceUpdateMode.Never = 2.</param>
        public void Add(string propertyName, string dataMember, DataSourceUpdateMode updateMode)
        {
            Add(new ElementBinding(propertyName, dataMember, updateMode, false));
        }

        /// <summary>
        /// Creates <see cref="ElementBinding"/> with passed values and adds it to the collection.
        /// </summary>
        /// <param name="propertyName">Name of property to bind.</param>
        /// <param name="dataMember">The data property from data source for source property <paramref name="propertyName"/>.</param>
        /// <param name="converter"><see cref="IElementBindingValueConverter"/> that converts between <paramref name="propertyName"/> and specified source property.</param>
        public void Add(string propertyName, string dataMember, IElementBindingValueConverter converter)
        {
            Add(new ElementBinding(propertyName, dataMember, 
                DefaultDataSourceUpdateMode, null, false, string.Empty, 
                converter, null, null));
        }

        /// <summary>
        /// Removes all element bindings from collection.
        /// </summary>
        public void Clear()
        {
            // Refresh is raised with a null element, so listeners are not told which bindings were
            // removed.
            CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null);
            OnCollectionChanging(ccevent);
            ClearCore();
            OnCollectionChanged(ccevent);
        }

        /// <summary>
        /// Removes passed <see cref="ElementBinding"/> from collection.
        /// </summary>
        /// <param name="binding">Element binding.</param>
		public void Remove(ElementBinding binding)
        {
            // Changing fires before RemoveCore checks ownership, so passing a binding from another
            // element raises Changing and then throws.
            CollectionChangeEventArgs ccevent = new CollectionChangeEventArgs(CollectionChangeAction.Remove, binding);
            OnCollectionChanging(ccevent);

            RemoveCore(binding);
            OnCollectionChanged(ccevent);
        }
        /// <summary>
        /// Removes element binding with passed property name from collection.
        /// </summary>
        /// <param name="propertyName">Name of the bound property.</param>
		public void Remove(string propertyName)
        {
			// The lookup ignores case. An unknown name does nothing and raises no events.
			ElementBinding element = this[propertyName];
			if (element != null)
            {
				Remove(element);
			}
        }
        /// <summary>
        /// Removes <see cref="ElementBinding"/> at passed position from collection.
        /// </summary>
        /// <param name="index">Index of element binding in collection.</param>
        public void RemoveAt(int index)
        {
            // An out-of-range index throws from the list indexer before any event is raised.
            Remove(this[index]);
        }

        #endregion

        #region Protected Interface methods

        /// <summary>
        /// Add a new <see cref="ElementBinding"/> to the collection.
        /// </summary>
        /// <param name="dataBinding">Element binding to add to the collection.</param>
        protected virtual void AddCore(ElementBinding dataBinding)
        {
            if (dataBinding == null)
                throw new ArgumentNullException("dataBinding");

            // A binding already owned by this element is rejected first, so re-adding it fails
            // with its own message rather than the "different collection" one.
            if (dataBinding.BindableElement == this.BindableElement)
                throw new ArgumentException("bindableElement already assigned");

            if (dataBinding.BindableElement != null)
                throw new ArgumentException("bindableComponent already assigned to different ElementBindingsCollection");

            // Any existing binding for the same property name, compared without regard to case, is
            // removed first. This keeps at most one binding per name. Its Remove events fire
            // nested inside this Add's Changing and Changed.
            Remove(dataBinding.PropertyName);

            // Ownership is set before the binding enters the list, so the list only ever holds
            // bindings owned by this element.
            dataBinding.SetBindableElement(this.BindableElement);
            List.Add(dataBinding);
        }

        /// <summary>
        /// Remove the passed <see cref="ElementBinding"/> from the collection.
        /// </summary>
        /// <param name="dataBinding">Element binding to remove from the collection.</param>
        /// <exception cref="ArgumentException">When <paramref name="dataBinding"/> doesn't belong this <see cref="ElementBindingsCollection"/>.</exception>
        protected virtual void RemoveCore(ElementBinding dataBinding)
        {
            // Only bindings owned by this element can be removed, which keeps ownership and list
            // membership in step.
            if (dataBinding.BindableElement != this.BindableElement)
                throw new ArgumentException("bindableElement does not belong this ElementBindingsCollection");

            // The binding is detached from its data source while it still refers to this element.
            // Ownership is cleared after that, so the binding can be added to another collection.
            dataBinding.BindTo(null);
            dataBinding.SetBindableElement(null);
            List.Remove(dataBinding);
        }

        /// <summary>
        /// Remove all element bindings from the collection.
        /// </summary>
        protected virtual void ClearCore()
        {
            // Count is read once. The list is not changed inside the loop; every binding is
            // detached and unowned before the list is emptied in one step.
            for (int i = 0, count = Count; i < count; i++)
            {
                this[i].BindTo(null);
                this[i].SetBindableElement(null);
            }

            List.Clear();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Element binding at indexed position.
        /// </summary>
        public ElementBinding this[int index]
        {
            // Throws for an index outside 0 to Count - 1.
            get { return (ElementBinding)List[index]; }
        }

        /// <summary>
        /// Retrieve a specific element binding by its property name.  
        /// </summary>
        public ElementBinding this[string propertyName]
        {
            get
            {
                // Ordinal and case-insensitive, matching how AddCore replaces same-named bindings,
                // so at most one binding can match. Returns null when none does.
                foreach (ElementBinding dataBinding in this)
                    if (String.Equals(dataBinding.PropertyName, propertyName,
                        StringComparison.OrdinalIgnoreCase)) return dataBinding;

                return null;
            }
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// List of element bindings in collection.
        /// </summary>
        protected override ArrayList List
        {
            get
            {
                // Created on first use. Count, the indexers and enumeration all go through this
                // property, so an empty collection allocates the list on first read.
                if (m_list == null)
                    this.m_list = new ArrayList();
                return this.m_list;
            }
        }

        #endregion

        #region Events

        private CollectionChangeEventHandler onCollectionChanging;
        /// <summary>
        /// CollectionChanging event.
        /// </summary>
        public event CollectionChangeEventHandler CollectionChanging
        {
            add { onCollectionChanging += value; }
            remove { onCollectionChanging -= value; }
        }
        /// <summary>
        /// Raises CollectionChanging event.
        /// </summary>
        /// <param name="e"><see cref="CollectionChangeEventArgs"/> event args.</param>
        protected virtual void OnCollectionChanging(CollectionChangeEventArgs e)
        {
            // The delegate is null until a handler subscribes.
            if (onCollectionChanging != null) onCollectionChanging(this, e);
        }

        private CollectionChangeEventHandler onCollectionChanged;
        /// <summary>
        /// CollectionChanged event.
        /// </summary>
        public event CollectionChangeEventHandler CollectionChanged
        {
            add { onCollectionChanged += value; }
            remove { onCollectionChanged -= value; }
        }
        /// <summary>
        /// Raises CollectionChanged event.
        /// </summary>
        /// <param name="ccevent"><see cref="CollectionChangeEventArgs"/> event args.</param>
        protected virtual void OnCollectionChanged(CollectionChangeEventArgs ccevent)
        {
            if (onCollectionChanged != null) onCollectionChanged(this, ccevent);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// <see cref="IBindableElement"/> this <see cref="ElementBindingsCollection"/> belongs to.
        /// </summary>
        public IBindableElement BindableElement
        {
            get
            {
                return m_bindableElement;
            }
        }

        #endregion

        /// <summary>
        /// Updates the source of data binding. It sets data binding source to the specified parameter.
        /// </summary>
        /// <param name="dataSource">Data source to be used as data binding source.</param>
		public void UpdateDataBindings(object dataSource)
        {
			// Rebinds every binding to the same source. Passing null detaches them all, the same
			// way RemoveCore detaches one.
			foreach (ElementBinding binding in this){
				binding.BindTo(dataSource);
			}
        }

		/// <summary>
        /// Gets or sets default <see cref="DataSourceUpdateMode"/> for <see cref="ElementBindingsCollection"/> instance.
        /// New <see cref="ElementBinding"/> instances added with property name and dataMember only are created with this DataSourceUpdateMode.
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
			// Bindings with an empty property name are never reported as duplicates.
			if (binding.PropertyName.Length != 0){
				for (int i = 0; i < Count; i++){
					// The binding itself is skipped by reference, so checking one that is already
					// in the list does not flag it. This comparison is case-sensitive, so names
					// that differ only in case are not reported here.
					if (!object.ReferenceEquals(binding, this[i])
                        && this[i].PropertyName.Length > 0
                        && string.Compare(binding.PropertyName, this[i].PropertyName, false, CultureInfo.InvariantCulture) == 0)
                    {
						throw new ArgumentException(string.Format("This causes two bindings in the collection to bind to the" +
							" same property '{0}'.", binding.PropertyName), "binding");
					}
				}
			}
		}
	}
}
