using Elsalix.PowerView.V3.Common.Xml.Settings;
using ProjectUIF_PARAMSINSTRUMENT_CAL = Elsalix.PowerView.V3.Common.Xml.EventsRecord.ProjectUIF_PARAMSINSTRUMENT_CAL;
namespace Elsalix.PowerView.V3.Common.Xml.RvcRecord {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    [GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMS : EntityBase<ProjectUIF_PARAMS> {
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cONNECTIONField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string sYNCHRONIZATIONField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string sYSTEM_FREQUENCYField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string nOMINAL_VOLTAGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string vOLTAGE_RATIOField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRIKOT_STAR_FACTOR_IDField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string uN_RANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string sWELLField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string sWELL_HYSTERESISField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string dIPField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string dIP_HYSTERESISField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string iNTERRUPTField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string iNTERRUPT_HYSTERESISField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rVC_THRESHOLDField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rVC_HYSTField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cAPTURE_EVENTSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cAPTURE_ALARMSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGE_IField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGE_INField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGE_ISField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGE_USField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cLOCK_TYPEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rand_markField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSCLAMP_PH1[] cLAMP_PH1Field;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSCLAMP_PH2[] cLAMP_PH2Field;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSCLAMP_PH3[] cLAMP_PH3Field;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSCLAMP_N[] cLAMP_NField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSALARMS[] aLARMSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSSIGNALING[] sIGNALINGField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSRECORD_PARAMS[] rECORD_PARAMSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] wAVE_RECORD_PARAMSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] tRANSIENTS_RECORD_PARAMSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSINSTRUMENT_DATA[] iNSTRUMENT_DATAField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private ProjectUIF_PARAMSINSTRUMENT_CAL[] iNSTRUMENT_CALField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CONNECTION {
            get {
                return this.cONNECTIONField;
            }
            set {
                this.cONNECTIONField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string SYNCHRONIZATION {
            get {
                return this.sYNCHRONIZATIONField;
            }
            set {
                this.sYNCHRONIZATIONField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string SYSTEM_FREQUENCY {
            get {
                return this.sYSTEM_FREQUENCYField;
            }
            set {
                this.sYSTEM_FREQUENCYField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string NOMINAL_VOLTAGE {
            get {
                return this.nOMINAL_VOLTAGEField;
            }
            set {
                this.nOMINAL_VOLTAGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string VOLTAGE_RATIO {
            get {
                return this.vOLTAGE_RATIOField;
            }
            set {
                this.vOLTAGE_RATIOField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRIKOT_STAR_FACTOR_ID {
            get {
                return this.tRIKOT_STAR_FACTOR_IDField;
            }
            set {
                this.tRIKOT_STAR_FACTOR_IDField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string UN_RANGE {
            get {
                return this.uN_RANGEField;
            }
            set {
                this.uN_RANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string SWELL {
            get {
                return this.sWELLField;
            }
            set {
                this.sWELLField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string SWELL_HYSTERESIS {
            get {
                return this.sWELL_HYSTERESISField;
            }
            set {
                this.sWELL_HYSTERESISField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string DIP {
            get {
                return this.dIPField;
            }
            set {
                this.dIPField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string DIP_HYSTERESIS {
            get {
                return this.dIP_HYSTERESISField;
            }
            set {
                this.dIP_HYSTERESISField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string INTERRUPT {
            get {
                return this.iNTERRUPTField;
            }
            set {
                this.iNTERRUPTField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string INTERRUPT_HYSTERESIS {
            get {
                return this.iNTERRUPT_HYSTERESISField;
            }
            set {
                this.iNTERRUPT_HYSTERESISField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RVC_THRESHOLD {
            get {
                return this.rVC_THRESHOLDField;
            }
            set {
                this.rVC_THRESHOLDField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RVC_HYST {
            get {
                return this.rVC_HYSTField;
            }
            set {
                this.rVC_HYSTField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CAPTURE_EVENTS {
            get {
                return this.cAPTURE_EVENTSField;
            }
            set {
                this.cAPTURE_EVENTSField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CAPTURE_ALARMS {
            get {
                return this.cAPTURE_ALARMSField;
            }
            set {
                this.cAPTURE_ALARMSField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE_I {
            get {
                return this.rANGE_IField;
            }
            set {
                this.rANGE_IField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE_IN {
            get {
                return this.rANGE_INField;
            }
            set {
                this.rANGE_INField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE_IS {
            get {
                return this.rANGE_ISField;
            }
            set {
                this.rANGE_ISField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE_US {
            get {
                return this.rANGE_USField;
            }
            set {
                this.rANGE_USField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CLOCK_TYPE {
            get {
                return this.cLOCK_TYPEField;
            }
            set {
                this.cLOCK_TYPEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string rand_mark {
            get {
                return this.rand_markField;
            }
            set {
                this.rand_markField = value;
            }
        }

        [XmlElementAttribute("CLAMP_PH1", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSCLAMP_PH1[] CLAMP_PH1 {
            get {
                return this.cLAMP_PH1Field;
            }
            set {
                this.cLAMP_PH1Field = value;
            }
        }

        [XmlElementAttribute("CLAMP_PH2", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSCLAMP_PH2[] CLAMP_PH2 {
            get {
                return this.cLAMP_PH2Field;
            }
            set {
                this.cLAMP_PH2Field = value;
            }
        }

        [XmlElementAttribute("CLAMP_PH3", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSCLAMP_PH3[] CLAMP_PH3 {
            get {
                return this.cLAMP_PH3Field;
            }
            set {
                this.cLAMP_PH3Field = value;
            }
        }

        [XmlElementAttribute("CLAMP_N", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSCLAMP_N[] CLAMP_N {
            get {
                return this.cLAMP_NField;
            }
            set {
                this.cLAMP_NField = value;
            }
        }

        [XmlElementAttribute("ALARMS", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSALARMS[] ALARMS {
            get {
                return this.aLARMSField;
            }
            set {
                this.aLARMSField = value;
            }
        }

        [XmlElementAttribute("SIGNALING", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSSIGNALING[] SIGNALING {
            get {
                return this.sIGNALINGField;
            }
            set {
                this.sIGNALINGField = value;
            }
        }

        [XmlElementAttribute("RECORD_PARAMS", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSRECORD_PARAMS[] RECORD_PARAMS {
            get {
                return this.rECORD_PARAMSField;
            }
            set {
                this.rECORD_PARAMSField = value;
            }
        }

        [XmlElementAttribute("WAVE_RECORD_PARAMS", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSWAVE_RECORD_PARAMS[] WAVE_RECORD_PARAMS {
            get {
                return this.wAVE_RECORD_PARAMSField;
            }
            set {
                this.wAVE_RECORD_PARAMSField = value;
            }
        }

        [XmlElementAttribute("TRANSIENTS_RECORD_PARAMS", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS[] TRANSIENTS_RECORD_PARAMS {
            get {
                return this.tRANSIENTS_RECORD_PARAMSField;
            }
            set {
                this.tRANSIENTS_RECORD_PARAMSField = value;
            }
        }

        [XmlElementAttribute("INSTRUMENT_DATA", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSINSTRUMENT_DATA[] INSTRUMENT_DATA {
            get {
                return this.iNSTRUMENT_DATAField;
            }
            set {
                this.iNSTRUMENT_DATAField = value;
            }
        }

        [XmlElementAttribute("INSTRUMENT_CAL", Form=XmlSchemaForm.Unqualified)] 
        public ProjectUIF_PARAMSINSTRUMENT_CAL[] INSTRUMENT_CAL {
            get {
                return this.iNSTRUMENT_CALField;
            }
            set {
                this.iNSTRUMENT_CALField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSCLAMP_PH1 : EntityBase<ProjectUIF_PARAMSCLAMP_PH1> {
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPE_INDField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string nAMEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string a_NA_VField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cURRENT_RANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string pARALLEL_FEEDERSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string wIRES_NUMField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFOField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_PRIM_IField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_SEC_IField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE_IND {
            get {
                return this.tYPE_INDField;
            }
            set {
                this.tYPE_INDField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string NAME {
            get {
                return this.nAMEField;
            }
            set {
                this.nAMEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE {
            get {
                return this.rANGEField;
            }
            set {
                this.rANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string A_NA_V {
            get {
                return this.a_NA_VField;
            }
            set {
                this.a_NA_VField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CURRENT_RANGE {
            get {
                return this.cURRENT_RANGEField;
            }
            set {
                this.cURRENT_RANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string PARALLEL_FEEDERS {
            get {
                return this.pARALLEL_FEEDERSField;
            }
            set {
                this.pARALLEL_FEEDERSField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string WIRES_NUM {
            get {
                return this.wIRES_NUMField;
            }
            set {
                this.wIRES_NUMField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO {
            get {
                return this.tRAFOField;
            }
            set {
                this.tRAFOField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_PRIM_I {
            get {
                return this.tRAFO_PRIM_IField;
            }
            set {
                this.tRAFO_PRIM_IField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_SEC_I {
            get {
                return this.tRAFO_SEC_IField;
            }
            set {
                this.tRAFO_SEC_IField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSCLAMP_PH2 : EntityBase<ProjectUIF_PARAMSCLAMP_PH2> {
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPE_INDField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string nAMEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string a_NA_VField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cURRENT_RANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string pARALLEL_FEEDERSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string wIRES_NUMField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFOField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_PRIM_IField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_SEC_IField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE_IND {
            get {
                return this.tYPE_INDField;
            }
            set {
                this.tYPE_INDField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string NAME {
            get {
                return this.nAMEField;
            }
            set {
                this.nAMEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE {
            get {
                return this.rANGEField;
            }
            set {
                this.rANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string A_NA_V {
            get {
                return this.a_NA_VField;
            }
            set {
                this.a_NA_VField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CURRENT_RANGE {
            get {
                return this.cURRENT_RANGEField;
            }
            set {
                this.cURRENT_RANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string PARALLEL_FEEDERS {
            get {
                return this.pARALLEL_FEEDERSField;
            }
            set {
                this.pARALLEL_FEEDERSField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string WIRES_NUM {
            get {
                return this.wIRES_NUMField;
            }
            set {
                this.wIRES_NUMField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO {
            get {
                return this.tRAFOField;
            }
            set {
                this.tRAFOField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_PRIM_I {
            get {
                return this.tRAFO_PRIM_IField;
            }
            set {
                this.tRAFO_PRIM_IField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_SEC_I {
            get {
                return this.tRAFO_SEC_IField;
            }
            set {
                this.tRAFO_SEC_IField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.79.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSCLAMP_PH3 : EntityBase<ProjectUIF_PARAMSCLAMP_PH3> {
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPE_INDField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string nAMEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tYPEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string rANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string a_NA_VField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string cURRENT_RANGEField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string pARALLEL_FEEDERSField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string wIRES_NUMField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFOField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_PRIM_IField;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Never)] 
        private string tRAFO_SEC_IField;

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE_IND {
            get {
                return this.tYPE_INDField;
            }
            set {
                this.tYPE_INDField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string NAME {
            get {
                return this.nAMEField;
            }
            set {
                this.nAMEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string RANGE {
            get {
                return this.rANGEField;
            }
            set {
                this.rANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string A_NA_V {
            get {
                return this.a_NA_VField;
            }
            set {
                this.a_NA_VField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string CURRENT_RANGE {
            get {
                return this.cURRENT_RANGEField;
            }
            set {
                this.cURRENT_RANGEField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string PARALLEL_FEEDERS {
            get {
                return this.pARALLEL_FEEDERSField;
            }
            set {
                this.pARALLEL_FEEDERSField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string WIRES_NUM {
            get {
                return this.wIRES_NUMField;
            }
            set {
                this.wIRES_NUMField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO {
            get {
                return this.tRAFOField;
            }
            set {
                this.tRAFOField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_PRIM_I {
            get {
                return this.tRAFO_PRIM_IField;
            }
            set {
                this.tRAFO_PRIM_IField = value;
            }
        }

        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] 
        public string TRAFO_SEC_I {
            get {
                return this.tRAFO_SEC_IField;
            }
            set {
                this.tRAFO_SEC_IField = value;
            }
        }
    }
}
