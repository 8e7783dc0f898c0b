/*
 * Downloads one general record end to end from the simulator process over a local TCP port. The
 * test writes the simulator's memory folder, holding an instrument description and one record
 * file, then starts the simulator. It drives InstrumentDataProvider through detection, the record
 * list and the record download, in that order, with each step answered by an event. All handlers
 * share one event, so each phase resets it before starting and waits until its own event or an
 * error event fires.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using PowerView.Tests.Updater;
using Xunit;
using static PowerView.Tests.V3Common.RecordFileTests;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// Download through the ~CMD;ARGS text protocol (job 13) from the instrument stand-in
    /// (stubs/InstrumentSimulator, protocol=pv) over TCP on this machine: detection, the record
    /// list (~SD;DIR) and the record's file read and converted into the PQ model.
    /// </summary>
    public class DownloadTests
    {
        [Fact]
        public void RecordOfTheTextProtocolInstrumentDownloadsIntoThePQModel()
        {
            // A random folder under the temp path serves as the simulator's memory; finally
            // removes it with everything in it.
            var memory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(memory);
            try
            {
                // Key=value lines the simulator reads to describe the instrument it answers as.
                File.WriteAllText(Path.Combine(memory, "INSTRUMENT.TXT"),
                    "protocol=pv\nmodel=MI 2892\nserial=20123456\nfirmware=1.0.1584\nhardware=2.0\ndealer=0\nname=Power Master\nfileVersion=312\nprotocolVersion=3\n");
                // One general record with three intervals, in the file layout StandInRecord
                // writes.
                StandInRecord(memory, "R0001GEN_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00' '10 min'",
                    GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));
                // The simulator is started with the quoted folder and the port to listen on;
                // disposing the server ends it.
                using (var standIn = new StandInServer("InstrumentSimulator.exe", port => $"\"{memory}\" {port}"))
                using (var done = new ManualResetEventSlim())
                {
                    var provider = new InstrumentDataProvider(new PortWrapperFactory(new IntranetCommunicationParameters("localhost", standIn.Port)));
                    InstrumentDetectedEventArgs detected = null;
                    RecordListDownloadedEventArgs list = null;
                    PQData downloaded = null;
                    provider.InstrumentDetected += (s, e) => { detected = e; done.Set(); };
                    // Error events also release the wait, so a failure shows at once as a null
                    // result rather than a timeout.
                    provider.InstrumentModelError += (s, e) => done.Set();
                    provider.RecordListDownloaded += (s, e) => { list = e; done.Set(); };
                    provider.RecordsDownloaded += (s, e) => { downloaded = e.PQData; done.Set(); };
                    provider.ParserError += (s, e) => done.Set();
                    provider.Initialize();
                    provider.DetectInstrumentModel();
                    Assert.True(done.Wait(30000) && detected != null, "no instrument detected");

                    done.Reset();
                    provider.StartRecordListDownload();
                    Assert.True(done.Wait(30000) && list != null, "no record list");
                    var entry = list.RecordEntryList.Single();

                    done.Reset();
                    // Only the entry number, name and size come from the list; the site name and
                    // the undefined PQ type are supplied here.
                    provider.StartRecordsDownload(new[] { new RecordEntryInfo(entry.EntryNumber, entry.Name, entry.FileSize, "site", PQType.Undefined, 0, 0) }, false);
                    Assert.True(done.Wait(60000) && downloaded != null, "the record did not download");
                    provider.Close();

                    var record = downloaded.PQDataRecords.Single();
                    // The three intervals fall at minutes 10, 20 and 30, as written in the record.
                    Assert.Equal(new[] { 10, 20, 30 }, record.PQTimeAxis.ActualDateTime.Select(t => t.Minute));
                    // Phase 1's RmsMax is each u1 plus 2: 230, 232 and 228 become 232, 234 and
                    // 230.
                    Assert.Equal(new float[] { 232, 234, 230 },
                        record.PQRecord.PQChannels.Single(c => c.QuantityInfo.PhaseNumber == 1).FindMeasurement(IntervalType.RmsMax).AsArray);
                }
            }
            finally
            {
                Directory.Delete(memory, true);
            }
        }
    }
}
