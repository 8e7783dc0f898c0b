/*
 * Builds one channel per element of the phase powers group. The phase name comes from an injected
 * IPhaseString, not from the element's own phase attribute. Each phase whose xpath yields
 * measurements becomes a channel, and a missing group gives an empty sequence.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class SimplePhaseMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Maps a config and a phase element to a phase string. It is called twice per phase, once
        /// for the phase type and once for the phase number.
        /// </summary>
        private readonly IPhaseString _phaseString;
        
        public SimplePhaseMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring,
                                    IPhaseString phaseString)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _phaseString = phaseString;
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(GeneralRecordXmlTextReader.PHASE_POWERS);
            // A null element list ends the sequence before any channel is built.
            if (xPhaseElements == null)
                yield break;
            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(_phaseString.GetPhaseString(configs, phaseElement))
                    .WithPhaseNumber(_phaseString.GetPhaseString(configs, phaseElement))
                    .Build();

                // The xpath is built from the phase powers group name and the element, independent
                // of the phase string chosen above.
                var xpath = GetXpath(GeneralRecordXmlTextReader.PHASE_POWERS, phaseElement);
                var mapContainers = configs.CreateMeasurements(xpath).ToArray();
                // A phase with no measurements is skipped; later phases are still read.
                if (!mapContainers.Any()) continue;
                ApplyData(mapContainers, pqChannel);

                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
