/*
 * Creates an IGroupedBatchIndexProvider for one record and time span, given a StartDay mode and
 * whether to trim the start and the end.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.V3.Common.Interfaces
{
	public interface IGroupedBatchIndexProviderFactory
	{
        IGroupedBatchIndexProvider Get(
            PQDataSingleRecord rec,
            TimeSpan recordSpan,
            StartDay startDay,
            bool trimStart,
            bool trimEnd);
	}
}
