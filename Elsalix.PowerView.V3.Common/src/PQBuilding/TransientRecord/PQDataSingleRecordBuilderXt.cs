/*
 * Builds the single-record metadata for the Xt form of a transient record file. It works like the
 * plain transient builder, with these differences: it keeps no per-waveform sample counts, it maps
 * the trigger source to TransientTriggerChannel, and it records the all-channels trigger selection
 * and the triggered channel's peak value. It also adds transient settings built from
 * TRANSIENTS_RECORD_PARAMS. Create attaches a new PQRecordSetting, fills it through BuildSettings,
 * and then sets the trigger fields. Only SELECT_N_GND checks whether its parse worked; every other
 * field takes the helper's out value as it is.
 */
using Elsalix.PowerView;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;
using System.IO;
using Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class PQDataSingleRecordBuilderXt : IPQDataSingleRecordBuilder
    {
        /// <summary>
        /// Total number of time-axis samples for the record.
        /// </summary>
        private readonly ulong _numberOfIntervals;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        /// <summary>
        /// Number of waveforms, stored as NumberOfConsecutiveWf.
        /// </summary>
        private readonly int _numberOfTimeStamps;
        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;

        public PQDataSingleRecordBuilderXt(ulong numberOfIntervals, ProjectUIF_PARAMS parameters, string fileEntryName, int numberOfTimeStamps, PowerMasterClampDataBuilder clampDataBuilder)
        {
            _numberOfIntervals = numberOfIntervals;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _numberOfTimeStamps = numberOfTimeStamps;
            _phaseWiringLogic = new PhaseWiringLogic();
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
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
                        DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                        SDFileName = Path.GetFileName(_fileEntryName),
                        StopCause = RecordStopCause.AutoSave,
                        NumberOfIntervals = (int)_numberOfIntervals,
                        NumberOfConsecutiveWf = _numberOfTimeStamps
                    }
            };

            var actualSettingsUsed = new PQRecordSetting();
            // The settings are attached before they are filled. The record holds the same
            // reference, so everything BuildSettings writes shows up in it.
            record.PQRecordProperties.ActualSettingsUsed = actualSettingsUsed;
            BuildSettings(actualSettingsUsed);

            record.PQRecordProperties.GpsPosition = _parameters.gps_position;

            SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.REAL_TRIGGER, out int realTrigger);
            // Unlike the plain builder, the parsed number is cast to TransientTriggerChannel, and
            // there is no fallback trigger channel.
            record.PQRecordProperties.AdvancedProperties.TriggerSourcePVXt = (TransientTriggerChannel)realTrigger;
            
            SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.ALL_TRANSIENTS, out int allTransients);
            // The integer is cast straight to the enum, so its numbering has to match the values
            // in the file.
            record.PQRecordProperties.AdvancedProperties.AllTransientChannels = (Elsalix.PowerView.PQ.PV.TransientTriggerChannelAll)allTransients;

            SystemExtensions.TryParseDouble(_parameters.TRANSIENTS_RECORD_PARAMS.MAX_VAL, out double maxVal);
            // Peak value of the channel that triggered, taken as parsed.
            record.PQRecordProperties.AdvancedProperties.TriggeredChannelMaxValue = maxVal;
            
            SystemExtensions.TryParseFloat(_parameters.TRANSIENTS_RECORD_PARAMS.LEVEL, out float level);
            record.PQRecordProperties.AdvancedProperties.TriggerValue = level;

            record.PQRecordProperties.InrushTriggerTime =
                _parameters.TRANSIENTS_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
            // Marks the trigger time as present, so it is not treated as missing.
            record.PQRecordProperties.InrushTriggerTimeSpecified = true;

            record.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            return record;
        }

        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            SystemExtensions.TryParseDouble(_parameters.SYSTEM_FREQUENCY, out double nominalFrequency);
            SystemExtensions.TryParseDouble(_parameters.NOMINAL_VOLTAGE, out double nominalVoltage);
            
            SystemExtensions.TryParseFloat(_parameters.DIP, out float dipTreshold);
            SystemExtensions.TryParseFloat(_parameters.SWELL, out float swellTreshold);
            SystemExtensions.TryParseFloat(_parameters.INTERRUPT, out float interruptTreshold);

            // Item1 of the pair is the primary voltage ratio and Item2 the secondary;
            // GetVoltageRatio is called once for each.
            SystemExtensions.TryParseInt(_parameters.GetVoltageRatio().Item1, out int voltageRatio);
            SystemExtensions.TryParseInt(_parameters.GetVoltageRatio().Item2, out int voltageRatioSecondary);
            SystemExtensions.TryParseInt(_parameters.TRIKOT_STAR_FACTOR_ID, out int trikotStarFactorId);

            SystemExtensions.TryParseDouble(_parameters.TRANSIENTS_RECORD_PARAMS.DURATION, out double intervalDuration);

            // Fixed ratio entries for channels 1, 2, 3 and 0: 100 for voltages and 300 for
            // currents. They do not depend on the parsed ratios.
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

            // Left at its default when SELECT_N_GND does not parse.
            if (SystemExtensions.TryParseInt(_parameters.TRANSIENTS_RECORD_PARAMS.SELECT_N_GND, out int selectNGND))
            {
                actualSettingsUsed.SelectTransientNGND = (TransientNGND)selectNGND;
            }
            
            // Clamp entries are appended to any already in the list.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());

            actualSettingsUsed.DipTreshold = dipTreshold;
            actualSettingsUsed.SwellTreshold = swellTreshold;
            actualSettingsUsed.InterruptTreshold = interruptTreshold;
            actualSettingsUsed.VoltageRatio = voltageRatio;
            actualSettingsUsed.VoltageRatioSecondary = voltageRatioSecondary;
            actualSettingsUsed.TrikotStarFactorId = trikotStarFactorId;
            actualSettingsUsed.IntervalDuration = intervalDuration;

            // A fresh TransientXtSettings is handed to the builder together with the transient
            // parameters. The record stores whatever Build returns.
            var transientSettings = new TransientXtSettings();
            actualSettingsUsed.TransientSettings = new TransientSettingsBuilder(
                    _parameters.TRANSIENTS_RECORD_PARAMS, transientSettings)
                .Build();
        }
    }
}
