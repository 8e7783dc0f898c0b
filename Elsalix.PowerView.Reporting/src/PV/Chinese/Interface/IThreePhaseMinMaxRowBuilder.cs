/*
 * Internal builder that reduces a sequence of PQ measurements to a single ThreePhaseMinMaxRow.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Interface
{
    internal interface IThreePhaseMinMaxRowBuilder
    {
        ThreePhaseMinMaxRow Build(IEnumerable<PQMeasurement> measurments);
    }
}
