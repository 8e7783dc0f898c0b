/*
 * Holds one feature type and its value as XML attributes. Equality, the hash and the deep-copy
 * check all compare exactly that pair, so a copy made by GetUniqueDeepCopy always counts as a deep
 * copy of its source.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Xml.Serialization;

    /// <summary>
    /// One feature of a measurement, such as its minimum or maximum, kept by FeatureValues.
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class FeatureValue
    {
        public FeatureValue()
        {
        }

        public FeatureValue(FeatureType type, double data)
        {
            Type = type;
            Data = data;
        }

        [XmlAttribute]
        public FeatureType Type { get; set; }

        [XmlAttribute]
        public double Data { get; set; }

        public FeatureValue GetUniqueDeepCopy() => new FeatureValue(Type, Data);

        public bool IsDeepCopyOf(FeatureValue other) => Equals(other);

        /// <summary>
        /// Data is compared with double.Equals, so two NaN values count as equal here.
        /// </summary>
        public override bool Equals(object obj) => obj is FeatureValue other && other.Type == Type && other.Data.Equals(Data);

        public override int GetHashCode() => Type.GetHashCode() ^ Data.GetHashCode();
    }
}
