/*
 * Builds the "RecProp" info group for a single record from its properties, settings, instrument,
 * time axis and flags. Rows appear in a fixed order. Many of them are added only when their data
 * is present or meaningful, so the group's length varies from record to record.
 */
using System;
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordPropertiesBuilder : ISpecificPropertiesBuilder
    {
        private readonly PQDataSingleRecord _rec;
        private readonly PQInstrument _pqInst;
        private readonly PQRecordSetting _pqSett;
        private readonly PQRecordProperties _pqProps;

        public RecordPropertiesBuilder(PQDataSingleRecord rec)
        {
            _rec = rec;
            _pqInst = rec.PQRecordProperties.ActualInstrumentUsed;
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;
            _pqProps = rec.PQRecordProperties;
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup recordProps = RecordInfo.CreateGroup("RecProp");
            PowerMasterProfileDescriptionProvider powerMasterProfileDescriptionProvider = new PowerMasterProfileDescriptionProvider();
            // The profile row borrows the measurement group naming from
            // PowerMasterRecordInfoBuilder, and its text comes from the profile description
            // provider.
            recordProps.Add(RecordInfo.CreateItem(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Profile"), powerMasterProfileDescriptionProvider.GetDescription(_pqSett.ProfileEnum)));

            // Start-press times dated 1945 or earlier are treated as unset and skipped. A default
            // DateTime, year 1, is one such value.
            if ((_pqProps.ActualSettingsUsed.StartPressedTime).Year > 1945)
            {
                recordProps.Add(RecordInfo.CreateItem("RecPropStartButtonPress", Localization.GetLongDateTimeWithMs(_pqProps.ActualSettingsUsed.StartPressedTime)));
            }
            recordProps.Add(RecordInfo.CreateItem("RecPropStartTime", Localization.GetLongDateTimeWithMs(_pqProps.ActualStartTime)));
            recordProps.Add(RecordInfo.CreateItem("RecPropStopTime", Localization.GetLongDateTimeWithMs(_pqProps.ActualStopTime)));

            // Waveform-type records show the snapshot length from the time axis instead of
            // interval data.
            if (_rec.IsRecordWaveformSnapshot || _rec.IsRecordTransient || _rec.IsRecordFastWaveform)
            {
                recordProps.Add(RecordInfo.CreateItem("RecPropSnapshotLen", Localization.GetDurationSnapshot(_rec.PQTimeAxis.SnapshotLengthMs, _rec.PQTimeAxis.NumberOfSamples)));
            }
            else if (_pqProps.NumberOfIntervals > 0 && _pqProps.NumberOfIntervals > 0)
            {
                recordProps.Add(RecordInfo.CreateItem("RecPropDuration", Localization.GetDuration(_pqProps.Duration)));
                recordProps.Add(RecordInfo.CreateItem("RecNrOfIntervals", _pqProps.NumberOfIntervals.ToString()));
                recordProps.Add(RecordInfo.CreateItem("IntervalDuration", Localization.GetDuration(TimeSpan.FromSeconds(_pqProps.ActualSettingsUsed.IntervalDuration))));
            }

            // Flagged interval counts are shown only for the LutElsalix dealer; both counts scan
            // the same flags with different code sets.
            if (_pqInst.Dealer == Dealer.LutElsalix)
            {
                // One counter is built with QuantityInfo.Empty and reused for both counts.
                IIntervalsCounter rubbishIntervalsController = new FlaggedIntervalsCounter(_rec.FlagsProvider, QuantityInfo.Empty);
                int rubbishIntervals = rubbishIntervalsController.GetCount(new FlagIntervalChecker(new RubbishApplicableFlagCodes()));
                int interruptIntervals = rubbishIntervalsController.GetCount(new FlagIntervalChecker(new InterruptApplicableFlagCodes()));
                recordProps.Add(RecordInfo.CreateItem("RubbishIntervals", rubbishIntervals.ToString()));
                recordProps.Add(RecordInfo.CreateItem("InterruptIntervals", interruptIntervals.ToString()));
            }

            // The start cause is omitted when Unknown, while the stop cause is always listed.
            if (_pqProps.StartCause != RecordStartCause.Unknown)
            {
                recordProps.Add(RecordInfo.CreateItem("RecPropStartCause", Localization.GetRecordStartCause(_pqProps.StartCause)));
            }
            recordProps.Add(RecordInfo.CreateItem("RecPropStopCause", Localization.GetRecordStopCause(_pqProps.StopCause)));

            if (!String.IsNullOrEmpty(_pqProps.SDFileName))
            {
                // Only the extension is swapped: "A1.DAT" becomes "A1.REC".
                recordProps.Add(RecordInfo.CreateItem("RecPropSDFileName", Path.ChangeExtension(_pqProps.SDFileName, "REC")));
            }

            // Clock type "0" is shown as RTC and "1" as GPS. Any other value adds no row.
            if (_pqProps.ClockType == "0")
                recordProps.Add(RecordInfo.CreateItem("ClockSynchronisation", Localization.GetString("RTC")));
            else if (_pqProps.ClockType == "1")
                recordProps.Add(RecordInfo.CreateItem("ClockSynchronisation", Localization.GetString("GPS")));
            if (_rec.PQRecordProperties.FileVersion > 0)
            {
                recordProps.Add(new InfoItem(Localization.GetString("FileVersion"), _rec.PQRecordProperties.FileVersion.ToString()));
            }
            if (!string.IsNullOrEmpty(_rec.PQRecordProperties.GpsPosition))
            {
                // The converted text is Localization.NotAvailable when the stored position does
                // not hold exactly two coordinates.
                string convertedValue = new GpsCoordinatesConverter().GetString(_rec.PQRecordProperties.GpsPosition);
                recordProps.Add(new InfoItemWithCopy(Localization.GetString("InfoItemGpsPosition"), convertedValue));
            }

            return recordProps;
        }
    }
}
