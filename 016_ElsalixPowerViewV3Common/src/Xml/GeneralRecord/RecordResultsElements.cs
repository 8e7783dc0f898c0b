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
        [XmlAttribute] public string phase { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string min { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string max { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string avg { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string rms { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string flag { get; set; }
    }

    public class RecordResultsSpectrum
    {
        [XmlAttribute] public string phase { get; set; }
        [XmlElement("v", Form = XmlSchemaForm.Unqualified)] public v[] v { get; set; }
    }

    public class ProjectRECORDSRECORD_RESULTSCURRENTSI : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSF_sampl : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSF_200ms : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSF_10s : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSFreq10s : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSZero_crossings : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSPHASE_POWERSP : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSPT : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSSym : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSTemperature : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESUSIGNALING_3s : RecordResultsValue { }
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESUUNDER_OVER_VOLTAGE : RecordResultsValue { }
    public class rms : RecordResultsValue { }
    public class thd : RecordResultsValue { }
    public class thdPr : RecordResultsValue { }
    public class tdd : RecordResultsValue { }
    public class tddPr : RecordResultsValue { }
    public class cf : RecordResultsValue { }
    public class Pp : RecordResultsValue { }
    public class Pm : RecordResultsValue { }
    public class Qip : RecordResultsValue { }
    public class Qim : RecordResultsValue { }
    public class Qcp : RecordResultsValue { }
    public class Qcm : RecordResultsValue { }
    public class S : RecordResultsValue { }

    public class ProjectRECORDSRECORD_RESULTSHARMONICS_UHARM_U : RecordResultsSpectrum { }
    public class ProjectRECORDSRECORD_RESULTSHARMONICS_IHARM_I : RecordResultsSpectrum { }
    public class ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_UIHARM_U : RecordResultsSpectrum { }
    public class ProjectRECORDSRECORD_RESULTSINTER_HARMONICS_IIHARM_I : RecordResultsSpectrum { }
    public class ProjectRECORDSRECORD_RESULTSHARMONICS_THDHARM_THD : RecordResultsSpectrum { }

    /// <summary>The two signalling frequencies (UIF_PARAMS) or their levels (RECORD_RESULTS).</summary>
    public class SIGNALING
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SIGNALINGSIGNAL SIGNAL1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SIGNALINGSIGNAL SIGNAL2 { get; set; }
    }

    public class SIGNALINGSIGNAL
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string f { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string limit { get; set; }
    }
}
