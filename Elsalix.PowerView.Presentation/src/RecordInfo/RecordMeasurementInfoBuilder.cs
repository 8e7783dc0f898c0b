/*
 * Builds the measurement-settings info group for one record from its properties and the settings
 * it actually used. CreateProperties adds nominal voltage, an optional transformer ratio row and
 * connection row, the clamp rows from AddClamps, frequency, frequency sync and wiring. For FineRec
 * records it also adds the capture rows made by the Set helpers. SupportedClampDirection decides,
 * from the normalized file version and the clamp count, whether AddClamps also writes a per-phase
 * current direction row. Every row key goes through FormatMeasurementGroupName, and the capture
 * helpers turn boolean flags or IncludeEnum modes into localization keys.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    /// <summary>
    /// Clamp direction is shown only for instrument 5 from firmware 3 and instrument 3 from
    /// firmware 19, and only with exactly four clamp entries, so indexes 0..3 below are valid.
    /// </summary>
    public static class SupportedClampDirection
    {
        /// <summary>
        /// Both parts must hold: instrument 3 with firmware 20 and four clamps gives true, but the
        /// same with five entries gives false, and any instrument id other than 3 or 5 gives false.
        /// The clamp count is read only when the version test passes.
        /// </summary>
        public static bool IsSupported(FileVersion version, IList<PowerMasterClampData> clampData)
        {
            return ((version.InstrumentId == 5 && version.FirmwareId >= 03) || (version.InstrumentId == 3 && version.FirmwareId >= 19))
                   && clampData.Count == 4;
        }
    }

    /// <summary>
    /// Fills the "MeasSettings" group; the settings and properties are read from the record once in
    /// the constructor, and each CreateProperties call builds a new group from them.
    /// </summary>
    internal class RecordMeasurementBuilder : ISpecificPropertiesBuilder
    {
        private readonly PQRecordSetting _pqSett;
        /// <summary>
        /// Source of the capture flags, the record subtype, the instrument used and the normalized
        /// file version.
        /// </summary>
        private readonly PQRecordProperties _pqProps;

        public RecordMeasurementBuilder(PQDataSingleRecord rec)
        {
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;
            _pqProps = rec.PQRecordProperties;
        }

        /// <summary>
        /// Index 0 is the neutral clamp and index 1 the phase clamp. With one to three clamp
        /// entries the phase clamp lookup throws, because only a count above zero is checked.
        /// </summary>
        private void AddClamps(InfoGroup measurementSettings)
        {
            // A new description provider is created on every call and used for both the clamp
            // descriptions and the directions.
            var clampDataDescriptionProvider = new PowerMasterClampDataDescriptionProvider();
            // With no clamp entries the method adds nothing, not even empty clamp rows.
            if (_pqSett.PowerMasterClampData.Count > 0)
            {
                // The phase clamp row is added before the neutral row, so they show in that order.
                measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("I123Clamp"), clampDataDescriptionProvider.GetDescription(_pqSett.PowerMasterClampData[1]), true));
                measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("InClamp"), clampDataDescriptionProvider.GetDescription(_pqSett.PowerMasterClampData[0]), true));
                // The direction row comes only after both clamp rows, and only when the version
                // and four-entry test passes.
                if (SupportedClampDirection.IsSupported(_pqProps.FileVersionNormalized, _pqSett.PowerMasterClampData))
                {
                    // Directions are listed as phase 1, 2, 3 and then the neutral, matching clamp
                    // indexes 1, 2, 3 and 0.
                    string text = Localization.GetSymbolPhase(new QuantityInfo(QuantityType.InstantaneousPower, PhaseType.PerPhase, 1)) + " - " +
                                clampDataDescriptionProvider.GetClampDirectionDescription(_pqSett.PowerMasterClampData[1]) + ", " +
                                Localization.GetSymbolPhase(new QuantityInfo(QuantityType.InstantaneousPower, PhaseType.PerPhase, 2)) + " - " +
                                clampDataDescriptionProvider.GetClampDirectionDescription(_pqSett.PowerMasterClampData[2]) + ", " +
                                Localization.GetSymbolPhase(new QuantityInfo(QuantityType.InstantaneousPower, PhaseType.PerPhase, 3)) + " - " +
                                clampDataDescriptionProvider.GetClampDirectionDescription(_pqSett.PowerMasterClampData[3]) + ", " +
                                Localization.GetSymbolPhase(new QuantityInfo(QuantityType.InstantaneousPower, PhaseType.PerPhase, 0)) + " - " +
                                clampDataDescriptionProvider.GetClampDirectionDescription(_pqSett.PowerMasterClampData[0]);
                    // Example: with all four clamps the value reads as four "phase symbol -
                    // direction" pairs joined by ", ".
                    var clampDirection = RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("CurrentDirection"), text);
                    measurementSettings.Add(clampDirection);
                }
            }
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup measurementSettings = RecordInfo.CreateGroup("MeasSettings");

            string rangeWithLl = Localization.GetURangeWithLL(_pqSett.PhaseWiring);

            // Same nominal voltage row as the event settings group builds, with the wiring range
            // appended.
            measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("NominalVoltage"), Localization.GetValueWithUnit(_pqSett.NominalVoltage, Unit.Volts) + " " + rangeWithLl));
            int voltageRatioSecondary = _pqSett.VoltageRatioSecondary;
            // A secondary of 0 is treated as 1 so the ratio test does not divide by zero; the
            // displayed text still shows the stored 0.
            if (voltageRatioSecondary == 0)
            {
                voltageRatioSecondary = 1;
            }
            // Integer division: a ratio of 400:230 gives 1 and is hidden, like 1:1.
            if (_pqSett.VoltageRatio / voltageRatioSecondary != 1)
            {
                // Example: ratio 20000 with secondary 100 divides to 200 and shows "20000 : 100 ",
                // with a trailing space from the format string.
                measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("PTransformer"), _pqSett.VoltageRatio + String.Format(" : {0} ", _pqSett.VoltageRatioSecondary)));
            }
            // An id of 0 means no connection row at all.
            if (_pqSett.TrikotStarFactorId != 0)
            {
                string startFactorId = string.Empty;
                // Ids other than 1 and 2 still add a row, with an empty value.
                if (_pqSett.TrikotStarFactorId == 1)
                    startFactorId = "[trikotnikzvezda]";
                // Two separate checks; since the id can equal only one value, at most one
                // assignment happens.
                if (_pqSett.TrikotStarFactorId == 2)
                    startFactorId = "[zvezdatrikotnik]";

                measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("PTransformerConn"), startFactorId));
            }
            // Clamp rows sit between the transformer rows and the frequency row.
            AddClamps(measurementSettings);
            measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Frequency"), new PowerMasterFrequencyDescriptionProvider().GetDescription(_pqSett.NominalFrequency)));
            // Frequency sync is shown as the phase symbol of the quantity used for
            // synchronisation.
            measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("FrequencySync"), Localization.GetSymbolPhase(_pqSett.FrequencySyncQuantity)));
            // Wiring is shown in its own localized form here, while the nominal voltage row uses
            // the range text from the same wiring.
            measurementSettings.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Connection"), Localization.GetPhaseWiring(_pqSett.PhaseWiring)));
            // Capture settings are shown only for FineRec records; transient, inrush and RVC
            // capture only for PowerMaster instruments.
            if (_pqProps.SubType == RecordSubType.FineRec)
            {
                // Rows keep this order: harmonics, alarms, events, signalling. The alarm helper,
                // like the events one, throws on an unknown mode.
                measurementSettings.Add(SetHarmCapture());
                measurementSettings.Add(SetAlarmCapture());
                measurementSettings.Add(SetEventsCapture());
                measurementSettings.Add(SetSignallingCapture());
                // The instrument model comes from the instrument the record actually used, not
                // from the settings.
                if (_pqProps.ActualInstrumentUsed.InstrumentModel == PVInstrument.PowerMaster)
                {
                    measurementSettings.Add(SetTransientCapture());
                    measurementSettings.Add(SetInrushCapture());
                    measurementSettings.Add(SetRvcCapture());
                }
            }
            return measurementSettings;
        }

        /// <summary>
        /// Each boolean helper picks one of two localization keys; for example, RvcCapture false
        /// gives the "RvcCaptureDisabled" text.
        /// </summary>
        private InfoItem SetRvcCapture()
        {
            string value = Localization.GetString((_pqProps.RvcCapture ? "RvcCaptureEnabled" : "RvcCaptureDisabled"));
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("RvcCapture"), value);
        }

        private InfoItem SetInrushCapture()
        {
            string value = Localization.GetString((_pqProps.InrushCapture ? "InrushTypeSignallingEnabled" : "InrushTypeSignallingDisabled"));
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("InrushCapture"), value);
        }

        private InfoItem SetTransientCapture()
        {
            string value = Localization.GetString((_pqProps.TransientsCapture ? "TransientTypeSignallingEnabled" : "TransientTypeSignallingDisabled"));
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("TransientCapture"), value);
        }

        /// <summary>
        /// Maps the harmonics capture type to a localized text for the "HarmCapture" row.
        /// </summary>
        private InfoItem SetHarmCapture()
        {
            RecHarmonicsIncluded harmonicCapture = _pqProps.HarmonicsCaptureType;
            string value = null;
            switch (harmonicCapture)
            {
                // None is shown as limited harmonics, not as no harmonics. Any other value leaves
                // the row with a null value.
                case RecHarmonicsIncluded.None:
                    value = Localization.GetString("InfoItemHarmLimited");
                    break;
                case RecHarmonicsIncluded.Harmonics:
                    value = Localization.GetString("InfoItemHarmAll");
                    break;
                case RecHarmonicsIncluded.Harmonics_Iharmonics:
                    value = Localization.GetString("InfoItemHarmIharmAll");
                    break;
            }
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("HarmCapture"), value);
        }

        private InfoItem SetEventsCapture()
        {
            // Starts empty, but every case that does not throw assigns it, so the empty text never
            // reaches the row.
            string value = "";
            switch (_pqProps.EventsCaptureExtended)
            {
                // Always means the record's own flag decides; the other cases fix the result no
                // matter what the flag says.
                case PQ.PV.IncludeEnum.Always:
                    value = Localization.GetString((_pqProps.EventsCapture ? "EventsTypeEventEnabled" : "EventsTypeEventDisabled"));
                    break;
                case PQ.PV.IncludeEnum.AlwaysDisabled:
                    value = Localization.GetString("EventsTypeEventDisabled");
                    break;
                case PQ.PV.IncludeEnum.AlwaysEnabled:
                    value = Localization.GetString("EventsTypeEventEnabled");
                    break;
                case PQ.PV.IncludeEnum.AlwaysEnabledWithWaveforms:
                    value = Localization.GetString("EventsTypeEventEnabledWithWaveforms");
                    break;
                // An unknown value throws, and the whole measurement group fails with it.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("EventsCapture"), value);
        }

        private InfoItem SetAlarmCapture()
        {
            // No initial value is needed because each case either assigns or throws.
            string value;
            // Same mapping as the events helper with alarm keys: Always defers to AlarmCapture,
            // the other cases fix the text, and an unknown value throws with the class name as
            // parameter name.
            switch (_pqProps.AlarmsCaptureExtended)
            {
                case PQ.PV.IncludeEnum.Always:
                    value = Localization.GetString((_pqProps.AlarmCapture ? "AlarmTypeAlarmsEnabled" : "AlarmTypeAlarmsDisabled"));
                    break;
                case PQ.PV.IncludeEnum.AlwaysDisabled:
                    value = Localization.GetString("AlarmTypeAlarmsDisabled");
                    break;
                case PQ.PV.IncludeEnum.AlwaysEnabled:
                    value = Localization.GetString("AlarmTypeAlarmsEnabled");
                    break;
                case PQ.PV.IncludeEnum.AlwaysEnabledWithWaveforms:
                    value = Localization.GetString("AlarmTypeEventEnabledWithWaveforms");
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(RecordMeasurementBuilder));
            }
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("AlarmCapture"), value);
        }

        /// <summary>
        /// Signalling has no extended mode; only its flag decides between enabled and disabled.
        /// </summary>
        private InfoItem SetSignallingCapture()
        {
            string value = Localization.GetString((_pqProps.SignallingCapture ? "SignallingTypeSignallingEnabled" : "SignallingTypeSignallingDisabled"));
            return RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("SignallingCapture"), value);
        }
    }
}
