/*
 * Internal enum of five values; None has value zero, so it is the default.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    enum HarmContent
    {
        None,
        Rms,
        MaxRms,
        MaxRmsRmsA,
        PHarmAvgOn,
    }
}
