using System.IO;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// This public interface is intended for reading in and writing out instruments' xml files.
    /// </summary>
    public interface IGeneralXmlSerializer<T>
    {
        /// <summary>
        /// Exposes the underlying serializer, which is usually built with attribute overrides from
        /// IIgnoreXmlAttributesBuilder.
        /// </summary>
        XmlSerializer XmlSerializer { get; }
        /// <summary>
        /// The caller owns the reader and the writer and must dispose them.
        /// </summary>
        T Deserialize(StreamReader streamReader);
        void Serialize(StreamWriter streamWriter, T @object);
    }
}
