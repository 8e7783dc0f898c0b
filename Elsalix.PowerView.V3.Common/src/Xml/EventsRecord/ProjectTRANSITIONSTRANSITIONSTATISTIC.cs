using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elsalix.PowerView.V3.Common.Xml.EventsRecord
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType=true)]
    public class ProjectTRANSITIONSTRANSITIONSTATISTIC
    {
        private string tOTAL_TRANSITION_COUNTField;
        private string tOTAL_PHASE_START_COUNTField;
        private string tOTAL_PHASE_DIP_START_COUNTField;
        private string tOTAL_PHASE_SWELL_START_COUNTField;
        private string tOTAL_PHASE_INTERRUPT_START_COUNTField;
        private string tOTAL_PHASE_END_COUNTField;
        private string tOTAL_PHASE_DIP_END_COUNTField;
        private string tOTAL_PHASE_SWELL_END_COUNTField;
        private string tOTAL_PHASE_INTERRUPT_END_COUNTField;
        private string tOTAL_UNITED_POLY_PHASE_START_COUNTField;
        private string tOTAL_POLY_PHASE_START_COUNTField;
        private string tOTAL_POLY_PHASE_DIP_START_COUNTField;
        private string tOTAL_POLY_PHASE_SWELL_START_COUNTField;
        private string tOTAL_POLY_PHASE_INTERRUPT_START_COUNTField;
        private string tOTAL_UNITED_POLY_PHASE_END_COUNTField;
        private string tOTAL_POLY_PHASE_DIP_END_COUNTField;
        private string tOTAL_POLY_PHASE_SWELL_END_COUNTField;
        private string tOTAL_POLY_PHASE_INTERRUPT_END_COUNTField;
        private N[] tOTAL_PHASE_START_COUNTSField;
        private N[] pHASE_DIP_START_COUNTSField;
        private N[] pHASE_SWELL_START_COUNTSField;
        private N[] pHASE_INTERRUPT_START_COUNTSField;
        private N[] tOTAL_PHASE_END_COUNTSField;
        private N[] pHASE_DIP_END_COUNTSField;
        private N[] pHASE_SWELL_END_COUNTSField;
        private N[] pHASE_INTERRUPT_END_COUNTSField;

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TOTAL_TRANSITION_COUNT
        {
            get
            {
                return tOTAL_TRANSITION_COUNTField;
            }
            set
            {
                tOTAL_TRANSITION_COUNTField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_START_COUNT
        {
            get
            {
                return tOTAL_PHASE_START_COUNTField;
            }
            set
            {
                tOTAL_PHASE_START_COUNTField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_DIP_START_COUNT
        {
            get
            {
                return tOTAL_PHASE_DIP_START_COUNTField;
            }
            set
            {
                tOTAL_PHASE_DIP_START_COUNTField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_SWELL_START_COUNT
        {
            get
            {
                return tOTAL_PHASE_SWELL_START_COUNTField;
            }
            set
            {
                tOTAL_PHASE_SWELL_START_COUNTField = value;
            }
        }

        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_INTERRUPT_START_COUNT
        {
            get
            {
                return tOTAL_PHASE_INTERRUPT_START_COUNTField;
            }
            set
            {
                tOTAL_PHASE_INTERRUPT_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_END_COUNT
        {
            get
            {
                return tOTAL_PHASE_END_COUNTField;
            }
            set
            {
                tOTAL_PHASE_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_DIP_END_COUNT
        {
            get
            {
                return tOTAL_PHASE_DIP_END_COUNTField;
            }
            set
            {
                tOTAL_PHASE_DIP_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_SWELL_END_COUNT
        {
            get
            {
                return tOTAL_PHASE_SWELL_END_COUNTField;
            }
            set
            {
                tOTAL_PHASE_SWELL_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_PHASE_INTERRUPT_END_COUNT
        {
            get
            {
                return tOTAL_PHASE_INTERRUPT_END_COUNTField;
            }
            set
            {
                tOTAL_PHASE_INTERRUPT_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_UNITED_POLY_PHASE_START_COUNT
        {
            get
            {
                return tOTAL_UNITED_POLY_PHASE_START_COUNTField;
            }
            set
            {
                tOTAL_UNITED_POLY_PHASE_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_START_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_START_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_DIP_START_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_DIP_START_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_DIP_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_SWELL_START_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_SWELL_START_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_SWELL_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_INTERRUPT_START_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_INTERRUPT_START_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_INTERRUPT_START_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_UNITED_POLY_PHASE_END_COUNT
        {
            get
            {
                return tOTAL_UNITED_POLY_PHASE_END_COUNTField;
            }
            set
            {
                tOTAL_UNITED_POLY_PHASE_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_DIP_END_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_DIP_END_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_DIP_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_SWELL_END_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_SWELL_END_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_SWELL_END_COUNTField = value;
            }
        }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TOTAL_POLY_PHASE_INTERRUPT_END_COUNT
        {
            get
            {
                return tOTAL_POLY_PHASE_INTERRUPT_END_COUNTField;
            }
            set
            {
                tOTAL_POLY_PHASE_INTERRUPT_END_COUNTField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] TOTAL_PHASE_START_COUNTS
        {
            get
            {
                return tOTAL_PHASE_START_COUNTSField;
            }
            set
            {
                tOTAL_PHASE_START_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_DIP_START_COUNTS
        {
            get
            {
                return pHASE_DIP_START_COUNTSField;
            }
            set
            {
                pHASE_DIP_START_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_SWELL_START_COUNTS
        {
            get
            {
                return pHASE_SWELL_START_COUNTSField;
            }
            set
            {
                pHASE_SWELL_START_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_INTERRUPT_START_COUNTS
        {
            get
            {
                return pHASE_INTERRUPT_START_COUNTSField;
            }
            set
            {
                pHASE_INTERRUPT_START_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] TOTAL_PHASE_END_COUNTS
        {
            get
            {
                return tOTAL_PHASE_END_COUNTSField;
            }
            set
            {
                tOTAL_PHASE_END_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_DIP_END_COUNTS
        {
            get
            {
                return pHASE_DIP_END_COUNTSField;
            }
            set
            {
                pHASE_DIP_END_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_SWELL_END_COUNTS
        {
            get
            {
                return pHASE_SWELL_END_COUNTSField;
            }
            set
            {
                pHASE_SWELL_END_COUNTSField = value;
            }
        }

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("N", typeof(N))]
        public N[] PHASE_INTERRUPT_END_COUNTS
        {
            get
            {
                return pHASE_INTERRUPT_END_COUNTSField;
            }
            set
            {
                pHASE_INTERRUPT_END_COUNTSField = value;
            }
        }
    }
}
