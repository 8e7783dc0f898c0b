/*
 * Builds one flicker channel for each voltage phase element. Unlike the current config, it parses
 * the phase attribute with QuantityInfoProvider and passes the parsed phase type and number to the
 * builder. Measurements are read from the voltage element's XPath. Each phase with measurements
 * gets the channel as their parent and is yielded lazily.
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
    public class FlickerChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;

        private readonly PhaseWiring _wiring;

        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public FlickerChannelMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // Phase elements come from the Voltage record element, so flicker channels follow the
            // voltage phases.
            foreach (var phaseElement in _recordResultsWrapper.GetChannelElements(GeneralRecordXmlElementType
                .Voltage))
            {
                // The attribute is parsed twice, once for the type and once for the number. Both
                // come from the same input.
                var phaseType = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute())
                    .PhaseType;

                var phaseNumber = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute())
                    .PhaseNumber;

                // The quantity type comes from configs, not from the voltage element, so the
                // channel takes the flicker configs' type.
                var channel = new PQChannelBuilder(_wiring)
                    .StartBuilding()
                    .WithQuantityType(configs.GetElementType().GetQuantityType())
                    .WithPhaseType(phaseType)
                    .WithPhaseNumber(phaseNumber)
                    .Build();

                var xpath = GetXpath(GeneralRecordXmlElementType.Voltage.DisplayName, phaseElement);
                var measurements = configs.CreateMeasurements(xpath).ToArray();

                // A phase with no measurements is skipped; later phases are still read. The call
                // to ToArray means a null result would throw.
                if (!measurements.Any()) continue;

                // Parents are set only on phases that produced measurements.
                ApplyData(measurements, channel);
                yield return new PQChannelMapContainer(channel, measurements, xpath);
            }
        }
    }
}
