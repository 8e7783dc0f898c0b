using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using Elsalix.PowerView.V3.Common.Mean;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    /// <summary>
    /// LANRIMEX report: the main page, the measurement, minimum/maximum, harmonic and phase-diagram
    /// tables of the monitoring period in the settings, and the time plots of voltage, current and
    /// power. Harmonic limits follow IEEE 519-2014 (voltage distortion and TDD at the 95th
    /// percentile of a week).
    /// </summary>
    public partial class LanrimexReportGenerator : IReportGenerator
    {
        public PQStandard Standard { get; } = PQStandard.LANRIMEX;

        /// <summary>
        /// Time plots: chart component of the template and the quantities it shows.
        /// </summary>
        private static readonly Dictionary<string, QuantityType[]> TimePlots = new Dictionary<string, QuantityType[]>
        {
            { "VoltageChart", new[] { QuantityType.Voltage } },
            { "CurrentChart", new[] { QuantityType.Current } },
            { "ActivePowerChart", new[] { QuantityType.ActivePower } },
            { "ReactivePowerChart", new[] { QuantityType.ReactivePower } },
            { "ApparentPowerChart", new[] { QuantityType.ApparentPower } },
            { "PowerFactorChart", new[] { QuantityType.PowerFactor } },
        };

        /// <summary>
        /// Settings must be a <see cref="LanrimexReportSettings"/>.
        /// </summary>
        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            return Task.Run(() => CreateReportFor(recordProvider.GetMainRecord(), (LanrimexReportSettings)settings));
        }

        /// <summary>
        /// The measurement, minimum/maximum and harmonic-limit tables (LanrimexReportGenerator.Tables.cs); their
        /// tables read interval kinds that PQ's IntervalType does not hold yet, so that part is not built yet.
        /// </summary>
        partial void AddMeasurementTables(StiReport report, PQDataSingleRecord rec, LanrimexReportSettings settings, IIntervalsProvider intervalsProvider);

        private StiReport CreateReportFor(PQDataSingleRecord rec, LanrimexReportSettings settings)
        {
            LanrimexResources.Culture = Localization.CurrentCulture;
            StiReport report = ReportUtil.LoadReportFrom(Standard, new LanrimexGlobalizationManager(Localization.CurrentCulture));

            new MainPageGenerator(report, rec, settings).Generate();

            var intervalsProvider = new LanrimexFullIntervalsProvider(rec);
            AddMeasurementTables(report, rec, settings, intervalsProvider);

            var voltageHarmonics = rec.PQRecord.GetMeasurements(QuantityType.VoltageHarmonic).ToList();
            var currentHarmonics = rec.PQRecord.GetMeasurements(QuantityType.CurrentHarmonic).ToList();
            report.RegData("HarmonicRow", new HarmonicResultsTable().GetResults(voltageHarmonics, currentHarmonics,
                rec.PQRecord.GetScalarsByCriteria(q => q.QuantityType == QuantityType.VoltageTHD),
                rec.PQRecord.GetScalarsByCriteria(q => q.QuantityType == QuantityType.CurrentTHD)).ToList());
            report.RegData("HarmonicRowId", new HarmonicRowIdTable().GetResults(voltageHarmonics).ToList());
            report.RegData("PhaseValueRow", new PhaseDiagramTable().GetResults(rec.PQRecord.PQVectors, QuantityType.Voltage).ToList());

            AddTimePlots(report, intervalsProvider);
            return report;
        }

        private static void AddTimePlots(StiReport report, IIntervalsProvider intervalsProvider)
        {
            var plotter = new ChartPlotter(new ChartPlotterAxis(), new YAxisScaling(), new LanrimexLineColorScheme(), new ChartPlotterSeriesNameProvider(), new DateTimeRangeExpander());
            DateTime[] times = intervalsProvider.GetTimestamps().ToArray();
            var measurements = intervalsProvider.GetMeasurements().ToList();
            foreach (var plot in TimePlots)
            {
                var plotted = measurements.Where(m => plot.Value.Contains(m.QuantityInfo.QuantityType))
                                          .Select(m =>
                                          {
                                              // A measurement takes its quantity from the channel it is added to.
                                              var channel = new PQChannel(m.QuantityInfo);
                                              channel.AddMeasurement(new PQMeasurement(m.IntervalType, m.UnitInfo, m.Data));
                                              return channel.PQMeasurements.First();
                                          })
                                          .ToList();
                if (plotted.Count > 0)
                {
                    plotter.TimePlot(report, times, plotted, plot.Key);
                }
            }
        }
    }
}
