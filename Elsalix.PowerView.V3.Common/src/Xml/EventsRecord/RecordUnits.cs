using Elsalix.PowerView.V3.Common.Xml.Settings;
namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectFILE_HEADER : IProjectFILE_HEADER
    {
        
        private string fILE_VERSIONField;
        
        private string fILE_TYPEField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FILE_VERSION {
            get {
                return this.fILE_VERSIONField;
            }
            set {
                this.fILE_VERSIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FILE_TYPE {
            get {
                return this.fILE_TYPEField;
            }
            set {
                this.fILE_TYPEField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_PARAMS
    {
        
        private string cONNECTIONField;
        
        private string sYNCHRONIZATIONField;
        
        private string sYSTEM_FREQUENCYField;
        
        private string nOMINAL_VOLTAGEField;
        
        private string vOLTAGE_RATIOField;
        
        private string tRIKOT_STAR_FACTOR_IDField;
        
        private string uN_RANGEField;
        
        private string sWELLField;
        
        private string dIPField;
        
        private string iNTERRUPTField;
        
        private string cAPTURE_EVENTSField;
        
        private string cAPTURE_ALARMSField;
        
        private string rANGE_IField;
        
        private string rANGE_INField;
        
        private string rANGE_ISField;
        
        private string rANGE_USField;
        
        private ProjectUIF_PARAMSCLAMP_PH[] cLAMP_PHField;
        
        private ProjectUIF_PARAMSCLAMP_N[] cLAMP_NField;
        
        private ProjectUIF_PARAMSALARMS[] aLARMSField;
        
        private ProjectUIF_PARAMSSIGNALING[] sIGNALINGField;
        
        private ProjectUIF_PARAMSRECORD_PARAMS[] rECORD_PARAMSField;
        
        private ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] wAVE_RECORD_PARAMSField;
        
        private ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] tRANSIENTS_RECORD_PARAMSField;
        
        private ProjectUIF_PARAMSINSTRUMENT_DATA[] iNSTRUMENT_DATAField;
        
        private ProjectUIF_PARAMSINSTRUMENT_CAL[] iNSTRUMENT_CALField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONNECTION {
            get {
                return this.cONNECTIONField;
            }
            set {
                this.cONNECTIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYNCHRONIZATION {
            get {
                return this.sYNCHRONIZATIONField;
            }
            set {
                this.sYNCHRONIZATIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYSTEM_FREQUENCY {
            get {
                return this.sYSTEM_FREQUENCYField;
            }
            set {
                this.sYSTEM_FREQUENCYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOMINAL_VOLTAGE {
            get {
                return this.nOMINAL_VOLTAGEField;
            }
            set {
                this.nOMINAL_VOLTAGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO {
            get {
                return this.vOLTAGE_RATIOField;
            }
            set {
                this.vOLTAGE_RATIOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIKOT_STAR_FACTOR_ID {
            get {
                return this.tRIKOT_STAR_FACTOR_IDField;
            }
            set {
                this.tRIKOT_STAR_FACTOR_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UN_RANGE {
            get {
                return this.uN_RANGEField;
            }
            set {
                this.uN_RANGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SWELL {
            get {
                return this.sWELLField;
            }
            set {
                this.sWELLField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIP {
            get {
                return this.dIPField;
            }
            set {
                this.dIPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERRUPT {
            get {
                return this.iNTERRUPTField;
            }
            set {
                this.iNTERRUPTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_EVENTS {
            get {
                return this.cAPTURE_EVENTSField;
            }
            set {
                this.cAPTURE_EVENTSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_ALARMS {
            get {
                return this.cAPTURE_ALARMSField;
            }
            set {
                this.cAPTURE_ALARMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_I {
            get {
                return this.rANGE_IField;
            }
            set {
                this.rANGE_IField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IN {
            get {
                return this.rANGE_INField;
            }
            set {
                this.rANGE_INField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IS {
            get {
                return this.rANGE_ISField;
            }
            set {
                this.rANGE_ISField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_US {
            get {
                return this.rANGE_USField;
            }
            set {
                this.rANGE_USField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_PH[] CLAMP_PH {
            get {
                return this.cLAMP_PHField;
            }
            set {
                this.cLAMP_PHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CLAMP_N", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSCLAMP_N[] CLAMP_N {
            get {
                return this.cLAMP_NField;
            }
            set {
                this.cLAMP_NField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ALARMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSALARMS[] ALARMS {
            get {
                return this.aLARMSField;
            }
            set {
                this.aLARMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SIGNALING", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSSIGNALING[] SIGNALING {
            get {
                return this.sIGNALINGField;
            }
            set {
                this.sIGNALINGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMS[] RECORD_PARAMS {
            get {
                return this.rECORD_PARAMSField;
            }
            set {
                this.rECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WAVE_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] WAVE_RECORD_PARAMS {
            get {
                return this.wAVE_RECORD_PARAMSField;
            }
            set {
                this.wAVE_RECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TRANSIENTS_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] TRANSIENTS_RECORD_PARAMS {
            get {
                return this.tRANSIENTS_RECORD_PARAMSField;
            }
            set {
                this.tRANSIENTS_RECORD_PARAMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("INSTRUMENT_DATA", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_DATA[] INSTRUMENT_DATA {
            get {
                return this.iNSTRUMENT_DATAField;
            }
            set {
                this.iNSTRUMENT_DATAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("INSTRUMENT_CAL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_CAL[] INSTRUMENT_CAL {
            get {
                return this.iNSTRUMENT_CALField;
            }
            set {
                this.iNSTRUMENT_CALField = value;
            }
        }
    }
}
