/*
 * Builds the RVC settings group from the record's actual settings. It adds a nominal-voltage row,
 * then threshold and hysteresis rows, each shown both as a percentage and as volts. The
 * wiring-dependent range text from the phase wiring is appended to the nominal voltage and passed
 * to each threshold and hysteresis row.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordRvcInfoBuilder: ISpecificPropertiesBuilder
    {
        private const string RvcSettingsGroupName = "RvcSettings";
        private readonly PQRecordSetting _pqSett;

        public RecordRvcInfoBuilder(PQDataSingleRecord rec)
        {
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;
        }

        public InfoGroup CreateProperties()
        {
            var rvcSettingsGroup = RecordInfo.CreateGroup(RvcSettingsGroupName);
            var urangeForWiring =  Localization.GetURangeWithLL(_pqSett.PhaseWiring);
            var nominalVolt = $"{Localization.GetValueWithUnit(_pqSett.NominalVoltage, Unit.Volts)} {urangeForWiring}";
            // The key is "MeasSettingsNominalVoltage", built with nameof so it follows the
            // property name.
            rvcSettingsGroup.Add(RecordInfo.CreateItem($"{PowerMasterRecordInfoBuilder.FormatMeasurementGroupName(nameof(_pqSett.NominalVoltage))}", nominalVolt));
            if (_pqSett.RvcThreshold.HasValue) 
            {
                // The threshold is a fraction of nominal voltage: 0.1 shows as 10 % and, at 230 V
                // nominal, as 23 V.
                rvcSettingsGroup.Add(RecordInfo.CreateItem(urangeForWiring, FormatRvcSettingsGroupName("Threshold"), $"{Localization.GetValueWithUnit(_pqSett.RvcThreshold.Value * 100D, Unit.Percent)} ({Localization.GetValueWithUnit(_pqSett.NominalVoltage * (float)_pqSett.RvcThreshold.Value, Unit.Volts)})"));
            }
            if (_pqSett.RvcHysteresis.HasValue && _pqSett.RvcThreshold.HasValue)
            {
                // Hysteresis is shown as a fraction of the threshold voltage, e.g. 0.5 of 11.5 V
                // gives 5.75 V; this reads RvcThreshold.Value, so it is shown only when a threshold
                // is set.
                rvcSettingsGroup.Add(RecordInfo.CreateItem(urangeForWiring, FormatRvcSettingsGroupName("Hysteresis"), $"{Localization.GetValueWithUnit(_pqSett.RvcHysteresis.Value * 100D, Unit.Percent)} ({Localization.GetValueWithUnit(_pqSett.NominalVoltage * _pqSett.RvcHysteresis.Value  * (float)_pqSett.RvcThreshold.Value, Unit.Volts)})"));
            }
            return rvcSettingsGroup;
        }

        private static string FormatRvcSettingsGroupName(string suffix)
        {
            // For example, "Threshold" becomes "RvcSettingsThreshold".
            return $"{RvcSettingsGroupName}{suffix}";
        }
    }
}
