/*
 * Routes each measured RMS row of a four-wire system into one of eight display tables, and reports
 * the headers for those tables. Decide is called once per row (RmsValuesSortPV calls it in
 * priority order). The tables array it gets must already hold one non-null list per header,
 * because indices 0 to 7 are written directly. Checks run in a fixed order and the first match
 * wins, so a quantity type that passes more than one MeterTabUtils test lands in the earliest
 * table checked. GetNumOfTables and GetTableHeader expose the same header list, so table index i
 * pairs with header i.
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
    /// Table filter for four wire wiring system.
    /// </summary>
    public class FourWireTableFilter : IWiringTableFilter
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
            new RmsTableHeaderInfoLine("RmsTableLineHeader"),
            new RmsTableHeaderInfoPhase("RmsTablePeakHeader"),
            new RmsTableHeaderInfoPhase("RmsTableIeeeHeader"),
            new RmsTableHeaderInfoPhase("RmsTableArithmeticHeader"),
            new RmsTableHeaderInfoPhase("RmsTableVectorHeader"),
            new RmsTableHeaderInfoPhase("RmsTableEnergyHeader"),
            new RmsTableHeaderInfoPhase("RmsTableUnbalanceHeader")
        };

        public FourWireTableFilter(Ieee1459PowerMeasurementRowBuilder rowBuilder)
        {
            _rowBuilder = rowBuilder;
        }

        /// <summary>
        /// interface CTableFilterFourWire::Decide
        /// </summary>
        public void Decide(QuantityInfo qInfo, List<LocalizedRmsSingleRow>[] tables,
            LocalizedRmsSingleRow singleRow)
        {
            // The IEEE check comes first, so a type that also passes the unbalance, vector or
            // arithmetic tests still goes to table 3.
            if (MeterTabUtils.IsTypeInIEEETable(qInfo.QuantityType))
            {
                // Returning here drops the row entirely, before any caption is built for it.
                switch (qInfo.QuantityType)
                {
                    case QuantityType.FreqIeee:
                    case QuantityType.PkPkIeee:
                    case QuantityType.FreqIeee2:
                        return; // Those types are not showed in emeter tab
                }
                // A null result means there is no caption for this type, and only the measured row
                // is added. Otherwise table 3 gets two entries, the caption and then the row.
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
                // Every vector row is preceded by its own "Fundamental" group row, so N vector
                // quantities add 2N entries to table 5.
                tables[5].Add(new CustomRmsRow(Localization.GetGroupName("Fundamental")));
                tables[5].Add(singleRow);
                return;
            }
            if (MeterTabUtils.IsTypeInArithmeticTable(qInfo.QuantityType))
            {
                // The three inrush maximum types get a "Combined" group label, and every other
                // arithmetic-table type is labelled "Fundamental".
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
            // These explicit energy cases run before the line and peak checks. So ActiveEnergy,
            // ReactiveEnergy, ApparentEnergy and UnknownEnergy go to the phase table even when
            // their phase type is line or they are cumulative peaks.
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
                    tables[0].Add(singleRow); // phase quantity
                    return;
            }
            // Line is tested before peak, so a cumulative peak with a line phase type ends up in
            // table 1, not table 2.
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
        /// ElementAt uses the list's indexer here, so an i outside 0 to 7 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IRmsTableHeaderInfo GetTableHeader(int i)
        {
            return _tableHeaders.ElementAt(i);
        }
    }
}
