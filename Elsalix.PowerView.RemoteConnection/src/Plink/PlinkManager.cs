/*
 * Runs plink as a hidden child process to set up SSH port forwarding, and reports when both
 * forwards are up or the session ends. Start builds the process from Options.GetParameters,
 * redirects its streams and reads them asynchronously. Every output or error line goes through
 * EvaluateOutput, which matches exact success lines to set the local and remote port flags, and
 * matches error phrases to tear the session down. A one-shot timeout timer ends the attempt if
 * both flags are not set in time, and a one-second watchdog checks that the started plink is still
 * running. Every teardown path ends in OnConnectionClosed, which kills the process, clears state
 * and raises DisconnectedEvent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.ComponentModel;
using Timer = System.Timers.Timer;

namespace Elsalix.PowerView.RemoteConnection.Plink
{
    /// <summary>
    /// Events are raised from timer threads and process output threads, so subscribers run off the
    /// thread that called Start.
    /// </summary>
    public class PlinkManager : IPlinkManager, INotifyPropertyChanged
    {
        private readonly string _plinkPath;
        private readonly Action<object, string[]> _logMethod;
        private Process _proccess;
        private readonly Timer _timeoutTimer;
        private readonly Timer _procDogTimer;
        /// <summary>
        /// Id of the plink process started by Start. TryKillPlink resets it to 0, and the watchdog
        /// compares running plink processes against it.
        /// </summary>
        private int _proccessId;

        public event EventHandler<EventArgs> ConnectedEvent;
        public event EventHandler<EventArgs> DisconnectedEvent;
        public event EventHandler<EventArgs> IsConnectedChangedEvent;
        public event EventHandler<EventArgs> IsConnectingChangedEvent;

        private bool _remotePortOk;
        private bool _localPortOk;
        private bool _isConnecting;

        public bool IsConnecting
        {
            get
            {
                return _isConnecting;
            }
            set
            {
                // Raises IsConnectingChangedEvent on every set, even when the value does not
                // change.
                _isConnecting = value;
                OnIsConnectingChanged();
            }
        }

        public ISSHOptions Options { get; set; }

        public bool IsConnected
        {
            get
            {
                // Becomes true only after both success lines have been seen since the last reset.
                return LocalPortOk && RemotePortOk;
            }
        }

        private bool LocalPortOk
        {
            get
            {
                return _localPortOk;
            }
            set
            {
                _localPortOk = value;
                // Every set raises IsConnectedChangedEvent, so ResetConditions fires it twice,
                // even when nothing changed.
                OnIsConnectedChanged();
            }
        }

        private bool RemotePortOk
        {
            get
            {
                return _remotePortOk;
            }
            set
            {
                _remotePortOk = value;
                OnIsConnectedChanged();
            }
        }

        /// <summary>
        /// The timeout is used as the System.Timers.Timer interval, which must be greater than
        /// zero.
        /// </summary>
        public PlinkManager(string plinkPath, int timeoutMiliSeconds, Action<object, string[]> logMethod, ISSHOptions options)
        {
            _plinkPath = plinkPath;
            _logMethod = logMethod;
            Options = options;
            _timeoutTimer = new Timer(timeoutMiliSeconds);
            _timeoutTimer.Elapsed += TimeoutTimerElapsed;
            // Fires once per RestartTimeoutTimer call instead of repeating.
            _timeoutTimer.AutoReset = false;
            _procDogTimer = new Timer(1000);
            _procDogTimer.Elapsed += ProcDogTimerElapsed;
            _procDogTimer.AutoReset = true;
        }

        private void ProcDogTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The watchdog stops itself during the process scan so checks cannot overlap, and
            // restarts unless it closes the connection. While not yet connected, a missing process
            // only keeps it polling, and the timeout timer covers that phase.
            _procDogTimer.Stop();
            if (Process.GetProcessesByName("plink").All(p => p.Id != _proccessId) && IsConnected)
            {
                OnConnectionClosed();
            }
            else
            {
                _procDogTimer.Start();
            }
        }

        private void TimeoutTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (IsConnected)
                return;

            OnConnectionClosed();
        }

        public void Start()
        {
            // If the executable is missing, the failure is logged and reported as a disconnect
            // without starting anything.
            if (!File.Exists(_plinkPath))
            {
                _logMethod.Invoke(this, new string[] { "Can't find " + _plinkPath });
                OnConnectionClosed();
                return;
            }
            // Kills any earlier plink and clears the flags before a new process replaces
            // _proccess.
            TryKillPlink();

            ConfigureProcess();
            ResetConditions();

            try
            {
				_proccess.Start();
                // IsConnecting is set only after the start succeeds. Any exception from Start is
                // reported as a disconnect.
                IsConnecting = true;
                _proccessId = _proccess.Id;
                _procDogTimer.Start();
            }
            catch (Exception)
            {
                OnConnectionClosed();
                return;
            }

            // Asynchronous reading can begin only after the process has started. The handlers were
            // attached in ConfigureProcess.
            _proccess.BeginOutputReadLine();
            _proccess.BeginErrorReadLine();

            RestartTimeoutTimer();
        }

        private void RestartTimeoutTimer()
        {
            // Stopping first makes the full interval count again from now.
            _timeoutTimer.Stop();
            _timeoutTimer.Start();
        }

        private void ConfigureProcess()
        {
            _proccess = new Process();
            _proccess.StartInfo.FileName = _plinkPath;
            _proccess.StartInfo.Arguments = Options.GetParameters();
            _proccess.StartInfo.RedirectStandardOutput = true;
            // Standard input is redirected so that SendInput can answer the host key prompt.
            _proccess.StartInfo.RedirectStandardInput = true;
            _proccess.StartInfo.RedirectStandardError = true;
            _proccess.StartInfo.UseShellExecute = false;
            _proccess.StartInfo.CreateNoWindow = true;
            _proccess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            _proccess.ErrorDataReceived += ProccessErrorDataReceived;
            _proccess.OutputDataReceived += ProccessOutputDataReceived;
            _proccess.Exited += ProccessExited;
        }

        private void ResetConditions()
        {
            LocalPortOk = false;
            RemotePortOk = false;
            IsConnecting = false;
        }

        /// <summary>
        /// Builds the exact line plink prints when the local forward is up. For example, listen
        /// port 8080, server srv and destination port 22 give "Local port 8080 forwarding to
        /// srv:22".
        /// </summary>
        public string GetLocalForwardSuccessString()
        {
            return string.Format("Local port {0} forwarding to {1}:{2}",
                                 Options.LocalForwardListenPort,
                                 Options.Server,
                                 Options.LocalForwardDestinationPort);
        }

        public string GetRemoteForwardSuccessString()
        {
            return string.Format("Remote port forwarding from {0} enabled",
                                 Options.RemoteForwardListenPort);
        }

        private void ProccessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Both streams are handled the same way. The line is evaluated before it is logged,
            // and a null end-of-stream line is still passed to the log.
            EvaluateOutput(e.Data);
            _logMethod.Invoke(this, new[] { e.Data });
        }

        private void ProccessErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            EvaluateOutput(e.Data);
            _logMethod.Invoke(this, new[] { e.Data });
        }

        public void EvaluateOutput(string data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // Success matching stops once connected, so ConnectedEvent fires at most once per
            // attempt.
            if (!IsConnected)
                CheckForSuccess(data);

            CheckForError(data);
        }

        private void CheckForSuccess(string data)
        {
            // The whole line must equal the expected text, ignoring case. A line with any extra
            // text does not count.
            if (string.Compare(data, GetLocalForwardSuccessString(), StringComparison.OrdinalIgnoreCase) == 0)
                LocalPortOk = true;

            if (string.Compare(data, GetRemoteForwardSuccessString(), StringComparison.OrdinalIgnoreCase) == 0)
                RemotePortOk = true;

            // Both flags are needed, and the two lines may arrive in either order.
            if (!IsConnected)
                return;

            _timeoutTimer.Stop();
            _logMethod.Invoke(this, new[] { "CONNECTED : " + Options.GetParameters() });
            InvokeEvent(ConnectedEvent);
        }

        private void CheckForError(string data)
        {
            // "network error" and "access denied" match anywhere in the line and are
            // case-sensitive, while "fatal error" must start the line in any case. One line can
            // match several checks and close the connection more than once.
            if (data.Contains("network error"))
            {
                OnConnectionClosed();
            }
            if (data.StartsWith("fatal error", StringComparison.OrdinalIgnoreCase))
            {
                OnConnectionClosed();
            }
            if (data.Contains("access denied"))
            {
                OnConnectionClosed();
            }

            if (data.Contains("Store key in cache?")) 
            {
                // Answers the host key prompt with "y", so plink caches the key and continues.
                SendInput();
            }

            string checkString = string.Format("Remote port forwarding from {0} refused",
                                 Options.RemoteForwardListenPort);
            if (string.Compare(data, checkString, StringComparison.OrdinalIgnoreCase) == 0)
                OnConnectionClosed();
        }

        private void SendInput()
        {
            _proccess.StandardInput.WriteLine("y");
        }

        /// <summary>
        /// Can run several times for one failure, for example from the timeout and from output, and
        /// each run raises DisconnectedEvent.
        /// </summary>
        private void OnConnectionClosed()
        {
            TryKillPlink();
            InvokeEvent(DisconnectedEvent);
        }

        private void OnIsConnectedChanged()
        {
            InvokeEvent(IsConnectedChangedEvent);
        }

        private void OnIsConnectingChanged()
        {
            InvokeEvent(IsConnectingChangedEvent);
        }

        private void ProccessExited(object sender, EventArgs e)
        {
            OnConnectionClosed();
        }

        public void TryKillPlink()
        {
            // Timers stop and flags clear first, which raises the change events, before Kill runs.
            // Exceptions from Kill are swallowed.
            _procDogTimer.Stop();
            _timeoutTimer.Stop();
            ResetConditions();
            _proccessId = 0;
            try
            {
                if (_proccess != null) _proccess.Kill();
            }
            catch
            {
                // Nothing to do here.. It may already be dead or inaccessible
            }
        }

        private void InvokeEvent(EventHandler<EventArgs> myEvent)
        {
            // Copying to a local keeps the null check and the call on the same delegate.
            var handler = myEvent;
            if (handler == null)
                return;
            // Handlers receive null instead of an EventArgs instance.
            handler.Invoke(this, null);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
