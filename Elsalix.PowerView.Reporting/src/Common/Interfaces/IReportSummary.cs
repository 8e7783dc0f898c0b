/*
 * Declares a summary kept per quantity type: marking a type as measured, setting its status, and
 * reading report variables for a given conditions string.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportSummary
    {
        void SetMeasured(QuantityType quantityType);
        void SetStatus(QuantityType quantityType, bool status);
        IEnumerable<StiVariable> GetResults(string conditions);
    }
}
