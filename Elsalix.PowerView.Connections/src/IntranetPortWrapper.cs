/*
 * Carries instrument traffic over a TCP connection: OpenDevice connects with a timeout and starts
 * an asynchronous receive, and each completed receive copies out its bytes, raises them as new
 * data and starts the next receive. MainLoopBody sends at most one queued command per pass while
 * the link is open; a failed write closes the port and reports an error. Socket errors during
 * open, receive or the IsOpen check go through Reconnect, which closes, waits 3 seconds and calls
 * OpenDevice again. One lock guards the client and stream across the caller's thread and the
 * socket callbacks.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class IntranetPortWrapper : PortWrapper
    {
        /// <summary>
        /// Size in bytes of each receive buffer and of the socket's send and receive buffers.
        /// </summary>
        private const int BufferSize = 32768;

        private TcpClient _tcpClient;
        private NetworkStream _stream;

        /// <summary>
        /// Shared by the calling thread and the socket callbacks while they touch _tcpClient and
        /// _stream.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// How long OpenDevice waits for a connect to complete before giving up.
        /// </summary>
        private readonly int _timeoutMs;
        /// <summary>
        /// Kept from the first OpenDevice call so Reconnect can reopen with it; later calls with
        /// other parameters do not replace it.
        /// </summary>
        private IntranetCommunicationParameters _commParameters;
        private int _currRetry;
        /// <summary>
        /// Upper bound on connect attempts in a row; the counter resets after a connect succeeds
        /// or an open's failure is reported.
        /// </summary>
        private const int NoRetries = 10;

        public IntranetPortWrapper(int timeoutMs)
        {
            _timeoutMs = timeoutMs;
        }

        /// <summary>
        /// Closes the stream before the client; either can still be null if no open has run.
        /// </summary>
        protected override void ClosePort()
        {
            lock (_lock)
            {
                _stream?.Close();
                _tcpClient?.Close();
            }
        }

        protected override void MainLoopBody()
        {
            if (!IsOpen) return;
            if (CommandQueue.IsEmpty) return;

            byte[] outbuff;
            // If the dequeue finds nothing, outbuff stays null and the write is skipped.
            CommandQueue.TryDequeue(out outbuff);
            if (outbuff != null)
            {
                try
                {
                    LogBinaryData(outbuff, WriteDirection.Writing);
                    WriteToPort(outbuff);
                }
                catch (Exception e)
                {
                    // Closes before reporting, so handlers of the error see the port already
                    // closed.
                    Close();
                    Log.WriteException(this, "Write to port failed after the port was opened!", e);
                    OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotSendCommand));
                }
            }
            // Reached whenever the link was open and the queue was not empty, including after a
            // failed write.
            ResetWatchdogTimer();
        }

        /// <summary>
        /// OpenDevice waits on the connect's handle, not on this callback; here the client passed
        /// as state only finishes the connect, and a failure is just logged.
        /// </summary>
        private void OnSocketConnected(IAsyncResult asyncResult)
        {
            try
            {
                lock (_lock)
                {
                    var tcpClient = (asyncResult.AsyncState as TcpClient);
                    tcpClient?.EndConnect(asyncResult);
                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Connection failed to establish -exception-" + e);
            }
        }

        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            if (_commParameters == null)
                _commParameters = commParameters as IntranetCommunicationParameters;

            if (_commParameters == null)
                throw new ArgumentException("Expected SerialCommunicationParameters in OpenDevice");

            Log.DebugWriteLine(this, "SerialPortWrapper.OpenDevice");
            try
            {
                lock (_lock)
                {
                    // Counted before connecting: with NoRetries at 10, the eleventh attempt in a
                    // row sets this to 11, and 11 > 10 throws even if the connect succeeded.
                    _currRetry++;

                    _tcpClient = new TcpClient();
                    // A connect that does not complete within _timeoutMs throws the general
                    // exception, which reports an error instead of reconnecting.
                    if(!_tcpClient.BeginConnect(_commParameters.Hostname, _commParameters.Port, OnSocketConnected, _tcpClient).AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(_timeoutMs), false)
                       || _currRetry > NoRetries)
                        throw new Exception("Failed to connect.");

                    _currRetry = 0;
                    _tcpClient.ReceiveBufferSize = BufferSize;
                    _tcpClient.SendBufferSize = BufferSize;
                    // Turns off Nagle batching so short commands go out at once.
                    _tcpClient.NoDelay = true;

                    _stream = _tcpClient.GetStream();
                    // Data comes through the receive callback; the only blocking read is IsOpen's peek,
                    // which waits in vain when the pending receive has just taken the data, so it gives
                    // up after 100 ms. Writes give up after 5 seconds.
                    _stream.ReadTimeout = 100;
                    _stream.WriteTimeout = 5000;
                }
                
                // Called outside the lock because StartReceive takes it itself.
                StartReceive();
                return true;
            }
            catch (SocketException e)
            {
                // Reconnect reopens through a nested OpenDevice call; the false returned here is
                // about this attempt, not about that one.
                Log.WriteLine("DataReceivedCallback -exception- " + e);
                Reconnect();
                return false;
            }
            catch (Exception e)
            {
                Log.WriteLine("OpenDevice -exception- " + e);
                // Lets a later OpenDevice start a fresh run of attempts.
                _currRetry = 0;
                ClosePort();
                OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotReadData));
                return false;
            }
        }

        /// <summary>
        /// Blocks the calling thread, which may be a socket callback thread, for 3 seconds, and
        /// ignores whether the new open succeeds.
        /// </summary>
        private void Reconnect()
        {
            Log.WriteLine("Reconnecting...");
            ClosePort();
            new ManualResetEvent(false).WaitOne(3000);
            OpenDevice(_commParameters);
        }

        private void StartReceive()
        {
            // A new buffer for each receive, passed as the async state so the callback can copy
            // from it.
            var buff = new byte[BufferSize];
            try
            {
                lock (_lock)
                    _tcpClient.Client.BeginReceive(buff, 0, buff.Length, SocketFlags.None, DataReceivedCallback, buff);
            }
            catch (SocketException e)
            {
                Log.WriteLine("DataReceivedCallback -exception- " + e);
                Reconnect();
            }
            catch (Exception e)
            {
                Log.WriteLine("StartReceive -exception- " + e);
            }
        }

        private void DataReceivedCallback(IAsyncResult ar)
        {
            try
            {
                // A length of 0 means the peer closed the connection; no data is raised and no
                // further receive is started.
                var len = _tcpClient.Client.EndReceive(ar);
                if (len > 0)
                {
                    var bytesRead = new byte[len];
                    // Copies only the bytes received: 12 bytes read gives a 12-byte array, not the
                    // 32768-byte buffer.
                    Buffer.BlockCopy(ar.AsyncState as byte[], 0, bytesRead, 0, len);

                    LogBinaryData(bytesRead, WriteDirection.Reading);
                    OnNewDataReceived(new DataReceivedEventArgs(bytesRead));
                    // The next receive starts only after the data event returns, so one receive is
                    // pending at a time and data is raised in arrival order.
                    StartReceive();
                }
            }
            catch (SocketException e)
            {
                Log.WriteLine("DataReceivedCallback -exception- " + e);
                Reconnect();
            }
            catch (Exception e)
            {
                Log.WriteLine("DataReceivedCallback -exception- " + e);
            }
        }

        /// <summary>
        /// Connected and not readable means open; readable means either data waiting or the peer
        /// closed, and a peek returning 0 bytes tells the second case apart.
        /// </summary>
        protected override bool IsOpen
        {
            get {
                try
                {
                    lock (_lock)
                    {
                        if (_tcpClient?.Client != null && _tcpClient.Client.Connected)
                        {
                            // A zero timeout makes Poll return at once instead of waiting.
                            if (_tcpClient.Client.Poll(0, SelectMode.SelectRead))
                            {
                                var buff = new byte[1];
                                return _tcpClient.Client.Receive(buff, SocketFlags.Peek) != 0;
                            }
                            return true;
                        }
                        return false;
                    }
                }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.WouldBlock || e.SocketErrorCode == SocketError.TimedOut)
                {
                    // The pending receive took the data between Poll and Peek: the link is open.
                    return true;
                }
                catch (SocketException e)
                {
                    Log.WriteLine("IsOpen -exception- " + e);
                    Reconnect();
                    return false;
                }
                catch (Exception e)
                {
                    Log.WriteLine("IsOpen -exception- " + e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the outgoing stream is flushed; received bytes go straight to the data event and
        /// are not held here.
        /// </summary>
        protected override void ClearBuffers()
        {
            _stream.Flush();
        }

        /// <summary>
        /// Input arrives through the socket's receive callback, not through polling.
        /// </summary>
        protected override byte[] ReadInputBytes()
        {
            return EmptyBuffer;
        }

        /// <summary>
        /// Writes the whole buffer synchronously, blocking up to the 5-second write timeout; a
        /// failure is thrown to the caller, where MainLoopBody closes the port.
        /// </summary>
        protected override bool WriteToPort(byte[] buffer)
        {
            Log.DebugWriteLine(this, "Writing to port... ");
            _stream.Write(buffer, 0, buffer.Length);
            Log.DebugWriteLine(this, "Writing to port done");

            return true;
        }

        public override int WatchdogTimeMs => 30000;
    }
}
