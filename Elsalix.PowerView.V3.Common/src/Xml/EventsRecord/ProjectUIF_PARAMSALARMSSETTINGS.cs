using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectUIF_PARAMSALARMSSETTINGS
    {
        private string cONDITION_IDField;
        private string qUANTITY_VALUEField;
        private string tRIGGER_DURATIONField;
        private ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] qUANTITYField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string CONDITION_ID
        {
            get
            {
                return cONDITION_IDField;
            }
            set
            {
                cONDITION_IDField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string QUANTITY_VALUE
        {
            get
            {
                return qUANTITY_VALUEField;
            }
            set
            {
                qUANTITY_VALUEField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TRIGGER_DURATION
        {
            get
            {
                return tRIGGER_DURATIONField;
            }
            set
            {
                tRIGGER_DURATIONField = value;
            }
        }

        [XmlElement("QUANTITY", Form=XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] QUANTITY
        {
            get
            {
                return qUANTITYField;
            }
            set
            {
                qUANTITYField = value;
            }
        }
    }
}
