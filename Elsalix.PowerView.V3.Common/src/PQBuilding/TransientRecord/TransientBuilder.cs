/*
 * Reads a transient-record XML file and turns it into PQData. The project is deserialized, and its
 * header, parameters and results are taken from fixed item positions. From them it builds the
 * instrument, a time axis, the filtered channel list, the per-waveform sample counts and the clamp
 * data, and gathers them into PQFactoryParams. Xml2PQData.Builder then assembles the result using
 * the Transients main and sub types.
 */
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.FileType;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Header;
using Elsalix.PowerView.V3.Common.Xml.TransientRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class TransientBuilder : IPQBuilder
    {
        private readonly string _xmlPath;

        public TransientBuilder(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var serializer = XmlSerializerCache<V3.Common.Xml.TransientRecord.Project>.GetInstance();
            V3.Common.Xml.TransientRecord.Project project;
            using (var reader = new StreamReader(_xmlPath))
            {
                project = (V3.Common.Xml.TransientRecord.Project) serializer.Deserialize(reader);
            }

            // Items are read by position: 0 header, 1 parameters, 2 results. The two direct casts
            // throw if the order differs, while the header cast with "as" gives null instead.
            var results = (ProjectRECORDS) project.Items[2];
            var parameters = (ProjectUIF_PARAMS) project.Items[1];
            var header = project.Items[0] as IProjectFILE_HEADER;

            var instrumentBuilder = new PQInstrumentFromXmlBuilder(parameters.INSTRUMENT_DATA, header);
            var instrument = instrumentBuilder.Create();

            // The same builder instance is used here for the sample count and is also handed to
            // the factory.
            var timeAxisBuilder = new CachedPQTimeAxisBuilder(new TransientTimeAxisBuilder(results.RECORD_RESULTS));

            // Sum of the samples of all waveforms. For example, two records with 1024 samples each
            // give 2048.
            var intervalCount = timeAxisBuilder.Create().NumberOfSamples;

            var channelList = new FilteredPQChannelList(results, parameters, instrument);

            var samples = GetSamples(results);

            var clampDataBuilder = new PowerMasterClampDataBuilder(parameters);

            var recordBuilder = new PQRecordBuilder(channelList);

            var factoryParams = PQFactoryParams.StartBuilding()
                .WithDataProperties(new PQDataPropertiesBuilder())
                .WithSiteProperties(new PQSiteBuilder())
                .WithDataSingleRecord(
                    new PQDataSingleRecordBuilder((ulong)intervalCount, parameters, _xmlPath,
                        results.RECORD_RESULTS.Length, samples, clampDataBuilder))
                .WithInstrument(instrument)
                .WithTimeAxis(timeAxisBuilder)
                .WithRecord(recordBuilder)
                .Build();

            var builder = new Xml2PQData.Builder(factoryParams, RecordType.Transients.GetMainType(),
                RecordType.Transients.GetSubType());

            return builder.GetPQData();
        }

        private int[] GetSamples(ProjectRECORDS results)
        {
            var recordResults = results.RECORD_RESULTS;
            var samples = new int[recordResults.Length];
            for (int i = 0; i < recordResults.Length; i++)
            {
                // An unparsable or zero numUsedSamples becomes 1024, the same fallback
                // TransientTimeAxisBuilder uses, so these counts line up with the time axis.
                if (!int.TryParse(recordResults[i].numUsedSamples, out int value) || value == 0) value = 1024;
                samples[i] = value;
            }

            return samples;
        }
    }
}
