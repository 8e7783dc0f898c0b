/*
 * Holds one limit set's axis layout: the value range, the decade span of the log time axis, and
 * the exponents of the cycle ticks.
 */
namespace Elsalix.PowerView.Reporting.Curves
{
    public class EventCurveSettings
    {
        public double NominalRange { get; set; }
        public int XAxisMinLogValue { get; set; }
        public int XAxisNumberOfLines { get; set; }
        public int CyclesGridMin { get; set; }
        public int CyclesGridMax { get; set; }
    }
}
