/*
 * Declares asynchronously creating a Stimulsoft report from a record provider and an untyped
 * settings object.
 */
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Logic;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportGenerator
    {
        Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings);
    }
}
