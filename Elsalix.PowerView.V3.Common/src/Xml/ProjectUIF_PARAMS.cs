namespace Elsalix.PowerView.V3.Common.Xml
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProjectUIF_PARAMS : System.ComponentModel.INotifyPropertyChanged, Elsalix.PowerView.V3.Common.Xml.Settings.IProjectUIF_PARAMS
    {
        private string cONNECTIONField;

        private string sYNCHRONIZATIONField;

        private string sYSTEM_FREQUENCYField;

        private string nOMINAL_VOLTAGEField;

        private string vOLTAGE_RATIOField;

        private string vOLTAGE_RATIO_PRIMField;

        private string vOLTAGE_RATIO_SECField;

        private string tRIKOT_STAR_FACTOR_IDField;

        private string uN_RANGEField;

        private string sWELLField;

        private string dIPField;

        private string iNTERRUPTField;

        private string dIP_HYSTERESISField;

        private string sWELL_HYSTERESISField;

        private string iNTERRUPT_HYSTERESISField;

        private string cAPTURE_EVENTSField;

        private string cAPTURE_ALARMSField;

        private string cAPTURE_SIGNALLINGField;

        private string rANGE_IField;

        private string rANGE_INField;

        private string rANGE_ISField;

        private string rANGE_USField;

        private string cLOCK_TYPE;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH cLAMP_PHField;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH cLAMP_PHField1;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH cLAMP_PHField2;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH cLAMP_PHField3;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH cLAMP_NField;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSALARMS[] aLARMSField;

        private Elsalix.PowerView.V3.Common.Xml.GeneralRecord.SIGNALING sIGNALINGField;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSRECORD_PARAMS rECORD_PARAMSField;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSWAVE_RECORD_PARAMS wAVE_RECORD_PARAMSField;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS tRANSIENTS_RECORD_PARAMSField;

        private Elsalix.PowerView.V3.Common.Xml.EmeterRecord.ProjectUIF_PARAMSEMETER_PARAMS eMETER_PARAMSfield;

        private Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSINSTRUMENT_DATA iNSTRUMENT_DATAField;

        private string rVC_HYSTField;

        private string rVC_THRESHOLDField;

        private string cnameField;

        private string meas_methodField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string memory_struct { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONNECTION
        {
            get
            {
                return this.cONNECTIONField;
            }
            set
            {
                this.cONNECTIONField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYNCHRONIZATION
        {
            get
            {
                return this.sYNCHRONIZATIONField;
            }
            set
            {
                this.sYNCHRONIZATIONField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYSTEM_FREQUENCY
        {
            get
            {
                return this.sYSTEM_FREQUENCYField;
            }
            set
            {
                this.sYSTEM_FREQUENCYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOMINAL_VOLTAGE
        {
            get
            {
                return this.nOMINAL_VOLTAGEField;
            }
            set
            {
                this.nOMINAL_VOLTAGEField = value;
                OnPropertyChanged(nameof(NOMINAL_VOLTAGE));
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO
        {
            get
            {
                return this.vOLTAGE_RATIOField;
            }
            set
            {
                this.vOLTAGE_RATIOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO_PRIM
        {
            get
            {
                return this.vOLTAGE_RATIO_PRIMField;
            }
            set
            {
                this.vOLTAGE_RATIO_PRIMField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO_SEC
        {
            get
            {
                return this.vOLTAGE_RATIO_SECField;
            }
            set
            {
                this.vOLTAGE_RATIO_SECField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIKOT_STAR_FACTOR_ID
        {
            get
            {
                return this.tRIKOT_STAR_FACTOR_IDField;
            }
            set
            {
                this.tRIKOT_STAR_FACTOR_IDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UN_RANGE
        {
            get
            {
                return this.uN_RANGEField;
            }
            set
            {
                this.uN_RANGEField = value;
            }
        }

        public (string, string) GetVoltageRatio()
        {
            if (VOLTAGE_RATIO == null) return (VOLTAGE_RATIO_PRIM, VOLTAGE_RATIO_SEC);
            else return (VOLTAGE_RATIO, "1");
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SWELL
        {
            get
            {
                return this.sWELLField;
            }
            set
            {
                this.sWELLField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIP
        {
            get
            {
                return this.dIPField;
            }
            set
            {
                this.dIPField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERRUPT
        {
            get
            {
                return this.iNTERRUPTField;
            }
            set
            {
                this.iNTERRUPTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SWELL_HYSTERESIS
        {
            get
            {
                return this.sWELL_HYSTERESISField;
            }
            set
            {
                this.sWELL_HYSTERESISField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIP_HYSTERESIS
        {
            get
            {
                return this.dIP_HYSTERESISField;
            }
            set
            {
                this.dIP_HYSTERESISField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RVC_THRESHOLD
        {
            get
            {
                return this.rVC_THRESHOLDField;
            }
            set
            {
                this.rVC_THRESHOLDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RVC_HYST
        {
            get
            {
                return this.rVC_HYSTField;
            }
            set
            {
                this.rVC_HYSTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cname
        {
            get
            {
                return this.cnameField;
            }
            set
            {
                this.cnameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string meas_method
        {
            get
            {
                return this.meas_methodField;
            }
            set
            {
                this.meas_methodField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gps_position { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERRUPT_HYSTERESIS
        {
            get
            {
                return this.iNTERRUPT_HYSTERESISField;
            }
            set
            {
                this.iNTERRUPT_HYSTERESISField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLOCK_TYPE
        {
            get
            {
                return this.cLOCK_TYPE;
            }
            set
            {
                this.cLOCK_TYPE = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_EVENTS
        {
            get
            {
                return this.cAPTURE_EVENTSField;
            }
            set
            {
                this.cAPTURE_EVENTSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_ALARMS
        {
            get
            {
                return this.cAPTURE_ALARMSField;
            }
            set
            {
                this.cAPTURE_ALARMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_SIGNALLING
        {
            get
            {
                return this.cAPTURE_SIGNALLINGField;
            }
            set
            {
                this.cAPTURE_SIGNALLINGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_I
        {
            get
            {
                return this.rANGE_IField;
            }
            set
            {
                this.rANGE_IField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IN
        {
            get
            {
                return this.rANGE_INField;
            }
            set
            {
                this.rANGE_INField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IS
        {
            get
            {
                return this.rANGE_ISField;
            }
            set
            {
                this.rANGE_ISField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_US
        {
            get
            {
                return this.rANGE_USField;
            }
            set
            {
                this.rANGE_USField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH CLAMP_PH
        {
            get
            {
                return this.cLAMP_PHField;
            }
            set
            {
                this.cLAMP_PHField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH CLAMP_PH1
        {
            get
            {
                return this.cLAMP_PHField1;
            }
            set
            {
                this.cLAMP_PHField1 = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH CLAMP_PH2
        {
            get
            {
                return this.cLAMP_PHField2;
            }
            set
            {
                this.cLAMP_PHField2 = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CLAMP_PH3", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH CLAMP_PH3
        {
            get
            {
                return this.cLAMP_PHField3;
            }
            set
            {
                this.cLAMP_PHField3 = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CLAMP_N", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSCLAMP_PH CLAMP_N
        {
            get
            {
                return this.cLAMP_NField;
            }
            set
            {
                this.cLAMP_NField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ALARMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSALARMS[] ALARMS
        {
            get
            {
                return this.aLARMSField;
            }
            set
            {
                this.aLARMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SIGNALING")]
        public Elsalix.PowerView.V3.Common.Xml.GeneralRecord.SIGNALING SIGNALING
        {
            get
            {
                return this.sIGNALINGField;
            }
            set
            {
                this.sIGNALINGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSRECORD_PARAMS RECORD_PARAMS
        {
            get
            {
                return this.rECORD_PARAMSField;
            }
            set
            {
                this.rECORD_PARAMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("WAVE_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSWAVE_RECORD_PARAMS WAVE_RECORD_PARAMS
        {
            get
            {
                return this.wAVE_RECORD_PARAMSField;
            }
            set
            {
                this.wAVE_RECORD_PARAMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TRANSIENTS_RECORD_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS TRANSIENTS_RECORD_PARAMS
        {
            get
            {
                return this.tRANSIENTS_RECORD_PARAMSField;
            }
            set
            {
                this.tRANSIENTS_RECORD_PARAMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("INSTRUMENT_DATA", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSINSTRUMENT_DATA INSTRUMENT_DATA
        {
            get
            {
                return this.iNSTRUMENT_DATAField;
            }
            set
            {
                this.iNSTRUMENT_DATAField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("EMETER_PARAMS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Elsalix.PowerView.V3.Common.Xml.EmeterRecord.ProjectUIF_PARAMSEMETER_PARAMS EMETER_PARAMS
        {
            get
            {
                return this.eMETER_PARAMSfield;
            }
            set
            {
                this.eMETER_PARAMSfield = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ParamsclampPhName
        {
            get { return CLAMP_PH1 == null ? string.Empty : CLAMP_PH1.NAME; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ParamsclampNName
        {
            get { return CLAMP_N == null ? string.Empty : CLAMP_N.NAME; }
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Signalling_Threshold
        {
			get
			{
				return this.RECORD_PARAMS.SIGNALLING_THRESHOLD;
			}
			set
			{
				this.RECORD_PARAMS.SIGNALLING_THRESHOLD = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Signalling_Duration
        {
			get
			{
				return this.RECORD_PARAMS.SIGNALLING_DURATION;
			}
			set
			{
				this.RECORD_PARAMS.SIGNALLING_DURATION = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Profile
        {
			get
			{
				return this.RECORD_PARAMS.PROFILE;
			}
			set
			{
				this.RECORD_PARAMS.PROFILE = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Signaling1
        {
			get
			{
				return this.SIGNALING.SIGNAL1.f;
			}
			set
			{
				this.SIGNALING.SIGNAL1.f = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string RVCThreshold
        {
			get
			{
				return this.RVC_THRESHOLD;
			}
			set
			{
				this.RVC_THRESHOLD = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string RVCHysteresis
        {
			get
			{
				return this.RVC_HYST;
			}
			set
			{
				this.RVC_HYST = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string CustomerName
        {
			get
			{
				return this.cname;
			}
			set
			{
				this.cname = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Rubbish_Limit
        {
            get
            {
                return this.RECORD_PARAMS.RUBBISH_LIMIT;
            }
            set
            {
                this.RECORD_PARAMS.RUBBISH_LIMIT = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Record_Start_Time
        {
            get
            {
                return this.RECORD_PARAMS.RECORD_START_TYPE;
            }
            set
            {
                this.RECORD_PARAMS.RECORD_START_TYPE = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Signaling2
        {
			get
			{
				return this.SIGNALING.SIGNAL2.f;
			}
			set
			{
				this.SIGNALING.SIGNAL2.f = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Inrush_Level
        {
			get
			{
				return RECORD_PARAMS.INRUSH_PARAMS.LEVEL;
			}
			set
			{
				RECORD_PARAMS.INRUSH_PARAMS.LEVEL = value;
			}
        }

        [System.Xml.Serialization.XmlIgnore]
		public string Inrush_Slope
        {
			get
			{
				return RECORD_PARAMS.INRUSH_PARAMS.SLOPE;
			}
			set
			{
				RECORD_PARAMS.INRUSH_PARAMS.SLOPE = value;
			}
        }

		[System.Xml.Serialization.XmlIgnore]
		public string Inrush_Duration
		{
			get
			{
				return RECORD_PARAMS.INRUSH_PARAMS.DURATION;
			}
			set
			{
				RECORD_PARAMS.INRUSH_PARAMS.DURATION = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Inrush_Pretrigger
		{
			get
			{
				return RECORD_PARAMS.INRUSH_PARAMS.PRETRIGGER;
			}
			set
			{
				RECORD_PARAMS.INRUSH_PARAMS.PRETRIGGER = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Inrush_StoreMode
		{
			get
			{
				return RECORD_PARAMS.INRUSH_PARAMS.STORE_MODE;
			}
			set
			{
				RECORD_PARAMS.INRUSH_PARAMS.STORE_MODE = value;
			}
		}

        [System.Xml.Serialization.XmlIgnore]
        public string Select_N_GND
        {
            get { return TRANSIENTS_RECORD_PARAMS.SELECT_N_GND; }
            set { TRANSIENTS_RECORD_PARAMS.SELECT_N_GND = value; OnPropertyChanged(nameof(Select_N_GND)); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterInfoMeasurementPlace
        {
            get { return EMETER_PARAMS.EMETER_INFO.MEASUREMENT_PLACE; }
            set { EMETER_PARAMS.EMETER_INFO.MEASUREMENT_PLACE = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterSn
        {
            get { return EMETER_PARAMS.EMETER_INFO.SERIAL_NUMBER; }
            set { EMETER_PARAMS.EMETER_INFO.SERIAL_NUMBER = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterNominalData
        {
            get { return EMETER_PARAMS.EMETER_INFO.NOMINAL_DATA; }
            set { EMETER_PARAMS.EMETER_INFO.NOMINAL_DATA = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterMeasuredValue
        {
            get { return EMETER_PARAMS.MODE; }
            set { EMETER_PARAMS.MODE = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterMeterConstant
        {
            get { return EMETER_PARAMS.CONSTANT; }
            set { EMETER_PARAMS.CONSTANT = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterNumberOfPulses
        {
            get { return EMETER_PARAMS.PULSES_NUM; }
            set { EMETER_PARAMS.PULSES_NUM = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterAccumulatedEnergy
        {
            get { return EMETER_PARAMS.ACCUMULATED_ENERGY; }
            set { EMETER_PARAMS.ACCUMULATED_ENERGY = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterMeasurementsNumber
        {
            get { return EMETER_PARAMS.MEAS_NUM; }
            set { EMETER_PARAMS.MEAS_NUM = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterSelectedQ
        {
            get { return EMETER_PARAMS.SELECTED_Q; }
            set { EMETER_PARAMS.SELECTED_Q = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterCtPrim
        {
            get { return EMETER_PARAMS.CT_PRIM; }
            set { EMETER_PARAMS.CT_PRIM = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterCtSec
        {
            get { return EMETER_PARAMS.CT_SEC; }
            set { EMETER_PARAMS.CT_SEC = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterVtPrim
        {
            get { return EMETER_PARAMS.VT_PRIM; }
            set { EMETER_PARAMS.VT_PRIM = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string EmeterVtSec
        {
            get { return EMETER_PARAMS.VT_SEC; }
            set { EMETER_PARAMS.VT_SEC = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ClampL1Invert
        {
            get { return CLAMP_PH1.DIRECTION; }
            set { CLAMP_PH1.DIRECTION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ClampL2Invert
        {
            get { return CLAMP_PH2.DIRECTION; }
            set { CLAMP_PH2.DIRECTION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ClampL3Invert
        {
            get { return CLAMP_PH3.DIRECTION; }
            set { CLAMP_PH3.DIRECTION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string ClampLnInvert
        {
            get { return CLAMP_N.DIRECTION; }
            set { CLAMP_N.DIRECTION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Memory_Struct { get => memory_struct; set => memory_struct = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string General_Interval
        {
            get { return RECORD_PARAMS.INTERVAL; }
            set { RECORD_PARAMS.INTERVAL = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Dip_Hysteresis { get => DIP_HYSTERESIS; set => DIP_HYSTERESIS = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string Swell_Hysteresis { get => SWELL_HYSTERESIS; set => SWELL_HYSTERESIS = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string Interrupt_Hysteresis { get => INTERRUPT_HYSTERESIS; set => INTERRUPT_HYSTERESIS = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeEvents
        {
            get { return RECORD_PARAMS.INC_ACTIVE_EVENTS; }
            set { RECORD_PARAMS.INC_ACTIVE_EVENTS = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeAlarms
        {
            get { return RECORD_PARAMS.INC_ACTIVE_ALARMS; }
            set { RECORD_PARAMS.INC_ACTIVE_ALARMS = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeHarmonics
        {
            get { return RECORD_PARAMS.INC_ACTIVE_HARMONICS; }
            set { RECORD_PARAMS.INC_ACTIVE_HARMONICS = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeTransient
        {
            get { return RECORD_PARAMS.INC_ACTIVE_TRANSIENTS; }
            set { RECORD_PARAMS.INC_ACTIVE_TRANSIENTS = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeRvc
        {
            get { return RECORD_PARAMS.INC_ACTIVE_RVC; }
            set { RECORD_PARAMS.INC_ACTIVE_RVC = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeInrush
        {
            get { return RECORD_PARAMS.INC_ACTIVE_INRUSH; }
            set { RECORD_PARAMS.INC_ACTIVE_INRUSH = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_IncludeSignalling
        {
            get { return RECORD_PARAMS.INC_ACTIVE_SIGNALLING; }
            set { RECORD_PARAMS.INC_ACTIVE_SIGNALLING = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_Include200msUif
        {
            get { return RECORD_PARAMS.INC_ACTIVE_INTERVAL; }
            set { RECORD_PARAMS.INC_ACTIVE_INTERVAL = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_Duration
        {
            get { return RECORD_PARAMS.DURATION; }
            set { RECORD_PARAMS.DURATION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string General_Manual
        {
            get { return RECORD_PARAMS.MANUAL_START; }
            set { RECORD_PARAMS.MANUAL_START = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Common.Xml.Settings.START_TIME General_StartTime
        {
            get { return RECORD_PARAMS.START_TIME; }
            set { RECORD_PARAMS.START_TIME = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Trigger
        {
            get { return WAVE_RECORD_PARAMS.TRIGGER; }
            set { WAVE_RECORD_PARAMS.TRIGGER = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Level
        {
            get { return WAVE_RECORD_PARAMS.LEVEL; }
            set { WAVE_RECORD_PARAMS.LEVEL = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Interval
        {
            get { return WAVE_RECORD_PARAMS.INTERVAL; }
            set { WAVE_RECORD_PARAMS.INTERVAL = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Duration
        {
            get { return WAVE_RECORD_PARAMS.DURATION; }
            set { WAVE_RECORD_PARAMS.DURATION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Pretrigger
        {
            get { return WAVE_RECORD_PARAMS.PRETRIGGER; }
            set { WAVE_RECORD_PARAMS.PRETRIGGER = value; }
        }


		[System.Xml.Serialization.XmlIgnore]
		public string Tra_LvlU
		{
			get { return TRANSIENTS_RECORD_PARAMS.LEVEL_U; }
			set { TRANSIENTS_RECORD_PARAMS.LEVEL_U = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_EnvU
		{
			get { return TRANSIENTS_RECORD_PARAMS.ENV_U; }
			set { TRANSIENTS_RECORD_PARAMS.ENV_U = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_LvlI
		{
			get { return TRANSIENTS_RECORD_PARAMS.LEVEL_I; }
			set { TRANSIENTS_RECORD_PARAMS.LEVEL_I = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_EnvI
		{
			get { return TRANSIENTS_RECORD_PARAMS.ENV_I; }
			set { TRANSIENTS_RECORD_PARAMS.ENV_I = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_LvlUN
		{
			get { return TRANSIENTS_RECORD_PARAMS.LEVEL_UN; }
			set { TRANSIENTS_RECORD_PARAMS.LEVEL_UN = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_EnvUN
		{
			get { return TRANSIENTS_RECORD_PARAMS.ENV_UN; }
			set { TRANSIENTS_RECORD_PARAMS.ENV_UN = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_LvlIN
		{
			get { return TRANSIENTS_RECORD_PARAMS.LEVEL_IN; }
			set { TRANSIENTS_RECORD_PARAMS.LEVEL_IN = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public string Tra_EnvIN
		{
			get { return TRANSIENTS_RECORD_PARAMS.ENV_IN; }
			set { TRANSIENTS_RECORD_PARAMS.ENV_IN = value; }
		}

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_StoreMode
        {
            get { return WAVE_RECORD_PARAMS.STORE_MODE; }
            set { WAVE_RECORD_PARAMS.STORE_MODE = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Wave_Slope
        {
            get { return WAVE_RECORD_PARAMS.SLOPE; }
            set { WAVE_RECORD_PARAMS.SLOPE = value; }
        }


        [System.Xml.Serialization.XmlIgnore]
        public string Transients_TriggerType
        {
            get { return TRANSIENTS_RECORD_PARAMS.TRIGGER_TYPE; }
            set { TRANSIENTS_RECORD_PARAMS.TRIGGER_TYPE = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_Trigger
        {
            get { return TRANSIENTS_RECORD_PARAMS.TRIGGER; }
            set { TRANSIENTS_RECORD_PARAMS.TRIGGER = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_Level
        {
            get { return TRANSIENTS_RECORD_PARAMS.LEVEL; }
            set { TRANSIENTS_RECORD_PARAMS.LEVEL = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_Duration
        {
            get { return TRANSIENTS_RECORD_PARAMS.DURATION; }
            set { TRANSIENTS_RECORD_PARAMS.DURATION = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_Pretrigger
        {
            get { return TRANSIENTS_RECORD_PARAMS.PRETRIGGER; }
            set { TRANSIENTS_RECORD_PARAMS.PRETRIGGER = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_StoreMode
        {
            get { return TRANSIENTS_RECORD_PARAMS.STORE_MODE; }
            set { TRANSIENTS_RECORD_PARAMS.STORE_MODE = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Transients_MaxNum
        {
            get { return TRANSIENTS_RECORD_PARAMS.MAX_NUM; }
            set { TRANSIENTS_RECORD_PARAMS.MAX_NUM = value; }
        }
    }
}
