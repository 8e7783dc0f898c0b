/*
 * Derives voltage deviation series for the GOST report. For each phase voltage average, it
 * computes the percentage distance of every sample from the nominal voltage. Samples below nominal
 * go into a negative-deviation series and the rest into a positive one. Both are yielded lazily as
 * percent-unit measurements that share the source's timestamps and interval type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal class VoltageDeviationCalculator : IIntervalsCalculator
    {
        private readonly double _nominalVoltage;

        public VoltageDeviationCalculator(double nominalVoltage)
        {
            _nominalVoltage = nominalVoltage;
        }

        public IEnumerable<IMeasurementInfo> GetResults(IEnumerable<IMeasurementInfo> measurements)
        {
            // Only the interval averages of phase voltages count (the kind the deviation criteria judge);
            // entries with phase number 0 are skipped.
            IEnumerable<IMeasurementInfo> measurements1 = measurements.Where(p => p.QuantityInfo.QuantityType == QuantityType.Voltage && p.IntervalType == IntervalType.RmsAvg && p.QuantityInfo.PhaseNumber > 0);

            foreach (IMeasurementInfo msm in measurements1)
            {
                float[] data = msm.Data;
                int dataLength = data.Length;
                float[] pos_list = new float[dataLength];
                float[] negDev = new float[dataLength];
                // Scales the stored samples by their unit prefix so they can be compared with the
                // nominal voltage.
                double dFactor = msm.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

                for (int i = 0; i < dataLength; i++)
                {
                    float d = data[i];
                    // A missing sample stays NaN in both output series.
                    if (float.IsNaN(d))
                    {
                        negDev[i] = d;
                        pos_list[i] = d;
                        continue;
                    }
                    var value = d * dFactor;
                    // With a nominal of 230 and a scaled value of 220.8, v = 9.2 / 230 × 100 = 4,
                    // which goes into negDev. The same index in pos_list keeps its default 0. A
                    // value exactly at nominal counts as positive, with v = 0.
                    var v = (float)(Math.Abs(value - _nominalVoltage) / _nominalVoltage * 100);
                    if (value < _nominalVoltage)
                    {
                        negDev[i] = v;
                    }
                    else
                    {
                        pos_list[i] = v;
                    }
                }

                // Each phase yields two series, positive first, then negative. Both keep the
                // source's phase and interval type but change the quantity type and unit.
                QuantityInfo qInfo = msm.QuantityInfo.SetQuantityType(QuantityType.VoltagePositiveDeviationPerc);
                yield return new MeasurementInfo(pos_list, msm.Times,
                            qInfo,
                            msm.IntervalType,
                            new UnitInfo(Unit.Percent));

                qInfo = msm.QuantityInfo.SetQuantityType(QuantityType.VoltageNegativeDeviationPerc);
                yield return new MeasurementInfo(negDev, msm.Times,
                            qInfo,
                            msm.IntervalType,
                            new UnitInfo(Unit.Percent));
            }
        }
    }
}
