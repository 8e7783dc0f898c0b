using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProjectUIF_PARAMSINSTRUMENT_DATA {
        
        private string ee_FirmDataField;
        
        private string ee_SerialNumberField;
        
        private string ee_DealerField;
        
        private string ee_HardwareVersionField;
        
        private string ee_DocumentationVersionField;
        
        private ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate[] ee_CalDateField;
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_FirmData {
            get {
                return this.ee_FirmDataField;
            }
            set {
                this.ee_FirmDataField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_SerialNumber {
            get {
                return this.ee_SerialNumberField;
            }
            set {
                this.ee_SerialNumberField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_Dealer {
            get {
                return this.ee_DealerField;
            }
            set {
                this.ee_DealerField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_HardwareVersion {
            get {
                return this.ee_HardwareVersionField;
            }
            set {
                this.ee_HardwareVersionField = value;
            }
        }
        
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_DocumentationVersion {
            get {
                return this.ee_DocumentationVersionField;
            }
            set {
                this.ee_DocumentationVersionField = value;
            }
        }
        
        [XmlElementAttribute("ee_CalDate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate[] ee_CalDate {
            get {
                return this.ee_CalDateField;
            }
            set {
                this.ee_CalDateField = value;
            }
        }
    }
}
