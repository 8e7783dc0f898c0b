namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    /// <summary>
    /// Public interface for deserializing general record xml files.
    /// </summary>
    public interface IRecordXmlDeserializer<out T>
    {
        /// <summary>
        /// The result type is covariant, so a deserializer of a derived record type can be used as
        /// one of its base type.
        /// </summary>
        T Deserialize();
    }
}
