using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectUIF_PARAMSALARMSSETTINGSQUANTITY
    {
        private string idField;
        private string pARAMETERField;
        private string pHASE_IDField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string ID
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string PARAMETER
        {
            get
            {
                return pARAMETERField;
            }
            set
            {
                pARAMETERField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string PHASE_ID
        {
            get
            {
                return pHASE_IDField;
            }
            set
            {
                pHASE_IDField = value;
            }
        }
    }
}
