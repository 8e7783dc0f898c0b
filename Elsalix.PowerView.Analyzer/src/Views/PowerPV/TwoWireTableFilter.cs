/*
 * Routes each RMS row of a two-wire system into eight display tables, blanking the L3 cell for
 * every row and the L2 cell for line-type rows before routing. Routing is first-match in the order
 * IEEE, unbalance, vector, arithmetic, explicit energy cases, line, peak and phase. This is the
 * same as the four-wire filter; only the blanking differs. The tables array must hold eight
 * initialized lists whose indices match the header positions, which RmsValuesSortPV ensures by
 * sizing it from GetNumOfTables.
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
    /// Table filter for two wire systems.
    /// </summary>
    public class TwoWireTableFilter : IWiringTableFilter
    {
        /// <summary>
        /// Supplies the optional caption row placed before each IEEE-table entry.
        /// </summary>
        private readonly Ieee1459PowerMeasurementRowBuilder _rowBuilder;

        /// <summary>
        /// Initiates the local table headers.
        /// </summary>
        private readonly IList<IRmsTableHeaderInfo> _tableHeaders = new List<IRmsTableHeaderInfo>()
        {
            new RmsTableHeaderInfoPhase("RmsTablePhaseHeader"),
            new RmsTableHeaderInfoLine("RmsTableLineHeader"),
            new RmsTableHeaderInfoPhase("RmsTablePeakHeader"),
            new RmsTableHeaderInfoPhase("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoPhase("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoPhase("RmsTableVectorHeader"),
            new RmsTableHeaderInfoPhase("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoPhase("RmsTableUnbalanceHeader")
        };

        public TwoWireTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder)
        {
            _rowBuilder = rowBuilder;
        }

        /// <summary>
        /// interface CTableFilterOneWire::Decide
        /// </summary>
        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables,
            LocalizedRmsSingleRow singleRow)
        {
            // The row is mutated in place, so this blanking remains even when the row is dropped
            // later.
            singleRow.L3 = Localization.EmptyRmsTableEntry;

            
            // Line-type rows lose L2 as well as L3, while phase-type rows keep L1 and L2.
            if (qInfo.PhaseType == PhaseType.Line)
            {
                singleRow.L2 = Localization.EmptyRmsTableEntry;
            }
           
            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                switch (qInfo.QuantityType)
                {
                    case QuantityType.FreqIeee:
                    case QuantityType.PkPkIeee:
                    case QuantityType.FreqIeee2:
                        return; // Those types are not showed in emeter tab
                }
                // A null caption means only the measured row is added. Otherwise table 3 gets the
                // caption and then the row.
                CustomRmsRow row = _rowBuilder.GetRow(qInfo.QuantityType);
                if (row != null)
                {
                    tables[3].Add(row);// Describe as IEEE quantity
                }

                tables[3].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInUnbalanceTable(qInfo.QuantityType))
            {
                tables[7].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInVectorTable(qInfo.QuantityType))
            {
                // Each vector row gets its own preceding "Fundamental" group row, so N vector rows
                // add 2N entries to table 5.
                tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[5].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // Inrush maximum types get the "Combined" label, and all others "Fundamental".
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
            // The explicit energy cases come before the line check, so ActiveEnergy,
            // ReactiveEnergy, ApparentEnergy and UnknownEnergy reach the phase table whatever
            // their phase type.
            switch (qInfo.QuantityType)
            {
                case QuantityType.ActiveEnergyDefault:
                case QuantityType.ActiveEnergyFunDefault:
                case QuantityType.ResistiveActiveEnergy:
                case QuantityType.ResistiveReactiveEnergy:
                    tables[6].Add(singleRow); // energy row
                    return;
                case QuantityType.ActiveEnergy:
                case QuantityType.ReactiveEnergy:
                case QuantityType.ApparentEnergy:
                case QuantityType.UnknownEnergy:
                    tables[0].Add(singleRow); 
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
