/*
 * Reads an emeter XML project from the given path, hands its file header, UIF parameters and
 * records to a generic Builder set up through PQFactoryParams, and then corrects the first
 * record's actual start and stop times from its scalar values. The instrument is built straight
 * away from the instrument data and file header. Channels come from the records through
 * FilteredChannelList, and the clamp data builder made from the UIF parameters goes into the
 * single-record builder together with the XML path.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.EmeterRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class EmeterBuilder : IPQBuilder
    {
        private readonly string _xmlPath;

        public EmeterBuilder(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var serializer = XmlSerializerCache<Xml.EmeterRecord.Project>.GetInstance();

            Xml.EmeterRecord.Project project;
            // The reader is disposed as soon as deserialization ends, so the file is closed before
            // any building starts.
            using (var stream = new StreamReader(_xmlPath))
            {
                project = (Xml.EmeterRecord.Project)serializer.Deserialize(stream);
            }

            var fileHeader = project.FILE_HEADER;
            var uifParams = project.UIF_PARAMS;
            var results = project.RECORDS;

            var instrument = new PQInstrumentFromXmlBuilder(uifParams.INSTRUMENT_DATA, fileHeader).Create();
            var channelList = new FilteredChannelList(results);
            var pmClampDataBuilder = new PowerMasterClampDataBuilder(uifParams);

            // Both the main and sub record type are Emeter; the time axis comes from
            // DummyTimeAxisBuilder rather than from the XML.
            var builder = new Builder(PQFactoryParams
                            .StartBuilding()
                            .WithDataProperties(new PQDataPropertiesBuilder())
                            .WithSiteProperties(new PQSiteBuilder())
                            .WithDataSingleRecord(new PQDataSingleRecordBuilder(uifParams, _xmlPath, pmClampDataBuilder))
                            .WithInstrument(instrument)
                            .WithTimeAxis(new DummyTimeAxisBuilder())
                            .WithRecord(new PQRecordBuilder(channelList))
                           .Build(),
                RecordMainType.Emeter, RecordSubType.Emeter);

            
            
            var data = builder.GetPQData();

            // Runs after GetPQData because it overwrites record times that the generic builder has
            // already set.
            ModifyStartStopTime(data);

            return data;
        }

        /// <summary>
        /// The start is taken from the first scalar in window 0 and the stop from the latest end
        /// over all scalars; First and Max throw when there are no scalars or no window-0 scalar.
        /// </summary>
        private void ModifyStartStopTime(PQData data)
        {
            // Only the first record is adjusted; any later records keep the times the generic
            // builder gave them.
            var record = data.PQDataRecords.First();
            var startTime = record.PQRecord.PQAllScalars.First(x => x.Window == 0).StartTime;
            // The stop is the latest end over every window, so it can come from a later window
            // than the one the start is taken from.
            var endTime = record.PQRecord.PQAllScalars.Max(x => x.EndTime);
            record.PQRecordProperties.ActualStartTime = startTime;
            record.PQRecordProperties.ActualStopTime = endTime;


        }
    }
}
