using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL2
    {
        private string fField;
        private string limitField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string limit
        {
            get
            {
                return limitField;
            }
            set
            {
                limitField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string f
        {
            get
            {
                return fField;
            }
            set
            {
                fField = value;
            }
        }
    }
}
