/*
 * Deserializes a waveform XML file into PQData of type WaveForm, taking the header, UIF parameters
 * and records from Items 0, 1 and 2. It builds the instrument, a cached time axis, the channel
 * list and the per-record used-sample counts, and passes them to the shared Builder pipeline.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord;
using Elsalix.PowerView.V3.Common.ScalarProcessors;
using Elsalix.PowerView.V3.Common.Xml.WaweformRecord;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Project = Elsalix.PowerView.V3.Common.Xml.WaweformRecord.Project;
using ProjectUIF_PARAMS = Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class WaveformBuilder : IPQBuilder
    {
        private readonly string _xmlPath;

        public WaveformBuilder(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            Project project;
            var serializer = XmlSerializerCache<Project>.GetInstance();
            using (var sr = new StreamReader(_xmlPath))
            {
                project = (Project)serializer.Deserialize(sr);
            }

            var records = (ProjectRECORDS)project.Items[2];
            var uif = (ProjectUIF_PARAMS)project.Items[1];
            var header = project.Items[0] as IProjectFILE_HEADER;

            var instrument = new PQInstrumentFromXmlBuilder(uif.INSTRUMENT_DATA, header).Create();

            // Always true here, and passed to both the time-axis builder and the channel list so
            // that both work in the same mode.
            const bool previewFile = true;

            // The sample count is read from this cached builder, and the same instance is later
            // passed to WithTimeAxis.
            var cachedPQTimeAxisBuilder = new CachedPQTimeAxisBuilder(new WaveformTimeAxisBuilder(records.RECORD_RESULTS, previewFile));

            var numberOfsamples = cachedPQTimeAxisBuilder.Create().NumberOfSamples;

            var waveformChannelList = new WaveformChannelList(
                records,
                uif,
                previewFile,
                instrument);

            var numUsedSamplesPerCycle = new List<int>();

            // One count per record result, parsed with int.Parse, so a non-numeric numUsedSamples
            // throws, and the list length equals RECORD_RESULTS.Length, which is passed alongside.
            foreach (var recordResult in records.RECORD_RESULTS)
            {
                numUsedSamplesPerCycle.Add(int.Parse(recordResult.numUsedSamples));
            }

            var powerMasterClampDataBuilder = new PowerMasterClampDataBuilder(uif);
            
            var pqData = new Builder(PQFactoryParams.StartBuilding()
                .WithDataProperties(new PQDataPropertiesBuilder())
                .WithSiteProperties(new PQSiteBuilder())
                .WithDataSingleRecord(new PQDataSingleRecordBuilder(
                    (ulong)numberOfsamples,
                    uif,
                    _xmlPath,
                    records.RECORD_RESULTS.Length,
                    numUsedSamplesPerCycle.ToArray(),
                    numUsedSamplesPerCycle.ToArray(),
                    powerMasterClampDataBuilder))
                .WithInstrument(instrument)
                .WithTimeAxis(cachedPQTimeAxisBuilder)
                .WithRecord(new PQRecordBuilder(waveformChannelList))
                .Build(), RecordType.WaveForm.GetMainType(), RecordType.WaveForm.GetSubType()).GetPQData();

            return pqData;
        }
    }
}
