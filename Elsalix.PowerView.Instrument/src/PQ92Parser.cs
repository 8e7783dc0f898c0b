/*
 * Turns the byte stream from a PQ92-protocol instrument into a record list or into one downloaded
 * record, using a state machine. SingleStateTransition dispatches on State to one transition
 * method. That method tries to take a structure or raw values from ReceiveBuffer and sets the next
 * State on success; otherwise it leaves State unchanged, so the same step is retried on a later
 * call. A record list request has to run first, because a record download indexes
 * PqIntermediateDataList by StateData.CurrentRecordNo and takes its size, settings and channel
 * definitions from that entry. A download walks from REC_START through interval, waveform, event
 * or power log structures to REC_END, then checks the CRC, builds a PQData, runs post-processing
 * and raises OnRecordDownloaded, with StateData holding the counters, remaining length and running
 * CRC that all steps share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common.Fourier;
using static Elsalix.PowerView.Instrument.ParserResult;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Parser for the PQ92 instrument protocol
    /// </summary>
    class PQ92Parser : Parser
    {
        #region Constructors
        /// <summary>
        /// Constructor initializes state
        /// </summary>
        /// <param name="instProperties">Instument properties</param>
        /// <param name="port">Port over which instrument is communicating</param>
        public PQ92Parser(InstrumentProperties instProperties, PortWrapper port) : base(instProperties, port)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// Initializes the native data
        /// </summary>
        protected override void InitializeNativeData()
        {
            // The struct set created here supplies the REC_ENTRY, REC_SPEC, REC_START, interval,
            // waveform, event, power log and REC_END parsers that the transitions below fetch
            // through ParserStructs.
            ParserStructs = new PQ92Structs();
        }
        /// <summary>
        /// Invokes a transition method for the current state <seealso cref="State"/>
        /// </summary>
        protected override void SingleStateTransition()
        {
            // A state with no case here, such as Idle or Error, makes the call do nothing. Where
            // two states share a handler, they differ only in how the state was reached; the
            // handler branches on State where that difference matters, as
            // TransitionRecordListRequestStarted does.
            switch (State)
            {
                // Both list requests wait for the length info in the same handler; only the full
                // list request recomputes the number of expected items.
                case ParserState.RecordListRequestStarted:
                case ParserState.RecordListSingleEntryRequestStarted:
                    TransitionRecordListRequestStarted();
                    break;
                case ParserState.RecordListRequestLengthInfoReceived:
                    TransitionRecordListRequestLengthInfoReceived();
                    break;
                case ParserState.RecordListRecEntryWithoutRecSpecReceived:
                    TransitionRecordListRecEntryWithoutRecSpecReceived();
                    break;
                case ParserState.RecordListRequestDataReceived:
                    TransitionRecordListRequestDataReceived();
                    break;

                case ParserState.RecordRequestStarted:
                    TransitionRecordRequestStarted();
                    break;
                case ParserState.RecordRequestLengthInfoReceived:
                    TransitionRecordRequestLengthInfoReceived();
                    break;
                case ParserState.RecordIPsmpStarted:
                    TransitionRecordIPsmpStarted();
                    break;
                case ParserState.RecordIPstdStarted:
                    TransitionRecordIPstdStarted();
                    break;
                case ParserState.RecordIPextStarted:
                    TransitionRecordIPextStarted();
                    break;
                case ParserState.RecordIPstdHeaderReceived:
                // After each single IP the same handler runs again, so one IP_REC is parsed per
                // call until all channels of the interval are done.
                case ParserState.RecordIPsingleStdIpReceived:
                    TransitionRecordIPstdHeaderReceived();
                    break;
                case ParserState.RecordIPsimpleIpAllReceived:
                    TransitionRecordIPsimpleIpAllReceived();
                    break;
                case ParserState.RecordIPextHeaderReceived:
                // After each single extended IP the same handler runs again and parses a batch of
                // IP_REC_EXT structures per call.
                case ParserState.RecordIPsingleExtIpReceived:
                    TransitionRecordIPextHeaderReceived();
                    break;

                case ParserState.RecordWaveformStarted:
                    TransitionRecordWaveformStarted();
                    break;
                case ParserState.RecordWaveformHeaderReceived:
                    TransitionRecordWaveformHeaderReceived();
                    break;
                case ParserState.RecordWaveLastChannelReceived:
                    TransitionRecordWaveLastChannelReceived();
                    break;

                case ParserState.RecordTriggeredWaveformStarted:
                    TransitionRecordTriggeredWaveformStarted();
                    break;
                case ParserState.RecordTriggeredWaveformHeaderReceived:
                    TransitionRecordTriggeredWaveformHeaderReceived();
                    break;
                case ParserState.RecordTriggeredWaveLastChannelReceived:
                    TransitionRecordTriggeredWaveLastChannelReceived();
                    break;

                case ParserState.RecordIPEN50160Started:
                    TransitionRecordIPEN50160Started();
                    break;
                case ParserState.RecordIPEN50160HeaderReceived:
                // After each single EN50160 IP the same handler runs again, one structure per
                // call, until the interval's channels are complete.
                case ParserState.RecordIPEN50160SingleIpReceived:
                    TransitionRecordIPEN50160HeaderReceived();
                    break;

                case ParserState.RecordVoltageEventsStarted:
                    TransitionRecordVoltageEventsStarted();
                    break;

                case ParserState.RecordVoltageAlarmsStarted:
                    TransitionRecordVoltageAlarmsStarted();
                    break;

                // Reached from CheckForRecordEnd once REC_END has parsed; the CRC that follows it
                // is read here before the record is published.
                case ParserState.RecordRequestAllDataReceived:
                    TransitionRecordRequestAllDataReceived();
                    break;

                case ParserState.FlashDownloadStarted:
                    TransitionFlashDownloadStarted();
                    break;
                case ParserState.FlashDownloadFinished:
                    TransitionFlashDownloadFinished();
                    break;
            }
        }
        /// <summary>
        /// Checks if the condition is true, or if the timeout value has expired. Sleeps until the condition is true, but there's no error state present. 
        /// </summary>
        /// <param name="condition">Condition that needs to be true</param>
        /// <param name="timeoutMs">The timeout in milliseconds</param>
        /// <returns>True is the condition is met, false otherwise</returns>
        protected bool IsTrueWithTimeout(Func<bool> condition, int timeoutMs)
        {
            // The timeout becomes a count of 50 ms polls: 1000 ms gives 20 polls, about one
            // second, and any value below 50 gives zero polls, returning false without evaluating
            // the condition at all.
            int sleepTime = 50; // ms
            int idx = 0;

            timeoutMs = timeoutMs / sleepTime;

            // The wait also ends early when the parser is Idle or Error, so a finished or failed
            // download returns false at once instead of waiting out the timeout.
            while ((State != ParserState.Idle) && (State != ParserState.Error) && (idx++ < timeoutMs))
            {
                try
                {
                    if (condition())
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from the condition is logged and counted as the condition not
                    // being met; the method returns false immediately instead of polling again.
                    Log.WriteLine("Exception while waiting for condition");
                    Log.WriteException(this, ex);
                    return false;
                }

                System.Threading.Thread.Sleep(sleepTime);
            }

            return false;
        }
        #region Triggered record not in the PQ91
        /// <summary>
        /// Transition method that is invoked when RecordTriggeredWaveformStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordTriggeredWaveformStarted()
        {
            // Being virtual, the three triggered-waveform transitions can be overridden by a
            // derived parser; on this class a triggered transient record ends in
            // NotImplementedException thrown out of SingleStateTransition.
            throw new NotImplementedException("Triggered waveform not implemented for this instrument type");
        }

        /// <summary>
        /// Transition method that is invoked when RecordTriggeredWaveformHeaderReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordTriggeredWaveformHeaderReceived()
        {
            throw new NotImplementedException("Triggered waveform not implemented for this instrument type");
        }

        /// <summary>
        /// Transition method that is invoked when RecordTriggeredWaveLastChannelReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordTriggeredWaveLastChannelReceived()
        {
            throw new NotImplementedException("Triggered waveform not implemented for this instrument type");
        }
        #endregion
        /// <summary>
        /// Transition method that is invoked when FlashDownloadFinished state is entered
        /// </summary>
        protected virtual void TransitionFlashDownloadFinished()
        {
            // Flash download states fail the same way on this class, with NotImplementedException,
            // unless a derived parser overrides both transitions.
            throw new NotImplementedException("Flash download not implemented for this instrument type");
        }

        /// <summary>
        /// Transition method that is invoked when FlashDownloadStarted state is entered
        /// </summary>
        protected virtual void TransitionFlashDownloadStarted()
        {
            throw new NotImplementedException("Flash download not implemented for this instrument type");            
        }

        /// <summary>
        /// Transition method that is invoked when RecordListRequestStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordListRequestStarted()
        {
            // Until the connection reports the payload length, nothing is read and State stays as
            // it is, so this check repeats on each transition.
            if (LengthInfoReceived)
            {
                // The whole list payload length seeds both the remaining and the total expected
                // data counters for this response.
                StateData.RemainingDataLength = InstrumentConnection.ExpectedDataOrBlockLength;

                StateData.TotalExpectedData = StateData.RemainingDataLength;
                ushort singleEntrySize = ParserStructs.GetSingleRecordListItemLength();

                // no division losses are expected
                // should be checked on the PSC   
                int calculatedNumberOfItems = (int) (StateData.RemainingDataLength / (ulong)singleEntrySize);
                // The item count is the payload length divided by the fixed size of one record
                // list item, for example 480 bytes with 48-byte items gives 10 items.
                Log.DebugWriteLine(this, $"ReceivedDataLength={StateData.RemainingDataLength}, SingleEntrySize={singleEntrySize}, CalculatedNumberOfItems={calculatedNumberOfItems}");

                // did we receive what we expected
                if ((calculatedNumberOfItems * singleEntrySize) != StateData.RemainingDataLength)
                {
                    // A remainder means a partial item: 500 bytes with 48-byte items gives 10
                    // items, and 10 * 48 = 480 differs from 500, so a length error is raised and
                    // State is not advanced.
                    Log.DebugWriteLine(this, "Record List Request Parsing Error! ReceivedDataLength is not a multiple of expected SingleEntrySize");
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ExpectedLengthNotMutlipleOfSingleEntry));
                    return;
                }

                // record list response
                if (State == ParserState.RecordListRequestStarted)
                {
                    // A full list restarts the record index and the CRC, so entries are stored
                    // from slot 0 and the CRC covers only this response.
                    StateData.ExpectedNumberOfItems = calculatedNumberOfItems;
                    StateData.CurrentRecordNo = 0;
                    StateData.CalculatedCrc = 0;
                }
                else if (State == ParserState.RecordListSingleEntryRequestStarted)
                // single entry request
                {
                    // The single-entry path keeps ExpectedNumberOfItems and CurrentRecordNo
                    // exactly as StateData already holds them, so the entry is parsed into that
                    // slot; only the CRC restarts.
                    StateData.CalculatedCrc = 0; 

                    // do not update the expected number of items, shoud be always 1
                }

                // A new array is allocated on both paths, which discards the entries of any
                // earlier list; each slot is filled in by the next state.
                PqIntermediateDataList = new IntermediateData[StateData.ExpectedNumberOfItems];
                State = ParserState.RecordListRequestLengthInfoReceived;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordListRequestLengthInfoReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordListRequestLengthInfoReceived()
        {
            // Entries are read by alternating between this state and the REC_SPEC state; the index
            // moves on only after an entry's REC_SPEC has parsed, and reaching the expected count
            // ends the loop.
            if (StateData.CurrentRecordNo < StateData.ExpectedNumberOfItems)
            {
                NativeData recEntry = ParserStructs.GetRecEntry();

                // An existing slot is reused and a missing one is created, so a call retried after
                // a short read keeps filling the same object.
                if (PqIntermediateDataList.ToArray()[StateData.CurrentRecordNo] == null)
                {
                    PqIntermediateDataList[StateData.CurrentRecordNo] = new IntermediateData();
                }
                // PqIntermediateData is the current-entry reference that the REC_ENTRY parser
                // below and later record downloads work on.
                PqIntermediateData = PqIntermediateDataList[StateData.CurrentRecordNo];

                ParserResult recEntryParsingRes;
                
                // parse the REC_ENTRY
                recEntryParsingRes = recEntry.GetParserResult(ParserExceptionHandling.ThrowAllExceptions,
                                          ReceiveBuffer, StateData, PqIntermediateData);

                // Any returned result other than Success keeps this state, so the REC_ENTRY parse
                // is attempted again on the next call.
                if (recEntryParsingRes == ParserResult.Success)
                {
                    State = ParserState.RecordListRecEntryWithoutRecSpecReceived;
                    Log.DebugWriteLine(this, $"Successfully parsed REC_ENTRY for rec. {StateData.CurrentRecordNo}");
                }
            }
            else
            {
                // Reached when CurrentRecordNo equals the expected count; with zero items this
                // happens on the first call, going straight to the list CRC.
                Log.WriteLine(this, "Record list parsed completely");
                State = ParserState.RecordListRequestDataReceived;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordListRecEntryWithoutRecSpecReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordListRecEntryWithoutRecSpecReceived()
        {
            // REC_SPEC is parsed into the same slot as its REC_ENTRY, completing that entry; until
            // it succeeds State stays here.
            if (ParserStructs.GetRecSpec().GetParserResult(ParserExceptionHandling.ThrowAllExceptions,
                                                 ReceiveBuffer, StateData, PqIntermediateDataList[StateData.CurrentRecordNo]) == ParserResult.Success)
            {
                Log.DebugWriteLine(this, $"Successfully parsed REC_SPEC for rec. {StateData.CurrentRecordNo}{Environment.NewLine}{Environment.NewLine}");

                if(InstrumentConnection.CommunicationParameters.ForcePQPlusPlus)
                {
                    // With ForcePQPlusPlus set on the connection, the instrument parsed for this
                    // entry is replaced, so later downloads of this record use the forced
                    // instrument.
                    PqIntermediateDataList[StateData.CurrentRecordNo].InstrumentUsed = PQInstrument.GetForcedPQPlusPlus();
                }

                // Advancing only here means an entry counts once both of its halves have parsed.
                StateData.CurrentRecordNo++;

                State = ParserState.RecordListRequestLengthInfoReceived;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordListRequestDataReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordListRequestDataReceived()
        {
            ushort receivedCRC = 0;

            // With fewer than two bytes buffered nothing happens, and the CRC read is retried on
            // the next call.
            if (ReceiveBuffer.TryToDequeue(ref receivedCRC))
            {
                Log.DebugWriteLine(this, $"CalculatedCRC={StateData.CalculatedCrc:x4}, ReceivedCRC={receivedCRC:x4}");

                if (receivedCRC == StateData.CalculatedCrc)
                {
                    // Idle is set before the event is raised, so State is already Idle while the
                    // handlers of the list event run.
                    State = ParserState.Idle;

                    OnRecordListDownloaded(new RecordListDownloadedEventArgs(PqIntermediateDataList));
                }
                else
                {
                    Log.DebugWriteLine(this, "CRC error");
                    // On a CRC mismatch State is left as it is; the outcome is left to
                    // OnParsingError.
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CrcMismatch));
                }
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordRequestStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordRequestStarted()
        {
            if (LengthInfoReceived)
            {
                // The record to download is picked by StateData.CurrentRecordNo from the list
                // filled by an earlier record list request, which supplies its size, settings and
                // channel layout.
                PqIntermediateData = PqIntermediateDataList[StateData.CurrentRecordNo];

                // The same IntermediateData object serves every download of this record, so its
                // lists are cleared to keep alarms, scalars and events of an earlier download out
                // of this one.
                PqIntermediateData.ListOfAlarms.Clear();
                PqIntermediateData.ListOfScalarValues.Clear();
                PqIntermediateData.ListOfVEvents.Clear();

                // Every download fills its own new output record.
                PqDataSingleRecord = new PQDataSingleRecord();

                // TotalRecordSize from the record list sets the byte budget that
                // UpdateDataLengthAndCRC subtracts from as raw data is read.
                StateData.RemainingDataLength = (uint) PqIntermediateData.TotalRecordSize;

                StateData.TotalExpectedData = StateData.RemainingDataLength;
                StateData.CalculatedCrc = 0;

                State = ParserState.RecordRequestLengthInfoReceived;

                // The output record gets its properties through GetUniqueDeepCopy instead of
                // sharing the list entry's object; name and dates are set on that object at the
                // end.
                PqDataSingleRecord.PQRecordProperties = PqIntermediateData.Properties.GetUniqueDeepCopy();

                if (Log.DebuggingEnabled)
                {
                    Log.DebugWriteLine(this, $"Expected length = {StateData.RemainingDataLength}");

                    // The display number is only for the debug log; if computing it throws, the
                    // exception is swallowed and '??' is logged instead.
                    string displayRecordNameIdentifier = "??";
                    try
                    {
                        displayRecordNameIdentifier = InstrumentProperties.FromInstrument(PqIntermediateData.InstrumentUsed).GetDisplayRecordEntryNumber(PqIntermediateData);
                    }
                    catch(Exception)
                    {
                        // doesn't matter for our life
                    }

                    Log.DebugWriteLine(this, $"****** Record download request for record {StateData.CurrentRecordNo} (displayed as '{displayRecordNameIdentifier}' in list) ******");
                    Log.DebugWriteLine(this, $"Known data for this record follows:");

                    if (PqIntermediateData != null)
                    {
                        if (PqIntermediateData.Properties != null)
                        {
                            Log.LogStruct(this, typeof(PQRecordProperties), PqIntermediateData.Properties);
                        }
                        if (PqIntermediateData.Settings != null)
                        {
                            Log.LogStruct(this, typeof(PQRecordSetting), PqIntermediateData.Settings);
                        }

                        if(PqIntermediateData.ChannelDefinitions != null)
                        {
                            Log.LogStruct(this, typeof(PQChannelDefinition[]), PqIntermediateData.ChannelDefinitions);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordRequestLengthInfoReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordRequestLengthInfoReceived()
        {
            // Voltage event tables and alarm tables have no REC_START; they go straight to their
            // readers with an empty PQRecord to fill.
            if (PqIntermediateData.Properties.MainType == RecordMainType.VoltageEventTable)
            {
                PqDataSingleRecord.PQRecord = new PQRecord();

                State = ParserState.RecordVoltageEventsStarted;
                return;
            }

            if (PqIntermediateData.Properties.MainType == RecordMainType.AlarmTable)
            {
                PqDataSingleRecord.PQRecord = new PQRecord();

                State = ParserState.RecordVoltageAlarmsStarted;
                return;
            }

            // All other record types wait for REC_START; until it parses, State stays here.
            if (ParserStructs.GetRecStart().GetParserResult(ParserExceptionHandling.ThrowAllExceptions,
                                              ReceiveBuffer, StateData, PqIntermediateData,
                                              PqDataSingleRecord) == ParserResult.Success)
            {
                switch (PqIntermediateData.Properties.MainType)
                {
                    case RecordMainType.IP:
                        // Complexity selects the interval layout. Normal reads raw values for
                        // every interval with no header, Quick reads an IP_START and then
                        // per-channel IP_REC structures, and Extended does the same with the
                        // extended variants. An unknown complexity is logged and read as Quick.
                        switch(PqIntermediateData.Properties.RecordComplexity)
                        {
                            case RecordComplexity.Normal:
                                State = ParserState.RecordIPsmpStarted;
                                break;
                            case RecordComplexity.Quick:
                                State = ParserState.RecordIPstdStarted;
                                break;
                            case RecordComplexity.Extended:
                                State = ParserState.RecordIPextStarted;
                                break;
                            default:
                                Log.DebugWriteLine(this, $"Error, unknown IP channel complexity: {PqIntermediateData.Properties.RecordComplexity}");
                                State = ParserState.RecordIPstdStarted;
                                break;
                        }

                        break;
                    case RecordMainType.Transient:
                        // Triggered transients go to states whose handlers throw
                        // NotImplementedException in this class.
                        if (PqIntermediateData.Properties.IsRecordTriggered)
                        {
                            State = ParserState.RecordTriggeredWaveformStarted;
                        }
                        else
                        {
                            State = ParserState.RecordWaveformStarted;
                        }
                        break;
                    case RecordMainType.IPEn50160Standard:
                    case RecordMainType.IPStandardPLT:
                        State = ParserState.RecordIPEN50160Started;
                        break;
                    // Energy and log records are read as a sequence of voltage events and power
                    // log structures followed by REC_END, with no interval reader.
                    case RecordMainType.EnergyAndLog:
                        State = ParserState.RecordVoltageEventsStarted;
                        break;
                    default:
                        Log.DebugWriteLine(this, "Unsupported record type: " + PqIntermediateDataList[StateData.CurrentRecordNo].Properties.MainType.ToString());
                        // An unsupported type raises a parsing error while State remains at this
                        // step.
                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.DownloadingUnsupportedRecordType));
                        break;
                }

                // initialize the current indexes to zero for RecEnt
                StateData.CurrentChannelNo = 0;
                // The counters below are the indexes the interval, waveform and event readers use
                // for the new record body; they are reset on every path after REC_START, the
                // unsupported one included.
                StateData.CurrentEventNo = 0;
                StateData.CurrentSampleNo = 0;
                StateData.CurrentWaveformNo = 0;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPsmpStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordIPsmpStarted()
        {
            byte[] RawIpValues = null;
            // A Normal interval is one ushort per channel with no structure around it: 8 channels
            // give a 16-byte read per interval.
            int readSize = 2 * PqIntermediateData.ChannelDefinitions.Length;

            // Nothing is read until the whole interval is buffered, so an interval is consumed in
            // one call.
            if (ReceiveBuffer.TryToDequeue(ref RawIpValues, readSize))
            {
                if (StateData.CalculateSingleIpCrc == true)
                {
                    // A separate single-IP CRC is kept only when StateData asks for it, alongside
                    // the record CRC updated next.
                    NativeData.UpdateCRC(RawIpValues, ref StateData.SingleIpCrc);
                }

                // The bytes go into the running record CRC, and their count is subtracted from
                // RemainingDataLength.
                NativeData.UpdateDataLengthAndCRC(RawIpValues, ref StateData.CalculatedCrc, ref StateData.RemainingDataLength);

                ushort[] TmpIpArray = new ushort[PqIntermediateData.ChannelDefinitions.Length];
                // BlockCopy reinterprets the raw bytes in the platform's byte order, giving one
                // ushort per channel in channel-definition order.
                Buffer.BlockCopy(RawIpValues, 0, TmpIpArray, 0, readSize);

                for (int index = 0; index < PqIntermediateData.ChannelDefinitions.Length; index++)
                {
                    PQChannelDefinition channelDef = PqIntermediateData.ChannelDefinitions[index];
                    // Each value is processed for its quantity, interval type and sample number,
                    // then converted to a physical float with scaling derived from the record and
                    // the channel's quantity. The result is stored at the channel index,
                    // measurement 0, sample CurrentSampleNo.
                    TmpIpArray[index] = StateData.Scaling.ProcessIpValue(TmpIpArray[index], PqIntermediateData, channelDef.QuantityInfo,
                                                                         channelDef.GetIntervalType(PqIntermediateData, 0), StateData.CurrentSampleNo);

                    float scaledValue = StateData.Scaling.ConvertToActualIpValue(TmpIpArray[index], ScalingData.FromIntermediateData(PqIntermediateData, channelDef.QuantityInfo));

                    PqDataSingleRecord.AddSingleIpValue(index, 0, StateData.CurrentSampleNo, scaledValue);                    
                }
                // Streaming intervals carry no start struct: each interval's time follows from the record start.
                PqDataSingleRecord.AddSingleIpCommonAxisDataItem(StateData.CurrentSampleNo,
                    PqIntermediateData.Properties.ActualStartTime.AddSeconds(StateData.CurrentSampleNo * PqIntermediateData.Settings.IntervalDuration));

                // The counter moves on after the time stamp, so sample 3 with an IntervalDuration
                // of 600 is stamped at ActualStartTime plus 1800 s.
                StateData.CurrentSampleNo += 1;

                if (StateData.CurrentSampleNo < PqIntermediateData.Properties.NumberOfIntervals)
                {
                    // Setting the same state again makes the next call read the next interval,
                    // until the record's NumberOfIntervals has been read.
                    State = ParserState.RecordIPsmpStarted;
                }
                else
                {
                    State = ParserState.RecordIPsimpleIpAllReceived;
                }
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPsimpleIpAllReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordIPsimpleIpAllReceived()
        {
            // After the last raw interval only REC_END is checked, passing ThrowAllExceptions; on
            // success State moves on to the CRC step.
            CheckForRecordEnd(ParserExceptionHandling.ThrowAllExceptions, State);
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPstdStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordIPstdStarted()
        {
            // The parse tolerates a missing cookie: CookieNotFound means the next structure is not
            // an IP_START, so the other possible structures are tried rather than failing.
            var result = ParserStructs.GetIpStart().GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie,
                                             ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (result == ParserResult.Success)
            {
                State = ParserState.RecordIPstdHeaderReceived;
                return;
            }

            if (result == ParserResult.CookieNotFound)
            {
                CheckForAllOtherStructs();
                return;
            }
        }

        /// <summary>
        /// Check for the events flags response from the PSC library
        /// </summary>
        protected virtual void CheckForAllOtherStructs()
        {
            // Optional structures are tried in this order: voltage events, alarms, power log and
            // then REC_END. A check runs only when the one before it returned CookieNotFound, so
            // any other result, such as too little data, stops the chain and the same state
            // retries later.
            var cookieCheckResult = ParserResult.Success;

            cookieCheckResult = CheckForVEvents(ParserExceptionHandling.ThrowAllExceptCookie, State);
            if (cookieCheckResult == ParserResult.CookieNotFound)
            {
                // CheckForVAlarms returns CookieNotFound in this class, so this step passes
                // straight on to the power log check.
                cookieCheckResult = CheckForVAlarms(ParserExceptionHandling.ThrowAllExceptCookie, State);
            }
            if (cookieCheckResult == ParserResult.CookieNotFound)
            {
                cookieCheckResult = CheckForPowLogEn(ParserExceptionHandling.ThrowAllExceptCookie, State);
            }
            if (cookieCheckResult == ParserResult.CookieNotFound)
            {
                // REC_END is checked last, and is the only check in the chain that passes
                // ThrowAllExceptions instead of ThrowAllExceptCookie.
                CheckForRecordEnd(ParserExceptionHandling.ThrowAllExceptions, State);
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPextStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordIPextStarted()
        {
            // Same pattern as the quick IP start: an extended interval header moves on to its
            // channels, and a missing cookie tries events, alarms, power log and REC_END.
            var result = ParserStructs.GetIpStartExt().GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie,
                                             ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (result == ParserResult.Success)
            {
                State = ParserState.RecordIPextHeaderReceived;
            }

            else if (result == ParserResult.CookieNotFound)
            {
                CheckForAllOtherStructs();
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPstdHeaderReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordIPstdHeaderReceived()
        {
            // A short-circuit chain: each check runs only if the one before found no cookie, so
            // IP_REC comes first, then events, alarms and last the power log, which passes
            // ThrowAllExceptions. REC_END is not tried in this state; it is reached from
            // RecordIPstdStarted.
            if (ParseSingleIntervalIpRecStd() == ParserResult.CookieNotFound
                && CheckForVEvents(ParserExceptionHandling.ThrowAllExceptCookie, State) == ParserResult.CookieNotFound
                && CheckForVAlarms(ParserExceptionHandling.ThrowAllExceptCookie, State) == ParserResult.CookieNotFound)
            {
                CheckForPowLogEn(ParserExceptionHandling.ThrowAllExceptions, State);
            }
        }

        /// <summary>
        /// Parses a single IP structure or the starting Rec_Mid structure (these patterns are the same)
        /// </summary>
        /// <returns>The parser result</returns>
        protected virtual ParserResult ParseSingleIntervalIpRecStd()
        {
            // One IP_REC is parsed per call; after a success, StateData.CurrentChannelNo is
            // compared with the channel count to decide whether the interval is complete.
            ParserResult res = ParserStructs.GetIpRec().GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie,
                                   ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (res == ParserResult.Success)
            {
                // Once CurrentChannelNo equals the channel count, the interval is complete. For
                // example, with 4 channels, after the IP_REC that leaves the counter at 4, State
                // returns to RecordIPstdStarted for the next IP_START, the sample index advances
                // and the channel index restarts at 0.
                if (StateData.CurrentChannelNo == PqIntermediateData.ChannelDefinitions.Length)
                {
                    // prepare to parse the single IP structure
                    State = ParserState.RecordIPstdStarted;
                    StateData.CurrentSampleNo++;
                    StateData.CurrentChannelNo = 0;
                    return res;
                }

                // Otherwise the interval continues; this state maps to the same handler, so the
                // next IP_REC is read on the next call.
                State = ParserState.RecordIPsingleStdIpReceived;
            }

            return res;
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPextHeaderReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordIPextHeaderReceived()
        {
            // When no IP_REC_EXT cookie is found, the whole chain of other structures, REC_END
            // included, is tried.
            if (ParseSingleIntervalIpRecExt() == ParserResult.CookieNotFound)
            {
                CheckForAllOtherStructs();
            }
        }

        /// <summary>
        /// Parses a single IP structure or the starting Rec_Mid structure (these patterns are the same)
        /// </summary>
        /// <returns>The parser result</returns>
        protected virtual ParserResult ParseSingleIntervalIpRecExt()
        {
            // One call's batch is capped at the channel count, at most 200 and at least 1: 3
            // channels give 3, 500 channels give 200 and 0 channels give 1.
            int maxItemsToParse = 200;

            if (maxItemsToParse >= PqIntermediateData.ChannelDefinitions.Length)
            {
                maxItemsToParse = PqIntermediateData.ChannelDefinitions.Length;
            }

            if (maxItemsToParse < 1)
            {
                maxItemsToParse = 1;
            }
            int itemIndex = 0;
            NativeData deserializeStruct = ParserStructs.GetIpRecExt();

            ParserResult res = ParserResult.Success;

            // The loop runs while parses succeed, the cap allows it, the interval is not complete
            // and no error is flagged. Because of the post-increment the body can run cap plus one
            // times, so with 3 channels a fourth pass can reach the interval-complete branch.
            while (res == ParserResult.Success && itemIndex++ <= maxItemsToParse
                   && State != ParserState.RecordIPextStarted && IsError == false)
            {
                if (StateData.CurrentChannelNo == PqIntermediateData.ChannelDefinitions.Length)
                {
                    // prepare to parse the single IP structure
                    State = ParserState.RecordIPextStarted;
                    StateData.CurrentSampleNo++;
                    StateData.CurrentChannelNo = 0;
                    break;
                }

                // State is set before the parse, so a short-data or missing-cookie return leaves
                // the parser in a state that calls this method again.
                State = ParserState.RecordIPsingleExtIpReceived;


                res = deserializeStruct.GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie, ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

                if (res == ParserResult.Success)
                {
                    // The watchdog restarts for every parsed structure rather than once per call,
                    // so a long batch keeps it fed.
                    ResetWatchdogTimer();
                }
            }

            if (itemIndex > 1)
            {
                Log.DebugWriteLine(this, nameof(ParseSingleIntervalIpRecExt), " managed to deserialize ", (itemIndex - 1).ToString(), " items");
            }

            return res;
        }

        /// <summary>
        /// Transition method that is invoked when RecordWaveformStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordWaveformStarted()
        {
            // WF_START has to parse before any channel samples are read; until it does, State
            // stays here.
            if (ParserStructs.GetWfStart().GetParserResult(ParserExceptionHandling.ThrowAllExceptions,
                                             ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord) == ParserResult.Success)
            {
                    State = ParserState.RecordWaveformHeaderReceived;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordWaveformHeaderReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordWaveformHeaderReceived()
        {
            byte[] WaveformWithoutHeaders = null;
            // Each channel holds NumberOfIntervals 16-bit samples: 1024 samples need a 2048-byte
            // read, taken in one piece or not at all.
            int readSize = (int)(2 * PqIntermediateData.Properties.NumberOfIntervals);

            // The channel bound is checked first, so no bytes are taken once every channel has
            // been read.
            if (StateData.CurrentChannelNo < PqIntermediateData.ChannelDefinitions.Length
                && ReceiveBuffer.TryToDequeue(ref WaveformWithoutHeaders,
                                              (int)(2 * PqIntermediateData.Properties.NumberOfIntervals)))
            {
                NativeData.UpdateDataLengthAndCRC(WaveformWithoutHeaders, ref StateData.CalculatedCrc, ref StateData.RemainingDataLength);

                short[] Waveform = new short[PqIntermediateData.Properties.NumberOfIntervals];
                // The bytes are reinterpreted as signed 16-bit samples in the platform's byte
                // order before scaling to actual values.
                Buffer.BlockCopy(WaveformWithoutHeaders, 0, Waveform, 0, readSize);

                PQChannelDefinition channelDef = PqIntermediateData.ChannelDefinitions[StateData.CurrentChannelNo];

                if (PqIntermediateData.Settings.WiringConfiguration != WiringConfiguration.Medium || channelDef.QuantityInfo.PhaseNumber != 0) // skip ref neutral WFs for medium wire
                {
                    // convert and add the channel
                    PqDataSingleRecord.SetMeasurement(StateData.Scaling.ConvertToActualWfValue(Waveform,
                                                    ScalingData.FromIntermediateData(PqIntermediateData, channelDef.QuantityInfo),
                                                    channelDef.ConversionConstants, PqIntermediateData.ListOfScalarValues), channelDef);
                }

                // The channel counter advances for skipped neutral channels as well, since their
                // bytes were consumed, which keeps later channels aligned with their definitions.
                StateData.CurrentChannelNo++;

                if (StateData.CurrentChannelNo < PqIntermediateData.ChannelDefinitions.Length)
                {
                    State = ParserState.RecordWaveformHeaderReceived;
                    return;
                }
                else
                {
                    State = ParserState.RecordWaveLastChannelReceived;
                }

            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordWaveLastChannelReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordWaveLastChannelReceived()
        {
            // After the last channel only REC_END is checked; on success the CRC step follows.
            CheckForRecordEnd(ParserExceptionHandling.ThrowAllExceptions, State);
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPEN50160Started state is entered
        /// </summary>
        protected virtual void TransitionRecordIPEN50160Started()
        {

            // Same pattern as the other interval starts: a found EN50160 header moves on to its
            // channels, and a missing cookie tries events, alarms, power log and REC_END.
            var result = ParserStructs.GetIpStartEN50160().GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie,
                                             ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);
            if (result == ParserResult.Success)
            {
                State = ParserState.RecordIPEN50160HeaderReceived;
                return;
            }

            else if (result == ParserResult.CookieNotFound)
            {
                CheckForAllOtherStructs();
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordIPEN50160HeaderReceived state is entered
        /// </summary>
        protected virtual void TransitionRecordIPEN50160HeaderReceived()
        {
            ParserResult ipRecEN50160Result;

            ipRecEN50160Result = ParserStructs.GetIpRecEN50160().GetParserResult(ParserExceptionHandling.ThrowAllExceptCookie,
                                   ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (ipRecEN50160Result == ParserResult.Success)
            {
                // The completion rule matches the quick IP path: after the structure that brings
                // the channel counter to the channel count, State returns to
                // RecordIPEN50160Started for the next interval header, the sample index advances
                // and the channel index resets.
                if (StateData.CurrentChannelNo == PqIntermediateData.ChannelDefinitions.Length)
                {
                    // prepare to parse the single IP structure
                    State = ParserState.RecordIPEN50160Started;
                    StateData.CurrentSampleNo++;
                    StateData.CurrentChannelNo = 0;
                    return;
                }

                State = ParserState.RecordIPEN50160SingleIpReceived;
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordVoltageEventsStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordVoltageEventsStarted()
        {
            // Events are read until none is found; only then is REC_END tried, passing
            // ThrowAllExceptions.
            if (CheckForVEvents(ParserExceptionHandling.ThrowAllExceptCookie, State) == ParserResult.CookieNotFound)
            {
                CheckForRecordEnd(ParserExceptionHandling.ThrowAllExceptions, State);
            }
        }

        /// <summary>
        /// Transition method that is invoked when RecordVoltageAlarmStarted state is entered
        /// </summary>
        protected virtual void TransitionRecordVoltageAlarmsStarted()
        {
            // This class reports no alarms, so REC_END is checked next without failing on a
            // missing cookie. If that cookie is also missing, the CRC step runs directly from
            // here, without the state being set to RecordRequestAllDataReceived.
            if (CheckForVAlarms(ParserExceptionHandling.ThrowAllExceptCookie, State) == ParserResult.CookieNotFound)
            {
                if (CheckForRecordEnd(ParserExceptionHandling.ThrowAllExceptCookie, State) == ParserResult.CookieNotFound)
                {
                    TransitionRecordRequestAllDataReceived();
                }
            }
        }

        /// <summary>
        /// Checks for voltage event structures, repeatedly while they are found when the cookie is not required
        /// </summary>
        /// <param name="parserExceptionHandling">The desired way of exception handling</param>
        /// <param name="lastState">The last state of the parser</param>
        /// <returns>The parser result</returns>
        protected virtual ParserResult CheckForVEvents(ParserExceptionHandling parserExceptionHandling, ParserState lastState)
        {
            // Only the cookie-tolerant mode loops; any other handling mode checks exactly one
            // event.
            if (parserExceptionHandling != ParserExceptionHandling.ThrowAllExceptCookie)
            {
                return CheckForSingleVEvent(parserExceptionHandling, lastState);
            }

            var parserResult = ParserResult.Success;

            // Limit the number of iterations
            var maxIterations = 40;
            var currentIteration = 0;
            // At most 40 events are read per call; the loop also stops if State becomes Idle or
            // Error.
            while (parserResult == ParserResult.Success && currentIteration++ < maxIterations && State != ParserState.Idle && State != ParserState.Error)
            {
                parserResult = CheckForSingleVEvent(parserExceptionHandling, lastState);
            }

            // A missing cookie after at least one event means the events ran out, so the call
            // reports Success. No event gives CookieNotFound with currentIteration 1, while two
            // events and then none give Success with currentIteration 3. Hitting the limit of 40
            // also returns Success, and the next call continues from there.
            if (parserResult == ParserResult.CookieNotFound && currentIteration > 1)
            {
                parserResult = ParserResult.Success;
            }

            return parserResult;
        }

        /// <summary>
        /// Check for the voltage events response from the PSC library
        /// </summary>
        /// <param name="parserExceptionHandling">The desired way of exception handling</param>
        /// <param name="lastState">The last state of the parser</param>
        /// <returns>The parser result</returns>
        protected virtual ParserResult CheckForSingleVEvent(ParserExceptionHandling parserExceptionHandling, ParserState lastState)
        {
            var result = ParserStructs.GetRecVEvent().GetParserResult(parserExceptionHandling, ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (result == ParserResult.Success)
            {
                // Success puts State back to lastState, the state the caller ran in, so the
                // caller's sequence continues on the next call.
                State = lastState;
            }

            return result;
        }

        /// <summary>
        /// Check for the voltage alarms; this instrument sends none
        /// </summary>
        /// <param name="parserExceptionHandling">The desired way of exception handling</param>
        /// <param name="parserState">The last state of the parser</param>
        /// <returns>Always CookieNotFound</returns>
        protected virtual ParserResult CheckForVAlarms(ParserExceptionHandling parserExceptionHandling, ParserState parserState)
        {
            // CookieNotFound is returned unconditionally, so every alarm check in the chains above
            // hands on to the next structure.
            return CookieNotFound;
        }

        /// <summary>
        /// Check for the power log response from the PSC library
        /// </summary>
        /// <param name="parserExceptionHandling">The desired way of exception handling</param>
        /// <param name="lastState">The last state of the parser</param>
        /// <returns>The parser result</returns>
        protected virtual ParserResult CheckForPowLogEn(ParserExceptionHandling parserExceptionHandling, ParserState lastState)
        {
            var result = ParserStructs.GetPowLogEn().GetParserResult(parserExceptionHandling, ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            if (result == ParserResult.Success)
            {
                // As with events, a parsed power log puts State back to the caller's state.
                State = lastState;
            }

            return result;
        }

        /// <summary>
        /// Checks for the CRC of the current data
        /// </summary>
        /// <param name="parserExceptionHandling">How to handle the exceptions</param>
        /// <param name="lastState">The state to set as the current state when the cookie is found or Success is returned</param>
        /// <returns>The result of the internal cookie check</returns>
        protected virtual ParserResult CheckForRecordEnd(ParserExceptionHandling parserExceptionHandling,
                                           ParserState lastState)
        {
            Log.DebugWriteLine(this, "CheckForRecordEnd");

            // State changes only on Success; any other result leaves the caller's state in place
            // and is passed back for the caller's chain.
            var res = ParserStructs.GetRecEnd().GetParserResult(parserExceptionHandling,
                                  ReceiveBuffer, StateData, PqIntermediateData, PqDataSingleRecord);

            Log.DebugWriteLine(this, "CheckForRecordEnd parser result = ", res.ToString());

            if (res == ParserResult.Success)
            {
                // REC_END found, download is complete if the CRC matches

                State = ParserState.RecordRequestAllDataReceived;
                Log.DebugWriteLine(this, "CheckForRecordEnd - REC_END structure parsed");
            }

            return res;
        }

        /// <summary>
        /// Reads the record CRC and compares it to the calculated one or to the accepted constant values
        /// </summary>
        /// <returns>Success if the CRC is accepted, CookieNotFound on mismatch, NotEnoughDataForCookie if no CRC is available yet</returns>
        protected virtual ParserResult CrcCheckPassed()
        {
            // Besides the CRC computed over the record, the two fixed values below are also
            // accepted as a valid received CRC.
            const ushort constantCrc = 0x0C4D;
            const ushort alternativeConstantCrc = 0xC1CE;

            ushort receivedCrc = 0;

            // The 16-bit CRC that follows REC_END is read here; if it is not buffered yet,
            // NotEnoughDataForCookie lets the caller retry.
            if (ReceiveBuffer.TryToDequeue(ref receivedCrc))
            {
                if (receivedCrc == constantCrc || receivedCrc == alternativeConstantCrc || receivedCrc == StateData.CalculatedCrc)
                {
                    return ParserResult.Success;
                }

                Log.WriteLine(this, $"Constant CRC={constantCrc:x4}, Expected Actual CRC={StateData.CalculatedCrc:x4}, Received CRC={receivedCrc:x4}");
                Log.WriteLine(this, "CRC error");
                // A mismatch raises a parsing error and returns CookieNotFound, which
                // TransitionRecordRequestAllDataReceived treats as not passed.
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CrcMismatch));
                return ParserResult.CookieNotFound;
            }

            return ParserResult.NotEnoughDataForCookie;
        }



        #region Private helpers for adding channels
        /// <summary>
        /// Adds the interval flags as one unitless F10sEventFlags channel on phase A with one
        /// sample per flag value; null or empty flags add nothing.
        /// </summary>
        private void AddIpFlagsChannel(IntermediateData pqIntermediateData, PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqIntermediateData.IpFlags == null || pqIntermediateData.IpFlags.Count == 0)
            {
                return;
            }

            // Each flag is cast to int and then to float, so a flag value of 5 becomes 5.0f.
            var convertedSamples = pqIntermediateData.IpFlags.Select(i => Convert.ToSingle((int)i)).ToArray();

            PQMeasurement measurement = new PQMeasurement(IntervalType.Nreg, Unit.None, convertedSamples);
            PQChannel chan = new PQChannel(new QuantityInfo(QuantityType.F10sEventFlags, PhaseType.A), measurement);

            pqDataSingleRecord.PQRecord.AddChannel(chan);
        }

        /// <summary>
        /// Builds one FlickerPST channel for each phase that has any Pinst, Psh or FlickerPLT
        /// channel. Its samples are bit masks of flicker overflow flags, not flicker values: each
        /// sample starts at 0 and gains 1, 2 or 4 for every one of those quantities whose overflow
        /// flag is set at that index.
        /// </summary>
        private void ProcessFlickerTrend(IntermediateData intermediateData, PQDataSingleRecord pqDataSingleRecord)
        {
            // Trend flicker is not supported for snapshot poly files
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                return;
            }

            var flickerQuantities = new List<QuantityType> { QuantityType.Pinst, QuantityType.Psh, QuantityType.FlickerPLT };

            // Phase numbers 0 to 3 are scanned, four passes, each adding at most one trend
            // channel.
            for (var phaseNo = 0; phaseNo <= 3; phaseNo++)
            {
                var flickerChannels = pqDataSingleRecord.PQRecord.GetChannels(qInfo => qInfo.PhaseNumber == phaseNo && flickerQuantities.Contains(qInfo.QuantityType));

                if (flickerChannels.Count > 0)
                {
                    // The new channel takes the quantity info of the first matched channel, with
                    // the quantity type switched to FlickerPST.
                    PQChannel flickerTrendChannel =
                        new PQChannel(flickerChannels[0].QuantityInfo.SetQuantityType(QuantityType.FlickerPST));

                    foreach (PQChannel channel in flickerChannels)
                    {
                        foreach (PQMeasurement flickerMeasurement in channel.GetAllMeasurements())
                        {
                            var intervalType = flickerMeasurement.IntervalType;

                            var foundMeasurements = flickerTrendChannel.GetMeasurements(intervalType);
                            PQMeasurement flickerTrend;
                            // There is one trend measurement per interval type; it is created
                            // zero-filled at the length of the first source measurement of that
                            // type and reused for the later quantities.
                            if (foundMeasurements.Count == 0)
                            {
                                flickerTrend = new PQMeasurement(intervalType, flickerMeasurement.UnitInfo, new float[flickerMeasurement.AsArray.Length]);
                                flickerTrendChannel.AddMeasurement(flickerTrend);
                            }
                            else
                            {
                                flickerTrend = foundMeasurements[0];
                            }

                            float[] currFlicker = flickerMeasurement.AsArray;
                            float[] pstTrendArray = flickerTrend.AsArray;
                            var flagValue = GetFlickerFlagValue(flickerMeasurement.QuantityInfo);

                            // Example: at index i, with Pinst and FlickerPLT flagged and Psh not,
                            // the trend sample becomes 1 + 4 = 5.
                            for (int i = 0; i < currFlicker.Length; i++)
                            {
                                if (intermediateData.IsFlickerOverflowFlagSet(i, flickerMeasurement.QuantityInfo, intervalType))
                                {
                                    pstTrendArray[i] += flagValue;
                                }
                            }
                        }
                    }

                    // The channel is added, and feature values are computed only after all flags
                    // have been summed, once per measurement.
                    pqDataSingleRecord.PQRecord.AddChannel(flickerTrendChannel);
                    foreach (var flickerTrendChannelMeasurement in flickerTrendChannel.GetAllMeasurements())
                    {
                        flickerTrendChannelMeasurement.CalculateFeatureValues();
                    }
                }
            }
        }

        /// <summary>
        /// Distinct powers of two keep the flags of different quantities separable in the summed
        /// trend; any other quantity adds 512.
        /// </summary>
        private int GetFlickerFlagValue(QuantityInfo quantityInfo)
        {
            switch (quantityInfo.QuantityType)
            {
                case QuantityType.Pinst:
                    return 1; // 2^0
                case QuantityType.Psh:
                    return 2; // 2^1
                case QuantityType.FlickerPLT:
                    return 4; // 2^2
                default:
                    return 1 << 9; // 2^9 saturation
            }
        }

        /// <summary>
        /// This is the final step of a record download, and nothing happens until the CRC passes.
        /// With too little data it is retried; on a mismatch the error has already been raised in
        /// CrcCheckPassed and State stays here. On success the record is assembled into a new
        /// PQData holding one instrument, one settings entry, one site and this record, then
        /// post-processed and published.
        /// </summary>
        protected virtual void TransitionRecordRequestAllDataReceived()
        {
            if (CrcCheckPassed() == ParserResult.Success)
            {
                // add single data from single record to list of PQDataSingleRecord
                PQData pqData = new PQData();

                // The instrument is stamped with the connection type actually used for this
                // download.
                PqIntermediateData.InstrumentUsed.LastConnectionType = Elsalix.PowerView.Common.EnumHelper<ConnectionType>.ToString(InstrumentConnection.CommunicationParameters.ActualCommunicationType);
                pqData.PQInstruments.Add(PqIntermediateData.InstrumentUsed);
                pqData.PQRecordSettings.Add(PqIntermediateData.Settings);

                // add dummies - smome fields might not be filled correctly
                PQSite site1 = new PQSite();
                // A new, empty site is added so that the record properties have a site to
                // reference.
                pqData.PQSites.Add(site1);

                PQRecordProperties recordProperty = PqDataSingleRecord.PQRecordProperties;
                recordProperty.Name = PqIntermediateData.Name;

                // The properties point at the objects held in this PQData, so the record and its
                // collections refer to the same instances.
                recordProperty.ActualInstrumentUsed = pqData.PQInstruments[0];
                recordProperty.ActualSettingsUsed = pqData.PQRecordSettings[0];
                recordProperty.ActualSiteUsed = pqData.PQSites[0];
                recordProperty.ActualSubSiteUsed = null;

                // for now set differnt user, but - should usr from PQ92 be the recorded by and downloaded by?
                recordProperty.RecordedBy = Environment.UserName;
                recordProperty.DownloadedBy = Environment.UserName;

                // Both dates are set to the local time at which the download finished.
                recordProperty.DateDownloaded = DateTime.Now;
                recordProperty.DateCreated = DateTime.Now;

                // EN50160 data parsed during the download replaces the record's voltage quality
                // data; otherwise the existing object is kept and only its standard is set to the
                // default for this record.
                if (PqIntermediateData.En50160data != null && PqDataSingleRecord.PQRecord != null)
                {
                    PqDataSingleRecord.PQRecord.PQVoltageQualityData = PqIntermediateData.En50160data;
                }
                else
                {
                    PqDataSingleRecord.PQRecord.PQVoltageQualityData.PQStandard = CriteriaProviderFactory.GetDefaultAnalysisStandard(PqDataSingleRecord);
                }


                // The events and scalars gathered in PqIntermediateData during this download are
                // copied into the output record.
                foreach (PQEvent vEvent in PqIntermediateData.ListOfVEvents)
                {
                    PqDataSingleRecord.PQRecord.PQEventGroups.Add(vEvent);
                }

                if (PqDataSingleRecord.PQRecord != null)
                {
                    foreach (var scalar in PqIntermediateData.ListOfScalarValues)
                    {
                        PqDataSingleRecord.PQRecord.AddScalar(scalar);
                    }
                }

                #region 10S_INTERVAL
                // This runs only when 10-second frequency values were collected. They become a
                // phase A F10s channel with the default unit, and the matching event flags become
                // a unitless channel, both on the voltage quality data.
                if (PqDataSingleRecord.PQRecord.PQVoltageQualityData != null && PqIntermediateData.Frequency10SBuffer.Count > 0)
                {
                    var qType = QuantityType.F10s;
                    var measurement = new PQMeasurement(IntervalType.Nreg, PQConversion.GetDefaultUnit(qType), PqIntermediateData.Frequency10SBuffer.ToArray());
                    
                    PqDataSingleRecord.PQRecord.PQVoltageQualityData.Frequency10sIntervals = new PQChannel(new QuantityInfo(qType, PhaseType.A), measurement);

                    // Event flags for freq 10S intervals
                    var measEventFlags = new PQMeasurement(IntervalType.Nreg, Unit.None, PqIntermediateData.Freq10EventFlags.Select(Convert.ToSingle).ToArray());
                    PqDataSingleRecord.PQRecord.PQVoltageQualityData.Frequency10sEventFlags = new PQChannel(new QuantityInfo(QuantityType.F10sEventFlags, PhaseType.A), measEventFlags);
                }
                #endregion

                #region Sweep results
                if (PqIntermediateData.Has3SSignalingFrequencyCounters)
                {
                    var qType = QuantityType.Signaling3sOverLimitCounter;

                    // 3S Signaling test result with flags
                    var phaseType = PqIntermediateData.Settings.PhaseType;

                    var existingFlagChannels = PqDataSingleRecord.PQRecord.GetChannels(QuantityType.Flags);

                    // Six counter channels are added, for signaling indexes 1 and 2, each on
                    // phases 1 to 3; for example, signaling index 2 on phase 3 takes
                    // GetSignalingCounterArray(2, 3).
                    for (int sigIndex = 1; sigIndex <= 2; sigIndex++)
                    {
                        for (int i = 1; i <= 3; i++)
                        {
                            // add a signaling frequency event channels
                            var countersArray = PqIntermediateData.GetSignalingCounterArray(sigIndex, i);
                            var counterQInfo = new QuantityInfo(qType, PhaseType.Phase, i, new AdditionalQuantityInfo(0, index: sigIndex));

                            // If a flags channel with the same signaling index already exists, its
                            // additional info replaces the default one, so the counters and the
                            // flags share it.
                            var flagsChannel = existingFlagChannels.FirstOrDefault(c => c.QuantityInfo.AdditionalInfo.SignalingIndex == sigIndex);
                            if (flagsChannel != null)
                            {
                                counterQInfo = counterQInfo.SetAdditionalInfo(flagsChannel.QuantityInfo.AdditionalInfo);
                            }
                            
                            var measounterQtyTest = new PQMeasurement(IntervalType.Nreg, PQConversion.GetDefaultUnit(qType), countersArray.Select(sample => (float)sample).ToArray());
                            var counterTestChannel = new PQChannel(counterQInfo, measounterQtyTest);

                            PqDataSingleRecord.PQRecord.PQChannels.Add(counterTestChannel);
                        }
                    }                    
                }
                #endregion

                #region Snapshot neutral channel removal
                // For waveform snapshots on Medium wiring, channels with phase number 0 and a
                // phase type other than A are removed, matching the neutral waveforms skipped
                // while reading.
                if (PqDataSingleRecord.IsRecordWaveformSnapshot)
                { 
                    if (PqIntermediateData.Settings.WiringConfiguration == WiringConfiguration.Medium)
                    {
                        PqDataSingleRecord.PQRecord.GetChannels(qInfo => qInfo.PhaseType != PhaseType.A && qInfo.PhaseNumber == 0)
                            .ExecuteForAll(channelToRemove =>
                            {
                                PqDataSingleRecord.PQRecord.RemoveChannel(channelToRemove); 
                            });
                    }
                }
                #endregion

                // Flicker trend and IP flags are added after all other channels exist, since the
                // flicker trend looks up existing channels in the record.
                ProcessFlickerTrend(PqIntermediateData, PqDataSingleRecord);
                AddIpFlagsChannel(PqIntermediateData, PqDataSingleRecord);
                pqData.PQDataRecords.Add(PqDataSingleRecord);

                if (Log.DebuggingEnabled)
                {
                    Log.LogStruct(this, typeof(PQRecordSetting), PqIntermediateData.Settings);
                    Log.LogStruct(this, typeof(PQRecordProperties), PqIntermediateData.Properties);
                }

                // For circular records, a final interval that was never filled is removed. This
                // applies only when a REC_END was met mid-record, the last sample index is
                // NumberOfIntervals - 1 and the last time stamp is DateTime.MinValue. For example,
                // with 144 intervals and CurrentSampleNo 143, every measurement and the time axis
                // shrink from 144 to 143 entries and NumberOfIntervals becomes 143.
                if (PqDataSingleRecord.PQRecordProperties.IsRecordCircular)
                {
                    if (StateData.CircularMiddleRecEndParsed &&
                        StateData.CurrentSampleNo == PqDataSingleRecord.PQRecordProperties.NumberOfIntervals - 1 &&
                        PqDataSingleRecord.PQTimeAxis.ActualDateTime != null &&
                        PqDataSingleRecord.PQTimeAxis.ActualDateTime.Length > 0 &&
                        PqDataSingleRecord.PQTimeAxis.ActualDateTime[PqDataSingleRecord.PQTimeAxis.ActualDateTime.Length - 1] == DateTime.MinValue)
                    {
                        // Remove the last empty interval in broken circular trend record
                        foreach (var intervalData in PqDataSingleRecord.PQRecord.GetMeasurements())
                        {
                            var tempArray = intervalData.AsArray;
                            Array.Resize(ref tempArray, tempArray.Length - 1);
                            intervalData.SetData(tempArray);
                        }

                        var dateTimeArr = PqDataSingleRecord.PQTimeAxis.ActualDateTime;
                        Array.Resize(ref dateTimeArr, dateTimeArr.Length - 1);
                        PqDataSingleRecord.PQTimeAxis.ActualDateTime = dateTimeArr;
                        PqDataSingleRecord.PQRecordProperties.NumberOfIntervals--;
                    }

                    var advancedProperties = PqDataSingleRecord.PQRecordProperties.AdvancedProperties;

                    // The circular diagnostics are stored after any trimming, so the interval
                    // count recorded here is the trimmed one.
                    advancedProperties.Add("Circular: rec. middle 'Rec_End' encountered?", StateData.CircularMiddleRecEndParsed.ToString());
                    advancedProperties.Add("Circular: REC_ENTRY number of IPs",  PqDataSingleRecord.PQRecordProperties.NumberOfIntervals.ToString());
                    advancedProperties.Add("Circular: last IP counter", StateData.CurrentSampleNo.ToString());
                }

                Log.DebugWriteLine(this, "Finished parsing, receive buffer length = " + ReceiveBuffer.Length);

                // Idle is set before post-processing and the event, so handlers of
                // OnRecordDownloaded run with the parser already idle.
                State = ParserState.Idle;

                Log.DebugWriteLine(this, "Postprocessing...");
                StateData.DataProcessing.PostProcessing.ExecuteAll(PqDataSingleRecord);

                Log.DebugWriteLine(this, "Parsing finished");
                OnRecordDownloaded(new PQDataEventArgs(pqData));
            }

        }

        #endregion
        #endregion
    }
}
