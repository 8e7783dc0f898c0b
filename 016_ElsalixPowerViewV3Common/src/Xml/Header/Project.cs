using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.Header
{
    /// <summary>
    /// A record file read for its header only: the root Project with FILE_HEADER first; the other
    /// sections are skipped.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Project
    {
        [XmlElement("FILE_HEADER", typeof(ProjectFILE_HEADER), Form = XmlSchemaForm.Unqualified)]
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
