/*
 * Detects which instrument is on a port and reports it through the ModelDetected or ParsingError
 * events. For a serial port it first tries a VoltScanner handshake: it resets the device through
 * the DTR line, then sends 'W' every few milliseconds on the thread pool. It then inspects
 * incoming bytes for either an "WWerr!" reply or a 'K' frame carrying calibration data. The
 * "WWerr!" reply, and any other port, hands detection over to a ModelParser whose events are
 * forwarded. The _state value is shared by the send loop and the receive handler, and it decides
 * which of them may still act.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQData;
using Elsalix.PowerView.PQMemory;
using Elsalix.PowerView.PQSettings;
using System.Text;
using Elsalix.PowerView.Common;


namespace Elsalix.PowerView.Instrument.Instruments
{
	/// <summary>
	/// Provides services for detecting which instrument is linked to specific port.
	/// </summary>
	public class DeviceTypeParser : IModelParser, IDisposable
	{
		/// <summary>
		/// The current state gates both the 'W' send loop and StartParser, which act only while
		/// VoltScanner detection has started.
		/// </summary>
		enum ParserState
		{
			Idle,
			Error,
			VoltscannerDetectionStarted,
			VoltstannerDetected,
			PowerQDetectionStarted
		}

		/// <summary>
		/// Collects raw bytes across DataReceived events so replies split over several reads can
		/// still be matched.
		/// </summary>
		readonly BinaryQueue _receiveBuffer;
		private readonly byte[] _w = Encoding.ASCII.GetBytes("W");
		/// <summary>
		/// Created only when detection falls through to the PowerQ path; stays null otherwise.
		/// </summary>
		ModelParser _powerQDetection;
		readonly PortWrapper _port;

		/// <summary>
		/// Gets the instrument model. Exposed via <see cref="IModelParser"/> interface
		/// </summary>
		public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

		/// <summary>
		/// Gets the parser status. Exposed via <see cref="IModelParser"/> interface
		/// </summary>
		public event EventHandler<ParsingErrorEventArgs> ParsingError;

		/// <summary>
		/// Gets the detection progress. Exposed via <see cref="IModelParser"/> interface
		/// </summary>
		public float Progress
		{
			// Detection reports no intermediate progress; the value is always zero.
			get { return 0.0f; }
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceTypeParser" /> class.
		/// </summary>
		/// <param name="port">The port.</param>
		public DeviceTypeParser(PortWrapper port)
		{
			_receiveBuffer = new BinaryQueue(2048, BinaryQueue.ByteOrder.LittleEndian);
			_port = port;
		}

		ParserState _state
		{
			get;
			set;
		}

		/// <summary>
		/// Setting Idle before raising the event stops the send loop on its next run and makes
		/// StartParser ignore further bytes.
		/// </summary>
		void OnModelDetected(InstrumentDetectedEventArgs e)
		{
			_state = ParserState.Idle;

			var t = ModelDetected;

			if (t != null)
			{
				t(this, e);
			}
		}

		void OnParsingError(ParsingErrorEventArgs err)
		{
			_state = ParserState.Error;

			var t = ParsingError;

			if (t != null)
			{
				t(this, err);
			}
		}

		/// <summary>
		/// Set from Environment.TickCount when the VoltScanner handshake starts, and read by the
		/// send loop on pool threads to enforce its timeout.
		/// </summary>
		volatile int _startTime;

		/// <summary>
		/// Starts parsing for instrument detection. Exposed via <see cref="IModelParser"/> interface
		/// </summary>
		public void StartInstrumentDetection()
		{
			// A serial port is tried as a VoltScanner first; any other port goes straight to
			// PowerQ detection.
			if (_port as SerialPortWrapper != null)
			{
				//probably VS
				StartVoltScannerDetection();
			}
			else
			{
				StartPowerQDetection();
			}
		}

		private void StartVoltScannerDetection()
		{
			_state = ParserState.VoltscannerDetectionStarted;

			// Handlers are attached before the reset so bytes arriving right after it are
			// buffered.
			AttachCommHandlers();

			_startTime = Environment.TickCount;

			//reset vs via DTR
			var p = (SerialPortWrapper)_port;
			// Both lines are dropped and DTR is then raised, with half a second between steps, to
			// reset the device.
			p.Device.RtsEnable = false;
			p.Device.DtrEnable = false;
			Thread.Sleep(500);

			p.Device.DtrEnable = true;
			Thread.Sleep(500);
			
			send(null); //start sending 'W'
		}

		/// <summary>
		/// Each run writes one 'W' and queues the next run, which forms a loop that ends as soon as
		/// _state leaves VoltscannerDetectionStarted.
		/// </summary>
		private void send(object dummy)
		{
			if (_state != ParserState.VoltscannerDetectionStarted)
				return;

			const int timeoutMs = 15000;
			// Subtracting tick counts gives the elapsed milliseconds; after 15 s without a reply,
			// discovery fails.
			if (Environment.TickCount - _startTime > timeoutMs)
			{
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DiscoveryFailed, _state.ToString()));
				return;
			}

			_port.Write(_w);
			Thread.Sleep(7);
			ThreadPool.QueueUserWorkItem(send);
		}

		private void StartPowerQDetection()
		{
			_powerQDetection = new ModelParser(_port);
			// The raw-data handlers are removed so later bytes go only to the new ModelParser and
			// no longer to StartParser.
			DetachCommHandlers();
			AttachPQHandlers();
			_state = ParserState.PowerQDetectionStarted;
			_powerQDetection.StartInstrumentDetection();
		}

		private void AttachCommHandlers()
		{
			_port.DataReceived += instrumentConnection_NewRawDataReceived;
			_port.CommunicationError += instrumentConnection_CommunicationError;
		}

		private void DetachCommHandlers()
		{
			if (_port == null)
				return;
			
			_port.DataReceived -= instrumentConnection_NewRawDataReceived;
			_port.CommunicationError -= instrumentConnection_CommunicationError;
		}

		private void AttachPQHandlers()
		{
			var parser = _powerQDetection;

			if (parser == null)
				return;
			
			parser.ModelDetected += pqDetect_ModelDetected;
			parser.ParsingError += pqDetect_ParsingError;
		}

		private void DetachPQHandlers()
		{
			var parser = _powerQDetection;

			if (parser == null)
				return;

			parser.ModelDetected -= pqDetect_ModelDetected;
			parser.ParsingError -= pqDetect_ParsingError;
		}

		void pqDetect_ParsingError(object sender, ParsingErrorEventArgs e)
		{
			OnParsingError(e);
		}

		void pqDetect_ModelDetected(object sender, InstrumentDetectedEventArgs e)
		{
			OnModelDetected(e);
		}

		void instrumentConnection_NewRawDataReceived(object sender, DataReceivedEventArgs e)
		{
			Log.DebugWriteLine(this, "Received data: ", e.DataReceived.Length.ToString(), " bytes");
			_receiveBuffer.Enqueue(e.DataReceived);
			StartParser();
		}

		/// <summary>
		/// Called after every received chunk and re-checks the whole buffer from its start.
		/// </summary>
		void StartParser()
		{
			if (_state != ParserState.VoltscannerDetectionStarted)
				return;

			// The "WWerr!" reply means the device is not a VoltScanner, so the buffer is cleared
			// and PowerQ detection takes over.
			if (_receiveBuffer.Length >= 6 
				&& _receiveBuffer.StartsWith("WWerr!"))
			{
				_receiveBuffer.Clear();
				StartPowerQDetection();
				return;
			}

			// A frame is a 'K' followed by 16 data bytes, so 17 bytes must be buffered first.
			if (_receiveBuffer.Length >= 17 
				&& _receiveBuffer.StartsWith("K"))
			{
				// Changing state here stops the send loop and blocks re-entry from later data
				// events.
				_state = ParserState.VoltstannerDetected;
				
				_port.ClearBuffersSafe();
				Thread.Sleep(100);
				// Drops the 'K' so the dequeued 16 bytes are the calibration payload.
				_receiveBuffer.Skip(1);

				byte[] arr = _receiveBuffer.Dequeue(16);
#pragma warning disable 1591
				byte checksum = new VoltScannerNativeMethods().GetChecksum(arr);
				IVoltScannerCalibConstants constants = GetVoltScannerCalibConstants(arr);
				OnModelDetected(new InstrumentDetectedEventArgs(new VoltScannerInstrumentProperties(constants, checksum)));
			}
		}

		/// <summary>
		/// Reads six 16-bit values, three per phase, at offsets 0, 4 and 2 and then 8, 12 and 10 of
		/// the payload.
		/// </summary>
		private IVoltScannerCalibConstants GetVoltScannerCalibConstants(byte[] input)
		{
			var pn23Ph1 = GetVoltScannerConst(input, 0, 267.00, 295.00, 281.346);
			var pn12Ph1 = GetVoltScannerConst(input, 4, 140.00, 154.00, 146.789);
			var n1Ph1 = GetVoltScannerConst(input, 2, 256.00, 283.00, 269.421);
			var ph1 = new CalibConsts { PN23 = pn23Ph1, PN12 = pn12Ph1, NG1 = n1Ph1 };

			var pn23Ph2 = GetVoltScannerConst(input, 8, 267.00, 295.00, 281.346);
			var pn12Ph2 = GetVoltScannerConst(input, 12, 140.00, 154.00, 146.789);
			var n1Ph2 = GetVoltScannerConst(input, 10, 256.00, 283.00, 269.421);
			var ph2 = new CalibConsts { PN23 = pn23Ph2, PN12 = pn12Ph2, NG1 = n1Ph2 };
			
			return new VoltScannerCalibConstants(ph1, ph2);
		}

		double GetVoltScannerConst(byte[] input, int idx, double min, double max, double divider)
		{
			// The value is big-endian: bytes 0x01,0x19 give 281, which lies in 267..295 and yields
			// 281.346 / 281 ≈ 1.0012.
			double value = (input[idx] * 256) + input[idx + 1];
			// A value outside the range gives a factor of 1 instead of a ratio.
			if (value < min || value > max)
				return 1;

			return divider / value;
		}

		void instrumentConnection_ParsingError(object sender, ParsingErrorEventArgs e)
		{
			OnParsingError(e);
		}

		/// <summary>
		/// Any port error during the VoltScanner handshake is reported as a failed negotiation.
		/// </summary>
		void instrumentConnection_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
		{
			OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.NegotiationFailed));
		}

		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Setting Idle ends the send loop and stops parsing before the handlers are removed
			// and the PowerQ parser is disposed.
			_state = ParserState.Idle;
			DetachCommHandlers();
			DetachPQHandlers();

			var parser = _powerQDetection;
			if (parser != null)
			{
				parser.Dispose();
			}
		}

		#endregion
	}
}
