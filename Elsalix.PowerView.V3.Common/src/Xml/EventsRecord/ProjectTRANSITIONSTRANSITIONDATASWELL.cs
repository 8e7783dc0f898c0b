using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONDATASWELL
    {
        private string mAX_VALUEField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX_VALUE
        {
            get
            {
                return mAX_VALUEField;
            }
            set
            {
                mAX_VALUEField = value;
            }
        }
    }
}
