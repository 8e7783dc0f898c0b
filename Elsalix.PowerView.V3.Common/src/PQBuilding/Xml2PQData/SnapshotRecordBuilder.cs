/*
 * Deserializes a snapshot XML file into PQData of type Snapshot. The header, UIF parameters and
 * results drive the instrument, the wiring-based vector and channel filters, the scalar and vector
 * value factories, and the connection-check parameters, which feed a PQRecordBuilder. After the
 * build, Repair turns selected angle scalars of the first record into angles relative to a
 * reference angle.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.ConnectionCheck;
using Elsalix.PowerView.V3.Common.ScalarProcessors;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class SnapshotRecordBuilder : IPQBuilder
    {
        /// <summary>
        /// Created with the builder, so one facade serves every GetPQData call on this instance.
        /// </summary>
        private readonly ConnectionCheckFacade _connectionCheckFacade = new ConnectionCheckFacade();
        private readonly IFileVersionNormalizer _fileVersionNormalizer;
        private readonly string _path;
        
        public SnapshotRecordBuilder(IFileVersionNormalizer fileVersionNormalizer, string path)
        {
            _fileVersionNormalizer = fileVersionNormalizer;
            _path = path;
        }

        /// <summary>
        /// Reads the file at _path on each call. Items[1] and Items[2] are cast directly, so a
        /// different type throws InvalidCastException; Items[0] uses 'as' and is then dereferenced
        /// for FILE_VERSION.
        /// </summary>
        public PQData GetPQData()
        {
            Xml.SnapshotRecord.Project project;

            var xmlSerializer = XmlSerializerCache<Xml.SnapshotRecord.Project>.GetInstance();
            using (var sr = new StreamReader(_path))
            {
                project = (Xml.SnapshotRecord.Project)xmlSerializer.Deserialize(sr);
            }

            var results = (Xml.SnapshotRecord.ProjectUIF_RESULTS)project.Items[2];
            var uif = (Xml.ProjectUIF_PARAMS)project.Items[1];
            var header = project.Items[0] as IProjectFILE_HEADER;

            var instrument = new PQInstrumentFromXmlBuilder(uif.INSTRUMENT_DATA, header).Create();
            var logic = new PhaseWiringLogic();
            
            var phaseWiring = logic.GetPhaseWiring(uif.CONNECTION);
            var vectorFilter = new VectorFilterFactory(phaseWiring).Create();
            var vectorValueFactory = new VectorValueFactory(results, phaseWiring, vectorFilter);
            var scalarValueFactory = new ScalarValueFactory(results, uif, instrument);
            var channelFilter = new ChannelFilterFactory(instrument, phaseWiring).Create();
            // The raw file version is normalized once, and the same value is used by the
            // connection check and the single-record builder.
            header.FILE_VERSION.TryParseInt(out var fileVersionInt);
            var fileVersion = _fileVersionNormalizer.Normalize(fileVersionInt);
            var snapShotChannelList = new SnapShotChannelList(results, channelFilter);
            var connectionCheckResults = _connectionCheckFacade
                .GetConnectionCheckParams(phaseWiring, results.CONNECTION_CHECK, fileVersion);
            // One BasicScaler instance is shared by both scalar processors and the record builder.
            var basicScaler = new BasicScaler();
            var rescaleIEEElementsProcessor = new RescaleIEEElementsProcessor(basicScaler);
            var scalarNormalizerProcessor = new ScalarNormalizerProcessor(basicScaler);
            
            var snapShotQuantityPropertiesBuiler = new PQRecordBuilder(
                vectorValueFactory,
                scalarValueFactory,
                connectionCheckResults,
                snapShotChannelList,
                rescaleIEEElementsProcessor,
                scalarNormalizerProcessor,
                basicScaler);

            var powerMasterClampDataBuilder = new PowerMasterClampDataBuilder(uif);
            
            var pqData = new Builder(PQFactoryParams.StartBuilding()
                .WithDataProperties(new PQDataPropertiesBuilder())
                .WithSiteProperties(new PQSiteBuilder())
                .WithDataSingleRecord(new PQDataSingleRecordBuilder(
                    results,
                    uif,
                    _path,
                    fileVersion,
                    powerMasterClampDataBuilder))
                .WithInstrument(instrument)
                .WithTimeAxis(new SnapShotTimeAxisBuilder(results))
                .WithRecord(snapShotQuantityPropertiesBuiler)
                .Build(), RecordType.Snapshot.GetMainType(), RecordType.Snapshot.GetSubType()).GetPQData();

            // Only the first data record is adjusted, and only after the whole build, because
            // Repair reads the finished scalars and the frequency-sync setting.
            Repair(pqData.PQDataRecords[0]);

            return pqData;
        }

        /// <summary>
        /// Finds the reference angle for the frequency-sync quantity and returns with nothing
        /// changed when there is none. Otherwise it subtracts that angle from the six listed angle
        /// types and wraps each result once into range. Example: value -170 with reference 30 gives
        /// -200, then 160; value 170 with reference -30 gives 200, then -160. Other scalars are
        /// left as they are.
        /// </summary>
        private static void Repair(PQDataSingleRecord dataPqDataRecord)
        {
            var referenceAngle = new ReferenceAngleFromSync<ScalarValue>().GetSymReferenceVector(dataPqDataRecord.PQRecord.PQScalars,
                dataPqDataRecord.PQRecordProperties.ActualSettingsUsed.FrequencySyncQuantity.QuantityType);

            if (referenceAngle == null) return;

            var refAngle = referenceAngle.Value;

            foreach (var scalarValue in dataPqDataRecord.PQRecord.PQScalars)
            {
                if (scalarValue.QuantityInfo.QuantityType == QuantityType.AngleU23 ||
                    scalarValue.QuantityInfo.QuantityType == QuantityType.AngleI23 ||
                    scalarValue.QuantityInfo.QuantityType == QuantityType.AngleU31 ||
                    scalarValue.QuantityInfo.QuantityType == QuantityType.AngleI31 ||
                    scalarValue.QuantityInfo.QuantityType == QuantityType.AngleU1U2 ||
                    scalarValue.QuantityInfo.QuantityType == QuantityType.AngleI1I2)
                {
                    var newAngle = scalarValue.Value;
                    newAngle -= refAngle;

                    // The comparisons are strict, so results of exactly -180 or 180 are kept
                    // unchanged.
                    if (newAngle < -180.0)
                    {
                        newAngle += 360.0;
                    }

                    if (newAngle > 180.0)
                    {
                        newAngle -= 360.0;
                    }

                    scalarValue.Value = newAngle;
                }
            }
        }
    }
}
