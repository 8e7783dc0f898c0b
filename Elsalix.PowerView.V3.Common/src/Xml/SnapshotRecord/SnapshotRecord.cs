namespace Elsalix.PowerView.V3.Common.Xml.SnapshotRecord
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSN
    {
        
        private string ulField;
        
        private string tHD_UField;
        
        private string tHD_U_PRField;
        
        private string cF_UField;
        
        private string pEAK_UField;
        
        private string mAX12_UField;
        
        private string mIN12_UField;
        
        private string pHASE_UField;
        
        private string ilField;
        
        private string tHD_IField;
        
        private string tHD_I_PRField;
        
        private string cF_IField;
        
        private string pEAK_IField;
        
        private string mAX12_IField;
        
        private string mIN12_IField;
        
        private string f_200msField;
        
        private string f_10sField;
        
        private string pHASE_IField;
        
        private string fField;
        
        private v[] sCOPE_UField;
        
        private v[] sCOPE_IField;
        
        private POWER_ENERGY pOWER_ENERGYField;
        
        private POWER_ENERGY_CURRENT[] pOWER_ENERGY_CURRENTField;
        
        private POWER_ENERGY_LAST[] pOWER_ENERGY_LASTField;
        
        private v[] hARM_UField;
        
        private v[] hARM_IField;
        
        private v[] iNTER_HARM_UField;
        
        private v[] iNTER_HARM_IField;
        
        private FLICKER fLICKERField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UL {
            get {
                return this.ulField;
            }
            set {
                this.ulField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U {
            get {
                return this.tHD_UField;
            }
            set {
                this.tHD_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U_PR {
            get {
                return this.tHD_U_PRField;
            }
            set {
                this.tHD_U_PRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_U {
            get {
                return this.cF_UField;
            }
            set {
                this.cF_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_U {
            get {
                return this.pEAK_UField;
            }
            set {
                this.pEAK_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_U {
            get {
                return this.mAX12_UField;
            }
            set {
                this.mAX12_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_U {
            get {
                return this.mIN12_UField;
            }
            set {
                this.mIN12_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_U {
            get {
                return this.pHASE_UField;
            }
            set {
                this.pHASE_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IL {
            get {
                return this.ilField;
            }
            set {
                this.ilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I {
            get {
                return this.tHD_IField;
            }
            set {
                this.tHD_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I_PR {
            get {
                return this.tHD_I_PRField;
            }
            set {
                this.tHD_I_PRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_I {
            get {
                return this.cF_IField;
            }
            set {
                this.cF_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_I {
            get {
                return this.pEAK_IField;
            }
            set {
                this.pEAK_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_I {
            get {
                return this.mAX12_IField;
            }
            set {
                this.mAX12_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_I {
            get {
                return this.mIN12_IField;
            }
            set {
                this.mIN12_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_200ms {
            get {
                return this.f_200msField;
            }
            set {
                this.f_200msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_10s {
            get {
                return this.f_10sField;
            }
            set {
                this.f_10sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_I {
            get {
                return this.pHASE_IField;
            }
            set {
                this.pHASE_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] SCOPE_U {
            get {
                return this.sCOPE_UField;
            }
            set {
                this.sCOPE_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] SCOPE_I {
            get {
                return this.sCOPE_IField;
            }
            set {
                this.sCOPE_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY")]
        public POWER_ENERGY POWER_ENERGY {
            get {
                return this.pOWER_ENERGYField;
            }
            set {
                this.pOWER_ENERGYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY_CURRENT")]
        public POWER_ENERGY_CURRENT[] POWER_ENERGY_CURRENT {
            get {
                return this.pOWER_ENERGY_CURRENTField;
            }
            set {
                this.pOWER_ENERGY_CURRENTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY_LAST")]
        public POWER_ENERGY_LAST[] POWER_ENERGY_LAST {
            get {
                return this.pOWER_ENERGY_LASTField;
            }
            set {
                this.pOWER_ENERGY_LASTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] HARM_U {
            get {
                return this.hARM_UField;
            }
            set {
                this.hARM_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] HARM_I {
            get {
                return this.hARM_IField;
            }
            set {
                this.hARM_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] INTER_HARM_U {
            get {
                return this.iNTER_HARM_UField;
            }
            set {
                this.iNTER_HARM_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("v", typeof(v))]
        public v[] INTER_HARM_I {
            get {
                return this.iNTER_HARM_IField;
            }
            set {
                this.iNTER_HARM_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FLICKER")]
        public FLICKER FLICKER {
            get {
                return this.fLICKERField;
            }
            set {
                this.fLICKERField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSPOWER_ENERGY_TOTAL
    {
        
        private string pField;
        
        private string qField;
        
        private string ep_pField;
        
        private string ep_mField;
        
        private string eq_pField;
        
        private string eq_mField;
        
        private string es_pField;
        
        private string es_mField;
        
        private string lufundField;
        
        private string sufundField;
        
        private string spfundField;
        
        private string ppfundField;
        
        private string qpfundField;
        
        private string seField;
        
        private string svField;
        
        private string senField;
        
        private string deiField;
        
        private string devField;
        
        private string sehField;
        
        private string dehField;
        
        private string hpField;
        
        private string phField;
        
        private PF pfvField;
        
        private PF pfeField;
        
        private PF pfpfundField;
        
        private DPF dPFField;
        
        private tgF tgFField;
        
        private string saField;
        
        private string qaField;
        
        private PF pFaField;
        
        private string pFundField;
        
        private string qvFundField;
        
        private string svFundField;
        
        private PF pFvFundField;
        
        private string qaFundField;
        
        private string saFundField;
        
        private PF pFaFundField;

        [System.Xml.Serialization.XmlElementAttribute("PFvFund")]
        public PF PFvFund
        {
            get
            {
                return this.pFvFundField;
            }
            set
            {
                this.pFvFundField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFa")]
        public PF PFa
        {
            get
            {
                return this.pFaField;
            }
            set
            {
                this.pFaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_p {
            get {
                return this.ep_pField;
            }
            set {
                this.ep_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_m {
            get {
                return this.ep_mField;
            }
            set {
                this.ep_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_p {
            get {
                return this.eq_pField;
            }
            set {
                this.eq_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_m {
            get {
                return this.eq_mField;
            }
            set {
                this.eq_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_p {
            get {
                return this.es_pField;
            }
            set {
                this.es_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_m {
            get {
                return this.es_mField;
            }
            set {
                this.es_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LUfund {
            get {
                return this.lufundField;
            }
            set {
                this.lufundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SfundU {
            get {
                return this.sufundField;
            }
            set {
                this.sufundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SpFund {
            get {
                return this.spfundField;
            }
            set {
                this.spfundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PpFund {
            get {
                return this.ppfundField;
            }
            set {
                this.ppfundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QpFund {
            get {
                return this.qpfundField;
            }
            set {
                this.qpfundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Se {
            get {
                return this.seField;
            }
            set {
                this.seField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Sv {
            get {
                return this.svField;
            }
            set {
                this.svField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SeN {
            get {
                return this.senField;
            }
            set {
                this.senField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeI {
            get {
                return this.deiField;
            }
            set {
                this.deiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeV {
            get {
                return this.devField;
            }
            set {
                this.devField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SeH {
            get {
                return this.sehField;
            }
            set {
                this.sehField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeH {
            get {
                return this.dehField;
            }
            set {
                this.dehField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HP {
            get {
                return this.hpField;
            }
            set {
                this.hpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ph {
            get {
                return this.phField;
            }
            set {
                this.phField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PFv")]
        public PF PFv {
            get {
                return this.pfvField;
            }
            set {
                this.pfvField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PFe")]
        public PF PFe {
            get {
                return this.pfeField;
            }
            set {
                this.pfeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PFpFund")]
        public PF PFpFund {
            get {
                return this.pfpfundField;
            }
            set {
                this.pfpfundField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PFaFund")]
        public PF PFaFund
        {
            get
            {
                return this.pFaFundField;
            }
            set
            {
                this.pFaFundField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DPF")]
        public DPF DPF {
            get {
                return this.dPFField;
            }
            set {
                this.dPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tgF")]
        public tgF tgF {
            get {
                return this.tgFField;
            }
            set {
                this.tgFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SaFund {
            get {
                return this.saFundField;
            }
            set {
                this.saFundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QaFund {
            get {
                return this.qaFundField;
            }
            set {
                this.qaFundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SvFund {
            get {
                return this.svFundField;
            }
            set {
                this.svFundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QvFund {
            get {
                return this.qvFundField;
            }
            set {
                this.qvFundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Pfund {
            get {
                return this.pFundField;
            }
            set {
                this.pFundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Qa {
            get {
                return this.qaField;
            }
            set {
                this.qaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Sa {
            get {
                return this.saField;
            }
            set {
                this.saField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSPOWER_ENERGY_TOTAL_CURRENT
    {
        
        private string pField;
        
        private string sField;
        
        private string qField;
        
        private string ep_pField;
        
        private string ep_mField;
        
        private string eq_pField;
        
        private string eq_mField;
        
        private string es_pField;
        
        private string es_mField;
        
        private PF[] pfField;
        
        private DPF[] dPFField;
        
        private tgF[] tgFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_p {
            get {
                return this.ep_pField;
            }
            set {
                this.ep_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_m {
            get {
                return this.ep_mField;
            }
            set {
                this.ep_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_p {
            get {
                return this.eq_pField;
            }
            set {
                this.eq_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_m {
            get {
                return this.eq_mField;
            }
            set {
                this.eq_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_p {
            get {
                return this.es_pField;
            }
            set {
                this.es_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_m {
            get {
                return this.es_mField;
            }
            set {
                this.es_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PF")]
        public PF[] PF {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DPF")]
        public DPF[] DPF {
            get {
                return this.dPFField;
            }
            set {
                this.dPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tgF")]
        public tgF[] tgF {
            get {
                return this.tgFField;
            }
            set {
                this.tgFField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSPOWER_ENERGY_TOTAL_LAST
    {
        
        private string pField;
        
        private string sField;
        
        private string qField;
        
        private string ep_pField;
        
        private string ep_mField;
        
        private string eq_pField;
        
        private string eq_mField;
        
        private string es_pField;
        
        private string es_mField;
        
        private PF[] pfField;
        
        private DPF[] dPFField;
        
        private tgF[] tgFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_p {
            get {
                return this.ep_pField;
            }
            set {
                this.ep_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_m {
            get {
                return this.ep_mField;
            }
            set {
                this.ep_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_p {
            get {
                return this.eq_pField;
            }
            set {
                this.eq_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_m {
            get {
                return this.eq_mField;
            }
            set {
                this.eq_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_p {
            get {
                return this.es_pField;
            }
            set {
                this.es_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_m {
            get {
                return this.es_mField;
            }
            set {
                this.es_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PF")]
        public PF[] PF {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DPF")]
        public DPF[] DPF {
            get {
                return this.dPFField;
            }
            set {
                this.dPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tgF")]
        public tgF[] tgF {
            get {
                return this.tgFField;
            }
            set {
                this.tgFField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSPOWER_ENERGY_3PH_TOTAL
    {
        
        private string pField;
        
        private string sField;
        
        private string qField;
        
        private string ep_pField;
        
        private string ep_mField;
        
        private string eq_pField;
        
        private string eq_mField;
        
        private string es_pField;
        
        private string es_mField;
        
        private PF[] pfField;
        
        private DPF[] dPFField;
        
        private tgF[] tgFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_p {
            get {
                return this.ep_pField;
            }
            set {
                this.ep_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_m {
            get {
                return this.ep_mField;
            }
            set {
                this.ep_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_p {
            get {
                return this.eq_pField;
            }
            set {
                this.eq_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_m {
            get {
                return this.eq_mField;
            }
            set {
                this.eq_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_p {
            get {
                return this.es_pField;
            }
            set {
                this.es_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_m {
            get {
                return this.es_mField;
            }
            set {
                this.es_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PF")]
        public PF[] PF {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DPF")]
        public DPF[] DPF {
            get {
                return this.dPFField;
            }
            set {
                this.dPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tgF")]
        public tgF[] tgF {
            get {
                return this.tgFField;
            }
            set {
                this.tgFField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ProjectUIF_RESULTSPOWER_ENERGY_3PH_TOTAL_CURRENT
    {
        
        private string pField;
        
        private string sField;
        
        private string qField;
        
        private string ep_pField;
        
        private string ep_mField;
        
        private string eq_pField;
        
        private string eq_mField;
        
        private string es_pField;
        
        private string es_mField;
        
        private PF[] pfField;
        
        private DPF[] dPFField;
        
        private tgF[] tgFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string P {
            get {
                return this.pField;
            }
            set {
                this.pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string S {
            get {
                return this.sField;
            }
            set {
                this.sField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Q {
            get {
                return this.qField;
            }
            set {
                this.qField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_p {
            get {
                return this.ep_pField;
            }
            set {
                this.ep_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Ep_m {
            get {
                return this.ep_mField;
            }
            set {
                this.ep_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_p {
            get {
                return this.eq_pField;
            }
            set {
                this.eq_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Eq_m {
            get {
                return this.eq_mField;
            }
            set {
                this.eq_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_p {
            get {
                return this.es_pField;
            }
            set {
                this.es_pField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Es_m {
            get {
                return this.es_mField;
            }
            set {
                this.es_mField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PF")]
        public PF[] PF {
            get {
                return this.pfField;
            }
            set {
                this.pfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DPF")]
        public DPF[] DPF {
            get {
                return this.dPFField;
            }
            set {
                this.dPFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tgF")]
        public tgF[] tgF {
            get {
                return this.tgFField;
            }
            set {
                this.tgFField = value;
            }
        }
    }
}
