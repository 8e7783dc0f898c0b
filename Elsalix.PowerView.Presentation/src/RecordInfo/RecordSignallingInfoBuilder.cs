/*
 * Turns the record's actual settings into a display group of mains signalling settings. The
 * constructor reads those settings once, and CreateProperties builds the group from them in a
 * fixed order: nominal voltage, frequency 1, frequency 2, duration, then threshold. Each row's
 * label is a localization key, and each value is formatted with its unit through Localization.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    /// <summary>
    /// Builds the mains signalling settings group; each setting appears only when present.
    /// </summary>
    internal class RecordSignallingInfoBuilder: ISpecificPropertiesBuilder
    {
        private const string SignallingSettingsGroupName = "SignallingSettings";
        /// <summary>
        /// Set once in the constructor, and the only source CreateProperties reads from.
        /// </summary>
        private readonly PQRecordSetting _pqSett;
        
        public RecordSignallingInfoBuilder(PQDataSingleRecord rec)
        {
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;   
        }

        public InfoGroup CreateProperties()
        {
            var signallingSettingsGroup = RecordInfo.CreateGroup(SignallingSettingsGroupName);
            // The wiring-dependent range text is appended to the nominal voltage value. The
            // threshold row does not get it, unlike the rapid voltage change builder.
            var urangeForWiring =  Localization.GetURangeWithLL(_pqSett.PhaseWiring);
            var nominalVolt = $"{Localization.GetValueWithUnit(_pqSett.NominalVoltage, Unit.Volts)} {urangeForWiring}";
            // This row is added without any check, so every group has at least the nominal
            // voltage.
            signallingSettingsGroup.Add(RecordInfo.CreateItem($"{PowerMasterRecordInfoBuilder.FormatMeasurementGroupName(nameof(_pqSett.NominalVoltage))}", nominalVolt));

            if (_pqSett.Signalling1Freq.HasValue)
            {
                signallingSettingsGroup.Add(RecordInfo.CreateItem(FormatSignallingSettingsGroupName("Frequency1"),
                    Localization.GetValueWithUnit(_pqSett.Signalling1Freq.Value, Unit.Hertz)));
            }
            // Checked independently of Frequency1, so a group can show Frequency2 without
            // Frequency1.
            if (_pqSett.Signalling2Freq.HasValue)
            {
                signallingSettingsGroup.Add(RecordInfo.CreateItem(FormatSignallingSettingsGroupName("Frequency2"),
                    Localization.GetValueWithUnit(_pqSett.Signalling2Freq.Value, Unit.Hertz)));
            }
            if (_pqSett.SignallingDuration.HasValue)
            {
                signallingSettingsGroup.Add(RecordInfo.CreateItem(FormatSignallingSettingsGroupName("Duration"),
                    Localization.GetValueWithUnit(_pqSett.SignallingDuration.Value, Unit.Seconds)));
            }
            if (_pqSett.SignallingThreshold.HasValue)
            {
                // Unlike the rapid voltage change threshold, this one is already in percent: 2 %
                // of 230 V shows as 4.6 V.
                signallingSettingsGroup.Add(RecordInfo.CreateItem(FormatSignallingSettingsGroupName("Threshold"),
                    $"{Localization.GetValueWithUnit(_pqSett.SignallingThreshold.Value, Unit.Percent)} ({Localization.GetValueWithUnit(_pqSett.NominalVoltage * (double)_pqSett.SignallingThreshold.Value / 100.0, Unit.Volts)})"));
            }
            return signallingSettingsGroup;
        }

        /// <summary>
        /// Prefixes a localization key, e.g. "Duration" becomes "SignallingSettingsDuration".
        /// </summary>
        internal static string FormatSignallingSettingsGroupName(string suffix)
        {
            return $"{SignallingSettingsGroupName}{suffix}";
        }
    }
}
