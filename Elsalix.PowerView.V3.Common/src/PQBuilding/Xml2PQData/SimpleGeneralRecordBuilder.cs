/*
 * Builds general-record PQData from a project that is already deserialized, using the instrument,
 * filtered channel list and time-axis builder supplied by the caller, with record type General.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class SimpleGeneralRecordBuilder : IPQBuilder
    {
        private readonly PQInstrument _instrument;
        private readonly Project _project;
        private readonly IFilteredPQChannelList _channels;
        private readonly IPQTimeAxisBuilder _pqTimeAxisBuilder;
        private readonly string _xmlFileName;

        public SimpleGeneralRecordBuilder(
            PQInstrument instrument, 
            Project project, 
            IFilteredPQChannelList channels, 
            IPQTimeAxisBuilder pqTimeAxisBuilder,
            string xmlFileName)
        {
            _instrument = instrument;
            _project = project;
            _channels = channels;
            _pqTimeAxisBuilder = pqTimeAxisBuilder;
            _xmlFileName = xmlFileName;
        }

        /// <summary>
        /// Builds a new PQData on each call. The UIF parameters read here feed both the
        /// single-record builder and the clamp data builder, and the same time-axis builder serves
        /// both WithDataSingleRecord and WithTimeAxis.
        /// </summary>
        public PQData GetPQData()
        {
            var uifParams = _project.GetUifParams();
            var powerMasterClampDataBuilder = new PowerMasterClampDataBuilder(uifParams);
       
            var pqDataBuilder = new Builder(
                PQFactoryParams.StartBuilding()
                    .WithDataProperties(new PQDataPropertiesBuilder())
                    .WithSiteProperties(new PQSiteBuilder())
                    .WithDataSingleRecord(
                        new PQDataSingleRecordBuilder(
                            _pqTimeAxisBuilder,
                            uifParams,
                            _xmlFileName,
                            powerMasterClampDataBuilder))
                    .WithInstrument(_instrument)
                    .WithTimeAxis(_pqTimeAxisBuilder)
                    .WithRecord(new PQRecordBuilder(_channels))
                    .Build(),
                RecordType.General.GetMainType(),
                RecordType.General.GetSubType());

            return pqDataBuilder.GetPQData();
        }
    }
}
