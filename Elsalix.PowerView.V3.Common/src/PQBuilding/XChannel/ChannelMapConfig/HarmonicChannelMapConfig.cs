/*
 * Turns the harmonic phase elements of a record into one channel per harmonic order per phase.
 * GetChannels splits the phase elements of the configured element type into two groups: plain
 * phases, and phases whose attribute ends in "Pr". Only plain phases become channels. A "Pr"
 * phase, and a THD element that matches on phase number, phase type and quantity type, add
 * measurements to that phase's channels. The channels are built and yielded lazily as the caller
 * enumerates.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class HarmonicChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        /// <summary>
        /// Read once per call for the element type's phases, and again once per plain phase to find
        /// its THD element.
        /// </summary>
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly PhaseWiring _wiring;
        private readonly IProvideQuantityInfo _quantityInfoProvider;
        
        public HarmonicChannelMapConfig(XRecordResultsWrapper recordResultsWrapper, PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _wiring = wiring;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            var xPhaseElements = _recordResultsWrapper.GetChannelElements(configs.GetElementType()).ToList();
            // Example: for phases "X" and "XPr", percentPhases holds "XPr", and only "X" yields
            // channels, which also get the measurements of "XPr".
            var percentPhases = xPhaseElements
                .Where(x => x.GetPhaseAttribute().EndsWith("Pr"))
                .Select(x => x.GetPhaseAttribute()).ToArray();
            var channelXPhaseElements = xPhaseElements.Where(x => !x.GetPhaseAttribute().EndsWith("Pr"));
            
            foreach (XPhaseElement phaseElement in channelXPhaseElements)
            {
                // Each child element is one harmonic order, and its position in this array becomes
                // the harmonic number, starting at 0.
                XElement[] vElements = phaseElement.Elements().ToArray();
                var phaseCopy = phaseElement;
                var number = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseNumber;
                var type = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseType;
                var qtype = configs.GetElementType().GetQuantityType();
                // This is looked up once per phase, not once per harmonic. It is null when no THD
                // element matches all three parsed values, and then no THD measurements are added.
                var thdMax = _recordResultsWrapper.GetChannelElements("HARMONICS_THD")
                        .FirstOrDefault(x => _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).PhaseNumber == number 
                                             && _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).PhaseType == type
                                             && _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).QuantityType == qtype);
                for (var i = 0; i < vElements.Length; i++)
                {
                    PQChannel pqChannel = new PQChannelBuilder(_wiring).StartBuilding()
                        .WithQuantityType(configs.GetElementType().GetQuantityType())
                        .WithPhaseType(phaseElement.GetPhaseAttribute())
                        .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                        .WithHarmonicNumber(i)
                        .Build();

                    // Measurements go in a fixed order: percent phase first, then THD, then the
                    // channel's own xpath.
                    List<IMeasurementMapContainer> mapContainers = new List<IMeasurementMapContainer>();
                    var xpath = GetXpath(configs.GetElementType().DisplayName, phaseCopy, pqChannel.QuantityInfo.HarmonicNumber);
                    // SingleOrDefault throws if two elements carry the same percent name. A null
                    // result means the phase has no percent measurements.
                    var percentPhase = percentPhases.SingleOrDefault(x => phaseCopy.GetPhaseAttribute() + "Pr" == x);
                    if (!string.IsNullOrEmpty(percentPhase))
                    {
                        var xPercentPath = GetXpath(configs.GetElementType().DisplayName, percentPhase, pqChannel.QuantityInfo.HarmonicNumber);
                        mapContainers.AddRange(configs.CreateMeasurements(xPercentPath).ToArray());
                    }
                    if (thdMax != null)
                    {
                        var xThdPath = GetXpath("HARMONICS_THD", thdMax, pqChannel.QuantityInfo.HarmonicNumber);
                        mapContainers.AddRange(configs.CreateMeasurements(xThdPath).ToArray());
                    }
                    mapContainers.AddRange(configs.CreateMeasurements(xpath).ToArray());
                    ApplyData(mapContainers, pqChannel);

                    // The container stores the channel's own xpath, not the percent or THD xpath.
                    yield return new PQChannelMapContainer(pqChannel, mapContainers, xpath);
                }
            }
        }
    }
}
