using System;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Groups a record's intervals into batches of the record span, with the grouping function the
    /// provider picks for the start day, referenced to the record's actual start.
    /// </summary>
    public class GroupedBatchIndexProviderFactory : IGroupedBatchIndexProviderFactory
    {
        private readonly IGroupingFunctionProvider _groupingFunctionProvider;

        public GroupedBatchIndexProviderFactory(IGroupingFunctionProvider groupingFunctionProvider)
        {
            _groupingFunctionProvider = groupingFunctionProvider;
        }

        public IGroupedBatchIndexProvider Get(PQDataSingleRecord rec, TimeSpan recordSpan, StartDay startDay, bool trimStart,
            bool trimEnd)
        {
            var properties = rec.PQRecordProperties;
            var trimmer = new BatchIndexTrimmer(recordSpan, (int)properties.ActualSettingsUsed.IntervalDuration);
            var grouping = _groupingFunctionProvider.GetGroupingFunction(startDay, properties.ActualStartTime, recordSpan);
            return new GroupedBatchIndexProvider(rec.PQTimeAxis, trimmer,
                new TimeRange(properties.ActualStartTime, properties.ActualStopTime, false), grouping,
                startDay == StartDay.FirstWeekDay, trimStart, trimEnd);
        }
    }
}
