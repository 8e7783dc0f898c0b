/*
 * Declares generating a subreport, and exposes a page model and a list of results alongside it.
 */
using System.Collections.Generic;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public interface IGenerateSubreports
    {
        StiReport GenerateSubReport();

        Page1Model PageModel { get; }

        IList<Result> Results { get; }
    }
}
