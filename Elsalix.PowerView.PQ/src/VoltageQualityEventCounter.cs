/*
 * Counts events in a grid of residual voltage classes (rows) by duration classes (columns).
 * Duration classes are used as given, while residual voltage classes arrive as percentages of
 * nominal voltage and become voltages, e.g. 90 with a nominal of 230 gives 207. Both class arrays
 * are sorted by lower bound so each event can be placed with a binary search, and events that fall
 * in no class are left uncounted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    using Elsalix.PowerView.Common;

    public class VoltageQualityEventCounter
    {
        private readonly Range<double>[] _durationClasses;
        private readonly Range<double>[] _residualVoltageClasses;
        private readonly IComparer<Range<double>> _rangesComparer = new RangesOverlapComparer();

        public VoltageQualityEventCounter(double nominalVoltage, IEnumerable<Range<int>> durationClasses, IEnumerable<Range<int>> residualVoltageClasses)
        {
            Func<int, double> pctToVoltage = k => k/100.0*nominalVoltage;

            var rangeOfDouble = ProjectionComparer<Range<double>>.Create(r => r.From);
            _durationClasses = durationClasses.Select(i => i.Project<double>(k => k)).ToArray();
            Introsort.Sort(_durationClasses, rangeOfDouble);
            _residualVoltageClasses = residualVoltageClasses.Select(i => i.Project(pctToVoltage)).ToArray();
            Introsort.Sort(_residualVoltageClasses, rangeOfDouble);
        }

        /// <summary>
        /// Treats overlapping ranges as equal and otherwise orders them by position with inclusive
        /// bounds, so a point range matches every class containing it; where classes overlap or
        /// share an edge, BinarySearch may return any of them.
        /// </summary>
        public class RangesOverlapComparer : IComparer<Range<double>>
        {
            #region IComparer<Range<double>> Members

            public int Compare(Range<double> x, Range<double> y)
            {
                return
                    y.From > x.To ? -1 :
                    y.To < x.From ? 1 :
                    0;
            }

            #endregion
        }

        private int GetDurationClass(PQEvent e)
        {
            var range = new Range<double>(e.DurationMs, e.DurationMs);

            return Array.BinarySearch(_durationClasses, range, _rangesComparer);
        }

        private int GetVoltageClass(PQEvent e)
        {
            // Scaling by the prefix ratio puts the recorded value on the same scale as the classes
            // derived from nominalVoltage.
            double value = e.RecordedValue*
                PQConversion.GetRatioFromUnitPrefix(e.UnitPrefix);

            var range = new Range<double>(value, value);

            return Array.BinarySearch(_residualVoltageClasses, range, _rangesComparer);
        }

        private int[,] GetEventCounts(IEnumerable<PQEvent> events)
        {
            var result = new int[_residualVoltageClasses.Length, _durationClasses.Length];

            foreach (PQEvent pqEvent in events)
            {
                int x = GetDurationClass(pqEvent);

                if (x < 0 || x >= _durationClasses.Length)
                {
                    continue;
                }

                int y = GetVoltageClass(pqEvent);

                if (y < 0 || y >= _residualVoltageClasses.Length)
                {
                    continue;
                }

                result[y, x]++;
            }

            return result;
        }

        public int[,] GetEventCountsForType(IEnumerable<PQEvent> multiphaseEvents, EventType type)
        {
            // An event is kept when its Type has every flag of type set, so a type with no flags
            // set keeps all events.
            return GetEventCounts(multiphaseEvents.Where(e => (e.Type & type) == type));
        }
    }
}
