using System;
using System.Collections;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Implements collection of buttons for UITextBox.
	/// </summary>
	public class UITextBoxButtonCollection : IList, IUISerializable
	{
		private UITextBox m_owner;
		private SizeF m_scaleFactor;
		private ArrayList m_list;
		private UIInvalidateEventHandler m_buttonInvalidated;
		private EventHandler m_buttonChanged;
		private UIMouseEventHandler m_buttonClick;
		private EventHandler m_buttonDisposed;
		private bool m_suspendChangeEvents;

		/// <summary>
		/// Initializes a new instance of UITextBoxButtonCollection class.
		/// </summary>
		/// <param name="owner">The owner control.</param>
		public UITextBoxButtonCollection(UITextBox owner)
		{
			m_owner = owner;
			m_scaleFactor = new SizeF(1, 1);
			m_list = new ArrayList();
			m_buttonInvalidated = new UIInvalidateEventHandler(ButtonInvalidated);
			m_buttonChanged = new EventHandler(ButtonChanged);
			m_buttonClick = new UIMouseEventHandler(ButtonClick);
			m_buttonDisposed = new EventHandler(ButtonDisposed);
			m_suspendChangeEvents = false;
		}

		/// <summary>
		/// Adds the specified button to collection.
		/// </summary>
		/// <param name="button">The button to add.</param>
		/// <returns>The position of added button in collection.</returns>
		public int Add(UITextBoxButton button)
		{
			return List.Add(button);
		}

		/// <summary>
		/// Removes all buttons from collection.
		/// </summary>
		public void Clear()
		{
			// Handlers must be detached before the list is emptied; otherwise the removed buttons
			// would keep reporting to this collection and could call Remove on it later. Cleared
			// is raised once, with a null button and index -1, and no Removed event is raised per
			// button.
			for (int i = 0; i < Count; ++i)
			{
				RemoveButtonEvents((UITextBoxButton)List[i]);
			}
			InnerList.Clear();
			OnCleared(new UITextBoxButtonEventArgs(null, -1));
		}

		/// <summary>
		/// Gets value indicating whether the buttons list for the UITextBox contains the specified button.
		/// </summary>
		/// <param name="button">The button to locate.</param>
		/// <returns>true if the button is found; otherwise, false.</returns>
		public bool Contains(UITextBoxButton button)
		{
			return List.Contains(button);
		}

		/// <summary>
		/// Determines the zero-based index of the specified button in the collection.
		/// </summary>
		/// <param name="button">The button to locate.</param>
		/// <returns>The index of the specified button; -1 if the button does not exist in the collection.</returns>
		public int IndexOf(UITextBoxButton button)
		{
			return List.IndexOf(button);
		}

		/// <summary>
		/// Inserts the button at specified position into collection.
		/// </summary>
		/// <param name="index">The position to insert the button.</param>
		/// <param name="button">The button to add into collection.</param>
		public void Insert(int index, UITextBoxButton button)
		{
			List.Insert(index, button);
		}

		/// <summary>
		/// Removes a specific button from collection.
		/// </summary>
		/// <param name="button">The button to remove.</param>
		public void Remove(UITextBoxButton button)
		{
			List.Remove(button);
		}

		/// <summary>
		/// Removes a button at specified position from collection.
		/// </summary>
		/// <param name="index">The zero-based position of button to remove.</param>
		public void RemoveAt(int index)
		{
			// The range is checked before anything changes, so a bad index leaves the list and its
			// hooks intact.
			if (index < 0 || index >= Count)
			{
				throw new ArgumentOutOfRangeException();
			}

			// The button is read through the typed indexer, so it may be prepared again just
			// before it is removed.
			UITextBoxButton button = (UITextBoxButton)List[index];
			RemoveButtonEvents(button);
			InnerList.RemoveAt(index);
			OnRemoved(new UITextBoxButtonEventArgs(button, index));
		}

		/// <summary>
		/// Gets the number of buttons in collection.
		/// </summary>
		public int Count
		{
			get
			{
				return InnerList.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets the UITextBoxButton at the specified position in collection.
		/// </summary>
		/// <param name="index">The zero-based index of the button in collection.</param>
		/// <returns>The button at the specified position in the collection.</returns>
		public UITextBoxButton this[int index]
		{
			get
			{
				UITextBoxButton button = (UITextBoxButton)List[index];
				// Reading an item re-prepares it whenever it is no longer a template registered on
				// this owner or its container differs from the owner's. This catches buttons that
				// were changed without going through Add or Insert.
				if (button != null && m_owner != null && !button.IsDisposed)
				{
					if (!button.IsTemplate || button.Parent != m_owner || button.ElementContainer != m_owner.ElementContainer)
					{ //avoid unnecessary local call for templates
						PrepareButton(button, false); //also prepare the button in case of indirect (designer) operations
					}
				}
				return button;
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Gets or sets value indicating whether change events are suspended.
		/// </summary>
		public bool SuspendChangeEvents
		{
			get
			{
				return m_suspendChangeEvents;
			}
			set
			{
				m_suspendChangeEvents = value;
			}
		}

		/// <summary>
		/// Exposes the collection as an IList.
		/// </summary>
		protected IList List
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Gets reference to inner list of element buttons.
		/// </summary>
		protected ArrayList InnerList
		{
			get
			{
				return m_list;
			}
		}

		/// <summary>
		/// The current factor is applied only when scale is true and it is not 1 by 1. A
		/// factor of 2 by 2 doubles the image size of every newly added button. The vertical
		/// alignment is always forced to center. Any horizontal alignment other than Left or Right
		/// becomes Left, so buttons sit only at either edge of the text box.
		/// </summary>
		void PrepareButton(UITextBoxButton button, bool scale)
		{
			if (button != null)
			{
                if (scale && (m_scaleFactor.Width != 1 || m_scaleFactor.Height != 1))
					button.Scale(m_scaleFactor);
                button.RegisterAsTemplate(m_owner); 
                button.VerticalAlignment = VAlignment.Center;
                if (button.HorizontalAlignment != HAlignment.Left && button.HorizontalAlignment != HAlignment.Right)
                {
                    button.HorizontalAlignment = HAlignment.Left;
                }   
                button.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
			}
		}

		/// <summary>
		/// Each subscription must be matched by RemoveButtonEvents on removal; otherwise a button
		/// that has been removed still forwards its events and can remove an unrelated entry when
		/// it is disposed.
		/// </summary>
		void AddButtonEvents(UITextBoxButton button)
		{
			if (button != null)
			{
				button.Invalidated += m_buttonInvalidated;
				button.LayoutChanged += m_buttonChanged;
				button.VisibleChanged += m_buttonChanged;
				button.Click += m_buttonClick;
				button.Disposed += m_buttonDisposed;
			}
		}

		void RemoveButtonEvents(UITextBoxButton button)
		{
			if (button != null)
			{
				button.Invalidated -= m_buttonInvalidated;
				button.LayoutChanged -= m_buttonChanged;
				button.VisibleChanged -=  m_buttonChanged;
				button.Click -= m_buttonClick;
				button.Disposed -= m_buttonDisposed;
			}
		}

		/// <summary>
		/// Changes the image size of all buttons in the collection by specified factor.
		/// </summary>
		/// <param name="factor">The scaling factor to apply.</param>
		public virtual void Scale(SizeF factor)
		{
			// The factor passed in is applied to each button as is, not as a ratio to the old one.
			// m_scaleFactor is stored even when it is unchanged, so later additions use the same
			// factor.
			if (m_scaleFactor != factor)
			{
				foreach (UITextBoxButton currentButton in this)
					currentButton.Scale(factor);
			}
			m_scaleFactor = factor;
		}


		/// <summary>
		/// Occurs after element button is inserted into collection.
		/// </summary>
		public event UITextBoxButtonEventHandler Inserted;

		/// <summary>
		/// Occurs after element button is removed from collection.
		/// </summary>
		public event UITextBoxButtonEventHandler Removed;

		/// <summary>
		/// Occurs after all element buttons are removed from collection.
		/// </summary>
		public event UITextBoxButtonEventHandler Cleared;

		/// <summary>
		/// Occurs after element button is invalidated.
		/// </summary>
		public event UITextBoxButtonEventHandler Invalidated;

		/// <summary>
		/// Occurs after element button is changed.
		/// </summary>
		public event UITextBoxButtonEventHandler Changed;

		/// <summary>
		/// Occurs after element button is clicked.
		/// </summary>
		public event UITextBoxButtonEventHandler Click;
	
		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnInserted(UITextBoxButtonEventArgs e)
		{
			if (Inserted != null)
				Inserted(this, e);
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnRemoved(UITextBoxButtonEventArgs e)
		{
			if (Removed != null)
				Removed(this, e);
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnCleared(UITextBoxButtonEventArgs e)
		{
			if (Cleared != null)
				Cleared(this, e);
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnInvalidated(UITextBoxButtonEventArgs e)
		{
			if (Invalidated != null)
				Invalidated(this, e);
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnChanged(UITextBoxButtonEventArgs e)
		{
            if (Changed != null)
                Changed(this, e);
		}

		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="e">An arguments that contains the event data.</param>
		protected virtual void OnClick(UITextBoxButtonEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		void ButtonInvalidated(object sender, UIInvalidateEventArgs e)
		{
			// While change events are suspended, redraw and change notices are dropped entirely;
			// they are not queued and replayed later. Clicks and disposal are still handled.
			if (m_suspendChangeEvents)
				return;
			UITextBoxButton button = sender as UITextBoxButton;
			if (button != null)
			{
				// The index is -1 if the sender was removed from the list but kept a subscription.
				int index = IndexOf(button);
				OnInvalidated(new UITextBoxButtonEventArgs((sender as UITextBoxButton), index));
			}
		}

		void ButtonChanged(object sender, EventArgs e)
		{
			if (m_suspendChangeEvents)
				return;
			UITextBoxButton button = sender as UITextBoxButton;
			if (button != null)
			{
				int index = IndexOf(button);
				OnChanged(new UITextBoxButtonEventArgs((sender as UITextBoxButton), index));
			}
		}

		void ButtonClick(object sender, UIMouseEventArgs e)
		{
			UITextBoxButton button = sender as UITextBoxButton;
			if (button != null)
			{
				int index = IndexOf(button);
				OnClick(new UITextBoxButtonEventArgs((sender as UITextBoxButton), index));
			}
		}

		/// <summary>
		/// A disposed button removes itself, so the list never keeps a button that has been
		/// released. Remove unhooks its handlers, including this one, before Removed is raised.
		/// </summary>
		void ButtonDisposed(object sender, EventArgs e)
		{
			UITextBoxButton button = sender as UITextBoxButton;
			if (button != null)
				Remove(button);
		}

		/// <summary>
		/// Stores the item first so the position reported to Inserted is its final index. Listeners
		/// run after preparation, so they see the button already aligned and scaled. Its own events
		/// are hooked only after Inserted fires, so notices raised while handlers adjust the button
		/// are not passed on. A value that is not a UITextBoxButton is still stored, but nothing is
		/// prepared or hooked for it.
		/// </summary>
		int IList.Add(object value)
		{
			int pos = InnerList.Add(value);
			UITextBoxButton button = value as UITextBoxButton;
			PrepareButton(button, true);
			OnInserted(new UITextBoxButtonEventArgs(button, pos));
			AddButtonEvents(button);
			return pos;
		}

		bool IList.Contains(object value)
		{
			return InnerList.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// Follows the same order as IList.Add: store, prepare, notify, then hook events. The index
		/// is not checked here; ArrayList.Insert throws for an index outside 0..Count.
		/// </summary>
		void IList.Insert(int index, object value)
		{
			InnerList.Insert(index, value);
			UITextBoxButton button = value as UITextBoxButton;
			PrepareButton(button, true);
			OnInserted(new UITextBoxButtonEventArgs(button, index));
			AddButtonEvents(button);
		}

		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		void IList.Remove(object value)
		{
			int index = List.IndexOf(value);
			if (index >= 0)
				RemoveAt(index); 
		}

		/// <summary>
		/// The setter unhooks the old item and raises Removed, then stores, prepares, notifies and
		/// hooks the new item like IList.Insert. The typed
		/// indexer's setter comes through here as well.
		/// </summary>
		object IList.this[int index]
		{
			get
			{
				return m_list[index];
			}
			set
			{
				UITextBoxButton oldButton = m_list[index] as UITextBoxButton;
				RemoveButtonEvents(oldButton);
				m_list[index] = value;
				OnRemoved(new UITextBoxButtonEventArgs(oldButton, index));
				UITextBoxButton button = value as UITextBoxButton;
				PrepareButton(button, true);
				OnInserted(new UITextBoxButtonEventArgs(button, index));
				AddButtonEvents(button);
			}
		}

		/// <summary>
		/// Copies the collection into array.
		/// </summary>
		/// <param name="array">The array into which the collection is to be copied.</param>
		/// <param name="index">The array position where the content of collection is to be copied to.</param>
		public void CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return InnerList.IsSynchronized;
			}
		}

		object ICollection.SyncRoot
		{
			get
			{
				return InnerList.SyncRoot;
			}
		}

		/// <summary>
		/// Walks the list through the typed indexer, so each item is prepared as it is enumerated.
		/// The enumerator holds no version check, so changing the list while iterating shifts or
		/// skips items rather than throwing.
		/// </summary>
		private class TextBoxButtonEnumerator: IEnumerator
		{
			private UITextBoxButtonCollection m_list;
			private int m_index;
			private UITextBoxButton m_currentElement;

			public TextBoxButtonEnumerator(UITextBoxButtonCollection list)
			{
				m_list = list;
				m_index = -1;
				m_currentElement = null;
			}

			public UITextBoxButton Current
			{
				get
				{
					if (m_index < 0)
						throw new InvalidOperationException();
					if (m_index > m_list.Count - 1)
						throw new InvalidOperationException();
					return m_currentElement;
				}
			}

			public bool MoveNext()
			{
				// At the end, the index is parked at Count so that Current throws until Reset.
				if (m_index < m_list.Count - 1)
				{
					m_currentElement = m_list[++m_index];
					return true;
				}
				else
				{
					m_index = m_list.Count;
					return false;
				}
			}

			public void Reset()
			{
				m_index = -1;
				m_currentElement = null;
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
		}

		/// <summary>
		/// Gets the enumerator for collection.
		/// </summary>
		/// <returns>IEnumerator The enumerator for collection.</returns>
		public IEnumerator GetEnumerator()
		{
			return new TextBoxButtonEnumerator(this);
		}

		/// <summary>
		/// Reads object state from a xml fragment.
		/// </summary>
		/// <param name="reader">Deserialization context.</param>
		public void ReadXml(UIReader reader)
		{
			// Items are read as "Item" elements and appear to be added back through this IList, so
			// each restored button is prepared and hooked like any other.
			reader.ReadCollection(this, "Item", null);
		}

		/// <summary>
		/// Writes object state to a xml fragment.
		/// </summary>
		/// <param name="writer">The writer to write object state to.</param>
		/// <param name="name">Name to write.</param>
		public void WriteXml(UIWriter writer, string name)
		{
			// The false flag is passed through to WriteCollection unchanged.
			writer.WriteCollection(this, name, "Item", false);
		}

	}

    /// <summary>
    /// Represents event arguments for UITextBoxButtonCollection events.
    /// </summary>
    public class UITextBoxButtonEventArgs
    {
        private UITextBoxButton m_button;
        private int m_index;

        /// <summary>
        /// Creates a new instance of UITextBoxButtonEventArgs.
        /// </summary>
        /// <param name="button">The button related to the event.</param>
        /// <param name="index">The position of button in collection.</param>
        public UITextBoxButtonEventArgs(UITextBoxButton button, int index)
        {
            m_button = button;
            m_index = index;
        }

        /// <summary>
        /// Gets an UITextBoxButton related to the event.
        /// </summary>
        public UITextBoxButton Button
        {
            get { return m_button; }
        }

        /// <summary>
        /// Gets position of UITextBoxButton in the collection.
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }
    }
}
