/*
 * Wraps a parent intervals provider and forwards flags, timestamps, events and event groups to it
 * unchanged. The criteria provider is held separately. GetMeasurements yields the parent's
 * measurements first. It then appends the voltage deviation series computed by the given
 * calculator, but only when the parent supplied none of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal class GostSpecificIntervalsProvider : IIntervalsProvider
    {
        readonly IIntervalsCalculator _intervalsCalculator;
        readonly IIntervalsProvider _parent;

        public GostSpecificIntervalsProvider(IIntervalsCalculator intervalsCalculator, IIntervalsProvider parentProvider, IPQCriteriaProvider criteriaProvider)
        {
            _intervalsCalculator = intervalsCalculator;
            _parent = parentProvider;
            CriteriaProvider = criteriaProvider;
        }

        public int[] GetFlags(QuantityInfo qInfo)
        {
            return _parent.GetFlags(qInfo);
        }

        public IPQCriteriaProvider CriteriaProvider { get; }

        public IEnumerable<PQEvent> GetEventGroups()
        {
            return _parent.GetEventGroups();
        }

        public IList<System.DateTime> GetTimestamps()
        {
            return _parent.GetTimestamps();
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            // This sequence is enumerated again by Any and by the calculator, so the parent must
            // return one that can be enumerated repeatedly.
            var measurements = _parent.GetMeasurements();
            foreach (var measurement in measurements)
            {
                yield return measurement;
            }

            // If the parent already supplies positive or negative voltage deviation percentages,
            // no computed ones are added, which keeps these series from appearing twice.
            bool flag = measurements.Any(p => p.QuantityInfo.QuantityType == QuantityType.VoltageNegativeDeviationPerc ||
                                              p.QuantityInfo.QuantityType == QuantityType.VoltagePositiveDeviationPerc);
            if (!flag)
            {
                foreach (var measurement in _intervalsCalculator.GetResults(measurements))
                {
                    yield return measurement;
                }
            }
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            return _parent.GetEvents();
        }
    }
}
