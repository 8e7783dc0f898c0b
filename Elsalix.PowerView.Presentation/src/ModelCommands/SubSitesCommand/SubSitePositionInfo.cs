namespace Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand
{
	using System;
	using System.Collections.Generic;

	using Elsalix.PowerView.PQ;
	using Elsalix.PowerView.Presentation.TreeModel;

	/// <summary>
	/// The sub site position info.
	/// </summary>
	public class SubSitePositionInfo
	{
		#region Fields

		/// <summary>
		/// The _records.
		/// </summary>
		private readonly List<PQDataSingleRecord> _records = new List<PQDataSingleRecord>();

		/// <summary>
		/// The _site.
		/// </summary>
		private readonly PQSubSite _site;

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
		/// Initializes a new instance of the <see cref="SubSitePositionInfo"/> class.
		/// </summary>
		/// <param name="site">
		/// The site.
		/// </param>
		public SubSitePositionInfo(PQSubSite site)
			: this(site, GetSiteRecords(site), new LocationInfo(), new LocationInfo())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SubSitePositionInfo"/> class.
		/// </summary>
		/// <param name="site">
		/// The site.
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
		private SubSitePositionInfo(PQSubSite site, IEnumerable<PQDataSingleRecord> siteRecords, LocationInfo sourceInfo, LocationInfo destinationInfo)
		{
			// Records are captured when the object is built, so undo restores the set the sub-site
			// had at that moment, not whatever it holds later.
			this._site = site ?? throw new ArgumentNullException();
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
		public PQSubSite Site => this._site;

		/// <summary>
		/// Gets the source.
		/// </summary>
		public LocationInfo Source => this._sourceInfo;

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// The deep copy.
		/// </summary>
		/// <returns>
		/// The <see cref="SubSitePositionInfo"/>.
		/// </returns>
		public SubSitePositionInfo DeepCopy()
		{
			// The copy gets a new sub-site, and each copied record is pointed at it so the copies
			// do not refer back to the original sub-site.
			PQSubSite site = this._site?.GetUniqueDeepCopy();

			IList<PQDataSingleRecord> list = new List<PQDataSingleRecord>();
			
			foreach (var rec in this._records)
			{
				var recCopy = rec.GetUniqueDeepCopy();
				recCopy.PQRecordProperties.ActualSubSiteUsed = site;
				list.Add(recCopy);
			}

			// Source and destination locations are shared with the original, not copied, so
			// changes to one show in the other.
			return new SubSitePositionInfo(site, list, this._sourceInfo, this._destinationInfo);
		}

		/// <summary>
		/// The reversed.
		/// </summary>
		/// <returns>
		/// The <see cref="SubSitePositionInfo"/>.
		/// </returns>
		public SubSitePositionInfo Reversed() => new SubSitePositionInfo(this._site, this._records, this._destinationInfo, this._sourceInfo);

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
		private static IEnumerable<PQDataSingleRecord> GetSiteRecords(PQSubSite site)
		{
			IList<PQDataSingleRecord> records = new List<PQDataSingleRecord>();
			// Copied into a new list so later changes to the sub-site's own collection do not
			// alter the captured set.
			foreach (var rec in site.GetRecords())
			{
				records.Add(rec);
			}

			return records;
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
				// Reference equality, then a field comparison of PQData, Position and ParentNode;
				// PQDataManager is left out, so two locations differing only in manager compare
				// equal.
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
				// PQData's hash is shifted left by 16 bits in total and ParentNode's by 8, so high
				// bits fall off; for example position 3 with both references null gives 3.
				var result = 0;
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
