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
    public class ProjectUIF_PARAMSWAVE_RECORD_PARAMS
    {
        private string dURATIONField;
        private string pRETRIGGERField;
        private START_TIME[] sTART_TIMEField;
        private TRIG_TIME[] tRIG_TIMEField;
        private END_TIME[] eND_TIMEField;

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

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string PRETRIGGER
        {
            get
            {
                return pRETRIGGERField;
            }
            set
            {
                pRETRIGGERField = value;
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

        [XmlElement("TRIG_TIME")]
        public TRIG_TIME[] TRIG_TIME
        {
            get
            {
                return tRIG_TIMEField;
            }
            set
            {
                tRIG_TIMEField = value;
            }
        }

        [XmlElement("END_TIME")]
        public END_TIME[] END_TIME
        {
            get
            {
                return eND_TIMEField;
            }
            set
            {
                eND_TIMEField = value;
            }
        }
    }
}
