/*
 * Implements a combo box that shows the current choice in a content element and lists the choices
 * in a drop-down UIListView. The content element is an editable UITextBox in DropDown style and a
 * UILabel otherwise. Every selection change ends in SetSelectedIndex, which records the index,
 * moves the CurrencyManager position, refreshes the displayed text and raises the text, value,
 * item and index events in that order. The items come from DataSource, or, when that is unset,
 * from the property named by DataSourceMember on the current item of the data context.
 * OnDataSourceChanged resolves that source to a CurrencyManager and listens to its position and
 * list events. Selections made before a manager exists are kept in the pre-selected fields and
 * applied the next time the source is resolved.
 */
using System;
using System.Windows.Forms;
using Renvaren.UIElements.Binding;
using System.Drawing;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

namespace Renvaren.UIElements
{
	public class UIComboBox : UIBaseComboBox
	{
        /// <summary>
        /// Caches the drop-down content when it is a UIListView; OnDropDownContentChanged sets it,
        /// and the handlers attached to it are removed in OnDropDownContentChanging and Dispose.
        /// </summary>
        private UIListView _ListView = null;
		private String _DisplayMember = String.Empty;
		private String _ValueMember = String.Empty;
		/// <summary>
		/// These three pending selections are only written while BindingManager is null;
		/// OnDataSourceChanged applies them with item first, then value, then index, and then
		/// clears all three.
		/// </summary>
		private object m_preSelectedValue = null;
		private object m_preSelectedItem = null;
        private int m_preSelectedIndex = -1;
        /// <summary>
        /// -1 means nothing is selected; the Text getter then returns the typed text in DropDown
        /// style, or m_defaultText in other styles.
        /// </summary>
        private int _SelectedIndex = -1;
        private string m_defaultText = String.Empty;
        /// <summary>
        /// A negative width or height means "not set"; OnDroppingDown uses only positive values and
        /// works out the rest.
        /// </summary>
        private Size m_dropDownSize = new Size(-1, -1);

        public UIComboBox()
        {
        }

        #region IDisposable Impl
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_dataContextBindingManager != null)
                {
                    // Handlers are detached before the references are dropped, so the shared
                    // binding managers stop calling back into a disposed control.
                    HookDataContextBindingManager(m_dataContextBindingManager, false);
                }
                m_dataContextBindingManager = null;
                if (m_bindingManager != null)
                {
                    HookBindingManager(m_bindingManager, false);
                }

                m_bindingManager = null;

				// Label and ListView are only read while the templates are still alive.
				if (!Templates.IsDisposed)
				{
                    UIControl contentElement = Label;
					if (contentElement != null)
						contentElement.TextChanged -= new EventHandler(OnContentElementTextChanged);

					UIListView listBox = ListView;
                    if (listBox != null)
						if (_ListView != null)
						{
                            listBox.Click -= new UIMouseEventHandler(OnDropDownClick);
                            listBox.SelectedIndexChanged -= new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
						}

				}
            }
            base.Dispose(disposing);
        }
        #endregion

        #region P:ListView
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public UIListView ListView
		{
			get
			{
                // Before OnDropDownContentChanged has filled the cache, the getter falls back to
                // casting the live DropDownContent.
                if (_ListView == null)
                    return DropDownContent as UIListView;
				return _ListView;
			}
			set
			{
				DropDownContent = value;
			}
		}
		#endregion
		#region P:Label
        [
        DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)
        ]
        public UIControl Label
        {
            get
            {
                return ContentElement;
            }
            set
            {
                ContentElement = value;
            }
        }
		#endregion
		#region P:DisplayMember
		[DefaultValue("")]
		[XmlAttribute()]
		public String DisplayMember
		{
			get { return _DisplayMember ?? String.Empty; }
			set
			{
                // Null is stored as an empty string, so the change check and the list view never
                // see null.
                if (value == null)
                    value = String.Empty;
				if (_DisplayMember != value)
				{
					_DisplayMember = value;
                    // The list view gets the same member, so its rows show the same property that
                    // Text reads.
                    if (ListView != null)
                        ListView.DisplayMember = value;
				}
			}
		}
		#endregion
        #region P:ValueMember
		[DefaultValue("")]
		[XmlAttribute()]
		public String ValueMember
        {
            get { return _ValueMember ?? String.Empty; }
			set
			{
                if (value == null)
                    value = String.Empty;
				if (_ValueMember != value)
				{
					_ValueMember = value;
                    if (ListView != null)
                        ListView.ValueMember = value;
				}
			}
		}
		#endregion
        #region P:SelectedValue
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get
            {
                object item = this.SelectedItem;
                // ValueMember may be a dotted path: "Customer.Id" is split into {"Customer", "Id"}
                // and read from the selected item. With no ValueMember, the item itself is the
                // value.
                if (item != null && !String.IsNullOrEmpty(_ValueMember))
                {
                    String[] valMem = _ValueMember.Split(new char[] { '.' });
                    return BindingHelper.GetPropertyValue(BindingManager, valMem, item);

                }
                return item;
            }

            set
            {
                // With a binding manager, the index that BindingHelper.FindPropertyValue returns
                // for the value becomes SelectedIndex. Without one, the value is kept until
                // OnDataSourceChanged applies it.
                if (BindingManager != null)
                {
                    this.SelectedIndex = BindingHelper.FindPropertyValue(BindingManager, this._ValueMember, value);
                }
                else
					m_preSelectedValue = value;
            }
        }
        #endregion
		#region P:SelectedIndex
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int SelectedIndex
		{
			get
			{
				return _SelectedIndex;
			}
			set
			{
				// Setting the current index again does nothing and raises no events.
				if (value != _SelectedIndex)
				{
                    if (BindingManager != null)
					{
                        // Before a negative index is applied, the label is reset to the default
                        // text.
                        if (value < 0 && this.Label != null)
                        {
                            this.Label.Text = m_defaultText;
                        }
                        this.SetSelectedIndexList(value);
					}
					else
						m_preSelectedIndex = value;
				}
			}
		}
		#endregion
		#region P:SelectedItem
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual object SelectedItem
        {
            get
            {
                // The item is read from the list view, not from _SelectedIndex, so it is null when
                // there is no list view.
                UIListView l = this.ListView;
                if (l == null)
                    return null;
                return l.SelectedItem;
            }
            set
            {
                if (BindingManager != null)
                {
                    UIListView l = this.ListView;
                    if (l != null)
                    {
                        // The index is read back from the list view, so SelectedIndex matches what
                        // the list view actually accepted. Without a list view the assignment is
                        // ignored.
                        l.SelectedItem = value;
                        this.SelectedIndex = l.SelectedIndex;
                    }
                }
                else
                    m_preSelectedItem = value;
            }
        }
		#endregion
		#region P:Text
        [XmlAttribute()]
        public override string Text
		{
			get 
			{
                if (_SelectedIndex == -1)
                {
                    if (this.DropDownStyle == UIComboBoxStyle.DropDown && this.Label != null)
                        return this.Label.Text;
                    return m_defaultText;
                }

				object item = this.SelectedItem;
                // DisplayMember is a dotted path like ValueMember; Convert.ToString turns a null
                // result into an empty string.
                if (item != null && !String.IsNullOrEmpty(_DisplayMember))
				{
                    String[] displayMem = _DisplayMember.Split(new char[] { '.' });

                    item = BindingHelper.GetPropertyValue(BindingManager, displayMem, item);
				}
                return Convert.ToString(item);
			}
			set 
			{
                // Looks the text up among the display values. A negative result leaves DropDown
                // style showing the typed text and other styles showing the default text. Typing
                // in the text box reaches here through OnContentElementTextChanged. The check
                // against _SelectedIndex stops SetSelectedIndex, which writes back into the text
                // box, from selecting again when the lookup returns the current index.
                int val = BindingHelper.FindPropertyValue(this.BindingManager, this._DisplayMember, value);

                m_displayText = null;
                if (val < 0 && this.Label != null)
                {
                    this.Label.Text = this.DropDownStyle == UIComboBoxStyle.DropDown ? value : m_defaultText;
                }

                if (val != _SelectedIndex)
                    this.SetSelectedIndexList(val);


			}
        }
		#endregion
	    #region P:DropDownHeight
        [DefaultValue(-1)]
        [XmlAttribute()]
        public int DropDownHeight
        {
            get { return m_dropDownSize.Height; }
            set 
            {
                // Stored unscaled; OnDroppingDown scales it when the list is opened.
                if (value != m_dropDownSize.Height)
                    m_dropDownSize.Height = value;
            }
        }
        #endregion
        #region P:DropDownWidth
        [DefaultValue(-1)]
        [XmlAttribute()]
        public int DropDownWidth
        {
            get { return m_dropDownSize.Width; }
            set
            {
                if (value != m_dropDownSize.Width)
                    m_dropDownSize.Width = value;
            }
        }
        #endregion
		#region E:SelectedIndexChanged
		public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Raises the SelectedIndexChanged event.
        /// </summary>
        /// <param name="args">
        /// A EventArgs for the event.
        /// </param>
        /// 
		protected virtual void OnSelectedIndexChanged(EventArgs args)
		{
			if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, args);
		}
		#endregion
        #region E:SelectedItemChanged
        /// <summary>
        /// Occurs when selected item has been changed.
        /// </summary>
        public event EventHandler SelectedItemChanged;
        /// <summary>
        /// Raises the SelectedItemChanged event.
        /// </summary>
        /// <param name="args">
        /// A EventArgs for the event.
        /// </param>
        /// 
        protected virtual void OnSelectedItemChanged(EventArgs args)
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, args);
        }
        #endregion
        #region E: SelectedValueChanged
        /// <summary>
        /// Occurs when Selected Value has been changed.
        /// </summary>
        public event EventHandler SelectedValueChanged;
        /// <summary>
        /// Raise the SelectedValueChanged event.
        /// </summary>
        /// <param name="args">
        /// Teh args for this event.
        /// </param>
        /// 		
        protected virtual void OnSelectedValueChanged(EventArgs args)
        {
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, args);
        }
        #endregion

        /// <summary>
        /// The list view's selection is set first, so it already matches when SetSelectedIndex
        /// raises its events.
        /// </summary>
        private  void SetSelectedIndexList(int value)
        {
            UIListView l = this.ListView;
            if (l != null)
                l.SelectedIndex = value;
            this.SetSelectedIndex(value);

        }

		#region H:GetDataContext
        /// <summary>
        /// Returns the resolved DataSource, whether set directly or taken from the member, as this
        /// control's data context.
        /// </summary>
        protected override object GetDataContext()
		{
			return DataSource;
		}
		#endregion

        /// <summary>
        /// Moving the manager's position raises PositionChanged, and
        /// OnBindingManagerPositionChanged then assigns the same index. Because _SelectedIndex is
        /// already set, that setter returns at once and the loop ends.
        /// </summary>
        private void SetSelectedIndex(int index)
        {
            _SelectedIndex = index;
			UIControl e = Label;
            // A negative index leaves the manager's position where it is.
            if (m_bindingManager != null && _SelectedIndex >= 0)
                m_bindingManager.Position = _SelectedIndex;

			if (e != null)
				e.Text = Text;
            OnTextChanged(EventArgs.Empty);

            OnSelectedValueChanged(EventArgs.Empty);
            OnSelectedItemChanged(EventArgs.Empty);
            OnSelectedIndexChanged(EventArgs.Empty);
            
        }

		#region H:OnDropDownClick
        protected virtual void OnDropDownClick(Object sender, UIMouseEventArgs e)
        {
            // Scrolling is stopped before the list closes.
            if (_ListView != null)
                _ListView.StopScroll();
            DroppedDown = false;
        }
		#endregion

		#region H:CreateContentElement
		protected override UIControl CreateContentElement()
		{
            // DropDown style gets a transparent, borderless text box whose TextChanged feeds the
            // Text setter. Other styles get a single-line label. Both start from base.Text, not
            // from this class's Text override.
            if (DropDownStyle == UIComboBoxStyle.DropDown)
            {
				UITextBox tb = new UITextBox();
				tb.BackColor = Color.Transparent;
				tb.ForeColor = Color.Transparent;
				tb.Text = base.Text;
				tb.TextSelectionMode = UITextBoxSelectionMode.Always;
				tb.TextAlignment = TextAlignment;
				tb.Padding = new Thickness(0);
				tb.BorderThickness = 0;
                tb.Enabled = Enabled;
			    // Selection highlighting in the text box follows focus; OnGotFocus and OnLostFocus
			    // keep it up to date.
			    tb.HideSelection = !Focused;

				tb.DisabledText.ForeColor = Color.Transparent;
				tb.SetTransparentBackground();
				tb.UseParentsTextAppearance();
				tb.TextChanged += new EventHandler(this.OnContentElementTextChanged);
				return tb;
			}
			else
			{
				UILabel l = new UILabel();
				l.WordWrap = false;
				l.Text = base.Text;
				l.DisabledText.ForeColor = Color.Transparent;
				return l;
			}
		}
		#endregion
		#region H:CreateDropDownContent
		protected override UIControl CreateDropDownContent()
		{
            UIListView d = new UIListView();
			d.BorderThickness = 1;
			d.BorderColor = BorderColor;
            d.ScrollBarsMode = ScrollBarsMode.Default;
            // OnDropDownContentChanging and Dispose remove these handlers.
            d.SelectedIndexChanged += new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
            d.Click += new UIMouseEventHandler(OnDropDownClick);
			return d;
		}
		#endregion

        #region H:OnListViewSelectedIndexChanged
        internal void OnSelectedIndexChanged(Object sender, SelectedIndexChangedEventArgs e)
        {
            // The list closes only when the selection came from a mouse action or the Return key;
            // other keyboard moves keep it open.
            if (e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
            {
                if (DroppedDown)
                {
                    UIListView l = DropDownContent as UIListView;
                    DroppedDown = false;
                    l.StopScroll();
                }
            }
        }

        protected override bool OnDropDownContentChanging()
        {
            // Unhooks the outgoing list view before it is replaced, so it no longer drives this
            // control.
            base.OnDropDownContentChanging();    

            if (_ListView != null)
                _ListView.SelectedIndexChanged -= new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
            if (_ListView != null)
                _ListView.Click -= new UIMouseEventHandler(OnDropDownClick);

            return true;
        }

		protected override void OnDropDownContentChanged()
		{
            base.OnDropDownContentChanged();
            _ListView = DropDownContent as UIListView;
            if (_ListView != null)
            {
                // A new BindingContext gives the list view its own CurrencyManager for the shared
                // source, so its position moves independently of this control's manager.
                _ListView.BindingContext = new BindingContext();
                _ListView.DataSource = this.DataSource;
                _ListView.SelectedIndex = _SelectedIndex;
            }
		}
        #endregion
		#region H:OnDroppingDown
        protected override void OnDroppingDown(System.ComponentModel.CancelEventArgs args)
		{
            // The roller picker does its own sizing in its override, so it goes straight to the
            // base drop-down logic.
            if (this is UIRollerPicker)
            {
                base.OnDroppingDown(args);
                return;
            }

            UIListView l = ListView;
			if (l != null)
			{
				Size s = Size.Empty;

				// The list view is placed in the drop-down container only if it does not have a
				// container yet.
				if (l.ElementContainer == null)
                    DropDownContainer.UIControl = l;

                if (m_dropDownSize.Width > 0)
                    s.Width = Constants.DPIScaleX(m_dropDownSize.Width);
                if (m_dropDownSize.Height > 0)
                    s.Height = Constants.DPIScaleX(m_dropDownSize.Height);

                // When no width is set, the drop-down matches the control's width unless it opens
                // to the left or right. In those two positions a width of 0 is left for measuring.
                if (s.Width <= 0 && this.DropDownPosition != Renvaren.UIElements.DropDownPosition.Left && this.DropDownPosition != Renvaren.UIElements.DropDownPosition.Right)
                    s.Width = Width;

				// Any dimension still 0 comes from l.Measure(7) when the list has data objects, or
				// from a scaled 100×100 default otherwise. Example: width unset and opening below
				// on a 120-wide control, height unset: the width becomes 120 and the height comes
				// from the measurement.
				if (s.Width == 0 || s.Height == 0)
				{
                    Size optimal = l.DataObjectCount > 0 ? l.Measure(7) : new Size(Constants.DPIScaleX(100), Constants.DPIScaleY(100));

					if (s.Height == 0)
						s.Height = optimal.Height;
					if (s.Width == 0)
						s.Width = optimal.Width;
				}
				l.BorderColor = this.FocusedBackground.BorderColor;
				l.Size = s;

                base.OnDroppingDown(args);
				// Focus is set after the base call opens the drop-down, so keyboard input goes to
				// the list.
				l.Focus();
			}
			else
                base.OnDroppingDown(args);
		}
		#endregion
		#region H:OnDropDownStyleChanged()
        protected override void OnDropDownStyleChanged()
		{
			// Drops the current content element so that one matching the new style can be created.
			this.ContentElement = null;
			base.OnDropDownStyleChanged();
		}
		#endregion
		#region H:OnCloseUp (e.CancelEventArgs)
        protected override void OnCloseUp(EventArgs args)
        {
            UIListView l = this.ListView;
            // The list view's selection is committed when the drop-down closes, only if it
            // differs. In DropDown style the text is then selected in full.
            if (l != null && this._SelectedIndex != l.SelectedIndex)
            {
                SetSelectedIndex(l.SelectedIndex);
                UITextBox tb = Label as UITextBox;
			    if (this.DropDownStyle == UIComboBoxStyle.DropDown && tb != null)
				    tb.SelectAll();
		    }

			Invalidate();
			base.OnCloseUp(args);
		}
		#endregion
        #region H:OnContentElementTextChanged
        private void OnContentElementTextChanged(object sender, EventArgs e)
        {
			UIControl c = sender as UIControl;
			if (c != null)
            {
				// Typed text goes through the Text setter to find a matching item. TextChanged is
				// re-raised only in DropDown style, where the text is editable.
				Text = c.Text;
                if (this.DropDownStyle == UIComboBoxStyle.DropDown)
                    OnTextChanged(e);
            }
        }
        #endregion
        #region H:OnGotFocus
        internal protected override void OnGotFocus()
        {
            if (this.DropDownStyle == UIComboBoxStyle.DropDown)
            {
                UITextBox tb = Label as UITextBox;
                if (tb != null)
                {
                    // On focus, the text is selected in full and the selection is shown; on losing
                    // focus, the selection is hidden.
                    tb.SelectAll();
                    tb.HideSelection = false;
                    tb.OnGotFocus();
                }
            }
            base.OnGotFocus();
        }
        #endregion
        #region H:OnLosingFocus
        internal protected override void OnLostFocus()
        {
            if (this.DropDownStyle == UIComboBoxStyle.DropDown)
            {
                UITextBox tb = Label as UITextBox;
                if (tb != null)
                {
                    tb.HideSelection = true;
                    tb.OnLostFocus();
                }
            }
            base.OnLostFocus();
        }
        #endregion

        #region Data binding
        #region P:DataSourceMember
        public string DataSourceMember
        {
            get 
            {
                return m_dataSourceMember; 
            }
            set
            {
                // The comparison runs before "" is turned into null. The flag passed is false, so
                // NotifyDataSourceChanged acts only when no explicit DataSource is set, which is
                // the only case where the member matters.
                if (m_dataSourceMember != value)
                {
                    if (String.IsNullOrEmpty(value))
                        value = null;

                    m_dataSourceMember = value;
                    NotifyDataSourceChanged(false);
                }
            }
        }

        protected virtual bool ShouldSerializeDataSourceMember()
        {
            return !String.IsNullOrEmpty(m_dataSourceMember);
        }

        public void ResetDataSourceMember()
        {
            this.DataSourceMember = null;
        }
        #endregion
        #region P:DataSource
        public virtual object DataSource
        {
            get
            {
                // An explicit source always takes priority.
                if (m_dataSource != null)
                    return m_dataSource;

                if (!String.IsNullOrEmpty(m_dataSourceMember))
                {
					// A member equal to DataContextSource means the whole data context is the
					// source.
					if (m_dataSourceMember.Equals(DataContextSource))
						return DataContext;
					
                    BindingContext bc = this.BindingContext;
                    if (bc != null)
                    {
                        object dc = DataContext;
                        if (dc != null)
                        {
                            // Otherwise the member names a property, read from the current item of
                            // the data context's binding manager. The result is null when there is
                            // no binding context, no data context or no items.
                            BindingManagerBase bmb = bc[dc];
                            if (bmb != null && bmb.Count > 0)
                                return BindingHelper.GetPropertyValue(bmb, m_dataSourceMember, bmb.Current);
                        }
                    }
                }

                return null;
            }

            set
            {
                this.SetDataSource(value, false);
            }
        }

        protected virtual bool ShouldSerializeDataSource()
        {
            // A string array is written through StringData instead, so it is not written twice.
            return m_dataSource != null && this.StringData == null;
        }

        public virtual void ResetDataSource()
        {
            this.DataSource = null;
        }
        #endregion
        #region P:StringData
        /// <summary>
        /// String item array to set this List
        /// </summary>
        public string[] StringData
        {
            get
            {
                if (DataSource is string[])
                    return (string[])DataSource;
                return null;
            }
            set
            {
                // An empty array is stored as null, so it is treated the same as no data.
                if (value != null && value.Length == 0) 
                    value = null;
                this.DataSource = value;
            }
        }

        protected virtual bool ShouldSerializeStringData()
        {
            return this.StringData != null && this.StringData.Length > 0;
        }

        public virtual void ResetStringData()
        {
            this.StringData = null;
        }
        #endregion
        #region M: SetDataSource
        private void SetDataSource(object value, bool force)
        {
            // force rebinds even when the reference has not changed; OnBindingContextChanged uses
            // this after the context is replaced.
            if (m_dataSource != value || force)
            {
                m_dataSource = value;
                NotifyDataSourceChanged(true);
            }
        }
        #endregion
        #region NotifyDataSourceChanged

        private void NotifyDataSourceChanged(bool force)
        {
            // Without force, this runs only when DataSource is derived from the data context. The
            // layout is always marked dirty, but the source is resolved only once a BindingContext
            // exists.
            if (force || m_dataSource == null)
            {
                this.SetAutoSizeInvalid();
                this.SetFlags(ElementInternalFlags.LayoutUpdated, true);
                if (this.BindingContext != null)
                {
                    OnDataSourceChanged(EventArgs.Empty);
                    Invalidate();
                }
            }
        }
        #endregion

        #region FD: m_bindingManager
        private CurrencyManager m_bindingManager = null;
        #endregion

        #region FD: m_dataSource
        private object m_dataSource = null;
        #endregion
        #region FD: m_dataSourceMember
        private String m_dataSourceMember = null;
        #endregion
        #region EH: OnDataSourceChanged
		/// <summary>
		/// Raise the DataSourceChanged event
		/// </summary>
		/// <param name="e"><see cref="System.EventArgs"/></param>
        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            // Throws ArgumentException when a non-null source yields no CurrencyManager, for
            // example an object that is not a list.
            object dataSource = DataSource;

            if (m_bindingManager != null)
                this.HookBindingManager(m_bindingManager, false);

            m_bindingManager = null;
            if (dataSource != null)
            {
                if (dataSource is IList || dataSource is IListSource || dataSource is IEnumerable)
                {
                    m_bindingManager = this.BindingContext[dataSource] as CurrencyManager;
                    if (m_bindingManager != null)
                    {
                        this.HookBindingManager(m_bindingManager, true);
                    }
                }
                if (m_bindingManager == null)
                    throw new ArgumentException("Not an IList, IListSource or IEnumerable");
            }

            if (this.Label != null)
                this.Label.OnBindingContextChanged(EventArgs.Empty);
            // The list view is given the same source, inside its own BindingContext.
            if (this.ListView != null)
                this.ListView.DataSource = dataSource;

           
            // Pending selections are applied in priority order: item, then value, then index.
            // Failing those, the manager's position is used, or -1 without a manager. Example: a
            // pending index of 2 selects row 2. When the source is null, BindingManager is null,
            // so the item and value setters store their value again, and the lines below then
            // clear it.
            if (m_preSelectedItem != null)
                this.SelectedItem = m_preSelectedItem;
            else if (m_preSelectedValue != null)
                this.SelectedValue = m_preSelectedValue;
            else
            {
                int position = m_preSelectedIndex >= 0 ? m_preSelectedIndex :  this.m_bindingManager != null ? m_bindingManager.Position : -1;
                this.SetSelectedIndexList(position);
            }

            m_preSelectedItem = null;
            m_preSelectedValue = null;
            m_preSelectedIndex = -1;
        }
        #endregion
        #region EH: HookDataSource

        private void OnBindingManagerPositionChanged(object sender, EventArgs e)
        {
            if (this.BindingManager != null)
            {
                // Reflects position moves made elsewhere on the same manager; a position equal to
                // the current index is ignored by the SelectedIndex setter.
                SelectedIndex = BindingManager.Position;
            }
        }

        private void OnBindingManagerListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.Reset:
                case ListChangedType.ItemChanged:
                    {
                        // After any content change, the label shows the item now at the selected
                        // index; in DropDown style its text is then selected in full.
                        if (this.Label != null)
                        {
                            this.Label.Text = this.Text;
                            if (this.DropDownStyle == UIComboBoxStyle.DropDown && this.Label is UITextBox)
                                ((UITextBox)this.Label).SelectAll();
                        }
                    }
                    break;
                // Schema changes need no display update.
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                    break;
            }
        }

        protected CurrencyManager BindingManager
        {
            get
            {
                return m_bindingManager;
            }
        }

        /// <summary>
        /// A null manager is ignored. Removing an equal, newly created delegate unsubscribes,
        /// because delegates compare by target and method.
        /// </summary>
        private void HookBindingManager(CurrencyManager cm, bool bHook)
        {
            if (cm == null)
                return;

            if (bHook)
            {
                cm.PositionChanged += new EventHandler(this.OnBindingManagerPositionChanged);
                cm.ListChanged += new ListChangedEventHandler(this.OnBindingManagerListChanged);
            }
            else
            {
                cm.PositionChanged -= new EventHandler(this.OnBindingManagerPositionChanged);
                cm.ListChanged -= new ListChangedEventHandler(this.OnBindingManagerListChanged);
            }
        }
        #endregion

        /// <summary>
        /// Tracked so that a change of the data context's current item can re-resolve a DataSource
        /// derived from the member.
        /// </summary>
        private BindingManagerBase m_dataContextBindingManager = null;
        private void HookDataContextBindingManager(BindingManagerBase bmb, bool bHook)
        {
            if (bmb == null)
				return;

			if (bHook)
			{
				bmb.CurrentItemChanged += new System.EventHandler(this.OnDataContextCurrentItemChanged);
			}
			else
			{
				bmb.CurrentItemChanged -= new System.EventHandler(this.OnDataContextCurrentItemChanged);
			}
		}

		/// <summary>
		/// Raises the CurrentItemChanged event of a <see cref="System.Windows.Forms.BindingManagerBase"/>.
		/// </summary>
		/// <param name="sender">The <see cref="System.Windows.Forms.BindingManagerBase"/> that raised the event.</param>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		private void OnDataContextCurrentItemChanged(object sender, System.EventArgs e) 
        {
            // Passes false, so an explicitly set DataSource is not affected.
            this.NotifyDataSourceChanged(false);
		}
        #endregion
		#region H:OnDataContextChanged
		protected override void OnDataContextChanged(EventArgs e)
		{
			// The old manager is unhooked before the new context's manager is looked up and
			// hooked.
			HookDataContextBindingManager(m_dataContextBindingManager, false);
			m_dataContextBindingManager = null;

			object newDataContext = DataContext;
			if (newDataContext != null && this.BindingContext != null)
			{
				m_dataContextBindingManager = this.BindingContext[newDataContext];
				if (m_dataContextBindingManager != null)
				{
					this.HookDataContextBindingManager(m_dataContextBindingManager, true);
				}
			}
			base.OnDataContextChanged(e);
			NotifyDataSourceChanged(false);
		}

		internal protected override void OnBindingContextChanged(EventArgs e)
		{
			// The source reference has not changed, so force is needed to bind it to the new
			// context's CurrencyManager.
			if (m_dataSource != null)
				SetDataSource(m_dataSource, true);
			base.OnBindingContextChanged(e);
		}
		#endregion
    }
}
