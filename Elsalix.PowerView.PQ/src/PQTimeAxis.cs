/*
 * Keeps the time stamps of one record in a DateTime array that is never null, together with
 * attributes for representation, snapshot length and unit. The array reaches the XML only through
 * ActualDateTimeBinary; ActualDateTime is the in-memory view. Parsers fill it by index with
 * AddItem or extend it with AppendRange. Equality needs the same ID and the same contents, while
 * IsDeepCopyOf compares contents alone, since each copy gets a new ID.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// The time stamps shared by all measurements of one record. In the file they are written as
    /// one compressed array (ActualDateTimeBinary). Part of the PQData.xsd model.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQTimeAxis : INotifyPropertyChanged, IUniqueDeepCopy, ITypeInfo
    {
        /// <summary>
        /// Every instance, copies included, starts with a fresh GUID; a deserialized axis takes the
        /// ID attribute in its place.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();
        private DateTime[] _actualDateTime = new DateTime[0];
        private Representation _representation = Representation.ActualValues;
        private double _snapshotLengthMs;

        /// <summary>
        /// Owner link, kept out of the XML and not carried into copies.
        /// </summary>
        [XmlIgnore]
        public PQDataSingleRecord ParentRecord;

        public PQTimeAxis()
        {
        }

        /// <summary>
        /// The axis keeps the caller's array itself, not a copy, so later writes through AddItem
        /// within its length show in the caller's array; null becomes an empty array.
        /// </summary>
        public PQTimeAxis(DateTime[] actualDateTime)
        {
            _actualDateTime = actualDateTime ?? new DateTime[0];
        }

        [XmlAttribute]
        public string ID { get => _id; set => _id = value; }

        [XmlAttribute]
        public Representation Representation { get => _representation; set { _representation = value; OnPropertyChanged(nameof(Representation)); } }

        [XmlAttribute]
        public double SnapshotLengthMs { get => _snapshotLengthMs; set { _snapshotLengthMs = value; OnPropertyChanged(nameof(SnapshotLengthMs)); } }

        [XmlAttribute]
        public QuantityType QuantityType { get; set; } = QuantityType.DateTime;

        [XmlAttribute]
        public Unit Unit { get; set; } = Unit.UTCDateTime;

        [XmlAttribute]
        public UnitPrefix UnitPrefix { get; set; }

        [XmlIgnore]
        public QuantityInfo QuantityInfo => new QuantityInfo(QuantityType, PhaseType.Undefined, 0);

        [XmlIgnore]
        public DateTime[] ActualDateTime
        {
            get => _actualDateTime;
            set { _actualDateTime = value ?? new DateTime[0]; OnPropertyChanged(nameof(ActualDateTime)); }
        }

        public BinaryData ActualDateTimeBinary
        {
            // Each read wraps the current array in a new BinaryData. The setter raises no change
            // notification, and null, or data that does not come back as a DateTime[], leaves an
            // empty axis.
            get => new BinaryData(_actualDateTime);
            set => _actualDateTime = value?.ToArray() as DateTime[] ?? new DateTime[0];
        }

        /// <summary>
        /// The number of time stamps; an axis without time stamps (a snapshot's equally spaced
        /// samples) may be given its sample count.
        /// </summary>
        [XmlIgnore]
        public int NumberOfSamples { get => _numberOfSamples ?? _actualDateTime.Length; set => _numberOfSamples = value; }

        /// <summary>
        /// Set only in code; not serialized, not copied by GetUniqueDeepCopy and not compared.
        /// </summary>
        private int? _numberOfSamples;

        /// <summary>
        /// Puts a time stamp at an interval index, growing the axis when the index lies past its end.
        /// </summary>
        public void AddItem(int index, DateTime dateTime)
        {
            // Array.Resize puts a new array in the field and fills any gap with the default
            // DateTime; no notification is raised. Example: length 3 and index 5 give length 6,
            // with slots 3 and 4 at the default. A negative index passes this test and throws on
            // the write.
            if (index >= _actualDateTime.Length)
            {
                Array.Resize(ref _actualDateTime, index + 1);
            }

            _actualDateTime[index] = dateTime;
        }

        /// <summary>
        /// As AddItem, from the instrument's Unix seconds and milliseconds.
        /// </summary>
        public void AddItem(int index, uint unixSeconds, uint millisecs)
        {
            // The base date has Kind Unspecified. Example: 86400 seconds and 500 milliseconds give
            // one day and half a second after it.
            AddItem(index, new DateTime(1970, 1, 1).AddSeconds(unixSeconds).AddMilliseconds(millisecs));
        }

        public void AppendRange(DateTime[] items)
        {
            // Goes through the ActualDateTime setter, so a new array replaces the old one and a
            // change is raised; a null items array makes Concat throw.
            ActualDateTime = _actualDateTime.Concat(items).ToArray();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            var other = obj as PQTimeAxis;
            // A copy from GetUniqueDeepCopy never equals its source, as its ID differs;
            // IsDeepCopyOf compares the content alone.
            return other != null && ID == other.ID && IsDeepCopyOf(other);
        }

        /// <summary>
        /// Hashing by ID alone agrees with Equals, which requires equal IDs; a null ID falls back
        /// to the object's reference hash.
        /// </summary>
        public override int GetHashCode() => ID?.GetHashCode() ?? base.GetHashCode();

        public PQTimeAxis GetUniqueDeepCopy()
        {
            // Clones the array so later AddItem calls on either axis stay apart, and copies the
            // attributes; ID and ParentRecord are not carried over.
            return new PQTimeAxis
            {
                ActualDateTime = (DateTime[])_actualDateTime.Clone(), Representation = Representation, SnapshotLengthMs = SnapshotLengthMs,
                QuantityType = QuantityType, Unit = Unit, UnitPrefix = UnitPrefix
            };
        }

        public bool IsDeepCopyOf(PQTimeAxis other)
        {
            return other != null && Representation == other.Representation && SnapshotLengthMs == other.SnapshotLengthMs &&
                   QuantityType == other.QuantityType && Unit == other.Unit && UnitPrefix == other.UnitPrefix &&
                   _actualDateTime.SequenceEqual(other._actualDateTime);
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQTimeAxis);

        [XmlIgnore]
        public PQType PQType => PQType.TimeAxis;
    }
}
