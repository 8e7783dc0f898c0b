/*
 * Fills the main report page. Generate first registers the contact variables and the company and
 * client logos, then calls RegisterProperties with the record. The settings object supplies both
 * the contact data and the logo images.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Custom.Pages
{
    public partial class MainPageGenerator : IReportPageGenerator
    {
        private readonly CustomReportSettings _settings;

        public MainPageGenerator(CustomReportSettings settings)
        {
            _settings = settings;
        }

        public void Generate(StiReport report, PQDataSingleRecord record, bool plotEnergiesAsSummary)
        {
            RegisterLogos(report);
            RegisterProperties(report, record);
        }

        /// <summary>
        /// Yields variables L1, L2 and L3, named by phase index for the given phase type, and then
        /// LN using phase index 0.
        /// </summary>
        private static IEnumerable<StiVariable> RegisterPhaseName(PhaseType phaseType)
        {
            for (int i = 1; i <= 3; i++)
                yield return new StiVariable("", $"L{i}", Localization.GetPhase(phaseType, i));

            yield return new StiVariable("", "LN", Localization.GetPhase(phaseType, 0));
        }

        private void RegisterLogos(StiReport report)
        {
            // The settings object itself serves as the IContacts source, so its Company and Client
            // feed the Company1_ and Company2_ variables.
            IReportContactsProvider contacts = new ReportContactsProvider(_settings);
            report.Register(contacts.GetVariables());
            ReportImage reportImage = new ReportImage(report, new ImageProcessor());
            // Each logo is added under a fixed image name, CompanyLogo or ClientLogo.
            reportImage.AddImage(_settings.CompanyLogo, "CompanyLogo");
            reportImage.AddImage(_settings.ClientLogo, "ClientLogo");
        }
    }
}
