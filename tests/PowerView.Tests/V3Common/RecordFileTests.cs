using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Native;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Xunit;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// Instrument record files (already converted to XML) turned into the PQ model the way the
    /// import and the download do it: through TransferredFileProcessor, and the alarm file through
    /// its transitions.
    /// </summary>
    public class RecordFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public RecordFileTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        internal static string Time(int min, int sec = 0) =>
            $"<year>2024</year><month>3</month><day>5</day><hour>10</hour><min>{min}</min><sec>{sec}</sec>";

        /// <summary>The record settings every record file carries (wye wiring, 230 V nominal, clamps, no alarms).</summary>
        internal static string Settings(string recordParams) =>
            "<FILE_HEADER><FILE_VERSION>312</FILE_VERSION></FILE_HEADER><UIF_PARAMS><CONNECTION>5</CONNECTION>" +
            "<SYSTEM_FREQUENCY>50</SYSTEM_FREQUENCY><NOMINAL_VOLTAGE>230</NOMINAL_VOLTAGE><SYNCHRONIZATION>1</SYNCHRONIZATION>" +
            string.Concat(new[] { "CLAMP_PH1", "CLAMP_PH2", "CLAMP_PH3", "CLAMP_N" }.Select(c => $"<{c}><NAME>A 1281</NAME><RANGE>1000</RANGE></{c}>")) +
            "<ALARMS><NUM>0</NUM></ALARMS>" + recordParams + "<INSTRUMENT_DATA><instrument_name>PQ</instrument_name>" +
            "<ee_FirmwareVersion>0.9</ee_FirmwareVersion><ee_CalDate>" + Time(0) + "</ee_CalDate></INSTRUMENT_DATA></UIF_PARAMS>";

        /// <summary>A general record: one RECORD_RESULTS per interval (one per line, as the converter writes them).</summary>
        internal static string GeneralRecord(params (int min, double u1, double u2)[] intervals) =>
            "<Project>" + Settings("<RECORD_PARAMS><INTERVAL>600</INTERVAL><START_TIME>" + Time(0) + "</START_TIME></RECORD_PARAMS>" +
                     "<SIGNALING><SIGNAL1><f>316.6</f></SIGNAL1><SIGNAL2><f>1060</f></SIGNAL2></SIGNALING>") +
            "<RECORDS>" + string.Concat(intervals.Select(x =>
                "\n<RECORD_RESULTS><LAST_TIME>" + Time(x.min) + "</LAST_TIME><flag>0</flag><VOLTAGES>" +
                $"<U phase=\"u1\"><rms><min>{x.u1 - 2}</min><max>{x.u1 + 2}</max><rms>{x.u1}</rms></rms></U>" +
                $"<U phase=\"u2\"><rms><min>{x.u2 - 2}</min><max>{x.u2 + 2}</max><rms>{x.u2}</rms></rms></U></VOLTAGES></RECORD_RESULTS>")) +
            "\n</RECORDS></Project>";

        /// <summary>
        /// A record file in the layout of the native converter stand-in (stubs/NativeXmlConverter):
        /// file version, the record info line, the record's XML.
        /// </summary>
        internal static void StandInRecord(string folder, string name, string info, string xml)
        {
            using (var writer = new BinaryWriter(File.Create(Path.Combine(folder, name))))
            {
                writer.Write(312);
                writer.Write(System.Text.Encoding.ASCII.GetBytes(info + "\n" + xml));
            }
        }

        private PQDataSingleRecord Convert(RecordType type, string name, string xml)
        {
            var file = Path.Combine(_dir, name);
            File.WriteAllText(file, xml);
            var processor = new TransferredFileProcessor(new BinToPQDataProcess(type, file, new ProgressCallbacksParams(), null, _dir));
            return processor.Get(file).PQDataRecords[0];
        }

        [Fact]
        public void GeneralRecordBecomesMinMaxAverageMeasurementsPerPhase()
        {
            var record = Convert(RecordType.General, "R0001GEN.XML", GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));

            Assert.Equal(new[] { 10, 20, 30 }, record.PQTimeAxis.ActualDateTime.Select(t => t.Minute));
            var phase2 = record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.Voltage && c.QuantityInfo.PhaseNumber == 2);
            Assert.Equal(PhaseType.Phase, phase2.QuantityInfo.PhaseType);
            float[] Values(IntervalType type) => phase2.PQMeasurements.Single(m => m.IntervalType == type).AsArray;
            Assert.Equal(new float[] { 229, 231, 227 }, Values(IntervalType.RmsMin));
            Assert.Equal(new float[] { 233, 235, 231 }, Values(IntervalType.RmsMax));
            Assert.Equal(new float[] { 231, 233, 229 }, Values(IntervalType.RmsAvg));
        }

        [Fact]
        public void VoltageThdKeepsTheInstrumentsAggregateInPercent()
        {
            // rmsA is the instrument's aggregate, which the Korean V2 voltage THD criterion judges (THDpercV3Avg).
            string U(int phase, int thd) =>
                $"<U phase=\"u{phase}\"><rms><min>228</min><max>232</max><rms>230</rms></rms><thd><max>9</max><rms>8</rms><rmsA>8</rmsA></thd>" +
                $"<thdPr><max>{thd + 1}</max><rms>{thd}</rms><rmsA>{thd}</rmsA></thdPr></U>";
            var record = Convert(RecordType.General, "R0001GEN.XML",
                System.Text.RegularExpressions.Regex.Replace(GeneralRecord((10, 230, 231)), "<VOLTAGES>.*</VOLTAGES>", "<VOLTAGES>" + U(1, 3) + U(2, 4) + "</VOLTAGES>"));

            var thd = record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.VoltageTHD && c.QuantityInfo.PhaseNumber == 2);
            var aggregate = thd.PQMeasurements.Single(m => m.IntervalType == IntervalType.THDpercV3Avg);
            Assert.Equal(Unit.Percent, aggregate.UnitInfo.Unit);
            Assert.Equal(new float[] { 4 }, aggregate.AsArray);
        }

        [Fact]
        public void VoltageThdOfALaterPhaseIsKeptWhenAnEarlierPhaseRecordsNone()
        {
            // Only u2 carries THD; u1 has none.
            var record = Convert(RecordType.General, "R0001GEN.XML", GeneralRecord((10, 230, 231))
                .Replace("</rms></rms></U></VOLTAGES>", "</rms></rms><thd><max>9</max><rms>8</rms><rmsA>8</rmsA></thd></U></VOLTAGES>"));

            var thd = record.PQRecord.PQChannels.Where(c => c.QuantityInfo.QuantityType == QuantityType.VoltageTHD);
            Assert.Equal(new[] { 2 }, thd.Select(c => c.QuantityInfo.PhaseNumber));
        }

        [Fact]
        public void NegativeHarmonicActivePowerTotalsKeepTheAggregatedAverage()
        {
            var record = Convert(RecordType.General, "R0001GEN.XML", GeneralRecord((10, 230, 231))
                .Replace("</VOLTAGES>", "</VOLTAGES><pt><HARMONIC><Pm><min>1</min><max>3</max><avg>2</avg><avgA>4</avgA></Pm></HARMONIC></pt>"));

            var totals = record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.HarmonicActivePowerNegative);
            Assert.Equal(PhaseType.Totals, totals.QuantityInfo.PhaseType);
            Assert.Equal(new float[] { 4 }, totals.PQMeasurements.Single(m => m.IntervalType == IntervalType.RmsAvgAgg).AsArray);
        }

        [Fact]
        public void SignallingAggregatedAverageIsReadFromItsOwnElement()
        {
            var record = Convert(RecordType.General, "R0001GEN.XML", GeneralRecord((10, 230, 231))
                .Replace("</rms></rms></U></VOLTAGES>", "</rms></rms><SIGNALING><SIGNAL1><min>1</min><max>3</max><avg>2</avg><avgA>4</avgA></SIGNAL1></SIGNALING></U></VOLTAGES>"));

            var signal = record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.Signaling);
            Assert.Equal(new float[] { 2 }, signal.PQMeasurements.Single(m => m.IntervalType == IntervalType.RmsAvg).AsArray);
            Assert.Equal(new float[] { 4 }, signal.PQMeasurements.Single(m => m.IntervalType == IntervalType.RmsAvgAgg).AsArray);
        }

        [Fact]
        public void ConversionOfARecordFileCutShortReportsTheFailure()
        {
            var file = Path.Combine(_dir, "R0001GEN_2024-3-5-AAA0FW.REC");
            File.WriteAllBytes(file, new byte[] { 0x38, 0x01 });

            Assert.Throws<EndOfStreamException>(() => new NativeFacade(file).Convert(Path.Combine(_dir, "R0001GEN.XML")));
        }

        [Fact]
        public void WaveformRecordBecomesOneSampledChannelPerPhaseUpToTheSamplesUsed()
        {
            string V(params int[] x) => string.Concat(x.Select(i => $"<v>{i}</v>"));
            var record = Convert(RecordType.WaveForm, "R0002WAV.XML", "<Project>" +
                Settings("<WAVE_RECORD_PARAMS><START_TIME>" + Time(0) + "</START_TIME><TRIG_TIME>" + Time(0) + "</TRIG_TIME><END_TIME>" +
                         Time(1) + "</END_TIME></WAVE_RECORD_PARAMS>") +
                "<RECORDS><RECORD_RESULTS><timeStart>" + Time(0) + "</timeStart><timeStep>0.001</timeStep><numUsedSamples>3</numUsedSamples>" +
                "<VOLTAGES><U phase=\"u1\">" + V(1, 2, 3, 4) + "</U></VOLTAGES><CURRENTS><I phase=\"i1\">" + V(5, 6, 7, 8) + "</I></CURRENTS>" +
                "</RECORD_RESULTS></RECORDS></Project>");

            Assert.Equal(new[] { 0, 1, 2 }, record.PQTimeAxis.ActualDateTime.Select(t => t.Millisecond));
            var current = record.PQRecord.PQChannels.Single(c => c.QuantityInfo.QuantityType == QuantityType.Current);
            Assert.Equal(1, current.QuantityInfo.PhaseNumber);
            Assert.Equal(new float[] { 5, 6, 7 }, current.PQMeasurements.Single().AsArray);
        }

        [Fact]
        public void SnapshotValuesBecomeScalarsPerPhase()
        {
            string Part(string name, string values) =>
                $"<{name}><SCOPE_U/><SCOPE_I/>{values}<HARM_U><v>0</v><v>1</v></HARM_U><HARM_I><v>0</v><v>1</v></HARM_I><INTER_HARM_U/><INTER_HARM_I/></{name}>";
            string Phase(int n, double u, double i) =>
                Part("L" + n, $"<UL>{u}</UL><IL>{i}</IL><POWER_ENERGY><P>{u * i}</P><PF><value>1</value></PF><DPF><value>1</value></DPF></POWER_ENERGY>");
            var record = Convert(RecordType.Snapshot, "R0005SNP.XML", "<Project>" + Settings("<RECORD_PARAMS/>") + "<UIF_RESULTS>" +
                Phase(1, 230, 5) + Phase(2, 231, 6) + Phase(3, 232, 7) + Part("N", "") + Part("L12", "") + Part("L23", "") + Part("L31", "") +
                "<SYM><Up/><Um/><Uo/><Ip/><Im/><Io/></SYM><POWER_ENERGY_TOTAL><PFv/><PFe/><PFpFund/></POWER_ENERGY_TOTAL></UIF_RESULTS></Project>");

            double Scalar(QuantityType type, int phase) =>
                record.PQRecord.PQAllScalars.Single(s => s.QuantityInfo.QuantityType == type && s.QuantityInfo.PhaseType == PhaseType.Phase && s.QuantityInfo.PhaseNumber == phase).Value;
            Assert.Equal(new[] { 230.0, 231, 232 }, new[] { 1, 2, 3 }.Select(n => Scalar(QuantityType.Voltage, n)));
            Assert.Equal(7, Scalar(QuantityType.Current, 3));
        }

        [Fact]
        public void AlarmTransitionsPairIntoAlarmsPerSetting()
        {
            // Setting: voltage (quantity 1) on phase L2 (phase id 1) below 207 V for 0.5 s.
            const string setting = "<SETTINGS><QUANTITY><ID>1</ID><PARAMETER>0</PARAMETER><PHASE_ID>1</PHASE_ID></QUANTITY>" +
                                   "<CONDITION_ID>0</CONDITION_ID><QUANTITY_VALUE>207</QUANTITY_VALUE><TRIGGER_DURATION>0.5</TRIGGER_DURATION></SETTINGS>";
            string Transition(int sec, int state, double value) =>
                "<TRANSITION><TIME_STAMP>" + Time(5, sec) + "</TIME_STAMP><STATE_ID>" + state + "</STATE_ID>" + setting +
                "<QUANTITY_VALUE>" + value + "</QUANTITY_VALUE></TRANSITION>";
            var file = Path.Combine(_dir, "R0004ALM.XML");
            // Out of time order on purpose; a finish with no detection before it is no alarm.
            File.WriteAllText(file, "<Project><FILE_HEADER><FILE_VERSION>312</FILE_VERSION></FILE_HEADER><INFORMATION/><TRANSITIONS>" +
                                    Transition(40, 3, 190.5) + Transition(10, 3, 201) + Transition(20, 2, 206) + "</TRANSITIONS></Project>");

            var alarm = new AlarmsEntryPointXml().Process(file).Single();

            Assert.Equal(new DateTime(2024, 3, 5, 10, 5, 20), alarm.StartTime);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 5, 40), alarm.EndTime);
            Assert.Equal(207, alarm.ThresholdValue);
            Assert.Equal(190.5, alarm.RecordedExtremeValue);
            Assert.Equal(500, alarm.TriggerDelayInMs);
            Assert.Equal(QuantityType.Voltage, alarm.QuantityInfo.QuantityType);
            Assert.Equal(2, alarm.QuantityInfo.PhaseNumber);
        }
    }
}
