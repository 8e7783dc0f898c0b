using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONDATAINTERRUPT
    {
        private string mIN_VALUEField;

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
    }
}
