/*
 * Read-only contract grouping clamp data, current and voltage ratios, a quantity description and a
 * wiring configuration.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public interface IScalingData
    {
        PQClampData ClampData { get; }

        PQChannelRatio CurrentRatio { get; }


        QuantityInfo QuantityInfo { get; }

        PQChannelRatio VoltageRatio { get; }

        WiringConfiguration WiringConfiguration { get; }
    }
}
