/*
 * Wraps a Socket with a random GUID ID, a close method that shuts down before closing, and a
 * Connected check that also detects a peer that has closed the connection. SocketDataPacket pairs
 * a SocketInfo with a newly allocated receive buffer.
 */
using System;
using System.Net.Sockets;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    internal class SocketDataPacket
    {

        public SocketInfo CurrentSocket { get; }
        public byte[] Buffer { get; }

        /// <summary>
        /// Property initializers run before the constructor body, so Buffer is always 32 KB.
        /// Changing DefaultBufferSize afterwards does not resize the buffer.
        /// </summary>
        public int DefaultBufferSize { get; set; } = 32 * 1024;
        public SocketDataPacket(SocketInfo socket)
        {
            CurrentSocket = socket;
            Buffer = new byte[DefaultBufferSize];
        }
    }

    public class SocketInfo
    {
        /// <summary>
        /// Each instance gets a new random GUID when it is created.
        /// </summary>
        public string ID { get; } = Guid.NewGuid().ToString();

        public SocketInfo(Socket sock)
        {
            Socket = sock;
        }

        public SocketInfo(AddressFamily family, SocketType socketType, ProtocolType protocolType)
            : this(new Socket(family, socketType, protocolType))
        {
        }

        public Socket Socket { get; }

        /// <summary>
        /// Shutdown is attempted only on a connected socket. Any exception from shutdown or close
        /// is logged and swallowed.
        /// </summary>
        public void Close()
        {
            try
            {
                if (Socket.Connected)
                {
                    Socket.Shutdown(SocketShutdown.Both);
                }
                Socket.Close();
            }
            catch (Exception e)
            {
                Log.WriteException(this, "Error while closing", e);
            }
        }

        /// <summary>
        /// Any exception while probing, such as one from a disposed socket, reports false.
        /// </summary>
        public bool Connected
        {
            get
            {
                try
                {
                    if (Socket == null)
                    {
                        return false;
                    }

                    // Socket.Connected reflects only the last operation, so a peer that closed the
                    // connection is caught by the poll below.
                    if (!Socket.Connected)
                    {
                        return false;
                    }
                    //poll returns result of last operation
                    var pollResult = Socket.Poll(1, SelectMode.SelectRead);
                    var available = Socket.Available;

                    //if poll was true and there's nothing to read it's sure that socket has been closed
                    // on server side... otherwise correct
                    if (pollResult && available == 0)
                    {
                        return false;
                    }
                    return true;
                }
                catch (SocketException se)
                {
                    Log.WriteException(this, se);
                    return false;
                }
                catch (Exception e)
                {
                    Log.WriteException(this, e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Lets a SocketInfo be cast to its underlying Socket with (Socket)info.
        /// </summary>
        public static explicit operator Socket(SocketInfo sInfo)
        {
            return sInfo.Socket;
        }
    }
}
