/*
 * Loads only the transitions part of an events file. FILE_HEADER, UIF_PARAMS and INFORMATION of
 * Project are ignored, and the fourth entry of Project.Items is returned.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class OnlyTransitionsEventsDeserializer : IRecordXmlDeserializer<ProjectTRANSITIONS>
    {
        private readonly string _xmlPath;
        // Built once: with overrides the framework does not cache the generated assembly.
        private static XmlSerializer _deserializer;

        public OnlyTransitionsEventsDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public ProjectTRANSITIONS Deserialize()
        {
            // The serializer is built on the first call and then reused by every instance.
            if (_deserializer == null)
            {
                var attrs = new XmlAttributes { XmlIgnore = true };

                var overrides = new XmlAttributeOverrides();
                overrides.Add(typeof(Project), "FILE_HEADER", attrs);
                overrides.Add(typeof(Project), "UIF_PARAMS", attrs);
                overrides.Add(typeof(Project), "INFORMATION", attrs);
                _deserializer = new XmlSerializer(typeof(Project), overrides);
            }
            Project dc;
            using (var reader = new StreamReader(_xmlPath))
            {
                dc = (Project)_deserializer.Deserialize(reader);
            }
            // Index 3 requires at least four entries in Items, and indexing throws with fewer. If
            // that entry is not a ProjectTRANSITIONS, the as cast gives null.
            return dc.Items[3] as ProjectTRANSITIONS;
        }
    }
}
