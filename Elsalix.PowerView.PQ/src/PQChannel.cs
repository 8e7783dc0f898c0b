using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class PQChannel : INotifyPropertyChanged, IPQSimpleProperties, ISupportQuantityInfo, IUniqueDeepCopy, ITypeInfo
    {
        [XmlIgnore]
        public PQRecord ParentRecord;

        private string _idField = Guid.NewGuid().ToString();

        private string _nameField;

        private readonly PQMeasurementCollection _pqMeasurementField;

        private QuantityInfo _quantityInfoField;



        [XmlAttribute]
        public string ID
        {
            get { return _idField; }
            set { _idField = value; }
        }

        [XmlIgnore]
        public string Name
        {
            get { return _nameField; }
            set { _nameField = value; }
        }

        public QuantityInfo QuantityInfo
        {
            get { return _quantityInfoField; }
            set { _quantityInfoField = value; }
        }


        [XmlElement("PQMeasurements")]
        public Collection<PQMeasurement> PQMeasurements
        {
            get { return _pqMeasurementField; }
        }

        public PQTimeAxis TimeAxis
        {
            get { return ParentRecord?.ParentPQDataSingleRecord?.PQTimeAxis; }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) 
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected void OnMeasurementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(sender, e);
        }

        protected PQChannel()
        {
            _pqMeasurementField = new PQMeasurementCollection(this);
        }

        public PQChannel(QuantityInfo quantityInfo)
            : this()
        {
            _quantityInfoField = quantityInfo;
        }

        public PQChannel(IQuantityInfo iQuantityInfo)
            : this()
        {
            _quantityInfoField = iQuantityInfo as QuantityInfo;
        }

        public PQChannel(QuantityInfo quantityInfo, PQMeasurement singleMeasurementToAdd)
            : this(quantityInfo)
        {
            this.PQMeasurements.Add(singleMeasurementToAdd);
        }

        public override string ToString()
        {
            if (_quantityInfoField != null)
                return _quantityInfoField.ToString();
            else
                return "quantity info is null";
        }

        public SmartPQMList GetMeasurements(Predicate<IPQMeasurement> measurementCriteriaMatch)
        {
            SmartPQMList result = new SmartPQMList();
            foreach (var measIter in PQMeasurements)
            {
                if (measurementCriteriaMatch(measIter))
                    result.Add(measIter);
            }
            return result;
        }

        public SmartPQMList GetMeasurements(IntervalType intervalType)
        {
            Predicate<IPQMeasurement> measurementCriteriaMatch = delegate(IPQMeasurement meas) 
            {
                return meas.IntervalType == IntervalType.Undefined || (meas.IntervalType & intervalType) > 0;
            };
            return GetMeasurements(measurementCriteriaMatch);
        }

        public SmartPQMList GetAllMeasurements()
        {
            return new SmartPQMList(this.PQMeasurements);
        }

        public PQMeasurement FindMeasurement(IntervalType intervalType)
        {
            foreach (PQMeasurement meas in this.PQMeasurements)
            {
                if ((meas.IntervalType & intervalType) == intervalType)
                    return meas;
            }
            return null;
        }

        public void AddMeasurement(PQMeasurement pQMeasurement)
        {
            this.PQMeasurements.Add(pQMeasurement);
        }

        public bool CanBeMergedWith(PQChannel otherChannel)
        {
            if (this.QuantityInfo.Equals(otherChannel.QuantityInfo))
            {
                foreach (var singleMeas in this.PQMeasurements)
                {
                    bool found = otherChannel.PQMeasurements.Any(delegate(PQMeasurement otherMeas)
                    {
                        return singleMeas.IntervalType == otherMeas.IntervalType;
                    });
                    if (!found)
                        return false;
                }
                return true;
            }
            return false;
        }


        //custom object methods below
        public override bool Equals(object obj)
        {
            if (((object)this) == obj)
                return true;
            if ((obj != null) && obj.GetType().Equals(this.GetType()))
            {
                PQChannel other = obj as PQChannel;
                if (other != null)
                {

                    if (ID != other.ID)
                        return false;
                    if (Name != other.Name)
                        return false;
                    if (QuantityInfo != other.QuantityInfo)
                        return false;
                    if (PQMeasurements != null)
                    {
                        int length = this.PQMeasurements.Count;
                        if (length != other.PQMeasurements.Count)
                            return false;
                        for (int i = 0; i < length; ++i)
                        {
                            if (ReferenceEquals(PQMeasurements[i], other.PQMeasurements[i]))
                                continue;
                            if ((PQMeasurements[i] != null) && (!PQMeasurements[i].Equals(other.PQMeasurements[i])))
                                return false;
                        }
                    }
                    return true;
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            if (ID != null)
                return ID.GetHashCode();
            return base.GetHashCode();

        }

        private class PQMeasurementCollection : Collection<PQMeasurement>
        {
            private readonly PQChannel _parentChannel;

            public PQMeasurementCollection(PQChannel parent)
            {
                this._parentChannel = parent;
            }

            protected override void InsertItem(int index, PQMeasurement item)
            {
                item.ParentChannel = this._parentChannel;
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                this[index].ParentChannel = null;
                base.RemoveItem(index);
            }

            protected override void SetItem(int index, PQMeasurement item)
            {
                if (item == null) throw new ArgumentNullException("item");
                this.RemoveAt(index);
                this.InsertItem(index, item);
            }

            protected override void ClearItems()
            {
                while (this.Count != 0)
                    this.RemoveAt(this.Count - 1);
            }


        }


        public PQChannel GetUniqueDeepCopy()
        {
            PQChannel copy = new PQChannel();
            copy.ID = Guid.NewGuid().ToString();
            copy.Name = Name;
            copy.QuantityInfo = this.QuantityInfo;
            if (this.PQMeasurements != null)
            {
                foreach (var curMeas in this.PQMeasurements)
                {
                    copy.PQMeasurements.Add(curMeas.GetUniqueDeepCopy());
                }
            }
            return copy;
        }

        public bool IsDeepCopyOf(PQChannel obj)
        {
            if ((obj != null) && obj.GetType().Equals(this.GetType()))
            {
                PQChannel other = obj;
                if (other != null)
                {
                    if (Name != other.Name)
                        return false;
                    if (QuantityInfo != other.QuantityInfo)
                        return false;
                    if (PQMeasurements != null)
                    {
                        int length = this.PQMeasurements.Count;
                        if (length != other.PQMeasurements.Count)
                            return false;
                        for (int i = 0; i < length; ++i)
                        {
                            if (ReferenceEquals(PQMeasurements[i], other.PQMeasurements[i]))
                                continue;
                            if ((PQMeasurements[i] != null) && (!PQMeasurements[i].IsDeepCopyOf(other.PQMeasurements[i])))
                                return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        #region IUniqueDeepCopy Members

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return this.GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return this.IsDeepCopyOf(other as PQChannel);
        }
        #endregion

        #region ITypeInfo Members

        [XmlIgnore]
        public PQType PQType
        {
            get { return PQType.PQChannel; }
        }
        #endregion
    }
}
