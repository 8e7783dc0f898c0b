/*
 * Builds the record-information view for an energy-meter record. Build creates a RecordInfo and
 * adds groups in a fixed order. Nested ISpecificPropertiesBuilder classes produce four of them,
 * each taking the record in its constructor and returning one InfoGroup from CreateProperties. The
 * base builder's AddMiscInfo adds its part last. The groups therefore land in the order Build
 * calls their helpers.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo.Emeter
{
    public class EmeterRecordInfoBuilder : PowerMasterRecordInfoBuilder
    {
        public EmeterRecordInfoBuilder(PQDataSingleRecord record) : base(record)
        {
        }

        /// <summary>
        /// Replaces the base build with a new RecordInfo over PqProps; the call order below decides
        /// the order in which groups are added.
        /// </summary>
        public override RecordInfo Build()
        {
            var recordInfo = new RecordInfo(PqProps);
            AddRecordPropertiesInfo(recordInfo);
            MeasurementSettingsInfo(recordInfo);
            AddMeasurementPlaceInfo(recordInfo);
            AddMeasurementSetupInfo(recordInfo);
            AddMiscInfo(recordInfo);

            return recordInfo;
        }

        private void MeasurementSettingsInfo(RecordInfo recordInfo)
        {
            var settingsBuilder = new MeasurementSettingsBuilder(Record);
            recordInfo.Add(settingsBuilder.CreateProperties());
        }
        
        private void AddMeasurementPlaceInfo(RecordInfo recordInfo)
        {
            var infoBuilder = new MeasurementPlaceInfoBuilder(Record);
            recordInfo.Add(infoBuilder.CreateProperties());
        }

        private void AddMeasurementSetupInfo(RecordInfo recordInfo)
        {
            var infoBuilder = new MeasurementSetupInfoBuilder(Record);
            recordInfo.Add(infoBuilder.CreateProperties());
        }

        private void AddRecordPropertiesInfo(RecordInfo recordInfo)
        {
            ISpecificPropertiesBuilder info = new RecordPropertiesBuilder(Record);
            recordInfo.Add(info.CreateProperties());
        }

        /// <summary>
        /// Lists the start and stop times, the SD card file name and the file version for the
        /// record.
        /// </summary>
        private class RecordPropertiesBuilder : ISpecificPropertiesBuilder
        {
            private readonly PQDataSingleRecord _rec;
            private readonly PQRecordProperties _pqProps;

            public RecordPropertiesBuilder(PQDataSingleRecord record)
            {
                _rec = record;
                _pqProps = _rec.PQRecordProperties;
            }

            public InfoGroup CreateProperties()
            {
                var recPropGr = RecordInfo.CreateGroup("RecProp");

                // The start-button time is shown only when the normalized file version has
                // firmware id 2 or higher and instrument id exactly 5.
                if (_pqProps.FileVersionNormalized.FirmwareId >= 2 &&
                    _pqProps.FileVersionNormalized.InstrumentId == 5)
                {
                    recPropGr.Add(RecordInfo.CreateItem("RecPropStartButtonPress",
                        Localization.GetLongDateTimeWithMs(_pqProps.ActualSettingsUsed.StartPressedTime), false));
                }
                recPropGr.Add(RecordInfo.CreateItem("RecPropStartTime",
                    Localization.GetLongDateTimeWithMs(_rec.PQRecord.PQAllScalars.OrderBy(x => x.Window).First().StartTime), false));
                recPropGr.Add(RecordInfo.CreateItem("RecPropStopTime",
                    Localization.GetLongDateTimeWithMs(_rec.PQRecord.PQAllScalars.OrderBy(x => x.Window).Last().EndTime), false));

                // A null or empty name omits the row; otherwise the name is shown with its
                // extension replaced, e.g. "DATA01.xyz" appears as "DATA01.REC".
                if (!string.IsNullOrEmpty(_pqProps.SDFileName))
                {
                    recPropGr.Add(RecordInfo.CreateItem("RecPropSDFileName",
                        System.IO.Path.ChangeExtension(_pqProps.SDFileName, "REC"), false));
                }
                // A file version of zero or less omits the row.
                if (_rec.PQRecordProperties.FileVersion > 0)
                {
                    recPropGr.Add(new InfoItem(Localization.GetString("FileVersion"),
                        _rec.PQRecordProperties.FileVersion.ToString(), false));
                }
                return recPropGr;
            }
        }

        /// <summary>
        /// Lists the meter's measurement place, serial number and nominal data as plain text rows.
        /// </summary>
        private class MeasurementPlaceInfoBuilder : ISpecificPropertiesBuilder
        {
            private readonly PQDataSingleRecord _record;

            public MeasurementPlaceInfoBuilder(PQDataSingleRecord record)
            {
                _record = record;
            }

            public InfoGroup CreateProperties()
            {
                var measurementPlaceInfo = RecordInfo.CreateGroup("EmeterMeasurementPlaceInfo");
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterMeasurementPlaceName",
                    _record.PQRecordProperties.EmeterProperties.MeasurementPlace, false));
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterSn",
                    _record.PQRecordProperties.EmeterProperties.SerialNumber, false));
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterNominalData",
                    _record.PQRecordProperties.EmeterProperties.NominalData, false));


                return measurementPlaceInfo;
            }
        }

        /// <summary>
        /// Reads only the actual settings used, listing the clamp descriptions and the phase
        /// wiring.
        /// </summary>
        private class MeasurementSettingsBuilder : ISpecificPropertiesBuilder
        {
            private readonly PQRecordSetting _pqSett;

            public MeasurementSettingsBuilder(PQDataSingleRecord record)
            {
                _pqSett = record.PQRecordProperties.ActualSettingsUsed;
            }

            public InfoGroup CreateProperties()
            {
                var ipGroup = RecordInfo.CreateGroup("MeasSettings");
                var descProvider = new PowerMasterClampDataDescriptionProvider();

                // Clamp rows appear only when clamp data exists; element 1 feeds the I123Clamp row
                // and element 0 the InClamp row, and both indices are read once the list is
                // non-empty.
                if (_pqSett.PowerMasterClampData.Count > 0)
                {
                    ipGroup.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("I123Clamp"),
                        descProvider.GetDescription(_pqSett.PowerMasterClampData[1]), true));
                    ipGroup.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("InClamp"),
                        descProvider.GetDescription(_pqSett.PowerMasterClampData[0]), true));
                }

                // The connection row is always added, whatever the clamp data.
                ipGroup.Add(RecordInfo.CreateItem(FormatMeasurementGroupName("Connection"),
                    Localization.GetPhaseWiring(_pqSett.PhaseWiring), false));

                return ipGroup;
            }
        }

        /// <summary>
        /// Describes the meter setup: measured mode, meter constant, optional CT and VT ratios,
        /// pulse count, accumulated energy, measurement count, and the selected Q when it is set.
        /// </summary>
        private class MeasurementSetupInfoBuilder : ISpecificPropertiesBuilder
        {
            private readonly PQDataSingleRecord _record;

            public MeasurementSetupInfoBuilder(PQDataSingleRecord record)
            {
                _record = record;
            }

            public InfoGroup CreateProperties()
            {
                var measurementPlaceInfo = RecordInfo.CreateGroup("EmeterMeasurementSetupInfo");
                // Energy defaults to kilowatt-hours and switches to kilovar-hours only in reactive
                // mode; the same unit labels both the constant and the accumulated energy.
                var unitInfo = new UnitInfo(Unit.WattHours, UnitPrefix.Kilo);
                if (_record.PQRecordProperties.EmeterProperties.Mode == EmeterMode.Reactive)
                {
                    unitInfo = new UnitInfo(Unit.VArHours, UnitPrefix.Kilo);
                }
                // The constant reads as impulses per energy unit; in active mode, for example, it
                // shows the value, the impulse unit, a slash and the kilowatt-hour unit.
                string constantUnits = Localization.GetUnit(Unit.Impulse, UnitPrefix.None) + "/" + Localization.GetUnit(unitInfo);

                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterMeasuredValue",
                    _record.PQRecordProperties.EmeterProperties.Mode.ToString(), false));
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterConstant",
                    $"{_record.PQRecordProperties.EmeterProperties.Constant} {constantUnits}", false));

                // Both the CT and the VT ratio rows depend on the VT primary being at least 1, so
                // a VT primary below 1 hides the CT ratio too.
                if (_record.PQRecordProperties.EmeterProperties.VtRatioPrimary >=1)
                {
                    measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterCtRatio",
                    $"{_record.PQRecordProperties.EmeterProperties.CtRatioPrimary}/{_record.PQRecordProperties.EmeterProperties.CtRatioSecondary}", false));
                    measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterVtRatio",
                        $"{_record.PQRecordProperties.EmeterProperties.VtRatioPrimary}/{_record.PQRecordProperties.EmeterProperties.VtRatioSecondary}", false));
                }
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterNumberOfPulses",
                    _record.PQRecordProperties.EmeterProperties.Pulses.ToString(), false));
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterAccumulatedEnergy",
                    Localization.GetValueWithUnit(_record.PQRecordProperties.EmeterProperties.AccumulatedEnergy, unitInfo), false));
                measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterNumberOfMeasurements",
                    _record.PQRecordProperties.EmeterProperties.MeasurementsCount.ToString(), false));

                // None omits the row; otherwise the localized text key is built by prefixing the
                // enum name with "SelectedQ_".
                if (_record.PQRecordProperties.EmeterProperties.SelectedQ != EmeterSelectedQ.None)
                {
                    measurementPlaceInfo.Add(RecordInfo.CreateItem("EmeterSelectedQ",
                        Localization.GetString("SelectedQ_" + _record.PQRecordProperties.EmeterProperties.SelectedQ.ToString()), false));
                }

                return measurementPlaceInfo;
            }
        }
    }
}
