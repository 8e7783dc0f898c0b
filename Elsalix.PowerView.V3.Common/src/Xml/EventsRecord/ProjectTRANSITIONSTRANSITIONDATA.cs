using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONDATA
    {
        private ProjectTRANSITIONSTRANSITIONDATADIP dIPField;

        private ProjectTRANSITIONSTRANSITIONDATASWELL sWELLField;

        private ProjectTRANSITIONSTRANSITIONDATAINTERRUPT iNTERRUPTField;

        [XmlElement("DIP", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectTRANSITIONSTRANSITIONDATADIP DIP
        {
            get
            {
                return dIPField;
            }
            set
            {
                dIPField = value;
            }
        }

        [XmlElement("SWELL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectTRANSITIONSTRANSITIONDATASWELL SWELL
        {
            get
            {
                return sWELLField;
            }
            set
            {
                sWELLField = value;
            }
        }

        [XmlElement("INTERRUPT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectTRANSITIONSTRANSITIONDATAINTERRUPT INTERRUPT
        {
            get
            {
                return iNTERRUPTField;
            }
            set
            {
                iNTERRUPTField = value;
            }
        }
    }
}
