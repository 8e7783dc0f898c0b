/*
 * Feeds ModelParser a scripted instrument that answers only one command, with an info reply whose
 * firmware and build numbers are chosen per case. Each case checks which InstrumentProperties type
 * ModelDetected reports. It also checks that the detected definition keeps the firmware byte and
 * the serial number from the reply.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// Model detection: the instrument's info reply ("RH") picks the model by firmware and build.
    /// </summary>
    public class InstrumentDetectionTests
    {
        /// <summary>
        /// Pads with NUL characters to a fixed field width, and s must fit in size because nothing
        /// is cut off. The info block adds up to 16 + 10 + 10 + 20 + 6 + 2 = 64 bytes, with the
        /// firmware last.
        /// </summary>
        private static byte[] Text(string s, int size) => Encoding.ASCII.GetBytes(s.PadRight(size, '\0'));

        /// <summary>
        /// INSTDATA (64 bytes, hardware and firmware as version x 10) and INSTDATA_EXT (function,
        /// build, spare; little-endian words).
        /// </summary>
        private static byte[] InstrumentInfo(byte firmware, ushort build) => ScriptedInstrumentPort.Join(
            Text("Maker", 16), Text("0001", 10), Text("Analyser", 10), Text("", 20),
            new byte[] { 0, 0, 12, 14, 5, 120 }, new byte[] { 20, firmware },
            new byte[] { 0, 0, (byte)build, (byte)(build >> 8), 0, 0 });

        [Theory]
        [InlineData(95, 0, typeof(PQ92InstrumentProperties))]
        [InlineData(105, 0, typeof(PQ100InstrumentProperties))]
        [InlineData(112, 500, typeof(PQ110InstrumentProperties))]
        [InlineData(115, 700, typeof(PQ110_690InstrumentProperties))]
        [InlineData(121, 0, typeof(PQ120InstrumentProperties))]
        public void InstrumentInfoSelectsTheModel(byte firmware, ushort build, Type expected)
        {
            // Commands with any other main code get null, meaning no reply. The info reply is the
            // echoed command followed by the info bytes.
            var port = new ScriptedInstrumentPort(cmd =>
                ScriptedInstrumentPort.Parse(cmd).main == 0x5248 ? ScriptedInstrumentPort.Join(cmd, InstrumentInfo(firmware, build)) : null);
            port.Open();
            var detected = new ManualResetEventSlim();
            InstrumentProperties model = null;
            var parser = new ModelParser(port);
            // The handler stores the model before setting the event, so the asserts read it only
            // after Wait returns true.
            parser.ModelDetected += (s, e) => { model = e.InstrumentModel; detected.Set(); };

            parser.StartInstrumentDetection();

            Assert.True(detected.Wait(10000));
            Assert.IsType(expected, model);
            // FirmwareVersionSimple holds the raw byte, for example 112 in the third case.
            Assert.Equal(firmware, (int)model.PQInstrumentDefinition.FirmwareVersionSimple);
            Assert.Equal("0001", model.PQInstrumentDefinition.SerialNumber);
            port.Close();
        }
    }
}
