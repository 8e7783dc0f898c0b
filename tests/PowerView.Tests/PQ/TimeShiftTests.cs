using System;
using Xunit;

namespace PowerView.Tests.PQ
{
    /// <summary>
    /// The time shift (node command): a new start time moves the record's time axis with it.
    /// </summary>
    public class TimeShiftTests
    {
        [Fact]
        public void NewStartTimeMovesTheTimeAxis()
        {
            var rec = PQTestRecords.Create(3, i => 230f, i => 50f);
            rec.PQRecordProperties.ActualStartTime = PQTestRecords.Start.AddHours(1);

            Assert.Equal(PQTestRecords.Start.AddHours(1).AddMinutes(10), rec.PQTimeAxis.ActualDateTime[0]);
            Assert.Equal(PQTestRecords.Start.AddHours(1).AddMinutes(30), rec.PQTimeAxis.ActualDateTime[2]);
        }
    }
}
