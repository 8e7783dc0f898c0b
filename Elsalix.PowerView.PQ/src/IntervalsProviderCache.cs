/*
 * Lazily stores measurements, plottable measurements, events and event groups taken from a wrapped
 * provider. Timestamps, flags and the criteria provider are passed through uncached on every call.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    using System.Collections;

    

    /// <summary>
    /// Wraps an intervals provider and keeps the first result of each of its queries for later calls.
    /// </summary>
    public class IntervalsProviderCache : IPlottableIntervalsProvider, IIntervalsProvider
    {
        private readonly IIntervalsProvider _intervalsProvider;
        private IEnumerable<IMeasurementInfo> _measurements;
        private IEnumerable<IMeasurementInfo> _plottableMeasurements;
        private IEnumerable<PQEvent> _eventGroups;
        private IEnumerable<PQEvent> _events;


        public IntervalsProviderCache(IIntervalsProvider intervalsProvider)
        {
            _intervalsProvider = intervalsProvider;
        }

        /// <summary>
        /// The wrapped provider must also implement IPlottableIntervalsProvider, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public IEnumerable<IMeasurementInfo> GetPlottableMeasurements() => _plottableMeasurements ?? (_plottableMeasurements = ((IPlottableIntervalsProvider)_intervalsProvider).GetPlottableMeasurements());

        /// <summary>
        /// A null result is not stored, since ?? sees null again, so the wrapped provider is asked
        /// again on the next call.
        /// </summary>
        public IEnumerable<IMeasurementInfo> GetMeasurements() => _measurements ?? (_measurements = _intervalsProvider.GetMeasurements());

        IList<DateTime> IIntervalsProvider.GetTimestamps() => _intervalsProvider.GetTimestamps();

        IList<DateTime> IPlottableIntervalsProvider.GetTimestamps() => _intervalsProvider.GetTimestamps();

        public IEnumerable<PQEvent> GetEvents() => _events ?? (_events = _intervalsProvider.GetEvents());

        public int[] GetFlags(QuantityInfo qInfo) => _intervalsProvider.GetFlags(qInfo);

        public IPQCriteriaProvider CriteriaProvider => _intervalsProvider.CriteriaProvider;


        public IEnumerable<PQEvent> GetEventGroups() => _eventGroups ?? (_eventGroups = _intervalsProvider.GetEventGroups());
    }
}
