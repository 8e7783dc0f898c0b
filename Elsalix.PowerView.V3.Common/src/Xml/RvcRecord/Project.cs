using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.RvcRecord
{
    /// <summary>
    /// Root of a rapid-voltage-change record file (RVC): FILE_HEADER, UIF_PARAMS and RECORDS, in
    /// that order (RvcProcessor reads the records by position).
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        [XmlElement("FILE_HEADER", typeof(Header.ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("RECORDS", typeof(ProjectRECORDS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDS
    {
        [XmlElement("RVC_RECORD", Form = XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRVC_RECORD[] RVC_RECORD { get; set; }
    }

    /// <summary>One rapid voltage change: phase, maximum and steady-state change, start, duration.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRVC_RECORD
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string PHASE { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DU_MAX { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DU_SS { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public TimeStructure RVC_START_TIME { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string DURATION { get; set; }
    }
}
