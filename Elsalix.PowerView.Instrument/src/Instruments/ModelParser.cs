/*
 * Detects which power-quality instrument is on a port by sending an instrument info request and
 * parsing the reply through a small state machine. Bytes from the InstrumentConnection are queued
 * in a receive buffer, and StartParser drives the states. The basic info block is parsed first,
 * and some families then need an extended info block before ModelDetected fires. A one-second
 * watchdog timer compares the time since the last state change with the connection's watchdog time
 * and reports a timeout through OnParsingError. OnParsingError either restarts the request or
 * moves to Error and raises ParsingError. StartInstrumentDetection must be called after
 * construction to attach handlers and start the exchange, and Dispose stops the timer and releases
 * the connection.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument.Instruments
{
	/// <summary>
	/// Owns the InstrumentConnection and the watchdog timer it creates; both are released in
	/// Dispose(bool), which the finalizer also reaches.
	/// </summary>
	public class ModelParser : IModelParser, IDisposable
	{
		/// <summary>
		/// StartParser only acts in InstrumentModelRequestStarted and
		/// InstrumentModelRequestBasicInfoReceived; Idle ends the parse loop, and both Idle and
		/// Error make the watchdog ignore elapsed time.
		/// </summary>
		private enum ParserState
		{
			Idle,
			Error,
			InstrumentModelRequestStarted,
			InstrumentModelRequestMainCommandEchoReceived,
			InstrumentModelRequestExtendedCommandEchoReceived,
			InstrumentModelRequestBasicInfoReceived
		}

		/// <summary>
		/// Parse steps consume bytes from the front; TryInstrumentDetection clears it at the start
		/// of each attempt so a retry never parses leftovers of the previous reply.
		/// </summary>
		private readonly BinaryQueue _receiveBuffer;

		/// <summary>
		/// Volatile because the watchdog's Elapsed handler reads it on a timer thread while data
		/// and error handlers change it.
		/// </summary>
		private volatile ParserState state;

		/// <summary>
		/// Stamped by the State setter on every assignment, even to the same state; ElapsedTime
		/// measures from here.
		/// </summary>
		protected DateTime TimeOfLastStateChange { get; set; }

		/// <summary>
		/// Counts attempts, not retries: SendStartCommand resets it to 0 and each
		/// TryInstrumentDetection increments it before sending.
		/// </summary>
		private int _numberOfRetries;

		public const int MaxNumberOfRetries = 5;

		private readonly InstrumentConnection _instrumentConnection;

		/// <summary>
		/// Filled by the basic info parse and passed again to the extended parse, so both blocks
		/// land in the same IntermediateData.
		/// </summary>
		private IntermediateData _pqIntermediateData;

		private PQ92Constants commConst;

		/// <summary>
		/// PQ92Structs for the basic block, replaced by PQ100Structs for the extended block; each
		/// new attempt resets it to PQ92Structs.
		/// </summary>
		private BaseStructs _parserStructs;

		private float _progress;

		private Family _actualFamily;

		private PQInstrument _pqDataSingleInstrument;

		/// <summary>
		/// Created only when the connection initialised, and set to null by Dispose.
		/// </summary>
		private System.Timers.Timer _watchdogTimer;

		/// <summary>
		/// Created once per SendStartCommand with the most compatible DataProcessing and shared by
		/// both parse steps and all retries.
		/// </summary>
		private StateData _stateData;

		public float Progress
		{
			get
			{
				return _progress;
			}
			private set
			{
				// Logs only on a real change, so repeated equal assignments stay silent.
				if (_progress != value)
				{
					_progress = value;
					Log.PropertyChanged(this, "Progress", value);
				}
			}
		}

		public event EventHandler<InstrumentDetectedEventArgs> ModelDetected;

		public event EventHandler<ParsingErrorEventArgs> ParsingError;

		/// <summary>
		/// When the connection fails to initialise, no watchdog timer is created and a
		/// CommunicationError is reported at once; communication errors skip the retry path, so
		/// ParsingError is raised from inside the constructor.
		/// </summary>
		public ModelParser(PortWrapper port)
		{
			_receiveBuffer = new BinaryQueue(2048, BinaryQueue.ByteOrder.LittleEndian);
			_instrumentConnection = new InstrumentConnection(port, InstrumentProperties.Default);
			Log.ConstructorStarted(this);
			if (_instrumentConnection.InitSuccess)
			{
				_watchdogTimer = new System.Timers.Timer(1000.0)
				{
					Enabled = false
				};
				_watchdogTimer.Elapsed += watchdogTimer_OneCycle;
				Log.InitSuccess(this);
			}
			else
			{
				Log.DebugWriteLine(this, "Unable to initialize, instrument connection is not open");
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError));
			}
		}

		/// <summary>
		/// Each chunk is appended and the parser then tries to make progress with everything
		/// buffered so far, so a reply split over several chunks is parsed once enough bytes have
		/// arrived.
		/// </summary>
		private void NewRawDataReceived(object sender, DataReceivedEventArgs e)
		{
			Log.DebugWriteLine(this, "Received data: ", e.DataReceived.Length.ToString(), " bytes");
			_receiveBuffer.Enqueue(e.DataReceived);
			StartParser();
		}

		private TimeSpan ElapsedTime => DateTime.Now - TimeOfLastStateChange;

		/// <summary>
		/// With ForcePQPlusPlus set, nothing is sent and StartParser reports the instrument from
		/// PQInstrument.GetForcedPQPlusPlus straight away.
		/// </summary>
		public void StartInstrumentDetection()
		{
			Log.DebugWriteLine(this, "StartInstrumentDetection() started");
			commConst = new PQ92Constants();
			_actualFamily = Family.Unknown;
			Log.DebugWriteLine(this, "Attaching event handlers here");
			AttachHandlers();
			Log.DebugWriteLine(this, "SendStartCommandAsync");
			if (!_instrumentConnection.CommunicationParameters.ForcePQPlusPlus)
			{
				SendStartCommand();
			}
			else
			{
				StartParser();
			}
		}

		private void AttachHandlers()
		{
			_instrumentConnection.NewRawDataReceived += NewRawDataReceived;
			_instrumentConnection.ParsingError += instrumentConnection_ParsingError;
			_instrumentConnection.CommunicationError += instrumentConnection_CommunicationError;
		}

		private void DetachHandlers()
		{
			if (_instrumentConnection != null)
			{
				_instrumentConnection.NewRawDataReceived -= NewRawDataReceived;
				_instrumentConnection.ParsingError -= instrumentConnection_ParsingError;
				_instrumentConnection.CommunicationError -= instrumentConnection_CommunicationError;
			}
		}

		private void instrumentConnection_ParsingError(object sender, ParsingErrorEventArgs e)
		{
			OnParsingError(e);
		}

		private void instrumentConnection_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
		{
			OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError));
		}

		/// <summary>
		/// An exception from the first send is reported as CommunicationError, which goes straight
		/// to ParsingError without retrying.
		/// </summary>
		private void SendStartCommand()
		{
			Log.DebugWriteLine(this, "SendStartCommand");
			_parserStructs = new PQ92Structs();
			_stateData = new StateData
			{
				DataProcessing = DataProcessing.CreateMostCompatible()
			};
			State = ParserState.InstrumentModelRequestStarted;
			try
			{
				_numberOfRetries = 0;
				TryInstrumentDetection();
			}
			catch (Exception ex)
			{
				Log.WriteException(this, "Failed sending command", ex);
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError, State.ToString(), ex.Message));
			}
			Log.DebugWriteLine(this, "SendStartCommand done");
		}

		/// <summary>
		/// Each attempt clears the buffer and parser structs and re-enters
		/// InstrumentModelRequestStarted, which also restarts the watchdog clock; a failed send
		/// reports a communication error and disposes the parser.
		/// </summary>
		private void TryInstrumentDetection()
		{
			_numberOfRetries++;
			_receiveBuffer.Clear();
			_parserStructs = new PQ92Structs();
			State = ParserState.InstrumentModelRequestStarted;
			if (_instrumentConnection.TrySendInstrumentInfoRequest())
			{
				_watchdogTimer.Enabled = true;
			}
			else
			{
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError));
				Dispose();
			}
		}

		private ParserState State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
				Log.PropertyChanged(this, "State", value);
				// Every state change restarts the watchdog timeout, so a parse step that advances
				// keeps the timeout from firing.
				TimeOfLastStateChange = DateTime.Now;
			}
		}

		/// <summary>
		/// Runs every second on a timer thread; if reading WatchdogTime throws, the state becomes
		/// Error and no event is raised.
		/// </summary>
		private void watchdogTimer_OneCycle(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (state != ParserState.Idle && State != ParserState.Error)
			{
				int period;
				try
				{
					period = _instrumentConnection.WatchdogTime;
				}
				catch (Exception ex)
				{
					Log.WriteException(this, ex);
					State = ParserState.Error;
					return;
				}
				// WatchdogTime is in milliseconds: 2000 and the last state change 2.5 s ago raises
				// a timeout error, which may trigger a retry.
				if (ElapsedTime.TotalMilliseconds > period)
				{
					// Disabled before reporting so one timeout yields one error; a retry turns it
					// back on in TryInstrumentDetection.
					_watchdogTimer.Enabled = false;
					Log.DebugWriteLine(this, "Communication Timeout");
					OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationTimeoutError));
				}
			}
		}

		~ModelParser()
		{
			Log.DestructorStarted(this);
			Dispose(disposing: false);
			Log.ObjectDisposed(this);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		/// <summary>
		/// Does the same work whether reached from Dispose or the finalizer; setting Idle first
		/// stops a running parse loop and any further watchdog checks.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			Log.DebugWriteLine(this, "ModelParser Shutdown request");
			State = ParserState.Idle;
			if (_watchdogTimer != null)
			{
				_watchdogTimer.Stop();
				_watchdogTimer.Dispose();
				_watchdogTimer = null;
			}
			if (_instrumentConnection != null)
			{
				DetachHandlers();
				_instrumentConnection.Dispose();
			}
			Log.DebugWriteLine(this, "ModelParser Shutdown finished");
		}

		/// <summary>
		/// Runs passes over the buffer until a pass neither consumes bytes nor changes state, then
		/// returns and waits for the next data chunk.
		/// </summary>
		private void StartParser()
		{
			Log.DebugWriteLine(this, "ModelParser single loop cycle enter");
			int previousLength = 0;
			ParserState parserState = ParserState.Idle;
			if (_instrumentConnection.CommunicationParameters.ForcePQPlusPlus)
			{
				_pqDataSingleInstrument = PQInstrument.GetForcedPQPlusPlus();
				_actualFamily = InstrumentProperties.GetInstrumentFamily(_pqDataSingleInstrument);
				State = ParserState.Idle;
				OnModelDetected(new InstrumentDetectedEventArgs(_pqDataSingleInstrument));
				return;
			}
			// First pass: previousLength 0 and parserState Idle, so a non-Idle state enters. If
			// the basic step consumes 40 of 100 bytes and moves to BasicInfoReceived, the loop
			// continues; if the extended step then finds too few bytes, length and state stay the
			// same and the loop exits.
			while (_receiveBuffer.Length > 0 && state != ParserState.Idle && (_receiveBuffer.Length < previousLength || State != parserState))
			{
				Log.DebugWriteLine(this, "Trying to parse receive buffer..");
				previousLength = _receiveBuffer.Length;
				parserState = State;
				switch (State)
				{
				case ParserState.InstrumentModelRequestStarted:
					TransitionInstrumentModelRequestStarted();
					break;
				case ParserState.InstrumentModelRequestBasicInfoReceived:
					InstrumentModelRequestBasicInfoReceived();
					break;
				}
				Thread.Sleep(1);
			}
		}

		/// <summary>
		/// A result other than Success leaves the state unchanged, so StartParser stops and waits
		/// for more bytes.
		/// </summary>
		private void TransitionInstrumentModelRequestStarted()
		{
			NativeData instData = _parserStructs.GetInstData();
			_pqIntermediateData = new IntermediateData();
			if (instData.GetParserResult(ParserExceptionHandling.ThrowAllExceptions, _receiveBuffer, _stateData, _pqIntermediateData) != ParserResult.Success)
			{
				return;
			}
			_pqDataSingleInstrument = _pqIntermediateData.InstrumentUsed;
			_actualFamily = InstrumentProperties.GetInstrumentFamily(_pqDataSingleInstrument);
			// Fluke430Series2 and FlukeConnect are complete after the basic block; any other
			// family that is not the enum's default value goes on to parse the extended block.
			if (_actualFamily != 0)
			{
				switch (_actualFamily)
				{
				case Family.Fluke430Series2:
				case Family.FlukeConnect:
					State = ParserState.Idle;
					OnModelDetected(new InstrumentDetectedEventArgs(_pqDataSingleInstrument));
					break;
				default:
					State = ParserState.InstrumentModelRequestBasicInfoReceived;
					break;
				}
				return;
			}
			Log.DebugWriteLine(this, "All data parsed ok, but instrument not supported");
			// BasicDataFormatError is not a communication error, so while attempts remain this
			// restarts the request; the message carries model, hardware and firmware versions.
			OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.BasicDataFormatError, State.ToString(), "Model:" + _pqDataSingleInstrument.Model + ",Hw:" + _pqDataSingleInstrument.HardwareVersionSimple + ",Fw:" + _pqDataSingleInstrument.FirmwareVersionSimple));
		}

		/// <summary>
		/// Parses the extended block into the same intermediate data; ModelDetected still carries
		/// the instrument taken from the basic step.
		/// </summary>
		private void InstrumentModelRequestBasicInfoReceived()
		{
			_parserStructs = new PQ100Structs();
			NativeData instDataExt = _parserStructs.GetInstDataExt();
			if (instDataExt.GetParserResult(ParserExceptionHandling.ThrowAllExceptions, _receiveBuffer, _stateData, _pqIntermediateData) == ParserResult.Success)
			{
				State = ParserState.Idle;
				OnModelDetected(new InstrumentDetectedEventArgs(_pqDataSingleInstrument));
			}
		}

		/// <summary>
		/// Logs how many bytes remain unparsed, then raises ModelDetected on the calling thread,
		/// which may be the connection's data thread.
		/// </summary>
		protected virtual void OnModelDetected(InstrumentDetectedEventArgs e)
		{
			Log.DebugWriteLine(this, "Instrument model detected");
			int length = _receiveBuffer.Length;
			Log.DebugWriteLine(this, "Receive buffer contains ", length.ToString(), " bytes");
			EventHandler<InstrumentDetectedEventArgs> modelDetected = this.ModelDetected;
			modelDetected?.Invoke(this, e);
		}

		protected virtual void OnParsingError(ParsingErrorEventArgs e)
		{
			// Communication errors, with or without data, are never retried.
			bool flag = e.ActualErrorType == ParsingErrorEventArgs.ErrorType.CommunicationErrorNoData || e.ActualErrorType == ParsingErrorEventArgs.ErrorType.CommunicationError;
			// Attempt 1 sets the count to 1; errors on attempts 1 to 4 retry, and the error on
			// attempt 5 (count 5) is reported, giving five attempts in all.
			if (_numberOfRetries < 5 && !flag)
			{
				TryInstrumentDetection();
				return;
			}
			// Built before switching to Error so the reported state is the one in which parsing
			// failed.
			ParsingErrorEventArgs parsingErrorEventArgs = new ParsingErrorEventArgs(e.ActualErrorType, State.ToString(), e.AdditionalInfo);
			Log.DebugWriteLine(this, "PARSING FAILED! Last state was ", parsingErrorEventArgs.ActualParserState);
			State = ParserState.Error;
			int dumpLength = _receiveBuffer.Length;
			Log.DebugWriteLine(this, "Receive buffer contains ", dumpLength.ToString(), " bytes");
			if (dumpLength > 0)
			{
				// Caps the hex dump: 10000 buffered bytes dump only the first 8192.
				if (dumpLength > 8192)
				{
					dumpLength = 8192;
				}
				Log.FlushHexData(this, _receiveBuffer.Peek(dumpLength), dumpLength, "Dumping unparsed data (first " + dumpLength + " bytes)");
			}
			EventHandler<ParsingErrorEventArgs> parsingError = this.ParsingError;
			parsingError?.Invoke(this, parsingErrorEventArgs);
		}
	}
}
