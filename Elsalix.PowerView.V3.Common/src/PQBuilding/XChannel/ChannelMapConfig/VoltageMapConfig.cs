/*
 * Builds one channel per voltage phase element, with phase type and number read from the element's
 * attribute. Nothing filters out phases that parse to phase number 0. The config's element type
 * supplies only the quantity type, and the elements always come from the Voltage group.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class VoltageMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;

        public VoltageMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(GeneralRecordXmlElementType.Voltage);
            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                // A new builder is created for each phase, so no builder state carries over
                // between channels.
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .Build();

                // The Voltage group's display name and the phase element give the path that
                // measurements are created from.
                var xpath = GetXpath(GeneralRecordXmlElementType.Voltage.DisplayName, phaseElement);
                var mapContainers = configs.CreateMeasurements(xpath)?.ToArray();
                // A null or empty result skips this phase; later phases are still read.
                if (mapContainers == null || !mapContainers.Any()) continue;
                ApplyData(mapContainers, pqChannel);

                // Each container pairs the channel, its measurements and the xpath they came from.
                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
