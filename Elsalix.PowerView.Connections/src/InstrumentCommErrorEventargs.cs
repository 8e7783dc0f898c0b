/*
 * Carries one ErrorType value naming the communication step that failed, fixed at construction.
 * FtdiPortWrapper raises CouldNotReadData with it when a driver read fails.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public class InstrumentCommErrorEventArgs : EventArgs
    {
        public enum ErrorType
        {
            PortFailedToOpen,
            CouldNotSendCommand,
            /// <summary>
            /// Names a failure to find a record in a binary file, as distinct from port and socket
            /// failures.
            /// </summary>
            BinaryFileRecordNotFound,
            CouldNotReadData,
            PortDisposedException,
            SocketException
        }

        public InstrumentCommErrorEventArgs(ErrorType errorType)
        {
            ActualErrorType = errorType;
        }

        public ErrorType ActualErrorType { get; }
    }
}
