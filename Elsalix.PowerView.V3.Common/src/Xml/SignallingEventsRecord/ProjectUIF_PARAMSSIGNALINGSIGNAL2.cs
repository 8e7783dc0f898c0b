#pragma warning disable 1591

namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL2 : EntityBase<ProjectUIF_PARAMSSIGNALINGSIGNAL2>  {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private string fField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get;
            set;
        }
    }
}

#pragma warning restore 1591
