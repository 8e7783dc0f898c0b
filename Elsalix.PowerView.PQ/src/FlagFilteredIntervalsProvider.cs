/*
 * Extends the full intervals provider to drop samples according to per-interval flag values. The
 * IpFlags series, if there is one, filters each measurement through the flagging rule for its
 * quantity. Frequency 10 s values are filtered separately by their own event flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class FlagFilteredIntervalsProvider : FullIntervalsProvider
    {
        private readonly float[] _flags;

        public FlagFilteredIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider)
            : base(singleRec, criteriaProvider)
        {
            _flags = SingleRec.PQRecord.GetMeasurements(QuantityType.IpFlags).Select(m => m.AsArray).FirstOrDefault();
        }

        protected override List<float> GetFrequency10sValidValues(float[] meas)
        {
            if(SingleRec.PQRecord.PQVoltageQualityData.Frequency10sEventFlags == null 
                || SingleRec.PQRecord.PQVoltageQualityData.Frequency10sEventFlags.PQMeasurements.Count == 0)
            {
                return base.GetFrequency10sValidValues(meas);
            }
            
            var flagMeasurement = SingleRec.PQRecord.PQVoltageQualityData.Frequency10sEventFlags.GetAllMeasurements().FirstOrDefault();
            float[] frequency10sFlags = flagMeasurement.AsArray;

            // A 10 s sample is kept only when its flag truncates to zero, so a flag of 0.7 keeps
            // the sample, and NaN samples are always dropped.
            return RemoveByIndex(meas, frequency10sFlags);
        }

        private static List<float> RemoveByIndex(IList<float> meas, float[] flags)
        {
            return RemoveByIndex(meas, flags, f => (int)f == 0);
        }

        /// <summary>
        /// The loop follows the length of flags, so meas must be at least that long. Any samples
        /// beyond the flag count are left out.
        /// </summary>
        private static List<float> RemoveByIndex(IList<float> meas, float[] flags, Func<float, bool> predicate)
        {
            List<float> result = new List<float>();
            for (int i = 0; i < flags.Length; i++)
            {
                if (predicate(flags[i]) && !float.IsNaN(meas[i]))
                {
                    result.Add(meas[i]);
                }
            }
            return result;
        }

        protected override IMeasurementInfo GetMeasurement(PQMeasurement pqRecSngMeasData)
        {
            if (_flags == null) return base.GetMeasurement(pqRecSngMeasData);

            PQMeasurementInfo measInfo = new PQMeasurementInfo(pqRecSngMeasData);

            var flagRule = FlaggingRule.CreateForQuantity(measInfo.QuantityInfo);

            // The quantity's flagging rule decides which flag values allow a sample to be kept.
            return new MeasurementInfo(RemoveByIndex(measInfo.Data, _flags, flagRule.ShouldInclude), measInfo);
        }

        public double PercentOfIntervalsNotFlagged
        {
            // Only flags exactly equal to zero count here; for example, 3 zero flags out of 4 give
            // 75.
            get { return _flags == null ? 100 : (double)_flags.Count(f => f == 0) / _flags.Length * 100; }
        }
    }
}
