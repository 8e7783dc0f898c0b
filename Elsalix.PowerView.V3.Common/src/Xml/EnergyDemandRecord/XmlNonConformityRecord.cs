using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.EnergyDemandRecord
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TN
    {

        private MOTOR mOTORField;

        private GENERATOR gENERATORField;

        private HARMONICS hARMONICSField;

        [System.Xml.Serialization.XmlElementAttribute("MOTOR")]
        public MOTOR MOTOR
        {
            get
            {
                return this.mOTORField;
            }
            set
            {
                this.mOTORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("GENERATOR")]
        public GENERATOR GENERATOR
        {
            get
            {
                return this.gENERATORField;
            }
            set
            {
                this.gENERATORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("HARMONICS")]
        public HARMONICS HARMONICS
        {
            get
            {
                return this.hARMONICSField;
            }
            set
            {
                this.hARMONICSField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class L2
    {

        private MOTOR mOTORField;

        private GENERATOR gENERATORField;

        private HARMONICS hARMONICSField;

        [System.Xml.Serialization.XmlElementAttribute("MOTOR")]
        public MOTOR MOTOR
        {
            get
            {
                return this.mOTORField;
            }
            set
            {
                this.mOTORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("GENERATOR")]
        public GENERATOR GENERATOR
        {
            get
            {
                return this.gENERATORField;
            }
            set
            {
                this.gENERATORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("HARMONICS")]
        public HARMONICS HARMONICS
        {
            get
            {
                return this.hARMONICSField;
            }
            set
            {
                this.hARMONICSField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class L3
    {

        private MOTOR mOTORField;

        private GENERATOR gENERATORField;

        private HARMONICS hARMONICSField;

        [System.Xml.Serialization.XmlElementAttribute("MOTOR")]
        public MOTOR MOTOR
        {
            get
            {
                return this.mOTORField;
            }
            set
            {
                this.mOTORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("GENERATOR")]
        public GENERATOR GENERATOR
        {
            get
            {
                return this.gENERATORField;
            }
            set
            {
                this.gENERATORField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("HARMONICS")]
        public HARMONICS HARMONICS
        {
            get
            {
                return this.hARMONICSField;
            }
            set
            {
                this.hARMONICSField = value;
            }
        }
    }

}
