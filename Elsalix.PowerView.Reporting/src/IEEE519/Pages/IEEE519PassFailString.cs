/*
 * Produces IEEE519 pass/fail text by delegating to the shared helper that builds a colored status
 * string.
 */
using Elsalix.PowerView.PQ;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    internal class IEEE519PassFailString : Common.Interfaces.IPassFailString
    {
        public string GetColoredString(bool passed)
        {
            return Common.HtmlHelper.ColoredStatusString(passed);
        }
    }
}
