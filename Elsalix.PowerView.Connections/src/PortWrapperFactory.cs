/*
 * Chooses a PortWrapper subclass from the communication type in the parameters given to the
 * constructor, and gives every wrapper it creates that same parameter object. Each call builds a
 * new wrapper.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public class PortWrapperFactory : IPortWrapperFactory
    {
        private readonly ICommunicationParameters _cParams;

        public PortWrapperFactory(ICommunicationParameters cParams)
        {
            _cParams = cParams;
        }
        
        public PortWrapper CreatePortWrapper()
        {
            var tmpport = GetPortWrapper();
            tmpport.CommunicationParameters = _cParams;
            return tmpport;
        }

        private PortWrapper GetPortWrapper()
        {
            var aCommType = _cParams.ActualCommunicationType;
            switch (aCommType)
            {
                case ConnectionType.Serial:
                    return new SerialPortWrapper();
                case ConnectionType.UsbToSerial:
                    // A USB-to-serial port whose name contains either driver name is opened as a
                    // plain serial port; any other USB-to-serial port uses the FTDI wrapper.
                    if (_cParams.PortName.Contains(DriverNamePV.MI2892.ToString()) || _cParams.PortName.Contains(DriverNamePV.MeasurementInstrument.ToString()))
                    {
                        return new SerialPortWrapper();
                    }
                    return new FtdiPortWrapper();
                case ConnectionType.LcdSimulator:
                    return new SimulatorPortWrapper();
                case ConnectionType.TcpIp:
                // TCP/IP and SSH gateway connections share one wrapper type.
                case ConnectionType.SSHGateway:
                    return new TcpPortWrapper();
                case ConnectionType.Intranet:
                    return new IntranetPortWrapper(2000);
                case ConnectionType.BinaryLog:
                    return new BinaryLogWrapper();
                default:
                    // Any type without a case here throws, with the type's name as the message.
                    throw new NotSupportedException(_cParams.ActualCommunicationType.ToString());
            }            
        }
    }
}
