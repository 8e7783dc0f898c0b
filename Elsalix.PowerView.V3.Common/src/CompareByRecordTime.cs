/*
 * Orders records by start time: by the recorded start time when both records carry properties,
 * otherwise by the first time-axis stamp. A null record, or a pair with neither value, compares as
 * equal.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    public class CompareByRecordTime : IComparer<PQDataSingleRecord>
    {
        public int Compare(PQDataSingleRecord eX, PQDataSingleRecord eY)
        {
            if(eX == null || eY == null) return 0;
            if (eX.PQRecordProperties != null && eY.PQRecordProperties != null)
            {
                return eX.PQRecordProperties.ActualStartTime.CompareTo(eY.PQRecordProperties.ActualStartTime);
            }
            if (eX.PQTimeAxis != null && eY.PQTimeAxis != null)
            {
                if(eX.PQTimeAxis.ActualDateTime.Length>0 && eY.PQTimeAxis.ActualDateTime.Length > 0)
                return eX.PQTimeAxis.ActualDateTime[0].CompareTo(eY.PQTimeAxis.ActualDateTime[0]);
            }
            return 0;
        }
    }
}
