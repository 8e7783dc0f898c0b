/*
 * These classes give XmlSerializer a typed view of parts of a UIF_PARAMS section: alarm settings,
 * two signalling entries, recording parameters and a first-packet timestamp. None has logic; each
 * class is private fields behind plain get/set properties. XmlSerializer builds each class through
 * its implicit parameterless constructor and fills the public properties from child elements when
 * reading. When writing, it reads them back through the getters. Nesting is by reference: alarm
 * settings hold QUANTITY entries, and recording parameters hold START_TIME, TIME_FIRST_PACKET and
 * TIME_LAST_PACKET arrays.
 */
using Elsalix.PowerView.V3.Common.Xml.Settings;
namespace Elsalix.PowerView.V3.Common.Xml.InrushRecord {
    
    
    /// <summary>
    /// Alarm setting with a condition, a value and a trigger duration; all three are plain text
    /// with no range check.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSALARMSSETTINGS {
        
        /// <summary>
        /// Holds whatever text the element carried. A missing CONDITION_ID leaves it null, and an
        /// empty element gives an empty string, so callers need to handle both.
        /// </summary>
        private string cONDITION_IDField;
        
        private string qUANTITY_VALUEField;
        
        private string tRIGGER_DURATIONField;
        
        /// <summary>
        /// Repeated QUANTITY elements sit inline under the setting without a wrapper element; with
        /// none present the array stays null.
        /// </summary>
        private ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] qUANTITYField;
        
        /// <summary>
        /// Unqualified form means this property binds only to an unprefixed CONDITION_ID child. A
        /// namespaced one is treated as unknown and skipped, which leaves the property null.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONDITION_ID {
            get {
                return this.cONDITION_IDField;
            }
            set {
                this.cONDITION_IDField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string QUANTITY_VALUE {
            get {
                return this.qUANTITY_VALUEField;
            }
            set {
                this.qUANTITY_VALUEField = value;
            }
        }
        
        /// <summary>
        /// TRIGGER_DURATION is passed through as written. Any number or unit inside it is for the
        /// caller to parse.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TRIGGER_DURATION {
            get {
                return this.tRIGGER_DURATIONField;
            }
            set {
                this.tRIGGER_DURATIONField = value;
            }
        }
        
        /// <summary>
        /// Each QUANTITY child becomes one array entry, in document order. On write, a null array
        /// and an empty array both emit no elements, so an empty array read back comes out as null.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("QUANTITY", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSALARMSSETTINGSQUANTITY[] QUANTITY {
            get {
                return this.qUANTITYField;
            }
            set {
                // Stores the caller's array reference as is, so later changes to that array show
                // in this object and in anything serialized from it.
                this.qUANTITYField = value;
            }
        }
    }
    
    /// <summary>
    /// SIGNAL1 and SIGNAL2 have the same shape but remain separate types, because each maps a
    /// differently named element.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL1 {
        
        /// <summary>
        /// Signalling frequency as raw text, with no unit or range applied.
        /// </summary>
        private string fField;
        
        /// <summary>
        /// Binds to a child named lowercase f. XML names are case-sensitive, so an element named F
        /// would be ignored.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    /// <summary>
    /// This type has no relation to SIGNAL1, so one cannot be assigned to the other. To move a
    /// value between them, copy f across.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSSIGNALINGSIGNAL2 {
        
        private string fField;
        
        /// <summary>
        /// Same lowercase f mapping as in SIGNAL1. An absent element leaves f null.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string f {
            get {
                return this.fField;
            }
            set {
                this.fField = value;
            }
        }
    }
    
    /// <summary>
    /// Recording parameters. Flags such as MANUAL_START are kept as text, so their exact values
    /// pass through unchanged.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSRECORD_PARAMS {
        
        /// <summary>
        /// TYPE accepts any text. Nothing here restricts it to a fixed set of values.
        /// </summary>
        private string tYPEField;
        
        /// <summary>
        /// INTERVAL and DURATION stay as raw strings, with no numeric parsing or unit handling.
        /// </summary>
        private string iNTERVALField;
        
        private string dURATIONField;
        
        /// <summary>
        /// The INC_ACTIVE_EVENTS and INC_ACTIVE_ALARMS flags are strings, so the exact spelling of
        /// the flag is what round-trips.
        /// </summary>
        private string iNC_ACTIVE_EVENTSField;
        
        private string iNC_ACTIVE_ALARMSField;
        
        private string mANUAL_STARTField;
        
        /// <summary>
        /// Uses the shared START_TIME type, so these elements serialize exactly like the file-level
        /// START_TIME.
        /// </summary>
        private Elsalix.PowerView.V3.Common.Xml.InrushRecord.START_TIME[] sTART_TIMEField;
        
        /// <summary>
        /// Repeated inline elements; null when absent.
        /// </summary>
        private ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] tIME_FIRST_PACKETField;
        
        private ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] tIME_LAST_PACKETField;
        
        /// <summary>
        /// Like every other string property here, the getter returns null when the element was
        /// absent on read.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INTERVAL {
            get {
                return this.iNTERVALField;
            }
            set {
                this.iNTERVALField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DURATION {
            get {
                return this.dURATIONField;
            }
            set {
                this.dURATIONField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_EVENTS {
            get {
                return this.iNC_ACTIVE_EVENTSField;
            }
            set {
                this.iNC_ACTIVE_EVENTSField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INC_ACTIVE_ALARMS {
            get {
                return this.iNC_ACTIVE_ALARMSField;
            }
            set {
                this.iNC_ACTIVE_ALARMSField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MANUAL_START {
            get {
                return this.mANUAL_STARTField;
            }
            set {
                this.mANUAL_STARTField = value;
            }
        }
        
        /// <summary>
        /// No Form is given here, but these tags still come out unprefixed because the namespace is
        /// empty.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("START_TIME")]
        public Elsalix.PowerView.V3.Common.Xml.InrushRecord.START_TIME[] START_TIME {
            // Returns the stored array itself, not a copy, so editing its entries changes this
            // object directly.
            get {
                return this.sTART_TIMEField;
            }
            set {
                this.sTART_TIMEField = value;
            }
        }
        
        /// <summary>
        /// TIME_FIRST_PACKET children sit directly under the record parameters with no wrapper
        /// element, one array entry per element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("TIME_FIRST_PACKET", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET[] TIME_FIRST_PACKET {
            get {
                return this.tIME_FIRST_PACKETField;
            }
            set {
                this.tIME_FIRST_PACKETField = value;
            }
        }
        
        /// <summary>
        /// Uses the same inline array mapping as TIME_FIRST_PACKET. Null and empty arrays both
        /// serialize to nothing.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("TIME_LAST_PACKET", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET[] TIME_LAST_PACKET {
            get {
                return this.tIME_LAST_PACKETField;
            }
            set {
                this.tIME_LAST_PACKETField = value;
            }
        }
    }
    
    /// <summary>
    /// First packet time split into six text parts, with the same shape as the other time types.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProjectUIF_PARAMSRECORD_PARAMSTIME_FIRST_PACKET {
        
        /// <summary>
        /// Parts are not validated; empty or absent elements give empty or null strings.
        /// </summary>
        private string yearField;
        
        /// <summary>
        /// Month, day, hour, min and sec follow the same rule as year: raw text, with no range
        /// check against a calendar or clock.
        /// </summary>
        private string monthField;
        
        private string dayField;
        
        private string hourField;
        
        private string minField;
        
        private string secField;
        
        /// <summary>
        /// The element names are lowercase, exactly year, month, day, hour, min and sec. A
        /// differently cased tag leaves its part null.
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
        
        /// <summary>
        /// The hour text is not tied to a 12- or 24-hour form here. Interpreting it is up to
        /// whatever code reads this object.
        /// </summary>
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
        
        /// <summary>
        /// sec is the last of the six parts. Any check that the full set forms a valid moment has
        /// to be done by the caller.
        /// </summary>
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
