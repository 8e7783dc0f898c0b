using START_TIME = Elsalix.PowerView.V3.Common.Xml.Settings.START_TIME;
namespace Elsalix.PowerView.V3.Common.Xml.EnergyDemandRecord {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSWAVE_RECORD_PARAMS {
        private string tRIGGERField;
        
        private string rEAL_TRIGGERField;
        
        private string lEVELField;
        
        private string sLOPEField;
        
        private string dURATIONField;
        
        private string pRETRIGGERField;
        
        private string sTORE_MODEField;
        
        private string tRIG_CHANNELField;
        
        private string iNTERVALField;
        
        private START_TIME[] sTART_TIMEField;
        
        private TRIG_TIME[] tRIG_TIMEField;
        
        private END_TIME[] eND_TIMEField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIGGER {
            get {
                return this.tRIGGERField;
            }
            set {
                this.tRIGGERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string REAL_TRIGGER {
            get {
                return this.rEAL_TRIGGERField;
            }
            set {
                this.rEAL_TRIGGERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LEVEL {
            get {
                return this.lEVELField;
            }
            set {
                this.lEVELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SLOPE {
            get {
                return this.sLOPEField;
            }
            set {
                this.sLOPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DURATION {
            get {
                return this.dURATIONField;
            }
            set {
                this.dURATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRETRIGGER {
            get {
                return this.pRETRIGGERField;
            }
            set {
                this.pRETRIGGERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STORE_MODE {
            get {
                return this.sTORE_MODEField;
            }
            set {
                this.sTORE_MODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIG_CHANNEL {
            get {
                return this.tRIG_CHANNELField;
            }
            set {
                this.tRIG_CHANNELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERVAL {
            get {
                return this.iNTERVALField;
            }
            set {
                this.iNTERVALField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("START_TIME")]
        public START_TIME[] START_TIME {
            get {
                return this.sTART_TIMEField;
            }
            set {
                this.sTART_TIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TRIG_TIME")]
        public TRIG_TIME[] TRIG_TIME {
            get {
                return this.tRIG_TIMEField;
            }
            set {
                this.tRIG_TIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("END_TIME")]
        public END_TIME[] END_TIME {
            get {
                return this.eND_TIMEField;
            }
            set {
                this.eND_TIMEField = value;
            }
        }
    }
}
