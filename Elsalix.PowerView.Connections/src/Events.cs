/*
 * Defines event argument types for server callbacks, TCP data, TCP worker sockets and received
 * data. Each stores the value it is given in a read-only member. ServerCallbackEventArgs.Empty
 * builds a new instance with ResultType.ServerCallback on every access instead of returning a
 * cached one.
 */
using System;
using System.Net.Sockets;

namespace Elsalix.PowerView.Connections
{
    public class ServerCallbackEventArgs : EventArgs
    {
        public ResultType Type { get; }
        public static ServerCallbackEventArgs Empty => new ServerCallbackEventArgs(ResultType.ServerCallback);

        public ServerCallbackEventArgs(ResultType type)
        {
            this.Type = type;
        }
    }

    public class TcpDataEventArgs : EventArgs
    {

        public byte[] Data { get; }

        public TcpDataEventArgs(byte[] data)
        {
            this.Data = data;
        }
    }

    public class TcpSocketEventArgs : EventArgs
    {
        public Socket Socket { get; }

        public TcpSocketEventArgs(Socket workerSocket)
        {
            Socket = workerSocket;
        }
    }

    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The array reference is stored as passed, so the sender and every handler see the same
        /// byte array.
        /// </summary>
        public readonly byte[] DataReceived;

        public DataReceivedEventArgs(byte[] dataReceived)
        {
            DataReceived = dataReceived;
        }
    }
}
