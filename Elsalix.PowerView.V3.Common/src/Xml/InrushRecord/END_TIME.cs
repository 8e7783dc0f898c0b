/*
 * Holds an end time stamp as six separate strings, year, month, day, hour, min and sec, which
 * XmlSerializer fills from unqualified child elements of the same names. No part is parsed or
 * range-checked, so text such as "7" or "07" comes back exactly as it was read. Turning the parts
 * into numbers or a DateTime is left to whoever reads the object. Project lists END_TIME as one of
 * the element types that can appear in its Items array.
 */
namespace Elsalix.PowerView.V3.Common.Xml.InrushRecord {
    
    
    /// <summary>
    /// The XmlRoot attribute with an empty namespace lets an END_TIME element be read or written on
    /// its own, not only inside a Project. IsNullable=false means no xsi:nil form is written for
    /// it.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class END_TIME {
        
        /// <summary>
        /// Each backing field starts null, and it stays null when its child element is missing from
        /// the input.
        /// </summary>
        private string yearField;
        
        private string monthField;
        
        private string dayField;
        
        private string hourField;
        
        private string minField;
        
        private string secField;
        
        /// <summary>
        /// Each property passes its value straight to and from its field. An empty element gives an
        /// empty string rather than null, and a null value leaves the element out when writing.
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
