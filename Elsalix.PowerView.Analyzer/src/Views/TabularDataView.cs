/*
 * Shows the checked logging, inrush and tabular data nodes of a record in a virtual DataGridView.
 * UpdateMultiple takes the time axis from the first usable node and the interval measurements from
 * all of them, Display rebuilds the columns and the row count, and the grid then pulls each cell's
 * text on demand through CellValueNeeded. Annotation formats from TabularAnnotationMenuProvider
 * colour the cells and are sent to the chart as highlight ranges whenever the data or the
 * annotations change. The right-click menu, the edit menu and the clipboard all work on the
 * current grid selection and fall back to the base behaviour while no time axis is loaded.
 * SetSupportedGuiControl must run before UpdateMultiple, because Display uses the table directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The checked channels of a record as a table: one row per time of the record, a time
    /// column, then one column per channel and shown interval type. Selected rows can be shown in
    /// the chart (zoom), marked with coloured annotations kept in the view snapshot (highlighted
    /// in the chart), and copied to the clipboard.
    /// </summary>
    internal class TabularDataView : MultipleView, ICanRequestChartZoom, ISupportDataGrid
    {
        /// <summary>
        /// Set by SetSupportedGuiControl; Display, the menus and the DataGridView property all rely
        /// on it.
        /// </summary>
        private Table _table;
        /// <summary>
        /// The first usable node of the last update, which anchors chart links and highlight
        /// ranges. An update that finds no usable node does not clear it.
        /// </summary>
        private IDataNodeView _lastDataNode;
        /// <summary>
        /// Null when no usable node was found; most members treat that as nothing loaded.
        /// </summary>
        private TimeMeasurement _time;
        private string _timeFormat;
        /// <summary>
        /// Data columns in grid order: grid column n + 1 shows _columns[n], because column 0 holds
        /// the time.
        /// </summary>
        private readonly List<ValueMeasurement> _columns = new List<ValueMeasurement>();
        private TabularAnnotationMenuProvider _annotations;
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();

        public event EventHandler<TableRangeEventArgs> ChartLinkRequested;
        public event EventHandler<TableSelectionEventArgs> ChartHighlightRequested;
        public event EventHandler<TableRangeEventArgs> PartialDeleteRequested;

        public override Control Control
        {
            get { return _table; }
        }

        public DataGridView DataGridView
        {
            get { return _table == null ? null : _table.DataGridView; }
        }

        public override void SetSupportedGuiControl(Control control)
        {
            _table = (Table)control;
            CustomGridView grid = _table.DataGridView;
            // In virtual mode the grid stores no cell values and raises CellValueNeeded for each
            // cell it shows, so rows are not filled up front.
            grid.VirtualMode = true;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            // Cell selection lets the user pick single cells, which SelectedRange then reads.
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.CellValueNeeded += Grid_CellValueNeeded;
            grid.CellFormatting += Grid_CellFormatting;
            grid.MouseUp += Grid_MouseUp;
        }

        public override Control GetDefaultGuiControl()
        {
            var table = new Table();
            // Hooks up the new table exactly as it would a control supplied from outside.
            SetSupportedGuiControl(table);
            return table;
        }

        protected override void InitInternal()
        {
            // Annotations exist only after InitInternal; until then, cell formatting and
            // highlighting skip them.
            _annotations = new TabularAnnotationMenuProvider(this);
            _annotations.SnapshotDataChanged += Annotations_SnapshotDataChanged;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp() || recordDataNode.DataNodeType.IsNodeTypeRecordIpInrush();
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData || dataNodeType == DataNodeType.InrushData
                   || dataNodeType == DataNodeType.TabularData;
        }

        public override bool ContainsData
        {
            get { return _columns.Count > 0; }
        }

        public override void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes)
        {
            // The interval types chosen in the display options, read again on every update.
            var filter = SettingsHelper<ViewOptions>.Current.Display.IntervalTypesToFilterExtended;
            _columns.Clear();
            _time = null;
            // Nodes of other types, or without an interval cache, add nothing; if none remain,
            // _time stays null and Display empties the grid.
            foreach (var node in dataNodes.Where(n => IsDataSupported(n.DataNodeType) && n.MultipleIntervalsCache != null))
            {
                // Only the first usable node sets the time axis and format; the values of later
                // nodes are indexed by the same row numbers.
                if (_time == null)
                {
                    _lastDataNode = node;
                    _time = node.TimeData;
                    _timeFormat = node.GetTimeFormat();
                }
                // An inrush record's values are snapshots, which the interval type filter does not offer.
                _columns.AddRange((node.DataNodeType == DataNodeType.InrushData ? node.MultipleIntervalsCache : node.MultipleIntervalsCache.FilterByIntervalType(filter)).GetAllIntervals());
            }
            Display();
            // Highlights are sent again after every update, or cleared when nothing is loaded.
            RequestHighLightNow();
        }

        private int RowCount
        {
            // One row per time stamp: 600 time stamps give 600 rows, and a column with fewer
            // values shows blank cells past its end.
            get { return _time == null ? 0 : _time.ActualDateTime.Length; }
        }

        private void Display()
        {
            CustomGridView grid = _table.DataGridView;
            // Rows and columns are cleared before the early return, so an empty update leaves an
            // empty grid.
            grid.Rows.Clear();
            grid.Columns.Clear();
            if (_time == null)
                return;

            // The time column is added first, which keeps the offset of one between grid columns
            // and _columns.
            grid.Columns.Add("Time", Localization.GetString("Time"));
            foreach (var measurement in _columns)
                grid.Columns.Add(string.Empty, GetHeader(measurement));
            foreach (DataGridViewColumn column in grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            // Setting RowCount in virtual mode creates empty rows; their text arrives later
            // through CellValueNeeded.
            grid.RowCount = RowCount;
        }

        /// <summary>
        /// The measurement's name, which already holds its phase, unit and interval.
        /// </summary>
        private static string GetHeader(ValueMeasurement measurement)
        {
            return measurement.Name;
        }

        private string GetCellText(int column, int row)
        {
            // _timeFormat is a composite format string applied to the row's time stamp.
            if (column == 0)
                return string.Format(_timeFormat, _time.ActualDateTime[row]);
            var values = _columns[column - 1].Array;
            // A missing array, a row beyond a shorter array and a NaN value all show as an empty
            // cell.
            if (values == null || row >= values.Length || float.IsNaN(values[row]))
                return string.Empty;
            // Grid column 3, for example, reads _columns[2].
            return Localization.GetValueWithUnit(values[row], _columns[column - 1].UnitInfo);
        }

        private void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Requests outside the loaded data leave the value unset. A ColumnIndex equal to
            // _columns.Count is still valid, because of the time column.
            if (_time == null || e.RowIndex >= RowCount || e.ColumnIndex > _columns.Count)
                return;
            e.Value = GetCellText(e.ColumnIndex, e.RowIndex);
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells (row -1), and every cell before InitInternal, keep the default style.
            if (_annotations == null || e.RowIndex < 0)
                return;
            CellFormat format = _annotations.GetFormat(e.RowIndex, e.ColumnIndex);
            // Cells without an annotation keep the grid's own colours.
            if (CellFormat.IsNullOrEmpty(format))
                return;
            e.CellStyle.BackColor = format.CellColor;
            e.CellStyle.ForeColor = format.FontColor;
        }

        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || _time == null)
                return;
            // The menu is rebuilt on every right-click, so its items act on the current selection.
            _contextMenu.Items.Clear();
            GetMenuProvider(MenuGroupType.Edit).AppendMenuItems(_contextMenu.Items);
            // An empty menu is not shown.
            if (_contextMenu.Items.Count > 0)
                _contextMenu.Show(_table.DataGridView, e.Location);
        }

        private IPartialTableRange SelectedRange
        {
            // Each read takes a new range, so it matches the grid's selection at that moment.
            get { return new DataGridViewSelectionRange(_table.DataGridView); }
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            get
            {
                if (_time == null)
                    return base.ClipboardMenuProvider;
                // Copying goes through GridTable, so the clipboard gets the same headers and cell
                // text as the screen.
                var table = new GridTable(this);
                return new HierarchicalTableClipboardMenuProvider(table, SelectedRange);
            }
        }

        public override IViewMenuProvider GetMenuProvider(MenuGroupType menuType)
        {
            if (_time == null)
                return base.GetMenuProvider(menuType);
            // Chart-link, annotation and clipboard items are appended in this order;
            // CompositeMenuProvider skips _annotations while it is still null.
            return new CompositeMenuProvider(
                new TableToChartLink(OnChartLinkRequested, new DataTableRange(_lastDataNode, SelectedRange)),
                _annotations,
                ClipboardMenuProvider);
        }

        private void OnChartLinkRequested(TableRangeEventArgs e)
        {
            ChartLinkRequested?.Invoke(this, e);
        }

        private void Annotations_SnapshotDataChanged(object sender, SnapshotPropertyEventArgs e)
        {
            OnSnapshotDataChanged(e);
            RequestHighLightNow();
        }

        /// <summary>
        /// Sends the annotated rows to the chart as highlight bands, in the chart's axis values.
        /// </summary>
        public void RequestHighLightNow()
        {
            // Without annotations, a node or rows, an empty selection is sent so the chart drops
            // any earlier highlights.
            if (_annotations == null || _lastDataNode == null || _time == null || RowCount == 0)
            {
                ChartHighlightRequested?.Invoke(this, TableSelectionEventArgs.Empty);
                return;
            }
            // Each annotation's start and end rows go through a TableRangeEventArgs on
            // _lastDataNode to get the chart range, paired with the annotation's format and
            // description. Select is lazy, so the annotations are read only when a handler
            // enumerates the ranges.
            var ranges = _annotations.GetAnnotations().Select(a =>
                new HighlightRange(new TableRangeEventArgs(_lastDataNode, a.Range.StartRow, a.Range.EndRow).Range, a.CellFormat, a.Description));
            ChartHighlightRequested?.Invoke(this, new TableSelectionEventArgs(ranges));
        }

        public override string Text => Localization.GetString("ViewNameTabularData");

        public override string Name => Localization.GetInvariantString("ViewNameTabularData");

        public override int SortOrder => 100;

        public override int FocusPriority => 100;

        protected override void Dispose(bool disposing)
        {
            if (_table != null)
            {
                // The handlers attached in SetSupportedGuiControl are removed, so the table no
                // longer calls into this view.
                _table.DataGridView.CellValueNeeded -= Grid_CellValueNeeded;
                _table.DataGridView.CellFormatting -= Grid_CellFormatting;
                _table.DataGridView.MouseUp -= Grid_MouseUp;
            }
            if (_annotations != null)
                _annotations.SnapshotDataChanged -= Annotations_SnapshotDataChanged;
            _contextMenu.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The shown table for copying: the header row and the cells as they are displayed.
        /// </summary>
        private class GridTable : IHierarchicalTable
        {
            private readonly TabularDataView _view;

            public GridTable(TabularDataView view)
            {
                _view = view;
            }

            /// <summary>
            /// Column 0 is the time column, so there is one more column than there are
            /// measurements.
            /// </summary>
            public int NumberOfDataColumns => _view._columns.Count + 1;
            public int NumberOfRows => _view.RowCount;
            public int NumberOfColumnHeaderLevels => 1;
            /// <summary>
            /// When the table is copied, the time column serves as the row header.
            /// </summary>
            public int NumberOfLeftmostColumnsToUseAsRowHeaders => 1;
            public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber) => 1;
            public int GetColumnHeaderRowSpan(int level, int dataColumnNumber) => 1;

            public string GetColumnHeaderText(int level, int dataColumnNumber)
            {
                return dataColumnNumber == 0 ? Localization.GetString("Time") : GetHeader(_view._columns[dataColumnNumber - 1]);
            }

            /// <summary>
            /// Reads the view's state on every call, so a table obtained before an update shows the
            /// new data afterwards.
            /// </summary>
            public string GetTableValue(int dataColumnNumber, int row) => _view.GetCellText(dataColumnNumber, row);
            public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row) => false;
            public List<TitleRow> GetTitleRows() => null;
            public List<TitleRow> GetHeaderTitleRows() => null;
        }

        /// <summary>
        /// Several menu providers appended one after the other.
        /// </summary>
        private class CompositeMenuProvider : IViewMenuProvider
        {
            private readonly IViewMenuProvider[] _providers;

            public CompositeMenuProvider(params IViewMenuProvider[] providers)
            {
                _providers = providers;
            }

            public void AppendMenuItems(ToolStripItemCollection menu)
            {
                // Null providers, such as _annotations before InitInternal, are skipped instead of
                // called.
                foreach (var provider in _providers.Where(p => p != null))
                    provider.AppendMenuItems(menu);
            }

            public void AppendToolbarItems(ToolStripItemCollection toolbar)
            {
                foreach (var provider in _providers.Where(p => p != null))
                    provider.AppendToolbarItems(toolbar);
            }
        }
    }
}
