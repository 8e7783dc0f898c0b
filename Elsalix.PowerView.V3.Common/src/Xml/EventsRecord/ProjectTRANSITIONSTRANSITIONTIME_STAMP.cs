using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONTIME_STAMP
    {
        private string yearField;
        private string monthField;
        private string dayField;
        private string hourField;
        private string minField;
        private string secField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string year
        {
            get
            {
                return yearField;
            }
            set
            {
                yearField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string month
        {
            get
            {
                return monthField;
            }
            set
            {
                monthField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string day
        {
            get
            {
                return dayField;
            }
            set
            {
                dayField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string hour
        {
            get
            {
                return hourField;
            }
            set
            {
                hourField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string min
        {
            get
            {
                return minField;
            }
            set
            {
                minField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string sec
        {
            get
            {
                return secField;
            }
            set
            {
                secField = value;
            }
        }
    }
}
