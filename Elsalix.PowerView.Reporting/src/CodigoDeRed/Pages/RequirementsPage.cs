/*
 * Fills the requirements summary page, or disables it when the settings exclude it. When enabled,
 * it registers the rows collected in the requirements container as the "Requirements" data source.
 * It also enables a voltage note whenever the nominal voltage in the settings differs from the
 * original one.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class RequirementsPage : IReportPage
    {
        private readonly CodigoDeRedReportSettings _settings;
        private readonly IRequirementsContainter _requirements;
        private readonly double _originalNominalVoltage;
        private readonly StiReport _report;

        public RequirementsPage(
            IStiReport report,
            CodigoDeRedReportSettings settings,
            IRequirementsContainter requirements,
            double originalNominalVoltage)
        {
            _settings = settings;
            _requirements = requirements;
            _originalNominalVoltage = originalNominalVoltage;
            _report = (StiReport) report;
        }

        public bool IsApplicable => _settings.IncludeRequirementsPage;

        public void Register()
        {
            if (!IsApplicable)
            {
                _report.Pages["RequirementsPage"].Enabled = IsApplicable;
                return;
            }

            // This is an exact double comparison, so any difference, however small, enables the
            // note. When the values are equal, the note is left as the template sets it.
            if (_settings.GetNominalVoltage() != _originalNominalVoltage)
            {
                _report.GetComponentByName("DataBandVoltageNote").Enabled = true;
            }

            var requirements = _requirements.Rows;
            _report.RegData("Requirements", requirements);
        }
    }
}
