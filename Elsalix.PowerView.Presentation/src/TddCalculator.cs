using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Presentation
{
    public class TddCalculator
    {
        public void PostProcess(PQData pqData)
        {
            if (null == pqData)
            {
                return;
            }

            foreach (var measData in pqData.PQDataRecords)
            {
                PostProcess(measData);
            }
        }

        public void PostProcess(PQDataSingleRecord rec)
        {
            AddTDDChannel(rec, true);
        }

        public void AddTDDChannel(PQDataSingleRecord rec, bool skipIfExists)
        {
            // Step 1 - check for existence
            var exTddChannels = rec.PQRecord.GetChannels(QuantityType.TDD_IT_PCT);
            // When skipIfExists is false, existing TDD channels are recalculated rather than
            // skipped.
            if (exTddChannels.Count > 0 && skipIfExists)
            {
                return;
            }

            // Step 2 - get THD channels
            // if no thd channels exist, no use having the tdd, so just return
            var thdChannels = rec.PQRecord.GetChannels(QuantityType.THD_IT_PCT);
            if (thdChannels.IsEmpty())
            {
                return;
            }
            // Step 3 - Remove chanels that don't have corresponding THD channel
            exTddChannels.RemoveAll(t => thdChannels.Select(c => c.QuantityInfo.PhaseNumber).All(p => p != t.QuantityInfo.PhaseNumber));

            // Step 4 - Create TDD channels 
            var newTddChannels = new List<PQChannel>();
            // New TDD channels are made only when none remain; they get one zeroed sample per THD
            // sample of that phase.
            if (exTddChannels.Count == 0)
            {
                foreach (var thdChannel in thdChannels)
                {
                    PQMeasurement emptyTddChannelMeas = new PQMeasurement(IntervalType.RmsAvg, Unit.Percent, new float[thdChannel.PQMeasurements[0].AsArray.Length]);
                    PQChannel newTddChannel = new PQChannel(thdChannel.QuantityInfo.SetQuantityType(QuantityType.TDD_IT_PCT).SetPhaseType(PhaseType.Phase), emptyTddChannelMeas);
                    exTddChannels.Add(newTddChannel);
                    newTddChannels.Add(newTddChannel);
                }
            }

            // Step 5 - Calculate all TDD channels
            // Cannot derive TDD without current
            IList<PQChannel> currentChannels = null;
            // A user-specified current replaces measured current, so the current channels are
            // needed only when it is absent.
            if (!rec.PQRecordProperties.UserSpecifiedTDDCurrent)
            {
                currentChannels = rec.PQRecord.GetChannels(QuantityType.I1_1P);
                // We need to have equal amount of I and Isingle or cannot derive TDD
                if (currentChannels.Count != thdChannels.Count)
                {
                    // Returning here leaves the record unchanged, since the new channels are added
                    // only in the last step.
                    return;
                }
            }
            foreach (var tddChannel in exTddChannels)
            {
                CalculateValues(rec, tddChannel, thdChannels, currentChannels);
            }

            // Step 6 - Add only the channels that we created
            foreach (var newTdd in newTddChannels)
            {
                rec.PQRecord.AddChannel(newTdd);
            }
        }

        private static void CalculateValues(PQDataSingleRecord rec, PQChannel tdd, IEnumerable<PQChannel> thdChannels, IEnumerable<PQChannel> currentChannels)
        {
            var phNo = tdd.QuantityInfo.PhaseNumber;
            // A - take values
            // A1 - THD
            var thdCh = thdChannels.FirstOrDefault(t => t.QuantityInfo.PhaseNumber == phNo);
            var thdMeas = thdCh?.GetMeasurements(IntervalType.RmsAvg).FirstOrDefault();

            if (null == thdMeas)
            {
                // Nothing to do
                return;
            }

            double iDem = rec.PQRecordProperties.TDDAverageCurrent;
            // A2 - I
            // We are calculatind corresponding I Demanded (Average for THD channel)
            if (!rec.PQRecordProperties.UserSpecifiedTDDCurrent)
            {
                // First throws if there is no current channel for this phase; the count check in
                // AddTDDChannel does not guarantee matching phase numbers.
                var currentMeas = currentChannels.First(c => c.QuantityInfo.PhaseNumber == phNo).GetMeasurements(IntervalType.RmsMax).FirstOrDefault();

                if (null == currentMeas)
                {
                    return;
                }

                var iMeasUnitRatio = PQConversion.GetRatioFromUnitPrefix(currentMeas.UnitInfo.UnitPrefix);
                var values = currentMeas.AsArray.Where(f => !float.IsNaN(f)).ToList();
                if (values.Any())
                {
                    // The demand current is the highest non-NaN maximum, scaled to base units. If
                    // every value is NaN, the configured average current is kept.
                    iDem = values.Max() * iMeasUnitRatio;
                }
            }
            // Dividing by zero or NaN would give useless values, so the whole channel is filled
            // with NaN instead.
            if (iDem == 0 || double.IsNaN(iDem))
            {
                // We can't work with 0
                // Assign NaN for all values
                var arr = tdd.PQMeasurements[0].AsArray;
                for (var i = 0; i < arr.Length; i++)
                {
                    arr[i] = float.NaN;
                }
                tdd.PQMeasurements[0].SetData(arr);
                return;
            }

            // B - calculate
            var ratio = PQConversion.GetRatioFromUnitPrefix(thdMeas.UnitInfo.UnitPrefix);
            // TDD% = THD in base units × 100 / demand current, e.g. 5 A over 200 A gives 2.5 %.
            var calcuatedMeasValues = thdMeas.AsArray.Select(f => (float)((f * ratio * 100.0) / iDem)).ToArray();
            // C - put everything in place
            tdd.PQMeasurements[0].SetData(calcuatedMeasValues);
        }
    }
}
