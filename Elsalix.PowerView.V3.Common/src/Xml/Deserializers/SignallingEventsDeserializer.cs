/*
 * Reads the Project type of the SignallingEventsRecord namespace from the file at the given path,
 * using the serializer from XmlSerializerCache. The file is reopened on every call, and the reader
 * is closed even if deserialization throws.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class SignallingEventsDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;

        public SignallingEventsDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public Project Deserialize()
        {
            var serializer = XmlSerializerCache<Project>.GetInstance();
            Project dc;
            using (var reader = new StreamReader(_xmlPath) )
            {
                dc = (Project) serializer.Deserialize(reader);
            }
            return dc;
        }
    }
}
