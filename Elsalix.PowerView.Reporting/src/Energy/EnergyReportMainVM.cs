/*
 * Keeps the records shown in the energy report, gives each one a chart colour and merges tariffs
 * into a record's tariff list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class EnergyReportMainVM
    {
        public ObservableCollection<EnergyRecordInfo> Records { get; private set; } = new ObservableCollection<EnergyRecordInfo>();

        public EnergyReportMainVM()
        {
        }

        public static void AddTariffToRecord(EnergyRecordInfo record, Tariff tariff)
        {
            record.Tariffs.Add(tariff);
        }

        public static void AddTariffsToRecord(EnergyRecordInfo record, TariffCollection tariffs)
        {
            if (tariffs.Any())
            {
                // Any non-empty incoming collection first clears those record tariffs whose period
                // uses the Dummy pattern.
                record.Tariffs.RemoveAll(x => x.Period.RecurrencePatternElementType == RecurrencePatternElementType.Dummy);
            }

            // The filter runs lazily while the loop adds. An Id that appears twice in the incoming
            // collection is therefore added only once, and Ids already on the record are skipped.
            foreach (var tariff in tariffs.Where(tariff => !record.Tariffs.Any(x => x.Id.Equals(tariff.Id))))
            {
                AddTariffToRecord(record, tariff);
            }
        }

        public void AddRecord(EnergyRecordInfo rec)
        {
            Records.Add(rec);
            // The colour is chosen after the add, so the first record gets GetColor(1) and the
            // second GetColor(2).
            rec.Color = ChartColorScheme.GetColor(Records.Count);
        }
    }
}
