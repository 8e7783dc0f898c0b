namespace Elsalix.PowerView.V3.Common.Xml.InrushRecord {
    
    
    /// <summary>
    /// Project is the document root and has no namespace, so a serializer built for this type
    /// expects a bare Project element at the top.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Project {
        
        /// <summary>
        /// Holds the children in document order. A repeated child adds another entry, and a missing
        /// one simply shortens the array, so no index can be assumed for a given element.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Each attribute pairs an element name with a type. On reading, a TRIG_TIME element
        /// becomes a TRIG_TIME object, and so on for the other names. On writing, the object's
        /// runtime type picks the element name again. An object of a type not listed here makes
        /// serialization throw InvalidOperationException. Because each type maps to exactly one
        /// name, no separate element-name array is needed to tell entries apart.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("END_TIME", typeof(END_TIME))]
        [global::System.Xml.Serialization.XmlElementAttribute("FILE_HEADER", typeof(Elsalix.PowerView.V3.Common.Xml.Header.ProjectFILE_HEADER), Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [global::System.Xml.Serialization.XmlElementAttribute("RECORDS", typeof(ProjectRECORDS), Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [global::System.Xml.Serialization.XmlElementAttribute("START_TIME", typeof(START_TIME))]
        [global::System.Xml.Serialization.XmlElementAttribute("TRIG_TIME", typeof(TRIG_TIME))]
        [global::System.Xml.Serialization.XmlElementAttribute("UIF_PARAMS", typeof(ProjectUIF_PARAMS), Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    /// <summary>
    /// Container for the RECORDS element. It has no root attribute, so it is only read or written
    /// as an entry of Project.Items.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectRECORDS {
        
        private ProjectRECORDSRECORD_RESULTS[] rECORD_RESULTSField;
        
        /// <summary>
        /// An XmlElement attribute on an array flattens it. Each RECORD_RESULTS element sits
        /// directly under RECORDS with no extra wrapper, and the array keeps the order in which the
        /// elements appear in the document.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("RECORD_RESULTS", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRECORD_RESULTS[] RECORD_RESULTS {
            get {
                return this.rECORD_RESULTSField;
            }
            set {
                this.rECORD_RESULTSField = value;
            }
        }
    }
    
    /// <summary>
    /// One result entry. Every value is the raw element text, so any arithmetic on it needs parsing
    /// by the caller first.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectRECORDSRECORD_RESULTS {
        
        private string typeField;
        
        private string uField;
        
        private string iField;
        
        private ProjectRECORDSRECORD_RESULTSTimeEnd timeEndField;
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string U {
            get {
                return this.uField;
            }
            set {
                this.uField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string I {
            get {
                return this.iField;
            }
            set {
                this.iField = value;
            }
        }
        
        /// <summary>
        /// The nested timeEnd element uses its own class. It has the same six parts as END_TIME,
        /// but the two types cannot be assigned to each other without copying the fields one by
        /// one.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("timeEnd", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRECORD_RESULTSTimeEnd timeEnd {
            get {
                return this.timeEndField;
            }
            set {
                this.timeEndField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same six-string layout as the root time stamps, but it is anonymous and has no root
    /// attribute, so it only exists inside a RECORD_RESULTS entry.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectRECORDSRECORD_RESULTSTimeEnd {
        
        /// <summary>
        /// These fields stay null when their element is absent; nothing fills in defaults.
        /// </summary>
        private string yearField;
        
        private string monthField;
        
        private string dayField;
        
        private string hourField;
        
        private string minField;
        
        private string secField;
        
        /// <summary>
        /// The parts are compared as text unless parsed first. For example, an ordinal comparison
        /// puts "10" before "9".
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string day {
            get {
                return this.dayField;
            }
            set {
                this.dayField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hour {
            get {
                return this.hourField;
            }
            set {
                this.hourField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string min {
            get {
                return this.minField;
            }
            set {
                this.minField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sec {
            get {
                return this.secField;
            }
            set {
                this.secField = value;
            }
        }
    }
}
