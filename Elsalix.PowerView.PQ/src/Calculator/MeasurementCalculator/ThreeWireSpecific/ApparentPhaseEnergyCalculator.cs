/*
 * Derives per-phase apparent energy for each record by multiplying each phase's RmsAvg apparent
 * power, in base units, by the interval duration divided by 3600. Existing per-phase energy
 * outputs are removed first. Positive and negative quantities are then handled in parallel, and
 * their queued channels are added to the record together at the end.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
  public class ApparentPhaseEnergyCalculator : IPostProcess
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
      // The duration is cast before the division, so 600 gives about 0.1667 rather than 0.
      float period = (float)rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration / 3600;
      List<Tuple<QuantityType, QuantityType>> phaseEnergies = new List<Tuple<QuantityType, QuantityType>>()
      {
        Tuple.Create(QuantityType.ApparentPowerPositive, QuantityType.ApparentEnergyPositive),
        Tuple.Create(QuantityType.ApparentPowerNegative, QuantityType.ApparentEnergyNegative),
      };
      ConcurrentQueue<PQChannel> results = new ConcurrentQueue<PQChannel>();
      foreach (var quantity in phaseEnergies)
      {
        rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Phase);
      }

      int phaseCount = rec.GetPhaseCount();
      Parallel.ForEach(phaseEnergies,
       quantity =>
       {
         var phases = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item1 && x.PhaseType == PhaseType.Phase);
         // The loop runs from phase 1 and stops at the first phase with no RmsAvg power
         // measurement.
         for (int i = 1; i <= phaseCount; i++)
         {
           var power = phases.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
              .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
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
             // For example, 2.5 at prefix ratio 1000 with a period of 0.5 gives 1250 in base
             // units.
             newValues[j] = power[j] * powerScale * period;
           }

           // The output reuses the power's prefix and is rescaled by the reciprocal of its ratio.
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
