namespace Elsalix.PowerView.V3.Common.Xml.SnapshotRecord
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProjectUIF_RESULTSL31 {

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

            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string UL
            {
                get
                {
                    return this.ulField;
                }
                set
                {
                    this.ulField = value;
                }
            }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U {
            get {
                return this.tHD_UField;
            }
            set {
                this.tHD_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_U_PR {
            get {
                return this.tHD_U_PRField;
            }
            set {
                this.tHD_U_PRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_U {
            get {
                return this.cF_UField;
            }
            set {
                this.cF_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_U {
            get {
                return this.pEAK_UField;
            }
            set {
                this.pEAK_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_U {
            get {
                return this.mAX12_UField;
            }
            set {
                this.mAX12_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_U {
            get {
                return this.mIN12_UField;
            }
            set {
                this.mIN12_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_U {
            get {
                return this.pHASE_UField;
            }
            set {
                this.pHASE_UField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IL {
            get {
                return this.ilField;
            }
            set {
                this.ilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I {
            get {
                return this.tHD_IField;
            }
            set {
                this.tHD_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string THD_I_PR {
            get {
                return this.tHD_I_PRField;
            }
            set {
                this.tHD_I_PRField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CF_I {
            get {
                return this.cF_IField;
            }
            set {
                this.cF_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PEAK_I {
            get {
                return this.pEAK_IField;
            }
            set {
                this.pEAK_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX12_I {
            get {
                return this.mAX12_IField;
            }
            set {
                this.mAX12_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN12_I {
            get {
                return this.mIN12_IField;
            }
            set {
                this.mIN12_IField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PHASE_I {
            get {
                return this.pHASE_IField;
            }
            set {
                this.pHASE_IField = value;
            }
        }
        
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f
        {
            get
            {
                return this.fField;
            }
            set
            {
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
            public POWER_ENERGY POWER_ENERGY
            {
                get
                {
                    return this.pOWER_ENERGYField;
                }
                set
                {
                    this.pOWER_ENERGYField = value;
                }
            }

            [System.Xml.Serialization.XmlElementAttribute("POWER_ENERGY_CURRENT")]
            public POWER_ENERGY_CURRENT[] POWER_ENERGY_CURRENT
            {
                get
                {
                    return this.pOWER_ENERGY_CURRENTField;
                }
                set
                {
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

        /// <summary>Frequency of the phase over 200 ms, read as the record's frequency by FrequencyLogic.</summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_200ms { get; set; }

        /// <summary>Frequency of the phase over 10 s, read by Frequency10SLogic.</summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f_10s { get; set; }
    }
}
