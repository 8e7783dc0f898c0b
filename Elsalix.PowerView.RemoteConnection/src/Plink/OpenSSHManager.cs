/*
 * Runs an external SSH client as a hidden child process to open a tunnel, and reports when the
 * tunnel is up or has failed. Start stops any earlier process, builds a new one from Options,
 * wires its output, error and exit handlers, launches it and arms a one-shot timeout. Output lines
 * are scanned for a success phrase and for known failure phrases. A one-second watchdog checks
 * that the process is still alive while connected. Every failure path (missing executable, launch
 * error, failure text, exit, watchdog or timeout) goes through OnConnectionClosed, which reports
 * the disconnect once per Start and stops the process.
 */
using Elsalix.PowerView.Common;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using EventArgs = System.EventArgs;
using Timer = System.Timers.Timer;


namespace Elsalix.PowerView.RemoteConnection.Plink
{
    public class OpenSSHManager : IPlinkManager
    {
		#region ---- Fields ----------------------------------------------------------------------
        private readonly string _plinkPath;

        private Process _process;
        /// <summary>
        /// One-shot: it fires once per RestartTimeoutTimer call and is stopped when the success
        /// line arrives.
        /// </summary>
        private readonly Timer _timeoutTimer;
        /// <summary>
        /// Watchdog that ticks every second from Start until TryKillPlink stops it.
        /// </summary>
        private readonly Timer _procDogTimer;
                
		/// <summary>
		/// Id of the running process, kept so the watchdog can look for it among live processes;
		/// TryKillPlink sets it to 0.
		/// </summary>
		private int _processId;
        private readonly Action<object, string[]> _logMethod;
        
        private bool _remotePortOk;
        private bool _localPortOk;
        private bool _isConnecting;
        /// <summary>
        /// Holds 0 or 1 and is swapped atomically, so only the first failure of a start is
        /// reported; Start sets it back to 0.
        /// </summary>
        private int _closeReported;
        /// <summary>
        /// Last non-empty stderr line, passed as the reason with DisconnectedEvent and cleared at
        /// each Start.
        /// </summary>
        private string _lastErrorLine;
		#endregion


		#region ---- Public Properties -----------------------------------------------------------
		public event EventHandler<EventArgs> ConnectedEvent;
        public event EventHandler<EventArgs> DisconnectedEvent;
        public event EventHandler<EventArgs> IsConnectedChangedEvent;
        public event EventHandler<EventArgs> IsConnectingChangedEvent;
		#endregion


		#region ---- Public Methods --------------------------------------------------------------
		/// <summary>
		/// The timeout fires once, timeoutMiliSeconds after its last restart; the watchdog repeats
		/// every 1000 ms.
		/// </summary>
		public OpenSSHManager(string plinkPath, int timeoutMiliSeconds, Action<object, string[]>logMethod, ISSHOptions options)
        {
            _plinkPath = plinkPath;
            _logMethod = logMethod;
            Options = options;

            _timeoutTimer = new Timer(timeoutMiliSeconds);
            _timeoutTimer.Elapsed += TimeoutTimerElapsed;
            _timeoutTimer.AutoReset = false;

            _procDogTimer = new Timer(1000);
            _procDogTimer.Elapsed += ProcDogTimerElapsed;
            _procDogTimer.AutoReset = true;
        }
		
        public bool IsConnecting
        {
            get { return _isConnecting; }
            // Raises IsConnectingChangedEvent on every set, even when the value does not change.
            set 
            { 
                _isConnecting = value;
                OnIsConnectingChanged();
            }
        }

        public ISSHOptions Options { get; set; }

        public bool IsConnected
        {
            // Both flags become true only on the tunnel-started line, so connected means that line
            // has been seen since the last reset.
            get { return LocalPortOk && RemotePortOk; }
        }

        /// <summary>
        /// Each set raises IsConnectedChangedEvent, even when the value is unchanged, so setting
        /// both flags raises it twice.
        /// </summary>
        private bool LocalPortOk
        {
            get { return _localPortOk; }
            set 
            {
                    _localPortOk = value;
                    OnIsConnectedChanged();
            }
        }
	
        private bool RemotePortOk
        {
            get { return _remotePortOk; }
            set 
            { 
                    _remotePortOk = value; 
                    OnIsConnectedChanged();
            }
        }

        /// <summary>
        /// The timer is stopped during the check so ticks cannot overlap, and it stays stopped once
        /// a close is reported. If the recorded id is no longer among processes named ssh while
        /// connected, the tunnel counts as closed. Before the tunnel is up, a vanished process is
        /// left to the exit handler and the timeout.
        /// </summary>
        private void ProcDogTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _procDogTimer.Stop();

            var procs = Process.GetProcessesByName("ssh");

            if (procs.All(p => p.Id != _processId) && IsConnected)
            {
                OnConnectionClosed();
                return;
            }

            _procDogTimer.Start();
        }
		#endregion


		#region ---- Private methods -------------------------------------------------------------
		/// <summary>
		/// Fires once per start; if the success line has not been seen by then, the start counts as
		/// failed. After a success the timer is stopped, so this never runs.
		/// </summary>
		private void TimeoutTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!IsConnected)
            {
                OnConnectionClosed();
            }
        }

		public void Start()
		{
			// Resetting the once-guard and the last error here lets each Start report its own
			// failure once.
			_closeReported = 0;
			_lastErrorLine = null;
			if(!File.Exists(_plinkPath)) {
				_logMethod(this, new string[]{"Can't find " + _plinkPath});
				OnConnectionClosed();
				return;
			}

			// Stops any previous process and detaches its handlers before _process is replaced.
			TryKillPlink();

			ConfigureProcess();

			ResetConditions();

			// ConfigureProcess already attached the handlers; detaching first and then attaching
			// leaves exactly one subscription of each.
			DetachHandlers();
			AttachHandlers();

			try
			{
				_process.Start();

				// The id is read right after Start so the watchdog has something to compare
				// against.
				_processId = _process.Id;

				_procDogTimer.Start();
			}
			catch (Exception)
			{
				OnConnectionClosed();
				return;
			}

			// Asynchronous reading starts only after a successful launch, because it needs the
			// redirected streams of a running process.
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();

			RestartTimeoutTimer();
		}

        private void RestartTimeoutTimer()
        {
            _timeoutTimer.Stop();
            _timeoutTimer.Start();
        }

		/// <summary>
		/// Output, input and error are redirected so lines can be parsed and 'exit' can be written
		/// on close. EnableRaisingEvents is required for Exited to fire. The working directory is
		/// the executable's own folder.
		/// </summary>
		private void ConfigureProcess()
		{
			_process = new Process
			                          {
			                          	StartInfo =
			                          		{
			                          			FileName = _plinkPath,
			                          			Arguments = Options.GetParameters(),
			                          			RedirectStandardOutput = true,
			                          			RedirectStandardInput = true,
			                          			RedirectStandardError = true,
			                          			UseShellExecute = false,
			                          			CreateNoWindow = true,
			                          			WindowStyle = ProcessWindowStyle.Hidden,
			                          			WorkingDirectory = Path.GetDirectoryName(_plinkPath)
			                          		},
			                          	EnableRaisingEvents = true
			                          };

			AttachHandlers();
		}

		private void AttachHandlers()
		{
			_process.ErrorDataReceived += ProccessErrorDataReceived;
			_process.OutputDataReceived += ProccessOutputDataReceived;
			_process.Exited += ProccessExited;
		}

		private void DetachHandlers()
		{
			_process.ErrorDataReceived -= ProccessErrorDataReceived;
			_process.OutputDataReceived -= ProccessOutputDataReceived;
			_process.Exited -= ProccessExited;
		}

        private void ResetConditions()
        {
            LocalPortOk = false;
            RemotePortOk = false;
        }

        private void ProccessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A process that has been replaced no longer speaks for the tunnel.
            if (sender != _process)
            {
                return;
            }
            EvaluateOutput(e.Data);
            _logMethod(this, new []{e.Data});
        }

        private void ProccessErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (sender != _process)
            {
                return;
            }
            // Empty or null lines, including the null that ends the stream, do not overwrite the
            // remembered reason.
            _lastErrorLine = string.IsNullOrEmpty(e.Data) ? _lastErrorLine : e.Data;
            EvaluateOutput(e.Data);
            _logMethod(this, new []{e.Data});
        }

        private void EvaluateOutput(string data)
        {
            // Null arrives when a stream ends and has nothing to match.
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            // Success is looked for only while not yet connected, so a repeated success line
            // raises no second ConnectedEvent. Failure text is always checked.
            if (!IsConnected)
            {
                CheckForSuccess(data);
            }

            CheckForError(data);
        }

        private void CheckForSuccess(string data)
        {
            // Matching is case-insensitive through ToLower, and the phrase sets both port flags at
            // once.
            if (data.ToLower().Contains("ssh tunnel started"))
            {
                RemotePortOk = true;
                LocalPortOk = true;

                if (IsConnected)
                {
                    _timeoutTimer.Stop();

                    _logMethod(this, new[] { "CONNECTED : " + Options.GetParameters() });

                    InvokeEvent(ConnectedEvent);
                }
            }
        }

        /// <summary>
        /// A line can match both checks; the once-guard in OnConnectionClosed absorbs the second
        /// report. For example, 'channel 2: connect_to host port 22: failed.' contains both
        /// 'connect_to' and 'failed' after lowercasing.
        /// </summary>
        private void CheckForError(string data)
        {
            if (data.ToLower().Contains("could not resolve hostname"))
            {
                OnConnectionClosed();
            }

            if (data.ToLower().Contains("connect_to") && data.ToLower().Contains("failed"))
            {
                OnConnectionClosed();

            }
        }

        /// <summary>
        /// One failure of a start is reported once, whichever of the output, the exit, the watchdog
        /// or the timeout tells of it first, with ssh's last error line as its reason. It is
        /// reported from a pool thread, so a restart does not run inside the dying process's
        /// callbacks.
        /// </summary>
        private void OnConnectionClosed()
        {
            if (Interlocked.Exchange(ref _closeReported, 1) == 1)
            {
                return;
            }

            // The process is stopped before the event is queued, so a handler that restarts finds
            // no old process attached.
            TryKillPlink();
            ThreadPool.QueueUserWorkItem(state => DisconnectedEvent?.Invoke(this, new EventArgsExt<string>(_lastErrorLine)));
        }

        private void OnIsConnectedChanged()
        {
            InvokeEvent(IsConnectedChangedEvent);
        }

        private void OnIsConnectingChanged()
        {
            InvokeEvent(IsConnectingChangedEvent);
        }

        /// <summary>
        /// Exit of the current process counts as a failure. Before an intended stop the handlers
        /// are detached, so that exit is not reported.
        /// </summary>
        private void ProccessExited(object sender, EventArgs e)
        {
            if (sender != _process)
            {
                return;
            }
            OnConnectionClosed();
        }

        /// <summary>
        /// Returns early when there is no process or it has already exited. Otherwise it asks the
        /// process to quit by writing 'exit' and closing its input.
        /// </summary>
        public void TryKillPlink()
        {
            _procDogTimer.Stop();

            // Flags and id are reset first, so the watchdog and IsConnected treat the tunnel as
            // down even if stopping the process throws.
            ResetConditions();

            _processId = 0;

            try
            {
                if(_process == null) {
                    return;
                }

                // Detaching before the stop keeps this process's exit and any last output from
                // raising a disconnect.
                DetachHandlers();

                if(_process.HasExited) {
                    return;
                }

                _process.StandardInput.WriteLine("exit");
                _process.StandardInput.Close();
                
                // A local copy lets the waiting thread act on this process even after Start has
                // replaced _process.
                var process = _process;
                new Thread(() =>
                {
                    // Gives the process 3 seconds to leave on its own before it is killed.
                    if(!process.WaitForExit(3000))
                    {
                        process.Kill();
                    }
                }) .Start();
            }
            catch (Exception)
            {
                // Errors while stopping are only logged and never rethrown.
                Log.WriteLine("Error when closing SSH connection");
            }
        }
		#endregion


		#region ---- Event functions -------------------------------------------------------------
		/// <summary>
		/// Handlers receive null as their event args.
		/// </summary>
		private void InvokeEvent(EventHandler<EventArgs> myEvent)
        {
            if (myEvent != null)
            {
                myEvent(this, null);
            }
        }
		#endregion
    }
}
