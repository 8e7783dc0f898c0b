/*
 * Runs the handshake on one TCP socket and then relays its traffic. Received bytes come in through
 * a chain of asynchronous receives that strips ping markers, then either raises DataReceived
 * directly once connected or buffers the bytes for the state machine. The base loop calls
 * MainLoopBody, which reads that buffer and moves ParserState along one of two paths: the
 * instrument key exchange ("INST ", then "KEY", then "INST OK") or the server callback path, which
 * is an XML <Result> document. Every state change goes through the State setter, which raises
 * StateChanged, runs the polling timer only while connected and closes the socket on error states.
 * Sends and the silence and ping checks share one lock.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.RemoteConnection
{
    internal class ClientConnectionParser : AsyncProcessor
    {
        /// <summary>
        /// Carries the new state to StateChanged handlers; OnStateChanged(ParserState) creates a
        /// new one for each change.
        /// </summary>
        public class ParserStateEventArgs : EventArgs
        {
            private readonly ParserState _state;

            public ParserState State
            {
                get { return _state; }
            }

            public ParserStateEventArgs(ParserState state)
            {
                _state = state;
            }
        }

        private readonly SocketInfo _socketInfo;

        public SocketInfo SocketInfo
        {
            get { return _socketInfo; }
        }

        /// <summary>
        /// Done groups ClientConnected, ServerCallbackSuccess and ServerInstrumentQuery, and Error
        /// groups ReceiveError, Timeout and ClientKeyMismatch; either group stops the loop.
        /// ServerCallbackWarning is in neither group, so the loop keeps running in it.
        /// </summary>
        public enum ParserState
        {
            Idle = 0,
            ServerCallbackStarted = 1,
            ServerCallbackSuccess = 2,
            ServerCallbackWarning = 3,
            ServerInstrumentQuery = 4,
            ClientConnectStarted = 5,
            ClientKeySent = 6,
            ClientKeyMismatch = 7,
            ClientConnected = 8,
            ReceiveError = 9,
            Timeout = 10
        }

        /// <summary>
        /// Starts at Idle because Idle is 0. It is assigned from the receive callback, the timer
        /// thread and the loop, each time through the State setter.
        /// </summary>
        private ParserState _state;

        /// <summary>
        /// Required to sync polling invocation and event creation.
        /// </summary>
        private readonly object _pingSendLock = new object();

        /// <summary>
        /// Both start at construction, so the 70-second silence check counts from creation if
        /// nothing ever arrives. _timeLastSent is refreshed by every SendToClient call.
        /// </summary>
        private DateTime _timeLastSent = DateTime.Now;
        private DateTime _timeLastReceived = DateTime.Now;

        /// <summary>
        /// Holds handshake bytes until the transitions consume them. Once the state is
        /// ClientConnected, received data bypasses it.
        /// </summary>
        private readonly BinaryQueue _buffer = new BinaryQueue();

        private System.Timers.Timer _pollingTimer;

        /// <summary>
        /// Created on first access with a 5000 ms interval; Stop disposes it and sets the field
        /// back to null.
        /// </summary>
        private System.Timers.Timer PollingTimer
        {
            get
            {
                if (_pollingTimer == null)
                {
                    _pollingTimer = new System.Timers.Timer { Interval = 5000 };
                }
                return _pollingTimer;
            }
        }


        /// <summary>
        /// The six ASCII bytes of "PING??", matched against the start or end of each received
        /// chunk.
        /// </summary>
        byte[] PingMsg = Encoding.ASCII.GetBytes("PING??");

        public ClientConnectionParser(SocketInfo socketInfo)
            : base("ClientConnectionParser")
        {
            _socketInfo = socketInfo;
            // Reading PollingTimer here creates the timer. It only starts ticking when State
            // becomes ClientConnected.
            PollingTimer.Elapsed += _pollingTimer_Elapsed;
        }

        // This is an extra safety measure should ping/pong fail.
        private void _pollingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs every 5 s on a timer thread but acts only while connected. A missing or
            // disconnected socket leads to ReceiveError, more than 70 s of silence leads to
            // Timeout, and otherwise a ping goes out if nothing was sent for 15 s. Either error
            // state closes the socket through the setter.
            if (State == ParserState.ClientConnected)
            {
                try
                {
                    var sock = _socketInfo;
                    if ((sock == null) || (!sock.Connected))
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
                catch (SocketException ex)
                {
                    Log.WriteException(this, ex);
                    State = ParserState.ReceiveError;
                }
            }
        }


        public void Start()
        {
            // After the base start and loop delay are set, the first asynchronous receive is
            // posted; OnPacketReceived posts every later one.
            base.Start();
            LoopDelayInMs = 50;
            WaitForData(_socketInfo);
        }

        public void Stop()
        {
            // "DISCON" is sent only while connected, and it has to go out before the socket is
            // closed below.
            if (State == ParserState.ClientConnected)
            {
                SendMessage("DISCON");
            }
            base.Stop();

            if (_pollingTimer != null)
            {
                _pollingTimer.Stop();
                _pollingTimer.Dispose();
                _pollingTimer = null;
            }

            Condition.WaitForTrue(delegate { return IsRunning; }, 1000);
            // Setting ReceiveError makes the setter stop the polling timer and close the socket.
            // CloseSocket then keeps that state because Error is true.
            State = ParserState.ReceiveError;
            CloseSocket(_socketInfo);
        }

        private void WaitForData(SocketInfo soc)
        {
            try
            {
                // If the socket is missing or not connected, no receive is posted and the chain
                // ends without any state change.
                if ((soc.Socket != null) && (soc.Socket.Connected == true))
                {
                    var theSocPkt = new SocketDataPacket(soc);
                    // Start listening to the data asynchronously
                    soc.Socket.BeginReceive(theSocPkt.Buffer, 0,
                                            theSocPkt.Buffer.Length,
                                            SocketFlags.None,
                                            OnPacketReceived,
                                            theSocPkt);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
            }
        }

        private void OnPacketReceived(IAsyncResult asyn)
        {
            Log.WriteLine(this, "OnPacketReceived"); 
            SocketDataPacket theSockId = (SocketDataPacket)asyn.AsyncState;
            SocketInfo currentSocket = theSockId.CurrentSocket;
            // A disconnected socket is closed here; the state becomes Idle unless it is already an
            // error state.
            if (!currentSocket.Connected)
            {
                Log.WriteLine(this, "Socket not connected");
                CloseSocket(currentSocket);
                return;
            }

            try
            {
                Socket theSock = currentSocket.Socket;
                int iRx = theSock.EndReceive(asyn);
                Log.WriteLine(this, iRx + " bytes received");
                // A count of 0 means the peer closed the connection. No further receive is posted
                // then, so the chain ends here.
                if (iRx > 0)
                {
                    // Record last time data received (including PING??).
                    _timeLastReceived = DateTime.Now;

                    // Only the received bytes are copied. For example, the 10 bytes "PING??DATA"
                    // become the 4 bytes "DATA". A chunk that is exactly "PING??" trims to empty
                    // and is neither raised nor buffered, but it has already refreshed
                    // _timeLastReceived.
                    var receivedBytes = new byte[iRx];
                    Array.Copy(theSockId.Buffer, receivedBytes, iRx);
                    receivedBytes = TrimPingFromBuffer(receivedBytes);
                    if (receivedBytes.Length > 0)
                    {
                        if (State == ParserState.ClientConnected)
                        {
                            // Connected: just pass the data through to the control.
                            OnDataReceived(new TcpDataEventArgs(receivedBytes));
                        }
                        else
                        {
                            _buffer.Enqueue(receivedBytes);
                            // The 32768-byte cap applies only to bytes buffered before the client
                            // is connected.
                            if (_buffer.Length > 32768)
                            {
                                // Fatal error
                                Log.WriteLine(this, "Too much data received.");

                                // Avoid keeping on flushing same error
                                _buffer.Clear();

                                State = ParserState.ReceiveError;
                                return;
                            }
                        }
                    }
                    // Posting the next receive only after a chunk is handled keeps exactly one
                    // receive pending at a time.
                    WaitForData(theSockId.CurrentSocket);
                }
            }
            catch (ObjectDisposedException ex)
            {
                // Typically thrown when Stop or CloseSocket closed the socket while a receive was
                // pending; it is logged without changing state.
                Log.WriteException(this, ex);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
            }
        }

        [Conditional("DEBUG")]
        private void WriteFlushPingReceived(byte[] data)
        {
            Log.FlushHexData(this, data, data.Length, "RECEIVED PING??");
        }

        // Removes a ping message from the start or the end of the received data.
        private byte[] TrimPingFromBuffer(byte[] data)
        {
            // Removes at most one marker, and the start is checked first. A chunk that both begins
            // and ends with "PING??" loses only the leading one, and a marker in the middle is
            // left in place.
            byte[] trimmed = data;
            // Ping from client?
            if (EnumerableHelper.BeginsWith(data, PingMsg))
            {
                trimmed = new byte[data.Length - PingMsg.Length];
                for (int i = PingMsg.Length; i < data.Length; i++)
                {
                    trimmed[i - PingMsg.Length] = data[i];
                }
            }
            else if (EnumerableHelper.EndsWith(data, PingMsg))
            {
                trimmed = new byte[data.Length - PingMsg.Length];
                for (int i = 0; i < data.Length - PingMsg.Length; i++)
                {
                    trimmed[i] = data[i];
                }
            }
            return trimmed;
        }

        private bool NoDataReceivedForLongTime()
        {
            bool lockOK = false;
            bool retVal = false;
            try
            {
                System.Threading.Monitor.Enter(_pingSendLock, ref lockOK);
                    var secs = DateTime.Now.Subtract(_timeLastReceived).TotalSeconds;
                    // More than 70 seconds since the last received byte counts as too long. The
                    // value is read under the same lock that sends use.
                    retVal = secs > 70;
            }
            finally
            {
                if (lockOK)
                {
                    System.Threading.Monitor.Exit(_pingSendLock);
                }
            }
            return retVal;
        }

        private void SendPingTowardsInstrument()
        {
            bool lockOK = false;
            try
            {
                System.Threading.Monitor.Enter(_pingSendLock, ref lockOK);
                // The check runs only on 5-second ticks. With no other traffic, "PONG??" therefore
                // goes out roughly every 15 to 20 seconds, because each send refreshes
                // _timeLastSent. SendMessage takes this same lock again inside SendToClient, which
                // works because Monitor locks are re-entrant on the same thread.
                if (DateTime.Now.Subtract(_timeLastSent).TotalSeconds > 15)
                {
                    Log.WriteLine(this, "Sending PONG");
                    SendMessage("PONG??");
                }
            }
            finally
            {
                if (lockOK)
                {
                    System.Threading.Monitor.Exit(_pingSendLock);
                }
            }
        }

        // Called in all done and all error states
        private void CloseSocket(SocketInfo socketInfo)
        {
            // Called from Stop, FinalCleanup, the receive callback and the State setter on error
            // states. It falls back to Idle only when not in an error state, so an error state
            // stays visible after the close.
            Log.WriteLine(this, "CloseSocket");
            if (socketInfo != null)
            {
                socketInfo.Close();
            }

            if (!Error)
            {
                State = ParserState.Idle;
            }
        }

        public void SendToClient(byte[] data)
        {
            try
            {
                // Shares the lock with the ping and silence checks. _timeLastSent is updated even
                // when the socket is disconnected and nothing is sent.
                lock (_pingSendLock)
                {
                    _timeLastSent = System.DateTime.Now;
                    if (_socketInfo.Connected)
                    {
                        _socketInfo.Socket.Send(data);
                    }     
                }
            }
            catch
            {
            }
        }

        [Conditional("DEBUG")]
        private void WriteFlushSending(byte[] bytes)
        {
            Log.FlushHexData(this, bytes, bytes.Length, "Sending to TCP/IP client");
        }

        public void SendMessage(string data)
        {
            // Encoded as plain ASCII with no terminator or length prefix, so the peer sees only
            // the raw characters.
            var bytes = Encoding.ASCII.GetBytes(data);
            SendToClient(bytes);
        }


        protected override void MainLoopBody()
        {
            // Once in an error state the body does nothing; ShouldStopRunning is also true then.
            if (Error)
            {
                return;
            }
            // The Done states and ServerCallbackWarning have no transition here.
            switch (State)
            {
                case ParserState.Idle: TransitionIdle(); break;
                case ParserState.ClientConnectStarted: TransitionClientConnectStarted(); break;
                case ParserState.ClientKeySent: TransitionClientKeySent(); break;
                case ParserState.ServerCallbackStarted: TransitionServerCallbackStarted(); break;
                default:
                    break;
            }
            // Any change in the buffered length, up or down, resets the watchdog. WatchdogTime
            // therefore bounds only periods in which the buffer stays unchanged.
            if (_buffer.Length != _previousLength)
            {
                // Reset watchdog if received any bytes or bytes were dequeued
                ResetWatchdogTimer();

                _previousLength = _buffer.Length;
            }
        }

        /// <summary>
        /// Only MainLoopBody writes it; it records the buffer length last seen so that changes can
        /// be detected.
        /// </summary>
        private volatile int _previousLength;

        private void TransitionIdle()
        {
            // "INST " is consumed, but "<Result>" is left in the buffer because
            // TransitionServerCallbackStarted parses the whole document including that tag. If
            // neither matches, the state stays Idle and bytes keep accumulating up to the cap.
            if (_buffer.SkipIfStartsWith("INST "))
            {
                State = ParserState.ClientConnectStarted;
            }
            else if (_buffer.StartsWith("<Result>"))
            {
                State = ParserState.ServerCallbackStarted;
            }
        }

        private void TransitionClientConnectStarted()
        {
            // Waits until at least four bytes, the hex salt, have arrived.
            if (_buffer.Length < 4)
            {
                return;
            }

            uint key = 0;
            string saltString;
            try
            {
                saltString = _buffer.DequeueToString();
                saltString = saltString.Substring(0, 4);
                // Only the first four characters are parsed as hex, so "1A2F" gives 6703. Non-hex
                // text makes Convert throw, which leads to ReceiveError.
                key = Convert.ToUInt16(saltString, 16);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }

            var sea = new SecretKeyEventArgs(key);
            // The reply uses whatever Key holds after the KeyValueNeeded handlers run, formatted
            // as at least four uppercase hex digits; 6703 gives "KEY 1A2F".
            OnKeyValueNeeded(sea);
            SendMessage("KEY " + string.Format("{0:X4}", sea.Key));
            State = ParserState.ClientKeySent;
        }

        private void TransitionClientKeySent()
        {
            // Bytes that followed "INST OK" in the same buffer are raised through DataReceived
            // right after the switch. Later chunks bypass the buffer, so nothing is lost in
            // between.
            if (_buffer.SkipIfStartsWith("INST OK"))
            {
                State = ParserState.ClientConnected;
                if (_buffer.Length > 0)
                {
                    byte[] pending = _buffer.Peek(_buffer.Length);
                    _buffer.Clear();
                    OnDataReceived(new TcpDataEventArgs(pending));
                }
            }
            else if (_buffer.StartsWith("INST ERROR"))
            {
                // "INST ERROR" is not consumed. ClientKeyMismatch is an error state, so the setter
                // closes the socket.
                State = ParserState.ClientKeyMismatch;
            }
        }

        private void TransitionServerCallbackStarted()
        {
            // The whole buffer is decoded again on each pass until "</Result>" appears.
            byte[] data = _buffer.Peek(_buffer.Length);
            var xmlData = string.Empty;
            try
            {
                xmlData = Encoding.ASCII.GetString(data);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }

            if (!xmlData.Contains("</Result>"))
            {
                return;
            }
            // The buffer is cleared before deserialization, so a malformed document is not parsed
            // a second time.
            _buffer.Clear();
            ServerRegistrationResult regResult;
            try
            {
                regResult = XmlHelper<ServerRegistrationResult>.DeserializeString(xmlData);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = ParserState.ReceiveError;
                return;
            }

            // Success and warning both reply with MachineInfo.UniqueID, while a query sends
            // nothing. An unknown type ends in ReceiveError.
            if (regResult.Type == ResultType.OnSuccess)
            {
                State = ParserState.ServerCallbackSuccess;
                SendMessage(MachineInfo.UniqueID);
            }
            else if (regResult.Type == ResultType.OnWarning)
            {
                State = ParserState.ServerCallbackWarning;
                SendMessage(MachineInfo.UniqueID);
            }
            else if (regResult.Type == ResultType.OnQuery)
            {
                State = ParserState.ServerInstrumentQuery;
            }
            else
            {
                Log.WriteLine(this, "Unknown result: " + regResult.Type + " " + regResult.Message);
                State = ParserState.ReceiveError;
            }
        }

        private bool Done
        {
            get
            {
                // Together with Error, this decides ShouldStopRunning and whether the watchdog may
                // set Timeout.
                return State == ParserState.ClientConnected ||
                       State == ParserState.ServerCallbackSuccess ||
                       State == ParserState.ServerInstrumentQuery;
            }
        }

        private bool Error
        {
            get
            {
                return State == ParserState.ReceiveError ||
                       State == ParserState.Timeout ||
                       State == ParserState.ClientKeyMismatch;
            }
        }

        protected override void FinalCleanup()
        {
            // Close the socket if we're not a permanent connection
            // (if we're a client connection we're supposed to maintain the connection afterwards)
            if (State != ParserState.ClientConnected)
            {
                CloseSocket(_socketInfo);
            }
        }

        protected override void OnWatchdogTimeout()
        {
            // Timeout is set only partway through a handshake. In Idle, Done or Error states the
            // timeout is just logged.
            if (!Done && !Error)
            {
                if (State != ParserState.Idle) // Might have just ended normally, watchdog comes in here! Do not trigger Timeout state.
                {
                    State = ParserState.Timeout;
                    return;
                }
            }
            Log.WriteLine(this, "Timeout bypassed, state is " + State);
        }

        protected override bool ShouldStopRunning
        {
            get
            {
                // In KeyMismatch state, ReceiveError state or Done state, 
                // MainLoop will stop execution
                return Done || Error;
            }
        }

        public override int WatchdogTime
        {
            // Returned to the base class as the watchdog period used with ResetWatchdogTimer.
            get { return 150000; }
        }

        public ParserState State
        {
            get { return _state; }
            set
            {
                // Assigning the current value does nothing: no event, no timer change and no
                // close.
                if (_state != value)
                {
                    _state = value;
                    Log.WriteLine(this, "State changed to: " + _state);
                    // Handlers run synchronously on the assigning thread, before the timer and
                    // close steps below. A handler that sets State again triggers a nested
                    // transition, and the following log line shows the outcome.
                    OnStateChanged(_state);
                    Log.WriteLine(this, "After OnStateChanged, state = " + _state);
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
                        CloseSocket(_socketInfo);
                    }
                }
            }
        }

        #region Events

        /// <summary>Raised when KeyValueNeeded.</summary>
        [Description("Raised when KeyValueNeeded.")]
        public event EventHandler<SecretKeyEventArgs> KeyValueNeeded;

        /// <summary>Raises the KeyValueNeeded event.</summary>
        /// <param name="e">Event data.</param>
        [DebuggerStepThrough]
        protected virtual void OnKeyValueNeeded(SecretKeyEventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null reference to invoke.
            var handlers = KeyValueNeeded;
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>Raised when StateChanged.</summary>
        [Description("Raised when StateChanged.")]
        public event EventHandler<ParserStateEventArgs> StateChanged;

        /// <summary>Raises the StateChanged event.</summary>
        /// <param name="state">Event data.</param>
        protected virtual void OnStateChanged(ParserState state)
        {
            // Wraps the state in new event args and forwards to the overload that raises
            // StateChanged.
            OnStateChanged(new ParserStateEventArgs(state));
        }

        /// <summary>Raises the StateChanged event.</summary>
        /// <param name="e">Event data.</param>
        [DebuggerStepThrough]
        protected virtual void OnStateChanged(ParserStateEventArgs e)
        {
            // Copied to a local for the same reason as in OnKeyValueNeeded.
            var handlers = StateChanged;
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>Raised when DataReceived.</summary>
        [Description("Raised when DataReceived.")]
        public event EventHandler<TcpDataEventArgs> DataReceived;

        /// <summary>Raises the DataReceived event.</summary>
        /// <param name="e">Event data.</param>
        [DebuggerStepThrough]
        protected virtual void OnDataReceived(TcpDataEventArgs e)
        {
            // Raised from the receive thread for live data and from the loop thread for bytes
            // flushed at connection. Handlers therefore must not assume a particular thread.
            var handlers = DataReceived;
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        #endregion Events
    }
}
