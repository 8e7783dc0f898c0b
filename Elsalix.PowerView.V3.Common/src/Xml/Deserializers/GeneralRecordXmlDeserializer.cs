/*
 * Deserializes a general-record Project from the file at a given path, optionally through
 * XmlAttributeOverrides.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class GeneralRecordXmlDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;
        private readonly XmlSerializer _serializer;
        /// <summary>
        /// Shared by all instances and keyed by the overrides object, so a serializer is reused
        /// only when callers pass the same overrides instance each time.
        /// </summary>
        private static readonly ConcurrentDictionary<XmlAttributeOverrides, XmlSerializer> Serializers = new ConcurrentDictionary<XmlAttributeOverrides, XmlSerializer>();

        public GeneralRecordXmlDeserializer(XmlAttributeOverrides overrides, string xmlPath)
        {
            _xmlPath = xmlPath;
            // With overrides the framework does not cache the generated assembly, so one serializer
            // is kept per overrides instance and reused.
            _serializer = overrides == null
                ? new XmlSerializer(typeof(Project))
                : Serializers.GetOrAdd(overrides, o => new XmlSerializer(typeof(Project), o));
        }

        public Project Deserialize()
        {
            Project dc;
            // The file is opened again on every call, and the reader is closed even when
            // deserialization throws.
            using (var reader = new StreamReader(_xmlPath))
            {
                dc = (Project)_serializer.Deserialize(reader);
            }

            return dc;
        }
    }
}
