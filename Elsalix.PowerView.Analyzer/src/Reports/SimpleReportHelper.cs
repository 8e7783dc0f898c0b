/*
 * Shortcuts that wrap an existing report component in SimpleReportComponentWrapper with a new name
 * or a new priority; the string or int argument selects the wrapper constructor.
 */
namespace Elsalix.PowerView.Analyzer.Reports
{
    public class SimpleReportHelper
    {
        public static ISimpleReportComponent Rename(ISimpleReportComponent existing, string newName)
        {
            return new SimpleReportComponentWrapper(existing, newName);
        }

        public static ISimpleReportComponent ChangePriority(ISimpleReportComponent existing, int newPriority)
        {
            return new SimpleReportComponentWrapper(existing, newPriority);
        }
    }
}
