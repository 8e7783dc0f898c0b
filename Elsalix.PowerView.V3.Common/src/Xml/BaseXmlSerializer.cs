/*
 * Wraps one XmlSerializer for type T, taken as given, built for T, or built with attribute
 * overrides such as those that hide members, and uses it to read and write T through caller-owned
 * streams.
 */
using System.IO;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml
{
    public class BaseXmlSerializer<T> : IGeneralXmlSerializer<T> where T : class
    {
        public XmlSerializer XmlSerializer { get; private set; }

        public BaseXmlSerializer(XmlSerializer xmlSerializer)
        {
            XmlSerializer = xmlSerializer;
        }

        public BaseXmlSerializer()
        {
            XmlSerializer = new XmlSerializer(typeof(T));
        }

        public BaseXmlSerializer(XmlAttributeOverrides xmlAttributeOverrides)
        {
            XmlSerializer = new XmlSerializer(typeof(T), xmlAttributeOverrides);
        }

        public T Deserialize(StreamReader streamReader)
        {
            // The as cast yields null when the root deserializes to something other than T.
            return XmlSerializer.Deserialize(streamReader) as T;
        }

        public void Serialize(StreamWriter streamWriter, T o)
        {
            XmlSerializer.Serialize(streamWriter, o);
        }

    }
}
