/*
 * Turns inrush record rows into voltage and current channels that all share one time axis, and
 * exposes only the channels the instrument and wiring filter allows. Everything is built once in
 * the constructor. Each series starts as an axis-keyed map filled with "NaN". The rows whose type
 * is "1" to "4" then overwrite the matching timestamps, and each series goes into the channel
 * mapper. GetFilteredChannels later reads the mapper and drops excluded quantities on every call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Xml.InrushRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class InrushChannelList : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        private readonly PhaseWiring _phaseWiring;
        private readonly CachedPQTimeAxisBuilder _axisBuilder;
        /// <summary>
        /// Collects every channel that MapChannels adds, in the order they are mapped.
        /// </summary>
        private readonly ChannelMapper _mapperChannel;
        /// <summary>
        /// Built from the instrument and wiring. GetFilteredChannels consults it on every call
        /// rather than pruning the mapper.
        /// </summary>
        private readonly IFilter<QuantityInfo> _channelFilter;

        public InrushChannelList(ProjectRECORDS results, PhaseWiring phaseWiring,
            CachedPQTimeAxisBuilder axisBuilder, PQInstrument instrument)
        {
            _results = results;
            _phaseWiring = phaseWiring;
            _axisBuilder = axisBuilder;
            _mapperChannel = new ChannelMapper();
            _channelFilter = new ChannelFilterFactory(instrument, phaseWiring).Create();

            // Runs last so that every field it reads is already assigned.
            MapChannels();
        }

        /// <summary>
        /// Starts each series from a fresh map: one key per axis timestamp, each holding "NaN". The
        /// invariant culture makes the text "NaN", so timestamps that no row fills still produce a
        /// value.
        /// </summary>
        private IDictionary<System.DateTime, string> Get()
        {
            return _axisBuilder.Create().ActualDateTime.ToDictionary(time => time,
                _ => float.NaN.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Overwrites the placeholder at each row's converted end time. If a row's time is not on
        /// the axis, a new key is added and the result gets longer than the axis. If two rows share
        /// a time, the later one wins. The values are returned in the dictionary's enumeration
        /// order.
        /// </summary>
        private static IEnumerable<string> Fill(IDictionary<System.DateTime, string> dict, IEnumerable<ProjectRECORDSRECORD_RESULTS> values,
            System.Func<ProjectRECORDSRECORD_RESULTS, string> func)
        {
            foreach (var value in values)
            {
                var key = value.timeEnd.ConvertTimeStructure();
                dict[key] = func(value);
            }

            return dict.Select(x => x.Value).ToArray();
        }

        private void MapChannels()
        {
            // Each type code below is queried twice, once for U and once for I. Every call to Get
            // supplies its own map, so the series never share entries.
            var recordResults = _results.RECORD_RESULTS;

            var voltageA = Fill(Get(), recordResults.Where(x => x.type == "1"), results => results.U);
            var voltageB = Fill(Get(), recordResults.Where(x => x.type == "2"), results => results.U);
            var voltageC = Fill(Get(), recordResults.Where(x => x.type == "3"), results => results.U);
            var voltageN = Fill(Get(), recordResults.Where(x => x.type == "4"), results => results.U);

            var currentA = Fill(Get(), recordResults.Where(x => x.type == "1"), results => results.I);
            var currentB = Fill(Get(), recordResults.Where(x => x.type == "2"), results => results.I);
            var currentC = Fill(Get(), recordResults.Where(x => x.type == "3"), results => results.I);
            var currentN = Fill(Get(), recordResults.Where(x => x.type == "4"), results => results.I);

            // Voltage channels take their phase type from the wiring, while current channels
            // always use PhaseType.Neutral.
            var phaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(_phaseWiring);
            _mapperChannel.SetType(QuantityType.Voltage)
                .SetChannel(phaseType, 1).MapMeasurement(voltageA, IntervalType.Snapshot)
                .SetChannel(phaseType, 2).MapMeasurement(voltageB, IntervalType.Snapshot)
                .SetChannel(phaseType, 3).MapMeasurement(voltageC, IntervalType.Snapshot);

            // The A, B and C currents are mapped as currents on the neutral phase type.
            _mapperChannel.SetType(QuantityType.Current)
                .SetChannel(PhaseType.Neutral, 1).MapMeasurement(currentA, IntervalType.Snapshot)
                .SetChannel(PhaseType.Neutral, 2).MapMeasurement(currentB, IntervalType.Snapshot)
                .SetChannel(PhaseType.Neutral, 3).MapMeasurement(currentC, IntervalType.Snapshot);

            if (_phaseWiring == PhaseWiring.OneWire || _phaseWiring == PhaseWiring.TwoWire)
            {
                // Channel 0 receives the type "4" series, both as voltage and as current.
                _mapperChannel.SetType(QuantityType.Voltage)
                    .SetChannel(phaseType, 0).MapMeasurement(voltageN, IntervalType.Snapshot);
                _mapperChannel.SetType(QuantityType.Current)
                    .SetChannel(PhaseType.Neutral, 0).MapMeasurement(currentN, IntervalType.Snapshot);
            }
            else
            {
                _mapperChannel.SetType(QuantityType.Voltage)
                    .SetChannel(phaseType, 0).MapMeasurement(voltageN, IntervalType.Snapshot);
                _mapperChannel.SetType(QuantityType.Current)
                    .SetChannel(PhaseType.Neutral, 0).MapMeasurement(currentN, IntervalType.Snapshot);
            }
        }

        /// <summary>
        /// Filtering happens lazily here, so the mapped channels stay complete and only the
        /// returned sequence is reduced.
        /// </summary>
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return _mapperChannel.GetChannels().Where(s => !_channelFilter.ShouldBeExcluded(s.QuantityInfo));
        }
    }
}
