using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18
{
    /// <summary>
    /// Root of a waveform record file (WAV) of the FV18 layout: FILE_HEADER, UIF_PARAMS and
    /// RECORDS, read as Items 0, 1 and 2.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        [XmlElement("FILE_HEADER", typeof(ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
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
    /// One waveform window: start, sample step (seconds), samples used, the phases (L1..L3, N, INV)
    /// or lines (L12..L31) with their scope samples and values, and the totals.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure timeStart { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string timeStep { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string numUsedSamples { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL N { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL INV { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L12 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L23 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSL L31 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTS RESULTS { get; set; }
    }

    /// <summary>One phase or line of a window; the same elements as the neutral's.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSL : ProjectRECORDSRECORD_RESULTSN { }

    /// <summary>The totals of a window: symmetrical components and total power and energy.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSRESULTS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYM SYM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public SnapshotRecord.ProjectUIF_RESULTSPOWER_ENERGY_TOTAL POWER_ENERGY_TOTAL { get; set; }
    }

    /// <summary>Positive, negative and zero sequence of voltage and current, and the unbalances.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSRESULTSSYM
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Up { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Um { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Uo { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Ip { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Im { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSRECORD_RESULTSRESULTSSYMUO Io { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Um { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Uo { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Im { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Io { get; set; }
    }

    /// <summary>One sequence component: amplitude and phase angle (radians).</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSRESULTSSYMUO : IProjectRECORDSRECORD_RESULTSRESULTSSYSM
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string A { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string phase { get; set; }
    }

    /// <summary>Power and energy of one phase in a window; PF and DPF may stand more than once.</summary>
    public class POWER_ENERGY
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Q { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string S { get; set; }
        [XmlElement("PF")] public PF[] PF { get; set; }
        [XmlElement("DPF")] public DPF[] DPF { get; set; }
    }

    [XmlType(AnonymousType = true)] public class POWER_ENERGY_CURRENT : POWER_ENERGY { }

    [XmlType(AnonymousType = true)] public class POWER_ENERGY_LAST : POWER_ENERGY { }
}
