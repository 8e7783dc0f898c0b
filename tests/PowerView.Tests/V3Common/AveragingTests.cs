using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Custom;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Mean;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Itenso.TimePeriod;
using Xunit;
using static PowerView.Tests.V3Common.RecordFileTests;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// Mean averaging of a general record over a longer interval (job 6), built as the node command
    /// builds it: GeneralRecordSplitter with the custom applicable channels and grouped batches.
    /// </summary>
    public class AveragingTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public AveragingTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        private PQDataSingleRecord AverageIntoHalfHours(string generalRecordXml, PQEvent eventGroup = null)
        {
            var file = Path.Combine(_dir, "R0001GEN.XML");
            File.WriteAllText(file, generalRecordXml);
            var record = new TransferredFileProcessor(new BinToPQDataProcess(RecordType.General, file, new ProgressCallbacksParams(), null, _dir))
                .Get(file).PQDataRecords[0];
            if (eventGroup != null)
                record.PQRecord.PQEventGroups.Add(eventGroup);

            var splitter = new GeneralRecordSplitter(new PQEventSplitter(new DummyEventConverter()), new CustomAplicableChannels(),
                new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider()), StartDay.Immediately, true, true);
            return splitter.GetRecord(record, TimeSpan.FromMinutes(30),
                new TimeRange(record.PQRecordProperties.ActualStartTime, record.PQRecordProperties.ActualStopTime));
        }

        [Fact]
        public void TenMinuteIntervalsAverageIntoHalfHoursKeepingMinimumAndMaximum()
        {
            var averaged = AverageIntoHalfHours(GeneralRecord((5, 230, 231), (15, 232, 233), (25, 228, 229), (35, 226, 227), (45, 236, 237), (55, 230, 231)));

            var phase1 = averaged.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.Voltage && c.QuantityInfo.PhaseNumber == 1);
            float[] Values(IntervalType type) => phase1.PQMeasurements.Single(m => m.IntervalType == type).AsArray;
            Assert.Equal(2, averaged.PQTimeAxis.ActualDateTime.Length);
            Assert.Equal(new float[] { 226, 224 }, Values(IntervalType.RmsMin));
            Assert.Equal(new float[] { 234, 238 }, Values(IntervalType.RmsMax));
            // Voltages are averaged as the root mean square of the intervals (230, 232, 228), not their mean.
            Assert.Equal(Math.Sqrt((230.0 * 230 + 232 * 232 + 228 * 228) / 3), Values(IntervalType.RmsAvg)[0], 3);
        }

        /// <summary>
        /// Two intervals make one incomplete half hour, dropped at the start and at the end alike:
        /// the averaged record has no interval.
        /// </summary>
        [Fact]
        public void RecordShorterThanOneAveragingIntervalGivesAnEmptyRecord()
        {
            var averaged = AverageIntoHalfHours(GeneralRecord((5, 230, 231), (15, 232, 233)));

            Assert.Empty(averaged.PQTimeAxis.ActualDateTime);
        }

        /// <summary>
        /// A dip in the first half hour, before its last ten-minute interval, stays with the
        /// averaged record.
        /// </summary>
        [Fact]
        public void EventEarlyInTheFirstAveragedIntervalIsKept()
        {
            var dip = new PQEvent(EventType.Dip) { StartTime = new DateTime(2024, 3, 5, 10, 12, 0), EndTime = new DateTime(2024, 3, 5, 10, 12, 1) };
            var group = new PQEvent(EventType.EventGroup) { StartTime = dip.StartTime, EndTime = dip.EndTime };
            group.AddSubEvent(dip);

            var averaged = AverageIntoHalfHours(GeneralRecord((5, 230, 231), (15, 232, 233), (25, 228, 229), (35, 226, 227), (45, 236, 237), (55, 230, 231)), group);

            Assert.Equal(dip.StartTime, averaged.PQRecord.PQEventGroups.Single().StartTime);
        }
    }
}
