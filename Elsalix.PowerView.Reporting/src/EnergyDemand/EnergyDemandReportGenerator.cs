/*
 * Builds the energy demand report from one measurement record. CreateReportFor loads the template
 * and derives the shared state from the settings: a batch index provider that groups time-axis
 * indices into intervals, and an aggregator over those batches. It then stores the record and runs
 * the Create methods, each registering its own data sources, chart series or variables on the
 * shared report. Because that state lives in instance fields, each call overwrites the state left
 * by the previous one. The Create methods read the fields, so they are only valid after
 * CreateReportFor has set them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.Logic;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;
using Elsalix.PowerView.Reporting.EnergyDemand.Resources;
using Elsalix.PowerView.V3.Common.Mean;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.EnergyDemand
{
    public class EnergyDemandReportGenerator : IReportGenerator
    {
        PQDataSingleRecord _rec;
        StiReport _report;
        /// <summary>
        /// Built over _batchIndexProvider and shared by the energy and average demand builders; its
        /// StartTime and EndTime also form the TimeFrame text.
        /// </summary>
        RecordIntervalAggregator _intervalAggregator;
        EnergyDemandSettings _settings;
        /// <summary>
        /// Kept as a field because the maximum demand logic uses it directly, while the other
        /// sections go through _intervalAggregator.
        /// </summary>
        IGroupedBatchIndexProvider _batchIndexProvider;

        public StiReport CreateReportFor(IReportRecordProvider recordProvider, object demandSettings)
        {
            var record = recordProvider.GetMainRecord();

            #region Init
            // Sets the resource culture before any EnergyDemandResources string is read, so
            // TimeFrame, PerInterval and TotPowUnit are formatted in the current culture.
            EnergyDemandResources.Culture = Localization.CurrentCulture;
            var m = new EnergyDemandGlobalizationManager(EnergyDemandResources.ResourceManager.BaseName, Localization.CurrentCulture);
            _report = ReportUtil.LoadReportFrom(Standard, m);
            // The settings arrive untyped, so any object other than EnergyDemandSettings makes
            // this cast throw before any section is built.
            _settings = (EnergyDemandSettings)demandSettings;

            // Cast to int, so a fractional interval duration is truncated for the trimmer; the
            // maximum demand rows later use the untruncated value.
            var intervalDuration = (int)record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            // Groups the record's time axis into batches of _settings.Interval within the chosen
            // time range, trimmed according to the record's own interval duration. Week grouping
            // starts on the configured first week day only when StartDay.FirstWeekDay is selected.
            _batchIndexProvider = new GroupedBatchIndexProvider(
                record.PQTimeAxis, 
                new BatchIndexTrimmer(_settings.Interval, intervalDuration), 
                _settings.GetTimeRange(),
                new GroupingFunction(_settings.Interval), 
                _settings.FirstWeekDay.GetStartDay() == StartDay.FirstWeekDay, 
                true, 
                true);
            #endregion

            _intervalAggregator = new RecordIntervalAggregator(_batchIndexProvider, _settings.Interval);

            // Must be assigned before the Create calls below, which all read _rec.
            _rec = record;

            CreateEnergyDemand();
            CreateMaximumPowerDemand();
            CreateAveragePowerDemand();
            // Runs last, but it only needs the aggregator's times, which are fixed once the
            // aggregator is constructed.
            CreateTimeFrame(_settings);
            
            return _report;
        }

        private void CreateTimeFrame(EnergyDemandSettings settings)
        {
            // Adds two report variables: the covered period from the aggregator's start and end
            // times with the interval name, and the per-interval caption.
            _report.Dictionary.Variables.Add(new StiVariable(
                "TimeFrame",
                string.Format(EnergyDemandResources.TimeFrame,  Localization.GetLongDateTimeWithoutMs(_intervalAggregator.StartTime), Localization.GetLongDateTimeWithoutMs(_intervalAggregator.EndTime), GetIntervalString(settings.Interval))));

            _report.Dictionary.Variables.Add(new StiVariable(
                "PerInterval",
                string.Format(EnergyDemandResources.PerInterval, GetIntervalString(settings.Interval))));
        }

        /// <summary>
        /// Checks are made in this order: one whole day, one hour, then seven days. For example, 7
        /// days has Days 7 and Hours 0, so it yields "1 Week". A 25-hour span has Days 1, so it
        /// yields "1 Day". Any other interval, such as 15 minutes, throws and aborts report
        /// creation.
        /// </summary>
        private static string GetIntervalString(TimeSpan settingsInterval)
        {
            if (settingsInterval.Days == 1)
                return "1 " + Localization.GetString("Day");

            if (settingsInterval.Hours == 1)
                return "1 " + Localization.GetString("Hour");

            if (settingsInterval.Days == 7)
                return "1 " + Localization.GetString("Week");

            throw new ArgumentOutOfRangeException(nameof(settingsInterval));
        }

        /// <summary>
        /// Picks measurements by energy direction and wiring and runs the precalculation chosen
        /// from direction, harmonic pollution type and load unbalance support. The result set is
        /// materialised once because the table rows and the stacked chart both enumerate it.
        /// </summary>
        private void CreateAveragePowerDemand()
        {
            PhaseWiring wiring = _rec.GetPhaseWiring();

            var provider = new AvgPowerDemandMeasProvider(
                new EnergyDirectionQuantityTypeProvider(wiring, _settings.EnergyDirection));

            var meas = provider.Get(_rec);

            var harmonicPollutionInstance = new HarmonicPollutionDirectionQuantityFactory().GetType(_settings.EnergyDirection, wiring);

            var loadUnbalanceSupport = new WiringBasedLoadUnbalanceSupport(wiring);

            var avgLogicResultSet = new AvgDemandPrecalculateFactory(
                    _intervalAggregator,
                    _settings.EnergyDirection,
                    harmonicPollutionInstance,
                    loadUnbalanceSupport)
                .Get()
                .CalculateResults(meas).ToList();

            var avgRows = new AvgPowerDemandRowBuilder(avgLogicResultSet).Build().ToList();

            // Pie data is derived from the already built table rows rather than from the raw
            // results.
            var avgChartManual = new AvgPowerDemandAdapterFactory(avgRows, _settings.EnergyDirection).Get().Build();

            var avgChartStacked = new AvgPowerDemandStackedChartRowBuilder(avgLogicResultSet, _intervalAggregator, _settings.EnergyDirection).Build().ToList();

            // The series only name data columns, so they can be added before the data sources are
            // registered below.
            CreatePieChart();

            CreateStackedChart(avgChartStacked); 

            _report.Register("AvgPowerDemandRow", avgRows);
            _report.Register("AvgPowerDemandRow", avgRows);
            // These names must match the data column prefixes used by the pie and stacked series.
            _report.Register("AvgPowerDemandChartRow", avgChartManual);
            _report.Register("AvgPowerDemandStackedChartRow", avgChartStacked);
        }

        /// <summary>
        /// When there are no rows, neither the MaxPowerDemandRow source nor the TotPowUnit variable
        /// is registered.
        /// </summary>
        private void CreateMaximumPowerDemand()
        {
            var wiring = _rec.GetPhaseWiring();

            var logic = new MaxPowerDemandLogic(_batchIndexProvider, new WiringBasedMaxPowerDemand(wiring, _settings.EnergyDirection));

            var result = logic.Build(_rec);

            // The builder needs the record's timestamps and interval duration to turn batch
            // indices into start and stop times.
            var builder = new MaxPowerDemandRowBuilder(_rec.PQTimeAxis.ActualDateTime, _rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration, result);

            var rows = builder.Build().ToList();

            if (rows.Count <= 0)
                return;

            _report.Register("MaxPowerDemandRow", rows);

            // The unit comes from the logic result, which defaults to watts.
            _report.Dictionary.Variables.Add(new StiVariable("TotPowUnit", string.Format(EnergyDemandResources.TotPowUnit, Localization.GetUnit(result.PtotUnitInfo))));
        }

        private void CreateEnergyDemand()
        {
            // The rows are registered as returned by Build, without being materialised.
            var builder = new EnergyDemandReportRowBuilder(_rec, _intervalAggregator, new WiringBasedEnergyDemand(_rec.GetPhaseWiring()));
            var reportRows = builder.Build();
            _report.Register("EnergyDemandRow", reportRows);
        }

        /// <summary>
        /// Adds one stacked column per component, each with a fixed colour, then titles the axes.
        /// The Y title comes from the first row; with no rows, the null-conditional leaves the
        /// title as just the appended space and zero-width space.
        /// </summary>
        private void CreateStackedChart(IEnumerable<AvgPowerDemandStackedChartRow> avgPowDemandStackedChart)
        {
            CreateStackedChartSeries("PPlus", EnergyDemandChartColorScheme.GreenHtml);
            CreateStackedChartSeries("QPlus", EnergyDemandChartColorScheme.RedHtml);
            CreateStackedChartSeries("Su", EnergyDemandChartColorScheme.YellowHtml);
            CreateStackedChartSeries("Sen", EnergyDemandChartColorScheme.BlueHtml);

            var stiStackedChart = (StiChart)_report.GetComponentByName("ChartEffStacked");
            ((StiAxis)((StiAxisArea)stiStackedChart.Area).YAxis).Title.Text = avgPowDemandStackedChart.FirstOrDefault()?.YAxisName + " \u200B";
            ((StiAxis)((StiAxisArea)stiStackedChart.Area).XAxis).Title.Text = Localization.GetString("XAxisTrend") + " \u200B";
        }

        /// <summary>
        /// Binds the column's category to the row's Time and its height to the named property of
        /// AvgPowerDemandStackedChartRow. AllowApplyStyle is turned off so the series keeps this
        /// brush instead of the chart style's colours.
        /// </summary>
        private void CreateStackedChartSeries(string valueField, string color)
        {
            var brush = new StiSolidBrush(ColorTranslator.FromHtml(color));

            var series = new StiStackedColumnSeries
            {
                ArgumentDataColumn = "AvgPowerDemandStackedChartRow.Time",
                ValueDataColumn = $"AvgPowerDemandStackedChartRow.{valueField}",
                Brush = brush,
            };

            var stiStackedChart = (StiChart)_report.GetComponentByName("ChartEffStacked");

            series.AllowApplyStyle = false;

            stiStackedChart.Series.Add(series);
        }

        /// <summary>
        /// The single pie series reads only QValue from AvgPowerDemandChartRow; no argument column
        /// is set.
        /// </summary>
        private void CreatePieChart()
        {
            var series = new StiPieSeries
            {
                ValueDataColumn = "AvgPowerDemandChartRow.QValue",
            };

            var stiPieChart = (StiChart)_report.GetComponentByName("ChartEffPieTotal");

            
            series.AllowApplyStyle = false;

            stiPieChart.Series.Add(series);
        }

        /// <summary>
        /// Runs the synchronous build on the thread pool and shares the same instance fields.
        /// </summary>
        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            return Task.Run(() => CreateReportFor(recordProvider, settings));
        }

        /// <summary>
        /// Selects the template that CreateReportFor loads.
        /// </summary>
        public PQStandard Standard { get; } = PQStandard.ENERGYDEMAND;
    }
}
