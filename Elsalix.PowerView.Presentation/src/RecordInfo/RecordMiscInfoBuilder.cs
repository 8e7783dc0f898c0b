/*
 * Builds the "Misc" info group for one record. It lists the customer from the settings used, plus
 * the download time, user, program and Windows version from the record properties, in that fixed
 * order.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordMiscInfoBuilder : ISpecificPropertiesBuilder
    {
        private readonly PQDataSingleRecord _rec;
        private readonly PQRecordSetting _pqSett;
        private readonly PQRecordProperties _pqProps;

        public RecordMiscInfoBuilder(PQDataSingleRecord rec)
        {
            _rec = rec;
            _pqSett = _rec.PQRecordProperties.ActualSettingsUsed;
            _pqProps = _rec.PQRecordProperties;
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup misc = RecordInfo.CreateGroup("Misc");
            misc.Add(RecordInfo.CreateItem("MiscCustomer", _pqSett.Customer));
            misc.Add(RecordInfo.CreateItem("MiscDownloadTime", Localization.GetLongDateTimeWithMs(_pqProps.DateDownloaded)));
            misc.Add(RecordInfo.CreateItem("MiscDownloadUser", _pqProps.DownloadedBy));
            misc.Add(RecordInfo.CreateItem("MiscDownloadVersion", _pqProps.DownloadedWith));
            misc.Add(RecordInfo.CreateItem("MiscWindowsVersion", _pqProps.DownloadedUsingWindowsVersion));

            return misc;
        }
    }
}
