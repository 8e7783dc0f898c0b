/*
 * USB-to-serial instrument connection built on the Ftdi port wrapper. The constructor passes its
 * parameters to the base class and calls InitSuccess. The port factory override yields that
 * wrapper only for the UsbToSerial connection type. Device listing and the driver check both
 * delegate to static members of the wrapper.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{   
    public class UsbSerialConnection : InstrumentConnection
    {
        protected override PortWrapper CreateAsyncPort(CommunicationParameters commParams)
        {
            //************ Log Added ************//
            this.DebugWriteLine("Initializing UsbSerialConnection class");

            // Any other connection type is logged and then thrown as a general Exception.
            if (commParams.ActualCommunicationType == ConnectionType.UsbToSerial)
            {
                return new FtdiPortWrapper();
            }
            else
            {
                //************ Log Added ************//
                this.DebugWriteLine("Error during init: No connection parameters defined for UsbSerial connection");
                throw new Exception("Error during init: No connection parameters defined for UsbSerial connection");
            }
        }

        public static string[] GetPortNames()
        {
            return FtdiPortWrapper.GetDeviceNames();
        }

        public UsbSerialConnection(UsbSerialCommunicationParameters usbSerialCommParameters, IInstrumentProperties instrumentModel)
            : base(usbSerialCommParameters, instrumentModel)
        {
            this.InitSuccess();
        }
        
        internal static bool IsDriverInstalled()
        {
            return FtdiPortWrapper.IsDriverInstalled();
        }
    }
}
