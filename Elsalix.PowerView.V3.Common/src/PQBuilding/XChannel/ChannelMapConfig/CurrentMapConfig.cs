/*
 * Builds one current channel for each current phase element in the record. Each channel takes its
 * quantity type from configs and its phase type and number from the phase attribute. It gets
 * measurements from that element's XPath. Phases that yield measurements get the channel as their
 * parent and are returned lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class CurrentMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;

        private readonly PhaseWiring _wiring;

        public CurrentMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // configs is not null-checked, so it must be non-null once enumeration reaches a phase
            // element.
            var voltageXPhaseElements = _recordResultsWrapper.GetChannelElements(GeneralRecordXmlElementType.Current);

            foreach (var phaseElement in voltageXPhaseElements)
            {
                // The channel is built before the measurement check, so a skipped phase simply
                // drops it.
                var channel = new PQChannelBuilder(_wiring)
                    .StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .Build();

                var xpath = GetXpath(GeneralRecordXmlElementType.Current.DisplayName, phaseElement);
                var measurements = configs.CreateMeasurements(xpath);

                // Both a null and an empty result skip this phase; later phases are still read.
                if (measurements == null) continue;

                // Materialising once lets the same measurements be both re-parented and stored in
                // the container, without enumerating the source twice.
                var mappedMeasurements = measurements.ToArray();
                if (!mappedMeasurements.Any()) continue;

                ApplyData(mappedMeasurements, channel);
                yield return new PQChannelMapContainer(channel, mappedMeasurements, xpath);
            }
        }
    }
}
