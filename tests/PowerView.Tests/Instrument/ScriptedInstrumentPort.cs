using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Connections;

namespace PowerView.Tests.Instrument
{
    /// <summary>
    /// An in-memory port: every command the program writes goes to a script that plays the
    /// instrument, and the script's reply comes back as received data.
    /// </summary>
    internal class ScriptedInstrumentPort : PortWrapper
    {
        private readonly Func<byte[], byte[]> _instrument;
        private readonly ConcurrentQueue<byte[]> _replies = new ConcurrentQueue<byte[]>();
        private bool _open;

        public readonly List<byte[]> Commands = new List<byte[]>();

        /// <param name="capture">Records the traffic to a capture file, as the program does by default.</param>
        public ScriptedInstrumentPort(Func<byte[], byte[]> instrument, bool capture = false)
        {
            _instrument = instrument;
            CommunicationParameters = new Elsalix.PowerView.Connections.CommunicationParameters
            {
                DataLoggingMode = capture ? Elsalix.PowerView.Connections.CommunicationParameters.LoggingMode.DiskBinary
                                          : Elsalix.PowerView.Connections.CommunicationParameters.LoggingMode.None
            };
        }

        protected override byte[] ReadInputBytes()
        {
            var all = new List<byte>();
            while (_replies.TryDequeue(out var part))
                all.AddRange(part);
            if (all.Count == 0)
                Thread.Sleep(1);
            return all.ToArray();
        }

        protected override void ClosePort() { _open = false; }
        protected override bool IsOpen => _open;
        protected override void ClearBuffers() { while (_replies.TryDequeue(out _)) { } }
        protected override bool OpenDevice(ICommunicationParameters commParameters) { return _open = true; }
        public override int WatchdogTimeMs => 2000;

        protected override bool WriteToPort(byte[] buffer)
        {
            lock (Commands)
                Commands.Add(buffer);
            var reply = _instrument(buffer);
            if (reply != null && reply.Length > 0)
                _replies.Enqueue(reply);
            return true;
        }

        public static byte[] Word(ushort value) => new[] { (byte)(value >> 8), (byte)value };

        public static byte[] Join(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        /// <summary>
        /// The (record, block) words of a six-byte command.
        /// </summary>
        public static (ushort main, ushort record, ushort block) Parse(byte[] command) =>
            ((ushort)(command[0] << 8 | command[1]), (ushort)(command[2] << 8 | command[3]), (ushort)(command[4] << 8 | command[5]));
    }
}
