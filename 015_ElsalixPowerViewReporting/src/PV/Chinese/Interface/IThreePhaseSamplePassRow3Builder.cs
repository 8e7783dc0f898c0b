using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
using Elsalix.PowerView.Reporting.PV.Common.Enums;
using Elsalix.PowerView.Reporting.PV.Common.Interfaces;
using Elsalix.PowerView.Reporting.PV.Common.Extensions;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Interface
{
    /// <summary>
    /// Reduces a set of measurements to one row of per-phase sample and pass results.
    /// </summary>
    internal interface IThreePhaseSamplePassRow3Builder
    {
        ThreePhaseSamplePassRow Build(IEnumerable<PQMeasurement> measurements);
    }
}
