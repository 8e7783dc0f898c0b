/*
 * Reads an alarms XML file into an AlarmsProject and returns only its transitions part. The
 * constructor builds one XmlSerializer that skips three AlarmsProject members. Each Deserialize
 * call reuses that serializer and reads the whole file before picking out a single item.
 */
namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Obsolete("This class is obsolete")]
    public class OnlyTransitionsAlarmsDeserializer
    {
        private readonly XmlSerializer _xmlSerializer;
        private const string FILE_HEADER_NAME = "FILE_HEADER";
        private const string UIF_PARAMS_NAME = "UIF_PARAMS";
        private const string INFORMATION_NAME = "INFORMATION";

        public OnlyTransitionsAlarmsDeserializer()
        {
            var xmlAttributes = new XmlAttributes
            {
                XmlIgnore = true
            };

            var xmlAttributeOverrides = new XmlAttributeOverrides();
            // Overrides match AlarmsProject members by name, and the ignored members stay unset
            // after reading.
            xmlAttributeOverrides.Add(typeof (AlarmsProject), FILE_HEADER_NAME, xmlAttributes);
            xmlAttributeOverrides.Add(typeof (AlarmsProject), UIF_PARAMS_NAME, xmlAttributes);
            xmlAttributeOverrides.Add(typeof (AlarmsProject), INFORMATION_NAME, xmlAttributes);

            _xmlSerializer = new XmlSerializer(typeof(AlarmsProject), xmlAttributeOverrides);
        }

        public ProjectTRANSITIONS Deserialize(string xmlPath)
        {
            AlarmsProject alarmsProject;

            using (var sr = new StreamReader(xmlPath))
            {
               alarmsProject = (AlarmsProject)_xmlSerializer.Deserialize(sr);
            }

            // Index 3 is the fourth item. The as cast yields null when that item is another type,
            // so callers must check the result for null.
            return alarmsProject.Items[3] as ProjectTRANSITIONS;
        }
    }
}
