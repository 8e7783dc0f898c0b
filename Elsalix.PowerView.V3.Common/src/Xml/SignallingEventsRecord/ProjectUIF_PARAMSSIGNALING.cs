namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProjectUIF_PARAMSSIGNALING : EntityBase<ProjectUIF_PARAMSSIGNALING>
    {

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSSIGNALINGSIGNAL1> sIGNAL1Field;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSSIGNALINGSIGNAL2> sIGNAL2Field;

        public ProjectUIF_PARAMSSIGNALING()
        {
            this.sIGNAL2Field = new List<ProjectUIF_PARAMSSIGNALINGSIGNAL2>();
            this.sIGNAL1Field = new List<ProjectUIF_PARAMSSIGNALINGSIGNAL1>();
        }

        [XmlElement("SIGNAL1", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSSIGNALINGSIGNAL1> SIGNAL1
        {
            get
            {
                return this.sIGNAL1Field;
            }
            set
            {
                this.sIGNAL1Field = value;
            }
        }

        [XmlElement("SIGNAL2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSSIGNALINGSIGNAL2> SIGNAL2
        {
            get
            {
                return this.sIGNAL2Field;
            }
            set
            {
                this.sIGNAL2Field = value;
            }
        }
    }
}
