/*
 * Extends the PQ92 byte-stream parser with PQ100 handling of interval records, triggered
 * waveforms, voltage alarms and flash downloads. Each Transition method reads from ReceiveBuffer,
 * folds the bytes it consumes into the running record CRC and remaining length through
 * NativeData.UpdateDataLengthAndCRC, stores values in PqDataSingleRecord and sets State to choose
 * the next step. StateData holds the shared sample, channel and waveform counters and the
 * per-interval CRC. Interval handlers note CurrentSampleNo before parsing and call
 * CheckSingleIpCRC only when it advanced, so each finished interval's two-byte CRC is checked
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ100Parser : PQ92Parser
    {
        /// <summary>
        /// Each channel of a waveform carries 1024 two-byte samples. A channel block is therefore
        /// 2048 bytes, and waveform n starts at time-axis index n * 1024; for example, the third
        /// waveform starts at index 2048.
        /// </summary>
        private const int SamplesPerWaveform = 1024;

        public PQ100Parser(InstrumentProperties instProperties, PortWrapper port) : base(instProperties, port)
        {
        }

        protected override void InitializeNativeData()
        {
            // CheckForVAlarms casts ParserStructs to PQ100Structs and relies on this assignment.
            ParserStructs = new PQ100Structs();
        }

        protected override void TransitionRecordListRequestLengthInfoReceived()
        {
            base.TransitionRecordListRequestLengthInfoReceived();
            if (this.PqIntermediateData != null && this.PqIntermediateData.Properties != null) {
                // The record-system flag is set after the base step, and only when intermediate
                // properties exist.
                this.PqIntermediateData.Properties.IsRecordSystem = this.StateData.ConnectedInstrument.IsRecordSystem(this.PqIntermediateData);
            }
        }

        protected override void TransitionRecordRequestLengthInfoReceived()
        {
            base.TransitionRecordRequestLengthInfoReceived();
            if (this.PqIntermediateData != null && this.PqIntermediateData.Properties != null) {
                // Per-interval CRC checking needs a known record subtype and a complexity other
                // than violation or unknown (0).
                this.StateData.CalculateSingleIpCrc = (this.PqIntermediateData.Properties.SubType != RecordSubType.None
                    && (this.PqIntermediateData.Properties.RecordComplexity != RecordComplexity.MTR_VIOLATION && this.PqIntermediateData.Properties.RecordComplexity != 0));
                // Clears the per-interval CRC so accumulation for the first interval starts from
                // zero. CheckSingleIpCRC clears it again after each matched CRC.
                this.StateData.SingleIpCrc = 0;
            }
        }

        /// <summary>
        /// Expects the next two bytes to equal the CRC accumulated in SingleIpCrc. On a match they
        /// are counted into the record CRC and remaining length, skipped, and SingleIpCrc restarts
        /// for the next interval. On a mismatch the error is logged and a Communication parsing
        /// error is raised without consuming the bytes. Does nothing when the record header turned
        /// per-interval CRCs off.
        /// </summary>
        protected virtual void CheckSingleIpCRC()
        {
            if (!this.StateData.CalculateSingleIpCrc)
            {
                return;
            }

            bool timeout = IsTrueWithTimeout(() => ReceiveBuffer.Length >= 2, 1000);
            // When the wait yields false, the method returns without raising an error.
            if (!timeout)
            {
                return;
            }

            if (ReceiveBuffer.Length >= 2)
            {
                if (!ReceiveBuffer.StartsWith(this.StateData.SingleIpCrc))
                {
                    Common.Log.WriteLine(this, "IP CRC ERROR -- expected 0x", this.StateData.SingleIpCrc.ToString("X4"), " but receiveBuffer starts with: ", ReceiveBuffer.StartingBytes);
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.Communication));
                }
                else
                {
                    NativeData.UpdateDataLengthAndCRC(this.ReceiveBuffer.Peek(2), ref this.StateData.CalculatedCrc, ref this.StateData.RemainingDataLength);
                    this.ReceiveBuffer.Skip(2);
                    this.StateData.SingleIpCrc = 0;
                }
            }
            else
            {
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ReceiveTimeout, this.State.ToString(), "IP CRC Not received"));
            }
        }

        /// <summary>
        /// Consumes bytes that are counted into the record CRC and length but not into SingleIpCrc.
        /// A short buffer raises a ReceiveTimeout error and consumes nothing.
        /// </summary>
        protected virtual void RemoveBytes(int numberOfBytes)
        {
            if (ReceiveBuffer.Length >= numberOfBytes)
            {
                NativeData.UpdateDataLengthAndCRC(this.ReceiveBuffer.Peek(numberOfBytes), ref this.StateData.CalculatedCrc, ref this.StateData.RemainingDataLength);
                ReceiveBuffer.Skip(numberOfBytes);
            }
            else
            {
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ReceiveTimeout, this.State.ToString(), "Simple IP duration [ms] Not received"));
            }
        }

        protected override void TransitionRecordIPextHeaderReceived()
        {
            int sampleNo = this.StateData.CurrentSampleNo;
            ParserResult parserResult = ParseSingleIntervalIpRecExt();
            // A changed sample number means a whole interval was parsed, so its CRC comes next.
            if (sampleNo != this.StateData.CurrentSampleNo)
            {
                CheckSingleIpCRC();
            }

            // CookieNotFound means the data is not another interval, so the other struct types are
            // tried.
            if (parserResult == ParserResult.CookieNotFound)
            {
                this.CheckForAllOtherStructs();
            }
        }

        /// <summary>
        /// The first waveform parses the full WF_START struct, which also sets the record start
        /// time used as its timestamp. Later waveforms only read the raw struct and build their own
        /// time from its Unix time and millisecond fields.
        /// </summary>
        protected override void TransitionRecordTriggeredWaveformStarted()
        {
            NativeData wfStartData = ParserStructs.GetWfStart();
            DateTime wfStartTime = PqIntermediateData.Properties.ActualStartTime;
            ParserResult parserResult = ParserResult.Undefined;
            if (this.StateData.CurrentWaveformNo == 0)
            {
                parserResult = wfStartData.GetParserResult(ParserExceptionHandling.ThrowAllExceptions, ReceiveBuffer, this.StateData, PqIntermediateData, PqDataSingleRecord);
                wfStartTime = PqIntermediateData.Properties.ActualStartTime;
            }
            else
            {
                parserResult = wfStartData.GetRawObject(ParserExceptionHandling.ThrowAllExceptions, ReceiveBuffer, this.StateData, out var structObject);
                if (parserResult == ParserResult.Success)
                {
                    var wfStart = (PQ100Native.WF_START)structObject;
                    wfStartTime = Common.UnixTime.ConvertToDateTime(wfStart.time, wfStart.ms);
                }
            }

            // Only the first sample of each waveform is timestamped here; the last-channel step
            // fills in the rest. On failure State stays unchanged.
            if (parserResult == ParserResult.Success)
            {
                this.PqDataSingleRecord.PQTimeAxis.ActualDateTime[this.StateData.CurrentWaveformNo * SamplesPerWaveform] = wfStartTime;
                this.State = ParserState.RecordTriggeredWaveformHeaderReceived;
            }
        }

        /// <summary>
        /// Consumes one 2048-byte channel block per call, with channels as the inner loop and
        /// waveforms as the outer loop. With 3 channels and 2 waveforms, six calls run; after the
        /// third, the state returns to RecordTriggeredWaveformStarted for the next start struct.
        /// Without a full block, nothing is consumed.
        /// </summary>
        protected override void TransitionRecordTriggeredWaveformHeaderReceived()
        {
            const int TwoTimesArrayLength = (SamplesPerWaveform * 2);

            byte[] receiveBytes = null;

            if (this.StateData.CurrentChannelNo < PqIntermediateData.ChannelDefinitions.Length && ReceiveBuffer.TryToDequeue(ref receiveBytes, TwoTimesArrayLength))
            {
                NativeData.UpdateDataLengthAndCRC(receiveBytes, ref this.StateData.CalculatedCrc, ref this.StateData.RemainingDataLength);

                var receiveShort = new short[PqIntermediateData.Properties.NumberOfIntervals];
                Buffer.BlockCopy(receiveBytes, 0, receiveShort, 0, TwoTimesArrayLength);

                var curChanDef = PqIntermediateData.ChannelDefinitions[this.StateData.CurrentChannelNo];
                List<ScalarValue> resultingData = new List<ScalarValue>();

                // In 3-wire wiring, channels with phase number 0 are read and counted in the CRC
                // but not stored.
                if (PqIntermediateData.Settings.WiringConfiguration != WiringConfiguration.Phase3wire || curChanDef.QuantityInfo.PhaseNumber != 0)
                {
                    this.PqDataSingleRecord.CopyPartialData(this.StateData.Scaling.ConvertToActualWfValue(receiveShort, ScalingData.FromIntermediateData(PqIntermediateData, curChanDef.QuantityInfo), curChanDef.ConversionConstants, resultingData),
                        curChanDef, this.StateData.CurrentWaveformNo * SamplesPerWaveform, SamplesPerWaveform);
                }

                this.StateData.CurrentChannelNo++;
                if (this.StateData.CurrentChannelNo < PqIntermediateData.ChannelDefinitions.Length)
                {
                    this.State = ParserState.RecordTriggeredWaveformHeaderReceived;
                }
                else
                {
                    this.StateData.CurrentWaveformNo++;
                    if (this.StateData.CurrentWaveformNo < PqIntermediateData.Properties.NumberOfConsecutiveWf)
                    {
                        this.StateData.CurrentChannelNo = 0;
                        this.State = ParserState.RecordTriggeredWaveformStarted;
                    }
                    else
                    {
                        this.State = ParserState.RecordTriggeredWaveLastChannelReceived;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the 1024 timestamps of every waveform by spacing them evenly from its start. A
        /// waveform's span is the gap to the next waveform's start. The last waveform uses the
        /// average of the earlier spans, or the record stop minus start when there is a single
        /// waveform, or 20 ms otherwise. For a 20 ms span each step is 20 * 10000 / 1024 = 195.3125
        /// ticks, so sample 512 falls 10 ms after the start.
        /// </summary>
        protected override void TransitionRecordTriggeredWaveLastChannelReceived()
        {
            PQRecordProperties pqProps = this.PqDataSingleRecord.PQRecordProperties;
            List<double> wfIntervals = new List<double>();

            for (int numCycle = 0; numCycle < PqIntermediateData.Properties.NumberOfConsecutiveWf; numCycle++)
            {
                // Ready time axis for each cycle
                var timeAxis = this.PqDataSingleRecord.PQTimeAxis.ActualDateTime;
                var wfStart = pqProps.ActualStartTime;
                var wfEnd = pqProps.ActualStopTime;
                double currentInterval = 0;
                int numCycStart = numCycle * SamplesPerWaveform;

                wfStart = timeAxis[numCycStart];
                if (numCycle < (pqProps.NumberOfConsecutiveWf - 1))
                {
                    wfEnd = timeAxis[numCycStart + SamplesPerWaveform];
                    currentInterval = (wfEnd - wfStart).TotalMilliseconds;
                    wfIntervals.Add(currentInterval);
                }
                else
                {
                    if (wfIntervals.Count > 0)
                    {
                        currentInterval = wfIntervals.Average();
                    }
                    else
                    {
                        if (pqProps.NumberOfConsecutiveWf == 1)
                        {
                            currentInterval = (wfEnd - wfStart).TotalMilliseconds;
                        }
                        else
                        {
                            currentInterval = 20.0;
                        }
                    }
                }

                double relativeTime = currentInterval * TimeSpan.TicksPerMillisecond / SamplesPerWaveform;
                for (int cntRelTime = 0; cntRelTime < SamplesPerWaveform; cntRelTime++)
                {
                    // Each offset is computed from the sample index, so truncation to whole ticks
                    // does not build up across samples.
                    var curRelativeTimeTicks = (long)(cntRelTime * relativeTime);
                    timeAxis[numCycStart + cntRelTime] = wfStart.AddTicks(curRelativeTimeTicks);
                }
            }

            // Ready actual trigger time
            int nTrigSamplePosition = Common.Utility.ToInt32(pqProps.AdvancedProperties["Trigger.SamplePosition"]);
            // A trigger position of 0 or below, or past the end of the time axis, leaves
            // InrushTriggerTime unset here.
            if (nTrigSamplePosition > 0 && nTrigSamplePosition < this.PqDataSingleRecord.PQTimeAxis.ActualDateTime.Length)
            {
                this.PqDataSingleRecord.PQRecordProperties.InrushTriggerTime = this.PqDataSingleRecord.PQTimeAxis.ActualDateTime[nTrigSamplePosition];
            }

            // Finishes through the base TransitionRecordWaveLastChannelReceived.
            base.TransitionRecordWaveLastChannelReceived();
        }

        /// <summary>
        /// After an interval, the next struct is searched in a fixed order: interval, voltage
        /// event, voltage alarm, then PowLogEn with all exceptions thrown. The &amp;&amp; chain
        /// stops at the first struct found.
        /// </summary>
        protected override void TransitionRecordIPstdHeaderReceived()
        {
            int sampleNo = this.StateData.CurrentSampleNo;
            ParserResult parserResult = ParseSingleIntervalIpRecStd();
            if (sampleNo != this.StateData.CurrentSampleNo)
            {
                CheckSingleIpCRC();
            }

            // continue searching for communication or event delimiters
            if (parserResult == ParserResult.CookieNotFound &&
                CheckForVEvents(ParserExceptionHandling.ThrowAllExceptCookie, this.State) == ParserResult.CookieNotFound &&
                CheckForVAlarms(ParserExceptionHandling.ThrowAllExceptCookie, this.State) == ParserResult.CookieNotFound)
            {
                CheckForPowLogEn(ParserExceptionHandling.ThrowAllExceptions, this.State);
            }
        }

        /// <summary>
        /// Each EN50160 interval holds one unsigned two-byte value per channel, for example 10
        /// bytes for 5 channels. These bytes go into both the record CRC and SingleIpCrc before the
        /// CRC check. Each value passes through ProcessIpValue and is converted before it is stored
        /// at the current sample index. The state loops on RecordIPEN50160Started until
        /// NumberOfIntervals intervals are read, and without a full interval nothing is consumed.
        /// </summary>
        protected override void TransitionRecordIPEN50160HeaderReceived()
        {
            const int multiplyWpByTwoNumBytes = 2;
            byte[] receiveBytes = null;

            int lenToGet = multiplyWpByTwoNumBytes * PqIntermediateData.ChannelDefinitions.Length;

            if (this.ReceiveBuffer.TryToDequeue(ref receiveBytes, lenToGet))
            {
                NativeData.UpdateDataLengthAndCRC(receiveBytes, ref this.StateData.CalculatedCrc, ref this.StateData.RemainingDataLength);
                NativeData.UpdateCRC(receiveBytes, ref this.StateData.SingleIpCrc);
                var receiveShort = new ushort[PqIntermediateData.ChannelDefinitions.Length];

                Buffer.BlockCopy(receiveBytes, 0, receiveShort, 0, lenToGet);

                int chanNum = PqIntermediateData.ChannelDefinitions.Length;

                for (int iChannelLoop = 0; iChannelLoop < chanNum; iChannelLoop++)
                {
                    var curChanDef = this.PqIntermediateData.ChannelDefinitions[iChannelLoop];

                    receiveShort[iChannelLoop] = this.StateData.Scaling.ProcessIpValue(receiveShort[iChannelLoop], this.PqIntermediateData,
                        curChanDef.QuantityInfo, curChanDef.GetIntervalType(PqIntermediateData, 0), this.StateData.CurrentSampleNo);
                    this.PqDataSingleRecord.AddSingleIpValue(iChannelLoop, 0, this.StateData.CurrentSampleNo,
                        this.StateData.Scaling.ConvertToActualIpValue(receiveShort[iChannelLoop], ScalingData.FromIntermediateData(this.PqIntermediateData, curChanDef.QuantityInfo)));
                }

                this.StateData.CurrentSampleNo++;
                State = ParserState.RecordIPEN50160Started;

                Common.Log.WriteLine(this, " * * * * * * ", this.StateData.CurrentSampleNo.ToString());

                CheckSingleIpCRC();

                if (this.StateData.CurrentSampleNo < this.PqIntermediateData.Properties.NumberOfIntervals)
                {
                    State = ParserState.RecordIPEN50160Started;
                }
                else
                {
                    State = ParserState.RecordIPsimpleIpAllReceived;
                }
            }
        }

        /// <summary>
        /// Waits for a two-byte prefix plus two bytes per channel, for example 18 bytes for 8
        /// channels. It then drops the prefix through RemoveBytes, so the prefix enters the record
        /// CRC but not SingleIpCrc, before the base parses the interval. If the wait yields false,
        /// nothing is consumed.
        /// </summary>
        protected override void TransitionRecordIPsmpStarted()
        {
            bool timeout = IsTrueWithTimeout(() => ReceiveBuffer.Length >= 2 + 2 * PqIntermediateData.ChannelDefinitions.Length, 1000);
            if (!timeout)
            {
                return;
            }

            int sampleNo = this.StateData.CurrentSampleNo;
            RemoveBytes(2);
            base.TransitionRecordIPsmpStarted();
            if (sampleNo != this.StateData.CurrentSampleNo)
            {
                CheckSingleIpCRC();
            }
        }

        protected override void TransitionRecordIPsimpleIpAllReceived()
        {
            // After the last interval, the stream may hold any other struct.
            this.CheckForAllOtherStructs();
        }

        protected override void TransitionRecordVoltageEventsStarted()
        {
            // Once no further voltage event cookie is found, the record counts as fully received.
            if (CheckForVEvents(ParserExceptionHandling.ThrowAllExceptCookie, this.State) == ParserResult.CookieNotFound)
            {
                this.State = ParserState.RecordRequestAllDataReceived;
            }
        }

        /// <summary>
        /// On success, State returns to lastState so the interrupted sequence carries on.
        /// </summary>
        protected override ParserResult CheckForVAlarms(ParserExceptionHandling parserExceptionHandling, ParserState lastState)
        {
            ParserResult parserResult;
            parserResult = ((PQ100Structs)ParserStructs).GetRecVAlarm().GetParserResult(parserExceptionHandling, ReceiveBuffer, this.StateData, PqIntermediateData, this.PqDataSingleRecord);
            if (parserResult == ParserResult.Success)
            {
                this.State = lastState;
            }

            return parserResult;
        }

        protected override void TransitionFlashDownloadStarted()
        {
            // Bytes accumulate in FlashDownloadStarted until the buffer holds at least 8650752 of
            // them.
            if (this.ReceiveBuffer.Length < 8650752)
            {
                State = ParserState.FlashDownloadStarted;
                return;
            }

            State = ParserState.FlashDownloadFinished;
        }

        /// <summary>
        /// Takes every buffered byte as one block, shrinks the buffer capacity to 100 and raises
        /// OnRecordDownloaded. Any exception while reading the instrument definition is swallowed,
        /// so the event may carry a null instrument.
        /// </summary>
        protected override void TransitionFlashDownloadFinished()
        {
            byte[] receiveBytes = null;

            var len = this.ReceiveBuffer.Length;

            this.ReceiveBuffer.TryToDequeue(ref receiveBytes, len);

            ReceiveBuffer.Capacity = 100;
            PQInstrument instrument = null;

            try
            {
                instrument = StateData.ConnectedInstrument.PQInstrumentDefinition;
            }
            catch
            {
            }

            OnRecordDownloaded(new FlashDataEventArgs(receiveBytes, instrument));

        }
    }
}
