using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.Drawing;

namespace Renvaren.Controls.SmartGrid
{
    /// <summary>
    /// Specifies mode how is row height evaluated.
    /// </summary>
    public enum AutoSizeRowMode
    {
        /// <summary>Not set</summary>
        NotSet,
        /// <summary>Based on headers only</summary>
        HeadersOnly,
        /// <summary>All cells</summary>
        AllCells,
        /// <summary>Manual</summary>
        Manual,
        /// <summary>None</summary>
       None,
        /// <summary>Takes the mode from the grid</summary>
        Default,
        /// <summary>Displayed cells</summary>
        DisplayedCells,
    }

    /// <summary>
    /// Specifies row properties.
    /// </summary>
    public class Row
    {
        private int m_height;
        private object m_data;
        private object m_headerData;
        private Mapping m_map;
        private CurrencyManager m_manager;
        private RowCollection m_rowCollection;
        private bool m_enabled = true;

        /// <summary>
        /// True when the height was given explicitly. OnInsertComplete replaces the height with the
        /// grid's RowHeight only when this is false. The Height setter sets it.
        /// </summary>
        internal bool m_rowHeightChanged;

        private AutoSizeRowMode m_autoSizeRowMode;

        /// <summary>
        /// Creates new row and bind its properties to specified object.
        /// </summary>
        /// <param name="data">The row properties are exposed to object through 
        /// <see cref="TypeDescriptor" /> and <see cref="Row.HeaderData" />.</param>
        public static Row BindTo(object data)
        {
            // Uses the internal constructor, so the flag stays set and the row keeps
            // DefaultRowHeight when inserted.
            return new Row(SmartGrid.DefaultRowHeight, data, null);
        }

        /// <summary>
        /// Creates new row.
        /// </summary>
        public Row()
            : this((IList)null)
        {
        }

        /// <summary>
        /// Creates new row.
        /// </summary>
        public Row(int height, IList list)
            : this(height, (object)list, null)
        {
        }
        internal Row(int height, object data, Mapping map)
        {
            m_rowHeightChanged = true;
            m_height = height;
            m_data = data;
            m_map = map;
            m_manager = null;
            m_rowCollection = null;
        }
        /// <summary>
        /// Data is resolved later from the manager's list at this row's current position in the
        /// collection.
        /// </summary>
        internal Row(int height, CurrencyManager manager, RowCollection collection, Mapping map)
        {
            m_rowHeightChanged = true;
            m_height = height;
            m_data = null;
            m_map = map;
            m_manager = manager;
            m_rowCollection = collection;
        }
        /// <summary>
        /// Creates new empty row. 
        /// </summary>
        /// <param name="count">Item count</param>
        public Row(int count)
            : this(SmartGrid.DefaultRowHeight, new object[count], null)
        {
            m_rowHeightChanged = false;
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="list">Row data</param>
        public Row(IList list)
            : this(SmartGrid.DefaultRowHeight, list, null)
        {
            m_rowHeightChanged = false;
        }
        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="list">list</param>
        /// <param name="map">map</param>
        public Row(IList list, Mapping map)
            : this(SmartGrid.DefaultRowHeight, list, map)
        {
            m_rowHeightChanged = false;
        }
        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="map">Column mapping</param>
        public Row(Mapping map)
            : this(SmartGrid.DefaultRowHeight, new object[map.FieldCount], map)
        {
            m_rowHeightChanged = false;
        }

        /// <summary>
        /// Gets the raw representation of bound object.
        /// </summary>
        /// <remarks>Currently bound to object implement
        /// <see cref="IDataRecord" />, <see cref="IList" />
        /// or array of objects.
        /// </remarks>
        public object Data
        {
            get
            {
                // Fetched once and cached. Reset clears it so the next read fetches again. If the
                // position is past the end of the list, Data stays null.
                if (this.m_data == null && this.m_manager != null && this.m_rowCollection != null)
                {
                    int index = this.m_rowCollection.IndexOf(this);
                    if (index < this.m_manager.List.Count)
                        this.m_data = this.m_manager.List[index];
                }
                return this.m_data;
            }
        }

        /// <summary>
        /// Gets the raw representation of bound object in head.
        /// </summary>
        public object HeaderData
        {
            // For the header row, header data is the header column's text, and values are
            // converted to string on set.
            get { return Data is ColumnCollection ? ((ColumnCollection) Data).HeaderColumn.HeaderText : m_headerData; }
            set 
            {
                if (Data is ColumnCollection)
                    ((ColumnCollection)Data).HeaderColumn.HeaderText = System.Convert.ToString(value);
                else
                    m_headerData = value;
            }
        }
        internal void Reset()
        {
            this.m_data = null;
        }

        /// <summary>
        /// Specifies data of the row as array of strings.
        /// </summary>
        public string[] StringData
        {
            get
            {
                // Null for any data that is not a string array, and an empty array when there is
                // no data.
                if (Data is string[])
                    return (string[])Data;
                if (Data == null)
                    return new string[0];
                return null;
            }
            // Replaces the raw data directly. A manager-bound row then stops fetching from the
            // manager, since m_data is no longer null.
            set { m_data = value; }
        }

        /// <summary>
        /// Gets and sets the height for a row.
        /// </summary>
        public int Height
        {
            get { return m_height; }
            set 
            {
                // Fires only on a real change. Marking the height as explicit keeps it when the
                // row is inserted later.
                if (m_height != value)
                {
                    this.m_rowHeightChanged = true;
                    int oldHeight = m_height;
                    m_height = value;
                    if (this.m_rowCollection != null && this.m_rowCollection.Parent != null)
                        this.m_rowCollection.Parent.OnRowResize(new RowResizeEventArgs(this, oldHeight));
                }
            }
        }

        /// <summary>
        /// Gets whether the row is the header row.
        /// </summary>
        public bool IsHeader
        {
            get { return Data is ColumnCollection; }
        }
        /// <summary>
        /// Accesses value by or column index. If the raw data is represented
        /// as an object, index provides access to the current instance properties
        /// using property descriptors and <seealso cref="Row.StringData" /> locates
        /// the attributes by index.
        /// </summary>
        public object this[int index]
        {
            get
            {
                // Any negative index addresses HeaderData. Indexes outside the list read as null.
                if (index < 0)
                    return HeaderData;
                return Data is IList && (index >= 0) && (index < ((IList)Data).Count) ? ((IList)Data)[index] : null;
            }
            set
            {
                if (index < 0)
                {
                    HeaderData = value;                    
                }
                else
                    if (Data is IList && (index >= 0) && (index < ((IList)Data).Count))
                    {
                        ((IList)Data)[index] = value;
                        // Runs after the write, and only for rows whose collection and grid are
                        // set. An out-of-range set is ignored silently.
                        if (m_rowCollection != null && m_rowCollection.Parent != null)
                        {
                            int rowIndex = m_rowCollection.IndexOf(this);
                            m_rowCollection.Parent.SetChangeLocalRow(rowIndex, true);
                        }
                    }
            }
        }
        /// <summary>
        /// Accesses value by object property. If the data is represented
        /// as an object, objects returned by the <seealso cref="TypeDescriptor"/> will be used.
        /// Indexer initialize instance of type descriptor
        /// by first access. For general use please use <b>StringData</b>.
        /// </summary>
        public object this[string name]
        {
            get
            {
                PropertyDescriptorCollection pdc = null;
                PropertyDescriptor pd = null;
                // The mapping takes precedence over TypeDescriptor. Find ignores case, and an
                // unknown name reads as null and is ignored on set.
                if (m_map != null)
                {
                    pdc = m_map.GetPropertyDescriptors();
                }
                else if (Data != null)
                {
                    pdc = TypeDescriptor.GetProperties(Data);
                }
                if (pdc != null)
                    pd = pdc.Find(name, true);

                if (pd != null)
                    return pd.GetValue(Data);
                else
                    return null;
            }
            set
            {
                PropertyDescriptorCollection pdc = null;
                PropertyDescriptor pd = null;
                if (m_map != null)
                {
                    pdc = m_map.GetPropertyDescriptors();
                }
                else if (Data != null)
                {
                    pdc = TypeDescriptor.GetProperties(Data);
                }
                if (pdc != null)
                    pd = pdc.Find(name, true);

                if (pd != null)
                {
                    // Tries the value as given first. If that throws, it is converted to the
                    // property type using the current culture and set again, and a second failure
                    // propagates.
                    try
                    {
                        pd.SetValue(Data, value);
                    }
                    catch
                    {
                        pd.SetValue(Data, Convert.ChangeType(value, pd.PropertyType, System.Globalization.CultureInfo.CurrentCulture));
                    }
                }
            }
        }

        /// <summary>
        /// Indexer uses binding instructions from the desired column to get or set row values.
        /// </summary>
        /// <remarks>
        /// Uses <seealso cref="Column.DataMember" /> property to bind particular column within 
        /// </remarks>
        public object this[Column column]
        {
            get
            {
                if (Data == null)
                    return null;
                if (Data is ColumnCollection)
                    return column.HeaderText;
                // An empty DataMember means positional access by column index. Otherwise the value
                // is looked up by name. The header row reads header text instead.
                return (column.DataMember == "") ? this[column.Index] : this[column.DataMember];
            }
            set
            {
                if (column.DataMember == "")
                    this[column.Index] = value;
                else
                    this[column.DataMember] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can interracts with row.
        /// </summary>
        /// <remarks>
        /// Value is <see langword="true" />, if interaction is enabled;
        /// otherwise, <see langword="false" />. Default value is <see langword="true" />.
        /// </remarks>
        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                }
            }
        }

        /// <summary>
        /// Cleared after a measurement in NotSet mode, so such a row is measured once until
        /// OnRecalculateHeight or a mode change sets it again.
        /// </summary>
        private bool m_autoSizeRowHeightRecalculate = true;
        /// <summary>
        /// Gets or sets a value indicting how the row height should be adjusted
        /// in order to accommodate cell content.
        /// </summary>
        public AutoSizeRowMode AutoSizeRowMode
        {
            get { return m_autoSizeRowMode; }
            set 
            {
                if (m_autoSizeRowMode != value)
                {
                    AutoSizeRowMode oldMode = m_autoSizeRowMode;
                    m_autoSizeRowMode = value;

                    m_autoSizeRowHeightRecalculate = true;

                    if (m_rowCollection != null && m_rowCollection.Parent != null)
                    {
                        // The grid gets the old and new mode before rows are resized, so its
                        // tracking of auto-size rows is current.
                        m_rowCollection.Parent.UpdateAutoRows(oldMode, m_autoSizeRowMode);
                        m_rowCollection.Parent.AutoResizeRows();
                    }
                }
            }
        }
        internal int GetPreferredHeight(Graphics gr, AutoSizeRowMode autoSizeMode, ColumnCollection columns, int defaultHeight, bool alternating, bool rtl)
        {
            // AllCells measures every time. NotSet measures only while the flag is set. Other
            // modes return the stored Height.
            if (autoSizeMode == AutoSizeRowMode.AllCells
                || (m_autoSizeRowHeightRecalculate && autoSizeMode == AutoSizeRowMode.NotSet))
            {
                int height = defaultHeight;
                // Padding is 6 px vertical and 4 px horizontal at 96 dpi, doubled at 192 dpi. Text
                // 30 px tall then gives 36. The result is never below defaultHeight.
                int vTextPadding = (int)(6f * (gr.DpiY / 96f));
                int hTextPadding = (int)(4f * (gr.DpiX / 96f));
                bool headers = IsHeader;
                foreach (Column c in columns)
                {
                    Style style = c.GetStyle(headers, false, alternating);
                    string txt = style.Format(this[c]);
                    Size szTxt = GraphicsEx.MeasureString(gr, txt, style.Font, c.Width - hTextPadding, rtl);
                    int newHeight = szTxt.Height + vTextPadding;
                    if (height < newHeight)
                        height = newHeight;
                }
                m_autoSizeRowHeightRecalculate = false;
                return height;
            }
            else
                return Height;
        }

        internal void OnRecalculateHeight()
        {
            this.m_autoSizeRowHeightRecalculate = true;
        }
    }

    /// <summary>
    /// Specifies list of rows.
    /// </summary>
    public class RowCollection : CollectionBase
    {
        internal SmartGrid Parent;
        private readonly Row m_HeaderRow;
        /// <summary>
        /// Number of rows with Height &gt; 0. Only SetHeight and the insert, remove, set and clear
        /// hooks change it. Setting Row.Height directly leaves it unchanged.
        /// </summary>
        private int m_nVisibleCount;
        /// <summary>
        /// If set to false it does not reset VScrollBar, to allow remember scroll position.
        /// </summary>
        internal bool m_resetVScrollBar = true;

        internal RowCollection(SmartGrid parent)
        {
            Parent = parent;
            // Wrapping the Columns collection is what makes IsHeader true for this row.
            m_HeaderRow = new Row((IList)parent.Columns);
            m_HeaderRow.Height = 20;
            m_nVisibleCount = 0;
        }

        /// <summary>
        /// Gets the header row.
        /// </summary>
        public Row HeaderRow
        {
            get { return m_HeaderRow; }
        }

        /// <summary>
        /// First row after nIndex with positive height, or -1. A non-negative expectedRows also
        /// rejects results at or beyond it. Heights [20,0,0,20] from 0 give 3.
        /// </summary>
        internal int GetNextVisibleRowIndex(int nIndex, int expectedRows)
        {
            nIndex++;
            int nRows = (expectedRows < 0) ? base.Count : expectedRows;
            while (nIndex < base.Count && this[nIndex].Height <= 0)
                nIndex++;
            if (nIndex < nRows)
                return nIndex;
            return -1;
        }

        internal int GetPreviousVisibleRowIndex(int nIndex)
        {
            // Index 0 returns 0 for any non-empty list, even if row 0 is hidden. Otherwise only
            // rows strictly before nIndex are searched.
            if (nIndex == 0 && base.Count > 0)
                return 0;
            while (nIndex > 0)
            {
                nIndex--;
                if (this[nIndex].Height > 0)
                    return nIndex;
            }
            return -1;
        }

        /// <summary>
        /// Walks up from the last row subtracting heights and stops at the first visible row taller
        /// than what remains. With 100 px and five rows of 30, the remainder goes 70, 40, 10, so 2
        /// is returned. The result is 0 if it never stops.
        /// </summary>
        internal int GetLastAvailableVisibleRowIndex(int height)
        {
            int rowIx = 0;
            int colCount = base.Count;
            for (int i = colCount - 1; i >= 0; i--)
            {
                int rowHeight = this[i].Height;
                height -= rowHeight;
                if (rowHeight > 0 && rowHeight > height)
                {
                    rowIx = i;
                    break;
                }
            }
            return rowIx;
        }
        internal bool IsDockedRow(int nIndex)
        {
            // A row is docked while the visible rows up to and including it number no more than
            // DockedRows. With DockedRows 2 and heights [20,0,20,20], index 2 is docked and index
            // 3 is not.
            return (nIndex >= 0 && nIndex < base.Count) ? GetVisibleRowsUpTo(nIndex + 1) <= Parent.DockedRows : false; 
        }

        internal void Reset()
        {
            // Drops cached data so manager-bound rows fetch again on the next read.
            for (int i = 0; i < base.InnerList.Count; )
                ((Row)base.InnerList[i++]).Reset();
        }

        /// <summary>
        /// Sets row height.
        /// </summary>
        /// <param name="index">Index (-1 to set header)</param>
        /// <param name="height">Height</param>
        public void SetHeight(int index, int height)
        {
            // Header = [-1]
            Row r = (index == -1 && Parent.ColumnHeadersVisible) ? Parent.Rows.HeaderRow : base.InnerList[index] as Row;
            // -1 means the header only while headers are shown. Otherwise the inner list gets -1
            // and throws. Visibility and topmost are adjusted from the old height before it is
            // overwritten.
            if (r.Height > 0 && height == 0)
            {
                m_nVisibleCount--;

                // Hiding the topmost row moves topmost to the next visible row. Hiding a docked
                // row advances topmost by one visible row.
                if (Parent.TopmostRowIndexInternal == index)
                    Parent.TopmostRowIndexInternal = GetNextVisibleRowIndex(index, -1);
                else if (IsDockedRow(index))
                    Parent.TopmostRowIndexInternal = GetNextVisibleRowIndex(Parent.TopmostRowIndexInternal, -1);

                // A hidden row cannot stay active.
                if (Parent.ActiveRowIndex == index)
                    Parent.ActiveRowIndex = -1;
            }
            else if (r.Height == 0 && height > 0)
            {
                m_nVisibleCount++;
            }

            int oldHeight = r.Height;
            r.Height = height;
            // Showing a row above the topmost moves topmost back to the nearest visible row before
            // it.
            if (oldHeight == 0 && height > 0 && index >= 0 && Parent.TopmostRowIndexInternal > index)
                Parent.TopmostRowIndexInternal = GetPreviousVisibleRowIndex(Parent.TopmostRowIndexInternal);

            Parent.OnRowResize(new RowResizeEventArgs(r, oldHeight));
            Parent.OnRowsChanged(index, ChangeType.Other);
        }

        /// <summary>
        /// Sets hide/show all rows.
        /// </summary>
        /// <param name="height">Height</param>
        public void SetHeight(int height)
        {
            // Only data rows change. The header row keeps its height.
            foreach(Row r in base.InnerList)
            {
                r.Height = height;
            }
            if (height == 0)
            {
                m_nVisibleCount = 0;
                Parent.TopmostRowIndexInternal = -1;
            }
            // Runs only when some rows were hidden. Topmost then becomes the first row after the
            // docked ones, or -1 if every row is docked.
            if (m_nVisibleCount < base.Count && height > 0)
            {
                m_nVisibleCount = base.Count;
                Parent.TopmostRowIndexInternal = Parent.DockedRows;
                if (Parent.TopmostRowIndexInternal >= base.Count)
                    Parent.TopmostRowIndexInternal = -1;
            }
            Parent.OnRowsChanged(0, ChangeType.Other);
        }
        /// <summary>
        /// Adds a row to the end of collection.
        /// </summary>
        /// <param name="row">Row</param>
        public int Add(Row row)
        {
            // Going through List instead of InnerList runs the On*Complete hooks that keep counts
            // and topmost in step. Insert, Remove and the setter do the same.
            return base.List.Add(row);
        }

        /// <summary>
        /// Removes the gives row instance.
        /// </summary>
        /// <param name="row">Row</param>
        public void Remove(Row row)
        {
            base.List.Remove(row);
        }

        /// <summary>
        /// Row list indexer.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Row.</returns>
        public Row this[int index]
        {
            get
            {
                // Negative indexes return the header row, and indexes past the end return null
                // instead of throwing. The setter goes through List and throws on a bad index.
                if (index < 0)
                    return m_HeaderRow;

                if (index >= base.InnerList.Count)
                    return null;

                return (Row)base.InnerList[index];
            }
            set { base.List[index] = value; }
        }

        /// <summary>
        /// Gets the index of given row.
        /// </summary>
        /// <param name="row">Row</param>
        /// <returns>int</returns>
        public int IndexOf(Row row)
        {
            return base.InnerList.IndexOf(row);
        }

        /// <summary>
        /// Inserts a row into the collection at the given index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="row">Row</param>
        public void Insert(int index, Row row)
        {
            base.List.Insert(index, row);
        }

        /// <summary>
        /// Sets the parent grid instance.
        /// </summary>
        /// <param name="parent">Parent</param>
        internal void SetParent(SmartGrid parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Called when operation on list done.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            if (Parent != null)
                Parent.TopmostRowIndexInternal = -1;
            m_nVisibleCount = 0;

            if (Parent != null)
            {
                // Set m_resetVScrollBar to false beforehand to keep the scroll position across a
                // clear.
                if (m_resetVScrollBar)
                    Parent.ScrollVPos = 0;
                Parent.OnRowsChanged(-1, ChangeType.Clear);
                Parent.ResetCache(0);
                Parent.UpdateAutoRows(AutoSizeRowMode.NotSet, AutoSizeRowMode.NotSet);
            }
        }

        internal int GetVisibleRowsUpTo(int index)
        {
            // When every row is visible, the count is the index itself.
            if (this.VisibleCount == base.Count)
                return index;
            int cnt = 0;
            for (int i = 0; i < base.Count && i < index; i++)
                if (this[i].Height > 0)
                    cnt++;
            return cnt;
        }
        /// <summary>
        /// Counts visible rows after index, excluding the row at index.
        /// </summary>
        internal int GetVisibleRowsUpFrom(int index)
        {
            int cnt = 0;
            for (int i = index + 1; i < base.Count; i++)
                if (this[i].Height > 0)
                    cnt++;
            return cnt;
        }

        /// <summary>
        /// Called when operation on list done.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            // Done first, so the visibility count below sees the row's final height.
            if (!this[index].m_rowHeightChanged)
                this[index].Height = Parent.RowHeight;
            base.OnInsertComplete(index, value);
            Row r = (value as Row);
            if (r != null)
            {
                if (r.Height > 0)
                    m_nVisibleCount++;
                // An AllCells row is reported to the grid as a change from None to AllCells.
                if (r.AutoSizeRowMode == AutoSizeRowMode.AllCells)
                    Parent.UpdateAutoRows(AutoSizeRowMode.None, AutoSizeRowMode.AllCells);
            }

            // With no topmost set, the first visible row that is not docked becomes topmost.
            if (Parent.TopmostRowIndexInternal == -1 && (value as Row).Height > 0 && !this.IsDockedRow(index))
                Parent.TopmostRowIndexInternal = index;
            // A hidden row inserted at or before topmost pushes the topmost index up by one, so it
            // still points at the same row.
            if (index <= Parent.TopmostRowIndexInternal && (value as Row).Height <= 0)
                Parent.TopmostRowIndexInternal++;
            // If topmost now lands on a hidden row, it steps back to the previous visible one.
            Row topmostRow = this[Parent.TopmostRowIndexInternal];
            if (topmostRow != null && topmostRow.Height <= 0)
                Parent.TopmostRowIndexInternal = GetPreviousVisibleRowIndex(Parent.TopmostRowIndexInternal);
            Parent.OnRowsChanged(index, ChangeType.Insert);
        }

        /// <summary>
        /// Called when operation on list done.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            Row r = value as Row;
            if (r != null)
            {
                // The removed row's own height decides whether the visible count drops.
                if (r.Height > 0)
                    m_nVisibleCount--;
 
                if (r.AutoSizeRowMode == AutoSizeRowMode.AllCells)
                    Parent.UpdateAutoRows(AutoSizeRowMode.AllCells, AutoSizeRowMode.None);

                if (IsDockedRow(index) && r.Height <= 0)
                    Parent.TopmostRowIndexInternal = GetPreviousVisibleRowIndex(Parent.TopmostRowIndexInternal);
            }
            int topIx = Parent.TopmostRowIndexInternal;
            // Removing the topmost row, other than at index 0, moves topmost to the previous
            // visible row, or to -1 if that row is docked. Indexes here refer to the list after
            // removal.
            if (index == topIx && index > 0)
            {
                topIx = GetPreviousVisibleRowIndex(topIx);
                if(IsDockedRow(topIx))
                    topIx = -1;
                Parent.TopmostRowIndexInternal = topIx;
            }
            Parent.OnRowsChanged(index, ChangeType.Remove);
        }

        /// <summary>
        /// Called when operation on list done.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            // The count changes only when visibility differs between the replaced row and the new
            // one.
            if ((oldValue as Row).Height > 0 && (newValue as Row).Height <= 0)
                m_nVisibleCount--;
            else if ((oldValue as Row).Height <= 0 && (newValue as Row).Height > 0)
                m_nVisibleCount++;
            Parent.OnRowsChanged(index, ChangeType.Other);
        }
        internal void Scale(float scaleFactor)
        {
            foreach (Row r in this.InnerList)
            {
                // Truncates toward zero: 25 px at 1.5 becomes 37. The header row is scaled the
                // same way before layout is updated.
                r.Height = (int)(r.Height * scaleFactor);
            }
            m_HeaderRow.Height = (int)(this.m_HeaderRow.Height * scaleFactor);
            Parent.UpdateLayout();
        }
        internal int VisibleCount
        {
            get { return m_nVisibleCount; }
        }
    }
}
