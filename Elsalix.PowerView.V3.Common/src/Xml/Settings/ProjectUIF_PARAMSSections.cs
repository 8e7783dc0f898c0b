/*
 * Declares the XmlSerializer classes for the UIF_PARAMS sections: current clamps, alarm tables,
 * the general record parameters and the parameters of the three triggered recorders. The triggered
 * recorders share TriggeredRecorderParams and each adds its own members. The per-file section
 * names for clamps, signalling and times are empty subclasses, so code written against a base type
 * handles every variant. Every leaf value is a raw string, so parsing and range checks are left to
 * the readers and writers. An absent element stays null on read, and a null property is left out
 * when writing.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.Settings
{
    // The sections of UIF_PARAMS (the record settings that every record file carries and that
    // SETTINGS.XML sends to the instrument), with the members their readers and writers use.

    [XmlType(AnonymousType = true)] public class START_TIME : TimeStructure { }

    /// <summary>A current clamp of one phase or the neutral.</summary>
    public class ProjectUIF_PARAMSCLAMP_PH
    {
        /// <summary>
        /// Each element name is the property name exactly, and XML names are case-sensitive, so
        /// renaming a property here changes which element it reads and writes. When writing,
        /// XmlSerializer follows the order in which the properties are declared, so reordering them
        /// changes the element order the instrument receives.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TYPE_IND { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NAME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TYPE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string RANGE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string A_NA_V { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CURRENT_RANGE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PARALLEL_FEEDERS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string WIRES_NUM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRAFO { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRAFO_PRIM_I { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRAFO_SEC_I { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string AUTORANGE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DIRECTION { get; set; }
    }

    /// <summary>One alarm table: its number and its settings.</summary>
    public class ProjectUIF_PARAMSALARMS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NUM { get; set; }
        /// <summary>
        /// Each SETTINGS child becomes one array entry. The entries repeat directly under the alarm
        /// table with no wrapper element, and NUM identifies the table they belong to.
        /// </summary>
        [XmlElement("SETTINGS", Form = XmlSchemaForm.Unqualified)] public ProjectUIF_PARAMSALARMSSETTINGS[] SETTINGS { get; set; }
    }

    public class ProjectUIF_PARAMSALARMSSETTINGS
    {
        /// <summary>
        /// The property is named TransitionQuantity while the element keeps the name QUANTITY.
        /// Renaming the property leaves the XML unchanged, but changing the string in the attribute
        /// changes which element is read.
        /// </summary>
        [XmlElement("QUANTITY", Form = XmlSchemaForm.Unqualified)] public ProjectUIF_PARAMSALARMSSETTINGSQUANTITY TransitionQuantity { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CONDITION_ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string QUANTITY_VALUE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIGGER_DURATION { get; set; }
    }

    public class ProjectUIF_PARAMSALARMSSETTINGSQUANTITY
    {
        /// <summary>
        /// The three identifiers stay strings, so matching them against known quantities or phases
        /// happens in the code that uses them.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ID { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PARAMETER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHASE_ID { get; set; }
    }

    /// <summary>General recorder settings and the record's start and stop.</summary>
    public class ProjectUIF_PARAMSRECORD_PARAMS
    {
        /// <summary>
        /// TYPE, INTERVAL and DURATION are plain strings; any units or enumeration they follow are
        /// not checked here.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TYPE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INTERVAL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DURATION { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MANUAL_START { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string RECORD_START_TYPE { get; set; }
        /// <summary>
        /// START_TIME is typed as the empty START_TIME subclass, while START_PRESSED_TIME uses
        /// TimeStructure directly. Both carry the same members and differ only in their declared
        /// type.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public START_TIME START_TIME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure START_PRESSED_TIME { get; set; }
        /// <summary>
        /// START_CAUSE and STOP_CAUSE are kept as the raw codes from the file.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string START_CAUSE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string STOP_CAUSE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PROFILE { get; set; }
        /// <summary>
        /// Each INC_ACTIVE_ value is a separate string element, and none of them is converted to a
        /// boolean here.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_INTERVAL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_EVENTS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_ALARMS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_SIGNALLING { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_HARMONICS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_TRANSIENTS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_INRUSH { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INC_ACTIVE_RVC { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string HARM_COMPONENTS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string HARM_CONTENT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string RUBBISH_LIMIT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SIGNALLING_THRESHOLD { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SIGNALLING_DURATION { get; set; }
        /// <summary>
        /// INRUSH_PARAMS is nested inside RECORD_PARAMS, so the inrush recorder's settings are read
        /// and written as part of the general record parameters, not as a sibling section.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_PARAMSINRUSH_PARAMS INRUSH_PARAMS { get; set; }
    }

    /// <summary>Settings and trigger of a triggered recorder (waveform, inrush, transients).</summary>
    public class TriggeredRecorderParams
    {
        /// <summary>
        /// LEVEL through TRIG_TIME are common to all three triggered sections. XmlSerializer writes
        /// base-class members before a subclass's own, so in every section these elements come
        /// first and members such as MAX_I or INTERVAL follow them.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LEVEL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SLOPE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DURATION { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PRETRIGGER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string STORE_MODE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIGGER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIG_CHANNEL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string REAL_TRIGGER { get; set; }
        /// <summary>
        /// START_TIME reuses the empty subclass declared above, while END_TIME and TRIG_TIME have
        /// types of their own.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public START_TIME START_TIME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public END_TIME END_TIME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TRIG_TIME TRIG_TIME { get; set; }
    }

    /// <summary>
    /// Adds only MAX_I, which is written after the inherited members. This is the type of
    /// RECORD_PARAMS.INRUSH_PARAMS.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSINRUSH_PARAMS : TriggeredRecorderParams
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MAX_I { get; set; }
    }

    /// <summary>
    /// This INTERVAL belongs to the waveform recorder's element and is separate from
    /// RECORD_PARAMS.INTERVAL, even though both map to an element named INTERVAL.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSWAVE_RECORD_PARAMS : TriggeredRecorderParams
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string INTERVAL { get; set; }
    }

    /// <summary>
    /// The LEVEL_ and ENV_ members come in pairs with matching suffixes: U, I, UN and IN. They sit
    /// beside the inherited LEVEL, which holds its own separate value.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSTRANSIENTS_RECORD_PARAMS : TriggeredRecorderParams
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIGGER_TYPE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MAX_NUM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NUM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string STEP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MAX_VAL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ALL_TRANSIENTS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SELECT_N_GND { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LEVEL_U { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LEVEL_I { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LEVEL_UN { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string LEVEL_IN { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ENV_U { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ENV_I { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ENV_UN { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ENV_IN { get; set; }
    }

    // The same sections under the names that the other record files' UIF_PARAMS use.
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSCLAMP_N : ProjectUIF_PARAMSCLAMP_PH { }

    /// <summary>
    /// Like CLAMP_N, these add nothing to ProjectUIF_PARAMSCLAMP_PH. An instance of any of them can
    /// be passed wherever the base type is expected, so one clamp handler serves all four
    /// conductors.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSCLAMP_PH1 : ProjectUIF_PARAMSCLAMP_PH { }

    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSCLAMP_PH2 : ProjectUIF_PARAMSCLAMP_PH { }

    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSCLAMP_PH3 : ProjectUIF_PARAMSCLAMP_PH { }

    /// <summary>
    /// Reuses the record-results SIGNALING class, so the settings' signalling section has the same
    /// SIGNAL1 and SIGNAL2 children, each with f and limit.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSSIGNALING : GeneralRecord.SIGNALING { }

    /// <summary>
    /// Carries TimeStructure's members unchanged, under its own type name.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectUIF_PARAMSRECORD_PARAMSTIME_LAST_PACKET : TimeStructure { }
}
