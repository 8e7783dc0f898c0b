using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.Header
{
    /// <summary>
    /// A record file read for its header (and record settings): the root Project with FILE_HEADER
    /// first and UIF_PARAMS second; the other sections are skipped. The settings file that the
    /// remote configuration reads from and writes to the instrument (SETTINGS.XML) is such a file.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        [XmlElement("FILE_HEADER", typeof(ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
        [XmlElement("UIF_PARAMS", typeof(Xml.ProjectUIF_PARAMS), Form = XmlSchemaForm.Unqualified)]
        public object[] Items { get; set; }
    }

    /// <summary>The file header that every record file starts with.</summary>
    [XmlType(AnonymousType = true)]
    public class ProjectFILE_HEADER : IProjectFILE_HEADER
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string FILE_VERSION { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string FILE_TYPE { get; set; }
    }
}
