using System;
using System.IO;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.Base;
using Xunit;
using static PowerView.Tests.V3Common.RecordFileTests;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// Import from a folder or memory card (job 14) as the import window drives it: the provider's
    /// fake file system lists the records of the folder, and downloading the general record brings
    /// the record's events and alarms files into the same PQ data set. The record files are in the
    /// layout of the native converter stand-in (stubs/NativeXmlConverter, built into bin/).
    /// </summary>
    public class ImportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ImportTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void FolderWithGeneralEventsAndAlarmsFilesImportsAsOneRecord()
        {
            StandInRecord(_dir, "R0001GEN_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00' '10 min'",
                GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));
            string Transition(int sec, int from, int to, string data) =>
                "<TRANSITION><TIME_STAMP>" + Time(21, sec) + "</TIME_STAMP><PHASE_NUMBER>1</PHASE_NUMBER><TRANSITION_FROM_EVENT_TYPE_ID>" + from +
                "</TRANSITION_FROM_EVENT_TYPE_ID><TRANSITION_TO_EVENT_TYPE_ID>" + to + "</TRANSITION_TO_EVENT_TYPE_ID>" + data + "</TRANSITION>";
            StandInRecord(_dir, "R0001EVT_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00'",
                "<Project>" + Settings("") + "<INFORMATION><NUMBER>1</NUMBER></INFORMATION><TRANSITIONS>" + Transition(7, 1, 2, "") +
                Transition(9, 2, 1, "<DATA><DIP><MIN_VALUE>187.5</MIN_VALUE></DIP></DATA>") + "</TRANSITIONS></Project>");
            string Alarm(int sec, int state) =>
                "<TRANSITION><TIME_STAMP>" + Time(25, sec) + "</TIME_STAMP><STATE_ID>" + state + "</STATE_ID><SETTINGS><QUANTITY><ID>0</ID>" +
                "<PARAMETER>0</PARAMETER><PHASE_ID>8</PHASE_ID></QUANTITY><QUANTITY_VALUE>49.5</QUANTITY_VALUE><TRIGGER_DURATION>1</TRIGGER_DURATION>" +
                "</SETTINGS><QUANTITY_VALUE>49.2</QUANTITY_VALUE></TRANSITION>";
            StandInRecord(_dir, "R0001ALM_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00'",
                "<Project><FILE_HEADER><FILE_VERSION>312</FILE_VERSION></FILE_HEADER><TRANSITIONS>" + Alarm(0, 2) + Alarm(30, 3) + "</TRANSITIONS></Project>");

            var imported = ImportTheOneEntry(out var entry);
            // Only the general record is offered; its events and alarms files come with it.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), entry.Properties.ActualStartTime);

            var record = imported.PQDataRecords.Single();
            Assert.Equal(3, record.PQTimeAxis.ActualDateTime.Length);
            // The voltage-quality bounds rest on the nominal voltage the record's settings carry.
            Assert.Equal(230, record.PQRecordProperties.ActualSettingsUsed.NominalVoltage);
            // The record comes in its own site, as a downloaded one does, so the data tree places it under a site.
            Assert.Same(imported.PQSites.Single(), record.PQRecordProperties.ActualSiteUsed);
            var model = new Elsalix.PowerView.Presentation.PresentationModel(imported, false);
            Assert.Same(record, model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).Single().ActualData);
            var dip = record.PQRecord.PQEventGroups.SelectMany(g => g.SubEvents).Single();
            Assert.Equal(EventType.Dip, dip.Type);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 21, 7), dip.StartTime);
            var alarm = record.PQRecord.PQAlarms.Single();
            Assert.Equal(QuantityType.Frequency, alarm.QuantityInfo.QuantityType);
            Assert.Equal(TimeSpan.FromSeconds(30), alarm.EndTime - alarm.StartTime);
        }

        /// <summary>
        /// A general record with an inrush file and a signalling events file: both come into the
        /// imported data set, the inrush record once.
        /// </summary>
        [Fact]
        public void InrushAndSignallingEventsFilesBothImportWithTheirGeneralRecord()
        {
            const string info = "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00'";
            StandInRecord(_dir, "R0001GEN_2024-3-5-AAA0FW.REC", info + " '10 min'", GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));
            StandInRecord(_dir, "R0001INR_2024-3-5-AAA0FW.REC", info, "<Project>" + Settings("<WAVE_RECORD_PARAMS><START_TIME>" + Time(5) +
                "</START_TIME><TRIG_TIME>" + Time(5) + "</TRIG_TIME><END_TIME>" + Time(6) + "</END_TIME><DURATION>1</DURATION></WAVE_RECORD_PARAMS>") +
                "<RECORDS><RECORD_RESULTS><type>1</type><U>230</U><I>5</I><timeEnd>" + Time(5, 1) + "</timeEnd></RECORD_RESULTS></RECORDS></Project>");
            StandInRecord(_dir, "R0001SIG_2024-3-5-AAA0FW.REC", info, "<Project>" +
                Settings("<SIGNALING><SIGNAL1><f>316.6</f></SIGNAL1><SIGNAL2><f>1060</f></SIGNAL2></SIGNALING>") +
                "<RECORDS><SIGNALLING_RECORD><SIGNALLING_PARAMS><FLAG>0</FLAG><TRIGGER>0</TRIGGER><TIME_FIRST_PACKET>" + Time(12) +
                "</TIME_FIRST_PACKET></SIGNALLING_PARAMS><SIGNALLING_DATA><END_TIME>" + Time(12, 1) + "</END_TIME><flag>0</flag>" +
                string.Concat(new[] { "U1_SIG1", "U1_SIG2", "U2_SIG1", "U2_SIG2", "U3_SIG1", "U3_SIG2" }.Select(u => $"<{u}><U>1.5</U></{u}>")) +
                "</SIGNALLING_DATA></SIGNALLING_RECORD></RECORDS></Project>");

            var imported = ImportTheOneEntry(out _);

            Assert.Equal(2, imported.PQDataRecords.Count);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 5, 0), imported.PQDataRecords[1].PQRecordProperties.ActualStartTime);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 12, 0), imported.PQDataRecords[0].PQRecord.PQSignallingEventGroups.Single().TimeAxis.ActualDateTime[0]);
        }

        [Fact]
        public void SignallingCaptureWithoutPacketsDoesNotDropTheLaterCaptures()
        {
            StandInRecord(_dir, "R0001GEN_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00' '10 min'",
                GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));
            string Capture(int min, string data) =>
                "<SIGNALLING_RECORD><SIGNALLING_PARAMS><FLAG>0</FLAG><TRIGGER>1</TRIGGER><TIME_FIRST_PACKET>" + Time(min) +
                "</TIME_FIRST_PACKET></SIGNALLING_PARAMS><SIGNALLING_DATA>" + data + "</SIGNALLING_DATA></SIGNALLING_RECORD>";
            var packets = "<END_TIME>" + Time(15, 1) + "</END_TIME><flag>0</flag>" +
                          string.Concat(new[] { "U1", "U2", "U3" }.SelectMany(u => new[] { u + "_SIG1", u + "_SIG2" }).Select(n => $"<{n}><U>1.5</U></{n}>"));
            // The capture at 10:12 holds no packets; the one at 10:15 holds one.
            StandInRecord(_dir, "R0001SIG_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00'",
                "<Project>" + Settings("<SIGNALING><SIGNAL1><f>316.6</f></SIGNAL1><SIGNAL2><f>1060</f></SIGNAL2></SIGNALING>") +
                "<RECORDS>" + Capture(12, "") + Capture(15, packets) + "</RECORDS></Project>");

            var imported = ImportTheOneEntry(out _);

            var capture = imported.PQDataRecords.Single().PQRecord.PQSignallingEventGroups.Single();
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0), capture.TimeAxis.ActualDateTime[0]);
        }

        [Fact]
        public void FolderThatCannotBeListedGivesAnEmptyFileList()
        {
            var files = new FileSystemExplorer(Path.Combine(_dir, "gone")).GetFileList(1, new Elsalix.PowerView.V3.Common.Specification.UsableFileSpecification());
            Assert.Empty(files);
        }

        /// <summary>Lists the folder and downloads its one record entry, as the import window does.</summary>
        private PQData ImportTheOneEntry(out IntermediateData entry)
        {
            var provider = new InstrumentDataProvider(null);
            RecordListDownloadedEventArgs list = null;
            PQData imported = null;
            using (var done = new ManualResetEventSlim())
            {
                provider.RecordListDownloaded += (s, e) => { list = e; done.Set(); };
                provider.RecordsDownloaded += (s, e) => { imported = e.PQData; done.Set(); };
                provider.ParserError += (s, e) => done.Set();
                provider.InitFakeFileSystem(_dir, 1, _dir);
                provider.StartRecordListDownload();
                Assert.True(done.Wait(10000), "no record list");
                entry = list.RecordEntryList.Single();

                done.Reset();
                provider.StartRecordsDownload(new[] { new RecordEntryInfo(entry.EntryNumber, entry.Name, entry.FileSize, "site", PQType.Undefined, 0, 0) }, false);
                Assert.True(done.Wait(20000), "the import did not finish");
            }
            return imported;
        }
    }
}
