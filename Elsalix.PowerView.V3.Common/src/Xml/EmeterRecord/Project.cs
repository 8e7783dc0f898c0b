/*
 * Defines the XmlSerializer mapping for an energy-meter record. Project is the root element and
 * holds the file header, the UIF_PARAMS block and a RECORDS list of EMETER_RESULT readings, while
 * the EMETER_PARAMS and EMETER_INFO types give the shape of the meter settings. Every element is
 * unqualified, so names match with no namespace prefix. Times use TimeStructure and every other
 * value stays as the element's raw text, so deserialization checks no numbers and any parsing
 * happens afterwards.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.EmeterRecord
{
    /// <summary>Root of an energy-meter record file (EME).</summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        /// <summary>
        /// Left null when the file has no FILE_HEADER element, as with the other object-valued
        /// elements here.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Header.ProjectFILE_HEADER FILE_HEADER { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Xml.ProjectUIF_PARAMS UIF_PARAMS { get; set; }

        /// <summary>
        /// XmlArray with XmlArrayItem expects a RECORDS wrapper element whose EMETER_RESULT
        /// children become the array items in file order; a file without RECORDS leaves the
        /// property null.
        /// </summary>
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("EMETER_RESULT", Form = XmlSchemaForm.Unqualified)]
        public ProjectEMETER_RESULT[] RECORDS { get; set; }
    }

    /// <summary>One energy-meter reading.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectEMETER_RESULT
    {
        /// <summary>
        /// START_TIME and END_TIME bound the reading and are mapped to TimeStructure rather than
        /// text.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure START_TIME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure END_TIME { get; set; }
        /// <summary>
        /// Each measured quantity from here on is a string holding the element text, or null if the
        /// element is missing; an empty element gives an empty string rather than null.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Un { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U12 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U23 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string U31 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string I1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string I2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string I3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string In { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P1p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P2p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P3p { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PTp { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P1m { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P2m { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P3m { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PTm { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PFp { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PFm { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MEAS_Ep { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MEAS_Eq { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string E_METER_ENERGY { get; set; }
        /// <summary>
        /// Element names are case-sensitive, so this matches only a lower-case error element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string error { get; set; }
    }

    /// <summary>The energy-meter settings in UIF_PARAMS.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_PARAMSEMETER_PARAMS
    {
        /// <summary>
        /// MODE, CONSTANT and the CT and VT values are kept as text, so a value that is not a
        /// number still deserializes.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MODE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CONSTANT { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PULSES_NUM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MEAS_NUM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string ACCUMULATED_ENERGY { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SELECTED_Q { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CT_PRIM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string CT_SEC { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string VT_PRIM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string VT_SEC { get; set; }
        /// <summary>
        /// EMETER_INFO nests one level deeper and maps to the type declared below.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_PARAMSEMETER_PARAMSEMETER_INFO EMETER_INFO { get; set; }
        /// <summary>
        /// START_PRESSED_TIME is the one time value among these settings and uses TimeStructure
        /// like the reading times.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure START_PRESSED_TIME { get; set; }
    }

    /// <summary>
    /// Holds the three text fields found under EMETER_INFO, each null when its element is absent.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_PARAMSEMETER_PARAMSEMETER_INFO
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string MEASUREMENT_PLACE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SERIAL_NUMBER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string NOMINAL_DATA { get; set; }
    }
}
