/*
 * Sorts each RMS row of a three-wire inverter measurement into one of nine tables and supplies
 * their headers. Decide works in two passes. First, a switch blanks LN for every row, keeps only
 * totals for combined, fundamental, non-fundamental, IEEE and energy quantities, and drops
 * arithmetic values of line phase type. Then the MeterTabUtils predicates pick the table in a
 * fixed order. The tables array uses the same positions as _tableHeaders.
 */
using System.Collections.Generic;
using System.Linq;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    internal class ThreeWireInverterTableFilter : IWiringTableFilter
    {
        private readonly Ieee1459PowerMeasurementRowBuilder _rowBuilder;

        public ThreeWireInverterTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder)
        {
            _rowBuilder = rowBuilder;
        }

        /// <summary>
        /// Position i is the header for tables[i]. Going by the header names: 0 phase, 1 line, 2
        /// inverter, 3 peak, 4 IEEE, 5 arithmetic, 6 vector, 7 energy, 8 unbalance.
        /// </summary>
        readonly IList<IRmsTableHeaderInfo> _tableHeaders = new List<IRmsTableHeaderInfo>()
        {
            new RmsTableHeaderInfoPhase("RmsTablePhaseHeader"),
            new RmsTableHeaderInfoLine("RmsTableLineHeader"),
            new RmsTableHeaderInfoInverter("RmsTableInverterHeader"),
            new RmsTableHeaderInfoLine("RmsTablePeakHeader"),
            new RmsTableHeaderInfoLine("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoLine("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoLine("RmsTableVectorHeader"),
            new RmsTableHeaderInfoLine("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoLine("RmsTableUnbalanceHeader")
        };

        /// <summary>
        /// QuantityType and PhaseType of qInfo drive both passes. singleRow is changed in place
        /// before it is added, so callers see the blanked values.
        /// </summary>
        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables, LocalizedRmsSingleRow singleRow)
        {
            singleRow.LN = Localization.EmptyRmsTableEntry;
            // This switch only adjusts or drops the row. The table is chosen afterwards, so a type
            // listed here still reaches a table below unless it returns.
            switch (qInfo.QuantityType)
            {
                case QuantityType.FundComponentFreq:
                case QuantityType.ActiveCombined:
                case QuantityType.ReactiveCombined:
                case QuantityType.ApparentCombined:
                case QuantityType.CosPhiCombined:
                case QuantityType.FundamentalActivePower:
                case QuantityType.FundamentalReactivePower:
                case QuantityType.FundamentalApparentPower:
                case QuantityType.PowerFactorFund:
                case QuantityType.CosPhiFund:
                case QuantityType.ActiveNonFund:
                case QuantityType.ReactiveNonFund:
                case QuantityType.DistortionPowerNonFund:
                case QuantityType.ActiveIeee:
                case QuantityType.ApparentIeee:
                case QuantityType.CosPhiIeee:
                case QuantityType.PositiveEnergy:
                case QuantityType.NegativeEnergy:
                case QuantityType.PositivePhaseEnergy:
                case QuantityType.NegativePhaseEnergy:
                case QuantityType.IeeeReactiveCmbPowerPref1:
                case QuantityType.IeeeReactiveCmbPowerPos:
                case QuantityType.RactiveFundFLybl:
                case QuantityType.RactiveFundSqrDiff:
                    // L1, L2, L3 and LN are emptied and Total is left as it was; for example, a
                    // CosPhiCombined row keeps only its total.
                    ClearAllButTotals(singleRow);
                    break;
                case QuantityType.V1ArithmeticValue:
                case QuantityType.I1ArithmeticValue:
                case QuantityType.P1ArithmeticValue:
                    // For these three arithmetic types, a row of line phase type is dropped
                    // entirely; any other phase type goes on to routing.
                    if (qInfo.PhaseType == PhaseType.Line)
                        return;
                    break;
            }

            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                // ActiveIeee, ApparentIeee and CosPhiIeee were blanked above and are now dropped
                // without reaching any table.
                if (qInfo.QuantityType == QuantityType.ActiveIeee
                    || qInfo.QuantityType == QuantityType.ApparentIeee
                    || qInfo.QuantityType == QuantityType.CosPhiIeee)
                    return;

                var customRow = _rowBuilder.GetRow(qInfo.QuantityType);
                // IEEE rows and their headings go to the IEEE table at index 4.
                if (customRow != null)
                    tables[4].Add(customRow);
                tables[4].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInInverterTable(qInfo.QuantityType))
            {
                tables[2].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInUnbalanceTable(qInfo.QuantityType))
            {
                tables[8].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInVectorTable(qInfo.QuantityType))
            {
                // Every vector row gets its own Fundamental heading row placed just before it.
                tables[6].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[6].Add(singleRow);
            }
            else if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // Combined energy types get a Combined heading, and all other arithmetic types get
                // a Fundamental one.
                if (qInfo.QuantityType == QuantityType.ActiveCombinedEnergy
                    || qInfo.QuantityType == QuantityType.ReactiveCombinedEnergy
                    || qInfo.QuantityType == QuantityType.ApparentCombinedEnergy)
                {
                    tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Combined")));
                }
                else
                {
                    tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                }
                tables[5].Add(singleRow);
            }
            else
            {
                // Reached only when no predicate above matched. ActivePower and ApparentPower go
                // to the phase table at 0 whatever their phase type, and energy types go to 7. For
                // the rest, line phase type is tested before the peak flag, so a cumulative peak
                // on a line goes to the line table at 1, not the peak table at 3.
                switch (qInfo.QuantityType)
                {
                    case QuantityType.ActivePower:
                    case QuantityType.ApparentPower:
                        tables[0].Add(singleRow);
                        break;
                    case QuantityType.PositiveEnergy:
                    case QuantityType.NegativeEnergy:
                    case QuantityType.PositivePhaseEnergy:
                    case QuantityType.NegativePhaseEnergy:
                        tables[7].Add(singleRow);
                        break;
                    default:
                        if (qInfo.IsPhaseTypeLine)
                        {
                            tables[1].Add(singleRow);
                        }
                        else if (qInfo.IsCumulativePeakQuantity)
                        {
                            tables[3].Add(singleRow);
                        }
                        else
                        {
                            tables[0].Add(singleRow);
                        }
                        break;
                }
            }
        }

        private static void ClearAllButTotals(LocalizedRmsSingleRow singleRow)
        {
            singleRow.L1 = Localization.EmptyRmsTableEntry;
            singleRow.L2 = Localization.EmptyRmsTableEntry;
            singleRow.L3 = Localization.EmptyRmsTableEntry;
            singleRow.LN = Localization.EmptyRmsTableEntry;
        }

        public int GetNumOfTables()
        {
            return _tableHeaders.Count;
        }

        public IRmsTableHeaderInfo GetTableHeader(int i)
        {
            // Valid indices are 0 to 8; any other index makes ElementAt throw
            // ArgumentOutOfRangeException.
            return _tableHeaders.ElementAt(i);
        }
    }
}
