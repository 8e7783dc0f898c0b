/*
 * Orders events by start time and breaks ties by end time, so of two events starting together the
 * earlier-ending one comes first; a null on either side throws ArgumentNullException named after
 * the comparer's type.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    internal class SingleEventStartTimeComparer : IComparer<PQEvent>
    {
        #region IComparer<PQEvent> Members

        public int Compare(PQEvent x, PQEvent y)
        {
            if (x == null || y == null)
            {
                throw new ArgumentNullException(ToString());
            }

            if (x.StartTime != y.StartTime)
            {
                return x.StartTime.CompareTo(y.StartTime);
            }

            return x.EndTime.CompareTo(y.EndTime);
        }

        #endregion
    }
}
