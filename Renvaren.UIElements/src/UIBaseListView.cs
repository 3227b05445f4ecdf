/*
 * Implements a data-bound, scrollable list view that draws every item by reusing a small set of
 * template controls. DataSource, or a member of the DataContext, resolves to a CurrencyManager,
 * and a TemplateDataCollection wraps the underlying list. During paint, CalculateDraw works out
 * which rows and columns intersect the clip. DrawItems then calls SelectTemplate for each visible
 * index, which moves the template's own currency manager to that item and draws it in place.
 * Selection is kept in m_selectedIndex and mirrored into the CurrencyManager position, and list or
 * position events from the manager flow back into layout and selection. Cell size is measured
 * lazily, cached in m_AutoCellSize, and invalidated by zeroing its height.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;
using System.Drawing;
using Renvaren.UIElements.Binding;
using System.ComponentModel;

namespace Renvaren.UIElements
{

	///<internalonly/>
	public class UIBaseListView : UIScrollView
	{
		#region Init & Dispose

		/// <summary>
		/// Parameterless constructor for designers and serializers; it passes a null style and name
		/// to the base, so the defaults set in the internal constructor still apply.
		/// </summary>
		public UIBaseListView()
			: base((Renvaren.UIElements.Themes.UIStyle)null, (string)null)
		{
		}

		/// <summary>
		/// Sets the defaults that ShouldSerializeAllowedScrollDirection and
		/// ShouldSerializeBounceMode compare against, so the values set here are not written out
		/// when serializing.
		/// </summary>
		internal UIBaseListView(Renvaren.UIElements.Themes.UIStyle style, string name)
			: base(style, name)
		{
			BounceMode = BounceMode.HorizontalAndAlwaysVertical;
			m_allowedScrollDirection = ScrollDirection.BothSingle;
			// Cells are auto-sized and stretched to the view width by default; assigning CellSize
			// later clears AutoResizeCell.
			m_scrollViewFlags = ScrollViewFlags.FitColumnsToView |
				ScrollViewFlags.FitRowsToView | ScrollViewFlags.AutoResizeCell | ScrollViewFlags.AlignCellWidth |
				ScrollViewFlags.DrawScrollers | ScrollViewFlags.EnableScroll;
		}

		protected override void Dispose(bool disposing)
		{
			// Set before unhooking, so anything that checks the disposed state during teardown
			// already sees it.
			m_isDisposed = true;
			// The binding managers are owned by a BindingContext and can outlive the list.
			// Removing the handlers stops them from calling back into a disposed view.
			if (m_bindingManager != null)
				HookBindingManager(m_bindingManager, false);
			m_bindingManager = null;
			// HookDataContextBindingManager ignores a null manager, so no null check is needed
			// here, unlike the list's own manager above.
			HookDataContextBindingManager(m_dataContextBindingManager, false);
			m_dataContextBindingManager = null;
			if (m_rowLineBrush != null)
			{
				m_rowLineBrush.Dispose();
				m_rowLineBrush = null;
			}
			m_templates = null;
			base.Dispose(disposing);
		}

		protected override bool ShouldSerializeAllowedScrollDirection()
		{
			// Only values that differ from the constructor default of BothSingle are serialized.
			return m_allowedScrollDirection != ScrollDirection.BothSingle;
		}

		public override void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.BothSingle;
		}

		#endregion

		#region Resources

		internal override TemplateList Templates { get { return m_templates; } }

		/// <summary>
		/// These defaults are applied after the base style initialization, so the list always
		/// starts clipped, grid-snapped and scrolling vertically, whatever the style sets.
		/// </summary>
		protected override void OnInitializeStyle(Renvaren.UIElements.Themes.UIStyle style, string styleName)
		{
			base.OnInitializeStyle(style, styleName);
			ClipContentArea = true;
			SnapMode = ScrollSnapMode.SnapToGrid;
			TouchScrollDirection = ScrollDirection.Vertical;
		}

		/// <summary>
		/// Cell minimum size is only scaled when some bounds are specified. The templates are
		/// scaled on every call.
		/// </summary>
		protected override void ScaleElement(System.Drawing.SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				// Casting to int truncates; for example, a minimum of 40x1 scaled by 1.5 becomes
				// 60x1.
				CellMinimumSize = new System.Drawing.Size((int)(m_cellMinimumSize.Width * factor.Width), (int)(m_cellMinimumSize.Height * factor.Height));
				// Passing false only flags the layout for update instead of recalculating at once,
				// because base.ScaleElement below still changes the bounds.
				ResetAutoCellSize(false);
			}
			m_templates.Scale(factor);
			base.ScaleElement(factor, specified);
		}

		// Resources
		internal static int RowTemplateCount = 4;
		/// <summary>
		/// Set through HasDifferentRowHeights; when true, SupportDynamicRows always chooses
		/// variable-height rows.
		/// </summary>
		internal bool m_bHasCustomRowHeights = false;
		private bool m_autoEnsureVisible = true;
		/// <summary>
		/// Cached result of MeasureCellSize. A Height of 0 marks it stale, so the next
		/// GetOptimalCellSize call measures again.
		/// </summary>
		internal System.Drawing.Size m_AutoCellSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Index of the selected item; -1 means no selection.
		/// </summary>
		internal int m_selectedIndex = -1;
		private object m_dataSource;
		private string m_dataSourceMember;
		private System.Windows.Forms.CurrencyManager m_bindingManager;
		/// <summary>
		/// Template slots by index: 0 is DataTemplate, 1 is AlternateDataTemplate and 2 is
		/// SelectedDataTemplate.
		/// </summary>
		internal TemplateList m_templates = new TemplateList(RowTemplateCount);
		private DataTemplateSelector m_dataTemplateSelector;
		/// <summary>
		/// Wraps the bound IList and serves as the data context of every template. Each template's
		/// own currency manager over it is positioned per item while drawing.
		/// </summary>
		internal Renvaren.UIElements.Internals.TemplateDataCollection m_dataCollection;
		/// <summary>
		/// Raised when templates must re-read their bound values. SelectTemplateData uses it to
		/// force a refresh even when the position has not changed, and OnPaint clears it after each
		/// paint.
		/// </summary>
		internal bool bRefreshDataFlag;

		/// <summary>
		/// Manager for the current DataContext. Its current-item changes re-evaluate a DataSource
		/// derived from DataSourceMember.
		/// </summary>
		private System.Windows.Forms.BindingManagerBase m_dataContextBindingManager = null;

		// Properties
		private Thickness m_cellPadding = Thickness.Empty;
		/// <summary>
		/// Grid dimensions. OnLayoutUpdated resets these to one column and one row per item, and
		/// UpdateDocumentSize recomputes them for horizontal scrolling.
		/// </summary>
		internal int m_columns = 1;
		internal System.Drawing.Size m_cellSize = new System.Drawing.Size(1, 1);
		/// <summary>
		/// Non-null only when rows have different heights. In that mode positions, hit testing and
		/// drawing are delegated to this list instead of fixed cell arithmetic.
		/// </summary>
		internal DynamicRowsList m_dynamicRowsList;
		private System.Drawing.Size m_cellMinimumSize = DefaultMinCellSize;
		/// <summary>
		/// True only while a DataContext current-item change is being processed, so
		/// OnDataSourceChanged keeps the scroll position and selection.
		/// </summary>
		private bool m_bNotResetPosition;
		private SelectionMode m_selectionMode = Renvaren.UIElements.SelectionMode.Simple;
		/// <summary>
		/// Used as an "unbounded" size when measuring templates. MeasureCellSize also compares
		/// against it to tell which dimension still needs measuring.
		/// </summary>
		internal static int MAX_CONTENT_SIZE = Int32.MaxValue;
		internal static System.Drawing.Size MaxContentSize = new System.Drawing.Size(MAX_CONTENT_SIZE, MAX_CONTENT_SIZE);

		// Helper members
		internal UIElement m_activeControl;
		internal UIPanel m_activeTemplate;
		internal int m_rows;
		/// <summary>
		/// Records what caused a selection change (mouse, key or return). It is set around each
		/// Select call and passed in the selection event arguments.
		/// </summary>
		internal ChangeAction m_selectionAction;
		internal int m_itemLineThickness;
		internal System.Drawing.SolidBrush m_rowLineBrush;
		/// <summary>
		/// Re-entrancy guard for DoLayoutUpdate.
		/// </summary>
		private bool bLockDocRecalc;
		internal int m_oldFontHeight;

		// View structures
		private ListViewInfo m_viewX = ListViewInfo.Empty;
		/// <summary>
		/// Visible range filled by CalculateDraw during paint and read by TopVisibleRow,
		/// BottomVisibleRow, hit testing and MeasureCellSize.
		/// </summary>
		internal ListViewInfo m_viewY = ListViewInfo.Empty;
		/// <summary>
		/// Scroll animation time used by EnsureVisible when it is called with a negative timeout.
		/// </summary>
		private int m_animationDelay = 300;

		/// <summary>
		/// Default minimum cell size. ShouldSerializeCellMinimumSize compares against its
		/// DPI-scaled value.
		/// </summary>
		internal static System.Drawing.Size DefaultMinCellSize = new System.Drawing.Size(40, 1);

		#endregion

		#region Data binding

		/// <summary>
		/// Gets and sets data template for the item
		/// </summary>
		/// <param name="itemIndex">Item index</param>
		protected internal UIControl SelectTemplate(int itemIndex)
		{
			// With no binding manager, item stays null and the index is passed on unchanged. With
			// a manager, an out-of-range index becomes -1, which selects the plain DataTemplate.
			object item = null;
			// Defaults to true so the flag is left alone at the end when there is no hosting
			// control.
			bool saveSuspendedRedraw = true;

			// suspend invalidation, because of associating of different template controls with data context
			if (m_control != null)
			{
				// Rebinding a template to another item would otherwise invalidate the host once
				// per drawn cell. The earlier state is saved so nested calls do not clear it too
				// early.
				saveSuspendedRedraw = m_control.HasFlags(ControlInternalFlags.NoInvalidation);
				m_control.SetFlags(ControlInternalFlags.NoInvalidation, true);
			}

			if (BindingManager != null)
			{
				if (itemIndex >= 0 && itemIndex < DataObjectCount)
					item = BindingManager.List[itemIndex];
				else
					itemIndex = -1;
			}

			UIControl template = SelectTemplate(item, itemIndex);
			// A template that is not yet registered (for example, one returned by a
			// DataTemplateSelector) gets its own BindingContext. Its currency manager over
			// m_dataCollection is then independent of the list's, and moving it per item does not
			// move the list's selection.
			if ((template != null)
				&& (!object.ReferenceEquals(template, m_activeTemplate))
				&& !template.IsTemplate)
			{
				// create new binding context from the same binding manager
				template.BindingContext = new BindingContext();
				template.RegisterAsTemplate(this);
				// Forces SelectTemplateData to refresh the new template even if its position
				// already equals the item index.
				bRefreshDataFlag = true;
			}

			SelectTemplateData(template, itemIndex);
			// Dynamic row heights are reported only outside a layout pass, so measuring during
			// layout does not feed back into the row list it is building.
			if ((m_dynamicRowsList != null) && (!HasFlags(ElementInternalFlags.IsUpdatingLayout)))
				m_dynamicRowsList.OnTemplateSelected(itemIndex, template);

			if (!saveSuspendedRedraw)
			{
				m_control.SetFlags(ControlInternalFlags.NoInvalidation, false);
			}

			return template;
		}

		/// <summary>
		/// Gets data template for the item
		/// </summary>
		/// <param name="item">Item</param>
		/// <param name="itemIndex">Item index</param>
		/// <returns>Selected template or null</returns>
		protected virtual UIControl SelectTemplate(object item, int itemIndex)
		{
			UIControl result = null;
			// A custom selector is asked first; returning null falls back to the selected,
			// alternate or default template.
			if (DataTemplateSelector != null)
			{
				result = DataTemplateSelector.SelectTemplate(this, item, itemIndex);
			}
			if (result == null)
			{
				result = SelectDefaultTemplate(item, itemIndex);
			}
			return result;
		}

		/// <summary>
		/// The selected template takes precedence when there is one. The alternate template applies
		/// to odd indices only when one is set. Negative indices always get DataTemplate.
		/// </summary>
		internal UIControl SelectDefaultTemplate(object item, int itemIndex)
		{
			// Index 0 can also get SelectedDataTemplate, which SupportDynamicRows and
			// MeasureCellSize rely on when they change m_selectedIndex before calling
			// SelectTemplate(0).
			if (itemIndex >= 0 && itemIndex == SelectedIndex && SelectedDataTemplate != null)
				return SelectedDataTemplate;

			// In C#, -1 % 2 is -1, so a -1 index never takes the alternate branch.
			if (m_templates[1] != null && (itemIndex % 2) == 1)
				return AlternateDataTemplate;

			return DataTemplate;
		}

		/// <summary>
		/// Assign data context to the generated template
		/// </summary>
		/// <param name="template">Template control</param>
		/// <param name="itemIndex">Item index</param>
		protected virtual void SelectTemplateData(UIControl template, int itemIndex)
		{
			// One template control is shared by many rows, so this runs before each cell is drawn.
			// It moves the template's currency manager to the item so its bindings show that row's
			// values.
			if (template != null)
			{
				// to avoid de-synchronizing of template's currency managers, we need to suspend template redrawing
				bool saveSuspendRedraw = this.SuspendedRedraw;
				// Redraw is suspended while the position changes, because each bound child would
				// otherwise repaint with partially updated values.
				this.SuspendedRedraw = true;

				System.Windows.Forms.BindingManagerBase bm = null;
				bool bRefreshControl = false;

				if (itemIndex >= 0 && m_dataCollection != null)
				{
					bm = template.BindingContext[m_dataCollection];
					if ((bm != null) && (bm is CurrencyManager))
					{
						// Assigning Position its current value does not push new values to the
						// bindings. When a refresh is pending and the position already matches, an
						// explicit Refresh is done below instead.
						if (bRefreshDataFlag && (bm.Position == itemIndex))
							bRefreshControl = true;

						bm.Position = itemIndex;
					}
				}
				// The data context is set on every call, including for a -1 index, so the template
				// stays attached to the current collection.
				template.DataContext = m_dataCollection;
				if (bRefreshControl)
				{
					((CurrencyManager)bm).Refresh();
				}

				this.SuspendedRedraw = saveSuspendRedraw;
			}
		}

		private void SetTemplate(int id, UIControl value)
		{
			// Assigning the same template again does nothing; any other assignment forces the cell
			// size to be remeasured and a new layout.
			if (!object.ReferenceEquals(m_templates[id], value))
			{
				SetAutoSizeInvalid();
				if (m_templates[id] != null)
				{
					// The old template is detached and loses its template flag, so it can be used
					// elsewhere as a normal control.
					m_templates[id].SetContainer(null, null);
					m_templates[id].SetFlags(ElementInternalFlags.Template, false);
				}
				// Cached row heights came from the old template and are cleared.
				if (m_dynamicRowsList != null)
					m_dynamicRowsList.ResetAllRows();

				m_templates[id] = value;

				if (value != null)
				{
					value.BindingContext = new BindingContext();
					// parent must be assigned after binding context assignment
					value.RegisterAsTemplate(this);
				}

				UpdateLayout();
			}
		}

		/// <summary>
		/// Invalidates item control
		/// </summary>
		/// <param name="iIndex">Item index</param>
		public virtual void Invalidate(int iIndex)
		{
			// With fixed-size cells only that item's rectangle is repainted. With dynamic rows a
			// height change can shift all following rows, so the whole content is invalidated.
			if (m_dynamicRowsList == null)
			{
				System.Drawing.Rectangle r = GetCellBounds(iIndex);
				InvalidateContent(r);
			}
			else
				InvalidateContent();
		}

		/// <summary>
		/// Gets or sets whether current item is ensured visible after calling Select
		/// </summary>
		public bool AutoEnsureVisible
		{
			get { return m_autoEnsureVisible; }
			set
			{
				m_autoEnsureVisible = value;
			}
		}

		/// <summary>
		/// This function ensures item is visible if Control is large enough
		/// </summary>
		/// <param name="iIndex">Item index</param>
		/// <param name="animationTimeout">If animation timeout is specified, the view is scrolled using ScrollTo instead of direct scrolling</param>
		public virtual bool EnsureVisible(int iIndex, int animationTimeout)
		{
			// Returns true only when the scroll position changed. With a negative timeout,
			// AnimationDelay is used, and 0 scrolls at once.
			System.Drawing.Size size = ContentSize;
			System.Drawing.Size cellSize = FullCellArea;
			System.Drawing.Point position = ScrollPosition;

			if (animationTimeout < 0)
				animationTimeout = m_animationDelay;

			int iRow, iCol;
			// Horizontal orientation fills the grid column by column. For example, with 4 rows,
			// index 9 is column 2, row 1; in vertical mode with 1 column, index 9 is row 9.
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				iCol = iIndex / m_rows;
				iRow = iIndex % m_rows;
			}
			else
			{
				iRow = iIndex / m_columns;
				iCol = iIndex % m_columns;
			}

			// calculate X visibility
			if (m_columns > 1)
				position.X = CalculateVisibility(position.X, position.X - ViewOrigin.X, iCol, m_columns, cellSize.Width, size.Width);

			// calculate Y visibility
			if (m_dynamicRowsList == null)
				position.Y = CalculateVisibility(position.Y, position.Y - ViewOrigin.Y, iRow, m_rows, cellSize.Height, size.Height);
			else
			{
				// Row heights are rebuilt if the item count no longer matches the cached list, so
				// that GetRowInfo does not look up a stale row.
				if (DataObjectCount != m_dynamicRowsList.Count)
					m_dynamicRowsList.ResetAllRows();

				if (!m_dynamicRowsList.IsVisible(iIndex, position.Y, size.Height))
				{
					ListRowInfo row = m_dynamicRowsList.GetRowInfo(iIndex);
					// When scrolling is needed with dynamic rows, the target row's top is aligned
					// with the top of the view.
					position.Y = row.Position;
				}
			}

			if (position != ScrollPosition)
			{
				// The animated path refreshes first, so the animation starts from an up-to-date
				// frame.
				if (animationTimeout > 0)
				{
					Refresh();
					SetScrollPosition(position, animationTimeout);
				}
				else
				{
					ScrollPosition = position;
					Invalidate();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a scroll offset that brings the cell at index fully into view, or pos if it is
		/// already visible or out of range. For example, with cell 20, content 100 and y 40, the
		/// visible cells are 2 to 6. Index 1 returns 20. Index 8 returns (8 - 4) * 20 = 80, placing
		/// it as the last fully visible cell.
		/// </summary>
		private int CalculateVisibility(int pos, int y, int index, int count, int cellSize, int contentSize)
		{
			if (index >= 0 && index < count)
			{
				int firstVisible = y / cellSize;
				// Includes a partly visible last cell. The extra test below catches a cell whose
				// bottom edge is cut off.
				int lastVisible = (y + contentSize - 1) / cellSize;

				if (index < firstVisible)
					return index * cellSize;
				else if (index > lastVisible || ((index + 1) * cellSize - y - 1) > contentSize)
				{
					// Number of whole cells that fit, at least 1, so a view smaller than one cell
					// still aligns the item at the top.
					int h = Math.Max(1, contentSize / cellSize);
					index = index - (h - 1);
					if (index < 0)
						index = 0;

					return index * cellSize;
				}
			}

			return pos;
		}

		private void ResetDynamicRow(int iIndex)
		{
			if (m_dynamicRowsList != null)
				m_dynamicRowsList.Reset(m_cellSize.Width, iIndex);
		}

		/// <summary>
		/// Reports whether the template for iIndex needs its height measured per item, and gives
		/// the height that applies for that item. A fixed-height template returns false with its
		/// layout height.
		/// </summary>
		internal bool IsDynamicRowTest(int iIndex, ref int height)
		{
			UIControl ctrl = SelectTemplate(iIndex);

			if (ctrl.VerticalAlignment != VAlignment.Stretch)
			{
				height = ctrl.Layout.Height;
				return false;
			}
			// A vertically stretched panel is measured against the cell width, or its own width
			// when it does not stretch horizontally, and with unlimited height. A non-positive
			// result falls back to the current cell height.
			if (ctrl is UIPanel)
			{
				int width;
				if (ctrl.HorizontalAlignment != HAlignment.Stretch)
					width = ctrl.Size.Width;
				else
					width = m_cellSize.Width;

				System.Drawing.Size maxSize = new System.Drawing.Size(width, MAX_CONTENT_SIZE);
				height = ctrl.MeasureBoundingSize(maxSize).Height;
				if (height <= 0)
					height = m_cellSize.Height; // maximum MAX_CONTENT_SIZE

				return true;
			}
			else
			{
				// control or label
				UIText focused = ctrl.FocusedText;
				// A non-panel control is as tall as its font. Only a word-wrapping label can need
				// more than one line, so only that counts as dynamic.
				if (focused != null && focused.Font != null)
					height = focused.FontHeight(this.ElementContainer);
				else
					height = ctrl.FontHeight;

				return (ctrl is UILabel) && (((UILabel)ctrl).WordWrap);
			}
		}

		/// <summary>
		/// Chooses variable row heights only for vertical scrolling. It measures item 0 first as
		/// unselected and then as selected; if either test needs measuring, or the two heights
		/// differ, rows are dynamic.
		/// </summary>
		internal virtual bool SupportDynamicRows()
		{
			if (m_bHasCustomRowHeights)
				return true;

			if ((TouchScrollDirection & ScrollDirection.Vertical) == ScrollDirection.Vertical)
			{
				int iSelected = m_selectedIndex;
				int rowHeight = 0;
				bool bDynamic = false;

				// m_selectedIndex is changed briefly so SelectTemplate(0) returns the unselected
				// and then the selected template. It is restored before returning.
				m_selectedIndex = -1;
				bDynamic = IsDynamicRowTest(0, ref rowHeight);

				if (!bDynamic)
				{
					int rowHeight2 = rowHeight;
					m_selectedIndex = 0;
					bDynamic = IsDynamicRowTest(0, ref rowHeight2);
					m_selectedIndex = iSelected;

					if (rowHeight != rowHeight2)
						// Heights differs
						bDynamic = true;
				}
				m_selectedIndex = iSelected;
				return bDynamic;
			}
			return false;
		}

		protected override object GetDataContext() { return DataSource; }

		[XmlAttribute]
		public string DataSourceMember
		{
			get
			{
				return m_dataSourceMember;
			}
			// An empty name is stored as null. The view ranges are cleared because the source they
			// described may change.
			set
			{
				if (m_dataSourceMember != value)
				{
					if (string.IsNullOrEmpty(value))
						value = null;

					m_viewX = ListViewInfo.Empty;
					m_viewY = ListViewInfo.Empty;
					m_dataSourceMember = value;
					// Passing false only reloads when no explicit DataSource is set, since an
					// explicit source takes precedence over the member.
					NotifyDataSourceChanged(false);
				}
			}
		}

		protected virtual bool ShouldSerializeDataSourceMember()
		{
			return !string.IsNullOrEmpty(m_dataSourceMember);
		}

		public void ResetDataSourceMember()
		{
			DataSourceMember = null;
		}

		[XmlAttribute]
		public virtual object DataSource
		{
			// An explicit source wins. Otherwise DataSourceMember either names the whole
			// DataContext or a property read from the current item of the DataContext's binding
			// manager. Without a BindingContext or DataContext, the result is null.
			get
			{
				if (m_dataSource != null)
					return m_dataSource;

				if (!string.IsNullOrEmpty(m_dataSourceMember))
				{
					if (m_dataSourceMember.Equals(UIElement.DataContextSource))
						return DataContext;

					BindingContext bc = BindingContext;
					if (bc != null)
					{
						object dc = DataContext;
						if (dc != null)
						{
							BindingManagerBase bm = bc[dc];
							if (bm != null)
								return BindingHelper.GetPropertyValue(bm, m_dataSourceMember, bm.Current);
						}
					}
				}
				return null;
			}
			set
			{
				SetDataSource(value, false);
			}
		}

		protected virtual bool ShouldSerializeDataSource()
		{
			return m_dataSource != null;
		}

		public virtual void ResetDataSource()
		{
			DataSource = null;
		}

		/// <summary>
		/// Assigning a different source always reloads. The same source reloads only when forced;
		/// otherwise it just marks the templates for a data refresh.
		/// </summary>
		private void SetDataSource(object value, bool force)
		{
			if (m_dataSource != value)
			{
				m_viewX = ListViewInfo.Empty;
				m_viewY = ListViewInfo.Empty;
				force = true;
			}
			if (force)
			{
				m_dataSource = value;
				NotifyDataSourceChanged(true);
			}
			else
				bRefreshDataFlag = true;
		}

		private void NotifyDataSourceChanged(bool force)
		{
			// Runs when forced or when no explicit source is set, because a source derived from
			// the DataContext can change without any assignment here.
			if (force || m_dataSource == null)
			{
				SetAutoSizeInvalid();
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				// Without a BindingContext no currency manager can be created yet. Only the auto
				// cell size is marked stale, and OnBindingContextChanged will rebind later.
				if (this.BindingContext != null)
				{
					this.OnDataSourceChanged(EventArgs.Empty);
					if (DoInvalidate) Invalidate();
				}
				else
					ResetAutoCellSize(true);
			}
		}

		/// <summary>
		/// Notify all dependent ListView about binding data source changing
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			// Templates are detached from the old data and dynamic row heights are dropped before
			// the new source is resolved.
			m_templates.SetDataContext(null);
			m_dynamicRowsList = null;
			object dataSource = DataSource;

			if (m_bindingManager != null)
				HookBindingManager(m_bindingManager, false);

			m_bindingManager = null;
			m_dataCollection = null;

			if (dataSource != null)
			{
				if (dataSource is System.Collections.IList || dataSource is System.ComponentModel.IListSource || dataSource is System.Collections.IEnumerable)
				{
					// Fails with ArgumentException both for a source that is not list-like and for
					// one whose BindingContext entry is not a CurrencyManager.
					m_bindingManager = this.BindingContext[dataSource] as System.Windows.Forms.CurrencyManager;
					if (m_bindingManager != null)
						HookBindingManager(m_bindingManager, true);
				}
				if (m_bindingManager == null)
					throw new ArgumentException("Not an IList, IListSource or IEnumerable");

				// Only an IList or IListSource yields a TemplateDataCollection. A plain
				// IEnumerable is counted through the manager but gets no collection, and templates
				// then get a null data context.
				System.Collections.IList list = dataSource is System.ComponentModel.IListSource ? ((System.ComponentModel.IListSource)dataSource).GetList() : dataSource as System.Collections.IList;
				if (list != null)
					m_dataCollection = new TemplateDataCollection(list);
			}

			// suspend layout updates - anyway view is updated by autocalculation
			UIElementControl ctrl = IsLayoutSuspended ? null : this.ElementContainer;
			// Raising the container's suspend counter keeps the steps below from relaying out one
			// by one. A single UpdateLayout runs when the counter returns to zero.
			if (ctrl != null) ctrl.m_bSuspendLayout++;

			// datasource is changed - reset autocellsize
			if (HasFlags(ScrollViewFlags.AutoResizeCell))
				ResetAutoCellSize(false);
			else
				this.SetFlags(ElementInternalFlags.LayoutUpdated, true);

			// binding contexts are changed - reset position
			// and only if the change of the source has its cause is not in InitializeBinding - otherwise the current index would be changed
			if (!m_bNotResetPosition)
				ResetScrollPosition();

			if (ctrl != null)
			{
				ctrl.m_bSuspendLayout--;
				if (ctrl.m_bSuspendLayout == 0)
					this.UpdateLayout();
			}
		}

		private void HookBindingManager(System.Windows.Forms.CurrencyManager cm, bool bHook)
		{
			// Removing with new delegate instances works because delegates compare equal by target
			// and method.
			if (bHook)
			{
				cm.PositionChanged += new EventHandler(OnBindingManagerPositionChanged);
				cm.ListChanged += new System.ComponentModel.ListChangedEventHandler(OnBindingManagerListChanged);
			}
			else
			{
				cm.PositionChanged -= new EventHandler(OnBindingManagerPositionChanged);
				cm.ListChanged -= new System.ComponentModel.ListChangedEventHandler(OnBindingManagerListChanged);
			}
		}

		private void OnBindingManagerListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// List changes may come from another thread; they are marshalled to the UI thread
			// before touching layout.
			if (InvokeRequired)
			{
				Invoke(new EventHandler<ListChangedEventArgs>(OnBindingManagerListChanged), sender, e);
				return;
			}
			this.OnListChanged(e);
		}

		internal virtual void OnListChanged(System.ComponentModel.ListChangedEventArgs e)
		{
			if (m_dynamicRowsList != null)
				m_dynamicRowsList.OnDataChanged(e);

			switch (e.ListChangedType)
			{
				// Structural changes alter the item count, so the cell size is remeasured and the
				// layout is rebuilt immediately.
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
					ResetAutoCellSize(true);
					break;

				case ListChangedType.Reset:
					ResetAutoCellSize(true);
					break;

				// Only the changed item's cached row height and its cell are refreshed.
				case ListChangedType.ItemChanged:
					ResetDynamicRow(e.NewIndex);
					Invalidate(e.NewIndex);
					break;
			}
		}

		private void OnBindingManagerPositionChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(OnBindingManagerPositionChanged), sender, e);
				return;
			}
			// Follows an external position change only when something is already selected.
			// ChangeSelection writes the position back, and this handler then sees equal values
			// and does not recurse.
			if (m_selectedIndex >= 0 && this.BindingManager != null && m_selectedIndex != this.BindingManager.Position)
				Select(this.BindingManager.Position, m_autoEnsureVisible, 0);
		}

		/// <summary>
		/// If an IList is assigned to DataSource, then BindingManager won't be null.
		/// </summary>
		protected System.Windows.Forms.CurrencyManager BindingManager { get { return m_bindingManager; } }

		internal virtual int DataObjectCount
		{
			// Zero until a DataSource resolves to a currency manager.
			get { return m_bindingManager != null ? m_bindingManager.Count : 0; }
		}

		private void HookDataContextBindingManager(System.Windows.Forms.BindingManagerBase bmb, bool bHook)
		{
			if (bmb == null) return;

			if (bHook)
				bmb.CurrentItemChanged += new EventHandler(OnDataContextCurrentItemChanged);
			else
				bmb.CurrentItemChanged -= new EventHandler(OnDataContextCurrentItemChanged);
		}

		private void OnDataContextCurrentItemChanged(object sender, EventArgs e)
		{
			// The flag stops OnDataSourceChanged from resetting the scroll position and selection
			// when only the current item of the DataContext moved.
			m_bNotResetPosition = true;
			NotifyDataSourceChanged(false);
			m_bNotResetPosition = false;
		}

		protected override void OnDataContextChanged(EventArgs e)
		{
			// The old DataContext manager is always unhooked first, so switching contexts never
			// leaves two managers hooked.
			HookDataContextBindingManager(m_dataContextBindingManager, false);
			m_dataContextBindingManager = null;

			object dc = this.DataContext;
			if (dc != null && this.BindingContext != null)
			{
				m_dataContextBindingManager = this.BindingContext[dc];
				if (m_dataContextBindingManager != null)
					HookDataContextBindingManager(m_dataContextBindingManager, true);
			}
			base.OnDataContextChanged(e);
			NotifyDataSourceChanged(false);
		}

		protected internal override void OnBindingContextChanged(EventArgs e)
		{
			// Currency managers belong to a BindingContext, so an explicit source is rebound with
			// force when the context changes.
			if (m_dataSource != null)
				SetDataSource(m_dataSource, true);

			base.OnBindingContextChanged(e);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTemplateSelector DataTemplateSelector
		{
			get { return m_dataTemplateSelector; }
			set
			{
				if (m_dataTemplateSelector != value)
				{
					m_dataTemplateSelector = value;
					// Cached heights were measured with templates from the old selector.
					if (m_dynamicRowsList != null)
						m_dynamicRowsList.ResetAllRows();
					this.Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeDataTemplateSelector()
		{
			return DataTemplateSelector != null;
		}

		public virtual void ResetDataTemplateSelector()
		{
			DataTemplateSelector = null;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual UIControl DataTemplate
		{
			get { return m_templates[0]; }
			set { SetTemplate(0, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual UIControl AlternateDataTemplate
		{
			get { return m_templates[1]; }
			set { SetTemplate(1, value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual UIControl SelectedDataTemplate
		{
			get { return m_templates[2]; }
			set { SetTemplate(2, value); }
		}

		[XmlAttribute]
		public Thickness CellPadding
		{
			get { return m_cellPadding; }
			set
			{
				// Only top and bottom padding are clamped to zero.
				if (value.Top < 0) value.Top = 0;
				if (value.Bottom < 0) value.Bottom = 0;
				if (m_cellPadding != value)
				{
					m_cellPadding = value;
					Invalidate();
				}
			}
		}

		private bool ShouldSerializeCellPadding()
		{
			return !m_cellPadding.IsEmpty;
		}

		protected internal override Size DefaultSize
		{
			get { return new System.Drawing.Size(80, 100); }
		}

		internal System.Drawing.Size FullCellArea
		{
			// Cell size plus the padding's Horizontal and Vertical totals; rows and columns are
			// laid out with this step.
			get { return new System.Drawing.Size(m_cellSize.Width + m_cellPadding.Horizontal, m_cellSize.Height + m_cellPadding.Vertical); }
		}

		[DefaultValue(SelectionMode.Simple)]
		[XmlAttribute]
		public SelectionMode SelectionMode
		{
			get
			{
				return m_selectionMode;
			}

			set
			{
				if (m_selectionMode != value)
				{
					m_selectionMode = value;
					// Switching to None clears the selection directly, without raising selection
					// events.
					if (m_selectionMode == SelectionMode.None && m_selectedIndex >= 0)
					{
						m_selectedIndex = -1;
						Invalidate();
					}
				}
			}
		}

		[DefaultValue(Orientation.Vertical)]
		[XmlAttribute]
		public Orientation Orientation
		{
			get
			{
				// The direction can also be BothSingle, set by UpdateDocumentSize, and that reads
				// as Vertical.
				if (this.TouchScrollDirection == ScrollDirection.Horizontal)
					return Orientation.Horizontal;
				else
					return Orientation.Vertical;
			}
			set
			{
				if (Orientation != value)
				{
					TouchScrollDirection = (value == Orientation.Horizontal) ? ScrollDirection.Horizontal : ScrollDirection.Vertical;
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size CellSize
		{
			get
			{
				return m_cellSize;
			}
			set
			{
				// Values are raised to the minimum first. The positive check therefore applies to
				// the clamped size and only fails if the minimum itself is not positive.
				if (value.Width < m_cellMinimumSize.Width) value.Width = m_cellMinimumSize.Width;
				if (value.Height < m_cellMinimumSize.Height) value.Height = m_cellMinimumSize.Height;
				if (m_cellSize != value)
				{
					if ((value.Width <= 0) || (value.Height <= 0))
						throw new ArgumentException("Value must be a positive number.");

					m_cellSize = value;
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					// An explicit cell size turns off automatic cell sizing.
					SetFlags(ScrollViewFlags.AutoResizeCell, false);
				}
			}
		}

		[XmlAttribute]
		public System.Drawing.Size CellMinimumSize
		{
			get { return m_cellMinimumSize; }
			set
			{
				if (m_cellMinimumSize != value)
				{
					System.Drawing.Size oldSize = m_cellSize;
					m_cellMinimumSize = value;

					// The cached auto size, not the current cell size, is compared with the new
					// minimum, and only dimensions below it are raised.
					if (m_AutoCellSize.Width < m_cellMinimumSize.Width)
					{
						m_cellSize.Width = m_cellMinimumSize.Width;
						SetFlags(ElementInternalFlags.LayoutUpdated, true);
					}
					if (m_AutoCellSize.Height < m_cellMinimumSize.Height)
					{
						m_cellSize.Height = m_cellMinimumSize.Height;
						SetFlags(ElementInternalFlags.LayoutUpdated, true);
					}

					if (oldSize != m_cellSize)
					{
						// Clearing RearrangePanel on the parent forces it to re-run auto sizing
						// with the new cell size.
						if (this.Parent != null && HasFlags(ScrollViewFlags.AutoResizeCell) && HasFlags(ElementInternalFlags.LayoutUpdated))
							// force autoresize and autoscale of all controls after getting the new size
							this.Parent.SetFlags(ElementInternalFlags.RearrangePanel, false);

						this.Invalidate();
					}
				}
			}
		}

		protected virtual bool ShouldSerializeCellMinimumSize()
		{
			// The default is DPI-scaled, so a value that only differs by screen scaling is not
			// serialized.
			return m_cellMinimumSize != Constants.DPIScaleSize(DefaultMinCellSize);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TopVisibleRow
		{
			// Both values come from the last paint or dynamic row calculation, not from the
			// current scroll position.
			get { return m_viewY.StartIndex; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BottomVisibleRow
		{
			get { return m_viewY.EndIndex; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AnimationDelay
		{
			get { return m_animationDelay; }
			set { m_animationDelay = value; }
		}

		#endregion

		#region Position <-> Index

		/// <summary>
		/// Provides the calculation of the cell bounds for the specified item.
		/// </summary>
		/// <param name="iIndex">Item index.</param>
		/// <returns>Bounds of the item.</returns>
		public virtual System.Drawing.Rectangle GetCellBounds(int iIndex)
		{
			// Returns Rectangle.Empty for an index out of range or before any document size
			// exists. For example, padding left 2, top 1, cell 100x20 and full area 104x22 in
			// vertical mode give index 3 bounds of (2, 67, 100, 20).
			if (iIndex >= 0 && iIndex < DataObjectCount)
			{
				System.Drawing.Size cellArea;
				int r, c;
				if (!DocumentSize.IsEmpty)
				{
					// In dynamic mode the row list supplies the bounds and may update m_viewY
					// while doing so.
					if (m_dynamicRowsList != null)
						return m_dynamicRowsList.GetCellBounds(iIndex, ref m_viewY);

					cellArea = FullCellArea;

					/* DataIndex to Row/Col:
					horizontal = vertical scroll - row is calculated from index / cols
					vertical = horizontal scroll - col is calculated from index / rows
					single = row from index / cols
					*/
					if (TouchScrollDirection == ScrollDirection.Horizontal)
					{
						c = iIndex / m_rows;
						r = iIndex % m_rows;
					}
					else
					{
						r = iIndex / m_columns;
						c = iIndex % m_columns;
					}

					return new System.Drawing.Rectangle(
						m_cellPadding.Left + (c * cellArea.Width), m_cellPadding.Top + (r * cellArea.Height),
						m_cellSize.Width, m_cellSize.Height);
				}
			}

			return System.Drawing.Rectangle.Empty;
		}

		public bool IsVisible(int iIndex, ref System.Drawing.Rectangle cell)
		{
			if (iIndex >= 0 && iIndex < DataObjectCount)
			{
				cell = GetCellBounds(iIndex);
				// The cell is tested against this element's Bounds; cell is set only for an
				// in-range index.
				return cell.IntersectsWith(this.Bounds);
			}

			return false;
		}

		internal System.Drawing.Point IndexToScrollPos(int iIndex)
		{
			// Clamps to [0, DataObjectCount], so the count itself maps to the position just past
			// the last item.
			if (iIndex < 0) iIndex = 0;
			if (iIndex > DataObjectCount) iIndex = DataObjectCount;

			int r, c;
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				c = iIndex / m_rows;
				r = iIndex % m_rows;
			}
			else
			{
				r = iIndex / m_columns;
				c = iIndex % m_columns;
			}

			System.Drawing.Size cs = FullCellArea;
			return new System.Drawing.Point(c * cs.Width, r * cs.Height);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableAutoResizeCell
		{
			get { return HasFlags(ScrollViewFlags.AutoResizeCell); }
			set
			{
				// ResetAutoCellSize runs only when SetFlags reports that the flag changed.
				if (SetFlags(ScrollViewFlags.AutoResizeCell, value))
					ResetAutoCellSize(true);
			}
		}
		public void ResetAutoCellSize(bool bRecalculateDocument)
		{
			if (HasFlags(ScrollViewFlags.AutoResizeCell))
			{
				// Zeroing the height is enough: GetOptimalCellSize remeasures when either
				// dimension is 0.
				m_AutoCellSize.Height = 0;

				if (bRecalculateDocument)
					this.UpdateLayout();
				else
					// will be forced to recalculate
					this.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		/// <summary>
		/// Reset scroll position to top and select none
		/// </summary>
		public override void ResetScrollPosition()
		{
			// Clearing the selection goes through Select, so selection events fire before the
			// scroll resets.
			if (SelectedIndex != -1)
				SelectedIndex = -1;
			base.ResetScrollPosition();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			// Setting the index never scrolls; use Select with ensureVisible for that.
			set { Select(value, false, -1); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedItem
		{
			get
			{
				int index = SelectedIndex;
				if (index < 0)
					return null;
				if (BindingManager == null || index >= BindingManager.Count)
					return null;

				return BindingManager.List[index];
			}
			set
			{
				// A null value or no binding manager clears the selection. An item already
				// selected, or one not found by Equals in the list, leaves the selection
				// unchanged.
				if (BindingManager != null && value != null)
				{
					object oldvalue = SelectedItem;
					if (oldvalue == null || !value.Equals(oldvalue))
					{
						for (int iIndex = 0; iIndex < DataObjectCount; iIndex++)
						{
							object current = BindingManager.List[iIndex];
							if (current != null && value.Equals(current))
							{
								SelectedIndex = iIndex;
								return;
							}
						}
					}
				}
				else
					SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Select the cell with the specified index - if possible - and ensure it's visible.
		/// </summary>
		/// <param name="iIndex">Item index</param>
		/// <param name="ensureVisible">Ensure item visible</param>
		public void Select(int iIndex, bool ensureVisible)
		{
			Select(iIndex, ensureVisible, -1);
		}

		/// <summary>
		/// Changes m_selectedIndex and returns whether it changed. An empty list forces -1, and an
		/// index past the end becomes the last item. A cancelled SelectedIndexChanging event keeps
		/// the old index.
		/// </summary>
		internal bool ChangeSelection(int iIndex)
		{
			int oldIndex = SelectedIndex;
			if (0 == DataObjectCount)
				iIndex = -1;
			else if (DataObjectCount <= iIndex)
				iIndex = DataObjectCount - 1;

			if (iIndex != oldIndex)
			{
				SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(
					iIndex, oldIndex, m_selectionAction);
				OnSelectedIndexChanging(e);
				if (e.Cancel)
					return false;

				m_selectedIndex = iIndex;
				// Moving the manager's position keeps bound controls on the selected item.
				// OnBindingManagerPositionChanged then finds the positions equal and does nothing.
				if ((m_selectedIndex >= 0) && (BindingManager != null))
					BindingManager.Position = m_selectedIndex;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Select the cell with the specified index - if possible - and ensure it's visible.
		/// </summary>
		/// <param name="iIndex">Item index</param>
		/// <param name="ensureVisible">Ensure item visible</param>
		/// <param name="animationDelay">Animation timeout</param>
		public virtual bool Select(int iIndex, bool ensureVisible, int animationDelay)
		{
			// Events are raised even when redrawing is skipped, for example while layout is
			// suspended or the list is used as a template.
			int oldSelectedIndex = SelectedIndex;
			if (ChangeSelection(iIndex))
			{
				UIElementControl ctrl = ElementContainer;

				if (!IsLayoutSuspended && ctrl != null && ctrl.Visible && !IsTemplate && CanInvalidate)
				{
					bool bUpdate = false;

					if (oldSelectedIndex >= 0)
					{
						// The previous index is restored briefly while its cell is invalidated, so
						// an override of Invalidate(int) still sees it as selected.
						int saveIndex = m_selectedIndex;
						m_selectedIndex = oldSelectedIndex;
						Invalidate(m_selectedIndex);
						m_selectedIndex = saveIndex;
						// Selected and unselected templates can differ in height, so both rows'
						// cached heights are dropped.
						ResetDynamicRow(oldSelectedIndex);
						bUpdate = true;
					}

					if (m_selectedIndex >= 0)
					{
						bUpdate = true;
						ResetDynamicRow(m_selectedIndex);

						// If EnsureVisible scrolled, it already repainted or started an animation,
						// so no forced Update is needed.
						if (ensureVisible && EnsureVisible(m_selectedIndex, animationDelay))
							bUpdate = false;
						else
							Invalidate(m_selectedIndex);

					}
					// Recomputes dynamic heights now, because the selection change may have
					// changed the document height.
					RecalculateRowSizeChange();

					if (bUpdate)
						ctrl.Update();

				}

				OnSelectedItemChanged(EventArgs.Empty);

				OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(
					m_selectedIndex, oldSelectedIndex, m_selectionAction));

				return true;
			}

			return false;
		}

		public event SelectedIndexChangingEventHandler SelectedIndexChanging;

		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			// SelectionNtfLocked mutes the index events; SelectedItemChanged below is not affected
			// by it.
			if (SelectedIndexChanging != null && !HasFlags(ScrollViewFlags.SelectionNtfLocked))
				SelectedIndexChanging(this, e);
		}

		public event SelectedIndexChangedEventHandler SelectedIndexChanged;

		protected virtual void OnSelectedIndexChanged(SelectedIndexChangedEventArgs e)
		{
			if (SelectedIndexChanged != null && !HasFlags(ScrollViewFlags.SelectionNtfLocked))
				SelectedIndexChanged(this, e);
		}

		public event EventHandler SelectedItemChanged;

		protected virtual void OnSelectedItemChanged(EventArgs args)
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, args);
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Re-runs the dynamic row calculation over the content area after a selection change. If
		/// the total document height changed, the cached cell size is dropped and a layout update
		/// is queued.
		/// </summary>
		private void RecalculateRowSizeChange()
		{
			if (m_dynamicRowsList != null)
			{
				int iCount;
				if ((iCount = DataObjectCount) > 0)
				{
					if (CellSize.Width <= 0 || CellSize.Height <= 0)
						return;

					System.Drawing.Rectangle r = ContentRectangle;
					ListViewDrawInfo drawY = new ListViewDrawInfo(r.Top, r.Bottom);

					int iHeightY = DocumentSize.Height;
					if (iCount != m_dynamicRowsList.Count)
						m_dynamicRowsList.ResetAllRows();

					using (UIGraphics ge = UIGraphics.FromElement(this))
						m_dynamicRowsList.CalculateDraw(ge.Graphics, ref m_viewY, ref drawY, ScrollPosition.Y, ViewOrigin.Y, m_rows, r.Top, r.Bottom);

					if (iHeightY != DocumentSize.Height)
					{
						m_AutoCellSize.Height = 0;
						this.SetFlags(ElementInternalFlags.LayoutUpdated, true);
						this.Invalidate();
					}
				}
			}
		}

		internal override void CorrectDocumentHeight(int docHeight)
		{
			// Applies only when scroll bars sit outside the content. If the new height crosses the
			// content height, the vertical scroller appears or disappears, which changes the width
			// available to cells.
			if ((ScrollBarsMode == ScrollBarsMode.OutOfContent) && docHeight != DocumentSize.Height)
			{
				// force update layout if content space is significantly changed
				int contentHeight = ContentSize.Height;
				if ((docHeight > contentHeight && DocumentSize.Height <= contentHeight) || (docHeight <= contentHeight && DocumentSize.Height > contentHeight))
				{
					m_AutoCellSize.Height = 0;
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					Invalidate();
				}
			}
			base.CorrectDocumentHeight(docHeight);
		}

		internal override void DrawElement(UIPaintEventArgs e, System.Drawing.Point pos)
		{
			// Pending layout is done lazily just before drawing, so several property changes cost
			// one layout pass.
			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				DoLayoutUpdate();

			ValidateLoopScroll();
			base.DrawElement(e, pos);
		}

		/// <summary>
		/// Draws the content of the list view.
		/// </summary>
		/// <param name="e">Paint event arguments</param>
		/// <param name="rect">Clipping rectangle</param>
		protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle rect)
		{
			// Nothing is drawn for an empty list or a degenerate cell size.
			int iCount = DataObjectCount;
			if (iCount == 0)
				return;

			if (CellSize.Width <= 0 || CellSize.Height <= 0)
				return;

			//	Initialize all template with common information
			m_templates.Enabled(Enabled);

			// The selected template's drawing objects follow the list's focus and enabled state.
			UIControl _focusedTemplate = m_templates[2];
			if (_focusedTemplate != null)
			{
				if (Focused)
					_focusedTemplate.CreateActualDrawObjects(ElementState.Focused);
				else
					_focusedTemplate.CreateActualDrawObjects(Enabled ? ElementState.Default : ElementState.Disabled);
			}

			System.Drawing.Rectangle clipRect = e.Clip.Rectangle;
			ListViewDrawInfo drawX = new ListViewDrawInfo(clipRect.Left, clipRect.Right);
			ListViewDrawInfo drawY = new ListViewDrawInfo(clipRect.Top, clipRect.Bottom);

			bool selectedRow = false;

			// The clip is limited to the content rectangle, so drawing never starts or ends
			// outside it.
			if (drawY.StartClipPos < rect.Top)
				drawY.StartClipPos = rect.Top;
			if (drawY.EndClipPos > rect.Bottom)
				drawY.EndClipPos = rect.Bottom;

			if (drawX.StartClipPos < rect.Left)
				drawX.StartClipPos = rect.Left;
			if (drawX.EndClipPos > rect.Right)
				drawX.EndClipPos = rect.Right;

			drawX.CanScrollInLoop = drawY.CanScrollInLoop = CanScrollInLoop();
			// The column range uses fixed widths. The row range uses the dynamic row list when
			// present, because heights may vary.
			this.CalculateDraw(e.Graphics, true, ref m_viewX, ref drawX,
				ScrollPosition.X, ViewOrigin.X, m_cellSize.Width + m_cellPadding.Horizontal, m_columns, rect.Left, rect.Right);
			if (m_dynamicRowsList != null)
			{
				if (iCount != m_dynamicRowsList.Count)
					m_dynamicRowsList.ResetAllRows();

				m_dynamicRowsList.CalculateDraw(e.Graphics, ref m_viewY, ref drawY, ScrollPosition.Y, ViewOrigin.Y, m_rows, rect.Top, rect.Bottom);
			}
			else
			{
				this.CalculateDraw(e.Graphics, false, ref m_viewY, ref drawY,
					ScrollPosition.Y, ViewOrigin.Y, m_cellSize.Height + m_cellPadding.Vertical, m_rows, rect.Top, rect.Bottom);
			}

			drawX.StartDrawPos += m_cellPadding.Left;
			drawY.StartDrawPos += m_cellPadding.Top;
			// The first pass draws every item except the selected one and reports whether the
			// selected item was in range.
			this.DrawItems(e, ref drawX, ref drawY, ref selectedRow);

			if (selectedRow && SelectedIndex >= 0)
			{
				// the selected item is drawn in a second pass over the non-selected ones
				this.DrawItems(e, ref drawX, ref drawY, ref selectedRow);
			}

			// The stored ranges are shifted so they are relative to the content rectangle rather
			// than absolute.
			m_viewX.OffsetView(-rect.Left);
			m_viewY.OffsetView(-rect.Top);
			// Templates have now been refreshed once, so later paints skip forced refreshes.
			bRefreshDataFlag = false;
		}


		/// <summary>
		/// The selected template's look depends on focus, so focus changes repaint the list.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			base.OnLostFocus();
			if (DoInvalidate) Invalidate();
		}

		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			if (DoInvalidate) Invalidate();
		}
		 

		/// <summary>
		/// Loop scrolling is refused when the items do not fill the content along the scroll
		/// direction, which would otherwise leave a repeating gap.
		/// </summary>
		internal override bool CanScrollInLoop()
		{
			if (!base.CanScrollInLoop())
				return false;

			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				int w = m_columns * FullCellArea.Width;
				if (w < ContentSize.Width)
					return false;

			}
			else if (TouchScrollDirection == ScrollDirection.Vertical)
			{
				int h = m_rows * FullCellArea.Height;
				if (h < ContentSize.Height)
					return false;
			}

			return true;
		}

		/// <summary>
		/// On entry bSelected chooses the pass: false draws unselected items and true draws only
		/// the selected one. On exit it tells whether the selected index was met, which decides if
		/// OnPaint runs the second pass.
		/// </summary>
		internal virtual void DrawItems(UIPaintEventArgs e, ref ListViewDrawInfo drawX, ref ListViewDrawInfo drawY, ref bool bSelected)
		{
			System.Drawing.Rectangle rectVis = e.Clip.Rectangle;
			System.Drawing.Graphics gx = e.Graphics;

			System.Drawing.Point itemPos = new System.Drawing.Point(drawX.StartDrawPos, drawY.StartDrawPos);
			System.Drawing.Size itemSize = m_cellSize;
			System.Drawing.Size areaSize = FullCellArea;

			bool bFoundSelection = false;
			int drawRow = drawY.StartDrawIndex, drawCol = drawX.StartDrawIndex;

			int itemLineThickness = m_itemLineThickness;
			int itemLineWidth = rectVis.Width;
			// Row separator lines are drawn only when a brush has been created.
			if (m_rowLineBrush == null)
				itemLineThickness = 0;

			/* DataIndex to Row/Col:
			horizontal = vertical scroll - row is calculated from index / cols
			vertical = horizontal scroll - col is calculated from index / rows
			single = row from index / cols
			*/
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				// horizontal
				int yPos = itemPos.Y;
				while (itemPos.X < drawX.EndClipPos)
				{
					int xnext = itemPos.X + areaSize.Width;
					// Without looping, columns before 0 are stepped over and drawing stops after
					// the last column. With looping the column index wraps to 0.
					if (!drawX.CanScrollInLoop)
					{
						if (drawCol >= m_columns)
							break;
						else if (drawCol < 0)
						{
							drawCol++;
							itemPos.X = xnext;
							continue;
						}
					}
					else if (drawCol >= m_columns)
						drawCol = 0;

					itemPos.Y = yPos;
					for (int iRow = drawRow; (itemPos.Y < drawY.EndClipPos) && (iRow < m_rows); iRow++)
					{
						int iIndex = ToIndex(iRow, drawCol);

						bool bSelectedRow = (m_selectedIndex == iIndex) ? true : false;
						if (bSelectedRow)
							bFoundSelection = true;
						// The last column can be partly filled, so indices past the count are
						// skipped while keeping the row spacing.
						if (iIndex < DataObjectCount && ((bSelected && bSelectedRow) || (!bSelected && (!bSelectedRow))))
						{
							UIControl child = SelectTemplate(iIndex);

							if (child != null)
							{
								child.SetPosition(itemPos, itemSize);
								if (drawX.InClipHArea(child))
								{
									OnPaintCell(e, iRow, drawCol, child);
									if (PaintCell != null)
										PaintCell(this, e, iRow, drawCol, new System.Drawing.Rectangle(itemPos.X, itemPos.Y, itemSize.Width, itemSize.Height));
									// The separator is drawn along the bottom of the cell area,
									// across the whole visible width.
									if (itemLineThickness > 0)
										gx.FillRectangle(m_rowLineBrush,
										new System.Drawing.Rectangle(rectVis.X, itemPos.Y + areaSize.Height - itemLineThickness, itemLineWidth, itemLineThickness));
								}
							}
						}

						itemPos.Y += areaSize.Height;
					}
					drawCol++;
					itemPos.X = xnext;
				}
			}
			else
			{
				// vertical and single
				int xPos = itemPos.X;

				// The dynamic branch draws every row in one pass and never sets this, so OnPaint
				// skips the second pass in dynamic mode.
				if (m_dynamicRowsList != null)
					bFoundSelection = false;

				while (itemPos.Y < drawY.EndClipPos)
				{
					int ynext = itemPos.Y + areaSize.Height;

					if (!drawY.CanScrollInLoop)
					{
						if (drawRow >= m_rows)
							break;
						else if (drawRow < 0)
						{
							drawRow++;
							itemPos.Y = ynext;
							continue;
						}
					}
					else if (drawRow >= m_rows)
						drawRow = 0;

					itemPos.X = xPos;
					if (m_dynamicRowsList != null)
					{
						// draw only first column
						UIControl child = SelectTemplate(drawRow);
						System.Drawing.Size es = itemSize;
						// Each row is drawn at its own calculated height, and the next row starts
						// below it plus the vertical padding.
						es.Height = m_dynamicRowsList.CalculateRowHeight(gx, child, drawRow);

						if (child != null)
						{
							child.SetPosition(itemPos, es);
							if (drawX.InClipHArea(child))
							{
								OnPaintCell(e, drawRow, 0, child);
								if (PaintCell != null)
									PaintCell(this, e, drawRow, 0, new System.Drawing.Rectangle(itemPos.X, itemPos.Y, es.Width, es.Height));
								if (itemLineThickness > 0)
									gx.FillRectangle(m_rowLineBrush,
									new System.Drawing.Rectangle(rectVis.X, itemPos.Y + es.Height - itemLineThickness, itemLineWidth, itemLineThickness));
							}
						}
						ynext = itemPos.Y + es.Height + m_cellPadding.Vertical;
					}
					else
					{
						// draw only visible columns
						for (int iCol = drawCol; (itemPos.X < drawX.EndClipPos) && (iCol < m_columns); iCol++)
						{
							int iIndex = ToIndex(drawRow, iCol);

							bool bSelectedRow = (m_selectedIndex == iIndex) ? true : false;
							if (bSelectedRow)
								bFoundSelection = true;
							if ((bSelected && bSelectedRow) || (!bSelected && (!bSelectedRow)))
							{
								UIControl child = SelectTemplate(iIndex);
								if (child != null)
								{
									child.SetPosition(itemPos, itemSize);
									if (drawX.InClipHArea(child))
									{
										OnPaintCell(e, drawRow, iCol, child);
										if (PaintCell != null)
											PaintCell(this, e, drawRow, iCol, new System.Drawing.Rectangle(itemPos.X, itemPos.Y, itemSize.Width, itemSize.Height));
										if (itemLineThickness > 0)
											gx.FillRectangle(m_rowLineBrush,
											new System.Drawing.Rectangle(rectVis.X, itemPos.Y + areaSize.Height - itemLineThickness, itemLineWidth, itemLineThickness));
									}
								}
							}
							itemPos.X += areaSize.Width;
						}
					}
					drawRow++;
					itemPos.Y = ynext;
				}
			}

			bSelected = bFoundSelection;
		}

		public event UIPaintCellEventHandler PaintCell;

		protected virtual void OnPaintCell(UIPaintEventArgs e, int row, int col, UIControl template)
		{
			// Template bounds were set by SetPosition just before this call, so the template draws
			// in place.
			template.DrawElement(e, template.Bounds.Location);
		}

		/// <summary>
		/// Returns the row's full height including vertical padding, or -1 for an out-of-range row.
		/// </summary>
		internal int GetRowHeight(System.Drawing.Graphics gx, int row)
		{
			if (row < 0 || row >= this.DataObjectCount)
				return -1;

			if (m_dynamicRowsList != null)
			{
				UIControl child = SelectTemplate(row);
				int result = m_dynamicRowsList.CalculateRowHeight(gx, child, row);
				return result + m_cellPadding.Vertical;
			}
			else
				return FullCellArea.Height;
		}

		/// <summary>
		/// Finds the first item drawn along one axis and its position, and fills rowInfo with the
		/// visible range. For example, scroll 50, item 20, offset 0, view 0 to 100 and count 10
		/// give start 2 at -10, end 7 and end position 110. With offset 30 one item is backed up,
		/// so start 1 at 0.
		/// </summary>
		internal virtual void CalculateDraw(System.Drawing.Graphics gr, bool bHorizontal, ref ListViewInfo rowInfo, ref ListViewDrawInfo draw,
			int scrollPos, int viewOffset, int itemSize, int count, int minViewPos, int maxViewPos)
		{
			int iRealOffsetPos, viewPos;
			int startIndex = scrollPos / itemSize;

			iRealOffsetPos = -(scrollPos % itemSize);
			iRealOffsetPos += minViewPos + viewOffset;

			// A positive view offset leaves a gap before the first item; this counts how many
			// earlier items fill it.
			int iBackupCnt = (iRealOffsetPos - minViewPos + (itemSize - 1)) / itemSize;
			startIndex -= iBackupCnt;
			iRealOffsetPos -= iBackupCnt * itemSize;

			// With looping, a negative start wraps to the end of the list. Otherwise the start is
			// clamped to 0 and its position moved down.
			if (startIndex < 0)
			{
				if (draw.CanScrollInLoop)
				{
					if (count > 0)
					{
						int mod = (-startIndex) % count;
						startIndex = count - mod;
					}
				}
				else
				{
					iRealOffsetPos += (-startIndex) * itemSize;
					startIndex = 0;
				}
			}

			rowInfo.StartIndex = startIndex;
			rowInfo.StartLogPos = startIndex * itemSize;
			rowInfo.StartViewPos = viewPos = iRealOffsetPos;

			// Estimates how many items fit, then extends the range until it passes the view end.
			// The result is capped at the last item.
			int countHint = ((maxViewPos - minViewPos) / itemSize) - 1;
			int x = viewPos + ((countHint + 1) * itemSize);
			countHint += startIndex;
			while (x < maxViewPos)
			{
				x += itemSize;
				countHint++;
			}
			if (countHint >= count)
				countHint = count - 1;
			rowInfo.EndIndex = countHint;
			rowInfo.EndViewPos = rowInfo.StartViewPos + ((countHint - startIndex + 1) * itemSize);

			// Skips items that end before the clip start, so drawing begins at the first item the
			// clip touches.
			while ((draw.StartClipPos > viewPos + itemSize) && ((startIndex + 1) < count))
			{
				viewPos += itemSize;
				startIndex++;
			}

			// Fill the calculated information
			draw.StartDrawIndex = startIndex;
			draw.StartDrawPos = viewPos;
		}

		/// <summary>
		/// Preferred size for showing count items, where a negative or oversized count means all
		/// items. It multiplies the optimal cell height and adds border and padding.
		/// </summary>
		internal System.Drawing.Size Measure(int count)
		{
			int dataCount = DataObjectCount;
			if (count < 0 || count > dataCount)
				count = dataCount;

			System.Drawing.Size r = System.Drawing.Size.Empty;
			if (count > 0)
			{
				r = GetOptimalCellSize();
				r.Height *= count;
			}
			AddBorderAndPaddingForStretch(ref r);
			return r;
		}
		/// <summary>
		/// availableSize is replaced by the optimal cell size, so the result is always that cell
		/// stacked once per item.
		/// </summary>
		protected internal override System.Drawing.Size MeasureContentSize(System.Drawing.Graphics gx, System.Drawing.Size availableSize)
		{
			int dataCount = DataObjectCount;
			if (dataCount > 0)
			{
				availableSize = GetOptimalCellSize();
				availableSize.Height *= dataCount;
				return availableSize;
			}
			return System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Returns a template's row height. A fixed height is used as is; a vertically stretched
		/// template is measured with unlimited height. A missing graphics object is created from
		/// the container and disposed afterwards.
		/// </summary>
		internal int MeasureTemplateHeight(System.Drawing.Graphics gx, UIControl tmp)
		{
			if (tmp == null) return m_cellSize.Height;
			if (tmp.VerticalAlignment != VAlignment.Stretch)
				return tmp.Size.Height;
			System.Drawing.Size availableSize = new System.Drawing.Size(tmp.HorizontalAlignment == HAlignment.Stretch ? m_cellSize.Width : tmp.Size.Width, MAX_CONTENT_SIZE);

			if (gx != null)
			{
				int rowHeight = tmp.MeasureBoundingSize(gx, availableSize).Height;
				if (rowHeight <= 0)
					return m_cellSize.Height; // maximum MAX_CONTENT_SIZE
				else
					return rowHeight;
			}
			else
			{
				System.Drawing.Graphics graphics = ElementContainer.CreateGraphics();
				try
				{

					int rowHeight = tmp.MeasureBoundingSize(graphics, availableSize).Height;
					return rowHeight > 0 ? rowHeight : m_cellSize.Height; // maximum MAX_CONTENT_SIZE
				}
				finally
				{
					if (graphics != null) graphics.Dispose();
				}
			}
		}

		/// <summary>
		/// Measures the cell size from the template for item 0, or DataTemplate when the list is
		/// empty. Selection and the dynamic row list are cleared for the measurement so the
		/// unselected template is used and no row list is updated. Both are restored before
		/// returning.
		/// </summary>
		protected System.Drawing.Size MeasureCellSize()
		{
			DynamicRowsList dynRows = m_dynamicRowsList;
			int saved = m_selectedIndex;
			int iCount = DataObjectCount;
			m_selectedIndex = -1;
			m_dynamicRowsList = null;
			UIControl uic = iCount > 0 ? SelectTemplate(0) : DataTemplate;
			ElementLayout layout = uic.Layout;
			m_selectedIndex = saved;
			// A template fixed in both directions is not measured; its layout size is the cell
			// size.
			if (layout.HorizontalAlignment != HAlignment.Stretch && layout.VerticalAlignment != VAlignment.Stretch)
			{
				m_dynamicRowsList = dynRows;
				return layout.Size;
			}

			using (UIGraphics ge = UIGraphics.FromElement(this))
			{
				System.Drawing.Graphics gx = ge.Graphics;
				System.Drawing.Size availableSize = MaxContentSize;
				if (layout.HorizontalAlignment != HAlignment.Stretch)
				{
					availableSize.Width = layout.Width;
				}
				else if (HasFlags(ScrollViewFlags.AlignCellWidth))
				{
					int iWidth = ContentSize.Width;
					// Aligned cells share the content width. For example, content 200 wide,
					// padding 4, one column gives 196.
					availableSize.Width = (iWidth - m_cellPadding.Horizontal) / m_columns;
					if (ScrollBarsMode == ScrollBarsMode.OutOfContent)
					{
						int iContWidth = HasVerticalScroller ? iWidth + VerticalScroller.Width : iWidth;
						availableSize.Width = (iContWidth - m_cellPadding.Horizontal) / m_columns;
						int iTplHeight = ContentSize.Height;
						// Adds the row heights until the content height is used up, to predict
						// whether a vertical scroller will be needed. If so, its width is taken
						// from the cell width, for example 200 + 0 - 4 - 10 = 186 with a 10-pixel
						// scroller.
						for (int iRow = 0; iRow < iCount && iTplHeight > 0; ++iRow)
						{
							uic = SelectTemplate(iRow);
							if (uic.Layout.ContainStretch)
								iTplHeight -= uic.MeasureBoundingSize(gx, availableSize).Height;
							else
								iTplHeight -= uic.Layout.Size.Height;
						}
						if (iTplHeight < 0)
							availableSize.Width = (iContWidth - m_cellPadding.Horizontal - VerticalScroller.Width) / m_columns;
						else
							availableSize.Width = (iContWidth - m_cellPadding.Horizontal) / m_columns;
					}
				}
				if (layout.VerticalAlignment != VAlignment.Stretch)
					availableSize.Height = layout.Height;
				// A dimension still at MAX_CONTENT_SIZE is unbounded and is taken from measuring
				// the templates.
				if (availableSize.Width == MAX_CONTENT_SIZE || availableSize.Height == MAX_CONTENT_SIZE)
				{
					System.Drawing.Size contSize = MeasureCellSize(gx, availableSize);
					if (availableSize.Width == MAX_CONTENT_SIZE)
						availableSize.Width = contSize.Width;
					if (availableSize.Height == MAX_CONTENT_SIZE)
						availableSize.Height = contSize.Height;
				}

				m_dynamicRowsList = dynRows;
				return availableSize;
			}
		}

		/// <summary>
		/// Returns the largest template width and height among the measured items. When the width
		/// is bounded, only the items from the top visible row on are measured, until the running
		/// total iMinWidth of their heights reaches the content height.
		/// </summary>
		protected virtual System.Drawing.Size MeasureCellSize(System.Drawing.Graphics gx, System.Drawing.Size availableSize)
		{
			int iCount = DataObjectCount;
			if (iCount > 0)
			{
				System.Drawing.Size result = System.Drawing.Size.Empty;
				int iMinHeight = 0;
				int iMinWidth = 0;
				if (availableSize.Width != MaxContentSize.Width)
				{
					int height = ContentSize.Height;
					int index = m_viewY.StartIndex;
					// The start index is kept inside the list when the view range is stale.
					if (index >= iCount)
						index = (iCount > 0) ? iCount - 1 : 0;
					for (int i = index; i < iCount && iMinWidth < height; i++)
					{
						UIControl child = SelectTemplate(i);
						if (child == null)
							continue;
						System.Drawing.Size sizeOfContent;
						if (child.Layout.ContainStretch)
							sizeOfContent = child.MeasureBoundingSize(gx, availableSize);
						else
							sizeOfContent = child.Layout.Size;
						iMinWidth += sizeOfContent.Height;
						if (result.Width < sizeOfContent.Width)
							result.Width = sizeOfContent.Width;
						if (result.Height < sizeOfContent.Height)
						{
							result.Height = sizeOfContent.Height;
							if (iMinHeight == 0) iMinHeight = result.Height;
						}
					}
					return result;
				}
				else
				{
					// With unbounded width all items are measured.
					for (int iIndex = 0; iIndex < iCount; ++iIndex)
					{
						UIControl child = SelectTemplate(iIndex);
						if (child == null)
							continue;
						System.Drawing.Size sizeOfContent;
						if (child.Layout.ContainStretch)
							sizeOfContent = child.MeasureBoundingSize(gx, availableSize);
						else
							sizeOfContent = child.Layout.Size;
						iMinWidth += sizeOfContent.Height;
						if (result.Width < sizeOfContent.Width)
							result.Width = sizeOfContent.Width;
						if (result.Height < sizeOfContent.Height)
						{
							result.Height = sizeOfContent.Height;
							if (iMinHeight == 0) iMinHeight = result.Height;
						}
					}
				}
				return result;
			}
			return System.Drawing.Size.Empty;
		}
		#endregion

		#region Conversion positions
		/// <summary>
		/// Horizontal mode is column-major and the other modes are row-major. For example, 4 rows,
		/// row 1, column 2 gives 9 horizontally; 1 column, row 9 gives 9 vertically.
		/// </summary>
		internal int ToIndex(int row, int col)
		{
			if (TouchScrollDirection == ScrollDirection.Horizontal)
				return col * m_rows + row;
			else
				return row * m_columns + col;
		}
		/// <summary>
		/// Provides the calculation of the index in the specified position.
		/// </summary>
		/// <param name="p">Position in ElementContainer coordinate system.</param>
		/// <param name="fixLoopMargins"></param>
		public int PositionToIndex(System.Drawing.Point p, bool fixLoopMargins)
		{
			int index = 0;
			int itemCount;
			if ((itemCount = DataObjectCount) > 0)
			{
				// Looping maps any position onto an item. For example, 5 items 20 high and y -30:
				// integer division gives -1, adding 50 gives 49, and modulo 5 gives item 4.
				if (fixLoopMargins)
				{
					if (TouchScrollDirection == ScrollDirection.Vertical)
						index = (p.Y) / FullCellArea.Height;
					else
						index = p.X / FullCellArea.Width;

					if (index < 0) index += (10 * itemCount);
					index %= itemCount;
				}
				else
				{
					if (TouchScrollDirection == ScrollDirection.Vertical)
					{
						// Without looping, negative positions are rounded down rather than toward
						// zero. For example, y -30 becomes -49, which divides to row -2.
						if (p.Y < 0) p.Y = p.Y - (FullCellArea.Height - 1);
						index = (p.Y) / FullCellArea.Height;
					}
					else
					{
						if (p.X < 0) p.X = p.X - (FullCellArea.Width - 1);
						index = p.X / FullCellArea.Width;
					}
				}
			}
			return index;
		}

		/// <summary>
		/// Provides the calculation of the position for the specified index.
		/// </summary>
		/// <param name="iIndex">Index of the data object</param>
		/// <returns>Position in the content area</returns>
		public System.Drawing.Point IndexToPosition(int iIndex)
		{
			int row, col;
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				col = iIndex / m_rows;
				row = iIndex % m_rows;
			}
			else
			{
				row = iIndex / m_columns;
				col = iIndex % m_columns;
			}
			// Unlike GetCellBounds, the padding offset is not added.
			return new System.Drawing.Point(col * FullCellArea.Width, row * FullCellArea.Height);
		}
		#endregion

		internal override void DoLayoutUpdate()
		{
			// Skipped while layout is suspended or an update is already running; the update that
			// is running handles the pending change.
			if (!IsLayoutSuspended && !bLockDocRecalc)
			{
				bool bAutoResizeCell = HasFlags(ScrollViewFlags.AutoResizeCell);
				SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
				bLockDocRecalc = true;
				// After a layout pass templates must re-read their data on the next paint.
				bRefreshDataFlag = true;
				OnLayoutUpdated();
				// AutoResizeCell is restored, so anything that cleared it during the update does
				// not persist.
				SetFlags(ScrollViewFlags.AutoResizeCell, bAutoResizeCell);
				SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout, false);
				bLockDocRecalc = false;
			}
		}

		[DefaultValue(false)]
		[XmlAttribute]
		public bool HasDifferentRowHeights
		{
			get { return m_bHasCustomRowHeights; }
			set
			{
				if (m_bHasCustomRowHeights != value)
				{
					m_bHasCustomRowHeights = value;
					UpdateLayout();
				}
			}
		}

		protected internal override void OnLayoutUpdated()
		{
			// The base layout is a single column with one row per item; UpdateDocumentSize may
			// turn this into several columns for horizontal scrolling.
			m_columns = 1;
			m_rows = DataObjectCount;

			// A dynamic row list is created at most once here. Only OnDataSourceChanged drops it.
			if (m_dynamicRowsList == null && m_rows > 0 && SupportDynamicRows())
				m_dynamicRowsList = new DynamicRowsList(this);

			m_cellSize = GetOptimalCellSize();
			UpdateDocumentSize();
		}

		/// <summary>
		/// With horizontal scrolling, the row count is how many cells fit in the content height, at
		/// least 1, and columns = items / rows rounded up. For example, height 100 with cells 24 high
		/// gives 4 rows, and 24 items give 6 columns; 3 items give 1.
		/// </summary>
		internal virtual void UpdateDocumentSize()
		{
			if (DataObjectCount > 0)
			{
				System.Drawing.Size contentSize = ContentSize;
				ScrollDirection sdir = TouchScrollDirection;

				if (sdir == ScrollDirection.Horizontal)
				{
					int height = m_cellSize.Height;
					// If the cell height is 0, the default template's desired height is used to
					// count rows.
					if (m_cellSize.Height == 0 && ElementContainer != null)
					{
						UIControl template = SelectTemplate(-1);
						if (template != null)
						{
							height = template.DesiredSize.Height;
						}
					}
					m_cellSize.Width = m_AutoCellSize.Width;
					if (height > 0)
					{
						m_rows = contentSize.Height / height;
						if (m_rows <= 0) m_rows = 1;
						m_columns = (DataObjectCount + m_rows - 1) / m_rows;
					}
				}
				else
				{
					int fullWidth = FullCellArea.Width * m_columns;

					sdir = ScrollDirection.Vertical;

					// When content is wider than all columns and AlignCellWidth is set, cells
					// stretch to fill it. For example, content 200, one column, padding 4 gives
					// 196, minus the scroller width if it is outside the content and currently
					// hidden.
					if (contentSize.Width > fullWidth)
					{
						// Multiple columns with 'loop scrolling'
						if (HasFlags(ScrollViewFlags.AlignCellWidth))
						{
							m_cellSize.Width = (contentSize.Width / m_columns) - m_cellPadding.Horizontal;
							if (ScrollBarsMode == ScrollBarsMode.OutOfContent && !VerticalScroller.Visible)
								m_cellSize.Width -= VerticalScroller.Width;
						}
					}
					else if (contentSize.Width < fullWidth)
					{
						// Multiple columns with one column all the time
						sdir = ScrollDirection.BothSingle;
					}
				}

				TouchScrollDirection = sdir;
			}

			RefreshDocumentSize();
		}

		/// <summary>
		/// Passes the grid or measured size to SetDocument. In dynamic mode the total height from
		/// the row list takes the place of the row count and 1 the place of the row height used in
		/// the fixed-size calls.
		/// </summary>
		internal void RefreshDocumentSize()
		{
			System.Drawing.Size cell = FullCellArea;
			int iCount;
			if (m_dynamicRowsList != null && (iCount = DataObjectCount) > 0)
			{
				int contentHeight = ContentSize.Height;
				ListViewDrawInfo drawY = new ListViewDrawInfo(0, contentHeight);
				if (iCount != m_dynamicRowsList.Count)
					m_dynamicRowsList.ResetAllRows();

				int toPos;
				using (UIGraphics g = CreateGraphicsEx())
				{
					toPos = m_dynamicRowsList.CalculateDraw(g.Graphics, ref m_viewY, ref drawY, ScrollPosition.Y, ViewOrigin.Y,
						m_rows, 0, contentHeight);
				}
				// A negative result from the row list falls back to fixed-height rows.
				if (toPos < 0)
					toPos = m_rows * cell.Height;

				if (TouchScrollDirection == ScrollDirection.BothSingle)
					this.SetDocument(false, toPos, cell.Width, 1, 1);
				else
					this.SetDocument(false, toPos, m_columns, 1, cell.Width);
			}
			else
			{
				if (TouchScrollDirection == ScrollDirection.BothSingle)
					this.SetDocument(false, m_rows, cell.Width, cell.Height, 1);
				else
					this.SetDocument(false, m_rows, m_columns, cell.Height, cell.Width);
			}

			// adjust scrollbutton height
			ResetDynamicRow(m_selectedIndex);
		}

		/// <summary>
		/// Returns the cell size clamped to the minimum. With auto-resize it measures once and
		/// reuses m_AutoCellSize until that is marked stale; an empty list returns just the minimum
		/// size.
		/// </summary>
		internal System.Drawing.Size GetOptimalCellSize()
		{
			System.Drawing.Size cell = m_cellSize;

			if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) == ScrollViewFlags.AutoResizeCell)
			{
				if (DataObjectCount > 0)
				{
					if (m_AutoCellSize.Height == 0 || m_AutoCellSize.Width == 0)
					{
						// ValidAutoSize is raised during measurement and then restored to its
						// earlier state.
						bool validAutoSize = HasFlags(ElementInternalFlags.ValidAutoSize);
						SetFlags(ElementInternalFlags.ValidAutoSize, true);

						if (m_dynamicRowsList != null)
							m_dynamicRowsList.ResetAllRows();

						// A non-zero height is stored before measuring, so a nested call during
						// measurement does not treat the cache as stale again.
						m_AutoCellSize.Height = 1;
						m_AutoCellSize = MeasureCellSize();
						m_oldFontHeight = FontHeight;

						SetFlags(ElementInternalFlags.ValidAutoSize, validAutoSize);

						// A changed cell size changes this element's preferred size, so the parent
						// is marked to rearrange.
						if (Parent != null && cell != m_AutoCellSize)
							Parent.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel, ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel | ElementInternalFlags.ValidAutoSize);
					}
					cell = m_AutoCellSize;
				}
				else
					return m_cellMinimumSize;
			}
			else
				m_AutoCellSize = cell;

			if (cell.Width < m_cellMinimumSize.Width)
				cell.Width = m_cellMinimumSize.Width;
			if (cell.Height < m_cellMinimumSize.Height)
				cell.Height = m_cellMinimumSize.Height;

			return cell;
		}

		/// <summary>
		/// Rebuilds document size according to the new control size.
		/// </summary>
		protected override void OnResize(System.Drawing.Size newCtrlSize)
		{
			if (m_cellSize.Height == 1)
				// autogenerated validation - invalidates all controls
				this.SetFlags(ElementInternalFlags.LayoutUpdated, true);

			// A pending layout triggers a full update; otherwise only the grid and document size
			// follow the new size.
			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				DoLayoutUpdate();
			else if (!IsLayoutSuspended)
				UpdateDocumentSize();

			base.OnResize(newCtrlSize);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Cell measurement depends on the host's graphics, so the cached size is dropped once
			// the list is hosted.
			if (this.ElementContainer != null)
				ResetAutoCellSize(false);
			base.OnParentChanged(e);
		}

		protected override bool ShouldSerializeBounceMode()
		{
			return BounceMode != BounceMode.HorizontalAndAlwaysVertical;
		}

		public override void ResetBounceMode()
		{
			BounceMode = BounceMode.HorizontalAndAlwaysVertical;
		}


		#region UIElement Events

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			// Clicking focuses the list, which also repaints it through OnGotFocus.
			if (!this.Focused)
				Focus();

			if (!HasFlags(ScrollViewFlags.IgnoreClick) && (m_selectionMode != SelectionMode.None))
			{
				// Return action (Enter key) re-raises SelectedIndexChanged with old and new set to
				// the current index, to signal activation instead of a change.
				if (m_selectionAction == ChangeAction.Return)
				{
					int oldSelected = this.SelectedIndex;
					if (oldSelected >= 0)
						OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(oldSelected, oldSelected, m_selectionAction));
				}
				else
				{
					// Only a click on a cell changes the selection; clicks outside cells are
					// ignored.
					int index = GetCellAtPoint(e.ContentLocation);
					if (index >= 0)
					{
						// In SimpleCheck mode clicking the selected item deselects it.
						if (index == m_selectedIndex && m_selectionMode == SelectionMode.SimpleCheck)
							index = -1; // use for Check & Uncheck

						// The action is set only for this Select call, so the events report a
						// mouse cause.
						m_selectionAction = ChangeAction.Mouse;
						Select(index, false);
						m_selectionAction = ChangeAction.None;
					}
				}
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Provides the calculation of the row index from the specified position.
		/// </summary>
		/// <param name="p">Position in ElementContainer coordinate system.</param>
		/// <returns>Row index</returns>
		protected virtual int GetCellAtPoint(System.Drawing.Point p)
		{
			int row = 0, col = 0;
			if (!GetCellAtPoint(p, ref row, ref col)) return -1;
			return this.ToIndex(row, col);
		}

		/// <summary>
		/// Provides the calculation of the row index from the specified position.
		/// </summary>
		/// <param name="p">Position in ElementContainer coordinate system.</param>
		/// <param name="row">Row index</param>
		/// <param name="column">Column index</param>
		/// <returns>true if position is inside a content</returns>
		protected virtual bool GetCellAtPoint(System.Drawing.Point p, ref int row, ref int column)
		{
			// With a single row and dynamic heights the position goes straight to the row list,
			// without the document bounds check below.
			if (m_rows == 1 && m_dynamicRowsList != null)
			{
				// touch scroll dynamic
				row = m_dynamicRowsList.GetRowAtPosition(p.Y, ref m_viewY);
			}
			else if (m_rows > 0)
			{
				System.Drawing.Size size = DocumentSize;
				// Points outside the document are not cells.
				if (p.X < 0 || p.Y < 0 || p.X >= size.Width || p.Y >= size.Height)
					return false;

				if (m_dynamicRowsList == null)
				{
					System.Drawing.Size cs = FullCellArea;
					column = p.X / cs.Width;
					row = p.Y / cs.Height;
				}
				else
					row = m_dynamicRowsList.GetRowAtPosition(p.Y, ref m_viewY);
			}

			// Also false when a computed row or column falls outside the grid.
			return ((column >= 0 && column < m_columns) && (row >= 0 && row < m_rows));
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;

			// A focused child control inside a template gets keys first and can consume them.
			if ((m_activeControl != null) && (m_activeControl.Focused))
			{
				m_activeControl.ProcessKeyDown(e);
				if (e.Handled) return;
			}

			if (e.KeyCode == Keys.Enter)
			{
				m_selectionAction = ChangeAction.Return;
				// Enter is routed through OnClick with the Return action, so it raises
				// SelectedIndexChanged for the current item.
				OnClick(new UIMouseEventArgs(this));
				m_selectionAction = ChangeAction.None;
				return;
			}

			if (CanScroll)
			{
				m_selectionAction = ChangeAction.Key;
				switch (e.KeyCode)
				{
					case Keys.Up:
						{
							// Up does nothing at the first item or with no selection.
							if (m_selectedIndex > 0)
							{
								Select(m_selectedIndex == -1 ? DataObjectCount - 1 : m_selectedIndex - 1, true);
								e.Handled = true;
							}
						}
						break;
					case Keys.Down:
						{
							// Down from no selection (-1) selects item 0; at the last item it does
							// nothing.
							if (m_selectedIndex < DataObjectCount - 1)
							{
								Select(m_selectedIndex + 1, true);
								e.Handled = true;
							}
						}
						break;
					case Keys.Left:
					case Keys.Right:
						// Left and Right scroll by one pixel when horizontal scrolling is allowed.
						// The key counts as handled only if the position actually moved.
						if ((TouchScrollDirection & ScrollDirection.Horizontal) != 0)
						{
							System.Drawing.Point pos = ScrollPosition;
							System.Drawing.Point pos2 = pos;
							pos2.X += (e.KeyCode == Keys.Left) ? (-1) : 1;
							ScrollPosition = pos2;
							if (pos != ScrollPosition)
								e.Handled = true;
						}
						break;
				}
				m_selectionAction = ChangeAction.None;
			}
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.Handled) return;

			if ((m_activeControl != null) && (m_activeControl.Focused))
			{
				m_activeControl.ProcessKeyUp(e);
				if (e.Handled) return;
			}
		}
		#endregion
		#region Default appearance definition

		/// <summary>
		/// The specification is style based.
		/// This virtual method is called when new default theme "styles" should be specified by the class.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			// Sets the list's own defaults, then registers the DataTemplate and
			// SelectedDataTemplate element styles with padding and colors for normal and selected
			// items.
			m_textAlignment = Alignment.MiddleLeft;
			style.DefaultColors.DefaultWindowAppearance(p, 1, false);
			if (style.Theme.DefaultCornerRadius >= 0)
				m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;

			if (style != null)
			{
				Colors colors = style.DefaultColors;
				UIStyle s;
				if ((s = style.AddElementStyle("DataTemplate")) != null)
				{
					p = s.UIBaseAppearance;
					s.m_padding = new Thickness(4, 3);
					s.m_textAlignment = Alignment.MiddleLeft;
					UIAppearance.SetForeColor(ref p.Disabled, colors.DisabledText);
				}
				if ((s = style.AddElementStyle("SelectedDataTemplate")) != null)
				{
					p = s.UIBaseAppearance;
					s.m_padding = new Thickness(4, 3);
					s.m_textAlignment = Alignment.MiddleLeft;
					// Selected items use the highlight colors, with separate focused and disabled
					// variants.
					p.Set(Colors.GetColor(Colors.ColorBias.Background, colors.Highlight), Color.Transparent, colors.HighlightText);
					UIAppearance.Set(ref p.Focused, colors.FocusedBkgnd, colors.Highlight, Color.Transparent);
					UIAppearance.Set(ref p.Disabled, colors.DisabledBkgnd, colors.DisabledBkgnd, Color.Transparent);
				}
			}
		}
        #endregion
	}
}
