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
	public class ScalarValue : INotifyPropertyChanged, ISupportQuantityUnitValue, ISupportUnitPrefixScaling, IUniqueDeepCopy
    {
        #region Variables

        private double valueField;

		protected QuantityInfo quantityInfoField;

        protected UnitInfo unitInfoField;

        protected int windowField = -1;

        #endregion
        #region Public Properties

        public System.DateTime StartTime {get; set;}

        public bool ShouldSerializeStartTime()
        {
            return this.StartTime != default(DateTime);
        }

        public System.DateTime EndTime { get; set;}

        public bool ShouldSerializeEndTime()
        {
            return this.EndTime != default(DateTime);
        }

        public int Window
        {
            get
            {
                return this.windowField;
            }
            set
            {
                this.windowField = value;
            }
        }

        public bool ShouldSerializeWindow()
        {
            return this.Window != -1;
        }


        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        [XmlIgnore]
        public bool ValueValid
		{
			get
			{
                return valueField.IsFinite();
			}
		}

        #endregion

        #region Events

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

		#region Constructor
		
		public ScalarValue()
		{
			this.QuantityInfo = QuantityInfo.Empty;
            this.UnitInfo = UnitInfo.Empty;
		}

        public ScalarValue(QuantityType quantityType, PhaseType phaseType, double value)
            : this(quantityType, phaseType, value, PQConversion.GetDefaultUnit(quantityType), UnitPrefix.None)
        {

        }
        
        public ScalarValue(QuantityType quantityType, PhaseType phaseType, double value, Unit quantityUnits, UnitPrefix unitPrefix)
            : this()
        {
            quantityInfoField = new QuantityInfo(quantityType, phaseType);
            unitInfoField = new UnitInfo(quantityUnits, unitPrefix);

            Value = value;
        }

        public ScalarValue(QuantityInfo quantityInfo, UnitInfo unitInfo, double value)
        {
            this.QuantityInfo = quantityInfo;
            this.UnitInfo = unitInfo;
            Value = value;
        }

        public ScalarValue(QuantityInfo quantityInfo, double value)
        {
            this.QuantityInfo = quantityInfo;
            this.UnitInfo = new UnitInfo(PQConversion.GetDefaultUnit(quantityInfo.QuantityType));
            Value = value;
        }

        public ScalarValue(QuantityInfo quantityInfo, string value, int window)
        {
            double outputValue;
            double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out outputValue);

            this.QuantityInfo = quantityInfo;
            this.UnitInfo = new UnitInfo(PQConversion.GetDefaultUnit(quantityInfo.QuantityType));
            this.Value = outputValue;
            this.Window = window;
        }

        public ScalarValue(QuantityInfo quantityInfo, string value, int window, Unit unit)
        {
            double outputValue;
            double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out outputValue);

            this.QuantityInfo = quantityInfo;
            this.UnitInfo = new UnitInfo(unit);
            this.Value = outputValue;
            this.Window = window;
        }

        public ScalarValue(QuantityInfo quantityInfo, UnitPrefix unitPrefix, double value)
        {
            this.QuantityInfo = quantityInfo;
            this.UnitInfo = new UnitInfo(PQConversion.GetDefaultUnit(quantityInfo.QuantityType), unitPrefix);
            this.Value = value;
        }

		#endregion

        #region Public Methods

        public ScalarValue GetShallowCopy()
        {
            return (ScalarValue)this.MemberwiseClone();
        }

        public void Rescale(double scaleFactor)
        {
            Value *= scaleFactor;
        }

        public double MaxAbsoluteValue
        {
            get
            {
                return Math.Abs(Value);
            }
        }

        public void ChangePrefix(UnitPrefix unitPrefix)
        {
            UnitInfo = UnitInfo.SetUnitPrefix(unitPrefix);
        }

        [XmlIgnore]
        public double AvgAbsoluteValue
        {
            get
            {
                return Math.Abs(Value);
            }
        }

        #endregion

        #region Helper

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

		#region Operators

		public override string ToString()
		{
			return "ScalarValue: " + quantityInfoField.ToString() + ", VALUE=" + valueField.ToString();
		}

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj != null && obj.GetType().Equals(GetType()))
            {
                ScalarValue val = obj as ScalarValue;
                if (val != null)
                {
                    if (this.QuantityInfo != val.QuantityInfo)
                        return false;

                    if (this.UnitInfo != val.UnitInfo)
                        return false;

                    if (Value != val.Value)
                        return false;

                    if(Window != val.Window)
                        return false;

                    return true;
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return Window.GetHashCode() ^ (Value == 0 ? 0 : Value.GetHashCode());
        }

		#endregion

        #region IUniqueDeepCopy
        public ScalarValue GetUniqueDeepCopy()
        {
            return new ScalarValue
            {
                QuantityInfo = this.QuantityInfo,
                UnitInfo = this.UnitInfo,
                Value = this.Value,
                Window = this.Window,
                StartTime = this.StartTime,
                EndTime = this.EndTime
            };
        }

        public bool IsDeepCopyOf(ScalarValue obj)
        {
            if (obj != null && obj.GetType().Equals(GetType()))
            {
                ScalarValue val = obj as ScalarValue;
                if (val != null)
                {
                    if (this.QuantityInfo != val.QuantityInfo)
                        return false;

                    if (this.UnitInfo != val.UnitInfo)
                        return false;

                    if (Value != val.Value)
                        return false;

                    if (Window != val.Window)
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
            return IsDeepCopyOf(other as ScalarValue);
        }
        #endregion

        #region ISupportDiscreteValues Members

        [XmlIgnore]
		public PQType PQType
        {
            get { return PQ.PQType.ScalarValue; }
        }

        #endregion
    }
}
