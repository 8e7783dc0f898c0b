/*
 * Collects voltage and current samples from waveform record results and groups them by phase name
 * across all records. The constructor maps each group into a PQ channel. Per record, each phase
 * contributes up to the parsed numUsedSamples values when the flag is set, or up to 1024
 * otherwise. GetFilteredChannels returns the mapped channels except those rejected by a filter
 * built from the instrument and the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.WaweformRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaweFormChannelList : IFilteredPQChannelList
    {
        private readonly ProjectRECORDS _results;
        /// <summary>
        /// Selects per-record sample counts from numUsedSamples when true, or a fixed 1024 when
        /// false.
        /// </summary>
        private readonly bool _shoudUseNumUsedSamplesField;
        private readonly ChannelMapper _mapperChannel;
        private readonly IFilter<PQChannel> _channelFilter;

        public WaweFormChannelList(ProjectRECORDS results, ProjectUIF_PARAMS parameters, bool shoudUseNumUsedSamplesField, PQInstrument instrument)
        {
            _results = results;
            _shoudUseNumUsedSamplesField = shoudUseNumUsedSamplesField;
            _mapperChannel = new ChannelMapper();
            _channelFilter = new ChannelFilterFactory(instrument, parameters.CONNECTION).Create();
            
            // Mapping runs once at construction, so _results is read only here.
            MapChannels();
        }

        private void MapChannels()
        {
            // Keyed by phase name. The value holds the concatenated sample strings from all
            // records, plus the count in force when that phase was first seen.
            var voltageRecords = new Dictionary<string, Tuple<List<string>, int>>();
            var currentRecords = new Dictionary<string, Tuple<List<string>, int>>();
            
            foreach (var recordResult in _results.RECORD_RESULTS)
            {
                int result;
                // The parse result is ignored. The parsed value is used only when the flag is set.
                recordResult.numUsedSamples.TryParseInt(out result);
                // For example, numUsedSamples "800" with the flag set takes at most 800 values per
                // phase from this record. Without the flag, it takes at most 1024.
                int numOfMeasurementsPerRecord = _shoudUseNumUsedSamplesField ? result : 1024;

                    foreach(var voltage in recordResult.VOLTAGES)
                        Add(voltageRecords, voltage, numOfMeasurementsPerRecord);

                    // Current elements go to their own dictionary through the current overload of
                    // Add.
                    foreach (var voltage in recordResult.CURRENTS)
                        Add(currentRecords, voltage, numOfMeasurementsPerRecord);

                }
            
            // Each phase name is parsed into a phase type and number, which pick the channel that
            // receives that phase's samples.
            foreach (var voltagePhase in voltageRecords)
            {
                _mapperChannel
                    .SetType(QuantityType.Voltage)
                    .SetChannel(voltagePhase.Key.GetPhaseTypeOrNumberFromName().PhaseType,
                                voltagePhase.Key.GetPhaseTypeOrNumberFromName().PhaseNumber)
                    .MapMeasurement(voltagePhase.Value.Item1.ToArray());
            }         
       
            foreach (var currentPhase in currentRecords)
            {
                _mapperChannel
                    .SetType(QuantityType.Current)
                    .SetChannel(currentPhase.Key.GetPhaseTypeOrNumberFromName().PhaseType,
                                currentPhase.Key.GetPhaseTypeOrNumberFromName().PhaseNumber)
                    .MapMeasurement(currentPhase.Value.Item1.ToArray());
            }
        }

        /// <summary>
        /// Creates the phase entry on first sight, then appends up to numOfMeasurementsPerRecord
        /// raw string values. When a phase repeats across records, its samples are appended in
        /// record order.
        /// </summary>
        private void Add(Dictionary<string, Tuple<List<string>, int>> dic, ProjectRECORDSRECORD_RESULTSCURRENTSI element, int numOfMeasurementsPerRecord)
        {
            var key = element.phase;
            if (!dic.ContainsKey(key))
            {
                var value = Tuple.Create(new List<string>(), numOfMeasurementsPerRecord);
                dic.Add(key, value);
            }

            dic[key].Item1.AddRange(element.v.Take(numOfMeasurementsPerRecord).Select(x => x.Value));
        }

        /// <summary>
        /// Same steps as the current overload, for voltage elements.
        /// </summary>
        private void Add(Dictionary<string, Tuple<List<string>, int>> dic, ProjectRECORDSRECORD_RESULTSVOLTAGESU element, int numOfMeasurementsPerRecord)
        {
            var key = element.phase;
            if (!dic.ContainsKey(key))
            {
                var value = Tuple.Create(new List<string>(), numOfMeasurementsPerRecord);
                dic.Add(key, value);
            }

            dic[key].Item1.AddRange(element.v.Take(numOfMeasurementsPerRecord).Select(x => x.Value));
        }

        /// <summary>
        /// The Where clause is deferred, so the filter runs each time the result is enumerated.
        /// </summary>
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return _mapperChannel.GetChannels().Where(x => !_channelFilter.ShouldBeExcluded(x));
        }
    }
}
