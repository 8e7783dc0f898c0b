// Stand-in for DevExpress (not served by any registry): the grid view, drawn into a WinForms DataGridView with group rows, footer, sorting, focus, selection and master-detail.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        private DataGridView _table;
        private bool _syncing;
        private Action _pendingPush;
        private bool _postingEditor;
        private List<GridColumn> _shownColumns = new List<GridColumn>();
        private readonly Dictionary<int, BaseView> _detailViews = new Dictionary<int, BaseView>();
        private readonly HashSet<int> _expandedMasterRows = new HashSet<int>();

        public GridView() { }

        public GridView(GridControl grid) : base(grid) { }

        protected override string ViewName { get { return "GridView"; } }

        public new GridOptionsSelection OptionsSelection { get { return (GridOptionsSelection)base.OptionsSelection; } }

        public new GridOptionsBehavior OptionsBehavior { get { return (GridOptionsBehavior)base.OptionsBehavior; } }

        internal override ColumnViewOptionsSelection CreateOptionsSelection() { return new GridOptionsSelection(); }

        internal override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new GridOptionsBehavior(); }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();

        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        /// <summary>
        /// The default here is "{0}: {1}", and GroupInfo appends the row count in brackets on its
        /// own. DevExpress's default is "{0}: [#image]{1} {2}", with the group summary text in {2}.
        /// </summary>
        public string GroupFormat { get; set; } = "{0}: {1}";

        public event RowStyleEventHandler RowStyle;
        public event RowClickEventHandler RowClick;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption;
        public event EventHandler EndGrouping;
        public event EventHandler StartGrouping;

        // Grouping

        public List<GridColumn> GroupedColumns
        {
            get { return Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList(); }
        }

        /// <summary>Number of grouped columns; setting it groups the rows by the first sorted columns.</summary>
        public int GroupCount
        {
            get { return GroupedColumns.Count; }
            set
            {
                _sortGroupCount = value;
                ApplySortGroups();
            }
        }

        private int _sortGroupCount;

        internal override void ApplySortGroups()
        {
            BeginUpdate();
            for (int i = 0; i < SortInfo.Count; i++) SortInfo[i].Column.GroupIndex = i < _sortGroupCount ? i : -1;
            EndUpdate();
        }

        internal override bool IsColumnShown(GridColumn column)
        {
            return column.GroupIndex < 0 || OptionsView.ShowGroupedColumns;
        }

        internal override bool AutoExpandGroups { get { return OptionsBehavior.AutoExpandAllGroups; } }

        internal override void OnSortChanged()
        {
            if (IsLocked) return;
            StartGrouping?.Invoke(this, EventArgs.Empty);
            base.OnSortChanged();
            OnLayoutChanged();
            EndGrouping?.Invoke(this, EventArgs.Empty);
        }

        public object GetGroupRowValue(int rowHandle) { return Data.GetGroupRowValue(rowHandle); }

        public object GetGroupRowValue(int rowHandle, GridColumn column)
        {
            GroupRow group = Data.GetGroup(rowHandle);
            if (group == null) return null;
            if (column == null || string.Equals(group.FieldName, column.FieldName, StringComparison.OrdinalIgnoreCase)) return group.Value;
            // A column grouped higher up: the value is the same for every row of this group.
            return group.DataCount > 0 ? Data.GetValue(group.FirstDataHandle, column.FieldName) : null;
        }

        public int GetRowLevel(int rowHandle)
        {
            GroupRow group = Data.GetGroup(rowHandle);
            return group != null ? group.Level : GroupCount;
        }

        public int GetChildRowCount(int rowHandle) { return Data.GetDataHandles(rowHandle).Count(); }

        public bool GetRowExpanded(int rowHandle) { return Data.IsExpanded(rowHandle); }

        public void SetRowExpanded(int rowHandle, bool expanded) { SetRowExpanded(rowHandle, expanded, false); }

        public void SetRowExpanded(int rowHandle, bool expanded, bool recursive)
        {
            Data.SetExpanded(rowHandle, expanded, recursive);
            RefreshTable();
        }

        public void ExpandAllGroups()
        {
            Data.SetAllExpanded(true);
            RefreshTable();
        }

        public void CollapseAllGroups()
        {
            Data.SetAllExpanded(false);
            RefreshTable();
        }

        public void ClearGrouping()
        {
            BeginUpdate();
            foreach (GridColumn column in Columns) column.GroupIndex = -1;
            EndUpdate();
        }

        public int TopRowIndex
        {
            get { return _table != null && _table.RowCount > 0 ? Math.Max(0, _table.FirstDisplayedScrollingRowIndex) : 0; }
            set { if (_table != null && value >= 0 && value < _table.RowCount) _table.FirstDisplayedScrollingRowIndex = value; }
        }

        // Master-detail: a row's detail is the child list named by the grid's level tree.

        internal GridLevelNode DetailLevel
        {
            get
            {
                if (!OptionsDetail.EnableMasterViewMode || GridControl == null || ParentView != null) return null;
                return GridControl.LevelTree.Nodes.FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns 1 for every row once the level tree has a node, without looking at the row
        /// itself, and only the first node is ever used. DevExpress counts each relation the master
        /// row actually has.
        /// </summary>
        public int GetRelationCount(int rowHandle) { return DetailLevel == null ? 0 : 1; }

        public int GetVisibleDetailRelationIndex(int rowHandle) { return 0; }

        public string GetRelationName(int rowHandle, int relationIndex)
        {
            GridLevelNode level = DetailLevel;
            if (level == null) return null;
            var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, level.RelationName);
            MasterRowGetRelationName?.Invoke(this, e);
            return e.RelationName;
        }

        public string GetRelationDisplayName(int rowHandle, int relationIndex)
        {
            var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex, GetRelationName(rowHandle, relationIndex));
            MasterRowGetRelationDisplayCaption?.Invoke(this, e);
            return e.RelationName;
        }

        /// <summary>The child rows of a master row under the relation: a data relation, a list column or a list property.</summary>
        internal object GetChildList(int rowHandle, string relationName)
        {
            object row = GetRow(rowHandle);
            if (row == null || string.IsNullOrEmpty(relationName)) return null;
            if (row is System.Data.DataRowView rowView)
            {
                if (rowView.Row.Table.ChildRelations.Contains(relationName)) return rowView.CreateChildView(relationName);
                if (rowView.Row.Table.Columns.Contains(relationName)) return rowView.Row[relationName] as IEnumerable;
                return null;
            }
            return TypeDescriptor.GetProperties(row).Find(relationName, true)?.GetValue(row) as IEnumerable;
        }

        public bool GetMasterRowExpanded(int rowHandle) { return _expandedMasterRows.Contains(rowHandle); }

        public void SetMasterRowExpanded(int rowHandle, bool expanded)
        {
            if (!IsDataRow(rowHandle) || DetailLevel == null) return;
            if (expanded)
            {
                _expandedMasterRows.Add(rowHandle);
                GetDetailView(rowHandle, 0);
            }
            else
            {
                _expandedMasterRows.Remove(rowHandle);
                _detailViews.Remove(rowHandle);
            }
            GridControl?.ShowDetail(this);
        }

        public void ExpandMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, true); }

        public void CollapseMasterRow(int rowHandle) { SetMasterRowExpanded(rowHandle, false); }

        /// <summary>The level's template view, bound to the child rows of the given master row.</summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            // Builds a view for any data row, whether or not it is expanded. It binds the level's
            // template object itself, so every master row shares and rebinds one instance.
            // DevExpress returns the clone made for an expanded master row, and null for a
            // collapsed one.
            GridLevelNode level = DetailLevel;
            if (level?.LevelTemplate == null || !IsDataRow(rowHandle)) return null;
            object children = GetChildList(rowHandle, GetRelationName(rowHandle, relationIndex));
            if (children == null && !OptionsDetail.AllowExpandEmptyDetails) return null;
            BaseView detail = level.LevelTemplate;
            detail.ParentView = this;
            detail.SourceRowHandle = rowHandle;
            detail.GridControl = GridControl;
            detail.SetDataSource(children, null);
            _detailViews[rowHandle] = detail;
            return detail;
        }

        /// <summary>The detail view shown for the focused master row.</summary>
        internal BaseView FocusedDetailView
        {
            get { return DetailLevel == null || !IsDataRow(FocusedRowHandle) ? null : GetDetailView(FocusedRowHandle, 0); }
        }

        // Hit testing, in the coordinates of the table the view is drawn in.

        public GridHitInfo CalcHitInfo(Point point)
        {
            GridHitInfo info = NewHitInfo();
            info.View = this;
            if (_table == null) return info;
            DataGridView.HitTestInfo hit = _table.HitTest(point.X, point.Y);
            if (hit.ColumnIndex >= 0 && hit.ColumnIndex < _shownColumns.Count) info.Column = _shownColumns[hit.ColumnIndex];
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.RowHandle = HandleOfTableRow(hit.RowIndex);
                    info.HitTest = info.RowHandle == InvalidRowHandle ? GridHitTest.Footer : (info.RowHandle < 0 ? GridHitTest.Row : GridHitTest.RowCell);
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.RowHandle = HandleOfTableRow(hit.RowIndex);
                    info.HitTest = GridHitTest.RowIndicator;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.HitTest = GridHitTest.Column;
                    break;
                default:
                    info.HitTest = GridHitTest.EmptyRow;
                    break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        internal virtual GridHitInfo NewHitInfo() { return new GridHitInfo(); }

        // Drawing into the table

        private int HandleOfTableRow(int tableRow)
        {
            return tableRow >= 0 && tableRow < Data.VisibleIndexes.Count ? Data.VisibleIndexes[tableRow] : InvalidRowHandle;
        }

        private bool HasFooter { get { return OptionsView.ShowFooter && _shownColumns.Any(c => c.Summary.Count > 0); } }

        internal DataGridView Table { get { return _table; } }

        internal override void Attach(DataGridView table)
        {
            if (_table == table) return;
            if (_table != null) Unhook(_table);
            _table = table;
            if (_table == null) return;
            Hook(_table);
            OnLayoutChanged();
        }

        private void Hook(DataGridView t)
        {
            t.CellValueNeeded += Table_CellValueNeeded;
            t.CellValuePushed += Table_CellValuePushed;
            t.CellFormatting += Table_CellFormatting;
            t.RowPostPaint += Table_RowPostPaint;
            t.CellClick += Table_CellClick;
            t.CellMouseClick += Table_CellMouseClick;
            t.CellBeginEdit += Table_CellBeginEdit;
            t.EditingControlShowing += Table_EditingControlShowing;
            t.CellEndEdit += Table_CellEndEdit;
            t.ColumnHeaderMouseClick += Table_ColumnHeaderMouseClick;
            t.CurrentCellChanged += Table_CurrentCellChanged;
            t.SelectionChanged += Table_SelectionChanged;
            t.DataError += Table_DataError;
            t.MouseDown += Table_MouseDown;
            t.MouseUp += Table_MouseUp;
            t.MouseMove += Table_MouseMove;
            t.KeyDown += Table_KeyDown;
            t.KeyUp += Table_KeyUp;
            t.Click += Table_Click;
            t.DoubleClick += Table_DoubleClick;
            t.Enter += Table_Enter;
            t.HandleCreated += Table_HandleCreated;
        }

        private void Unhook(DataGridView t)
        {
            t.CellValueNeeded -= Table_CellValueNeeded;
            t.CellValuePushed -= Table_CellValuePushed;
            t.CellFormatting -= Table_CellFormatting;
            t.RowPostPaint -= Table_RowPostPaint;
            t.CellClick -= Table_CellClick;
            t.CellMouseClick -= Table_CellMouseClick;
            t.CellBeginEdit -= Table_CellBeginEdit;
            t.EditingControlShowing -= Table_EditingControlShowing;
            t.CellEndEdit -= Table_CellEndEdit;
            t.ColumnHeaderMouseClick -= Table_ColumnHeaderMouseClick;
            t.CurrentCellChanged -= Table_CurrentCellChanged;
            t.SelectionChanged -= Table_SelectionChanged;
            t.DataError -= Table_DataError;
            t.MouseDown -= Table_MouseDown;
            t.MouseUp -= Table_MouseUp;
            t.MouseMove -= Table_MouseMove;
            t.KeyDown -= Table_KeyDown;
            t.KeyUp -= Table_KeyUp;
            t.Click -= Table_Click;
            t.DoubleClick -= Table_DoubleClick;
            t.Enter -= Table_Enter;
            t.HandleCreated -= Table_HandleCreated;
        }

        internal virtual string ColumnHeaderText(GridColumn column) { return column.Caption; }

        private RepositoryItem EditorOf(GridColumn column, int rowHandle)
        {
            RepositoryItem item = column.ColumnEdit;
            if (CustomRowCellEdit != null && IsDataRow(rowHandle))
            {
                var e = new CustomRowCellEditEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), item);
                CustomRowCellEdit(this, e);
                item = e.RepositoryItem;
            }
            return item;
        }

        private bool ColumnReadOnly(GridColumn column)
        {
            return !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit
                || (column.ColumnEdit != null && column.ColumnEdit.ReadOnly);
        }

        /// <summary>Makes the table's columns from the visible grid columns.</summary>
        internal override void OnLayoutChanged()
        {
            if (_table == null || IsLocked) return;
            _syncing = true;
            try
            {
                _shownColumns = VisibleColumns;
                _table.SuspendLayout();
                _table.Columns.Clear();
                _table.VirtualMode = true;
                _table.AutoGenerateColumns = false;
                _table.AllowUserToAddRows = false;
                _table.AllowUserToDeleteRows = false;
                _table.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
                _table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                _table.MultiSelect = OptionsSelection.MultiSelect;
                _table.RowHeadersVisible = OptionsView.ShowIndicator;
                _table.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                _table.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                _table.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                foreach (GridColumn column in _shownColumns)
                {
                    DataGridViewColumn tableColumn = MakeTableColumn(column);
                    tableColumn.Name = column.Name;
                    tableColumn.HeaderText = ColumnHeaderText(column);
                    tableColumn.Width = Math.Max(column.Width, 20);
                    // With auto width the columns share the table's width in proportion to their own widths.
                    tableColumn.FillWeight = Math.Max(column.Width, 20);
                    tableColumn.MinimumWidth = Math.Max(column.MinWidth, 5);
                    tableColumn.ReadOnly = ColumnReadOnly(column);
                    tableColumn.SortMode = column.OptionsColumn.AllowSort != DefaultBoolean.False && OptionsCustomization.AllowSort
                        ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
                    column.AppearanceCell.ApplyTo(tableColumn.DefaultCellStyle);
                    column.AppearanceHeader.ApplyTo(tableColumn.HeaderCell.Style);
                    if (!string.IsNullOrEmpty(column.ToolTip)) tableColumn.ToolTipText = column.ToolTip;
                    _table.Columns.Add(tableColumn);
                }
                ShowSortGlyphs();
                _table.ResumeLayout();
            }
            finally { _syncing = false; }
            RefreshTable();
        }

        private DataGridViewColumn MakeTableColumn(GridColumn column)
        {
            RepositoryItem edit = column.ColumnEdit;
            if (edit is RepositoryItemCheckEdit || (edit == null && (column.ColumnType == typeof(bool) || column.ColumnType == typeof(bool?))))
                return new DataGridViewCheckBoxColumn { ThreeState = column.ColumnType == typeof(bool?) };
            if (edit is RepositoryItemPictureEdit || (edit == null && column.ColumnType != null && typeof(Image).IsAssignableFrom(column.ColumnType)))
            {
                var images = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                images.DefaultCellStyle.NullValue = null;
                return images;
            }
            return new DataGridViewTextBoxColumn();
        }

        private void ShowSortGlyphs()
        {
            for (int i = 0; i < _shownColumns.Count && i < _table.Columns.Count; i++)
            {
                ColumnSortOrder order = _shownColumns[i].SortOrder;
                _table.Columns[i].HeaderCell.SortGlyphDirection = order == ColumnSortOrder.Ascending ? SortOrder.Ascending
                    : order == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            }
        }

        internal override void OnDataChanged()
        {
            base.OnDataChanged();
            RefreshTable();
        }

        /// <summary>Sets the table's row count and redraws it, keeping focus and selection.</summary>
        internal void RefreshTable()
        {
            if (_table == null || IsLocked || _table.Columns.Count != _shownColumns.Count) return;
            _syncing = true;
            try
            {
                int rows = Data.VisibleIndexes.Count + (HasFooter ? 1 : 0);
                if (_table.IsCurrentCellInEditMode) _table.CancelEdit();
                if (_table.RowCount != rows && _table.Columns.Count > 0)
                {
                    // The current cell and selection are let go first while their rows still exist.
                    if (_table.CurrentCell != null) _table.CurrentCell = null;
                    _table.ClearSelection();
                    _table.Rows.Clear();
                    if (rows > 0) _table.Rows.Add(rows);
                }
                ShowSortGlyphs();
                ShowFocus();
                ShowSelectionInTable();
                _table.Invalidate();
            }
            finally { _syncing = false; }
            GridControl?.ShowDetail(this);
        }

        public override void RefreshRow(int rowHandle)
        {
            int row = GetVisibleIndex(rowHandle);
            if (_table != null && row >= 0 && row < _table.RowCount) _table.InvalidateRow(row);
        }

        public override void LayoutChanged() { OnLayoutChanged(); }

        public override void Invalidate() { _table?.Invalidate(); }

        public void BestFitColumns()
        {
            _table?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public override bool PostEditor()
        {
            FlushPendingPush();
            if (_table == null || !_table.IsCurrentCellInEditMode) return true;
            _postingEditor = true;
            try { return _table.CommitEdit(DataGridViewDataErrorContexts.Commit); }
            finally { _postingEditor = false; }
        }

        public override void CloseEditor()
        {
            FlushPendingPush();
            if (_table == null) return;
            _postingEditor = true;
            try { _table.EndEdit(); }
            finally { _postingEditor = false; }
        }

        public override void ShowEditor() { _table?.BeginEdit(true); }

        internal override void OnFocusedCellChanged()
        {
            if (_table == null || _syncing) return;
            _syncing = true;
            try
            {
                ShowFocus();
                ShowSelectionInTable();
            }
            finally { _syncing = false; }
        }

        private void ShowFocus()
        {
            int row = GetVisibleIndex(FocusedRowHandle);
            // A table without a window yet gets its current cell when it is shown.
            if (!_table.IsHandleCreated || row < 0 || row >= _table.RowCount || _table.Columns.Count == 0) return;
            int column = Math.Max(0, FocusedColumn == null ? 0 : _shownColumns.IndexOf(FocusedColumn));
            if (!_table.Columns[column].Visible) return;
            DataGridViewCell cell = _table[column, row];
            if (_table.CurrentCell != cell)
            {
                try { _table.CurrentCell = cell; }
                catch (InvalidOperationException) { }
            }
        }

        internal override void ShowSelection()
        {
            if (_table == null || _syncing) return;
            _syncing = true;
            try { ShowSelectionInTable(); }
            finally { _syncing = false; }
        }

        /// <summary>Highlights the focused row and, with multi-select, the selected rows; the table's own selection is let go.</summary>
        private void ShowSelectionInTable()
        {
            var shown = new HashSet<int>();
            int focused = GetVisibleIndex(FocusedRowHandle);
            if (focused >= 0) shown.Add(focused);
            if (OptionsSelection.MultiSelect)
                for (int i = 0; i < Data.VisibleIndexes.Count; i++)
                    if (IsRowSelected(Data.VisibleIndexes[i])) shown.Add(i);
            foreach (DataGridViewRow row in _table.SelectedRows.Cast<DataGridViewRow>().ToList())
                if (!shown.Contains(row.Index)) row.Selected = false;
            foreach (int i in shown)
                if (i < _table.RowCount && !_table.Rows[i].Selected) _table.Rows[i].Selected = true;
        }

        private RowStyleEventArgs RowAppearance(int rowHandle, int tableRow)
        {
            AppearanceObject appearance = new AppearanceObject();
            if (OptionsView.EnableAppearanceEvenRow && tableRow % 2 == 0 && Appearance.EvenRow.Options.UseBackColor)
                appearance.BackColor = Appearance.EvenRow.BackColor;
            else if (OptionsView.EnableAppearanceOddRow && tableRow % 2 == 1)
                appearance.BackColor = Appearance.OddRow.Options.UseBackColor ? Appearance.OddRow.BackColor : Color.FromArgb(242, 242, 242);
            else if (Appearance.EvenRow.Options.UseBackColor && tableRow % 2 == 0)
                appearance.BackColor = Appearance.EvenRow.BackColor;
            var e = new RowStyleEventArgs(rowHandle, appearance);
            RowStyle?.Invoke(this, e);
            return e;
        }

        private GridGroupRowInfo GroupInfo(int rowHandle, AppearanceObject appearance)
        {
            GroupRow group = Data.GetGroup(rowHandle);
            GridColumn column = Columns[group.FieldName];
            string valueText = column != null ? column.DisplayFormat.GetDisplayText(group.Value) : Convert.ToString(group.Value);
            var info = new GridGroupRowInfo
            {
                RowHandle = rowHandle, Column = column, EditValue = group.Value, Level = group.Level,
                GroupText = string.Format(GroupFormat, column?.Caption ?? group.FieldName, valueText) + " (" + group.DataCount + ")"
            };
            CustomDrawGroupRow?.Invoke(this, new RowObjectCustomDrawEventArgs(rowHandle, info, appearance));
            return info;
        }

        private FooterCellInfoArgs FooterInfo(GridColumn column)
        {
            // Only the column's first summary item is computed and shown, and summary types other
            // than the five below, such as Custom, give null. DevExpress can show several summary
            // items in one footer cell.
            GridColumnSummaryItem item = column.Summary.FirstOrDefault();
            if (item == null) return null;
            List<object> values = Enumerable.Range(0, DataRowCount).Select(h => GetRowCellValue(h, item.FieldName ?? column.FieldName))
                .Where(v => v != null && !(v is DBNull)).ToList();
            object result = null;
            switch (item.SummaryType)
            {
                case SummaryItemType.Count: result = values.Count; break;
                case SummaryItemType.Sum: result = values.Sum(v => Convert.ToDouble(v)); break;
                case SummaryItemType.Average: result = values.Count == 0 ? null : values.Average(v => Convert.ToDouble(v)); break;
                case SummaryItemType.Min: result = values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(CurrencyDataController.CompareValues)).First(); break;
                case SummaryItemType.Max: result = values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(CurrencyDataController.CompareValues)).Last(); break;
            }
            item.SummaryValue = result;
            var info = new FooterCellInfoArgs { Column = column, Value = result };
            info.DisplayText = string.IsNullOrEmpty(item.DisplayFormat) ? column.DisplayFormat.GetDisplayText(result)
                : string.Format(item.DisplayFormat, result);
            CustomDrawFooterCell?.Invoke(this, new FooterCellCustomDrawEventArgs(column, info, new AppearanceObject()));
            return info;
        }

        private void Table_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= _shownColumns.Count) return;
            GridColumn column = _shownColumns[e.ColumnIndex];
            if (e.RowIndex >= Data.VisibleIndexes.Count)
            {
                e.Value = FooterInfo(column)?.DisplayText;
                return;
            }
            int handle = HandleOfTableRow(e.RowIndex);
            if (handle < 0) { e.Value = null; return; }
            if (_table.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn || _table.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                object value = GetRowCellValue(handle, column);
                e.Value = value is DBNull ? null : value;
                return;
            }
            e.Value = GetRowCellDisplayText(handle, column);
        }

        private void Table_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            int handle = HandleOfTableRow(e.RowIndex);
            if (handle < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= _shownColumns.Count) return;
            GridColumn column = _shownColumns[e.ColumnIndex];
            object value = e.Value;
            RepositoryItem edit = EditorOf(column, handle);
            if (edit != null && value is string text) value = edit.ParseEditValue(text, column.ColumnType);
            FlushPendingPush();
            _pendingPush = () =>
            {
                try { SetRowCellValue(handle, column, value); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException) { }
            };
            // The value reaches the data source once the table has ended the edit, as CellValueChanged handlers
            // may reload the rows; PostEditor hands it on at once.
            if (_postingEditor || !_table.IsHandleCreated) FlushPendingPush();
            else _table.BeginInvoke(FlushPendingPush);
        }

        private void FlushPendingPush()
        {
            Action push = _pendingPush;
            _pendingPush = null;
            push?.Invoke();
        }

        private void Table_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.RowIndex >= Data.VisibleIndexes.Count)
            {
                e.CellStyle.Font = new Font(_table.Font, FontStyle.Bold);
                e.CellStyle.BackColor = SystemColors.Control;
                return;
            }
            int handle = HandleOfTableRow(e.RowIndex);
            if (handle < 0) return;
            RowStyleEventArgs style = RowAppearance(handle, e.RowIndex);
            style.Appearance.ApplyTo(e.CellStyle);
            // A row style of high priority, or a focused row the options keep plain, is drawn in its own colours.
            if (style.HighPriority || (!OptionsSelection.EnableAppearanceFocusedRow && handle == FocusedRowHandle
                && (!OptionsSelection.MultiSelect || !IsRowSelected(handle))))
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        /// <summary>Draws a group row across the table as one band of text, indented by its level.</summary>
        private void Table_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            int handle = HandleOfTableRow(e.RowIndex);
            if (handle >= 0 || handle == InvalidRowHandle) return;
            AppearanceObject appearance = new AppearanceObject();
            GridGroupRowInfo info = GroupInfo(handle, appearance);
            Rectangle bounds = e.RowBounds;
            if (_table.RowHeadersVisible) { bounds.X += _table.RowHeadersWidth; bounds.Width -= _table.RowHeadersWidth; }
            bounds.Width = Math.Min(bounds.Width, _table.ClientSize.Width);
            bool selected = _table.Rows[e.RowIndex].Selected;
            Color back = selected ? SystemColors.Highlight : (appearance.Options.UseBackColor ? appearance.BackColor : SystemColors.ControlLight);
            using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, bounds);
            Font font = appearance.Options.UseFont ? appearance.Font : new Font(_table.Font, FontStyle.Bold);
            string mark = Data.IsExpanded(handle) ? "\u25BC " : "\u25BA ";
            Rectangle textBounds = new Rectangle(bounds.X + 4 + info.Level * 16, bounds.Y, bounds.Width - 8 - info.Level * 16, bounds.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                | (appearance.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, mark + info.GroupText, font, textBounds, selected ? SystemColors.HighlightText : SystemColors.ControlText, flags);
        }

        private void Table_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int handle = HandleOfTableRow(e.RowIndex);
            if (Data.IsGroupRowHandle(handle))
            {
                SetRowExpanded(handle, !GetRowExpanded(handle));
                return;
            }
            if (!IsDataRow(handle) || e.ColumnIndex < 0 || e.ColumnIndex >= _shownColumns.Count) return;
            GridColumn column = _shownColumns[e.ColumnIndex];
            if (ColumnReadOnly(column)) return;
            RepositoryItem edit = EditorOf(column, handle);
            if (edit is RepositoryItemPopupContainerEdit popupItem)
            {
                Rectangle cell = _table.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                var editor = new XtraEditors.PopupContainerEdit(popupItem) { EditValue = GetRowCellValue(handle, column) };
                editor.ShowPopupAt(_table, new Point(cell.Left, cell.Bottom), value => SetRowCellValue(handle, column, value));
            }
            else if (edit is RepositoryItemLookUpEdit lookUp)
            {
                Rectangle cell = _table.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                lookUp.ShowListAt(_table, cell, GetRowCellValue(handle, column), value => SetRowCellValue(handle, column, value));
            }
        }

        private void Table_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            int handle = HandleOfTableRow(e.RowIndex);
            Rectangle cell = _table.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var mouse = new MouseEventArgs(e.Button, e.Clicks, cell.Left + e.X, cell.Top + e.Y, e.Delta);
            RowClick?.Invoke(this, new RowClickEventArgs(mouse, handle));
        }

        private void Table_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int handle = HandleOfTableRow(e.RowIndex);
            if (!IsDataRow(handle)) { e.Cancel = true; return; }
            RepositoryItem edit = EditorOf(_shownColumns[e.ColumnIndex], handle);
            if (edit is RepositoryItemPopupContainerEdit || edit is RepositoryItemLookUpEdit || (edit != null && edit.ReadOnly)) e.Cancel = true;
        }

        private void Table_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            int handle = HandleOfTableRow(_table.CurrentCell.RowIndex);
            GridColumn column = _shownColumns[_table.CurrentCell.ColumnIndex];
            object value = GetRowCellValue(handle, column);
            // The editor starts with the raw value, not the formatted text, so it parses back unchanged.
            if (e.Control is TextBox box && value != null && !(value is DBNull))
                box.Text = value is IFormattable f && !(value is DateTime) ? f.ToString(null, System.Globalization.CultureInfo.CurrentCulture) : Convert.ToString(value);
            IsEditing = true;
            RaiseShownEditor();
        }

        private void Table_CellEndEdit(object sender, DataGridViewCellEventArgs e) { IsEditing = false; }

        private void Table_DataError(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; }

        private void Table_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= _shownColumns.Count) return;
            GridColumn column = _shownColumns[e.ColumnIndex];
            if (column.OptionsColumn.AllowSort == DefaultBoolean.False || !OptionsCustomization.AllowSort) return;
            // A header click only toggles between ascending and descending, with Shift keeping the
            // other sorts. There is no Ctrl+click that clears a column's sort, as DevExpress has.
            ColumnSortOrder next = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            BeginUpdate();
            if ((Control.ModifierKeys & Keys.Shift) == 0)
                foreach (GridColumn other in Columns.Where(c => c != column && c.GroupIndex < 0)) other.SortOrder = ColumnSortOrder.None;
            column.SortOrder = next;
            EndUpdate();
        }

        private void Table_CurrentCellChanged(object sender, EventArgs e)
        {
            // Only the user moves the focus through the table; the table's own choice when it is made is not taken.
            if (_syncing || _table.CurrentCell == null || !ByUser) return;
            int handle = HandleOfTableRow(_table.CurrentCell.RowIndex);
            int column = _table.CurrentCell.ColumnIndex;
            _syncing = true;
            try
            {
                if (column >= 0 && column < _shownColumns.Count) FocusedColumn = _shownColumns[column];
                if (handle != InvalidRowHandle) SetFocusedRow(handle, false);
            }
            finally { _syncing = false; }
            GridControl?.ShowDetail(this);
        }

        /// <summary>The table's current cell or selection moves by the user: a focused table, or a mouse button held on it.</summary>
        private bool ByUser { get { return _table.ContainsFocus || Control.MouseButtons != MouseButtons.None; } }

        private void Table_SelectionChanged(object sender, EventArgs e)
        {
            if (_syncing || !OptionsSelection.MultiSelect || !ByUser) return;
            SetSelectionFromTable(_table.SelectedRows.Cast<DataGridViewRow>().Select(r => HandleOfTableRow(r.Index)).Where(h => h != InvalidRowHandle));
        }

        private void Table_HandleCreated(object sender, EventArgs e) { _table.BeginInvoke(RefreshTable); }

        private void Table_MouseDown(object sender, MouseEventArgs e) { RaiseMouseDown(e); }
        private void Table_MouseUp(object sender, MouseEventArgs e) { RaiseMouseUp(e); }
        private void Table_MouseMove(object sender, MouseEventArgs e) { RaiseMouseMove(e); }
        private void Table_KeyDown(object sender, KeyEventArgs e) { RaiseKeyDown(e); }
        private void Table_KeyUp(object sender, KeyEventArgs e) { RaiseKeyUp(e); }
        private void Table_Click(object sender, EventArgs e) { RaiseClick(e); }
        private void Table_DoubleClick(object sender, EventArgs e) { RaiseDoubleClick(e); }
        private void Table_Enter(object sender, EventArgs e) { GridControl?.SetFocusedView(this); RaiseGotFocus(); }

        /// <summary>Writes the rows shown, with the column captions as the first line, to a spreadsheet file.</summary>
        public void ExportToXlsx(string filePath)
        {
            List<GridColumn> columns = VisibleColumns;
            var rows = new List<IList<object>> { columns.Select(c => (object)c.Caption).ToList() };
            // Only data rows are written, as raw values with no group rows, formatting or
            // summaries. This is less than the view's layout that DevExpress exports.
            foreach (int handle in Data.VisibleIndexes.Where(IsDataRow))
                rows.Add(columns.Select(c =>
                {
                    object value = GetRowCellValue(handle, c);
                    return value is DBNull ? null : value;
                }).ToList());
            XtraPrinting.XlsxWriter.Write(filePath, Name, rows);
        }
    }
}
