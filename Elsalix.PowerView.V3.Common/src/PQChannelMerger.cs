/*
 * Appends the data of one PQ channel onto another in place, pairing measurements by interval type.
 * For each destination measurement it finds the second channel's match, brings both to the larger
 * unit prefix, and appends a deep copy of the second's values. Flags are concatenated as well for
 * single-phase flicker channels and for frequency channels, and frequency channels also get a
 * combined 10-second time axis. The destination object is modified and returned; the second
 * channel's measurements are copied, not changed.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using System.Linq;

namespace Elsalix.PowerView.V3.Common
{
    public class PQChannelMerger : IPQMerger<PQChannel>
    {
        public PQChannel Merge(PQChannel destination, PQChannel second)
        {
            // A null destination throws; a null second is a no-op that returns the destination
            // unchanged.
            if (destination == null)
            {
                throw new ArgumentNullException();
            }

            if (second == null)
            {
                return destination;
            }

            foreach (PQMeasurement meas in destination.PQMeasurements)
            {
                PQMeasurement secondFromCombinationWith = second.PQMeasurements.FirstOrDefault(x => x.IntervalType == meas.IntervalType);

                // If the second channel lacks a measurement for any of the destination's interval
                // types, the method returns null; appends already made to earlier measurements in
                // this loop stay in place.
                if (secondFromCombinationWith == null)
                {
                    return null;
                }

                double firstRatio = PQConversion.GetRatioFromUnitPrefix(meas.UnitInfo.UnitPrefix);

                double secondRatio = PQConversion.GetRatioFromUnitPrefix(secondFromCombinationWith.UnitInfo.UnitPrefix);

                // The second's measurement is deep-copied because the rescale and prefix change
                // below must not alter the source record.
                PQMeasurement secondCopy = secondFromCombinationWith.GetUniqueDeepCopy();

                // The side with the smaller prefix ratio is rescaled: with ratios 1000 and 1, the
                // copy is scaled by 0.001 and given the destination's prefix; in the reverse case,
                // the destination measurement itself is rescaled. Equal ratios need no change.
                if (firstRatio > secondRatio)
                {
                    secondCopy.Rescale(secondRatio / firstRatio);
                    secondCopy.ChangePrefix(meas.UnitInfo.UnitPrefix);
                }
                else if (secondRatio > firstRatio)
                {
                    meas.Rescale(firstRatio / secondRatio);
                    meas.ChangePrefix(secondFromCombinationWith.UnitInfo.UnitPrefix);
                }

                meas.AppendRange(secondCopy);
            }

            if (destination.QuantityInfo.IsQuantityFlicker && destination.QuantityInfo.PhaseNumber == 1)
            {
                foreach (PQMeasurement meas in destination.PQMeasurements)
                {
                    // SingleOrDefault throws if the second channel holds two measurements with the
                    // same interval type.
                    PQMeasurement secondFromCombinationWith = second.PQMeasurements.SingleOrDefault(x => x.IntervalType == meas.IntervalType);

                    if (secondFromCombinationWith != null)
                    {
                        List<int> flags = meas.Flags.ToList();
                        flags.AddRange(secondFromCombinationWith.Flags);

                        meas.Flags = flags.ToArray();
                    }
                }
            }
            else if (destination.QuantityInfo.QuantityType == QuantityType.Frequency)
            {
                foreach (PQMeasurement meas in destination.PQMeasurements)
                {
                    PQMeasurement secondFromCombinationWith = second.PQMeasurements.SingleOrDefault(x => x.IntervalType == meas.IntervalType);

                    if (secondFromCombinationWith != null)
                    {
                        List<int> flags = meas.Flags.ToList();
                        flags.AddRange(secondFromCombinationWith.Flags);

                        meas.Flags = flags.ToArray();

                        List<DateTime> dateTimeMerge = new List<DateTime>();
                        // If no actual 10 s axis exists, one is generated from the record start.
                        // Its length is the current count minus the second's count, because the
                        // append above already added the second's values; for example, 6 own plus
                        // 4 appended gives 10, and 10 − 4 = 6.
                        DateTime[] firstTimeAxis = meas.ActualTimeAxis10s ?? new Frequency10sDetailedTimeLineGenerator(meas.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualStartTime).GetTimeLine(meas.AsArray.Length - secondFromCombinationWith.AsArray.Length);
                        dateTimeMerge.AddRange(firstTimeAxis);

                        DateTime[] secondTimeAxis = secondFromCombinationWith.ActualTimeAxis10s ?? new Frequency10sDetailedTimeLineGenerator(secondFromCombinationWith.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualStartTime).GetTimeLine(secondFromCombinationWith.AsArray.Length);
                        dateTimeMerge.AddRange(secondTimeAxis);

                        // The combined axis goes into TimeAxis10s, while ActualTimeAxis10s stays
                        // as it was.
                        meas.TimeAxis10s = dateTimeMerge.ToArray();
                    }
                }
            }

            return destination;
        }
    }
}
