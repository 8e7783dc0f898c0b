/*
 * Reads the settings a record actually used once, at construction, and turns them into an
 * "EventSettings" info group of display rows. CreateProperties adds the nominal voltage with the
 * wiring range text. Then, for dips, swells and interruptions, it adds a threshold row shown both
 * as percent and as volts, each followed by a hysteresis row only when one is stored.
 * FormatEventSettingsGroupName builds the item keys by prefixing the group name.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    /// <summary>
    /// Builds the dip, swell and interruption settings from the settings the record actually used.
    /// </summary>
    internal class RecordEventSettingsInfoBuilder : ISpecificPropertiesBuilder
    {
        /// <summary>
        /// Used both as the group key and as the prefix of every event item key, so renaming it
        /// changes all of them at once.
        /// </summary>
        private const string EventSettingsGroupName = "EventSettings";

        private readonly PQRecordSetting _pqSett;

        public RecordEventSettingsInfoBuilder(PQDataSingleRecord rec)
        {
            // Only the used settings are kept; this builder does not hold the record itself.
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup group = RecordInfo.CreateGroup(EventSettingsGroupName);

            // Computed once, appended to the nominal voltage text, and passed as the first
            // argument of every threshold and hysteresis row.
            string rangeWithLl = Localization.GetURangeWithLL(_pqSett.PhaseWiring);

            // This row takes its key from the measurement prefix, not the event prefix, and has no
            // range argument.
            group.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("NominalVoltage"), Localization.GetValueWithUnit(_pqSett.NominalVoltage, Unit.Volts) + " " + rangeWithLl));
            // Thresholds are stored as fractions of nominal voltage: with 0.9 and 230 V this shows
            // "90 % (207 V)".
            group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("DipThreshold"), Localization.GetValueWithUnit(_pqSett.DipTreshold * 100f, Unit.Percent) + " (" + Localization.GetValueWithUnit(_pqSett.NominalVoltage * _pqSett.DipTreshold, Unit.Volts) + ")"));
            // Hysteresis rows appear only when a value is present, and are shown as stored,
            // without the ×100 scaling used for thresholds.
            if (_pqSett.DipHysteresis != null)
                group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("DipHysteresis"), Localization.GetValueWithUnit((double)_pqSett.DipHysteresis, Unit.Percent)));
            group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("SwellThreshold"), Localization.GetValueWithUnit(_pqSett.SwellTreshold * 100f, Unit.Percent) + " (" + Localization.GetValueWithUnit(_pqSett.NominalVoltage * _pqSett.SwellTreshold, Unit.Volts) + ")"));
            if (_pqSett.SwellHysteresis != null)
                group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("SwellHysteresis"), Localization.GetValueWithUnit((double)_pqSett.SwellHysteresis, Unit.Percent)));
            group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("InterruptionThreshold"), Localization.GetValueWithUnit(_pqSett.InterruptTreshold * 100f, Unit.Percent) + " (" + Localization.GetValueWithUnit(_pqSett.NominalVoltage * _pqSett.InterruptTreshold, Unit.Volts) + ")"));
            if (_pqSett.InterruptHysteresis != null)
                group.Add(RecordInfo.CreateItem(rangeWithLl, FormatEventSettingsGroupName("InterruptionHysteresis"), Localization.GetValueWithUnit((double)_pqSett.InterruptHysteresis, Unit.Percent)));
            return group;
        }
        /// <summary>
        /// Plain concatenation: "SwellHysteresis" becomes "EventSettingsSwellHysteresis".
        /// </summary>
        internal static string FormatEventSettingsGroupName(string suffix)
        {
            return EventSettingsGroupName + suffix;
        }
    }
}
