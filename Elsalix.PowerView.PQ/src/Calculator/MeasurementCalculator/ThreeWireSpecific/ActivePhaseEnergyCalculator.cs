/*
 * Derives per-phase active energy for each record by multiplying each phase's RmsAvg active power
 * by the record's interval duration divided by 3600. Existing per-phase energy channels are
 * removed first. The positive and negative quantities are then handled in parallel, and their
 * channels are collected in a concurrent queue. That queue is added to the record once both
 * branches finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
  public class ActivePhaseEnergyCalculator : IPostProcess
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
      // The cast applies to the duration before the division, so it divides in floating point: 900
      // gives 0.25 instead of an integer 0.
      float period = (float) rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration/3600;
      List<Tuple<QuantityType, QuantityType>> phaseEnergies = new List<Tuple<QuantityType, QuantityType>>()
      {
        Tuple.Create(QuantityType.ActivePowerPositive, QuantityType.ActiveEnergyPositive),
        Tuple.Create(QuantityType.ActivePowerNegative, QuantityType.ActiveEnergyNegative),
      };
      ConcurrentQueue<PQChannel> results = new ConcurrentQueue<PQChannel>();
      foreach (var quantity in phaseEnergies)
      {
        // Only the per-phase energy outputs are deleted, so the power channels that serve as
        // inputs are untouched.
        rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Phase);
      }
      // The phase count is read once and shared by both parallel branches.
      int phaseCount = rec.GetPhaseCount();
      Parallel.ForEach(phaseEnergies,
        quantity =>
        {
          var phases = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item1 && x.PhaseType == PhaseType.Phase);
          for (int i = 1; i <= phaseCount; i++)
          {
            var power = phases.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
              .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
            // The first phase without an RmsAvg power measurement stops the loop, and higher
            // phases are then skipped.
            if (power == null)
            {
              break;
            }

            float powerScale = (float) PQConversion.GetRatioFromUnitPrefix(power.UnitInfo.UnitPrefix);

            var newChannel = new PQChannel(new QuantityInfo(quantity.Item2, PhaseType.Phase, i, power.IntervalType))
            {
              ParentRecord = power.ParentChannel.ParentRecord
            };
            var newValues = new float[power.Length];

            for (int j = 0; j < power.Length; j++)
            {
              // For example, a sample of 4 with a prefix ratio of 1000 and a period of 0.25 gives
              // 1000 in base units.
              newValues[j] = power[j]*powerScale*period;
            }

            // The energy keeps the power's prefix, and Rescale gets 1/powerScale, e.g. 0.001 when
            // the ratio is 1000.
            var newMeasurement = new PQMeasurement(power.IntervalType, 
              new UnitInfo(PQConversion.GetDefaultUnit(quantity.Item2), 
              PQConversion.GetUnitPrefixFromRatio(powerScale)), newValues);
            newMeasurement.Rescale(1/powerScale);
            
            newChannel.AddMeasurement(newMeasurement);
            results.Enqueue(newChannel);
          }
          return;
        });
      rec.PQRecord.AddChannels(results);
    }
  }
}
