using START_TIME = Elsalix.PowerView.V3.Common.Xml.Settings.START_TIME;
namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTS : EntityBase<ProjectRECORDSRECORD_RESULTS> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string flagField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<START_TIME> sTART_TIMEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSLAST_TIME> lAST_TIMEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESU> vOLTAGESField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSCURRENTSI> cURRENTSField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_sampl> f_samplField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_200ms> f_200msField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_10s> f_10sField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSFreq10s> freq10sField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSZero_crossings> zero_crossingsField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPHASE_POWERSP> pHASE_POWERSField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPT> ptField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U> hARMONICS_UField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I> hARMONICS_IField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U> iNTER_HARMONICS_UField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I> iNTER_HARMONICS_IField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD> hARMONICS_THDField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSSym> symField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSTemperature> temperatureField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
        
        public ProjectRECORDSRECORD_RESULTS() {
            this.temperatureField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSTemperature>();
            this.symField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSSym>();
            this.hARMONICS_THDField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD>();
            this.iNTER_HARMONICS_IField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I>();
            this.iNTER_HARMONICS_UField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U>();
            this.hARMONICS_IField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I>();
            this.hARMONICS_UField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U>();
            this.ptField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPT>();
            this.pHASE_POWERSField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPHASE_POWERSP>();
            this.zero_crossingsField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSZero_crossings>();
            this.freq10sField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSFreq10s>();
            this.f_10sField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_10s>();
            this.f_200msField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_200ms>();
            this.f_samplField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_sampl>();
            this.cURRENTSField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSCURRENTSI>();
            this.vOLTAGESField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESU>();
            this.lAST_TIMEField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSLAST_TIME>();
            this.sTART_TIMEField = new System.Collections.Generic.List<START_TIME>();
        }
        
        [System.Xml.Serialization.XmlElementAttribute("START_TIME", Order=1)]
        public System.Collections.Generic.List<START_TIME> START_TIME {
            get {
                return this.sTART_TIMEField;
            }
            set {
                this.sTART_TIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LAST_TIME", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSLAST_TIME> LAST_TIME {
            get {
                return this.lAST_TIMEField;
            }
            set {
                this.lAST_TIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("U", typeof(ProjectRECORDSRECORD_RESULTSVOLTAGESU), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESU> VOLTAGES {
            get {
                return this.vOLTAGESField;
            }
            set {
                this.vOLTAGESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("I", typeof(ProjectRECORDSRECORD_RESULTSCURRENTSI), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSCURRENTSI> CURRENTS {
            get {
                return this.cURRENTSField;
            }
            set {
                this.cURRENTSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("f_sampl", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_sampl> f_sampl {
            get {
                return this.f_samplField;
            }
            set {
                this.f_samplField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("f_200ms", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_200ms> f_200ms {
            get {
                return this.f_200msField;
            }
            set {
                this.f_200msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("f_10s", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSF_10s> f_10s {
            get {
                return this.f_10sField;
            }
            set {
                this.f_10sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("freq10s", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSFreq10s> freq10s {
            get {
                return this.freq10sField;
            }
            set {
                this.freq10sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zero_crossings", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSZero_crossings> zero_crossings {
            get {
                return this.zero_crossingsField;
            }
            set {
                this.zero_crossingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("P", typeof(ProjectRECORDSRECORD_RESULTSPHASE_POWERSP), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPHASE_POWERSP> PHASE_POWERS {
            get {
                return this.pHASE_POWERSField;
            }
            set {
                this.pHASE_POWERSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSPT> pt {
            get {
                return this.ptField;
            }
            set {
                this.ptField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HARM_U", typeof(ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U> HARMONICS_U {
            get {
                return this.hARMONICS_UField;
            }
            set {
                this.hARMONICS_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HARM_I", typeof(ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I> HARMONICS_I {
            get {
                return this.hARMONICS_IField;
            }
            set {
                this.hARMONICS_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IHARM_U", typeof(ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U> INTER_HARMONICS_U {
            get {
                return this.iNTER_HARMONICS_UField;
            }
            set {
                this.iNTER_HARMONICS_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=15)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IHARM_I", typeof(ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I> INTER_HARMONICS_I {
            get {
                return this.iNTER_HARMONICS_IField;
            }
            set {
                this.iNTER_HARMONICS_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=16)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HARM_THD", typeof(ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD> HARMONICS_THD {
            get {
                return this.hARMONICS_THDField;
            }
            set {
                this.hARMONICS_THDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sym", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=17)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSSym> sym {
            get {
                return this.symField;
            }
            set {
                this.symField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("temperature", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=18)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSTemperature> temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSLAST_TIME : EntityBase<ProjectRECORDSRECORD_RESULTSLAST_TIME> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string yearField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string monthField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string dayField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string hourField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string secField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string hour {
            get {
                return this.hourField;
            }
            set {
                this.hourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string sec {
            get {
                return this.secField;
            }
            set {
                this.secField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESU : EntityBase<ProjectRECORDSRECORD_RESULTSVOLTAGESU> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<rms> rmsField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<thd> thdField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<thdPr> thdPrField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<tdd> tddField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<tddPr> tddPrField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<cf> cfField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst> pstField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPlt> pltField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst1m> pst1mField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<SIGNALING> sIGNALINGField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUSIGNALING_3s> sIGNALING_3sField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUUNDER_OVER_VOLTAGE> uNDER_OVER_VOLTAGEField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string phaseField;
        
        public ProjectRECORDSRECORD_RESULTSVOLTAGESU() {
            this.uNDER_OVER_VOLTAGEField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUUNDER_OVER_VOLTAGE>();
            this.sIGNALING_3sField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUSIGNALING_3s>();
            this.sIGNALINGField = new System.Collections.Generic.List<SIGNALING>();
            this.pst1mField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst1m>();
            this.pltField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPlt>();
            this.pstField = new System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst>();
            this.cfField = new System.Collections.Generic.List<cf>();
            this.tddPrField = new System.Collections.Generic.List<tddPr>();
            this.tddField = new System.Collections.Generic.List<tdd>();
            this.thdPrField = new System.Collections.Generic.List<thdPr>();
            this.thdField = new System.Collections.Generic.List<thd>();
            this.rmsField = new System.Collections.Generic.List<rms>();
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string phase {
            get {
                return this.phaseField;
            }
            set {
                this.phaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rms", Order=0)]
        public System.Collections.Generic.List<rms> rms {
            get {
                return this.rmsField;
            }
            set {
                this.rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("thd", Order=1)]
        public System.Collections.Generic.List<thd> thd {
            get {
                return this.thdField;
            }
            set {
                this.thdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("thdPr", Order=2)]
        public System.Collections.Generic.List<thdPr> thdPr {
            get {
                return this.thdPrField;
            }
            set {
                this.thdPrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tdd", Order=3)]
        public System.Collections.Generic.List<tdd> tdd {
            get {
                return this.tddField;
            }
            set {
                this.tddField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tddPr", Order=4)]
        public System.Collections.Generic.List<tddPr> tddPr {
            get {
                return this.tddPrField;
            }
            set {
                this.tddPrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cf", Order=5)]
        public System.Collections.Generic.List<cf> cf {
            get {
                return this.cfField;
            }
            set {
                this.cfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Pst", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst> Pst {
            get {
                return this.pstField;
            }
            set {
                this.pstField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Plt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPlt> Plt {
            get {
                return this.pltField;
            }
            set {
                this.pltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Pst1m", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst1m> Pst1m {
            get {
                return this.pst1mField;
            }
            set {
                this.pst1mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SIGNALING", Order=9)]
        public System.Collections.Generic.List<SIGNALING> SIGNALING {
            get {
                return this.sIGNALINGField;
            }
            set {
                this.sIGNALINGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SIGNALING_3s", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=10)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUSIGNALING_3s> SIGNALING_3s {
            get {
                return this.sIGNALING_3sField;
            }
            set {
                this.sIGNALING_3sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UNDER_OVER_VOLTAGE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=11)]
        public System.Collections.Generic.List<ProjectRECORDSRECORD_RESULTSVOLTAGESUUNDER_OVER_VOLTAGE> UNDER_OVER_VOLTAGE {
            get {
                return this.uNDER_OVER_VOLTAGEField;
            }
            set {
                this.uNDER_OVER_VOLTAGEField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESUPst : EntityBase<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string rmsField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string flagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string rms {
            get {
                return this.rmsField;
            }
            set {
                this.rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESUPlt : EntityBase<ProjectRECORDSRECORD_RESULTSVOLTAGESUPlt> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string rmsField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string flagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string rms {
            get {
                return this.rmsField;
            }
            set {
                this.rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESUPst1m : EntityBase<ProjectRECORDSRECORD_RESULTSVOLTAGESUPst1m> {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string minField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string maxField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string rmsField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string flagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string rms {
            get {
                return this.rmsField;
            }
            set {
                this.rmsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
    }
}
