/*
 * Maps a signalling record file for XmlSerializer. The root collects its top sections into one
 * object array. RECORDS holds any number of SIGNALLING_RECORD captures, and each capture has a
 * parameters block and a data block. In the data block, the END_TIME and flag lists sit beside
 * twelve wrapped value lists, one for each voltage and signal. Nothing here checks that these
 * lists have the same length, and every value is kept as a string.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord
{
    /// <summary>
    /// Root of a signalling record file (SIG): FILE_HEADER, UIF_PARAMS and RECORDS, read as
    /// Items 0, 1 and 2.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        /// <summary>
        /// The element name decides the type of each item, and items keep their document order. A
        /// file that lacks a section shifts the later ones down: without FILE_HEADER, UIF_PARAMS
        /// becomes Items[0] and RECORDS becomes Items[1].
        /// </summary>
        [XmlElement("FILE_HEADER", typeof(Header.ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(Xml.ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("RECORDS", typeof(ProjectRECORDS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDS
    {
        /// <summary>
        /// Captures repeat directly under RECORDS with no wrapper element, one array entry per
        /// capture in file order.
        /// </summary>
        [XmlElement("SIGNALLING_RECORD", Form = XmlSchemaForm.Unqualified)]
        public ProjectRECORDSSIGNALLING_RECORD[] SIGNALLING_RECORD { get; set; }
    }

    /// <summary>One signalling capture: its trigger and first packet, and the packets recorded.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSSIGNALLING_RECORD
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSSIGNALLING_RECORDSIGNALLING_PARAMS SIGNALLING_PARAMS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public ProjectRECORDSSIGNALLING_RECORDSIGNALLING_DATA SIGNALLING_DATA { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSSIGNALLING_RECORDSIGNALLING_PARAMS
    {
        /// <summary>
        /// FLAG and TRIGGER stay raw strings, and TIME_FIRST_PACKET has an element type of its own.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string FLAG { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string TRIGGER { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TIME_FIRST_PACKET TIME_FIRST_PACKET { get; set; }
    }

    /// <summary>
    /// The packets of a capture: the end time and flag of each packet, and per voltage (phase or
    /// line) and signal frequency the packets' signal values.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSSIGNALLING_RECORDSIGNALLING_DATA
    {
        /// <summary>
        /// END_TIME and flag elements repeat directly inside SIGNALLING_DATA with no wrapper. The
        /// property names END_TIMES and flags differ from the element names, which the attributes
        /// keep as END_TIME and flag.
        /// </summary>
        [XmlElement("END_TIME", Form = XmlSchemaForm.Unqualified)] public END_TIME[] END_TIMES { get; set; }
        [XmlElement("flag", Form = XmlSchemaForm.Unqualified)] public v[] flags { get; set; }
        /// <summary>
        /// Unlike END_TIME and flag, each of these lists sits inside a wrapper element named after
        /// the property (U1_SIG1, U12_SIG2 and so on), with U items inside it. There are three
        /// phase and three line voltages, each with a SIG1 and a SIG2 list. An absent wrapper
        /// leaves the property null, while a wrapper with no U items gives an empty array.
        /// </summary>
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U1_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U1_SIG2 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U2_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U2_SIG2 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U3_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U3_SIG2 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U12_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U12_SIG2 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U23_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U23_SIG2 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U31_SIG1 { get; set; }
        [XmlArray(Form = XmlSchemaForm.Unqualified), XmlArrayItem("U", Form = XmlSchemaForm.Unqualified)] public U[] U31_SIG2 { get; set; }
    }

    /// <summary>The signal value of one packet.</summary>
    [XmlType(AnonymousType = true)]
    public class U
    {
        /// <summary>
        /// Value takes the element's text content, unparsed.
        /// </summary>
        [XmlText] public string Value { get; set; }
    }
}
