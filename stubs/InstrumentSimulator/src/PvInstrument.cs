// Stand-in for an instrument of the ~CMD;ARGS text protocol (V3.Common Commands), not a device: commands run from '~' to
// "\n\r" and are answered from the memory folder, which plays the instrument's memory card. Identity (INSTRUMENT.TXT):
// model (e.g. "MI 2892"), serial, firmware (e.g. "1.0.1584"), hardware, dealer, company, name, fileVersion (e.g. 312:
// instrument 3, firmware 12), protocolVersion, version (the four-digit version the VERSION;GET reply carries),
// customer (six letters or digits).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace InstrumentSimulator
{
    internal class PvInstrument
    {
        private const string NewLine = "\n\r";
        private const int MaxHandles = 5;

        private readonly Link _link;
        private readonly InstrumentMemory _memory;
        private readonly SharedState _state;
        private readonly Dictionary<int, FileStream> _handles = new Dictionary<int, FileStream>();

        public PvInstrument(Link link, InstrumentMemory memory, SharedState state)
        {
            _link = link;
            _memory = memory;
            _state = state;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var line = ReadCommand();
                    if (line == null)
                        continue;
                    Console.WriteLine("~{0}", line);
                    Handle(line.Split(';'));
                }
            }
            finally
            {
                foreach (var stream in _handles.Values)
                    stream.Dispose();
            }
        }

        /// <summary>
        /// Skips to '~' and reads to "\n\r"; null for a line that does not end within 2 s.
        /// </summary>
        private string ReadCommand()
        {
            _link.WaitFor(1);
            if (_link.Peek(0) != '~')
            {
                _link.Take(1);
                return null;
            }
            var length = 1;
            while (true)
            {
                if (!_link.WaitFor(length + 1, 2000))
                {
                    _link.Take(1);
                    return null;
                }
                length++;
                if (_link.Peek(length - 2) == '\n' && _link.Peek(length - 1) == '\r')
                    return Encoding.ASCII.GetString(_link.Take(length), 1, length - 3);
            }
        }

        private void Reply(string text)
        {
            _link.Send(text + NewLine);
        }

        private void Handle(string[] cmd)
        {
            switch (cmd[0])
            {
                case "VER":
                    Reply(VersionLine());
                    return;
                case "VERSION":
                    Reply(VersionPrefix() + _memory.Get("version", "0.0.0.0"));
                    return;
                case "OPERATIONMODE":
                    // 1: the instrument is on (it answers); WakeUpBatch then goes on at once.
                    Reply("1");
                    return;
                case "KEY":
                    return;
                case "CNAME_READ":
                    Reply("OK;" + Customer());
                    return;
                case "CNAME_WRITE":
                    SetCustomer(cmd.Length > 1 ? cmd[1] : "");
                    Reply("OK");
                    return;
                case "TIME":
                    HandleTime(cmd);
                    return;
                case "RECORDERS_STATUS":
                    Reply(RecordersStatus());
                    return;
                case "RECORDER":
                    HandleRecorder(cmd);
                    return;
                case "PARAMS":
                    // LOAD takes the uploaded SETTINGS.XML into use; SAVE writes the parameters in use (SETTINGS.XML)
                    // to the card as SETTINGS.PAR, which DIRSET lists.
                    if (!File.Exists(_memory.PathOf("SETTINGS.XML")))
                    {
                        Reply("ERROR");
                        return;
                    }
                    if (cmd.Length > 1 && cmd[1] == "SAVE")
                        SaveParameters();
                    Reply("OK");
                    return;
                case "SD":
                    HandleCard(cmd);
                    return;
                default:
                    Reply("ERROR");
                    return;
            }
        }

        #region Identity, time and recorders

        /// <summary>
        /// VER: model, serial, firmware, hardware, two fields the program does not read, dealer, model, company,
        /// name, file version, protocol version (as PowerMasterInstrumentFactory.Create splits it).
        /// </summary>
        private string VersionLine()
        {
            return string.Join(",", _memory.Get("model", "MI 2892"), _memory.Get("serial"), _memory.Get("firmware"), _memory.Get("hardware"),
                "", "", _memory.Get("dealer"), _memory.Get("model", "MI 2892"), _memory.Get("company"), _memory.Get("name"),
                _memory.Get("fileVersion"), _memory.Get("protocolVersion"));
        }

        private int InstrumentId
        {
            get { return _memory.GetInt("fileVersion") / 100; }
        }

        private int FirmwareId
        {
            get { return _memory.GetInt("fileVersion") % 100; }
        }

        /// <summary>
        /// GetVersionCmd: "PV3XXT;" for the analyser XT (instrument 5), "EX_" for the EX (4), "PM&lt;n&gt;_" for the
        /// Power Masters (1, 2), "PV3_" otherwise.
        /// </summary>
        private string VersionPrefix()
        {
            switch (InstrumentId)
            {
                case 5: return "PV3XXT;";
                case 4: return "EX_";
                case 1:
                case 2: return "PM" + InstrumentId + "_";
                default: return "PV3_";
            }
        }

        private string Customer()
        {
            var path = _memory.PathOf("CNAME.TXT");
            return File.Exists(path) ? File.ReadAllText(path).Trim() : _memory.Get("customer", "000000");
        }

        private void SetCustomer(string name)
        {
            File.WriteAllText(_memory.PathOf("CNAME.TXT"), name);
        }

        private void HandleTime(string[] cmd)
        {
            if (cmd.Length > 1 && cmd[1] == "SET" && cmd.Length >= 10)
            {
                // TIME;SET;gps;timezone minutes;year;month;day;hour;minute;second
                var n = cmd.Skip(2).Select(s => (int)double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                lock (_state.Lock)
                {
                    _state.GpsRtc = n[0];
                    _state.TimeZoneMinutes = n[1];
                    _state.ClockOffset = new DateTime(n[2], n[3], n[4], n[5], n[6], n[7]) - DateTime.Now;
                }
                Reply("SER0");
                return;
            }
            // DATETIME;year;month;day;hour;minute;second[;timezone minutes;gps] (GetTimeCmd).
            lock (_state.Lock)
            {
                var now = _state.Now;
                Reply(string.Format(CultureInfo.InvariantCulture, "DATETIME;{0};{1};{2};{3};{4};{5}.{6:D3};{7};{8}",
                    now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond, _state.TimeZoneMinutes, _state.GpsRtc));
            }
        }

        /// <summary>
        /// RECORDERS_STATUS;general;waveform;transients[;emeter] with 0 stopped, 1 waiting for trigger, 2 recording;
        /// the emeter field only from instrument 5 firmware 1 on (RecorderStatusCommandProvider).
        /// </summary>
        private string RecordersStatus()
        {
            lock (_state.Lock)
            {
                var r = _state.PvRecorders;
                var status = string.Format("RECORDERS_STATUS;{0};{1};{2}", r[1], r[2], r[3]);
                return InstrumentId == 5 && FirmwareId >= 1 ? status + ";" + r[4] : status;
            }
        }

        /// <summary>
        /// RECORDER;START|STOP|TRIG;key. Waveform and transients start waiting for their trigger, the others record.
        /// </summary>
        private void HandleRecorder(string[] cmd)
        {
            int key;
            if (cmd.Length < 3 || !int.TryParse(cmd[2], out key) || key < 1 || key > 4)
            {
                Reply("ERROR");
                return;
            }
            lock (_state.Lock)
            {
                var r = _state.PvRecorders;
                switch (cmd[1])
                {
                    case "START":
                        if (r.Any(s => s != 0))
                        {
                            Reply("SER1");
                            return;
                        }
                        r[key] = key == 2 || key == 3 ? 1 : 2;
                        Reply("SER0");
                        return;
                    case "STOP":
                        r[key] = 0;
                        Reply("SER0");
                        return;
                    case "TRIG":
                        if (r[key] != 1)
                        {
                            Reply("SER2");
                            return;
                        }
                        r[key] = 2;
                        Reply("SER0");
                        return;
                }
            }
            Reply("ERROR");
        }

        #endregion

        #region Memory card

        private void HandleCard(string[] cmd)
        {
            var op = cmd.Length > 1 ? cmd[1] : "";
            switch (op)
            {
                case "DIR":
                case "DIRSET":
                    // DIRSET lists the saved parameter set only.
                    foreach (var file in CardFiles().Where(f => op == "DIR" || f.Name == "SETTINGS.PAR"))
                        _link.Send(DirectoryLine(file) + NewLine);
                    Reply("OK");
                    return;
                case "DEL":
                    var victim = cmd.Length > 2 ? _memory.PathOf(cmd[2]) : null;
                    if (victim == null || !File.Exists(victim) || IsIdentity(victim))
                    {
                        Reply("ERROR");
                        return;
                    }
                    File.Delete(victim);
                    Reply("OK");
                    return;
                case "GET":
                    var path = cmd.Length > 2 ? _memory.PathOf(cmd[2]) : null;
                    if (path != null && File.Exists(path) && !IsIdentity(path))
                        _link.Send(File.ReadAllBytes(path));
                    return;
                case "F_OPEN":
                    Open(cmd);
                    return;
                case "F_CLOSE":
                    FileStream closing;
                    if (!TryHandle(cmd, out closing))
                    {
                        Reply("ERROR");
                        return;
                    }
                    closing.Dispose();
                    _handles.Remove(int.Parse(cmd[2]));
                    Reply("OK;" + cmd[2]);
                    return;
                case "F_READ":
                    Read(cmd);
                    return;
                case "F_SEEK":
                    FileStream seeking;
                    long position;
                    if (!TryHandle(cmd, out seeking) || cmd.Length < 4 || !long.TryParse(cmd[3], out position) || position > seeking.Length)
                    {
                        Reply("ERROR");
                        return;
                    }
                    seeking.Position = position;
                    Reply("OK");
                    return;
                case "F_WRITE":
                    Write(cmd);
                    return;
                default:
                    Reply("ERROR");
                    return;
            }
        }

        /// <summary>
        /// SETTINGS.PAR in the record-file layout the native converter stand-in reads: the file version (Int32), an info
        /// line, then the settings XML.
        /// </summary>
        private void SaveParameters()
        {
            using (var writer = new BinaryWriter(File.Create(_memory.PathOf("SETTINGS.PAR"))))
            {
                writer.Write(_memory.GetInt("fileVersion"));
                var now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                writer.Write(Encoding.ASCII.GetBytes(string.Format("0 '{0}' '{0}'\n", now)));
                writer.Write(File.ReadAllBytes(_memory.PathOf("SETTINGS.XML")));
            }
        }

        private IEnumerable<FileInfo> CardFiles()
        {
            return new DirectoryInfo(_memory.Folder).GetFiles().Where(f => !IsIdentity(f.FullName)).OrderBy(f => f.Name);
        }

        private static bool IsIdentity(string path)
        {
            return string.Equals(Path.GetFileName(path), InstrumentMemory.IdentityFile, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "NAME SIZE TYPE 'start' 'stop'" as the V3.Common file-entry specifications read it; TYPE is the record type key
        /// named by the file name (RecordType: 1 general, 2 waveform, 3 inrush, 5 transients, 6 snapshot, 8 emeter,
        /// 0 other). The stand-in does not read record headers: start and stop are the file's write time.
        /// </summary>
        private static string DirectoryLine(FileInfo file)
        {
            var name = file.Name.ToUpperInvariant();
            var type = 0;
            if (name.Contains("GEN") || name.Contains("LIM")) type = 1;
            else if (name.Contains("WAV")) type = 2;
            else if (name.Contains("INR") || name.Contains("INC") || name.Contains("INL")) type = 3;
            else if (name.Contains("TRA")) type = 5;
            else if (name.Contains("SNP")) type = 6;
            else if (name.Contains("EME")) type = 8;
            var time = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} '{3}' '{3}'", file.Name, file.Length, type, time);
        }

        private bool TryHandle(string[] cmd, out FileStream stream)
        {
            int handle;
            stream = null;
            return cmd.Length > 2 && int.TryParse(cmd[2], out handle) && _handles.TryGetValue(handle, out stream);
        }

        /// <summary>
        /// F_OPEN;R|W;name → OK;handle (1..5), ERROR;mask of the open handles when none is free, ERROR when the
        /// file cannot be opened.
        /// </summary>
        private void Open(string[] cmd)
        {
            if (cmd.Length < 4 || IsIdentity(cmd[3]))
            {
                Reply("ERROR");
                return;
            }
            var free = Enumerable.Range(1, MaxHandles).FirstOrDefault(h => !_handles.ContainsKey(h));
            if (free == 0)
            {
                var mask = _handles.Keys.Aggregate(0, (m, h) => m | 1 << (h - 1));
                Reply("ERROR;" + mask.ToString("X2"));
                return;
            }
            var path = _memory.PathOf(cmd[3]);
            if (cmd[2] == "R" && !File.Exists(path))
            {
                Reply("ERROR");
                return;
            }
            _handles[free] = cmd[2] == "W"
                ? new FileStream(path, FileMode.Create, FileAccess.Write)
                : new FileStream(path, FileMode.Open, FileAccess.Read);
            Reply("OK;" + free);
        }

        /// <summary>
        /// F_READ;handle;count → OK;returned;!CRC (CRC-16/CCITT from 0xFFFF over the returned bytes), then the bytes.
        /// </summary>
        private void Read(string[] cmd)
        {
            FileStream stream;
            int count;
            if (!TryHandle(cmd, out stream) || cmd.Length < 4 || !int.TryParse(cmd[3], out count) || !stream.CanRead)
            {
                Reply("<ERROR");
                return;
            }
            var data = new byte[Math.Max(0, Math.Min(count, stream.Length - stream.Position))];
            var read = 0;
            while (read < data.Length)
                read += stream.Read(data, read, data.Length - read);
            Reply(string.Format(CultureInfo.InvariantCulture, "OK;{0};!{1:X4}", data.Length, Crc16.Compute(data, 0xFFFF)));
            _link.Send(data);
        }

        /// <summary>
        /// F_WRITE;handle;count;!CRC → READY, then the bytes; OK;count when their CRC matches, ERROR;CHKSUM when not,
        /// ERROR;TIMEOUT when they do not arrive.
        /// </summary>
        private void Write(string[] cmd)
        {
            FileStream stream;
            int count, crc;
            if (!TryHandle(cmd, out stream) || cmd.Length < 5 || !int.TryParse(cmd[3], out count) || !stream.CanWrite ||
                !int.TryParse(cmd[4].TrimStart('!'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out crc))
            {
                Reply("ERROR;FILE");
                return;
            }
            Reply("READY");
            if (!_link.WaitFor(count, 10000))
            {
                Reply("ERROR;TIMEOUT");
                return;
            }
            var data = _link.Take(count);
            if (Crc16.Compute(data, 0xFFFF) != crc)
            {
                Reply("ERROR;CHKSUM");
                return;
            }
            stream.Write(data, 0, data.Length);
            stream.Flush();
            Reply("OK;" + count);
        }

        #endregion
    }
}
