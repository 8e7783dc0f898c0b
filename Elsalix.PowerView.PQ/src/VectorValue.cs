namespace Elsalix.PowerView.PQ
{
	using System;
    using System.Xml.Serialization;
    using Elsalix.PowerView.Common;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class VectorValue : INotifyPropertyChanged, ISupportUnitPrefixScaling, ISupportQuantityUnit, IUniqueDeepCopy, ITypeInfo
    {
        #region Variables

        private double _realField;

        private double _imagField;

        protected QuantityInfo QuantityInfoField;

        protected UnitInfo UnitInfoField;

        // store abs value
        private double _absoluteValue;
        // we know when we've calculated absolute value
        private bool _absoluteValueCalculated;

        #endregion

        #region Public Properties

        /// <remarks/>
        public QuantityInfo QuantityInfo
        {
            get
            {
                return this.QuantityInfoField;
            }
            set
            {
                this.QuantityInfoField = value;
            }
        }

        /// <remarks/>
        public UnitInfo UnitInfo
        {
            get
            {
                return this.UnitInfoField;
            }
            set
            {
                this.UnitInfoField = value;
            }
        }

        //timing related fields
        public int Window { get; set; }

        public double Real
        {
            get { return _realField; }
            set
            {
                _realField = value;
                _absoluteValueCalculated = false;

                RaisePropertyChanged("Real");
            }
        }
        public double Imag
        {
            get { return _imagField; }
            set
            {
                _imagField = value;
                _absoluteValueCalculated = false;

                RaisePropertyChanged("Imag");
            }
        }

        #endregion

        #region Events

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public double AbsoluteValue
        {
            get
            {
                // see if we already calculated
                if (_absoluteValueCalculated)
                {
                    return _absoluteValue;
                }

                _absoluteValue = Math.Sqrt(_realField * _realField + _imagField * _imagField);

                // set a flag that we calculated abs value 
                _absoluteValueCalculated = true;

                return _absoluteValue;
            }
        }

        public double Angle
        {
            get { return Math.Atan2(_imagField, _realField); }
        }

        public VectorValue Rotate(double angle)
        {
            var complex = new VectorValue(angle);
            return (this * complex);
        }

        #region Constructors

        public VectorValue()
        {
            QuantityInfoField = QuantityInfo.Empty;
            UnitInfoField = UnitInfo.Empty;
        }

        public VectorValue(double real, double imag) : this()
        {
            Real = real;
            Imag = imag;
        }
        public VectorValue(double angle) : this()
        {
            Imag = Math.Sin(angle);
            Real = Math.Cos(angle);
        }
        public VectorValue(QuantityInfo quantityInfo, UnitInfo unitInfo)
        {
            QuantityInfoField = quantityInfo;
            UnitInfoField = unitInfo;
        }
        #endregion

        #region Operator Overrides

        public override string ToString()
        {
            return string.Format("{0} ({1:0.00},{2:0.00}) = {3:0.00}<{4:0.00}", QuantityInfoField.QuantityType, _realField, _imagField, AbsoluteValue, Angle);
        }

        public VectorValue GetSameQuantityVectorCopy()
        {
            return new VectorValue(QuantityInfoField, UnitInfoField);
        }

        #endregion

        public static VectorValue operator / (VectorValue vector, double scalar)
        {
            VectorValue vectorOut = vector.GetUniqueDeepCopy();

            vectorOut._realField = vectorOut._realField / scalar;
            vectorOut._imagField = vectorOut._imagField / scalar;
            return vectorOut;
        }

        public static VectorValue operator *(VectorValue vector, double scalar)
        {
            VectorValue vectorOut = vector.GetUniqueDeepCopy();
            vectorOut._realField = vectorOut._realField * scalar;
            vectorOut._imagField = vectorOut._imagField * scalar;
            return vectorOut;
        }

        public static VectorValue operator + (VectorValue a, VectorValue b)
        {
            VectorValue vectorOut = a.GetSameQuantityVectorCopy();
            vectorOut._realField = a.Real + b.Real;
            vectorOut._imagField = a.Imag + b.Imag;
            return vectorOut;
        }
        
        /// <summary>
        /// Product of two complex numbers
        /// </summary>
        public static VectorValue operator *(VectorValue a, VectorValue b)
        {
            VectorValue vectorOut = a.GetSameQuantityVectorCopy();
            vectorOut._realField = (a.Real * b.Real) - (a.Imag * b.Imag);
            vectorOut._imagField = (a.Imag * b.Real) + (a.Real * b.Imag);

            return vectorOut;
        }
        #region IHarmVector Members

        public void Rescale(double scaleFactor)
        {
            this.Real *= scaleFactor;
            this.Imag *= scaleFactor;
        }

        public double MaxAbsoluteValue
        {
            get { return AbsoluteValue; }
        }

        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            UnitInfo = UnitInfo.SetUnitPrefix(unitPrefix);
        }

        [XmlIgnore]
        public double AvgAbsoluteValue
        {
            get { return AbsoluteValue; }
        }

        #endregion

        #region Operators
        
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj != null && obj.GetType().Equals(GetType()))
            {
                VectorValue val = obj as VectorValue;
                if (val != null)
                {
                    if (this.QuantityInfo != val.QuantityInfo)
                        return false;

                    if (this.UnitInfo != val.UnitInfo)
                        return false;

                    if (Real != val.Real)
                        return false;

                    if (Imag != val.Imag)
                        return false;

                    return true;
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region IUniqueDeepCopy
        public VectorValue GetUniqueDeepCopy()
        {
            return new VectorValue
            {
                QuantityInfo = this.QuantityInfo,
                UnitInfo = this.UnitInfo,
                Real = this.Real,
                Imag = this.Imag,
                Window = this.Window,
            };
        }

        public bool IsDeepCopyOf(VectorValue obj)
        {
            if (obj != null && obj.GetType().Equals(GetType()))
            {
                VectorValue val = obj as VectorValue;
                if (val != null)
                {
                    if (this.QuantityInfo != val.QuantityInfo)
                        return false;

                    if (this.UnitInfo != val.UnitInfo)
                        return false;

                    if (Real != val.Real)
                        return false;

                    if (Imag != val.Imag)
                        return false;

                    return true;
                }
            }
            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        Boolean IUniqueDeepCopy.IsDeepCopyOf(Object other)
        {
            return IsDeepCopyOf(other as VectorValue);
        }
        #endregion

        #region ISupportDiscreteValues Members

        [XmlIgnore]
		public PQType PQType
        {
            get { return PQ.PQType.VectorValue; }
        }

        #endregion
    }

}
