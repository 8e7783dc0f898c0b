using System.IO;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Writes and reads objects of type T as XML files or strings.
    /// </summary>
    public static class XmlHelper<T>
    {
        public static void Serialize(T data, string fileName)
        {
            using (var writer = new StreamWriter(fileName))
                XmlSerializerCache<T>.GetInstance().Serialize(writer, data);
        }

        /// <summary>
        /// A serializer built with overrides is not cached: each set of overrides differs.
        /// </summary>
        public static void Serialize(T data, string fileName, XmlAttributeOverrides overrides)
        {
            using (var writer = new StreamWriter(fileName))
                new XmlSerializer(typeof(T), overrides).Serialize(writer, data);
        }

        public static T Deserialize(string fileName)
        {
            using (var reader = new StreamReader(fileName))
                return (T)XmlSerializerCache<T>.GetInstance().Deserialize(reader);
        }

        public static T DeserializeString(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)XmlSerializerCache<T>.GetInstance().Deserialize(reader);
        }
    }
}
