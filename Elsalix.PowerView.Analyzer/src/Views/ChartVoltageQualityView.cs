/*
 * Update runs Analyse, then CreateChartBars, then Display. The record's results are analysed, the
 * non-harmonic results become a CriteriaBarsManager, and Display copies its categories and values
 * into the chart and its table into the grid. The manager is the only state shared between
 * updates, tooltips and double-clicks. It is reset to null at each update and stays null when
 * there are no results. Chart and table share one index scheme: a chart point is a criterion
 * column and a series is a phase row. The table adds a phase label column in front, so a table
 * column is the chart index plus 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Tab order of the views whose place the code names rather than writes as a number.
    /// </summary>
    internal enum ViewOrder
    {
        MasterDetailLongWaveformChart = 300,
        ChartVoltageQuality = 400,
        ChartVoltageQualityHarmonics = 420
    }

    /// <summary>
    /// Carries the criterion result that was double-clicked.
    /// </summary>
    internal delegate void HarmonicsClickedEventHandler(ChartVoltageQualityView sender, PQCriteriaResult e);

    /// <summary>
    /// The voltage quality analysis of a record (EN 50160 or the standard its criteria name): the
    /// record is analysed against its criteria, each criterion is a bar group whose bars (one per
    /// phase) show the maximum relative error, and the table below lists the results. A click on
    /// a harmonics result asks for the harmonics tab (HarmonicsClicked).
    /// </summary>
    internal class ChartVoltageQualityView : SingleView
    {
        /// <summary>
        /// Null until a VoltageQualityChartWithDataGrid is set; Update does nothing while it is
        /// null.
        /// </summary>
        private VoltageQualityChartWithDataGrid _control;
        protected IChartBarsManager chartBarsManager;
        /// <summary>
        /// Set by Dispose; CreateChartBars checks it before building bars.
        /// </summary>
        protected bool disposed;

        public event HarmonicsClickedEventHandler HarmonicsClicked;

        public override Control Control
        {
            get { return _control; }
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // Handlers leave the old control before the new one is taken, so only one control at a
            // time feeds this view. Any other control type leaves _control null, with no handlers
            // attached.
            DetachHandlers();
            _control = control as VoltageQualityChartWithDataGrid;
            AttachHandlers();
        }

        public override Control GetDefaultGuiControl()
        {
            var control = new VoltageQualityChartWithDataGrid();
            SetSupportedGuiControl(control);
            return control;
        }

        private void AttachHandlers()
        {
            if (_control == null) return;
            _control.AxChart.GetTip += AxChart_GetTip;
            _control.DataGridView.CellDoubleClick += DataGridView_CellDoubleClick;
        }

        private void DetachHandlers()
        {
            if (_control == null) return;
            _control.AxChart.GetTip -= AxChart_GetTip;
            _control.DataGridView.CellDoubleClick -= DataGridView_CellDoubleClick;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType.IsNodeTypeRecord();
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override bool ContainsData
        {
            // Data exists only when at least one criterion column was built.
            get { return chartBarsManager != null && chartBarsManager.CategoryAxis.Count > 0; }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        protected override void InitInternal()
        {
        }

        public override void Update(IDataNodeView dataNode)
        {
            if (_control == null || dataNode == null)
                return;

            // The status is cleared during the analysis and replaced with a fresh result info
            // afterwards.
            _control.SetResultInfoStatus(null);
            IPQAnalysisResults results = Analyse(dataNode);
            // Reset first, so an update without results shows an empty chart rather than the
            // previous one.
            chartBarsManager = null;
            if (results != null)
                CreateChartBars(results);
            Display();
            _control.SetResultInfoStatus(new VoltageQualityResultInfo.ResultInfo());
        }

        /// <summary>
        /// Analyses the node's record against the criteria stored with it (or its standard's
        /// defaults).
        /// </summary>
        protected virtual IPQAnalysisResults Analyse(IDataNodeView dataNode)
        {
            PQDataSingleRecord rec = dataNode.ParentRecord;
            // Without a parent record there is nothing to analyse, and Display then clears the
            // chart.
            if (rec == null)
                return null;

            IPQCriteriaProvider criteria = CriteriaProviderFactory.GetOrCreateCriteriaProvider(rec);
            // Whether flagged intervals count is taken from the display settings at the time of
            // the update.
            var intervals = new FullIntervalsProvider(rec, criteria, new DefaultFlagIntervalChecker(), new En50160TargetPhaseType(rec),
                SettingsHelper<ViewOptions>.Current.Display.IncludeFlaggedData);
            var calculator = new VoltageQualityCalculator(intervals, criteria, new IgnorableCriteriaProvider().GetCriteria());
            // The node returns the results for this calculator.
            return dataNode.GetVoltageQualityResults(calculator);
        }

        /// <summary>
        /// Builds the bars of the results this view shows: every criterion except the single
        /// harmonics, which the harmonics views show.
        /// </summary>
        protected virtual void CreateChartBars(IPQAnalysisResults en50160Results)
        {
            // The filter runs before the disposed check, so a view disposed during the analysis
            // keeps chartBarsManager null.
            var shown = en50160Results.Results.Where(r => !r.QuantityInfo.IsHarmonic).ToList();
            if (disposed)
                return;
            chartBarsManager = new CriteriaBarsManager(shown);
        }

        private void Display()
        {
            Chart chart = _control.AxChart;
            // With nothing to show, the chart gets zero series and the grid loses all its rows.
            if (chartBarsManager == null || chartBarsManager.CategoryAxis.Count == 0)
            {
                chart.Data.Series = 0;
                _control.DataGridView.Rows.Clear();
                return;
            }

            var categories = chartBarsManager.CategoryAxis;
            var values = chartBarsManager.ValueAxis;
            // There is one series per phase row and one point per criterion, each labelled on the
            // x axis.
            chart.Data.Series = values.Count;
            chart.Data.Points = categories.Count;
            for (int p = 0; p < categories.Count; p++)
                chart.AxisX.Labels[p] = categories[p];
            for (int s = 0; s < values.Count; s++)
                for (int p = 0; p < categories.Count; p++)
                    chart.Data[s, p] = p < values[s].Count ? values[s][p] : DataValues.Hidden;

            // CriteriaBarsManager implements the relation, so the control receives its
            // chart-to-table mapping.
            var relation = chartBarsManager as VoltageQualityChartWithDataGrid.IChartToTableRelation;
            if (relation != null)
                _control.SetChartToTableRelation(relation);
            // The grid is rebuilt from the manager's table on every display.
            new DataGridViewHierarchicalTableManager(_control.DataGridView).DisplayData(chartBarsManager.Table, chartBarsManager.CellFormatter);
        }

        private void AxChart_GetTip(object sender, GetTipEventArgs e)
        {
            // Negative point or series indices, or no bars, leave the tip text unchanged.
            if (chartBarsManager == null || e.Point < 0 || e.Series < 0)
                return;
            e.Text = chartBarsManager.GetTooltip(e.Point, e.Series);
        }

        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 holds the phase labels, so criterion columns start at 1: a double-click on
            // column 3, row 0 reads criterion 2 of the first phase.
            if (chartBarsManager == null || e.ColumnIndex < 1 || e.RowIndex < 0)
                return;
            PQCriteriaResult result = chartBarsManager.GetEn50160Result(e.ColumnIndex - 1, e.RowIndex);
            // CreateChartBars drops single harmonics, so here only the voltage harmonic subgroup
            // can match unless a subclass supplies harmonic results.
            if (result != null && (result.QuantityInfo.IsHarmonic || result.QuantityInfo.QuantityType == QuantityType.VoltageHarmonicSubGroup))
                HarmonicsClicked?.Invoke(this, result);
        }

        public override string Text
        {
            get { return Localization.GetString("ViewNameChartVoltageQuality"); }
        }

        public override string Name
        {
            get { return Localization.GetInvariantString("ViewNameChartVoltageQuality"); }
        }

        public override int SortOrder
        {
            get { return (int)ViewOrder.ChartVoltageQuality; }
        }

        public override int FocusPriority
        {
            get { return 300; }
        }

        protected override void Dispose(bool disposing)
        {
            // With the flag set, any later CreateChartBars leaves the manager unset.
            disposed = true;
            DetachHandlers();
            base.Dispose(disposing);
        }

        /// <summary>
        /// One bar group per criterion (quantity, or event type, and its share of intervals), one
        /// series per phase; the table has a row per phase (totals in their own) and a column per criterion.
        /// </summary>
        protected class CriteriaBarsManager : IChartBarsManager, VoltageQualityChartWithDataGrid.IChartToTableRelation, IHierarchicalTable
        {
            /// <summary>
            /// Holds one list of results per criterion, in the order the groups first appear.
            /// </summary>
            private readonly List<List<PQCriteriaResult>> _columns = new List<List<PQCriteriaResult>>();
            /// <summary>
            /// Distinct row keys in ascending order, so the totals (-1) come first: results for
            /// totals and phases 1 to 3 give -1, 1, 2, 3.
            /// </summary>
            private readonly List<int> _phases;
            private readonly List<string> _categoryAxis = new List<string>();
            private readonly List<List<float>> _valueAxis = new List<List<float>>();

            public CriteriaBarsManager(IEnumerable<PQCriteriaResult> results)
            {
                var list = results.ToList();
                _phases = list.Select(Row).Distinct().OrderBy(p => p).ToList();
                // Results with the same quantity, share of intervals, thresholds and event type
                // form one column; the same quantity with other thresholds gets its own column.
                foreach (var group in list.GroupBy(r => Tuple.Create(r.QuantityInfo.QuantityType, r.PQCriteria.PercentOfIntervalsToConsider, r.PQCriteria.MaxThreshold, r.PQCriteria.MinThreshold, r.PQCriteria.EventType)))
                {
                    var column = group.ToList();
                    _columns.Add(column);
                    string quantity = group.Key.Item1 == QuantityType.Events ? Localization.GetEventType(group.Key.Item5) : Localization.GetQuantityType(group.Key.Item1);
                    // The label is the localised quantity or event type plus the share, so a share
                    // of 95 gives "<quantity> 95 %".
                    _categoryAxis.Add(quantity + " " + group.Key.Item2 + " %");
                }
                foreach (int phase in _phases)
                    _valueAxis.Add(_columns.Select(c => Find(c, phase)).Select(r => r == null ? float.NaN : (float)r.MaxRelativeError).ToList());
            }

            /// <summary>The row of a result: its phase number, or -1 for the totals (events, frequency).</summary>
            private static int Row(PQCriteriaResult result)
            {
                return result.QuantityInfo.PhaseType == PhaseType.Totals ? -1 : result.QuantityInfo.PhaseNumber;
            }

            private static PQCriteriaResult Find(List<PQCriteriaResult> column, int phase)
            {
                // If a column holds two results for the same row, only the first is used.
                return column.FirstOrDefault(r => Row(r) == phase);
            }

            public List<string> CategoryAxis { get { return _categoryAxis; } }
            public List<List<float>> ValueAxis { get { return _valueAxis; } }
            public IHierarchicalTable Table { get { return this; } }
            /// <summary>
            /// A new formatter is created on each read.
            /// </summary>
            public DataGridViewHierarchicalTableManager.ICellFormatter CellFormatter { get { return new VoltageQualityCellFormatter(this); } }

            public string GetTooltip(int point, int series)
            {
                var result = GetEn50160Result(point, series);
                return result == null ? string.Empty
                    : Localization.GetEn50160Tooltip(result, Localization.EN50160ToolTipHarmonicInfo.None);
            }

            public PQCriteriaResult GetEn50160Result(int column, int row)
            {
                // Indices outside the columns or rows give null instead of an exception.
                if (column < 0 || column >= _columns.Count || row < 0 || row >= _phases.Count)
                    return null;
                return Find(_columns[column], _phases[row]);
            }

            public VoltageQualityChartWithDataGrid.ColumnRange GetTableIndex(int chartIndex)
            {
                // Chart point n is table column n + 1, after the phase label column.
                return chartIndex + 1;
            }

            /// <summary>
            /// The criterion columns plus the leading phase label column.
            /// </summary>
            public int NumberOfDataColumns { get { return _columns.Count + 1; } }
            public int NumberOfRows { get { return _phases.Count; } }
            public int NumberOfColumnHeaderLevels { get { return 1; } }
            public int NumberOfLeftmostColumnsToUseAsRowHeaders { get { return 1; } }
            public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber) { return 1; }
            public int GetColumnHeaderRowSpan(int level, int dataColumnNumber) { return 1; }

            public string GetColumnHeaderText(int level, int dataColumnNumber)
            {
                // Column 0 is headed by the PercentConsidered text and the others by their
                // criterion labels.
                return dataColumnNumber == 0 ? Localization.GetString("PercentConsidered") : _categoryAxis[dataColumnNumber - 1];
            }

            public string GetTableValue(int dataColumnNumber, int row)
            {
                if (dataColumnNumber == 0)
                    return Localization.GetPhase(_columns.Select(c => Find(c, _phases[row])).First(r => r != null).QuantityInfo);
                var result = GetEn50160Result(dataColumnNumber - 1, row);
                if (result == null)
                    return Localization.NotAvailable;
                // The display setting chooses between the error range and the maximum error alone.
                return ViewOptions.Current.Display.ShowEN50160ResultsAsRange
                    ? Localization.GetRangeError(result)
                    : Localization.GetMaximumErrorOnly(result);
            }

            /// <summary>
            /// No cell is rendered as a header, and there are no title rows.
            /// </summary>
            public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row) { return false; }
            public List<TitleRow> GetTitleRows() { return null; }
            public List<TitleRow> GetHeaderTitleRows() { return null; }
        }
    }
}
