/*
 * Serves as the XML root for a PQData document and forwards every property to the wrapped PQData
 * instance, so reading or writing through either object sees the same data. FileName is marked
 * XmlIgnore and is not written.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/PQData.xsd")]
    [XmlRoot("PQData", Namespace = "http://tempuri.org/PQData.xsd", IsNullable = false)]
    public class PQDataFile : IErrorCleanup
    {
        private readonly PQData _pqData;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one starts from an empty PQData.
        /// </summary>
        public PQDataFile() : this(new PQData())
        {
        }

        public PQDataFile(PQData pqData)
        {
            _pqData = pqData;
        }

        [XmlIgnore]
        public string FileName
        {
            get => _pqData.FileName;
            set => _pqData.FileName = value;
        }

        public PQData PQData => _pqData;

        
        public PQDataProperties PQDataProperties
        {
            get => _pqData.PQDataProperties;
            set => _pqData.PQDataProperties = value;
        }

        /// <summary>
        /// Getter-only collections: XmlSerializer fills the existing collection while reading
        /// instead of replacing it.
        /// </summary>
        [XmlArrayItem(IsNullable = false)]
        public Collection<PQSite> PQSites => _pqData.PQSites;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQInstrument> PQInstruments => _pqData.PQInstruments;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQRecordSetting> PQRecordSettings => _pqData.PQRecordSettings;

        [XmlArrayItem(IsNullable = false)]
        public Collection<PQDataSingleRecord> PQDataRecords => _pqData.PQDataRecords;

        /// <summary>
        /// Disposes the wrapped PQData; the null check covers a PQData passed as null to the
        /// constructor.
        /// </summary>
        public void DoCleanup()
        {
            if (_pqData != null)
            {
                _pqData.Dispose();
            }
        }
    }
}
