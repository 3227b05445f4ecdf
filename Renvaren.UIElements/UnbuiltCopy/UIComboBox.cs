/*
 * Keeps the combo box selection in _SelectedIndex and mirrors it into a drop-down UIListView, a
 * content element (an editable text box or a label) and a CurrencyManager taken from the
 * BindingContext for the data source. Selections requested before a binding manager exists are
 * parked in the m_preSelected fields and applied at the end of OnDataSourceChanged. Selection
 * changes funnel into SetSelectedIndexList and SetSelectedIndex, which move the list and manager,
 * refresh the label and raise the change events. DataSource is either set directly or resolved
 * from DataContext through DataSourceMember, and changes to the context's current item re-resolve
 * it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Renvaren.UIElements.Binding;


namespace Renvaren.UIElements
{
	/// <summary>Represents a combo box.</summary>
	public class UIComboBox: UIBaseComboBox
	{
		/// <summary>
		/// Set only in OnDropDownContentChanged and marks the list whose SelectedIndexChanged and
		/// Click events this control has hooked; the ListView getter falls back to DropDownContent
		/// while it is null.
		/// </summary>
		private UIListView _ListView;
		private string _DisplayMember = string.Empty;
		private string _ValueMember = string.Empty;
		/// <summary>
		/// -1 means no selection; the Text getter then shows the editor text or m_defaultText
		/// instead of an item.
		/// </summary>
		private int _SelectedIndex = -1;
		private string m_defaultText = string.Empty;
		/// <summary>
		/// Selection requests made while BindingManager is null; OnDataSourceChanged applies the
		/// item first, else the value, else the index, then clears all three.
		/// </summary>
		object m_preSelectedValue;
		object m_preSelectedItem;
		int m_preSelectedIndex = -1;
		/// <summary>
		/// A component of -1 (or any value not above zero) means no explicit size; OnDroppingDown
		/// measures or uses the combo width instead.
		/// </summary>
		Size m_dropDownSize = new Size(-1, -1);
		/// <summary>Creates a new <see cref="UIComboBox"/> instance.</summary>
		public UIComboBox()
		{
		}
		protected override void Dispose(bool disposing)
		{
			// Detaches from both binding managers so that events they raise after disposal no
			// longer reach this control.
			if (disposing)
			{
				if (m_dataContextBindingManager != null)
					HookDataContextBindingManager(m_dataContextBindingManager, false);
				m_dataContextBindingManager = null;
				if (m_bindingManager != null)
					HookBindingManager(m_bindingManager, false);
				m_bindingManager = null;
				if (!Templates.IsDisposed)
				{
					UIControl label = Label;
					if (label != null)
						label.TextChanged -= OnContentElementTextChanged;
					UIListView lv = ListView;
					// The list handlers are detached only when _ListView is set, because that
					// field is assigned only after the drop-down content has been installed.
					if (lv != null && _ListView != null)
					{
						lv.Click -= OnDropDownClick;
						lv.SelectedIndexChanged -= OnSelectedIndexChanged;
					}
				}
			}
			base.Dispose(disposing);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIListView ListView
		{
			get
			{
				if (_ListView == null)
					return DropDownContent as UIListView;
				return _ListView;
			}
			set { DropDownContent = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIControl Label
		{
			get { return ContentElement; }
			set { ContentElement = value; }
		}
		/// <summary>Gets or sets which property to display.</summary>
		[DefaultValue(""), XmlAttribute]
		public string DisplayMember
		{
			get { return _DisplayMember ?? string.Empty; }
			set
			{
				// Null is normalized to empty so that null and "" compare equal and do not re-push
				// the same member to ListView.
				if (value == null)
					value = string.Empty;
				if (_DisplayMember != value)
				{
					_DisplayMember = value;
					if (ListView != null)
						ListView.DisplayMember = value;
				}
			}
		}
		/// <summary>Gets or sets the value attribute.</summary>
		[DefaultValue(""), XmlAttribute]
		public string ValueMember
		{
			get { return _ValueMember ?? string.Empty; }
			set
			{
				// Same normalization as DisplayMember: null becomes empty and an unchanged value
				// is not pushed to ListView.
				if (value == null)
					value = string.Empty;
				if (_ValueMember != value)
				{
					_ValueMember = value;
					if (ListView != null)
						ListView.ValueMember = value;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedValue
		{
			get
			{
				object o = SelectedItem;
				if (o != null && !string.IsNullOrEmpty(_ValueMember))
				{
					// ValueMember may be a dotted path, e.g. "Address.City" becomes ["Address",
					// "City"] for BindingHelper.GetPropertyValue; with no ValueMember the selected
					// item itself is the value.
					string[] members = _ValueMember.Split('.');
					return BindingHelper.GetPropertyValue(BindingManager, members, o);
				}
				return o;
			}
			set
			{
				// With a manager the value is matched against ValueMember to find an index, which
				// goes through SelectedIndex so the usual events fire; otherwise the value waits
				// for OnDataSourceChanged.
				if (BindingManager != null)
					SelectedIndex = BindingHelper.FindPropertyValue(BindingManager, _ValueMember, value);
				else
					m_preSelectedValue = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int SelectedIndex
		{
			get { return _SelectedIndex; }
			set
			{
				// An unchanged index is a no-op, so assigning the current index raises no events.
				if (value != _SelectedIndex)
				{
					if (BindingManager != null)
					{
						// A negative index restores the default text on the label before the list
						// selection is cleared.
						if (value < 0 && Label != null)
							Label.Text = m_defaultText;
						SetSelectedIndexList(value);
					}
					else
						m_preSelectedIndex = value;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedItem
		{
			get
			{
				UIListView list = ListView;
				if (list == null)
					return null;
				return list.SelectedItem;
			}
			set
			{
				if (BindingManager != null)
				{
					UIListView list = ListView;
					if (list != null)
					{
						// The list resolves the item to an index, which is read back so this
						// control's own index, manager position and events follow.
						list.SelectedItem = value;
						SelectedIndex = list.SelectedIndex;
					}
				}
				else
					m_preSelectedItem = value;
			}
		}
		/// <summary>Gets or sets a value indicating the element's text.</summary>
		[XmlAttribute]
		public override string Text
		{
			get
			{
				// With no selection, DropDown style shows whatever is typed in the editor; other
				// styles show m_defaultText.
				if (_SelectedIndex == -1)
				{
					if (DropDownStyle == UIComboBoxStyle.DropDown && Label != null)
						return Label.Text;
					else
						return m_defaultText;
				}
				else
				{
					object item = SelectedItem;
					if (item != null && !string.IsNullOrEmpty(_DisplayMember))
					{
						string[] members = _DisplayMember.Split('.');
						item = BindingHelper.GetPropertyValue(BindingManager, members, item);
					}
					// Convert.ToString turns a null item or property value into an empty string.
					return Convert.ToString(item);
				}
			}
			set
			{
				// Looks for the item whose DisplayMember value equals the text; a negative index
				// means no item matched.
				int index = BindingHelper.FindPropertyValue(BindingManager, _DisplayMember, value);
				m_displayText = null;
				if (index < 0 && Label != null)
				{
					// When nothing matches, DropDown style keeps the typed text in the editor,
					// while other styles fall back to the default text.
					Label.Text = DropDownStyle == UIComboBoxStyle.DropDown ? value : m_defaultText;
				}
				if (index != _SelectedIndex)
					SetSelectedIndexList(index);
			}
		}
		[XmlAttribute, DefaultValue(-1)]
		public int DropDownHeight
		{
			// Stored in logical units; OnDroppingDown scales it by DPI when applying it.
			get { return m_dropDownSize.Height; }
			set
			{
				if (value != m_dropDownSize.Height)
					m_dropDownSize.Height = value;
			}
		}
		[XmlAttribute, DefaultValue(-1)]
		public int DropDownWidth
		{
			get { return m_dropDownSize.Width; }
			set
			{
				if (value != m_dropDownSize.Width)
					m_dropDownSize.Width = value;
			}
		}
		EventHandler OnSelectedIndexChangedHandler;
		/// <summary>Occurs when the selected index has been changed.</summary>
		public event EventHandler SelectedIndexChanged
		{
			// Synchronized accessors lock on the instance while the private delegate field is
			// combined or removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnSelectedIndexChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnSelectedIndexChangedHandler -= value; }
		}
		/// <summary>Raises the <see cref="SelectedIndexChanged"/> event.</summary>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Member")]
		protected virtual void OnSelectedIndexChanged(EventArgs args)
		{
			if (OnSelectedIndexChangedHandler != null)
				OnSelectedIndexChangedHandler(this, args);
		}
		EventHandler OnSelectedItemChangedHandler;
		/// <summary>Occurs when the selected item has been changed.</summary>
		public event EventHandler SelectedItemChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnSelectedItemChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnSelectedItemChangedHandler -= value; }
		}
		/// <summary>Raises the <see cref="SelectedItemChanged"/> event.</summary>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Member")]
		protected virtual void OnSelectedItemChanged(EventArgs args)
		{
			if (OnSelectedItemChangedHandler != null)
				OnSelectedItemChangedHandler(this, args);
		}
		EventHandler OnSelectedValueChangedHandler;
		/// <summary>Occurs when the selected value has been changed.</summary>
		public event EventHandler SelectedValueChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnSelectedValueChangedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnSelectedValueChangedHandler -= value; }
		}
		/// <summary>Raises the <see cref="SelectedValueChanged"/> event.</summary>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Member")]
		protected virtual void OnSelectedValueChanged(EventArgs args)
		{
			if (OnSelectedValueChangedHandler != null)
				OnSelectedValueChangedHandler(this, args);
		}
		/// <summary>
		/// The list is moved first and the combo's state second; the list's SelectedIndexChanged
		/// handler only closes the drop-down, so this does not re-enter the selection logic.
		/// </summary>
		private void SetSelectedIndexList(int value)
		{
			UIListView list = ListView;
			if (list != null)
				list.SelectedIndex = value;
			SetSelectedIndex(value);
		}

		protected override object GetDataContext()
		{
			return DataSource;
		}

		private void SetSelectedIndex(int index)
		{
			// The field is assigned before the manager position, so the PositionChanged echo
			// reaches SelectedIndex with an equal index and is ignored.
			_SelectedIndex = index;
			UIControl label = Label;
			// A negative index leaves the manager position alone, e.g. -1 clears the combo while
			// the manager stays on its current row.
			if (m_bindingManager != null && _SelectedIndex >= 0)
				m_bindingManager.Position = _SelectedIndex;
			// The label refresh uses the Text getter, which already sees the new index.
			if (label != null)
				label.Text = Text;
			// Every selection change raises text, value, item and index events in that order, even
			// when only the index differs.
			OnTextChanged(EventArgs.Empty);
			OnSelectedValueChanged(EventArgs.Empty);
			OnSelectedItemChanged(EventArgs.Empty);
			OnSelectedIndexChanged(EventArgs.Empty);
		}
		/// <summary>Handles the drop down content click events (for <see cref="ListView"/>, the click on one item).</summary>
		/// <param name="sender">Source object.</param>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnDropDownClick(object sender, UIMouseEventArgs e)
		{
			// Stops any scrolling in the list, then closes the drop-down after an item is clicked.
			if (_ListView != null)
				_ListView.StopScroll();
			DroppedDown = false;
		}
		protected override Renvaren.UIElements.UIControl CreateContentElement()
		{
			// DropDown style gets an editable, borderless text box with transparent colors that
			// takes its text appearance from this control; its text changes flow back through
			// OnContentElementTextChanged.
			if (DropDownStyle == UIComboBoxStyle.DropDown)
			{
				UITextBox editor = new UITextBox();
				editor.BackColor = System.Drawing.Color.Transparent;
				editor.ForeColor = System.Drawing.Color.Transparent;
				// base.Text is used so the initial text bypasses this class's selection-based Text
				// getter.
				editor.Text = base.Text;
				editor.TextSelectionMode = UITextBoxSelectionMode.Always;
				editor.TextAlignment = TextAlignment;
				editor.Padding = new Thickness(0);
				editor.BorderThickness = 0;
				editor.Enabled = Enabled;
				editor.DisabledText.ForeColor = System.Drawing.Color.Transparent;
				editor.HideSelection = !Focused;
				editor.SetTransparentBackground();
				editor.UseParentsTextAppearance();
				editor.TextChanged += OnContentElementTextChanged;
				return editor;
			}
			else
			{
				// Non-editable styles show the text in a single-line label.
				UILabel label = new UILabel();
				label.WordWrap = false;
				label.Text = base.Text;
				label.DisabledText.ForeColor = System.Drawing.Color.Transparent;
				return label;
			}
		}
		protected override Renvaren.UIElements.UIControl CreateDropDownContent()
		{
			UIListView list = new UIListView();
			list.BorderThickness = 1;
			list.ScrollBarsMode = ScrollBarsMode.Default;
			list.BorderColor = BorderColor;
			// These handlers are removed again in OnDropDownContentChanging or Dispose.
			list.SelectedIndexChanged += OnSelectedIndexChanged;
			list.Click += OnDropDownClick;
			return list;
		}
		internal void OnSelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			// Only mouse and Return selections close an open drop-down; other change actions leave
			// it open, and the selection is committed to this control in OnCloseUp.
			if (e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
			{
				if (DroppedDown)
				{
					UIListView list = DropDownContent as UIListView;
					DroppedDown = false;
					list.StopScroll();
				}
			}
		}
		protected override bool OnDropDownContentChanging()
		{
			// Detaches from the outgoing list and always allows the change, whatever the base
			// returns.
			base.OnDropDownContentChanging();
			if (_ListView != null)
			{
				_ListView.SelectedIndexChanged -= OnSelectedIndexChanged;
				_ListView.Click -= OnDropDownClick;
			}
			return true;
		}
		protected override void OnDropDownContentChanged()
		{
			base.OnDropDownContentChanged();
			_ListView = DropDownContent as UIListView;
			if (_ListView != null)
			{
				// A separate BindingContext gives the list its own currency manager, so moving
				// through the list does not move m_bindingManager directly.
				_ListView.BindingContext = new BindingContext();
				_ListView.DataSource = DataSource;
				// The new list starts with this control's data source and current selection.
				_ListView.SelectedIndex = _SelectedIndex;
			}
		}

		/// <summary>Raises the <see cref="UIComboBox.DroppingDown"/> event.</summary>
		/// <param name="args">Event arguments.</param>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Member")]
		protected override void OnDroppingDown(CancelEventArgs args)
		{
			// UIRollerPicker skips the list sizing below and uses only the base behaviour.
			if (this is UIRollerPicker)
			{
				base.OnDroppingDown(args);
				return;
			}
			UIListView list = ListView;
			if (list != null)
			{
				Size dropSize = Size.Empty;
				// Hosts the list in the drop-down container the first time it is shown.
				if (list.ElementContainer == null)
					DropDownContainer.UIControl = list;
				// Apply explicit drop down size
				if (m_dropDownSize.Width > 0)
					dropSize.Width = Constants.DPIScaleX(m_dropDownSize.Width);
				if (m_dropDownSize.Height > 0)
					dropSize.Height = Constants.DPIScaleX(m_dropDownSize.Height);
				// Without an explicit width, a drop-down opening above or below matches the combo
				// width; left and right positions leave the width to be measured.
				if (dropSize.Width <= 0 && DropDownPosition != DropDownPosition.Left && DropDownPosition != DropDownPosition.Right)
					dropSize.Width = Width;

				// Example: DropDownHeight -1 with items gives a height from list.Measure(7); with
				// an empty list the missing side defaults to 100 scaled by DPI.
				if (dropSize.Width == 0 || dropSize.Height == 0)
				{
					Size preferredSize = list.DataObjectCount > 0 ? list.Measure(7) :
						new Size(Constants.DPIScaleX(100), Constants.DPIScaleY(100));
					if (dropSize.Height == 0)
						dropSize.Height = preferredSize.Height;
					if (dropSize.Width == 0)
						dropSize.Width = preferredSize.Width;
				}

				list.BorderColor = FocusedBackground.BorderColor;
				list.Size = dropSize;
				base.OnDroppingDown(args);
				// Focus moves to the list after the base has opened the drop-down.
				list.Focus();
			}
			else
			{
				base.OnDroppingDown(args);
			}
		}

		protected override void OnDropDownStyleChanged()
		{
			// Clears ContentElement before the base handles the style change, since
			// CreateContentElement picks text box or label by DropDownStyle.
			ContentElement = null;
			base.OnDropDownStyleChanged();
		}
		protected override void OnCloseUp(EventArgs args)
		{
			UIListView list = ListView;
			// Commits a selection made in the list while it was open; SetSelectedIndex is used
			// directly because the list already holds the new index.
			if (list != null && _SelectedIndex != list.SelectedIndex)
			{
				SetSelectedIndex(list.SelectedIndex);
				if (DropDownStyle == UIComboBoxStyle.DropDown && Label is UITextBox)
					((UITextBox)Label).SelectAll();
			}
			Invalidate();
			base.OnCloseUp(args);
		}
		void OnContentElementTextChanged(object sender, EventArgs e)
		{
			UIControl ce = sender as UIControl;
			if (ce != null)
			{
				// Typed text goes through the Text setter, which selects the matching item or
				// keeps the text with no selection.
				Text = ce.Text;
				if (DropDownStyle == UIComboBoxStyle.DropDown)
					OnTextChanged(e);
			}
		}
		/// <summary>Handles the got focus event.</summary>
		protected internal override void OnGotFocus()
		{
			// On focus the editor selects all its text and shows the selection; OnLostFocus hides
			// it again.
			if (DropDownStyle == UIComboBoxStyle.DropDown && Label is UITextBox)
			{
				UITextBox editor = (UITextBox)Label;
				editor.SelectAll();
				editor.HideSelection = false;
				editor.OnGotFocus();
			}
			base.OnGotFocus();
		}
		/// <summary>Handles the lost focus event.</summary>
		protected internal override void OnLostFocus()
		{
			if (DropDownStyle == UIComboBoxStyle.DropDown && Label is UITextBox)
			{
				UITextBox editor = (UITextBox)Label;
				editor.HideSelection = true;
				editor.OnLostFocus();
			}
			base.OnLostFocus();
		}
		#region Binding

		/// <summary>
		/// m_dataSource is an explicitly set source; when it is null, DataSource is derived from
		/// DataContext through m_dataSourceMember.
		/// </summary>
		string m_dataSourceMember;
		object m_dataSource;
		CurrencyManager m_bindingManager;
		BindingManagerBase m_dataContextBindingManager;

		/// <summary>Gets or sets which property of the <see cref="DataSource"/> to use.</summary>
		public string DataSourceMember
		{
			get { return m_dataSourceMember; }
			set
			{
				// Empty strings are normalized to null; the unforced notify only rebinds when no
				// explicit source is set.
				if (m_dataSourceMember != value)
				{
					if (string.IsNullOrEmpty(value))
						value = null;
					m_dataSourceMember = value;
					NotifyDataSourceChanged(false);
				}
			}
		}
		/// <summary>Returns whether the <see cref="DataSourceMember"/> property should be serialized</summary>
		/// <returns><b>True</b> if the property value should be serialized, <b>false</b> otherwise.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Member")]
		protected virtual bool ShouldSerializeDataSourceMember()
		{
			return !string.IsNullOrEmpty(m_dataSourceMember);
		}
		/// <summary>Resets the <see cref="DataSourceMember"/> property.</summary>
		public void ResetDataSourceMember()
		{
			DataSourceMember = null;
		}
		/// <summary>Gets or sets the data source of the list.</summary>
		/// <seealso cref="IList"/>
		/// <seealso cref="IListSource"/>
		/// <seealso cref="System.Collections.IEnumerable"/>
		public virtual object DataSource
		{
			get
			{
				// An explicit source wins; otherwise a member equal to UIElement.DataContextSource
				// returns the context itself, and any other member is read from the context
				// manager's current item, giving null when that list is empty.
				if (m_dataSource != null)
					return m_dataSource;
				if (!string.IsNullOrEmpty(m_dataSourceMember))
				{
					if (m_dataSourceMember.Equals(UIElement.DataContextSource))
						return DataContext;
					BindingContext bc = BindingContext;
					if (bc != null)
					{
						object context = DataContext;
						if (context != null)
						{
							BindingManagerBase bmb = bc[context];
							if (bmb != null && bmb.Count > 0)
								return BindingHelper.GetPropertyValue(bmb, m_dataSourceMember, bmb.Current);
						}
					}
				}
				return null;
			}
			set { SetDataSource(value, false); }
		}
		/// <summary>Returns whether the <see cref="DataSource"/> property should be serialized</summary>
		/// <returns><b>True</b> if the property value should be serialized, <b>false</b> otherwise.</returns>
		protected virtual bool ShouldSerializeDataSource()
		{
			// String arrays are serialized through StringData rather than here.
			return m_dataSource != null && StringData == null;
		}
		/// <summary>Resets the <see cref="DataSource"/> property.</summary>
		public virtual void ResetDataSource()
		{
			DataSource = null;
		}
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
				// An empty array clears the source just like null.
				if (value != null && value.Length == 0)
					value = null;
				DataSource = value;
			}
		}
		/// <summary>Returns whether the <see cref="StringData"/> property should be serialized</summary>
		/// <returns><b>True</b> if the property value should be serialized, <b>false</b> otherwise.</returns>
		protected virtual bool ShouldSerializeStringData()
		{
			return StringData != null && StringData.Length > 0;
		}
		/// <summary>Resets the <see cref="StringData"/> property.</summary>
		public virtual void ResetStringData()
		{
			StringData = null;
		}
		/// <summary>
		/// This method pushes the data source to the CurrencyManager and sets up data bindings.
		/// It is called when the data source changes.
		/// </summary>
		/// <param name="force">Tells method to refresh data source even if it wasn't modified.</param>
		void SetDataSource(object value, bool force)
		{
			// Compares references; force rebinds the same object, which OnBindingContextChanged
			// uses after a new BindingContext.
			if (m_dataSource !=
				value || force)
			{
				m_dataSource =
					value;
				NotifyDataSourceChanged(true);
			}
		}
		/// <summary>
		/// This method pushes the data source to the CurrencyManager and sets up data bindings.
		/// It is called when the data source changes.
		/// </summary>
		void NotifyDataSourceChanged(bool force)
		{
			// An unforced call acts only when DataSource is derived from the data context, because
			// an explicit source is unaffected by member or context changes.
			if (force || m_dataSource == null)
			{
				SetAutoSizeInvalid();
				SetFlags(ElementInternalFlags.LayoutUpdated);
				// Without a BindingContext only the layout flags are set and no rebinding happens.
				if (BindingContext != null)
				{
					OnDataSourceChanged(EventArgs.Empty);
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Override this method to handle changes to the datasource and setup the needed bindings.
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			object ds = DataSource;
			// The old manager is unhooked first so its events cannot move the selection once the
			// source changes.
			if (m_bindingManager != null)
				HookBindingManager(m_bindingManager, false);
			m_bindingManager = null;
			if (ds != null)
			{
				// Any source that is not an IList, IListSource or IEnumerable ends in the
				// ArgumentException below, after the old manager has been dropped.
				if (ds is IList || ds is IListSource || ds is IEnumerable)
				{
					m_bindingManager = BindingContext[ds] as CurrencyManager;
					if (m_bindingManager != null)
						HookBindingManager(m_bindingManager, true);
				}
				// The specified DataSource is not a list and does not contain a list.
				if (m_bindingManager == null)
					throw new ArgumentException("Not an IList, IListSource or IEnumerable");
			}
			if (Label != null)
				Label.OnBindingContextChanged(EventArgs.Empty);
			if (ListView != null)
				ListView.DataSource = ds;

			// Pending requests apply in priority order: item, then value, then index.
			if (m_preSelectedItem != null)
				SelectedItem = m_preSelectedItem;
			else if (m_preSelectedValue != null)
				SelectedValue = m_preSelectedValue;
			else
			{
				// With no pending request the manager's current position is used, e.g. a freshly
				// bound list at position 0 selects its first item; with no manager the index is
				// -1.
				int index = m_preSelectedIndex >= 0 ? m_preSelectedIndex :
					m_bindingManager != null ? m_bindingManager.Position : -1;
				SetSelectedIndexList(index);
			}
			m_preSelectedItem = null;
			m_preSelectedValue = null;
			m_preSelectedIndex = -1;
		}
		void OnBindingManagerPositionChanged(object sender, EventArgs e)
		{
			// Mirrors the manager position; an equal index is ignored by the SelectedIndex setter.
			if (BindingManager != null)
				SelectedIndex = BindingManager.Position;
		}
		void OnBindingManagerListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				// Structural or item changes re-read the text of the item at the stored index;
				// other change types are ignored.
				case ListChangedType.Reset:
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
				case ListChangedType.ItemChanged:
					if (Label != null)
					{
						Label.Text = Text;
						// In DropDown style the editor text is then fully selected.
						if (DropDownStyle == UIComboBoxStyle.DropDown && Label is UITextBox)
							((UITextBox)Label).SelectAll();
					}
					break;
			}
		}
		/// <summary>Gets a reference to its data bound currency manager.</summary>
		protected CurrencyManager BindingManager { get { return m_bindingManager; } }
		void HookBindingManager(CurrencyManager cm, bool bHook)
		{
			// A null manager is ignored, so both callers may pass whatever they currently hold.
			if (cm != null)
			{
				if (bHook)
				{
					cm.PositionChanged += OnBindingManagerPositionChanged;
					cm.ListChanged += OnBindingManagerListChanged;
				}
				else
				{
					cm.PositionChanged -= OnBindingManagerPositionChanged;
					cm.ListChanged -= OnBindingManagerListChanged;
				}
			}
		}
		void HookDataContextBindingManager(BindingManagerBase bmb, bool bHook)
		{
			if (bmb != null)
			{
				if (bHook)
					bmb.CurrentItemChanged += OnDataContextCurrentItemChanged;
				else
					bmb.CurrentItemChanged -= OnDataContextCurrentItemChanged;
			}
		}

		void OnDataContextCurrentItemChanged(object sender, EventArgs e)
		{
			// A new current item in the context may change the list read through DataSourceMember,
			// so DataSource is resolved again.
			NotifyDataSourceChanged(false);
		}

		/// <summary>Raises the <see cref="UIElement.DataContextChanged"/> event.</summary>
		/// <param name="e">Event arguments.</param>
		/// <seealso cref="UIElement.DataContextChanged"/>
		protected internal override void OnDataContextChanged(EventArgs e)
		{
			// Moves the CurrentItemChanged subscription from the old context's manager to the new
			// one before the base runs and the source is re-resolved.
			HookDataContextBindingManager(m_dataContextBindingManager, false);
			m_dataContextBindingManager = null;
			object context = DataContext;
			if (context != null && BindingContext != null)
			{
				m_dataContextBindingManager = BindingContext[context];
				if (m_dataContextBindingManager != null)
					HookDataContextBindingManager(m_dataContextBindingManager, true);
			}
			base.OnDataContextChanged(e);
			NotifyDataSourceChanged(false);
		}

		/// <summary>Raises the <see cref="UIElement.BindingContextChanged"/> event.</summary>
		/// <param name="e">Event arguments.</param>
		protected internal override void OnBindingContextChanged(EventArgs e)
		{
			// Managers belong to a BindingContext, so an explicit source is rebound against the
			// new context.
			if (m_dataSource != null)
				SetDataSource(m_dataSource, true);
			base.OnBindingContextChanged(e);
		}
		#endregion
	}
}
