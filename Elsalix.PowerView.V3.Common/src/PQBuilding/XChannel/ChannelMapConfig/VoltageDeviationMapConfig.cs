/*
 * Builds one voltage deviation channel per numbered voltage phase, with phase type and number
 * taken from each element's attribute. Phases that parse to phase number 0 are filtered out before
 * the loop. A phase becomes a channel only if the config returns at least one measurement for its
 * xpath.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class VoltageDeviationMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public VoltageDeviationMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // The filter is deferred, so each name is parsed as the loop pulls that element. A
            // name that parses to phase number 0 never reaches the builder.
            var xPhaseElements = _recordResultsWrapper
                .GetChannelElements(GeneralRecordXmlElementType.Voltage)
                .Where(x => _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).PhaseNumber != 0);

            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .Build();

                // The Voltage group's display name and the phase element give the path that
                // measurements are created from.
                var xpath = GetXpath(GeneralRecordXmlElementType.Voltage.DisplayName, phaseElement);
                var mapContainers = configs.CreateMeasurements(xpath)?.ToList();
                // A null or empty result skips this phase; later phases are still read.
                if (mapContainers == null || !mapContainers.Any()) continue;
                // ApplyData sees the measurement list and the channel before the container is
                // yielded.
                ApplyData(mapContainers, pqChannel);

                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
