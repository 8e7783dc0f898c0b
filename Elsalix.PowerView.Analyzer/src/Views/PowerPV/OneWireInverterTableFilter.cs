/*
 * Sorts each RMS row of a one-wire inverter measurement into one of eight tables and supplies
 * their headers. Decide first blanks the L2, L3 and Total columns. It then tests the quantity type
 * against the MeterTabUtils table predicates in a fixed order, adding group heading rows before
 * IEEE, vector and arithmetic rows. The tables array uses the same positions as _tableHeaders,
 * which GetNumOfTables and GetTableHeader expose.
 */
using System.Collections.Generic;
using System.Linq;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    class OneWireInverterTableFilter : IWiringTableFilter
    {
        private readonly Ieee1459PowerMeasurementRowBuilder _rowBuilder;

        public OneWireInverterTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder)
        {
            _rowBuilder = rowBuilder;
        }

        /// <summary>
        /// Order matters: position i is the header for tables[i] in Decide, so index 3 is the IEEE
        /// header and index 7 the unbalance header.
        /// </summary>
        readonly IList<IRmsTableHeaderInfo> _tableHeaders = new List<IRmsTableHeaderInfo>()
        {
            new RmsTableHeaderInfoPhase("RmsTablePhaseHeader"),
            new RmsTableHeaderInfoInverter("RmsTableInverterHeader"),
            new RmsTableHeaderInfoPhase("RmsTablePeakHeader"),
            new RmsTableHeaderInfoPhase("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoPhase("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoPhase("RmsTableVectorHeader"),
            new RmsTableHeaderInfoPhase("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoPhase("RmsTableUnbalanceHeader")
        };

        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables, LocalizedRmsSingleRow singleRow)
        {
            // Blanked before routing, so the row keeps these entries empty in whichever table
            // receives it; the row is changed in place.
            singleRow.L2 = Localization.EmptyRmsTableEntry;
            singleRow.L3 = Localization.EmptyRmsTableEntry;
            singleRow.Total = Localization.EmptyRmsTableEntry;

            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                // These three types are dropped, and no row is added to any table.
                if (qInfo.QuantityType == QuantityType.ActiveIeee
                    || qInfo.QuantityType == QuantityType.ApparentIeee
                    || qInfo.QuantityType == QuantityType.CosPhiIeee)
                    return;

                // The builder returns a heading row for some types and null for others. When a
                // heading exists, it is added just before the row.
                var customRow = _rowBuilder.GetRow(qInfo.QuantityType);
                if (customRow != null)
                    tables[3].Add(customRow);
                tables[3].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInInverterTable(qInfo.QuantityType))
            {
                tables[1].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInUnbalanceTable(qInfo.QuantityType))
            {
                tables[7].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInVectorTable(qInfo.QuantityType))
            {
                tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[5].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // Combined energy types get a Combined heading, and every other arithmetic type
                // gets a Fundamental heading.
                if (qInfo.QuantityType == QuantityType.ActiveCombinedEnergy
                    || qInfo.QuantityType == QuantityType.ReactiveCombinedEnergy
                    || qInfo.QuantityType == QuantityType.ApparentCombinedEnergy)
                {
                    tables[4].Add(new CustomRmsRow(Localization.GetGroupName("Combined")));
                }
                else
                {
                    tables[4].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                }
                tables[4].Add(singleRow);
            }
            else
            {
                // Reached only when no predicate above matched. Energy types go to the energy
                // table at 6, cumulative peak quantities to the peak table at 2, and everything
                // else to the phase table at 0.
                switch (qInfo.QuantityType)
                {
                    case QuantityType.PositiveEnergy:
                    case QuantityType.NegativeEnergy:
                    case QuantityType.PositivePhaseEnergy:
                    case QuantityType.NegativePhaseEnergy:
                        tables[6].Add(singleRow);
                        break;
                    default:
                        if (qInfo.IsCumulativePeakQuantity)
                        {
                            tables[2].Add(singleRow);
                        }
                        else
                        {
                            tables[0].Add(singleRow);
                        }
                        break;
                }
            }
        }

        public int GetNumOfTables()
        {
            return _tableHeaders.Count;
        }

        public IRmsTableHeaderInfo GetTableHeader(int i)
        {
            // ElementAt throws ArgumentOutOfRangeException for an index outside 0 to 7.
            return _tableHeaders.ElementAt(i);
        }
    }
}
