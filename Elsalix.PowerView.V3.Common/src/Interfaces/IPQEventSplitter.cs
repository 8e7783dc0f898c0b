/*
 * Returns the PQEvent items produced from a set of events for one TimeRange.
 */
using System.Collections.Generic;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Interfaces
{
    public interface IPQEventSplitter
    {
        IEnumerable<PQEvent> GetEvents(
            IEnumerable<PQEvent> events,
            TimeRange range);
    }
}
