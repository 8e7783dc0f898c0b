/*
 * Internal builder that reduces a sequence of PQ measurements to a single ThreePhaseSamplePassRow.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Interface
{
    internal interface IThreePhaseSamplePassRow3Builder
    {
        ThreePhaseSamplePassRow Build(IEnumerable<PQMeasurement> measurements);
    }
}
