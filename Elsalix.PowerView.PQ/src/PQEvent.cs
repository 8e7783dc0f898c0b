namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQEvent : System.ComponentModel.INotifyPropertyChanged, IUniqueDeepCopy, ITypeInfo
    {
        [XmlAttribute]
        public string ID { get; set; } = Guid.NewGuid().ToString();

        private string nameField;
        
        private EventType eventTypeField;

        private ulong eventTypeCodeField;

        private PhaseType phaseTypeField;

        private bool isHarmonicField;

        private ulong previousEventTypeCodeField;

        private ulong eventNumberField;
        
        private System.DateTime startTimeField = System.DateTime.MaxValue;
        
        private System.DateTime endTimeField = System.DateTime.MinValue;
        
        private byte phaseNoField;

        private ulong harmonicNoField;
        
        private double recordedValueField;
        
        private QuantityType recordedQuantityTypeField;

        private Unit recordedQuantityUnitField;

        private UnitPrefix recordedQuantityUnitPrefixField;

        private string relatedMeasurementIDField;
        
        private string limitValueField;

        private ulong firstEventIndexField;
        
        private int numberOfTransientsField;

        private bool numberOfTransientsFieldSpecified;

        private double transientAngleField;

        private bool transientAngleFieldSpecified;

        private bool en50160IgnoreField;

        private bool en50160IgnoreFieldSpecified;

        private ulong groupNumberField;

        private string descriptionField;

        private System.Collections.ObjectModel.Collection<PQEvent> subEventsField;

        [XmlAttribute]
        public string Name
        {
            get { return nameField; }
            set
            {
                nameField = value;
            }
        }
        
        [XmlAttribute]
        public bool IsGlobalIntrerruptStart { get; set; }

        [XmlAttribute]
        public bool IsGlobalIntrerruptEnd { get; set; }

        [XmlAttribute]
        public EventType Type
        {
            get { return eventTypeField; }
            set
            {
                eventTypeField = value;
                switch (eventTypeField)
                {
                    case EventType.Swell:
                    case EventType.Dip:
                    case EventType.ReferenceValueChanged:
                    case EventType.SwellLimitChanged:
                    case EventType.DipLimitChanged:
                    case EventType.InterruptLimitChanged:
                    case EventType.GlobalInterruption:
                    case EventType.LongInterruption:
                    case EventType.ShortInterruption:
                    case EventType.Interruption:
                        QuantityType = QuantityType.Voltage;
                        this.Unit = Unit.Volts;
                        break;
                    default:
                        recordedQuantityTypeField = QuantityType.None;
                        recordedQuantityUnitField = Unit.None;
                        break;
                }
            }
        }

        [XmlIgnore]
        public bool IsEventTypePhase
        {
            get
            {
                switch (eventTypeField)
                {
                    case EventType.Swell:
                    case EventType.Dip:
                    case EventType.Interruption:
                    case EventType.FrequencyLow:
                    case EventType.FrequencyHigh:
                    case EventType.TransientPlus:
                    case EventType.TransientMinus:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [XmlIgnore]
        public bool IsEventTypeGroup
        {
            get
            {
                return ((long)eventTypeField & 0x700000000L) > 0;
            }
        }

        [XmlIgnore]
        public bool IsEventTypeSystem
        {
            get
            {
                return ((long)eventTypeField & 0xFFFFF000L) > 0;
            }
        }

        [XmlIgnore]
        public bool IsEventTypeUnknownGroup
        {
            get
            {
                return ((long)eventTypeField & 0x100000000L) > 0;
            }
        }

        [XmlAttribute]
        public ulong TypeCode
        {
            get { return eventTypeCodeField; }
            set
            {
                eventTypeCodeField = value;
            }
        }

        [XmlAttribute]
        public PhaseType PhaseType
        {
            get { return phaseTypeField;  }
            set
            {
                phaseTypeField = value;
            }
        }

        [XmlAttribute]
        public bool IsSingleHarmonic
        {
            get { return isHarmonicField; }
            set
            {
                isHarmonicField = value;
            }
        }

        [XmlAttribute]
        public ulong PreviousEventTypeCode
        {
            get { return previousEventTypeCodeField; }
            set
            {
                previousEventTypeCodeField = value;
            }
        }

        [XmlAttribute]
        public ulong Number
        {
            get { return eventNumberField; }
            set
            {
                eventNumberField = value;
            }
        }

        public System.DateTime StartTime
        {
            get { return startTimeField; }
            set
            {
                startTimeField = value;
            }
        }

        public System.DateTime EndTime
        {
            get { return endTimeField; }
            set
            {
                endTimeField = value;
            }
        }

        [XmlAttribute]
        public byte PhaseNo
        {
            get { return phaseNoField; }
            set
            {
                phaseNoField = value;
            }
        }

        [XmlAttribute]
        public ulong HarmonicNo
        {
            get { return harmonicNoField; }
            set
            {
                harmonicNoField = value;
            }
        }

        public double RecordedValue
        {
            get { return recordedValueField; }
            set
            {
                recordedValueField = value;
            }
        }

        public string LimitValue
        {
            get { return limitValueField; }
            set
            {
                limitValueField = value;
            }
        }

        [XmlAttribute]
        public bool En50160Ignore
        {
            get { return en50160IgnoreField; }
            set
            {
                en50160IgnoreField = value;
                en50160IgnoreFieldSpecified = en50160IgnoreField;
            }
        }

        public ulong FirstEventIndex
        {
            get { return firstEventIndexField; }
            set
            {
                firstEventIndexField = value;
            }
        }

        public int NumberOfTransients
        {
            get { return numberOfTransientsField; }
            set
            {
                numberOfTransientsField = value;
                this.numberOfTransientsFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool NumberOfTransientsSpecified
        {
            get { return numberOfTransientsFieldSpecified; }
            set { numberOfTransientsFieldSpecified = value; }
        }

        public double TransientAngle
        {
            get { return transientAngleField; }
            set
            {
                transientAngleField = value;
                transientAngleFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool TransientAngleSpecified
        {
            
            get { return transientAngleFieldSpecified; }
            set { transientAngleFieldSpecified = value; }
        }

        public ulong GroupNumber
        {
            get { return groupNumberField; }
            set
            {
                groupNumberField = value;
            }
        }

        [XmlAttribute]
        public QuantityType QuantityType
        {
            get { return recordedQuantityTypeField; }
            set
            {
                recordedQuantityTypeField = value;
            }
        }

        [XmlAttribute]
        public Unit Unit
        {
            get { return recordedQuantityUnitField; }
            set
            {
                recordedQuantityUnitField = value;
            }
        }

        [XmlAttribute]
        public UnitPrefix UnitPrefix
        {
            get { return recordedQuantityUnitPrefixField; }
            set
            {
                recordedQuantityUnitPrefixField = value;
            }
        }

        [XmlAttribute]
        public string RelatedMeasurementID
        {
            get { return relatedMeasurementIDField; }
            set
            {
                relatedMeasurementIDField = value;
            }
        }

        public string Description
        {
            get { return descriptionField; }
            set
            {
                descriptionField = value;
            }
        }

        public double DurationMs
        {
            get
            {
                if (DateTime.MinValue == EndTime || DateTime.MinValue == StartTime)
                    return 0;
                return (EndTime - StartTime).TotalMilliseconds;
            }
        }

        public System.Collections.ObjectModel.Collection<PQEvent> SubEvents
        {
            get
            {
                return subEventsField;
            }
        }

        public PQEvent()
        {
            subEventsField = new System.Collections.ObjectModel.Collection<PQEvent>();
        }

        public PQEvent(EventType eventType) : this()
        {
            this.Type = eventType;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public override string ToString()
        {
            if (this.IsEventTypeGroup)
                return "Group event (" + this.Type.ToString() + "), duration " + this.DurationMs.ToString() + "ms, containing " + this.SubEvents.Count.ToString() + " events";

            return "Phase" + this.PhaseNo.ToString() + " " + this.Type.ToString() + ", started at " + this.StartTime.ToString() + ", ended at " + this.EndTime.ToString() + ", Value = " + this.RecordedValue.ToString() + " " + this.Unit.ToString();
        }

        public void AddSubEvent(PQEvent pqEvent)
        {
            this.subEventsField.Add(pqEvent);

            if (pqEvent.startTimeField < this.startTimeField || this.startTimeField == Common.UnixTime.MinUnixDateTime || this.startTimeField == DateTime.MaxValue)
                this.startTimeField = pqEvent.startTimeField;

            if (pqEvent.endTimeField > this.endTimeField && this.endTimeField != Common.UnixTime.MinUnixDateTime)
                this.endTimeField = pqEvent.endTimeField;

            this.eventTypeField |= pqEvent.eventTypeField;
        }

        public double GetResidualVoltage(double nominalVoltage)
        {
            double residual = 0; //Nominal
            double maxVoltageDeviation = 0; //0%

            //Check all dip and swell events to get the highest deviation form the nominal voltage/Uref
            foreach(PQEvent subEvent in this.SubEvents)
            {
                double voltageDeviation = Math.Abs(nominalVoltage - subEvent.RecordedValue) / nominalVoltage;
                if(subEvent.Type == EventType.Dip || subEvent.Type == EventType.Swell || 
                    subEvent.Type == EventType.Interruption|| 
                    subEvent.Type == EventType.ShortInterruption||
                    subEvent.Type == EventType.LongInterruption)
                {
                    if (voltageDeviation > maxVoltageDeviation)
                    {
                        maxVoltageDeviation = voltageDeviation;
                        residual = subEvent.RecordedValue;
                    }
                }
            }

            return residual;
        }

        public System.Collections.Generic.IEnumerable<Tuple<PhaseType, int>> GetSubEventPhases()
        {
            int phaseBits = 0;
            PhaseType phaseType = PhaseType.Undefined;
            foreach (var se in SubEvents)
            {
                phaseType = se.PhaseType;
                phaseBits |= GetBitValue(se.PhaseNo, se.PhaseType);
            }
            
            if ((phaseBits & 16) > 0)
            {
                yield return Tuple.Create(PhaseType.Totals, 0);

                phaseBits &= 15;
            }

            int phNo = 0;
            while (phaseBits > 0)
            {
                if ((phaseBits & 0x1) > 0)
                    yield return Tuple.Create(phaseType, phNo);

                phaseBits >>= 1;
                phNo++;
            }
        }

        private int GetBitValue(byte p, PhaseType phaseType)
        {
            if (phaseType == PhaseType.Totals)
                return 16;

            return 1 << p;
        }
        
        public System.Collections.Generic.IEnumerable<PQEvent> GetMultiphaseEvents(int phaseCount)
        {
            return GroupAsMultiphaseEvents(this.SubEvents, phaseCount);
        }

        public static System.Collections.Generic.List<PQEvent> GroupAsMultiphaseEvents(System.Collections.Generic.IEnumerable<PQEvent> subEvents, int phaseCount)
        {
            var list = subEvents.Where(e => !e.IsEventTypeSystem).ToList();
            var result = new System.Collections.Generic.List<PQEvent>();
            if (list.Count == 0) return result;
            
            Common.Utility.InsertionSort(list, (IComparer<PQEvent>)new SingleEventStartTimeComparer());

            result.AddRange(GetDipEvents(list));
            result.AddRange(GetSwellEvents(list));
            result.AddRange(GetMultiphaseInterruptEvents(list, phaseCount));
            Common.Introsort.Sort(result, m => m.StartTime);

            return result;
        }

        private static System.Collections.Generic.IEnumerable<PQEvent> GetMultiphaseInterruptEvents(System.Collections.Generic.IEnumerable<PQEvent> list, int phaseCount)
        {
            return GetMultiphaseEvents(list, phaseCount, EventType.Interruption);
        }

        private static System.Collections.Generic.IEnumerable<PQEvent> GetMultiphaseEvents(System.Collections.Generic.IEnumerable<PQEvent> events, int phaseCount, EventType eventType)
        {
            var list = events.Where(e => e.PhaseType != PhaseType.Totals && e.Type == eventType && e.PhaseNo > 0).ToList();
            if (list.Count == 0)
                yield break;

            var valuePoints = new System.Collections.Generic.List<Tuple<DateTime, PQEvent, bool>>();
            foreach (var evt in list)
            {
                valuePoints.Add(Tuple.Create(evt.StartTime, evt, true));
                if (evt.EndTime != DateTime.MinValue && evt.EndTime != DateTime.MaxValue)
                    valuePoints.Add(Tuple.Create(evt.EndTime, evt, false));
            }

            Common.Introsort.Sort(valuePoints, t => t.Item1);

            var statuses = new PQEvent[phaseCount];
            PQEvent groupEvent = null;

            foreach (var t in valuePoints)
            {
                if (t.Item2.PhaseNo - 1 >= phaseCount)
                    continue;

                if (t.Item3)
                {
                    statuses[t.Item2.PhaseNo - 1] = t.Item2;

                    if (groupEvent == null)
                    {
                        if (statuses.All(p => p != null))
                        {
                            groupEvent = new PQEvent((eventType | EventType.EventGroup))
                            {
                                StartTime = t.Item2.StartTime,
                                Unit = t.Item2.Unit,
                                PhaseType = t.Item2.PhaseType,
                                QuantityType = QuantityType.Voltage
                            };

                            if (eventType == EventType.Swell)
                                groupEvent.RecordedValue = statuses.Max(e => e.ScaledRecordedValue);
                            else
                                groupEvent.RecordedValue = statuses.Min(e => e.ScaledRecordedValue);
                        }
                    }
                    else
                    {
                        if (t.Item2.ScaledRecordedValue < groupEvent.ScaledRecordedValue)
                            groupEvent.RecordedValue = t.Item2.ScaledRecordedValue;
                    }
                }
                else
                {
                    if (groupEvent != null)
                    {
                        groupEvent.EndTime = t.Item2.EndTime;
                        EnumerableHelper.AddRange(groupEvent.SubEvents, statuses);
                        yield return groupEvent;

                        groupEvent = null;
                    }
                    statuses[t.Item2.PhaseNo - 1] = null;
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<PQEvent> GetDipEvents(System.Collections.Generic.IEnumerable<PQEvent> events)
        {
            return GroupMultiphaseByTime(
                events.Where(e => e.PhaseType != PhaseType.Totals && (e.Type == EventType.Dip || e.Type == EventType.Interruption)).ToList(),
                EventType.Dip,
                (evts) => evts.Min(e => e.ScaledRecordedValue));
        }

        private static System.Collections.Generic.IEnumerable<PQEvent> GetSwellEvents(System.Collections.Generic.IEnumerable<PQEvent> events)
        {
            return GroupMultiphaseByTime(
                events.Where(e => e.PhaseType != PhaseType.Totals && e.Type == EventType.Swell),
                EventType.Swell,
                (evts) => evts.Max(e => e.ScaledRecordedValue));
        }

        private static System.Collections.Generic.IEnumerable<PQEvent> GroupMultiphaseByTime(System.Collections.Generic.IEnumerable<PQEvent> events, EventType groupType, Func<IEnumerable<PQEvent>, double> valueAggregate)
        {
            var evtList = events.ToList();
            if (evtList.Count == 0)
                return Enumerable.Empty<PQEvent>();

            var groupedEvents = GroupOverlappingEvents(evtList);

            foreach (var groupEvent in groupedEvents)
            {
                groupEvent.Type = groupType | EventType.EventGroup;
                if (groupEvent.SubEvents.Count > 0)
                {
                    groupEvent.StartTime = groupEvent.SubEvents.Min(s => s.StartTime);
                    groupEvent.EndTime = groupEvent.SubEvents.Max(s => s.EndTime);

                    groupEvent.LimitValue = groupEvent.SubEvents[0].LimitValue;
                    groupEvent.PhaseType = groupEvent.SubEvents[0].PhaseType;
                    groupEvent.RecordedValue = valueAggregate(groupEvent.SubEvents);
                    groupEvent.Unit = groupEvent.SubEvents[0].Unit;
                    groupEvent.QuantityType = groupEvent.SubEvents[0].QuantityType;
                }
            }

            return groupedEvents;
        }

        public double ScaledRecordedValue { get { return this.RecordedValue * PQConversion.GetRatioFromUnitPrefix(this.UnitPrefix); } }

        public static System.Collections.Generic.IEnumerable<PQEvent> GroupOverlappingEvents(System.Collections.Generic.List<PQEvent> vEventList)
        {
            System.Collections.Generic.List<PQEvent> vSeparateVoltageEventLists = new System.Collections.Generic.List<PQEvent>();
            vEventList.Sort(new SingleEventStartTimeComparer());
            PQEvent mvVEventList = new PQEvent(EventType.EventGroup);
            mvVEventList.StartTime = vEventList[0].StartTime;
            vSeparateVoltageEventLists.Add(mvVEventList);
            mvVEventList.AddSubEvent(vEventList[0]);

            if (vEventList.Count > 1)
            {
                for (int i = 1; i < vEventList.Count; i++)
                {
                    //if events does not overlap, or are of different system groups, place them in new event list
                    if ((vEventList[i].StartTime > mvVEventList.EndTime)
                        || (mvVEventList.IsEventTypeSystem ^ vEventList[i].IsEventTypeSystem))
                    {
                        mvVEventList = new PQEvent(EventType.EventGroup);
                        mvVEventList.StartTime = vEventList[i].StartTime;
                        vSeparateVoltageEventLists.Add(mvVEventList);
                    }                   
                    mvVEventList.AddSubEvent(vEventList[i]);
                }
            }

            return vSeparateVoltageEventLists;
        }

        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (this == obj) return true;

            if ((null == obj) || !obj.GetType().Equals(this.GetType()))
            {
                return false;
            }
            else
            {
                var other = obj as PQEvent;
                if (other != null)
                {
                    if (this.ID != other.ID) return false;
                    if (this.Name != other.Name) return false;
                    if (this.Type != other.Type) return false;
                    if (this.TypeCode != other.TypeCode) return false;
                    if (this.PhaseType != other.PhaseType) return false;
                    if (this.IsSingleHarmonic != other.IsSingleHarmonic) return false;
                    if (this.PreviousEventTypeCode != other.PreviousEventTypeCode) return false;
                    if (this.Number != other.Number) return false;
                    if (this.StartTime != other.StartTime) return false;
                    if (this.EndTime != other.EndTime) return false;
                    if (this.PhaseNo != other.PhaseNo) return false;
                    if (this.HarmonicNo != other.HarmonicNo) return false;
                    if (this.RecordedValue != other.RecordedValue) return false;
                    if (this.LimitValue != other.LimitValue) return false;
                    
                    if (this.En50160Ignore != other.En50160Ignore) return false;
                    if (this.FirstEventIndex != other.FirstEventIndex) return false;
                    if (this.NumberOfTransients != other.NumberOfTransients) return false;
                    if (this.TransientAngle != other.TransientAngle) return false;
                    if (this.GroupNumber != other.GroupNumber) return false;
                    
                    if (this.QuantityType != other.QuantityType) return false;
                    if (this.Unit != other.Unit) return false;
                    if (this.UnitPrefix != other.UnitPrefix) return false;
                    if (this.RelatedMeasurementID != other.RelatedMeasurementID) return false;
                    if (this.Description != other.Description) return false;
                    
                    if (this.IsGlobalIntrerruptEnd != other.IsGlobalIntrerruptEnd) return false;
                    if (this.IsGlobalIntrerruptStart != other.IsGlobalIntrerruptStart) return false;

                    if (this.SubEvents != null)
                    {
                        if (this.SubEvents.Count != other.SubEvents.Count) return false;
                        for (int i = this.SubEvents.Count, e = 0; e < i; e++)
                        {
                            if ((this.SubEvents[e] != other.SubEvents[e]) && this.SubEvents[e] != null && !this.SubEvents[e].Equals(other.SubEvents[e])) return false;
                        }
                    }
                    return true;
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            if (this.ID != null)
                return this.ID.GetHashCode();
            return base.GetHashCode();
        }

        public PQEvent GetUniqueDeepCopy()
        {
            PQEvent other = new PQEvent();
            other.ID = Guid.NewGuid().ToString();
            other.Name = this.Name;
            other.Type = this.Type;
            other.TypeCode = this.TypeCode;
            other.PhaseType = this.PhaseType;
            other.IsSingleHarmonic = this.IsSingleHarmonic;
            other.PreviousEventTypeCode = this.PreviousEventTypeCode;
            other.Number = this.Number;
            other.StartTime = this.StartTime;
            other.EndTime = this.EndTime;
            other.PhaseNo = this.PhaseNo;
            other.HarmonicNo = this.HarmonicNo;
            other.RecordedValue = this.RecordedValue;
            other.LimitValue = this.LimitValue;
            other.En50160Ignore = this.En50160Ignore;
            other.FirstEventIndex = this.FirstEventIndex;
            other.NumberOfTransients = this.NumberOfTransients;
            other.TransientAngle = this.TransientAngle;
            other.GroupNumber = this.GroupNumber;
            other.QuantityType = this.QuantityType;
            other.Unit = this.Unit;
            other.UnitPrefix = this.UnitPrefix;
            other.RelatedMeasurementID = this.RelatedMeasurementID;
            other.Description = this.Description;
            other.IsGlobalIntrerruptEnd = this.IsGlobalIntrerruptEnd;
            other.IsGlobalIntrerruptStart = this.IsGlobalIntrerruptStart;

            if (this.SubEvents != null)
            {
                foreach (var pQEvent in this.SubEvents)
                {
                    other.SubEvents.Add(pQEvent.GetUniqueDeepCopy());
                }
            }

            return other;
        }

        public bool IsDeepCopyOf(PQEvent obj)
        {
            // If parameter is null return false.
            if ((null == obj) || !obj.GetType().Equals(this.GetType()))
            {
                return false;
            }
            else
            {
                var other = obj as PQEvent;
                if (other != null)
                {
                    if (this.Name != other.Name) return false;
                    if (this.Type != other.Type) return false;
                    if (this.TypeCode != other.TypeCode) return false;
                    if (this.PhaseType != other.PhaseType) return false;
                    if (this.IsSingleHarmonic != other.IsSingleHarmonic) return false;
                    if (this.PreviousEventTypeCode != other.PreviousEventTypeCode) return false;
                    if (this.Number != other.Number) return false;
                    if (this.StartTime != other.StartTime) return false;
                    if (this.EndTime != other.EndTime) return false;
                    if (this.PhaseNo != other.PhaseNo) return false;
                    if (this.HarmonicNo != other.HarmonicNo) return false;
                    if (this.RecordedValue != other.RecordedValue) return false;
                    if (this.LimitValue != other.LimitValue) return false;

                    if (this.En50160Ignore != other.En50160Ignore) return false;
                    if (this.FirstEventIndex != other.FirstEventIndex) return false;
                    if (this.NumberOfTransients != other.NumberOfTransients) return false;
                    if (this.TransientAngle != other.TransientAngle) return false;
                    if (this.GroupNumber != other.GroupNumber) return false;

                    if (this.QuantityType != other.QuantityType) return false;
                    if (this.Unit != other.Unit) return false;
                    if (this.UnitPrefix != other.UnitPrefix) return false;
                    if (this.RelatedMeasurementID != other.RelatedMeasurementID) return false;
                    if (this.Description != other.Description) return false;

                    if (this.IsGlobalIntrerruptEnd != other.IsGlobalIntrerruptEnd) return false;
                    if (this.IsGlobalIntrerruptStart != other.IsGlobalIntrerruptStart) return false;

                    if (this.SubEvents != null)
                    {
                        if (this.SubEvents.Count != other.SubEvents.Count) return false;
                        for (int i = this.SubEvents.Count, e = 0; e < i; e++)
                        {
                            if ((this.SubEvents[e] != other.SubEvents[e]) 
                                && this.SubEvents[e] != null 
                                && !this.SubEvents[e].IsDeepCopyOf(other.SubEvents[e])) return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return IsDeepCopyOf(other as PQEvent);
        }
        [XmlIgnore]
        public PQType PQType
        {
            get
            {
                return PQType.PQEvent;
            }
        }
    }
}
