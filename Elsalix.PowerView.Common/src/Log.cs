using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The program's log file. WriteLine and WriteException are written whenever tracing is on;
    /// the Debug* helpers are written only while DebuggingEnabled is set. Each line starts with
    /// the time, the thread id and the sender.
    /// </summary>
    public static class Log
    {
        private static readonly object _lock = new object();
        private static StreamWriter _writer;

        /// <summary>
        /// Turns the debug output (DebugWriteLine, PropertyChanged, hex dumps, struct dumps) on or off.
        /// </summary>
        public static bool DebuggingEnabled { get; set; }

        /// <summary>
        /// When set, LogStruct is written even while DebuggingEnabled is off.
        /// </summary>
        public static bool LogAllStructs { get; set; }

        /// <summary>
        /// True once TryTracing has opened the log file; lines are written only while it is set.
        /// </summary>
        public static bool TracingEnabled { get; set; }

        /// <summary>
        /// The full path of the log file, set by SetLogFileName.
        /// </summary>
        public static string LogFileName { get; private set; }

        /// <summary>
        /// The file is "{prefix}.{extension}" in the given folder, or "{prefix}_yyyy-MM-dd.{extension}"
        /// when oneFilePerDay is set, so each day's runs share one file.
        /// </summary>
        public static void SetLogFileName(string folder, string prefix, string extension, bool oneFilePerDay)
        {
            var name = oneFilePerDay
                ? string.Format("{0}_{1:yyyy-MM-dd}.{2}", prefix, DateTime.Now, extension.TrimStart('.'))
                : string.Format("{0}.{1}", prefix, extension.TrimStart('.'));
            lock (_lock)
            {
                CloseWriter();
                LogFileName = Path.Combine(UserFolders.Normalize(folder), name);
            }
        }

        /// <summary>
        /// Creates the folder and opens the log file for appending. Tracing stays off when that
        /// fails, and the program runs on without a log.
        /// </summary>
        public static bool TryTracing()
        {
            lock (_lock)
            {
                try
                {
                    CloseWriter();
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFileName));
                    var stream = new FileStream(LogFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                    _writer = new StreamWriter(stream, Encoding.UTF8) { AutoFlush = true };
                    TracingEnabled = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Log: cannot write " + LogFileName + ": " + ex.Message);
                    TracingEnabled = false;
                }
                return TracingEnabled;
            }
        }

        public static void WriteLine(object sender, params object[] message)
        {
            Write(sender, Concat(message));
        }

        public static void DebugWriteLine(object sender, params object[] message)
        {
            if (DebuggingEnabled)
                Write(sender, Concat(message));
        }

        public static void WriteException(object sender, Exception ex)
        {
            WriteException(sender, string.Empty, ex);
        }

        public static void WriteException(object sender, string message, Exception ex)
        {
            Write(sender, "EXCEPTION " + message + " " + (ex == null ? "(null)" : ex.ToString()));
        }

        public static void ConstructorStarted(object sender)
        {
            DebugWriteLine(sender, "Constructor started");
        }

        public static void InitSuccess(object sender)
        {
            DebugWriteLine(sender, "Initialized successfully");
        }

        public static void InitSuccess(object sender, bool success)
        {
            DebugWriteLine(sender, success ? "Initialized successfully" : "Initialization FAILED");
        }

        public static void DestructorStarted(object sender)
        {
            DebugWriteLine(sender, "Destructor started");
        }

        public static void ObjectDisposed(object sender)
        {
            DebugWriteLine(sender, "Object disposed");
        }

        public static void PropertyChanged(object sender, string propertyName, object value)
        {
            DebugWriteLine(sender, propertyName, " changed to ", value);
        }

        /// <summary>
        /// Writes every public and private instance field of a structure, one per line.
        /// </summary>
        public static void LogStruct(object sender, Type type, object value)
        {
            if (!DebuggingEnabled && !LogAllStructs)
                return;
            var sb = new StringBuilder(type.Name);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var fieldValue = value == null ? null : field.GetValue(value);
                sb.Append(Environment.NewLine).Append("    ").Append(field.Name).Append(" = ").Append(FormatValue(fieldValue));
            }
            Write(sender, sb.ToString());
        }

        public static void FlushHexData(object sender, byte[] data, int length, string caption)
        {
            if (!DebuggingEnabled)
                return;
            length = data == null ? 0 : Math.Min(length, data.Length);
            var sb = new StringBuilder(caption);
            for (int i = 0; i < length; i++)
            {
                if (i % 16 == 0)
                    sb.Append(Environment.NewLine).Append("    ").Append(i.ToString("X4")).Append(": ");
                sb.Append(data[i].ToString("X2")).Append(' ');
            }
            Write(sender, sb.ToString());
        }

        public static void FlushArray(object sender, byte[] data, string caption)
        {
            FlushHexData(sender, data, data == null ? 0 : data.Length, caption);
        }

        public static void FlushHexCommand(object sender, ushort mainCommand, ushort extendedCommand1, ushort extendedCommand2)
        {
            DebugWriteLine(sender, string.Format("Command 0x{0:X4} 0x{1:X4} 0x{2:X4}", mainCommand, extendedCommand1, extendedCommand2));
        }

        /// <summary>
        /// Writes each word in hex and as 16 bits, most significant first.
        /// </summary>
        public static void DisplayHexAndBits(object sender, string name, ushort[] values)
        {
            if (!DebuggingEnabled || values == null)
                return;
            for (int i = 0; i < values.Length; i++)
                Write(sender, string.Format("{0}[{1}] = 0x{2:X4} {3}", name, i, values[i], Convert.ToString(values[i], 2).PadLeft(16, '0')));
        }

        /// <summary>
        /// Writes the current call stack under the caption and returns it.
        /// </summary>
        public static string GetStackTrace(object sender, string caption)
        {
            var trace = new StackTrace(1, true).ToString();
            Write(sender, caption + Environment.NewLine + trace);
            return trace;
        }

        /// <summary>
        /// Writes the closing line and closes the file; a later TryTracing opens it again.
        /// </summary>
        public static void ApplicationClosing()
        {
            Write("Log", "Application closing");
            lock (_lock)
            {
                CloseWriter();
                TracingEnabled = false;
            }
        }

        private static void Write(object sender, string text)
        {
            if (!TracingEnabled)
                return;
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1,3}] {2}{3}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, sender, text.Length == 0 ? "" : ": " + text);
            lock (_lock)
            {
                try
                {
                    _writer?.WriteLine(line);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Log: write failed: " + ex.Message);
                }
            }
        }

        private static string Concat(object[] message)
        {
            if (message == null)
                return string.Empty;
            var sb = new StringBuilder();
            foreach (var part in message)
                sb.Append(FormatValue(part));
            return sb.ToString();
        }

        private static string FormatValue(object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
                return BitConverter.ToString(bytes);
            return value == null ? "null" : value.ToString();
        }

        private static void CloseWriter()
        {
            if (_writer != null)
            {
                try { _writer.Dispose(); } catch (IOException) { }
                _writer = null;
            }
        }
    }

    /// <summary>
    /// Lets an object log under its own name: this.DebugWriteLine("...").
    /// </summary>
    public static class LogExtensions
    {
        public static void DebugWriteLine(this object sender, params object[] message)
        {
            Log.DebugWriteLine(sender, message);
        }
    }
}
