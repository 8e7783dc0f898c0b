// Stand-in for DevExpress (not served by any registry): the base grid views, holding columns, rows, focus and selection over the data controller.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view a <see cref="GridControl"/> shows; it raises the mouse and key events of the table it draws into.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;
        private int _initCount;

        protected BaseView() { }

        public GridControl GridControl
        {
            get { return _gridControl; }
            set
            {
                if (_gridControl == value) return;
                _gridControl = value;
                _gridControl?.RegisterView(this);
            }
        }

        public string Name { get; set; } = string.Empty;

        public object Tag { get; set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        protected virtual string ViewName { get { return "BaseView"; } }

        internal string RegisteredName { get { return ViewName; } }

        public bool IsInitializing { get { return _initCount > 0; } }

        /// <summary>The master view whose row this detail view shows, or null for a main view.</summary>
        public BaseView ParentView { get; internal set; }

        public int SourceRowHandle { get; internal set; } = int.MinValue;

        public virtual object GetRow(int rowHandle) { return null; }

        public virtual void RefreshData() { }

        public virtual void LayoutChanged() { }

        /// <summary>Redraws the table the view is shown in.</summary>
        public virtual void Invalidate() { }

        public void BeginInit() { _initCount++; }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) OnEndInit();
        }

        protected virtual void OnEndInit() { }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event EventHandler GotFocus;

        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }
        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseGotFocus() { GotFocus?.Invoke(this, EventArgs.Empty); }

        /// <summary>Binds the view to a list source; the grid does this for its main view.</summary>
        internal virtual void SetDataSource(object dataSource, string dataMember) { }

        /// <summary>Shows the view in a table, or stops showing it when null.</summary>
        internal virtual void Attach(DataGridView table) { }
    }

    /// <summary>A view made of columns over the rows of a data controller.</summary>
    public abstract class ColumnView : BaseView
    {
        public const int InvalidRowHandle = int.MinValue;

        private BaseGridController _dataController;
        private ColumnViewOptionsSelection _optionsSelection;
        private ColumnViewOptionsBehavior _optionsBehavior;
        private int _focusedRowHandle = InvalidRowHandle;
        private GridColumn _focusedColumn;
        private readonly HashSet<int> _selection = new HashSet<int>();
        private int _selectionLock;
        private bool _selectionChangedPending;
        private int _updateLock;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
        }

        protected ColumnView(GridControl grid) : this()
        {
            if (grid != null) GridControl = grid;
        }

        public GridColumnCollection Columns { get; }

        public GridColumnSortInfoCollection SortInfo { get; }

        public ColumnViewOptionsSelection OptionsSelection
        {
            get { return _optionsSelection ?? (_optionsSelection = CreateOptionsSelection()); }
        }

        public ColumnViewOptionsBehavior OptionsBehavior
        {
            get { return _optionsBehavior ?? (_optionsBehavior = CreateOptionsBehavior()); }
        }

        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();

        internal virtual ColumnViewOptionsSelection CreateOptionsSelection() { return new ColumnViewOptionsSelection(); }

        internal virtual ColumnViewOptionsBehavior CreateOptionsBehavior() { return new ColumnViewOptionsBehavior(); }

        public BaseGridController DataController
        {
            get
            {
                if (_dataController == null)
                {
                    _dataController = CreateDataController();
                    _dataController.Changed += (sender, e) => OnDataChanged();
                }
                return _dataController;
            }
        }

        internal CurrencyDataController Data { get { return (CurrencyDataController)DataController; } }

        protected virtual BaseGridController CreateDataController() { return new CurrencyDataController(); }

        public object DataSource { get { return DataController.DataSource; } }

        /// <summary>Columns shown, in their visible order.</summary>
        public List<GridColumn> VisibleColumns
        {
            get
            {
                return OrderColumns(Columns.Where(c => c.Visible && IsColumnShown(c))).ToList();
            }
        }

        internal virtual IEnumerable<GridColumn> OrderColumns(IEnumerable<GridColumn> columns)
        {
            return columns.Select((c, i) => new { c, i }).OrderBy(x => x.c.VisibleIndex).ThenBy(x => x.i).Select(x => x.c);
        }

        internal virtual bool IsColumnShown(GridColumn column) { return true; }

        public int RowCount { get { return Data.VisibleIndexes.Count; } }

        public int DataRowCount { get { return Data.VisibleListSourceRowCount; } }

        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set { SetFocusedRow(value, true); }
        }

        public GridColumn FocusedColumn
        {
            get { return _focusedColumn; }
            set
            {
                _focusedColumn = value;
                OnFocusedCellChanged();
            }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event EventHandler ShownEditor;
        public event EventHandler DataSourceChanged;

        internal void RaiseShownEditor() { ShownEditor?.Invoke(this, EventArgs.Empty); }

        internal void SetFocusedRow(int rowHandle, bool moveTable)
        {
            if (rowHandle != InvalidRowHandle && !IsValidRowHandle(rowHandle)) return;
            int previous = _focusedRowHandle;
            if (previous == rowHandle) return;
            _focusedRowHandle = rowHandle;
            if (moveTable) OnFocusedCellChanged();
            if (!OptionsSelection.MultiSelect && rowHandle != InvalidRowHandle)
            {
                _selection.Clear();
                _selection.Add(rowHandle);
                OnSelectionChanged();
            }
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, rowHandle));
        }

        internal virtual void OnFocusedCellChanged() { }

        public bool IsValidRowHandle(int rowHandle)
        {
            return (rowHandle >= 0 && rowHandle < DataRowCount) || Data.IsGroupRowHandle(rowHandle);
        }

        public bool IsDataRow(int rowHandle) { return rowHandle >= 0 && rowHandle < DataRowCount; }

        public bool IsGroupRow(int rowHandle) { return Data.IsGroupRowHandle(rowHandle); }

        public int GetVisibleRowHandle(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < Data.VisibleIndexes.Count ? Data.VisibleIndexes[visibleIndex] : InvalidRowHandle;
        }

        public int GetVisibleIndex(int rowHandle) { return Data.VisibleIndexes.IndexOf(rowHandle); }

        public override object GetRow(int rowHandle) { return Data.GetRow(rowHandle); }

        public System.Data.DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as System.Data.DataRowView)?.Row; }

        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }

        public System.Data.DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        public int GetDataSourceRowIndex(int rowHandle) { return Data.GetListIndex(rowHandle); }

        public int GetRowHandle(int dataSourceIndex) { return Data.GetRowHandle(dataSourceIndex); }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : Data.GetValue(rowHandle, column.FieldName); }

        public object GetRowCellValue(int rowHandle, string fieldName) { return Data.GetValue(rowHandle, fieldName); }

        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns[fieldName]); }

        /// <summary>The cell's value as the grid prints it: through the column's editor, else its display format.</summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            object value = GetRowCellValue(rowHandle, column);
            if (column.ColumnEdit != null) return column.ColumnEdit.GetDisplayText(column.DisplayFormat, value);
            return column.DisplayFormat.GetDisplayText(value);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null || !IsDataRow(rowHandle)) return;
            Data.SetValue(rowHandle, column.FieldName, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column)));
            RefreshRow(rowHandle);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns[fieldName], value); }

        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }

        /// <summary>Handle of the first data row whose field equals the value, or <see cref="InvalidRowHandle"/>.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            for (int handle = 0; handle < DataRowCount; handle++)
                if (Equals(GetRowCellValue(handle, fieldName), value)) return handle;
            return InvalidRowHandle;
        }

        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int handle = Math.Max(0, startRowHandle); handle < DataRowCount; handle++)
                if (Equals(GetRowCellValue(handle, column), value)) return handle;
            return InvalidRowHandle;
        }

        // Selection

        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect)
                return IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0];
            return Data.VisibleIndexes.Where(_selection.Contains).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public bool IsRowSelected(int rowHandle) { return _selection.Contains(rowHandle); }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!OptionsSelection.MultiSelect) { FocusedRowHandle = rowHandle; return; }
            if (_selection.Add(rowHandle)) OnSelectionChanged();
        }

        public void UnselectRow(int rowHandle)
        {
            if (_selection.Remove(rowHandle)) OnSelectionChanged();
        }

        /// <summary>Selects the rows shown from one handle to the other, both included.</summary>
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            int start = GetVisibleIndex(startRowHandle);
            int end = GetVisibleIndex(endRowHandle);
            if (start < 0 || end < 0) return;
            if (start > end) { int swap = start; start = end; end = swap; }
            BeginSelection();
            for (int i = start; i <= end; i++) SelectRow(Data.VisibleIndexes[i]);
            EndSelection();
        }

        public void SelectAll() { SelectRange(GetVisibleRowHandle(0), GetVisibleRowHandle(RowCount - 1)); }

        public void ClearSelection()
        {
            if (_selection.Count == 0) return;
            _selection.Clear();
            OnSelectionChanged();
        }

        public void BeginSelection() { _selectionLock++; }

        public void EndSelection()
        {
            if (_selectionLock > 0) _selectionLock--;
            if (_selectionLock == 0 && _selectionChangedPending) OnSelectionChanged();
        }

        internal void OnSelectionChanged()
        {
            if (_selectionLock > 0) { _selectionChangedPending = true; return; }
            _selectionChangedPending = false;
            ShowSelection();
            // This stub always reports the Refresh action with no row handle, even for one row
            // added or removed, unlike DevExpress, which reports Add or Remove with the row handle
            // for such single changes.
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, InvalidRowHandle));
        }

        /// <summary>Takes over the rows the user selected in the table.</summary>
        internal void SetSelectionFromTable(IEnumerable<int> rowHandles)
        {
            _selection.Clear();
            foreach (int handle in rowHandles) _selection.Add(handle);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, InvalidRowHandle));
        }

        internal virtual void ShowSelection() { }

        // Sorting and layout

        public void BeginUpdate() { _updateLock++; }

        public void EndUpdate()
        {
            if (_updateLock > 0) _updateLock--;
            if (_updateLock == 0) OnSortChanged();
        }

        public void BeginSort() { BeginUpdate(); }

        public void EndSort() { EndUpdate(); }

        public void ClearSorting()
        {
            foreach (GridColumn column in Columns) column.SortOrder = ColumnSortOrder.None;
        }

        internal bool IsLocked { get { return IsInitializing || _updateLock > 0; } }

        /// <summary>Hands the grouped and sorted columns to the data controller, which orders the rows again.</summary>
        internal virtual void OnSortChanged()
        {
            if (IsLocked) return;
            var grouped = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)
                .Select(c => MakeKey(c, c.SortOrder == ColumnSortOrder.None ? ColumnSortOrder.Ascending : c.SortOrder, true));
            var sorted = Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None)
                .Select((c, i) => new { c, i }).OrderBy(x => x.c.SortIndex < 0 ? int.MaxValue : x.c.SortIndex).ThenBy(x => x.i)
                .Select(x => MakeKey(x.c, x.c.SortOrder, false));
            // Focus and selection stay on their data rows, which get new handles in the new order.
            int focusedListIndex = Data.GetListIndex(_focusedRowHandle);
            List<int> selectedListIndexes = _selection.Where(IsDataRow).Select(Data.GetListIndex).ToList();
            Data.SetKeys(grouped.Concat(sorted), AutoExpandGroups);
            if (focusedListIndex >= 0) _focusedRowHandle = Data.GetRowHandle(focusedListIndex);
            _selection.Clear();
            if (selectedListIndexes.Count == 0) return;
            var handleOf = new Dictionary<int, int>();
            for (int handle = 0; handle < DataRowCount; handle++) handleOf[Data.GetListIndex(handle)] = handle;
            foreach (int listIndex in selectedListIndexes)
                if (handleOf.TryGetValue(listIndex, out int handle)) _selection.Add(handle);
        }

        internal virtual bool AutoExpandGroups { get { return true; } }

        private SortKey MakeKey(GridColumn column, ColumnSortOrder order, bool grouped)
        {
            SortKey key = new SortKey { FieldName = column.FieldName, Order = order, Grouped = grouped };
            if (CustomColumnSort != null && column.SortMode == ColumnSortMode.Custom)
            {
                key.Custom = (a, b, valueA, valueB) =>
                {
                    var e = new CustomColumnSortEventArgs(column, valueA, valueB, Data.GetListRow(a), Data.GetListRow(b), a, b, order);
                    CustomColumnSort(this, e);
                    return e.Handled ? e.Result : (int?)null;
                };
            }
            return key;
        }

        internal virtual void OnLayoutChanged() { }

        internal virtual void ApplySortGroups() { }

        /// <summary>The controller read its rows again: the focus and selection follow the new handles.</summary>
        internal virtual void OnDataChanged()
        {
            _selection.RemoveWhere(h => !IsValidRowHandle(h));
            if (!IsValidRowHandle(_focusedRowHandle))
                SetFocusedRow(DataRowCount > 0 ? GetVisibleRowHandle(0) : InvalidRowHandle, false);
        }

        internal override void SetDataSource(object dataSource, string dataMember)
        {
            if (Columns.Count == 0 && dataSource != null) PopulateColumns(dataSource, dataMember);
            BeginUpdate();
            DataController.SetDataSource(dataSource, dataMember);
            EndUpdate();
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes a visible column for every field of the source, in place of the columns there were; a table's
        /// column keeps its caption.
        /// </summary>
        public void PopulateColumns(object dataSource, string dataMember)
        {
            System.Collections.IList list = ListSource.GetList(dataSource, dataMember);
            PropertyDescriptorCollection properties = ListSource.GetItemProperties(list);
            System.Data.DataTable table = (list as System.Data.DataView)?.Table;
            Columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor property in properties)
            {
                if (typeof(System.Collections.IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(byte[])) continue;
                GridColumn column = Columns.AddField(property.Name);
                column.Caption = table?.Columns[property.Name]?.Caption ?? property.DisplayName;
                column.VisibleIndex = index++;
            }
        }

        public void PopulateColumns() { if (DataSource != null) PopulateColumns(DataSource, null); }

        public override void RefreshData()
        {
            Data.Rebuild();
        }

        public virtual void RefreshRow(int rowHandle) { }

        /// <summary>Commits the value being edited in a cell.</summary>
        public virtual bool PostEditor() { return true; }

        public virtual void CloseEditor() { }

        public virtual void ShowEditor() { }

        public bool IsEditing { get; internal set; }

        protected override void OnEndInit() { OnSortChanged(); OnLayoutChanged(); }
    }
}
