/*
 * Converts each current-harmonic channel of order 2 or higher into a series of percentages of a
 * maximum current, masks intervals as NaN according to the flag and interrupt switches, and then
 * checks one percentile of each series against its TDD limit. GetHarmonicChannels converts the
 * channels in parallel and collects them in a concurrent queue. CheckAppropriate lazily walks that
 * output, sorts the finite values of each channel and picks the percentile sample. EffectivePerc
 * is overwritten for every converted channel, so it is only set once CheckAppropriate has been
 * enumerated, and then holds whichever channel's write came last.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using global::Elsalix.PowerView.Common;
    using global::Elsalix.PowerView.PQ;

    using Itenso.TimePeriod;

    internal class CurrentHarmonicsEvaluator
    {
        private readonly IFlagIntervalChecker _flagIntervalChecker = new FlagIntervalChecker(new DefaultApplicableFlagCodes());
        private readonly EffectivePeriodCalculator _effectivePeriodCalculator = new EffectivePeriodCalculator();
        private readonly TddLimit _tddLimit;
        private readonly PQDataSingleRecord _rec;
        private readonly bool _flagIncluded;
        private readonly bool _interruptIncluded;
        /// <summary>
        /// Divisor of the percent conversion: each sample becomes value * prefixRatio / _maxCurrent
        /// * 100.
        /// </summary>
        private readonly double _maxCurrent;

        /// <summary>
        /// Written from inside the parallel loop once per channel; stays 0 until CheckAppropriate
        /// is enumerated.
        /// </summary>
        public double EffectivePerc { get; private set; }

        public CurrentHarmonicsEvaluator(
            PQDataSingleRecord rec,
            TddLimit tddLimit,
            double maxCurrent,
            bool flagIncluded,
            bool interruptIncluded)
        {
            this._rec = rec;
            this._tddLimit = tddLimit;
            this._flagIncluded = flagIncluded;
            this._interruptIncluded = interruptIncluded;
            this._maxCurrent = maxCurrent;
        }

        /// <summary>
        /// Lazy: nothing is converted until the result is enumerated. The percentile (0 to 100)
        /// picks a rank among finite samples: with 100 finite values and percentile 95,
        /// Take((int)(95 + 0.5)) keeps the 95 smallest and Last returns the 95th. The rounded count
        /// must be at least one or Last throws; 5 values at percentile 5 give (int)(0.25 + 0.5) =
        /// 0.
        /// </summary>
        public IEnumerable<TddSpecificHarmonic> CheckAppropriate(double percentile)
        {
            var currentHarmChannels = this.GetHarmonicChannels();

            foreach (var harmChannel in currentHarmChannels)
            {
                var limit = _tddLimit.GetLimit(harmChannel.QuantityInfo.HarmonicNumber);

                // Masked intervals are NaN, so dropping non-finite values ranks over valid samples
                // only.
                var arrayData = harmChannel.AsArray.Where(x => x.IsFinite()).ToArray();
                // Stays NaN when every sample was masked; NaN < limit is false, so such a harmonic
                // is reported as not passing.
                var actual = float.NaN;

                if (arrayData.Length > 0)
                {
                    Array.Sort(arrayData);
                    actual = arrayData.Take((int)((arrayData.Length * percentile / 100d) + 0.5)).Last();
                }

                var result = actual < limit.Limit;
                yield return new TddSpecificHarmonic(limit, harmChannel.QuantityInfo.HarmonicNumber, harmChannel.QuantityInfo.PhaseNumber, actual, result); 
            }
        }

        private IEnumerable<PQMeasurement> GetHarmonicChannels()
        {
            var flagsProvider = this._rec.PQRecord.FlagsProvider;
            var currentHarmonicsChannels =
                this._rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.CurrentHarmonic);

            var multiphaseInterrupts = new RecordMultiphaseEventsProvider.RecordInterruptsProvider(this._rec).GetMultiphase();

            var results = new ConcurrentQueue<PQMeasurement>();

            Parallel.ForEach(currentHarmonicsChannels, harmonic =>
            {
                PQMeasurement measurement = null;
                // Orders below 2 are dropped; the return leaves only this channel's iteration.
                if (harmonic.QuantityInfo.HarmonicNumber >= 2) 
                {
                    // Each channel must have a harmonic average measurement, otherwise First throws.
                    measurement = harmonic.PQMeasurements.First(x => x.IntervalType == IntervalType.HarmAvg);
                }
                else
                {
                    return;
                }

                var array = measurement.AsArray;
                var prefixRatio = PQConversion.GetRatioFromUnitPrefix(measurement.UnitInfo.UnitPrefix);
                var newfloatArray = new float[array.Length];
                // Flags are either empty or indexed by sample, so when present they must be at
                // least as long as the data array.
                var flags = flagsProvider.GetFlags(measurement.QuantityInfo);

                // Three cases: flags included or absent keeps every value, except that with
                // interrupts excluded a flagged interval overlapping an interrupt becomes NaN;
                // flags excluded while present turns every flagged interval into NaN.
                if (this._flagIncluded || flags.Length == 0)
                {
                    for (var i = 0; i < array.Length; i++)
                    {
                        if (!this._interruptIncluded && flags.Length != 0)
                        {
                            if (this._flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i])))
                            {
                                newfloatArray[i] = (float)((array[i] * prefixRatio / _maxCurrent) * 100);
                                if (multiphaseInterrupts != null)
                                {
                                    var startTime = this._rec.PQTimeAxis.ActualDateTime[i];
                                    // Each sample closes an interval: the first is assumed to
                                    // start one interval duration earlier, later ones start at the
                                    // previous timestamp. With 600 s and timestamps t and t + 600
                                    // s, sample 0 covers t - 600 s to t and sample 1 covers t to t
                                    // + 600 s.
                                    var startOfInterval = startTime.AddSeconds(-this._rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                                    if (i != 0)
                                    {
                                        startOfInterval = this._rec.PQTimeAxis.ActualDateTime[i - 1];
                                    }

                                    foreach (var inter in multiphaseInterrupts)
                                    {
                                        var interuptTimeRange = new TimeRange(inter.StartTime, inter.EndTime);
                                        var intervalTimeRange = new TimeRange(startOfInterval, startTime);
                                        if (interuptTimeRange.IntersectsWith(intervalTimeRange))
                                        {
                                            newfloatArray[i] = float.NaN;
                                        }
                                    }
                                }
                            }
                            else
                            {

                                newfloatArray[i] = (float)((array[i] * prefixRatio / _maxCurrent) * 100);
                            }
                        }
                        else
                        {
                            newfloatArray[i] = (float)((array[i] * prefixRatio / _maxCurrent) * 100);
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < array.Length; i++)
                    {
                        if (!this._flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i])))
                        {
                            newfloatArray[i] = (float)((array[i] * prefixRatio / _maxCurrent) * 100);
                        }
                        else
                        {
                            newfloatArray[i] = float.NaN;
                        }
                    }
                }

                // The converted series is stored as a harmonic-average-percent measurement,
                // keeping the source phase and harmonic number so CheckAppropriate can look up the
                // limit.
                var pqChannel = new PQChannel(
                    new QuantityInfo(QuantityType.CurrentHarmonic,
                        PhaseType.Category2, 
                        harmonic.QuantityInfo.PhaseNumber, 
                        harmonic.QuantityInfo.IntervalType, 
                        harmonic.QuantityInfo.HarmonicNumber),
                    new PQMeasurement(IntervalType.HarmAvgPerc, Unit.Amps, newfloatArray)); 

                this.UpdateEffectivePercentage(newfloatArray);

                results.Enqueue(pqChannel.PQMeasurements.First() as PQMeasurement);
            });

            // Parallel.ForEach returns only after every iteration has finished, so the queue is
            // complete here; an exception in any iteration, such as a missing HarmAvg measurement,
            // surfaces as an AggregateException. Output order follows completion, not channel
            // order.
            foreach (var result in results)
            {
                yield return result;
            }
        }

        private void UpdateEffectivePercentage(IList<float> array)
        {
            this.EffectivePerc = this._effectivePeriodCalculator.Calculate(array);
        }
    }
}
