/*
 * Cuts one power-quality record into time batches, or aggregates it to a longer interval, building
 * new records with sliced or recalculated channel data, flags and events. Both paths get groups of
 * time-axis entries, each with a stamp and an index into the source arrays, and use those indexes
 * to slice the data. Only applicable channels are copied, while 10 s frequency data is cut by its
 * own time axis instead of by interval index. Channels are built in parallel and gathered in a
 * concurrent queue. Events are recut to each new record's span only when an event splitter was
 * given.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common
{
    public class GeneralRecordSplitter: ISplitGeneralRecord
    {
        /// <summary>
        /// Null when built with the shorter constructor; CalculateNewEvents then leaves events as
        /// they are.
        /// </summary>
        private readonly IPQEventSplitter _eventSplitter;
        private readonly IApplicableChannels _applicableChannels;
        private readonly IGroupedBatchIndexProviderFactory _groupedBatchIndexProviderFactory;
        private readonly StartDay _startDay;
        private readonly bool _trimStart;
        private readonly bool _trimEnd;

        public GeneralRecordSplitter(IApplicableChannels applicableChannels, IGroupedBatchIndexProviderFactory groupedBatchIndexProviderFactory, StartDay startDay, bool trimStart, bool trimEnd)
        {
            _applicableChannels = applicableChannels;
            _groupedBatchIndexProviderFactory = groupedBatchIndexProviderFactory;
            _startDay = startDay;
            _trimStart = trimStart;
            _trimEnd = trimEnd;
        }

        public GeneralRecordSplitter(IPQEventSplitter eventSplitter, IApplicableChannels applicableChannels, IGroupedBatchIndexProviderFactory groupedBatchIndexProviderFactory, StartDay startDay, bool trimStart, bool trimEnd): this(applicableChannels, groupedBatchIndexProviderFactory, startDay, trimStart, trimEnd)
        {
            _eventSplitter = eventSplitter;
        }

        public IEnumerable<PQDataSingleRecord> GetRecordsSplit(PQDataSingleRecord rec, TimeSpan recordSpan)
        {
            // Each batch is a run of time-axis entries with their stamps and source indexes; start
            // day and trim flags are passed on to the factory.
            var batches = _groupedBatchIndexProviderFactory.Get(rec, recordSpan, _startDay, _trimStart, _trimEnd)
                .GetAllBatchIndexes();
            // Results are stored by batch index, so the output order matches the batch order even
            // though batches are built in parallel.
            var lists = new PQDataSingleRecord[batches.Length];

            // ToList evaluates the applicable channels once; every parallel batch reads the same
            // list.
            var channels = _applicableChannels.GetApplicableChannels(rec).ToList();
            // The 10 s frequency is cut to each batch even where the applicable channels leave it out, so
            // each record's 10 s frequency is its own batch's; only applicable channels are added to the record.
            var frequency10s = new[] { rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals }.Where(x => x != null).Except(channels).ToList();

            // The loop index is the batch position and decides where the finished record lands in
            // the result array.
            _= Parallel.ForEach(batches, (time, pls, index) =>
            {
                var times = time.Select(x => x.Time).ToArray();
                // Settings and voltage-quality data are deep-copied per batch, while the
                // instrument object is shared. The start time is the first stamp minus one
                // interval length: with 600 s intervals and a first stamp of 10:10, the record
                // starts at 10:00.
                var record = new PQDataSingleRecord
                {
                    PQRecordProperties =
                    {
                        ActualSettingsUsed =
                            rec.PQRecordProperties.ActualSettingsUsed.GetUniqueDeepCopy(),
                        ActualInstrumentUsed = rec.PQRecordProperties.ActualInstrumentUsed,
                        ActualStartTime = time.First().Time.AddSeconds(-rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration),
                        ActualStopTime = time.Last().Time,
                        NumberOfIntervals = times.Length
                    },
                    PQTimeAxis = new PQTimeAxis(times),
                    PQRecord = { PQVoltageQualityData = rec.PQRecord.PQVoltageQualityData.GetUniqueDeepCopy() }
                };
                // len is the index span of the batch, and len+1 counts both ends: indexes 144 to
                // 287 give len 143 and 144 flags.
                var len = time.Last().Index - time.FirstOrDefault().Index;
                record.PQRecord.Flags = rec.PQRecord.Flags.SubArray(time.FirstOrDefault().Index, len+1);
                // A concurrent queue because channels are filled in parallel; the record gets them
                // in the order the tasks finished.
                var finalChannels = new ConcurrentQueue<PQChannel>();
                _=Parallel.ForEach(channels.Concat(frequency10s), channel =>
                {
                    var channelData = channel.PQMeasurements;
                    var quantityChannel = new PQChannel(channel.QuantityInfo);
                    // By default every measurement of the channel is cut to the batch's index
                    // range, the same window used for the record flags.
                    var start = time.First().Index;
                    var length = time.Last().Index - start+1;
                    foreach (var measurement in channelData)
                    {
                        PQMeasurement newMeasurement = null;
                        if (quantityChannel.QuantityInfo.QuantityType == QuantityType.Frequency)
                        {
                            // A missing 10 s axis is generated from the source record's start and
                            // stored on the source measurement, so later batches reuse it.
                            if (measurement.TimeAxis10s == null)
                            {
                                var generator = new Frequency10sDetailedTimeLineGenerator(rec.PQRecordProperties.ActualStartTime);
                                measurement.TimeAxis10s = generator.GetTimeLine(measurement.Length);
                            }
                            // Frequency data is cut by its own 10 s axis, from the first stamp at
                            // or after the batch start up to, but not including, the last batch
                            // stamp. On an evenly spaced axis, a batch from 10:00 to 10:10 gives
                            // the 60 stamps from 10:00 to 10:09:50.
                            start = measurement.ActualTimeAxis10s.IndexOfFirst(x => x >= record.PQRecordProperties.ActualStartTime);
                            // With no stamp at or after the batch start, the slice begins past the
                            // end of the axis.
                            if (start < 0)
                            {
                                start = measurement.ActualTimeAxis10s.Count();
                            }
                            length = measurement.ActualTimeAxis10s.Count(x => x < times.Last()) - start;
                            newMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, measurement.AsArray.SubArray(start, length));
                            // Flags come from the source record's flags provider for this
                            // quantity, cut to the same 10 s window as the values.
                            newMeasurement.Flags = rec.FlagsProvider.GetFlags(quantityChannel.QuantityInfo).SubArray(start, length);
                            var extracted = measurement.TimeAxis10s.SubArray(start, length);
                            newMeasurement.TimeAxis10s = extracted;
                        }
                        else if (quantityChannel.QuantityInfo.IsQuantityFlicker && quantityChannel.QuantityInfo.PhaseNumber == 1)
                        {
                            // For phase 1 of a flicker quantity, the provider's flags are cut to
                            // the batch's index window as well.
                            newMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, measurement.AsArray.SubArray(start, length));
                            newMeasurement.Flags = rec.FlagsProvider.GetFlags(quantityChannel.QuantityInfo).Skip(time.FirstOrDefault().Index).Take(len+1).ToArray();
                        }
                        else
                        {
                            // All other measurements keep only their values for the batch; no
                            // measurement flags are set.
                            newMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, measurement.AsArray.SubArray(start, length));
                        }
                        
                        quantityChannel.AddMeasurement(newMeasurement);
                    }

                    // The sliced frequency channel replaces the full one in the record's copied
                    // voltage-quality data.
                    if (channel.QuantityInfo.QuantityType == QuantityType.Frequency)
                    {
                        record.PQRecord.PQVoltageQualityData.Frequency10sIntervals = quantityChannel;
                    }

                    // The 10 s frequency added only for slicing is not listed among the record's
                    // channels.
                    if (!frequency10s.Contains(channel))
                    {
                        finalChannels.Enqueue(quantityChannel);
                    }
                });
                record.PQRecord.PQChannels.AddRange(finalChannels);
                

                // Events are recut to the span the record covers, from one interval before the
                // first stamp to the last stamp.
                var eventsRange = new TimeRange(time.FirstOrDefault().Time - TimeSpan.FromSeconds(rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration), time.Last().Time);
                CalculateNewEvents(rec, eventsRange, record);

                lists[index] = record;
            });
            return lists;
        }

        /// <summary>
        /// Without an event splitter the record keeps whatever event groups it already has;
        /// otherwise its groups are replaced by the source record's events cut to the range.
        /// </summary>
        private void CalculateNewEvents(PQDataSingleRecord rec, TimeRange eventsRange, PQDataSingleRecord record)
        {
            if(_eventSplitter == null)
            {
                return;
            }
            record.PQRecord.PQEventGroups.Clear();
            record.PQRecord.PQEventGroups.AddRange(_eventSplitter.GetEvents(rec.PQRecord.PQEventGroups, eventsRange));
        }

        /// <summary>
        /// Aggregates the record to aggregationSpan within timeRange. The index provider groups the
        /// source stamps, and the aggregator derives from those groups the new time line, the flags
        /// and the measurement values.
        /// </summary>
        public PQDataSingleRecord GetRecord(PQDataSingleRecord record, TimeSpan aggregationSpan, TimeRange timeRange)
        {
            var newRecord = record.GetUniqueDeepCopyBase();
            // The source interval length in whole seconds, which the trimmer uses together with
            // the aggregation span.
            int originalIntervalLen = (int)record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            var useStartOfWeek = this._startDay == StartDay.FirstWeekDay;
            var indexProvider = new GroupedBatchIndexProvider(record.PQTimeAxis, new BatchIndexTrimmer(aggregationSpan, originalIntervalLen), timeRange, new GroupingFunction(aggregationSpan), useStartOfWeek, _trimStart, _trimEnd);
            var ria = new RecordIntervalAggregator(indexProvider, aggregationSpan);
            newRecord.PQRecordProperties.ActualSettingsUsed = record.PQRecordProperties.ActualSettingsUsed.GetUniqueDeepCopy();
            // The copy's interval becomes the aggregation span: a 1 h span gives 3600 s.
            newRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration = aggregationSpan.TotalSeconds;
            newRecord.PQRecordProperties.ActualInstrumentUsed = record.PQRecordProperties.ActualInstrumentUsed;
            
            var times = ria.GetTimeLine();
            // With no aggregated stamps, the copy is returned with settings and instrument only;
            // no time axis, flags or channels are set for it here.
            if (times.Length == 0)
            {
                return newRecord;
            }
            var timeAxis = new PQTimeAxis { ActualDateTime = times, NumberOfSamples = times.Length, QuantityType = QuantityType.DateTime, Unit = Unit.Seconds, Representation = Representation.ActualValues };
            newRecord.PQTimeAxis = timeAxis;

            // The start is one aggregation span before the first stamp: a first stamp of 11:00
            // with a 1 h span gives 10:00.
            newRecord.PQRecordProperties.RepairActualStartTime((times.First() - aggregationSpan));
            newRecord.PQRecordProperties.ActualStopTime = times.Last();
            newRecord.PQRecord.Flags = ria.GetFlags(record.PQRecord.Flags);
            newRecord.PQRecordProperties.NumberOfIntervals = times.Length;
            
            var channels = _applicableChannels.GetApplicableChannels(record);
            var finalChannels = new ConcurrentQueue<PQChannel>();

            var calcFactory = new IntervalBasedCalculatorProvider();
            _= Parallel.ForEach(channels, channel =>
            {
                var channelData = channel.PQMeasurements;
                var quantityChannel = new PQChannel(channel.QuantityInfo);

                foreach (var measurement in channelData)
                {
                    // A calculator is chosen per measurement and handed to the aggregator to
                    // combine each group's values.
                    var calc = calcFactory.Get(measurement);
                    
                    PQMeasurement newMeasurement;
                    
                    if (measurement.QuantityInfo.QuantityType == QuantityType.Frequency)
                    {
                        // A missing 10 s axis is generated here from the parent record's start
                        // time and stored on the source measurement.
                        if (measurement.TimeAxis10s == null)
                        {
                            var generator = new Frequency10sDetailedTimeLineGenerator(record.PQRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualStartTime);
                            measurement.TimeAxis10s = generator.GetTimeLine(measurement.Length);
                        }
                        // 10 s frequency data is not aggregated; it is cut to the new record's
                        // span by its own axis. With no stamp at or after the start, the slice
                        // starts at the beginning.
                        var start = measurement.ActualTimeAxis10s.IndexOfFirst(x => x>= newRecord.PQRecordProperties.ActualStartTime);
                        if (start < 0)
                        {
                            start = 0;
                        }
                        var len = measurement.ActualTimeAxis10s.Count(x => x < times.Last()) - start;
                        newMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, measurement.AsArray.SubArray(start, len));
                        newMeasurement.Flags = record.FlagsProvider.GetFlags(quantityChannel.QuantityInfo).SubArray(start, len);
                        var extracted = measurement.TimeAxis10s.SubArray(start, len);
                        newMeasurement.TimeAxis10s = extracted;

                    }
                    else
                    {
                        // Other quantities get their values aggregated by the chosen calculator
                        // over the provider's groups.
                        newMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, ria.GetInterval(measurement.AsArray, calc));
                    }
                    
                    // Phase 1 flicker flags are aggregated with the same grouping as the record
                    // flags; this applies after either branch above.
                    if (quantityChannel.QuantityInfo.IsQuantityFlicker && quantityChannel.QuantityInfo.PhaseNumber == 1)
                    {
                        var ogFlags = record.FlagsProvider.GetFlags(quantityChannel.QuantityInfo);
                        newMeasurement.Flags = ria.GetFlags(ogFlags).ToArray();
                    }

                    quantityChannel.AddMeasurement(newMeasurement);
                }

                if (channel.QuantityInfo.QuantityType == QuantityType.Frequency)
                {
                    newRecord.PQRecord.PQVoltageQualityData.Frequency10sIntervals = quantityChannel;
                }

                // Here every applicable channel, frequency included, is listed in the new record.
                finalChannels.Enqueue(quantityChannel);
            });
            newRecord.PQRecord.PQChannels.AddRange(finalChannels);

            // The event window starts one aggregated interval before the first stamp, as the record does.
            var eventsRange = new TimeRange(times.FirstOrDefault() - aggregationSpan, times.Last());
            
            CalculateNewEvents(record, eventsRange, newRecord);
            
            return newRecord;
        }
        
        /// <summary>
        /// Aggregates over the whole source time axis. The axis must not be empty, since Last
        /// throws on an empty sequence.
        /// </summary>
        public PQDataSingleRecord GetRecord(PQDataSingleRecord record, TimeSpan aggregationSpan)
        {
            return GetRecord(record, aggregationSpan, new TimeRange(record.PQTimeAxis.ActualDateTime.FirstOrDefault(), record.PQTimeAxis.ActualDateTime.Last()));
        }
    }
}
