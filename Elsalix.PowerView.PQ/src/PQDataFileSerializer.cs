/*
 * Reads and writes PQDataFile documents through XmlHelper, and checks files against the schema by
 * handing the work to PQSerializer.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Xml.Serialization;
    using Elsalix.PowerView.Common;

    public class PQDataFileSerializer : IPQSerializer<PQDataFile>
    {
        public void XmlSerialize(string fileName, PQDataFile data)
        {
            // The override drops En50160CriteriaList from every PQVoltageQualityData when writing,
            // so that list never reaches the file; reading uses no such override.
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes attributes = new XmlAttributes();
            attributes.XmlIgnore = true;
            overrides.Add(typeof(PQVoltageQualityData), "En50160CriteriaList", attributes);

            XmlHelper<PQDataFile>.Serialize(data, fileName, overrides);
        }

        public PQDataFile XmlDeserialize(string fileName)
        {
            return XmlHelper<PQDataFile>.Deserialize(fileName);
        }

        /// <summary>
        /// Reads exactly as XmlDeserialize does.
        /// </summary>
        public PQDataFile XmlDeserializeUnsafe(string fileName)
        {
            return XmlHelper<PQDataFile>.Deserialize(fileName);
        }

        /// <summary>
        /// Checks the file against PQdata.xsd, as PQSerializer does.
        /// </summary>
        public bool XmlValidated(string fileName, System.Type type)
        {
            return new PQSerializer().XmlValidated(fileName, type);
        }
    }
}
