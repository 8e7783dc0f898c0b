/*
 * Passes the AsArray, Times, QuantityInfo, IntervalType and UnitInfo of an IPQMeasurement straight
 * to the MeasurementInfo base constructor.
 */
using System.Diagnostics;

namespace Elsalix.PowerView.PQ
{
    [DebuggerDisplay("Qtype = {QuantityInfo}, {IntervalType}")]
    public class PQMeasurementInfo : MeasurementInfo
    {
        public PQMeasurementInfo(IPQMeasurement meas) : base(meas.AsArray, meas.Times, meas.QuantityInfo, meas.IntervalType, meas.UnitInfo)
        {
        }
    }
}
