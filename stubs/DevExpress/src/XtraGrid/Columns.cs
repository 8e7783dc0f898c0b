// Stand-in for DevExpress (not served by any registry): grid columns, their options, sort and summary settings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using GridColumnSummaryItem = DevExpress.XtraGrid.GridColumnSummaryItem;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
    }

    /// <summary>One column of a grid view: the field it shows and how it shows it.</summary>
    public class GridColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private int _groupIndex = -1;
        private ColumnSortOrder _sortOrder;
        private string _caption;

        public GridColumn() { }

        public string Name { get; set; } = string.Empty;

        public string FieldName { get; set; } = string.Empty;

        public string Caption
        {
            get { return _caption ?? FieldName; }
            set { _caption = value; View?.OnLayoutChanged(); }
        }

        public ColumnView View { get; internal set; }

        /// <summary>The column's position in the view's column collection.</summary>
        public int AbsoluteIndex { get { return View?.Columns.IndexOf(this) ?? -1; } }

        public int Width { get; set; } = 75;

        public int MinWidth { get; set; }

        public object Tag { get; set; }

        public string ToolTip { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (value && _visibleIndex < 0) _visibleIndex = View == null ? 0 : View.Columns.Where(c => c != this).Select(c => c.VisibleIndex).DefaultIfEmpty(-1).Max() + 1;
                if (!value) _visibleIndex = -1;
                View?.OnLayoutChanged();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                View?.OnLayoutChanged();
            }
        }

        public int GroupIndex
        {
            get { return _groupIndex; }
            set { _groupIndex = value; View?.OnSortChanged(); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; View?.OnSortChanged(); }
        }

        /// <summary>Order among the sorted columns, set through the view's SortInfo.</summary>
        public int SortIndex { get; internal set; } = -1;

        /// <summary>Custom makes the view's CustomColumnSort event compare the column's rows.</summary>
        public ColumnSortMode SortMode { get; set; }

        public RepositoryItem ColumnEdit { get; set; }

        /// <summary>
        /// Unlike DevExpress, which falls back to the default editor for the column's data type
        /// when ColumnEdit is unset, this stub returns ColumnEdit alone, so the result is null
        /// until an editor is assigned.
        /// </summary>
        public RepositoryItem RealColumnEdit { get { return ColumnEdit; } }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public GridSummaryItemCollection Summary { get; } = new GridSummaryItemCollection();

        /// <summary>The type of the column's field in the bound source, or object when unknown.</summary>
        public Type ColumnType
        {
            get { return (View?.DataController as BaseGridController)?.GetFieldType(FieldName) ?? typeof(object); }
        }

        public override string ToString() { return Caption; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView _view;

        public GridColumnCollection(ColumnView view) { _view = view; }

        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public GridColumn ColumnByName(string name) { return this.FirstOrDefault(c => c.Name == name); }

        public void AddRange(GridColumn[] columns) { foreach (GridColumn column in columns) Add(column); }

        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(column);
            return column;
        }

        public GridColumn AddVisible(string fieldName) { return AddVisible(fieldName, fieldName); }

        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = AddField(fieldName);
            column.Caption = caption;
            column.Visible = true;
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view?.OnLayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            _view?.OnLayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridColumn column in this) column.View = null;
            base.ClearItems();
            _view?.OnLayoutChanged();
        }
    }

    /// <summary>A column and the direction the rows are sorted by it.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }

        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView _view;

        public GridColumnSortInfoCollection(ColumnView view) { _view = view; }

        public void AddRange(GridColumnSortInfo[] infos) { foreach (GridColumnSortInfo info in infos) Add(info); }

        /// <summary>Replaces the sorting; the first <paramref name="groupCount"/> columns also group the rows.</summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount)
        {
            Clear();
            for (int i = 0; i < infos.Length; i++)
            {
                if (i < groupCount) infos[i].Column.GroupIndex = i;
                Add(infos[i]);
            }
        }

        public void ClearAndAddRange(GridColumnSortInfo[] infos) { ClearAndAddRange(infos, 0); }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            base.InsertItem(index, item);
            Apply();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Column.SortIndex = -1;
            base.RemoveItem(index);
            Apply();
        }

        protected override void ClearItems()
        {
            foreach (GridColumnSortInfo info in this) info.Column.SortIndex = -1;
            base.ClearItems();
            Apply();
        }

        private void Apply()
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].Column.SortIndex = i;
                this[i].Column.SortOrder = this[i].SortOrder;
            }
            _view?.ApplySortGroups();
            _view?.OnSortChanged();
        }
    }

    public class GridSummaryItemCollection : Collection<GridColumnSummaryItem>
    {
        public void AddRange(GridColumnSummaryItem[] items) { foreach (GridColumnSummaryItem item in items) Add(item); }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>A total shown under a column.</summary>
    public class GridColumnSummaryItem
    {
        public GridColumnSummaryItem() { }

        public GridColumnSummaryItem(SummaryItemType summaryType, SummaryMode mode)
        {
            SummaryType = summaryType;
            Mode = mode;
        }

        public SummaryItemType SummaryType { get; set; }

        public SummaryMode Mode { get; set; }

        public string FieldName { get; set; }

        public string DisplayFormat { get; set; }

        public object SummaryValue { get; internal set; }
    }
}
