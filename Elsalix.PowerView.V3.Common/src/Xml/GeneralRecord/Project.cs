using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.GeneralRecord
{
    /// <summary>
    /// Root of a general record file: FILE_HEADER, UIF_PARAMS and RECORDS, in that order
    /// (ProjectExtensions reads them by position).
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project : EntityBase<Project>
    {
        [XmlElement("FILE_HEADER", typeof(Header.ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(Xml.ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("RECORDS", typeof(ProjectRECORDS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDS : EntityBase<ProjectRECORDS>
    {
        [XmlElement("RECORD_RESULTS", Form = XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRECORD_RESULTS[] RECORD_RESULTS { get; set; }
    }
}
