using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Claims a name for this process. The claim is a file in the temporary folder that holds the
    /// id and start time of the process owning it; a later instance that finds that process still
    /// running is not the single instance (process names can't tell: under Mono another program's
    /// process is named after the runtime). The claim is released by Dispose.
    /// </summary>
    public class SingleProgramInstance : IDisposable
    {
        private static readonly HashSet<string> ClaimedInThisProcess = new HashSet<string>();

        private readonly string _name;
        private readonly string _claimFile;
        private readonly int _otherProcessId;
        private bool _owned;

        public SingleProgramInstance(string name)
        {
            _name = name;
            _claimFile = Path.Combine(Path.GetTempPath(), name + ".instance");
            lock (ClaimedInThisProcess)
            {
                if (ClaimedInThisProcess.Contains(name))
                {
                    _otherProcessId = Process.GetCurrentProcess().Id;
                    return;
                }

                _otherProcessId = ReadOwner();
                if (_otherProcessId != 0)
                    return;

                var current = Process.GetCurrentProcess();
                File.WriteAllText(_claimFile, current.Id + " " + current.StartTime.ToUniversalTime().Ticks);
                ClaimedInThisProcess.Add(name);
                _owned = true;
            }
        }

        /// <summary>
        /// True when no other running instance holds the name.
        /// </summary>
        public bool IsSingleInstance => _owned;

        /// <summary>
        /// Brings the main window of the instance that holds the name to the front (on Windows).
        /// </summary>
        public void ActivateOtherInstance()
        {
            if (_otherProcessId == 0)
                return;
            try
            {
                var window = Process.GetProcessById(_otherProcessId).MainWindowHandle;
                Log.WriteLine(this, "Activating instance ", _otherProcessId);
                if (window != IntPtr.Zero && Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    if (IsIconic(window))
                        ShowWindow(window, SW_RESTORE);
                    SetForegroundWindow(window);
                }
            }
            catch (ArgumentException)
            {
                // The other instance ended in the meantime.
            }
        }

        public void Dispose()
        {
            lock (ClaimedInThisProcess)
            {
                if (!_owned)
                    return;
                _owned = false;
                ClaimedInThisProcess.Remove(_name);
                try
                {
                    File.Delete(_claimFile);
                }
                catch (IOException) { }
            }
        }

        public override string ToString() => "SingleProgramInstance(" + _name + ")";

        /// <summary>
        /// The id of the other live process named in the claim file (same id, started at the same time), or 0.
        /// </summary>
        private int ReadOwner()
        {
            int id;
            long started;
            var claim = File.Exists(_claimFile) ? File.ReadAllText(_claimFile).Split(' ') : new string[0];
            if (claim.Length != 2 || !int.TryParse(claim[0], out id) || !long.TryParse(claim[1], out started))
                return 0;
            var current = Process.GetCurrentProcess();
            if (id == current.Id)
                return 0;
            try
            {
                var other = Process.GetProcessById(id);
                // The runtime may give a process's own start time a millisecond apart from what others read.
                var apart = other.StartTime.ToUniversalTime() - new DateTime(started, DateTimeKind.Utc);
                return !other.HasExited && Math.Abs(apart.TotalSeconds) < 1 ? id : 0;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr window);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr window, int command);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr window);
    }
}
