/*
 * Builds a single inrush PQ record from the instrument's parameter block. Create fills the record
 * properties from timing, file entry and trigger fields. BuildSettings fills the attached settings
 * object with nominal values, thresholds, fixed channel ratios, wiring, frequency sync and clamp
 * data. Text fields are read through TryParse helpers, and most results are not checked. When a
 * parse fails, the field takes whatever value the helper leaves in its out argument. Each Create
 * call makes a new record and a new settings object.
 */
using System;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Utils;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.PQ;
using PV = Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class PQDataSingleRecordBuilder: IPQDataSingleRecordBuilder
    {
        /// <summary>
        /// Cast to int when stored in NumberOfIntervals.
        /// </summary>
        private readonly ulong _numberOfIntervals;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        private readonly int _numberOfTimeStamps;
        /// <summary>
        /// Divisor for the interval duration in BuildSettings. If it is zero, the double division
        /// gives infinity or NaN instead of throwing.
        /// </summary>
        private readonly int _originalInrushNumberOfSamples;
        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;

        public PQDataSingleRecordBuilder(ulong numberOfIntervals, 
                                         ProjectUIF_PARAMS parameters,
                                         string fileEntryName, 
                                         int numberOfTimeStamps, 
                                         int originalInrushNumberOfSamples)
        {
            _numberOfIntervals = numberOfIntervals;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _numberOfTimeStamps = numberOfTimeStamps;
            _originalInrushNumberOfSamples = originalInrushNumberOfSamples;
            _phaseWiringLogic = new PhaseWiringLogic();
            // Built once from the synchronization and connection settings, and read in
            // BuildSettings for the frequency sync quantity.
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
        }

        public PQDataSingleRecord Create()
        {
            // StopCause is always MemoryFull. AlarmCapture is true only when CAPTURE_ALARMS is
            // exactly "1".
            var pqRecord = new PQDataSingleRecord ()
            {
                PQRecordProperties = 
                {
                    ActualStartTime = _parameters.WAVE_RECORD_PARAMS.START_TIME.ConvertTimeStructure(),
                    ActualStopTime = _parameters.WAVE_RECORD_PARAMS.END_TIME.ConvertTimeStructure(),
                    DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName),
                    NumberOfConsecutiveWf = _numberOfTimeStamps,
                    SDFileName = System.IO.Path.GetFileName(_fileEntryName),
                    OriginalInrushNumberOfSamples = _originalInrushNumberOfSamples,
                    StopCause = RecordStopCause.MemoryFull,
                    NumberOfIntervals = (int)_numberOfIntervals,
                    AlarmCapture = _parameters.CAPTURE_ALARMS == "1"
                }
            };

            // The settings object is attached before it is filled, and BuildSettings changes this
            // same instance.
            var pqSetting = new PQRecordSetting();
            pqRecord.PQRecordProperties.ActualSettingsUsed = pqSetting;

            BuildSettings(pqSetting);

            pqRecord.PQRecordProperties.DownloadedBy = Environment.UserName;
            pqRecord.PQRecordProperties.DateDownloaded = DateTime.Now;

            int buffer;
            // The parse result is ignored, and buffer is cast to the trigger source enum whatever
            // it holds.
            _parameters.WAVE_RECORD_PARAMS.REAL_TRIGGER.TryParseInt(out buffer);
            pqRecord.PQRecordProperties.AdvancedProperties.TriggerSourcePV = (PV.PVTriggerEnum) buffer;
            
            // Unlike the other fields, a trigger channel that is missing or not a number falls
            // back to channel 1.
            if(!_parameters.WAVE_RECORD_PARAMS.TRIG_CHANNEL.TryParseInt(out buffer))
                buffer = 1;
            pqRecord.PQRecordProperties.AdvancedProperties.TriggerChannel = (PV.TrigChannel) buffer;

            float fBuffer;
            // The parse result is ignored, and fBuffer becomes the trigger level as returned.
            _parameters.WAVE_RECORD_PARAMS.LEVEL.TryParseFloat(out fBuffer);
            pqRecord.PQRecordProperties.AdvancedProperties.TriggerValue = fBuffer;

            // Reuses buffer; this parse writes it before the cast to the slope enum.
            _parameters.WAVE_RECORD_PARAMS.SLOPE.TryParseInt(out buffer);
            pqRecord.PQRecordProperties.Slope = (PV.WaveformSlopeEnum) buffer;

            pqRecord.PQRecordProperties.InrushTriggerTime = _parameters.WAVE_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
            // Set unconditionally, so the trigger time is always marked as present.
            pqRecord.PQRecordProperties.InrushTriggerTimeSpecified = true;

            pqRecord.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            return pqRecord;
        }

        /// <summary>
        /// Parses all numeric text parameters first, then writes them to the settings together with
        /// fixed channel ratios and the derived wiring and sync data.
        /// </summary>
        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {
            double buffer;
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out buffer);
            double nominalFrequency = buffer;

            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out buffer);
            double nominalVoltage = buffer;

            // Only the exact string "1" enables event capture.
            bool captureEvents = _parameters.CAPTURE_EVENTS == "1";
            
            float fBuffer;
            _parameters.DIP.TryParseFloat(out fBuffer);
            float dipTreshold = fBuffer;

            _parameters.SWELL.TryParseFloat(out fBuffer);
            float swellTreshold = fBuffer;

            _parameters.INTERRUPT.TryParseFloat(out fBuffer);
            float interruptTreshold = fBuffer;

            int intBuffer;
            _parameters.VOLTAGE_RATIO.TryParseInt(out intBuffer);
            var voltageRatio = intBuffer;

            _parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt(out intBuffer);
            var trikotStarFactorId = intBuffer;

            _parameters.WAVE_RECORD_PARAMS.DURATION.TryParseDouble(out buffer);
            var duration = buffer;

            // Fixed ratio values are used for channels 1, 2, 3 and 0, whatever the parameters say.
            // The parsed VOLTAGE_RATIO is stored separately below.
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(1, 100.0, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(2, 100.0, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(3, 100.0, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(0, 100.0, 1));

            // Current channels 1, 2, 3 and 0 get the same kind of fixed entry, with 300 instead of
            // 100.
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(1, 300.0, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(2, 300.0, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(3, 300.0, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(0, 300.0, 1));

            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);

            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();

            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = nominalFrequency;
            // The neutral clamp entry is added first, so the phase clamp entry always comes
            // second.
            actualSettingsUsed.PowerMasterClampData.Add(_parameters.CLAMP_N.CreateFrom());

            // CLAMP_PH is used when it is set. When it is null, CLAMP_PH1 is used instead.
            var clampPh = (_parameters.CLAMP_PH ?? _parameters.CLAMP_PH1);
            actualSettingsUsed.PowerMasterClampData.Add(clampPh.CreateFrom());

            actualSettingsUsed.CaptureEvents = captureEvents;
            actualSettingsUsed.DipTreshold = dipTreshold;
            actualSettingsUsed.SwellTreshold = swellTreshold;
            actualSettingsUsed.InterruptTreshold = interruptTreshold;
            actualSettingsUsed.VoltageRatio = voltageRatio;
            actualSettingsUsed.TrikotStarFactorId = trikotStarFactorId;
            // Total duration per sample. For example, a DURATION of 2.0 with 400 samples gives
            // 0.005.
            actualSettingsUsed.IntervalDuration = duration / _originalInrushNumberOfSamples;
        }
    }
}
