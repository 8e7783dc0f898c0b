/*
 * Averages logged power-quality data in two ways. The first ProcessData overwrites each filtered
 * channel's measurements in place, block by block. The second builds a new record into the
 * caller's stub, grouping the source time axis into batches of timeSpan. It ORs the flags per
 * batch and reduces each measurement per batch. It then updates the interval duration, start and
 * stop times, interval count and name. Channels are processed in parallel, so their order in the
 * stub follows completion, not the source.
 */
using System;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using System.Linq;
using System.Threading.Tasks;

namespace Elsalix.PowerView.V3.Common.Mean
{
    /// <summary>
    /// Stateful class to perform average interval calculations.
    /// </summary>
    public class MeanMeasurementProcessor<T>
    {
        private readonly IFilter<DataNode> _filter;
        private readonly ILoggedDataEnumeratorFactory _loggedDataEnumeratorFactory;
        private readonly IProcessAlgorithmProvider<T> _processAlgorithmProvider;
        private readonly INumberOfRecordsToAverageProvider _numberOfRecordsToAverageProvider;
        
        public MeanMeasurementProcessor(IFilter<DataNode> filter, ILoggedDataEnumeratorFactory loggedDataEnumeratorFactory, IProcessAlgorithmProvider<T> processAlgorithmProvider, INumberOfRecordsToAverageProvider numberOfRecordsToAverageProvider)
        {
            _filter = filter;
            _loggedDataEnumeratorFactory = loggedDataEnumeratorFactory;
            _processAlgorithmProvider = processAlgorithmProvider;
            _numberOfRecordsToAverageProvider = numberOfRecordsToAverageProvider;
        }

        public void ProcessData(TimeSpan timespan, DataNode dataNode)
        {
            // The cast at the next step requires the enumerator to yield only nodes whose
            // ActualData is a PQChannel; anything else throws InvalidCastException.
            var loggedDataEnumerator = _loggedDataEnumeratorFactory.Get(dataNode, _filter);
            foreach (var channelNode in loggedDataEnumerator)
            {
                var pqChannel = (PQChannel)channelNode.ActualData;
                foreach (var pqMeasurement in pqChannel.PQMeasurements)
                {
                    // The result depends only on the channel node and timespan, so it is the same
                    // for every measurement of one channel.
                    var recordsToAvg = _numberOfRecordsToAverageProvider.Get(timespan, channelNode);
                    // A calculator (MeanMeasurementProcessorFactory's provider) runs block by block through ProcessAlgorithm.
                    var provided = _processAlgorithmProvider.Get(pqMeasurement);
                    var processAlgorithm = provided as IProcessAlgorithm ?? (provided is ICalculator calculator && !(calculator is DummyCalc) ? new ProcessAlgorithm(calculator) : null);
                    // If the provider returns no algorithm, or the DummyCalc of an interval type
                    // it does not average, the measurement keeps its logged values unchanged.
                    processAlgorithm?.Process(recordsToAvg, pqMeasurement.AsArray);
                }
            }
        }

        public PQDataSingleRecord ProcessData(TimeSpan timeSpan, DataNode dataNode, PQDataSingleRecord stub)
        {
            // The as-cast gives null for any other data type, and the next line then throws
            // NullReferenceException. The source interval is truncated to whole seconds.
            var pqDataSingleRecord = dataNode.ActualData as PQDataSingleRecord;
            var settingsInterval = (int) pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            // Batches are built over the span from the first to the last source timestamp.
            // BatchIndexTrimmer gets both the target span and the source interval.
            var batchIndexProvider = new GroupedBatchIndexProvider(
                pqDataSingleRecord.PQTimeAxis,
                new BatchIndexTrimmer(timeSpan, settingsInterval),
                new TimeRange(
                    pqDataSingleRecord.PQTimeAxis.ActualDateTime.FirstOrDefault(),
                    pqDataSingleRecord.PQTimeAxis.ActualDateTime.LastOrDefault(),
                    false),
                new GroupingFunction(timeSpan),
                false, true, true);

            // One aggregator serves the timeline, the flags and every channel, so all of them
            // share the same batch order and length.
            var recordIntervalAggregator = new RecordIntervalAggregator(batchIndexProvider, timeSpan);
            var newTimeline = recordIntervalAggregator.GetTimeLine();
            var newTimeAxis = new PQTimeAxis()
            {
                ActualDateTime = newTimeline,
                NumberOfSamples = newTimeline.Length,

                QuantityType = QuantityType.Time,
                Unit = Unit.Seconds,
                Representation = Representation.ActualValues,
            };

            // Flags are OR-combined per batch; if the source has no flags, the stub gets an empty
            // array rather than one entry per batch.
            stub.PQRecord.Flags = recordIntervalAggregator.GetFlags(pqDataSingleRecord.PQRecord.Flags);

            stub.PQTimeAxis = newTimeAxis;

            var channels = ((PQDataSingleRecord)dataNode.ActualData).PQRecord.PQChannels;
            
            object addLock = new object();
            // Channels run concurrently and share the aggregator and the provider; the lock
            // serialises AddChannel, the only write to the shared stub inside the loop.
            Parallel.ForEach(channels, (PQChannel channel) =>
            {
                var processedChannel = new PQChannel(channel.QuantityInfo);
                foreach (PQMeasurement measurement in channel.PQMeasurements)
                {
                    PQMeasurement processedMeasurement;
                    // These quantities are passed through without reduction, so their arrays keep
                    // the source length, not the batch count.
                    if (measurement.QuantityInfo.QuantityType == QuantityType.DeltaStar ||
                        measurement.QuantityInfo.QuantityType == QuantityType.Synchronization ||
                        measurement.QuantityInfo.QuantityType == QuantityType.Frequency10sTimestamped)
                    {
                        processedMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo,
                            measurement.AsArray);
                        if (measurement.QuantityInfo.QuantityType == QuantityType.Frequency10sTimestamped)
                        {
                            // The timestamped 10 s channel also carries its own time axis, which
                            // ToArray copies into the new measurement.
                            processedMeasurement.TimeAxis10s = measurement.TimeAxis10s.ToArray();
                        }
                    }
                    else
                    {
                        // This overload needs a provider whose results are ICalculator instances;
                        // any other result type throws InvalidCastException here.
                        var algorithm = (ICalculator) _processAlgorithmProvider.Get(measurement);
                        var newArray = recordIntervalAggregator.GetInterval(measurement.AsArray, algorithm);
                        processedMeasurement = new PQMeasurement(measurement.IntervalType, measurement.UnitInfo,
                            newArray);
                    }

                    processedChannel.AddMeasurement(processedMeasurement);
                }

                lock (addLock)
                {
                    stub.PQRecord.AddChannel(processedChannel);
                }
            });
            
            // Stamps mark interval ends, so the start is the first stamp minus the new interval: a
            // first stamp of 10:15 with 15 minutes gives 10:00. First() and Last() throw
            // InvalidOperationException on an empty timeline.
            stub.PQRecordProperties.ActualSettingsUsed.IntervalDuration = timeSpan.TotalSeconds;
            stub.PQRecordProperties.RepairActualStartTime(stub.PQTimeAxis.ActualDateTime.First().AddSeconds(-stub.PQRecordProperties.ActualSettingsUsed.IntervalDuration));
            stub.PQRecordProperties.RepairActualStopTime(stub.PQTimeAxis.ActualDateTime.Last());
            stub.PQRecordProperties.RepairNumberOfIntervals(newTimeline.Length);

            // The stub's own name and the averaging span form the new name.
            stub.Name = Localization.AveragedRecordName(stub.Name, timeSpan);

            return stub;
        }
    }
}
