/*
 * Declares building a single MeasurementRequirementRow that summarises a whole sequence of
 * criteria results.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    public interface IRequirementRowFactory
    {
        MeasurementRequirementRow GetRow(IEnumerable<PQCriteriaResult> resultsResults);
    }
}
