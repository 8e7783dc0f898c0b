using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    /// <summary>
    /// Passed in green, failed in red, as the report's other verdicts.
    /// </summary>
    internal class CodigoDeRedPassFailString : IPassFailString
    {
        public string GetColoredString(bool passed)
        {
            return HtmlHelper.ColoredStatusString(passed);
        }
    }
}
