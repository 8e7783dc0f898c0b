/*
 * Assembles the record properties for one downloaded general record from the parsed parameter XML.
 * Create fills the entry number and file name from the entry path, the start and stop causes
 * through RecordStatusProvider, the interval count from the supplied time-axis builder, and the
 * capture flags. It then creates the settings object, attaches it and lets BuildSettings fill it.
 * BuildSettings parses numeric strings, adds fixed channel ratios and derives wiring and frequency
 * sync through the logic helpers. It hands alarm, inrush and transient settings and clamp data to
 * their own builders.
 */
using System.IO;
using Elsalix.PowerView.Common;
using PV = Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    using Elsalix.PowerView.PQ;

    public class PQDataSingleRecordBuilder : IPQDataSingleRecordBuilder
    {
        private readonly IPQTimeAxisBuilder _pqTimeAxisBuilder;
        private readonly ProjectUIF_PARAMS _parameters;
        private readonly string _fileEntryName;
        private readonly PowerMasterClampDataBuilder _clampBuilder;
        private readonly PhaseWiringLogic _phaseWiringLogic;
        private readonly FrequencySyncLogic _frequencySyncLogic;

        public PQDataSingleRecordBuilder(IPQTimeAxisBuilder pqTimeAxisBuilder, ProjectUIF_PARAMS parameters, string fileEntryName, PowerMasterClampDataBuilder clampBuilder)
        {
            _pqTimeAxisBuilder = pqTimeAxisBuilder;
            _parameters = parameters;
            _fileEntryName = fileEntryName;
            _clampBuilder = clampBuilder;
            _phaseWiringLogic = new PhaseWiringLogic();
            // FrequencySyncLogic is built once from the synchronization and connection values, and
            // BuildSettings later asks it for the sync quantity.
            _frequencySyncLogic = new FrequencySyncLogic(parameters.SYNCHRONIZATION, parameters.CONNECTION);
        }


        public PQDataSingleRecord Create()
        {
            PQDataSingleRecord pqDataSingleRecord = new PQDataSingleRecord();

            pqDataSingleRecord.PQRecordProperties.DownloadedAsEntryNo = FileEntry.GetEntryNumberFromFileName(_fileEntryName);
            pqDataSingleRecord.PQRecordProperties.SDFileName = Path.GetFileName(_fileEntryName);
            pqDataSingleRecord.PQRecordProperties.StopCause = RecordStatusProvider.GetRecordStopCause(_parameters.RECORD_PARAMS.STOP_CAUSE);
            // Calls the axis builder's Create and keeps only its sample count; with
            // GeneralRecordAxisBuilder that is the number of timestamps.
            pqDataSingleRecord.PQRecordProperties.NumberOfIntervals = _pqTimeAxisBuilder.Create().NumberOfSamples;

            // The start cause is set only when present, while the stop cause is always mapped,
            // with an unknown code or null becoming Undefined.
            if (_parameters.RECORD_PARAMS.START_CAUSE != null)
            {
                pqDataSingleRecord.PQRecordProperties.StartCause = RecordStatusProvider.GetRecordStartCause(_parameters.RECORD_PARAMS.START_CAUSE);
            }

            // These flags are true only for the exact string "1"; "true", " 1" or null all give
            // false.
            pqDataSingleRecord.PQRecordProperties.AlarmCapture = _parameters.CAPTURE_ALARMS == "1";

            pqDataSingleRecord.PQRecordProperties.EventsCapture = _parameters.CAPTURE_EVENTS == "1";

            int eventsCaptureExtended;
            // A failed parse leaves 0, so the enum gets 1; the stored value is always the parsed
            // number plus one, e.g. "1" becomes 2.
            int.TryParse(_parameters.RECORD_PARAMS.INC_ACTIVE_EVENTS, out eventsCaptureExtended);
            pqDataSingleRecord.PQRecordProperties.EventsCaptureExtended = (PV.IncludeEnum)(eventsCaptureExtended+1);

            int alarmsCaptureExtended;
            int.TryParse(_parameters.RECORD_PARAMS.INC_ACTIVE_ALARMS, out alarmsCaptureExtended);
            pqDataSingleRecord.PQRecordProperties.AlarmsCaptureExtended = (PV.IncludeEnum)(alarmsCaptureExtended + 1);


            pqDataSingleRecord.PQRecordProperties.InrushCapture = _parameters.RECORD_PARAMS.INC_ACTIVE_INRUSH == "1";

            pqDataSingleRecord.PQRecordProperties.TransientsCapture = _parameters.RECORD_PARAMS.INC_ACTIVE_TRANSIENTS == "1";

            pqDataSingleRecord.PQRecordProperties.RvcCapture = _parameters.RECORD_PARAMS.INC_ACTIVE_RVC == "1";

            pqDataSingleRecord.PQRecordProperties.SignallingCapture = _parameters.RECORD_PARAMS.INC_ACTIVE_SIGNALLING == "1";

            // The harmonics capture type is set only when the field exists; an unparsable value is
            // cast from 0.
            if (_parameters.General_IncludeHarmonics != null)
            {
                int harnCaptureOption = 0;
                int.TryParse(_parameters.General_IncludeHarmonics, out harnCaptureOption);
                pqDataSingleRecord.PQRecordProperties.HarmonicsCaptureType = (RecHarmonicsIncluded)harnCaptureOption;
            }

            pqDataSingleRecord.PQRecordProperties.GpsPosition = _parameters.gps_position;

            var actualSettingsUsed = new PQRecordSetting();
            // The settings object is attached before BuildSettings fills it, so the record and the
            // builder share the same instance.
            pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed = actualSettingsUsed;
            
            BuildSettings(actualSettingsUsed);

            pqDataSingleRecord.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

            pqDataSingleRecord.PQRecordProperties.GpsPosition = _parameters.gps_position;

            return pqDataSingleRecord;
        }

        /// <summary>
        /// Copies parsed parameter values into the settings object, storing whatever each parsing
        /// extension method leaves in its out value without raising an error here. RECORD_PARAMS,
        /// SIGNALING and its SIGNAL1 and SIGNAL2 must be present, since they are dereferenced
        /// directly.
        /// </summary>
        private void BuildSettings(PQRecordSetting actualSettingsUsed)
        {

            #region Parsing initialization

            double systemFrequency;
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out systemFrequency);

            double nominalVoltage;
            _parameters.NOMINAL_VOLTAGE.TryParseDouble(out nominalVoltage);

            bool captureEvents = _parameters.CAPTURE_EVENTS == "1";



            float dip;
            _parameters.DIP.TryParseFloat(out dip);

            float swell;
            _parameters.SWELL.TryParseFloat(out swell);

            float interrupt;
            _parameters.INTERRUPT.TryParseFloat(out interrupt);


            float dipHysteresis;
            _parameters.DIP_HYSTERESIS.TryParseFloat(out dipHysteresis);

            float swellHysteresis;
            _parameters.SWELL_HYSTERESIS.TryParseFloat(out swellHysteresis);

            float interruptHysteresis;
            _parameters.INTERRUPT_HYSTERESIS.TryParseFloat(out interruptHysteresis);

            float rvcHysteresis;
            _parameters.RVC_HYST.TryParseFloat(out rvcHysteresis);

            float rvcThreshold;
            _parameters.RVC_THRESHOLD.TryParseFloat(out rvcThreshold);

            int voltageRatioPrim;
            // GetVoltageRatio returns a pair; Item1 is stored as the primary ratio and Item2 as
            // the secondary.
            _parameters.GetVoltageRatio().Item1.TryParseInt(out voltageRatioPrim);

            int voltageRatioSec;
            _parameters.GetVoltageRatio().Item2.TryParseInt(out voltageRatioSec);

            int trikotStar;
            _parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt(out trikotStar);

            double intervalInMillis;
            _parameters.RECORD_PARAMS.INTERVAL.TryParseDouble(out intervalInMillis);

            double signallingDuration;
            _parameters.RECORD_PARAMS.SIGNALLING_DURATION.TryParseDouble(out signallingDuration);

            double signallingThreshold;
            _parameters.RECORD_PARAMS.SIGNALLING_THRESHOLD.TryParseDouble(out signallingThreshold);

            double signalling1Freqeuncy;
            _parameters.SIGNALING.SIGNAL1.f.TryParseDouble(out signalling1Freqeuncy);

            double signalling2Freqeuncy;
            _parameters.SIGNALING.SIGNAL2.f.TryParseDouble(out signalling2Freqeuncy);


            #endregion

            // Adds fixed ratios for channels 1, 2, 3 and 0 regardless of the parameters, with the
            // values 100 and 1 for voltage and 300 and 1 for current.
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(1, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(2, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(3, 100, 1));
            actualSettingsUsed.VoltageRatios.Add(new PQChannelRatio(0, 100, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(1, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(2, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(3, 300, 1));
            actualSettingsUsed.CurrentRatios.Add(new PQChannelRatio(0, 300, 1));

            // The phase wiring is derived from the connection string by PhaseWiringLogic and then
            // decides the wiring configuration below.
            actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            // Two-phase wiring maps to Phase2Wire. Every other wiring maps to ThreeWire.
            actualSettingsUsed.WiringConfiguration = actualSettingsUsed.PhaseWiring == PhaseWiring.TwoWire ? WiringConfiguration.Phase2Wire : WiringConfiguration.ThreeWire;
            actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();
            actualSettingsUsed.NominalVoltage = nominalVoltage;
            actualSettingsUsed.NominalFrequency = systemFrequency;
            // All clamp data from the clamp builder is appended to the existing list rather than
            // replacing it.
            actualSettingsUsed.PowerMasterClampData.AddRange(_clampBuilder.BuildAll());
            actualSettingsUsed.CaptureEvents = captureEvents;
            actualSettingsUsed.DipTreshold = dip;
            actualSettingsUsed.SwellTreshold = swell;
            actualSettingsUsed.InterruptTreshold = interrupt;
            actualSettingsUsed.DipHysteresis = dipHysteresis;
            actualSettingsUsed.SwellHysteresis = swellHysteresis;
            actualSettingsUsed.InterruptHysteresis = interruptHysteresis;
            actualSettingsUsed.RvcHysteresis = rvcHysteresis;
            actualSettingsUsed.RvcThreshold = rvcThreshold;
            actualSettingsUsed.VoltageRatio = voltageRatioPrim;
            actualSettingsUsed.VoltageRatioSecondary = voltageRatioSec;
            actualSettingsUsed.TrikotStarFactorId = trikotStar;
            actualSettingsUsed.SignallingDuration = signallingDuration;
            actualSettingsUsed.SignallingThreshold = signallingThreshold;
            actualSettingsUsed.Signalling1Freq = signalling1Freqeuncy;
            actualSettingsUsed.Signalling2Freq = signalling2Freqeuncy;
            actualSettingsUsed.IntervalDuration = intervalInMillis;
            actualSettingsUsed.Customer = _parameters.CustomerName;
            actualSettingsUsed.Profile = EnumHelper<ProfileEnum>.ParseOrReturnDefault(_parameters.Profile);
            // The start-pressed time is converted only when the structure is present; otherwise
            // the property keeps its initial value.
            if (_parameters.RECORD_PARAMS.START_PRESSED_TIME != null)
            {
                actualSettingsUsed.StartPressedTime = _parameters.RECORD_PARAMS.START_PRESSED_TIME.ConvertTimeStructure();
            }

            int pm_method;
            _parameters.meas_method.TryParseInt(out pm_method);
            // The parsed number is cast directly, so a value outside the enum's defined members is
            // stored as it is.
            actualSettingsUsed.PowerMeasurementMethod = (PowerMeasurementMethodEnum)pm_method;

            // AlarmSettingsBuilder reads only the first entry of ALARMS and throws if ALARMS is
            // empty; each resulting setting is added to the existing list.
            var alarmSettingsBuilder = new AlarmSettingsBuilder(_parameters.ALARMS);
            foreach (var alarmSetting in alarmSettingsBuilder.Build())
                actualSettingsUsed.AlarmSettings.Add(alarmSetting);

            var inrushSettingsBuilder = new InrushRecord.InrushSettingsBuilder(_parameters.RECORD_PARAMS.INRUSH_PARAMS);
            actualSettingsUsed.InrushSettings = inrushSettingsBuilder.Build();

            // A fresh TransientXtSettings instance is handed to the transient settings builder
            // alongside the transient record parameters.
            var transientXtSettings = new TransientXtSettings();

            var transientsSettingsBuilder = new InrushRecord.TransientSettingsBuilder(_parameters.TRANSIENTS_RECORD_PARAMS, transientXtSettings);
            actualSettingsUsed.TransientSettings = transientsSettingsBuilder.Build();
        }
    }
}
