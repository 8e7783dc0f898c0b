using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class NoRecordsGeneralRecordXmlDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;

        public NoRecordsGeneralRecordXmlDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public Project Deserialize()
        {
            // The same XmlAttributes instance can be shared, since it only carries the ignore
            // flag.
            var attrs = new XmlAttributes { XmlIgnore = true };
            var overrides = new XmlAttributeOverrides();
            // The element name is taken from the property's XmlElement attribute, so renaming the
            // XML element needs no change here.
            var attrName = SystemExtensions.GetXmlElementName<ProjectRECORDS, ProjectRECORDSRECORD_RESULTS[]>(x => x.RECORD_RESULTS);
            // Ignoring the RECORD_RESULTS array skips the bulk of the record data, so the returned
            // project has that array left null.
            overrides.Add(typeof(ProjectRECORDS), attrName, attrs);

            return new GeneralRecordXmlDeserializer(overrides, _xmlPath)
                .Deserialize();
        }
    }
}
