/*
 * Wraps a socket with a per-instance ID, a closing routine and a liveness check, and pairs such a
 * wrapper with a byte buffer and a creation time. Close and Connected log failures instead of
 * throwing. The connection manager passes its configuration straight to its base class.
 */
using System;
using System.Net.Sockets;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConnection.Plink;

namespace Elsalix.PowerView.RemoteConnection
{
    internal class SocketDataPacket
    {
        /// <summary>
        /// Used by the one-argument constructor; after construction the buffer length cannot
        /// change.
        /// </summary>
        public static readonly int DefaultBufferSize = 1024;

        private readonly SocketInfo _currentSocket;
        private readonly byte[] _buffer;
        private readonly DateTime _timeStarted;

        public SocketDataPacket(SocketInfo socket)
            : this(socket, DefaultBufferSize)
        {
        }

        public SocketDataPacket(SocketInfo socket, int bufferSize)
        {
            _currentSocket = socket;
            _buffer = new byte[bufferSize];
            // Local time taken once, when the packet is created.
            _timeStarted = DateTime.Now;
        }

        public SocketInfo CurrentSocket
        {
            get { return _currentSocket; }
        }

        public byte[] Buffer
        {
            get { return _buffer; }
        }

        public DateTime TimeStarted
        {
            get { return _timeStarted; }
        }
    }

    /// <summary>
    /// Local or remote socket info wrapper
    /// </summary>
    class SocketInfo
    {
        private readonly Socket _socket;
        /// <summary>
        /// Each wrapper gets a fresh GUID string, so two wrappers around the same socket still have
        /// different IDs.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString();

        public SocketInfo(Socket sock)
        {
            _socket = sock;
        }

        public SocketInfo(AddressFamily family, SocketType socketType, ProtocolType protocolType)
            : this(new Socket(family, socketType, protocolType))
        {
        }

        public string ID
        {
            get { return _id; }
        }

        public Socket Socket
        {
            get { return _socket; }
        }
        
        public void Close()
        {
            try 
            {
                // Shutdown is only tried while the socket reports connected; Close runs either
                // way.
                if (_socket.Connected)
                {
                    _socket.Shutdown(SocketShutdown.Both);
                }
                _socket.Close();
            }
            catch (Exception ex)
            {
                // Closing errors are logged and not rethrown to the caller.
                Log.WriteException(this, "Error while closing", ex);
            }
        }

        public bool Connected
        {
            get
            {
                try
                {
                    Socket client = _socket;

                    if (null == client)
                    {
                        return false;
                    }

                    if (!client.Connected)
                    {
                        return false;
                    }

                    // A poll with a 1-microsecond timeout reports readable both when data is
                    // waiting and when the peer has closed; zero available bytes marks the closed
                    // case. For example, readable with 0 bytes gives false, readable with 12 bytes
                    // gives true, and not readable gives true.
                    bool part1 = client.Poll(1, SelectMode.SelectRead);
                    int available = client.Available;

                    if (part1 && available == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (SocketException ex)
                {
                    // Any exception during the check is logged and the socket is treated as
                    // disconnected.
                    Log.WriteException(this, ex);
                    return false;
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                    return false;
                }
            }
        }

        public static explicit operator Socket(SocketInfo sInfo)
        {
            return sInfo.Socket;
        }
    }

    public class TcpConnectionManager : SimpleTcpConnectionManager
    {
        /// <summary>
        /// Hands the configuration unchanged to the base constructor and adds nothing of its own.
        /// </summary>
        public TcpConnectionManager(IRemoteServerConfiguration options)
            : base(options)
        { }
    }
}
