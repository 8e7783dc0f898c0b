/*
 * Builds the single-record metadata for a transient record file. Create fills the record
 * properties from TRANSIENTS_RECORD_PARAMS and the file entry path, then fills a new
 * PQRecordSetting through BuildSettings, then sets the trigger fields. Text values are parsed with
 * the SystemExtensions helpers, but only TRIG_CHANNEL and SELECT_N_GND check whether parsing
 * worked. Every other field takes whatever the helper writes to its out value. The sample counts
 * and the interval count come from the caller, so they must agree with the time axis built for the
 * same file.
 */
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class PQDataSingleRecordBuilder : IPQDataSingleRecordBuilder
    {
        /// <summary>
        /// Total number of time-axis samples across all waveforms; the caller takes it from the
        /// time axis builder.
        /// </summary>
        private readonly ulong _intervalCount;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntry;
        /// <summary>
        /// Number of waveforms, one per record result.
        /// </summary>
        private readonly int _timeStampsCount;
        private readonly PhaseWiringLogic _phaseWiringLogic = new PhaseWiringLogic();
        private readonly FrequencySyncLogic _frequencySyncLogic;
        /// <summary>
        /// Samples used by each waveform, in record order.
        /// </summary>
        private readonly int[] _samples;
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;

        public PQDataSingleRecordBuilder(ulong intervalCount, ProjectUIF_PARAMS parameters, string fileEntry,
            int timeStampsCount, int[] samples, PowerMasterClampDataBuilder clampDataBuilder)
        {
            _intervalCount = intervalCount;
            _parameters = parameters;
            _fileEntry = fileEntry;
            _timeStampsCount = timeStampsCount;
            _frequencySyncLogic = new FrequencySyncLogic(_parameters.SYNCHRONIZATION, _parameters.CONNECTION);
            _samples = samples;
            _clampDataBuilder = clampDataBuilder;
        }

        public PQDataSingleRecord Create()
        {
            var record = new PQDataSingleRecord
            {
                PQRecordProperties =
                {
                    ActualStartTime = _parameters.TRANSIENTS_RECORD_PARAMS.START_TIME.ConvertTimeStructure(),
                    ActualStopTime = _parameters.TRANSIENTS_RECORD_PARAMS.END_TIME.ConvertTimeStructure(),
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntry),
                    SDFileName = Path.GetFileName(_fileEntry),
                    StopCause = RecordStopCause.AutoSave,
                    NumberOfIntervals = (int)_intervalCount,
                    NumberOfConsecutiveWf = _timeStampsCount,
                    SamplesPerWfRecord = _samples
                }
            };
            
            var actualSettingsUsed = new PQRecordSetting();
            // The settings object is attached before it is filled. Both places hold the same
            // reference, so BuildSettings' changes show up in the record.
            record.PQRecordProperties.ActualSettingsUsed = actualSettingsUsed;
            BuildSettings(actualSettingsUsed);

            record.PQRecordProperties.GpsPosition = this._parameters.gps_position;

            SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.REAL_TRIGGER, out int realTrigger);
            // The parsed integer is cast straight to the enum, so the XML numbering must match the
            // enum's values.
            record.PQRecordProperties.AdvancedProperties.TriggerSourcePV = (PVTriggerEnum)realTrigger;

            if (!SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.TRIG_CHANNEL, out int channel))
            {
                // When TRIG_CHANNEL cannot be parsed, channel 1 is used.
                channel = 1;
            }
            record.PQRecordProperties.AdvancedProperties.TriggerChannel = (Elsalix.PowerView.PQ.PV.TrigChannel)channel;
            
            SystemExtensions.TryParseFloat(_parameters.TRANSIENTS_RECORD_PARAMS.LEVEL, out float level);
            record.PQRecordProperties.AdvancedProperties.TriggerValue = level;

            record.PQRecordProperties.InrushTriggerTime =
                _parameters.TRANSIENTS_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
            // Marks the trigger time as present; without this the value above would count as
            // unset.
            record.PQRecordProperties.InrushTriggerTimeSpecified = true;

            record.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            return record;
        }

        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            SystemExtensions.TryParseDouble(_parameters.SYSTEM_FREQUENCY, out double nominalFrequency);
            SystemExtensions.TryParseDouble(_parameters.NOMINAL_VOLTAGE, out double nominalVoltage);

            SystemExtensions.TryParseFloat(_parameters.DIP, out float dip);
            SystemExtensions.TryParseFloat(_parameters.SWELL, out float swell);
            SystemExtensions.TryParseFloat(_parameters.INTERRUPT, out float interrupt);

            // GetVoltageRatio is called once per part: Item1 gives the primary ratio and Item2 the
            // secondary.
            SystemExtensions.TryParseInt(_parameters.GetVoltageRatio().Item1, out int ratio1);
            SystemExtensions.TryParseInt(_parameters.GetVoltageRatio().Item2, out int ratio2);
            SystemExtensions.TryParseInt(_parameters.TRIKOT_STAR_FACTOR_ID, out int trikotStarFactorId);

            SystemExtensions.TryParseDouble(_parameters.TRANSIENTS_RECORD_PARAMS.DURATION, out double duration);

            // The channel ratios are fixed entries for channels 1, 2, 3 and 0 and do not depend on
            // the parsed voltage ratio. Voltages use 100 and currents use 300.
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(1, 100, 1.0));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(2, 100, 1.0));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(3, 100, 1.0));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(0, 100, 1.0));

            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(1, 300, 1.0));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(2, 300, 1.0));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(3, 300, 1.0));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(0, 300, 1.0));

            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();

            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = nominalFrequency;

            // Assigned only when parsing succeeds; otherwise the setting keeps its default.
            if (SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.SELECT_N_GND, out int selectNGND))
            {
                actualSettingsUsed.SelectTransientNGND = (TransientNGND)selectNGND;
            }

            // Clamp data is appended to the list, not put in its place.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());

            actualSettingsUsed.DipTreshold = dip;
            actualSettingsUsed.SwellTreshold = swell;
            actualSettingsUsed.InterruptTreshold = interrupt;
            actualSettingsUsed.VoltageRatio = ratio1;
            actualSettingsUsed.VoltageRatioSecondary = ratio2;
            actualSettingsUsed.TrikotStarFactorId = trikotStarFactorId;
            actualSettingsUsed.IntervalDuration = duration;
        }
    }
}
