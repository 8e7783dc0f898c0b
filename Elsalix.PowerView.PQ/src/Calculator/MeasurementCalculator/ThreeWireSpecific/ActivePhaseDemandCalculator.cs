/*
 * Derives per-phase active power for each record by scaling each phase's voltage × current by the
 * ratio of a totals active-power channel to the totals effective apparent power channel.
 * Process(PQData) passes each record to Process(PQDataSingleRecord). That method first deletes any
 * existing per-phase output channels and then computes the positive and negative outputs in
 * parallel. Both branches only read the record and push new channels into one concurrent queue.
 * The queue is added to the record in a single call after both branches finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
  public class ActivePhaseDemandCalculator : IPostProcess
  {
    /// <summary>
    /// Processes the specified PQ data
    /// </summary>
    /// <param name="pqData">The PQ data.</param>
    public void Process(PQData pqData)
    {
      foreach (var rec in pqData.PQDataRecords)
      {
        Process(rec);
      }
    }

    /// <summary>
    /// Processes the specified REC.
    /// </summary>
    /// <param name="rec">The REC.</param>
    public void Process(PQDataSingleRecord rec)
    {
      // Item2 names both the output quantity and the totals numerator, and Item3 names the totals
      // denominator; both rows divide by the same quantity.
      List<Tuple<QuantityType, QuantityType, QuantityType>> phaseTotals = new List<Tuple<QuantityType, QuantityType, QuantityType>>()
      {
        Tuple.Create(QuantityType.ApparentPowerPositive, QuantityType.ActivePowerPositive, QuantityType.ApparentPowerEffectivePositive),
        Tuple.Create(QuantityType.ApparentPowerNegative, QuantityType.ActivePowerNegative, QuantityType.ApparentPowerEffectivePositive),
      };

      // The two tuples may run on separate threads, so results go into a concurrent queue and are
      // not added to the record until Parallel.ForEach returns.
      ConcurrentQueue<PQChannel> results = new ConcurrentQueue<PQChannel>();
      var voltageChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Voltage && x.PhaseType == PhaseType.Phase);
      var currentChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Current && x.PhaseType == PhaseType.Phase);
      foreach (var quantity in phaseTotals)
      {
        // Old per-phase outputs are removed first so the new ones replace rather than duplicate
        // them; only Phase channels go, so the Totals channels read below remain.
        rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Phase);
      }
      Parallel.ForEach(phaseTotals,
        quantity =>
        {
          // The numerator is looked up by Item2, the output active quantity, as a totals channel;
          // a missing channel yields a null measurement, which skips the calculation.
          var apparentTotal = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Totals).FirstOrDefault()?
            .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
          var reactiveinTotal = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item3 && x.PhaseType == PhaseType.Totals).FirstOrDefault()?
            .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
          // If either totals RmsAvg measurement is missing, this quantity produces no channels at
          // all.
          if (apparentTotal != null && reactiveinTotal != null)
          {
            float apparentTotalScale = (float) PQConversion.GetRatioFromUnitPrefix(apparentTotal.UnitInfo.UnitPrefix);
            float reactiveinTotalScale = (float) PQConversion.GetRatioFromUnitPrefix(reactiveinTotal.UnitInfo.UnitPrefix);
            // Phases are numbered from 1, and the first phase lacking a voltage or current RmsAvg
            // measurement ends the loop, so any later phases are skipped.
            for (int i = 1; i <= rec.GetPhaseCount(); i++)
            {
              var voltage = voltageChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
                .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
              var current = currentChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
                .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
              if (voltage == null || current == null)
              {
                break;
              }

              var voltageScale = PQConversion.GetRatioFromUnitPrefix(voltage.UnitInfo.UnitPrefix);
              var currentScale = PQConversion.GetRatioFromUnitPrefix(current.UnitInfo.UnitPrefix);

              var newChannel = new PQChannel(new QuantityInfo(quantity.Item2, PhaseType.Phase, i, voltage.IntervalType))
              {
                ParentRecord = voltage.ParentChannel.ParentRecord
              };
              // The output length follows the voltage, and current and both totals are read at the
              // same index, so each must have at least that many samples.
              var newValues = new float[voltage.Length];
              for (int j = 0; j < voltage.Length; j++)
              {
                // Each input is first brought to base units by its prefix ratio, for example 230 V
                // × 10 A × (6 kW → 6000) / (7.5 kVA → 7500) = 1840.
                newValues[j] = (float) (voltage[j]*voltageScale*current[j]*currentScale*apparentTotal[j]*apparentTotalScale / (reactiveinTotal[j]*reactiveinTotalScale));
              }

              // The output takes the active total's prefix, and Rescale receives the reciprocal of
              // its ratio, e.g. 0.001 for a ratio of 1000.
              var newMeasurement = new PQMeasurement(voltage.IntervalType,
                new UnitInfo(PQConversion.GetDefaultUnit(quantity.Item2),
                  PQConversion.GetUnitPrefixFromRatio(apparentTotalScale)), newValues);
              newMeasurement.Rescale(1f / apparentTotalScale);
              newChannel.AddMeasurement(newMeasurement);
              results.Enqueue(newChannel);
            }
          }
        });
      rec.PQRecord.AddChannels(results);
    }
  }
}
