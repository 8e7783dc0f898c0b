using Elsalix.PowerView.V3.Common.Xml.Settings;
using ProjectUIF_PARAMSINSTRUMENT_CAL = Elsalix.PowerView.V3.Common.Xml.EventsRecord.ProjectUIF_PARAMSINSTRUMENT_CAL;
namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProjectUIF_PARAMS : EntityBase<ProjectUIF_PARAMS>
    {

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string cONNECTIONField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string sYNCHRONIZATIONField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string sYSTEM_FREQUENCYField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string nOMINAL_VOLTAGEField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string vOLTAGE_RATIOField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string tRIKOT_STAR_FACTOR_IDField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string uN_RANGEField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string sWELLField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string dIPField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string iNTERRUPTField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rVC_THRESHOLDField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string cAPTURE_EVENTSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string cAPTURE_ALARMSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rANGE_IField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rANGE_INField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rANGE_ISField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rANGE_USField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string cLOCK_TYPEField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string rand_markField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSCLAMP_PH1> cLAMP_PH1Field;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSCLAMP_PH2> cLAMP_PH2Field;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSCLAMP_PH3> cLAMP_PH3Field;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSCLAMP_N> cLAMP_NField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSALARMS> aLARMSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSSIGNALING> sIGNALINGField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSRECORD_PARAMS> rECORD_PARAMSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSWAVE_RECORD_PARAMS> wAVE_RECORD_PARAMSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS> tRANSIENTS_RECORD_PARAMSField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSINSTRUMENT_DATA> iNSTRUMENT_DATAField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSINSTRUMENT_CAL> iNSTRUMENT_CALField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONNECTION
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYNCHRONIZATION
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SYSTEM_FREQUENCY
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NOMINAL_VOLTAGE
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VOLTAGE_RATIO
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIKOT_STAR_FACTOR_ID
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UN_RANGE
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SWELL
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DIP
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERRUPT
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RVC_THRESHOLD
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_EVENTS
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CAPTURE_ALARMS
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_I
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IN
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_IS
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RANGE_US
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CLOCK_TYPE
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rand_mark
        {
            get;
            set;
        }

        public ProjectUIF_PARAMS()
        {
            this.iNSTRUMENT_CALField = new List<ProjectUIF_PARAMSINSTRUMENT_CAL>();
            this.iNSTRUMENT_DATAField = new List<ProjectUIF_PARAMSINSTRUMENT_DATA>();
            this.tRANSIENTS_RECORD_PARAMSField = new List<ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS>();
            this.wAVE_RECORD_PARAMSField = new List<ProjectUIF_PARAMSWAVE_RECORD_PARAMS>();
            this.rECORD_PARAMSField = new List<ProjectUIF_PARAMSRECORD_PARAMS>();
            this.sIGNALINGField = new List<ProjectUIF_PARAMSSIGNALING>();
            this.aLARMSField = new List<ProjectUIF_PARAMSALARMS>();
            this.cLAMP_NField = new List<ProjectUIF_PARAMSCLAMP_N>();
            this.cLAMP_PH3Field = new List<ProjectUIF_PARAMSCLAMP_PH3>();
            this.cLAMP_PH2Field = new List<ProjectUIF_PARAMSCLAMP_PH2>();
            this.cLAMP_PH1Field = new List<ProjectUIF_PARAMSCLAMP_PH1>();
        }

        [XmlElement("CLAMP_PH1", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSCLAMP_PH1> CLAMP_PH1
        {
            get
            {
                return this.cLAMP_PH1Field;
            }
            set
            {
                this.cLAMP_PH1Field = value;
            }
        }

        [XmlElement("CLAMP_PH2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSCLAMP_PH2> CLAMP_PH2
        {
            get
            {
                return this.cLAMP_PH2Field;
            }
            set
            {
                this.cLAMP_PH2Field = value;
            }
        }

        [XmlElement("CLAMP_PH3", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSCLAMP_PH3> CLAMP_PH3
        {
            get
            {
                return this.cLAMP_PH3Field;
            }
            set
            {
                this.cLAMP_PH3Field = value;
            }
        }

        [XmlElement("CLAMP_N", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSCLAMP_N> CLAMP_N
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

        [XmlElement("ALARMS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSALARMS> ALARMS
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

        [XmlElement("SIGNALING", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSSIGNALING> SIGNALING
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

        [XmlElement("RECORD_PARAMS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSRECORD_PARAMS> RECORD_PARAMS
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

        [XmlElement("WAVE_RECORD_PARAMS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSWAVE_RECORD_PARAMS> WAVE_RECORD_PARAMS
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

        [XmlElement("TRANSIENTS_RECORD_PARAMS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS> TRANSIENTS_RECORD_PARAMS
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

        [XmlElement("INSTRUMENT_DATA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSINSTRUMENT_DATA> INSTRUMENT_DATA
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

        [XmlElement("INSTRUMENT_CAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSINSTRUMENT_CAL> INSTRUMENT_CAL
        {
            get
            {
                return this.iNSTRUMENT_CALField;
            }
            set
            {
                this.iNSTRUMENT_CALField = value;
            }
        }
    }
}
