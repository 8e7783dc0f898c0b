/*
 * Builds the channel list for a transient record from the record results XML and exposes it
 * through a filter. The constructor maps everything once: voltage and current entries are grouped
 * by phase name into total and inverter groups, and each group's values are concatenated. Each
 * group then becomes one channel through ChannelMapper, with its phase taken from the name.
 * GetFilteredChannels drops the channels the filter excludes, evaluated on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml.TransientRecordXt;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecordXt
{
    public class FilteredPQChannelListXt : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        private readonly ChannelMapper _mapperChannel;
        private readonly IFilter<QuantityInfo> _channelFilter;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public FilteredPQChannelListXt(ProjectRECORDS results, IFilter<QuantityInfo> channelFilter)
        {
            _quantityInfoProvider = new QuantityInfoProvider();
            _results = results;
            _channelFilter = channelFilter;
            _mapperChannel = new ChannelMapper();
            // Mapping runs in the constructor, so the provider, mapper and results must already be
            // assigned above it.
            MapChannels();
        }
        private void MapChannels()
        {
            var dicVTotal = new Dictionary<string, List<string>>();
            var dicITotal = new Dictionary<string, List<string>>();
            var dicVInv = new Dictionary<string, List<string>>();
            var dicIInv = new Dictionary<string, List<string>>();

            // A phase name containing "inv" (case-sensitive) goes to the inverter group; VOLTAGES
            // must be present, while CURRENTS may be null and is then skipped.
            foreach (var i in _results.RECORD_RESULTS.VOLTAGES)
            {
                if (i.phase.Contains("inv"))
                {
                    Add(dicVInv, i);
                }
                else
                {
                    Add(dicVTotal, i);
                }
            }

            if (_results.RECORD_RESULTS.CURRENTS != null)
            {
                foreach (var i in _results.RECORD_RESULTS.CURRENTS)
                {
                    if (i.phase.Contains("inv"))
                    {
                        Add(dicIInv, i);
                    }
                    else
                    {
                        Add(dicITotal, i);
                    }
                }
            }

            // The voltage total, voltage inverter, current total and current inverter groups are
            // passed to the mapper in that order.
            MapDictionary(dicVTotal, QuantityType.Voltage);
            MapDictionary(dicVInv, QuantityType.InverterVoltage);
            MapDictionary(dicITotal, QuantityType.Current);
            MapDictionary(dicIInv, QuantityType.InverterCurrent);
        }

        private void MapDictionary(Dictionary<string, List<string>> dict, QuantityType qType)
        {

            foreach (var dictionaryEntry in dict)
            {
                // The phase name is parsed twice, once for the phase type and once for the number,
                // and the values are mapped as a snapshot interval.
                _mapperChannel.SetType(qType)
                    .SetChannel(
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(dictionaryEntry.Key).PhaseType,
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(dictionaryEntry.Key).PhaseNumber
                        , false, 0)
                    .MapMeasurement(dictionaryEntry.Value.ToArray(),IntervalType.Snapshot);
            }
        }

        private void Add(IDictionary<string, List<string>> dic, ProjectRECORDSRECORD_RESULTSI element)
        {
            // Entries sharing a phase name are merged: a second element with phase "L1" appends
            // its values after the first one's.
            var key = element.phase;
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, new List<string>());
            }
            dic[key].AddRange(element.v);
        }

        private void Add(IDictionary<string, List<string>> dic, ProjectRECORDSRECORD_RESULTSU element)
        {
            var key = element.phase;
            if (!dic.ContainsKey(key))
            {
                dic.Add(key, new List<string>());
            }
            dic[key].AddRange(element.v);
        }

        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return _mapperChannel.GetChannels().Where(x => !_channelFilter.ShouldBeExcluded(x.QuantityInfo));
        }
    }
}
