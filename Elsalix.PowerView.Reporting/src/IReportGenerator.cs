using Elsalix.PowerView.PQ;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting
{
    /// <summary>
    /// Contract for report building
    /// </summary>
    public interface IReportGenerator
    {
        /// <summary>
        /// Build report object by aplying all externally passed setting.
        /// Once report is build clients have to call report.Show() to display it.  
        /// </summary>
        /// <param name="rec">Record to wich report is applayed</param>
        /// <param name="settings">Any settings passed as extra parametars in from of data structure. Pass null if not used</param>
        /// <returns>The built report</returns>
        StiReport CreateReportFor(PQDataSingleRecord rec, object settings);

        /// <summary>
        /// Power-quality standard that reports from this generator follow.
        /// </summary>
        PQStandard Standard { get; }
    }
}
