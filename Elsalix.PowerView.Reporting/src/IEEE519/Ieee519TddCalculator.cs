/*
 * Turns a record's per-interval current harmonic maxima into a TDD channel for each phase, reduces
 * that channel to a percentile value, and checks the value against the limit band chosen by the
 * short-circuit ratio. GetTdd fills the channel through GetTddForInterval, GetMaxTddForPhase takes
 * the percentile of its finite values, and GetMaxTdd keeps the largest across phases in _maxTdd.
 * IsAppropriate reads _maxTdd, so GetMaxTdd must run first; until then _maxTdd is 0. The flag and
 * interrupt settings decide which intervals become NaN and so drop out of the percentile.
 */
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class Ieee519TddCalculator
    {
        public IGetTddCriteria TddCriteria { get; }

        /// <summary>
        /// Divisor of every interval's root-sum-square; zero turns every TDD value into NaN.
        /// </summary>
        private readonly double _trafoLoadCurrent;
        private readonly PQDataSingleRecord _rec;
        private readonly bool _isFlagIncluded;
        private readonly bool _isInterruptIncluded;

        private readonly IFlagIntervalChecker _flagIntervalChecker =
            new FlagIntervalChecker(new DefaultApplicableFlagCodes());

        private double _maxTdd;

        private readonly IShortCircuitCurrent _shortCircuitCurrentCalculator;

        public Ieee519TddCalculator(IGetTddCriteria tddCriteria, IShortCircuitCurrent shortCircuitCurrentCalculator,
            double trafoLoadCurrent, PQDataSingleRecord rec,
            bool isFlagIncluded, bool isInterruptIncluded)
        {
            TddCriteria = tddCriteria;
            _trafoLoadCurrent = trafoLoadCurrent;
            _rec = rec;
            _shortCircuitCurrentCalculator = shortCircuitCurrentCalculator;
            _isInterruptIncluded = isInterruptIncluded;
            _isFlagIncluded = isFlagIncluded;
        }

        /// <summary>
        /// True only when the stored maximum is strictly below the band's overall TDD limit; a NaN
        /// maximum compares false.
        /// </summary>
        public bool IsAppropriate => _maxTdd < GetTddLimits().GetLimit();


        public TddLimit GetTddLimits()
        {
            var shortCircRatio = _shortCircuitCurrentCalculator.CalculateCurrentRatio();

            // A NaN or infinite ratio is treated as 0, so it falls into the band starting at 0
            // instead of matching none.
            if (!shortCircRatio.IsFinite())
            {
                shortCircRatio = 0;
            }

            // Bands are half-open, [CurrentMin, CurrentMax), and the first match wins; example: a
            // ratio of exactly 20 with the 120 V to 69 kV criteria skips [0, 20) and returns [20,
            // 50).
            foreach (var criteria in TddCriteria.GetCriteria())
            {
                if (shortCircRatio >= criteria.CurrentMin && shortCircRatio < criteria.CurrentMax)
                {
                    return criteria;
                }
            }

            // Reached when no band covers the ratio, for example a negative ratio.
            throw new NotSupportedException("Limit not supported");
        }

        /// <summary>
        /// Returns a channel holding one RmsMax percent measurement with a value or NaN per
        /// interval, or holding no measurement when the record has no current harmonic channel.
        /// </summary>
        public PQChannel GetTdd(int phaseNo)
        {
            var tddChannel = new PQChannel(new QuantityInfo(QuantityType.CurrentTDD, PhaseType.SingleSplit, phaseNo,
                IntervalType.RmsMax));

            // Only the first current harmonic channel supplies the interval count. All of them with
            // harmonic 2 or above for this phase feed the root-sum-square.
            var givenPhases = _rec.PQRecord.PQChannels.Where(y => y.QuantityInfo.QuantityType == QuantityType.CurrentHarmonic);

            var thd = givenPhases.FirstOrDefault();
            if (thd == null)
            {
                return tddChannel;
            }

            var numberOfIntervals = thd.PQMeasurements.FirstOrDefault().Length;

            var flagProvider = _rec.FlagsProvider;

            var intervalTimes = _rec.PQTimeAxis.ActualDateTime;

            var interrupts =
                new RecordMultiphaseEventsProvider.RecordInterruptsProvider(_rec).GetMultiphase();

            // From each harmonic channel, takes the first HarmMax measurement of this phase with
            // harmonic number 2 or higher; channels without one are dropped.
            var applicableMeas = givenPhases.Select(meas => meas.PQMeasurements.FirstOrDefault(y =>
                    y.IntervalType == IntervalType.HarmMax && y.QuantityInfo.PhaseNumber == phaseNo &&
                    y.QuantityInfo.HarmonicNumber >= 2))
                .Where(element => element != null).ToList();

            var fundamental = applicableMeas.FirstOrDefault();

            // Nano is kept only when no measurement qualifies; otherwise the prefix of the first
            // qualifying one scales every result.
            var unitPrefix = UnitPrefix.Nano;

            if (fundamental != null)
            {
                unitPrefix = fundamental.UnitInfo.UnitPrefix;
            }


            // Applied after the percent division, so the prefix scales the final TDD value.
            var ratio = (float)PQConversion.GetRatioFromUnitPrefix(unitPrefix);

            var flags = flagProvider.GetFlags(applicableMeas.First().QuantityInfo);

            var tddvalues = new float[numberOfIntervals];

            // With flags included, or with no flags recorded, every interval is computed; only an
            // interrupt overlap can blank one.
            if (_isFlagIncluded || flags.Length == 0)
            {
                for (int i = 0; i < numberOfIntervals; i++)
                {
                    // Interrupt blanking happens only here: flags exist and are included,
                    // interrupts are excluded, and the interval is flagged.
                    if (!_isInterruptIncluded && flags.Length != 0)
                    {
                        if (_flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i])))
                        {
                            var intervalTime = intervalTimes[i];

                            tddvalues[i] = GetTddForInterval(applicableMeas, i) * ratio;

                            if (interrupts != null)
                            {
                                foreach (var interrupt in interrupts)
                                {
                                    var intrTimeRange = new TimeRange(interrupt.StartTime, interrupt.EndTime, false);
                                    // The interval spans its start time plus the configured
                                    // interval duration in seconds; any overlap with an interrupt
                                    // range makes it NaN.
                                    var intervalRange = new TimeRange(intervalTime,
                                        intervalTime.AddSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration),
                                        false);

                                    if (intrTimeRange.IntersectsWith(intervalRange))
                                    {
                                        tddvalues[i] = float.NaN;
                                    }
                                }
                            }
                        }
                        else
                        {
                            tddvalues[i] = GetTddForInterval(applicableMeas, i) * ratio;
                        }
                    }
                    else
                    {
                        tddvalues[i] = GetTddForInterval(applicableMeas, i) * ratio;
                    }
                }
            }
            else
            {
                // Flags excluded and present: flagged intervals become NaN, so GetMaxTddForPhase
                // ignores them.
                for (int i = 0; i < numberOfIntervals; i++)
                {
                    if (!_flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i])))
                    {
                        tddvalues[i] = GetTddForInterval(applicableMeas, i) * ratio;
                    }
                    else
                    {
                        tddvalues[i] = float.NaN;
                    }
                }
            }

            tddChannel.AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.Percent,
                tddvalues));

            return tddChannel;
        }

        /// <summary>
        /// Returns the value at the given percentile of the phase's finite TDD values, or NaN when
        /// there are none.
        /// </summary>
        public double GetMaxTddForPhase(int phaseNo, double percent)
        {
            Collection<PQMeasurement> meas = GetTdd(phaseNo).PQMeasurements;
            if (!meas.Any())
            {
                return double.NaN;
            }

            var valueArray = meas.First().AsArray.Where(x => x.IsFinite());

            var totalCount = valueArray.Count();

            // Keeps the smallest round(percent/100 × count) values and returns their max; example:
            // 1000 values at 95 gives 950.5, truncated to 950, so the 950th smallest value.
            var smallerValues = valueArray.OrderBy(x => x).Take((int)((percent / 100 * totalCount) + 0.5));

            // Also empty when the rounded count is 0, e.g. 0.04 percent of 1000 values gives 0.9,
            // truncated to 0.
            if (!smallerValues.Any())
            {
                return double.NaN;
            }

            return smallerValues.Max();
        }

        /// <summary>
        /// Evaluates phases 1 through the record's phase count, stores the largest result in
        /// _maxTdd for IsAppropriate, and returns it.
        /// </summary>
        public double GetMaxTdd(double percent)
        {
            List<double> maxValues = new List<double>();

            for (int i = 1; i <= _rec.GetPhaseCount(); i++)
            {
                var value = GetMaxTddForPhase(i, percent);

                maxValues.Add(value);
            }

            _maxTdd = maxValues.Max();

            return _maxTdd;
        }

        /// <summary>
        /// Takes the square root of the sum of squared harmonic values for one interval, as a
        /// percent of _trafoLoadCurrent; example: harmonics 3 and 4 with load 100 give sqrt(25) =
        /// 5, so 5 percent before the unit ratio.
        /// </summary>
        private float GetTddForInterval(IEnumerable<PQMeasurement> applicableMeas, int intervalNo)
        {
            double sum = applicableMeas.Select<PQMeasurement, float>(t => t.AsArray[intervalNo])
                .Sum(x => Math.Pow(x, 2));

            if (!sum.IsFinite())
            {
                return float.NaN;
            }

            sum = Math.Sqrt(sum);

            if (_trafoLoadCurrent == 0)
            {
                return float.NaN;
            }

            return (float)(sum / _trafoLoadCurrent * 100.0);
        }
    }
}
