/*
 * Maps an instrument data block from the settings XML: eight plain string values named
 * instrument_name, instrument_MI and ee_ values, plus ee_CalDate, a nested date split into six
 * string parts. XmlSerializer fills ProjectUIF_PARAMSINSTRUMENT_DATA from unqualified child
 * elements and hands the ee_CalDate element to ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate. Neither
 * class converts or checks anything. Every value is the element text as read, and an absent
 * element leaves its property null.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Settings {
    
    
    /// <summary>
    /// Has no XmlRoot attribute, so it is only read or written as a child of a parent element,
    /// never as a document root.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSINSTRUMENT_DATA {
        
        /// <summary>
        /// Private field order has no effect on the XML, because the serializer works only through
        /// the public properties.
        /// </summary>
        private string ee_FirmDataField;
        
        private string ee_SerialNumberField;
        
        private string ee_DealerField;
        
        private string ee_HardwareVersionField;
        
        private string ee_FirmwareVersionField;
        
        private string ee_DocumentationVersionField;
        
        private string instrument_MIField;
        
        private string instrument_nameField;
        
        private ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate ee_CalDateField;
        
        /// <summary>
        /// Both instrument values are kept as raw strings, with no trimming, so surrounding
        /// whitespace in the element text stays part of the value.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string instrument_name {
            get {
                return this.instrument_nameField;
            }
            set {
                this.instrument_nameField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string instrument_MI {
            get {
                return this.instrument_MIField;
            }
            set {
                this.instrument_MIField = value;
            }
        }
        
        /// <summary>
        /// The ee_FirmData text is held exactly as read.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_FirmData {
            get {
                return this.ee_FirmDataField;
            }
            set {
                this.ee_FirmDataField = value;
            }
        }
        
        /// <summary>
        /// Stored as a string, so leading zeros survive. For example, "00123" stays "00123" instead
        /// of becoming 123.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_SerialNumber {
            get {
                return this.ee_SerialNumberField;
            }
            set {
                this.ee_SerialNumberField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_Dealer {
            get {
                return this.ee_DealerField;
            }
            set {
                this.ee_DealerField = value;
            }
        }
        
        /// <summary>
        /// The three version values are not parsed, so "1.10" and "1.1" remain distinct strings,
        /// and ordinal comparison does not follow numeric version order.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_HardwareVersion {
            get {
                return this.ee_HardwareVersionField;
            }
            set {
                this.ee_HardwareVersionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_FirmwareVersion {
            get {
                return this.ee_FirmwareVersionField;
            }
            set {
                this.ee_FirmwareVersionField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ee_DocumentationVersion {
            get {
                return this.ee_DocumentationVersionField;
            }
            set {
                this.ee_DocumentationVersionField = value;
            }
        }
        
        /// <summary>
        /// The element name is given explicitly and matches the property. A null value leaves the
        /// ee_CalDate element out when writing, and a missing element leaves the property null when
        /// reading.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("ee_CalDate", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate ee_CalDate {
            get {
                return this.ee_CalDateField;
            }
            set {
                this.ee_CalDateField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same six-string shape as the InrushRecord time stamps, but it is a separate type in
    /// the Settings namespace, so values have to be copied field by field to move between them.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSINSTRUMENT_DATAEe_CalDate {
        
        /// <summary>
        /// All six fields start null and are set only from elements that are present, so a partly
        /// given date leaves some parts null.
        /// </summary>
        private string yearField;
        
        private string monthField;
        
        private string dayField;
        
        private string hourField;
        
        private string minField;
        
        private string secField;
        
        /// <summary>
        /// Parts are raw text. An hour of "9" and one of "09" are both kept as written, and
        /// comparing two dates as strings would put "10" before "9", so parse the parts before
        /// comparing them.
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
