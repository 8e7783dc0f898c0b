namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable()]
    [GeneratedCode("xsd", "4.0.30319.1")]
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_PARAMSINSTRUMENT_CAL
    {

        private string ee_konst_U1_150VField;
        private string ee_konst_U1_300VField;
        private string ee_konst_U1_1000VField;
        private string ee_konst_U2_150VField;
        private string ee_konst_U2_300VField;
        private string ee_konst_U2_1000VField;
        private string ee_konst_U3_150VField;
        private string ee_konst_U3_300VField;
        private string ee_konst_U3_1000VField;
        private string ee_konst_Ue_150VField;
        private string ee_konst_Ue_300VField;
        private string ee_konst_Ue_1000VField;
        private string ee_konst_Un_150VField;
        private string ee_konst_Un_300VField;
        private string ee_konst_Un_1000VField;
        private string ee_konst_Us_150VField;
        private string ee_konst_Us_300VField;
        private string ee_konst_Us_1000VField;
        private string ee_konst_I1_10PField;
        private string ee_konst_I1_100PField;
        private string ee_konst_I2_10PField;
        private string ee_konst_I2_100PField;
        private string ee_konst_I3_10PField;
        private string ee_konst_I3_100PField;
        private string ee_konst_In_10PField;
        private string ee_konst_In_100PField;
        private string ee_konst_Is_10PField;
        private string ee_konst_Is_100PField;
        private string ee_ofs_U1_150VField;
        private string ee_ofs_U1_300VField;
        private string ee_ofs_U1_1000VField;
        private string ee_ofs_U2_150VField;
        private string ee_ofs_U2_300VField;
        private string ee_ofs_U2_1000VField;
        private string ee_ofs_U3_150VField;
        private string ee_ofs_U3_300VField;
        private string ee_ofs_U3_1000VField;
        private string ee_ofs_Ue_150VField;
        private string ee_ofs_Ue_300VField;
        private string ee_ofs_Ue_1000VField;
        private string ee_ofs_Un_150VField;
        private string ee_ofs_Un_300VField;
        private string ee_ofs_Un_1000VField;
        private string ee_ofs_Us_150VField;
        private string ee_ofs_Us_300VField;
        private string ee_ofs_Us_1000VField;
        private string ee_ofs_I1_10PField;
        private string ee_ofs_I1_100PField;
        private string ee_ofs_I2_10PField;
        private string ee_ofs_I2_100PField;
        private string ee_ofs_I3_10PField;
        private string ee_ofs_I3_100PField;
        private string ee_ofs_In_10PField;
        private string ee_ofs_In_100PField;
        private string ee_ofs_Is_10PField;
        private string ee_ofs_Is_100PField;

        private string ee_konst_VbatField;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U1_150V
        {
            get
            {
                return this.ee_konst_U1_150VField;
            }
            set
            {
                this.ee_konst_U1_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U1_300V
        {
            get
            {
                return this.ee_konst_U1_300VField;
            }
            set
            {
                this.ee_konst_U1_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U1_1000V
        {
            get
            {
                return this.ee_konst_U1_1000VField;
            }
            set
            {
                this.ee_konst_U1_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U2_150V
        {
            get
            {
                return this.ee_konst_U2_150VField;
            }
            set
            {
                this.ee_konst_U2_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U2_300V
        {
            get
            {
                return this.ee_konst_U2_300VField;
            }
            set
            {
                this.ee_konst_U2_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U2_1000V
        {
            get
            {
                return this.ee_konst_U2_1000VField;
            }
            set
            {
                this.ee_konst_U2_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U3_150V
        {
            get
            {
                return this.ee_konst_U3_150VField;
            }
            set
            {
                this.ee_konst_U3_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U3_300V
        {
            get
            {
                return this.ee_konst_U3_300VField;
            }
            set
            {
                this.ee_konst_U3_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_U3_1000V
        {
            get
            {
                return this.ee_konst_U3_1000VField;
            }
            set
            {
                this.ee_konst_U3_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Ue_150V
        {
            get
            {
                return this.ee_konst_Ue_150VField;
            }
            set
            {
                this.ee_konst_Ue_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Ue_300V
        {
            get
            {
                return this.ee_konst_Ue_300VField;
            }
            set
            {
                this.ee_konst_Ue_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Ue_1000V
        {
            get
            {
                return this.ee_konst_Ue_1000VField;
            }
            set
            {
                this.ee_konst_Ue_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Un_150V
        {
            get
            {
                return this.ee_konst_Un_150VField;
            }
            set
            {
                this.ee_konst_Un_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Un_300V
        {
            get
            {
                return this.ee_konst_Un_300VField;
            }
            set
            {
                this.ee_konst_Un_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Un_1000V
        {
            get
            {
                return this.ee_konst_Un_1000VField;
            }
            set
            {
                this.ee_konst_Un_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Us_150V
        {
            get
            {
                return this.ee_konst_Us_150VField;
            }
            set
            {
                this.ee_konst_Us_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Us_300V
        {
            get
            {
                return this.ee_konst_Us_300VField;
            }
            set
            {
                this.ee_konst_Us_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Us_1000V
        {
            get
            {
                return this.ee_konst_Us_1000VField;
            }
            set
            {
                this.ee_konst_Us_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I1_10P
        {
            get
            {
                return this.ee_konst_I1_10PField;
            }
            set
            {
                this.ee_konst_I1_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I1_100P
        {
            get
            {
                return this.ee_konst_I1_100PField;
            }
            set
            {
                this.ee_konst_I1_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I2_10P
        {
            get
            {
                return this.ee_konst_I2_10PField;
            }
            set
            {
                this.ee_konst_I2_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I2_100P
        {
            get
            {
                return this.ee_konst_I2_100PField;
            }
            set
            {
                this.ee_konst_I2_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I3_10P
        {
            get
            {
                return this.ee_konst_I3_10PField;
            }
            set
            {
                this.ee_konst_I3_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_I3_100P
        {
            get
            {
                return this.ee_konst_I3_100PField;
            }
            set
            {
                this.ee_konst_I3_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_In_10P
        {
            get
            {
                return this.ee_konst_In_10PField;
            }
            set
            {
                this.ee_konst_In_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_In_100P
        {
            get
            {
                return this.ee_konst_In_100PField;
            }
            set
            {
                this.ee_konst_In_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Is_10P
        {
            get
            {
                return this.ee_konst_Is_10PField;
            }
            set
            {
                this.ee_konst_Is_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Is_100P
        {
            get
            {
                return this.ee_konst_Is_100PField;
            }
            set
            {
                this.ee_konst_Is_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U1_150V
        {
            get
            {
                return this.ee_ofs_U1_150VField;
            }
            set
            {
                this.ee_ofs_U1_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U1_300V
        {
            get
            {
                return this.ee_ofs_U1_300VField;
            }
            set
            {
                this.ee_ofs_U1_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U1_1000V
        {
            get
            {
                return this.ee_ofs_U1_1000VField;
            }
            set
            {
                this.ee_ofs_U1_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U2_150V
        {
            get
            {
                return this.ee_ofs_U2_150VField;
            }
            set
            {
                this.ee_ofs_U2_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U2_300V
        {
            get
            {
                return this.ee_ofs_U2_300VField;
            }
            set
            {
                this.ee_ofs_U2_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U2_1000V
        {
            get
            {
                return this.ee_ofs_U2_1000VField;
            }
            set
            {
                this.ee_ofs_U2_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U3_150V
        {
            get
            {
                return this.ee_ofs_U3_150VField;
            }
            set
            {
                this.ee_ofs_U3_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U3_300V
        {
            get
            {
                return this.ee_ofs_U3_300VField;
            }
            set
            {
                this.ee_ofs_U3_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_U3_1000V
        {
            get
            {
                return this.ee_ofs_U3_1000VField;
            }
            set
            {
                this.ee_ofs_U3_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Ue_150V
        {
            get
            {
                return this.ee_ofs_Ue_150VField;
            }
            set
            {
                this.ee_ofs_Ue_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Ue_300V
        {
            get
            {
                return this.ee_ofs_Ue_300VField;
            }
            set
            {
                this.ee_ofs_Ue_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Ue_1000V
        {
            get
            {
                return this.ee_ofs_Ue_1000VField;
            }
            set
            {
                this.ee_ofs_Ue_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Un_150V
        {
            get
            {
                return this.ee_ofs_Un_150VField;
            }
            set
            {
                this.ee_ofs_Un_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Un_300V
        {
            get
            {
                return this.ee_ofs_Un_300VField;
            }
            set
            {
                this.ee_ofs_Un_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Un_1000V
        {
            get
            {
                return this.ee_ofs_Un_1000VField;
            }
            set
            {
                this.ee_ofs_Un_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Us_150V
        {
            get
            {
                return this.ee_ofs_Us_150VField;
            }
            set
            {
                this.ee_ofs_Us_150VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Us_300V
        {
            get
            {
                return this.ee_ofs_Us_300VField;
            }
            set
            {
                this.ee_ofs_Us_300VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Us_1000V
        {
            get
            {
                return this.ee_ofs_Us_1000VField;
            }
            set
            {
                this.ee_ofs_Us_1000VField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I1_10P
        {
            get
            {
                return this.ee_ofs_I1_10PField;
            }
            set
            {
                this.ee_ofs_I1_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I1_100P
        {
            get
            {
                return this.ee_ofs_I1_100PField;
            }
            set
            {
                this.ee_ofs_I1_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I2_10P
        {
            get
            {
                return this.ee_ofs_I2_10PField;
            }
            set
            {
                this.ee_ofs_I2_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I2_100P
        {
            get
            {
                return this.ee_ofs_I2_100PField;
            }
            set
            {
                this.ee_ofs_I2_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I3_10P
        {
            get
            {
                return this.ee_ofs_I3_10PField;
            }
            set
            {
                this.ee_ofs_I3_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_I3_100P
        {
            get
            {
                return this.ee_ofs_I3_100PField;
            }
            set
            {
                this.ee_ofs_I3_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_In_10P
        {
            get
            {
                return this.ee_ofs_In_10PField;
            }
            set
            {
                this.ee_ofs_In_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_In_100P
        {
            get
            {
                return this.ee_ofs_In_100PField;
            }
            set
            {
                this.ee_ofs_In_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Is_10P
        {
            get
            {
                return this.ee_ofs_Is_10PField;
            }
            set
            {
                this.ee_ofs_Is_10PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_ofs_Is_100P
        {
            get
            {
                return this.ee_ofs_Is_100PField;
            }
            set
            {
                this.ee_ofs_Is_100PField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ee_konst_Vbat
        {
            get
            {
                return this.ee_konst_VbatField;
            }
            set
            {
                this.ee_konst_VbatField = value;
            }
        }
    }
}
