using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Renvaren.Drawing;
using System.Xml.Serialization;
using System.Collections;




namespace Renvaren.UIElements
{
    ///<summary>
    /// Grid style panel and base class for list panels.
    /// </summary>
    public class UIGridPanel : UIPanel
    {
        public UIGridPanel()
        {
            // The grid places children by their cells, so a child's own layout change need not
            // rearrange the whole panel.
            SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged, false);

            m_columns = new GridPositionCollection(this, true);
            m_rows = new GridPositionCollection(this, false);
        }


        
        public UIGridPanel(UIScrollView src)
            : base(src)
        {
            SetFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged, false);

            m_columns = new GridPositionCollection(this, true);
            m_rows = new GridPositionCollection(this, false);
        }


        private GridPositionCollection m_columns;
        private GridPositionCollection m_rows;

        private int m_ctrlIndex;
        /// <summary>
        /// Starts true so the first area request or rearrange computes row and column bounds before
        /// any child is placed.
        /// </summary>
        private bool m_bRecalculateRowCol = true;
        private Thickness m_childPadding = Thickness.Empty;

        public class GridPositionCollection : System.Collections.CollectionBase, IUISerializable
        {
            private UIGridPanel m_owner;
            private bool m_isColumn;

            public GridPositionCollection(UIGridPanel owner, bool isColumn)
            {
                m_isColumn = isColumn;
                m_owner = owner;
            }

            public int Add(GridLinePosition value)
            {
                return List.Add(value);
            }

            public int Add(double value, GridLineValueType valueType, bool visible)
            {
                return Add(new GridLinePosition(value, valueType, visible));
            }

            public void AddRange(GridLinePosition[] values)
            {
                foreach (GridLinePosition value in values)
                    Add(value);
            }

            public void Insert(int index, GridLinePosition value)
            {
                List.Insert(index, value);
            }

            public void Remove(GridLinePosition value)
            {
                List.Remove(value);
            }

            public bool Contains(GridLinePosition value)
            {
                return List.Contains(value);
            }

            public int IndexOf(GridLinePosition value)
            {
                return List.IndexOf(value);
            }

            [XmlIgnore]
            public GridLinePosition this[int index]
            {
                get
                {
                    if (index < 0 || index >= List.Count)
                        return null;

                    return (GridLinePosition)InnerList[index];
                }
                set
                {
                    // Out-of-range writes are silently ignored.
                    if (index < 0 || index >= List.Count)
                        return;

                    List[index] = value;
                }
            }

            /// <summary>
            /// Only absolute pixel sizes are scaled; percentage and auto (zero) entries are
            /// relative and already follow the panel size.
            /// </summary>
            internal void Scale(float factor)
            {
                foreach (GridLinePosition pos in this)
                {
                    if (pos.ValueType == GridLineValueType.Absolute)
                        pos.Value = pos.Value * factor;
                }
            }

            /// <summary>
            /// Every insert, remove or clear makes the owning panel recompute its cell bounds at
            /// once, so a batch of adds recomputes once per add.
            /// </summary>
            protected override void OnInsertComplete(int index, object value)
            {
                m_owner.OnPositionAdded(value as GridLinePosition, m_isColumn);
                base.OnInsertComplete(index, value);
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                m_owner.OnPositionRemoved(value as GridLinePosition, m_isColumn);
                base.OnRemoveComplete(index, value);
            }

            protected override void OnClearComplete()
            {
                m_owner.OnPositionReset(m_isColumn);
                base.OnClearComplete();
            }

            #region IUISerializable Members

            public void ReadXml(UIReader reader)
            {
                reader.ReadCollection(this, "Grid", typeof(GridLinePosition));
            }

            public void WriteXml(UIWriter writer, string name)
            {
                writer.WriteCollection(this, name, "Grid", false);
            }
            #endregion
        }

        ///<summary>
        /// Returns grid panel column collection
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridPositionCollection Columns
        {
            get
            {
                return m_columns;
            }
        }

        ///<summary>
        /// Returns grid panel row collection
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridPositionCollection Rows
        {
            get
            {
                return m_rows;
            }
        }

        ///<summary>
        /// Dynamically adds row to panel. Added row has autosize property equal to 0.
        /// </summary>
        public void AddRow()
        {
            // A value of 0 marks an auto line that shares whatever space fixed and percentage
            // lines leave over.
            Rows.Add(new GridLinePosition(0));
        }

        ///<summary>
        ///Dynamically adds row to panel.
        /// </summary>
        ///<param name="height"> Specifies starting value of new column.</param>
        ///<param name="percentage"> Specifies whether value should be taken in pixels or in percents.
        /// In percentage mode, defined value is relative size of column - its true value is calculated at rearrange.</param>
        public void AddRow(double height, bool percentage)
        {
            if (percentage)
                Rows.Add(new GridLinePosition(height));
            else
                Rows.Add(new GridLinePosition((int)height));
        }

        ///<summary>
        /// Dynamically adds column to panel. Added column has autosize property equal to 0.
        /// </summary>
        public void AddColumn()
        {
            Columns.Add(new GridLinePosition(0));
        }

        ///<summary>
        ///Dynamically adds column to panel.
        /// </summary>
        ///<param name="width"> Specifies starting value of new column.</param>
        ///<param name="percentage"> Specifies whether value should be taken in pixels or in percents.
        /// In percentage mode, defined value is relative size of column - its true value is calculated at rearrange.</param>
        public void AddColumn(double width, bool percentage)
        {
            if (percentage)
                Columns.Add(new GridLinePosition(width));
            else
                Columns.Add(new GridLinePosition((int)width));
        }

        ///<summary>
        ///Sets wether the column should fill space or not.
        /// </summary>
        ///<param name="col">Column to be set</param>
        ///<param name="bShow"> True to show the column</param>
        public bool ShowColumn(int col, bool bShow)
        {
            // Changes only when the column exists and its visibility differs; the method returns
            // false in every case, so the result carries no information.
            if (col >= 0 && col < m_columns.Count && m_columns[col].Visible != bShow)
            {
                m_columns[col].Visible = bShow;
                m_bRecalculateRowCol = true;
                RecalculateColumnRowValues(true);
                Invalidate();
            }
            return false;
        }

        ///<summary>
        ///Sets wether the row should fill space or not
        /// </summary>
        ///<param name="row">Row to be set</param>
        ///<param name="bShow">True to show the row</param>
        public bool ShowRow(int row, bool bShow)
        {
            // Same rule as ShowColumn: a hidden row keeps its place but gets zero size in
            // RecalculateValues.
            if (row >= 0 && row < m_rows.Count && m_rows[row].Visible != bShow)
            {
                m_rows[row].Visible = bShow;
                m_bRecalculateRowCol = true;
                RecalculateColumnRowValues(true);
                Invalidate();
            }
            return false;
        }

        ///<summary>
        ///Specifies gap around UIPanel's children
        /// </summary>
        [XmlAttribute]
        public Thickness CellPadding
        {
            get { return m_childPadding; }
            set
            {
                if (m_childPadding != value)
                {
                    m_childPadding = value;
                    // While layout is suspended the new padding is stored only and applies at the
                    // next recompute.
                    if (!IsLayoutSuspended)
                    {
                        foreach (UIElement child in Children)
                            ChildPositionChanged(child);
                    }
                }
            }
        }
        private bool ShouldSerializeCellPadding()
        {
            return !m_childPadding.IsEmpty;
        }

        /// <summary>
        /// Gets the position of the control in the grid panel
        /// </summary>
        public GridLocation GetGridPosition(UIElement ctrl)
        {
            if (ctrl != null)
                return ctrl.GridLocation;
            return GridLocation.Empty;
        }

        ///<summary>
        /// Scaling of grid panel hak.
        /// </summary>
        protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {

            // Marked dirty before scaling so the next layout rebuilds bounds from the scaled pixel
            // values; padding scales per axis.
            m_bRecalculateRowCol = true;
            m_columns.Scale(factor.Width);
            m_rows.Scale(factor.Height);
            m_childPadding.Scale(factor.Width, factor.Height);
            base.ScaleElement(factor, specified);
        }
        ///<summary>
        /// Method sets grid position of passed control.
        /// </summary>
        ///<param name="ctrl"> Control with new grid position.</param>
        ///<param name="col"> The zero-based column of the parent Grid in which the control is located.</param>
        ///<param name="row"> The zero-based row of the parent Grid in which the control is located.</param>
        public void SetGridPosition(UIElement ctrl, int col, int row)
        {
            SetGridPosition(ctrl, col, row, 1, 1);
        }

        ///<summary>
        /// Method sets grid position of passed control.
        /// </summary>
        ///<param name="ctrl"> Control with new grid position.</param>
        ///<param name="col"> The zero-based column of the parent Grid in which the control is located.</param>
        ///<param name="row"> The zero-based row of the parent Grid in which the control is located.</param>
        ///<param name="colSpan"> The number of columns in the parent Grid that the control spans across.</param>
        ///<param name="rowSpan"> The number of rows in the parent Grid that the control spans across.</param>
        public void SetGridPosition(UIElement ctrl, int col, int row, int colSpan, int rowSpan)
        {
            SetGridPosition(ctrl, new GridLocation(col, row, colSpan, rowSpan));
        }


        /// <summary>
        /// Sets the position of the control in the grid control
        /// </summary>
        /// <param name="ctrl">Control with new grid position</param>
        /// <param name="gridLocation">The cell and span of the parent Grid in which the control is located</param>
		public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
        {
            if (ctrl != null)
                ctrl.GridLocation = gridLocation;
        }


        internal bool UpdateGridPosition(UIElement ctrl)
        {
            // Nothing is laid out while suspended; template elements trigger the row and column
            // recompute but are never positioned themselves.
            if (!IsLayoutSuspended)
            {
                RecalculateColumnRowValues(false);
                if (!ctrl.IsTemplate)
                    return ChildPositionChanged(ctrl);
            }
            return false;
        }

        protected internal override System.Drawing.Rectangle GetElementArea(UIElement ctrl)
        {
            // Scroll bars keep the base panel placement and ignore the grid.
            if (IsScroller(ctrl))
                return base.GetElementArea(ctrl);

            GridLocation gridPosition = ctrl.GridLocation;
            Size iBounds = ChildrenArea;
            int left = m_childPadding.Left;
            int top = m_childPadding.Top;
            int width = iBounds.Width;
            int height = iBounds.Height;

            int rowCount = Rows.Count;
            int colCount = Columns.Count;
            // Bounds may be stale after a resize or a line change; they must be current before
            // m_from and m_to are read below.
            if (m_bRecalculateRowCol)
                RecalculateColumnRowValues(true);

            if (colCount > 0)
            {
                int iCol = gridPosition.Column;
                // A negative column is clamped to the first one, but a column past the end gives
                // an empty rectangle and so hides the child.
                if (iCol < 0)
                    iCol = 0;
                else if (iCol >= colCount)
                    return System.Drawing.Rectangle.Empty;

                int iLastCol = iCol + gridPosition.ColumnSpan - 1;
                left += Columns[iCol].m_from;

                // When the span runs past the last column, width stays the full children area, so
                // the cell stretches to the right edge.
                if (iLastCol < colCount)
                    width = Columns[iLastCol].m_to;
            }

            // Right stays width minus padding.Right, then subtracting left turns it into a width.
            // Example: area 200, column 50..120, padding 5 gives left 55 and width 120-5-55=60.
            width -= m_childPadding.Right;
            width -= left;

            if (rowCount > 0)
            {
                int iRow = gridPosition.Row;
                if (iRow < 0)
                    iRow = 0;
                else if (iRow >= rowCount) return System.Drawing.Rectangle.Empty;

                int iLasRow = iRow + gridPosition.RowSpan - 1;
                top += Rows[iRow].m_from;

                if (iLasRow < rowCount)
                    height = Rows[iLasRow].m_to;
            }

            height -= m_childPadding.Bottom;
            height -= top;

            return new System.Drawing.Rectangle(left, top, width, height);

        }

        internal override bool ChildPositionChanged(UIElement ctrl)
        {
            System.Drawing.Rectangle area = GetElementArea(ctrl);

            ctrl.SetGridPanelPosition(area, true);
            return true;
        }

        /// <summary>
        /// Runs only when marked dirty and only when the panel has a real, non-empty area;
        /// otherwise the flag stays set and LayoutUpdated asks for a later pass.
        /// </summary>
        private void RecalculateColumnRowValues(bool bRecalculateChildren)
        {
            if (m_bRecalculateRowCol)
            {
                if (!IsLayoutSuspended)
                {
                    Size newContentSize = Size.Empty;
                    Size childrenArea = ChildrenArea;
                    Size vpSize = ContentSize;
                    if (childrenArea.Width > 0 && childrenArea.Height > 0)
                    {
                        // Cleared before the children are repositioned, so GetElementArea calls
                        // from ChildPositionChanged do not start this recalculation again.
                        m_bRecalculateRowCol = false;
                        // The sums of the row and column bounds become the document size, and
                        // scroll direction follows whether that size is larger than the viewport.
                        newContentSize.Height = RecalculateValues(m_rows, childrenArea.Height);
                        newContentSize.Width = RecalculateValues(m_columns, childrenArea.Width);

                        if (SetPanelSize(newContentSize))
                        {
                            ScrollDirection scrollDirection = ScrollDirection.None;

                            newContentSize = DocumentSizeInPixels;
                            if (newContentSize.Width > vpSize.Width && newContentSize.Height > vpSize.Height)
                                scrollDirection = ScrollDirection.BothSingle;
                            else if (newContentSize.Width > vpSize.Width)
                                scrollDirection = ScrollDirection.Horizontal;
                            else if (newContentSize.Height > vpSize.Height)
                                scrollDirection = ScrollDirection.Vertical;

                            TouchScrollDirection = scrollDirection;
                        }
                        if (bRecalculateChildren)
                        {
                            foreach (UIElement child in Children)
                                ChildPositionChanged(child);
                        }
                        return;
                    }
                }
                SetFlags(ElementInternalFlags.LayoutUpdated, true);
            }
        }

        /// <summary>
        /// Maps the desired height of child elements to the actual range of values defined for columns or rows.
        /// </summary>
        private int RecalculateValues(GridPositionCollection values, int size)
        {

            if (values.Count == 0)
                return size;

            int iAuto = 0;
            int iSpace = 0;
            double Percentage = 0;
            double factor = 1; // ak je spolu viac ako 100 percent

            for (int i = 0; i < values.Count; i++)
            {
                GridLinePosition iPos = values[i];
                if (!iPos.m_visible)
                    continue;

                // Reset so that percentage and auto lines start from zero in the second pass.
                iPos.m_to = 0;

                if (iPos.ValueType == GridLineValueType.Percentage)
                {
                    Percentage += iPos.Value;
                    continue;
                }

                if (iPos.Value == 0)
                    iAuto++;
                else
                {
                    iPos.m_to = (int)iPos.Value;
                    iSpace += iPos.m_to;
                    values[i] = iPos;
                }
            }

            // Fixed lines that exceed the size leave nothing, and percentage and auto lines then
            // get 0 rather than negative sizes.
            int have = size - iSpace;
            int from = 0;
            int autoSize = 0;// for auto rozdelenie
            int modulo = 0;
            if (have < 0)
                have = 0;
            else
            {
                // Example: percentages 60 and 60 give factor 100/120, so each gets 50% of the
                // space that is left.
                if (Percentage > 100)
                    factor = 100 / Percentage;

                if (iAuto > 0)
                {
                    // Example: have=300, 40% used, 3 auto lines gives an auto space of 180, so
                    // autoSize is 60 and the last auto line gets the remainder modulo=60 (a 181
                    // split would give 60, 60, 61).
                    double iAutoPercentage = have * (100 - (double)Percentage * factor);
                    int iAutoSpace = (int)(iAutoPercentage / 100);
                    autoSize = iAutoSpace / iAuto;
                    modulo = iAutoSpace - (iAuto - 1) * autoSize;
                }
            }

            for (int i = 0; i < values.Count; i++)
            {
                GridLinePosition iPos = values[i];
                // Hidden lines collapse to zero width at the current offset, so cells spanning
                // them still resolve.
                if (!iPos.m_visible)
                {
                    iPos.m_from = from;
                    iPos.m_to = from;
                    continue;
                }

                if (iPos.ValueType == GridLineValueType.Percentage)
                {
                    double SpacePercentage = have * iPos.Value * factor;
                    iPos.m_to = (int)(SpacePercentage / 100);
                }
                else if (iPos.Value == 0)
                {
                    iAuto--;
                    // Counting down means the last visible auto line takes the remainder, so
                    // rounding leaves no gap.
                    iPos.m_to = (iAuto) == 0 ? modulo : autoSize;
                }

                iPos.m_from = from;
                iPos.m_to += from;

                from = iPos.m_to;
                values[i] = iPos;
            }

            return from;
        }


        protected override UIElementCollection CreateElementCollection()
        {
            return new UIGridPanelElementCollection(this);
        }

        ///<summary>
        ///The element collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new UIGridPanelElementCollection Children
        {
            get
            {
                return (UIGridPanelElementCollection)base.Children;
            }
        }




        protected override System.Drawing.Size OnRearrange(System.Drawing.Size contentSize)
        {
            // A grid with no rows or columns has no content size.
            if (Columns == null || Columns.Count == 0 || Rows == null || Rows.Count == 0)
                return Size.Empty;

            RecalculateColumnRowValues(true);

            return DocumentSize;
        }

        protected override void OnDocumentMinSizeChanged()
        {
            m_bRecalculateRowCol = true;
            base.OnDocumentMinSizeChanged();
        }

        protected internal override void OnLayoutUpdated()
        {
            m_bRecalculateRowCol = true;
            RecalculateColumnRowValues(true);
            base.OnLayoutUpdated();
        }

        protected override void OnResize(Size newCtrlSize)
        {
            // The base resize runs first so ChildrenArea has the new size before the bounds are
            // recomputed.
            m_bRecalculateRowCol = true;
            base.OnResize(newCtrlSize);
            RecalculateColumnRowValues(true);
        }



        public class UIGridPanelElementCollection : UIElementCollection
        {
            public UIGridPanelElementCollection(UIGridPanel parent)
                : base(parent)
            {
            }

            public override int Add(UIElement value)
            {
                // A plain Add puts the element at cell 0,0; OnControlAdded fills cells in order
                // only for elements whose location is still Empty.
                return Add(value, 0, 0);
            }

            public int Add(UIElement value, int col, int row)
            {
                return Add(value, col, row, 1, 1);
            }

            public int Add(UIElement value, int col, int row, int colSpan, int rowSpan)
            {
                return Add(value, new GridLocation(col, row, colSpan, rowSpan));
            }


            /// <summary>
            /// Method adds control and sets its grid position.
            /// </summary>
            ///<param name="value"> Control with new grid position.</param>
            ///<param name="location"> The cell and span of the parent Grid in which the control is located.</param>
			public int Add(UIElement value, GridLocation location)
            {
                // The location is set after the base add, so the element is already a child when
                // its position update runs.
                int retValue = base.Add(value);
                value.GridLocation = location;
                return retValue;
            }

            ///<summary>
            /// Method gets grid position of passed control.
            /// </summary>
            ///<param name="ctrl"> Control whose grid position is returned.</param>
            public GridLocation GetGridPosition(UIElement ctrl)
            {
                if (ctrl != null)
                    return ctrl.GridLocation;
                return GridLocation.Empty;
            }


            /// <summary>
            ///Method sets grid position of passed control 
            /// </summary>
            ///<param name="ctrl"> Control with new grid position.</param>
            ///<param name="gridLocation"> The cell and span of the parent Grid in which the control is located.</param>
            public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
            {
                if (ctrl != null)
                    ctrl.GridLocation = gridLocation;
            }

        }

        ///<summary>
        /// Sets wether the default child behavior is UIElement.LayoutBehaviorRule.Sizeable or not.
        /// </summary>
        ///<param name="element">Sets behavior of this element.</param>
        internal override void SetDefaultChildBehavior(UIElement element)
        {
            element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
        }

        ///<summary>
        /// Called before child is initialized.
        /// </summary>
        /// <param name="element">Initialized child.</param>
        internal override void InitChildLayout(UIElement element)
        {
            element.m_layout = ElementLayout.Empty;
        }



        ///<summary>
        /// Event fired whenever child is added to this panel.
        /// </summary>
        ///<param name="e">UIElementEventArgs containing child.</param>
        protected internal override void OnControlAdded(UIElementEventArgs e)
        {
            // Without a location the element fills cells row by row in add order: with 3 columns
            // the 5th element gets column 1, row 1; with no columns it gets column 0, row
            // m_ctrlIndex.
            if (e.Element != null && e.Element.GridLocation == GridLocation.Empty)
            {
                int columns = m_columns.Count;
                if (columns > 0)
                {
                    int col = m_ctrlIndex % columns;
                    int row = m_ctrlIndex / columns;
                    e.Element.GridLocation = new GridLocation(col, row);
                }
                else
                {
                    e.Element.GridLocation = new GridLocation(0, m_ctrlIndex);
                }
            }

            m_ctrlIndex++;
            base.OnControlAdded(e);
        }
        ///<summary>
        /// Event fired whenever child is removed from this panel.
        /// </summary>
        ///<param name="e">UIElementEventArgs containing removed child.</param>
        protected internal override void OnControlRemoved(UIElementEventArgs e)
        {
            // Counts elements, not their cells, so after a removal later auto-placed elements can
            // land on an occupied cell.
            --m_ctrlIndex;
            base.OnControlRemoved(e);
        }


        protected virtual void OnPositionAdded(GridLinePosition pos, bool isColumn)
        {
            m_bRecalculateRowCol = true;
            RecalculateColumnRowValues(true);
        }

        protected virtual void OnPositionRemoved(GridLinePosition pos, bool isColumn)
        {
            m_bRecalculateRowCol = true;
            RecalculateColumnRowValues(true);
        }

        private void OnPositionReset(bool m_isColumn)
        {
            m_bRecalculateRowCol = true;
            RecalculateColumnRowValues(true);
        }
    }
}
