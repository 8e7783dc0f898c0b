/*
 * Drives an FTDI USB-to-serial device through the shared Ftdi.Ftdi.Instance. Listing devices and
 * opening a port both Clean and re-Create that instance first. Opening finds the configured port
 * name among the current device descriptions and opens the device at that index. It then sets baud
 * rate, purge, timeouts, data format, transfer size and latency in turn, returning false at the
 * first step that does not report FT_OK. Reads take the device lock, fetch whatever bytes the
 * driver reports as available, and report failures through OnCommunicationError. Closing cleans
 * the shared instance under the same lock.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections.Ftdi;
using FT_STATUS = Elsalix.PowerView.Connections.Ftdi.Ftdi.FT_STATUS;
using FT_DEVICE_INFO_NODE = Elsalix.PowerView.Connections.Ftdi.Ftdi.FT_DEVICE_INFO_NODE;

namespace Elsalix.PowerView.Connections
{
    public class FtdiPortWrapper : PortWrapper
    {
        /// <summary>
        /// _isOpen mirrors whether OpenByIndex returned FT_OK; the index is the device's position
        /// in the driver's current list.
        /// </summary>
        private bool OpenDevice(uint deviceNumber)
        {
            Ftdi.Ftdi.Clean();
            Ftdi.Ftdi.Create();
            FT_STATUS ftStatus = Ftdi.Ftdi.Instance.OpenByIndex(deviceNumber);
            _isOpen = ftStatus == FT_STATUS.FT_OK;
            return _isOpen;
        }

        /// <summary>
        /// Any exception, such as a missing driver, is turned into zero devices and false instead
        /// of propagating.
        /// </summary>
        private static bool GetNumberOfDevices(ref uint numberOfDevices)
        {
            try
            {
                Ftdi.Ftdi.Clean();
                Ftdi.Ftdi.Create();
                FT_STATUS ftStatus = Ftdi.Ftdi.Instance.GetNumberOfDevices(ref numberOfDevices);
                return ftStatus == FT_STATUS.FT_OK;
            }
            catch
            {
                numberOfDevices = 0;
                return false;
            }
        }

        private static bool GetDeviceNames(uint deviceNumber, out string deviceName)
        {
            // deviceNumber + 1 nodes make the requested index valid; for example, index 2
            // allocates 3 nodes and reads devInfo[2].Description.
            FT_DEVICE_INFO_NODE[] devInfo = new FT_DEVICE_INFO_NODE[deviceNumber + 1];
            try
            {
                FT_STATUS ftStatus = Ftdi.Ftdi.Instance.GetDeviceList(devInfo);
                if (ftStatus == FT_STATUS.FT_OK)
                {
                    deviceName = devInfo[deviceNumber].Description;
                    return true;
                }
            }
            catch (Exception wex)
            {
                Log.WriteException("FtdiWrapper.GetDeviceNamesT2", wex);
            }

            deviceName = "";
            return false;
        }

        /// <summary>
        /// Fills names for indices 0 to n-1; a failure at any index discards the whole list and
        /// returns an empty array, so callers never get a partial list.
        /// </summary>
        public static string[] GetDeviceNames()
        {
            try
            {
                uint numberOfDevices = 0;
                if (!GetNumberOfDevices(ref numberOfDevices) || numberOfDevices == 0)
                {
                    return new string[0];
                }

                var communicationPortName = new string[numberOfDevices];
                for (uint devCount = 0; devCount < numberOfDevices; devCount++)
                {
                    if (!GetDeviceNames(devCount, out communicationPortName[devCount]))
                        return new string[0];
                }

                return communicationPortName;
            }
            catch (Exception wex)
            {
                Log.WriteException("FtdiWrapper.GetDeviceNames", wex);
            }

            return new string[0];
        }

        public static int[] GetBaudRates()
        {
            return new[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };
        }
        
        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            UsbSerialCommunicationParameters usbSerialCommunicationParameters = commParameters as UsbSerialCommunicationParameters;

            if (usbSerialCommunicationParameters == null)
            {
                throw new ArgumentException("Expected UsbSerialCommunicationParameters in OpenDevice");
            }

            var portNames = GetDeviceNames(); // array of connected ports
            uint j = 0;
            while (j < portNames.Length && portNames[j] != usbSerialCommunicationParameters.PortName) j++;
            // A configured port that is not connected throws PortNotFoundException instead of
            // returning false.
            if (j == portNames.Length) // port in settings not connected
            {
                throw new PortNotFoundException("UsbToSerial port '" + usbSerialCommunicationParameters.PortName + "' does not exist, check Tools/Options");
            }

            if (!OpenDevice(j))
            {
                Log.DebugWriteLine(this, "Error! FTDI driver did not open");
                return false;
            }

            // Every configuration step below returns false at the first status other than FT_OK,
            // skipping the remaining steps.
            if (Ftdi.Ftdi.Instance.SetBaudRate((uint)usbSerialCommunicationParameters.BaudRate) != FT_STATUS.FT_OK)
                return false;

            // purge RX and TX
            if (Ftdi.Ftdi.Instance.Purge(3u) != FT_STATUS.FT_OK)
                return false;

            if (Ftdi.Ftdi.Instance.SetTimeouts(usbSerialCommunicationParameters.FtdiSettings.ReadTimeout,
                                               usbSerialCommunicationParameters.FtdiSettings.WriteTimeout) != FT_STATUS.FT_OK)
                return false;

            // Sets a word length of 8; the two zero arguments are the driver codes for the other
            // two data settings.
            if (Ftdi.Ftdi.Instance.SetDataCharacteristics(8, 0, 0) != FT_STATUS.FT_OK)
                return false;

            if (Ftdi.Ftdi.Instance.InTransferSize(usbSerialCommunicationParameters.FtdiSettings.BufferSize) != FT_STATUS.FT_OK)
                return false;

            if (Ftdi.Ftdi.Instance.SetLatency(usbSerialCommunicationParameters.FtdiSettings.Latency) != FT_STATUS.FT_OK)
                return false;

            this.ClearBuffersSafe();

            Log.InitSuccess(this);
            return true;
        }

        /// <summary>
        /// Switches between bit masks 240 and 241 in bit mode 0x20, which differ only in the lowest
        /// bit. That bit is raised for about 200 ms and lowered again, so the call blocks for about
        /// 400 ms.
        /// </summary>
        public void SetProgrammingMode()
        {
            Ftdi.Ftdi.Instance.SetBitMode(240, 0x20);
            Thread.Sleep(200);
            Ftdi.Ftdi.Instance.SetBitMode(241, 0x20);
            Thread.Sleep(200);
            Ftdi.Ftdi.Instance.SetBitMode(240, 0x20);
        }

        // don't lock mutex here, use LockAndWrite method
        protected override bool WriteToPort(byte[] buffer)
        {
            uint numBytesWritten = 0;
            // Succeeds only when the status is FT_OK and every byte was written; a partial write
            // counts as failure.
            return (Ftdi.Ftdi.Instance.Write(buffer, buffer.Length, ref numBytesWritten) == FT_STATUS.FT_OK && numBytesWritten == buffer.Length);
        }

        protected override byte[] ReadInputBytes()
        {
            lock (exclusivePortAccess)
            {
                // Asks only for the byte count the driver reports as available, so a read does not
                // wait for more data; zero returns EmptyBuffer at once.
                uint rxDataLength = GetInputBufferLength();

                if (rxDataLength == 0)
                {
                    return EmptyBuffer;
                }

                byte[] dataBuffer = new byte[rxDataLength];
                uint numBytesRead = 0;

                var ftStatus = ReadInputBytes(rxDataLength, dataBuffer, ref numBytesRead);
                if (ftStatus != FT_STATUS.FT_OK)
                {
                    Log.WriteLine(this, string.Format("ERROR while reading! Ftdi result status was not FT_OK, but: {0}", (int)ftStatus));

                    // A failed read raises CouldNotReadData and returns an empty buffer instead of
                    // throwing.
                    OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotReadData));
                    return EmptyBuffer;
                }

                if (numBytesRead != rxDataLength) // happens rarelly
                {
                    // Shrinks the array to the count actually read, so callers never receive
                    // trailing unfilled bytes.
                    Array.Resize(ref dataBuffer, (int)numBytesRead);
                }

                Log.WriteLine(this, "Received ", dataBuffer.Length.ToString(), " bytes from FTDI");

                return dataBuffer;
            }
        }

        private uint GetInputBufferLength()
        {
            // Starts at 0, so if the driver call leaves it unchanged the read sees no data.
            uint rxDataLength = 0;

            Ftdi.Ftdi.Instance.GetRxBytesAvailable(ref rxDataLength);

            // ignore result, continue only with rxDataLength
            return rxDataLength;
        }

        private FT_STATUS ReadInputBytes(uint rxDataLength, byte[] buffer, ref uint bytesReceived)
        {
            // When the port is closed this returns FT_DEVICE_NOT_OPENED without calling the
            // driver, and the caller logs it and raises a read error.
            if (_isOpen)
            {
                // read data
                return Ftdi.Ftdi.Instance.Read(buffer, rxDataLength, ref bytesReceived);
            }

            return FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        protected override void ClosePort()
        {
            Log.DebugWriteLine(this, "ClosePort");

            if (_isOpen)
            {
                // An exception while closing is logged and swallowed, and _isOpen then stays true.
                try
                {
                    lock (exclusivePortAccess)
                    {
                        Log.DebugWriteLine(this, "Closing Usb port");
                        Ftdi.Ftdi.Clean();

                        _isOpen = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, "Error while closing UsbConnection", ex);
                }
            }
            else
            {
                Log.DebugWriteLine(this, "Port already closed");
            }
        }

        /// <summary>
        /// Resets the device and then purges with mask 3, the same mask used during open; this
        /// method takes no lock.
        /// </summary>
        protected override void ClearBuffers()
        {
            Ftdi.Ftdi.Instance.ResetDevice();
            Ftdi.Ftdi.Instance.Purge(3u);
        }

        private readonly object exclusivePortAccess = new object();
        private bool _isOpen;

        protected override bool IsOpen
        {
            get
            {
                lock (exclusivePortAccess)
                {
                    return _isOpen;
                }
            }
        }

        public override int WatchdogTimeMs
        {
            // 4000 ms, far shorter than the five minutes used for file replay.
            get { return 4000; }
        }
    }
}
