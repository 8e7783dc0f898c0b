/*
 * Supplies the measurements, timestamps, flags and events of one PQ record for analysis, picking
 * line or phase channels from the record's wiring. GetMeasurements filters the record's channels.
 * When the record holds 10 s frequency intervals, it replaces the raw frequency channels with one
 * detailed frequency measurement built by GetFrequency10sMeasurement. GetEvents sorts the
 * sub-events and, unless single events are configured, groups them across phases and tags each
 * interruption as long or short from the criteria settings. The measurement factory methods are
 * virtual so subclasses can change how each measurement is wrapped or filtered.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Collections.Generic;
    using System.Linq;
    using Elsalix.PowerView.Common;

    public class Chinese3WFullIntervalsProvider : IIntervalsProvider
    {
        /// <summary>
        /// Read once in the constructor; it decides which wiring setting selects the phase type and
        /// which interval type the synthesized frequency measurement gets.
        /// </summary>
        private readonly Family _family;
        private readonly PQDataSingleRecord _singleRec;
        private readonly IPQCriteriaProvider _criteriaProvider;

        public int[] GetFlags(QuantityInfo qInfo)
        {
            return _singleRec.FlagsProvider.GetFlags(qInfo);
        }

        public IPQCriteriaProvider CriteriaProvider
        {
            get { return _criteriaProvider; }
        }

        public IEnumerable<PQEvent> GetEventGroups()
        {
            // Always empty; multiphase grouping happens inside GetEvents instead.
            return Enumerable.Empty<PQEvent>();
        }

        public Chinese3WFullIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider)
        {
            _singleRec = singleRec;
            _criteriaProvider = criteriaProvider;
            _family = singleRec.PQRecordProperties.ActualInstrumentUsed.Family;
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            var mainData = _singleRec.PQRecord.PQVoltageQualityData;
            var frequency10sIntervals = mainData.Frequency10sIntervals;
            // Phase channels are the default; three-wire wiring switches to line channels. PowerPV
            // records keep the wiring in PhaseWiring, all other families in WiringConfiguration.
            var targetPhaseType = PhaseType.Phase;
            if (_family == Family.PowerPV)
            {
                if (_singleRec.PQRecordProperties.ActualSettingsUsed.PhaseWiring == PhaseWiring.ThreeWire)
                {
                    targetPhaseType = PhaseType.Line;
                }
            }
            else
            {
                if (_singleRec.PQRecordProperties.ActualSettingsUsed.WiringConfiguration == WiringConfiguration.ThreeWire)
                {
                    targetPhaseType = PhaseType.Line;
                }
            }

            var contains10sFrequencyChannel = _singleRec.PQRecord.GetChannels(QuantityType.Frequency10s).Count > 0;
            foreach (var ch in _singleRec.PQRecord.PQChannels)
            {
                // A channel passes if it is a totals channel, matches the target phase type, or is
                // a current harmonic, which is kept for any phase.
                if (ch.QuantityInfo.PhaseType != PhaseType.Totals && ch.QuantityInfo.PhaseType != targetPhaseType && ch.QuantityInfo.QuantityType != QuantityType.CurrentHarmonic)
                {
                    continue;
                }

                var qType = ch.QuantityInfo.QuantityType;
                // Plain frequency is dropped when a 10 s frequency channel exists, so only one
                // frequency series comes out.
                if (qType == QuantityType.Frequency && contains10sFrequencyChannel)
                {
                    continue;
                }

                // When 10 s frequency intervals exist, both frequency channels are dropped because
                // the detailed measurement yielded after the loop replaces them.
                if ((qType == QuantityType.Frequency || qType == QuantityType.Frequency10s) && frequency10sIntervals != null)
                {
                    continue;
                }

                if (ch.PQMeasurements == null)
                {
                    continue;
                }

                // This is an iterator, so the channels are read lazily each time the result is
                // enumerated.
                foreach (var meas in ch.PQMeasurements)
                {
                    yield return GetMeasurement(meas);
                }
            }

            // The intervals must hold at least one measurement, because GetFrequency10sMeasurement
            // reads PQMeasurements[0].
            if (frequency10sIntervals != null && frequency10sIntervals.PQMeasurements.Count > 0)
            {
                yield return GetFrequency10sMeasurement(frequency10sIntervals);
            }
        }

        public IList<System.DateTime> GetTimestamps()
        {
            return _singleRec.PQTimeAxis.ActualDateTime;
        }

        protected virtual IMeasurementInfo GetMeasurement(PQMeasurement pqRecSngMeasData)
        {
            return new PQMeasurementInfo(pqRecSngMeasData);
        }

        protected virtual PQMeasurementInfo GetFrequency10sMeasurement(PQChannel frequency10sIntervals)
        {
            // The new channel only hosts the measurement; callers receive just the measurement
            // info, not the channel.
            var newChannel = new PQChannel(new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Totals, 0));
            var newMeas = new PQMeasurement((_family == Family.PowerPV) ? IntervalType.RmsAvgOn : IntervalType.RmsAvgAgg, Unit.Hertz);
            newChannel.PQMeasurements.Add(newMeas);

            var values = frequency10sIntervals.PQMeasurements[0].AsArray;
            // NaN values are removed in order, e.g. [50.01, NaN, 49.98] becomes [50.01, 49.98]. If
            // every value is NaN the measurement gets an empty array, because the fallback below
            // runs only when the raw array itself is empty.
            var list = GetFrequency10sValidValues(values);
            if (values.Length != 0)
            {
                // We have Frequency 10s intervals
                newMeas.SetData(list.ToArray());
            }
            else
            {
                // We fall back onto other available frequency data
                var rms = _singleRec.PQRecord.GetMeasurements(new[] { QuantityType.Frequency, QuantityType.Frequency10s });
                if (rms.Count > 0)
                {
                    newMeas.SetData(rms[0].AsArray);
                }
                else
                {
                    // Create dummy (no values) frequency 10 s channel
                    newMeas.SetData(new float[1]);
                }
            }

            return new PQMeasurementInfo(newMeas);
        }

        /// <summary>
        /// Copies the values in their original order, skipping NaN; subclasses can override the
        /// filter.
        /// </summary>
        protected virtual List<float> GetFrequency10sValidValues(float[] meas)
        {
            var list = new List<float>();
            for (int i = 0; i < meas.Length; i++)
            {
                if (float.IsNaN(meas[i]))
                {
                    continue;
                }

                list.Add(meas[i]);
            }

            return list;
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            var events = _singleRec.PQRecord.GetAllSubEvents();
            // Sorted in place by start time before any grouping, so both return paths give
            // time-ordered events.
            events.Sort(new SingleEventStartTimeComparer());

            // With the SingleEvents option set, the sorted sub-events are returned ungrouped and
            // without long or short interruption tags.
            if ((Settings.Current.EN50160EventCalculationMode & EN50160EventOptions.SingleEvents) > 0)
            {
                return events;
            }

            var type = _singleRec.PQRecordProperties.ActualSettingsUsed.PhaseWiring;
            var result = PQEvent.GroupAsMultiphaseEvents(events, _singleRec.GetPhaseCount());
            foreach (var aEvent in result)
            {
                if ((aEvent.Type & EventType.Interruption) == 0)
                {
                    continue;
                }

                // The shortest sub-event decides the tag. It must be strictly longer than the
                // threshold to count as long. E.g. sub-events of 200000 and 150000 ms against a
                // 180000 ms threshold give 150000, so the event is short. The flag is added to the
                // grouped event's existing type in place.
                if (aEvent.SubEvents.Min(i => i.DurationMs) > _criteriaProvider.Settings.LongInterruptionTimeThreshold.TotalMilliseconds)
                {
                    aEvent.Type |= EventType.LongInterruption;
                }
                else
                {
                    aEvent.Type |= EventType.ShortInterruption;
                }
            }

            return result;
        }
    }
}
