/*
 * Shows RMS values as one grid of several stacked tables that the sorter splits the data into, and
 * offers them to the clipboard and to printed reports. GetLocalizedRowList builds the sorter,
 * works out the grid row where each table after the first begins, and calls InitHeaders, which
 * binds header renderers to those rows; the first table's title and column names go in the grid's
 * two column header rows instead. The renderers ask GetColumnHeaderText for their text through an
 * event, and the export, clipboard and report classes read the same _headerRow and
 * _rmsValuesSorter fields, so their output depends on a row list having been built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using ReportPrinting;
using Elsalix.PowerView.Presentation.TreeModel;
using System.ComponentModel;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    internal class RmsValuesViewPV : SortedFilteredGridView<LocalizedRmsSingleRow>
    {
        #region Fields

        /// <summary>
        /// One renderer instance draws every header and title cell; its ColumnHeaderTextNeeded
        /// event is answered by GetColumnHeaderText, and it is replaced and re-wired on each
        /// InitHeaders.
        /// </summary>
        private HeaderTextRenderer _headerRenderer;
        /// <summary>
        /// Element i (i at least 1) is the grid row of the blank separator before table i; that
        /// table's title row is at +1 and its column-name row at +2. Element 0 stays 0 and is never
        /// read as a position.
        /// </summary>
        private int[] _headerRow;
        /// <summary>
        /// Null until InitHeaders first runs, so the menu provider property returns null before any
        /// data is shown.
        /// </summary>
        private IClipboardMenuProvider _rmsClipboardMenuProvider;
        /// <summary>
        /// Builds a sorter from a node's RMS list; it is called again for every new row list,
        /// replacing _rmsValuesSorter.
        /// </summary>
        private readonly Func<BindingList<LocalizedRmsSingleRow>, RmsValuesSortPV> _rmsValuesSorterFactory;
        private RmsValuesSortPV _rmsValuesSorter;

        #endregion Fields

        #region Constructors

        public RmsValuesViewPV(Func<BindingList<LocalizedRmsSingleRow>, RmsValuesSortPV> rmsValuesSorterFactory)
        {
            _rmsValuesSorterFactory = rmsValuesSorterFactory;
        }

        #endregion Constructors

        #region Properties

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            get { return _rmsClipboardMenuProvider; }
        }

        public override int FocusPriority
        {
            get { return 200; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        /// <summary>
        /// Uses the invariant string so the name does not change with the interface language, while
        /// Text below returns the localized form.
        /// </summary>
        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameRmsValues"); }
        }

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get
            {
                // Each access yields a new report component that wraps this view.
                return EnumerableHelper.FromSingleItem<ISimpleReportComponent>(new RmsViewReport(this));
            }
        }

        public override int SortOrder
        {
            get { return 200; }
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameRmsValues"); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Grid sorting and filtering are off: the header renderers are bound to fixed row
        /// positions computed from the sorter's row order.
        /// </summary>
        protected override bool AllowSorting
        {
            get { return false; }
        }

        protected override bool AllowFiltering
        {
            get { return false; }
        }

        /// <summary>
        /// Customise your DataGridView's static features here (ie those that will not change over time)
        /// such as number of columns, fonts, colours etc.
        /// </summary>
        /// <param name="dataGridView">The DataGridView.</param>
        public void CustomizeCreatedDataGridView(DataGridView dataGridView)
        {
        }

        /// <summary>
        /// Creates the grid control that displays the RMS values.
        /// </summary>
        /// <returns>The grid control.</returns>
        public override Control GetDefaultGuiControl()
        {
            // InitHeaders casts _dataGridView to CustomGridView to use its custom renderer calls,
            // so the grid created here must be of this type.
            CustomGridView gridView = new CustomGridView();
            SetSupportedGuiControl(gridView);
            return gridView;
        }

        /// <summary>
        /// Returns true if and only if the given data type is supported by this view.
        /// </summary>
        /// <param name="dataNodeType">The data type being tested.</param>
        /// <returns>True if and only if supported.</returns>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // Only RMS value nodes are shown; IsRecordSupported below applies the same test to a
            // single record.
            return dataNodeType == DataNodeType.RmsValue;
        }

        /// <summary>
        /// Returns true if and only if the given record is supported by this view.
        /// </summary>
        /// <param name="recordDataNode">The node being tested.</param>
        /// <returns>True if and only if supported.</returns>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType == DataNodeType.RmsValue;
        }

        /// <summary>
        /// Gets and returns a list of localized items, given the node to be viewed/analysed.
        /// </summary>
        /// <param name="dataNode">The DataNode to be viewed.</param>
        /// <returns>
        /// The list of localized rows corresponding to the given data node.
        /// </returns>
        protected override BindingList<LocalizedRmsSingleRow> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // Rebuilt for each node, so header positions, header text and exports always follow
            // the most recent row list.
            _rmsValuesSorter = _rmsValuesSorterFactory(dataNode.RmsList);
            _headerRow = new int[_rmsValuesSorter.Tables.Length];
            // Each table after the first is preceded by three rows: a blank separator, a title and
            // the column names; the first table needs none because its title and names sit in the
            // grid's column headers. Example: tables of 5, 4 and 6 items give _headerRow[1] = 5
            // and _headerRow[2] = 5 + 4 + 3 = 12, so table 1 uses rows 5 to 7 for its header rows
            // and rows 8 to 11 for its items, and table 2 starts at row 12.
            _headerRow[1] = _rmsValuesSorter.GetItemsCount(0);
            for (int i = 2; i < _rmsValuesSorter.Tables.Length; i++)
            {
                _headerRow[i] = _headerRow[i - 1] + _rmsValuesSorter.GetItemsCount(i - 1) + 3;
            }

            // Has to run after _headerRow is filled, since it places renderers at those rows and
            // creates the clipboard provider whose export reads them.
            InitHeaders();
            return _rmsValuesSorter.GetSortedRmsValues();
        }

        private int GetNumberOfColumns()
        {
            // The column count comes from the row type's grid metadata, read from a new empty row.
            return new LocalizedRmsSingleRow().DataGridInfo.Count;
        }

        /// <summary>
        /// Intialisation of header rows, moved to a separate method to allow
        /// reintialisation of headers when the layout is changed.
        /// </summary>
        private void InitHeaders()
        {
            // Unhooks the previous renderer before it is replaced, so an old renderer no longer
            // calls into this view.
            DetachHandlers();
            CustomGridView dataGridView = _dataGridView as CustomGridView;

            _headerRenderer = new HeaderTextRenderer(SystemFonts.MessageBoxFont, SystemColors.ControlText);
            ICustomRenderer emptyRenderer = new EmptyRenderer();

            int numberOfCols = GetNumberOfColumns();
            dataGridView.ClearCustomRenderers();
            // Two column header rows: row 0 is a single cell spanning all columns for the first
            // table's title, and row 1 has one cell per column for its column names.
            dataGridView.ColumnHeadersRowSpan = 2;
            dataGridView.SetColumnHeaderCellRenderer(0, 0, 1, numberOfCols, _headerRenderer);
            for (int i = 0; i < numberOfCols; i++)
                dataGridView.SetColumnHeaderCellRenderer(1, i, 1, 1, _headerRenderer);

            for (int i = 1; i < _headerRow.Length; i++)
            {
                // For each later table, the separator row draws nothing across all columns, the
                // title row is one spanning header cell, and the column-name row gets a header
                // cell per column.
                dataGridView.SetCellRenderer(_headerRow[i], 0, 1, numberOfCols, emptyRenderer);
                dataGridView.SetCellRenderer(_headerRow[i] + 1, 0, 1, numberOfCols, _headerRenderer);
                for (int j = 0; j < numberOfCols; j++)
                    dataGridView.SetCellRenderer(_headerRow[i] + 2, j, 1, 1, _headerRenderer);
            }

            dataGridView.AutoResizeCustomHeaders();
            // Attached only after the new renderer is in place, so exactly one handler is hooked
            // to the current renderer.
            AttachHandlers();

            // Created after the layout is set so its exports use the current header rows.
            _rmsClipboardMenuProvider = new RmsViewClipboardProvider(this);
        }

        /// <summary>
        /// Detaches the header handlers and disposes the view.
        /// </summary>
        /// <param name="disposing">True if and only if we are disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Unhooking here means the renderer's event keeps no reference to this view after
            // disposal.
            DetachHandlers();
            base.Dispose(disposing);
        }

        private void AttachHandlers()
        {
            if (_headerRenderer != null)
            {
                _headerRenderer.ColumnHeaderTextNeeded += headerRenderer_ColumnHeaderTextNeeded;
            }
        }

        private void DetachHandlers()
        {
            // _headerRenderer is null until the first InitHeaders, so disposing a view that never
            // showed data skips the unhooking.
            if (_headerRenderer != null)
                _headerRenderer.ColumnHeaderTextNeeded -= headerRenderer_ColumnHeaderTextNeeded;
        }

        private void headerRenderer_ColumnHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
        {
            // The same handler serves the two column header rows and the header rows inside the
            // grid; the row index tells them apart.
            e.Text = GetColumnHeaderText(e.ColumnIndex, e.RowIndex);
        }

        private string GetColumnHeaderText(int col, int row)
        {
            try
            {
                // Rows 0 and 1 are the column header rows of the first table; any other row is
                // matched against _headerRow in the loop below.
                if (row == 0)
                    return Localization.GetString(_rmsValuesSorter.Filter.GetTableHeader(0));

                // In row 1, columns covered by the phase names use them; wider columns fall
                // through to the loop, which returns the name for that column from the first later
                // table whose name list is long enough.
                if ((row == 1) && (col < LocalizedRmsSingleRow.PhaseColumnNames.Length))
                    return LocalizedRmsSingleRow.PhaseColumnNames[col];

                for (int i = 1; i < _rmsValuesSorter.Tables.Length; i++)
                {
                    if (row == _headerRow[i] + 1)
                        return Localization.GetString(_rmsValuesSorter.Filter.GetTableHeader(i));

                    // A table whose header key is RmsTableLineHeader uses line column names; any
                    // other table uses phase names.
                    string[] headers = _rmsValuesSorter.Filter.GetTableHeader(i) == "RmsTableLineHeader" ? LocalizedRmsSingleRow.LineColumnNames : LocalizedRmsSingleRow.PhaseColumnNames;
                    if ((row == 1) || (row == _headerRow[i] + 2))
                        if (col < headers.Length)
                            return headers[col];
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a call before a sorter exists, is logged and the header
                // text is left empty.
                Log.WriteException(this, ex);
            }
            return string.Empty;
        }

        #endregion Methods

        /// <summary>
        /// Clipboard export table built from the grid's rows, with the in-grid header rows of each
        /// later table rewritten from _headerRow.
        /// </summary>
        protected class RmsViewExportData : SortedFilteredGridView<LocalizedRmsSingleRow>.SortedFilteredGridViewExportData<LocalizedRmsSingleRow>
        {
            private readonly RmsValuesViewPV _rmsView;

            public RmsViewExportData(RmsValuesViewPV parent) : base(parent)
            {
                _rmsView = parent;

                // Blank the separator and title rows of each table and fill in its column header row
                for (int colNum = Columns.Count, col = 0; col < colNum; col++)
                {
                    for (int i = 1; i < _rmsView._rmsValuesSorter.Tables.Length; i++)
                    {
                        Columns[col].Values[_rmsView._headerRow[i]] = string.Empty;
                        Columns[col].Values[_rmsView._headerRow[i] + 1] = string.Empty;

                        string[] headers = parent._rmsValuesSorter.Filter.GetTableHeader(i) == "RmsTableLineHeader" ? LocalizedRmsSingleRow.LineColumnNames : LocalizedRmsSingleRow.PhaseColumnNames;
                        // Columns past the end of the chosen name list get an empty string, as in
                        // the grid.
                        Columns[col].Values[_rmsView._headerRow[i] + 2] = col < headers.Length ? headers[col] : string.Empty;
                    }
                }
            }
        }

        protected class RmsViewClipboardProvider : SortedFilteredGridView<LocalizedRmsSingleRow>.SortedFilteredGridViewClipboardMenuProvider<LocalizedRmsSingleRow>
        {
            private RmsValuesViewPV _rmsView;

            public RmsViewClipboardProvider(RmsValuesViewPV rmsView) : base(rmsView)
            {
                _rmsView = rmsView;
            }

            /// <summary>
            /// A new export table is built on each copy, so it reflects the layout at that moment.
            /// </summary>
            protected override IExportTable GetExportTable()
            {
                return new RmsViewExportData(_rmsView);
            }

            /// <summary>
            /// Reports to the base provider that individual cells may be copied.
            /// </summary>
            protected override bool CanCopyIndividualCells
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Presents grid rows from _startRow up to but not including _endRow to the report
        /// renderer, with two column header levels and the in-grid table titles as title rows.
        /// </summary>
        private class RmsValuesTable : IHierarchicalTable
        {
            private readonly RmsValuesViewPV _parent;
            private readonly int _startRow;
            private readonly int _endRow;
            private readonly List<TitleRow> _headerTitleRows;
            private readonly List<TitleRow> _cellTitleRows;
            private int _numberOfDataColumns;

            /// <summary>
            /// Initializes a new instance of the RmsValuesTable class.
            /// </summary>
            public RmsValuesTable(RmsValuesViewPV parent, int startRow, int endRow)
            {
                _parent = parent;
                _startRow = startRow;
                _endRow = endRow;
                _numberOfDataColumns = _parent.GetNumberOfColumns();

                _headerTitleRows = new List<TitleRow>();
                // The first table's title is the only header title, at level 0; each later table's
                // title becomes a cell title at its title row, _headerRow[i] + 1.
                _headerTitleRows.Add(new TitleRow(0, Localization.GetString(_parent._rmsValuesSorter.Filter.GetTableHeader(0))));

                _cellTitleRows = new List<TitleRow>();
                for (int i = 1; i < _parent._rmsValuesSorter.Tables.Length; i++)
                {
                    _cellTitleRows.Add(new TitleRow(_parent._headerRow[i] + 1, Localization.GetString(_parent._rmsValuesSorter.Filter.GetTableHeader(i))));
                }
               
            }

            #region IHierarchicalTable Members

            public int NumberOfDataColumns
            {
                get { return _numberOfDataColumns; }
            }

            public int NumberOfRows
            {
                get { return _endRow - _startRow; }
            }

            public int NumberOfColumnHeaderLevels
            {
                get { return 2; }
            }

            public int NumberOfLeftmostColumnsToUseAsRowHeaders
            {
                get { return 2; }
            }

            public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
            {
                if (level == 0)
                {
                    // A level 0 cell spans from this column to the last, so with 7 columns the
                    // cell at column 0 spans all 7; level 1 cells span a single column.
                    return _numberOfDataColumns - dataColumnNumber;
                }
                return 1;
            }

            public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
            {
                
                return 1;
            }

            public string GetColumnHeaderText(int level, int dataColumnNumber)
            {
                // Turns a header level into a header row: with _startRow 0, level 0 is the title
                // row and level 1 the column-name row.
                return _parent.GetColumnHeaderText(dataColumnNumber, level + _startRow);
            }

            public string GetTableValue(int dataColumnNumber, int row)
            {
                // With _startRow 0, as the report uses, no offset is applied and row is the grid
                // row itself.
                if (_startRow > 0)
                {
                    row += 2;
                }
                // Rows or columns out of range give an empty string instead of throwing, and so
                // does a null cell value below.
                if (_parent._dataGridView.Rows.Count <= row || row < 0)
                {
                    return string.Empty;
                }
                if (_parent._dataGridView.Rows[row].Cells.Count <= dataColumnNumber || dataColumnNumber < 0)
                {
                    return string.Empty;
                }
                object o = _parent._dataGridView.Rows[row + _startRow].Cells[dataColumnNumber].Value;
                if (o != null)
                {
                    return o.ToString();
                }
                return string.Empty;
            }

            public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
            {
                // The title and column-name rows of every later table render as headers in all
                // columns; the blank separator row does not.
                for (int i = 1; i < _parent._headerRow.Length; i++)
                    if ((row == _parent._headerRow[i] + 1) || (row == _parent._headerRow[i] + 2))
                        return true;

                return false;
            }

            public List<TitleRow> GetTitleRows()
            {
                return _cellTitleRows;
            }

            public List<TitleRow> GetHeaderTitleRows()
            {
                return _headerTitleRows;
            }

            #endregion                 
        }


        /// <summary>
        /// Takes each column's text alignment from the row type's grid metadata; all other drawing
        /// and measuring is the base renderer's.
        /// </summary>
        private class RmsValuesRenderer : BaseHierarchicalTableRenderer
        {
            private RmsValuesViewPV _parent;
            private readonly DataGridInfo _info = new LocalizedRmsSingleRow().DataGridInfo;

            private bool ShouldRenderAsHeader(int col)
            {
                return false;
            }

            protected override StringAlignment GetHorizontalAlignment(int row, int col)
            {
                // Left maps to Near, Right to Far, and any other alignment is centred.
                switch (_info[col].TextAlignment)
                {
                    case FieldAlignment.Left :
                        return StringAlignment.Near;
                    case FieldAlignment.Right :
                        return StringAlignment.Far;
                    default :
                        return StringAlignment.Center;
                }
            }

            #region Constructors

            public RmsValuesRenderer(RmsValuesViewPV parent)
            {
                _parent = parent;
            }

            #endregion Constructors

            public override SizeF MeasureDataCell(Graphics g, string text)
            {
                return base.MeasureDataCell(g, text);
            }
        }

        private class RmsValuesTableWidthCalculator : HierarchicalTableCalculator
        {
            private readonly RmsValuesViewPV _parent;

            public RmsValuesTableWidthCalculator(IHierarchicalTable table, IHierarchicalTableRenderer renderer, RmsValuesViewPV parent) : base(table, renderer)
            {
                _parent = parent;
            }
        }

        /// <summary>
        /// Adds the RMS grid to a printed report as one hierarchical table section, titled with the
        /// view's localized text and included by default.
        /// </summary>
        private class RmsViewReport : ISimpleReportComponent, IViewComponent
        {
            #region Instance Fields

            private RmsValuesViewPV _parent;

            #endregion Instance Fields
            public RmsViewReport(RmsValuesViewPV parent)
            {
                _parent = parent;
            }

            public string Name
            {
                get { return _parent.Text; }
            }

            public bool IsRecordSupported(IDataNodeView recordNode)
            {
                return _parent.IsRecordSupported(recordNode);
            }

            public bool ShouldIncludeByDefault
            {
                get { return true; }
            }

            public void AppendComponent(PrintReportBuilder reportBuilder)
            {
                RmsValuesRenderer renderer = new RmsValuesRenderer(_parent);
                // The report table covers every grid row; the grid's two header rows are column
                // headers, not grid rows.
                RmsValuesTable table = new RmsValuesTable(_parent, 0, _parent._dataGridView.Rows.Count);
                RmsValuesTableWidthCalculator calculator = new RmsValuesTableWidthCalculator(table, renderer, _parent);
                // The table, renderer and width calculator are built fresh for each report, so the
                // section uses the grid's current rows and header layout.
                reportBuilder.AddSection(new SectionHierachicalTable(table, renderer, calculator));
            }

            public int ComponentPrintOrder
            {
                get { return 20; }
            }
        }
    }
}
