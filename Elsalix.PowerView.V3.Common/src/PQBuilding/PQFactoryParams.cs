/*
 * Holds the six builders and the instrument that a PQ factory needs, and assembles them through a
 * staged fluent builder. StartBuilding returns the object typed as IWithDataProperties. Each With*
 * method stores one value and returns the next interface, so the compiler enforces the order: data
 * properties, site, single record, instrument, time axis, record, then Build. Build copies the
 * collected values into a fresh instance.
 */
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public class PQFactoryParams : IWithDataProperties, IWithSiteProperties, IWithDataSingleRecord, IWithInstrument, IWithTimeAxis, IWithRecord,
        IBuild
    {
        /// <summary>
        /// Called from Build; it copies every collected value into the returned instance.
        /// </summary>
        private PQFactoryParams(
            IPQDataPropertiesBuilder dataPropertiesBuilder,
            IPQSiteBuilder siteBuilder,
            IPQDataSingleRecordBuilder dataSingleRecordBuilder,
            PQInstrument instrument,
            IPQTimeAxisBuilder timeAxisBuilder,
            IPQRecordBuilder recordBuilder)
        {
            DataPropertiesBuilder = dataPropertiesBuilder;
            SiteBuilder = siteBuilder;
            DataSingleRecordBuilder = dataSingleRecordBuilder;
            Instrument = instrument;
            TimeAxisBuilder = timeAxisBuilder;
            RecordBuilder = recordBuilder;
        }

        /// <summary>
        /// Used by StartBuilding; every property stays null until the matching With* call sets it.
        /// </summary>
        private PQFactoryParams()
        {
        }

        public IPQRecordBuilder RecordBuilder { get; private set; }
        public IPQTimeAxisBuilder TimeAxisBuilder { get; private set; }
        public PQInstrument Instrument { get; private set; }
        public IPQDataSingleRecordBuilder DataSingleRecordBuilder { get; private set; }
        public IPQSiteBuilder SiteBuilder { get; private set; }
        public IPQDataPropertiesBuilder DataPropertiesBuilder { get; private set; }


        /// <summary>
        /// Call to start building parameters object. Use all IWith* interfaces to build parameters.
        /// </summary>
        public static IWithDataProperties StartBuilding()
        {
            return new PQFactoryParams();
        }

        public IWithSiteProperties WithDataProperties(IPQDataPropertiesBuilder dataPropertiesBuilder)
        {
            DataPropertiesBuilder = dataPropertiesBuilder;
            return this;
        }

        public IWithDataSingleRecord WithSiteProperties(IPQSiteBuilder siteBuilder)
        {
            SiteBuilder = siteBuilder;
            return this;
        }

        public IWithInstrument WithDataSingleRecord(IPQDataSingleRecordBuilder dataSingleRecordBuilder)
        {
            DataSingleRecordBuilder = dataSingleRecordBuilder;
            return this;
        }

        public IWithTimeAxis WithInstrument(PQInstrument instrument)
        {
            Instrument = instrument;
            return this;
        }

        public IWithRecord WithTimeAxis(IPQTimeAxisBuilder timeAxisBuilder)
        {
            TimeAxisBuilder = timeAxisBuilder;
            return this;
        }

        public IBuild WithRecord(IPQRecordBuilder recordBuilder)
        {
            RecordBuilder = recordBuilder;
            return this;
        }

        /// <summary>
        /// Returns a new instance rather than this, so later With* calls on the builder leave an
        /// already built result unchanged.
        /// </summary>
        public PQFactoryParams Build()
        {
            return new PQFactoryParams(
                DataPropertiesBuilder,
                SiteBuilder,
                DataSingleRecordBuilder,
                Instrument,
                TimeAxisBuilder,
                RecordBuilder);
        }
    }
}
