/*
 * Builds the "Instrument" info group from the instrument recorded with a single record. Model,
 * name, hardware and firmware are labelled with localized strings directly. The serial number and
 * calibration date go through RecordInfo.CreateItem with a key.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordInstrumentInfoBuilder : ISpecificPropertiesBuilder
    {
        private readonly PQInstrument _pqInst;

        public RecordInstrumentInfoBuilder(PQDataSingleRecord rec)
        {
            _pqInst = rec.PQRecordProperties.ActualInstrumentUsed;
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup group = RecordInfo.CreateGroup("Instrument");

            // The model row is left out for the ElsalixEurope dealer.
            if (_pqInst.Dealer != Dealer.ElsalixEurope)
                group.Add(new InfoItem(Localization.GetString("InstrumentModel"), _pqInst.Model));

            group.Add(new InfoItem(Localization.GetString("InstrumentPropertiesInstrumentName"), _pqInst.Name));
            group.Add(new InfoItem(Localization.GetString("InstrumentHardware"), _pqInst.HardwareVersionExtended));
            group.Add(new InfoItem(Localization.GetString("InstrumentFirmware"), _pqInst.FirmwareVersionExtended));
            group.Add(RecordInfo.CreateItem("InstrumentSerial", _pqInst.SerialNumber));
            group.Add(RecordInfo.CreateItem("CalibrationDate", Localization.GetLongDateTimeWithoutMs(_pqInst.CalibrationDate)));
            return group;
        }
    }
}
