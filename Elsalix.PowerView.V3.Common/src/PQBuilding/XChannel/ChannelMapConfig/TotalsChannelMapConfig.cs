/*
 * Builds the single totals channel for the configured quantity type, with measurements read from
 * an empty xpath instead of from a phase element. It differs from the standard config only in
 * using PhaseType.Totals.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    /// <summary>
    /// Yields at most one Totals channel with phase number 0, holding the total across phases.
    /// </summary>
    public class TotalsChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly PhaseWiring _wiring;

        public TotalsChannelMapConfig(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                .WithQuantityType(configs.GetElementType().GetQuantityType())
                .WithPhaseType(PhaseType.Totals)
                .WithPhaseNumber(0)
                .Build();

            var mapContainers = configs.CreateMeasurements(string.Empty).ToArray();
            // With no measurements, the sequence is empty and ApplyData is never called.
            if (!mapContainers.Any()) yield break;
            ApplyData(mapContainers, pqChannel);

            // The empty string stored here matches the one the measurements were read from.
            yield return new PQChannelMapContainer(pqChannel, mapContainers, string.Empty);
        }
    }
}
