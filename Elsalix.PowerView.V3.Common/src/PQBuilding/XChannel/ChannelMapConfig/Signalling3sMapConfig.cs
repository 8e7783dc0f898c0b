/*
 * Builds one signalling channel per numbered voltage phase, and tags each channel with the
 * frequency, limit and index given to the constructor. Phase elements always come from the Voltage
 * group, whatever element type the config names. The config supplies only the quantity type and
 * the measurements for each phase's xpath. A phase becomes a channel only when those measurements
 * are not empty.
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
    public class Signalling3sMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Frequency, limit and index are stored unchanged and passed to every channel's
        /// AdditionalQuantityInfo. The constructor takes limit before index, which is the same
        /// order AdditionalQuantityInfo uses.
        /// </summary>
        private readonly double _signallingFreq;
        private readonly int _index;
        private readonly double _limit;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public Signalling3sMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring, double signallingFreq,
                                     double limit, int index)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _signallingFreq = signallingFreq;
            _index = index;
            _limit = limit;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(GeneralRecordXmlElementType.Voltage);
            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                // A phase whose name parses to phase number 0 gets no signalling channel, and the
                // loop moves on to the next phase.
                if (_quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseNumber == 0)
                    continue;
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .WithAdditionalQuantityInfo(new AdditionalQuantityInfo(_signallingFreq, _limit, _index))
                    .Build();

                // The Voltage group's display name and the phase element together give the path to
                // that phase's measurements.
                var xpath = GetXpath(GeneralRecordXmlElementType.Voltage.DisplayName, phaseElement);
                // A null xpath ends the sequence for every remaining phase.
                if (xpath == null)
                    break;

                var mapContainers = configs.CreateMeasurements(xpath).ToArray();
                // A phase with no measurements is skipped; later phases are still read.
                if (!mapContainers.Any()) continue;
                // ApplyData receives the measurements and the channel before the container is
                // yielded.
                ApplyData(mapContainers, pqChannel);

                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
