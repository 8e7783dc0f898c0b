/*
 * Implements PortWrapper over an ITcpConnectionManager taken from TcpCommunicationParameters
 * instead of a socket it owns. Incoming data arrives through the manager's DataReceived event and
 * is passed on through OnNewDataReceived, so polling reads are not supported. Outgoing commands
 * are taken from CommandQueue one per main-loop pass and sent to the client under a write lock.
 * The port counts as open only while the local flag is set and the manager reports Connected.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class TcpPortWrapper : PortWrapper
    {
        private readonly object _writeLock = new object();
        private ITcpConnectionManager _manager;
        private bool _isOpen;

        protected override byte[] ReadInputBytes()
        {
            // Reads here are driven by events, so a polling read throws NotSupportedException.
            throw new NotSupportedException();
        }
        
        protected override void ClosePort()
        {
            // Closing an already closed port does nothing. Otherwise the manager is unhooked but
            // kept, so a later OpenDevice can detach it again.
            if (!_isOpen)
            {
                return;
            }
            _isOpen = false;
            if (_manager != null)
            {
                _manager.DataReceived -= _manager_DataReceived;
            }
        }

        protected override bool IsOpen
        {
            get
            {
                if ((_manager == null) || (_manager.State != TcpManagerState.Connected))
                {
                    return false;
                }
                return _isOpen;
            }
        }

        /// <summary>
        /// Nothing to clear, because this wrapper keeps no receive buffer of its own.
        /// </summary>
        protected override void ClearBuffers()
        {
        }

        protected override bool WriteToPort(byte[] buffer)
        {
            // Serializes calls to SendToClient; the method reports true whenever no exception is
            // thrown.
            lock (_writeLock)
            {
                _manager.SendToClient(buffer);
            }
            return true;
        }

        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            // Already open on an active link: the parameters are ignored and the current manager
            // is kept.
            if (_isOpen && _manager.LinkActive)
            {
                return true;
            }
            if (!(commParameters is TcpCommunicationParameters tcpParameters))
            {
                throw new ArgumentException("Expected TcpCommunicationParameters in OpenDevice");
            }
            // Unhooks any earlier manager so that data is not delivered twice after reopening.
            if (_manager != null)
            {
                _manager.DataReceived -= _manager_DataReceived;
            }
            _manager = tcpParameters.ConnectionManager;
            // With an inactive link the new manager is stored but not subscribed, and false is
            // returned.
            if (_manager.LinkActive)
            {
                _manager.DataReceived += _manager_DataReceived;
                _isOpen = true;
            }
            return _manager.LinkActive;
        }
        private void _manager_DataReceived(object sender, TcpDataEventArgs e)
        {
            // Any event, even one with no data, counts as activity for the watchdog.
            ResetWatchdogTimer();
            if (e.Data.Length != 0)
            {
                OnNewDataReceived(new DataReceivedEventArgs(e.Data));
                Log.DebugWriteLine(this, "AsyncPort Received ", e.Data.Length.ToString(), " bytes from instrument");
            }
        }

        /// <summary>
        /// Sends at most one queued command per pass. A send failure closes the port and raises
        /// CommunicationError with CouldNotSendCommand.
        /// </summary>
        protected override void MainLoopBody()
        {
            if (!IsOpen)
            {
                return;
            }
            if (!CommandQueue.IsEmpty)
            {
                byte[] buffer;
                CommandQueue.TryDequeue(out buffer);
                if (buffer != null)
                {
                    try
                    {
                        LogBinaryData(buffer, WriteDirection.Writing);
                        WriteToPort(buffer);
                    }
                    catch (Exception e)
                    {
                        Close();
                        Log.WriteException(this,
                            "Write to port failed after the port was opened! (Usually problem when connecting Usb)", e);
                        OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType
                            .CouldNotSendCommand));
                    }
                }
                // Reset after every dequeue attempt, including after a failed send.
                ResetWatchdogTimer();
            }
        }

        public override int WatchdogTimeMs => 30000;
    }
}
