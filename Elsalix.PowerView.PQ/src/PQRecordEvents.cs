/*
 * Models the event-like items of a power-quality record for XmlSerializer: alarms, signalling
 * events, rapid voltage changes and transients, plus energy totals, voltage quality settings and
 * the event arguments that report PQData changes. The event classes share PQRecordItemBase. It
 * gives every instance a fresh GUID ID and compares items by the ordered values each subclass
 * appends in GetValues. Each GetUniqueDeepCopy starts from CopyWithNewId and then replaces the
 * lists and sub-event collections the class owns. Signalling and RVC events nest sub-events, and
 * their comparison and copying recurse into those children.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    // Alarms, signalling events, rapid voltage changes, transients, energy totals and the voltage
    // quality settings of a record (PQData.xsd model), with the event data of PQData.

    /// <summary>
    /// Base of the event-like classes here: ID, Number, times, PropertyChanged, and value equality
    /// over GetValues.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public abstract class PQRecordItemBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Each new instance gets its own GUID string; when XmlSerializer reads a file, it replaces
        /// this with the stored attribute after construction.
        /// </summary>
        [XmlAttribute] public string ID { get; set; } = Guid.NewGuid().ToString();
        [XmlAttribute] public ulong Number { get; set; }
        [XmlAttribute] public DateTime StartTime { get; set; }
        [XmlAttribute] public DateTime EndTime { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// SequenceEqual compares position by position, so overrides must append their values after
        /// the base ones in a fixed order.
        /// </summary>
        protected virtual IEnumerable<object> GetValues()
        {
            yield return Number;
            yield return StartTime;
            yield return EndTime;
        }

        /// <summary>
        /// ID is left out, so a copy made by GetUniqueDeepCopy still matches its source here; null,
        /// or an object of another runtime type, gives false before any value is read.
        /// </summary>
        public bool IsDeepCopyOf(object other)
        {
            var item = other as PQRecordItemBase;
            return item != null && item.GetType() == GetType() && GetValues().SequenceEqual(item.GetValues());
        }

        /// <summary>
        /// Equality needs matching values and the same ID, so a unique deep copy passes
        /// IsDeepCopyOf but is not Equals to its source.
        /// </summary>
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || (IsDeepCopyOf(obj) && ((PQRecordItemBase)obj).ID == ID);

        /// <summary>
        /// Hashes on ID alone, which agrees with Equals because equal items share an ID; changing
        /// ID while the item sits in a hash set leaves it under the old hash.
        /// </summary>
        public override int GetHashCode() => ID?.GetHashCode() ?? base.GetHashCode();

        /// <summary>
        /// MemberwiseClone also copies the event field, so clearing PropertyChanged keeps the
        /// source's handlers from firing for the copy; other reference fields still point at the
        /// source's objects until a subclass replaces them.
        /// </summary>
        protected T CopyWithNewId<T>() where T : PQRecordItemBase
        {
            var copy = (T)MemberwiseClone();
            copy.ID = Guid.NewGuid().ToString();
            copy.PropertyChanged = null;
            return copy;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQAlarm : PQRecordItemBase, IUniqueDeepCopy, ISupportUnitPrefixScaling
    {
        public QuantityInfo QuantityInfo { get; set; } = QuantityInfo.Empty;
        public UnitInfo UnitInfo { get; set; } = UnitInfo.Empty;
        [XmlAttribute] public AlarmType Type { get; set; }
        [XmlAttribute] public ulong TypeCode { get; set; }
        [XmlAttribute] public double ThresholdValue { get; set; }
        [XmlAttribute] public double RecordedExtremeValue { get; set; }
        [XmlAttribute] public double TriggerDelayInMs { get; set; }
        [XmlAttribute] public bool IsSystemAlarm { get; set; }

        /// <summary>
        /// Follows XmlSerializer's Specified pattern, so QuantityInfo is written only when it is
        /// set and is not the shared Empty instance; the test is by reference, not by value.
        /// </summary>
        [XmlIgnore]
        public bool QuantityInfoSpecified => QuantityInfo != null && !ReferenceEquals(QuantityInfo, QuantityInfo.Empty);

        /// <summary>
        /// For example, times 1.5 s apart give 1500; the value is negative when EndTime precedes
        /// StartTime.
        /// </summary>
        [XmlIgnore]
        public double DurationMs => (EndTime - StartTime).TotalMilliseconds;

        /// <summary>
        /// Magnitude of the extreme, whichever its sign: -230.5 gives 230.5.
        /// </summary>
        public double MaxAbsoluteValue => Math.Abs(RecordedExtremeValue);

        public double AvgAbsoluteValue => Math.Abs(RecordedExtremeValue);

        /// <summary>
        /// Both numbers are scaled together so the extreme stays comparable with the threshold;
        /// with factor 0.001, 23000 and 25000 become 23 and 25.
        /// </summary>
        public void Rescale(double scaleFactor)
        {
            RecordedExtremeValue *= scaleFactor;
            ThresholdValue *= scaleFactor;
        }

        /// <summary>
        /// Changes only the unit's prefix; the stored numbers are untouched, and Rescale is what
        /// changes them.
        /// </summary>
        public void ChangePrefix(UnitPrefix unitPrefix) => UnitInfo = UnitInfo.SetUnitPrefix(unitPrefix);

        /// <summary>
        /// QuantityInfo and UnitInfo are compared through their own Equals by SequenceEqual's
        /// default comparer.
        /// </summary>
        protected override IEnumerable<object> GetValues() =>
            base.GetValues().Concat(new object[] { QuantityInfo, UnitInfo, Type, TypeCode, ThresholdValue, RecordedExtremeValue, TriggerDelayInMs, IsSystemAlarm });

        /// <summary>
        /// An alarm owns no collections, so the base clone with a new ID is a complete copy.
        /// </summary>
        public PQAlarm GetUniqueDeepCopy() => CopyWithNewId<PQAlarm>();

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();
    }

    /// <summary>
    /// A ripple-control signal seen on a phase; group events hold the single ones in SubEvents.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQSignallingEvent : PQRecordItemBase, IUniqueDeepCopy, ITypeInfo
    {
        /// <summary>
        /// A writable backing field behind a get-only property, so that GetUniqueDeepCopy can give
        /// the copy its own collection while XmlSerializer fills the existing one on read.
        /// </summary>
        private Collection<PQSignallingEvent> _subEvents = new Collection<PQSignallingEvent>();

        [XmlAttribute] public EventType Type { get; set; }
        [XmlAttribute] public ulong TypeCode { get; set; }
        [XmlAttribute] public PhaseType PhaseType { get; set; }
        [XmlAttribute] public byte PhaseNo { get; set; }
        [XmlAttribute] public double RecordedValue { get; set; }
        [XmlAttribute] public Unit Unit { get; set; } = Unit.Volts;
        [XmlAttribute] public UnitPrefix UnitPrefix { get; set; }
        [XmlAttribute] public double SigFreq { get; set; }
        /// <summary>The record's flag, on the event and its sub-events.</summary>
        [XmlAttribute] public int Flag { get; set; }
        /// <summary>The trigger mask of the record: the <see cref="Trigger"/> channels that triggered.</summary>
        [XmlAttribute] public int TriggeredPhase { get; set; }
        /// <summary>Whether this sub-event's channel is one that triggered the event.</summary>
        [XmlAttribute] public bool IsTriggering { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The signalling level the instrument recorded over the event, one value per time stamp
        /// of TimeAxis; null when the record holds none.
        /// </summary>
        public float[] Values { get; set; }

        public PQTimeAxis TimeAxis { get; set; }

        /// <summary>One flag per packet of the event (0 when the packet is valid).</summary>
        public List<int> Flags { get; set; } = new List<int>();

        /// <summary>
        /// The channels of a signalling record: signal 1 on phases (lines) 1..3, signal 2 on 1..3.
        /// </summary>
        [Flags]
        public enum Trigger
        {
            /// <summary>
            /// Bits are OR-ed into TriggeredPhase; for example, 2 | 8 = 10 means Phase1 and
            /// Sig2Phase1 triggered.
            /// </summary>
            Phase0 = 1,
            Phase1 = 2,
            Phase2 = 4,
            Sig2Phase1 = 8,
            Sig2Phase2 = 16,
            Sig2Phase3 = 32,
        }

        [XmlIgnore]
        public QuantityType QuantityType => QuantityType.Signaling;

        /// <summary>
        /// The phases that triggered the event: those of its triggering sub-events, each once; an
        /// event without sub-events gives its own phase.
        /// </summary>
        public IEnumerable<Tuple<PhaseType, int>> GetTriggeredPhase()
        {
            // Without sub-events, the event itself counts even when its IsTriggering is false;
            // with sub-events but none triggering, the result is empty.
            var events = SubEvents.Count == 0 ? new[] { this } : SubEvents.Where(e => e.IsTriggering);
            // Tuples compare by value, so two triggering sub-events on the same phase type and
            // number give one entry.
            return events.Select(e => Tuple.Create(e.PhaseType, (int)e.PhaseNo)).Distinct();
        }

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQSignallingEvent> SubEvents => _subEvents;

        /// <summary>
        /// This overload always marks the sub-event as triggering, whatever the record's trigger
        /// mask says.
        /// </summary>
        public void AddSubEvent(PQSignallingEvent subEvent)
        {
            subEvent.IsTriggering = true;
            SubEvents.Add(subEvent);
        }

        /// <summary>
        /// Adds the sub-event of one channel; it triggers when the record's trigger mask holds the channel.
        /// </summary>
        public void AddSubEvent(PQSignallingEvent subEvent, int trigger, Trigger channel)
        {
            // With trigger 10, channel Sig2Phase1 (8) gives 10 & 8 = 8 and so triggers, while
            // Phase2 (4) gives 0 and does not.
            subEvent.IsTriggering = (trigger & (int)channel) != 0;
            SubEvents.Add(subEvent);
        }

        /// <summary>
        /// Flags are joined into one string so the list compares by content ([0, 1] becomes "0,1");
        /// the sub-event count comes before their flattened values, which keeps trees with
        /// different child counts apart. Values and TimeAxis are not compared.
        /// </summary>
        protected override IEnumerable<object> GetValues() =>
            base.GetValues().Concat(new object[] { Type, TypeCode, PhaseType, PhaseNo, RecordedValue, Unit, UnitPrefix, SigFreq, Flag, TriggeredPhase, IsTriggering, string.Join(",", Flags), Description, SubEvents.Count })
                .Concat(SubEvents.SelectMany(s => s.GetValues()));

        public PQSignallingEvent GetUniqueDeepCopy()
        {
            var copy = CopyWithNewId<PQSignallingEvent>();
            // A new Flags list, so that adding flags to the copy leaves the source's list
            // unchanged.
            copy.Flags = new List<int>(Flags);
            // Each sub-event is copied recursively and gets its own new ID; the Values array and
            // TimeAxis stay the same objects as the source's.
            copy._subEvents = new Collection<PQSignallingEvent>(SubEvents.Select(s => s.GetUniqueDeepCopy()).ToList());
            return copy;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        [XmlIgnore]
        public PQType PQType => PQType.SignallingEvent;
    }

    /// <summary>
    /// A rapid voltage change: the steady-state and the largest change of the voltage.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRvc : PQRecordItemBase, IUniqueDeepCopy, ITypeInfo
    {
        /// <summary>
        /// Same owned-collection pattern as the signalling event, so the copy can get its own
        /// sub-event tree.
        /// </summary>
        private Collection<PQRvc> _subEvents = new Collection<PQRvc>();

        /// <summary>
        /// Defaults to a rapid voltage change, so an item built in code without a type already
        /// carries one.
        /// </summary>
        [XmlAttribute] public EventType Type { get; set; } = EventType.RapidVoltageChange;
        [XmlAttribute] public PhaseType Phase { get; set; }
        [XmlAttribute] public byte PhaseNo { get; set; }
        [XmlAttribute] public double DuMax { get; set; }
        [XmlAttribute] public double DuSs { get; set; }
        public UnitInfo UnitInfo { get; set; } = UnitInfo.Empty;

        /// <summary>
        /// Plain difference of the base times, so it is negative when EndTime precedes StartTime.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration => EndTime - StartTime;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQRvc> SubEvents => _subEvents;

        /// <summary>
        /// Count first, then every sub-event's values in order, as in the signalling event.
        /// </summary>
        protected override IEnumerable<object> GetValues() =>
            base.GetValues().Concat(new object[] { Type, Phase, PhaseNo, DuMax, DuSs, UnitInfo, SubEvents.Count }).Concat(SubEvents.SelectMany(s => s.GetValues()));

        /// <summary>
        /// Sub-events are copied recursively with new IDs; UnitInfo stays the same object as the
        /// source's.
        /// </summary>
        public PQRvc GetUniqueDeepCopy()
        {
            var copy = CopyWithNewId<PQRvc>();
            copy._subEvents = new Collection<PQRvc>(SubEvents.Select(s => s.GetUniqueDeepCopy()).ToList());
            return copy;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        [XmlIgnore]
        public PQType PQType => PQType.Rvc;
    }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQTransient : PQRecordItemBase, IUniqueDeepCopy, ITypeInfo
    {
        /// <summary>
        /// Defaults to Transient, so an item built in code without a type already carries one.
        /// </summary>
        [XmlAttribute] public EventType Type { get; set; } = EventType.Transient;
        [XmlAttribute] public DateTime TriggerTime { get; set; }
        [XmlAttribute] public PV.TransientTriggerChannel TransientTriggerChannel { get; set; }
        [XmlAttribute] public double Level { get; set; }
        [XmlAttribute] public byte PhaseNo { get; set; }

        /// <summary>
        /// TriggerTime and the trigger channel take part in comparison along with the base times.
        /// </summary>
        protected override IEnumerable<object> GetValues() =>
            base.GetValues().Concat(new object[] { Type, TriggerTime, TransientTriggerChannel, Level, PhaseNo });

        public PQTransient GetUniqueDeepCopy() => CopyWithNewId<PQTransient>();

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        [XmlIgnore]
        public PQType PQType => PQType.Transient;
    }

    /// <summary>
    /// Energy totals of a record.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRecordEnergy
    {
        [XmlAttribute] public double ActiveEnergyPositive { get; set; }
        [XmlAttribute] public double ActiveEnergyNegative { get; set; }
        [XmlAttribute] public double ReactiveEnergyPositive { get; set; }
        [XmlAttribute] public double ReactiveEnergyNegative { get; set; }

        /// <summary>
        /// All fields are doubles, so this clone shares nothing with the source.
        /// </summary>
        public PQRecordEnergy GetShallowCopy() => (PQRecordEnergy)MemberwiseClone();

        public override bool Equals(object obj)
        {
            var other = obj as PQRecordEnergy;
            // Exact double comparison: totals that differ in the last bit count as different.
            return other != null && ActiveEnergyPositive == other.ActiveEnergyPositive && ActiveEnergyNegative == other.ActiveEnergyNegative &&
                   ReactiveEnergyPositive == other.ReactiveEnergyPositive && ReactiveEnergyNegative == other.ReactiveEnergyNegative;
        }

        /// <summary>
        /// Hashes one field that Equals also compares, so equal objects always hash alike.
        /// </summary>
        public override int GetHashCode() => ActiveEnergyPositive.GetHashCode();
    }

    /// <summary>
    /// The standard and criteria a record's voltage quality is judged by, with the 10-second
    /// frequency channel that the standards read.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQVoltageQualityData : IUniqueDeepCopy, ITypeInfo
    {
        private List<PQCriteria> _criteriaList = new List<PQCriteria>();
        private List<PQCriteria> _en50160CriteriaList = new List<PQCriteria>();

        /// <summary>
        /// Defaults to EN50160, with interruptions counting as long from 3 minutes and flagged
        /// intervals ignored.
        /// </summary>
        [XmlAttribute] public PQStandard PQStandard { get; set; } = PQStandard.EN50160;

        /// <summary>
        /// Duration from which an interruption counts as long; written in seconds.
        /// </summary>
        [XmlIgnore]
        public TimeSpan LongInterruptionThreshold { get; set; } = TimeSpan.FromMinutes(3);

        /// <summary>
        /// The XML attribute holds seconds: the 3-minute default is written as 180, and reading 180
        /// restores 3 minutes.
        /// </summary>
        [XmlAttribute("LongInterruptionThreshold")]
        public double LongInterruptionThresholdSeconds { get => LongInterruptionThreshold.TotalSeconds; set => LongInterruptionThreshold = TimeSpan.FromSeconds(value); }

        [XmlAttribute] public bool ShouldIgnoreFlaggedIntervals { get; set; } = true;
        [XmlAttribute] public bool ShouldIgnoreInterrrupts { get; set; }

        /// <summary>
        /// A get-only property over a replaceable field: XmlSerializer adds into the existing list,
        /// and GetUniqueDeepCopy swaps in a new one.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public List<PQCriteria> CriteriaList => _criteriaList;

        /// <summary>
        /// The EN 50160 defaults last used; PQDataFileSerializer leaves them out of the file.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public List<PQCriteria> En50160CriteriaList => _en50160CriteriaList;

        public PQChannel Frequency10sIntervals { get; set; }

        public PQChannel Frequency10sEventFlags { get; set; }

        /// <summary>
        /// En50160CriteriaList is not compared, so two settings that differ only in the stored
        /// defaults are equal; the channels go through static Equals, so two null channels match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as PQVoltageQualityData;
            return other != null && PQStandard == other.PQStandard && LongInterruptionThreshold == other.LongInterruptionThreshold &&
                   ShouldIgnoreFlaggedIntervals == other.ShouldIgnoreFlaggedIntervals && ShouldIgnoreInterrrupts == other.ShouldIgnoreInterrrupts &&
                   CriteriaList.SequenceEqual(other.CriteriaList) && Equals(Frequency10sIntervals, other.Frequency10sIntervals) &&
                   Equals(Frequency10sEventFlags, other.Frequency10sEventFlags);
        }

        /// <summary>
        /// PQStandard is compared by Equals, so equal objects share this hash.
        /// </summary>
        public override int GetHashCode() => PQStandard.GetHashCode();

        public PQVoltageQualityData GetUniqueDeepCopy()
        {
            var copy = (PQVoltageQualityData)MemberwiseClone();
            // Both criteria lists get new lists of copied elements, so editing a copy's criteria
            // leaves the source's criteria unchanged.
            copy._criteriaList = CriteriaList.Select(c => c.GetUniqueDeepCopy()).ToList();
            copy._en50160CriteriaList = En50160CriteriaList.Select(c => c.GetUniqueDeepCopy()).ToList();
            // Null channels stay null; others are replaced by their own unique copies.
            copy.Frequency10sIntervals = Frequency10sIntervals?.GetUniqueDeepCopy();
            copy.Frequency10sEventFlags = Frequency10sEventFlags?.GetUniqueDeepCopy();
            return copy;
        }

        /// <summary>
        /// Compares the standard, the threshold and, pairwise, the criteria through their
        /// IsDeepCopyOf; counts are checked first because Zip stops at the shorter list.
        /// </summary>
        public bool IsDeepCopyOf(object obj)
        {
            var other = obj as PQVoltageQualityData;
            return other != null && PQStandard == other.PQStandard && LongInterruptionThreshold == other.LongInterruptionThreshold &&
                   CriteriaList.Count == other.CriteriaList.Count && CriteriaList.Zip(other.CriteriaList, (a, b) => a.IsDeepCopyOf(b)).All(x => x);
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        [XmlIgnore]
        public PQType PQType => PQType.VoltageQualityData;
    }

    public class PQDataEventArgs : EventArgs
    {
        /// <summary>
        /// The tag is optional and defaults to null.
        /// </summary>
        public PQDataEventArgs(PQData pqData, object tag = null)
        {
            PQData = pqData;
            Tag = tag;
        }

        public PQData PQData { get; }

        public object Tag { get; }
    }

    /// <summary>
    /// Names the object of a PQData that was added, removed or changed, and the property.
    /// </summary>
    public class PQDataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored as given, with no checks.
        /// </summary>
        public PQDataChangedEventArgs(object changedObject, string propertyName)
        {
            ChangedObject = changedObject;
            PropertyName = propertyName;
        }

        public object ChangedObject { get; }

        public string PropertyName { get; }
    }

    public class PQDataListChangedEventArgs : PQDataChangedEventArgs
    {
        /// <summary>
        /// Adds the position in the list of the item that was added, removed or changed.
        /// </summary>
        public PQDataListChangedEventArgs(object item, string propertyName, int index) : base(item, propertyName)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
