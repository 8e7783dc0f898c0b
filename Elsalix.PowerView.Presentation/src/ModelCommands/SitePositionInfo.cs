/*
 * Captures a site together with its subsites and records, plus a source and a destination
 * location. The public constructors snapshot the site's current subsites and records into private
 * lists. Reversed swaps source and destination over the same snapshot. DeepCopy duplicates the
 * site, subsites and records, and relinks each copied record to the copied site and subsite.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
	public class SitePositionInfo
	{
		/// <summary>
		/// Mutable holder for a location: parent node, data, data manager and an optional position.
		/// </summary>
		public class LocationInfo
		{
			private DataNode _parentNode = null;
			private PQData _PQData = null;
			private PQDataManager _PQDataManager = null;
			private int? _pos = null;
			public DataNode ParentNode
			{
				get { return _parentNode; }
				set { _parentNode = value; }
			}
			public PQData PQData
			{
				get { return _PQData; }
				set { _PQData = value; }
			}

			public PQDataManager PQDataManager
			{
				get { return _PQDataManager; }
				set { _PQDataManager = value; }
			}
			public int? Position
			{
				get { return _pos; }
				set { _pos = value; }
			}

			

			/// <summary>
			/// Two instances are equal when their exact runtime types match, PQData and ParentNode
			/// are the same references, and Position values match (two nulls count as a match).
			/// PQDataManager plays no part.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (ReferenceEquals(this, obj))
					return true;
				if (obj == null || !obj.GetType().Equals(GetType()))
					return false;

				var rhs = obj as LocationInfo;
				if (rhs != null)
				{
					if (!ReferenceEquals(PQData, rhs.PQData))
						return false;

					if (Position != rhs.Position)
						return false;

					if (!ReferenceEquals(ParentNode, rhs.ParentNode))
						return false;
					
					return true;
				}

				return base.Equals(obj);
			}
			/// <summary>
			/// Combines the PQData and ParentNode hashes using 8-bit shifts, then XORs in Position.
			/// For example, both null with Position 5 gives 0 ^ 5 = 5. The high bits of the PQData
			/// hash are shifted out.
			/// </summary>
			public override int GetHashCode()
			{
				int hash = 0;

				hash |= PQData == null ? 0 : PQData.GetHashCode();
				hash <<= 8;
				hash |= ParentNode == null ? 0 : ParentNode.GetHashCode();
				hash <<= 8;
				if (Position.HasValue)
					hash ^= Position.Value;

				return hash;
			}
		}

		private readonly PQSite _site;
		readonly List<PQDataSingleRecord> _records = new List<PQDataSingleRecord>();
		readonly List<SubSiteInfo> _subSites = new List<SubSiteInfo>();

		readonly LocationInfo _sourceInfo;
		readonly LocationInfo _destinationInfo;

		public PQSite Site { get{ return _site;}}
		public List<PQDataSingleRecord> Records { get { return _records; } }
		public List<SubSiteInfo> SubSites { get { return _subSites; } }

		public LocationInfo Source
		{
			get { return _sourceInfo; }
		}
		public LocationInfo Destination
		{
			get { return _destinationInfo; }
		}

		/// <summary>
		/// Starts with two empty LocationInfo objects that the caller fills in later through the
		/// Source and Destination properties.
		/// </summary>
		public SitePositionInfo(PQSite site)
			: this( site, GetSubsitesInfo(site), GetSiteRecords(site), new LocationInfo(), new LocationInfo() )
		{

		}
		public SitePositionInfo(PQSite site, LocationInfo sourceInfo, LocationInfo destinationInfo)
			: this(site, GetSubsitesInfo(site), GetSiteRecords(site), sourceInfo, destinationInfo)
		{
		}
		/// <summary>
		/// Copies the given sequences into this instance's own lists, so later changes to the
		/// caller's lists do not reach it. The LocationInfo objects are kept by reference.
		/// </summary>
		SitePositionInfo(PQSite site, IEnumerable<SubSiteInfo> subsites, IEnumerable<PQDataSingleRecord>  siteRecords, LocationInfo sourceInfo, LocationInfo destinationInfo)
		{
			if (site == null)
			{throw new ArgumentNullException();}

			_site = site;
			_subSites.AddRange(subsites);
			_records.AddRange(siteRecords);

			_sourceInfo = sourceInfo;
			_destinationInfo = destinationInfo;
		}
		/// <summary>
		/// Creates one SubSiteInfo per subsite, holding the records that subsite returns at this
		/// moment.
		/// </summary>
		static List<SubSiteInfo> GetSubsitesInfo(PQSite site)
		{
			var infos = new List<SubSiteInfo>();

			foreach (var subsite in site.PQSubSites)
			{
				infos.Add( new SubSiteInfo(subsite, subsite.GetRecords()) );
			}
			return infos;
		}
		/// <summary>
		/// Returns site-level records only when the site has no subsites. Otherwise the records
		/// come through the subsites and this list is empty.
		/// </summary>
		static List<PQDataSingleRecord> GetSiteRecords( PQSite site )
		{
			var siteRecords = new List<PQDataSingleRecord>();

			if (site.PQSubSites.Count==0)
			{
				foreach (var r in site.GetRecords())
				{siteRecords.Add(r);}
			}
			return siteRecords;
		}
		/// <summary>
		/// Creates a new instance over the same site, records and subsite objects, with source and
		/// destination swapped.
		/// </summary>
		public SitePositionInfo Reversed()
		{
			return new SitePositionInfo(_site, _subSites, _records, _destinationInfo, _sourceInfo);
		}
		/// <summary>
		/// Source and destination are passed on by reference, not copied.
		/// </summary>
		public SitePositionInfo DeepCopy()
		{
			var siteCopy = _site != null ? _site.GetUniqueDeepCopy() : null;
			// Clears the copied subsite list so that it ends up holding only the copies added in
			// the loop below.
			siteCopy.PQSubSites.Clear();

			// siteCopy is used for site records and subsite links
			var siteRecordsCopy = new List<PQDataSingleRecord>();
			foreach (var r in _records)
			{
				var rCopy = r.GetUniqueDeepCopy();
				// Each copied site-level record points at the copied site instead of the original.
				rCopy.PQRecordProperties.ActualSiteUsed = siteCopy;
				siteRecordsCopy.Add(rCopy);
			}

			var subsitesCopy = new List<SubSiteInfo>();
			foreach (var s in _subSites)
			{
				var sCopy = s.SubSite.GetUniqueDeepCopy();
				var subsiteRecordsCopy = new List<PQDataSingleRecord>();

				foreach (var r in s.Records)
				{
					var rCopy = r.GetUniqueDeepCopy();
					rCopy.PQRecordProperties.ActualSiteUsed = siteCopy;
					rCopy.PQRecordProperties.ActualSubSiteUsed = sCopy;
					subsiteRecordsCopy.Add(rCopy);
				}

				// subsite copy is used for site records and subsite links
				siteCopy.PQSubSites.Add(sCopy);
				subsitesCopy.Add( new SubSiteInfo(sCopy, subsiteRecordsCopy));
			}

			return new SitePositionInfo(siteCopy, subsitesCopy, siteRecordsCopy, _sourceInfo, _destinationInfo);
		}
	}
}
