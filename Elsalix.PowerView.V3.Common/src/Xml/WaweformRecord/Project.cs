using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.WaweformRecord
{
    /// <summary>
    /// Root of a waveform record file (WAV) of the layout before FV18: FILE_HEADER, UIF_PARAMS and
    /// RECORDS, read as Items 0, 1 and 2.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        [XmlElement("FILE_HEADER", typeof(Header.ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(Xml.ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("RECORDS", typeof(ProjectRECORDS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    /// <summary>The captured waveforms, one RECORD_RESULTS each.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDS
    {
        [XmlElement("RECORD_RESULTS", Form = XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRECORD_RESULTS[] RECORD_RESULTS { get; set; }
    }

    /// <summary>
    /// One waveform: its start, the time between samples (seconds), the number of samples used,
    /// and the sampled voltages and currents per phase.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public TimeStructure timeStart { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string timeStep { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string numUsedSamples { get; set; }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("U", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public ProjectRECORDSRECORD_RESULTSVOLTAGESU[] VOLTAGES { get; set; }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("I", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public ProjectRECORDSRECORD_RESULTSCURRENTSI[] CURRENTS { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSVOLTAGESU
    {
        [XmlAttribute]
        public string phase { get; set; }

        [XmlElement("v", Form = XmlSchemaForm.Unqualified)]
        public v[] v { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSCURRENTSI
    {
        [XmlAttribute]
        public string phase { get; set; }

        [XmlElement("v", Form = XmlSchemaForm.Unqualified)]
        public v[] v { get; set; }
    }
}
