/*
 * Hosts an interval drop-down, a create button and a report viewer. It rebuilds the energy report
 * for the checked intervals whenever records are added to or removed from the view model, or the
 * button is clicked, and renders it into the viewer. The static BuildReport runs the consumption
 * and expense helpers per interval and record and hands their flat rows to the template as four
 * data sources. RequestStop blocks further rebuilds until Init runs again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Energy.Resources;
using Elsalix.PowerView.V3.Common.Mean;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.Energy
{
    /// <summary>
    /// The energy report: the records added to the view model, the report intervals checked in the
    /// drop-down, and the report of consumed (or generated) energy and its cost under the records'
    /// tariffs per interval, with totals, shown in the report viewer.
    /// </summary>
    public class EnergyReportMain : UserControl
    {
        /// <summary>
        /// The members are powers of two, so they can be combined as flags.
        /// </summary>
        [Flags]
        public enum Interval
        {
            None = 0,
            Hour = 1,
            Day = 2,
            Week = 4
        }

        /// <summary>
        /// Energy is reported in kilowatt hours.
        /// </summary>
        private static readonly UnitInfo EnergyUnit = new UnitInfo(Unit.WattHours, UnitPrefix.Kilo);

        private readonly ReportIntevalDropdown _intervals = new ReportIntevalDropdown(new CheckedComboBoxEdit { Dock = DockStyle.Fill });
        private readonly StiViewerControl _viewer = new StiViewerControl { Dock = DockStyle.Fill };
        private EnergyReportMainVM _viewModel;
        /// <summary>
        /// Set by RequestStop and cleared by Init; while it is set, CreateReport returns at once.
        /// </summary>
        private bool _stopped;

        public EnergyReportMain()
        {
            // GetString returns null for a missing resource, so the button falls back to a fixed
            // English text.
            var create = new Button { Text = EnergyResources.ResourceManager.GetString("CreateReport") ?? "Create report", Dock = DockStyle.Right, Width = 120 };
            create.Click += (sender, e) => CreateReport();
            var top = new Panel { Dock = DockStyle.Top, Height = 28 };
            top.Controls.Add(_intervals.ComboBoxEdit);
            top.Controls.Add(create);
            // Docking runs in reverse order of the Controls collection. The top panel, added last,
            // takes the top edge first and the filled viewer gets the rest. The combo box and
            // button inside the panel follow the same rule.
            Controls.Add(_viewer);
            Controls.Add(top);
        }

        public EnergyReportMain(EnergyReportMainVM viewModel) : this()
        {
            ViewModel = viewModel;
            Init();
        }

        public EnergyReportSettings Settings { get; set; }

        public EnergyReportMainVM ViewModel
        {
            get { return _viewModel; }
            set
            {
                // The handler is removed from the old collection before it is hooked to the new
                // one, so replacing the view model never leaves two collections rebuilding the
                // report.
                if (_viewModel != null)
                    _viewModel.Records.CollectionChanged -= RecordsChanged;
                _viewModel = value;
                if (_viewModel != null)
                    _viewModel.Records.CollectionChanged += RecordsChanged;
            }
        }

        /// <summary>
        /// Fills the interval choices; the report is made when records are added.
        /// </summary>
        public void Init()
        {
            _stopped = false;
            _intervals.FillIntervals();
        }

        /// <summary>
        /// The window closes: no report is made any more.
        /// </summary>
        public void RequestStop()
        {
            _stopped = true;
        }

        public bool Containsrecords()
        {
            return _viewModel != null && _viewModel.Records.Count > 0;
        }

        private void RecordsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null for removals and resets, so those only rebuild the report. Each
            // added record may change the default interval through its duration.
            foreach (EnergyRecordInfo record in e.NewItems ?? new EnergyRecordInfo[0])
                _intervals.SetDefaultInterval(record.Record.PQRecordProperties.Duration);
            CreateReport();
        }

        private IEnumerable<Interval> CheckedIntervals()
        {
            // The cast throws InvalidCastException for any checked item whose value is not an
            // Interval.
            return _intervals.ComboBoxEdit.Properties.Items
                .Where(item => item.CheckState == CheckState.Checked)
                .Select(item => (Interval)item.Value);
        }

        private void CreateReport()
        {
            if (_stopped || !Containsrecords())
                return;
            // Without Settings, the report shows consumed energy. The report is rendered before it
            // is handed to the viewer.
            StiReport report = BuildReport(_viewModel.Records, CheckedIntervals(), Settings?.EnergyDirection ?? EnergyDirection.Consumed);
            report.Render();
            _viewer.Report = report;
        }

        /// <summary>
        /// Per checked interval and record: the energy and the cost (to two decimals) of every interval, and the
        /// totals of the record.
        /// </summary>
        internal static StiReport BuildReport(IEnumerable<EnergyRecordInfo> records, IEnumerable<Interval> intervals, EnergyDirection direction)
        {
            StiReport report = ReportUtil.LoadReportFrom(PQStandard.ENERGY,
                new EnergyGlobalizationManager(EnergyResources.ResourceManager.BaseName, Localization.CurrentCulture));

            var consumptionRows = new List<EnergyConsumptionRow>();
            var consumptionTotals = new List<EnergyConsumptionRowTotal>();
            var expenseRows = new List<EnergyExpenseRow>();
            var expenseTotals = new List<EnergyExpenseRowTotal>();
            // Rows are added interval by interval, and record by record within an interval, so
            // each data source lists them in that order.
            foreach (Interval interval in intervals)
            {
                TimeSpan span = ReportIntevalDropdown.GetTimeSpan(interval);
                foreach (EnergyRecordInfo record in records)
                {
                    // One batch provider feeds both the consumption aggregation and the expense,
                    // so costs are computed over the same batches as the energy.
                    var batchIndexProvider = GetBatchIndexProvider(record, span);
                    var consumption = new ConsumptionHelper(new RecordIntervalAggregator(batchIndexProvider, span), record, span, EnergyUnit, direction).Consumption();
                    var expense = new ExpenseHelper(batchIndexProvider, record.Tariffs, consumption).Expense(EnergyUnit);

                    for (int i = 0; i < consumption.Result.Count; i++)
                    {
                        // Results past the end of OriginalDateTime get DateTime.MinValue as their
                        // time. Index is 1-based.
                        DateTime time = i < consumption.OriginalDateTime.Length ? consumption.OriginalDateTime[i] : DateTime.MinValue;
                        consumptionRows.Add(new EnergyConsumptionRow { Time = time, Value = consumption.Result[i], RecName = record.Name, Index = i + 1 });
                        // An expense row exists only where the expense has a value at the same
                        // index.
                        if (i < expense.Result.Count)
                            expenseRows.Add(new EnergyExpenseRow { Time = time, Value = Math.Round(expense.Result[i], 2), RecName = record.Name, Index = i + 1 });
                    }
                    string intervalName = IntervalStringProvider.GetIntervalString(interval);
                    // NaN intervals are left out of the consumption total: results {1.5, NaN,
                    // 2.25} give 3.75.
                    consumptionTotals.Add(new EnergyConsumptionRowTotal { Interval = intervalName, Total = consumption.Result.Where(v => !float.IsNaN(v)).Sum(), RecName = record.Name });
                    // Math.Round rounds midpoints to even, so a sum of 0.125 becomes 0.12.
                    expenseTotals.Add(new EnergyExpenseRowTotal { Interval = intervalName, Total = Math.Round(expense.Result.Sum(), 2), RecName = record.Name });
                }
            }
            report.RegData("EnergyConsumptionRow", consumptionRows);
            report.RegData("EnergyConsumptionRowTotal", consumptionTotals);
            report.RegData("EnergyExpenseRow", expenseRows);
            report.RegData("EnergyExpenseRowTotal", expenseTotals);
            return report;
        }

        /// <summary>
        /// Batches of the report interval over the record's charting range.
        /// </summary>
        private static GroupedBatchIndexProvider GetBatchIndexProvider(EnergyRecordInfo record, TimeSpan span)
        {
            // The cast drops any fraction of the interval duration.
            int intervalDuration = (int)record.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            return new GroupedBatchIndexProvider(
                record.Record.PQTimeAxis,
                new BatchIndexTrimmer(span, intervalDuration),
                new TimeRange(record.StartChartingAt, record.StopChartingAt, false),
                new GroupingFunction(span),
                false, true, true);
        }
    }
}
