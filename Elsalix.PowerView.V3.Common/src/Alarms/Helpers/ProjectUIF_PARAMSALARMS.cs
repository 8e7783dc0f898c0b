using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSALARMS {
        
        private string nUMField;
        
        private SETTINGS[] sETTINGSField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM {
            get {
                return this.nUMField;
            }
            set {
                this.nUMField = value;
            }
        }
        
        [XmlElementAttribute("SETTINGS")]
        public SETTINGS[] SETTINGS {
            get {
                return this.sETTINGSField;
            }
            set {
                this.sETTINGSField = value;
            }
        }
    }
}
