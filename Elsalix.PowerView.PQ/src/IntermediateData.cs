/*
 * Holds one intermediate PQ record as it is read: events, alarms, scalar values, 10-second
 * frequency samples, per-phase signaling counters and per-index flag lists, plus properties,
 * settings, instrument, voltage-quality data and channel definitions. Flag lists grow on demand.
 * Setters pad with zero or IpFlags.None up to the written index and then set or OR that entry,
 * while readers treat an index past the end as unset. Flicker overflow flags pack quantity,
 * interval and phase into one bit of a long per index. Equals and IsDeepCopyOf walk the same
 * members in the same order, and GetUniqueDeepCopy fills a freshly constructed instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// The IUniqueDeepCopy members are implemented explicitly at the end of the class and forward
    /// to the typed GetUniqueDeepCopy and IsDeepCopyOf.
    /// </summary>
    public class IntermediateData : IUniqueDeepCopy, ITypeInfo
    {
        ulong _TotalRecordSize;
        private PQInstrument instrumentUsed;
        private PQRecordSetting settings;
        private PQRecordProperties properties;
        /// <summary>
        /// The backing lists for events, alarms, scalar values and the frequency buffer are created
        /// in the constructor and never reassigned in this class. Their get-only properties
        /// therefore return the same live list for the object's lifetime.
        /// </summary>
        List<PQEvent> _LListOfEvents;
        List<PQAlarm> _LListOfAlarms;
        List<ScalarValue> _LListOfScalarValues;
        /// <summary>
        /// One long bit mask per index. GetFlickerFlagBitIndexByQuantity defines which bit stands
        /// for which quantity, interval and phase.
        /// </summary>
        private List<long> _flickerFlags;
        List<float> _Frequency10SBuffer;
        /// <summary>
        /// Getter-only, so the array of three lists built in the constructor stays in place.
        /// AppendSignalingCounters(1, ...) grows it and GetSignalingCounterArray(1, phaseNo) reads
        /// one of its lists.
        /// </summary>
        public List<int>[] SignalingCountersF1 { get; }
        // index represents phase; phaseIndex = phaseNo-1
        public List<int>[] SignalingCountersF2 { get; }
        // index represents phase; phaseIndex = phaseNo-1
        private List<IpFlags> _ipFlags = new List<IpFlags>();
        /// <summary>
        /// Per-index marker list. SetFreq10EventFlags writes 1 at an index and fills any gap before
        /// it with 0.
        /// </summary>
        private List<int> _Freq10EventFlags = new List<int>();
        /// <summary>
        /// Public field with no initializer, so it stays null until a caller assigns it.
        /// GetChannelDefinition iterates it directly, while Equals, IsDeepCopyOf and
        /// GetUniqueDeepCopy skip it when null.
        /// </summary>
        public PQChannelDefinition[] ChannelDefinitions;

        /// <summary>
        /// Compares the members in a fixed order and returns false at the first mismatch. A list
        /// that is null on this instance is skipped; when it is set, the other instance's list is
        /// read for its count. List elements and nested objects count as equal when they are the
        /// same reference or when this side's value is null. Otherwise their own Equals decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The same reference short-circuits to true before any member is read.
            if (this == obj)
                return true;
            // Only an object of exactly this runtime type is compared member by member. A
            // subclass, any other type or null falls through to the final line.
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                IntermediateData other = obj as IntermediateData;
                if (other != null)
                {
                    if (this.TotalRecordSize != other.TotalRecordSize)
                        return false;
                    if (this.ListOfVEvents != null)
                    {
                        if (this.ListOfVEvents.Count != other.ListOfVEvents.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfVEvents.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfVEvents[i], other.ListOfVEvents[i]))
                            {
                                if (this.ListOfVEvents[i] != null && !this.ListOfVEvents[i].Equals(other.ListOfVEvents[i]))
                                    return false;
                            }
                        }
                    }
                    if (this.ListOfAlarms != null)
                    {
                        if (this.ListOfAlarms.Count != other.ListOfAlarms.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfAlarms.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfAlarms[i], other.ListOfAlarms[i]))
                            {
                                if (this.ListOfAlarms[i] != null && !this.ListOfAlarms[i].Equals(other.ListOfAlarms[i]))
                                    return false;
                            }
                        }
                    }
                    if (this.ListOfScalarValues != null)
                    {
                        if (this.ListOfScalarValues.Count != other.ListOfScalarValues.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfScalarValues.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfScalarValues[i], other.ListOfScalarValues[i]))
                            {
                                if (this.ListOfScalarValues[i] != null && !this.ListOfScalarValues[i].Equals(other.ListOfScalarValues[i]))
                                    return false;
                            }
                        }
                    }
                    // Floats are compared with !=, so two NaN samples at the same index make the
                    // records unequal.
                    if (this.Frequency10SBuffer != null)
                    {
                        if (this.Frequency10SBuffer.Count != other.Frequency10SBuffer.Count)
                            return false;
                        for (int i = 0, cnt = this.Frequency10SBuffer.Count; i < cnt; i++)
                        {
                            if (this.Frequency10SBuffer[i] != other.Frequency10SBuffer[i])
                                return false;
                        }
                    }
                    if (this.IpFlags != null)
                    {
                        if (this.IpFlags.Count != other.IpFlags.Count)
                            return false;
                        for (int i = 0, cnt = this.IpFlags.Count; i < cnt; i++)
                        {
                            if (this.IpFlags[i] != other.IpFlags[i])
                                return false;
                        }
                    }
                    if (this.Freq10EventFlags != null)
                    {
                        if (this.Freq10EventFlags.Count != other.Freq10EventFlags.Count)
                            return false;
                        for (int i = 0, cnt = this.Freq10EventFlags.Count; i < cnt; i++)
                        {
                            if (this.Freq10EventFlags[i] != other.Freq10EventFlags[i])
                                return false;
                        }
                    }
                    if (!ReferenceEquals(this.Properties, other.Properties))
                    {
                        if (this.Properties != null && !this.Properties.Equals(other.Properties))
                            return false;
                    }
                    // Settings and InstrumentUsed are read through getters that substitute their
                    // Unknown defaults for a null field, so a null field is compared as that
                    // default.
                    if (!ReferenceEquals(this.Settings, other.Settings))
                    {
                        if (this.Settings != null && !this.Settings.Equals(other.Settings))
                            return false;
                    }
                    // EntryNumber, Name and NumberOfPhases are plain value checks. Name uses
                    // string ==, which compares content.
                    if (this.EntryNumber != other.EntryNumber)
                        return false;
                    if (this.Name != other.Name)
                        return false;
                    if (this.NumberOfPhases != other.NumberOfPhases)
                        return false;
                    if (!ReferenceEquals(this.InstrumentUsed, other.InstrumentUsed))
                    {
                        if (this.InstrumentUsed != null && !this.InstrumentUsed.Equals(other.InstrumentUsed))
                            return false;
                    }
                    if (!ReferenceEquals(this.En50160data, other.En50160data))
                    {
                        if (this.En50160data != null && !this.En50160data.Equals(other.En50160data))
                            return false;
                    }
                    // Channel definitions are compared slot by slot with the same
                    // reference-or-Equals rule as the lists above.
                    if (this.ChannelDefinitions != null)
                    {
                        if (this.ChannelDefinitions.Length != other.ChannelDefinitions.Length)
                            return false;
                        for (int i = 0, cnt = this.ChannelDefinitions.Length; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ChannelDefinitions[i], other.ChannelDefinitions[i]))
                            {
                                if (this.ChannelDefinitions[i] != null && !this.ChannelDefinitions[i].Equals(other.ChannelDefinitions[i]))
                                    return false;
                            }
                        }
                    }
                    if (this.DateTimeRepresentation != other.DateTimeRepresentation)
                        return false;
                    return true;
                }
            }
            // Reached only for null or another runtime type. object.Equals is reference equality,
            // which the first check has already ruled out, so this path yields false.
            return base.Equals(obj);
        }

        /// <summary>
        /// XmlSerializer leaves this property out; every instance reports the constant
        /// IntermediateData.
        /// </summary>
        [XmlIgnore]
        public PQType PQType => PQType.IntermediateData;
        public ulong TotalRecordSize { get => _TotalRecordSize; set => _TotalRecordSize = value; }
        /// <summary>
        /// Like IpFlags and Freq10EventFlags, this returns the live list, so callers add to it in
        /// place. GetUniqueDeepCopy fills the copy's lists the same way.
        /// </summary>
        public List<PQEvent> ListOfVEvents => this._LListOfEvents;
        public List<PQAlarm> ListOfAlarms => this._LListOfAlarms;
        public List<ScalarValue> ListOfScalarValues => this._LListOfScalarValues;
        public List<float> Frequency10SBuffer => this._Frequency10SBuffer;
        /// <summary>
        /// Adds one sample per phase: counters[i] is appended, widened from ushort to int, to the
        /// list for phase i + 1. Example: sigIndex 2 with {5, 7, 9} appends 5 to F2[0], 7 to F2[1]
        /// and 9 to F2[2]. A shorter array leaves the later phases one entry behind, and a fourth
        /// element indexes past the three lists and throws.
        /// </summary>
        public void AppendSignalingCounters(int sigIndex, ushort[] counters)
        {
            sigIndex.ThrowIfOutOfRange(nameof(sigIndex) + " should be 1 or 2", 1, 2);
            counters.ThrowIfNull(nameof(counters));
            var countersLst = sigIndex == 1 ? SignalingCountersF1 : SignalingCountersF2;
            for (int i = 0, cnt = counters.Length; i < cnt; i++)
            {
                countersLst[i].Add(counters[i]);
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes the caller makes show up in this
        /// record. Example: sigIndex 2, phaseNo 3 returns SignalingCountersF2[2].
        /// </summary>
        public List<int> GetSignalingCounterArray(int sigIndex, int phaseNo)
        {
            sigIndex.ThrowIfOutOfRange(nameof(sigIndex) + " should be 1 or 2", 1, 2);
            phaseNo.ThrowIfOutOfRange(nameof(phaseNo) + " should be from 1 to 3", 1, 3);
            var countersLst = sigIndex == 1 ? SignalingCountersF1 : SignalingCountersF2;
            var array = countersLst[phaseNo - 1];
            return array;
        }

        /// <summary>
        /// Becomes true after the first AppendSignalingCounters call with sigIndex 1 and a
        /// non-empty array. Only phase 1 of the F1 counters is checked.
        /// </summary>
        public bool Has3SSignalingFrequencyCounters => this.SignalingCountersF1[0].Count > 0;
        public List<IpFlags> IpFlags => this._ipFlags;
        public List<int> Freq10EventFlags => this._Freq10EventFlags;

        /// <summary>
        /// Each index holds a long bit mask. Writing past the end first pads the list with zeros,
        /// so earlier indices read as "no flag".
        /// </summary>
        public void SetFlickerOverflowFlag(int index, QuantityInfo quantityInfo, IntervalType intervalType)
        {
            while (index >= _flickerFlags.Count)
                _flickerFlags.Add(0);

            // The list is padded before the bit is resolved. A non-flicker quantity therefore
            // still extends the list with zero entries before the exception is thrown.
            int bitIndex = GetFlickerFlagBitIndexByQuantity(quantityInfo, intervalType);
            // 1L keeps the shift in 64 bits. With interval offsets up to 3 and phases up to 3, the
            // highest bit used is 32 + 12 + 3 = 47 for PST1min.
            long orBy = 1L << bitIndex;
            _flickerFlags[index] |= orBy;
        }

        /// <summary>
        /// length is the expected record length. The list is grown with None until it holds that
        /// many entries, and then flags is ORed into the entry at index, so repeated calls
        /// accumulate flags. Example: with an empty list, index 4 and length 3, a warning is
        /// logged, length becomes 5, five None entries are added and entry 4 gets the flags.
        /// </summary>
        public void SetIpFlags(int index, IpFlags flags, int length)
        {
            if (index >= length)
            {
                Log.WriteLine(this, "WARNING! Index was greater than record length!");
                length = index + 1;
            }
            // Padding never shrinks the list; if it already holds length entries or more, nothing
            // is added.
            while (this.IpFlags.Count < length)
                this.IpFlags.Add(Elsalix.PowerView.PQ.IpFlags.None);

            this.IpFlags[index] |= flags;
        }

        /// <summary>
        /// Repeated calls for the same index leave 1 there; there is no call that writes 0 over an
        /// existing entry.
        /// </summary>
        public void SetFreq10EventFlags(int index)
        {
            while (index >= _Freq10EventFlags.Count)
                _Freq10EventFlags.Add(0);

            _Freq10EventFlags[index] = 1;
        }

        /// <summary>
        /// An index past the end returns false before the bit is resolved. A non-flicker quantity
        /// therefore throws only for indices the list already holds.
        /// </summary>
        public bool IsFlickerOverflowFlagSet(int index, QuantityInfo quantityInfo, IntervalType intervalType)
        {
            if (_flickerFlags.Count <= index)
                return false;
            int bitIndex = GetFlickerFlagBitIndexByQuantity(quantityInfo, intervalType);
            long andBy = 1L << bitIndex;
            // With phases 0 to 3, the bits used stay at 47 or below. The masked value is then
            // never negative, so > 0 tests whether the bit is set.
            return (_flickerFlags[index] & andBy) > 0;
        }

        /// <summary>
        /// Bit = quantity base (PLT 0, PST 16, PST1min 32) + 4 × interval offset (0 to 3) + phase
        /// number (0 to 3). For example, PST with RmsMax on phase 1 gives 16 + 8 + 1 = 25.
        /// </summary>
        private int GetFlickerFlagBitIndexByQuantity(QuantityInfo qInfo, IntervalType intervalType)
        {
            // Interval types not listed below keep offset 0 and so share bits with RmsAvg.
            int intervalTypeOffInByte = 0;
            switch (intervalType)
            {
                case IntervalType.RmsAvg:
                    intervalTypeOffInByte = 0;
                    break;
                case IntervalType.RmsAvgOn:
                    intervalTypeOffInByte = 1;
                    break;
                case IntervalType.RmsMax:
                    intervalTypeOffInByte = 2;
                    break;
                case IntervalType.RmsMin:
                    intervalTypeOffInByte = 3;
                    break;
                default:
                    break;
            }

            // PhaseNumber is added without a range check. For example, PLT with RmsAvg and phase 4
            // gives bit 4, the same bit as PLT with RmsAvgOn and phase 0.
            int phaseNo = qInfo.PhaseNumber;
            return GetFlickerFlagByteByQuantity(qInfo.QuantityType) + intervalTypeOffInByte * 4 + phaseNo;
        }

        /// <summary>
        /// Gives each flicker quantity a block of 16 bits (4 intervals × 4 phases). Any other
        /// quantity throws InvalidOperationException, which propagates out of both the setter and
        /// the checker.
        /// </summary>
        private int GetFlickerFlagByteByQuantity(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.FlickerPLT:
                    return 0;
                case QuantityType.FlickerPST:
                    return 16;
                case QuantityType.FlickerPST1min:
                    return 32;
                default:
                    throw new InvalidOperationException("Flicker quantity expected!");
            }
        }

        public PQRecordProperties Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        /// <summary>
        /// Assigning null makes the getter return PQRecordSetting.Unknown instead of null.
        /// </summary>
        public PQRecordSetting Settings
        {
            get { return settings != null ? settings : PQRecordSetting.Unknown; }
            set { settings = value; }
        }

        public int EntryNumber { get; set; }
        public long FileSize { get; set; }

        public string Name { get; set; }
        public string VirtualName { get; set; }
        public byte NumberOfPhases { get; set; }

        /// <summary>
        /// Like Settings, a null field reads back as PQInstrument.Unknown.
        /// </summary>
        public PQInstrument InstrumentUsed
        {
            get
            {
                return instrumentUsed != null ? instrumentUsed : PQInstrument.Unknown;
            }
            set
            {
                instrumentUsed = value;
            }
        }

        /// <summary>
        /// Not set by the constructor, so it is null until assigned. Equals, IsDeepCopyOf and
        /// GetUniqueDeepCopy handle that null case.
        /// </summary>
        public PQVoltageQualityData En50160data { get; set; }
        /// <summary>
        /// Public field defaulting to EquallySpacedArray; compared and copied along with the other
        /// members.
        /// </summary>
        public Representation DateTimeRepresentation = Representation.EquallySpacedArray;
        #region constructors
        /// <summary>
        /// Creates every list and both three-phase counter arrays, so the get-only list properties
        /// are usable at once. ChannelDefinitions and En50160data stay null.
        /// </summary>
        public IntermediateData()
        {
            properties = new PQRecordProperties();
            settings = new PQRecordSetting();
            _LListOfEvents = new List<PQEvent>();
            _LListOfAlarms = new List<PQAlarm>();
            _LListOfScalarValues = new List<ScalarValue>();
            _flickerFlags = new List<long>();
            _Frequency10SBuffer = new List<float>();
            // Range(1, 3) only fixes the count at three; each phase gets its own new list, so no
            // two phases share storage.
            this.SignalingCountersF1 = Enumerable.Range(1, 3).Select(i => new List<int>()).ToArray();
            this.SignalingCountersF2 = Enumerable.Range(1, 3).Select(i => new List<int>()).ToArray();
        }

        #endregion

        /// <summary>
        /// Linear search that returns the first definition whose category, phase type and phase
        /// number all match, or null when none does. ChannelDefinitions must be assigned first,
        /// because iterating a null array throws NullReferenceException.
        /// </summary>
        public PQChannelDefinition GetChannelDefinition(QuantityCategory quantityCategory, PhaseType phaseType, int phaseNo)
        {
            foreach (PQChannelDefinition channelDefinition in ChannelDefinitions)
            {
                if (channelDefinition.QuantityInfo.QuantityCategory == quantityCategory &&
                    channelDefinition.QuantityInfo.PhaseType == phaseType &&
                    channelDefinition.QuantityInfo.PhaseNumber == phaseNo)
                    return channelDefinition;
            }
            return null;
        }

        public override int GetHashCode()
        {
            // Uses object's reference-based hash.
            return base.GetHashCode();
        }


        /// <summary>
        /// Builds a new instance through the constructor and appends deep copies of each event,
        /// alarm and scalar value. It copies the plain values of the frequency buffer, IP flags and
        /// frequency-event flags. Nested objects use their own GetUniqueDeepCopy, and channel
        /// definitions use Clone.
        /// </summary>
        public IntermediateData GetUniqueDeepCopy()
        {
            IntermediateData copy = new IntermediateData();
            copy.TotalRecordSize = TotalRecordSize;
            if (this.ListOfVEvents != null)
            {
                foreach (PQEvent pQEvent in this.ListOfVEvents)
                    copy.ListOfVEvents.Add(pQEvent.GetUniqueDeepCopy());
            }
            if (this.ListOfAlarms != null)
            {
                foreach (PQAlarm pQAlarm in this.ListOfAlarms)
                    copy.ListOfAlarms.Add(pQAlarm.GetUniqueDeepCopy());
            }
            if (this.ListOfScalarValues != null)
            {
                foreach (ScalarValue scalarValue in this.ListOfScalarValues)
                    copy.ListOfScalarValues.Add(scalarValue.GetUniqueDeepCopy());
            }
            if (this.Frequency10SBuffer != null)
            {
                foreach (float freq10S in this.Frequency10SBuffer)
                    copy.Frequency10SBuffer.Add(freq10S);
            }
            if (this.IpFlags != null)
            {
                foreach (var item in this.IpFlags)
                    copy.IpFlags.Add(item);
            }
            if (this.Freq10EventFlags != null)
            {
                foreach (int freq10sEventFlag in this.Freq10EventFlags)
                    copy.Freq10EventFlags.Add(freq10sEventFlag);
            }
            if (this.Properties != null)
                copy.Properties = this.Properties.GetUniqueDeepCopy();
            // Settings is read through its getter, so a null field gives the copy a deep copy of
            // PQRecordSetting.Unknown.
            if (this.Settings != null)
                copy.Settings = this.Settings.GetUniqueDeepCopy();
            copy.EntryNumber = EntryNumber;
            copy.Name = Name;
            copy.NumberOfPhases = NumberOfPhases;
            // Likewise, a null instrument field becomes a copy of PQInstrument.Unknown in the
            // result.
            if (this.InstrumentUsed != null)
                copy.InstrumentUsed = this.InstrumentUsed.GetUniqueDeepCopy();
            if (this.En50160data != null)
                copy.En50160data = this.En50160data.GetUniqueDeepCopy();
            if (this.ChannelDefinitions != null)
            {
                // The array has the same length. Null slots stay null, and because Clone's result
                // is cast with as, a clone of another type also leaves its slot null.
                copy.ChannelDefinitions = new PQChannelDefinition[ChannelDefinitions.Length];
                for (int i = 0; i < ChannelDefinitions.Length; i++)
                {
                    if (this.ChannelDefinitions[i] != null)
                        copy.ChannelDefinitions[i] = this.ChannelDefinitions[i].Clone() as PQChannelDefinition;
                }
            }
            copy.DateTimeRepresentation = this.DateTimeRepresentation;
            return copy;
        }

        /// <summary>
        /// Mirrors Equals member for member. Nested events, alarms, scalar values, properties,
        /// settings, instrument and voltage-quality data are checked with their own IsDeepCopyOf,
        /// while channel definitions still use Equals. It returns false for null or another runtime
        /// type. A record compared with itself passes because every nested reference matches.
        /// </summary>
        public bool IsDeepCopyOf(IntermediateData obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                IntermediateData other = obj as IntermediateData;
                if (other != null)
                {
                    if (this.TotalRecordSize != other.TotalRecordSize)
                        return false;

                    if (this.ListOfVEvents != null)
                    {
                        if (this.ListOfVEvents.Count != other.ListOfVEvents.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfVEvents.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfVEvents[i], other.ListOfVEvents[i]))
                            {
                                if (this.ListOfVEvents[i] != null && !this.ListOfVEvents[i].IsDeepCopyOf(other.ListOfVEvents[i]))
                                    return false;
                            }
                        }
                    }

                    if (this.ListOfAlarms != null)
                    {
                        if (this.ListOfAlarms.Count != other.ListOfAlarms.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfAlarms.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfAlarms[i], other.ListOfAlarms[i]))
                            {
                                if (this.ListOfAlarms[i] != null && !this.ListOfAlarms[i].IsDeepCopyOf(other.ListOfAlarms[i]))
                                    return false;
                            }
                        }
                    }

                    if (this.ListOfScalarValues != null)
                    {
                        if (this.ListOfScalarValues.Count != other.ListOfScalarValues.Count)
                            return false;
                        for (int i = 0, cnt = this.ListOfScalarValues.Count; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ListOfScalarValues[i], other.ListOfScalarValues[i]))
                            {
                                if (this.ListOfScalarValues[i] != null && !this.ListOfScalarValues[i].IsDeepCopyOf(other.ListOfScalarValues[i]))
                                    return false;
                            }
                        }
                    }

                    if (this.Frequency10SBuffer != null)
                    {
                        if (this.Frequency10SBuffer.Count != other.Frequency10SBuffer.Count)
                            return false;
                        for (int i = 0, cnt = this.Frequency10SBuffer.Count; i < cnt; i++)
                        {
                            if (this.Frequency10SBuffer[i] != other.Frequency10SBuffer[i])
                                return false;
                        }
                    }

                    if (this.IpFlags != null)
                    {
                        if (this.IpFlags.Count != other.IpFlags.Count)
                            return false;
                        for (int i = 0, cnt = this.IpFlags.Count; i < cnt; i++)
                        {
                            if (this.IpFlags[i] != other.IpFlags[i])
                                return false;
                        }
                    }

                    if (this.Freq10EventFlags != null)
                    {
                        if (this.Freq10EventFlags.Count != other.Freq10EventFlags.Count)
                            return false;
                        for (int i = 0, cnt = this.Freq10EventFlags.Count; i < cnt; i++)
                        {
                            if (this.Freq10EventFlags[i] != other.Freq10EventFlags[i])
                                return false;
                        }

                    }
                    if (!ReferenceEquals(this.Properties, other.Properties))
                    {
                        if (this.Properties != null && !this.Properties.IsDeepCopyOf(other.Properties))
                            return false;
                    }
                    if (!ReferenceEquals(this.Settings, other.Settings))
                    {
                        if (this.Settings != null && !this.Settings.IsDeepCopyOf(other.Settings))
                            return false;
                    }
                    if (this.EntryNumber != other.EntryNumber)
                        return false;
                    if (this.Name != other.Name)
                        return false;
                    if (this.NumberOfPhases != other.NumberOfPhases)
                        return false;
                    if (!ReferenceEquals(this.InstrumentUsed, other.InstrumentUsed))
                    {
                        if (this.InstrumentUsed != null && !this.InstrumentUsed.IsDeepCopyOf(other.InstrumentUsed))
                            return false;
                    }
                    if (!ReferenceEquals(this.En50160data, other.En50160data))
                    {
                        if (this.En50160data != null && !this.En50160data.IsDeepCopyOf(other.En50160data))
                            return false;
                    }
                    if (this.ChannelDefinitions != null)
                    {
                        if (this.ChannelDefinitions.Length != other.ChannelDefinitions.Length)
                            return false;
                        for (int i = 0, cnt = this.ChannelDefinitions.Length; i < cnt; i++)
                        {
                            if (!ReferenceEquals(this.ChannelDefinitions[i], other.ChannelDefinitions[i]))
                            {
                                if (this.ChannelDefinitions[i] != null && !this.ChannelDefinitions[i].Equals(other.ChannelDefinitions[i]))
                                    return false;
                            }
                        }
                    }
                    if (this.DateTimeRepresentation != other.DateTimeRepresentation)
                        return false;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Non-generic IUniqueDeepCopy entry point; returns the typed copy as object.
        /// </summary>
        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            // A non-IntermediateData argument becomes null through as, and IsDeepCopyOf then
            // returns false.
            return this.IsDeepCopyOf(other as IntermediateData);
        }
    }
}
