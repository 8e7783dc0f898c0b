/*
 * Builds one signalling channel per numbered voltage phase, and tags each channel with the
 * frequency and index given to the constructor, with no limit. Voltage phase elements are read
 * whatever element type the config names. The config supplies only the quantity type and the
 * measurements found at each phase's xpath.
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
    public class SignallingMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Passed unchanged to every channel through AdditionalQuantityInfo, together with the
        /// frequency.
        /// </summary>
        private readonly double _signallingFreq;
        private readonly int _index;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public SignallingMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring, double signallingFreq, int index)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _signallingFreq = signallingFreq;
            _index = index;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(GeneralRecordXmlElementType.Voltage);
            foreach (XPhaseElement phaseElement in xPhaseElements)
            {
                // A phase whose name parses to phase number 0 yields no channel.
                if (_quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseNumber == 0)
                    continue;
                PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseElement.GetPhaseAttribute())
                    .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                    .WithAdditionalQuantityInfo(new AdditionalQuantityInfo(_signallingFreq, _index))
                    .Build();

                // The Voltage group's display name and the phase element together locate this
                // phase's measurements.
                var xpath = GetXpath(GeneralRecordXmlElementType.Voltage.DisplayName, phaseElement);
                var mapContainers = configs.CreateMeasurements(xpath).ToArray();
                // A phase with no measurements is skipped; later phases are still read.
                if (!mapContainers.Any()) continue;
                ApplyData(mapContainers, pqChannel);

                // The container keeps the phase's xpath alongside the channel and its
                // measurements.
                yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
            }
        }
    }
}
