/*
 * Exposes one read-only integer, Offset, that each implementer supplies.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.Harmonics
{
    public interface IHarmonicOffset
    {
        int Offset { get; }
    }
}
