using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// Adds the total demand distortion (TDD) of each phase current: the harmonic current, taken
    /// from the current THD and rms, in percent of the demand current. The demand current is the
    /// record's value set by the user, else the highest average phase current of the record.
    /// </summary>
    public class TddCalculator
    {
        public void PostProcess(PQData pqData)
        {
            foreach (var record in pqData.PQDataRecords)
            {
                AddTDDChannel(record, true);
            }
        }

        /// <param name="keepExisting">True leaves a record that already holds TDD channels as it is;
        /// false rebuilds them, for example after the demand current was changed.</param>
        public void AddTDDChannel(PQDataSingleRecord record, bool keepExisting)
        {
            var pqRecord = record.PQRecord;
            if (pqRecord == null || record.PQRecordProperties == null)
            {
                return;
            }

            if (pqRecord.PQChannels.Any(c => c.QuantityInfo.QuantityType == QuantityType.CurrentTDD))
            {
                if (keepExisting)
                {
                    return;
                }
                pqRecord.RemoveChannels(q => q.QuantityType == QuantityType.CurrentTDD);
            }

            var currents = pqRecord.PQChannels
                .Where(c => c.QuantityInfo.QuantityType == QuantityType.Current && c.QuantityInfo.PhaseType == PhaseType.Phase)
                .Select(c => c.FindMeasurement(IntervalType.RmsAvg))
                .Where(m => m != null && m.Length > 0)
                .ToList();
            if (currents.Count == 0)
            {
                return;
            }

            var properties = record.PQRecordProperties;
            if (!properties.UserSpecifiedTDDCurrent)
            {
                properties.TDDAverageCurrent = currents.Max(m => m.AsArray.Max());
            }
            var demandCurrent = properties.TDDAverageCurrent;
            if (demandCurrent <= 0)
            {
                return;
            }

            foreach (var current in currents)
            {
                var info = current.ParentChannel.QuantityInfo;
                var thdChannel = pqRecord.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.CurrentTHD
                                                           && c.QuantityInfo.PhaseType == info.PhaseType
                                                           && c.QuantityInfo.PhaseNumber == info.PhaseNumber);
                var thd = thdChannel?.FindMeasurement(IntervalType.RmsAvg) ?? thdChannel?.FindMeasurement(IntervalType.THDpercAvg);
                if (thd == null || thd.Length != current.Length)
                {
                    continue;
                }

                var values = new float[current.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    // THD is relative to the fundamental: I1 = Irms / sqrt(1 + THD^2), Ih = THD * I1.
                    double thdRatio = thd[i] / 100.0;
                    double fundamental = current[i] / Math.Sqrt(1 + thdRatio * thdRatio);
                    values[i] = (float)(thdRatio * fundamental / demandCurrent * 100.0);
                }
                pqRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.CurrentTDD, info.PhaseType, info.PhaseNumber),
                    new PQMeasurement(IntervalType.RmsAvg, Unit.Percent, values)));
            }
        }
    }
}
