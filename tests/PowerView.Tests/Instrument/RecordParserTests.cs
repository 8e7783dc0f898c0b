using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// A made-up VoltScanner download ('R' header, 'D' samples) parsed into a PQ record.
    /// </summary>
    public class RecordParserTests
    {
        private const byte HeaderChecksum = 7;

        /// <summary>
        /// The 'R' echo and its 16-byte header: reference time 2026-01-02 03:04:05, start 10 s later,
        /// periodic mode at 50 Hz / 230 V, 60 s intervals, the record length and the checksum.
        /// </summary>
        private static byte[] Header(int recordLength, bool goodChecksum = true)
        {
            var header = new byte[] { 20, 26, 1, 2, 3, 4, 5, 0, 0, 10, 0x01, 0, 60, (byte)(recordLength >> 8), (byte)recordLength, 0 };
            header[15] = (byte)(HeaderChecksum + 0x52 + header.Take(15).Sum(b => b) + (goodChecksum ? 0 : 1));
            return ScriptedInstrumentPort.Join(new[] { (byte)'R' }, header);
        }

        /// <summary>
        /// One sample: seconds after the reference time, then raw rms, max and min, and the end cookie.
        /// </summary>
        private static byte[] Sample(int seconds, ushort rms, ushort max, ushort min) => new byte[]
        {
            (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds,
            (byte)(rms >> 8), (byte)rms, (byte)(max >> 8), (byte)max, (byte)(min >> 8), (byte)min, 0xFF
        };

        private class Download
        {
            public readonly ScriptedInstrumentPort Port;
            public readonly IParser Parser;
            public readonly List<ParsingErrorEventArgs> Errors = new List<ParsingErrorEventArgs>();
            public IntermediateData[] Entries;
            public PQData Record;
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();

            public Download(bool goodChecksum)
            {
                // Raw 281/294/269 give 230/240/220 V with unit calibration.
                var samples = ScriptedInstrumentPort.Join(Sample(70, 281, 294, 269), Sample(130, 294, 294, 281));
                Port = new ScriptedInstrumentPort(cmd =>
                    cmd[0] == 'R' ? Header(samples.Length, goodChecksum) : cmd[0] == 'D' ? samples : null);
                Port.Open();
                var unit = new CalibConsts { PN12 = 1, PN23 = 1, NG1 = 1 };
                var model = new VoltScannerInstrumentProperties(new VoltScannerCalibConstants(unit, unit), HeaderChecksum);
                Parser = model.GetParser(Port);
                Parser.ParsingError += (s, e) => { Errors.Add(e); Done.Set(); };
                Parser.RecordListDownloaded += (s, e) => { Entries = e.RecordEntryList; Done.Set(); };
                Parser.RecordDownloaded += (s, e) => { Record = e.PQData; Done.Set(); };
            }
        }

        [Fact]
        public void DownloadTurnsSamplesIntoARecord()
        {
            var download = new Download(goodChecksum: true);
            download.Parser.StartRecordListDownload();
            Assert.True(download.Done.Wait(10000));
            Assert.Empty(download.Errors);
            var entry = Assert.Single(download.Entries);
            Assert.Equal(RecordMainType.Trending, entry.Properties.MainType);
            Assert.Equal(60, entry.Settings.IntervalDuration);
            Assert.Equal(230, entry.Settings.NominalVoltage);

            download.Done.Reset();
            download.Parser.StartRecordDownload(new RecordEntryInfo(1));
            Assert.True(download.Done.Wait(10000));
            Assert.Empty(download.Errors);

            var record = Assert.Single(download.Record.PQDataRecords);
            var reference = new DateTime(2026, 1, 2, 3, 4, 5);
            Assert.Equal(new[] { reference.AddSeconds(70), reference.AddSeconds(130) }, record.PQTimeAxis.ActualDateTime);
            Assert.Equal(reference.AddSeconds(10), record.PQRecordProperties.ActualStartTime);
            Assert.Equal(reference.AddSeconds(130), record.PQRecordProperties.ActualStopTime);
            Assert.Equal(2, record.PQRecordProperties.NumberOfIntervals);
            var channel = Assert.Single(record.PQRecord.PQChannels);
            Assert.Equal(QuantityType.Voltage, channel.QuantityInfo.QuantityType);
            Assert.Equal(Unit.Volts, channel.FindMeasurement(IntervalType.Cumulative).UnitInfo.Unit);
            Assert.Equal(new float[] { 230, 240 }, channel.FindMeasurement(IntervalType.Cumulative).AsArray);
            Assert.Equal(new float[] { 240, 240 }, channel.FindMeasurement(IntervalType.RmsMax).AsArray);
            Assert.Equal(new float[] { 220, 230 }, channel.FindMeasurement(IntervalType.RmsMin).AsArray);
            Assert.Same(download.Record.PQSites.Single(), record.PQRecordProperties.ActualSiteUsed);
            download.Parser.Dispose();
            download.Port.Close();
        }

        [Fact]
        public void SecondDownloadHoldsOnlyItsOwnSamples()
        {
            var download = new Download(goodChecksum: true);
            download.Parser.StartRecordListDownload();
            Assert.True(download.Done.Wait(10000));
            for (int i = 0; i < 2; i++)
            {
                download.Done.Reset();
                download.Parser.StartRecordDownload(new RecordEntryInfo(1));
                Assert.True(download.Done.Wait(10000));
            }

            Assert.Empty(download.Errors);
            Assert.Equal(2, Assert.Single(download.Record.PQDataRecords).PQTimeAxis.ActualDateTime.Length);
            download.Parser.Dispose();
            download.Port.Close();
        }

        [Fact]
        public void HeaderWithWrongChecksumIsRefused()
        {
            var download = new Download(goodChecksum: false);
            download.Parser.StartRecordListDownload();
            Assert.True(download.Done.Wait(10000));
            Assert.Equal(ParsingErrorEventArgs.ErrorType.CRCError, Assert.Single(download.Errors).ActualErrorType);
            Assert.Null(download.Entries);
            download.Parser.Dispose();
            download.Port.Close();
        }

        [Fact]
        public void UploadWithAMissingThresholdEchoIsNotReportedAsUploaded()
        {
            // Every byte is echoed but the fourth threshold byte, after 'T', seven date bytes and the settings byte.
            int written = 0;
            var port = new ScriptedInstrumentPort(cmd => ++written == 13 ? null : cmd);
            port.Open();
            var unit = new CalibConsts { PN12 = 1, PN23 = 1, NG1 = 1 };
            var parser = new VoltScannerInstrumentProperties(new VoltScannerCalibConstants(unit, unit), HeaderChecksum).GetParser(port);
            var settings = new VSUploadSettings();
            settings.Settings.Mode = VSMode.Events;
            settings.Events.HighFr = 50.5;
            settings.Events.LowFr = 49.5;
            var errors = new List<ParsingErrorEventArgs>();
            var uploaded = false;
            parser.ParsingError += (s, e) => errors.Add(e);
            // The settings upload is the VoltScanner parser's own, outside IParser.
            parser.GetType().GetEvent("SettingsUploaded").AddEventHandler(parser, (EventHandler)((s, e) => uploaded = true));
            parser.GetType().GetMethod("UploadSettings").Invoke(parser, new object[] { settings });

            Assert.True(SpinWait.SpinUntil(() => errors.Count > 0, 10000));
            parser.Dispose();
            Assert.Equal(ParsingErrorEventArgs.ErrorType.DeviceResponseMissing, Assert.Single(errors).ActualErrorType);
            Assert.False(uploaded);
            port.Close();
        }
    }
}
