using Elsalix.PowerView.V3.Common.Xml.Settings;
#pragma warning disable 1591

namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProjectUIF_PARAMSALARMSSETTINGS : EntityBase<ProjectUIF_PARAMSALARMSSETTINGS>  {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string cONDITION_IDField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string qUANTITY_VALUEField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string tRIGGER_DURATIONField;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ProjectUIF_PARAMSALARMSSETTINGSQUANTITY> qUANTITYField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONDITION_ID {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QUANTITY_VALUE {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIGGER_DURATION {
            get;
            set;
        }

        public ProjectUIF_PARAMSALARMSSETTINGS() {
            this.qUANTITYField = new System.Collections.Generic.List<ProjectUIF_PARAMSALARMSSETTINGSQUANTITY>();
        }

        [System.Xml.Serialization.XmlElementAttribute("QUANTITY", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ProjectUIF_PARAMSALARMSSETTINGSQUANTITY> QUANTITY {
            get {
                return this.qUANTITYField;
            }
            set {
                this.qUANTITYField = value;
            }
        }
    }
}

#pragma warning restore 1591
