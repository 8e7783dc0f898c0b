/*
 * Treats two events as equal when phase, start, stop and signal level all match, ignoring name and
 * description.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    public class EventInfoComparer : IEqualityComparer<IEventInfo>
    {
        public bool Equals(IEventInfo x, IEventInfo y)
        {
            return x.PhaseNo == y.PhaseNo && x.Start == y.Start && x.Stop == y.Stop && x.SignalLevel == y.SignalLevel;
        }

        public int GetHashCode(IEventInfo obj)
        {
            // Hashes only the four fields that Equals compares, so equal events always hash alike.
            return obj.Start.GetHashCode() ^ obj.Stop.GetHashCode() ^ ((obj.PhaseNo + 3) * 11) ^ ((obj.SignalLevel + 5) * 7);
        }
    }
}
