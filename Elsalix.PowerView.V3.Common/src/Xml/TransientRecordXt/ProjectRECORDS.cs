using System.Xml.Schema;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml.TransientRecordXt
{
    /// <summary>
    /// The samples of an extended transient record: one RECORD_RESULTS with the voltages and
    /// currents per phase, each a list of v values.
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class ProjectRECORDS
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ProjectRECORDSRECORD_RESULTS RECORD_RESULTS { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTS
    {
        /// <summary>
        /// Each U element nests inside a single VOLTAGES wrapper element.
        /// </summary>
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("U", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public ProjectRECORDSRECORD_RESULTSU[] VOLTAGES { get; set; }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("I", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public ProjectRECORDSRECORD_RESULTSI[] CURRENTS { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSU
    {
        [XmlAttribute]
        public string phase { get; set; }

        /// <summary>
        /// The v elements sit directly under U with no wrapper, and their text is kept unparsed.
        /// </summary>
        [XmlElement("v", Form = XmlSchemaForm.Unqualified)]
        public string[] v { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class ProjectRECORDSRECORD_RESULTSI
    {
        [XmlAttribute]
        public string phase { get; set; }

        /// <summary>
        /// Same layout as the U item, under CURRENTS.
        /// </summary>
        [XmlElement("v", Form = XmlSchemaForm.Unqualified)]
        public string[] v { get; set; }
    }
}
