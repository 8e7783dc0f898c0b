/*
 * Maps the value elements under a general record's RECORD_RESULTS onto classes that XmlSerializer
 * can read and write. There are two shapes: RecordResultsValue, which has a phase attribute and
 * five scalar children, and RecordResultsSpectrum, which has a phase attribute and a repeated v
 * list. Every concrete element class is an empty subclass of one of these two, so the base it
 * inherits from decides its shape. SIGNALING and SIGNALINGSIGNAL are also used by the settings
 * namespace, whose ProjectUIF_PARAMSSIGNALING derives from SIGNALING, so a change to them changes
 * both kinds of file.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord
{
    // The value elements of a general record's RECORD_RESULTS. The program reads RECORD_RESULTS through
    // XPath (XRecordResultsWrapper and the map configs) and deserialises the record with RECORD_RESULTS
    // ignored, so these classes carry the values in their plainest form: the phase attribute and the
    // min/max/avg/rms/flag children, or the v list of a harmonic spectrum.

    public class RecordResultsValue
    {
        /// <summary>
        /// The phase is read from an attribute named phase, not from a child element, and stays
        /// null when the attribute is absent.
        /// </summary>
        [XmlAttribute] public string phase { get; set; }
        /// <summary>
        /// All five values keep their raw element text and are never parsed here. A missing child
        /// leaves its property null, and text that is not a number still deserialises, so
        /// conversion and checks are up to whoever reads the string.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string min { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string max { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string avg { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string rms { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string flag { get; set; }
    }

    /// <summary>
    /// Used for the spectrum-shaped elements, where one phase carries a whole list of values
    /// instead of min/max/avg.
    /// </summary>
    public class RecordResultsSpectrum
    {
        [XmlAttribute] public string phase { get; set; }
        /// <summary>
        /// Each v child becomes one array item, in document order, and the v elements sit directly
        /// under the spectrum element with no wrapper element.
        /// </summary>
        [XmlElement("v", Form = XmlSchemaForm.Unqualified)] public v[] v { get; set; }
    }

    /// <summary>
    /// These subclasses add no members and carry exactly the phase attribute and five children of
    /// RecordResultsValue. AnonymousType keeps them out of generated schemas as separately named
    /// types.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSCURRENTSI : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSF_sampl : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSF_200ms : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSF_10s : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSFreq10s : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSZero_crossings : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSPHASE_POWERSP : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSPT : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSSym : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSTemperature : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSVOLTAGESUSIGNALING_3s : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSVOLTAGESUUNDER_OVER_VOLTAGE : RecordResultsValue { }
    /// <summary>
    /// The lower-case class names stand as they are. Like the classes above, each one only inherits
    /// RecordResultsValue.
    /// </summary>
    [XmlType(AnonymousType = true)] public class rms : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class thd : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class thdPr : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class tdd : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class tddPr : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class cf : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Pp : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Pm : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Qip : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Qim : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Qcp : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class Qcm : RecordResultsValue { }
    [XmlType(AnonymousType = true)] public class S : RecordResultsValue { }

    /// <summary>
    /// Each spectrum-shaped element inherits only the phase attribute and v list of
    /// RecordResultsSpectrum.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U : RecordResultsSpectrum { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I : RecordResultsSpectrum { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U : RecordResultsSpectrum { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I : RecordResultsSpectrum { }
    [XmlType(AnonymousType = true)] public class ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD : RecordResultsSpectrum { }

    /// <summary>The two signalling frequencies (UIF_PARAMS) or their levels (RECORD_RESULTS).</summary>
    public class SIGNALING
    {
        /// <summary>
        /// SIGNAL1 and SIGNAL2 share one type, so both have the same f and limit children, and
        /// either can be absent and left null.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SIGNALINGSIGNAL SIGNAL1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SIGNALINGSIGNAL SIGNAL2 { get; set; }
    }

    public class SIGNALINGSIGNAL
    {
        /// <summary>
        /// Both stay strings, so a value is passed through exactly as it appears in the file.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string f { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string limit { get; set; }
    }
}
