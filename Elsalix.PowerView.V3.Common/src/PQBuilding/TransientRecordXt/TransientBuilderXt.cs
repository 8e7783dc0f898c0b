/*
 * Reads a transient-record project XML file and assembles it into PQData through the generic
 * Xml2PQData.Builder. GetPQData deserializes the whole Project once and builds the instrument from
 * its instrument data and file header. It then uses the instrument's normalized file version to
 * pick the channel filter factory. The records, filtered channel list, time axis and single-record
 * builder are bundled into PQFactoryParams, and the record is tagged with the Transients main and
 * sub type.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Xml.TransientRecordXt;
using PhaseWiringLogic = Elsalix.PowerView.V3.Common.Logic.PhaseWiringLogic;
namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecordXt
{
    public class TransientBuilderXt : IPQBuilder
    {
        /// <summary>
        /// Path of the intermediate XML file. It is read again on every GetPQData call and is also
        /// handed to the single-record builder.
        /// </summary>
        private readonly string _xmlPath;

        public TransientBuilderXt(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var serializer = XmlSerializerCache<Project>.GetInstance();
            Project project;
            // The reader is disposed once the Project is deserialized, so this stream is closed
            // before any of the builders below run.
            using (var stream = new StreamReader(_xmlPath))
            {
                project = (Project) serializer.Deserialize(stream);
            }

            var records = project.RECORDS;
            var uif = project.UIF_PARAMS;
            var settings = uif.TRANSIENTS_RECORD_PARAMS;
            var fileHeader = project.FILE_HEADER;


            var instrument = new PQInstrumentFromXmlBuilder(project.UIF_PARAMS.INSTRUMENT_DATA, fileHeader).Create();
            var timeAxis = new CachedPQTimeAxisBuilder(new TransientTimeAxisBuilderXt(settings));
            var phaseWiring = new PhaseWiringLogic().GetPhaseWiring(project.UIF_PARAMS.CONNECTION);
            IChannelFilterFactory channelFilterFactory;
            // Example: FirmwareId 7 with InstrumentId 5 takes the transient-specific factory,
            // while FirmwareId 6 with InstrumentId 4, or FirmwareId 5 with InstrumentId 5, falls
            // back to ChannelFilterFactory.
            if (instrument.FileVersionNormalized.FirmwareId >= 6 && instrument.FileVersionNormalized.InstrumentId == 5)
            {
                channelFilterFactory = new TransientXtChannelFilterFactory(instrument, phaseWiring);
            }
            else
            {
                channelFilterFactory = new ChannelFilterFactory(instrument, phaseWiring);
            }

            // Both factories get the same instrument and phase wiring, so the branch above changes
            // only which filter is applied to the project's records here.
            var channelList = new FilteredPQChannelListXt(records, channelFilterFactory.Create());

            var pmClampDataBuilder = new PowerMasterClampDataBuilder(project.UIF_PARAMS);
            // Builder runs these parts in its own order. The main and sub type passed after the
            // parameters label the finished record as a transient record.
            var builder = new Xml2PQData.Builder(PQFactoryParams
                            .StartBuilding()
                            .WithDataProperties(new PQDataPropertiesBuilder())
                            .WithSiteProperties(new PQSiteBuilder())
                            .WithDataSingleRecord(new PQDataSingleRecordBuilderXt(20480ul, 
                                                                                  project.UIF_PARAMS, 
                                                                                  _xmlPath, 
                                                                                  1,
                                                                                  pmClampDataBuilder))
                            .WithInstrument(instrument)
                            .WithTimeAxis(timeAxis)
                            .WithRecord(new PQRecordBuilder(channelList))
                            .Build(),
                RecordType.Transients.GetMainType(), RecordType.Transients.GetSubType());


            return builder.GetPQData();
        }
        
    }
}
