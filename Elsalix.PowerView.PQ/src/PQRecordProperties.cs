/*
 * Holds the descriptive data of one measurement record and the trigger details attached to it,
 * serialized by XmlSerializer as part of the PQData.xsd model. PQRecordProperties pairs each site,
 * sub-site, instrument and settings object with a string ID: the object setters rewrite the
 * matching ID, and the IDs are written as XML attributes. Every stored property raises a change
 * notification through the base class's OnPropertyChanged, while the IsRecord* flags are worked
 * out on each read from MainType, SubType and NumberOfConsecutiveWf. Copying and comparing go
 * through GetShallowCopy, GetUniqueDeepCopy, Equals and IsDeepCopyOf, with
 * PQRecordAdvancedProperties copied and compared as a nested value.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;
    using Elsalix.PowerView.PQ.PV;

    /// <summary>
    /// The description of one record: its kind, times, the site, instrument and settings it was made
    /// with, and where it came from. Part of the PQData.xsd model.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRecordProperties : PQDefinitionBase, IUniqueDeepCopy, ITypeInfo
    {
        private string _originalId;
        private RecordMainType _mainType;
        private RecordSubType _subType;
        private RecordComplexity _recordComplexity;
        private DateTime _actualStartTime;
        private DateTime _actualStopTime;
        private DateTime _programStartTime;
        private DateTime _programStopTime;
        /// <summary>
        /// Stamped with the local time when the object is constructed; when XmlSerializer reads a
        /// record whose file holds a value, that value replaces it.
        /// </summary>
        private DateTime _dateCreated = DateTime.Now;
        private DateTime _dateDownloaded;
        private int _numberOfIntervals;
        private int _numberOfChannels;
        private int _numberOfEvents;
        private RecordStartCause _startCause;
        private RecordStopCause _stopCause;
        /// <summary>
        /// Site, instrument and settings start as their Unknown objects rather than null, but the
        /// initializers skip the setters, so SiteID, InstrumentID and SettingsID stay null until an
        /// object or an ID is set.
        /// </summary>
        private PQSite _actualSiteUsed = PQSite.Unknown;
        private PQSubSite _actualSubSiteUsed;
        private PQInstrument _actualInstrumentUsed = PQInstrument.Unknown;
        private PQRecordSetting _actualSettingsUsed = PQRecordSetting.Unknown;
        private string _siteID;
        private string _subSiteID;
        private string _instrumentID;
        private string _settingsID;
        private int _fileVersion;
        private string _sdFileName;
        private string _originalPath;
        private string _binaryFileFolder;
        private string _downloadedBy;
        private string _downloadedWith;
        private string _downloadedUsingWindowsVersion;
        private string _downloadedAsEntryNo;
        private int _entryNumber;
        private string _recordedBy;
        private string _gpsPosition;
        private string _clockType;
        private string _systemAlarmsContent;
        private int[] _samplesPerWfRecord;
        private int[] _actualSamplesPerWfRecord;
        private int _numberOfConsecutiveWf;
        private int _originalInrushNumberOfSamples;
        private double _snapshotFrequencyHz;
        private DateTime _inrushTriggerTime;
        private bool _inrushTriggerTimeSpecified;
        private WaveformSlopeEnum _slope;
        private bool _eventsCapture;
        private bool _alarmCapture;
        private bool _inrushCapture;
        private bool _transientsCapture;
        private bool _rvcCapture;
        private bool _signallingCapture;
        private IncludeEnum _eventsCaptureExtended;
        private IncludeEnum _alarmsCaptureExtended;
        private RecHarmonicsIncluded _harmonicsCaptureType;
        private bool _onlyVoltageHarmonicsIncludedInRecording;
        private bool _isRecordCircular;
        private int _circularRecordFirstIpNumber;
        private DateTime _downloadedStartTime;
        private DateTime _downloadedStopTime;
        private uint _eventTablePointerToFirstEvent;
        private byte _eventsAlarmsIncludedFlags;
        private RecordSubType _selectedChannelGroups;
        /// <summary>
        /// Null means no explicit value has been given, so IsRecordSystem works its answer out from
        /// MainType.
        /// </summary>
        private bool? _isRecordSystem;
        private bool _enableCurrentDirectionPresentation;
        private bool _userSpecifiedTDDCurrent;
        private double _tddAverageCurrent;
        private InverterEfficiencyType _inverterEfficiencyType;
        private ProfileEnum _profile;
        private PQEmeterProperties _emeterProperties;
        private PQRecordAdvancedProperties _advancedProperties = new PQRecordAdvancedProperties();

        /// <summary>
        /// Kept out of the XML and set to null on every copy made by GetShallowCopy, so a copy has
        /// no owner until a record takes it.
        /// </summary>
        [XmlIgnore]
        public PQDataSingleRecord ParentPQDataSingleRecord;

        /// <summary>
        /// Each plain property stores its value and then raises a change notification, even when
        /// the new value equals the old one.
        /// </summary>
        public string OriginalId { get => _originalId; set { _originalId = value; OnPropertyChanged(nameof(OriginalId)); } }
        public RecordMainType MainType { get => _mainType; set { _mainType = value; OnPropertyChanged(nameof(MainType)); } }
        public RecordSubType SubType { get => _subType; set { _subType = value; OnPropertyChanged(nameof(SubType)); } }
        public RecordComplexity RecordComplexity { get => _recordComplexity; set { _recordComplexity = value; OnPropertyChanged(nameof(RecordComplexity)); } }
        public DateTime ActualStartTime { get => _actualStartTime; set { _actualStartTime = value; OnPropertyChanged(nameof(ActualStartTime)); } }
        public DateTime ActualStopTime { get => _actualStopTime; set { _actualStopTime = value; OnPropertyChanged(nameof(ActualStopTime)); } }
        public DateTime ProgramStartTime { get => _programStartTime; set { _programStartTime = value; OnPropertyChanged(nameof(ProgramStartTime)); } }
        public DateTime ProgramStopTime { get => _programStopTime; set { _programStopTime = value; OnPropertyChanged(nameof(ProgramStopTime)); } }
        public DateTime DateCreated { get => _dateCreated; set { _dateCreated = value; OnPropertyChanged(nameof(DateCreated)); } }
        public DateTime DateDownloaded { get => _dateDownloaded; set { _dateDownloaded = value; OnPropertyChanged(nameof(DateDownloaded)); } }
        public int NumberOfIntervals { get => _numberOfIntervals; set { _numberOfIntervals = value; OnPropertyChanged(nameof(NumberOfIntervals)); } }
        public int NumberOfChannels { get => _numberOfChannels; set { _numberOfChannels = value; OnPropertyChanged(nameof(NumberOfChannels)); } }
        public int NumberOfEvents { get => _numberOfEvents; set { _numberOfEvents = value; OnPropertyChanged(nameof(NumberOfEvents)); } }
        public RecordStartCause StartCause { get => _startCause; set { _startCause = value; OnPropertyChanged(nameof(StartCause)); } }
        public RecordStopCause StopCause { get => _stopCause; set { _stopCause = value; OnPropertyChanged(nameof(StopCause)); } }

        /// <summary>
        /// Time from the start to the stop of the record.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration => ActualStopTime - ActualStartTime;

        /// <summary>
        /// Setting the site also rewrites SiteID. When the new site has a sub-site whose ID equals
        /// the current SubSiteID, ActualSubSiteUsed switches to that instance; a null site, a null
        /// SubSiteID or no match keeps the current sub-site. Example: SubSiteID "B" and a site with
        /// sub-sites A and B leave ActualSubSiteUsed as that site's B, with SubSiteID unchanged.
        /// </summary>
        public PQSite ActualSiteUsed
        {
            get => _actualSiteUsed;
            set
            {
                _actualSiteUsed = value;
                // Only ActualSiteUsed raises a notification here; SiteID changes silently.
                _siteID = value?.ID;
                // A record joined to the data's own site uses that site's copy of its sub-site too.
                _actualSubSiteUsed = value?.PQSubSites?.FirstOrDefault(s => _subSiteID != null && s.ID == _subSiteID) ?? _actualSubSiteUsed;
                OnPropertyChanged(nameof(ActualSiteUsed));
            }
        }

        /// <summary>
        /// Setting the sub-site rewrites SubSiteID to its ID, or to null when the sub-site is null;
        /// the instrument and settings below keep their IDs in step the same way.
        /// </summary>
        public PQSubSite ActualSubSiteUsed
        {
            get => _actualSubSiteUsed;
            set { _actualSubSiteUsed = value; _subSiteID = value?.ID; OnPropertyChanged(nameof(ActualSubSiteUsed)); }
        }

        public PQInstrument ActualInstrumentUsed
        {
            get => _actualInstrumentUsed;
            set { _actualInstrumentUsed = value; _instrumentID = value?.ID; OnPropertyChanged(nameof(ActualInstrumentUsed)); }
        }

        public PQRecordSetting ActualSettingsUsed
        {
            get => _actualSettingsUsed;
            set { _actualSettingsUsed = value; _settingsID = value?.ID; OnPropertyChanged(nameof(ActualSettingsUsed)); }
        }

        /// <summary>
        /// Setting an ID directly leaves the matching Actual*Used object as it was, so the ID and
        /// the object can name different definitions until the object is set again.
        /// </summary>
        [XmlAttribute] public string SiteID { get => _siteID; set { _siteID = value; OnPropertyChanged(nameof(SiteID)); } }
        [XmlAttribute] public string SubSiteID { get => _subSiteID; set { _subSiteID = value; OnPropertyChanged(nameof(SubSiteID)); } }
        [XmlAttribute] public string InstrumentID { get => _instrumentID; set { _instrumentID = value; OnPropertyChanged(nameof(InstrumentID)); } }
        [XmlAttribute] public string SettingsID { get => _settingsID; set { _settingsID = value; OnPropertyChanged(nameof(SettingsID)); } }

        public int FileVersion { get => _fileVersion; set { _fileVersion = value; OnPropertyChanged(nameof(FileVersion)); } }

        /// <summary>
        /// A new FileVersionNormalizer turns FileVersion into a FileVersion value on every read;
        /// kept out of the XML, as FileVersion already holds the raw number.
        /// </summary>
        [XmlIgnore]
        public FileVersion FileVersionNormalized => new FileVersionNormalizer().Normalize(FileVersion);

        public string SDFileName { get => _sdFileName; set { _sdFileName = value; OnPropertyChanged(nameof(SDFileName)); } }
        public string OriginalPath { get => _originalPath; set { _originalPath = value; OnPropertyChanged(nameof(OriginalPath)); } }
        public string BinaryFileFolder { get => _binaryFileFolder; set { _binaryFileFolder = value; OnPropertyChanged(nameof(BinaryFileFolder)); } }
        public string DownloadedBy { get => _downloadedBy; set { _downloadedBy = value; OnPropertyChanged(nameof(DownloadedBy)); } }
        public string DownloadedWith { get => _downloadedWith; set { _downloadedWith = value; OnPropertyChanged(nameof(DownloadedWith)); } }
        public string DownloadedUsingWindowsVersion { get => _downloadedUsingWindowsVersion; set { _downloadedUsingWindowsVersion = value; OnPropertyChanged(nameof(DownloadedUsingWindowsVersion)); } }
        public string DownloadedAsEntryNo { get => _downloadedAsEntryNo; set { _downloadedAsEntryNo = value; OnPropertyChanged(nameof(DownloadedAsEntryNo)); } }
        public int EntryNumber { get => _entryNumber; set { _entryNumber = value; OnPropertyChanged(nameof(EntryNumber)); } }
        public string RecordedBy { get => _recordedBy; set { _recordedBy = value; OnPropertyChanged(nameof(RecordedBy)); } }
        public string GpsPosition { get => _gpsPosition; set { _gpsPosition = value; OnPropertyChanged(nameof(GpsPosition)); } }
        public string ClockType { get => _clockType; set { _clockType = value; OnPropertyChanged(nameof(ClockType)); } }
        public string SystemAlarmsContent { get => _systemAlarmsContent; set { _systemAlarmsContent = value; OnPropertyChanged(nameof(SystemAlarmsContent)); } }
        /// <summary>
        /// The arrays are stored by reference: the setter keeps the caller's array and the getter
        /// returns it, so changing an element changes this record without any notification.
        /// </summary>
        public int[] SamplesPerWfRecord { get => _samplesPerWfRecord; set { _samplesPerWfRecord = value; OnPropertyChanged(nameof(SamplesPerWfRecord)); } }
        public int[] ActualSamplesPerWfRecord { get => _actualSamplesPerWfRecord; set { _actualSamplesPerWfRecord = value; OnPropertyChanged(nameof(ActualSamplesPerWfRecord)); } }
        public int NumberOfConsecutiveWf { get => _numberOfConsecutiveWf; set { _numberOfConsecutiveWf = value; OnPropertyChanged(nameof(NumberOfConsecutiveWf)); } }
        public int OriginalInrushNumberOfSamples { get => _originalInrushNumberOfSamples; set { _originalInrushNumberOfSamples = value; OnPropertyChanged(nameof(OriginalInrushNumberOfSamples)); } }
        public double SnapshotFrequencyHz { get => _snapshotFrequencyHz; set { _snapshotFrequencyHz = value; OnPropertyChanged(nameof(SnapshotFrequencyHz)); } }
        /// <summary>
        /// Any assignment, even of the default DateTime, marks the time as specified; under
        /// XmlSerializer's Specified rule, InrushTriggerTime is written only while
        /// InrushTriggerTimeSpecified is true, and reading the element sets that flag.
        /// </summary>
        public DateTime InrushTriggerTime { get => _inrushTriggerTime; set { _inrushTriggerTime = value; _inrushTriggerTimeSpecified = true; OnPropertyChanged(nameof(InrushTriggerTime)); } }

        /// <summary>
        /// Raises no change notification; setting it false after a time was assigned keeps the time
        /// in memory but leaves it out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool InrushTriggerTimeSpecified { get => _inrushTriggerTimeSpecified; set => _inrushTriggerTimeSpecified = value; }

        public WaveformSlopeEnum Slope { get => _slope; set { _slope = value; OnPropertyChanged(nameof(Slope)); } }
        public bool EventsCapture { get => _eventsCapture; set { _eventsCapture = value; OnPropertyChanged(nameof(EventsCapture)); } }
        public bool AlarmCapture { get => _alarmCapture; set { _alarmCapture = value; OnPropertyChanged(nameof(AlarmCapture)); } }
        public bool InrushCapture { get => _inrushCapture; set { _inrushCapture = value; OnPropertyChanged(nameof(InrushCapture)); } }
        public bool TransientsCapture { get => _transientsCapture; set { _transientsCapture = value; OnPropertyChanged(nameof(TransientsCapture)); } }
        public bool RvcCapture { get => _rvcCapture; set { _rvcCapture = value; OnPropertyChanged(nameof(RvcCapture)); } }
        public bool SignallingCapture { get => _signallingCapture; set { _signallingCapture = value; OnPropertyChanged(nameof(SignallingCapture)); } }
        public IncludeEnum EventsCaptureExtended { get => _eventsCaptureExtended; set { _eventsCaptureExtended = value; OnPropertyChanged(nameof(EventsCaptureExtended)); } }
        public IncludeEnum AlarmsCaptureExtended { get => _alarmsCaptureExtended; set { _alarmsCaptureExtended = value; OnPropertyChanged(nameof(AlarmsCaptureExtended)); } }
        public RecHarmonicsIncluded HarmonicsCaptureType { get => _harmonicsCaptureType; set { _harmonicsCaptureType = value; OnPropertyChanged(nameof(HarmonicsCaptureType)); } }
        public bool OnlyVoltageHarmonicsIncludedInRecording { get => _onlyVoltageHarmonicsIncludedInRecording; set { _onlyVoltageHarmonicsIncludedInRecording = value; OnPropertyChanged(nameof(OnlyVoltageHarmonicsIncludedInRecording)); } }
        /// <summary>
        /// The start and stop time the instrument reported when the record was downloaded (before any repair).
        /// </summary>
        public DateTime DownloadedStartTime { get => _downloadedStartTime; set { _downloadedStartTime = value; OnPropertyChanged(nameof(DownloadedStartTime)); } }
        public DateTime DownloadedStopTime { get => _downloadedStopTime; set { _downloadedStopTime = value; OnPropertyChanged(nameof(DownloadedStopTime)); } }

        /// <summary>
        /// Interval number of the first event of an instrument event table.
        /// </summary>
        public uint EventTablePointerToFirstEvent { get => _eventTablePointerToFirstEvent; set { _eventTablePointerToFirstEvent = value; OnPropertyChanged(nameof(EventTablePointerToFirstEvent)); } }

        /// <summary>
        /// The instrument's bits telling which events and alarms the record holds.
        /// </summary>
        public byte EventsAlarmsIncludedFlags { get => _eventsAlarmsIncludedFlags; set { _eventsAlarmsIncludedFlags = value; OnPropertyChanged(nameof(EventsAlarmsIncludedFlags)); } }

        /// <summary>
        /// The channel groups selected for the recording.
        /// </summary>
        public RecordSubType SelectedChannelGroups { get => _selectedChannelGroups; set { _selectedChannelGroups = value; OnPropertyChanged(nameof(SelectedChannelGroups)); } }
        public bool IsRecordCircular { get => _isRecordCircular; set { _isRecordCircular = value; OnPropertyChanged(nameof(IsRecordCircular)); } }
        public int CircularRecordFirstIpNumber { get => _circularRecordFirstIpNumber; set { _circularRecordFirstIpNumber = value; OnPropertyChanged(nameof(CircularRecordFirstIpNumber)); } }
        public bool EnableCurrentDirectionPresentation { get => _enableCurrentDirectionPresentation; set { _enableCurrentDirectionPresentation = value; OnPropertyChanged(nameof(EnableCurrentDirectionPresentation)); } }
        public bool UserSpecifiedTDDCurrent { get => _userSpecifiedTDDCurrent; set { _userSpecifiedTDDCurrent = value; OnPropertyChanged(nameof(UserSpecifiedTDDCurrent)); } }
        public double TDDAverageCurrent { get => _tddAverageCurrent; set { _tddAverageCurrent = value; OnPropertyChanged(nameof(TDDAverageCurrent)); } }
        public InverterEfficiencyType InverterEfficiencyType { get => _inverterEfficiencyType; set { _inverterEfficiencyType = value; OnPropertyChanged(nameof(InverterEfficiencyType)); } }
        public ProfileEnum Profile { get => _profile; set { _profile = value; OnPropertyChanged(nameof(Profile)); } }
        /// <summary>
        /// Unlike AdvancedProperties, this may be null, and GetUniqueDeepCopy keeps a null as null.
        /// </summary>
        public PQEmeterProperties EmeterProperties { get => _emeterProperties; set { _emeterProperties = value; OnPropertyChanged(nameof(EmeterProperties)); } }

        public PQRecordAdvancedProperties AdvancedProperties
        {
            get => _advancedProperties;
            // Null is replaced by a new empty instance, so with the field initializer this
            // property never returns null and callers such as GetUniqueDeepCopy call into it
            // without a check.
            set { _advancedProperties = value ?? new PQRecordAdvancedProperties(); OnPropertyChanged(nameof(AdvancedProperties)); }
        }

        /// <summary>The waveform main types: both of Presentation's and the legacy instruments' Transient (Instrument parses its samples as waveforms).</summary>
        private bool IsWaveformMainType => MainType == RecordMainType.WaveformSnapshot || MainType == RecordMainType.WaveformSnapshotSignaling || MainType == RecordMainType.Transient;

        /// <summary>
        /// True for a waveform main type whose SubType has neither the Triggered nor the Transient
        /// bit. Example: WaveformSnapshot with SubType 0 is a snapshot; the same record with
        /// SubType Triggered is not.
        /// </summary>
        [XmlIgnore]
        public bool IsRecordWaveformSnapshot => IsWaveformMainType && !IsRecordTransient && !IsRecordTriggered;

        /// <summary>
        /// Needs a waveform main type, the Triggered bit and more than one consecutive waveform.
        /// Example: WaveformSnapshot, Triggered, NumberOfConsecutiveWf 3 gives true; with 1 it
        /// gives false and the record counts only as triggered.
        /// </summary>
        [XmlIgnore]
        public bool IsRecordFastWaveform => IsWaveformMainType && (SubType & RecordSubType.Triggered) != 0 && NumberOfConsecutiveWf > 1;

        /// <summary>
        /// Tests the Transient bit of SubType alone, whatever MainType is.
        /// </summary>
        [XmlIgnore]
        public bool IsRecordTransient => (SubType & RecordSubType.Transient) != 0;

        /// <summary>Records of waveform windows taken at triggers: triggered waveforms and transients.</summary>
        [XmlIgnore]
        public bool IsRecordTriggered => (SubType & (RecordSubType.Triggered | RecordSubType.Transient)) != 0;

        /// <summary>
        /// True when either inrush bit is set in SubType.
        /// </summary>
        [XmlIgnore]
        public bool IsRecordInrush => (SubType & (RecordSubType.Inrush | RecordSubType.InrushXt)) != 0;

        /// <summary>
        /// A value set in code wins and stays even when MainType changes later; without one, alarm
        /// tables and voltage event tables count as system records. As it is kept out of the XML, a
        /// loaded record always starts from the derived value.
        /// </summary>
        [XmlIgnore]
        public bool IsRecordSystem { get => _isRecordSystem ?? (MainType == RecordMainType.AlarmTable || MainType == RecordMainType.VoltageEventTable); set => _isRecordSystem = value; }

        /// <summary>
        /// Sets the start time after a record was cut or shifted, without touching the stop time.
        /// </summary>
        public void RepairActualStartTime(DateTime startTime) => ActualStartTime = startTime;

        /// <summary>
        /// Like RepairActualStartTime, goes through the property, so a change notification is
        /// raised and start time and interval count stay as they were.
        /// </summary>
        public void RepairActualStopTime(DateTime stopTime) => ActualStopTime = stopTime;

        /// <summary>
        /// Only the stored count changes; the times are not adjusted to match it.
        /// </summary>
        public void RepairNumberOfIntervals(int numberOfIntervals) => NumberOfIntervals = numberOfIntervals;

        /// <summary>
        /// Two records can be joined when they are of one kind and were made by one instrument with
        /// one interval length.
        /// </summary>
        public bool CanBeMergedWith(PQRecordProperties other)
        {
            // Null gives false before anything else is read. MainType and SubType must match
            // exactly, so a SubType of Triggered|Transient does not merge with Triggered alone.
            // The instruments go through IsSameDefinitionAs, and the settings are compared only by
            // interval duration and phase wiring; site and times are not looked at.
            return other != null && MainType == other.MainType && SubType == other.SubType &&
                   ActualInstrumentUsed.IsSameDefinitionAs(other.ActualInstrumentUsed) &&
                   ActualSettingsUsed.IntervalDuration == other.ActualSettingsUsed.IntervalDuration &&
                   ActualSettingsUsed.PhaseWiring == other.ActualSettingsUsed.PhaseWiring;
        }

        /// <summary>
        /// A copy that shares the site, instrument, settings and advanced properties.
        /// </summary>
        public PQRecordProperties GetShallowCopy()
        {
            // MemberwiseClone copies every field as it stands, so the copy keeps the same ID and
            // shares the site, sub-site, instrument, settings, advanced and e-meter objects and
            // the sample arrays with the source.
            var copy = (PQRecordProperties)MemberwiseClone();
            copy.ParentPQDataSingleRecord = null;
            copy.ClearPropertyChanged();
            return copy;
        }

        /// <summary>
        /// Appends this class's stored values to the base class's list. Sites, instruments and
        /// settings appear here only by their ID strings; the objects themselves are compared
        /// through GetDefinitions in Equals. A new stored property takes part in this list only
        /// when it is added here.
        /// </summary>
        protected override IEnumerable<object> GetValues()
        {
            return base.GetValues().Concat(new object[]
            {
                OriginalId, MainType, SubType, RecordComplexity, ActualStartTime, ActualStopTime, ProgramStartTime, ProgramStopTime,
                DateCreated, DateDownloaded, NumberOfIntervals, NumberOfChannels, NumberOfEvents, StartCause, StopCause,
                SiteID, SubSiteID, InstrumentID, SettingsID, FileVersion, SDFileName, OriginalPath, BinaryFileFolder, DownloadedBy,
                DownloadedWith, DownloadedUsingWindowsVersion, DownloadedAsEntryNo, EntryNumber, RecordedBy, GpsPosition, ClockType,
                SystemAlarmsContent, SamplesPerWfRecord, ActualSamplesPerWfRecord, NumberOfConsecutiveWf, OriginalInrushNumberOfSamples,
                SnapshotFrequencyHz, InrushTriggerTime, Slope, EventsCapture, AlarmCapture, InrushCapture, TransientsCapture, RvcCapture,
                SignallingCapture, EventsCaptureExtended, AlarmsCaptureExtended, HarmonicsCaptureType, OnlyVoltageHarmonicsIncludedInRecording,
                IsRecordCircular, CircularRecordFirstIpNumber, EnableCurrentDirectionPresentation, UserSpecifiedTDDCurrent, TDDAverageCurrent,
                InverterEfficiencyType, Profile, AdvancedProperties
            });
        }

        /// <summary>
        /// Equals and IsDeepCopyOf pair these up element by element, so both rely on the fixed
        /// order site, sub-site, instrument, settings.
        /// </summary>
        private IEnumerable<object> GetDefinitions()
        {
            return new object[] { ActualSiteUsed, ActualSubSiteUsed, ActualInstrumentUsed, ActualSettingsUsed };
        }

        public override bool Equals(object obj)
        {
            var other = obj as PQRecordProperties;
            // base.Equals decides first; then the same reference returns true at once, and
            // otherwise the four definitions must be equal one by one under their own Equals.
            return base.Equals(obj) && (ReferenceEquals(this, obj) || GetDefinitions().SequenceEqual(other.GetDefinitions()));
        }

        /// <summary>
        /// Left to the base class; Equals only adds conditions on top of base.Equals, so equal
        /// objects hash alike as long as the base pair agrees.
        /// </summary>
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Starts from GetShallowCopy, then gives the copy a new GUID ID and its own advanced and
        /// e-meter properties; the site, sub-site, instrument, settings and sample arrays stay
        /// shared with the source.
        /// </summary>
        public PQRecordProperties GetUniqueDeepCopy()
        {
            var copy = GetShallowCopy();
            copy.ID = Guid.NewGuid().ToString();
            copy.AdvancedProperties = AdvancedProperties.GetUniqueDeepCopy();
            // A null EmeterProperties stays null: the ?. skips the copy call and both casts pass
            // null through.
            copy.EmeterProperties = (PQEmeterProperties)((IUniqueDeepCopy)EmeterProperties)?.GetUniqueDeepCopy();
            return copy;
        }

        /// <summary>
        /// The site, instrument and settings are compared by value, as copies share or copy them.
        /// </summary>
        public bool IsDeepCopyOf(PQRecordProperties other)
        {
            // Each definition pair matches when both are null, or when the left one, cast to
            // PQDefinitionBase, IsSameDefinitionAs the right; a null on the left side alone gives
            // false. Zip pairs them in the order GetDefinitions fixes.
            return IsSameDefinitionAs(other) &&
                   GetDefinitions().Zip(other.GetDefinitions(), (a, b) => (a == null && b == null) || (a != null && ((PQDefinitionBase)a).IsSameDefinitionAs(b))).All(x => x);
        }

        /// <summary>
        /// The interface versions let generic code copy and compare without knowing the type; an
        /// object of another type reaches IsDeepCopyOf as null.
        /// </summary>
        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQRecordProperties);

        /// <summary>
        /// Reports the model type as a PQType value; kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.RecordProperties;
    }

    /// <summary>
    /// The trigger of a triggered record and any further name/value facts the parsers found.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRecordAdvancedProperties
    {
        /// <summary>
        /// XmlSerializer fills the read-only Properties collection by adding to it, so the field
        /// must already hold a collection before a file is read.
        /// </summary>
        private Collection<NameValuePair<string>> _properties = new Collection<NameValuePair<string>>();

        [XmlArrayItem(IsNullable = false)]
        public Collection<NameValuePair<string>> Properties => _properties;

        /// <summary>
        /// The value stored under a name in Properties, null when there is none; setting replaces it.
        /// </summary>
        [XmlIgnore]
        public string this[string name]
        {
            // Returns the value of the first pair with the name; a stored null value and a missing
            // name both give null.
            get => _properties.FirstOrDefault(p => p.Name == name)?.Value;
            set
            {
                // Removes only the first pair with that name and appends the new pair at the end,
                // so the name moves to the end of the list. Example: after Add("A","1") and
                // Add("A","2"), setting this["A"] = "3" leaves A=2, A=3, and this["A"] then
                // returns "2".
                var existing = _properties.FirstOrDefault(p => p.Name == name);
                if (existing != null)
                {
                    _properties.Remove(existing);
                }

                _properties.Add(new NameValuePair<string>(name, value));
            }
        }

        /// <summary>
        /// The trigger values are plain auto properties with no change notification; TriggerChannel
        /// and TriggerQuantity start at None and Empty.
        /// </summary>
        public TriggerSource TriggerSource { get; set; }
        public PVTriggerEnum TriggerSourcePV { get; set; }
        public TransientTriggerChannel TriggerSourcePVXt { get; set; }
        public TrigChannel TriggerChannel { get; set; } = TrigChannel.None;
        public QuantityInfo TriggerQuantity { get; set; } = QuantityInfo.Empty;
        public float TriggerValue { get; set; }
        public float TriggerThresholdValue { get; set; }
        public int TriggerSamplePosition { get; set; }
        public double TriggeredChannelMaxValue { get; set; }
        public double MaxCurrentValue { get; set; }
        public TransientTriggerChannelAll AllTransientChannels { get; set; }

        /// <summary>
        /// Appends without looking for an existing pair, so a name can occur more than once, and
        /// the indexer sees only the first.
        /// </summary>
        public void Add(string name, string value)
        {
            _properties.Add(new NameValuePair<string>(name, value));
        }

        public PQRecordAdvancedProperties GetUniqueDeepCopy()
        {
            // MemberwiseClone copies the trigger values; the pair list is then replaced by a new
            // one built from a snapshot, so Add or the indexer on one side never changes the other
            // side's list.
            var copy = (PQRecordAdvancedProperties)MemberwiseClone();
            copy._properties = new Collection<NameValuePair<string>>(_properties.ToList());
            return copy;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PQRecordAdvancedProperties;
            // Null or another type gives false. All trigger values must match, and the pairs are
            // compared in order as Name=Value strings, so [A=1, B=2] and [B=2, A=1] are not equal.
            return other != null && TriggerSource == other.TriggerSource && TriggerSourcePV == other.TriggerSourcePV &&
                   TriggerSourcePVXt == other.TriggerSourcePVXt && TriggerChannel == other.TriggerChannel &&
                   Equals(TriggerQuantity, other.TriggerQuantity) && TriggerValue == other.TriggerValue &&
                   TriggerThresholdValue == other.TriggerThresholdValue && TriggerSamplePosition == other.TriggerSamplePosition &&
                   TriggeredChannelMaxValue == other.TriggeredChannelMaxValue && MaxCurrentValue == other.MaxCurrentValue &&
                   AllTransientChannels == other.AllTransientChannels &&
                   Properties.Select(p => p.Name + "=" + p.Value).SequenceEqual(other.Properties.Select(p => p.Name + "=" + p.Value));
        }

        /// <summary>
        /// Equal objects hold lists of the same length, so this count agrees with Equals.
        /// </summary>
        public override int GetHashCode() => Properties.Count;
    }
}
