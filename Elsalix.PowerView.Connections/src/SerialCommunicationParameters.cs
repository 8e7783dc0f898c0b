using System;
using RJCP.IO.Ports;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Serializable so the settings can be stored and restored; the setters store values without
    /// checking them.
    /// </summary>
    [Serializable]
    public class SerialCommunicationParameters : CommunicationParameters
    {
        #region Constructors
        
        /// <summary>
        /// Defaults to COM1; BaudRate is left at the base class default and Parity and StopBits at
        /// their enum defaults.
        /// </summary>
        public SerialCommunicationParameters()
        {
            ActualCommunicationType = ConnectionType.Serial;
            PortName = "COM1";

            Common.Log.InitSuccess(this);
        }

        /// <summary>
        /// The short overloads use 8-N-1 style settings (no parity, one stop bit), normal byte
        /// order and binary disk logging.
        /// </summary>
        public SerialCommunicationParameters(string portName, int baudRate)
            : this(portName, baudRate, Parity.None, StopBits.One, ByteOrder.Normal, LoggingMode.DiskBinary)
        {
        }

        public SerialCommunicationParameters(string portName, int baudRate, ByteOrder commandByteOrder)
            : this(portName, baudRate, Parity.None, StopBits.One, commandByteOrder, LoggingMode.DiskBinary)
        {
        }

        public SerialCommunicationParameters(string portName, int baudRate, Parity parity, StopBits stopBits,
            ByteOrder commandByteOrder, LoggingMode dataLoggingMode)
        {
            // Sets the type to Serial, so the factory builds a SerialPortWrapper for these
            // parameters.
            ActualCommunicationType = ConnectionType.Serial;
            PortName = portName;
            BaudRate = baudRate;
            StopBits = stopBits;
            Parity = parity;
            DataLoggingMode = dataLoggingMode;
            CommandByteOrder = commandByteOrder;
        }

        #endregion
        

        /// <summary>
        /// DTR is on by default and RTS off, as some instruments need DTR asserted before they
        /// answer.
        /// </summary>
        private bool _dtrEnable = true;

        /// <summary>
        /// Enables Data Terminal Ready (DTR) signal during serial communication. This is among the most commonly used signals used in serial communication. 
        /// Its typical use is in modem communication, indicating that the DTE (computer) is ready.
        /// </summary>
        public bool DtrEnable
        {
            get => _dtrEnable;
            set => _dtrEnable = value;
        }

        private Parity parity;

        /// <summary>
        /// Gets or sets the parity-checking protocol. Can be equal to instances of <see cref="Parity"/> enumeration: NONE, ODD, EVEN, MARK or SPACE.
        /// </summary>
        public Parity Parity
        {
            get => parity;
            set => parity = value;
        }

        private StopBits stopBits;

        /// <summary>
        /// Gets or sets the standard number of stopbits per byte. Can be equal to instances of <see cref="StopBits"/> enumeration: NONE, ONE, ONE_POINT_FIVE, TWO.
        /// </summary>
        public StopBits StopBits
        {
            get => stopBits;
            set => stopBits = value;
        }

        private bool rtsEnable;

        public bool RtsEnable
        {
            get => rtsEnable;
            set => rtsEnable = value;
        }
    }
}
