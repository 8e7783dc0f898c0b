/*
 * Builds one harmonic channel for each absolute phase element and each active harmonic. Each
 * channel's measurements come from three places: the absolute harmonic path, the matching percent
 * phase (the same name with "Pr" appended), and the THD element whose phase number, phase type and
 * quantity type match. The measurements get the channel as their parent, and the channel is
 * yielded lazily in a PQChannelMapContainer64.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml;
using PQ = Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class B64HarmChannelMapConfig : ChannelMapConfig, IChannelMapConfigs
    {
        private readonly XRecordResultsWrapper _recordResultsWrapper;
        private readonly IList<int> _harmonics;
        private readonly PQ.PhaseWiring _wiring;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public B64HarmChannelMapConfig(XRecordResultsWrapper recordResultsWrapper, IList<int> harmonics, PQ.PhaseWiring wiring)
        {
            _recordResultsWrapper = recordResultsWrapper;
            _harmonics = harmonics;
            _wiring = wiring;
            _quantityInfoProvider = new QuantityInfoProvider();
        }

        public IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs)
        {
            // A null configs or a missing element list ends the sequence without yielding
            // anything.
            if (configs == null) yield break;

            var elements = _recordResultsWrapper.GetChannelElements(configs.GetElementType())?.ToList();

            if (elements == null) yield break;

            // Percent phases are kept only as attribute strings. They are looked up later by name
            // against each absolute phase.
            var percentPhases = elements.Where(x => x.GetPhaseAttribute().EndsWith("Pr"))
                .Select(x => x.GetPhaseAttribute()).ToArray();

            var absPhases = elements.Where(x => !x.GetPhaseAttribute().EndsWith("Pr")).ToList();

            // If every element is a percent phase, all elements are used as channel phases
            // instead, so the sequence is not left empty.
            if (!absPhases.Any())
            {
                absPhases = elements;
            }

            foreach (var phaseElement in absPhases)
            {
                // The channel gets the harmonic order _harmonics[i], but the measurement info gets
                // the position i. For example, with harmonics [1, 3] the second channel has
                // harmonic number 3 and Index 1.
                for (var i = 0; i < _harmonics.Count; i++)
                {
                    // A fresh list for each channel keeps one harmonic's measurements from leaking
                    // into the next.
                    var measurements = new List<IMeasurementMapContainer>();

                    var channel = new PQChannelBuilder(_wiring)
                        .StartBuilding()
                        .WithQuantityType(configs.GetElementType().GetQuantityType())
                        .WithPhaseType(phaseElement.GetPhaseAttribute())
                        .WithPhaseNumber(phaseElement.GetPhaseAttribute())
                        .WithHarmonicNumber(_harmonics[i])
                        .Build();

                    var xpath = GetXpath(configs.GetElementType().DisplayName, phaseElement);
                    // SingleOrDefault yields null when no "Pr" partner exists. It throws if the
                    // same percent name appears twice.
                    var percentPhase =
                        percentPhases.SingleOrDefault(x => phaseElement.GetPhaseAttribute() + "Pr" == x);

                    // Measurements are added in this order: absolute first, then percent, then
                    // THD.
                    AddAbsoluteHarmonics(configs, measurements, i, xpath);
                    AddPercentHarmonics(configs, percentPhase, measurements, i);
                    AddThd(configs, phaseElement, measurements, i);

                    // Parents are set only after all three sources have been added, so every
                    // measurement in the list points at this channel.
                    ApplyData(measurements, channel);
                    yield return new PQChannelMapContainer64(channel, measurements, xpath);
                }
            }
        }

        private static void AddPercentHarmonics(IMeasurementMapConfigs configs, string percentPhase,
            List<IMeasurementMapContainer> measurements, int i)
        {
            // Phases without a percent partner add nothing.
            if (string.IsNullOrEmpty(percentPhase)) return;

            var xpathHarm = GetXpath(configs.GetElementType().DisplayName, percentPhase);
            // A null result from CreateMeasurements adds no entries instead of failing.
            measurements.AddRange(configs.CreateMeasurements(new BaseMapConfigs.Info()
            {
                Index = i,
                Xpath = xpathHarm
            })?.ToArray() ?? new IMeasurementMapContainer[0]);
        }

        private static void AddAbsoluteHarmonics(IMeasurementMapConfigs configs,
            List<IMeasurementMapContainer> measurements, int index, string xPath)
        {
            var mappedMeasurements = configs.CreateMeasurements(new BaseMapConfigs.Info
            {
                Index = index,
                Xpath = xPath
            });

            if (mappedMeasurements == null) return;

            measurements.AddRange(mappedMeasurements.ToArray());
        }

        /// <summary>
        /// Adds the THD measurements for the same index. It adds nothing when no matching THD
        /// element is found.
        /// </summary>
        private void AddThd(IMeasurementMapConfigs configs, XPhaseElement phaseElement, List<IMeasurementMapContainer> measurements, int index)
        {
            var thdElement = GetThdMax(configs, phaseElement);

            if (thdElement == null) return;

            // The THD path uses the fixed element name "HARMONICS_THD" with the matching THD
            // element's own phase attribute.
            var xpathTdd = GetXpath("HARMONICS_THD", thdElement);

            measurements.AddRange(configs.CreateMeasurements(new BaseMapConfigs.Info
                {
                    Index = index,
                    Xpath = xpathTdd
                }
            )?.ToArray() ?? new IMeasurementMapContainer[0]);
        }

        /// <summary>
        /// Finds the first "HARMONICS_THD" element whose parsed phase number, phase type and
        /// quantity type all equal those of the given phase element and the configs. It returns
        /// null when none match or when there are no THD elements.
        /// </summary>
        private XPhaseElement GetThdMax(IMeasurementMapConfigs configs, XPhaseElement phaseElement)
        {
            var number = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseNumber;
            var type = _quantityInfoProvider.GetPhaseTypeOrNumberFromName(phaseElement.GetPhaseAttribute()).PhaseType;
            var qtype = GetQuantityType(configs);

            var elements = _recordResultsWrapper.GetChannelElements("HARMONICS_THD");
            var xPhaseElement = elements?.FirstOrDefault(x => _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).PhaseNumber == number
                                                    && _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).PhaseType == type
                                                    && _quantityInfoProvider.GetPhaseTypeOrNumberFromName(x.GetPhaseAttribute()).QuantityType == qtype);
            return xPhaseElement;
        }

        /// <summary>
        /// The element's quantity type (Voltage, Current) is the one parsed from THD phase names,
        /// so the two can be compared as they are.
        /// </summary>
        private static PQ.QuantityType GetQuantityType(IMeasurementMapConfigs configs)
        {
            return configs.GetElementType().GetQuantityType();
        }
    }
}
