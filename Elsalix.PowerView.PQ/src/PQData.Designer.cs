namespace Elsalix.PowerView.PQ
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Elsalix.PowerView.Common;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    [DebuggerDisplay("{PQRecordProperties.Name}")]
    public class PQDataSingleRecord : INotifyPropertyChanged, IPQSimpleProperties, IUniqueDeepCopy, ITypeInfo
    {
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public PQData ParentPQData;

        private PQRecordProperties _recordPropertiesField;

        private PQTimeAxis _timeAxisField;

        private PQRecord _pQRecordIpField;

        private PQDataSingleRecord.ViewSnapshotCollection viewSnapshots;

        public event EventHandler<PQDataChangedEventArgs> RecordPropertiesChanged;

        protected virtual void OnRecordPropertiesChanged(PQDataChangedEventArgs e)
        {
            if (RecordPropertiesChanged != null)
            {
                RecordPropertiesChanged(this, e);
            }
        }

        [XmlIgnore]
        public string ID
        {
            get
            {
                return PQRecordProperties.ID;
            }
            set
            {
                if (PQRecordProperties != null)
                {
                    PQRecordProperties.ID = value;
                }
            }
        }


        public string OriginalId
        {
            get
            {
                return PQRecordProperties.OriginalId;
            }
            set
            {
                if (PQRecordProperties != null)
                {
                    PQRecordProperties.OriginalId = value;
                }
            }
        }

        [XmlIgnore]
        public String Name
        {
            get
            {
                return PQRecordProperties.Name;
            }
            set
            {
                if (PQRecordProperties != null)
                {
                    PQRecordProperties.Name = value;
                }
            }
        }

        public override string ToString()
        {
            if (PQRecordProperties != null)
            {
                return "Type:" + PQRecordProperties.MainType + ", Channels:" + PQRecordProperties.NumberOfChannels + ", Intervals:" + PQRecordProperties.NumberOfIntervals;
            }
            else
            {
                return base.ToString();
            }
        }

        public bool IsRecordWaveformSnapshot
        {
            get
            {
                return this._recordPropertiesField.IsRecordWaveformSnapshot;
            }
        }

        public bool IsRecordFastWaveform
        {
            get
            {
                return this._recordPropertiesField.IsRecordFastWaveform;
            }
        }

        public bool IsRecordTransient
        {
            get
            {
                return this._recordPropertiesField.IsRecordTransient;
            }
        }

        public bool IsRecordTriggered
        {
            get
            {
                return this._recordPropertiesField.IsRecordTriggered;
            }
        }

        public PQRecordProperties PQRecordProperties
        {
            get
            {
                return this._recordPropertiesField;
            }
            set
            {

				if (this._recordPropertiesField != null)
				{
					this._recordPropertiesField.PropertyChanged -= this.pQRecordPropertiesField_PropertyChanged;
                    this._recordPropertiesField.ParentPQDataSingleRecord = null;
				}

				if (value == null)
				{
                    this._recordPropertiesField = null;
					return;
				}

				this._recordPropertiesField = value;
                this._recordPropertiesField.ParentPQDataSingleRecord = this;
                this._recordPropertiesField.PropertyChanged += this.pQRecordPropertiesField_PropertyChanged;

                if (this.ParentPQData != null)
                {
                    if (!this.ParentPQData.PQInstruments.Contains(value.ActualInstrumentUsed))
                    {
                        this.ParentPQData.PQInstruments.Add(value.ActualInstrumentUsed);
                    }

                    if (!this.ParentPQData.PQRecordSettings.Contains(value.ActualSettingsUsed))
                    {
                        this.ParentPQData.PQRecordSettings.Add(value.ActualSettingsUsed);
                    }

                    if (value.ActualSiteUsed.IsUnknown == false && !this.ParentPQData.PQSites.Contains(value.ActualSiteUsed))
                    {
                        this.ParentPQData.PQSites.Add(value.ActualSiteUsed);
                    }
                }

                RaisePropertyChanged("PQRecordProperties");
            }
        }

        public PQTimeAxis PQTimeAxis
        {
            get
            {
                return this._timeAxisField;
            }
            set
            {                
                if (this._timeAxisField != null)
                {
                    this._timeAxisField.ParentRecord = null; 
                    Log.DebugWriteLine(this, "Old CommonAxis.ParentRecord was detached from PQDataSingleRecord");
                }
                if (value != null)
                {
                    this._timeAxisField = value;
                    this._timeAxisField.ParentRecord = this;
                }
                else
                {
                    this._timeAxisField = null;
                }
                RaisePropertyChanged("PQTimeAxis");
			}
        }


        [XmlIgnore]
        public IFlagArrayProvider FlagsProvider
        {
            get { return this.PQRecord.FlagsProvider; }
        }

        public PQRecord PQRecord
        {
            get
            {
                return this._pQRecordIpField;
            }
            set
            {
                if (_pQRecordIpField != null)
                {
                    _pQRecordIpField.PropertyChanged -= pQRecordIpField_PropertyChanged;
                    _pQRecordIpField.ParentPQDataSingleRecord = null;
                    _pQRecordIpField = null;
                }

                if (value != null)
                {
                    this._pQRecordIpField = value;
                    _pQRecordIpField.ParentPQDataSingleRecord = this;
                    _pQRecordIpField.PropertyChanged += pQRecordIpField_PropertyChanged;

                    RaisePropertyChanged("PQRecord");
                }
            }
        }

        void pQRecordIpField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("PQRecord." + e.PropertyName);
        }

        public PQDataSingleRecord.ViewSnapshotCollection ViewSnaphots
        {
            get
            {
                return this.viewSnapshots;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void pQRecordPropertiesField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new start time (the time shift) moves the time axis and the events with it.
            if (e.PropertyName == nameof(PQRecordProperties.ActualStartTime))
            {
                this.ShiftToNewStartTime(this.PQRecordProperties.ActualStartTime);
            }
            this.OnRecordPropertiesChanged(new PQDataChangedEventArgs(this, e.PropertyName));
        }

        public PQDataSingleRecord()
        {
            Log.ConstructorStarted(this);

            this.PQRecordProperties = new PQRecordProperties();
            this.PQRecord = new PQRecord();
            this.PQTimeAxis = new PQTimeAxis();
            this.viewSnapshots = new ViewSnapshotCollection(this);

        }


        internal void ShiftToNewStartTime(DateTime newStartTime)
        {
            if (false == IsRecordWaveformSnapshot)
            {
                if (
                    this.PQTimeAxis != null &&
                    this.PQTimeAxis.ActualDateTime != null &&
                    this.PQTimeAxis.ActualDateTime.Length > 0
                    )
                {
                    DateTime[] actDateTimes = this.PQTimeAxis.ActualDateTime;

                    TimeSpan tsDelta = newStartTime.Subtract(actDateTimes[0] - TimeSpan.FromSeconds(PQRecordProperties.ActualSettingsUsed.IntervalDuration));

                    if (0 != tsDelta.TotalMilliseconds)
                    {
                        int arrayCount = actDateTimes.Length;
                        for (int i = 0; i < arrayCount; i++)
                        {
                            actDateTimes[i] = actDateTimes[i] + tsDelta;
                        }
                    }

                    if (this.PQRecord.PQEventGroups.Count > 0)
                    {
                        foreach (PQEvent eventGroup in this.PQRecord.PQEventGroups)
                        {
                            if (eventGroup.StartTime.CompareTo(DateTime.MinValue) != 0 
                                && eventGroup.StartTime < DateTime.MaxValue)
                            {
                                eventGroup.StartTime = eventGroup.StartTime + tsDelta;
                            }
                            if (eventGroup.EndTime.CompareTo(DateTime.MinValue) != 0 
                                && eventGroup.EndTime < DateTime.MaxValue)
                            {
                                eventGroup.EndTime = eventGroup.EndTime + tsDelta;
                            }

                            foreach (PQEvent subEvent in eventGroup.SubEvents)
                            {
                                if (subEvent.StartTime.CompareTo(DateTime.MinValue) != 0)
                                {
                                    if (subEvent.EndTime.CompareTo(DateTime.MinValue) != 0)
                                    {
                                        if (subEvent.StartTime < DateTime.MaxValue)
                                        {
                                            subEvent.StartTime = subEvent.StartTime + tsDelta;
                                        }

                                        if (subEvent.EndTime < DateTime.MaxValue)
                                        {
                                            subEvent.EndTime = subEvent.EndTime + tsDelta;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var freq10sDetailed = PQRecord.GetMeasurements(info => info.QuantityType == QuantityType.Frequency10sDetailed)
                        .FirstOrDefault(x => x.TimeAxis10s != null);

                    if (freq10sDetailed != null)
                    {
                        var axisTimes = freq10sDetailed.TimeAxis10s;
                        var new10sDeltaOffset = tsDelta;
                        var axisTimesInMs = axisTimes.Select(x => x + new10sDeltaOffset).ToArray();

                        freq10sDetailed.Invalidate10STimeLineCache();
                        freq10sDetailed.TimeAxis10s = axisTimesInMs;
                    }

                    RaisePropertyChanged("PQTimeAxis");
                }
            }

        }

        public void UpdateNotification()
        {
            RaisePropertyChanged("ChannelsData");
        }

        #region Custom Equals and HashCode Tests
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || obj.GetType().Equals(this.GetType()) == false)
            {
                return false;
            }

            var other = obj as PQDataSingleRecord;

            if (other == null)
            {
                return false;
            }

            if (this.ID != other.ID)
            {
                return false;
            }

            if (this.Name != other.Name)
            {
                return false;
            }

            if (ReferenceEquals(this.PQRecordProperties, other.PQRecordProperties) == false && this.PQRecordProperties != null && this.PQRecordProperties.Equals(other.PQRecordProperties) == false)
            {
                return false;
            }

            if (ReferenceEquals(this.PQTimeAxis, other.PQTimeAxis) == false && this.PQTimeAxis != null && this.PQTimeAxis.Equals(other.PQTimeAxis) == false)
            {
                return false;
            }

            if (ReferenceEquals(this.PQRecord, other.PQRecord) == false && this.PQRecord != null && this.PQRecord.Equals(other.PQRecord) == false)
            {
                return false;
            }

            if (this.ViewSnaphots != null)
            {
                if (this.ViewSnaphots.Count != other.ViewSnaphots.Count)
                {
                    return false;
                }

                int count = this.ViewSnaphots.Count;
                for (int i = 0; i < count; i++)
                {
                    if (ReferenceEquals(this.ViewSnaphots[i], other.ViewSnaphots[i]) == false && this.ViewSnaphots[i] != null && this.ViewSnaphots[i].Equals(other.ViewSnaphots[i]) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            if (this.ID != null)
            {
                return ID.GetHashCode();
            }

            return base.GetHashCode();
        }
        #endregion
        #region Custom Deep Copy and Deep Equals


        public PQDataSingleRecord GetUniqueDeepCopy()
        {
            var instance = new PQDataSingleRecord();

            instance.ID = Guid.NewGuid().ToString();
            instance.Name = Name;

            if (this.PQRecordProperties != null)
            {
                instance.PQRecordProperties = this.PQRecordProperties.GetUniqueDeepCopy();
            }

            if (this.PQTimeAxis != null)
            {
                instance.PQTimeAxis = this.PQTimeAxis.GetUniqueDeepCopy();
            }

            if (this.PQRecord != null)
            {
                instance.PQRecord = this.PQRecord.GetUniqueDeepCopy();
            }

            if (this.ViewSnaphots != null)
            {
                foreach (var viewSnapshot in this.ViewSnaphots)
                {
                    instance.ViewSnaphots.Add(viewSnapshot.GetCopyAndRewire(this, instance));
                }
            }

            return instance;

        }

        public PQDataSingleRecord GetUniqueDeepCopyBase()
        {
            var instance = new PQDataSingleRecord();

            instance.ID = Guid.NewGuid().ToString();
            instance.Name = Name;

            if (this.PQRecordProperties != null)
            {
                instance.PQRecordProperties = this.PQRecordProperties.GetUniqueDeepCopy();
            }

            if (this.PQRecord != null)
            {
                instance.PQRecord = this.PQRecord.GetUniqueDeepCopyBase();
            }

            if (this.ViewSnaphots != null)
            {
                foreach (var viewSnapshot in this.ViewSnaphots)
                {
                    instance.ViewSnaphots.Add(viewSnapshot.GetCopyAndRewire(this, instance));
                }
            }

            return instance;

        }

        public bool IsDeepCopyOf(PQDataSingleRecord obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {

                var other = obj;

                if (other != null)
                {

                    if (this.Name != other.Name)
                    {
                        return false;
                    }

                    if (ReferenceEquals(this.PQRecordProperties, other.PQRecordProperties) == false && this.PQRecordProperties != null && this.PQRecordProperties.IsDeepCopyOf(other.PQRecordProperties) == false)
                    {
                        return false;
                    }

                    if (ReferenceEquals(this.PQTimeAxis, other.PQTimeAxis) == false && this.PQTimeAxis != null && this.PQTimeAxis.IsDeepCopyOf(other.PQTimeAxis) == false)
                    {
                        return false;
                    }

                    if (ReferenceEquals(this.PQRecord, other.PQRecord) == false && this.PQRecord != null && this.PQRecord.IsDeepCopyOf(other.PQRecord) == false)
                    {
                        return false;
                    }

                    if (this.ViewSnaphots != null)
                    {
                        if (this.ViewSnaphots.Count != other.ViewSnaphots.Count)
                        {
                            return false;
                        }

                        int count = this.ViewSnaphots.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (ReferenceEquals(this.ViewSnaphots[i], other.ViewSnaphots[i]) == false && this.ViewSnaphots[i] != null && this.ViewSnaphots[i].IsDeepCopyOf(other.ViewSnaphots[i]) == false)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
        	return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
        	return IsDeepCopyOf(other as PQDataSingleRecord);
        }

        #endregion

        [XmlIgnore]
        public PQType PQType
        {
            get { return PQType.PQDataSingleRecord; }
        }

        public class ViewSnapshotCollection : System.Collections.ObjectModel.Collection<ViewSnapshot>, INotifyPropertyChanged
        {
            private readonly PQDataSingleRecord _parentRec;

            public event EventHandler<ViewSnapshotEventArgs> SnapshotInserted;

            protected void OnShapshotInserted(ViewSnapshot vs)
            {
                if (SnapshotInserted != null)
                {
                    SnapshotInserted(this, new ViewSnapshotEventArgs(_parentRec, vs));
                }
            }

            public event EventHandler<ViewSnapshotEventArgs> SnapshotRemoved;

            protected void OnSnapshotRemoved(ViewSnapshot vs)
            {
                if (SnapshotRemoved != null)
                {
                    SnapshotRemoved(this, new ViewSnapshotEventArgs(_parentRec, vs));
                }
            }

            protected override void InsertItem(int index, ViewSnapshot item)
            {
                if (_parentRec != null)
                {
                    item.RecordId = _parentRec.ID;
                }

                base.InsertItem(index, item);

                OnShapshotInserted(item);
            }

            protected override void RemoveItem(int index)
            {
                OnSnapshotRemoved(this[index]);
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, ViewSnapshot item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("item");
                }

                RemoveAt(index);
                InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (Count > 0)
                {
                    RemoveAt(Count - 1);
                }
            }

            private void item_PropertyChanged(object sender,
                                             PropertyChangedEventArgs e)
            {
                OnPropertyChanged(sender, e);
            }

            public ViewSnapshotCollection(PQDataSingleRecord parentRec)
            {
                _parentRec = parentRec;
            }

            public ViewSnapshotCollection(IEnumerable<ViewSnapshot> list)
            {
                foreach (var item in list)
                {
                    Add(item);
                }
            }

            public void AttachHandler(INotifyPropertyChanged item)
            {
                item.PropertyChanged += item_PropertyChanged;
            }

            public void DetachHandler(INotifyPropertyChanged item)
            {
                item.PropertyChanged -= item_PropertyChanged;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(sender, args);
                }
            }

            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }

        public class ViewSnapshotEventArgs : EventArgs
        {
            private readonly PQDataSingleRecord _parentRecord;
            private readonly ViewSnapshot _viewSnapshot;

            public PQDataSingleRecord ParentRecord
            {
                get { return _parentRecord; }
            }

            public ViewSnapshot ViewSnapshot
            {
                get { return _viewSnapshot; }
            }

            public ViewSnapshotEventArgs(PQDataSingleRecord rec, ViewSnapshot vs)
            {
                _parentRecord = rec;
                _viewSnapshot = vs;
            }
        }

        #region Data adding interface

        /// <summary>
        /// Adds a single data item to the PQ record
        /// </summary>
        public void AddSingleIpValue(int currentChannelNo, int measurementNumber,
                                    int intervalNumber, float actualValue)
        {
            this.PQRecord.PQChannels[currentChannelNo].PQMeasurements[measurementNumber].AddItem(intervalNumber, actualValue);
        }


        /// <summary>
        /// Adds measurement data to the PQ record
        /// </summary>
        public void SetMeasurement(float[] values, PQChannelDefinition chanDef)
        {
            this.PQRecord.SetMeasurementData(values, chanDef);
        }


        public void CopyPartialData(float[] values, PQChannelDefinition chanDef, int offset, int length)
        {
            this.PQRecord.CopyPartialValues(values, chanDef, offset, length);
        }

        /// <summary>
        /// Adds energy data
        /// </summary>
        public void AddEnergyData(double activeEnergyPositive, double activeEnergyNegative, double reactiveEnergyPositive, double reactiveEnergyNegative)
        {
            this.PQRecord.PQRecordEnergy = new PQRecordEnergy();
            this.PQRecord.PQRecordEnergy.ActiveEnergyPositive = activeEnergyPositive;
            this.PQRecord.PQRecordEnergy.ActiveEnergyNegative = activeEnergyNegative;
            this.PQRecord.PQRecordEnergy.ReactiveEnergyPositive = reactiveEnergyPositive;
            this.PQRecord.PQRecordEnergy.ReactiveEnergyNegative = reactiveEnergyNegative;
        }

        public void AddSingleIpCommonAxisDataItem(int interval, uint unixSeconds, ushort millisecs)
        {
            this.PQTimeAxis.AddItem(interval, unixSeconds, millisecs);
        }

        public void AddSingleIpCommonAxisDataItem(int interval, System.DateTime dateTime)
        {
            this.PQTimeAxis.AddItem(interval, dateTime);
        }
        #endregion

        #region Course Support

        public void AllocateChannels(IntermediateData pqIntermediateData)
        {
            this.PQRecord = new PQRecord();
            this.PQRecord.AllocateChannels(pqIntermediateData);
        }
        #endregion

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQMaxPower : System.ComponentModel.INotifyPropertyChanged, ISupportQuantityUnitValue, ISupportQuantityUnit, ISupportQuantityInfo, ISupportUnitPrefixScaling
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        private double valueField;

        private int numberField;

        private QuantityInfo quantityInfoField;

        private string idField = Guid.NewGuid().ToString();

        private UnitInfo unitInfoField;

        private System.DateTime startTimeField;

        public double Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        public QuantityInfo QuantityInfo
        {
            get
            {
                return this.quantityInfoField;
            }
            set
            {
                this.quantityInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime StartTime
        {
            get
            {
                return this.startTimeField;
            }
            set
            {
                this.startTimeField = value;
            }
        }

        public UnitInfo UnitInfo
        {
            get
            {
                return this.unitInfoField;
            }
            set
            {
                this.unitInfoField = value;
            }
        }

        public PQMaxPower()
        {
            this.quantityInfoField = new QuantityInfo();
            this.unitInfoField = new UnitInfo();
        }
        #region Implementation of INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Implementation of ISupportUnitPrefixScaling

        public void Rescale(double scaleFactor)
        {
            Value *= scaleFactor;
        }

        [System.Xml.Serialization.XmlIgnore]
        public double MaxAbsoluteValue => Math.Abs(Value);

        [System.Xml.Serialization.XmlIgnore]
        public double AvgAbsoluteValue => Math.Abs(Value);

        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            this.UnitInfo = this.UnitInfo.SetUnitPrefix(unitPrefix);
        }

        #endregion

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQAlarmSetting : INotifyPropertyChanged, ISupportQuantityUnit, ISupportQuantityInfo, IUniqueDeepCopy
    {

        private QuantityInfo _quantityInfoField;

        private string idField = Guid.NewGuid().ToString();

        private UnitInfo _unitInfoField;

        private double _triggerDelayInMs;

        private double _thresholdValue;

        private ulong _numberField;

        private ConditionEnum _condition;

        #region constructors
        public PQAlarmSetting()
        {
        }

        #endregion

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ConditionEnum Condition
        {
            get
            {
                return this._condition;
            }
            set
            {
					this._condition = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
					this.idField = value;
            }
        }

        public QuantityInfo QuantityInfo
        {
            get
            {
                return this._quantityInfoField;
            }
            set
            {
					this._quantityInfoField = value;
            }
        }

        public UnitInfo UnitInfo
        {
            get
            {
                return this._unitInfoField;
            }
            set
            {
					this._unitInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong Number
        {
            get
            {
                return this._numberField;
            }
            set
            {
					this._numberField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ThresholdValue
        {
            get
            {
                return this._thresholdValue;
            }
            set
            {
					this._thresholdValue = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TriggerDelayInMs
        {
            get
            {
                return this._triggerDelayInMs;
            }
            set
            {
					this._triggerDelayInMs = value;
            }
        }

        #region INotifyPropertyChanged Support

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region DeepCopy and DeepEquals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null || obj.GetType().Equals(this.GetType()) == false)
            {
                return false;
            }

            var other = obj as PQAlarmSetting;

            if (other != null)
            {
                if (this.ID != other.ID)
                {
                    return false;
                }

                if (this.QuantityInfo != other.QuantityInfo)
                {
                    return false;
                }

                if (this.UnitInfo != other.UnitInfo)
                {
                    return false;
                }

                if (this.Number != other.Number)
                {
                    return false;
                }

                if (this.ThresholdValue != other.ThresholdValue)
                {
                    return false;
                }

                if (this.TriggerDelayInMs != other.TriggerDelayInMs)
                {
                    return false;
                }

                if (this.Condition != other.Condition)
                {
                    return false;
                }


                return true;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            if (this.ID != null)
            {
                return ID.GetHashCode();
            }

            return base.GetHashCode();
        }


        public PQAlarmSetting GetUniqueDeepCopy()
        {
            var instance = new PQAlarmSetting {ID = Guid.NewGuid().ToString()};

            instance.QuantityInfo = this.QuantityInfo;
            instance.UnitInfo = this.UnitInfo;
            instance.Number = this.Number;
            instance.ThresholdValue = this.ThresholdValue;
            instance.TriggerDelayInMs = this.TriggerDelayInMs;
            instance.Condition = this.Condition;

            return instance;
        }

        public bool IsDeepCopyOf(PQAlarmSetting obj)
        {
            if (obj != null && obj.GetType().Equals(this.GetType()))
            {
                var other = obj;

                if (other != null)
                {
                    if (this.QuantityInfo != other.QuantityInfo)
                    {
                        return false;
                    }

                    if (this.UnitInfo != other.UnitInfo)
                    {
                        return false;
                    }

                    if (this.Number != other.Number)
                    {
                        return false;
                    }

                    if (this.ThresholdValue != other.ThresholdValue)
                    {
                        return false;
                    }

                    if (this.TriggerDelayInMs != other.TriggerDelayInMs)
                    {
                        return false;
                    }

                    if (this.Condition != other.Condition)
                    {
                        return false;
                    }


                    return true;
                }
            }

            return false;
        }

        #endregion
        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
        	return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
        	return IsDeepCopyOf(other as PQAlarmSetting);
        }
    }

    public class PQInstrumentEventArgs : EventArgs
    {
        public PQInstrumentEventArgs(PQInstrument instrument)
        {
            this.Instrument = instrument;
        }

        public PQInstrument Instrument { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class PQInrush : INotifyPropertyChanged, IUniqueDeepCopy, ITypeInfo
    {

        private string _idField = Guid.NewGuid().ToString();

        private DateTime _startTime;

        private PV.TrigInlChannel _trigChannel;

        #region constructors
        public PQInrush()
        {
        }
        #endregion

        public string ID
        {            
            get
            {
                return this._idField;
            }
            set
            {
					this._idField = value;
            }
        }

        [XmlIgnore]
        public string TriggerChannel
        {
            get { return _trigChannel.ToString(); }
        }

        public PV.TrigInlChannel TrigChannel
        {
            get { return this._trigChannel; }
            set
            {
                this._trigChannel = value;
            }
        }

        [XmlIgnore]
        public double CurrentMax
        {
            get
            {
				return ScalarValue?.Value ?? Double.NaN;
			}
        }

        public ScalarValue ScalarValue { get; set; }

        [XmlIgnore]
        public UnitInfo UnitInfo
        {
            get
            {
                return ScalarValue?.UnitInfo ?? UnitInfo.Empty;
			}
        }

        public System.DateTime StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
					this._startTime = value;
            }
        }


        #region INotifyPropertyChanged Support

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region DeepCopy and DeepEquals

        public override bool Equals(object obj)
        {
            if ((ReferenceEquals(this, obj)))
            {
                return true;
            }

            if (obj == null || obj.GetType() != this.GetType())
            {
                return base.Equals(obj);
            }

            var other = obj as PQInrush;

            if (other == null)
            {
                return base.Equals(obj);
            }

            if (this.StartTime != other.StartTime)
            {
                return false;
            }


            if (this.TrigChannel != other.TrigChannel)
            {
                return false;
            }
            
            if (!this.CurrentMax.Equals(other.CurrentMax))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
			return this.ID?.GetHashCode() ?? base.GetHashCode();
        }


        public PQInrush GetUniqueDeepCopy()
        {
            var instance = new PQInrush {ID = Guid.NewGuid().ToString()};
            instance.StartTime = this.StartTime;

            instance.TrigChannel = this.TrigChannel;
            instance.ScalarValue = this.ScalarValue?.GetUniqueDeepCopy();
            return instance;
        }

        public bool IsDeepCopyOf(PQInrush obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            var other = obj;

            if (this.StartTime != other.StartTime)
            {
                return false;
            }

            if (this.TrigChannel != other.TrigChannel)
            {
                return false;
            }
            
            if (!this.CurrentMax.Equals(other.CurrentMax))
            {
                return false;
            }

            return true;

        }

        #endregion
        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
        	return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
        	return IsDeepCopyOf(other as PQInrush);
        }
        #region pqtype support
        [XmlIgnore]
        public PQType PQType
        {
            get { return PQType.PQInrush; }
        }
        #endregion
    }
}
