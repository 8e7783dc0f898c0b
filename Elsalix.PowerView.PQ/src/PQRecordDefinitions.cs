/*
 * Defines the serializable definitions that records point to: sites with their subsites,
 * instruments, recording settings, file properties and per-phase clamp data. All of them except
 * the clamp data derive from PQDefinitionBase. That base gives each object a GUID string ID and
 * change notification. It also gives two comparisons: IsSameDefinitionAs compares content without
 * the ID, while Equals also requires the same ID. Each class offers GetUniqueDeepCopy and
 * IsDeepCopyOf, which compare through the same ordered value sequence. A site owns its subsites
 * through a collection that sets each subsite's ParentSite and reports adds and removes to the
 * site's PQData. GetRecords walks from PQData to site to subsite, so ParentPQData must be set
 * before it finds anything.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    // The site, instrument, setting and file-property classes of the PQData.xsd model (root
    // PQData). Each record names the ones it was made with; PQData holds the shared copies.

    /// <summary>
    /// Base of the classes here: the ID, the PropertyChanged event and the unknown marker that
    /// PQData reads before it adds a definition to its lists.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public abstract class PQDefinitionBase : INotifyPropertyChanged, IPQSimpleProperties
    {
        /// <summary>
        /// Each instance starts with a fresh GUID string, so definitions built separately do not
        /// share an ID. XmlSerializer replaces it with the stored ID attribute when reading a file,
        /// and CreateUsingID replaces it with the caller's identifier.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();
        private string _name;
        private string _description;
        private bool _isUnknown;

        /// <summary>
        /// This is the identity that Equals and GetHashCode use, while IsSameDefinitionAs ignores
        /// it.
        /// </summary>
        [XmlAttribute]
        public string ID { get => _id; set { _id = value; OnPropertyChanged(nameof(ID)); } }

        public string Name { get => _name; set { _name = value; OnPropertyChanged(nameof(Name)); } }

        public string Description { get => _description; set { _description = value; OnPropertyChanged(nameof(Description)); } }

        /// <summary>
        /// Set on the placeholders a new record starts with; PQData does not list unknown ones.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool IsUnknown { get => _isUnknown; set { _isUnknown = value; OnPropertyChanged(nameof(IsUnknown)); } }

        /// <summary>
        /// An unknown placeholder that no one has filled in yet.
        /// </summary>
        [XmlIgnore]
        public bool IsUndefinedYet => IsUnknown && string.IsNullOrEmpty(Name);

        /// <summary>
        /// Every setter here raises it with the property's name. A MemberwiseClone copy carries the
        /// same handler list until ClearPropertyChanged runs on it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once, so a setter on an object with no
            // subscribers does nothing and does not throw.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Drops the handlers a memberwise copy took over from its original.
        /// </summary>
        protected void ClearPropertyChanged()
        {
            // Needed after MemberwiseClone, which copies the delegate field along with the others;
            // without it, later changes to the copy would notify the original's listeners.
            PropertyChanged = null;
        }

        /// <summary>
        /// The values of the definition without its ID, in a fixed order; Equals, IsDeepCopyOf and
        /// IsSameDefinitionAs compare them.
        /// </summary>
        protected virtual IEnumerable<object> GetValues()
        {
            // This is an iterator, so the values are read when a comparison enumerates them, not
            // when GetValues is called. Subclasses append their own values after these three
            // through Concat.
            yield return Name;
            yield return Description;
            yield return IsUnknown;
        }

        public bool IsSameDefinitionAs(object other)
        {
            var definition = other as PQDefinitionBase;
            // The exact runtime types must match, so a PQSite never matches a PQSubSite with the
            // same name. The ID is left out, so a copy from GetUniqueDeepCopy still counts as the
            // same definition even though it gets a new ID. SequenceEqual uses default equality
            // per element: boxed numbers and enums compare by value, two nulls match, and
            // sequences of different length never match.
            return definition != null && definition.GetType() == GetType() && GetValues().SequenceEqual(definition.GetValues());
        }

        public override bool Equals(object obj)
        {
            // The same reference short-cuts the walk over all values.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as PQDefinitionBase;
            // Both the ID and every value must match. A deep copy, with its new ID, is therefore
            // not Equals its original, and two instances sharing an ID but differing in content
            // are not equal either.
            return other != null && other.ID == ID && IsSameDefinitionAs(other);
        }

        public override int GetHashCode()
        {
            // Hashes on the ID alone, which equal objects share because Equals requires equal IDs.
            // With a null ID it falls back to the reference hash.
            return ID != null ? ID.GetHashCode() : base.GetHashCode();
        }

        public override string ToString()
        {
            // Only a null Name falls back to the ID, so an empty Name prints as an empty string.
            return Name ?? ID;
        }
    }

    /// <summary>
    /// A measuring location with its address data and its subsites. Its comparison values include
    /// each subsite's content, so editing a subsite makes the site no longer IsSameDefinitionAs an
    /// unedited copy.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQSite : PQDefinitionBase, IPQRecordDefinition, IUniqueDeepCopy, ITypeInfo
    {
        private string _companyName;
        private string _customer;
        private string _address;
        private string _city;
        private string _country;
        /// <summary>
        /// Readonly, so the collection with its parent hooks is never swapped out. XmlSerializer
        /// fills this get-only collection through Add, so subsites read from a file also pass
        /// through InsertItem and get their ParentSite.
        /// </summary>
        private readonly PQSubSiteCollection _subSites;

        /// <summary>
        /// Not serialized and set from outside. While it is null, GetRecords returns nothing and
        /// subsite adds and removes raise no PQData events; deep copies start with it null.
        /// </summary>
        [XmlIgnore]
        public PQData ParentPQData;

        public PQSite()
        {
            // The collection is created first so it holds the back reference to this site from the
            // start.
            _subSites = new PQSubSiteCollection(this);
            // Reads the static value at construction, so a later change to UnknownSiteName does
            // not rename existing sites. Object initializers, as in CreateUsingID and
            // GetUniqueDeepCopy, run after this and overwrite the name.
            Name = UnknownSiteName;
        }

        /// <summary>
        /// A new placeholder for a record whose site is not known.
        /// </summary>
        public static PQSite Unknown => new PQSite { IsUnknown = true };

        /// <summary>
        /// The name a new site starts with (the download and import windows set it to the localized
        /// "site unknown" text, which the parsers of the lower parts cannot read themselves).
        /// </summary>
        public static string UnknownSiteName { get; set; }

        /// <summary>
        /// A new site whose ID and name are both the given identifier (the site name stored on the instrument).
        /// </summary>
        public static PQSite CreateUsingID(string id) => new PQSite { ID = id, Name = id };

        public string CompanyName { get => _companyName; set { _companyName = value; OnPropertyChanged(nameof(CompanyName)); } }
        public string Customer { get => _customer; set { _customer = value; OnPropertyChanged(nameof(Customer)); } }
        public string Address { get => _address; set { _address = value; OnPropertyChanged(nameof(Address)); } }
        public string City { get => _city; set { _city = value; OnPropertyChanged(nameof(City)); } }
        public string Country { get => _country; set { _country = value; OnPropertyChanged(nameof(Country)); } }

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQSubSite> PQSubSites => _subSites;

        /// <summary>
        /// The records of the parent data that were made at this site.
        /// </summary>
        public IEnumerable<PQDataSingleRecord> GetRecords()
        {
            // Without a parent there is nothing to search, so an empty sequence is returned
            // instead of an exception.
            if (ParentPQData == null)
            {
                return Enumerable.Empty<PQDataSingleRecord>();
            }

            // Records without properties are skipped. The match uses Equals, so a record counts
            // only when its ActualSiteUsed has this site's ID and the same values; a record
            // holding a deep copy of this site is not returned. ToList takes a snapshot, so later
            // changes to PQDataRecords do not change the returned list.
            return ParentPQData.PQDataRecords.Where(r => r.PQRecordProperties != null && Equals(r.PQRecordProperties.ActualSiteUsed, this)).ToList();
        }

        protected override IEnumerable<object> GetValues()
        {
            // The subsite count comes before the subsite values, followed by four values per
            // subsite in collection order. Example: subsites A and B give the base and address
            // values, then 2, then A's name, description, address and location, then B's. Swapping
            // A and B therefore makes the sites differ. Subsite IDs and IsUnknown flags are not
            // compared.
            return base.GetValues().Concat(new object[] { CompanyName, Customer, Address, City, Country, PQSubSites.Count })
                .Concat(PQSubSites.SelectMany(s => new object[] { s.Name, s.Description, s.Address, s.Location }));
        }

        public PQSite GetUniqueDeepCopy()
        {
            // The initializer runs after the constructor, so the copy keeps the new GUID from the
            // field initializer and its Name overrides UnknownSiteName. ParentPQData stays null
            // and the copy starts without handlers.
            var copy = new PQSite
            {
                Name = Name, Description = Description, IsUnknown = IsUnknown, CompanyName = CompanyName,
                Customer = Customer, Address = Address, City = City, Country = Country
            };

            foreach (var subSite in PQSubSites)
            {
                // Each subsite is copied, not shared. Adding it to the copy's collection sets its
                // ParentSite to the copy, and because the copy has no ParentPQData, no OnDataAdded
                // event fires.
                copy.PQSubSites.Add(subSite.GetUniqueDeepCopy());
            }

            return copy;
        }

        /// <summary>
        /// Compares content only, since a copy and its original have different IDs.
        /// </summary>
        public bool IsDeepCopyOf(PQSite other) => IsSameDefinitionAs(other);

        /// <summary>
        /// The explicit interface members let callers that know only IUniqueDeepCopy copy and
        /// compare without the concrete type. The same pattern repeats in every class here.
        /// </summary>
        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        /// <summary>
        /// An argument that is not a PQSite becomes null and compares false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQSite);

        /// <summary>
        /// Fixed for each class; XmlIgnore keeps it out of the file.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.Site;

        /// <summary>
        /// Keeps the two-way link between a site and its subsites and reports changes to the site's
        /// PQData. Collection&lt;T&gt;.Add, Insert, Remove and RemoveAt all route through the two
        /// overrides below.
        /// </summary>
        private class PQSubSiteCollection : Collection<PQSubSite>
        {
            private readonly PQSite _parent;

            public PQSubSiteCollection(PQSite parent)
            {
                _parent = parent;
            }

            protected override void InsertItem(int index, PQSubSite item)
            {
                // The parent is set before the item enters the list and before the event, so
                // OnDataAdded listeners see a subsite that already knows its site.
                item.ParentSite = _parent;
                base.InsertItem(index, item);
                // The event fires only when the site belongs to a PQData.
                _parent.ParentPQData?.OnDataAdded(new PQDataChangedEventArgs(item, "PQSubSiteCollection"));
            }

            protected override void RemoveItem(int index)
            {
                // Raised first, while this[index] still addresses the item and it still has its
                // ParentSite. The link is then cut and the item removed.
                _parent.ParentPQData?.OnDataRemoved(new PQDataChangedEventArgs(this[index], "PQSubSiteCollection"));
                this[index].ParentSite = null;
                base.RemoveItem(index);
            }
        }
    }

    /// <summary>
    /// A part of a site. Its records are found through the parent site, and the parent is not part
    /// of its comparison values.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQSubSite : PQDefinitionBase, IPQRecordDefinition, IUniqueDeepCopy, ITypeInfo
    {
        private string _address;
        private string _location;

        /// <summary>
        /// Set by the owning site's subsite collection on insert and cleared on remove. Deep copies
        /// start with null until they are added to a site.
        /// </summary>
        [XmlIgnore]
        public PQSite ParentSite;

        /// <summary>
        /// A new subsite whose ID and name are both the given identifier (the site name stored on the instrument).
        /// </summary>
        public PQSubSite()
        {
            // Like the site, this reads the static value at construction, and object initializers
            // overwrite it.
            Name = UnknownSubSiteName;
        }

        /// <summary>
        /// The caller's string replaces the generated GUID. Example: two calls with "x" both give
        /// ID "x", Name "x" and null for every other value, so the two results are Equals.
        /// </summary>
        public static PQSubSite CreateUsingID(string id) => new PQSubSite { ID = id, Name = id };

        /// <summary>
        /// The name a new subsite starts with (set by the download and import windows, as the site's).
        /// </summary>
        public static string UnknownSubSiteName { get; set; }

        public string Address { get => _address; set { _address = value; OnPropertyChanged(nameof(Address)); } }
        public string Location { get => _location; set { _location = value; OnPropertyChanged(nameof(Location)); } }

        /// <summary>
        /// The records of the parent site that were made at this subsite.
        /// </summary>
        public IEnumerable<PQDataSingleRecord> GetRecords()
        {
            // A subsite with no parent site has no records.
            if (ParentSite == null)
            {
                return Enumerable.Empty<PQDataSingleRecord>();
            }

            // ParentSite.GetRecords already drops records with null PQRecordProperties, so this
            // filter reads ActualSubSiteUsed directly. Equals again requires the same ID and the
            // same values.
            return ParentSite.GetRecords().Where(r => Equals(r.PQRecordProperties.ActualSubSiteUsed, this)).ToList();
        }

        protected override IEnumerable<object> GetValues() => base.GetValues().Concat(new object[] { Address, Location });

        public PQSubSite GetUniqueDeepCopy()
        {
            // The copy gets a new GUID and no ParentSite; PQSite.GetUniqueDeepCopy attaches it by
            // adding it to the new site.
            return new PQSubSite { Name = Name, Description = Description, IsUnknown = IsUnknown, Address = Address, Location = Location };
        }

        public bool IsDeepCopyOf(PQSubSite other) => IsSameDefinitionAs(other);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQSubSite);

        [XmlIgnore]
        public PQType PQType => PQType.SubSite;
    }

    /// <summary>
    /// An instrument's identity, versions, calibration and connection history.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQInstrument : PQDefinitionBase, IPQRecordDefinition, IUniqueDeepCopy, ITypeInfo
    {
        private string _company;
        private string _model;
        private string _serialNumber;
        private Family _family;
        private Dealer _dealer;
        private string _firmwareVersionExtended;
        private ulong _firmwareVersionSimple;
        private string _hardwareVersionExtended;
        private ulong _hardwareVersionSimple;
        private string _buildVersionExtended;
        private ulong _buildVersionSimple;
        private bool _buildVersionSimpleSpecified;
        private ulong _functionCode;
        private bool _functionCodeSpecified;
        private int _protocolVersion;
        private int _fileVersion;
        private DateTime _calibrationDate;
        private DateTime _dateManufactured;
        private DateTime _lastConnected;
        private string _lastConnectionType;
        private string _userData;
        private bool _isUnofficialBuild;

        /// <summary>
        /// Not serialized; GetUniqueDeepCopy clears it on the copy.
        /// </summary>
        [XmlIgnore]
        public PQData ParentPQData;

        /// <summary>
        /// A new placeholder for a record whose instrument is not known.
        /// </summary>
        public static PQInstrument Unknown => new PQInstrument { IsUnknown = true };

        /// <summary>
        /// The instrument assumed when detection is skipped (CommunicationParameters.ForcePQPlusPlus):
        /// the newest PQ generation, firmware 12.0 and up.
        /// </summary>
        public static PQInstrument GetForcedPQPlusPlus() => new PQInstrument { Family = Family.QualityBox, FirmwareVersionSimple = 120 };

        public string Company { get => _company; set { _company = value; OnPropertyChanged(nameof(Company)); } }
        public string Model { get => _model; set { _model = value; OnPropertyChanged(nameof(Model)); } }
        public string SerialNumber { get => _serialNumber; set { _serialNumber = value; OnPropertyChanged(nameof(SerialNumber)); } }
        public Family Family { get => _family; set { _family = value; OnPropertyChanged(nameof(Family)); } }
        public Dealer Dealer { get => _dealer; set { _dealer = value; OnPropertyChanged(nameof(Dealer)); } }
        public string FirmwareVersionExtended { get => _firmwareVersionExtended; set { _firmwareVersionExtended = value; OnPropertyChanged(nameof(FirmwareVersionExtended)); } }
        public ulong FirmwareVersionSimple { get => _firmwareVersionSimple; set { _firmwareVersionSimple = value; OnPropertyChanged(nameof(FirmwareVersionSimple)); } }
        public string HardwareVersionExtended { get => _hardwareVersionExtended; set { _hardwareVersionExtended = value; OnPropertyChanged(nameof(HardwareVersionExtended)); } }
        public ulong HardwareVersionSimple { get => _hardwareVersionSimple; set { _hardwareVersionSimple = value; OnPropertyChanged(nameof(HardwareVersionSimple)); } }
        public string BuildVersionExtended { get => _buildVersionExtended; set { _buildVersionExtended = value; OnPropertyChanged(nameof(BuildVersionExtended)); } }
        public ulong BuildVersionSimple { get => _buildVersionSimple; set { _buildVersionSimple = value; BuildVersionSimpleSpecified = true; OnPropertyChanged(nameof(BuildVersionSimple)); } }

        /// <summary>
        /// XmlSerializer writes BuildVersionSimple only when this flag is true and sets the flag
        /// when it reads the element. The BuildVersionSimple setter also sets it, so any
        /// assignment, even of 0, makes the value serialized.
        /// </summary>
        [XmlIgnore]
        public bool BuildVersionSimpleSpecified { get => _buildVersionSimpleSpecified; set => _buildVersionSimpleSpecified = value; }

        public ulong FunctionCode { get => _functionCode; set { _functionCode = value; FunctionCodeSpecified = true; OnPropertyChanged(nameof(FunctionCode)); } }

        /// <summary>
        /// Follows the same rule as BuildVersionSimpleSpecified: any assignment to FunctionCode,
        /// including one made while reading, sets it.
        /// </summary>
        [XmlIgnore]
        public bool FunctionCodeSpecified { get => _functionCodeSpecified; set => _functionCodeSpecified = value; }

        public int ProtocolVersion { get => _protocolVersion; set { _protocolVersion = value; OnPropertyChanged(nameof(ProtocolVersion)); } }

        /// <summary>
        /// The first number of the instrument's record files: instrument digit then firmware.
        /// </summary>
        public int FileVersion { get => _fileVersion; set { _fileVersion = value; OnPropertyChanged(nameof(FileVersion)); } }

        /// <summary>
        /// Computed on every read by a new FileVersionNormalizer. XmlIgnore keeps it out of the
        /// file, so only FileVersion is stored.
        /// </summary>
        [XmlIgnore]
        public FileVersion FileVersionNormalized => new FileVersionNormalizer().Normalize(FileVersion);

        /// <summary>
        /// The model recognised from the Model code.
        /// </summary>
        [XmlIgnore]
        public PVInstrument InstrumentModel => new PVInstrumentIdentifier().GetInstrument(Model);

        /// <summary>
        /// These dates hold DateTime.MinValue until a value is assigned.
        /// </summary>
        public DateTime CalibrationDate { get => _calibrationDate; set { _calibrationDate = value; OnPropertyChanged(nameof(CalibrationDate)); } }
        public DateTime DateManufactured { get => _dateManufactured; set { _dateManufactured = value; OnPropertyChanged(nameof(DateManufactured)); } }
        public DateTime LastConnected { get => _lastConnected; set { _lastConnected = value; OnPropertyChanged(nameof(LastConnected)); } }
        public string LastConnectionType { get => _lastConnectionType; set { _lastConnectionType = value; OnPropertyChanged(nameof(LastConnectionType)); } }
        public string UserData { get => _userData; set { _userData = value; OnPropertyChanged(nameof(UserData)); } }
        public bool IsUnofficialBuild { get => _isUnofficialBuild; set { _isUnofficialBuild = value; OnPropertyChanged(nameof(IsUnofficialBuild)); } }

        protected override IEnumerable<object> GetValues()
        {
            // All stored properties take part, in this fixed order after the base values. The
            // Specified flags and ParentPQData are not compared.
            return base.GetValues().Concat(new object[]
            {
                Company, Model, SerialNumber, Family, Dealer, FirmwareVersionExtended, FirmwareVersionSimple,
                HardwareVersionExtended, HardwareVersionSimple, BuildVersionExtended, BuildVersionSimple, FunctionCode,
                ProtocolVersion, FileVersion, CalibrationDate, DateManufactured, LastConnected, LastConnectionType, UserData,
                IsUnofficialBuild
            });
        }

        public PQInstrument GetUniqueDeepCopy()
        {
            // MemberwiseClone copies every field as it is, including the Specified flags and the
            // event delegate. The next three lines give the copy its own ID, detach it from the
            // PQData and drop the copied handlers.
            var copy = (PQInstrument)MemberwiseClone();
            copy.ID = Guid.NewGuid().ToString();
            copy.ParentPQData = null;
            copy.ClearPropertyChanged();
            return copy;
        }

        public bool IsDeepCopyOf(PQInstrument other) => IsSameDefinitionAs(other);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQInstrument);

        [XmlIgnore]
        public PQType PQType => PQType.Instrument;
    }

    /// <summary>
    /// The recording settings a record was made with: nominal values, wiring, ratios, clamps,
    /// event thresholds and the trigger settings.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRecordSetting : PQDefinitionBase, IPQRecordDefinition, IUniqueDeepCopy, ITypeInfo
    {
        private double _intervalDuration;
        private double _nominalVoltage;
        private double _nominalFrequency;
        private double _nominalCurrent;
        private PhaseWiring _phaseWiring;
        private PhaseType _phaseType;
        private WiringConfiguration _wiringConfiguration;
        private RecordSyncType _syncType;
        private PowerMeasurementMethodEnum _powerMeasurementMethod;
        /// <summary>
        /// Starts as QuantityInfo.Empty, so a new setting does not return null here unless null is
        /// assigned.
        /// </summary>
        private QuantityInfo _frequencySyncQuantity = QuantityInfo.Empty;
        private double _dipTreshold;
        private double _swellTreshold;
        private double _interruptTreshold;
        private double _dipPercentage;
        private double _swellPercentage;
        private double _interruptPercentage;
        private double _dipHysteresis;
        private double _swellHysteresis;
        private double _interruptHysteresis;
        private double _rvcThreshold;
        private double _rvcHysteresis;
        private double _signallingThreshold;
        private double _signallingDuration;
        private double _signalling1Freq;
        private double _signalling2Freq;
        private DateTime _startPressedTime;
        private string _customer;
        private ProfileEnum _profile;
        private PV.TransientNGND _selectTransientNGND;
        private TransientXtSettings _transientSettings;
        private InrushXtSettings _inrushSettings;
        private TdfCalculationSettings _tdfCalculationSettings;
        /// <summary>
        /// Created up front, so a setting read from a file without this element still has an empty
        /// harmonic list. The setter accepts null, which GetValues and GetUniqueDeepCopy treat as
        /// an empty list.
        /// </summary>
        private PqwdCalculationSettings _pqwdCalculationSettings = new PqwdCalculationSettings();
        /// <summary>
        /// These collections and lists are exposed through get-only properties and filled in place;
        /// XmlSerializer adds to them when reading. GetUniqueDeepCopy assigns these fields directly
        /// because the properties have no setters.
        /// </summary>
        private Collection<PQChannelRatio> _voltageRatios = new Collection<PQChannelRatio>();
        private Collection<PQChannelRatio> _currentRatios = new Collection<PQChannelRatio>();
        private Collection<PQClampData> _clampData = new Collection<PQClampData>();
        private Collection<PowerMasterClampData> _powerMasterClampData = new Collection<PowerMasterClampData>();
        private Collection<PQAlarmSetting> _alarmSettings = new Collection<PQAlarmSetting>();
        private uint _inrushPretriggerIntervals;
        private uint _inrushTotalIntervals;
        private double _inrushTriggerLevel;
        private TriggerDirection _inrushTriggerDirection;
        private List<QuantityInfo> _inrushTriggerSources = new List<QuantityInfo>();
        private List<QuantityInfo> _inrushTriggerDetected = new List<QuantityInfo>();

        /// <summary>
        /// Not serialized; GetUniqueDeepCopy clears it on the copy.
        /// </summary>
        [XmlIgnore]
        public PQData ParentPQData;

        /// <summary>
        /// A new placeholder for a record whose recordsetting is not known.
        /// </summary>
        public static PQRecordSetting Unknown => new PQRecordSetting { IsUnknown = true };

        /// <summary>
        /// Length of one recording interval in seconds.
        /// </summary>
        public double IntervalDuration { get => _intervalDuration; set { _intervalDuration = value; OnPropertyChanged(nameof(IntervalDuration)); } }
        public double NominalVoltage { get => _nominalVoltage; set { _nominalVoltage = value; OnPropertyChanged(nameof(NominalVoltage)); } }
        public double NominalFrequency { get => _nominalFrequency; set { _nominalFrequency = value; OnPropertyChanged(nameof(NominalFrequency)); } }
        public double NominalCurrent { get => _nominalCurrent; set { _nominalCurrent = value; OnPropertyChanged(nameof(NominalCurrent)); } }
        public PhaseWiring PhaseWiring { get => _phaseWiring; set { _phaseWiring = value; OnPropertyChanged(nameof(PhaseWiring)); } }
        public PhaseType PhaseType { get => _phaseType; set { _phaseType = value; OnPropertyChanged(nameof(PhaseType)); } }
        public WiringConfiguration WiringConfiguration { get => _wiringConfiguration; set { _wiringConfiguration = value; OnPropertyChanged(nameof(WiringConfiguration)); } }
        public RecordSyncType SyncType { get => _syncType; set { _syncType = value; OnPropertyChanged(nameof(SyncType)); } }
        public PowerMeasurementMethodEnum PowerMeasurementMethod { get => _powerMeasurementMethod; set { _powerMeasurementMethod = value; OnPropertyChanged(nameof(PowerMeasurementMethod)); } }
        public QuantityInfo FrequencySyncQuantity { get => _frequencySyncQuantity; set { _frequencySyncQuantity = value; OnPropertyChanged(nameof(FrequencySyncQuantity)); } }
        public double DipTreshold { get => _dipTreshold; set { _dipTreshold = value; OnPropertyChanged(nameof(DipTreshold)); } }
        public double SwellTreshold { get => _swellTreshold; set { _swellTreshold = value; OnPropertyChanged(nameof(SwellTreshold)); } }
        public double InterruptTreshold { get => _interruptTreshold; set { _interruptTreshold = value; OnPropertyChanged(nameof(InterruptTreshold)); } }
        public double DipPercentage { get => _dipPercentage; set { _dipPercentage = value; OnPropertyChanged(nameof(DipPercentage)); } }
        public double SwellPercentage { get => _swellPercentage; set { _swellPercentage = value; OnPropertyChanged(nameof(SwellPercentage)); } }
        public double InterruptPercentage { get => _interruptPercentage; set { _interruptPercentage = value; OnPropertyChanged(nameof(InterruptPercentage)); } }
        public double DipHysteresis { get => _dipHysteresis; set { _dipHysteresis = value; OnPropertyChanged(nameof(DipHysteresis)); } }
        public double SwellHysteresis { get => _swellHysteresis; set { _swellHysteresis = value; OnPropertyChanged(nameof(SwellHysteresis)); } }
        public double InterruptHysteresis { get => _interruptHysteresis; set { _interruptHysteresis = value; OnPropertyChanged(nameof(InterruptHysteresis)); } }
        public double RvcThreshold { get => _rvcThreshold; set { _rvcThreshold = value; OnPropertyChanged(nameof(RvcThreshold)); } }
        public double RvcHysteresis { get => _rvcHysteresis; set { _rvcHysteresis = value; OnPropertyChanged(nameof(RvcHysteresis)); } }
        public double SignallingThreshold { get => _signallingThreshold; set { _signallingThreshold = value; OnPropertyChanged(nameof(SignallingThreshold)); } }
        public double SignallingDuration { get => _signallingDuration; set { _signallingDuration = value; OnPropertyChanged(nameof(SignallingDuration)); } }
        public double Signalling1Freq { get => _signalling1Freq; set { _signalling1Freq = value; OnPropertyChanged(nameof(Signalling1Freq)); } }
        public double Signalling2Freq { get => _signalling2Freq; set { _signalling2Freq = value; OnPropertyChanged(nameof(Signalling2Freq)); } }
        public DateTime StartPressedTime { get => _startPressedTime; set { _startPressedTime = value; OnPropertyChanged(nameof(StartPressedTime)); } }
        public string Customer { get => _customer; set { _customer = value; OnPropertyChanged(nameof(Customer)); } }
        /// <summary>
        /// The instrument's name of its measurement mode, as the record file gives it.
        /// </summary>
        public string MeasurementType { get; set; }
        /// <summary>
        /// Voltage transformer ratio (primary to secondary); 1 without a transformer.
        /// </summary>
        public double VoltageRatio { get; set; } = 1;
        public double VoltageRatioSecondary { get; set; }
        /// <summary>
        /// Connection of the voltage transformer: 0 none, 1 delta to star, 2 star to delta.
        /// </summary>
        public int TrikotStarFactorId { get; set; }
        /// <summary>
        /// Whether the recorder captured voltage events while recording.
        /// </summary>
        public bool CaptureEvents { get; set; }
        public ProfileEnum Profile { get => _profile; set { _profile = value; OnPropertyChanged(nameof(Profile)); } }
        public PV.TransientNGND SelectTransientNGND { get => _selectTransientNGND; set { _selectTransientNGND = value; OnPropertyChanged(nameof(SelectTransientNGND)); } }
        /// <summary>
        /// Holds an object reference. GetValues compares it through its own Equals, and
        /// GetUniqueDeepCopy gives the copy its own instance.
        /// </summary>
        public TransientXtSettings TransientSettings { get => _transientSettings; set { _transientSettings = value; OnPropertyChanged(nameof(TransientSettings)); } }
        public InrushXtSettings InrushSettings { get => _inrushSettings; set { _inrushSettings = value; OnPropertyChanged(nameof(InrushSettings)); } }
        public TdfCalculationSettings TdfCalculationSettings { get => _tdfCalculationSettings; set { _tdfCalculationSettings = value; OnPropertyChanged(nameof(TdfCalculationSettings)); } }

        /// <summary>
        /// The harmonics the partial weighted harmonic distortion was last calculated from.
        /// </summary>
        public PqwdCalculationSettings PqwdCalculationSettings { get => _pqwdCalculationSettings; set { _pqwdCalculationSettings = value; OnPropertyChanged(nameof(PqwdCalculationSettings)); } }

        public uint InrushPretriggerIntervals { get => _inrushPretriggerIntervals; set { _inrushPretriggerIntervals = value; OnPropertyChanged(nameof(InrushPretriggerIntervals)); } }
        public uint InrushTotalIntervals { get => _inrushTotalIntervals; set { _inrushTotalIntervals = value; OnPropertyChanged(nameof(InrushTotalIntervals)); } }
        public double InrushTriggerLevel { get => _inrushTriggerLevel; set { _inrushTriggerLevel = value; OnPropertyChanged(nameof(InrushTriggerLevel)); } }
        public TriggerDirection InrushTriggerDirection { get => _inrushTriggerDirection; set { _inrushTriggerDirection = value; OnPropertyChanged(nameof(InrushTriggerDirection)); } }

        /// <summary>
        /// The channels the inrush trigger watches.
        /// </summary>
        public List<QuantityInfo> InrushTriggerSources => _inrushTriggerSources;

        /// <summary>
        /// The channels on which the inrush trigger fired.
        /// </summary>
        public List<QuantityInfo> InrushTriggerDetected => _inrushTriggerDetected;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQChannelRatio> VoltageRatios => _voltageRatios;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQChannelRatio> CurrentRatios => _currentRatios;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQClampData> ClampData => _clampData;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PowerMasterClampData> PowerMasterClampData => _powerMasterClampData;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQAlarmSetting> AlarmSettings => _alarmSettings;

        /// <summary>
        /// The clamp of a phase, or null when none was recorded for it.
        /// </summary>
        public PQClampData GetClampDataByPhaseNumber(int phaseNumber)
        {
            // Returns the first clamp with that phase number, so a later duplicate for the same
            // phase is never returned. Returns null when the list is empty or has no such phase.
            return ClampData.FirstOrDefault(c => c.PhaseNumber == phaseNumber);
        }

        protected override IEnumerable<object> GetValues()
        {
            // Each collection's Count comes before any items, so moving an item from one
            // collection to the next still changes the sequence. Example: VoltageRatios [r1] with
            // CurrentRatios [r2] gives counts 1,1 then r1, r2. VoltageRatios [r1, r2] with empty
            // CurrentRatios gives 2,0 then r1, r2, so the counts tell them apart. Harmonics are
            // flattened to a string: [3, 5] becomes "3,5", and null settings give "", the same as
            // an empty list. Alarms contribute only their quantities and thresholds, and
            // PowerMaster clamps only their names.
            return base.GetValues().Concat(new object[]
            {
                IntervalDuration, NominalVoltage, NominalFrequency, NominalCurrent, PhaseWiring, PhaseType, WiringConfiguration,
                SyncType, PowerMeasurementMethod, FrequencySyncQuantity, DipTreshold, SwellTreshold, InterruptTreshold, DipPercentage, SwellPercentage,
                InterruptPercentage, DipHysteresis, SwellHysteresis, InterruptHysteresis, RvcThreshold, RvcHysteresis,
                SignallingThreshold, SignallingDuration, Signalling1Freq, Signalling2Freq, StartPressedTime, Customer, Profile,
                SelectTransientNGND, TransientSettings, InrushSettings, TdfCalculationSettings, string.Join(",", PqwdCalculationSettings?.Harmonics ?? new List<int>()),
                VoltageRatios.Count, CurrentRatios.Count, ClampData.Count, PowerMasterClampData.Count, AlarmSettings.Count
            }).Concat(VoltageRatios).Concat(CurrentRatios).Concat(ClampData).Concat(AlarmSettings.Select(a => (object)a.QuantityInfo))
                .Concat(AlarmSettings.Select(a => (object)a.ThresholdValue)).Concat(PowerMasterClampData.Select(c => (object)c.Name));
        }

        public PQRecordSetting GetUniqueDeepCopy()
        {
            // MemberwiseClone shares every reference field with the original. The lines after it
            // give the copy its own instances of the nested settings, the collections and the
            // trigger lists.
            var copy = (PQRecordSetting)MemberwiseClone();
            copy.ID = Guid.NewGuid().ToString();
            copy.ParentPQData = null;
            copy.ClearPropertyChanged();
            // A null member stays null through ?. . These setters raise PropertyChanged only to
            // the copy's handlers, which were just cleared.
            copy.TransientSettings = TransientSettings?.GetUniqueDeepCopy();
            copy.InrushSettings = InrushSettings?.GetUniqueDeepCopy();
            copy.TdfCalculationSettings = (TdfCalculationSettings)TdfCalculationSettings?.GetUniqueDeepCopy();
            // A new settings object with a copy of the harmonic list, so adding a harmonic to the
            // copy leaves the original's list unchanged. A null settings object on the original
            // becomes an empty one on the copy.
            copy.PqwdCalculationSettings = new PqwdCalculationSettings { Harmonics = PqwdCalculationSettings?.Harmonics.ToList() ?? new List<int>() };
            copy._voltageRatios = new Collection<PQChannelRatio>(VoltageRatios.Select(r => new PQChannelRatio(r)).ToList());
            copy._currentRatios = new Collection<PQChannelRatio>(CurrentRatios.Select(r => new PQChannelRatio(r)).ToList());
            copy._clampData = new Collection<PQClampData>(ClampData.Select(c => c.GetUniqueDeepCopy()).ToList());
            copy._powerMasterClampData = new Collection<PowerMasterClampData>(PowerMasterClampData.Select(c => c.GetUniqueDeepCopy()).ToList());
            copy._alarmSettings = new Collection<PQAlarmSetting>(AlarmSettings.Select(a => a.GetUniqueDeepCopy()).ToList());
            // ToList makes new lists, while the QuantityInfo entries are taken over as they are.
            copy._inrushTriggerSources = InrushTriggerSources.ToList();
            copy._inrushTriggerDetected = InrushTriggerDetected.ToList();
            return copy;
        }

        /// <summary>
        /// The voltage ratio of the given phase; phase 0 (or a phase without its own ratio) gets the first one.
        /// </summary>
        public PQChannelRatio GetVoltageRatioByPhaseNumber(int phaseNumber) => GetRatioByPhaseNumber(VoltageRatios, phaseNumber);

        /// <summary>
        /// The current ratio of the given phase; phase 0 (or a phase without its own ratio) gets the first one.
        /// </summary>
        public PQChannelRatio GetCurrentRatioByPhaseNumber(int phaseNumber) => GetRatioByPhaseNumber(CurrentRatios, phaseNumber);

        /// <summary>
        /// Tries the exact phase first, then the first ratio, then a new ratio for that phase built
        /// from 0 and 1. Example: with ratios for phases 1, 2 and 3, phase 2 gets its own, while
        /// phase 0 or 4 gets phase 1's. With no ratios at all, each call builds a fresh object that
        /// is not added to the collection.
        /// </summary>
        private static PQChannelRatio GetRatioByPhaseNumber(Collection<PQChannelRatio> ratios, int phaseNumber)
        {
            return ratios.FirstOrDefault(r => r.PhaseNumber == phaseNumber) ?? ratios.FirstOrDefault() ?? new PQChannelRatio(phaseNumber, 0, 1);
        }

        public bool IsDeepCopyOf(PQRecordSetting other) => IsSameDefinitionAs(other);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQRecordSetting);

        [XmlIgnore]
        public PQType PQType => PQType.RecordSetting;
    }

    /// <summary>
    /// Title, author and dates of a data file.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQDataProperties : PQDefinitionBase, IUniqueDeepCopy, ITypeInfo
    {
        private string _title;
        private string _author;
        /// <summary>
        /// New properties carry the current schema version; XmlSerializer replaces it with the
        /// stored version when reading a file.
        /// </summary>
        private string _version = PQData.SchemaVersion;
        /// <summary>
        /// Both dates start at the local time of construction, and reading a file overwrites them
        /// with the stored dates.
        /// </summary>
        private DateTime _dateCreated = DateTime.Now;
        private DateTime _dateChanged = DateTime.Now;

        public string Title { get => _title; set { _title = value; OnPropertyChanged(nameof(Title)); } }
        public string Author { get => _author; set { _author = value; OnPropertyChanged(nameof(Author)); } }
        public string Version { get => _version; set { _version = value; OnPropertyChanged(nameof(Version)); } }
        public DateTime DateCreated { get => _dateCreated; set { _dateCreated = value; OnPropertyChanged(nameof(DateCreated)); } }
        public DateTime DateChanged { get => _dateChanged; set { _dateChanged = value; OnPropertyChanged(nameof(DateChanged)); } }

        protected override IEnumerable<object> GetValues() => base.GetValues().Concat(new object[] { Title, Author, Version, DateCreated, DateChanged });

        public PQDataProperties GetUniqueDeepCopy()
        {
            // The copy keeps the original's title, author, version and both dates; only the ID is
            // new and the handlers are dropped. This class has no ParentPQData to clear.
            var copy = (PQDataProperties)MemberwiseClone();
            copy.ID = Guid.NewGuid().ToString();
            copy.ClearPropertyChanged();
            return copy;
        }

        public bool IsDeepCopyOf(PQDataProperties other) => IsSameDefinitionAs(other);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQDataProperties);

        [XmlIgnore]
        public PQType PQType => PQType.DataProperties;
    }

    /// <summary>
    /// The current clamp of one phase as the instrument reported it, with the scaling it gives.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQClampData : IUniqueDeepCopy, ITypeInfo, ISupportQuantityUnit
    {
        /// <summary>
        /// The key that GetClampDataByPhaseNumber matches on.
        /// </summary>
        [XmlAttribute] public int PhaseNumber { get; set; }
        [XmlAttribute] public ClampType ClampType { get; set; }
        [XmlAttribute] public double ClampRatio { get; set; }
        [XmlAttribute] public double NominalCurrent { get; set; }
        [XmlAttribute] public double BasePrimary { get; set; }
        [XmlAttribute] public double PrimaryMultiplier { get; set; }
        [XmlAttribute] public double Secondary { get; set; }
        [XmlAttribute] public double SensitivityRangeInPercent { get; set; }
        [XmlAttribute] public double ReferenceValue { get; set; }
        [XmlAttribute] public double PercentOfIntervalsToConsider { get; set; }
        [XmlAttribute] public double MinThreshold { get; set; }
        [XmlAttribute] public double MaxThreshold { get; set; }
        /// <summary>
        /// These start as the Empty values rather than null.
        /// </summary>
        public QuantityInfo QuantityInfo { get; set; } = QuantityInfo.Empty;
        public UnitInfo UnitInfo { get; set; } = UnitInfo.Empty;
        public NativeClampConstants NativeConstants { get; set; }

        public override string ToString()
        {
            // string.Format uses the current culture, so the doubles print with that culture's
            // decimal separator.
            return string.Format("Phase {0}: {1}, ratio {2}, primary {3}, secondary {4}", PhaseNumber, ClampType, ClampRatio, BasePrimary, Secondary);
        }

        private object[] GetValues()
        {
            // The values Equals compares, in a fixed order. NativeConstants is compared through
            // its own Equals, and two nulls match.
            return new object[]
            {
                PhaseNumber, ClampType, ClampRatio, BasePrimary, PrimaryMultiplier, Secondary, SensitivityRangeInPercent,
                ReferenceValue, PercentOfIntervalsToConsider, MinThreshold, MaxThreshold, QuantityInfo, UnitInfo, NativeConstants
            };
        }

        public override bool Equals(object obj)
        {
            var other = obj as PQClampData;
            // There is no ID here, so two clamps with the same values are equal. That makes a copy
            // Equals its original, and IsDeepCopyOf is simply Equals.
            return other != null && GetValues().SequenceEqual(other.GetValues());
        }

        /// <summary>
        /// Uses only PhaseNumber and ClampType, both part of Equals, so equal clamps hash alike.
        /// Clamps on the same phase and type share a hash but stay unequal when other values
        /// differ.
        /// </summary>
        public override int GetHashCode() => PhaseNumber.GetHashCode() ^ ClampType.GetHashCode();

        public PQClampData GetUniqueDeepCopy()
        {
            // MemberwiseClone copies all properties; only NativeConstants gets its own instance,
            // while QuantityInfo and UnitInfo are taken over as they are.
            var copy = (PQClampData)MemberwiseClone();
            copy.NativeConstants = NativeConstants?.GetUniqueDeepCopy();
            return copy;
        }

        public bool IsDeepCopyOf(PQClampData other) => Equals(other);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQClampData);

        [XmlIgnore]
        public PQType PQType => PQType.ClampData;
    }

    /// <summary>
    /// A plain holder with no ID and no change notification. PQRecordSetting compares and copies
    /// its list by content.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PqwdCalculationSettings
    {
        /// <summary>
        /// Each number is written as a Harmonic element inside the Harmonics element; for example,
        /// 3 and 5 become two Harmonic elements.
        /// </summary>
        [XmlArrayItem("Harmonic")]
        public List<int> Harmonics { get; set; } = new List<int>();
    }
}
