using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.Xml.EnergyDemandRecord
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL1 {
        
        private string fField;
        
        private string limitField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL2 {
        
        private string fField;
        
        private string limitField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET {
        
        private string yearField;
        
        private string monthField;
        
        private string dayField;
        
        private string hourField;
        
        private string minField;
        
        private string secField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hour {
            get {
                return this.hourField;
            }
            set {
                this.hourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sec {
            get {
                return this.secField;
            }
            set {
                this.secField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Project
    {

        private object[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("DATE_TIME", typeof(DATE_TIME))]
        [System.Xml.Serialization.XmlElementAttribute("END_TIME", typeof(END_TIME))]
        [System.Xml.Serialization.XmlElementAttribute("FILE_HEADER", typeof(Elsalix.PowerView.V3.Common.Xml.Header.ProjectFILE_HEADER), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("GENERATOR", typeof(GENERATOR))]
        [System.Xml.Serialization.XmlElementAttribute("HARMONICS", typeof(HARMONICS))]
        [System.Xml.Serialization.XmlElementAttribute("L1", typeof(L1))]
        [System.Xml.Serialization.XmlElementAttribute("L2", typeof(L2))]
        [System.Xml.Serialization.XmlElementAttribute("L3", typeof(L3))]
        [System.Xml.Serialization.XmlElementAttribute("MAX_POWER_1", typeof(MAX_POWER_1))]
        [System.Xml.Serialization.XmlElementAttribute("MAX_POWER_2", typeof(MAX_POWER_2))]
        [System.Xml.Serialization.XmlElementAttribute("MAX_POWER_3", typeof(MAX_POWER_3))]
        [System.Xml.Serialization.XmlElementAttribute("MOTOR", typeof(MOTOR))]
        [System.Xml.Serialization.XmlElementAttribute("REC_AVG", typeof(ProjectREC_AVG), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("REC_AVG_LAST", typeof(ProjectREC_AVG_LAST), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("REC_AVG_MAX", typeof(ProjectREC_AVG_MAX), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("START_TIME", typeof(START_TIME))]
        [System.Xml.Serialization.XmlElementAttribute("TN", typeof(TN))]
        [System.Xml.Serialization.XmlElementAttribute("TRIG_TIME", typeof(TRIG_TIME))]
        [System.Xml.Serialization.XmlElementAttribute("UIF_PARAMS", typeof(ProjectUIF_PARAMS), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("avg", typeof(avg), IsNullable = true)]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSALARMSSETTINGS {
        
        private string cONDITION_IDField;
        
        private string qUANTITY_VALUEField;
        
        private string tRIGGER_DURATIONField;
        
        private ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] qUANTITYField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONDITION_ID {
            get {
                return this.cONDITION_IDField;
            }
            set {
                this.cONDITION_IDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QUANTITY_VALUE {
            get {
                return this.qUANTITY_VALUEField;
            }
            set {
                this.qUANTITY_VALUEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIGGER_DURATION {
            get {
                return this.tRIGGER_DURATIONField;
            }
            set {
                this.tRIGGER_DURATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("QUANTITY", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] QUANTITY {
            get {
                return this.qUANTITYField;
            }
            set {
                this.qUANTITYField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSRECORD_PARAMS
    {

        private string tYPEField;

        private string iNTERVALField;

        private string dURATIONField;

        private string iNC_ACTIVE_EVENTSField;

        private string iNC_ACTIVE_ALARMSField;

        private string iNC_ACTIVE_SIGNALLINGField;

        private string sIGNALLING_DURATIONField;

        private string sIGNALLING_THRESHOLDField;

        private string mANUAL_STARTField;

        private string sTOP_CAUSEField;

        private string pROFILEField;

        private string hARM_CONTENTField;

        private string hARM_COMPONENTSField;

        private START_TIME[] sTART_TIMEField;

        private ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] tIME_FIRST_PACKETField;

        private ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] tIME_LAST_PACKETField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE
        {
            get
            {
                return this.tYPEField;
            }
            set
            {
                this.tYPEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERVAL
        {
            get
            {
                return this.iNTERVALField;
            }
            set
            {
                this.iNTERVALField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DURATION
        {
            get
            {
                return this.dURATIONField;
            }
            set
            {
                this.dURATIONField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_EVENTS
        {
            get
            {
                return this.iNC_ACTIVE_EVENTSField;
            }
            set
            {
                this.iNC_ACTIVE_EVENTSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_ALARMS
        {
            get
            {
                return this.iNC_ACTIVE_ALARMSField;
            }
            set
            {
                this.iNC_ACTIVE_ALARMSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_SIGNALLING
        {
            get
            {
                return this.iNC_ACTIVE_SIGNALLINGField;
            }
            set
            {
                this.iNC_ACTIVE_SIGNALLINGField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SIGNALLING_DURATION
        {
            get
            {
                return this.sIGNALLING_DURATIONField;
            }
            set
            {
                this.sIGNALLING_DURATIONField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SIGNALLING_THRESHOLD
        {
            get
            {
                return this.sIGNALLING_THRESHOLDField;
            }
            set
            {
                this.sIGNALLING_THRESHOLDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MANUAL_START
        {
            get
            {
                return this.mANUAL_STARTField;
            }
            set
            {
                this.mANUAL_STARTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STOP_CAUSE
        {
            get
            {
                return this.sTOP_CAUSEField;
            }
            set
            {
                this.sTOP_CAUSEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PROFILE
        {
            get
            {
                return this.pROFILEField;
            }
            set
            {
                this.pROFILEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HARM_CONTENT
        {
            get
            {
                return this.hARM_CONTENTField;
            }
            set
            {
                this.hARM_CONTENTField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HARM_COMPONENTS
        {
            get
            {
                return this.hARM_COMPONENTSField;
            }
            set
            {
                this.hARM_COMPONENTSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("START_TIME")]
        public START_TIME[] START_TIME
        {
            get
            {
                return this.sTART_TIMEField;
            }
            set
            {
                this.sTART_TIMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TIME_FIRST_PACKET", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] TIME_FIRST_PACKET
        {
            get
            {
                return this.tIME_FIRST_PACKETField;
            }
            set
            {
                this.tIME_FIRST_PACKETField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TIME_LAST_PACKET", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] TIME_LAST_PACKET
        {
            get
            {
                return this.tIME_LAST_PACKETField;
            }
            set
            {
                this.tIME_LAST_PACKETField = value;
            }
        }
    }


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectREC_AVG {
        
        private string nUMField;
        
        private L1 l1Field;
        
        private L2 l2Field;
        
        private L3 l3Field;
        
        private TN tnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM {
            get {
                return this.nUMField;
            }
            set {
                this.nUMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L1")]
        public L1 L1 {
            get {
                return this.l1Field;
            }
            set {
                this.l1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L2")]
        public L2 L2 {
            get {
                return this.l2Field;
            }
            set {
                this.l2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L3")]
        public L3 L3 {
            get {
                return this.l3Field;
            }
            set {
                this.l3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TN")]
        public TN TN {
            get {
                return this.tnField;
            }
            set {
                this.tnField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectREC_AVG_LAST {
        
        private string nUMField;
        
        private L1 l1Field;
        
        private L2 l2Field;
        
        private L3 l3Field;
        
        private TN tnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM {
            get {
                return this.nUMField;
            }
            set {
                this.nUMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L1")]
        public L1 L1 {
            get {
                return this.l1Field;
            }
            set {
                this.l1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L2")]
        public L2 L2 {
            get {
                return this.l2Field;
            }
            set {
                this.l2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L3")]
        public L3 L3 {
            get {
                return this.l3Field;
            }
            set {
                this.l3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TN")]
        public TN TN {
            get {
                return this.tnField;
            }
            set {
                this.tnField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectREC_AVG_MAX {
        
        private string nUMField;
        
        private L1 l1Field;
        
        private L2 l2Field;
        
        private L3 l3Field;
        
        private TN tnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM {
            get {
                return this.nUMField;
            }
            set {
                this.nUMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L1")]
        public L1 L1 {
            get {
                return this.l1Field;
            }
            set {
                this.l1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L2")]
        public L2 L2 {
            get {
                return this.l2Field;
            }
            set {
                this.l2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("L3")]
        public L3 L3 {
            get {
                return this.l3Field;
            }
            set {
                this.l3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TN")]
        public TN TN {
            get {
                return this.tnField;
            }
            set {
                this.tnField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HARMONICSUH {
        
        private string thdField;
        
        private avg[] avgField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thd {
            get {
                return this.thdField;
            }
            set {
                this.thdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("avg", IsNullable=true)]
        public avg[] avg {
            get {
                return this.avgField;
            }
            set {
                this.avgField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HARMONICSUhPr {
        
        private string thdField;
        
        private avg[] avgField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thd {
            get {
                return this.thdField;
            }
            set {
                this.thdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("avg", IsNullable=true)]
        public avg[] avg {
            get {
                return this.avgField;
            }
            set {
                this.avgField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HARMONICSIH {
        
        private string thdField;
        
        private avg[] avgField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thd {
            get {
                return this.thdField;
            }
            set {
                this.thdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("avg", IsNullable=true)]
        public avg[] avg {
            get {
                return this.avgField;
            }
            set {
                this.avgField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HARMONICSIhPr {
        
        private string thdField;
        
        private avg[] avgField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thd {
            get {
                return this.thdField;
            }
            set {
                this.thdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("avg", IsNullable=true)]
        public avg[] avg {
            get {
                return this.avgField;
            }
            set {
                this.avgField = value;
            }
        }
    }
}
