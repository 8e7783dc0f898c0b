/*
 * Holds the settings for an instrument link: connection type, port name, baud rate, command byte
 * order, logging mode and download options. Static helpers list the ports and baud rates offered
 * for each connection type by dispatching to the serial, FTDI and simulator wrappers. For
 * USB-to-serial, the port list merges FTDI device descriptions with WMI Plug and Play captions
 * that contain one of the driver names. The class is marked Serializable. Setting
 * ActualCommunicationType logs a property change only when the value actually differs.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    [Serializable]
    public class CommunicationParameters : ICommunicationParameters
    {
        /// <summary>
        /// Order of the two bytes of each command word on the wire: Normal (LittleEndian) sends
        /// the low byte first, Swapped (LowHigh) the high byte first, so "DL" goes out as 'D', 'L'.
        /// </summary>
        public enum ByteOrder { Normal, Swapped, LittleEndian = Normal, LowHigh = Swapped }

        /// <summary>
        /// DiskBinary (FileLogging) records the traffic to a capture file that BinaryLogWrapper can
        /// replay.
        /// </summary>
        public enum LoggingMode { None, DiskBinary, HexOutputASCIIInput, FileLogging = DiskBinary }

        public const int SmallRecordSizeThreshold = 18000;

        /// <summary>
        /// Connection types with no case return a one-element array holding "---" rather than an
        /// empty array.
        /// </summary>
        public static string[] GetPortNames(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Serial:
                    return SerialPortWrapper.GetDeviceNames();
                case ConnectionType.UsbToSerial:
                    var names = new List<string>();
                    names.AddRange(FtdiPortWrapper.GetDeviceNames());
                    // FTDI descriptions come first, then WMI captions containing "MI2892" or
                    // "Measurement Instrument"; duplicates are not removed, so one device reported
                    // by both sources appears twice.
                    names.AddRange(GetPortNames().Where(x => x.Contains(DriverNamePV.MI2892.ToString()) || x.Contains(DriverNamePV.MeasurementInstrument.ToString())).ToArray());
                    return names.ToArray();
                case ConnectionType.LcdSimulator:
                    return SimulatorPortWrapper.GetPortNames();
                default:
                    return new[] {"---"};
            }
        }

        /// <summary>
        /// Runs a WMI query on Win32_PnPEntity in root\CIMV2, using LIKE with % wildcards on both
        /// sides of each driver name, and returns the captions in enumeration order; this relies on
        /// System.Management and Windows WMI.
        /// </summary>
        private static IEnumerable<string> GetPortNames()
        {
            var names = new List<string>();

            var query = "SELECT * FROM Win32_PnPEntity WHERE Caption like '%" + DriverNamePV.MI2892 + "%' OR Caption like '%" + DriverNamePV.MeasurementInstrument + "%'";

            using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", query))
            {
                foreach (var queryObj in searcher.Get())
                {
                    names.Add(queryObj["Caption"].ToString());
                }
            }

            return names;
        }

        /// <summary>
        /// Only Serial and UsbToSerial have rate lists; every other type, LcdSimulator included,
        /// gets an empty array.
        /// </summary>
        public static int[] GetBaudRates(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.Serial:
                    return SerialPortWrapper.GetBaudRates();
                case ConnectionType.UsbToSerial:
                    return FtdiPortWrapper.GetBaudRates();
                default:
                    return new int[0];
            }
        }

        public bool ForcePQPlusPlus { get; set; }
        public bool ForceSingleBlockDownload { get; set; }

        /// <summary>
        /// Fixed at 5 here; subclasses can override it.
        /// </summary>
        public virtual int NumberOfTimeoutRetries
        {
            get { return 5; }
        }
        public bool AlwaysDownloadSmallRecordsInOneBlock { get; set; } = true;
        protected ConnectionType actualCommunicationType;

        public ConnectionType ActualCommunicationType
        {
            get
            {
                return actualCommunicationType;
            }

            set
            {
                // Comparing first keeps repeated assignments of the same type from producing log
                // entries.
                if (value != actualCommunicationType)
                {
                    actualCommunicationType = value;
                    Log.PropertyChanged(this, "ActualCommunicationType", value);
                }
            }
        }

        /// <summary>
        /// The default is Swapped, which sends the high byte of each command word first.
        /// </summary>
        private ByteOrder _commandByteOrder = ByteOrder.Swapped;
        public ByteOrder CommandByteOrder
        {
            get { return _commandByteOrder; }
            set { _commandByteOrder = value; }
        }

        /// <summary>
        /// The default is DiskBinary, so traffic is recorded unless a caller changes it.
        /// </summary>
        private LoggingMode _dataLoggingMode = LoggingMode.DiskBinary;
        public LoggingMode DataLoggingMode
        {
            get { return _dataLoggingMode; }
            set { _dataLoggingMode = value; }
        }

        protected string portName;
        public string PortName
        {
            get
            {
                return portName;
            }

            set
            {
                portName = value;
            }
        }

        public CommunicationParameters() { Log.InitSuccess(this); }

        /// <summary>
        /// Assigns the field directly, so no property-change entry is logged, and unlike the
        /// parameterless constructor it does not call Log.InitSuccess.
        /// </summary>
        public CommunicationParameters(ConnectionType connectionType)
        {
            this.actualCommunicationType = connectionType;
        }

        protected int baudRate;
        public int BaudRate
        {
            get
            {
                return baudRate;
            }

            set
            {
                baudRate = value;
            }
        }
    }
}
