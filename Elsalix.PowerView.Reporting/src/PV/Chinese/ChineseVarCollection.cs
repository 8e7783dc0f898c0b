using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    /// <summary>
    /// The report variables of a record: customer, address and measuring point of its site, the
    /// testing equipment, the recording time and the nominal voltage in kV.
    /// </summary>
    public class ChineseVarCollection : List<StiVariable>
    {
        public ChineseVarCollection(PQDataSingleRecord record)
        {
            var properties = record.PQRecordProperties;
            var site = properties.ActualSiteUsed ?? PQSite.Unknown;
            var instrument = properties.ActualInstrumentUsed ?? PQInstrument.Unknown;
            Add(new StiVariable("Customer", site.Customer ?? ""));
            Add(new StiVariable("Address", site.Address ?? ""));
            Add(new StiVariable("MeasuringPoint", site.Name ?? ""));
            Add(new StiVariable("Equipment", instrument.Model ?? instrument.Name ?? ""));
            Add(new StiVariable("EquipmentNumber", instrument.SerialNumber ?? ""));
            Add(new StiVariable("RecordTime", Localization.GetLongDateTimeWithoutMs(properties.ActualStartTime) + " - "
                + Localization.GetLongDateTimeWithoutMs(properties.ActualStopTime)));
            Add(new StiVariable("NominalVoltage", (record.GetNominalVoltage() / 1000).ToString("0.###", Localization.CurrentCulture)));
        }
    }
}
