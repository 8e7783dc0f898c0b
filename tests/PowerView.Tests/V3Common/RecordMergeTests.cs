using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// Merging records that follow one another in time into one new record.
    /// </summary>
    public class RecordMergeTests
    {
        [Fact]
        public void MergingLeavesTheFirstRecordsAdvancedPropertiesAsTheyWere()
        {
            var first = PQTestRecords.Create(3, i => 230, i => 50);
            var second = PQTestRecords.Create(3, i => 231, i => 50);
            second.PQRecordProperties.ActualStartTime = PQTestRecords.Start.AddMinutes(30);
            second.PQTimeAxis = new PQTimeAxis { ActualDateTime = first.PQTimeAxis.ActualDateTime.Select(t => t.AddMinutes(30)).ToArray() };
            foreach (var record in new[] { first, second })
            {
                record.PQRecord.RemoveChannels(q => q.QuantityType == QuantityType.Frequency);
            }
            var merge = new PQRecordMerge(new RecordEqualityForMergeChecker(), new PQChannelMerger(), new FlagsMerger(), new CompareByRecordTime());

            var merged = merge.MergeRecords(new List<PQDataSingleRecord> { first, second });

            Assert.NotNull(merged.PQRecordProperties.AdvancedProperties["MergedRecord"]);
            Assert.Null(first.PQRecordProperties.AdvancedProperties["MergedRecord"]);
        }
    }
}
