/*
 * Orders single records by start time. The properties' actual start time is used when both records
 * have properties, otherwise the first time-axis entry when both have one. A null record, or a
 * pair that has neither, compares as equal.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
	public class CompareByRecordTime : IComparer< PQDataSingleRecord >
	{
		public int Compare( PQDataSingleRecord eX, PQDataSingleRecord eY )
		{
			if ( ( eX == null ) || ( eY == null ) )
			{
				return 0;
			}

			if ( ( eX.PQRecordProperties != null ) && ( eY.PQRecordProperties != null ) )
			{
				return eX.PQRecordProperties.ActualStartTime.CompareTo( eY.PQRecordProperties.ActualStartTime );
			}

			if ( ( eX.PQTimeAxis != null ) && ( eY.PQTimeAxis != null ) &&
				 ( eX.PQTimeAxis.ActualDateTime.Length != 0 ) && ( eY.PQTimeAxis.ActualDateTime.Length != 0 ) )
			{
				return eX.PQTimeAxis.ActualDateTime[ 0 ].CompareTo( eY.PQTimeAxis.ActualDateTime[ 0 ] );
			}

			return 0;
		}
	}
}
