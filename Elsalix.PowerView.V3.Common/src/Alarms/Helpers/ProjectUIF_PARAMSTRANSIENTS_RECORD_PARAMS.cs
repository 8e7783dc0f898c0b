using START_TIME = Elsalix.PowerView.V3.Common.Xml.Settings.START_TIME;
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{

    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS {
        
        private string tRIGGERField;
        
        private string lEVELField;
        
        private string dURATIONField;
        
        private string pRETRIGGERField;
        
        private START_TIME[] sTART_TIMEField;
        
        private TRIG_TIME[] tRIG_TIMEField;
        
        private END_TIME[] eND_TIMEField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIGGER {
            get {
                return this.tRIGGERField;
            }
            set {
                this.tRIGGERField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LEVEL {
            get {
                return this.lEVELField;
            }
            set {
                this.lEVELField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DURATION {
            get {
                return this.dURATIONField;
            }
            set {
                this.dURATIONField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRETRIGGER {
            get {
                return this.pRETRIGGERField;
            }
            set {
                this.pRETRIGGERField = value;
            }
        }
        
        [XmlElementAttribute("START_TIME")]
        public START_TIME[] START_TIME {
            get {
                return this.sTART_TIMEField;
            }
            set {
                this.sTART_TIMEField = value;
            }
        }
        
        [XmlElementAttribute("TRIG_TIME")]
        public TRIG_TIME[] TRIG_TIME {
            get {
                return this.tRIG_TIMEField;
            }
            set {
                this.tRIG_TIMEField = value;
            }
        }
        
        [XmlElementAttribute("END_TIME")]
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
