/*
 * Drives a byte-level exchange with a voltage scanner instrument as a state machine. The public
 * Start and Upload methods set State, write a request and start the async loop, and MainLoopBody
 * then runs the handler mapped to the current State on each pass. Incoming bytes arrive through
 * the port's DataReceived event into _receiveBuffer, and each handler waits until enough bytes are
 * queued before it consumes them. The record-list pass decodes the header into _stateData
 * (reference time, settings, calibration constants, record length), which the later record
 * download depends on, and the record pass turns periodic samples or events into a PQData object.
 * Port errors, watchdog timeouts and exceptions all raise ParsingError and set State to Error,
 * which stops the loop.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System;
using BinaryQueue = Elsalix.PowerView.Connections.BinaryQueue;
using ParsingErrorEventArgs = Elsalix.PowerView.Connections.ParsingErrorEventArgs;
using ProgressUpdatedEventArgs = Elsalix.PowerView.Connections.ProgressUpdatedEventArgs;



namespace Elsalix.PowerView.Instrument
{
	/// <summary>
	/// Of the IParser operations, single-entry list download, flash download and record deletion
	/// throw NotSupportedException; record-list download, record download and settings upload are
	/// carried out by the state handlers below.
	/// </summary>
	class VoltScannerParser : AsyncProcessor, IParser
	{
		#region Constructors

		public VoltScannerParser(VoltScannerInstrumentProperties props, PortWrapper port)
			: base("VoltScannerParser")
		{
			_props = props;
			_port = port;

			// Every ParserState value gets a handler, so the dictionary lookup in MainLoopBody
			// never misses; Idle and Error map to DoNothing so a pass leaves the buffer untouched.
			_transitions.Add(ParserState.Idle, DoNothing);
			_transitions.Add(ParserState.Error, DoNothing);
			_transitions.Add(ParserState.RecListRequestSent, TransitionRecListRequestSent);
			_transitions.Add(ParserState.RecListEchoReceived, TransitionRecListEchoReceived);
			_transitions.Add(ParserState.RecListReceived, TransitionRecListReceived);
			_transitions.Add(ParserState.PeriodicsRecordRequestSent, TransitionPeriodicsRecordRequestSent);
			_transitions.Add(ParserState.EventsRecordRequestSent, TransitionEventsRecordRequestSent);
			_transitions.Add(ParserState.RecordReceived, TransitionRecordReceived);
			_transitions.Add(ParserState.SettingsUpload, TransitionSettingsUpload);

			// Handlers are attached in the constructor, so bytes received before any Start call
			// also land in _receiveBuffer.
			AttachHandlers();
		}

		#endregion

		#region PortHandlers

		private void AttachHandlers()
		{
			_port.DataReceived += _port_DataReceived;
			_port.CommunicationError += _port_CommunicationError;
		}

		private void DetachHandlers()
		{
			_port.DataReceived -= _port_DataReceived;
			_port.CommunicationError -= _port_CommunicationError;
		}

		/// <summary>
		/// Only queues the bytes; all parsing happens in the state handlers called from
		/// MainLoopBody.
		/// </summary>
		private void _port_DataReceived(object sender, DataReceivedEventArgs e)
		{
			_receiveBuffer.Enqueue(e.DataReceived);
		}

		/// <summary>
		/// Any port error becomes a ParsingError, and OnParsingError then puts the parser into
		/// Error, which stops the loop.
		/// </summary>
		private void _port_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
		{
			OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError, State.ToString(), e.ActualErrorType.ToString()));
		}

		#endregion

		#region Public Methods

		public void StartRecordListDownload()
		{
			// State is set before the request goes out and before the loop starts, so the first
			// pass already runs TransitionRecListRequestSent, which expects the instrument to echo
			// the request byte.
			State = ParserState.RecListRequestSent;
			_port.Write(new byte[] { (byte)'R' });
			StartAsyncProcessor();
		}

		/// <summary>
		/// Reads _stateData.Settings, which only the record-list pass fills in, so a record-list
		/// download must have completed first; the mode decoded there picks the decoder for this
		/// download.
		/// </summary>
		public void StartRecordDownload(IRecordEntryInfo recordEntry)
		{
			// Samples and events from a previous download are dropped so the new record starts
			// empty.
			_samples.Clear();
			_events.Clear();
			if (_stateData.Settings.Mode == VSMode.Events)
			{
				State = ParserState.EventsRecordRequestSent;
			}
			else
			{
				State = ParserState.PeriodicsRecordRequestSent;
			}
			_port.Write(new byte[] { (byte)'D' });
			StartAsyncProcessor();
		}

		public void StartRecordListSingleEntryDownload(IRecordEntryInfo recordEntry)
		{
			throw new NotSupportedException("The method or operation is not supported by this hardware.");
		}

		public event EventHandler<EventArgs> RecordErasedError;

		public void StartFlashDownload()
		{
			throw new NotSupportedException("The method or operation is not supported by this hardware.");
		}

		/// <summary>
		/// No bytes are written here; the whole upload exchange runs inside
		/// TransitionSettingsUpload on the next loop pass.
		/// </summary>
		public void UploadSettings(VSUploadSettings settings)
		{
			_uploadSettings = settings;

			State = ParserState.SettingsUpload;
			StartAsyncProcessor();
		}

		public bool ReadyToStartParser
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region ParsingError

		/// <summary>
		/// Error is set before the event is raised, so subscribers already see the failed state and
		/// the next ShouldStopRunning check ends the loop.
		/// </summary>
		protected virtual void OnParsingError(ParsingErrorEventArgs args)
		{
			State = ParserState.Error;

			if (ParsingError != null)
			{
				ParsingError(this, args);
			}
		}

		public event EventHandler<ParsingErrorEventArgs> ParsingError;

		#endregion

		#region ProgressChanged

		protected virtual void OnProgressChanged(ProgressUpdatedEventArgs args)
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, args);
			}
		}

		public event EventHandler<ProgressUpdatedEventArgs> ProgressChanged;

		#endregion

		#region RecordDownloaded

		/// <summary>
		/// Idle is set after the subscribers return, so the loop keeps running but only calls
		/// DoNothing until the next Start call.
		/// </summary>
		protected virtual void OnRecordDownloaded(PQDataEventArgs args)
		{
			if (RecordDownloaded != null)
			{
				RecordDownloaded(this, args);
			}
			State = ParserState.Idle;
		}

		public event EventHandler<PQDataEventArgs> RecordDownloaded;

		#endregion

		#region RecordListDownloaded

		protected virtual void OnRecordListDownloaded(RecordListDownloadedEventArgs args)
		{
			if (RecordListDownloaded != null)
			{
				RecordListDownloaded(this, args);
			}
			State = ParserState.Idle;
		}

		public event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;

		#endregion

		#region RecordErased

		public event EventHandler<RecordsDeleteEventArgs> RecordErased;

		#endregion

		#region SettingsUploaded

		protected virtual void OnSettingsUploaded()
		{
			if (SettingsUploaded != null)
			{
				SettingsUploaded(this, EventArgs.Empty);
			}
			State = ParserState.Idle;
		}

		public event EventHandler SettingsUploaded;

		#endregion

		#region AsyncProcessor

		/// <summary>
		/// Detaches from the port first so no more bytes are queued into a processor that is being
		/// torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DetachHandlers();
			base.Dispose(disposing);
		}

		/// <summary>
		/// One pass runs the handler for the current State. While a job is active, progress is
		/// reported and the watchdog is reset only when the buffer length or State changed since
		/// the previous pass, so a stalled instrument lets the watchdog expire. Any exception
		/// becomes a MiscFailure ParsingError, which sets Error and stops the loop.
		/// </summary>
		protected override void MainLoopBody()
		{
			try
			{
				var prevState = State;
				_transitions[State]();

				if (State != ParserState.Error && State != ParserState.Idle)
				{
					UpdateProgress();

					if (_receiveBuffer.Length != _previousLength || State != prevState)
					{
						ResetWatchdogTimer();
						_previousLength = _receiveBuffer.Length;
					}
				}
			}
			catch (Exception exc)
			{
				OnParsingError(new ParsingErrorEventArgs(Elsalix.PowerView.Connections.ParsingErrorEventArgs.ErrorType.MiscFailure, State.ToString(), exc.GetType().ToString() + ' ' + exc.Message));
			}
		}

		/// <summary>
		/// Progress is the share of the expected record length already buffered, e.g. 500 of 2000
		/// bytes gives 0.25; it only applies while a record download is waiting for data.
		/// </summary>
		private void UpdateProgress()
		{
			if (State == ParserState.PeriodicsRecordRequestSent ||
				State == ParserState.EventsRecordRequestSent)
			{
				var totalLen = _stateData.RecLengthInBytes;
				var receivedLen = _receiveBuffer.Length;
				OnProgressChanged(new ProgressUpdatedEventArgs((float)receivedLen / totalLen, totalLen, receivedLen));
			}
		}

		/// <summary>
		/// An empty buffer means the instrument never answered (DeviceResponseTimeOut); leftover
		/// bytes mean it answered but the expected data never completed (DeviceResponseMissing).
		/// </summary>
		protected override void OnWatchdogTimeout()
		{
			StopAsyncProcessor();
			if (_receiveBuffer.Length == 0)
			{
				Log.DebugWriteLine(this, "Communication Timeout");
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DeviceResponseTimeOut, State.ToString()));
			}
			else
			{
				Log.DebugWriteLine(this, "Expected data was not received");
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DeviceResponseMissing, State.ToString()));
			}
		}

		protected override bool ShouldStopRunning
		{
			get
			{
				return State == ParserState.Error;
			}
		}

		/// <summary>
		/// Fifteen seconds without buffer growth or a state change trigger OnWatchdogTimeout; the
		/// send and record loops also reset it themselves while they work.
		/// </summary>
		public override int WatchdogTimeMs
		{
			get
			{
				return 15000;
			}
		}

		#endregion

		#region StateActions

		private void DoNothing()
		{
			//do nothing, wait
		}

		/// <summary>
		/// The instrument first echoes the 'R' request byte (0x52); any other first byte counts as
		/// a missing response. The echo is consumed before moving on.
		/// </summary>
		private void TransitionRecListRequestSent()
		{
			if (_receiveBuffer.Length < 1)
				return;
			if (_receiveBuffer.Peek() != 0x52)
			{
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DeviceResponseMissing, State.ToString()));
				return;
			}
			_receiveBuffer.Skip(1);
			State = ParserState.RecListEchoReceived;
		}

		/// <summary>
		/// Decodes the record header. The first 16 bytes hold the reference date and time (bytes 0
		/// to 6), the start time as seconds from that reference (7 to 9) and a packed settings byte
		/// (10). In Events mode the header is 28 bytes and adds event thresholds, the record length
		/// and a checksum; in Periodics mode only 16 bytes are consumed.
		/// </summary>
		private void TransitionRecListEchoReceived()
		{
			//EchoPacketLength = 16 bytes
			if (_receiveBuffer.Length < 16)
			{
				return;
			}

			byte[] buffer = null;

			//on first pass, decode reference time, start time and recording settings
			if (_stateData.Settings == null)
			{
				buffer = _receiveBuffer.Peek(16);
				_stateData.Settings = _nativeMethods.DecodeBasicSettings(buffer[10]);
				_stateData.ReferenceTime = _nativeMethods.DecodeDateTime(buffer[0], buffer[1], buffer[2], buffer[3], buffer[4], buffer[5], buffer[6], 0);
				_stateData.StartTime = GetTime(buffer, 7);

				_stateData.Consts = _stateData.Settings.Frequency == VSFrequency.Freq50 ? _props.CalibConstants.Const50Hz : _props.CalibConstants.Const60Hz;
			}

			//Event echo packets length: 28 bytes including checksum
			if (_stateData.Settings.Mode == VSMode.Events)
			{
				if (_receiveBuffer.Length < 28)
					return;
				buffer = _receiveBuffer.Dequeue(28);
			}
			else
			{
				_receiveBuffer.Skip(16);
			}

			//verify checksum
			byte receivedChecksum = buffer[buffer.Length - 1];
			// The expected checksum is HeaderChecksum plus the 0x52 request byte plus GetChecksum
			// over every byte except the last, cut to one byte by the cast.
			byte expectedChecksum = (byte)(_props.HeaderChecksum + 0x52 +
				_nativeMethods.GetChecksum(buffer, buffer.Length - 1));

			if (receivedChecksum != expectedChecksum)
			{
				Log.WriteLine(this, string.Format("Expected checksum = {0:x2}, Received checksum = {1:x2}", expectedChecksum, receivedChecksum));
				Log.WriteLine(this, "Checksum error");
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CRCError));
				return;
			}

			// The record length in bytes sits in the two bytes just before the checksum; a value
			// below 7 is shorter than the smallest packet the record decoders accept and is
			// rejected.
			_stateData.RecLengthInBytes = _nativeMethods.BytesToDec(0, buffer[buffer.Length - 3], buffer[buffer.Length - 2]);
			if (_stateData.RecLengthInBytes < 7)
			{
				OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.InvalidData, State.ToString(), "Invalid rec length: " + _stateData.RecLengthInBytes.ToString()));
				return;
			}

			switch (_stateData.Settings.Mode)
			{
				case VSMode.Events:
					{
						_stateData.EventSettings = new VoltScannerEventSettings();
						var calibConts = _stateData.Consts;
						var settings = _stateData.EventSettings;

						// Voltage thresholds use the same conversion as GetVoltage: 0.8175 times
						// the raw value, rounded, then a calibration factor centred on 230 V.
						settings.SwellP = Math.Round(0.8175 * _nativeMethods.BytesToDec(0, buffer[11], buffer[12]));
						settings.SwellP = Math.Round(settings.SwellP * (calibConts.PN23 + (settings.SwellP - 230.0) * ((calibConts.PN23 - calibConts.PN12) / 111.0)));
						settings.DipP = Math.Round(0.8175 * _nativeMethods.BytesToDec(0, buffer[13], buffer[14]));
						settings.DipP = Math.Round(settings.DipP * (calibConts.PN23 + (settings.DipP - 230.0) * ((calibConts.PN23 - calibConts.PN12) / 111.0)));
						// Transient thresholds use 2.541 and round to tens, e.g. raw 1000 gives
						// 2541 / 10 = 254.1, rounded to 254, times 10 = 2540.
						settings.TransP = Math.Round(2.541 * _nativeMethods.BytesToDec(0, buffer[15], buffer[16])/10) * 10;

						settings.SwellN = Math.Round(calibConts.NG1 * 0.4454 * _nativeMethods.BytesToDec(0, buffer[17], buffer[18]));
						settings.TransN = Math.Round(2.541 * _nativeMethods.BytesToDec(0, buffer[19], buffer[20])/10) * 10;

						// Frequency limits arrive as a period count: 1,000,000 divided by the raw
						// value, kept to one decimal, e.g. raw 20000 gives 50.0 Hz.
						settings.HighFr = 0.1 * (Math.Round(10.0 * (1000000.0 / _nativeMethods.BytesToDec(0, buffer[21], buffer[22]))));
						settings.LowFr = 0.1 * (Math.Round(10.0 * (1000000.0 / _nativeMethods.BytesToDec(0, buffer[23], buffer[24]))));
					}
					break;
				case VSMode.Periodics:
					{
						_stateData.PeriodicsSettings = new VoltScannerPeriodicsSettings();
						// In Periodics mode the only extra setting is the interval duration from
						// bytes 11 and 12, used later as seconds per interval.
						_stateData.PeriodicsSettings.IpDuration = _nativeMethods.BytesToDec(0, buffer[11], buffer[12]);
					}
					break;
			}

			// The header is complete; the next pass builds the list entry from _stateData.
			State = ParserState.RecListReceived;
		}

		/// <summary>
		/// Builds the single list entry (entry 1, three phase-to-neutral channels in star wiring)
		/// from the decoded header. _intermediateRecData is a field, so TransitionRecordReceived
		/// later reuses the same Properties object for the downloaded record.
		/// </summary>
		private void TransitionRecListReceived()
		{
			var rec = _intermediateRecData;
			rec.EntryNumber = 1;
			rec.InstrumentUsed = _props.PQInstrumentDefinition;
			rec.NumberOfPhases = 3;

			rec.Properties = new PQRecordProperties();
			rec.Settings = new PQRecordSetting();

			rec.Properties.ActualSettingsUsed = rec.Settings;
			rec.Properties.ActualInstrumentUsed = _props.PQInstrumentDefinition;
			rec.Properties.ActualStartTime = _stateData.StartTime;
			rec.Properties.DateCreated = _stateData.ReferenceTime;
			rec.Properties.DateDownloaded = DateTime.Now;
			rec.Properties.DownloadedAsEntryNo = "1";
			rec.Properties.DownloadedBy = Environment.UserName;
			rec.Properties.EntryNumber = 1;
			rec.Properties.NumberOfChannels = 3;
			rec.Properties.RecordComplexity = RecordComplexity.VoltageSingle;
			rec.Properties.StopCause = RecordStopCause.WasErased;

			// Nominal values come from the settings byte: 230 V or else 120 V, 50 Hz or else 60
			// Hz.
			double voltageInRecord = (_stateData.Settings.Voltage == VSVoltage.Volt230) ? 230 : 120;
			double frequencyInRecord = (_stateData.Settings.Frequency == VSFrequency.Freq50) ? 50 : 60;

			rec.Settings.VoltageRatios.Add(new PQChannelRatio(1, voltageInRecord, 1.0));
			rec.Settings.WiringConfiguration = WiringConfiguration.Star3N;
			rec.Settings.NominalVoltage = voltageInRecord;
			rec.Settings.NominalFrequency = frequencyInRecord;
			rec.Settings.PhaseWiring = PhaseWiring.PhaseToNeutral;

			if (_stateData.Settings.Mode == VSMode.Events)
			{
				rec.Properties.MainType = RecordMainType.Event;
				rec.Properties.SubType = RecordSubType.Captured;
				//based on info from docx VS v3.2.pdf: events + dips record = 5 bytes/event + 1 for the dips
				rec.Properties.NumberOfEvents = (int)((ulong)_stateData.RecLengthInBytes / 5 + 1);
				//We need actual stop time, but at this point only rec length is available
				rec.Properties.ActualStopTime = DateTime.Now;
				// If the instrument's start time lies ahead of the PC clock, the stop time is
				// moved to one second after start so the time range is never negative.
				if (rec.Properties.ActualStopTime < rec.Properties.ActualStartTime)
				{
					rec.Properties.ActualStopTime = rec.Properties.ActualStartTime.AddSeconds(1.0);
				}
				// Thresholds are stored as invariant-culture strings so they read back the same
				// whatever the local decimal separator.
				rec.Properties.AdvancedProperties.Add("VSDipLN", _stateData.EventSettings.DipP.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSSwellLN", _stateData.EventSettings.SwellP.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSTransLN", _stateData.EventSettings.TransP.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSSwellNG", _stateData.EventSettings.SwellN.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSTransNG", _stateData.EventSettings.TransN.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSHFreq", _stateData.EventSettings.HighFr.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSLFreq", _stateData.EventSettings.LowFr.ToString(CultureInfo.InvariantCulture));
				rec.Properties.AdvancedProperties.Add("VSMemory", _stateData.Settings.Memory.ToString());

				// Dip and swell limits become percentages of nominal, e.g. DipP 207 on 230 V gives
				// 100 * (1 - 0.9) = 10 %, and SwellP 253 gives 100 * (1.1 - 1) = 10 %.
				rec.Settings.DipPercentage = 100.0 * (1 - _stateData.EventSettings.DipP / voltageInRecord);
				rec.Settings.SwellPercentage = 100.0 * ((_stateData.EventSettings.SwellP / voltageInRecord) - 1);
			}
			else
			{
				rec.Properties.MainType = RecordMainType.Trending;
				rec.Properties.SubType = RecordSubType.TrendingPlt5sec;
				// An estimate from the byte length, e.g. 995 bytes give 995 / 5 + 1 = 200
				// intervals, and with a 10 s duration the stop time is start plus 2000 s;
				// TransitionRecordReceived replaces both with values from the decoded samples.
				rec.Properties.NumberOfIntervals = (int)((ulong)_stateData.RecLengthInBytes / 5 + 1);
				rec.Settings.IntervalDuration = _stateData.PeriodicsSettings.IpDuration;
				rec.Properties.ActualStopTime = rec.Properties.ActualStartTime.AddSeconds(rec.Properties.NumberOfIntervals * rec.Settings.IntervalDuration);
			}

			// Raising the event also sets Idle, so this handler runs once per list download.
			OnRecordListDownloaded(new RecordListDownloadedEventArgs(new IntermediateData[] { rec }));
		}

		/// <summary>
		/// Waits until the whole record length is buffered, then decodes it in one pass. A packet
		/// is a 7-byte time stamp when it begins with a tab or comma and has 'd' at index 5,
		/// otherwise a 10-byte sample; both must end with the 0xff end cookie. A misaligned packet
		/// is logged and skipped past the next 0xff.
		/// </summary>
		private void TransitionPeriodicsRecordRequestSent()
		{
			if (_receiveBuffer.Length < _stateData.RecLengthInBytes)
				return;

			while (_receiveBuffer.Length >= 7) //packet length is >= 7
			{
				var isTimeStampPacket = ((_receiveBuffer[0] == (byte)'\t') || (_receiveBuffer[0] == (byte)',')) && _receiveBuffer[5] == (byte)'d';
				var packetLen = isTimeStampPacket ? 7 : 10;
				if (_receiveBuffer.Length < packetLen)
					break;

				if (_receiveBuffer[packetLen - 1] != 0xff)
				{
					LogError("End cookie not found");
					SkipToNextPacket();
					continue;
				}

				var packet = _receiveBuffer.Dequeue(packetLen);

				if (isTimeStampPacket)
				{
					// Time stamp packets carry the time at bytes 1 to 3 and are stored as a sample
					// with zero values.
					var time = GetTime(packet, 1);
					var sample = new VSSample(time, 0, 0, 0);
					_samples.Add(sample);
				}
				else
				{
					// Sample layout: time at bytes 0 to 2, then RMS, maximum and minimum voltage
					// as two-byte raw values at 3, 5 and 7.
					var time = GetTime(packet, 0);
					var rms = GetVoltage(packet, 3);
					var max = GetVoltage(packet, 5);
					var min = GetVoltage(packet, 7);
					var sample = new VSSample(time, min, rms, max);
					_samples.Add(sample);
				}
				// Reset per packet so a long decode does not trip the 15 s watchdog.
				ResetWatchdogTimer();
			}

			// Fewer than 7 leftover bytes, or an incomplete final packet, stay in the buffer
			// undecoded.
			State = ParserState.RecordReceived;
		}

		private void SkipToNextPacket()
		{
			//skip until we find the next end cookie, then one more byte
			_receiveBuffer.SkipUntil(0xff);
			if (_receiveBuffer.Length > 0)
			{
				_receiveBuffer.Skip(1);
			}
		}

		/// <summary>
		/// Waits for the whole record, then decodes event packets. The first byte of each packet
		/// gives the event type through DecodeEventType and, with GetEventPacketLen, its length;
		/// every packet must end in 0xff. Unknown types, bad lengths and missing cookies are logged
		/// and resynchronised with SkipToNextPacket, while a packet cut short by the end of the
		/// buffer ends the loop.
		/// </summary>
		private void TransitionEventsRecordRequestSent()
		{
			if (_receiveBuffer.Length < _stateData.RecLengthInBytes)
				return;

			var eventNumber = 0;

			while (_receiveBuffer.Length >= 7)
			{
				ResetWatchdogTimer();
				VSEventInfo eventInfo = _nativeMethods.DecodeEventType(_receiveBuffer[0]);
				if (eventInfo == null)
				{
					LogError("Unknown event type");
					SkipToNextPacket();
					continue;
				}
				var eventPacketLen = GetEventPacketLen(eventInfo, _receiveBuffer);
				if (eventPacketLen == 0)
				{
					LogError("Invalid packet length for event: " + eventInfo.ToString());
					SkipToNextPacket();
					continue;
				}
				if (_receiveBuffer.Length < eventPacketLen)
				{
					LogError("Not enough data for this packet: " + eventInfo.ToString() + ", expected length: " + eventPacketLen.ToString());
					break;
				}

				if (_receiveBuffer[eventPacketLen - 1] != 0xff)
				{
					LogError("End cookie not found");
					SkipToNextPacket();
					continue;
				}

				var packet = _receiveBuffer.Dequeue(eventPacketLen);
				var consts = _stateData.Consts;

				var pqEvent = new PQEvent(eventInfo.Type);
				pqEvent.TypeCode = (ulong)eventInfo.NativeCode;
				pqEvent.PhaseNo = (byte)eventInfo.PhaseNo;
				// Numbers count every packet that reaches this point, so events later dropped by
				// the limit checks, and code 44 packets, still use up a number.
				pqEvent.Number = (ulong)(eventNumber++);

				if (eventInfo.Type == EventType.Dip || eventInfo.Type == EventType.Swell || eventInfo.Type == EventType.Interruption || eventInfo.Type == EventType.Transient)
				{
					//dip, swell, trans
					pqEvent.QuantityType = QuantityType.Voltage;
					pqEvent.Unit = Unit.Volts;
					pqEvent.PhaseType = PhaseType.L1;
				}
				else
				{
					//hfr and lfr
					pqEvent.QuantityType = QuantityType.AC_Frequency;
					pqEvent.Unit = Unit.Hertz;
					pqEvent.PhaseType = PhaseType.DC;
				}

				// Codes 4 to 8 carry a start time at bytes 1 to 3 and a value at bytes 4 and 5; an
				// 8-byte packet stores the duration in 20 ms steps at byte 6 (e.g. 50 gives one
				// second), a 10-byte packet a full end time at bytes 6 to 8.
				if (eventInfo.NativeCode >= 4 && eventInfo.NativeCode <= 8)
				{
					pqEvent.StartTime = GetTime(packet, 1);

					if (eventInfo.NativeCode == 6) //hfr
					{
						pqEvent.RecordedValue = Math.Round(0.4454 * _nativeMethods.BytesToDec(0, packet[4], packet[5]) * consts.NG1);
					}
					else if (eventInfo.NativeCode == 7 || eventInfo.NativeCode == 8) //lfr
					{
						// Frequency again comes from a period count, kept to two decimals, e.g.
						// raw 20000 gives 50.00 Hz.
						pqEvent.RecordedValue = 0.01 * (Math.Round(100 * (1000000.0 / _nativeMethods.BytesToDec(0, packet[4], packet[5]))));
					}
					else if (eventInfo.NativeCode == 4 || eventInfo.NativeCode == 5) //swell or dip
					{
						pqEvent.RecordedValue = GetVoltage(packet, 4);
					}

					if (eventPacketLen == 8)
					{
						pqEvent.EndTime = pqEvent.StartTime.AddSeconds(0.02 * packet[6]);
					}
					else
					{
						pqEvent.EndTime = GetTime(packet, 6);
					}
				}
				else if (eventInfo.NativeCode >= 0 && eventInfo.NativeCode <= 3)
				{
					//dipp, dip, swellp, swell
					pqEvent.StartTime = GetTime(packet, 1);
					// Codes 0 to 3 carry only a start time and get a fixed 10 ms duration.
					pqEvent.EndTime = pqEvent.StartTime.AddMilliseconds(10);

					//2.541 = (65535/2)*
					//((86.2 /Voltage)*10²) [kV/V *10²]/
					//7.09 [V]*
					//10 [Hz]/
					//10^6;
					if (eventInfo.NativeCode == 0 || eventInfo.NativeCode == 2) //dipp or dip
					{
						pqEvent.RecordedValue = Math.Round(2.541 * _nativeMethods.BytesToDec(0, packet[4], packet[5]));
					}
					else if (eventInfo.NativeCode == 1 || eventInfo.NativeCode == 3)//swellp or swell
					{
						//2.7951 = (65535/2) * ((94.82 /Voltage)*10²) [kV/V *10²]/ 7.09 [V]* 10 * 10^6;
						pqEvent.RecordedValue = Math.Round(2.7951 * _nativeMethods.BytesToDec(0, packet[4], packet[5]));
					}

					// We need to find out what is the time in 20ms, 10 ms 16 2/3 ms in regards to 10ms resolution
					var f1 = 0.0;
					// The phase position comes from bytes 6 and 7, scaled per mains frequency; at
					// 60 Hz raw values above 10000 are first reduced by 10000. E.g. at 50 Hz raw
					// 10000 gives 180, plus the 10 added to anything below 350, so TransientAngle
					// is 190; values of 350 or more are not shifted before the modulo 360.
					if (_stateData.Settings.Frequency == VSFrequency.Freq50) //50Hz
					{
						f1 = Math.Round(0.018 * _nativeMethods.BytesToDec(0, packet[6], packet[7]));
					}
					else
					{ //60Hz
						double f1raw = _nativeMethods.BytesToDec(0, packet[6], packet[7]);
						if (f1raw > 10000)
						{
							f1raw = f1raw - 10000;
						}
						f1 = Math.Round(0.0216008640345614 * f1raw);
					}

					if (f1 < 350)
					{
						f1 += 10;
					}

					pqEvent.TransientAngle = (f1 % 360);
					// A 10-byte packet carries a transient count in byte 8; the 9-byte form stands
					// for a single transient.
					if (eventPacketLen == 10)
					{
						pqEvent.NumberOfTransients = packet[8];
					}
					else
					{
						pqEvent.NumberOfTransients = 1;
					}
				}
				else if (eventInfo.NativeCode == 9)
				{
					// Code 9 opens an interruption: the event is held in
					// _stateData.PartialInterrupt and also goes on to the checks below and, if it
					// passes, into _events.
					pqEvent.StartTime = GetTime(packet, 1);
					_stateData.PartialInterrupt = pqEvent;
				}
				else if (eventInfo.NativeCode == 44)
				{
					// Code 44 closes the open interruption by setting end time and value on the
					// held code 9 event object, then skips the checks so no second event is added;
					// without an open code 9 it is only logged.
					if (_stateData.PartialInterrupt != null)
					{
						_stateData.PartialInterrupt.EndTime = GetTime(packet, 1);
						_stateData.PartialInterrupt.RecordedValue = 0;
					}
					else
					{
						LogError("Received End-of-interrupt (code 44) event, but no beginning event (code 9) available");
					}
					_stateData.PartialInterrupt = null;
					continue;
				}
				else
				{
					LogError("Unknown event type: " + eventInfo.NativeCode.ToString());
				}

				// Values below zero or above the type's ErrorLimit drop the event; values between
				// UpperLimit and ErrorLimit keep the event with NaN as its value.
				if (pqEvent.RecordedValue < 0 || //value not read properly, or defective dip reading
					pqEvent.RecordedValue > eventInfo.ErrorLimit) //outside error threshold
				{
					continue;
				}

				if (pqEvent.RecordedValue > eventInfo.UpperLimit)
				{
					//add event but remove the value
					pqEvent.RecordedValue = Double.NaN;
				}

				//received event godd-to-go, add it to the record
				_events.Add(pqEvent);
			}

			//if instrument reaches memory capacity, interrupt might not have end packet, in this case, add it's end time as rec length ended
			if (_stateData.PartialInterrupt != null)
			{
				_stateData.PartialInterrupt.EndTime = DateTime.Now;
				if (_stateData.PartialInterrupt.StartTime > _stateData.PartialInterrupt.EndTime)
				{
					_stateData.PartialInterrupt.EndTime = _stateData.PartialInterrupt.StartTime;
				}
				_stateData.PartialInterrupt = null;
			}

			State = ParserState.RecordReceived;
		}

		/// <summary>
		/// Runs the whole upload in one call, each step blocking in SendAndWaitEcho: 'T', the
		/// encoded current date and time, the packed settings byte, then either seven 16-bit event
		/// thresholds or the interval duration. A missing echo has already raised ParsingError, so
		/// the method just returns and the loop stops on Error.
		/// </summary>
		private void TransitionSettingsUpload()
		{
			if (!SendAndWaitEcho((byte)'T'))
				return;

			if (!SendAndWaitEcho(_nativeMethods.EncodeDateTime(DateTime.Now)))
				return;

			VSBasicSettings basicSettings = _uploadSettings.Settings;
			byte settings = _nativeMethods.EncodeBasicSettings(basicSettings);
			if (!SendAndWaitEcho(settings))
				return;

			var constants = (basicSettings.Frequency == VSFrequency.Freq50) ?
				_props.CalibConstants.Const50Hz : _props.CalibConstants.Const60Hz;

			//according to docx VS v3.2, settings are already set to 230V ref. so no need to divide with voltage/230
			if (basicSettings.Mode == VSMode.Events)
			{
				var eventSettings = _uploadSettings.Events;
				// Thresholds go back to raw units with the same factors the header decoder uses:
				// 0.8175 times PN23 for phase voltages, 0.4454 times NG1 for neutral, 2.541 for
				// transients, and period counts for frequencies, e.g. HighFr 50.5 Hz gives
				// 1,000,000 / 50.5 = 19801.98, truncated to 19801.
				var swellP = RoundWithCalib(eventSettings.SwellP, (0.8175 * constants.PN23));
				var dipP = RoundWithCalib(eventSettings.DipP, (0.8175 * constants.PN23));
				var transP = (ushort)Math.Round(eventSettings.TransP / 2.541);
				var swellN = RoundWithCalib(eventSettings.SwellN, (0.4454 * constants.NG1));
				var transN = (ushort)Math.Round(eventSettings.TransN / 2.541);
				var hfr = (ushort)Math.Truncate((1.0 / eventSettings.HighFr) * 1000000.0);
				var lfr = (ushort)Math.Truncate((1.0 / eventSettings.LowFr) * 1000000.0);

				// Sent in the same order as header bytes 11 to 24 are decoded, each value as two
				// big-endian bytes with an echo per byte.
				if (!SendAndWaitEcho(new ushort[] {swellP, dipP, transP, swellN, transN, hfr, lfr}))
					return;
			}
			else
			{
				var periodicsSettings = _uploadSettings.Periodics;
				if (!SendAndWaitEcho((ushort)(int)periodicsSettings.IpDuration))
					return;
			}

			OnSettingsUploaded();
		}

		#endregion

		#region PrivateMethods

		/// <summary>
		/// Looks for the raw value whose calibrated, rounded value equals the requested one: the
		/// first loop steps up until it is not below, the second steps down while it is above. The
		/// target is cut to a whole number by the ushort cast. E.g. 230 with a factor of 0.8175
		/// gives 230 / 0.8175 = 281.35, rounded to 281; 281 * 0.8175 = 229.72 rounds to 230, so 281
		/// is returned.
		/// </summary>
		private ushort RoundWithCalib(double value, double calibConst)
		{
			ushort valueOrig = (ushort)value;
			ushort calculated = (ushort)Math.Round(value / calibConst);

			//make sure we round to UP first
			while ((ushort)Math.Round(calculated * calibConst) < valueOrig)
			{
				++calculated;
			}

			//then to the nearest (should be allready done with previous while, but just in case ...)
			while ((ushort)Math.Round(calculated * calibConst) > valueOrig)
			{
				--calculated;
			}

			return calculated;
		}

		private bool SendAndWaitEcho(ushort[] numbers)
		{
			for (int i = 0; i < numbers.Length; i++)
			{
				if (!SendAndWaitEcho(numbers[i]))
				{
					return false;
				}

			}
			return true;
		}

		/// <summary>
		/// High byte first, e.g. 281 (0x0119) goes out as 0x01 then 0x19.
		/// </summary>
		private bool SendAndWaitEcho(ushort number)
		{
			byte[] data = new byte[2];

			//big endian
			data[0] = (byte)(number >> 8);
			data[1] = (byte)number;

			return SendAndWaitEcho(data);
		}

		/// <summary>
		/// Stops at the first byte without an echo; the bytes after it are not sent.
		/// </summary>
		private bool SendAndWaitEcho(byte[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				if (!SendAndWaitEcho(bytes[i]))
				{
					return false;
				}

			}
			return true;
		}

		/// <summary>
		/// Resets the watchdog, writes one byte and polls every 10 ms, about 300 times at most
		/// (roughly 3 s), until the buffer starts with that byte, giving up early if the loop stops
		/// or State becomes Error or Idle. On success the echo is consumed; otherwise a
		/// DeviceResponseMissing error names the byte sent.
		/// </summary>
		private bool SendAndWaitEcho(byte b)
		{
			ResetWatchdogTimer();

			_port.Write(new byte[] { b });

			int i = 300;
			while (!_receiveBuffer.StartsWith(b) && IsRunning && State != ParserState.Error && State != ParserState.Idle && i-- > 0)
			{
				Thread.Sleep(10);
			}

			var echoReceived = _receiveBuffer.StartsWith(b);

			if (echoReceived)
			{
				_receiveBuffer.Skip(1);
				return echoReceived;
			}

			OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DeviceResponseMissing, State.ToString(), $"Sent 0x{b:X2}, but haven't received echo"));

			return echoReceived;
		}

		/// <summary>
		/// Magnitudes above 265 V become NaN.
		/// </summary>
		private float LimitToValidVoltage(float value)
		{
			if (Math.Abs(value) > 265)
				return float.NaN;
			return value;
		}

		/// <summary>
		/// Length from the first byte: codes 4 to 8 are 10 bytes when bit 0x10 is set, else 8;
		/// codes 0 to 3 are 10 bytes when bit 0x20 is set, else 9; codes 9 and 44 are 7; any other
		/// code gives 0, which the caller treats as invalid.
		/// </summary>
		private int GetEventPacketLen(VSEventInfo eventInfo, BinaryQueue _receiveBuffer)
		{
			if (eventInfo.NativeCode >= 4 && eventInfo.NativeCode <= 8)
			{
				if ((((_receiveBuffer[0] & 0x10) >> 4) != 0))
					return 10;
				else
					return 8;
			}
			else if (eventInfo.NativeCode >= 0 && eventInfo.NativeCode <= 3)
			{
				if ((((_receiveBuffer[0] & 0x20) >> 5) != 0))
					return 10;
				else
					return 9;
			}
			else if (eventInfo.NativeCode == 9 || eventInfo.NativeCode == 44)
			{
				return 7;
			}

			return 0;
		}

		/// <summary>
		/// Assembles the result as a PQData with one record, one site and the Properties object
		/// from the list pass. Periodic samples are sorted by time and split into parallel time,
		/// RMS, minimum and maximum arrays on one voltage channel, and the interval count and stop
		/// time are overwritten from the samples; with no samples the last-sample lookup throws and
		/// MainLoopBody reports a MiscFailure.
		/// </summary>
		private void TransitionRecordReceived()
		{
			PQData pq = new PQData();
			pq.PQDataProperties.Author = Environment.UserName;
			pq.PQDataProperties.DateCreated = DateTime.Now;

			var rec = new PQDataSingleRecord();
			pq.PQDataRecords.Add(rec);

			rec.PQRecordProperties = _intermediateRecData.Properties;

			if (_stateData.Settings.Mode == VSMode.Periodics)
			{
				var samples = _samples;
				Introsort.Sort(samples, new VSSampleComparer());

				var time = samples.Select(s => s.Time).ToArray();
				var min = samples.Select(s => s.Min).ToArray();
				var max = samples.Select(s => s.Max).ToArray();
				var rms = samples.Select(s => s.Avg).ToArray();

				rec.PQRecordProperties.NumberOfIntervals = _samples.Count;
				rec.PQRecordProperties.ActualStopTime = _samples[_samples.Count - 1].Time;

				rec.PQTimeAxis = new PQTimeAxis(time);
				rec.PQTimeAxis.Representation = Representation.Types;

				var vc = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, 1));
				vc.AddMeasurement(new PQMeasurement(IntervalType.Cumulative, Unit.Volts, rms));
				vc.AddMeasurement(new PQMeasurement(IntervalType.RmsMin, Unit.Volts, min));
				vc.AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.Volts, max));

				var record = new PQRecord();
				rec.PQRecord = record; ;
				record.PQChannels.Add(vc);
			}
			else
			{
				//Order events by start time (because partial interrupt is 
				//inserted after the actual event, and all other events are inserted on register time)
				Utility.InsertionSort(_events, CompareByEventStartTime);

				//make sure we can see the event
				foreach (var evt in _events)
				{
					// Events with no end time or zero length are widened to 10 ms so they have a
					// visible duration.
					if (evt.EndTime == evt.StartTime || evt.EndTime == DateTime.MinValue)
					{
						evt.EndTime = evt.StartTime.AddMilliseconds(10);
					}
				}

				var record = new PQRecord();
				EnumerableHelper.AddRange(record.PQEventGroups, _events);
				rec.PQRecord = record;

				//generate PQ events
				var baseProcessor = new BaseEvents();
				baseProcessor.Process(rec);
			}

			PQSite site = new PQSite();
			pq.PQSites.Add(site);
			// Links the record properties to the site added to pq.PQSites.
			rec.PQRecordProperties.ActualSiteUsed = site;

			OnRecordDownloaded(new PQDataEventArgs(pq));
		}

		/// <summary>
		/// Used by the insertion sort so events come out in start-time order.
		/// </summary>
		private int CompareByEventStartTime(PQEvent a, PQEvent b)
		{
			return Comparer<DateTime>.Default.Compare(a.StartTime, b.StartTime);
		}

		/// <summary>
		/// Dumps up to the first 50 buffered bytes as hex together with the message; nothing is
		/// consumed, so callers still skip the bad bytes themselves.
		/// </summary>
		void LogError(string message)
		{
			var logSize = 50;
			if (logSize > _receiveBuffer.Length)
			{
				logSize = _receiveBuffer.Length;
			}
			Log.FlushHexData(this, _receiveBuffer.Peek(logSize), logSize, "Non fatal error while parsing: " + message);
		}

		/// <summary>
		/// Converts a two-byte raw reading: 0.8175 times the raw value, rounded, then multiplied by
		/// PN23 plus a correction that grows with distance from 230 V, (v - 230) / 111 times (PN23
		/// - PN12). E.g. raw 282 gives 230.5, rounded 231; with PN23 = PN12 = 1.0 the factor is 1,
		/// so 231 V.
		/// </summary>
		private float GetVoltage(byte[] packet, int offset)
		{
			ICalibConsts consts = _stateData.Consts;
			double voltage = Math.Round(0.8175 * _nativeMethods.BytesToDec(0, packet[offset], packet[offset + 1]));
			voltage = Math.Round(voltage * (
				consts.PN23 + ((voltage - 230) *
				((consts.PN23 - consts.PN12) / 111)))
				);
			return LimitToValidVoltage((float)voltage);
		}

		/// <summary>
		/// Times are three bytes of seconds, turned into a count by BytesToDec and added to
		/// ReferenceTime, so ReferenceTime must be decoded first.
		/// </summary>
		private DateTime GetTime(byte[] buff, int offset)
		{
			int totalSeconds = _nativeMethods.BytesToDec(buff[offset], buff[offset + 1], buff[offset + 2]);
			return _stateData.ReferenceTime.AddSeconds(totalSeconds);
		}

		public void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete)
		{
			throw new NotSupportedException("The method or operation is not supported by this hardware.");
		}

		protected virtual void OnRecordErasedError()
		{
			RecordErasedError?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnRecordErased(RecordsDeleteEventArgs e)
		{
			RecordErased?.Invoke(this, e);
		}

		/// <summary>
		/// Explicit interface member that forwards to Standby on this object.
		/// </summary>
		void IParser.Standby()
		{
			this.Standby();
		}

		#endregion

		/// <summary>
		/// Immutable values of one periodic interval; time stamp packets use zero for all three
		/// values.
		/// </summary>
		private class VSSample
		{
			private readonly DateTime _time;
			private readonly float _min;
			private readonly float _avg;
			private readonly float _max;

			public DateTime Time { get { return _time; } }
			public float Min { get { return _min; } }
			public float Avg { get { return _avg; } }
			public float Max { get { return _max; } }

			public VSSample(DateTime time, float min, float avg, float max)
			{
				_time = time;
				_min = min;
				_avg = avg;
				_max = max;
			}
		}

		private class VSSampleComparer : IComparer<VSSample>
		{
			private readonly Func<DateTime, DateTime, int> _compare = Comparer<DateTime>.Default.Compare;
			public int Compare(VSSample x, VSSample y)
			{
				return this._compare(x.Time, y.Time);
			}
		}


		#region PrivateMembers

		private readonly VoltScannerInstrumentProperties _props;
		private readonly PortWrapper _port;

		/// <summary>
		/// Filled by _port_DataReceived and consumed by the state handlers; its length also drives
		/// progress and the watchdog.
		/// </summary>
		readonly BinaryQueue _receiveBuffer = new BinaryQueue();
		private volatile VSUploadSettings _uploadSettings;
		/// <summary>
		/// Buffer length at the last pass that reset the watchdog.
		/// </summary>
		private volatile int _previousLength;

		private readonly Dictionary<ParserState, Action> _transitions = new Dictionary<ParserState, Action>();
		private readonly VoltScannerNativeMethods _nativeMethods = new VoltScannerNativeMethods();

		/// <summary>
		/// Header data from the record-list pass, kept for the record download and its decoders.
		/// </summary>
		private readonly VoltScannerStateData _stateData = new VoltScannerStateData();
		private readonly IntermediateData _intermediateRecData = new IntermediateData();

		private readonly List<VSSample> _samples = new List<VSSample>();
		private readonly List<PQEvent> _events = new List<PQEvent>();

		#endregion

		#region PrivateTypes

		/// <summary>
		/// Idle and Error are resting states; each of the others marks a step that waits for data
		/// or runs an exchange.
		/// </summary>
		protected enum ParserState
		{
			Idle,
			Error,

			RecListRequestSent,
			RecListEchoReceived,
			RecListReceived,
			PeriodicsRecordRequestSent,
			EventsRecordRequestSent,
			RecordReceived,

			SettingsUpload
		};

		#endregion

		#region PrivateProperties

		protected ParserState State { get; set; }

		#endregion
	}
}
