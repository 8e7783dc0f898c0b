/*
 * Declares computing a sequence of PQMeasurement results from a sequence of input measurements.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal interface IAvgDemandPrecalc
    {
        IEnumerable<PQMeasurement> CalculateResults(IEnumerable<IPQMeasurement> measurements);
    }
}
