using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSSIGNALING {
        
        private ProjectUIF_PARAMSSIGNALINGSIGNAL1[] sIGNAL1Field;
        
        private ProjectUIF_PARAMSSIGNALINGSIGNAL2[] sIGNAL2Field;
        
        [XmlElementAttribute("SIGNAL1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSSIGNALINGSIGNAL1[] SIGNAL1 {
            get {
                return this.sIGNAL1Field;
            }
            set {
                this.sIGNAL1Field = value;
            }
        }
        
        [XmlElementAttribute("SIGNAL2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSSIGNALINGSIGNAL2[] SIGNAL2 {
            get {
                return this.sIGNAL2Field;
            }
            set {
                this.sIGNAL2Field = value;
            }
        }
    }
}
