/*
 * Builds a page model of type T from criteria results and report criteria; T is covariant, so a
 * derived model can serve where a base is expected.
 */
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public interface IGetPageModel<out T>
    {
        T GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria);
    }
}
