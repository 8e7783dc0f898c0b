/*
 * Assembles the header of a single waveform record from the parsed instrument parameters, the
 * download file name and the per-record sample counts. Create fills the record properties and the
 * trigger settings. It then has BuildSettings write the measurement settings into a fresh
 * PQRecordSetting, which is attached to the record before it is filled. String parameters are
 * converted with TryParse extensions. Only the trigger channel has an explicit fallback; other
 * fields take whatever value the parse call leaves in its out variable.
 */
namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    using System.IO;
    using Extensions;
    using Logic;
    using PowerView.PQ;
    using PowerView.PQ.PV;
    using Structures;
    using Xml;

    public class PQDataSingleRecordBuilder : IPQDataSingleRecordBuilder
    {
        /// <summary>
        /// Narrowed to int when it is written into NumberOfIntervals.
        /// </summary>
        private readonly ulong _numberOfIntervals;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        private readonly int _numberOfTimeStamps;
        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;
        /// <summary>
        /// Passed through unchanged as the planned and the actually used samples per waveform
        /// record.
        /// </summary>
        private readonly int[] _samples;
        private readonly int[] _numUsedSamples;
        private readonly PowerMasterClampDataBuilder _clampDataBuilder;

        public PQDataSingleRecordBuilder(
            ulong numberOfIntervals,
            ProjectUIF_PARAMS parameters,
            string fileEntryName,
            int numberOfTimeStamps, 
            int[] samples,
            int[] numUsedSamples,
            PowerMasterClampDataBuilder clampDataBuilder)
        {
            _numberOfIntervals = numberOfIntervals;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _numberOfTimeStamps = numberOfTimeStamps;
            _phaseWiringLogic = new PhaseWiringLogic();
            // Frequency sync information depends on both the synchronization setting and the
            // connection type, so both are handed over once here and queried later in
            // BuildSettings.
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
            _samples = samples;
            _numUsedSamples = numUsedSamples;
            _clampDataBuilder = clampDataBuilder;
        }

        /// <summary>
        /// Builds a new record on every call; nothing from a previous call is reused, apart from
        /// the shared clamp data builder.
        /// </summary>
        public PQDataSingleRecord Create()
        {
            var record = new PQDataSingleRecord
            {
                PQRecordProperties =
                {
                    ActualStartTime = _parameters.WAVE_RECORD_PARAMS.START_TIME.ConvertTimeStructure(),
                    ActualStopTime = _parameters.WAVE_RECORD_PARAMS.END_TIME.ConvertTimeStructure(),
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                    NumberOfConsecutiveWf = _numberOfTimeStamps,
                    SDFileName = Path.GetFileName(_fileEntryName),
                    StopCause = RecordStopCause.ManualStop,
                    NumberOfIntervals = (int)_numberOfIntervals,
                    SamplesPerWfRecord = _samples,
					ActualSamplesPerWfRecord = _numUsedSamples
                }
            };

            var actualSettingsUsed = new PQRecordSetting();
            // The settings object is attached first and filled afterwards, so the record and
            // BuildSettings share the same instance.
            record.PQRecordProperties.ActualSettingsUsed = actualSettingsUsed;
            BuildSettings(actualSettingsUsed);
            
            record.PQRecordProperties.GpsPosition = _parameters.gps_position;

            int intVal;
            // The return value is ignored, so the enum cast below uses whatever intVal holds after
            // the call, even when parsing fails.
            _parameters.WAVE_RECORD_PARAMS.REAL_TRIGGER.TryParseInt(out intVal);

            record.PQRecordProperties.AdvancedProperties.TriggerSourcePV = (PVTriggerEnum)intVal;

            // An unparsable trigger channel falls back to channel 1.
            if (!_parameters.WAVE_RECORD_PARAMS.TRIG_CHANNEL.TryParseInt(out intVal))
            {
                intVal = 1;
            }

            record.PQRecordProperties.AdvancedProperties.TriggerChannel = (Elsalix.PowerView.PQ.PV.TrigChannel)intVal;

            float floatVal;
            _parameters.WAVE_RECORD_PARAMS.LEVEL.TryParseFloat(out floatVal);

            record.PQRecordProperties.AdvancedProperties.TriggerValue = floatVal;
            
            // intVal is reused here; the trigger channel value is overwritten before it is cast to
            // the slope enum.
            _parameters.WAVE_RECORD_PARAMS.SLOPE.TryParseInt(out intVal);

            record.PQRecordProperties.Slope = (WaveformSlopeEnum)intVal;

            record.PQRecordProperties.InrushTriggerTime = _parameters.WAVE_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
            // The Specified flag must be set alongside the value, or the inrush trigger time is
            // treated as absent.
            record.PQRecordProperties.InrushTriggerTimeSpecified = true;
            record.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            return record;
        }

        /// <summary>
        /// Parses the nominal values, the event thresholds, the voltage ratios and the interval
        /// duration from their string parameters. It writes them, together with the fixed channel
        /// ratios, the wiring, the sync quantity and the clamp data, into the given settings
        /// object.
        /// </summary>
        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            double systemFrequency;
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out systemFrequency);

            double nominalVoltage;
            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out nominalVoltage);

            float dip;
            _parameters.DIP.TryParseFloat(out dip);
            float swell;
            _parameters.SWELL.TryParseFloat(out swell);
            float interruption;
            _parameters.INTERRUPT.TryParseFloat(out interruption);

            int voltageRatio;
            // GetVoltageRatio is called twice; Item1 supplies the primary value and Item2 the
            // secondary value.
            _parameters.GetVoltageRatio().Item1.TryParseInt(out voltageRatio);
            int voltageRatioSecondary;
            _parameters.GetVoltageRatio().Item2.TryParseInt(out voltageRatioSecondary);
            int trikotStarFactor;
            _parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt(out trikotStarFactor);

            double duration;
            _parameters.WAVE_RECORD_PARAMS.DURATION.TryParseDouble(out duration);

			// Fixed ratios are written for phases 1 to 3 and then for channel 0, independent of
			// the parsed voltage ratio parameters: 100 for voltages and 300 for currents.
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
            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = systemFrequency;
            
            // Appends clamp data from the shared builder. Each Create call adds whatever BuildAll
            // returns to that record's own settings list.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampDataBuilder.BuildAll());
            actualSettingsUsed.DipTreshold = dip;
            actualSettingsUsed.SwellTreshold = swell;
            actualSettingsUsed.InterruptTreshold = interruption;

            actualSettingsUsed.VoltageRatio = voltageRatio;
            actualSettingsUsed.VoltageRatioSecondary = voltageRatioSecondary;
            actualSettingsUsed.TrikotStarFactorId = trikotStarFactor;
            actualSettingsUsed.IntervalDuration = duration;
        }
    }
}
