/*
 * Turns each phase element of the configured element type into a PQ channel whose measurements
 * come from that element's xpath. GetChannels is an iterator, so the wrapper is read and channels
 * are built only as the caller enumerates. ApplyData gets each channel's measurements before that
 * channel is yielded.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    /// <summary>
    /// Builds one channel per phase element of the configured type, each read from its own xpath.
    /// </summary>
    public class NormalChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;

        public NormalChannelMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // Unlike the harmonic variant, names ending in "Pr" are not filtered out, so every
            // returned element is a candidate channel.
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(configs.GetElementType());
            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                // A new builder is used for each phase, and both phase type and phase number are
                // derived from the same phase attribute string.
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .Build();

                // This same xpath string is also stored in the returned container.
                var xpath = GetXpath(configs.GetElementType().DisplayName, phaseElement);
                var mapContainers = configs.CreateMeasurements(xpath).ToArray();
                // An empty result skips this phase; later phase elements are still read.
                if (!mapContainers.Any()) continue;
                ApplyData(mapContainers, pqChannel);

                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
