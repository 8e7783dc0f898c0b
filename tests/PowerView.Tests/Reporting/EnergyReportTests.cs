using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.PQ;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;
using Elsalix.PowerView.Reporting.Energy;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The energy report of a made-up day: 333 Wh of consumed active energy every 10 minutes.
    /// </summary>
    public class EnergyReportTests
    {
        [Fact]
        public void DailyTotalIsTheSumOfTheIntervalEnergiesAndIsExported()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f);
            var energy = new PQChannel(new QuantityInfo(QuantityType.ActiveEnergyPositive, PhaseType.Totals, 0));
            energy.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.WattHours, Enumerable.Repeat(333f, 144).ToArray()));
            rec.PQRecord.AddChannel(energy);

            // The report window builds the report through this method.
            var build = typeof(EnergyReportMain).GetMethod("BuildReport", BindingFlags.Static | BindingFlags.NonPublic);
            var report = (StiReport)build.Invoke(null, new object[] { new[] { new EnergyRecordInfo(rec) }, new[] { EnergyReportMain.Interval.Day }, EnergyDirection.Consumed });
            report.Render();

            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            // 144 x 0.333 kWh, and its cost under the built-in test tariff of 0.1 per kWh, to the cent.
            Assert.Contains("1 Day | 47.952 |", pdf);
            Assert.Contains("1 Day | 4.80 |", pdf);
        }
    }
}
