/*
 * Builds the PQData for an inrush record. It deserializes the project XML with a cached serializer
 * and takes the header, parameters and records by their position in Items. From these it builds
 * the instrument, wiring, time axis and channels. The single-record data comes from the injected
 * constructor delegate. All parts are assembled into factory parameters for Builder, with the
 * record main type and subtype chosen from the header's file type.
 */
using System;
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.InrushRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class InrushBuilder : IPQBuilder
    {
        private readonly ExpressionTreeConstructorHelper.ConstructorDelegate _constructor;
        private readonly string _xmlPath;

        public InrushBuilder(
            ExpressionTreeConstructorHelper.ConstructorDelegate constructor,
            string xmlPath)
        {
            _constructor = constructor;
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var serializer = PowerView.Common.XmlSerializerCache<Project>.GetInstance();

            Project project;
            using (var reader = new StreamReader(_xmlPath))
            {
                project = (Project)serializer.Deserialize(reader);
            }

            // The direct casts throw InvalidCastException if Items is in another order, while the
            // header uses "as" and yields null instead.
            var records = (ProjectRECORDS)project.Items[2];
            var uifParams = (ProjectUIF_PARAMS)project.Items[1];
            var fileHeader = project.Items[0] as IProjectFILE_HEADER;

            var instrument = new PQInstrumentFromXmlBuilder(
                uifParams.INSTRUMENT_DATA,
                fileHeader).Create();

            PhaseWiring wiring = new PhaseWiringLogic().GetPhaseWiring(uifParams.CONNECTION);

            var axisBuilder = new InrushRecordAxisBuilder(records.RECORD_RESULTS);
            var pqTimeAxisBuilder = new CachedPQTimeAxisBuilder(axisBuilder);

            // The same cached axis builder is shared by this sample count, the channel list and
            // the factory parameters.
            ulong sampleNumber = (ulong)pqTimeAxisBuilder.Create().NumberOfSamples;

            var channels = new InrushChannelList(records, wiring, pqTimeAxisBuilder, instrument);

            var clampChannelBuilder = new PowerMasterClampDataBuilder(uifParams);

            // The delegate's result is cast to IPQDataSingleRecordBuilder below, so any other
            // returned type throws InvalidCastException there.
            var dataSingleRecord = _constructor(
                sampleNumber,
                uifParams,
                _xmlPath,
                records.RECORD_RESULTS.Length,
                axisBuilder.OriginalInrushNumberOfSamples,
                clampChannelBuilder);

            var pqFactoryParams = PQFactoryParams.StartBuilding()
                .WithDataProperties(new PQDataPropertiesBuilder())
                .WithSiteProperties(new PQSiteBuilder())
                .WithDataSingleRecord((IPQDataSingleRecordBuilder)dataSingleRecord)
                .WithInstrument(instrument)
                .WithTimeAxis(pqTimeAxisBuilder)
                .WithRecord(new InrushRecord.PQRecordBuilder(channels))
                .Build();

            // A null FILE_TYPE becomes an empty string, which selects the plain Inrush types.
            var recordTypeProvider = new InrushRecordTypeProvider(fileHeader.FILE_TYPE ?? String.Empty);

            var builder = new Builder(
                        pqFactoryParams,
                        recordTypeProvider.GetMainType(),
                        recordTypeProvider.GetSubType());

            return builder.GetPQData();
        }

        /// <summary>
        /// An exact string comparison with "14" selects InrushXt for both main type and subtype.
        /// Any other value, including empty or padded text, selects Inrush.
        /// </summary>
        private class InrushRecordTypeProvider
        {
            private readonly string _fileType;

            public InrushRecordTypeProvider(string fileType)
            {
                _fileType = fileType;
            }

            public RecordSubType GetSubType()
            {
                if(_fileType == "14")
                {
                    return Enumeration.RecordType.InrushXt.GetSubType();
                }

                return Enumeration.RecordType.Inrush.GetSubType();

            }

            public RecordMainType GetMainType()
            {
                if (_fileType == "14")
                {
                    return Enumeration.RecordType.InrushXt.GetMainType();
                }

                return Enumeration.RecordType.Inrush.GetMainType();
            }
        }
    }
}
