/*
 * Drives WriteSettingsBatch through a running Commandor against a scripted port whose replies come
 * from an in-memory card, then reads back what the card stored. The Card answers each command the
 * port sends. An F_WRITE header arms it to treat the next transmission as raw data, which it
 * appends to a MemoryStream and acknowledges with a byte count. Each test waits on an event that
 * either finish callback sets, so an error also ends the wait. The stored bytes are then
 * deserialized as a Project so their fields can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml.Header;
using PowerView.Tests.Instrument;
using Xunit;
using Encoding = System.Text.Encoding;
using ProjectUIF_PARAMS = Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS;

namespace PowerView.Tests.V3Common
{
    /// <summary>
    /// The V3 remote configuration's settings upload (job 17): WriteSettingsBatch writes SETTINGS.XML
    /// in blocks with their checksums through the text protocol and then has the instrument load it.
    /// </summary>
    public class SettingsUploadTests
    {
        /// <summary>The instrument's memory card side of F_OPEN, F_WRITE (READY, then the bytes), F_CLOSE and PARAMS;LOAD.</summary>
        private sealed class Card
        {
            /// <summary>
            /// Receives every data byte the card accepts, in arrival order; the tests rewind it and
            /// deserialize it as the uploaded SETTINGS.XML.
            /// </summary>
            public readonly MemoryStream Settings = new MemoryStream();
            /// <summary>
            /// Byte count announced by the last F_WRITE header; while nonzero, the next call to
            /// Answer is treated as data rather than as a command.
            /// </summary>
            private int _expected;
            public bool Loaded;
            /// <summary>Bytes of the first block the card leaves unwritten, acknowledging only the rest.</summary>
            public int ShortFirstWrite;

            public byte[] Answer(byte[] bytes)
            {
                // Every reply ends in "\n\r", the same pair the incoming command is trimmed of
                // below.
                string Reply(string text) => text + "\n\r";
                if (_expected > 0)
                {
                    // Drops the last ShortFirstWrite bytes of the block and acknowledges only what
                    // was kept: with 1024 announced and ShortFirstWrite 100, it stores 924 bytes
                    // and replies OK;924. Zeroing ShortFirstWrite afterwards shortens only the
                    // first data block.
                    Settings.Write(bytes, 0, bytes.Length - ShortFirstWrite);
                    var count = _expected - ShortFirstWrite;
                    ShortFirstWrite = 0;
                    _expected = 0;
                    return Encoding.ASCII.GetBytes(Reply("OK;" + count));
                }
                var command = Encoding.ASCII.GetString(bytes).TrimEnd('\n', '\r');
                var parts = command.Split(';');
                // The open must name write mode and SETTINGS.XML exactly; the 1 in the reply
                // matches the field that later F_WRITE and F_CLOSE commands must carry.
                if (command == "~SD;F_OPEN;W;SETTINGS.XML") return Encoding.ASCII.GetBytes(Reply("OK;1"));
                if (command.StartsWith("~SD;F_WRITE;1;"))
                {
                    // parts[3] is the announced block length, the field after the 1; int.Parse
                    // throws if it is not a number.
                    _expected = int.Parse(parts[3]);
                    return Encoding.ASCII.GetBytes(Reply("READY"));
                }
                if (command.StartsWith("~SD;F_CLOSE;1")) return Encoding.ASCII.GetBytes(Reply("OK;1"));
                // Loading an empty card is answered with ERROR, so Loaded also shows that data
                // arrived.
                if (command == "~PARAMS;LOAD") { Loaded = Settings.Length > 0; return Encoding.ASCII.GetBytes(Reply(Loaded ? "OK" : "ERROR")); }
                // Any command not matched above is answered with ERROR.
                return Encoding.ASCII.GetBytes(Reply("ERROR"));
            }
        }

        [Fact]
        public void SettingsAreWrittenInBlocksAndLoaded()
        {
            var settings = new Project
            {
                Items = new object[]
                {
                    new ProjectFILE_HEADER { FILE_VERSION = "312" },
                    // Long enough for more than one 1024-byte block.
                    new ProjectUIF_PARAMS { CONNECTION = "5", NOMINAL_VOLTAGE = "230", cname = new string('x', 1500) }
                }
            };
            var card = new Card();
            var port = new ScriptedInstrumentPort(card.Answer);
            port.Open();
            var finished = false;
            using (var commandor = new Commandor(port, new Queue<ICommand>(), new BinaryQueue()))
            using (var done = new ManualResetEventSlim())
            {
                commandor.StartCommandor();
                // Only the success callback sets finished; the error callback just releases the
                // wait, so the assertion on finished separates the two outcomes.
                var batch = new WriteSettingsBatch(commandor.CommandQueue, () => settings, 1)
                {
                    FinishedCallbackSuccess = () => { finished = true; done.Set(); },
                    FinishedCallbackError = () => done.Set()
                };
                batch.Start();
                // The ten-second limit keeps a stalled upload from blocking the test run.
                Assert.True(done.Wait(10000), "the upload did not finish");
            }
            port.Close();

            Assert.True(finished);
            Assert.True(card.Loaded);
            // More than one F_WRITE header shows that the 1500-character name forced the file into
            // several blocks.
            Assert.True(port.Commands.Count(c => Encoding.ASCII.GetString(c).StartsWith("~SD;F_WRITE;1;")) > 1);
            // Writing left the stream at its end, so it is rewound before deserializing.
            card.Settings.Position = 0;
            var uploaded = (Project)XmlSerializerCache<Project>.GetInstance().Deserialize(card.Settings);
            Assert.Equal("230", ((ProjectUIF_PARAMS)uploaded.Items[1]).NOMINAL_VOLTAGE);
        }

        /// <summary>
        /// The card writes and acknowledges fewer bytes than the first block holds; the upload goes
        /// on from the first byte not acknowledged, so the card's file is the whole settings file.
        /// </summary>
        [Fact]
        public void BytesTheCardDidNotAcknowledgeAreSentAgain()
        {
            var settings = new Project { Items = new object[] { new ProjectFILE_HEADER { FILE_VERSION = "312" },
                new ProjectUIF_PARAMS { CONNECTION = "5", NOMINAL_VOLTAGE = "230", cname = new string('x', 1500) } } };
            // Only the first data block is cut short, by 100 bytes; later blocks are stored whole.
            var card = new Card { ShortFirstWrite = 100 };
            var port = new ScriptedInstrumentPort(card.Answer);
            port.Open();
            using (var commandor = new Commandor(port, new Queue<ICommand>(), new BinaryQueue()))
            using (var done = new ManualResetEventSlim())
            {
                commandor.StartCommandor();
                new WriteSettingsBatch(commandor.CommandQueue, () => settings, 1) { FinishedCallbackSuccess = done.Set, FinishedCallbackError = done.Set }.Start();
                Assert.True(done.Wait(10000), "the upload did not finish");
            }
            port.Close();

            Assert.True(card.Loaded);
            card.Settings.Position = 0;
            var uploaded = (Project)XmlSerializerCache<Project>.GetInstance().Deserialize(card.Settings);
            // The full 1500-character name is read back only if the 100 unacknowledged bytes were
            // sent again in their place.
            Assert.Equal(new string('x', 1500), ((ProjectUIF_PARAMS)uploaded.Items[1]).cname);
        }
    }
}
