using START_TIME = Elsalix.PowerView.V3.Common.Xml.Settings.START_TIME;
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectUIF_PARAMSRECORD_PARAMS
    {
        private string tYPEField;
        private string iNTERVALField;
        private string dURATIONField;
        private START_TIME[] sTART_TIMEField;
        private ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] tIME_FIRST_PACKETField;
        private ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] tIME_LAST_PACKETField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TYPE
        {
            get
            {
                return tYPEField;
            }
            set
            {
                tYPEField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string INTERVAL
        {
            get
            {
                return iNTERVALField;
            }
            set
            {
                iNTERVALField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string DURATION
        {
            get
            {
                return dURATIONField;
            }
            set
            {
                dURATIONField = value;
            }
        }

        [XmlElement("START_TIME")]
        public START_TIME[] START_TIME
        {
            get
            {
                return sTART_TIMEField;
            }
            set
            {
                sTART_TIMEField = value;
            }
        }

        [XmlElement("TIME_FIRST_PACKET", Form=XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] TIME_FIRST_PACKET
        {
            get
            {
                return tIME_FIRST_PACKETField;
            }
            set
            {
                tIME_FIRST_PACKETField = value;
            }
        }

        [XmlElement("TIME_LAST_PACKET", Form=XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] TIME_LAST_PACKET
        {
            get
            {
                return tIME_LAST_PACKETField;
            }
            set
            {
                tIME_LAST_PACKETField = value;
            }
        }
    }
}
