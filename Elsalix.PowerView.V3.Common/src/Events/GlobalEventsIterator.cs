using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Events
{
    /// <summary>
    /// Splits the transitions of an events file, in time order, into the instrument's global
    /// (united) events: a group runs up to and including the transition that leaves the global
    /// event; transitions after the last such one form a last, open group.
    /// </summary>
    public class GlobalEventsIterator : IEnumerable<IEnumerable<EventsRecord.Transition>>
    {
        private readonly IEnumerable<EventsRecord.Transition> _transitions;
        private readonly IsFromGlobalUnitedEvent _isGroupEnd = new IsFromGlobalUnitedEvent();

        public GlobalEventsIterator(IEnumerable<EventsRecord.Transition> transitions)
        {
            _transitions = transitions;
        }

        public IEnumerator<IEnumerable<EventsRecord.Transition>> GetEnumerator()
        {
            var group = new List<EventsRecord.Transition>();
            foreach (var transition in _transitions.OrderBy(x => x.TIME_STAMP.ConvertTimeStructure()))
            {
                group.Add(transition);
                if (!_isGroupEnd.IsSatisfiedBy(transition)) continue;
                yield return group;
                group = new List<EventsRecord.Transition>();
            }

            if (group.Any())
                yield return group;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
