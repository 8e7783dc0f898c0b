using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// The transformer derating factor channels of a record, per phase and per interval kind of its
    /// current harmonics, by the rule of the record's TdfCalculationSettings: Us (IEEE C57.110,
    /// harmonic loss factor with the eddy-current loss ratio E) or Eu (factor K of EN 50464-3 with
    /// the exponent Q and the eddy-current loss ratio E); None only removes the channels.
    /// </summary>
    public class TdfCalculator
    {
        public void Process(PQDataSingleRecord record)
        {
            var settings = record.PQRecordProperties.ActualSettingsUsed.TdfCalculationSettings ?? new TdfCalculationSettings();
            var pqRecord = record.PQRecord;
            pqRecord.RemoveChannels(q => q.QuantityType == QuantityType.TransformerDeratingFactor);

            ISpecificTdfCalculator calculator;
            switch (settings.TdfType)
            {
                case TdfCalculation.Us: calculator = new UsTdf(settings.E); break;
                case TdfCalculation.Eu: calculator = new EuTdf(settings.Q, settings.E); break;
                default: return;
            }

            var harmonics = pqRecord.GetChannels(q => q.QuantityType == QuantityType.CurrentHarmonic && q.HarmonicNumber >= 1).ToList();
            foreach (var phase in harmonics.GroupBy(c => Tuple.Create(c.QuantityInfo.PhaseType, c.QuantityInfo.PhaseNumber)))
            {
                var channel = new PQChannel(phase.First().QuantityInfo.SetQuantityType(QuantityType.TransformerDeratingFactor).SetHarmonicNumber(0));
                foreach (var intervalType in phase.SelectMany(c => c.PQMeasurements).Select(m => m.IntervalType).Distinct())
                {
                    var orders = phase.Select(c => Tuple.Create(c.QuantityInfo.HarmonicNumber, c.FindMeasurement(intervalType)))
                        .Where(x => x.Item2 != null).ToList();
                    var length = orders.Min(x => x.Item2.Length);
                    var values = new float[length];
                    for (int i = 0; i < length; i++)
                    {
                        var pairs = orders.Select(x => new HarmonicPair(x.Item1, x.Item2[i])).ToList();
                        var rms = (float)Math.Sqrt(pairs.Sum(p => (double)p.Value * p.Value));
                        values[i] = calculator.GetFactorPercent(pairs, rms);
                    }
                    channel.PQMeasurements.Add(new PQMeasurement(intervalType, new UnitInfo(Unit.Percent), values));
                }
                pqRecord.AddChannel(channel);
            }
        }

        /// <summary>IEEE C57.110: derating sqrt((1 + Pec) / (1 + Fhl * Pec)), Fhl = sum(h² Ih²) / sum(Ih²).</summary>
        private sealed class UsTdf : ISpecificTdfCalculator
        {
            private readonly double _eddyLoss;

            public UsTdf(double eddyLoss) => _eddyLoss = eddyLoss;

            public float GetFactorPercent(IEnumerable<HarmonicPair> harmonicNumbers, float rms)
            {
                double sum = 0, weighted = 0;
                foreach (var h in harmonicNumbers)
                {
                    var square = (double)h.Value * h.Value;
                    sum += square;
                    weighted += square * h.HarmonicNumber * h.HarmonicNumber;
                }
                var fhl = sum > 0 ? weighted / sum : 1;
                return (float)(100 * Math.Sqrt((1 + _eddyLoss) / (1 + fhl * _eddyLoss)));
            }
        }

        /// <summary>EN 50464-3: K = sqrt(1 + e / (1 + e) * (I1 / I)² * sum over h >= 2 of h^q (Ih / I1)²); derating 1 / K.</summary>
        private sealed class EuTdf : ISpecificTdfCalculator
        {
            private readonly double _exponent;
            private readonly double _eddyLoss;

            public EuTdf(double exponent, double eddyLoss)
            {
                _exponent = exponent;
                _eddyLoss = eddyLoss;
            }

            public float GetFactorPercent(IEnumerable<HarmonicPair> harmonicNumbers, float rms)
            {
                var list = harmonicNumbers.ToList();
                var fundamental = list.Where(h => h.HarmonicNumber == 1).Select(h => (double)h.Value).FirstOrDefault();
                if (fundamental <= 0 || rms <= 0)
                {
                    return float.NaN;
                }
                var sum = list.Where(h => h.HarmonicNumber >= 2)
                    .Sum(h => Math.Pow(h.HarmonicNumber, _exponent) * Math.Pow(h.Value / fundamental, 2));
                var k = Math.Sqrt(1 + _eddyLoss / (1 + _eddyLoss) * Math.Pow(fundamental / rms, 2) * sum);
                return (float)(100 / k);
            }
        }
    }
}
