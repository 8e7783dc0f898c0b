/*
 * Detects a volt scanner on a serial port by toggling its control lines and parsing the first
 * frame of calibration data it sends back. Initialize subscribes to incoming data, drops RTS and
 * DTR, then raises DTR after half a second and waits another half second. Received bytes collect
 * in a queue that StartParser scans for a frame. When a full frame is present, the port buffers
 * are cleared, the 16 data bytes are checksummed and decoded into two sets of calibration
 * constants, the handlers are removed and ModelDetected is raised once.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using System;
using System.Linq;
using System.Text;
using System.Threading;

namespace Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery
{
    public class VoltScannerInstrumentDiscovery : IInstrumentDiscovery
    {
        /// <summary>
        /// Null when the port given to the constructor is not a SerialPortWrapper, because the
        /// as-cast yields null.
        /// </summary>
        private readonly SerialPortWrapper _port;
        /// <summary>
        /// Keeps bytes across DataReceived calls, so a frame split over several chunks can be
        /// reassembled.
        /// </summary>
        private readonly BinaryQueue _receiveBuffer;
        
        public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;
        public void OnModelDetected(InstrumentDetectedEventArgs e)
        {
            var handler = ModelDetected;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        public void OnParsingError(ParsingErrorEventArgs e)
        {
            var handler = ParsingError;
            if (handler != null) handler(this, e);
        }

        public VoltScannerInstrumentDiscovery(PortWrapper port)
        {
            _port = port as SerialPortWrapper;
            _receiveBuffer = new BinaryQueue(2048,BinaryQueue.ByteOrder.Isolated);
        }

        public void Initialize()
        {
            // Handlers go on before the control lines change, so data arriving during the toggle
            // is captured.
            AttachCommHandlers();

            // The two half-second sleeps block the calling thread for about a second.
            _port.CurrentPort.RtsEnable = false;
            _port.CurrentPort.DtrEnable = false;
            Thread.Sleep(500);
            _port.CurrentPort.DtrEnable = true;
            Thread.Sleep(500);
        }

        public byte[] DetectionString
        {
            get { return Encoding.ASCII.GetBytes("W"); }
        }
        public int DetectionTimeoutMs { get { return 5000; } }
        public void EndDetection()
        {
            DetachCommHandlers();
        }

        public bool SupportsThisConnectionType(PortWrapper portWrapper)
        {
            return portWrapper is SerialPortWrapper;
        }

        private void AttachCommHandlers()
        {
            _port.DataReceived += instrumentConnection_NewRawDataReceived;
        }

        private void DetachCommHandlers()
        {
            if (_port == null) return;
            _port.DataReceived -= instrumentConnection_NewRawDataReceived;
        }

        private void instrumentConnection_NewRawDataReceived(object sender, DataReceivedEventArgs e)
        {
            _receiveBuffer.Enqueue(e.DataReceived);
            StartParser();
        }

        private void StartParser()
        {
            // A frame is one "K" byte followed by 16 data bytes, 17 in all. Bytes ahead of
            // a "K" are dropped.
            while (_receiveBuffer.Length > 0 && !_receiveBuffer.StartsWith("K"))
                _receiveBuffer.Skip(1);
            // Either the queue is empty or fewer than 17 bytes follow the K. Any partial frame
            // stays queued for the next chunk.
            if (_receiveBuffer.Length < 17 || !_receiveBuffer.StartsWith("K"))
                return;

            // Clears the port buffers and pauses 100 ms before decoding. Bytes already in
            // _receiveBuffer beyond this frame stay there.
            _port.ClearBuffersSafe();
            Thread.Sleep(100);
            _receiveBuffer.Skip(1);
            byte[] dequeue = _receiveBuffer.Dequeue(16);
            byte checkSum = (new VoltScannerNativeMethods()).GetChecksum(dequeue);
            IVoltScannerCalibConstants voltScannerCalibConstants = GetVoltScannerCalibConstants(dequeue);
            // Unsubscribing here means later data never reaches the parser, so only the first
            // complete frame is reported.
            DetachCommHandlers();

            OnModelDetected(new InstrumentDetectedEventArgs(new VoltScannerInstrumentProperties(voltScannerCalibConstants, checkSum)));
        }

        private static IVoltScannerCalibConstants GetVoltScannerCalibConstants(byte[] input)
        {
            // The 16 bytes hold big-endian 16-bit values. Offsets 0, 2 and 4 give the first set
            // and offsets 8, 10 and 12 the second, while bytes 6, 7, 14 and 15 are not read.
            // Matching constants in both sets use the same range and divider.
            double pn23Teza = GetVoltScannerConst(input, 0, 267.0, 295.0, 281.346);
            double pn12Teza = GetVoltScannerConst(input, 4, 140.0, 154.0, 146.789);
            double ng1Teaza = GetVoltScannerConst(input, 2, 256.0, 283.0, 269.421);
            CalibConsts teza = new CalibConsts()
            {
                PN23 = pn23Teza,
                PN12 = pn12Teza,
                NG1 = ng1Teaza
            };

            double pn23Offset = GetVoltScannerConst(input, 8, 267.0, 295.0, 281.346);
            double pn12Offset = GetVoltScannerConst(input, 12, 140.0, 154.0, 146.789);
            double ng1Offset = GetVoltScannerConst(input, 10, 256.0, 283.0, 269.421);
            CalibConsts offset = new CalibConsts()
            {
                PN23 = pn23Offset,
                PN12 = pn12Offset,
                NG1 = ng1Offset
            };
            return new VoltScannerCalibConstants(teza, offset);
        }

        private static double GetVoltScannerConst(byte[] input, int idx, double min, double max, double divider)
        {
            // Combines two bytes with the high byte first: 0x01 and 0x18 give 1*256+24 = 280.
            double rawValue = input[idx] * 256 + input[idx + 1];
            // An out-of-range raw value gives 1.0 instead of a ratio. With min 267, max 295 and
            // divider 281.346, raw 280 yields about 1.0048 and raw 300 yields 1.0. Every min here
            // is positive, so a zero raw value never reaches the division.
            if (rawValue < min || rawValue > max)
                return 1.0;
            return divider / rawValue;
        }
    }
}
