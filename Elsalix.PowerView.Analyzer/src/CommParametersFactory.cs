/*
 * Turns the connection type fixed at construction into a concrete ICommunicationParameters. Each
 * call reads port, host and file values from the current ViewOptions connection settings, so it
 * reflects settings changed since the factory was made. Every serial-style variant uses low-high
 * byte order, and the serial ones also log to file. Several TCP-style types share one parameter
 * class, and None, like any unlisted type, gets blank base parameters. After the switch, every
 * result gets its ForceSingleBlockDownload flag from the debug settings.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Analyzer
{
    internal class CommParametersFactory
    {
        /// <summary>
        /// Only this value picks the parameter class; all other values come from the settings at
        /// call time.
        /// </summary>
        private readonly ConnectionType _cType;

        public CommParametersFactory(ConnectionType cType)
        {
            _cType = cType;
        }

        public ICommunicationParameters CreateCommunicationParameters()
        {
            ICommunicationParameters parameters;

            switch (_cType)
            {
                //Case of serial connection
                case ConnectionType.SerialPort:
                    // A plain serial port uses the configured port name, baud rate, parity and
                    // stop bits.
                    parameters = new SerialCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.PortName,
                                                                   SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate,
                                                                   SettingsHelper<ViewOptions>.Current.Connection.PortParity,
                                                                   SettingsHelper<ViewOptions>.Current.Connection.PortStopBits,
                                                                   CommunicationParameters.ByteOrder.LowHigh,
                                                                   CommunicationParameters.LoggingMode.FileLogging);
                    break;
                //Case of simulated COM connection
                case ConnectionType.SimulatedSerial:
                    // The simulated serial link replays from the configured file instead of
                    // opening a port.
                    parameters = new SimulatedCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.SimulatedConnectionFileName,
                                                                      CommunicationParameters.ByteOrder.LowHigh);
                    break;
                //Case of MI COM or MI USB serial connection
                case ConnectionType.MeasuringInstrument:
                    // A port name containing either driver enum name is treated as a COM-attached
                    // instrument; any other name goes through the USB serial parameter class with
                    // the same settings.
                    if (SettingsHelper<ViewOptions>.Current.Connection.PortName.Contains(DriverNamePV.MI2892.ToString()) 
                        || SettingsHelper<ViewOptions>.Current.Connection.PortName.Contains(DriverNamePV.MeasurementInstrument.ToString()))
                    {
                        // In the Case of MI COM connection
                        parameters = new SerialCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.PortName,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortParity,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortStopBits,
                                                                    CommunicationParameters.ByteOrder.LowHigh,
                                                                    CommunicationParameters.LoggingMode.FileLogging);
                    }
                    else
                    {
                        //in the Case of MI USB connection
                        parameters = new UsbSerialCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.PortName,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortBaudRate,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortParity,
                                                                    SettingsHelper<ViewOptions>.Current.Connection.PortStopBits,
                                                                    CommunicationParameters.ByteOrder.LowHigh,
                                                                    CommunicationParameters.LoggingMode.FileLogging);
                    }
                    break;
                //Case of standard Tcp connection
                case ConnectionType.Tcp:
                case ConnectionType.TcpManager:
                // The SSH tunnel from this computer delivers the instrument to the same listener.
                case ConnectionType.laptopPlink:
                    // All three TCP-style types read their endpoint from the single TcpManager
                    // setting.
                    parameters = new TcpCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.TcpManager);
                    break;
                //Case of simulated LCD connection
                case ConnectionType.SimulatedLcd:
                    // The LCD simulator reuses the PortName setting as its only source value.
                    parameters = new LcdSimulatorCommunicationParameters(SettingsHelper<ViewOptions>.Current.Connection.PortName,
                                                                         CommunicationParameters.ByteOrder.LowHigh);
                    break;
                case ConnectionType.None:
                    // No connection still yields a usable object, so the flag assignment below
                    // never meets null.
                    parameters = new CommunicationParameters();
                    break;
                //Case of Intranet TCP connection
                case ConnectionType.IntranetTcp:
                    var hostname = SettingsHelper<ViewOptions>.Current.Connection.Hostname;
                    var port = SettingsHelper<ViewOptions>.Current.Connection.Port;
                    // Only the intranet connection is built from separate Hostname and Port
                    // settings.
                    parameters = new IntranetCommunicationParameters(hostname, port);
                    break;
                // all others are not serial -- we need blank parameters
                default:
                    parameters = new CommunicationParameters();
                    break;
            }

            // This tests the connection type stored in the settings, not _cType. With the debug
            // flag on, a SerialPort setting gives true and Tcp or TcpManager gives false, while
            // laptopPlink and IntranetTcp can still be forced to single blocks.
            parameters.ForceSingleBlockDownload = SettingsHelper<ViewOptions>.Current.Debug.DownloadSingleBlockAlways &&
                                                  SettingsHelper<ViewOptions>.Current.Connection.ConnectionType != ConnectionType.Tcp &&
                                                  SettingsHelper<ViewOptions>.Current.Connection.ConnectionType != ConnectionType.TcpManager;

            return parameters;
        }
    }
}
