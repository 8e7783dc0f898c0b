/*
 * Reads the Project type of the RvcRecord namespace from the file at the given path, taking the
 * serializer from XmlSerializerCache and opening the file anew on each call.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Xml.RvcRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class RvcDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;

        public RvcDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public Project Deserialize()
        {
            var serializer = XmlSerializerCache<Project>.GetInstance();
            Project dc;
            using (var reader = new StreamReader(_xmlPath))
            {
                dc = (Project)serializer.Deserialize(reader);
            }
            return dc;
        }
    }
}
