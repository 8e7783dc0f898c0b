/*
 * Assembles one PQData from the parts in PQFactoryParams: one site, one instrument and one data
 * record. The record's time axis, channels and properties are filled in before all three are
 * added.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class Builder : IPQBuilder
    {
        private readonly PQFactoryParams _pqFactoryParams;
        private readonly RecordMainType _recordMainType;
        private readonly RecordSubType _recordSubType;

        public Builder(PQFactoryParams pqFactoryParams, RecordMainType recordMainType,RecordSubType recordSubType)
        {
            _pqFactoryParams = pqFactoryParams;
            _recordMainType = recordMainType;
            _recordSubType = recordSubType;
        }
        public PQData GetPQData()
        {
            var pqData = new PQData();
            var site = _pqFactoryParams.SiteBuilder.Get();
            var dataSingleRecord = _pqFactoryParams.DataSingleRecordBuilder.Create();
            var instrument = _pqFactoryParams.Instrument;
            var timeAxis = _pqFactoryParams.TimeAxisBuilder.Create();

            // With DummyTimeAxisBuilder, Create returns null, so the record's PQTimeAxis is null
            // in that case.
            dataSingleRecord.PQTimeAxis = timeAxis;
            
            _pqFactoryParams.DataPropertiesBuilder.Initialize(pqData);
            // This must run before NumberOfChannels is set below, because that count is read from
            // PQRecord.PQChannels after this initialization.
            _pqFactoryParams.RecordBuilder.Initialize(dataSingleRecord.PQRecord);

            dataSingleRecord.PQRecordProperties.ActualSiteUsed = site;
            // The same instrument object is stored on the record and in PQInstruments, and its
            // FileVersion is copied onto the record properties.
            dataSingleRecord.PQRecordProperties.FileVersion = instrument.FileVersion;
            dataSingleRecord.PQRecordProperties.NumberOfChannels = dataSingleRecord.PQRecord.PQChannels.Count;
            dataSingleRecord.PQRecordProperties.MainType = _recordMainType;
            dataSingleRecord.PQRecordProperties.SubType = _recordSubType;
            dataSingleRecord.PQRecordProperties.ActualInstrumentUsed = instrument;

            pqData.PQSites.Add(site);
            pqData.PQInstruments.Add(instrument);
            pqData.PQDataRecords.Add(dataSingleRecord);


            return pqData;
        }
    }
}
