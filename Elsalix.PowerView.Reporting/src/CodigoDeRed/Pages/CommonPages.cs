/*
 * Registers three report variables, L1, L2 and L3, each holding the localized line-phase label for
 * phase 1 to 3, and the page always reports itself as applicable.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class CommonPages : IReportPage
    {
        private readonly StiReport _report;

        public CommonPages(IStiReport report)
        {
            _report = (StiReport) report;
        }

        public bool IsApplicable => true;

        public void Register()
        {
            // The loop bounds fix the variable names to exactly L1 to L3, and phase numbers start
            // at 1.
            for (var i = 1; i <= 3; i++)
            {
                var variable = new StiVariable("", $"L{i}", Localization.GetPhase(PQ.PhaseType.Line, i));
                _report.Register(variable);
            }
        }
    }
}
