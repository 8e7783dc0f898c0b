using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Elsalix.PowerView.Reporting.EnergyDemand;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The report templates that Reporting ships, as its loaders find them (first manifest resource whose
    /// name contains the template file name), rendered and exported through the report stand-in.
    /// </summary>
    public class ReportTemplateTests
    {
        private static readonly Assembly Reporting = typeof(EnergyDemandGlobalizationManager).Assembly;

        private static StiReport Load(string template)
        {
            var report = new StiReport();
            report.LoadReportFromResource(Reporting, Reporting.GetManifestResourceNames().First(r => r.Contains(template)));
            return report;
        }

        [Fact]
        public void EveryTemplateTheLoadersNameIsEmbeddedOnceAndLoads()
        {
            var templates = new[] { "EN50160", "GOST", "CHINESE", "EVMENO", "KOREAN", "KOREAN_V2", "ENERGY", "ENERGYDEMAND",
                "LANRIMEX", "CODIGO_DE_RED", "CODIGO_DE_RED_CURRENT_SUBREPORT", "CUSTOM", "CUSTOM_SUBREPORT", "RALRAREL",
                "IEEE519", "IEEE519Main", "IEEE519Voltage", "IEEE519Current" };
            foreach (string name in templates)
            {
                Assert.Single(Reporting.GetManifestResourceNames(), r => r.Contains(name + ".mrt"));
                Assert.NotEmpty(Load(name + ".mrt").Pages);
            }
        }

        /// <summary>
        /// The stand-in's exporters are what its viewer's save button calls; a PDF is read as the strings of its text
        /// operators alone, unescaped, each after a line break, so that the bytes of its page pictures are never matched.
        /// </summary>
        internal static string Export(StiReport report, string exporter, string extension)
        {
            string path = Path.Combine(Path.GetTempPath(), "report-test-" + Guid.NewGuid() + extension);
            try
            {
                typeof(StiReport).Assembly.GetType("Stimulsoft.Report.Export.StiExporter")
                    .GetMethod(exporter, BindingFlags.Static | BindingFlags.Public)
                    .Invoke(null, new object[] { report, path });
                if (extension != ".pdf")
                    return File.ReadAllText(path);
                string pdf = System.Text.Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(path));
                return string.Concat(Regex.Matches(pdf, @"(?:Td|T\*) \(((?:\\.|[^\\)\n])*)\) Tj").Cast<Match>()
                    .Select(m => "\n" + Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1")));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
