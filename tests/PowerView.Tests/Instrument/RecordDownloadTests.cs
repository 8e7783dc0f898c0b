using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using PowerView.Tests.Updater;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// A whole download as the program runs it: the instrument stand-in serves record files made
    /// from Instrument's own native structs, Instrument detects the model over the intranet link and its parser
    /// turns each record type into the PQ model.
    /// </summary>
    public class RecordDownloadTests
    {
        private static readonly Assembly Instrument = typeof(ParserConstants).Assembly;
        private static readonly uint Start = (uint)(new DateTime(2014, 6, 1, 12, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;

        /// <summary>One of Instrument's marshalled structs (PQ92Native/PQ100Native), fields set by dotted path.</summary>
        private static byte[] Native(string type, params object[] fieldValues)
        {
            var t = Instrument.GetType("Elsalix.PowerView.Instrument." + type, true);
            object o = Activator.CreateInstance(t);
            for (int i = 0; i < fieldValues.Length; i += 2)
                o = Set(o, ((string)fieldValues[i]).Split('.'), 0, fieldValues[i + 1]);
            int size = Marshal.SizeOf(t);
            var ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(o, ptr, false);
                var bytes = new byte[size];
                Marshal.Copy(ptr, bytes, 0, size);
                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        private static object Set(object o, string[] path, int i, object value)
        {
            var field = o.GetType().GetField(path[i]);
            field.SetValue(o, i == path.Length - 1 ? Convert.ChangeType(value, field.FieldType) : Set(field.GetValue(o), path, i + 1, value));
            return o;
        }

        private static byte[] Join(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        private static byte[] Words(params int[] values) => values.SelectMany(v => BitConverter.GetBytes((ushort)v)).ToArray();

        /// <summary>A PQ100-or-later analyser's memory: its identity (firmware byte = version x 10), its remote-configuration
        /// lines and one RECnnnn.ENT/.DAT pair per record.</summary>
        internal sealed class Memory : IDisposable
        {
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "pq-memory-" + Guid.NewGuid().ToString("N"));
            private readonly int _firmware;
            private int _count;

            public Memory(int firmware, params string[] remoteConfiguration)
            {
                _firmware = firmware;
                Directory.CreateDirectory(Folder);
                File.WriteAllLines(Path.Combine(Folder, "REMOTE.TXT"), remoteConfiguration);
                File.WriteAllText(Path.Combine(Folder, "INSTRUMENT.TXT"),
                    "protocol=pq\nfirm=Sample Instruments\nserial=12345678\nmodel=QualityBox\nuser=stand-in\n" +
                    "production=2014-05-06 10:00:00\nhw=20\nfw=" + firmware + "\nfunction=0\nbuild=600\n");
            }

            /// <summary>Adds a record: its list item (REC_ENTRY + REC_SPEC) and its body.</summary>
            public void Add(int recType, byte[] body, params object[] specFields)
            {
                _count++;
                // The PQ92's list item has the older layout (PQ92Native), without the build number.
                var layout = _firmware < 100 ? "PQ92Native" : "PQ100Native";
                var entry = Native(layout + "+REC_ENTRY", new object[] { "rec_no", _count, "rec_type", recType,
                    "prgStartTime", Start, "prgStopTime", Start + 3600, "actStartTime", Start, "actStopTime", Start + 3600,
                    "vt", 1, "ct", 1, "meastype", 0x1000, "dptrStart", 0x1000, "dptrEnd", 0x1000 + body.Length,
                    "firm_data", "Sample Instruments", "serial_no", "12345678", "instrument", "QualityBox",
                    "hw_version", 20, "fw_version", _firmware }.Concat(_firmware < 100 ? new object[0] : new object[] { "v10_build_no", 600 }).ToArray());
                var name = Path.Combine(Folder, $"REC{_count:D4}");
                File.WriteAllBytes(name + ".ENT", Join(entry, Native(layout + "+REC_SPEC", specFields)));
                File.WriteAllBytes(name + ".DAT", body);
            }

            public void Dispose() => Directory.Delete(Folder, true);
        }

        private static byte[] RecStart(int recType) =>
            Native("PQ100Native+REC_START", "cookie", 0xDAD0, "rec_no", 1, "time", Start, "rec_type", recType);

        private static byte[] RecEnd(int recType) =>
            Native("PQ100Native+REC_END", "cookie", 0xB1BA, "rec_no", 1, "rec_type", recType);

        /// <summary>The intranet link the connection settings open to the stand-in.</summary>
        internal static PortWrapper OpenLink(StandInServer standIn)
        {
            var port = new PortWrapperFactory(new IntranetCommunicationParameters("localhost", standIn.Port)
                { DataLoggingMode = CommunicationParameters.LoggingMode.None }).CreatePortWrapper();
            port.Open();
            return port;
        }

        /// <summary>Detects the stand-in, downloads the record list and each record, as V3.Common's provider drives the parser.</summary>
        private static List<PQDataSingleRecord> Download(Memory memory)
        {
            using (var standIn = new StandInServer("InstrumentSimulator.exe", port => $"\"{memory.Folder}\" {port}"))
            {
                var port = OpenLink(standIn);
                try
                {
                    InstrumentProperties model = null;
                    var detection = new ModelParser(port);
                    var done = new AutoResetEvent(false);
                    detection.ModelDetected += (s, e) => { model = e.InstrumentModel; done.Set(); };
                    detection.StartInstrumentDetection();
                    Assert.True(done.WaitOne(30000), "model detected");
                    detection.Dispose();

                    var parser = model.GetParser(port);
                    string error = null;
                    IntermediateData[] list = null;
                    var records = new List<PQDataSingleRecord>();
                    parser.ParsingError += (s, e) => { error = e.ActualErrorType + " " + e.ActualParserState + " " + e.AdditionalInfo; done.Set(); };
                    parser.RecordListDownloaded += (s, e) => { list = e.RecordEntryList; done.Set(); };
                    parser.RecordDownloaded += (s, e) => { records.Add(e.PQData.PQDataRecords.Single()); done.Set(); };
                    parser.StartRecordListDownload();
                    Assert.True(done.WaitOne(30000) && error == null, error ?? "record list");
                    for (int i = 0; i < list.Length; i++)
                    {
                        parser.StartRecordDownload(new RecordEntryInfo(i));
                        // Long enough for the parser's own retry after its 30 s watchdog.
                        Assert.True(done.WaitOne(70000), "record " + (i + 1));
                        Assert.True(error == null, "record " + (i + 1) + ": " + error);
                    }
                    return records;
                }
                finally
                {
                    port.Close();
                }
            }
        }

        /// <summary>The REC_SPEC fields of an interval record with the phase voltages U1..U3 selected.</summary>
        private static readonly object[] ThreeVoltages = { "ipRec.ipsel.ph_00", 1, "ipRec.ipsel.ph_10", 1, "ipRec.ipsel.ph_20", 1,
            "ipRec.ipnumber", 2, "ipRec.iplen", 600000, "ipRec.unom", 2300 };

        /// <summary>An interval record: REC_START, per interval its start struct and one value struct per
        /// channel, followed by the interval's CRC16 (PQ100 and later), then REC_END.</summary>
        private static byte[] IntervalRecord(int recType, Func<int, byte[]> intervalStart, Func<int, int, byte[]> channelValues)
        {
            var body = new List<byte>(RecStart(recType));
            for (int interval = 0; interval < 2; interval++)
            {
                var start = intervalStart(interval);
                var data = Join(start, Join(Enumerable.Range(0, 3).Select(ch => channelValues(interval, ch)).ToArray()));
                // A streaming interval starts with two bytes outside its CRC.
                body.AddRange(Join(start.Length == 0 ? new byte[2] : start, data.Skip(start.Length).ToArray(), Words(Conversion.GetCRC16(data))));
            }
            body.AddRange(RecEnd(recType));
            return body.ToArray();
        }

        [Theory]
        [InlineData(105)] // PQ100
        [InlineData(110)] // PQ110
        [InlineData(121)] // PQ120
        public void IntervalRecordsDownloadTheirChannels(int firmware)
        {
            using (var memory = new Memory(firmware))
            {
                // Standard intervals (complexity 1): IP_START, then avg/min/max per channel.
                memory.Add(0x0101, IntervalRecord(0x0101,
                    i => Native("PQ92Native+IP_START", "cookie", 0xDEAD, "time", Start + 600 * i),
                    (i, ch) => Words(1000 + ch, 900, 1100)), ThreeVoltages);

                // Streaming intervals (complexity 0): two leading bytes, then one value per channel.
                memory.Add(0x0100, IntervalRecord(0x0100, i => new byte[0], (i, ch) => Words(1000 + ch)), ThreeVoltages);
                // Extended intervals (complexity 3): IP_START_EXT, then avg/min/max/avg-on per channel.
                memory.Add(0x0103, IntervalRecord(0x0103,
                    i => Native("PQ100Native+IP_START_EXT", "cookie", 0xBEEF, "time", Start + 600 * i),
                    (i, ch) => Words(1000 + ch, 900, 1100, 1000)), ThreeVoltages);
                // EN50160 (main type 3) and flicker (7) intervals: IP_START_PQ with the 10 s frequencies, one value per channel.
                foreach (var recType in new[] { 0x0300, 0x0700 })
                    memory.Add(recType, IntervalRecord(recType,
                        i => Native("PQ100Native+IP_START_PQ", "cookie", 0xBEBA, "time", Start + 600 * i, "freq10sTab_00", 5000),
                        (i, ch) => Words(1000 + ch)), ThreeVoltages);

                var records = Download(memory);

                Assert.Equal(new[] { RecordMainType.IP, RecordMainType.IP, RecordMainType.IP, RecordMainType.IPEn50160Standard, RecordMainType.IPStandardPLT },
                    records.Select(r => r.PQRecordProperties.MainType).ToArray());
                // The PQ110 and later count the 3 s signalling values over the limit per signalling frequency and phase.
                Assert.Equal(firmware < 110 ? 0 : 6, records[3].PQRecord.PQChannels.Where(c => c.QuantityInfo.QuantityType == QuantityType.Signaling3sOverLimitCounter)
                    .Select(c => Localization.GetSymbolPhase(c.QuantityInfo)).Distinct().Count());
                Assert.Equal(new[] { 3, 1, 4, 1, 1 }, records.Select(r => r.PQRecord.PQChannels[0].PQMeasurements.Count).ToArray());
                Assert.All(records, r => Assert.Equal(2, r.PQRecord.PQChannels[2].PQMeasurements[0].AsArray.Length));
                // Streaming intervals carry no times: theirs follow from the record start and the interval length.
                Assert.All(records.Take(3), r => Assert.Equal(2, r.PQTimeAxis.ActualDateTime.Length));
                Assert.Equal(TimeSpan.FromSeconds(600), records[1].PQTimeAxis.ActualDateTime[1] - records[1].PQTimeAxis.ActualDateTime[0]);
            }
        }

        [Fact]
        public void IntervalChannelsCarryTheirQuantitiesUnits()
        {
            using (var memory = new Memory(110))
            {
                // Phase 1's U rms, I rms and P (bits 0, 2 and 6 of its first word: Urms1, Irms1, Passive1).
                memory.Add(0x0101, IntervalRecord(0x0101,
                    i => Native("PQ92Native+IP_START", "cookie", 0xDEAD, "time", Start + 600 * i),
                    (i, ch) => Words(1000 + ch, 900, 1100)), "ipRec.ipsel.ph_00", 0x45, "ipRec.ipnumber", 2, "ipRec.iplen", 600000, "ipRec.unom", 2300);

                var record = Download(memory).Single();

                Assert.Equal(new[] { Unit.Volts, Unit.Amps, Unit.Watts },
                    record.PQRecord.PQChannels.Take(3).Select(c => c.PQMeasurements[0].UnitInfo.Unit).ToArray());
            }
        }

        [Fact]
        public void Pq92RecordsDownload()
        {
            using (var memory = new Memory(95))
            {
                // The PQ92 selects channels by count and rms bits (phase n: word 2n), and sends no interval CRC.
                var voltages = new object[] { "ipRec.ipsel.rms_02", 1, "ipRec.ipsel.rms_04", 1, "ipRec.ipsel.rms_06", 1, "ipRec.rmsChSel", 3,
                    "ipRec.ipnumber", 2, "ipRec.iplen", 600000, "ipRec.unom", 2300 };
                byte[] Intervals(int recType, Func<int, byte[]> start, int[] values) => Join(Native("PQ92Native+REC_START", "cookie", 0xDAD0, "time", Start, "rec_type", recType),
                    Join(Enumerable.Range(0, 2).Select(i => Join(start(i), Join(Enumerable.Range(0, 3).Select(ch => Words(values)).ToArray()))).ToArray()),
                    Native("PQ92Native+REC_END", "cookie", 0xB1BA, "rec_type", recType));
                memory.Add(0x0101, Intervals(0x0101, i => Native("PQ92Native+IP_START", "cookie", 0xDEAD, "time", Start + 600 * i), new[] { 1000, 900, 1100 }), voltages);
                memory.Add(0x0100, Intervals(0x0100, i => new byte[0], new[] { 1000 }), voltages);
                memory.Add(0x0103, Intervals(0x0103, i => Native("PQ92Native+IP_START_EXT", "cookie", 0xBEEF, "time", Start + 600 * i), new[] { 1000, 900, 1100, 1000 }), voltages);
                memory.Add(0x0303, Intervals(0x0303, i => Native("PQ92Native+IP_START_EXT", "cookie", 0xBEEF, "time", Start + 600 * i), new[] { 1000, 900, 1100, 1000 }), voltages);
                memory.Add(0x0200, Join(Native("PQ92Native+REC_START", "cookie", 0xDAD0, "time", Start, "rec_type", 0x0200),
                        Native("PQ92Native+WF_START", "cookie", 0xCECA, "time", Start), Words(Enumerable.Range(0, 2 * 1024).Select(i => i & 0x7FFF).ToArray()),
                        Native("PQ92Native+REC_END", "cookie", 0xB1BA, "rec_type", 0x0200)),
                    "wfRec.sel", 0x11, "wfRec.chNum", 2, "wfRec.len", 1024, "wfRec.wavnumber", 1);
                memory.Add(0x2000, Join(Native("PQ92Native+REC_VEVENT", "cookie", 0xCAFE, "start_time", Start, "end_time", Start + 1, "type", 0x8000, "val", 1800),
                    Native("PQ92Native+REC_END", "cookie", 0xB1BA, "rec_type", 0x2000)));

                var records = Download(memory);

                Assert.Equal(new[] { RecordMainType.IP, RecordMainType.IP, RecordMainType.IP, RecordMainType.IPEn50160Standard, RecordMainType.Transient, RecordMainType.VoltageEventTable },
                    records.Select(r => r.PQRecordProperties.MainType).ToArray());
                Assert.All(records.Take(4), r => Assert.Equal(2, r.PQRecord.PQChannels[2].PQMeasurements[0].AsArray.Length));
                Assert.Equal(1024, records[4].PQRecord.PQChannels[1].PQMeasurements[0].AsArray.Length);
                Assert.Single(records[5].PQRecord.PQEventGroups);
            }
        }

        [Fact]
        public void WaveformRecordDownloadsItsSamples()
        {
            using (var memory = new Memory(110))
            {
                // U1, U2 and I1 selected (sel: voltages in the low nibble, currents in the next), 1024 samples each.
                var samples = Enumerable.Range(0, 3).Select(ch => Words(Enumerable.Range(0, 1024).Select(i => (i * 64 + ch) & 0x7FFF).ToArray()));
                memory.Add(0x0200, Join(RecStart(0x0200), Native("PQ100Native+WF_START", "cookie", 0xCECA, "time", Start, "freq", 65535),
                        Join(samples.ToArray()), RecEnd(0x0200)),
                    "wfRec.sel", 0x13, "wfRec.chNum", 3, "wfRec.len", 1024, "wfRec.wavnumber", 1);

                var record = Download(memory).Single();

                Assert.Equal(RecordMainType.Transient, record.PQRecordProperties.MainType);
                Assert.Equal("Waveform Rms", Localization.GetRecordDescription(record.PQRecordProperties.MainType, record.PQRecordProperties.SubType, record.PQRecordProperties.RecordComplexity));
                Assert.Equal(3, record.PQRecord.PQChannels.Count(c => c.PQMeasurements.Any(m => m.AsArray.Length == 1024)));
            }
        }

        [Fact]
        public void AlarmTableDownloadsItsAlarms()
        {
            using (var memory = new Memory(110))
            {
                var alarms = Enumerable.Range(0, 2).Select(i => Native("PQ100Native+REC_ALARM", "cookie", 0xB0B0, "rec_no", 1,
                    "start_time", Start + 60 * i, "end_time", Start + 60 * i + 5, "chan_no", 1, "val", 2600, "threshold", 2530, "vt", 1, "ct", 1));
                memory.Add(0x4000, Join(Join(alarms.ToArray()), RecEnd(0x4000)));

                var record = Download(memory).Single();

                Assert.Equal(RecordMainType.AlarmTable, record.PQRecordProperties.MainType);
                Assert.Equal(2, record.PQRecord.PQAlarms.Count);
            }
        }

        [Fact]
        public void AlarmOnTheLastCodeOfAPhaseBlockKeepsItsPhase()
        {
            using (var memory = new Memory(110))
            {
                // Code 192 is the last of phase 1's block (33..192): its 63rd interharmonic.
                memory.Add(0x4000, Join(Native("PQ100Native+REC_ALARM", "cookie", 0xB0B0, "rec_no", 1,
                    "start_time", Start, "end_time", Start + 5, "chan_no", 192, "val", 20, "threshold", 10, "vt", 1, "ct", 1), RecEnd(0x4000)));

                var alarm = Download(memory).Single().PQRecord.PQAlarms.Single();

                Assert.Equal(1, alarm.QuantityInfo.PhaseNumber);
                Assert.Equal(63, alarm.QuantityInfo.HarmonicNumber);
            }
        }

        [Fact]
        public void VoltageEventTableDownloadsItsEvents()
        {
            using (var memory = new Memory(110))
            {
                var events = Enumerable.Range(0, 3).Select(i => Native("PQ100Native+REC_VEVENT", "cookie", 0xCAFE, "rec_no", 1,
                    "start_time", Start + 60 * i, "end_time", Start + 60 * i + 1, "type", 0x8000 | 0x80 | 13, "val", 1800 + i, "no", i + 1, "meastype", 0x1000));
                memory.Add(0x2000, Join(events.ToArray()));

                var record = Download(memory).Single();

                Assert.Equal(RecordMainType.VoltageEventTable, record.PQRecordProperties.MainType);
                Assert.Equal(3, record.PQRecord.PQEventGroups.Count);
            }
        }

        /// <summary>A downloaded interval record with the given channels, after the harmonic trend post-processing.</summary>
        private static PQDataSingleRecord ProcessHarmonics(params PQChannel[] channels)
        {
            var record = new PQDataSingleRecord();
            record.PQRecordProperties.MainType = RecordMainType.IP;
            foreach (var channel in channels)
                record.PQRecord.AddChannel(channel);
            ((IPostProcessing)Activator.CreateInstance(Instrument.GetType("Elsalix.PowerView.Instrument.PQ100HarmonicTrendChannels", true))).Process(record);
            return record;
        }

        private static PQChannel Channel(QuantityType type, int harmonic, IntervalType interval, Unit unit, float value) =>
            new PQChannel(new QuantityInfo(type, PhaseType.Phase, 1, IntervalType.Undefined, harmonic), new PQMeasurement(interval, unit, new[] { value }));

        private static PQMeasurement Harmonic(PQDataSingleRecord record, int order, IntervalType interval) =>
            record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.H_Voltage && c.QuantityInfo.HarmonicNumber == order).FindMeasurement(interval);

        [Fact]
        public void PercentHarmonicsGetTheirVoltsFromH1()
        {
            // H3 at 10 % of an H1 of 230 V is 23 V.
            var record = ProcessHarmonics(Channel(QuantityType.H_Voltage, 1, IntervalType.AvgAbs, Unit.Volts, 230),
                Channel(QuantityType.H_Voltage, 3, IntervalType.AvgP, Unit.Percent, 10));

            var h3 = Harmonic(record, 3, IntervalType.AvgAbs);
            Assert.Equal(23, h3.AsArray[0], 3);
            Assert.Equal(Unit.Volts, h3.UnitInfo.Unit);
        }

        [Fact]
        public void H1FollowsFromRmsAndThd()
        {
            // 231 V rms with 5 % THD: H1 = 231 / sqrt(1 + 0.05 * 0.05) = 230.712 V.
            var record = ProcessHarmonics(Channel(QuantityType.Voltage, 0, IntervalType.RmsAvgOn, Unit.Volts, 231),
                Channel(QuantityType.VoltageTHD, 0, IntervalType.CountPerDur90ONE3S, Unit.Percent, 5),
                Channel(QuantityType.H_Voltage, 3, IntervalType.AvgP, Unit.Percent, 10));

            Assert.Equal(230.712, Harmonic(record, 1, IntervalType.AvgAbs).AsArray[0], 3);
            Assert.Equal(23.071, Harmonic(record, 3, IntervalType.AvgAbs).AsArray[0], 3);
        }

        /// <summary>Phase n's vector of a three-phase set with the given zero, positive and negative sequence parts.</summary>
        private static VectorValue Phasor(QuantityType type, int phase, double zero, double positive, double negative)
        {
            double angle = 2 * Math.PI / 3 * (phase - 1);
            return new VectorValue(zero + (positive + negative) * Math.Cos(angle), (negative - positive) * Math.Sin(angle))
                { QuantityInfo = new QuantityInfo(type, PhaseType.Phase, phase) };
        }

        [Fact]
        public void SnapshotSymmetryKeepsEachSequenceUnderItsOwnQuantity()
        {
            var record = new PQDataSingleRecord();
            record.PQRecordProperties.MainType = RecordMainType.WaveformSnapshot;
            record.PQRecordProperties.ActualSettingsUsed = new PQRecordSetting { WiringConfiguration = WiringConfiguration.FourWire };
            // 230 V positive with 23 V zero and 11.5 V negative sequence; 10 A positive with 2 A zero sequence.
            for (int phase = 1; phase <= 3; phase++)
            {
                record.PQRecord.AddVector(Phasor(QuantityType.Voltage, phase, 23, 230, 11.5));
                record.PQRecord.AddVector(Phasor(QuantityType.Current, phase, 2, 10, 0));
            }

            ((IPostProcessing)Activator.CreateInstance(Instrument.GetType("Elsalix.PowerView.Instrument.BaseSymmetry", true))).Process(record);

            double Vector(QuantityType type) => record.PQRecord.PQVectors.Single(v => v.QuantityInfo.QuantityType == type).AbsoluteValue;
            double Scalar(QuantityType type) => record.PQRecord.PQAllScalars.Single(s => s.QuantityInfo.QuantityType == type).Value;
            Assert.Equal(230, Vector(QuantityType.UnbalanceVoltagePositive), 6);
            Assert.Equal(23, Vector(QuantityType.UnbalanceVoltageZero), 6);
            Assert.Equal(10, Vector(QuantityType.UnbalanceCurrentPositive), 6);
            Assert.Equal(2, Vector(QuantityType.UnbalanceCurrentZero), 6);
            Assert.Equal(10, Scalar(QuantityType.UnbalanceVoltageZeroToPositive), 6);
            Assert.Equal(5, Scalar(QuantityType.UnbalanceVoltageNegativeToPositive), 6);
        }

        /// <summary>Line voltages and currents (one sample each) with their rms values after the given stored scalars, no
        /// per-phase powers: the totals come from the three-wire method, here P = 1 and Q = sqrt(3), inductive.</summary>
        private static SmartQUList<ScalarValue> ThreeWireSnapshotScalars(params ScalarValue[] stored)
        {
            var rms = new SmartQUList<ScalarValue>(stored);
            var measurements = new List<ISingleMeasurement>();
            float[] volts = { 1, 0, -1 };
            for (int phase = 1; phase <= 3; phase++)
            {
                foreach (var q in new[] { new QuantityInfo(QuantityType.V, PhaseType.Line, phase), new QuantityInfo(QuantityType.A, PhaseType.Phase, phase) })
                {
                    var measurement = new PQMeasurement(IntervalType.Undefined, q.QuantityType == QuantityType.V ? Unit.Volts : Unit.Amps,
                        new[] { q.QuantityType == QuantityType.V ? volts[phase - 1] : 1f });
                    new PQChannel(q, measurement);
                    measurements.Add(SingleMeasurement.From(measurement));
                    rms.Add(new ScalarValue(q, 1));
                }
            }

            return new BaseRmsValues(null).CalculateScalars(
                new MeasurementData(measurements, new PQRecordSetting { WiringConfiguration = WiringConfiguration.ThreeWire }), rms);
        }

        [Fact]
        public void ThreeWireSnapshotTotalsHaveOnePowerFactor()
        {
            var scalars = ThreeWireSnapshotScalars();

            var factor = Assert.Single(scalars, s => s.QuantityInfo.QuantityType == QuantityType.PowerFactorInductive || s.QuantityInfo.QuantityType == QuantityType.PowerFactorCapacitive);
            Assert.Equal(QuantityType.PowerFactorInductive, factor.QuantityInfo.QuantityType);
            Assert.Equal(0.5, factor.Value, 6);
        }

        [Fact]
        public void SnapshotTotalsAreNotTakenFromStoredPowers()
        {
            // The record already holds its total active power from an earlier calculation, rescaled to kW.
            var scalars = ThreeWireSnapshotScalars(new ScalarValue(QuantityType.ActivePower, PhaseType.Unit, 0.001, Unit.Watts, UnitPrefix.Kilo));

            Assert.Equal(1, scalars.Single(s => s.QuantityInfo.QuantityType == QuantityType.ActivePower && s.UnitInfo.UnitPrefix == UnitPrefix.None).Value, 6);
        }
    }
}
