namespace Elsalix.PowerView.V3.Common.Xml.TransientRecordXt {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Project {
        
        private Elsalix.PowerView.V3.Common.Xml.Header.ProjectFILE_HEADER fILE_HEADERField;
        
        private ProjectUIF_PARAMS uIF_PARAMSField;
        
        private ProjectRECORDS rECORDSField;
        
        public Elsalix.PowerView.V3.Common.Xml.Header.ProjectFILE_HEADER FILE_HEADER {
            get {
                return this.fILE_HEADERField;
            }
            set {
                this.fILE_HEADERField = value;
            }
        }
        
        public ProjectUIF_PARAMS UIF_PARAMS {
            get {
                return this.uIF_PARAMSField;
            }
            set {
                this.uIF_PARAMSField = value;
            }
        }
        
        public ProjectRECORDS RECORDS {
            get {
                return this.rECORDSField;
            }
            set {
                this.rECORDSField = value;
            }
        }
    }
}
