using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// Plots the record's voltage, current and voltage THD over its time axis into the report's
    /// charts of those names.
    /// </summary>
    public class KoreanReportChartRegistrar
    {
        private static readonly Dictionary<string, QuantityType> Charts = new Dictionary<string, QuantityType>
        {
            { "VoltageChart", QuantityType.Voltage },
            { "CurrentChart", QuantityType.Current },
            { "ThdChart", QuantityType.VoltageTHD },
        };

        public void AddCharts(StiReport report, PQDataSingleRecord rec)
        {
            var plotter = new ChartPlotter(new ChartPlotterAxis(), new YAxisScaling());
            var times = rec.PQTimeAxis.ActualDateTime;
            foreach (var chart in Charts)
            {
                // Each channel shows its first measurement, the interval values the record holds.
                var measurements = rec.PQRecord.PQChannels
                    .Where(c => c.QuantityInfo.QuantityType == chart.Value && c.PQMeasurements.Count > 0)
                    .Select(c => (IPQMeasurement)c.PQMeasurements.First())
                    .ToList();
                if (measurements.Count > 0)
                {
                    plotter.TimePlot(report, times, measurements, chart.Key);
                }
            }
        }
    }
}
