using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONDATADIP
    {
        private string mIN_VALUEField;
        private string dEPTHField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN_VALUE
        {
            get
            {
                return mIN_VALUEField;
            }
            set
            {
                mIN_VALUEField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DEPTH
        {
            get
            {
                return dEPTHField;
            }
            set
            {
                dEPTHField = value;
            }
        }
    }
}
