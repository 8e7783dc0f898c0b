/*
 * Maps a snapshot record file for XmlSerializer. The root gathers the three top sections into one
 * object array. UIF_RESULTS carries the snapshot's time base and then nested blocks per phase, per
 * line, for symmetry, totals, the inverter and the connection check. The phases share one element
 * type and the lines share another, so a reader can handle L1 to INV, or L12 to L31, with the same
 * code. Every leaf is a raw string, and an absent element stays null.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.SnapshotRecord
{
    /// <summary>
    /// Root of a snapshot record file (SNP): FILE_HEADER, UIF_PARAMS and UIF_RESULTS, in that
    /// order (SnapshotRecordBuilder reads them by position).
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        /// <summary>
        /// The element name decides each item's type, and items keep document order. If FILE_HEADER
        /// were missing, UIF_PARAMS would be Items[0] and UIF_RESULTS Items[1], so a reader that
        /// goes by position would find the wrong type at each index.
        /// </summary>
        [XmlElement("FILE_HEADER", typeof(Header.ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(Xml.ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_RESULTS", typeof(ProjectUIF_RESULTS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    /// <summary>
    /// The instantaneous values of a snapshot: per phase (L1..L3, N, INV), per line (L12..L31),
    /// symmetry, totals, inverter, temperature, the scope time base and the connection check.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_RESULTS
    {
        /// <summary>
        /// TIME_START is a structured time, while TIME_STEP and numUsedSamples are strings.
        /// numUsedSamples keeps its lower camel case because the element name is taken from the
        /// property name, and XML names are case-sensitive.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure TIME_START { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TIME_STEP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string numUsedSamples { get; set; }
        /// <summary>
        /// L1, L2, L3, N and INV all use ProjectUIF_RESULTSN, even though the type name comes from
        /// N alone. Likewise L12, L23 and L31 all use ProjectUIF_RESULTSL31.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSN L1 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSN L2 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSN L3 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSN N { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSN INV { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSL31 L12 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSL31 L23 { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSL31 L31 { get; set; }
        /// <summary>
        /// SYM, POWER_ENERGY_TOTAL, INVERTER and CONNECTION_CHECK are single nested blocks. TEMP,
        /// by contrast, is a plain string.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYM SYM { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSPOWER_ENERGY_TOTAL POWER_ENERGY_TOTAL { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSINVERTER INVERTER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TEMP { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSCONNECTION_CHECK CONNECTION_CHECK { get; set; }
    }

    /// <summary>Symmetrical components: positive, negative and zero sequence and the unbalances.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_RESULTSSYM
    {
        /// <summary>
        /// The six sequence quantities share one element type, whatever their prefix.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Up { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Um { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Uo { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Ip { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Im { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectUIF_RESULTSSYMUO Io { get; set; }
        /// <summary>
        /// The four unbalance values sit beside the sequence blocks as plain strings, not as
        /// structured elements.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Um { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Uo { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Im { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string SYM_Io { get; set; }
    }

    /// <summary>The inverter's AC and DC side.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_RESULTSINVERTER
    {
        /// <summary>
        /// All eleven inverter values are strings, and each one that is missing from the file stays
        /// null.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Urms { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Uac { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Udc { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Irms { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Iac { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Idc { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string P { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Pdc { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Sac { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string eff { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string rf { get; set; }
    }

    /// <summary>The connection check: measured values per phase, sequences and the result code.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectUIF_RESULTSCONNECTION_CHECK
    {
        /// <summary>
        /// Phb differs in case from PhA and PhC. Element names come from the property names and XML
        /// matching is case-sensitive, so changing its case would stop it matching the file.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ua { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ub { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Uc { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ia { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ib { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Ic { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PhA { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Phb { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PhC { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string freq { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Useq { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Iseq { get; set; }
        /// <summary>
        /// IseqColor and results are kept as the raw strings the file holds.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string IseqColor { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string Pinv { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string results { get; set; }
    }
}
