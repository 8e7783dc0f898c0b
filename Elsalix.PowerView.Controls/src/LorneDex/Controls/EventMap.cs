/*
 * Splits overlapping events into non-overlapping chart pieces per phase and remembers both
 * directions of the link. _map goes from an original event to its pieces, and _reverseMap goes
 * from each piece back to its original. Both dictionaries use EventInfoComparer, so any IEventInfo
 * with matching phase, times and level finds an entry. Only phases 0 to 3 are considered.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    internal class EventMap
    {

        private readonly Dictionary<IEventInfo, List<IEventInfo>> _map = new Dictionary<IEventInfo, List<IEventInfo>>(new EventInfoComparer());
        private readonly Dictionary<IEventInfo, IEventInfo> _reverseMap = new Dictionary<IEventInfo, IEventInfo>(new EventInfoComparer());

        /// <summary>
        /// Example: A runs 0–10 and B runs 3–5 on one phase. A yields pieces 0–3 and 5–10, and B
        /// maps to itself. leftToProcess is always the uncut tail of first, so its Stop equals
        /// first.Stop.
        /// </summary>
        public static EventMap CreateFrom(List<IEventInfo> eventsList)
        {
            EventMap map = new EventMap();

            for (int i = 0; i < 4; i++)
            {
                var phaseSubset = new List<IEventInfo>();
                foreach (IEventInfo info in eventsList)
                {
                    if (info.PhaseNo == i)
                    {
                        phaseSubset.Add(info);
                    }
                }
                // Sorting by start, then by higher signal level first, means that for equal starts
                // the higher-level event becomes the one being cut.
                phaseSubset.Sort(ExtendedComparer<IEventInfo>.CompareBy<DateTime>((info) => { return info.Start; }).ThenBy<int>((info) => { return -info.SignalLevel; }));

                if (phaseSubset.Count == 0)
                {
                    continue;
                }

                IEventInfo first = phaseSubset[0];
                IEventInfo leftToProcess = first;
                List<IEventInfo> translationList = new List<IEventInfo>();
                for (int j = 1; j < phaseSubset.Count; j++)
                {
                    // The next event overlaps the current one; the piece of first before its start
                    // is kept.
                    if (phaseSubset[j].Start < first.Stop)
                    {
                        DateTime leftStart = leftToProcess.Start;
                        DateTime leftStop = leftToProcess.Stop;

                        if (leftStart <= phaseSubset[j].Start)
                        {
                            translationList.Add(new EventInfoTranslation(first, leftStart, phaseSubset[j].Start));
                        }

                        // The next event lies wholly inside first, so it is drawn whole and first
                        // resumes after it.
                        if (leftStop > phaseSubset[j].Stop)
                        {
                            map.AddToDictionary(phaseSubset[j]);
                            leftToProcess = new EventInfoTranslation(first, phaseSubset[j].Stop, leftStop);
                        }
                        else
                        {
                            // The next event runs past first's end. First keeps only the pieces
                            // already collected, and the later event takes over.
                            map.AddToDictionary(first, translationList);
                            first = phaseSubset[j];
                            leftToProcess = first;
                            translationList = new List<IEventInfo>();
                        }
                    }
                    else
                    {
                        // No overlap, so the remaining tail of first is kept whole.
                        translationList.Add(leftToProcess);
                        map.AddToDictionary(first, translationList);
                        first = phaseSubset[j];
                        leftToProcess = first;
                        translationList = new List<IEventInfo>();
                    }
                }
                // Stores the last open event of the phase together with its tail.
                translationList.Add(leftToProcess);
                map.AddToDictionary(first, translationList);
            }

            return map;
        }
        /// <summary>
        /// Maps an event to itself in both directions. The ContainsKey checks make the first entry
        /// win for duplicates.
        /// </summary>
        private void AddToDictionary(IEventInfo iEventInfo)
        {
            if (!_map.ContainsKey(iEventInfo))
            {
                _map.Add(iEventInfo, new List<IEventInfo>(EnumerableHelper.FromSingleItem<IEventInfo>(iEventInfo)));
            }
            if (!_reverseMap.ContainsKey(iEventInfo))
            {
                _reverseMap.Add(iEventInfo, iEventInfo);
            }
        }
        /// <summary>
        /// The list is stored by reference, which is why CreateFrom starts a fresh list after each
        /// call.
        /// </summary>
        private void AddToDictionary(IEventInfo actualEvent, List<IEventInfo> chartEvents)
        {
            if (!_map.ContainsKey(actualEvent))
            {
                _map.Add(actualEvent, chartEvents);
            }
            foreach (IEventInfo chartEvent in chartEvents)
            {
                if (!_reverseMap.ContainsKey(chartEvent))
                {
                    _reverseMap.Add(chartEvent, actualEvent);
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, or a new empty list for unknown events.
        /// </summary>
        public List<IEventInfo> MapToChart(IEventInfo e)
        {
            List<IEventInfo> mapped = null;
            if (_map.TryGetValue(e, out mapped))
            {
                return mapped;
            }
            return new List<IEventInfo>();
        }

        public IEventInfo MapToActual(IEventInfo e)
        {
            IEventInfo actual = null;
            if (_reverseMap.TryGetValue(e, out actual))
            {
                return actual;
            }
            return EventInfo.Empty;
        }

        /// <summary>
        /// Yields every chart piece, lazily, in dictionary order.
        /// </summary>
        public IEnumerable<IEventInfo> GetChartEvents()
        {
            foreach (IEventInfo info in _reverseMap.Keys)
            {
                yield return info;
            }
        }
    }
}
