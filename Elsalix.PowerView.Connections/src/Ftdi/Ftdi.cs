/*
 * Wraps the native calls of the FTDI D2XX driver. Create makes the single Instance and Clean drops
 * it, closing its device; in between, OpenByIndex stores the driver's handle in _handle and every
 * other device call passes that handle, so a device must be opened before it is configured, read
 * or written. Every wrapper returns the driver's FT_STATUS as it comes.
 */
using System;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Connections.Ftdi
{
    /// <summary>
    /// Access to the FTDI D2XX USB driver (ftd2xx), one shared instance. The driver is not part of
    /// the program; where it is not installed, every call fails and no FTDI devices are listed.
    /// </summary>
    public class Ftdi
    {
        /// <summary>
        /// The unnamed members count up from FT_OK = 0, so FT_INVALID_BAUD_RATE is 7.
        /// </summary>
        public enum FT_STATUS : uint
        {
            FT_OK = 0, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES, FT_INVALID_PARAMETER, FT_INVALID_BAUD_RATE, FT_OTHER_ERROR = 18
        }

        /// <summary>
        /// One device as GetDeviceList reports it; the two strings are read from fixed-size,
        /// zero-terminated byte buffers.
        /// </summary>
        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public uint Type;
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
        }

        private const string Driver = "ftd2xx";

        /// <summary>
        /// Each import is bound by name in the ftd2xx library when first called; if the library is
        /// missing, the call throws DllNotFoundException.
        /// </summary>
        [DllImport(Driver)] private static extern FT_STATUS FT_CreateDeviceInfoList(ref uint numDevs);
        [DllImport(Driver)] private static extern FT_STATUS FT_GetDeviceInfoDetail(uint index, ref uint flags, ref uint type, ref uint id, ref uint locId, byte[] serial, byte[] description, ref IntPtr handle);
        [DllImport(Driver)] private static extern FT_STATUS FT_Open(uint index, ref IntPtr handle);
        [DllImport(Driver)] private static extern FT_STATUS FT_Close(IntPtr handle);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetBaudRate(IntPtr handle, uint baudRate);
        [DllImport(Driver)] private static extern FT_STATUS FT_Purge(IntPtr handle, uint mask);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetTimeouts(IntPtr handle, uint readTimeout, uint writeTimeout);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetDataCharacteristics(IntPtr handle, byte wordLength, byte stopBits, byte parity);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetUSBParameters(IntPtr handle, uint inTransferSize, uint outTransferSize);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetLatencyTimer(IntPtr handle, byte latency);
        [DllImport(Driver)] private static extern FT_STATUS FT_SetBitMode(IntPtr handle, byte mask, byte mode);
        [DllImport(Driver)] private static extern FT_STATUS FT_Write(IntPtr handle, byte[] buffer, uint bytesToWrite, ref uint bytesWritten);
        [DllImport(Driver)] private static extern FT_STATUS FT_Read(IntPtr handle, byte[] buffer, uint bytesToRead, ref uint bytesReturned);
        [DllImport(Driver)] private static extern FT_STATUS FT_GetQueueStatus(IntPtr handle, ref uint rxBytes);
        [DllImport(Driver)] private static extern FT_STATUS FT_ResetDevice(IntPtr handle);

        public static Ftdi Instance { get; private set; }

        /// <summary>
        /// IntPtr.Zero while no device is open; only OpenByIndex and Clean change it.
        /// </summary>
        private IntPtr _handle = IntPtr.Zero;

        public static void Create()
        {
            if (Instance == null)
                Instance = new Ftdi();
        }

        /// <summary>
        /// Closes the open device, if any, and drops the shared instance.
        /// </summary>
        public static void Clean()
        {
            var instance = Instance;
            // Instance is cleared first; the close status is ignored and a missing driver is
            // caught, so Clean does not throw for it, and the handle is reset either way.
            Instance = null;
            if (instance != null && instance._handle != IntPtr.Zero)
            {
                try { FT_Close(instance._handle); }
                catch (DllNotFoundException) { }
                instance._handle = IntPtr.Zero;
            }
        }

        public FT_STATUS GetNumberOfDevices(ref uint numberOfDevices)
        {
            return FT_CreateDeviceInfoList(ref numberOfDevices);
        }

        /// <summary>
        /// Fills as many nodes as the list holds and the driver reports.
        /// </summary>
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devices)
        {
            uint count = 0;
            // The list is built again on every call, so the count is current; the loop stops at
            // the first failed detail call, at the driver's count or at the array's end, and the
            // last call's status is returned.
            var status = FT_CreateDeviceInfoList(ref count);
            for (uint i = 0; status == FT_STATUS.FT_OK && i < count && i < devices.Length; i++)
            {
                var node = new FT_DEVICE_INFO_NODE();
                // Buffers of 16 and 64 bytes take the serial number and description; the handle
                // each call reports is not kept, and array slots past the filled ones keep their
                // earlier contents.
                var serial = new byte[16];
                var description = new byte[64];
                var handle = IntPtr.Zero;
                status = FT_GetDeviceInfoDetail(i, ref node.Flags, ref node.Type, ref node.ID, ref node.LocId, serial, description, ref handle);
                node.SerialNumber = ToText(serial);
                node.Description = ToText(description);
                devices[i] = node;
            }
            return status;
        }

        private static string ToText(byte[] bytes)
        {
            // Text ends at the first zero byte, or at the buffer's end when there is none.
            var end = Array.IndexOf(bytes, (byte)0);
            return System.Text.Encoding.ASCII.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }

        public FT_STATUS OpenByIndex(uint index) => FT_Open(index, ref _handle);
        public FT_STATUS SetBaudRate(uint baudRate) => FT_SetBaudRate(_handle, baudRate);
        public FT_STATUS Purge(uint mask) => FT_Purge(_handle, mask);
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) => FT_SetTimeouts(_handle, readTimeout, writeTimeout);
        public FT_STATUS SetDataCharacteristics(byte wordLength, byte stopBits, byte parity) => FT_SetDataCharacteristics(_handle, wordLength, stopBits, parity);
        /// <summary>
        /// Sets the same size for both the in and the out transfer.
        /// </summary>
        public FT_STATUS InTransferSize(uint size) => FT_SetUSBParameters(_handle, size, size);
        public FT_STATUS SetLatency(byte latency) => FT_SetLatencyTimer(_handle, latency);
        public FT_STATUS SetBitMode(byte mask, byte mode) => FT_SetBitMode(_handle, mask, mode);
        /// <summary>
        /// The int count is cast to uint; the driver reports how much it wrote through written.
        /// </summary>
        public FT_STATUS Write(byte[] buffer, int count, ref uint written) => FT_Write(_handle, buffer, (uint)count, ref written);
        public FT_STATUS Read(byte[] buffer, uint count, ref uint read) => FT_Read(_handle, buffer, count, ref read);
        public FT_STATUS GetRxBytesAvailable(ref uint rxBytes) => FT_GetQueueStatus(_handle, ref rxBytes);
        public FT_STATUS ResetDevice() => FT_ResetDevice(_handle);
    }
}
