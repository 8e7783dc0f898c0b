// Stand-in for the power-quality instrument, not a device: a console program that listens on a localhost TCP port
// and plays one instrument for the program's own protocol code (Connections InstrumentConnection and SimplePort, Instrument parsers,
// RemoteConfiguration, V3.Common Commands), serving a folder as the instrument's memory. Every answer is computed from
// the files in that folder and from what the program sends; the byte formats follow the callers named in each file.
//
//   mono InstrumentSimulator.exe <memory folder> [port]
//
// The folder's INSTRUMENT.TXT (key=value lines) says which instrument it is: "protocol=pq" (the binary download
// protocol of the PQ92..PQ120 family, and the PQ110 remote configuration when fw is 110..119), "protocol=pv" (the
// ~CMD;ARGS text protocol of V3.Common) or "protocol=voltscanner". The port defaults to 7373, the program's
// Connection.Port setting; the program reaches it through its Connection.Hostname setting (localhost).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace InstrumentSimulator
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: InstrumentSimulator <memory folder> [port]");
                return 1;
            }
            var memory = new InstrumentMemory(Path.GetFullPath(args[0]));
            var port = args.Length > 1 ? int.Parse(args[1]) : 7373;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Instrument stand-in ({0}) serving {1} on localhost:{2}", memory.Protocol, memory.Folder, port);

            var state = new SharedState();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Console.WriteLine("connected {0}", client.Client.RemoteEndPoint);
                new Thread(() => Serve(client, memory, state)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, InstrumentMemory memory, SharedState state)
        {
            using (var link = new Link(client))
            {
                try
                {
                    switch (memory.Protocol)
                    {
                        case "pq":
                            new PqInstrument(link, memory, state).Run();
                            break;
                        case "pv":
                            new PvInstrument(link, memory, state).Run();
                            break;
                        case "voltscanner":
                            new VoltScanner(link, memory).Run();
                            break;
                        default:
                            Console.Error.WriteLine("INSTRUMENT.TXT: unknown protocol '{0}'", memory.Protocol);
                            break;
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
            Console.WriteLine("disconnected");
        }
    }

    /// <summary>
    /// What the instrument keeps between connections: the running recorders and the clock offset.
    /// </summary>
    internal class SharedState
    {
        public readonly object Lock = new object();
        /// <summary>PQ110 recorder code of the running recorder ("00" = stopped).</summary>
        public string PqRecorder = "00";
        /// <summary>Text-protocol recorder states by recorder key (1 general, 2 waveform, 3 transients, 4 emeter).</summary>
        public readonly int[] PvRecorders = new int[5];
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public int TimeZoneMinutes;
        public int GpsRtc;

        public DateTime Now
        {
            get { return DateTime.Now + ClockOffset; }
        }
    }

    /// <summary>
    /// The memory folder and its INSTRUMENT.TXT identity.
    /// </summary>
    internal class InstrumentMemory
    {
        public const string IdentityFile = "INSTRUMENT.TXT";
        private readonly Dictionary<string, string> _identity = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Folder { get; }

        public InstrumentMemory(string folder)
        {
            Folder = folder;
            foreach (var line in File.ReadAllLines(Path.Combine(folder, IdentityFile)))
            {
                var trimmed = line.Trim();
                var eq = trimmed.IndexOf('=');
                if (trimmed.StartsWith("#") || eq < 0)
                    continue;
                _identity[trimmed.Substring(0, eq).Trim()] = trimmed.Substring(eq + 1).Trim();
            }
        }

        public string Protocol
        {
            get { return Get("protocol", "pq").ToLowerInvariant(); }
        }

        public string Get(string key, string fallback = "")
        {
            string value;
            return _identity.TryGetValue(key, out value) ? value : fallback;
        }

        public int GetInt(string key, int fallback = 0)
        {
            int value;
            return int.TryParse(Get(key), out value) ? value : fallback;
        }

        public string PathOf(string name)
        {
            return Path.Combine(Folder, Path.GetFileName(name));
        }
    }

    /// <summary>
    /// One TCP connection: a reader thread collects incoming bytes, the protocol thread takes them.
    /// </summary>
    internal class Link : IDisposable
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly List<byte> _input = new List<byte>();
        private bool _closed;

        public Link(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
            new Thread(ReadLoop) { IsBackground = true }.Start();
        }

        private void ReadLoop()
        {
            var buffer = new byte[65536];
            try
            {
                int n;
                while ((n = _stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (_input)
                    {
                        for (var i = 0; i < n; i++)
                            _input.Add(buffer[i]);
                        Monitor.PulseAll(_input);
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (_input)
            {
                _closed = true;
                Monitor.PulseAll(_input);
            }
        }

        public int Count
        {
            get { lock (_input) return _input.Count; }
        }

        public byte Peek(int index)
        {
            lock (_input) return _input[index];
        }

        /// <summary>
        /// Waits until <paramref name="count"/> bytes are buffered; false when the link closed or the wait timed out.
        /// </summary>
        public bool WaitFor(int count, int timeoutMs = Timeout.Infinite)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            lock (_input)
            {
                while (_input.Count < count)
                {
                    if (_closed)
                        throw new IOException("link closed");
                    var left = timeoutMs == Timeout.Infinite ? Timeout.Infinite : (int)(end - DateTime.Now).TotalMilliseconds;
                    if (timeoutMs != Timeout.Infinite && left <= 0)
                        return false;
                    Monitor.Wait(_input, left);
                }
                return true;
            }
        }

        public byte[] Peek(int offset, int count)
        {
            lock (_input) return _input.GetRange(offset, count).ToArray();
        }

        public byte[] Take(int count)
        {
            lock (_input)
            {
                var result = _input.GetRange(0, count).ToArray();
                _input.RemoveRange(0, count);
                return result;
            }
        }

        /// <summary>
        /// True when six ESC bytes in a row, the stop request, are waiting in the input.
        /// </summary>
        public bool StopRequested()
        {
            lock (_input)
            {
                var run = 0;
                foreach (var b in _input)
                {
                    run = b == 0x1B ? run + 1 : 0;
                    if (run == 6)
                        return true;
                }
                return false;
            }
        }

        public void Send(byte[] data)
        {
            _stream.Write(data, 0, data.Length);
        }

        public void Send(string ascii)
        {
            Send(System.Text.Encoding.ASCII.GetBytes(ascii));
        }

        public void Dispose()
        {
            _client.Close();
        }
    }

    /// <summary>
    /// The two CRC16 variants the program checks: polynomial 0x1021 fed most significant bit first, starting at 0 for
    /// the binary download protocol (Connections Conversion.GetCRC16 and the parsers' running CRC) and at 0xFFFF for the text
    /// protocol (V3.Common Utils/CrcCalculator).
    /// </summary>
    internal static class Crc16
    {
        public static ushort Compute(byte[] data, ushort start)
        {
            return Compute(data, 0, data.Length, start);
        }

        public static ushort Compute(byte[] data, int offset, int count, ushort start)
        {
            var crc = start;
            for (var i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
