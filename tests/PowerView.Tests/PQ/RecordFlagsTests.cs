using System.Linq;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    /// <summary>
    /// A record's flags: one per interval for its channels, one per 10 s value for the 10 s
    /// frequency series, as the V3 record builder stores them.
    /// </summary>
    public class RecordFlagsTests
    {
        [Fact]
        public void TenSecondFrequencyChannelGivesItsOwnFlags()
        {
            var rec = PQTestRecords.Create(6, i => 230f, i => 50f);
            rec.PQRecord.Flags = new[] { 0, 0, 1, 0, 0, 0 };
            var tenSecondFlags = Enumerable.Range(0, 360).Select(i => i == 130 ? 1 : 0).ToArray();
            var frequency = new PQMeasurement(IntervalType.RmsAvg, Unit.Hertz, Enumerable.Repeat(50f, 360).ToArray()) { Flags = tenSecondFlags };
            var channel = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined), frequency);
            rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals = channel;
            rec.PQRecord.AddChannel(channel);

            Assert.Same(tenSecondFlags, rec.FlagsProvider.GetFlags(channel.QuantityInfo));
            var voltage = rec.PQRecord.PQChannels.First(c => c.QuantityInfo.QuantityType == QuantityType.Voltage);
            Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, rec.FlagsProvider.GetFlags(voltage.QuantityInfo));
        }

        [Fact]
        public void FlickerOverflowIsKeptForItsOwnQuantityIntervalAndPhase()
        {
            // The instrument marks an overflowing flicker value with its top bit.
            var data = new IntermediateData();
            var plt3 = new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Phase, 3);
            Assert.Equal(120, new BaseScaling().ProcessIpValue(0x8000 | 120, data, plt3, IntervalType.RmsMin, 0));

            Assert.True(data.IsFlickerOverflowFlagSet(0, plt3, IntervalType.RmsMin));
            Assert.False(data.IsFlickerOverflowFlagSet(0, new QuantityInfo(QuantityType.FlickerPST, PhaseType.Phase, 2), IntervalType.RmsAvg));
        }
    }
}
