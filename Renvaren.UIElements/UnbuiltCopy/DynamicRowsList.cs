/*
 * Keeps a per-row height cache for a list view whose rows can differ in height, and turns scroll
 * positions into row indexes and pixel offsets for drawing and hit testing. Each ushort in
 * m_height holds a height in its low 14 bits plus two flag bits marking it measured or custom, and
 * 0 means not yet measured. UnsafeRowHeight and CalculateRowHeight fill entries lazily through the
 * list view's template measuring. Two cached ListRowInfo anchors save walking from row 0: the
 * first visible row serves scroll lookups, and the row reached by walking to the end gives the
 * document height passed to CorrectDocumentHeight. Data-change, reset and height-change methods
 * shift or drop these anchors when heights before them may have moved, and several entry points
 * call ResetAllRows first if the array length no longer matches DataObjectCount.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Provides functionality for DynamicRows in UIListView.
    /// </summary>
    internal class DynamicRowsList
    {
        /// <summary>
        /// Flag bits stored alongside the height in each m_height entry; for example, a measured
        /// height of 40 is stored as 40 | 32768 = 32808, and masking with ~Mask gives back 40.
        /// </summary>
        const ushort MeasuredHeight = 32768;
        /// <summary>
        /// Marks a height set through SetCustomHeight; entries with only this flag survive Reset
        /// and ResetAllRows.
        /// </summary>
        const ushort CustomHeight = 16384;
        const ushort Mask = MeasuredHeight | CustomHeight;

        UIBaseListView m_listView;
        /// <summary>
        /// One entry per data row; a value with neither flag set (in practice 0) means the row must
        /// be measured before its height is used.
        /// </summary>
        ushort[] m_height;
        /// <summary>
        /// Width the heights were measured at; a different width passed to Reset(width, row)
        /// discards all non-custom heights.
        /// </summary>
        int m_contentWidth;

        /// <summary>
        /// Anchor for scroll lookups: index, logical top position and height including vertical
        /// cell padding of the row at the current scroll position; Index -1 means unknown.
        /// </summary>
        ListRowInfo m_firstVisibleRow = ListRowInfo.Empty;
        /// <summary>
        /// After CalculateDraw walks to the end this holds the final data row, so Position + Height
        /// is the document height; Index -1 forces that walk to be considered again.
        /// </summary>
        ListRowInfo m_lastVisibleRow = ListRowInfo.Empty;

        /// <summary>
        /// Set by the first non-negative SetCustomHeight call; while it is false ResetAllRows can
        /// simply allocate a fresh zeroed array.
        /// </summary>
        bool m_bHasCustomHeights;

        public DynamicRowsList(UIBaseListView listView)
        {
            // Must be assigned before ResetAllRows, which reads DataObjectCount from the list view
            // to size the array.
            m_listView = listView;
            ResetAllRows();
        }
        #region Misc Overrides
        public void Reset(int width, int row)
        {
            // A change above the first anchor moves every position after it, so both anchors are
            // dropped; the last row index is cleared in every case so the document end is
            // recomputed.
            if (row < m_firstVisibleRow.Index) { m_firstVisibleRow = ListRowInfo.Empty; m_lastVisibleRow = ListRowInfo.Empty; }
            m_lastVisibleRow.Index = -1;
            // A width change or a row count mismatch invalidates all measured heights; otherwise
            // only the given row is cleared.
            if (m_contentWidth != width || m_height.Length != m_listView.DataObjectCount)
            {//width changed => reset all rows
                m_contentWidth = width;
                ResetAllRows();
            }
            else
            {
                if (row >= 0 && row < m_height.Length)
                    if ((m_height[row] & Mask) != CustomHeight)//keep custom size
                        m_height[row] = 0;
            }
        }
        public void OnDataChanged(ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                    ResetAllRows();
                    break;
                case ListChangedType.ItemAdded:
                    {
                        // Inserting or deleting a row shifts every following position, so both
                        // anchors are dropped before the array is patched.
                        m_lastVisibleRow = m_firstVisibleRow = ListRowInfo.Empty;
                        int cnt = m_listView.DataObjectCount;
                        int oldCnt = m_height.Length;
                        // Only a single insertion is patched in place; for example [a,b,c,d] with
                        // NewIndex 1 becomes [a,0,b,c,d], with the new slot left at 0 so it is
                        // measured later. Any other count difference rebuilds the array.
                        if (cnt - oldCnt == 1)
                        {//one item added
                            Array.Resize<ushort>(ref m_height, cnt);
                            for (int i = cnt - 1; i > e.NewIndex; i--)
                                m_height[i] = m_height[i - 1];
                            m_height[e.NewIndex] = 0;//force recalc
                        }
                        else
                            ResetAllRows();
                    }
                    break;
                case ListChangedType.ItemDeleted:
                    {
                        m_lastVisibleRow = m_firstVisibleRow = ListRowInfo.Empty;
                        int cnt = m_listView.DataObjectCount;
                        int oldCnt = m_height.Length;
                        // Single removal shifts the tail down and trims; for example [a,b,c,d]
                        // with NewIndex 1 becomes [a,c,d].
                        if (cnt - oldCnt == -1)
                        {//one item removed
                            for (int i = e.NewIndex; i < cnt; i++)
                                m_height[i] = m_height[i + 1];
                            Array.Resize<ushort>(ref m_height, cnt);
                        }
                        else
                            ResetAllRows();
                    }
                    break;
                case ListChangedType.ItemMoved:
                    // The heights from the old to the new slot are rotated first, so each height
                    // follows its item.
                    if (m_height.Length == m_listView.DataObjectCount &&
                        e.OldIndex >= 0 && e.OldIndex < m_height.Length &&
                        e.NewIndex >= 0 && e.NewIndex < m_height.Length)
                    {
                        ushort moved = m_height[e.OldIndex];
                        // For example, moving from 2 to 5 shifts entries 3..5 down to 2..4 and
                        // then stores the old entry 2 at slot 5; moving from 5 to 2 shifts 2..4 up
                        // to 3..5.
                        if (e.OldIndex < e.NewIndex)
                            Array.Copy(m_height, e.OldIndex + 1, m_height, e.OldIndex, e.NewIndex - e.OldIndex);
                        else
                            Array.Copy(m_height, e.NewIndex, m_height, e.NewIndex + 1, e.OldIndex - e.NewIndex);
                        m_height[e.NewIndex] = moved;
                    }
                    // Both slots are cleared for remeasuring unless they carry a custom height,
                    // and the anchors are dropped because positions between them may have changed.
                    Reset(e.NewIndex);
                    Reset(e.OldIndex);
                    m_lastVisibleRow = m_firstVisibleRow = ListRowInfo.Empty;
                    break;
                case ListChangedType.ItemChanged:
                    Reset(e.NewIndex);
                    m_lastVisibleRow = m_firstVisibleRow = ListRowInfo.Empty;
                    break;
                default:
                    // Other change types only force a rebuild when the row count no longer
                    // matches.
                    if (m_height.Length != m_listView.DataObjectCount) ResetAllRows();
                    break;
            }
        }
        public void ResetAllRows()
        {
            int cnt = m_listView.DataObjectCount;
            m_lastVisibleRow = m_firstVisibleRow = ListRowInfo.Empty;
            // Without any custom height there is nothing to keep, so a new zeroed array is enough;
            // this also covers the first call from the constructor when m_height is still null.
            if (!m_bHasCustomHeights || m_height == null) //don't need to keep custom heights
                m_height = new ushort[cnt];
            else
            {
                int oldCnt = m_height.Length;
                if (cnt != oldCnt)
                    Array.Resize<ushort>(ref m_height, cnt);
                // need to remove all heights except custom
                for (int i = 0; i < cnt; i++)
                    if ((m_height[i] & Mask) != CustomHeight)
                        m_height[i] = 0;
            }
        }
        /// <summary>
        /// Keeps the cached anchors in step with one row's height change; both sizes arrive with
        /// their flag bits, and the anchor Height fields include vertical padding.
        /// </summary>
        void OnHeightChanged(int row, int newSize, int oldSize)
        {
            // An old value without flags was never measured, so no difference can be applied to
            // positions computed from it.
            bool oldValid = (oldSize & Mask) != 0;
            newSize &= ~Mask;
            oldSize &= ~Mask;

            int diff = newSize - oldSize;
            int pad = m_listView.CellPadding.Vertical;
            // For example, row 3 growing from 40 to 50 while the first anchor is row 5 moves both
            // anchor positions down by 10.
            if (oldValid && diff != 0)
            {
                if (row < m_firstVisibleRow.Index)
                {
                    m_firstVisibleRow.Position += diff;
                    m_lastVisibleRow.Position += diff;
                }
                else if (row == m_firstVisibleRow.Index)
                {
                    m_firstVisibleRow.Height = newSize + pad;
                    if (row == m_lastVisibleRow.Index)
                        m_lastVisibleRow.Height = newSize + pad;
                    else if (row < m_lastVisibleRow.Index)
                        m_lastVisibleRow.Position += diff;
                }
                else if (row < m_lastVisibleRow.Index)
                    m_lastVisibleRow.Position += diff;
                else if (row == m_lastVisibleRow.Index)
                    m_lastVisibleRow.Height = newSize + pad;
                // When the last anchor is the final data row, its bottom edge is the document
                // height, so the new value is pushed to the list view.
                if (m_lastVisibleRow.Index >= 0 && m_lastVisibleRow.Index == m_listView.DataObjectCount - 1)
                    m_listView.CorrectDocumentHeight(m_lastVisibleRow.Position + m_lastVisibleRow.Height);
            }
            else
            {
                // Without a usable difference the end anchor is dropped, and the first anchor too
                // if it lies after the changed row, since its position may now be wrong.
                m_lastVisibleRow = ListRowInfo.Empty;
                if (m_firstVisibleRow.Index > row)
                    m_firstVisibleRow = ListRowInfo.Empty;
            }

            m_listView.InvalidateContent();
        }
        #endregion
        #region Row Measure
        /// <summary>
        /// Called by UIListViewAdapter when template is changed
        /// </summary>
        /// <param name="row"></param>
        /// <param name="template"></param>
        internal void OnTemplateSelected(int row, UIControl template)
        {
            if (m_listView.DataObjectCount != m_height.Length)
                ResetAllRows();
            // Only rows with neither flag are measured here, so measured and custom heights are
            // never overwritten by template selection.
            if (row >= 0 && row < m_height.Length && (m_height[row] & Mask) == 0)//row & not measured
            {
                int newHeight = m_listView.MeasureTemplateHeight(null, template);
                int oldHeight = m_height[row];
                m_height[row] = (ushort)(newHeight | MeasuredHeight);
                // An unmeasured row has a stored value with no flags, so OnHeightChanged takes its
                // invalidating branch rather than shifting positions.
                if (oldHeight != (ushort)newHeight)
                    OnHeightChanged(row, newHeight, oldHeight);
            }
        }
        public void SetCustomHeight(int row, int height)
        {
            if (m_listView.DataObjectCount != m_height.Length)
                ResetAllRows();
            if (row >= 0 && row < m_height.Length)
            {
                int oldHeight = m_height[row];
                int measured;
                // A negative height clears the row back to unmeasured; a non-negative one is
                // stored with the CustomHeight flag.
                if (height < 0)
                    measured = 0;
                else
                {
                    m_bHasCustomHeights = true;
                    measured = height | CustomHeight;
                }
                m_height[row] = (ushort)measured;

                OnHeightChanged(row, measured, oldHeight);
            }
        }
        /// <summary>
        /// Forces measure of one row
        /// </summary>
        /// <param name="row"></param>
        public void Reset(int row)
        {
            // Clears one row's cached height so it is measured again, keeping custom heights.
            if (m_height.Length != m_listView.DataObjectCount)
                ResetAllRows();
            if (row >= 0 && row < m_height.Length)
            {
                ushort val = m_height[row];
                // Changing the selected row or the end anchor row may change the document end, so
                // the end anchor index is cleared to make CalculateDraw reconsider it.
                if (row == m_listView.SelectedIndex || row == m_lastVisibleRow.Index)
                    m_lastVisibleRow.Index = -1;
                if ((val & Mask) != CustomHeight)
                    m_height[row] = 0;
            }
        }
        #endregion
        public int Count { get { return m_height.Length; } }
        /// <summary>
        /// Returns the stored height without flag bits, 0 for a row not yet measured, or -1 for an
        /// index outside the array.
        /// </summary>
        public int this[int index]
        {
            get
            {
                if (index >= 0 && index < m_height.Length)
                    return m_height[index] & ~Mask;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Measure row height.
        /// </summary>
        /// <param name="iIndex">row index</param>
        /// <returns>row height</returns>
        /// <remarks>It assumes 0 <= iIndex < m_height.Length (no index check!)</remarks>
        private int UnsafeRowHeight(Graphics gx, int iIndex)
        {
            // Measures lazily: an entry with neither flag is measured from the row's template and
            // stored with MeasuredHeight, while measured and custom entries are returned as
            // stored.
            ushort val = m_height[iIndex];
            if ((val & Mask) == 0)
            {
                UIControl tmp = m_listView.SelectTemplate(iIndex);
                val = m_height[iIndex] = (ushort)(m_listView.MeasureTemplateHeight(gx, tmp) | MeasuredHeight);
            }
            return val & ~Mask;
        }

        /// <summary>
        /// Gives the height for a row using the given template or the one selected for the row, and
        /// returns 0 for an index outside the array.
        /// </summary>
        public int CalculateRowHeight(Graphics gx, UIControl tmp, int iIndex)
        {
            if (iIndex >= 0 && iIndex < m_height.Length)
            {
                ushort val = m_height[iIndex];
                if (tmp == null)
                    tmp = m_listView.SelectTemplate(iIndex);
                // A stored value is reused only when it equals the template's Height; otherwise a
                // measured value is remeasured, while a custom value is still returned unless the
                // row is selected.
                if ((val & Mask) != 0 && (val & ~Mask) == tmp.Height)
                    return val & ~Mask; //measured or custom
                // The selected row with a non-stretched template is measured on every call and the
                // result is not stored, so the cached height is kept for when it is no longer
                // selected.
                bool bSelected = iIndex == m_listView.SelectedIndex && tmp.VerticalAlignment != VAlignment.Stretch;
                if ((val & CustomHeight) != CustomHeight || bSelected)
                {
                    val = (ushort)m_listView.MeasureTemplateHeight(gx, tmp);
                    if (!bSelected)
                        m_height[iIndex] = (ushort)(val | MeasuredHeight);
                }
                return val & ~Mask;
            }
            return 0;
        }
        /// <summary>
        /// Sums padded heights for rows iFirst..last after clamping the range to the array,
        /// measuring unmeasured rows on the way; an empty range returns 0.
        /// </summary>
        private int CalculateRowHeight(ref Graphics gx, int iFirst, int last, int paddingH)
        {
            int fullHeight = 0;
            if (m_listView.DataObjectCount != m_height.Length)
                ResetAllRows();
            if (iFirst < 0) iFirst = 0;
            if (last >= m_height.Length) last = m_height.Length - 1;
            for (; iFirst <= last; iFirst++)
            {
                int h = UnsafeRowHeight(gx, iFirst);
                fullHeight += h + paddingH;
            }
            return fullHeight;
        }

        public Rectangle GetCellBounds(int iIndex, ref ListViewInfo rowInfo)
        {
            if (iIndex < 0 || iIndex >= m_listView.DataObjectCount)
                return Rectangle.Empty;
            Size size = m_listView.CellSize;
            int vPos;
            int paddingV = m_listView.CellPadding.Vertical;
            // Rows outside the drawn range get an estimate from the uniform cell size, for example
            // row 100 with cell height 40 and padding 4 gives 4400; rows inside are summed exactly
            // from StartLogPos.
            if (iIndex < rowInfo.StartIndex || iIndex > rowInfo.EndIndex)
                vPos = iIndex * (size.Height + paddingV);
            else
            {
                Graphics gx = null;
                vPos = rowInfo.StartLogPos;
                // For example, StartIndex 10 at 400 with rows 10 and 11 of height 30 and 36 and
                // padding 4 gives vPos 400 + 34 + 40 = 474 for row 12.
                vPos += CalculateRowHeight(ref gx, rowInfo.StartIndex, iIndex - 1, paddingV);
                size.Height = CalculateRowHeight(ref gx, iIndex, iIndex, 0);
                if (gx != null) gx.Dispose();
            }
            return new Rectangle(m_listView.CellPadding.Left, m_listView.CellPadding.Top + vPos, size.Width, size.Height);
        }
        /// <summary>
        /// Walks from rowInfo's row to the last data row, leaving rowInfo describing that last row
        /// so its Position + Height is the full logical height.
        /// </summary>
        private void CalculateToEnd(ref ListRowInfo rowInfo, int count)
        {
            int padding = m_listView.CellPadding.Vertical;
            int iStart = rowInfo.Index;
            if (iStart >= 0 && iStart < count)
            {
                Graphics gx = m_listView.ElementContainer.CreateGraphics();
                try
                {
                    // Each step adds the previous padded height to Position; for example, starting
                    // at row 8 at 300 with heights 40, padding 4 and count 10 ends at row 9,
                    // Position 344, Height 44.
                    rowInfo.Height = UnsafeRowHeight(gx, iStart) + padding;
                    while (++iStart < count)
                    {
                        int newHeight = UnsafeRowHeight(gx, iStart);
                        rowInfo.Position += rowInfo.Height;
                        rowInfo.Height = newHeight + padding;
                        rowInfo.Index = iStart;
                    }
                }
                finally
                {
                    if (gx != null) gx.Dispose();
                }
            }
        }
        public bool IsVisible(int index, int posY, int ctrlHeight)
        {
            // The first check compares row indexes and the top pixel position.
            if (index < m_firstVisibleRow.Index || m_firstVisibleRow.Position < posY) return false;
            // The bottom of the end anchor row must also lie within posY + ctrlHeight, and the
            // index must not be past that row.
            posY += ctrlHeight;
            int endPos = m_lastVisibleRow.Position + m_lastVisibleRow.Height;
            if (index > m_lastVisibleRow.Index || endPos > posY) return false;
            return true;
        }

        /// <summary>
        /// Computes index, top position and padded height of a row by walking forward from the
        /// nearest anchor before it, or from row 0 when no anchor lies before the index.
        /// </summary>
        public ListRowInfo GetRowInfo(int index)
        {
            ListRowInfo rowInfo;
            int padding = m_listView.CellPadding.Vertical;
            if (m_lastVisibleRow.Index >= 0 && index > m_lastVisibleRow.Index)
                rowInfo = m_lastVisibleRow;
            else if (index > m_firstVisibleRow.Index)
                rowInfo = m_firstVisibleRow;
            else
                rowInfo = ListRowInfo.Empty;
            Graphics gx = m_listView.ElementContainer.CreateGraphics();
            try
            {
                // Starting from row 0 reads that row without an index check, so this path needs at
                // least one data row.
                if (rowInfo.Index == -1)
                {//empty
                    rowInfo.Index = 0;
                    rowInfo.Position = 0;
                    rowInfo.Height = UnsafeRowHeight(gx, 0) + padding;
                }
                // For example, from anchor row 5 at 200 with Height 44 and row 6 of height 40 with
                // padding 4, row 7 ends up at Position 288.
                for (int i = rowInfo.Index + 1; i <= index; i++)
                {
                    rowInfo.Position += rowInfo.Height;
                    rowInfo.Height = UnsafeRowHeight(gx, i) + padding;
                }
                rowInfo.Index = index;
            }
            finally
            {
                if (gx != null) gx.Dispose();
            }
            return rowInfo;
        }
        /// <summary>
        /// Finds first visible row at the scroll position.
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="scrollPos"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private int FindIndexOnPosition(Graphics gx, int scrollPos, int count)
        {
            if (count == 0)
            {//no data => nothing to do
                m_firstVisibleRow = ListRowInfo.Empty;
                return 0;
            }
            int posY = 0;
            //ok we have some data items, lets try resolve prev first visible item row
            int padding = m_listView.CellPadding.Vertical;
            int i = 0;
            if (m_firstVisibleRow.Index >= 0)
            {
                // An unchanged scroll position reuses the anchor without measuring anything.
                if (scrollPos == m_firstVisibleRow.Position)
                    return m_firstVisibleRow.Index;
                i = m_firstVisibleRow.Index;
                posY = m_firstVisibleRow.Position;
                if (scrollPos < m_firstVisibleRow.Position)
                {//prev row is below view
                    // Scrolling up walks backward from the anchor one row at a time, subtracting
                    // each padded height, while the current row's bottom is not above scrollPos
                    // and row 0 is not reached.
                    while (posY + m_firstVisibleRow.Height >= scrollPos && i > 0)
                    {
                        i--;
                        int newHeight = UnsafeRowHeight(gx, i);
                        m_firstVisibleRow.Height = newHeight + padding;
                        posY -= m_firstVisibleRow.Height;
                    }
                    m_firstVisibleRow.Index = i;
                    m_firstVisibleRow.Position = posY;
                    return i;
                }
            }
            //we have to traverse the list from the beggining
            while (true)
            {
                int newHeight = UnsafeRowHeight(gx, i);
                m_firstVisibleRow.Height = newHeight + padding;
                if (posY + m_firstVisibleRow.Height > scrollPos || i + 1 >= count)
                    break;
                posY += m_firstVisibleRow.Height;
                i++;
            }
            m_firstVisibleRow.Index = i;
            m_firstVisibleRow.Position = posY;
            return i;
        }
        /// <summary>
        /// Advances while the current row's bottom is at or above endPos and a next row exists; on
        /// return the refs describe the row crossing endPos, or the last row.
        /// </summary>
        private void CalculateToEnd(Graphics gx, ref int startIndex, ref int startPos, ref int height, int endPos, int count)
        {
            int padding = m_listView.CellPadding.Vertical;
            // The upper bound becomes the last valid index, so startIndex can never step past the
            // data.
            count = count - 1;
            while (startPos + height <= endPos && startIndex < count)
            {
                startIndex++;
                startPos += height;
                int control = UnsafeRowHeight(gx, startIndex);
                height = control + padding;
            }
        }
        public int CalculateDraw(Graphics gx, ref ListViewInfo rowInfo, ref ListViewDrawInfo draw,
            int scrollPos, int viewOffset, int count, int minViewPos, int maxViewPos)
        {
            // A result of -1 means the document height was not recomputed by this call.
            int fullHeight = -1;
            int extraHeight = 0;
            if (count > m_listView.DataObjectCount)
                count = m_listView.DataObjectCount;
            if (count < m_height.Length || m_height.Length != m_listView.DataObjectCount)
                ResetAllRows();
            // A scroll position inside the leading viewOffset leaves a gap of viewOffset -
            // scrollPos above the rows; past it, the offset is removed to get a row-space
            // position.
            if (scrollPos < viewOffset)
            {
                extraHeight = viewOffset - scrollPos;
                scrollPos = 0;
            }
            else scrollPos -= viewOffset;
            FindIndexOnPosition(gx, scrollPos, count);
            // A first row starting above the scroll position is drawn partly clipped; for example,
            // scrollPos 90 and row position 88 give extraHeight -2.
            if (m_firstVisibleRow.Position < scrollPos) extraHeight -= (scrollPos - m_firstVisibleRow.Position);

            rowInfo.StartIndex = m_firstVisibleRow.Index;
            rowInfo.StartLogPos = m_firstVisibleRow.Position;
            rowInfo.StartViewPos = extraHeight + minViewPos;

            draw.StartDrawIndex = rowInfo.StartIndex;
            draw.StartDrawPos = rowInfo.StartViewPos;

            int height = m_firstVisibleRow.Height;
            // Finds the first row reaching the clip start; height is shared so the next call
            // resumes from the row this one stops at.
            CalculateToEnd(gx, ref draw.StartDrawIndex, ref draw.StartDrawPos, ref height, draw.StartClipPos, count);

            rowInfo.EndIndex = draw.StartDrawIndex;
            rowInfo.EndViewPos = draw.StartDrawPos;

            // Continues from the draw start to maxViewPos to find the last row shown.
            CalculateToEnd(gx, ref rowInfo.EndIndex, ref rowInfo.EndViewPos, ref height, maxViewPos, count);

            if (m_lastVisibleRow.Index < 0)
            {
                // Walking to the end only runs when fewer than 10 rows remain past the visible
                // range or 1.5 times the first row's position exceeds the current document height.
                int meanValBase = rowInfo.StartLogPos * 3 / 2;
                Size size = m_listView.DocumentSize;
                int meanVal = size.Height;

                if (count - rowInfo.EndIndex < 10 || meanValBase > meanVal)
                {//compute logical height
                    ListRowInfo endRow = new ListRowInfo(rowInfo.StartIndex);
                    endRow.Position = rowInfo.StartLogPos;
                    CalculateToEnd(ref endRow, count);
                    m_lastVisibleRow = endRow;
                    m_listView.CorrectDocumentHeight(endRow.Position + endRow.Height);
                    fullHeight = m_listView.DocumentSize.Height;
                }
            }
            // EndViewPos held the top of the last row, so adding its padded height gives the
            // bottom of that partially visible row.
            rowInfo.EndViewPos += height; // last partially visible item
            return fullHeight;
        }

        /// <summary>
        /// Hit-tests a logical y by walking rows from StartIndex; it returns -1 above StartLogPos
        /// or past the last row, and StartIndex when y equals StartLogPos.
        /// </summary>
        public int GetRowAtPosition(int y, ref ListViewInfo rowInfo)
        {
            if (y >= rowInfo.StartLogPos)
            {
                Graphics gx = null;
                int padding = m_listView.CellPadding.Vertical;
                int posY = rowInfo.StartLogPos;
                int row = rowInfo.StartIndex;
                int rows = m_listView.DataObjectCount;
                int iIndex = row;
                int rowH;
                while (y > posY)
                {
                    // For example, StartLogPos 400, rows 30 high with padding 4 and y 450: row 10
                    // spans 400..434, row 11 spans 434..468, so 11 is returned.
                    rowH = CalculateRowHeight(ref gx, row, row, padding);
                    iIndex = row;
                    if (y < posY + rowH)
                        break;
                    if (++row >= rows) { iIndex = -1; break; }
                    posY += rowH;
                }
                if (gx != null) gx.Dispose();
                return iIndex;
            }
            return -1;
        }
        /// <summary>
        /// Provides the Array.Resize used in this class: it allocates a new array for null, keeps
        /// the array when the size is unchanged, and otherwise copies the first min(old, new)
        /// entries, leaving added slots at 0 so those rows count as unmeasured.
        /// </summary>
        static class Array
        {
            /// <summary>
            /// Resizes an array copying old data if neccessary
            /// </summary>
            /// <typeparam name="T">Array item type</typeparam>
            /// <param name="array">The array to resize</param>
            /// <param name="newSize">New size of array</param>
            public static void Resize<T>(ref T[] array, int newSize)
            {
                if (newSize < 0)
                    throw new ArgumentOutOfRangeException("newSize");
                T[] arr = array;
                if (arr == null)
                    array = new T[newSize];
                else if (arr.Length != newSize)
                {
                    T[] copy = new T[newSize];
                    System.Array.Copy(arr, 0, copy, 0, arr.Length > newSize ? newSize : arr.Length);
                    array = copy;
                }
            }
        }
    }
}
