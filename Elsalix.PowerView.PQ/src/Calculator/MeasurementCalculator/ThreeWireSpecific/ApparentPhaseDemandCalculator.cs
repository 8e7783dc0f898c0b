/*
 * Derives per-phase apparent power for each record as the product of each phase's RmsAvg voltage
 * and current. After deleting existing per-phase channels of both output quantities, it handles
 * the positive and negative quantities in parallel. Each branch takes its output prefix from a
 * remaining channel of the same quantity and builds one channel per phase into a shared concurrent
 * queue. The queued channels are added to the record in one call after both branches end.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
  public class ApparentPhaseDemandCalculator : IPostProcess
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
      // The same voltage × current product in base units is written under both quantities, so the
      // two outputs can differ only in type and prefix.
      List<QuantityType> phaseTotals = new List<QuantityType>()
      {
        QuantityType.ApparentPowerPositive,
        QuantityType.ApparentPowerNegative
      };
      ConcurrentQueue<PQChannel> results = new ConcurrentQueue<PQChannel>();
      var voltageChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Voltage && x.PhaseType == PhaseType.Phase);
      var currentChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Current && x.PhaseType == PhaseType.Phase);
      foreach (var quantity in phaseTotals)
      {
        // Because the per-phase channels are deleted here, before the parallel loop, the prefix
        // lookup below cannot return one of them.
        rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity && x.PhaseType == PhaseType.Phase);
      }

      int phaseCount = rec.GetPhaseCount();
      Parallel.ForEach(phaseTotals,
        quantity =>
        {
          // The output prefix comes from the first channel of this quantity with any phase type;
          // if it or its RmsAvg measurement is absent, this quantity is skipped.
          var totalMeasurement = rec.PQRecord.GetChannels(x => x.QuantityType == quantity).FindFirstOrDefault()?
            .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
          if (totalMeasurement == null)
          {
            return;
          }
          double totalScale = PQConversion.GetRatioFromUnitPrefix(totalMeasurement.UnitInfo.UnitPrefix);
          for (int i = 1; i <= phaseCount; i++)
          {
            var voltage = voltageChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
              .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
            var current = currentChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?
              .GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
            // The first phase missing a voltage or current RmsAvg measurement ends the loop, and
            // later phases get no channel.
            if (voltage == null || current == null)
            {
              break;
            }

            var voltageScale = PQConversion.GetRatioFromUnitPrefix(voltage.UnitInfo.UnitPrefix);
            var currentScale = PQConversion.GetRatioFromUnitPrefix(current.UnitInfo.UnitPrefix);

            var newChannel = new PQChannel(new QuantityInfo(quantity, PhaseType.Phase, i, voltage.IntervalType))
            {
              ParentRecord = voltage.ParentChannel.ParentRecord
            };
            var newValues = new float[voltage.Length];
            for (int j = 0; j < voltage.Length; j++)
            {
              // For example, 230 V × 10 A gives 2300 in base units; the current is read at the
              // voltage's indices, so it needs at least as many samples.
              newValues[j] = (float) (voltage[j]*voltageScale*current[j]*currentScale);
            }

            // With a source total at prefix ratio 1000, the new channel gets that prefix and
            // Rescale receives 0.001.
            var newMeasurement = new PQMeasurement(voltage.IntervalType,
              new UnitInfo(PQConversion.GetDefaultUnit(quantity),
                PQConversion.GetUnitPrefixFromRatio(totalScale)), newValues);
            newMeasurement.Rescale(1/totalScale);
            newChannel.AddMeasurement(newMeasurement);
            results.Enqueue(newChannel);
          }
        });
      rec.PQRecord.AddChannels(results);
    }
  }
}
