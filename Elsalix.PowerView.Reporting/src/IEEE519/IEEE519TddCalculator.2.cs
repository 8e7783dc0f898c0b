/*
 * Computes total demand distortion (TDD) per phase from current-harmonic channels and checks the
 * worst value against a limit row chosen by the ratio of short-circuit current to load current.
 * The constructor fixes the short-circuit current from transformer capacity, impedance percent and
 * nominal voltage. GetTddLimits picks the matching row from a TddCriteria table, which is itself
 * chosen by bus-voltage band. IsAppropriate reads _maxTdd, which only GetMaxTdd sets, so GetMaxTdd
 * must run first; before that the stored maximum is 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    class IEEE519TddCalculator
    {
        public IGetTddCriteria TddCriteria { get; }

        private readonly double _trafoCapacity;
		
        private readonly double _trafoImpedance;

        private readonly double _trafoLoadCurr;

        private readonly double _nominalVoltage;

        private readonly IEnumerable<PQChannel> _thdChannels;

        private readonly PhaseType _phaseType;

        /// <summary>
        /// Starts at 0 and only grows, so repeated GetMaxTdd calls with different percentiles keep
        /// the largest value seen so far.
        /// </summary>
        private double _maxTdd;

        public IEEE519TddCalculator(IGetTddCriteria tddCriteria, double trafoCapacity, double trafoImpedance, double trafoLoadCurr, double nominalVoltage, IEnumerable<PQChannel> thdChannels, PhaseType phaseType)
        {
            TddCriteria = tddCriteria;
            _trafoCapacity = trafoCapacity;
            _trafoImpedance = trafoImpedance;
            _trafoLoadCurr = trafoLoadCurr;
            _nominalVoltage = nominalVoltage;
            _thdChannels = thdChannels;
            _phaseType = phaseType;
            // Computed once here, so an unsupported phase type makes the constructor throw.
            ShortCircuitCurrent = CalculateShortCircuitCurrent();
        }

        /// <summary>
        /// Strict less-than: a maximum exactly equal to the limit fails.
        /// </summary>
        public bool IsAppropriate => _maxTdd < GetTddLimits().Limit;

        public double ShortCircuitCurrent { get; }

        private double CalculateShortCircuitCurrent()
        {
            if (_phaseType == PhaseType.PhaseToNeutral)
            {
                // Example: capacity 1000, voltage 230, impedance 5 gives 1,000,000 / (3 × 230 ×
                // 0.05) = 1,000,000 / 34.5 ≈ 28,986.
                return (_trafoCapacity * 1000) / (3 * _nominalVoltage * _trafoImpedance / 100);
            }
            if (_phaseType == PhaseType.PhaseToPhase)
            {
                // Example: capacity 1000, voltage 400, impedance 5 gives 1,000,000 / (1.732 × 400
                // × 0.05) ≈ 28,868.
                return (_trafoCapacity * 1000) / (Math.Sqrt(3) * _nominalVoltage * _trafoImpedance / 100);
            }
            throw new NotImplementedException("Phase type not supported for TDDCalculator");
        }

        private double CalculateCurrentRatio()
        {
            // A zero load current yields ratio 0, which selects the lowest row. Every interval TDD
            // then divides by zero, giving infinity or NaN, which GetMaxTdd skips.
            if (!_trafoLoadCurr.Equals(0))
            {
                return ShortCircuitCurrent / _trafoLoadCurr;
            }
            return 0;
        }

        public TddLimit GetTddLimits()
        {
            var currentRatio = CalculateCurrentRatio();

            // Rows are half-open [CurrMin, CurrMax) and the first match wins. Example: 28,986 /
            // 1000 ≈ 29 falls in the 20–50 row of the low-voltage table, limit 8. A NaN ratio
            // matches no row and throws.
            foreach (var limit in TddCriteria.GetTddCriteria())
            {
                if (currentRatio >= limit.CurrMin &&
                    currentRatio < limit.CurrMax)
                {
                    return limit;
                }
            }
            throw new NotSupportedException("Limit not supported");
        }

        public PQChannel GetTdd(int phaseNo, double perc)
        {
            var tddChannel = new PQChannel(new QuantityInfo(QuantityType.Unknown, PhaseType.PhaseToNeutral, phaseNo, IntervalType.Aggregation_3s));
            // Sample count comes from the first measurement of the first channel and is used to
            // index every applicable measurement. An empty channel list throws here.
            var sampsPerInterval = _thdChannels.First().PQMeasurements.First().Length;

            // From each channel, takes the first 3-second measurement for this phase with harmonic
            // number 3 or above, which excludes orders 1 and 2. Channels without one are dropped.
            var applicableMeas = _thdChannels.Select(meas =>
                meas.PQMeasurements
                    .FirstOrDefault(y =>
                        y.IntervalType == IntervalType.Aggregation_3s &&
                        y.QuantityInfo.PhaseNumber == phaseNo &&
                        y.QuantityInfo.HarmonicNumber >= 3))
                        .Where(element => element != null).ToList();

            var tdd = new float[sampsPerInterval];
            for (var interval = 0; interval < sampsPerInterval; interval++)
            {
                tdd[interval] = GetTddForInterval(perc, applicableMeas, interval);
            }
            tddChannel.AddMeasurement(new PQMeasurement(IntervalType.Aggregation_3s, Unit.Percentage, tdd));
            return tddChannel;
        }

        public double GetMaxTddForPhase(int phaseNo, double perc)
        {
            // The channel built by GetTdd holds exactly one measurement, so First is its TDD
            // series.
            return EnumerableHelper.Max(GetTdd(phaseNo, perc).PQMeasurements.First().AsArray);
        }

        public double GetMaxTdd(double perc)
        {
            // Scans phase numbers 0 through 3.
            for (var i = 0; i < 4; i++)
            {
                var maxForPhase = GetMaxTddForPhase(i, perc);
                // NaN or infinite phase maxima are ignored, so they never become the stored
                // maximum.
                if ((maxForPhase > _maxTdd) && maxForPhase.IsFinite())
                {
                    _maxTdd = maxForPhase;
                }
            }
            return _maxTdd;
        }

        private float GetTddForInterval(double perc, IEnumerable<PQMeasurement> applicableMeas, int intervalNo)
        {
            // One value per harmonic channel for this interval.
            var currHarms = applicableMeas.Select(t => t.AsArray[intervalNo]).ToList();
            // Sorts ascending and keeps the smallest perc% of values by count, rounded half up,
            // then sums their squares. Example: 40 values at perc 95 give (int)(38 + 0.5) = 38,
            // dropping the two largest. With 10 values, 9.5 + 0.5 = 10 keeps all of them.
            var sum = currHarms.OrderBy(x => x).Take((int)(perc/100 * currHarms.Count + 0.5)).Sum(x => Math.Pow(x, 2));
            // A NaN among the kept values makes the sum NaN, and the interval is marked NaN.
            if (!sum.IsFinite())
            {
                return float.NaN;
            }
            // Root-sum-square as a percent of load current. Example: sum 25 gives √25 = 5, and 5 /
            // 100 load current × 100 = 5%.
            return (float)(Math.Sqrt(sum) / _trafoLoadCurr * 100);
        }
    }

    /// <summary>
    /// Holds one harmonic's measured value, its phase, its pass flag and the limit band it was
    /// checked against.
    /// </summary>
    class TddSpecificHarm
    {
        public readonly HarmonicLimit TddLimit;
        public readonly int HarmNo;
        public readonly bool Passed;
        public readonly int PhaseNo;
        public readonly double Value;

        public TddSpecificHarm(HarmonicLimit tddLimit, int harmNo, int phaseNo, double value, bool passed)
        {
            TddLimit = tddLimit;
            HarmNo = harmNo;
            Passed = passed;
            PhaseNo = phaseNo;
            Value = value;
        }
    }

    /// <summary>
    /// Selects limit tables by bus voltage in three bands: up to 69,000, above 69,000 up to
    /// 161,000, and above 161,000. The same branching is repeated in GetCriteriaString,
    /// SetCriteriaVoltages and GetTddCriteria, so a band change must be made in all three.
    /// </summary>
    class TddCriteria : IGetTddCriteria, IGetCriteriaString
    {
        private readonly double _busVoltage;

        public double LowCriteriaVoltage { get; private set; }
        public double HighCriteriaVoltage { get; private set; }

        public TddCriteria(double busVoltage)
        {
            _busVoltage = busVoltage;
            SetCriteriaVoltages();
        }

        public string GetCriteriaString()
        {
            // Uses &lt; and &gt; entities, so the returned text is meant for markup-rendered
            // output.
            var kV = Localization.GetValueWithUnit(69, new UnitInfo(Unit.V, UnitPrefix.k));
            var leq = "≤";
            if (_busVoltage > 69000 && _busVoltage <= 161000)
            {
                return kV + " &lt; " + IEEE519Resources.UBus + String.Format(" {0} ", leq) + Localization.GetValueWithUnit(161, new UnitInfo(Unit.V, UnitPrefix.k));
            }
            if (_busVoltage > 161000)
            {
                return IEEE519Resources.UBus + " &gt; " + Localization.GetValueWithUnit(161, new UnitInfo(Unit.V, UnitPrefix.k));
            }
            // The lowest band also covers voltages at or below 120, although the text shows 120 as
            // an exclusive lower bound.
            return Localization.GetValueWithUnit(120, Unit.V) + " &lt; " + IEEE519Resources.UBus + String.Format(" {0} ", leq) + kV;
        }

        private void SetCriteriaVoltages()
        {
            if (_busVoltage > 69000 && _busVoltage <= 161000)
            {
                LowCriteriaVoltage = 69000;
                HighCriteriaVoltage = 161000;
                return;
            }
            if (_busVoltage > 161000)
            {
                LowCriteriaVoltage = 161000;
                // Double.MaxValue stands for an open upper bound.
                HighCriteriaVoltage = Double.MaxValue;
                return;
            }
            LowCriteriaVoltage = 120;
            HighCriteriaVoltage = 69000;
        }

        /// <summary>
        /// Each call builds a new list, so callers may mutate the rows without affecting later
        /// calls.
        /// </summary>
        public IEnumerable<TddLimit> GetTddCriteria()
        {
            if (_busVoltage > 69000 && _busVoltage <= 161000)
            {
                return Voltage69kVto161kV();
            }
            if (_busVoltage > 161000)
            {
                return VoltageOver161kV();
            }
            return Voltage120To69kV();
        }

        private static IEnumerable<TddLimit> VoltageOver161kV()
        {
            var tddLimitList = new List<TddLimit>();
            var harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 1.0),
                new HarmonicLimit(11, 17, 0.5),
                new HarmonicLimit(17, 23, 0.38),
                new HarmonicLimit(23, 35, 0.15),
                new HarmonicLimit(35, int.MaxValue, 0.1)
            };
            // Ratio rows 0–25, 25–50 and 50 and up, with TDD limits 1.5, 2.5 and 3.75. Each row
            // gets its own harmonic-limit list.
            tddLimitList.Add(new TddLimit(0, 25, harmLimits, 1.5));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 2.0),
                new HarmonicLimit(11, 17, 1.0),
                new HarmonicLimit(17, 23, 0.75),
                new HarmonicLimit(23, 35, 0.30),
                new HarmonicLimit(35, int.MaxValue, 0.15)
            };
            tddLimitList.Add(new TddLimit(25, 50, harmLimits, 2.5));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 3.0),
                new HarmonicLimit(11, 17, 1.5),
                new HarmonicLimit(17, 23, 1.15),
                new HarmonicLimit(23, 35, 0.45),
                new HarmonicLimit(35, int.MaxValue, 0.22)
            };
            tddLimitList.Add(new TddLimit(50, Double.MaxValue, harmLimits, 3.75));
            return tddLimitList;
        }

        private static IEnumerable<TddLimit> Voltage69kVto161kV()
        {
            // Reuses the low-voltage table and halves only each row's overall Limit (for example 5
            // to 2.5 and 20 to 10), leaving the per-harmonic lists unchanged. This is correct only
            // because Voltage120To69kV returns new objects; mutating shared rows would compound
            // the halving.
            var tddLimitList = Voltage120To69kV();
            foreach (var tddLimit in tddLimitList)
            {
                tddLimit.Limit = tddLimit.Limit * 0.5;
            }
            return tddLimitList;
        }

        private static List<TddLimit> Voltage120To69kV()
        {
            var tddLimitList = new List<TddLimit>();
            var harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 4.0),
                new HarmonicLimit(11, 17, 2.0),
                new HarmonicLimit(17, 23, 1.5),
                new HarmonicLimit(23, 35, 0.6),
                new HarmonicLimit(35, int.MaxValue, 0.3)
            };
            // Ratio rows are contiguous: 0–20, 20–50, 50–100, 100–1000 and 1000 and up, with
            // limits 5, 8, 12, 15 and 20.
            tddLimitList.Add(new TddLimit(0, 20, harmLimits, 5));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 7.0),
                new HarmonicLimit(11, 17, 3.5),
                new HarmonicLimit(17, 23, 2.5),
                new HarmonicLimit(23, 35, 1.0),
                new HarmonicLimit(35, int.MaxValue, 0.5)
            };
            tddLimitList.Add(new TddLimit(20, 50, harmLimits, 8));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 10.0),
                new HarmonicLimit(11, 17, 4.5),
                new HarmonicLimit(17, 23, 4),
                new HarmonicLimit(23, 35, 1.6),
                new HarmonicLimit(35, int.MaxValue, 0.7)
            };
            tddLimitList.Add(new TddLimit(50, 100, harmLimits, 12));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 12.0),
                new HarmonicLimit(11, 17, 5.5),
                new HarmonicLimit(17, 23, 5),
                new HarmonicLimit(23, 35, 2),
                new HarmonicLimit(35, int.MaxValue, 1.0)
            };
            tddLimitList.Add(new TddLimit(100, 1000, harmLimits, 15));
            harmLimits = new List<HarmonicLimit>
            {
                new HarmonicLimit(3, 11, 15.0),
                new HarmonicLimit(11, 17, 7.0),
                new HarmonicLimit(17, 23, 6.0),
                new HarmonicLimit(23, 35, 2.5),
                new HarmonicLimit(35, int.MaxValue, 1.4)
            };
            tddLimitList.Add(new TddLimit(1000, Double.MaxValue, harmLimits, 20));
            return tddLimitList;
        }
    }
}
