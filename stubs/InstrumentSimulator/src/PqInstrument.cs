// Stand-in for a PQ92..PQ120 analyser, not a device: the binary download protocol as Connections InstrumentConnection and the
// Instrument parsers speak it, and the PQ110 remote-configuration exchange of RemoteConfiguration (fw 110..119), answered from the memory
// folder:
//   INSTRUMENT.TXT  identity: firm, serial, model, user, production (yyyy-MM-dd HH:mm:ss), hw, fw (version x10),
//                   function, build
//   RECnnnn.ENT     one record-list item (REC_ENTRY followed by REC_SPEC, in the layout of the model's parser)
//   RECnnnn.DAT     the record it describes (the cookie-tagged struct stream, REC_START .. REC_END)
//   FLASH.BIN       the flash dump served as record 0xFFFE;  TESTSEQ.BIN  the test sequence ("DX")
//   REMOTE.TXT      PQ110 only: the current reply line of each remote-configuration code (AL, CT, CN, CL, CO, VE,
//                   SI, VT, RE, IN, TR, WF); updates are written back. II and RS are computed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace InstrumentSimulator
{
    internal class PqInstrument
    {
        private const int BlockSize = 0x4000;
        private const byte Esc = 0x1B;
        // ParserConstants: the codes the program sends ...
        private const ushort DownloadRecord = 0x444C, DownloadEntry = 0x4445, ReadHeader = 0x5248, TestSequence = 0x4458;
        // ... and those it defines but never sends (answered ERR!).
        private static readonly ushort[] UnusedCodes =
            { 0x554C, 0x5545, 0x5748, 0x4644, 0x534E, 0x4944, 0x4657, 0x4857, 0x5544, 0x5444, 0x5646, 0x5653 };
        private static readonly ushort[] UsedCodes = { DownloadRecord, DownloadEntry, ReadHeader, TestSequence };
        // RemoteConfiguration ProtocolPackage: start commands and the recorder codes RS reports for them.
        private static readonly Dictionary<string, string> StartCommands = new Dictionary<string, string>
        {
            { "RA", "01" }, { "IA", "02" }, { "WA", "04" }, { "TA", "08" }
        };
        private static readonly string[] RemoteCodes =
            { "II", "AL", "CT", "CN", "CL", "CO", "VE", "SI", "VT", "RE", "IN", "TR", "WF", "RS", "RA", "IA", "TA", "WA", "TS" };

        private readonly Link _link;
        private readonly InstrumentMemory _memory;
        private readonly SharedState _state;
        private readonly List<byte> _junk = new List<byte>();
        private readonly bool _remoteConfiguration;

        public PqInstrument(Link link, InstrumentMemory memory, SharedState state)
        {
            _link = link;
            _memory = memory;
            _state = state;
            var fw = memory.GetInt("fw");
            _remoteConfiguration = fw >= 110 && fw < 120;
        }

        public void Run()
        {
            while (true)
            {
                _link.WaitFor(1);
                var first = _link.Peek(0);
                if (!CanStartFrame(first))
                {
                    Junk(_link.Take(1));
                    continue;
                }
                // A frame that does not complete within 2 s is not a frame.
                if (!_link.WaitFor(2, 2000))
                {
                    Junk(_link.Take(1));
                    continue;
                }
                var word = (ushort)((first << 8) | _link.Peek(1));
                var swappedWord = (ushort)((_link.Peek(1) << 8) | first);
                if (word == 0x1B1B || UsedCodes.Contains(word) || UsedCodes.Contains(swappedWord) || UnusedCodes.Contains(word))
                {
                    if (!_link.WaitFor(6, 2000))
                    {
                        Junk(_link.Take(1));
                        continue;
                    }
                    // A device answers after its turnaround time: Instrument's parser clears its input once the command
                    // has gone out (Parser.TryRecordDownload), so an answer within those milliseconds would be lost.
                    System.Threading.Thread.Sleep(50);
                    // The host sends each word high byte first (CommandByteOrder.Swapped) or low byte first.
                    HandleCommand(_link.Take(6), !UsedCodes.Contains(swappedWord) || UsedCodes.Contains(word));
                }
                else if (_remoteConfiguration && RemoteCodes.Contains(Encoding.ASCII.GetString(new[] { first, _link.Peek(1) })))
                {
                    if (!HandleRemote())
                        Junk(_link.Take(1));
                }
                else
                {
                    Junk(_link.Take(1));
                }
            }
        }

        private bool CanStartFrame(byte b)
        {
            if (b == Esc || UsedCodes.Concat(UnusedCodes).Any(c => c >> 8 == b) || UsedCodes.Any(c => (c & 0xFF) == b))
                return true;
            return _remoteConfiguration && RemoteCodes.Any(c => c[0] == b);
        }

        /// <summary>
        /// Bytes that start no command are answered two at a time with the pair and "err!", as the stop request
        /// (ESC ESC "err!") and the detection probe ("WWerr!") are answered.
        /// </summary>
        private void Junk(byte[] bytes)
        {
            _junk.AddRange(bytes);
            while (_junk.Count >= 2)
            {
                _link.Send(Concat(_junk.Take(2).ToArray(), Ascii("err!")));
                _junk.RemoveRange(0, 2);
            }
        }

        #region Binary download protocol

        private void HandleCommand(byte[] frame, bool highByteFirst)
        {
            if (frame.All(b => b == Esc))
            {
                Console.WriteLine("stop request");
                _link.Send(Concat(new byte[] { Esc, Esc }, Ascii("err!")));
                return;
            }
            if (frame[0] == Esc && frame[1] == Esc)
            {
                Junk(frame);
                return;
            }
            Func<int, ushort> word = i => highByteFirst
                ? (ushort)((frame[i] << 8) | frame[i + 1])
                : (ushort)((frame[i + 1] << 8) | frame[i]);
            ushort main = word(0), ext1 = word(2), ext2 = word(4);
            var mainEcho = new[] { frame[0], frame[1] };
            Console.WriteLine("command {0}{1} {2} {3}", (char)(main >> 8), (char)(main & 0xFF), ext1, ext2);

            if (!UsedCodes.Contains(main))
            {
                _link.Send(Concat(mainEcho, Ascii("ERR!")));
                return;
            }
            if (main != ReadHeader && RecorderRunning)
            {
                _link.Send(Concat(mainEcho, Ascii("BUSY")));
                return;
            }

            switch (main)
            {
                case ReadHeader:
                    _link.Send(frame);
                    _link.Send(Concat(InstrumentData(), InstrumentDataExt()));
                    break;
                case DownloadEntry:
                    SendRecordList(frame, mainEcho, ext1);
                    break;
                case DownloadRecord:
                    SendRecord(frame, mainEcho, ext1, ext2);
                    break;
                case TestSequence:
                    SendTestSequenceBlock(frame, mainEcho, ext1, ext2);
                    break;
            }
        }

        private bool RecorderRunning
        {
            get { lock (_state.Lock) return _state.PqRecorder != "00"; }
        }

        private List<string> RecordNames()
        {
            return Directory.GetFiles(_memory.Folder, "REC*.ENT")
                .Select(Path.GetFileNameWithoutExtension)
                .Where(n => File.Exists(_memory.PathOf(n + ".DAT")))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// "DE": record 0 asks for the whole list, record n (1-based) for one entry. Reply: echo, UInt16 length,
        /// the list items, CRC16 of the items.
        /// </summary>
        private void SendRecordList(byte[] frame, byte[] mainEcho, ushort recordNumber)
        {
            var names = RecordNames();
            if (names.Count == 0 || recordNumber > names.Count)
            {
                _link.Send(Concat(mainEcho, Ascii("NORE")));
                return;
            }
            var chosen = recordNumber == 0 ? names : new List<string> { names[recordNumber - 1] };
            var items = chosen.SelectMany(n => File.ReadAllBytes(_memory.PathOf(n + ".ENT"))).ToArray();
            _link.Send(frame);
            _link.Send(BigEndian((ushort)items.Length));
            if (SendData(items))
                _link.Send(BigEndian(Crc16.Compute(items, 0)));
        }

        /// <summary>
        /// "DL": block 0 asks for the whole record (UInt32 length, data, CRC16), block n for the n-th 0x4000-byte
        /// block (UInt32 length, block, CRC16 of the block; length 0 past the end). Record 0xFFFF is the flash dump.
        /// </summary>
        private void SendRecord(byte[] frame, byte[] mainEcho, ushort recordNumber, ushort blockNumber)
        {
            string path = null;
            if (recordNumber == 0xFFFF)
            {
                path = _memory.PathOf("FLASH.BIN");
            }
            else
            {
                var names = RecordNames();
                if (recordNumber >= 1 && recordNumber <= names.Count)
                    path = _memory.PathOf(names[recordNumber - 1] + ".DAT");
            }
            if (path == null || !File.Exists(path))
            {
                _link.Send(Concat(mainEcho, Ascii("NORE")));
                return;
            }
            var record = File.ReadAllBytes(path);
            var offset = blockNumber == 0 ? 0 : Math.Min(record.Length, (blockNumber - 1) * BlockSize);
            var length = blockNumber == 0 ? record.Length : Math.Min(BlockSize, record.Length - offset);
            _link.Send(frame);
            _link.Send(BigEndian((uint)length));
            if (length > 0 && SendData(record, offset, length))
                _link.Send(BigEndian(Crc16.Compute(record, offset, length, 0)));
        }

        /// <summary>
        /// "DX": the block number travels as four ASCII digits in the two extended words; the reply is the echo, a
        /// 0x4000-byte block without a length field, and its CRC16.
        /// </summary>
        private void SendTestSequenceBlock(byte[] frame, byte[] mainEcho, ushort digits12, ushort digits34)
        {
            var digits = new string(new[] { (char)(digits12 >> 8), (char)(digits12 & 0xFF), (char)(digits34 >> 8), (char)(digits34 & 0xFF) });
            int blockNumber;
            var path = _memory.PathOf("TESTSEQ.BIN");
            if (!int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out blockNumber) || blockNumber < 1 || !File.Exists(path))
            {
                _link.Send(Concat(mainEcho, Ascii("NORE")));
                return;
            }
            var sequence = File.ReadAllBytes(path);
            var offset = (blockNumber - 1) * BlockSize;
            if (offset + BlockSize > sequence.Length)
            {
                _link.Send(Concat(mainEcho, Ascii("NORE")));
                return;
            }
            _link.Send(frame);
            if (SendData(sequence, offset, BlockSize))
                _link.Send(BigEndian(Crc16.Compute(sequence, offset, BlockSize, 0)));
        }

        private bool SendData(byte[] data)
        {
            return SendData(data, 0, data.Length);
        }

        /// <summary>
        /// Streams in chunks; a stop request arriving meanwhile ends the transfer.
        /// </summary>
        private bool SendData(byte[] data, int offset, int length)
        {
            const int chunk = 4096;
            for (var sent = 0; sent < length; sent += chunk)
            {
                if (_link.StopRequested())
                {
                    Console.WriteLine("transfer stopped");
                    return false;
                }
                var part = new byte[Math.Min(chunk, length - sent)];
                Buffer.BlockCopy(data, offset + sent, part, 0, part.Length);
                _link.Send(part);
            }
            return true;
        }

        /// <summary>
        /// INSTDATA, 64 bytes (PQ92Native): firm_data[16], serial_no[10], instrument[10], user_data[20], PROD_DATE
        /// (sec, min, hour, mday, mon, year as PROD_DATE.GetDateTime reads them), hw_version, fw_version.
        /// </summary>
        private byte[] InstrumentData()
        {
            var production = DateTime.ParseExact(_memory.Get("production", "2000-01-01 00:00:00"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Concat(
                Text(_memory.Get("firm"), 16), Text(_memory.Get("serial"), 10), Text(_memory.Get("model"), 10), Text(_memory.Get("user"), 20),
                new[]
                {
                    (byte)production.Second, (byte)production.Minute, (byte)production.Hour,
                    (byte)production.Day, (byte)(production.Month - 1), (byte)(production.Year - 1900),
                    (byte)_memory.GetInt("hw"), (byte)_memory.GetInt("fw")
                });
        }

        /// <summary>
        /// INSTDATA_EXT (PQ100Native): function, buildNo, spare, little-endian as the parsers marshal them.
        /// </summary>
        private byte[] InstrumentDataExt()
        {
            return Concat(BitConverter.GetBytes((ushort)_memory.GetInt("function")), BitConverter.GetBytes((ushort)_memory.GetInt("build")), new byte[2]);
        }

        #endregion

        #region PQ110 remote configuration (014)

        /// <summary>
        /// Plain ASCII without terminator: "XX????" queries, "RA0000"-style commands are echoed, any other text is an
        /// update in the code's template (the length of its stored line, or up to '!' for the clamp lines) and is
        /// stored and echoed. Returns false when the bytes are not a remote-configuration frame.
        /// </summary>
        private bool HandleRemote()
        {
            if (!_link.WaitFor(6, 2000))
                return false;
            var head = Encoding.ASCII.GetString(_link.Peek(0, 6));
            var code = head.Substring(0, 2);
            var args = head.Substring(2);

            if (args == "????")
            {
                _link.Take(6);
                Console.WriteLine("remote {0}", head);
                _link.Send(CurrentLine(code) ?? code + ":err0001");
                return true;
            }
            if (args == "0000" && (StartCommands.ContainsKey(code) || code == "RS" || code == "TS"))
            {
                _link.Take(6);
                Console.WriteLine("remote {0}", head);
                lock (_state.Lock)
                {
                    if (code == "RS")
                        _state.PqRecorder = "00";
                    else if (code != "TS")
                        _state.PqRecorder = StartCommands[code];
                }
                _link.Send(head);
                return true;
            }

            var stored = StoredLines();
            string template;
            if (!stored.TryGetValue(code, out template) || !FitsTemplate(head, template))
                return false;
            var variable = template.EndsWith("!");
            var length = 6;
            while (true)
            {
                var text = Encoding.ASCII.GetString(_link.Peek(0, length));
                if (!FitsTemplate(text, template))
                    return false;
                if (variable ? text.EndsWith("!") : length == template.Length)
                    break;
                if (!_link.WaitFor(++length, 1000))
                {
                    // An update may set only the first fields of a line (RemoteConfiguration's CT and CN updates set the
                    // selected range, its IN, TR and WF updates leave out the read-only fields at the end): it
                    // ends at a field boundary, and the stored line keeps the fields that follow.
                    if (template[length - 1] != ',')
                        return false;
                    length--;
                    break;
                }
            }
            var update = Encoding.ASCII.GetString(_link.Take(length));
            Console.WriteLine("remote {0}", update);
            stored[code] = update + template.Substring(update.Length);
            File.WriteAllLines(_memory.PathOf("REMOTE.TXT"), stored.Values);
            if (code == "CL" && update.Length >= 6 && update[5] == '1')
                ClearRecordList();
            _link.Send(stored[code]);
            return true;
        }

        /// <summary>
        /// The separators of the stored line (',', ':', '!') must stand at the same places in the update.
        /// </summary>
        private static bool FitsTemplate(string text, string template)
        {
            // The clamp lines end in a free-text part after their fifth comma.
            var fixedLength = template.Length;
            if (template.EndsWith("!"))
            {
                fixedLength = 0;
                for (var commas = 0; commas < 5 && fixedLength >= 0; commas++)
                    fixedLength = template.IndexOf(',', fixedLength + 1);
                fixedLength = fixedLength < 0 ? 2 : fixedLength + 1;
            }
            for (var i = 2; i < Math.Min(fixedLength, text.Length); i++)
            {
                if (char.IsLetterOrDigit(template[i]) != char.IsLetterOrDigit(text[i]) ||
                    (!char.IsLetterOrDigit(template[i]) && template[i] != text[i]))
                    return false;
            }
            return true;
        }

        private string CurrentLine(string code)
        {
            switch (code)
            {
                case "II":
                    // II{3},{3},{5},{4},{8}: hw, fw, build, functionality (hex), instrument time (unix, hex).
                    var unixTime = (uint)(_state.Now - new DateTime(1970, 1, 1)).TotalSeconds;
                    return string.Format(CultureInfo.InvariantCulture, "II{0:D3},{1:D3},{2:D5},{3:X4},{4:X8}",
                        _memory.GetInt("hw"), _memory.GetInt("fw"), _memory.GetInt("build"), _memory.GetInt("function"), unixTime);
                case "RS":
                    // RS{2},{4}: running recorder code, last record number (hex).
                    lock (_state.Lock)
                        return string.Format(CultureInfo.InvariantCulture, "RS{0},{1:X4}", _state.PqRecorder, RecordNames().Count);
                default:
                    string line;
                    return StoredLines().TryGetValue(code, out line) ? line : null;
            }
        }

        private Dictionary<string, string> StoredLines()
        {
            var path = _memory.PathOf("REMOTE.TXT");
            var lines = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path).Where(l => l.Length > 2 && !l.StartsWith("#")))
                    lines[line.Substring(0, 2)] = line;
            }
            return lines;
        }

        private void ClearRecordList()
        {
            foreach (var name in RecordNames())
            {
                File.Delete(_memory.PathOf(name + ".ENT"));
                File.Delete(_memory.PathOf(name + ".DAT"));
            }
        }

        #endregion

        #region Helpers

        private static byte[] Ascii(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        /// <summary>
        /// A fixed-width, zero-padded string field (ByValTStr).
        /// </summary>
        private static byte[] Text(string s, int size)
        {
            var field = new byte[size];
            var bytes = Encoding.ASCII.GetBytes(s);
            Buffer.BlockCopy(bytes, 0, field, 0, Math.Min(bytes.Length, size));
            return field;
        }

        private static byte[] BigEndian(ushort value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        private static byte[] BigEndian(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        #endregion
    }
}
