namespace Elsalix.PowerView.PQ {
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/PQData.xsd")]
    public class ConversionConstants : System.ComponentModel.INotifyPropertyChanged,IUniqueDeepCopy,ITypeInfo {
        
        private double gainField;
        
        private bool gainFieldSpecified;
        
        private double offsetField;
        
        private bool offsetFieldSpecified;
        
        private double noiseCorrectionField;
        
        private bool noiseCorrectionFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Gain {
            get {
                return gainField;
            }
            set {
                gainField = value;
                gainFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GainSpecified {
            get {
                return gainFieldSpecified;
            }
            set {
                gainFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Offset {
            get {
                return offsetField;
            }
            set {
                offsetField = value;
                offsetFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OffsetSpecified {
            get {
                return offsetFieldSpecified;
            }
            set {
                offsetFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double NoiseCorrection {
            get {
                return noiseCorrectionField;
            }
            set {
                noiseCorrectionField = value;
                noiseCorrectionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoiseCorrectionSpecified {
            get {
                return noiseCorrectionFieldSpecified;
            }
            set {
                noiseCorrectionFieldSpecified = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public ConversionConstants GetShallowCopy() {
            return (ConversionConstants)this.MemberwiseClone();
        }

        public ConversionConstants() {
            Gain = 1;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj != null && obj.GetType().Equals(GetType())) {
                var cpcte = obj as ConversionConstants;

                if (cpcte != null) {
                    if (Gain != cpcte.Gain)
                        return false;

                    if (Offset != cpcte.Offset)
                        return false;

                    if (NoiseCorrection != cpcte.NoiseCorrection)
                        return false;

                    return true;
                }
            }

            return base.Equals(obj);
        }

        public override int GetHashCode() {

            return base.GetHashCode();
        }

        public ConversionConstants GetUniqueDeepCopy() {
            return new ConversionConstants {
                Gain = Gain,
                Offset = Offset,
                NoiseCorrection = NoiseCorrection
            };
        }

        public bool IsDeepCopyOf(ConversionConstants obj) {
            if (obj != null && obj.GetType().Equals(GetType())) {
                var cpsspe = obj;

                if (cpsspe != null) {
                    if (Gain != cpsspe.Gain)
                        return false;

                    if (Offset != cpsspe.Offset)
                        return false;

                    if (NoiseCorrection != cpsspe.NoiseCorrection)
                        return false;

                    return true;
                }
            }

            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy() {
            return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other) {
            return IsDeepCopyOf(other as ConversionConstants);
        }


        [System.Xml.Serialization.XmlIgnore]
        public PQType PQType => PQType.ConversionConstants;
    }

}
