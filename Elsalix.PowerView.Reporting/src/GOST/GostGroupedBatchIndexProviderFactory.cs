/*
 * Builds a grouped batch index provider for one PQ record. It reads the record's observation
 * interval and derives the reference grouping from the record's time axis. It then wires a
 * trimmer, the record's start-to-stop range and a reference grouping function into a
 * GroupedBatchIndexProvider.
 */
using System;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class GostGroupedBatchIndexProviderFactory : IGroupedBatchIndexProviderFactory
    {
        public IGroupedBatchIndexProvider Get(PQDataSingleRecord rec, TimeSpan recordSpan, StartDay startDay, bool trimStart,
            bool trimEnd)
        {
            // The interval duration is cast to int, so any fractional part is dropped before it
            // reaches the trimmer.
            var observationInterval = (int)rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            // Any start day other than the first week day passes false.
            bool start = startDay == StartDay.FirstWeekDay;
            var grouping = new GostReferenceTime(rec.PQTimeAxis.ActualDateTime)
                .Get();
            var trimmer = new BatchIndexTrimmer(recordSpan, observationInterval);
            return new GroupedBatchIndexProvider(rec.PQTimeAxis,
                trimmer,
                new TimeRange(rec.PQRecordProperties.ActualStartTime,
                              rec.PQRecordProperties.ActualStopTime,
                              false), new ReferenceGroupingFunction(grouping, recordSpan), start, trimStart, trimEnd);
        }
    }
}
