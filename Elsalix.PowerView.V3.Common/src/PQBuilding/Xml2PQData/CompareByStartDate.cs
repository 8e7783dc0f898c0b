/*
 * Orders transition pairs by start time, falling back to end time when a pair has no start. Ties
 * are broken by end time, falling back to start time.
 */
using System;
using System.CodeDom.Compiler;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord;
using Elsalix.PowerView.V3.Common.Extensions;
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Events;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class CompareByStartDate : IComparer<TransitionPair>
    {
        public int Compare(TransitionPair x, TransitionPair y)
        {
            // Example: if x has only an end at 10:00 and y starts at 09:00, y comes first. Pairs
            // with neither start nor end get DateTime.MaxValue and sort after any pair that has a
            // time.
            if(GetStartOrEndOrMaxIfNull(x).CompareTo(GetStartOrEndOrMaxIfNull(y)) != 0)
                return GetStartOrEndOrMaxIfNull(x).CompareTo(GetStartOrEndOrMaxIfNull(y));
            
            return GetEndOrStartOrMaxIfNull(x).CompareTo(GetEndOrStartOrMaxIfNull(y));
        }

        private DateTime GetStartOrEndOrMaxIfNull(TransitionPair t)
        {
            if (t.Start != null) return t.Start.GetTimeStamp();
            if (t.End != null) return t.End.GetTimeStamp();
            return DateTime.MaxValue;
        }
        private DateTime GetEndOrStartOrMaxIfNull(TransitionPair t)
        {
            if (t.End != null) return t.End.GetTimeStamp();
            if (t.Start != null) return t.Start.GetTimeStamp();
            return DateTime.MaxValue;
        }
    }
}
