using System.Linq;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Joins rendered reports into one: the first report merged is the result, and the rendered
    /// pages of every later one are appended to it in merge order.
    /// </summary>
    public class StiReportMerger : IReportMerger
    {
        private StiReport _merged;

        public void Merge(StiReport report)
        {
            if (!report.IsRendered)
                report.Render();
            if (_merged == null)
            {
                _merged = report;
                return;
            }
            foreach (var page in report.RenderedPages.ToList())
                _merged.RenderedPages.Add(page);
        }

        /// <summary>
        /// An empty report when nothing was merged.
        /// </summary>
        public StiReport GetMergedReport()
        {
            return _merged ?? new StiReport();
        }
    }
}
