/*
 * Holds one record's measured data as a serialisable object graph, with filtered views, event
 * regrouping, equality and deep copies over it. Channels live in a private collection that sets
 * each channel's ParentRecord on insert, so every route in, including allocation, the sample
 * writers and deep copies, links the channel back to this record. The other collections are
 * exposed by reference and changed through their own methods. Flags are a never-null int array
 * that reaches XML only through BinaryFlags. Equality walks every collection item by item, and
 * IsDeepCopyOf repeats that walk using each item's own deep-copy check.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// The recorded content of one record: channels with their measurements, scalars, vectors,
    /// events, alarms, flags and the voltage-quality settings. Part of the PQData.xsd model.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQRecord : INotifyPropertyChanged, IUniqueDeepCopy, ITypeInfo, IFlagArrayProvider
    {
        /// <summary>
        /// Readonly, and created in the constructor with this record as parent. The other
        /// collection fields are writable only so that GetUniqueDeepCopyBase can put its copies in.
        /// </summary>
        private readonly PQChannelCollection _channels;
        private List<ScalarValue> _allScalars = new List<ScalarValue>();
        /// <summary>
        /// Never serialised; see PQScalars.
        /// </summary>
        private readonly List<ScalarValue> _scalars = new List<ScalarValue>();
        private List<VectorValue> _vectors = new List<VectorValue>();
        private Collection<PQEvent> _eventGroups = new Collection<PQEvent>();
        private Collection<PQSignallingEvent> _signallingEventGroups = new Collection<PQSignallingEvent>();
        private Collection<PQRvc> _rvcGroups = new Collection<PQRvc>();
        private Collection<PQAlarm> _alarms = new Collection<PQAlarm>();
        private Collection<PQTransient> _transients = new Collection<PQTransient>();
        private Collection<PQInrush> _inrushList = new Collection<PQInrush>();
        private List<ConnectionCheckValue> _connectionCheck = new List<ConnectionCheckValue>();
        private PQSystemAlarms _systemAlarms = new PQSystemAlarms();
        private PQVoltageQualityData _voltageQualityData = new PQVoltageQualityData();
        private PQRecordEnergy _recordEnergy;
        /// <summary>
        /// Starts empty, and the Flags and BinaryFlags setters keep it non-null. Compare, GetFlags
        /// and the copy rely on that.
        /// </summary>
        private int[] _flags = new int[0];

        /// <summary>
        /// Not serialised and not carried over by the deep copy, so a copy's link is null.
        /// </summary>
        [XmlIgnore]
        public PQDataSingleRecord ParentPQDataSingleRecord;

        public PQRecord()
        {
            _channels = new PQChannelCollection(this);
        }

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQChannel> PQChannels => _channels;

        [XmlArrayItem("ScalarValue", IsNullable = false)]
        public List<ScalarValue> PQAllScalars => _allScalars;

        /// <summary>
        /// The scalars of the window a view has selected from PQAllScalars; not written to the file.
        /// </summary>
        [XmlIgnore]
        public List<ScalarValue> PQScalars => _scalars;

        [XmlArrayItem(IsNullable = false)]
        public List<VectorValue> PQVectors => _vectors;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQEvent> PQEventGroups => _eventGroups;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQSignallingEvent> PQSignallingEventGroups => _signallingEventGroups;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQRvc> PQRvcGroups => _rvcGroups;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQAlarm> PQAlarms => _alarms;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQTransient> PQTransients => _transients;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQInrush> PQInrushList => _inrushList;

        [XmlArrayItem(IsNullable = false)]
        public List<ConnectionCheckValue> PQConnectionCheck => _connectionCheck;

        public PQSystemAlarms PQSystemAlarms { get => _systemAlarms; set { _systemAlarms = value; OnPropertyChanged(nameof(PQSystemAlarms)); } }

        public PQVoltageQualityData PQVoltageQualityData { get => _voltageQualityData; set { _voltageQualityData = value; OnPropertyChanged(nameof(PQVoltageQualityData)); } }

        public PQRecordEnergy PQRecordEnergy { get => _recordEnergy; set { _recordEnergy = value; OnPropertyChanged(nameof(PQRecordEnergy)); } }

        /// <summary>
        /// The instrument's flag word of each interval; written through BinaryFlags.
        /// </summary>
        [XmlIgnore]
        public int[] Flags { get => _flags; set { _flags = value ?? new int[0]; OnPropertyChanged(nameof(Flags)); } }

        public BinaryData BinaryFlags
        {
            // Returning null when there are no flags lets XmlSerializer leave the element out.
            get => _flags.Length > 0 ? new BinaryData(_flags) : null;
            // A null value, or an array of another element type, leaves the flags empty. Unlike
            // Flags, this setter raises no PropertyChanged.
            set => _flags = value?.ToArray() as int[] ?? new int[0];
        }

        [XmlIgnore]
        public IFlagArrayProvider FlagsProvider => this;

        /// <summary>
        /// The record's flags serve every quantity but the 10 s frequency, whose measurement holds
        /// one flag per 10 s value (none when it carries no flags).
        /// </summary>
        public int[] GetFlags(QuantityInfo qInfo) => qInfo != null && qInfo == _voltageQualityData?.Frequency10sIntervals?.QuantityInfo
            ? _voltageQualityData.Frequency10sIntervals.PQMeasurements.First().Flags ?? new int[0] : _flags;

        #region Channels and measurements

        public void AddChannel(PQChannel channel) => PQChannels.Add(channel);

        public void AddChannels(IEnumerable<PQChannel> channels)
        {
            // The sequence is copied first, so a query over PQChannels itself can be passed
            // without changing the collection while it is being enumerated.
            foreach (var channel in channels.ToList())
            {
                PQChannels.Add(channel);
            }
        }

        public void RemoveChannel(PQChannel channel) => PQChannels.Remove(channel);

        public void RemoveChannels(Predicate<QuantityInfo> match)
        {
            // Matches are collected before removal because removing during enumeration would
            // throw. Each removal goes through RemoveItem, which unlinks the channel.
            foreach (var channel in PQChannels.Where(c => match(c.QuantityInfo)).ToList())
            {
                PQChannels.Remove(channel);
            }
        }

        /// <summary>
        /// Returns the first match in insertion order, or null when none matches.
        /// </summary>
        public PQChannel FindChannel(Predicate<PQChannel> match) => PQChannels.FirstOrDefault(c => match(c));

        public SmartQIList<PQChannel> GetChannels(Predicate<PQChannel> match)
        {
            var result = new SmartQIList<PQChannel>();
            result.AddRange(PQChannels.Where(c => match(c)));
            return result;
        }

        public SmartQIList<PQChannel> GetChannels(Predicate<QuantityInfo> match) => GetChannels(c => match(c.QuantityInfo));

        /// <summary>
        /// An empty list of types matches nothing and gives an empty list.
        /// </summary>
        public SmartQIList<PQChannel> GetChannels(params QuantityType[] quantityTypes) => GetChannels(c => quantityTypes.Contains(c.QuantityInfo.QuantityType));

        public SmartPQMList GetMeasurements() => new SmartPQMList(PQChannels.SelectMany(c => c.PQMeasurements));

        public SmartPQMList GetMeasurements(Predicate<QuantityInfo> match) => new SmartPQMList(PQChannels.Where(c => match(c.QuantityInfo)).SelectMany(c => c.PQMeasurements));

        public SmartPQMList GetMeasurements(Predicate<PQMeasurement> match) => new SmartPQMList(GetMeasurements().Where(m => match(m)));

        public SmartPQMList GetMeasurements(Predicate<QuantityInfo> quantityMatch, Predicate<IntervalType> intervalMatch) => new SmartPQMList(GetMeasurements(quantityMatch).Where(m => intervalMatch(m.IntervalType)));

        /// <summary>
        /// The typed lambda parameter selects the Predicate&lt;QuantityInfo&gt; overload. An
        /// untyped one would be ambiguous with Predicate&lt;PQMeasurement&gt;.
        /// </summary>
        public SmartPQMList GetMeasurements(params QuantityType[] quantityTypes) => GetMeasurements((QuantityInfo q) => quantityTypes.Contains(q.QuantityType));

        /// <summary>
        /// Uses the static object.Equals, so a null quantityInfo matches channels whose
        /// QuantityInfo is null.
        /// </summary>
        public SmartPQMList GetMeasurements(QuantityInfo quantityInfo) => GetMeasurements((QuantityInfo q) => Equals(q, quantityInfo));

        public SmartPQMList GetMeasurements(QuantityType quantityType, PhaseType phaseType) => GetMeasurements((QuantityInfo q) => q.QuantityType == quantityType && q.PhaseType == phaseType);

        public SmartPQMList GetMeasurements(QuantityType quantityType, PhaseType phaseType, int phaseNumber) => GetMeasurements((QuantityInfo q) => q.QuantityType == quantityType && q.PhaseType == phaseType && q.PhaseNumber == phaseNumber);

        /// <summary>
        /// Creates one channel for each channel definition of the parsed data, with the (empty)
        /// measurements its definition holds, in slot order, as the parsers fill them by slot.
        /// </summary>
        public void AllocateChannels(IntermediateData pqIntermediateData)
        {
            // Without channel definitions nothing is allocated, and the record keeps the channels
            // it already has.
            if (pqIntermediateData.ChannelDefinitions == null)
            {
                return;
            }

            foreach (var definition in pqIntermediateData.ChannelDefinitions)
            {
                var channel = new PQChannel(definition.QuantityInfo);
                // The measurement count, each slot's interval type and its unit all come from the
                // definition and the parsed data. Each unit depends on the data's main type and on
                // the slot's interval type.
                for (int i = 0; i < definition.GetMeasurementsPerChannel(pqIntermediateData); i++)
                {
                    var intervalType = definition.GetIntervalType(pqIntermediateData, i);
                    channel.PQMeasurements.Add(new PQMeasurement(intervalType, new UnitInfo(definition.GetUnit(pqIntermediateData.Properties.MainType, intervalType))));
                }
                AddChannel(channel);
            }
        }

        /// <summary>
        /// The measurement that holds a channel definition's samples; channel and measurement are
        /// created on first use.
        /// </summary>
        private PQMeasurement GetOrAddMeasurement(PQChannelDefinition chanDef)
        {
            // Channels are matched by QuantityInfo equality, not by reference, so a definition
            // finds a channel allocated for an equal quantity.
            var channel = FindChannel(c => Equals(c.QuantityInfo, chanDef.QuantityInfo));
            if (channel == null)
            {
                channel = new PQChannel(chanDef.QuantityInfo);
                AddChannel(channel);
            }

            // Only the first measurement is ever written here. A channel created here gets an
            // Undefined-interval measurement in the definition's unit.
            if (channel.PQMeasurements.Count == 0)
            {
                channel.AddMeasurement(new PQMeasurement(IntervalType.Undefined, chanDef.UnitInfo));
            }

            return channel.PQMeasurements[0];
        }

        public void SetMeasurementData(float[] values, PQChannelDefinition chanDef)
        {
            GetOrAddMeasurement(chanDef).SetData(values);
        }

        /// <summary>
        /// Writes length values to the samples from offset on, e.g. one waveform of a longer record.
        /// </summary>
        public void CopyPartialValues(float[] values, PQChannelDefinition chanDef, int offset, int length)
        {
            var measurement = GetOrAddMeasurement(chanDef);
            // Stops at whichever limit comes first. With offset 100, length 50 and 40 values,
            // positions 100 to 139 are written.
            for (int i = 0; i < length && i < values.Length; i++)
            {
                measurement.AddItem(offset + i, values[i]);
            }
        }

        /// <summary>
        /// Measurements, scalars, vectors and alarms whose quantity matches, for UnitPrefixCalculator.
        /// </summary>
        public IEnumerable<ISupportUnitPrefixScaling> GetAllQuantitiesWhichSupportScalingFiltered(Predicate<QuantityInfo> match)
        {
            // Items without a QuantityInfo are dropped before match runs, so match never sees
            // null. The list is built at call time.
            return GetMeasurements().Cast<ISupportUnitPrefixScaling>().Concat(PQAllScalars).Concat(PQVectors).Concat(PQAlarms)
                .Where(v => v.QuantityInfo != null && match(v.QuantityInfo)).ToList();
        }

        #endregion

        #region Scalars, vectors and events

        public void AddScalar(ScalarValue scalar) => PQAllScalars.Add(scalar);

        public void AddVector(VectorValue vector) => PQVectors.Add(vector);

        /// <summary>
        /// Built over PQAllScalars, not over the PQScalars window.
        /// </summary>
        public SmartQUList<ScalarValue> GetScalars() => new SmartQUList<ScalarValue>(PQAllScalars);

        public SmartQUList<ScalarValue> GetScalarsByCriteria(Predicate<QuantityInfo> match) => GetScalars().FilterByQuantity(match);

        public SmartQUList<VectorValue> GetVectors() => new SmartQUList<VectorValue>(PQVectors);

        public SmartQUList<VectorValue> GetVectorsByCriteria(Predicate<QuantityInfo> match) => GetVectors().FilterByQuantity(match);

        /// <summary>
        /// The events inside all event groups, in start-time order.
        /// </summary>
        public List<PQEvent> GetAllSubEvents()
        {
            // OrderBy is stable, so events with the same start keep their group order.
            return PQEventGroups.SelectMany(g => g.SubEvents).OrderBy(e => e.StartTime).ToList();
        }

        /// <summary>
        /// Regroups the record's events: the groups are replaced by one group per start time, each
        /// holding the events that start then (Presentation regroups the record's own sub-events with it).
        /// </summary>
        public void AddEventsAndGroupByStartTime(IEnumerable<PQEvent> events)
        {
            // The input is copied before the groups are cleared, so a lazy query over
            // PQEventGroups still yields its events. Existing groups are dropped, not merged.
            var all = events.ToList();
            PQEventGroups.Clear();
            foreach (var sameStart in all.GroupBy(e => e.StartTime).OrderBy(g => g.Key))
            {
                // Example: events starting at t1, t1 and t2 give two groups. The first spans from
                // t1 to the later of its two events' end times.
                var group = new PQEvent { Type = EventType.EventGroup, StartTime = sameStart.Key, EndTime = sameStart.Max(e => e.EndTime) };
                foreach (var singleEvent in sameStart)
                {
                    group.AddSubEvent(singleEvent);
                }

                PQEventGroups.Add(group);
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Equals and deep copy

        private static bool SameItems<T>(IList<T> a, IList<T> b, Func<T, T, bool> same)
        {
            // Counts are compared first because Zip stops at the shorter list. A pair is equal
            // when both sides are the same reference, including both null; a null on one side only
            // is unequal.
            return a.Count == b.Count && a.Zip(b, (x, y) => ReferenceEquals(x, y) || (x != null && same(x, y))).All(r => r);
        }

        private bool Compare(PQRecord other, bool deep)
        {
            if (other == null)
            {
                return false;
            }

            // The deep comparison asks each item that supports IUniqueDeepCopy whether it is a
            // deep copy of its counterpart, and uses Equals for the rest. The shallow comparison
            // uses Equals throughout.
            Func<object, object, bool> same = deep ? ((x, y) => x is IUniqueDeepCopy c ? c.IsDeepCopyOf(y) : x.Equals(y)) : (x, y) => x.Equals(y);

            // Voltage-quality data, record energy and system alarms use Equals in both modes, and
            // system alarms are compared only by their number of system events.
            return SameItems(PQChannels, other.PQChannels, same) && SameItems(PQAllScalars, other.PQAllScalars, same) &&
                   SameItems(PQVectors, other.PQVectors, same) && SameItems(PQEventGroups, other.PQEventGroups, same) &&
                   SameItems(PQSignallingEventGroups, other.PQSignallingEventGroups, same) && SameItems(PQRvcGroups, other.PQRvcGroups, same) &&
                   SameItems(PQAlarms, other.PQAlarms, same) && SameItems(PQTransients, other.PQTransients, same) &&
                   SameItems(PQInrushList, other.PQInrushList, same) && SameItems(PQConnectionCheck, other.PQConnectionCheck, same) &&
                   Flags.SequenceEqual(other.Flags) && Equals(PQVoltageQualityData, other.PQVoltageQualityData) &&
                   Equals(PQRecordEnergy, other.PQRecordEnergy) && Equals(PQSystemAlarms?.SystemEvents.Count, other.PQSystemAlarms?.SystemEvents.Count);
        }

        public override bool Equals(object obj) => ReferenceEquals(this, obj) || Compare(obj as PQRecord, false);

        /// <summary>
        /// Equal records always have the same channel count, so this hash stays consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode() => PQChannels.Count;

        /// <summary>
        /// A copy without the channels; GetUniqueDeepCopy adds copies of them.
        /// </summary>
        public PQRecord GetUniqueDeepCopyBase()
        {
            // Each collection is rebuilt from item copies, so nothing is shared with this record.
            // Flags are cloned, record energy is only shallow-copied, and the copy's channels
            // start empty from the constructor.
            var copy = new PQRecord
            {
                _allScalars = PQAllScalars.Select(s => s.GetUniqueDeepCopy()).ToList(),
                _vectors = PQVectors.Select(v => v.GetUniqueDeepCopy()).ToList(),
                _eventGroups = new Collection<PQEvent>(PQEventGroups.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _signallingEventGroups = new Collection<PQSignallingEvent>(PQSignallingEventGroups.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _rvcGroups = new Collection<PQRvc>(PQRvcGroups.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _alarms = new Collection<PQAlarm>(PQAlarms.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _transients = new Collection<PQTransient>(PQTransients.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _inrushList = new Collection<PQInrush>(PQInrushList.Select(e => e.GetUniqueDeepCopy()).ToList()),
                _connectionCheck = PQConnectionCheck.Select(c => (ConnectionCheckValue)((IUniqueDeepCopy)c).GetUniqueDeepCopy()).ToList(),
                _systemAlarms = PQSystemAlarms?.GetUniqueDeepCopy(),
                _voltageQualityData = PQVoltageQualityData?.GetUniqueDeepCopy(),
                _recordEnergy = PQRecordEnergy?.GetShallowCopy(),
                _flags = (int[])Flags.Clone()
            };
            return copy;
        }

        public PQRecord GetUniqueDeepCopy()
        {
            var copy = GetUniqueDeepCopyBase();
            // The copies are added through the channel collection, so every copied channel's
            // ParentRecord is the copy.
            copy.AddChannels(PQChannels.Select(c => c.GetUniqueDeepCopy()));
            return copy;
        }

        public bool IsDeepCopyOf(PQRecord other) => Compare(other, true);

        object IUniqueDeepCopy.GetUniqueDeepCopy() => GetUniqueDeepCopy();

        /// <summary>
        /// An argument that is not a PQRecord becomes null, which Compare answers with false.
        /// </summary>
        bool IUniqueDeepCopy.IsDeepCopyOf(object other) => IsDeepCopyOf(other as PQRecord);

        #endregion

        [XmlIgnore]
        public PQType PQType => PQType.Record;

        private class PQChannelCollection : Collection<PQChannel>
        {
            private readonly PQRecord _parent;

            public PQChannelCollection(PQRecord parent)
            {
                _parent = parent;
            }

            protected override void InsertItem(int index, PQChannel item)
            {
                // Every Add or Insert on the collection passes through here. A channel therefore
                // always points at the record that holds it, even if another record held it
                // before.
                item.ParentRecord = _parent;
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                // A channel whose ParentRecord already points to another record keeps that link
                // when it is removed from this one.
                if (this[index].ParentRecord == _parent)
                {
                    this[index].ParentRecord = null;
                }

                base.RemoveItem(index);
            }
        }
    }
}
