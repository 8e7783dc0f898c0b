namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
	using System;
	using System.Collections.Generic;

	using Elsalix.PowerView.PQ;
	using Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The site position info.
	/// </summary>
	public class SitePositionInfo
	{
		#region Fields

		/// <summary>
		/// The _records.
		/// </summary>
		private readonly List<PQDataSingleRecord> _records = new List<PQDataSingleRecord>();

		private readonly List<SubSiteInfo> _subSites = new List<SubSiteInfo>();

		/// <summary>
		/// The _site.
		/// </summary>
		private readonly PQSite _site;

		/// <summary>
		/// The _destination info.
		/// </summary>
		private readonly LocationInfo _destinationInfo;

		/// <summary>
		/// The _source info.
		/// </summary>
		private readonly LocationInfo _sourceInfo;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SitePositionInfo"/> class.
		/// </summary>
		/// <param name="site">
		/// The site.
		/// </param>
		public SitePositionInfo(PQSite site) 
			: this(site, GetSubsitesInfo(site), GetSiteRecords(site), new LocationInfo(), new LocationInfo())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SitePositionInfo"/> class.
		/// </summary>
		/// <param name="site">
		/// The site.
		/// </param>
		/// <param name="subsites">
		/// The subsites.
		/// </param>
		/// <param name="siteRecords">
		/// The site records.
		/// </param>
		/// <param name="sourceInfo">
		/// The source info.
		/// </param>
		/// <param name="destinationInfo">
		/// The destination info.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// </exception>
		private SitePositionInfo(
			PQSite site,
			IEnumerable<SubSiteInfo> subsites,
			IEnumerable<PQDataSingleRecord> siteRecords,
			LocationInfo sourceInfo,
			LocationInfo destinationInfo)
		{
			this._site = site ?? throw new ArgumentNullException();
			this._subSites.AddRange(subsites);
			this._records.AddRange(siteRecords);
			this._sourceInfo = sourceInfo;
			this._destinationInfo = destinationInfo;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the destination.
		/// </summary>
		public LocationInfo Destination => this._destinationInfo;

		/// <summary>
		/// Gets the records.
		/// </summary>
		public List<PQDataSingleRecord> Records => this._records;

		/// <summary>
		/// Gets the site.
		/// </summary>
		public PQSite Site => this._site;

		/// <summary>
		/// Gets the source.
		/// </summary>
		public LocationInfo Source => this._sourceInfo;

		public List<global::Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand.SubSiteInfo> SubSites => _subSites;

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// The deep copy.
		/// </summary>
		/// <returns>
		/// The <see cref="SitePositionInfo"/>.
		/// </returns>
		public SitePositionInfo DeepCopy()
		{
			PQSite site = this._site?.GetUniqueDeepCopy();
			// The copied site is emptied of sub-sites and then filled only with the fresh sub-site
			// copies made below.
			site.PQSubSites.Clear();
			IList<PQDataSingleRecord> list = new List<PQDataSingleRecord>();

			foreach (var rec in this._records)
			{
				var recCopy = rec.GetUniqueDeepCopy();
				recCopy.PQRecordProperties.ActualSiteUsed = site;
				list.Add(recCopy);
			}

			IList<SubSiteInfo> sub = new List<SubSiteInfo>();
			foreach (var subSite in this._subSites)
			{
				PQSubSite ss = subSite.SubSite.GetUniqueDeepCopy();

				IList<PQDataSingleRecord> innerRecordsCopy = new List<PQDataSingleRecord>();
				foreach (var rec in subSite.Records)
				{
					var recCopy = rec.GetUniqueDeepCopy();
					// Inner records point to both the copied site and the copied sub-site, so
					// nothing in the copy refers to the original tree.
					recCopy.PQRecordProperties.ActualSiteUsed = site;
					recCopy.PQRecordProperties.ActualSubSiteUsed = ss;
					innerRecordsCopy.Add(recCopy);
				}

				site.PQSubSites.Add(ss);
				sub.Add(new SubSiteInfo(ss, innerRecordsCopy));
			}

			return new SitePositionInfo(site, sub, list, this._sourceInfo, this._destinationInfo);
		}

		/// <summary>
		/// The reversed.
		/// </summary>
		/// <returns>
		/// The <see cref="SitePositionInfo"/>.
		/// </returns>
		public SitePositionInfo Reversed() => new SitePositionInfo(this._site, this._subSites, this._records, this._destinationInfo, this._sourceInfo);

		#endregion


		#region Methods

		/// <summary>
		/// The get site records.
		/// </summary>
		/// <param name="site">
		/// The site.
		/// </param>
		/// <returns>
		/// The <see cref="IEnumerable"/>.
		/// </returns>
		private static IEnumerable<PQDataSingleRecord> GetSiteRecords(PQSite site)
		{
			IList<PQDataSingleRecord> records = new List<PQDataSingleRecord>();
			// Direct records are captured only when the site has no sub-sites; otherwise the
			// records are taken through the sub-site entries.
			if (site.PQSubSites.Count == 0)
			{
				foreach (var rec in site.GetRecords())
				{
					records.Add(rec);
				}
			}

			return records;
		}

		/// <summary>
		/// The get subsites info.
		/// </summary>
		/// <param name="site">
		/// The site.
		/// </param>
		/// <returns>
		/// The <see cref="IEnumerable"/>.
		/// </returns>
		private static IEnumerable<SubSiteInfo> GetSubsitesInfo(PQSite site)
		{
			IList<SubSiteInfo> subSites = new List<SubSiteInfo>();
			foreach (var subSite in site.PQSubSites)
			{
				// Each sub-site's records are captured now, so undo restores the set that existed
				// when the command was built.
				subSites.Add(new SubSiteInfo(subSite, subSite.GetRecords()));
			}

			return subSites;
		}

		#endregion

		/// <summary>
		/// The location info.
		/// </summary>
		public class LocationInfo
		{
			/// <summary>
			/// The _parent node.
			/// </summary>
			private DataNode _parentNode;
			/// <summary>
			/// The _pq data.
			/// </summary>
			private PQData _PQData;

			private PQDataManager _PQDataManager;

			/// <summary>
			/// The _pos.
			/// </summary>
			private int? _pos;

			/// <summary>
			/// Gets or sets the parent node.
			/// </summary>
			public DataNode ParentNode
			{
				get => this._parentNode;
				set => this._parentNode = value;
			}

			/// <summary>
			/// Gets or sets the pq data.
			/// </summary>
			public PQData PQData
			{
				get => this._PQData;
				set => this._PQData = value;
			}

			/// <summary>
			/// Gets or sets the PQDataManager.
			/// </summary>
			public PQDataManager PQDataManager
			{
				get => this._PQDataManager;
				set => this._PQDataManager = value;
			}

			/// <summary>
			/// Gets or sets the position.
			/// </summary>
			public int? Position
			{
				get => this._pos;
				set => this._pos = value;
			}

			/// <summary>
			/// The equals.
			/// </summary>
			/// <param name="obj">
			/// The obj.
			/// </param>
			/// <returns>
			/// The <see cref="bool"/>.
			/// </returns>
			public override bool Equals(object obj)
			{
				if (this == obj)
				{
					return true;
				}

				if (obj != null && obj.GetType().Equals(this.GetType()))
				{
					var other = obj as LocationInfo;
					if (other != null)
					{
						if (this.PQData != other.PQData)
						{
							return false;
						}

						if (this.Position != other.Position)
						{
							return false;
						}

						if (this.ParentNode != other.ParentNode)
						{
							return false;
						}

						return true;
					}
				}

				// Reached only for a different runtime type, where the base reference check gives
				// false.
				return base.Equals(obj);
			}

			/// <summary>
			/// The get hash code.
			/// </summary>
			/// <returns>
			/// The <see cref="int"/>.
			/// </returns>
			public override int GetHashCode()
			{
				var result = 0;
				// Same layout as the sub-site version: PQData shifted 16 bits, ParentNode 8,
				// position XORed into the low bits.
				result |= this.PQData == null ? 0 : this.PQData.GetHashCode();
				result <<= 8;
				result |= this.ParentNode == null ? 0 : this.ParentNode.GetHashCode();
				result <<= 8;
				if (this.Position.HasValue)
				{
					result ^= this.Position.Value;
				}

				return result;
			}
		}
	}
}
