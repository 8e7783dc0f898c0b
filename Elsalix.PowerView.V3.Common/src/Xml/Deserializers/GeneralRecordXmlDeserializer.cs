using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    public class GeneralRecordXmlDeserializer : IRecordXmlDeserializer<Project>
    {
        private readonly string _xmlPath;
        private readonly XmlSerializer _serializer;

        public GeneralRecordXmlDeserializer(XmlAttributeOverrides overrides, string xmlPath)
        {
            _xmlPath = xmlPath;
            // A fresh XmlSerializer is built per instance; with overrides the framework does not
            // cache the generated assembly, so each call pays the generation cost.
            _serializer = overrides == null
                ? new XmlSerializer(typeof(Project))
                : new XmlSerializer(typeof(Project), overrides);
        }

        /// <summary>
        /// Each call rereads the file from disk.
        /// </summary>
        public Project Deserialize()
        {
            Project dc;
            // The reader is disposed before returning, so the file is not kept open after
            // deserialisation.
            using (var reader = new StreamReader(_xmlPath))
            {
                dc = (Project)_serializer.Deserialize(reader);
            }

            return dc;
        }
    }
}
