/*
 * Turns the per-record scope samples of the FV18 waveform XML into PQ channels. The constructor
 * does all the work: MapChannels walks every record and picks voltage and current channels
 * according to the phase type and the wiring. It concatenates each channel's samples across
 * records in dictionaries keyed by channel name, then registers them with a ChannelMapper. A
 * frequency channel is built alongside, holding one 200 ms frequency value per used sample.
 * GetFilteredChannels later returns the mapped channels minus those the instrument-specific filter
 * excludes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaveFormChannelListFV18 : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        private readonly ChannelMapper _mapperChannel;
        private readonly IFilter<QuantityInfo> _channelFilter;
        private readonly PhaseType _phaseType;
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Holds the used-sample count of the record currently being processed; Add reads it, so it
        /// must be set before the Add calls for each record.
        /// </summary>
        private int _numOfMeasurementsPerRecord;
        /// <summary>
        /// Created in MapChannels rather than in the constructor body, but before any use.
        /// </summary>
        private IFrequencySyncLogic _frequencySyncLogic;
        private readonly IProjectUIF_PARAMS _uifParams;
        private readonly IProvideQuantityInfo _quantityInfoProvider;

        public WaveFormChannelListFV18(ProjectRECORDS results, IProjectUIF_PARAMS parameters, PhaseType phaseType,
                                     PhaseWiring wiring, PQInstrument instrument)
        {
            _results = results;
            _uifParams = parameters;
            _mapperChannel = new ChannelMapper();
            _channelFilter = new ChannelFilterFactory(instrument, wiring).Create();
            _phaseType = phaseType;
            _wiring = wiring;
            _quantityInfoProvider = new QuantityInfoProvider();

            // Mapping happens eagerly here, so GetFilteredChannels only reads the finished mapper.
            MapChannels();
        }

        private void MapChannels()
        {
            // Keys are channel names such as "u1" or "i3". Item1 collects the samples of all
            // records in record order.
            var uDic = new Dictionary<string, Tuple<List<string>,int>>();
            var iDic = new Dictionary<string, Tuple<List<string>, int>>();
            var uDicInv = new Dictionary<string, Tuple<List<string>, int>>();
            var iDicInv = new Dictionary<string, Tuple<List<string>, int>>();

            var fDic = new List<string>();
            _frequencySyncLogic = new FrequencySyncLogic(_uifParams.SYNCHRONIZATION, _uifParams.CONNECTION);
            
            foreach (var results in _results.RECORD_RESULTS)
            {
                var numUsedSamples = int.Parse(results.numUsedSamples);
                // int.Parse throws on a missing or non-numeric numUsedSamples, unlike the TryParse
                // used in the older format.
                _numOfMeasurementsPerRecord = numUsedSamples;

                // Repeats the record's frequency once per used sample, so the frequency array
                // grows in step with the samples taken from each scope element. For example, a
                // record with 512 used samples adds 512 copies of its frequency string.
                for (var i = 0; i < numUsedSamples; i++)
                {
                    var frequency = GetFrequency(results);
                    fDic.Add(frequency);
                }
                
                if (_phaseType == PhaseType.Phase)
                {
                    Add(uDic, results.L1.SCOPE_U, "u1");
                    Add(iDic, results.L1.SCOPE_I, "i1");
                    // Inverter1W records contribute only L1 plus the inverter channels; continue
                    // skips the L2 and L3 branch below.
                    if (_wiring != PhaseWiring.Inverter1W)
                    {
                        Add(uDic, results.N.SCOPE_U, "uN");
                        Add(iDic, results.N.SCOPE_I, "iN");
                    }
                    else if (_wiring == PhaseWiring.Inverter1W)
                    {
                        Add(uDicInv, results.INV.SCOPE_U, "uInv");
                        Add(iDicInv, results.INV.SCOPE_I, "iInv");
                        continue;
                    }
                    // OneWire keeps L1 and N only, TwoWire adds L2, and every other wiring also
                    // adds L3.
                    if (_wiring != PhaseWiring.OneWire)
                    {
                        Add(uDic, results.L2.SCOPE_U, "u2");
                        Add(iDic, results.L2.SCOPE_I, "i2");
                        if (_wiring != PhaseWiring.TwoWire)
                        {
                            Add(uDic, results.L3.SCOPE_U, "u3");
                            Add(iDic, results.L3.SCOPE_I, "i3");
                        }
                    }
                }
                else
                {
                    // In line-to-line mode the voltages are phase-to-phase, but the currents are
                    // still named per phase: i1, i2 and i3.
                    Add(uDic, results.L12.SCOPE_U, "u12");
                    Add(iDic, results.L12.SCOPE_I, "i1");
                    Add(uDic, results.L23.SCOPE_U, "u23");
                    Add(iDic, results.L23.SCOPE_I, "i2");
                    Add(uDic, results.L31.SCOPE_U, "u31");
                    Add(iDic, results.L31.SCOPE_I, "i3");
                    if (_wiring == PhaseWiring.Inverter3W)
                    {
                        Add(uDicInv, results.INV.SCOPE_U, "uInv");
                        Add(iDicInv, results.INV.SCOPE_I, "iInv");
                    }
                }
            }

            // Inverter dictionaries stay empty unless the wiring is Inverter1W or Inverter3W, in
            // which case no inverter channels are mapped.
            MapChannel(uDic, QuantityType.V);
            MapChannel(iDic, QuantityType.Current);
            MapChannel(uDicInv, QuantityType.InverterVoltage);
            MapChannel(iDicInv, QuantityType.InverterCurrent);
            
            // The frequency channel takes its phase type from the sync quantity and is always
            // channel number 1.
            _mapperChannel.SetType(QuantityType.Frequency)
                .SetChannel(
                    _frequencySyncLogic.GetQuantityInfo().PhaseType, 1,
                    false, 0)
                .MapMeasurement(
                    fDic.ToArray(),
                    IntervalType.Undefined);
        }

        /// <summary>
        /// Registers one channel per dictionary key. The provider derives the phase type and number
        /// from the key's name, and the collected samples become the measurement array.
        /// </summary>
        private void MapChannel(Dictionary<string, Tuple<List<string>, int>> dic, QuantityType qType)
        {
            foreach (var element in dic)
            {
                _mapperChannel
                    .SetType(qType)
                    .SetChannel(
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseType,
                        _quantityInfoProvider.GetPhaseTypeOrNumberFromName(element.Key).PhaseNumber,
                        false,
                        0)
                    .MapMeasurement(
                        element.Value.Item1.ToArray(),
                        IntervalType.Undefined);
            }
        }

        /// <summary>
        /// Appends at most _numOfMeasurementsPerRecord values from the element, fewer if it is
        /// shorter. The tuple is created on the first use of a channel name, so later records only
        /// extend its list.
        /// </summary>
        private void Add(IDictionary<string, Tuple<List<string>, int>> dic, IEnumerable<v> element, string channelPhase)
        {
            if (!dic.ContainsKey(channelPhase))
            {
                var tuple = Tuple.Create(new List<string>(), _numOfMeasurementsPerRecord);
                dic.Add(channelPhase, tuple); 
            }

            dic[channelPhase].
                Item1.
                AddRange(
                    element.
                        Take(_numOfMeasurementsPerRecord).
                        Select(x => x.Value));
        }

        /// <summary>
        /// The Where is lazy: the filter runs each time the result is enumerated.
        /// </summary>
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            var channelList = _mapperChannel.GetChannels();
            return channelList.Where(x => !_channelFilter.ShouldBeExcluded(x.QuantityInfo));
        }

        /// <summary>
        /// Picks the 200 ms frequency source for a record. Single-phase and four-wire wirings read
        /// L1. Three-wire style wirings follow SYNCHRONIZATION: "1" reads L12, and "2" reads L1 or
        /// falls back to L12 when L1 is absent. Any other setting yields an empty string.
        /// </summary>
        private string GetFrequency(ProjectRECORDSRECORD_RESULTS results)
        {
            switch (_wiring)
            {
                case PhaseWiring.Inverter1W:
                case PhaseWiring.TwoWire:
                case PhaseWiring.OneWire:
                case PhaseWiring.FourWire:
                    return results.L1.f_200ms;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                case PhaseWiring.Inverter3W:
                    return _uifParams.SYNCHRONIZATION switch
                    {
                        "1" => results.L12.f_200ms,
                        "2" when (results.L1 == null) => results.L12.f_200ms,
                        "2" => results.L1.f_200ms,
                        _ => string.Empty
                    };
            }
            // Wirings not listed in the switch also yield an empty string.
            return string.Empty;
        }
    }
}
