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
    public class ProjectUIF_PARAMSALARMS : EntityBase<ProjectUIF_PARAMSALARMS>
    {

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string nUMField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ProjectUIF_PARAMSALARMSSETTINGS> sETTINGSField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM
        {
            get;
            set;
        }

        public ProjectUIF_PARAMSALARMS()
        {
            this.sETTINGSField = new List<ProjectUIF_PARAMSALARMSSETTINGS>();
        }

        [XmlElement("SETTINGS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ProjectUIF_PARAMSALARMSSETTINGS> SETTINGS
        {
            get
            {
                return this.sETTINGSField;
            }
            set
            {
                this.sETTINGSField = value;
            }
        }
    }
}
