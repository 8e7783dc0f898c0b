/*
 * Builds the PQData for a general record from an intermediate XML file in several passes over that
 * file. First it reads the header and parameters without the records and builds the instrument. It
 * then runs an analysis pass for time points, flags and the first record, and a normalization pass
 * that writes measurement data under the temp directory. The PQData skeleton is serialized, merged
 * with the streamed channels and time axis, and read back. The 10-second frequency channel and
 * flicker flags are then added, and the result is repaired. The read-progress callback is shared:
 * channel reading and the frequency pass count against one total.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class ComplexGeneralRecordPQBuilder : IPQBuilder
    {
        private readonly IFileVersionNormalizer _normalizer;
        private readonly string _intermediateXmlPath;
        private readonly ProgressCallbacksParams _callbacksParams;
        private readonly string _tmpDir;

        public ComplexGeneralRecordPQBuilder(
            IFileVersionNormalizer normalizer,
            string intermediateXmlPath,
            ProgressCallbacksParams callbacksParams,
            string tmpDir)
        {
            _normalizer = normalizer;
            _intermediateXmlPath = intermediateXmlPath;
            _callbacksParams = callbacksParams;
            _tmpDir = tmpDir;
        }

        public PQData GetPQData()
        {
            // Both files go in the temp directory under random names: recordXmlPath receives the
            // serialized skeleton, and backupPath receives the merged document that is
            // deserialized back.
            var backupPath = Path.Combine(_tmpDir, Path.GetRandomFileName());
            var recordXmlPath = Path.Combine(_tmpDir, Path.GetRandomFileName());

            var project = new NoRecordsGeneralRecordXmlDeserializer(_intermediateXmlPath).Deserialize();
            var uifParams = project.GetUifParams();

            var instrument = new PQInstrumentFromXmlBuilder(uifParams.INSTRUMENT_DATA, project.GetFileHeader()).Create();

            // The analysis pass reports progress with a total of 0, while the later normalization
            // pass passes the number of time points.
            var analyzer = new RecordAnalyzer(
                new CallbackDecorator<XRecordResultsWrapper>(
                    new AnalyzerEnumerator(_intermediateXmlPath),
                    0,
                    _callbacksParams.AnalyzeProgressCallback));

            // A FILE_VERSION that does not parse as an integer (for example "abc") falls back to
            // 0, and 0 is what gets normalized.
            if (!project.GetFileHeader().FILE_VERSION.TryParseInt(out int intVer))
            {
                intVer = 0;
            }

            var version = _normalizer.Normalize(intVer);

            var analysisInfo = analyzer.Analyze(version); // Analyzing can go wrong(eg. zero records in xml file), so we are checking it then.
            // The axis data is taken from the same analyzer instance after the analysis pass has
            // run.
            var axisDataProvider = ((ITimeAxisDataProvider)analyzer).GetData();
            var axisBuilder = new CachedPQTimeAxisBuilder(new GeneralRecordAxisBuilder(axisDataProvider));

            // No first element means the analysis found no records. The result then has no
            // channels and an empty time axis, and skips normalization, merging, frequency and
            // flag mapping.
            if (analysisInfo.FirstElement == null)
            {
                return new SimpleGeneralRecordBuilder(
                    instrument,
                    project,
                    new EmptyXChannelProvider(),
                    new GeneralRecordAxisBuilder(Enumerable.Empty<DateTime>()),
                    _intermediateXmlPath).GetPQData();
            }

            var mapContainers = new GeneralMapContainerBuilder(
                analysisInfo.FirstElement, 
                uifParams, 
                instrument).Build();

            // The totals from the map containers are stored back on analysisInfo because the
            // normalizer receives analysisInfo and the progress totals below use TotalChannels.
            analysisInfo.TotalMeasurements = mapContainers.TotalMeasurements;
            analysisInfo.TotalChannels = mapContainers.TotalChannels;

            // This is a second pass over the same XML, with progress counted against the number of
            // time points.
            var normalizer = new MeasurementNormalizer(
                new MeasurementInfoEnumerator(
                    new CallbackDecorator<XRecordResultsWrapper>(
                        new XRecordResultsWrapperEnumerator(_intermediateXmlPath),
                        analysisInfo.TimeData.Count(),
                        _callbacksParams.NormalizeProgressCallback),
                    mapContainers),
                analysisInfo,
                _tmpDir);

            // The feeder is disposed when the block exits, including on the return, so every step
            // that reads channel data (building, merging, saving) must stay inside it.
            using (var dataReader = new TmpDataFeeder(normalizer.Normalize(), analysisInfo.TimeData.Count()))
            {
                IMeasurementBuilder builder = new NormalMeasurementBuilder(dataReader);

                // The progress total is channels plus time points. For example, with 40 channels
                // and 100 time points the total is 140, and the frequency pass below continues
                // counting from 40 toward the same 140.
                var xchannelProvider = new CallbackChannelProviderWrapper(
                    new XChannelProvider(mapContainers, builder),
                    analysisInfo.TotalChannels + analysisInfo.TimeData.Count(),
                    _callbacksParams.ReadProgressCallback);

                var simpleBuilder = new SimpleGeneralRecordBuilder(
                    instrument,
                    project,
                    xchannelProvider,
                    axisBuilder,
                    _intermediateXmlPath);

                PQData data = simpleBuilder.GetPQData();

                var serializer = new PQDataFileSerializer();

                var pqDataFile = new PQDataFile(data);

                serializer.XmlSerialize(recordXmlPath, pqDataFile);

                // The merger combines the serialized skeleton at recordXmlPath with the streamed
                // channels and the time axis.
                var merger = new SkeletonIntermediateMerger(xchannelProvider, axisBuilder.Create().AsXStreamingElement(), recordXmlPath);

                merger.Get().Save(backupPath);

                data = serializer.XmlDeserialize(backupPath).PQData;

                // Frequencies event.
                var frequencyConverter = new Frequency10SIntermediate2Pq(
                    _intermediateXmlPath, 
                    _callbacksParams.ReadProgressCallback, 
                    analysisInfo.TotalChannels, 
                    analysisInfo.TotalChannels + analysisInfo.TimeData.Count(),
                    version);

                PQMeasurement freqs = frequencyConverter.Get();

                // The frequency channel is added only when the pass found at least one value, and
                // only to the first record. It is set both as the 10-second intervals and in the
                // channel list.
                if (freqs.AsArray.Any())
                {
                    // Frequency is a whole-system quantity (PhaseTypeProvider), judged as Totals.
                    var newFreq = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals), freqs);

                    data.PQDataRecords[0].PQRecord.PQVoltageQualityData.Frequency10sIntervals = newFreq;
                    data.PQDataRecords[0].PQRecord.AddChannel(newFreq);
                }

                MapFlags(data, analysisInfo);

                // Repair runs last, after frequency and flags are in place.
                var repairer = new PQDataRepair(data);
                data = repairer.Repair();

                return data;
            }
        }

        /// <summary>
        /// Copies the analysis flags onto the first record. In each flicker channel, the
        /// measurement with no interval type carries flags: its values are truncated to int and set
        /// as flags on every measurement of the channel, and then it is removed. For example,
        /// values 0, 1.0, 0 become flags 0, 1, 0.
        /// </summary>
        private static void MapFlags(PQData data, RecordAnalysisInfo info)
        {
            data.PQDataRecords[0].PQRecord.Flags = info.FlagData.ToArray();
            foreach (var ch in data.PQDataRecords[0].PQRecord.GetChannels(x => x.IsQuantityFlicker))
            {
                var longIntervalFromRecord = ch.PQMeasurements.FirstOrDefault(x => !x.IntervalTypeSpecified);
                foreach (var interval in ch.PQMeasurements)
                {
                    if (longIntervalFromRecord != null)
                    {
                        interval.SetFlags(
                            longIntervalFromRecord.AsArray.Select(x => (int)x).ToArray());
                    }
                }

                ch.PQMeasurements.Remove(longIntervalFromRecord);
            }
        }
    }
}
