using Elsalix.PowerView.V3.Common.Xml.Settings;
#pragma warning disable 1591

namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProjectUIF_PARAMSRECORD_PARAMS : EntityBase<ProjectUIF_PARAMSRECORD_PARAMS>  {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string tYPEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string iNTERVALField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string dURATIONField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string iNC_ACTIVE_EVENTSField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string iNC_ACTIVE_ALARMSField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string iNC_ACTIVE_SIGNALLINGField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string mANUAL_STARTField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string sTOP_CAUSEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<START_TIME> sTART_TIMEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<TIME_FIRST_PACKET> tIME_FIRST_PACKETField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET> tIME_LAST_PACKETField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERVAL {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DURATION {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_EVENTS {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_ALARMS {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_SIGNALLING {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MANUAL_START {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STOP_CAUSE {
            get;
            set;
        }

        public ProjectUIF_PARAMSRECORD_PARAMS() {
            this.tIME_LAST_PACKETField = new System.Collections.Generic.List<ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET>();
            this.tIME_FIRST_PACKETField = new System.Collections.Generic.List<TIME_FIRST_PACKET>();
            this.sTART_TIMEField = new System.Collections.Generic.List<START_TIME>();
        }

        [System.Xml.Serialization.XmlElementAttribute("START_TIME")]
        public System.Collections.Generic.List<START_TIME> START_TIME {
            get {
                return this.sTART_TIMEField;
            }
            set {
                this.sTART_TIMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TIME_FIRST_PACKET")]
        public System.Collections.Generic.List<TIME_FIRST_PACKET> TIME_FIRST_PACKET {
            get {
                return this.tIME_FIRST_PACKETField;
            }
            set {
                this.tIME_FIRST_PACKETField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TIME_LAST_PACKET", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET> TIME_LAST_PACKET {
            get {
                return this.tIME_LAST_PACKETField;
            }
            set {
                this.tIME_LAST_PACKETField = value;
            }
        }
    }
}
#pragma warning restore 1591
