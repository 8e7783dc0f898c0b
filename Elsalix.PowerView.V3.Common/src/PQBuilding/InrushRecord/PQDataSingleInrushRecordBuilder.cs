/*
 * Builds the header record for an inrush waveform download. Start, stop and trigger times, trigger
 * source, channel, level and slope come from WAVE_RECORD_PARAMS. Counts passed to the constructor
 * fill the interval and sample fields. Create fills the properties, then has BuildSettings fill an
 * attached settings object with fixed channel ratios, thresholds, wiring and a per-sample interval
 * duration.
 */
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class PQDataSingleInrushRecordBuilder : IPQDataSingleRecordBuilder
    {
        /// <summary>
        /// Cast to int when stored; in an unchecked context, values above int.MaxValue wrap.
        /// </summary>
        private readonly ulong _numberOfIntervals;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        private readonly int _numberOfTimeStamps;
        /// <summary>
        /// Also used as the divisor that turns the recording duration into a per-sample interval.
        /// </summary>
        private readonly int _originalInrushNumberOfSamples;
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;

        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;

        public PQDataSingleInrushRecordBuilder(ulong numberOfIntervals, ProjectUIF_PARAMS parameters, string fileEntryName, int numberOfTimeStamps, int originalInrushNumberOfSamples, PowerMasterClampDataBuilder clampDataBuilder)
        {
            _numberOfIntervals = numberOfIntervals;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _numberOfTimeStamps = numberOfTimeStamps;
            _originalInrushNumberOfSamples = originalInrushNumberOfSamples;
            _clampDataBuilder = clampDataBuilder;

            _phaseWiringLogic = new PhaseWiringLogic();
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
        }

        /// <summary>
        /// StopCause is always MemoryFull, and InrushTriggerTimeSpecified is always set to true,
        /// whatever the parameters hold.
        /// </summary>
        public Elsalix.PowerView.PQ.PQDataSingleRecord Create()
        {
            var result = new PQDataSingleRecord
            {
                PQRecordProperties =
                {
                    ActualStartTime = _parameters.WAVE_RECORD_PARAMS.START_TIME.ConvertTimeStructure(),
                    ActualStopTime = _parameters.WAVE_RECORD_PARAMS.END_TIME.ConvertTimeStructure(),
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                    NumberOfConsecutiveWf = _numberOfTimeStamps,
                    SDFileName = Path.GetFileName(_fileEntryName),
                    OriginalInrushNumberOfSamples = _originalInrushNumberOfSamples,
                    StopCause = RecordStopCause.MemoryFull,
                    NumberOfIntervals = (int)_numberOfIntervals
                }
            };

            var settings = new PQRecordSetting();
            result.PQRecordProperties.ActualSettingsUsed = settings;
            BuildSettings(settings);

            result.PQRecordProperties.GpsPosition = this._parameters.gps_position;

            // The parse result is ignored, and the cast keeps any integer, even one with no named
            // trigger member.
            _parameters.WAVE_RECORD_PARAMS.REAL_TRIGGER.TryParseInt(out var realTrig);
            result.PQRecordProperties.AdvancedProperties.TriggerSourcePV = (PVTriggerEnum) realTrig;

            // Unlike the other parsed fields here, an unparsable trigger channel falls back to a
            // fixed channel 1.
            if (!_parameters.WAVE_RECORD_PARAMS.TRIG_CHANNEL.TryParseInt(out var triggerChannel))
            {
                triggerChannel = 1;
            }
            result.PQRecordProperties.AdvancedProperties.TriggerChannel = (Elsalix.PowerView.PQ.PV.TrigChannel)triggerChannel;
            _parameters.WAVE_RECORD_PARAMS.LEVEL.TryParseFloat(out var triggerValue);
            result.PQRecordProperties.AdvancedProperties.TriggerValue = triggerValue;
            _parameters.WAVE_RECORD_PARAMS.SLOPE.TryParseInt(out var slope);
            result.PQRecordProperties.Slope = (WaveformSlopeEnum)slope;
            result.PQRecordProperties.InrushTriggerTime = _parameters.WAVE_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
            result.PQRecordProperties.InrushTriggerTimeSpecified = true;

            result.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            return result;
        }

        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out var frequency);
            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out var nominalVoltage);

            _parameters.DIP.TryParseFloat(out var dip);
            _parameters.SWELL.TryParseFloat(out var swell);
            _parameters.INTERRUPT.TryParseFloat(out var interrupt);

            // Item1 feeds VoltageRatio and Item2 feeds VoltageRatioSecondary; GetVoltageRatio is
            // called once for each.
            _parameters.GetVoltageRatio().Item1.TryParseInt(out var voltageRatio);
            _parameters.GetVoltageRatio().Item2.TryParseInt(out var voltageRatioSecondary);
            _parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt(out var trikotStarFactorId);

            _parameters.WAVE_RECORD_PARAMS.DURATION.TryParseDouble(out var intervalDuration);

            // Channels 1, 2, 3 and 0 all get the same constant arguments, independent of the
            // parameters: 100 and 1 for voltage, and 300 and 1 for current below.
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(1, 100d, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(2, 100d, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(3, 100d, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(0, 100d, 1));

            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(1, 300d, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(2, 300d, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(3, 300d, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(0, 300d, 1));

            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();
            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = frequency;
            // AddRange appends the clamp data built on this call to the settings' list.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());
            actualSettingsUsed.DipTreshold = dip;
            actualSettingsUsed.SwellTreshold = swell;
            actualSettingsUsed.InterruptTreshold = interrupt;
            actualSettingsUsed.VoltageRatioSecondary = voltageRatioSecondary;
            actualSettingsUsed.VoltageRatio = voltageRatio;
            actualSettingsUsed.TrikotStarFactorId = trikotStarFactorId;
            // Divides the recording duration by the sample count, in double arithmetic. For
            // example, DURATION 2 with 4000 samples gives 0.0005. A sample count of 0 gives
            // infinity or NaN instead of throwing.
            actualSettingsUsed.IntervalDuration = intervalDuration/_originalInrushNumberOfSamples;
        }
    }
}
