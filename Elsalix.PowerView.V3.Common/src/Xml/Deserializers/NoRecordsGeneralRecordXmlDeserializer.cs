/*
 * Loads a general-record Project while skipping the RECORD_RESULTS element of ProjectRECORDS. It
 * builds XmlAttributeOverrides that ignore that element and hands them to
 * GeneralRecordXmlDeserializer.
 */
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class NoRecordsGeneralRecordXmlDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;
        // Built once and shared, so every call reuses the one serializer made for it.
        private static XmlAttributeOverrides _overrides;

        public NoRecordsGeneralRecordXmlDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public Project Deserialize()
        {
            // The overrides are created on the first call and then kept, so
            // GeneralRecordXmlDeserializer gets the same instance each time and finds its cached
            // serializer.
            if (_overrides == null)
            {
                var attrs = new XmlAttributes { XmlIgnore = true };
                var overrides = new XmlAttributeOverrides();
                var attrName = SystemExtensions.GetXmlElementName<ProjectRECORDS, ProjectRECORDSRECORD_RESULTS[]>(x => x.RECORD_RESULTS);
                overrides.Add(typeof(ProjectRECORDS), attrName, attrs);
                _overrides = overrides;
            }

            return new GeneralRecordXmlDeserializer(_overrides, _xmlPath)
                .Deserialize();
        }
    }
}
