/*
 * Shows a data node's RMS values in one grid split into three stacked sections: phase, line and
 * peak. The built-in column headers are hidden, and section titles and column names are painted
 * into ordinary grid rows by custom renderers. GetLocalizedRowList works out which rows each
 * section's headers occupy. InitHeaders then assigns renderers to those rows and routes the
 * renderer's text requests to GetColumnHeaderText, which maps a row and column to a localized
 * title or column name. The nested clipboard export and print report reuse the same row indexes,
 * so they describe whichever node was loaded last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Sorting and filtering are disabled because the headers are tied to fixed row indexes; moving
    /// rows would leave data under a header renderer.
    /// </summary>
    public class RmsValuesView : SortedFilteredGridView<LocalizedRmsSingleRow>
    {
        private HeaderTextRenderer _headerRenderer = null;

        /// <summary>
        /// Grid row indexes of each section's first header row, recomputed on every load and read
        /// by GetColumnHeaderText, the export data and the report table.
        /// </summary>
        private int _phaseValuesHeaderRow;
        private int _lineValuesHeaderRow;
        private int _peakValuesHeaderRow;

        IClipboardMenuProvider _rmsClipboardMenuProvider;

        protected override bool AllowSorting
        {
            get { return false; }
        }

        protected override bool AllowFiltering
        {
            get { return false; }
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }
        
        protected override BindingList<LocalizedRmsSingleRow> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // On a null list nothing is recomputed, so the header rows, renderers and clipboard
            // provider from the previous load stay in place.
            if (dataNode.RmsList == null)
            {
                return null;
            }
            
            RmsValuesSort sort = new RmsValuesSort(dataNode.RmsList);

            // Rows 0 and 1 hold the phase title and column names. For 4 phase values and 3 line
            // values, the line section starts at row 6 (blank 6, title 7, names 8) and the peak
            // section at 6 + 3 + 3 = 12; the +3 covers the line section's three header rows.
            _phaseValuesHeaderRow = 2;
            _lineValuesHeaderRow = _phaseValuesHeaderRow + sort.NumberOfPhaseValues;
            _peakValuesHeaderRow = _lineValuesHeaderRow + sort.NumberOfLineValues + 3;

            // Must run after the indexes above are set, because every renderer position is derived
            // from them.
            InitHeaders();

            return sort.GetSortedRmsValues();
        }

        private int GetNumberOfColumns()
        {
            // A throwaway row is built only to count its column metadata, which sets the column
            // count for the headers, report table and export.
            return new LocalizedRmsSingleRow().DataGridInfo.Count;
        }

        protected override void InitInternal()
        {
            base.InitInternal();
            // The grid's own header row is hidden because header text is drawn into data rows by
            // the custom renderers.
            _dataGridView.ColumnHeadersVisible = false;
        }

        private void InitHeaders()
        {
            // Unsubscribes the renderer from the previous load before it is replaced, so that
            // renderer stops calling back into this view.
            DetachHandlers();
            
            // The cast assumes the grid is a CustomGridView such as the one made in
            // GetDefaultGuiControl; otherwise the next calls fail on null.
            var customGridView = _dataGridView as CustomGridView;

            _headerRenderer = new HeaderTextRenderer(SystemFonts.MessageBoxFont, SystemColors.ControlText);
            ICustomRenderer emptyRenderer = new EmptyRenderer();

            var numberOfColumns = GetNumberOfColumns();

            // Removes renderers placed for a previously loaded node, whose section rows may have
            // been at other indexes.
            customGridView.ClearCustomRenderers();

            // Header
            customGridView.SetCellRenderer(0, 0, 1, numberOfColumns, _headerRenderer);

            // Column header text

            for (int col = 0; col < numberOfColumns; ++col)
            {
                // Row 1 gets one renderer per cell, so each column asks for its own name, unlike
                // row 0, which spans all columns.
                customGridView.SetCellRenderer(1, col, 1, 1, _headerRenderer);
            }

            // Line values header
            customGridView.SetCellRenderer(_lineValuesHeaderRow, 0, 1, numberOfColumns, emptyRenderer); // Empty row
            // The first row of each later section is drawn empty as a visual separator; the next
            // row carries the spanning section title.
            customGridView.SetCellRenderer(_lineValuesHeaderRow + 1, 0, 1, numberOfColumns, _headerRenderer); // Header

            // Line values column header text
            for (int col = 0; col < numberOfColumns; ++col)
            {
                // Column names for the line section, one renderer per cell as in row 1.
                customGridView.SetCellRenderer(_lineValuesHeaderRow + 2, col, 1, 1, _headerRenderer);
            }

            // Peak values header
            customGridView.SetCellRenderer(_peakValuesHeaderRow, 0, 1, numberOfColumns, emptyRenderer); // Empty row
            // The peak section repeats the same blank, title and column-name pattern at its own
            // offset.
            customGridView.SetCellRenderer(_peakValuesHeaderRow + 1, 0, 1, numberOfColumns, _headerRenderer); // Header

            // Peak values column header text
            for (int col = 0; col < numberOfColumns; ++col)
            {
                customGridView.SetCellRenderer(_peakValuesHeaderRow + 2, col, 1, 1, _headerRenderer);
            }

            // Sizes the header rows after all renderers are placed, so the measured text includes
            // every section.
            customGridView.AutoResizeCustomHeaders();
            
            // Subscribes only the newly created renderer; the empty renderer raises no text
            // requests here.
            AttachHandlers();
            // The clipboard provider is created only once a row list has loaded, so
            // ClipboardMenuProvider is null before that.
            _rmsClipboardMenuProvider = new RmsViewClipboardProvider(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching first releases the renderer's reference to this view before the base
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
            if (_headerRenderer != null)
            {
                _headerRenderer.ColumnHeaderTextNeeded -= headerRenderer_ColumnHeaderTextNeeded;
            }
        }
        
        private void headerRenderer_ColumnHeaderTextNeeded(object sender, CellTextNeededEventArgs e)
        {
            // Fills the text for whichever header cell the renderer is painting, using the row
            // indexes from the last load.
            e.Text = GetColumnHeaderText(e.ColumnIndex, e.RowIndex);
        }

		//Headers are populatd manualy
        private string GetColumnHeaderText(int col, int row)
        {
            try
            {
                // Row 0 returns the phase title for any column because its renderer spans the full
                // width. The peak section reuses the phase column names at peak + 2. Columns
                // beyond a names array yield an empty string.
                if (row == 0)
                {
                    return Localization.GetString("RmsTablePhaseHeader");
                }
                else if (row == 1 || row == _peakValuesHeaderRow + 2)
                {
                    if (col < LocalizedRmsSingleRow.PhaseColumnNames.Length)
                    {
                        return LocalizedRmsSingleRow.PhaseColumnNames[col];
                    }
                }
                else if (row == _lineValuesHeaderRow + 1)
                {
                    return Localization.GetString("RmsTableLineHeader");
                }
                else if (row == _lineValuesHeaderRow + 2)
                {
                    if (col < LocalizedRmsSingleRow.LineColumnNames.Length)
                    {
                        return LocalizedRmsSingleRow.LineColumnNames[col];
                    }
                }
                else if (row == _peakValuesHeaderRow + 1)
                {
                    return Localization.GetString("RmsTablePeakHeader");
                }
            }
            catch (Exception ex)
            {
                // A failure while looking up text is logged and the cell falls back to empty text
                // instead of interrupting painting.
                Log.WriteException(this, ex);
            }

            return string.Empty;
        }
        
        
        public override Control GetDefaultGuiControl()
        {
            // Creates the CustomGridView type that InitHeaders relies on.
            var grid = new CustomGridView();
            SetSupportedGuiControl(grid);
            return grid;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            // Only logging data nodes are accepted here, while IsRecordSupported checks the record
            // node type separately.
            return dataNodeType == DataNodeType.LoggingData;
        }

        public override bool IsStatic
        {
            get
            {
                return true;
            }
        }

        public override string Text
        {
            get 
            {
                return Localization.GetString("ViewNameRmsValues");
            }
        }

        public override string Name
        {
            get
            {
                // Name uses the invariant string, so it stays the same across UI languages while
                // Text is localized.
                return Localization.GetInvariantString("ViewNameRmsValues");
            }
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            get
            {
                return _rmsClipboardMenuProvider;
            }
        }

        /// <summary>
        /// Print renderer that sets cell alignment from the row type's column metadata.
        /// </summary>
        private class RmsValuesRenderer : BaseHierarchicalTableRenderer
        {
            private RmsValuesView _parent = null;
            
            private bool ShouldRenderAsHeader(int col)
            {
                return false;
            }

            protected override StringAlignment GetHorizontalAlignment(int row, int col)
            {
                // Left maps to Near and Right to Far; Center and any unlisted alignment are
                // centered.
                switch (_info[col].TextAlignment)
                {
                    case FieldAlignment.Left:
                        return StringAlignment.Near;
                    case FieldAlignment.Right:
                        return StringAlignment.Far;
                    case FieldAlignment.Center:
                    default:
                        return StringAlignment.Center;
                }

                
            }

            public RmsValuesRenderer(RmsValuesView parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Column metadata read from a throwaway row, indexed by grid column number.
            /// </summary>
            private DataGridInfo _info = new LocalizedRmsSingleRow().DataGridInfo;

            public override SizeF MeasureDataCell(Graphics g, string text)
            {
                return base.MeasureDataCell(g, text);
            }

        }

        /// <summary>
        /// Presents a range of grid rows as a two-level hierarchical table for printing, borrowing
        /// the view's section row indexes for titles and header styling.
        /// </summary>
        private class RmsValuesTable : IHierarchicalTable
        {
            readonly RmsValuesView _parent;
            readonly int _startRow;
            readonly int _endRow;
            readonly List<TitleRow> _headerTitleRows;
            readonly List<TitleRow> _cellTitleRows;
            readonly int _numberOfDataColumns;

            public RmsValuesTable(RmsValuesView parent, int startRow, int endRow)
            {
                _parent = parent;
                _startRow = startRow;
                _endRow = endRow;

                _numberOfDataColumns = _parent.GetNumberOfColumns();

                _headerTitleRows = new List<TitleRow>();
                // Title for table level 0, matching the phase title drawn in grid row 0.
                _headerTitleRows.Add(new TitleRow(0, Localization.GetString("RmsTablePhaseHeader"))); // Header row

                _cellTitleRows = new List<TitleRow>();
                // Section titles placed at the line and peak title rows, the same rows the grid
                // draws with the spanning header renderer.
                _cellTitleRows.Add(new TitleRow(parent._lineValuesHeaderRow + 1, Localization.GetString("RmsTableLineHeader"))); // Header row
                _cellTitleRows.Add(new TitleRow(parent._peakValuesHeaderRow + 1, Localization.GetString("RmsTablePeakHeader"))); // Header row
            }

            public int NumberOfDataColumns
            {
                get { return _numberOfDataColumns; }
            }

            public int NumberOfRows
            {
                // Counts rows in the half-open range [startRow, endRow).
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
                    // Level 0 spans from the given column to the last; with 5 columns, column 0
                    // spans 5 and column 2 spans 3.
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
                // Level is offset by the start row, so a table starting at 0 asks for grid rows 0
                // (title) and 1 (phase column names).
                return _parent.GetColumnHeaderText(dataColumnNumber, level + _startRow);
            }

            public string GetTableValue(int dataColumnNumber, int row)
            {
                // The report always passes startRow 0, so this offset is skipped and table rows
                // equal grid rows there.
                if (_startRow > 0)
                {
                    row += 2; // Compensate for the header row
                }
                
                // Rows or columns outside the grid produce empty text instead of an index
                // exception.
                if (_parent._dataGridView.Rows.Count <= row || row < 0)
                {
                    return string.Empty;
                }

                if (_parent._dataGridView.Rows[row].Cells.Count <= dataColumnNumber || dataColumnNumber < 0)
                {
                    return string.Empty;
                }

                object value = _parent._dataGridView.Rows[row + _startRow].Cells[dataColumnNumber].Value;
                if (value != null)
                {
                    return value.ToString();
                }

                return string.Empty;
            }

            public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
            {
                // Title and column-name rows of the line and peak sections print in header style;
                // the phase headers come from the column header levels.
                return row == _parent._lineValuesHeaderRow + 1 // Header row
                   ||  row == _parent._lineValuesHeaderRow + 2 // Column headers row
                   ||  row == _parent._peakValuesHeaderRow + 1 // Header row
                   ||  row == _parent._peakValuesHeaderRow + 2; // Column headers row
            }

            public List<TitleRow> GetTitleRows()
            {
                return _cellTitleRows;
            }

            public List<TitleRow> GetHeaderTitleRows()
            {
                return _headerTitleRows;
            }
        }

        private class RmsValuesTableWidthCalculator : HierarchicalTableCalculator
        {
            readonly RmsValuesView _parent;

            public RmsValuesTableWidthCalculator(IHierarchicalTable table, IHierarchicalTableRenderer renderer, RmsValuesView parent)
                : base(table, renderer)
            {
                _parent = parent;
            }
        }
        
        /// <summary>
        /// Clipboard provider whose export uses RmsViewExportData to restore header text in the
        /// exported columns.
        /// </summary>
        private class RmsViewClipboardProvider : SortedFilteredGridViewClipboardMenuProvider<LocalizedRmsSingleRow>
        {
            private RmsValuesView _rmsView;

            public RmsViewClipboardProvider(RmsValuesView rmsView)
                : base(rmsView)
            {
                _rmsView = rmsView;
            }

            protected override IExportTable GetExportTable()
            {
                return new RmsViewExportData(_rmsView);
            }

            protected override bool CanCopyIndividualCells
            {
                get 
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Export data whose constructor rewrites the line and peak header rows, so separators and
        /// titles export blank and column-name rows carry the localized names.
        /// </summary>
        protected class RmsViewExportData : SortedFilteredGridViewExportData<LocalizedRmsSingleRow>
        {
            private readonly RmsValuesView _rmsView;

            public RmsViewExportData(RmsValuesView parent) : base(parent)
            {
                _rmsView = parent;

                var numberOfColumns = Columns.Count;
                for (int col = 0; col < numberOfColumns; ++col)
                {
                    // Each names array is indexed by column number for every exported column, so
                    // both must hold at least Columns.Count entries.
                    Columns[col].Values[_rmsView._lineValuesHeaderRow] = string.Empty;

                    Columns[col].Values[_rmsView._lineValuesHeaderRow + 1] = String.Empty;
                    
                    Columns[col].Values[_rmsView._lineValuesHeaderRow + 2] = LocalizedRmsSingleRow.LineColumnNames[col];

                    Columns[col].Values[_rmsView._peakValuesHeaderRow] = String.Empty;

                    Columns[col].Values[_rmsView._peakValuesHeaderRow + 1] = String.Empty;

                    // The peak section exports the phase column names, matching what
                    // GetColumnHeaderText shows at this row.
                    Columns[col].Values[_rmsView._peakValuesHeaderRow + 2] = LocalizedRmsSingleRow.PhaseColumnNames[col];
                }
            }
        }

        /// <summary>
        /// Report component that prints every grid row present at print time as one hierarchical
        /// table section.
        /// </summary>
        class RmsViewReport : ISimpleReportComponent, IViewComponent
        {
            readonly RmsValuesView _parent;

            public RmsViewReport(RmsValuesView parent)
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
                // Starting at row 0 covers every grid row, including the phase headers, which the
                // table supplies as its column header levels.
                RmsValuesTable table = new RmsValuesTable(_parent, 0, _parent._dataGridView.Rows.Count);
                RmsValuesTableWidthCalculator widthCalc = new RmsValuesTableWidthCalculator(table, renderer, _parent);

                reportBuilder.AddSection(new SectionHierachicalTable(table, renderer, widthCalc));
            }

            public int ComponentPrintOrder
            {
                // Fixed position of this component among the report's components.
                get { return 20; }
            }
        }

        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get
            {
                // Each read returns a new component wrapping this view, so it always uses the
                // latest row indexes.
                return EnumerableHelper.FromSingleItem<ISimpleReportComponent>(new RmsViewReport(this));
            }
        }

        public override int SortOrder
        {
            get { return 200; }
        }

        public override int FocusPriority
        {
            get { return 200; }
        }
    }
}
