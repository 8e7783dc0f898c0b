/*
 * Pairs one data record with a source and a destination location, each naming a site, sub-site,
 * data container, data manager and optional position. Reversed swaps the two locations around the
 * same record. DeepCopy copies the record and keeps the same location objects. Location equality
 * and hashing use data, position, site and sub-site, and leave the data manager out.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    public class RecordPositionInfo
    {
        public class LocationInfo
        {
            public PQSite Site { get; set; }
            public PQSubSite SubSite { get; set; }
            public PQData PQData { get; set; }
            public PQDataManager PQDataManager { get; set; }
            public int? Position { get; set; }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj)) return true;
                // Runs when obj is null or of another runtime type. Because the reference check
                // above already failed, base.Equals, which here is reference equality, returns
                // false.
                if (obj == null || !obj.GetType().Equals(GetType())) return base.Equals(obj);

                LocationInfo src = obj as LocationInfo;
                if (src != null)
                {
                    // PQDataManager is not compared, so two locations that differ only in their
                    // manager count as equal, which matches GetHashCode.
                    if (PQData != src.PQData) return false;
                    if (Position != src.Position) return false;
                    if (Site != src.Site) return false;
                    if (SubSite != src.SubSite) return false;
                }

                return true;
            }

            public override int GetHashCode()
            {
                // Each part is shifted left 8 bits before the next is ORed in, so the high bits of
                // earlier parts drop out; with every member null and Position 5, the result is 0 ^
                // 5 = 5.
                int hash = 0;
                hash |= (PQData == null) ? 0 : PQData.GetHashCode();
                hash = hash << 8;
                hash |= (Site == null) ? 0 : Site.GetHashCode();
                hash = hash << 8;
                hash |= (SubSite == null) ? 0 : SubSite.GetHashCode();
                hash = hash << 8;
                // Position is XORed in after the last shift, so it lands in the low byte that the
                // shift has just cleared.
                if (Position.HasValue) hash ^= Position.Value;
                return hash;
            }
        }

        private readonly PQDataSingleRecord _record;
        private readonly LocationInfo _sourceInfo;
        private readonly LocationInfo _destinationInfo;

        public PQDataSingleRecord Record
        {
            get { return _record; }
        }

        public LocationInfo Source
        {
            get { return _sourceInfo; }
        }

        public LocationInfo Destination
        {
            get { return _destinationInfo; }
        }

        /// <summary>
        /// Both locations start empty, with null members and no position.
        /// </summary>
        public RecordPositionInfo(PQDataSingleRecord record)
            : this(record, new LocationInfo(), new LocationInfo())
        {
        }

        public RecordPositionInfo(PQDataSingleRecord record, LocationInfo sourceInfo, LocationInfo destinationInfo)
        {
            _record = record;
            _sourceInfo = sourceInfo;
            _destinationInfo = destinationInfo;
        }

        public RecordPositionInfo Reversed()
        {
            // The returned object shares this record and these two LocationInfo instances, so
            // changing a location through either object affects both.
            return new RecordPositionInfo(_record, _destinationInfo, _sourceInfo);
        }

        internal RecordPositionInfo DeepCopy()
        {
            // Only the record is copied; the source and destination objects are still shared with
            // this instance.
            var recCopy = _record.GetUniqueDeepCopy();
            return new RecordPositionInfo(recCopy, _sourceInfo, _destinationInfo);
        }
    }
}
