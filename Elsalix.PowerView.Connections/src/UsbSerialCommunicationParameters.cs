/*
 * Connection parameters for a USB-to-serial adapter. They combine port name, baud rate, byte order
 * and logging mode from the base class with parity, stop bits and a block of FTDI settings for
 * latency, buffer size and timeouts. Every constructor sets the connection type to UsbToSerial.
 * The three-argument one also selects binary disk logging.
 */
using System;
using Elsalix.PowerView.Common;
using RJCP.IO.Ports;

namespace Elsalix.PowerView.Connections
{
    [Serializable]
    public class UsbSerialCommunicationParameters : CommunicationParameters
    {
        private Parity _parity;
        private StopBits _stopBits;

        public Parity Parity
        {
            get => _parity;
            set => _parity = value;
        }

        public StopBits StopBits
        {
            get => _stopBits;
            set => _stopBits = value;
        }

        private FtdiSetting _ftdiParams = new FtdiSetting();

        public FtdiSetting FtdiSettings { get => _ftdiParams; set => _ftdiParams = value;}

        /// <summary>
        /// Plain mutable fields. Each new instance starts with latency 16, buffer size 32768, and
        /// read and write timeouts of 1.
        /// </summary>
        public class FtdiSetting
        {
            public byte Latency;
            public UInt32 BufferSize;
            public UInt32 ReadTimeout;
            public UInt32 WriteTimeout;

            /// <summary>
            /// Returns a new object on each read, so changing it never alters later defaults.
            /// </summary>
            public static FtdiSetting Default => new FtdiSetting();

            public FtdiSetting()
            {
                Latency = 16;
                BufferSize = 32768;
                ReadTimeout = 1; 
                WriteTimeout = 1;
            }
        }

        /// <summary>
        /// Uses a fixed default port name and leaves baud rate, parity and stop bits at their
        /// defaults. Only this constructor calls Log.InitSuccess.
        /// </summary>
        public UsbSerialCommunicationParameters()
        {
            ActualCommunicationType = ConnectionType.UsbToSerial;
            PortName = "USB <--> Serial [0]";
            Log.InitSuccess(this);
        }
        public UsbSerialCommunicationParameters(string portName, int baudRate, Parity parity, StopBits stopBits, ByteOrder commandByteOrder, LoggingMode dataLoggingMode)
        {
            ActualCommunicationType = ConnectionType.UsbToSerial;
            PortName = portName;
            BaudRate = baudRate;
            StopBits = stopBits;
            Parity = parity;
            DataLoggingMode = dataLoggingMode;
            CommandByteOrder = commandByteOrder;
        }
        /// <summary>
        /// Parity and StopBits keep their default enum values.
        /// </summary>
        public UsbSerialCommunicationParameters(string portName, int baudRate, ByteOrder commandByteOrder)
        {
            ActualCommunicationType = ConnectionType.UsbToSerial;
            PortName = portName;
            BaudRate = baudRate;
            DataLoggingMode = LoggingMode.DiskBinary;
            CommandByteOrder = commandByteOrder;
        }
    }
}
