/*
 * Gathers the sample values of every record result into one list per phase name, turns each list
 * into a channel through a ChannelMapper, and exposes those channels minus the ones the filter
 * excludes. The constructor builds the filter from the instrument and the phase wiring read from
 * CONNECTION, then maps all channels at once. Phase names containing "inv" go into separate
 * inverter voltage and inverter current groups. Values from successive records that share a phase
 * name are joined in record order.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.TransientRecord;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Utils;
using v = Elsalix.PowerView.V3.Common.Xml.TransientRecord.v;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class FilteredPQChannelList : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        private readonly ChannelMapper _mapperChannel;
        private readonly IFilter<QuantityInfo> _channelFilter;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public FilteredPQChannelList(ProjectRECORDS results, IProjectUIF_PARAMS parameters,
            PQInstrument instrument)
        {
            _quantityInfoProvider = new QuantityInfoProvider();

            _results = results;

            _mapperChannel = new ChannelMapper();

            var wiringLogic = new PhaseWiringLogic();
            // The wiring and the instrument together decide which channels the filter later drops.
            PhaseWiring phaseWiring = wiringLogic.GetPhaseWiring(parameters.CONNECTION);

            var channelFactory = new ChannelFilterFactory(instrument, phaseWiring);
            _channelFilter = channelFactory.Create();

            // This must run last, because MapChannels uses _results, _mapperChannel and
            // _quantityInfoProvider, which are all set above.
            MapChannels();
        }

        private void MapChannels()
        {
            var voltageQuantities = new Dictionary<string, List<string>>();
            var currentQuantities = new Dictionary<string, List<string>>();
            var invVoltageQuantities = new Dictionary<string, List<string>>();
            var invCurrentQuantities = new Dictionary<string, List<string>>();

            foreach (ProjectRECORDSRECORD_RESULTS recordResult in _results.RECORD_RESULTS)
            {
                foreach (ProjectRECORDSRECORD_RESULTSVOLTAGESU voltage in recordResult.VOLTAGES)
                {
                    // Contains is case-sensitive and matches anywhere in the name, so any phase
                    // label containing "inv" is routed to the inverter group.
                    if(voltage.phase.Contains("inv"))
                        Add(invVoltageQuantities, voltage);
                    else
                        Add(voltageQuantities, voltage);
                }

                // Currents may be absent from a record; such a record adds only voltages.
                if (recordResult.CURRENTS != null)
                {
                    foreach (ProjectRECORDSRECORD_RESULTSCURRENTSI current in recordResult.CURRENTS)
                    {
                        if (current.phase.Contains("inv"))
                            Add(invCurrentQuantities, current);
                        else
                            Add(currentQuantities, current);

                    }
                }
            }

            // Each group is mapped with its own QuantityType, in this order: voltage, inverter
            // voltage, current, inverter current.
            MapDictionary(voltageQuantities, QuantityType.Voltage);
            MapDictionary(invVoltageQuantities, QuantityType.InverterVoltage);

            MapDictionary(currentQuantities, QuantityType.Current);
            MapDictionary(invCurrentQuantities, QuantityType.InverterCurrent);
        }

        private void MapDictionary(Dictionary<string, List<string>> dict, QuantityType qType)
        {
            foreach (KeyValuePair<string, List<string>> pair in dict)
            {
                // The phase name is parsed into a phase type and number, once for each part. The
                // mapper is given the type and the channel before it receives that phase's joined
                // values.
                _mapperChannel.SetType(qType)
                    .SetChannel(_quantityInfoProvider.GetPhaseTypeOrNumberFromName(pair.Key).PhaseType, _quantityInfoProvider.GetPhaseTypeOrNumberFromName(pair.Key).PhaseNumber)
                    .MapMeasurement(pair.Value.ToArray());
            }
        }

        private void Add(IDictionary<string, List<string>> dic, ProjectRECORDSRECORD_RESULTSCURRENTSI element)
        {
            var channelName = element.phase;
            // The first element with a given phase name creates its list, and later ones append to
            // it. For example, two records that each hold "L1" with 1024 values give one
            // 2048-value list.
            if (!dic.ContainsKey(channelName))
            {
                dic.Add(channelName, new List<string>());
            }

            dic[channelName].AddRange(element.v.Select(x => x.Value));
        }

        private void Add(IDictionary<string, List<string>> dic, ProjectRECORDSRECORD_RESULTSVOLTAGESU element)
        {
            var channelName = element.phase;
            if (!dic.ContainsKey(channelName))
            {
                dic.Add(channelName, new List<string>());
            }

            dic[channelName].AddRange(element.v.Select(x => x.Value));
        }

        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            // The filter runs lazily inside Where, so each enumeration queries the mapper and the
            // filter again.
            return _mapperChannel.GetChannels().Where(x => !_channelFilter.ShouldBeExcluded(x.QuantityInfo));
        }
    }
}
