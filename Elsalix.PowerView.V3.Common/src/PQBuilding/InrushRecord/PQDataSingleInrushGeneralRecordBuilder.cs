/*
 * Assembles the general record for a single inrush download. It copies start, stop and trigger
 * times, the entry number and file name, and parsed trigger details into the record properties. It
 * also fills the settings that were in use: fixed channel ratios, wiring, frequency sync, nominal
 * values, thresholds, clamp data and the inrush settings. Every numeric parameter is XML text that
 * goes through the TryParse extensions.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using System.IO;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class PQDataSingleInrushGeneralRecordBuilder : IPQDataSingleRecordBuilder
    {
        private readonly ulong _numberOfIntervals;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        /// <summary>
        /// Written to NumberOfConsecutiveWf.
        /// </summary>
        private readonly int _numberOfTimeStamps;
        /// <summary>
        /// Used as the divisor for IntervalDuration and copied into the record properties.
        /// </summary>
        private readonly int _originalInrushNumberOfSamples;
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;
        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;

        public PQDataSingleInrushGeneralRecordBuilder(ulong numberOfIntervals,
            ProjectUIF_PARAMS parameters,
            string fileEntryName,
            int numberOfTimeStamps,
            int originalInrushNumberOfSamples, PowerMasterClampDataBuilder clampDataBuilder)

        {
            _numberOfIntervals = numberOfIntervals;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _numberOfTimeStamps = numberOfTimeStamps;
            _originalInrushNumberOfSamples = originalInrushNumberOfSamples;
            _clampDataBuilder = clampDataBuilder;
            _phaseWiringLogic = new PhaseWiringLogic();
            // Reads the sync source together with the connection, so both values come from the
            // same parameter set.
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
        }

        public PQDataSingleRecord Create()
        {
            var record = new PQDataSingleRecord
            {
                PQRecordProperties =
                {
                    ActualStartTime = _parameters.RECORD_PARAMS.INRUSH_PARAMS.START_TIME.ConvertTimeStructure(),
                    ActualStopTime = _parameters.RECORD_PARAMS.INRUSH_PARAMS.END_TIME.ConvertTimeStructure(),
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                    NumberOfConsecutiveWf = _numberOfTimeStamps,
                    SDFileName = Path.GetFileName(_fileEntryName),
                    OriginalInrushNumberOfSamples = _originalInrushNumberOfSamples,
                    StopCause = RecordStopCause.FinishedSuccessfully,
                    NumberOfIntervals = (int)_numberOfIntervals
                }
            };

            // The settings object is attached before it is filled. The record holds the same
            // instance, so what BuildSettings writes is still seen through the record.
            var settings = new PQRecordSetting();
            record.PQRecordProperties.ActualSettingsUsed = settings;
            BuildSettings(settings);

            record.PQRecordProperties.GpsPosition = _parameters.gps_position;
            // The return value is ignored, so MaxCurrentValue receives whatever the extension
            // writes on a failed parse.
            _parameters.RECORD_PARAMS.INRUSH_PARAMS.MAX_I.TryParseDouble(out var parsedDouble);
            record.PQRecordProperties.AdvancedProperties.MaxCurrentValue = parsedDouble;

            // Unlike the other parses, a failed trigger channel parse falls back to channel 1
            // before the cast to TrigChannel.
            if (!_parameters.RECORD_PARAMS.INRUSH_PARAMS.TRIG_CHANNEL.TryParseInt(out var parsedTriggerChannel))
            {
                parsedTriggerChannel = 1;
            }
            record.PQRecordProperties.AdvancedProperties.TriggerChannel = (Elsalix.PowerView.PQ.PV.TrigChannel)parsedTriggerChannel;

            _parameters.RECORD_PARAMS.INRUSH_PARAMS.LEVEL.TryParseFloat(out var parsedTriggerValue);
            record.PQRecordProperties.AdvancedProperties.TriggerValue = parsedTriggerValue;

            _parameters.RECORD_PARAMS.INRUSH_PARAMS.SLOPE.TryParseInt(out var parsedSlope);
            // The parsed integer is cast straight to the enum. Numbers without a defined member
            // still produce a value.
            record.PQRecordProperties.Slope = (PQ.PV.WaveformSlopeEnum) parsedSlope;

            record.PQRecordProperties.InrushTriggerTime = _parameters.RECORD_PARAMS.INRUSH_PARAMS.TRIG_TIME.ConvertTimeStructure();
            // Marks the trigger time as present, so it is recorded alongside the value set above.
            record.PQRecordProperties.InrushTriggerTimeSpecified = true;
            record.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;
            return record;
        }

        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out var parsedFrequency);
            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out var parsedNominalVoltage);
            _parameters.DIP.TryParseFloat(out var parsedDip);
            _parameters.SWELL.TryParseFloat(out var parsedSwell);
            _parameters.INTERRUPT.TryParseFloat(out var parsedInterrupt);
            // GetVoltageRatio is called twice: its first item becomes the primary ratio and its
            // second the secondary.
            _parameters.GetVoltageRatio().Item1.TryParseInt(out var parsedVr);
            _parameters.GetVoltageRatio().Item2.TryParseInt(out var parsedVrs);
            _parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt(out var parsedTrikotStarFactorId);
            _parameters.RECORD_PARAMS.INRUSH_PARAMS.DURATION.TryParseDouble(out var parsedDuration);

            // The ratios come from no parameter. Voltage channels 1, 2, 3 and 0 each get the
            // arguments 100 and 1, and current channels get 300 and 1.
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(1, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(2, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(3, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(0, 100, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(1, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(2, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(3, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(0, 300, 1));
            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();
            actualSettingsUsed.NominalVoltage = parsedNominalVoltage;
            actualSettingsUsed.NominalFrequency = parsedFrequency;
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());
            actualSettingsUsed.DipTreshold = parsedDip;
            actualSettingsUsed.SwellTreshold = parsedSwell;
            actualSettingsUsed.InterruptTreshold = parsedInterrupt;
            actualSettingsUsed.VoltageRatio = parsedVr;
            actualSettingsUsed.VoltageRatioSecondary = parsedVrs;
            actualSettingsUsed.TrikotStarFactorId = parsedTrikotStarFactorId;
            // This is the total inrush duration spread over the original sample count, in double
            // arithmetic. For example, 10 / 500 = 0.02. A count of 0 gives an infinite or NaN
            // result rather than an exception.
            actualSettingsUsed.IntervalDuration = parsedDuration / _originalInrushNumberOfSamples;
            actualSettingsUsed.InrushSettings = new InrushSettingsBuilder(_parameters.RECORD_PARAMS.INRUSH_PARAMS).Build();
        }
    }
}
