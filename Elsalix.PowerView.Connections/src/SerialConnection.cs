/*
 * Serial-port instrument connection. The constructor hands its parameters to the base class and
 * then calls InitSuccess. The port factory override yields a serial port wrapper only when the
 * parameters report the Serial connection type. Port names come straight from the machine's serial
 * ports.
 */
using System;
using System.IO.Ports;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class SerialConnection : InstrumentConnection
    {

        protected override PortWrapper CreateAsyncPort(CommunicationParameters commParams)
        {
            //************ Log Added ************//
            this.DebugWriteLine("Initializing SerialConnection class");

            // Any other connection type is logged and then rejected with a general Exception.
            if (commParams.ActualCommunicationType == ConnectionType.Serial)
            {
                return new SerialPortWrapper();
            }
            else
            {
                //************ Log Added ************//
                this.DebugWriteLine("Error during init: No connection parameters defined for serial connection");
                throw new Exception("Error during init: No connection parameters defined for serial connection");
            }
        }

        public static string[] GetPortNames()
        {
           return SerialPort.GetPortNames();
        }

        public SerialConnection(SerialCommunicationParameters serialCommParameters, IInstrumentProperties instrumentModel) : base(serialCommParameters, instrumentModel)
        {
            this.InitSuccess();
        }
    }
}
