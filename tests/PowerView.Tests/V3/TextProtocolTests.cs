/*
 * Runs the Commandor's command queue against a scripted port whose Peer function answers each
 * command. A directory listing goes through DirCmd and then StringEntry2FileEntry. The resulting
 * entry feeds ReadFileCmd, and a delete the peer refuses checks the error path. Commands finish
 * through callbacks, so Run blocks on an event until the callback fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Utils;
using PowerView.Tests.Instrument;
using Xunit;

namespace PowerView.Tests.V3
{
    /// <summary>
    /// The ~CMD;ARGS text protocol through the program's Commandor: a directory listing and a file
    /// read answered by a peer written here, and a command the peer refuses.
    /// </summary>
    public class TextProtocolTests
    {
        /// <summary>
        /// Forty bytes of file content; the cast keeps only the low byte of i*7.
        /// </summary>
        private static readonly byte[] RecordBytes = Enumerable.Range(0, 40).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>The instrument side: answers ~SD;DIR, ~SD;F_READ and refuses anything else.</summary>
        private static byte[] Peer(byte[] command)
        {
            var text = Encoding.ASCII.GetString(command);
            // A command must match exactly, including its \n\r ending; every answer uses the same
            // terminator.
            if (text == "~SD;DIR\n\r")
                return Encoding.ASCII.GetBytes(
                    "R0010GEN.REC 40 1 '2024-03-05 10:00:00' '2024-03-05 11:00:00' '10 min'\n\r" +
                    "NOTES.TXT 12 1\n\r" +
                    "OK\n\r");
            if (text.StartsWith("~SD;F_READ;7;"))
            {
                var crc = new CrcCalculator().ComputeChecksum(RecordBytes);
                // The read answer is OK, the byte count, then ! with the content's CRC as four
                // upper-case hex digits; the raw bytes follow. For 40 bytes the header starts
                // OK;40;!.
                var header = Encoding.ASCII.GetBytes("OK;" + RecordBytes.Length + ";!" + crc.ToString("X4") + "\n\r");
                return header.Concat(RecordBytes).ToArray();
            }
            return Encoding.ASCII.GetBytes("ERROR\n\r");
        }

        /// <summary>
        /// Passes a completion callback to enqueue, waits up to five seconds for it, and returns
        /// the value it received; a timeout fails the test.
        /// </summary>
        private static T Run<T>(Commandor commandor, Action<Action<T>> enqueue)
        {
            T result = default(T);
            using (var done = new ManualResetEventSlim())
            {
                enqueue(r => { result = r; done.Set(); });
                Assert.True(done.Wait(5000), "the command did not finish");
            }
            return result;
        }

        [Fact]
        public void DirectoryListingAndFileReadOverTheTextProtocol()
        {
            var port = new ScriptedInstrumentPort(Peer);
            port.Open();
            using (var commandor = new Commandor(port, new Queue<ICommand>(), new BinaryQueue()))
            {
                commandor.StartCommandor();

                var listing = Run<string[]>(commandor, ok =>
                    commandor.EnqueueCommand(new DirCmd(new UsableFileEntrySpecification()) { FinishedCallbackSuccess = ok }));
                var entry = new StringEntry2FileEntry().Create(listing).Single();
                Assert.Equal("R0010GEN.REC", entry.FileName);
                Assert.Equal(40, entry.FileSize);

                var read = Run<ReadFileArgs>(commandor, ok =>
                    commandor.EnqueueCommand(new ReadFileCmd(new FileEntryTransferParams(entry, 0, 7, 512, 0)) { FinishedCallbackSuccess = ok }));
                Assert.Equal(RecordBytes, read.Data.ToArray());
                // Both the data and the CRC must match what the peer sent, so the header's CRC is
                // carried through to ReadFileArgs.
                Assert.Equal(new CrcCalculator().ComputeChecksum(RecordBytes), read.Crc);

                // A refused command ends in its error callback, and the queue goes on.
                var refused = Run<bool>(commandor, done =>
                    commandor.EnqueueCommand(new DelCmd("R0099GEN.REC") { FinishedCallbackError = _ => done(true), FinishedCallbackSuccess = _ => done(false) }));
                Assert.True(refused);
            }
            // The port is closed only after the Commandor has been disposed.
            port.Close();
        }
    }
}
