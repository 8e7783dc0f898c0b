/*
 * Holds a sub-site together with its records, which SitePositionInfo uses to gather, deep-copy and
 * rebuild a site's sub-sites.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	public class SubSiteInfo
	{
		private readonly List<PQDataSingleRecord> _records = new List<PQDataSingleRecord>();
		public PQSubSite SubSite { get; }

		public IEnumerable<PQDataSingleRecord> Records => _records;

		public SubSiteInfo(PQSubSite subSite, IEnumerable<PQDataSingleRecord> records)
		{
			SubSite = subSite;
			// Records are enumerated once here, so later changes to the passed-in collection do
			// not change this list.
			_records.AddRange(records);
		}
	}
}
