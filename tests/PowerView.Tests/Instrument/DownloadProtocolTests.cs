using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Xunit;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// The binary download protocol of InstrumentConnection against an in-memory instrument:
    /// echo, length, 0x4000-byte blocks with CRC16, NORE/BUSY and the stop request.
    /// </summary>
    public class DownloadProtocolTests
    {
        private const ushort DL = 0x444C, DE = 0x4445;
        private static readonly byte[] StopReply = { 0x1B, 0x1B, (byte)'e', (byte)'r', (byte)'r', (byte)'!' };

        /// <summary>
        /// A model that echoes commands and downloads records block by block, as PQ100 and later do.
        /// </summary>
        private class BlockModel : IInstrumentProperties
        {
            public uint BlockSize => 0x4000;
            public string FriendlyName => "block model";
            public TypeCode RecordBlockDataLengthType => TypeCode.UInt32;
            public TypeCode RecordDataLengthType => TypeCode.UInt32;
            public TypeCode RecordListDataLengthType => TypeCode.UInt16;
            public bool ReturnsCommandEcho => true;
            public bool CanContainMultipleRecords => true;
            public bool SupportsPartialBlockDownload => true;
            public bool SupportsVoltageEventGroups => false;
            public bool SupportsOnlineSnapshot => false;
            public bool SupportsStopRequest => true;
            public bool SupportsRemoteConfiguration => false;
            public TypeCode GetLengthType(InstrumentCommand c) =>
                c == InstrumentCommand.DownloadRecordList ? TypeCode.UInt16 : TypeCode.UInt32;
            public ushort GetCommandCode(InstrumentCommand c) =>
                c == InstrumentCommand.DownloadRecordList ? DE : DL;
        }

        private static byte[] Block(byte[] data, bool goodCrc = true)
        {
            var crc = Conversion.GetCRC16(data);
            if (!goodCrc) crc ^= 0x5555;
            return ScriptedInstrumentPort.Join(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length },
                data, ScriptedInstrumentPort.Word(crc));
        }

        private class Session : IDisposable
        {
            public readonly PortWrapper Wrapper;
            public ScriptedInstrumentPort Port => (ScriptedInstrumentPort)Wrapper;
            public readonly InstrumentConnection Connection;
            public readonly List<byte> Data = new List<byte>();
            public readonly List<ParsingErrorEventArgs.ErrorType> Errors = new List<ParsingErrorEventArgs.ErrorType>();
            private readonly ManualResetEventSlim _changed = new ManualResetEventSlim();

            public Session(Func<byte[], byte[]> instrument) : this(new ScriptedInstrumentPort(instrument))
            {
            }

            public Session(PortWrapper port)
            {
                Wrapper = port;
                Wrapper.Open();
                Connection = new InstrumentConnection(Wrapper, new BlockModel());
                Connection.NewRawDataReceived += (s, e) => { lock (Data) Data.AddRange(e.DataReceived); _changed.Set(); };
                Connection.ParsingError += (s, e) => { lock (Errors) Errors.Add(e.ActualErrorType); _changed.Set(); };
            }

            public bool WaitFor(Func<bool> condition)
            {
                var end = DateTime.Now.AddSeconds(10);
                while (!condition() && DateTime.Now < end)
                {
                    _changed.Wait(50);
                    _changed.Reset();
                }
                return condition();
            }

            public void Dispose()
            {
                Connection.Dispose();
                Wrapper.Close();
            }
        }

        [Fact]
        public void RecordIsDownloadedInBlocksAndEndsWithTheDummyCrc()
        {
            var record = Enumerable.Range(0, 0x4000 + 100).Select(i => (byte)(i * 7)).ToArray();
            using (var s = new Session(cmd =>
            {
                var (main, rec, blk) = ScriptedInstrumentPort.Parse(cmd);
                var part = record.Skip((blk - 1) * 0x4000).Take(0x4000).ToArray();
                return ScriptedInstrumentPort.Join(cmd, Block(part));
            }))
            {
                Assert.True(s.Connection.TrySendRecordRequest(2, 20000));
                Assert.True(s.WaitFor(() => s.Data.Count >= record.Length + 2));

                Assert.Equal(record.Concat(new byte[] { 0xC1, 0xCE }), s.Data);
                Assert.Equal(new[] { (DL, (ushort)3, (ushort)1), (DL, (ushort)3, (ushort)2) },
                    s.Port.Commands.Select(ScriptedInstrumentPort.Parse).ToArray());
                Assert.Empty(s.Errors);
            }
        }

        [Fact]
        public void BlockWithWrongCrcIsRequestedAgainAndFailsAfterTheRetries()
        {
            var block = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            var sent = 0;
            using (var once = new Session(cmd => ScriptedInstrumentPort.Join(cmd, Block(block, sent++ > 0))))
            {
                Assert.True(once.Connection.TrySendRecordRequest(0, 20000));
                Assert.True(once.WaitFor(() => once.Data.Count >= block.Length + 2));
                Assert.Equal(block, once.Data.Take(block.Length));
                Assert.All(once.Port.Commands.Select(ScriptedInstrumentPort.Parse), c => Assert.Equal((DL, (ushort)1, (ushort)1), c));
                Assert.Equal(2, once.Port.Commands.Count);
            }

            using (var always = new Session(cmd => ScriptedInstrumentPort.Join(cmd, Block(block, false))))
            {
                Assert.True(always.Connection.TrySendRecordRequest(0, 20000));
                Assert.True(always.WaitFor(() => always.Errors.Count > 0));
                Assert.Equal(ParsingErrorEventArgs.ErrorType.CrcFailed, always.Errors[0]);
                Assert.Empty(always.Data);
                Assert.Equal(6, always.Port.Commands.Count);
            }
        }

        [Fact]
        public void CapturedSessionIsReplayedFromItsFile()
        {
            var folder = Path.GetDirectoryName(UserFolders.GetTemporaryBinFilePath("probe"));
            var before = Directory.GetFiles(folder, "*.bin");
            var list = Enumerable.Range(0, 40).Select(i => (byte)(i * 3)).ToArray();
            using (var live = new Session(new ScriptedInstrumentPort(cmd =>
                ScriptedInstrumentPort.Join(cmd, ScriptedInstrumentPort.Word((ushort)list.Length), list), capture: true)))
            {
                Assert.True(live.Connection.TrySendRecordListRequest());
                Assert.True(live.WaitFor(() => live.Data.Count >= list.Length));
            }
            var capture = Directory.GetFiles(folder, "*.bin").Except(before).Single();

            var replayParameters = new SimulatedCommunicationParameters(capture) { DataLoggingMode = CommunicationParameters.LoggingMode.None };
            using (var replay = new Session(new PortWrapperFactory(replayParameters).CreatePortWrapper()))
            {
                Assert.IsType<BinaryLogWrapper>(replay.Wrapper);
                Assert.True(replay.Connection.TrySendRecordListRequest());
                Assert.True(replay.WaitFor(() => replay.Data.Count >= list.Length));
                Assert.Equal(list, replay.Data);
            }
            File.Delete(capture);
        }

        [Fact]
        public void RecordListIsDownloadedOverTheIntranetLink()
        {
            var list = Enumerable.Range(0, 12).Select(i => (byte)(i + 1)).ToArray();
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var instrument = System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var command = new byte[6];
                    for (var read = 0; read < 6;)
                        read += stream.Read(command, read, 6 - read);
                    var reply = ScriptedInstrumentPort.Join(command, ScriptedInstrumentPort.Word((ushort)list.Length), list);
                    stream.Write(reply, 0, reply.Length);
                    Thread.Sleep(500);
                    return command;
                }
            });

            var parameters = new IntranetCommunicationParameters("localhost", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port)
            {
                DataLoggingMode = CommunicationParameters.LoggingMode.None
            };
            using (var s = new Session(new PortWrapperFactory(parameters).CreatePortWrapper()))
            {
                Assert.True(s.Connection.TrySendRecordListRequest());
                Assert.True(s.WaitFor(() => s.Data.Count >= list.Length));
                Assert.Equal(list, s.Data);
                Assert.Equal(DE, ScriptedInstrumentPort.Parse(instrument.Result).main);
            }
            listener.Stop();
        }

        [Fact]
        public void IntranetLinkOpensAgainAfterMoreThanTenTimedOutOpens()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start(0);
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            // Once the accept queue is full, further connects stay unanswered until they time out.
            var waiting = Enumerable.Range(0, 3).Select(i => new System.Net.Sockets.TcpClient()).ToList();
            waiting.ForEach(c => c.BeginConnect(System.Net.IPAddress.Loopback, port, null, null));
            Thread.Sleep(200);

            var errors = 0;
            using (var wrapper = new IntranetPortWrapper(100) { CommunicationParameters = new IntranetCommunicationParameters("localhost", port) { DataLoggingMode = CommunicationParameters.LoggingMode.None } })
            {
                wrapper.CommunicationError += (sender, e) => errors++;
                for (var i = 0; i < 11; i++)
                    wrapper.Open();
                Assert.Equal(11, errors);

                waiting.ForEach(c => c.Close());
                // The queued connection is taken first, so the next connect is answered at once.
                var accepted = new List<System.Net.Sockets.TcpClient>();
                while (listener.Pending())
                    accepted.Add(listener.AcceptTcpClient());
                wrapper.Open();
                Assert.Equal(11, errors);
                Assert.True(wrapper.ReadyToSendReceive);
                wrapper.Close();
                listener.Stop();
                accepted.ForEach(c => c.Close());
            }
        }

        [Theory]
        [InlineData("NORE", ParsingErrorEventArgs.ErrorType.InstrumentEmpty)]
        [InlineData("BUSY", ParsingErrorEventArgs.ErrorType.InstrumentBusy)]
        [InlineData("ERR!", ParsingErrorEventArgs.ErrorType.InstrumentErr)]
        public void InstrumentRefusalAfterTheCommandEchoIsAnError(string reply, ParsingErrorEventArgs.ErrorType expected)
        {
            using (var s = new Session(cmd => ScriptedInstrumentPort.Join(cmd.Take(2).ToArray(), Encoding.ASCII.GetBytes(reply))))
            {
                Assert.True(s.Connection.TrySendRecordListRequest());
                Assert.True(s.WaitFor(() => s.Errors.Count > 0));
                Assert.Equal(expected, s.Errors[0]);
                Assert.Empty(s.Data);
            }
        }

        [Fact]
        public void CommandGivenDuringAStopRequestIsSentOnceTheInstrumentStops()
        {
            var list = Enumerable.Range(0, 10).Select(i => (byte)i).ToArray();
            using (var s = new Session(cmd =>
            {
                if (cmd.All(b => b == 0x1B)) return StopReply;
                var (main, rec, blk) = ScriptedInstrumentPort.Parse(cmd);
                if (main != DE) return null; // the first request gets no answer
                return ScriptedInstrumentPort.Join(cmd, ScriptedInstrumentPort.Word((ushort)list.Length), list);
            }))
            {
                Assert.True(s.Connection.TrySendRecordRequest(0, 20000));
                Assert.True(s.WaitFor(() => s.Port.Commands.Count == 1));
                s.Connection.SendStopRequest();
                Assert.True(s.Connection.TrySendRecordListRequest());
                Assert.True(s.WaitFor(() => s.Data.Count >= list.Length));

                Assert.Equal(list, s.Data);
                Assert.Equal(new byte[] { 0x1B, 0x1B, 0x1B, 0x1B, 0x1B, 0x1B }, s.Port.Commands[1]);
                Assert.Equal(DE, ScriptedInstrumentPort.Parse(s.Port.Commands[2]).main);
            }
        }
    }
}
