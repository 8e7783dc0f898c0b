/*
 * Turns the waveform XML of the older format into PQ channels. Voltage and current elements carry
 * their own phase name, and samples are grouped by that name across all records before being
 * handed to a ChannelMapper. All mapping happens in the constructor; GetFilteredChannels then
 * applies the instrument and wiring specific exclusion filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.WaweformRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaveformChannelList : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        /// <summary>
        /// When false, each record is assumed to hold a fixed 1024 samples per element instead of
        /// its numUsedSamples value.
        /// </summary>
        private readonly bool _shouldUseNumUsedSamplesField;
        private readonly ChannelMapper _mapperChannel;
        private readonly IFilter<QuantityInfo> _channelFilter;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public WaveformChannelList(ProjectRECORDS results, IProjectUIF_PARAMS parameters, bool shouldUseNumUsedSamplesField, PQInstrument instrument) 
        {
            _results = results;
            _shouldUseNumUsedSamplesField = shouldUseNumUsedSamplesField;
            _mapperChannel = new ChannelMapper();
            // The wiring is derived here only to configure the channel filter; channel selection
            // itself follows the phase names in the data.
            var logic = new PhaseWiringLogic();
            var wiring = logic.GetPhaseWiring(parameters.CONNECTION);
            _channelFilter = new ChannelFilterFactory(instrument, wiring).Create();
            _quantityInfoProvider = new QuantityInfoProvider();

            MapChannels();
        }

        private void MapChannels()
        {
            var uDic = new Dictionary<string, Tuple<List<string>, int>>();
            var iDic = new Dictionary<string, Tuple<List<string>, int>>();
            
            foreach (var results in _results.RECORD_RESULTS)
            {
                int numUsedSamples;
                // The parse result is ignored; numUsedSamples matters only when the flag is set.
                // For example, with the flag off, a record reporting 300 used samples still takes
                // up to 1024 values per element.
                results.numUsedSamples.TryParseInt(out numUsedSamples);
                var numOfMeasurementsPerRecord = _shouldUseNumUsedSamplesField ? numUsedSamples : 1024; //depending on the version of FW 1024 items are expected per SCOPE_U element

                foreach (var element in results.VOLTAGES)
                {
                    Add(uDic, element, numOfMeasurementsPerRecord);
                }

                foreach (var element in results.CURRENTS)
                {
                    Add(iDic, element, numOfMeasurementsPerRecord);
                }
            }

            // Every distinct voltage phase name becomes one voltage channel, and every current
            // phase name one current channel, whose samples span all records.
            foreach (var element in uDic)
            {
                _mapperChannel
                    .SetType(QuantityType.V)
                    .SetChannel(
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseType,
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseNumber,
                        false,
                        0)
                    .MapMeasurement(
                        element.Value.Item1.ToArray(),
                        IntervalType.Undefined);
            }

            foreach (var element in iDic)
            {
                _mapperChannel
                    .SetType(QuantityType.Current)
                    .SetChannel(_quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseType,
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseNumber,
                        false,
                        0)
                    .MapMeasurement(
                        element.Value.Item1.ToArray(),
                        IntervalType.Undefined);
            }
        }

        /// <summary>
        /// The current and voltage overloads differ only in the XML element type; both append at
        /// most numOfMeasurementsPerRecord values under the element's phase name.
        /// </summary>
        private void Add(IDictionary<string, Tuple<List<string>, int>> dic, ProjectRECORDSRECORD_RESULTSCURRENTSI element, int numOfMeasurementsPerRecord)
        {
            var channelPhase = element.phase;

            if (!dic.ContainsKey(channelPhase))
            {
                var tuple = Tuple.Create(new List<string>(), numOfMeasurementsPerRecord);
                dic.Add(channelPhase, tuple);
            }

            dic[channelPhase].
                Item1.
                AddRange(
                    element.
                        v.
                        Take(numOfMeasurementsPerRecord).
                        Select(x => x.Value));
        }

        private void Add(IDictionary<string, Tuple<List<string>, int>> dic, ProjectRECORDSRECORD_RESULTSVOLTAGESU element, int numOfMeasurementsPerRecord)
        {
            var channelPhase = element.phase;

            if (!dic.ContainsKey(channelPhase))
            {
                var tuple = Tuple.Create(new List<string>(), numOfMeasurementsPerRecord);
                dic.Add(channelPhase, tuple);
            }
            
            dic[channelPhase].
                Item1.
                AddRange(
                    element.
                        v.
                        Take(numOfMeasurementsPerRecord).
                        Select(x => x.Value));
        }

        /// <summary>
        /// Evaluated lazily; the filter runs when the caller enumerates the result.
        /// </summary>
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            var channelList = _mapperChannel.GetChannels();
            return channelList.Where(x => !_channelFilter.ShouldBeExcluded(x.QuantityInfo));
        }
    }
}
