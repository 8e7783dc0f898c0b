/*
 * Builds at most one DC channel with phase number 0. Its measurements come from configs using an
 * empty channel path.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class InverterChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly PhaseWiring _wiring;

        public InverterChannelMapConfig(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // The channel does not depend on any record element, so this works without reading XML
            // phases.
            var channel = new PQChannelBuilder(_wiring)
                .StartBuilding()
                .WithQuantityType(configs.GetElementType().GetQuantityType())
                .WithPhaseType(PhaseType.DC)
                .WithPhaseNumber(0)
                .Build();

            // The empty string is passed as the channel path. The returned container carries the
            // same empty path.
            var measurements = configs.CreateMeasurements(string.Empty).ToArray();
            // When configs produce no measurements, the sequence is empty.
            if (!measurements.Any()) yield break;

            ApplyData(measurements, channel);
            yield return new PQChannelMapContainer(channel, measurements, string.Empty);
        }
    }
}
