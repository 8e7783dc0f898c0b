/*
 * Drives one accepted TCP client through a text handshake and then hands its traffic to
 * subscribers. Start posts an asynchronous receive. Until the state is ClientConnected, incoming
 * bytes are queued in a shared buffer that the main loop inspects on each pass, moving the state
 * machine from Idle through either the INST/KEY exchange or an XML <Result> callback. Once
 * connected, received data goes straight out through DataReceived, and a five-second polling timer
 * sends keep-alives and detects silence. Every State change raises StateChanged, starts or stops
 * that timer, and closes the socket on an error state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using Elsalix.PowerView.Common;
using Timer = System.Timers.Timer;

namespace Elsalix.PowerView.Connections
{
    public class ClientConnectionParser : AsyncProcessor
    {
        #region Variables

        private Timer _pollingTimer;
        /// <summary>
        /// Created lazily with a 5000 ms interval; Stop disposes it and clears the field.
        /// </summary>
        private Timer PollingTimer => _pollingTimer ?? (_pollingTimer = new Timer(5000));
        /// <summary>
        /// Both timestamps start at construction time, so the first keep-alive and silence checks
        /// measure from then.
        /// </summary>
        private DateTime _timeLastSent = DateTime.Now;
        private DateTime _timeLastReceived = DateTime.Now;
        /// <summary>
        /// Holds bytes that arrive before ClientConnected; after that, received data bypasses it.
        /// </summary>
        private readonly BinaryQueue _buffer = new BinaryQueue();
        /// <summary>
        /// Last buffer length seen by MainLoopBody, compared on each pass to detect handshake
        /// progress.
        /// </summary>
        private volatile int _previousLength;

        /// <summary>
        /// Keep-alive token stripped from the head and tail of every received chunk.
        /// </summary>
        private static readonly byte[] PingMsg = Encoding.ASCII.GetBytes("PING??");
        /// <summary>
        /// Serialises sends with the timestamp checks, so a ping decision and a send don't
        /// interleave.
        /// </summary>
        private readonly object _pingSendLock = new object();

        private ParserState _state;

        #endregion

        #region Constructor

        public ClientConnectionParser(SocketInfo socketInfo) 
            : base("ClientConnectionParser")
        {
            SocketInfo = socketInfo;
            // Subscribed once here, but the timer only runs while State is ClientConnected.
            PollingTimer.Elapsed += _pollingTimer_Elapsed;
        }

        private void _pollingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks in any state other than ClientConnected do nothing.
            if (State != ParserState.ClientConnected)
            {
                return;
            }

            try
            {
                // Three outcomes: a lost socket gives ReceiveError, more than 70 s of silence
                // gives Timeout, otherwise a keep-alive may be sent. Either error state stops this
                // timer and closes the socket through the State setter.
                if (SocketInfo == null || !SocketInfo.Connected)
                {
                    Log.WriteLine(this, "Client disconnected (detected through polling)");
                    State = ParserState.ReceiveError;
                }
                else if (NoDataReceivedForLongTime())
                {
                    Log.WriteLine(this, "No ping or other data for long time");
                    State = ParserState.Timeout;
                }
                else
                {
                    SendPingTowardsInstrument();
                }
            }
            catch (SocketException socketException)
            {
                // The connection no longer exist
                Log.WriteException(this, socketException);
                State = ParserState.ReceiveError;
            }
        }

        public SocketInfo SocketInfo { get; }

        #endregion

        #region Public entry points

        public void Start()
        {
            // The processor is started before the first receive, so queued handshake bytes always
            // have a loop to consume them.
            StartAsyncProcessor();
            Receive(SocketInfo);
        }

        public void Stop()
        {
            if (State == ParserState.ClientConnected)
            {
                // DISCON goes out only while connected, before the loop and timer are torn down.
                SendMessage("DISCON");
            }

            StopAsyncProcessor();
            
            if (_pollingTimer != null)
            {
                _pollingTimer.Stop();
                _pollingTimer.Dispose();
                _pollingTimer = null;
            }

            SpinWait.SpinUntil(() => IsRunning, 500);
            // Setting an error state closes the socket through the setter; the CloseSocket call
            // below closes it again and leaves the error state in place.
            State = ParserState.ReceiveError;

            CloseSocket(SocketInfo);
        }

        #endregion

        #region Events

        [Description("Raised when KeyValueNeeded.")]
        public event EventHandler<SecretKeyEventArgs> KeyValueNeeded;
        [DebuggerStepThrough]
        private void OnKeyValueNeeded(SecretKeyEventArgs e)
        {
            KeyValueNeeded?.Invoke(this, e);
        }

        [Description("Raised when StateChanged.")]
        public event EventHandler<ParserStateEventArgs> StateChanged;

        private void OnStateChanged(ParserState state)
        {
            // Wraps the state in event args for the StateChanged event.
            OnStateChanged(new ParserStateEventArgs(state));
        }

        [DebuggerStepThrough]
        private void OnStateChanged(ParserStateEventArgs e)
        {
            StateChanged?.Invoke(this, e);
        }

        [Description("Raised when DataReceived.")]
        public event EventHandler<TcpDataEventArgs> DataReceived;
        [DebuggerStepThrough, SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        private void OnDataReceived(TcpDataEventArgs e)
        {
            DataReceived?.Invoke(this, e); 
        }
        #endregion

        #region SocketComm usage

        private void Receive(SocketInfo soc)
        {
            try
            {
                // Posts the first receive only if a connected socket exists; a failure to post
                // sets ReceiveError.
                if (soc.Socket != null && soc.Socket.Connected)
                {
                    var packetBuffer = new SocketDataPacket(soc);
                    soc.Socket.BeginReceive(packetBuffer.Buffer, 0, packetBuffer.Buffer.Length, 
                        SocketFlags.None, ReceiveCallback, packetBuffer);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
            }
        }

        /// <summary>
        /// Completion of each receive; it re-posts itself, so exactly one receive is outstanding at
        /// a time.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            SocketDataPacket buf = (SocketDataPacket)ar.AsyncState;
            SocketInfo soc = buf.CurrentSocket;
            if (!soc.Connected)
            {
                Log.WriteLine(this, "Socket not connected");
                CloseSocket(soc);
                return;
            }

            try
            {
                Socket s = soc.Socket;
                int read = s.EndReceive(ar);

                // A zero-byte read posts no further receive, so the receive chain ends there.
                if (read > 0)
                {
                    // Any data, a bare ping included, counts as activity for the 70-second silence
                    // check.
                    _timeLastReceived = DateTime.Now;

                    byte[] data = new byte[read];
                    Array.Copy(buf.Buffer, data, read);
                    data = TrimPingFromBuffer(data);

                    if (data.Length > 0)
                    {
                        // Once connected, chunks go directly to subscribers; before that they wait
                        // in the buffer for the main loop.
                        if (State == ParserState.ClientConnected)
                        {
                            OnDataReceived(new TcpDataEventArgs(data));
                        }
                        else
                        {
                            _buffer.Enqueue(data);

                            // Unconsumed handshake data is capped at 64 * 512 = 32768 bytes;
                            // beyond that the buffer is dropped and the connection fails.
                            if (_buffer.Length > 64 * 512)
                            {
                                Log.WriteLine(this, "Too much data received.");
                                _buffer.Clear();
                                State = ParserState.ReceiveError;
                                return;
                            }
                        }
                    }

                    // Re-arms with the same packet object, reading up to its DefaultBufferSize.
                    s.BeginReceive(buf.Buffer, 0, buf.DefaultBufferSize, SocketFlags.None, ReceiveCallback, buf);
                }
            }
            catch (ObjectDisposedException objEx)
            {
                Log.WriteException(this, objEx);
            }

            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
            }
        }

        /// <summary>
        /// Logs a received ping message.
        /// </summary>
        /// <param name="data"></param>
        [Conditional("DEBUG")]
        private void WriteFlushPingReceived(byte[] data)
        {
            Log.FlushHexData(this, data, data.Length, "RECEIVED PING??");
        }

        /// <summary>
        /// Removes the token repeatedly from both ends. For example, 15 bytes "PING??PING??abc"
        /// become 9 bytes, then "abc"; a token in the middle is left in place.
        /// </summary>
        private byte[] TrimPingFromBuffer(byte[] data)
        {
            var ret = data;

            if (data.Length == 0)
            {
                return ret;
            }

            if (data.BeginsWith(PingMsg))
            {
                ret = new byte[data.Length - PingMsg.Length];
                Array.Copy(data, PingMsg.Length, ret, 0, ret.Length);
                ret = TrimPingFromBuffer(ret);
            }
            else if (data.EndsWith(PingMsg))
            {
                ret = new byte[data.Length - PingMsg.Length];
                Array.Copy(data, ret, ret.Length);
                ret = TrimPingFromBuffer(ret);
            }

            return ret;
        }

        private bool NoDataReceivedForLongTime()
        {
            lock (_pingSendLock)
            {
                var now = DateTime.Now;
                TimeSpan timeSinceLastReceived = now.Subtract(_timeLastReceived);

                // Because the timer ticks every 5 s, a silent link is reported between 70 and
                // about 75 s after the last received data.
                return (timeSinceLastReceived.TotalSeconds > 70);
            }
        }

        private void SendPingTowardsInstrument()
        {
            lock (_pingSendLock)
            {
                var now = DateTime.Now;
                // Any outgoing message resets _timeLastSent, so a keep-alive is sent only on a
                // link quiet in the sending direction. With 5-second ticks this gives roughly one
                // ping every 20 s.
                if (now.Subtract(_timeLastSent).TotalSeconds > 15)
                {
                    Log.WriteLine(this, "Sending PONG");
                    SendMessage("PONG??");
                }
            }
        }

        private void CloseSocket(SocketInfo socketInfo)
        {
            Log.WriteLine(this, "CloseSocket");
            socketInfo?.Close();

            // Error states are kept; any other state returns to Idle.
            if (!Error)
            {
                State = ParserState.Idle;
            }
        }

        private void SendToClient(byte[] data)
        {
            try
            {
                lock (_pingSendLock)
                {
                    // The timestamp is updated before the send, even when the socket is not
                    // connected or Send throws.
                    _timeLastSent = DateTime.Now;

                    if (SocketInfo.Connected)
                    {
                        SocketInfo.Socket.Send(data);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Sending failed " + ex + " " + data);
            }
        }

        [Conditional("DEBUG")]
        private void WriteFlushSending(byte[] bytes)
        {
            Log.FlushHexData(this, bytes, bytes.Length, "Sending to TCP/IP client");
        }

        private void SendMessage(string data)
        {
            var convertTobytes = Encoding.ASCII.GetBytes(data);
            SendToClient(convertTobytes);
        }

        #endregion

        #region Mainloop details

        protected override void MainLoopBody()
        {
            // Once an error state is set, the loop body does no further parsing.
            if (Error)
            {
                return;
            }

            switch (State)
            {
                case ParserState.Idle:
                    ClientIdle();
                    break;

                case ParserState.ClientConnectStarted:
                    ClientConnectStarted();
                    break;

                case ParserState.ClientKeySent:
                    ClientKeySent();
                    break;

                case ParserState.ServerCallbackStarted:
                    ServerCallbackStarted();
                    break;
            }

            // Any change in buffer length resets the watchdog, so a slow but progressing handshake
            // is given more time.
            if (_buffer.Length != _previousLength)
            {
                ResetWatchdogTimer();
                _previousLength = _buffer.Length;
            }
        }

        private void ClientIdle()
        {
            // Consumes the "INST " prefix, leaving the hex key at the head of the buffer.
            if (_buffer.SkipIfStartsWith("INST "))
            {
                State = ParserState.ClientConnectStarted;
                return;
            }

            // The prefix is not consumed here, because the whole XML document is parsed later.
            if (_buffer.StartsWith("<Result>"))
            {
                State = ParserState.ServerCallbackStarted;
            }
        }

        private void ClientConnectStarted()
        {
            // Waits for at least four bytes of key text before parsing.
            if (_buffer.Length < 4)
            {
                return;
            }

            uint key;
            try
            {
                // Takes the first four characters of the dequeued text as hex. For example, "1A2F"
                // parses to 6703. Non-hex text, or a value larger than 16 bits, throws and fails
                // the connection.
                string hex = _buffer.DequeueToString().Substring(0, 4);
                key = Convert.ToUInt16(hex, 16);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }


            var keyEventArgs = new SecretKeyEventArgs(key);
            // Subscribers may replace Key. The reply uses at least four uppercase hex digits, so
            // 6703 goes out as "KEY 1A2F".
            OnKeyValueNeeded(keyEventArgs);
            SendMessage($"KEY {keyEventArgs.Key:X4}");
            State = ParserState.ClientKeySent;
        }

        private void ClientKeySent()
        {
            // "INST OK" is consumed and any data that came with it is passed on. Neither reply
            // leaves the state unchanged until the watchdog fires.
            if (_buffer.SkipIfStartsWith("INST OK"))
            {
                // The state changes before leftover bytes are forwarded, so later chunks also go
                // straight to DataReceived.
                State = ParserState.ClientConnected;
                if (_buffer.Length > 0)
                {
                    OnDataReceived(new TcpDataEventArgs(_buffer.DequeueAll()));
                }
                return;
            }

            if (_buffer.StartsWith("INST ERROR"))
            {
                State = ParserState.ClientKeyMismatch;
                return;
            }
        }

        private void ServerCallbackStarted()
        {
            // Peeks without consuming, so each pass re-reads everything until the closing tag has
            // arrived, possibly across several chunks.
            byte[] bytes = _buffer.Peek(_buffer.Length);
            string data;

            try
            {
                data = Encoding.ASCII.GetString(bytes);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }

            if (!data.Contains("</Result>"))
            {
                return;
            }

            // The buffer is cleared before parsing, so malformed XML is not parsed again on the
            // next pass.
            _buffer.Clear();

            ServerRegistrationResult result;
            try
            {
                result = XmlHelper<ServerRegistrationResult>.DeserializeString(data);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }

            switch (result.Type)
            {
                // Success and warning both answer with MachineInfo.UniqueID; an instrument query
                // sends nothing back.
                case ResultType.ServerCallback:
                    State = ParserState.ServerCallbackSuccess;
                    SendMessage(MachineInfo.UniqueID);
                    break;

                case ResultType.ServerCallbackWarning:
                    State = ParserState.ServerCallbackWarning;
                    SendMessage(MachineInfo.UniqueID);
                    break;

                case ResultType.InstrumentQuery:
                    State = ParserState.ServerInstrumentQuery;
                    break;

                default:
                    Log.WriteLine(this, "Unknown result: ", result.Type.ToString(), " ", result.Message);
                    State = ParserState.ReceiveError;
                    break;
            }
        }

        /// <summary>
        /// Successful end states of the handshake; together with Error, these stop the main loop
        /// through ShouldStopRunning.
        /// </summary>
        private bool Done => State == ParserState.ClientConnected
            || State == ParserState.ServerCallbackSuccess
            || State == ParserState.ServerInstrumentQuery;

        /// <summary>
        /// Failure states; setting any of them closes the socket and stops the loop body from
        /// parsing.
        /// </summary>
        private bool Error => State == ParserState.ReceiveError
            || State == ParserState.Timeout
            || State == ParserState.ClientKeyMismatch;

        protected override void FinalCleanup()
        {
            // A connected socket stays open for the ongoing data exchange after the loop ends.
            if (State != ParserState.ClientConnected)
            {
                CloseSocket(SocketInfo);
            }
        }

        protected override void OnWatchdogTimeout()
        {
            // Only handshake states in progress time out. Idle is excluded because nothing
            // recognisable has arrived yet.
            if (!Done && !Error && (State != ParserState.Idle))
            {
                State = ParserState.Timeout;
            }
            else
            {
                Log.WriteLine(this, "Timeout bypassed, state is ", State.ToString());
            }
        }

        protected override bool ShouldStopRunning => Done || Error;

        #endregion

        #region Public properties

        /// <summary>
        /// 150000 ms without a change in buffer length.
        /// </summary>
        public override int WatchdogTimeMs => 150000;    // waits 2½ minutes

        /// <summary>
        /// Gets or Sets the State.
        /// </summary>
        public ParserState State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    Log.WriteLine(this, "State changed to: ", _state.ToString());
                    // The event is raised before the timer and socket steps, and a handler may
                    // change State again; the second log line shows the state that results.
                    OnStateChanged(_state);
                    Log.WriteLine(this, "After OnStateChanged, state = ", _state.ToString());

                    // Only a transition into ClientConnected runs the polling timer; any other new
                    // state stops it.
                    if (value == ParserState.ClientConnected)
                    {
                        PollingTimer.Start();
                    }
                    else
                    {
                        PollingTimer.Stop();
                    }

                    if (Error)
                    {
                        CloseSocket(SocketInfo);
                    }
                }
            }
        }
        #endregion
    }
}
