/*
 * Routes each RMS row of a three-wire Aron system into eight display tables, first blanking cells
 * that have no meaning for this wiring. Decide runs in two stages. First, a switch drops per-phase
 * power rows and clears the per-conductor cells of system-level quantities. Then comes the same
 * first-match routing as the four-wire filter: IEEE, unbalance, vector, arithmetic, energy, line,
 * peak, phase. The stored dealer only changes how ActiveEnergyFundamental is blanked. Blanking
 * mutates the caller's row, even for rows that are later dropped, and the tables array must hold
 * eight initialized lists.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Table filter for three wire ARON wiring systems.
    /// </summary>
    internal class ThreeWireAronTableFilter : IWiringTableFilter
    {
        /// <summary>
        /// Supplies the optional caption row placed before each IEEE-table entry.
        /// </summary>
        private readonly Ieee1459PowerMeasurementRowBuilder _rowBuilder;
        /// <summary>
        /// This is compared only against Dealer.Aron, and only for ActiveEnergyFundamental.
        /// </summary>
        private readonly Dealer _dealer;

        /// <summary>
        /// Initiates the local table headers.
        /// </summary>
        private readonly IList<IRmsTableHeaderInfo> _tableHeaders = new List<IRmsTableHeaderInfo>()
        {
            new RmsTableHeaderInfoLine("RmsTablePhaseHeader"),
            new RmsTableHeaderInfoLine("RmsTableLineHeader"),
            new RmsTableHeaderInfoLine("RmsTablePeakHeader"),
            new RmsTableHeaderInfoLine("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoLine("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoLine("RmsTableVectorHeader"),
            new RmsTableHeaderInfoLine("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoLine("RmsTableUnbalanceHeader")
        };

        public ThreeWireAronTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder, Dealer dealer)
        {
            _rowBuilder = rowBuilder;
            _dealer = dealer;
        }

        /// <summary>
        /// interface CTableFilterPwr::Decide
        ///  - this is ARON variant of interface
        /// </summary>
        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables,
            LocalizedRmsSingleRow singleRow)
        {
            // The neutral cell is emptied for every row that reaches Decide, before any case is
            // checked.
            singleRow.LN = Localization.EmptyRmsTableEntry;

            switch (qInfo.QuantityType)
            {
                case QuantityType.ActivePower:
                case QuantityType.ReactivePower:
                case QuantityType.ApparentPower:
                    // Per-phase active, reactive and apparent power rows leave here without being
                    // added to any table, while their non-phase counterparts go on to routing.
                    if (qInfo.PhaseType == PhaseType.Phase)
                    {
                        return;
                    }
                    break;
                case QuantityType.FreqIeee:
                case QuantityType.ActiveEnergyDefault:
                case QuantityType.ActiveEnergyFunDefault:
                case QuantityType.PkPkIeee:
                case QuantityType.PkPkIeee2:
                case QuantityType.PkPkIeeeFun:
                case QuantityType.FreqIeee2:
                case QuantityType.ResistiveActiveEnergy:
                case QuantityType.ResistiveReactiveEnergy:
                case QuantityType.FpAverageDef:
                case QuantityType.FpMinMax:
                case QuantityType.UIHarmSubg:
                case QuantityType.PowerFactor:
                case QuantityType.LeakageIFund:
                case QuantityType.LeakageIZf:
                case QuantityType.LeakageIlp:
                case QuantityType.LeakageP:
                case QuantityType.LeakageQ:
                case QuantityType.LeakageQz:
                case QuantityType.LeakageS:
                case QuantityType.LeakageIRes:
                case QuantityType.LeakagePRes:
                case QuantityType.LeakageSRes:
                    {
                        // For these types L1, L2, L3 and LN are emptied, other cells are left as
                        // they are, and routing then continues below.
                        ClearAllButTotals(singleRow);
                        break;
                    }
                case QuantityType.ActiveEnergyFundamental:
                    // With dealer Aron, the per-conductor values of ActiveEnergyFundamental are
                    // kept. With any other dealer they are emptied like the types above.
                    if (_dealer != Dealer.Aron)
                    {
                        ClearAllButTotals(singleRow);
                    }
                    break;
            }

            // FreqIeee, PkPkIeee and FreqIeee2 were already blanked above, but they are still
            // dropped here if this test admits them.
            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                switch (qInfo.QuantityType)
                {
                    case QuantityType.FreqIeee:
                    case QuantityType.PkPkIeee:
                    case QuantityType.FreqIeee2:
                        return; // Those types are not showed in emeter tab
                }
                // A null caption means only the measured row is added to table 3.
                CustomRmsRow row = _rowBuilder.GetRow(qInfo.QuantityType);
                if (row != null)
                {
                    tables[3].Add(row); // Describe as IEEE quantity
                }
                tables[3].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInUnbalanceTable(qInfo.QuantityType))
            {
                // UnbalanceVVSymm and UnbalanceIModify are swallowed: the return below still runs,
                // so they reach no table at all instead of falling through to later checks.
                if(qInfo.QuantityType != QuantityType.UnbalanceVVSymm && qInfo.QuantityType != QuantityType.UnbalanceIModify)
                    tables[7].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInVectorTable(qInfo.QuantityType))
            {
                // Every vector row gets its own preceding "Fundamental" group row.
                tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[5].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // Inrush maximum types are labelled "Combined", and other arithmetic types
                // "Fundamental".
                if (qInfo.QuantityType == QuantityType.IInrushMax || qInfo.QuantityType == QuantityType.ThdAInrushMax ||
                    qInfo.QuantityType == QuantityType.ThdVInrushMax)
                {
                    tables[4].Add(new CustomRmsRow(Localization.GetGroupName("Combined")));
                }
                else
                {
                    tables[4].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                }
                tables[4].Add(singleRow);
                return;
            }
            // Unlike the four-wire filter, there are no cases for ActiveEnergy, ReactiveEnergy,
            // ApparentEnergy or UnknownEnergy. Those fall through to the line, peak or phase
            // table.
            switch (qInfo.QuantityType)
            {
                case QuantityType.ActiveEnergyDefault:
                case QuantityType.ActiveEnergyFunDefault:
                case QuantityType.ResistiveActiveEnergy:
                case QuantityType.ResistiveReactiveEnergy:
                    tables[6].Add(singleRow); // energy row
                    return;
            }
            // Line is tested before peak, so a line-type cumulative peak goes to table 1.
            if (qInfo.IsPhaseTypeLine)
            {
                tables[1].Add(singleRow); // line quantity
                return;
            }
            if (qInfo.IsCumulativePeakQuantity)
            {
                tables[2].Add(singleRow); // PEAK/DMD/MAX quantity
                return;
            }
            tables[0].Add(singleRow); // default phase quantity

        }

        /// <summary>
        /// Sets the four per-conductor cells to the empty entry and leaves any other cells of the
        /// row unchanged. When called from Decide, LN is already empty.
        /// </summary>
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

        /// <summary>
        /// An i outside 0 to 7 throws ArgumentOutOfRangeException.
        /// </summary>
        public IRmsTableHeaderInfo GetTableHeader(int i)
        {
            return _tableHeaders.ElementAt(i);
        }
    }
}
