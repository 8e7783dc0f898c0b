/*
 * Builds one merged Stimulsoft report from the main PQ record. The record is first cut to the
 * settings' time range, then a main page is generated from it. Next, one page is generated from a
 * sub-report template for each distinct measurement group selected in the export filter. Group
 * pages are generated in parallel into a concurrent bag, each tagged with an order number. After
 * the parallel work finishes, the pages are rendered and merged one at a time in that order, so
 * the main page (order 0) comes first.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Custom.Pages;
using Elsalix.PowerView.Reporting.Custom.Resources;
using Elsalix.PowerView.V3.Common.Interfaces;

using Stimulsoft.Report;

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Reporting.Custom
{
    public class CustomReportGenerator : IReportGenerator
    {
        #region Private Members
        private readonly IApplicableChannels _applicableChannels = new CustomAplicableChannels();
        #endregion

        #region IReportGenerator
        public async Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            IReportMerger reportMerger = new StiReportMerger();

            var setting = (CustomReportSettings)settings;
            var record = recordProvider.GetMainRecord();

            // The splitter comes from the factory with dummy settings. GetRecord cuts the main
            // record using the record's own interval duration, converted from seconds, and the
            // settings' time range.
            ISplitGeneralRecord splitRecord = new CustomRecordSplitterFactory(_applicableChannels).Get<object>(new DummySplitRecordSettings());
            PQDataSingleRecord actualRecord = splitRecord.GetRecord(
                record,
                TimeSpan.FromSeconds(record.PQRecordProperties.ActualSettingsUsed.IntervalDuration), 
                setting.GetTimeRange());

            MainPageGenerator mpg = new MainPageGenerator(setting);
            StiReport report = ReportUtil.LoadReportFrom(PQStandard.Custom, new CUSTOMGlobalizationManager(CUSTOMResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture));

            StiReport originalSubReport = ReportUtil.LoadReportFrom("CUSTOM_SUBREPORT.mrt", new CUSTOMSUBREPORTGlobalizationManager(CUSTOM_SUBREPORTResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture));

            // A concurrent bag is needed because the parallel loop adds to it from several
            // threads. The bag keeps no order, so plotOrder is what restores page order later.
            var reports = new ConcurrentBag<(int plotOrder, StiReport report)>();

            mpg.Generate(report, actualRecord, setting.ShowEnergyAsCumulative);
            reports.Add((0, report));

            IChartPlotter plotter = new ChartPlotter(new ChartPlotterAxis(), new YAxisScaling(), new LineColorScheme(), new ChartPlotterSeriesNameProvider(), new DateTimeRangeExpander());
            var exportSettings = setting.ExportFilter.ListOfFilterElements;

            // Each distinct combination of quantity type, harmonic number, phase type and unit
            // becomes one group and, at most, one page. Sorting by QuantityType fixes the index
            // that each group receives in the parallel loop.
            var groupedMeas = exportSettings.GroupBy(x => new { x.QuantityType, x.HarmNo, x.PhaseType, x.Unit }).Distinct().OrderBy(x => x.Key.QuantityType).ToArray();
            await Task.Run(() =>
            {
                Parallel.ForEach(groupedMeas, (grp, state, index) =>
                {
                    // A measurement is kept when it matches the group key and some filter element
                    // in the group has its phase number and its basic interval type. For example,
                    // a group holding elements for phases 1 and 3 selects only the phase 1 and
                    // phase 3 measurements.
                    var measurements = actualRecord.PQRecord.GetMeasurements(x => x.QuantityType == grp.Key.QuantityType
                        && grp.Key.HarmNo == x.HarmonicNumber
                        && grp.Key.PhaseType == x.PhaseType
                        && grp.Any(xx => xx.PhaseNo == x.PhaseNumber)).Where(x => grp.Key.Unit == x.UnitInfo.Unit && grp.Any(xx => xx.IntervalType == IntervalTypeFilters.GetBasicType(x.IntervalType)))
                        .ToList();

                    // A group with no matching measurements produces no page. Its index is simply
                    // skipped, leaving a gap in the plot order that sorting tolerates.
                    if (measurements.IsEmpty())
                    {
                        return;
                    }
                    // Each iteration fills its own clone rather than the shared template loaded
                    // once above.
                    var subReport = originalSubReport.Clone() as StiReport;
                    var measurementGenerator = new MeasurementPageGenerator(plotter, measurements);
                    measurementGenerator.Generate(subReport, actualRecord, setting.ShowEnergyAsCumulative);
                    // The index is shifted by one so that every group page sorts after the main
                    // page at order 0.
                    reports.Add((((int)index) + 1, subReport));
                });
            });

            // Rendering and merging run sequentially, after all group pages exist, so the merger
            // receives reports in plot order.
            reports.OrderBy(x => x.plotOrder).ForEach(x =>
            {
                x.report.Render();
                reportMerger.Merge(x.report);
            });

            return reportMerger.GetMergedReport();
        }
        #endregion
    }
}
