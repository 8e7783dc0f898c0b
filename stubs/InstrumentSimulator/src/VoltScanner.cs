// Stand-in for the VoltScanner, not a device: the single-byte protocol of Instrument VoltScannerParser and the VoltScanner
// detection, answered from the memory folder:
//   VSCALIB.BIN   the 16 calibration bytes sent after 'K' in reply to 'W'
//   VSHEADER.BIN  the record header without its checksum (15 bytes, or 27 in events mode: bit 0 of byte 10 clear);
//                 its last two bytes, the record length, are set from VSDATA.BIN
//   VSDATA.BIN    the recorded packets sent in reply to 'D'
//   VSUPLOAD.BIN  written with the settings the program uploads after 'T'
using System;
using System.IO;
using System.Linq;

namespace InstrumentSimulator
{
    internal class VoltScanner
    {
        private readonly Link _link;
        private readonly InstrumentMemory _memory;

        public VoltScanner(Link link, InstrumentMemory memory)
        {
            _link = link;
            _memory = memory;
        }

        private byte[] Read(string name)
        {
            var path = _memory.PathOf(name);
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>
        /// Byte sum modulo 256 (VoltScannerNativeMethods.GetChecksum).
        /// </summary>
        private static byte Sum(byte[] data)
        {
            return (byte)data.Aggregate(0, (s, b) => s + b);
        }

        public void Run()
        {
            while (true)
            {
                _link.WaitFor(1);
                var request = _link.Take(1)[0];
                switch ((char)request)
                {
                    case 'W':
                        _link.Send(new[] { (byte)'K' }.Concat(Read("VSCALIB.BIN").Take(16)).ToArray());
                        break;
                    case 'R':
                        // Echo, header, checksum = calibration checksum + 'R' + header bytes (TransitionRecListEchoReceived).
                        var header = Read("VSHEADER.BIN");
                        var length = Read("VSDATA.BIN").Length;
                        if (header.Length >= 2)
                        {
                            header[header.Length - 2] = (byte)(length >> 8);
                            header[header.Length - 1] = (byte)length;
                        }
                        var checksum = (byte)(Sum(Read("VSCALIB.BIN").Take(16).ToArray()) + 0x52 + Sum(header));
                        _link.Send(new[] { request }.Concat(header).Concat(new[] { checksum }).ToArray());
                        break;
                    case 'D':
                        _link.Send(Read("VSDATA.BIN"));
                        break;
                    case 'T':
                        Upload();
                        break;
                }
            }
        }

        /// <summary>
        /// 'T', seven time bytes, the settings byte, then seven thresholds (events mode) or the interval (periodics,
        /// bit 0 set), two bytes each; every byte is echoed (SendAndWaitEcho).
        /// </summary>
        private void Upload()
        {
            _link.Send(new[] { (byte)'T' });
            var received = new System.Collections.Generic.List<byte>();
            var expected = 8;
            while (received.Count < expected)
            {
                if (!_link.WaitFor(1, 5000))
                    return;
                var b = _link.Take(1)[0];
                received.Add(b);
                _link.Send(new[] { b });
                if (received.Count == 8)
                    expected = 8 + ((b & 0x01) != 0 ? 2 : 14);
            }
            File.WriteAllBytes(_memory.PathOf("VSUPLOAD.BIN"), received.ToArray());
            Console.WriteLine("settings uploaded ({0} bytes)", received.Count);
        }
    }
}
