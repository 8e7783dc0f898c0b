using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// The total (all phases) power measurements whose maximum the Korean and LANRIMEX reports
    /// show: positive active power, positive inductive reactive power and positive fundamental
    /// apparent power. Each is null when the record has no such channel.
    /// </summary>
    public class KoreanMaximumPower
    {
        private readonly PQDataSingleRecord _record;

        public KoreanMaximumPower(PQDataSingleRecord record)
        {
            _record = record;
        }

        public PQMeasurement GetPTotPlusValue()
        {
            return GetTotal(QuantityType.ActivePowerPositive);
        }

        public PQMeasurement GetNTotIndPlusValue()
        {
            return GetTotal(QuantityType.ReactivePowerInductivePositive);
        }

        public PQMeasurement GetSvfundtotPlusValue()
        {
            return GetTotal(QuantityType.FundamentalApparentPowerPositive);
        }

        /// <summary>
        /// The interval average when the channel has one, else its first measurement.
        /// </summary>
        private PQMeasurement GetTotal(QuantityType quantityType)
        {
            var channel = _record.PQRecord.PQChannels.FirstOrDefault(c => c.QuantityInfo.QuantityType == quantityType && c.QuantityInfo.PhaseType == PhaseType.Totals);
            return channel?.PQMeasurements.FirstOrDefault(m => m.IntervalType == IntervalType.RmsAvg) ?? channel?.PQMeasurements.FirstOrDefault();
        }
    }
}
