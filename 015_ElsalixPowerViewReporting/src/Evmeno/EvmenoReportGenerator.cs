using System.Globalization;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    /// <summary>
    /// Assembles the Evmeno report of the main record: the template, its texts from OSResource and the
    /// variables of the introduction page (MainPageController) under the given report criteria, or the
    /// defaults for the record's nominal voltage and frequency when none are given.
    /// </summary>
    public class EvmenoReportGenerator : IReportGenerator
    {
        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            return Task.Run(() => CreateReportFor(recordProvider.GetMainRecord(), settings as ReportCriteria));
        }

        private static StiReport CreateReportFor(PQDataSingleRecord rec, ReportCriteria criteria)
        {
            var props = rec.PQRecordProperties;
            if (criteria == null)
            {
                criteria = new ReportCriteria((float)rec.GetNominalVoltage());
                criteria.NominalFrequency = (float)props.ActualSettingsUsed.NominalFrequency;
            }
            CultureInfo culture = Localization.CurrentCulture;
            var report = ReportUtil.LoadReportFrom(PQStandard.EVMENO, new EvmenoGlobalizationManager(OSResource.ResourceManager.BaseName, culture));
            report.Dictionary.Variables.AddRange(MainPageController.GetVariables(props, criteria));
            return report;
        }
    }
}
