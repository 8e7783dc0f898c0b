/*
 * Routes each RMS row of a one-wire system into seven display tables, first blanking the L2, L3
 * and Total cells so only the single-conductor values remain visible. There is no line table, so
 * the indices differ from the multi-wire filters: 0 phase, 1 peak, 2 IEEE, 3 arithmetic, 4 vector,
 * 5 energy, 6 unbalance. Routing is first-match in the order IEEE, unbalance, vector, arithmetic,
 * energy, peak, then phase. The tables array must hold seven initialized lists, which
 * RmsValuesSortPV provides by sizing it from GetNumOfTables.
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
    /// Table filter for one wire systems.
    /// </summary>
    internal class OneWireTableFilter : IWiringTableFilter
    {
        /// <summary>
        /// Supplies the optional caption row that Decide places before each IEEE-table entry.
        /// </summary>
        private readonly Ieee1459PowerMeasurementRowBuilder _rowBuilder;

        /// <summary>
        /// Initiates the local table headers.
        /// </summary>
        private readonly IList<IRmsTableHeaderInfo> _tableHeaders = new List<IRmsTableHeaderInfo>()
        {
            new RmsTableHeaderInfoPhase("RmsTablePhaseHeader"),
            new RmsTableHeaderInfoPhase("RmsTablePeakHeader"),
            new RmsTableHeaderInfoPhase("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoPhase("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoPhase("RmsTableVectorHeader"),
            new RmsTableHeaderInfoPhase("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoPhase("RmsTableUnbalanceHeader")
        };

        public OneWireTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder)
        {
            _rowBuilder = rowBuilder;
        }

        /// <summary>
        /// interface CTableFilterOneWire::Decide
        /// </summary>
        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables,
            LocalizedRmsSingleRow singleRow)
        {
            // Blanking happens before routing and mutates the caller's row. Even rows dropped
            // below, such as the skipped IEEE types, leave with these cells emptied.
            singleRow.L2 = Localization.EmptyRmsTableEntry;
            singleRow.L3 = Localization.EmptyRmsTableEntry;
            singleRow.Total = Localization.EmptyRmsTableEntry;
           
            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                switch (qInfo.QuantityType)
                {
                    case QuantityType.FreqIeee:
                    case QuantityType.PkPkIeee:
                    case QuantityType.FreqIeee2:
                        return; // Those types are not showed in emeter tab
                }
                // A null result means there is no caption for this type, and only the measured row
                // goes to table 2.
                CustomRmsRow row = _rowBuilder.GetRow(qInfo.QuantityType);
                if (row != null)
                {
                    tables[2].Add(row);// Describe as IEEE quantity
                }
                tables[2].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInUnbalanceTable(qInfo.QuantityType))
            {
                tables[6].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInVectorTable(qInfo.QuantityType))
            {
                // Each vector row brings its own "Fundamental" group row ahead of it, so N vector
                // rows add 2N entries to table 4.
                tables[4].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[4].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // Inrush maximum types are grouped as "Combined", and all other arithmetic types
                // as "Fundamental".
                if (qInfo.QuantityType == QuantityType.IInrushMax || qInfo.QuantityType == QuantityType.ThdAInrushMax ||
                    qInfo.QuantityType == QuantityType.ThdVInrushMax)
                {
                    tables[3].Add(new CustomRmsRow(Localization.GetGroupName("Combined")));
                }
                else
                {
                    tables[3].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                }
                tables[3].Add(singleRow);
                return;
            }
            // Unlike the four-wire and two-wire filters, ActiveEnergy, ReactiveEnergy,
            // ApparentEnergy and UnknownEnergy have no case here, so they fall through to the peak
            // or phase table.
            switch (qInfo.QuantityType)
            {
                case QuantityType.ActiveEnergyDefault:
                case QuantityType.ActiveEnergyFunDefault:
                case QuantityType.ResistiveActiveEnergy:
                case QuantityType.ResistiveReactiveEnergy:
                    tables[5].Add(singleRow); // energy row
                    return;
            }
            // There is no line-type check, so a line quantity that is not a cumulative peak lands
            // in the phase table.
            if (qInfo.IsCumulativePeakQuantity)
            {
                tables[1].Add(singleRow); // PEAK/DMD/MAX quantity
                return;
            }
            tables[0].Add(singleRow); // default phase quantity
        }

        public int GetNumOfTables()
        {
            return _tableHeaders.Count;
        }

        /// <summary>
        /// An i outside 0 to 6 throws ArgumentOutOfRangeException.
        /// </summary>
        public IRmsTableHeaderInfo GetTableHeader(int i)
        {
            return _tableHeaders.ElementAt(i);
        }
    }
}
