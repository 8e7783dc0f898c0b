/*
 * Derives short-current report limits from one record. It takes the largest maximum over current
 * channels in base units and over apparent power channels in kilo units. Each channel contributes
 * its 150-cycle aggregate or, failing that, its single-cycle series.
 */
using System.Linq;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Logic
{
    public class ShortCurrentReportSettings : IShortCurrentReportSettings
    {
        readonly BasicScaler _scaler = new BasicScaler();
        readonly PQDataSingleRecord _rec;
        public ShortCurrentReportSettings(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        /// <summary>
        /// The load current limit is twenty times the peak recorded current, so 12.5 A gives 250.
        /// </summary>
        public double GetMaxLoadCurrent() { return 20 * GetMaxRecordCurrent(); }
        public double GetMaxRecordCurrent()
        {
            var q = _rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.Current);
            // With no matching channels or series, maxy stays 0. yy then stays a fresh 1-minute
            // measurement whose unit prefix is used for the conversion.
            float maxy = 0;
            var yy = new PQMeasurement(IntervalType.Interval1Min);
            foreach (var c in q)
            {
                // The 150/180-cycle aggregate comes first and the single-cycle series is the
                // fallback; a channel with neither (interval records) adds nothing.
                var m = GetShortTermSeries(c);
                if (m == null) continue;
                yy = m;
                if (yy.Max > maxy) maxy = yy.Max;
            }
            // The prefix of the last series visited is applied to the overall maximum, so current
            // series are expected to share one prefix.
            return _scaler.ChangePrefix(yy.UnitInfo.UnitPrefix, maxy, UnitPrefix.None);
        }

        public double GetMaxApparentPowerEffective()
        {
            var q = _rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.ApparentPower);
            float maxy = 0;
            var yy = new PQMeasurement(IntervalType.Interval1Min);
            foreach (var c in q)
            {
                var m = GetShortTermSeries(c);
                if (m == null) continue;
                yy = m;
                if (yy.Max > maxy) maxy = yy.Max;
            }
            // The same search over apparent power channels, returned in kilo units.
            return _scaler.ChangePrefix(yy.UnitInfo.UnitPrefix, maxy, UnitPrefix.Kilo);
        }

        /// <summary>
        /// Avg150Cycle wins over Cycle1, and null is returned when a channel has neither.
        /// </summary>
        private static PQMeasurement GetShortTermSeries(PQChannel channel) =>
            channel.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.Avg150Cycle) ??
            channel.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.Cycle1);
    }
}
