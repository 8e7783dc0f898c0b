/*
 * Static helpers that return a RichReportComponentWrapper around an existing component. A string
 * argument gives the wrapper a new name, and an int gives it a new priority.
 */
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using DW.RtfWriter;

namespace Elsalix.PowerView.Analyzer.Reports
{
    public class RichReportHelper
    {
        public static IRichReportComponent Rename(IRichReportComponent existing, string newName)
        {
            return new RichReportComponentWrapper(existing, newName);
        }

        public static IRichReportComponent ChangePriority(IRichReportComponent existing, int newPriority)
        {
            return new RichReportComponentWrapper(existing, newPriority);
        }
    }
}
