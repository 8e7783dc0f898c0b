/*
 * Connection parameters for replaying a recorded binary log. They set the connection type to
 * BinaryLog, hold the log file name and optionally the command byte order, and are marked
 * serializable like the other parameter classes.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    [Serializable]
    public class SimulatedCommunicationParameters : CommunicationParameters
    {
        private string fileName;
        public string FileName
        {
            get => fileName;
            set => fileName = value;
        }

        public SimulatedCommunicationParameters(string fileName)
        {
            ActualCommunicationType = ConnectionType.BinaryLog;
            this.fileName = fileName;
        }

        /// <summary>
        /// The one-argument constructor leaves CommandByteOrder at whatever the base class sets.
        /// </summary>
        public SimulatedCommunicationParameters(string fileName, ByteOrder commandByteOrder)
        {
            ActualCommunicationType = ConnectionType.BinaryLog;
            CommandByteOrder = commandByteOrder;
            this.fileName = fileName;
        }
    }
}
