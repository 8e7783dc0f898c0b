/*
 * Replaces each record's per-phase voltage channels with values derived from its line voltage
 * channels divided by √3. Existing phase voltages are removed first. The line channels are then
 * converted in parallel into a concurrent queue, which is added to the record afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
  public class PhaseVoltageCalculator : IPostProcess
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
      float sqrtThree = (float)Math.Sqrt(3.0);
      rec.PQRecord.RemoveChannels(x => x.QuantityType == QuantityType.Voltage && x.PhaseType == PhaseType.Phase);
      var lineVoltages = rec.PQRecord.GetChannels(x=>x.QuantityType==QuantityType.Voltage && x.PhaseType == PhaseType.Line);
      ConcurrentQueue<PQChannel> results = new ConcurrentQueue<PQChannel>();
      Parallel.ForEach(lineVoltages,
        channel =>
        {
          var m = channel.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
          // A line channel without an RmsAvg measurement produces no phase channel.
          if (m == null)
            return;

          float voltageScale = (float) PQConversion.GetRatioFromUnitPrefix(m.UnitInfo.UnitPrefix);

          // The phase number is copied from the line measurement, so line channel n yields phase
          // channel n.
          PQChannel ch = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, m.QuantityInfo.PhaseNumber, m.IntervalType)) { ParentRecord = m.ParentChannel.ParentRecord };
          float[] values = new float[m.Length];
          for (int i = 0; i < m.Length; i++)
          {
            // Samples are converted to base units before the division: 400 V / 1.732 ≈ 230.9 V.
            values[i] = m[i] * voltageScale / sqrtThree;
          }
          // The result keeps the line voltage's prefix, and Rescale receives the reciprocal of its
          // ratio.
          PQMeasurement m1 = new PQMeasurement(m.IntervalType, new UnitInfo(PQConversion.GetDefaultUnit(QuantityType.Voltage), PQConversion.GetUnitPrefixFromRatio(voltageScale)), values);
          m1.Rescale(1/voltageScale);
          ch.AddMeasurement(m1);
          results.Enqueue(ch);
          return;
        });
      rec.PQRecord.AddChannels(results);
    }
  }
}
