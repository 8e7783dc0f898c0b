namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ProjectFILE_HEADER : EntityBase<ProjectFILE_HEADER>
    {

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string fILE_VERSIONField;

        [EditorBrowsable(EditorBrowsableState.Never)]
        private string fILE_TYPEField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FILE_VERSION
        {
            get;
            set;
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FILE_TYPE
        {
            get;
            set;
        }
    }
}
