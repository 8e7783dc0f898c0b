/*
 * Charts the EN 50160 harmonic or interharmonic results that belong to one percent-of-intervals
 * criterion, and builds a matching data grid. CreateChartBars picks the results through
 * GetHarmonicsToDisplay, sorts them, and hands them to HarmonicsBarsManager. The manager groups
 * them into one value series per phase and one category per harmonic number.
 * HarmonicsHierarchicalTable reads the manager's category axis, value axis and per-harmonic lists
 * to lay out a phase label column followed by one column per harmonic. Tooltips and table cells
 * find a result by harmonic index and by phase number, which is the series or row index plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// This class presents the en50160 harmonics data for a PQ analysis.
    /// </summary>
    class ChartVoltageQualityHarmonicsView : ChartVoltageQualityView
    {
        /// <summary>
        /// Kept as a double, but the title and the criteria filter both truncate it to int, so a
        /// value of 95.7 is shown as 95 and selects the criteria whose percentage truncates to 95.
        /// </summary>
        private readonly double _percentIntervalsToDisplay;
        private readonly QuantityType _harmonicType;

        /// <summary>
        /// Gets the percent of intervals to display.
        /// </summary>
        public double PercentOfIntervalsToDisplay
        {
            get { return _percentIntervalsToDisplay; }
        }

        /// <summary>
        /// Gets the type of the harmonic.
        /// </summary>
        public QuantityType HarmonicType
        {
            get { return _harmonicType; }
        }

        /// <summary>
        /// Neither argument is validated; both are stored as given and decide the title, the sort
        /// order and which results are kept.
        /// </summary>
        public ChartVoltageQualityHarmonicsView(QuantityType harmonicType, double percentIntervals)
        {
            _harmonicType = harmonicType;
            _percentIntervalsToDisplay = percentIntervals;
        }

        #region IView

        public override string Text
        {
            get
            {
                // The resource key depends on the harmonic type, and the truncated percentage is
                // the format argument.
                return Localization.GetAndFormat(_harmonicType ==
                                                 QuantityType.InterHarmonic
                                                     ? "ViewNameChartVoltageQualityInterHarmonicsPercent"
                                                     : "ViewNameChartVoltageQualityHarmonicsPercent",
                                                 (int)_percentIntervalsToDisplay);
            }
        }

        public override int SortOrder
        {
            get
            {
                // Interharmonic views sort 10 after the base value and views above 99 percent sort
                // 5 later, so an interharmonic view at 100 gets base+15 and a harmonic view at 95
                // gets the base itself.
                int order = (int)ViewOrder.ChartVoltageQualityHarmonics;

                if (HarmonicType == QuantityType.InterHarmonic)
                {
                    order += 10;
                }

                if (PercentOfIntervalsToDisplay > 99)
                {
                    order += 5;
                }

                return order;
            }
        }

        #endregion

        /// <returns>The collection of PQ harmonics that must be displayed in this view.</returns>
        protected virtual List<PQCriteriaResult> GetHarmonicsToDisplay(IPQAnalysisResults en50160Results)
        {
            int percentage = (int)_percentIntervalsToDisplay;

            // Keeps results of this view's quantity type, drops the fundamental, and keeps only
            // criteria whose truncated percentage equals the view's; the list can come back empty.
            return en50160Results.Results
                                 .FilterByQuantity(_harmonicType)
                                 .Where(x => x.QuantityInfo.HarmonicNumber != Utility.FUNDAMENTAL_HARMONIC_NO)
                                 .Where(r => (int)r.PQCriteria.PercentOfIntervalsToConsider == percentage).ToList();
        }

        protected override void CreateChartBars(IPQAnalysisResults en50160Results)
        {
            List<PQCriteriaResult> harmonicsToDisplay = GetHarmonicsToDisplay(en50160Results);

            // The list handed to the manager is ordered by phase number, with harmonic numbers
            // ascending within each phase.
            harmonicsToDisplay.Sort(ExtendedComparer<PQCriteriaResult>.CompareBy(a => a.QuantityInfo.PhaseNumber).ThenBy(a => a.QuantityInfo.HarmonicNumber));

            // This check comes after filtering and sorting, so a view disposed by then gets no new
            // manager and chartBarsManager is left as it was.
            if (disposed)
            {
                return;
            }

            chartBarsManager = new HarmonicsBarsManager(new SmartQUList<PQCriteriaResult>(harmonicsToDisplay));
        }

        /// <summary>
        /// Handles the creation of the chart columns
        /// </summary>
        protected class HarmonicsBarsManager : IChartBarsManager, VoltageQualityChartWithDataGrid.IChartToTableRelation
        {
            /// <summary>
            /// Keyed by phase number; each value series in ValueAxis comes from one of these
            /// groups.
            /// </summary>
            private readonly Dictionary<int, SmartQUList<PQCriteriaResult>> _resultsByPhaseNumber;
            /// <summary>
            /// Keyed by harmonic number; its enumeration order sets the order of CategoryAxis and
            /// Results.
            /// </summary>
            private readonly Dictionary<int, SmartQUList<PQCriteriaResult>> _resultsByHarmonicNumber;

            public Dictionary<int, SmartQUList<PQCriteriaResult>> ResultsByPhaseNumber
            {
                get { return _resultsByPhaseNumber; }
            }

            public Dictionary<int, SmartQUList<PQCriteriaResult>> ResultsByHarmonicNumber
            {
                get { return _resultsByHarmonicNumber; }
            }

            public List<SmartQUList<PQCriteriaResult>> Results
            {
                get { return _results; }
            }

            private readonly List<string> _categoryAxis = new List<string>();

            private readonly List<List<float>> _valueAxis = new List<List<float>>();

            /// <summary>
            /// One list per harmonic number, indexed by chart point and by table data column minus
            /// one.
            /// </summary>
            private readonly List<SmartQUList<PQCriteriaResult>> _results;

            /// <summary>
            /// Initializes a new instance of the HarmonicsBarsManager class.
            /// </summary>
            /// <param name="harmonics">The harmonics.</param>
            public HarmonicsBarsManager(SmartQUList<PQCriteriaResult> harmonics)
            {
                // This will get the phases 
                _resultsByPhaseNumber = harmonics.GroupBy(result => result.QuantityInfo.PhaseNumber);

                foreach (SmartQUList<PQCriteriaResult> phaseResults in _resultsByPhaseNumber.Values)
                {
                    // Each phase's bar heights are the MaxRelativeError of its results, narrowed
                    // to float.
                    _valueAxis.Add(phaseResults.CreateList(result => (float)result.MaxRelativeError));
                }

                // This will get the harmonics
                _resultsByHarmonicNumber = harmonics.GroupBy(result => result.QuantityInfo.HarmonicNumber);

                _results = new List<SmartQUList<PQCriteriaResult>>();

                // Labels and lists are added in the same loop, so CategoryAxis[i] always labels
                // Results[i].
                foreach (var harmonicResults in _resultsByHarmonicNumber)
                {
                    _categoryAxis.Add(Localization.GetHarmonicNumber(harmonicResults.Key));
                    _results.Add(harmonicResults.Value);
                }
            }

            /// <summary>
            /// Gets the row headers titles for the bar chart.
            /// </summary>
            /// <value>The category axis.</value>
            public List<string> CategoryAxis
            {
                get { return _categoryAxis; }
            }

            /// <summary>
            /// Gets the values for each series.
            /// </summary>
            /// <value>The value axis.</value>
            public List<List<float>> ValueAxis
            {
                get { return _valueAxis; }
            }

            #region IChartToTableRelation

            /// <returns>The tool tip information from the en50160 harmonics.</returns>
            public string GetTooltip(int point, int series)
            {
                // The point picks the harmonic list and the series is turned into a phase number,
                // so series 0 looks up phase 1.
                string tip = Localization.GetEn50160Tooltip(Results[point].FindByPhase(series + 1),
                                                            Localization.EN50160ToolTipHarmonicInfo.None);

                return tip;
            }

            /// <returns>The hierarchical data that represents the harmonics relations.</returns>
            public IHierarchicalTable Table
            {
                // A new table object is built on each read, and it reads this manager's current
                // lists.
                get { return new HarmonicsHierarchicalTable(this); }
            }

            /// <returns>The harmonics cell formatter.</returns>
            public DataGridViewHierarchicalTableManager.ICellFormatter CellFormatter
            {
                get { return new VoltageQualityCellFormatter(this); }
            }

            /// <returns>The column range ownership that can be associated with the bar chart index.</returns>
            public VoltageQualityChartWithDataGrid.ColumnRange GetTableIndex(int chartIndex)
            {
                // The chart index is cast directly to the ColumnRange value with the same number.
                return (VoltageQualityChartWithDataGrid.ColumnRange)chartIndex;
            }

            /// <returns>The en50160 PQ result given its harmonics column and row.</returns>
            public PQCriteriaResult GetEn50160Result(int column, int row)
            {
                // Unlike GetTooltip, the row is a position in the harmonic's list and is not
                // turned into a phase number.
                return _results[column][row];
            }

            #endregion

        }

        /// <summary>
        /// This class handles the creation of the hierarchical data
        /// that represents the harmonics content
        /// </summary>
        protected class HarmonicsHierarchicalTable : IHierarchicalTable
        {
            private readonly HarmonicsBarsManager _harmonicsBarsManager;

            /// <summary>
            /// Initializes a new instance of the HarmonicsHierarchicalTable class.
            /// </summary>
            /// <param name="harmonicsBarsManager">The harmonics bars manager.</param>
            public HarmonicsHierarchicalTable(HarmonicsBarsManager harmonicsBarsManager)
            {
                _harmonicsBarsManager = harmonicsBarsManager;
            }

            #region IHierarchicalTable

            public int NumberOfDataColumns
            {
                // Data column 0 holds the phase labels, so 39 harmonic categories give 40 data
                // columns.
                get { return _harmonicsBarsManager.CategoryAxis.Count + 1; }
            }

            public int NumberOfRows
            {
                // One row per phase series in the value axis.
                get { return _harmonicsBarsManager.ValueAxis.Count; }
            }

            public int NumberOfColumnHeaderLevels
            {
                get { return 2; }
            }

            public int NumberOfLeftmostColumnsToUseAsRowHeaders
            {
                // With no harmonic columns there is only the label column, and it is not used as a
                // row header.
                get { return NumberOfDataColumns > 1 ? 1 : 0; }
            }

            public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
            {
                return 1;
            }

            public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
            {
                return 1;
            }

            /// <summary>
            /// Level 0 shows the harmonic label, level 1 shows its threshold range, and column 0
            /// shows the "PercentConsidered" text at every level.
            /// </summary>
            public string GetColumnHeaderText(int level, int dataColumnNumber)
            {
                if (dataColumnNumber > 0)
                {
                    switch (level)
                    {
                        case 0:

                            return _harmonicsBarsManager.CategoryAxis[dataColumnNumber - 1];

                        case 1:

                            // The thresholds come from the first non-null result of that harmonic,
                            // so every phase in the column shares that result's criteria and
                            // units.
                            PQCriteria info = _harmonicsBarsManager.Results[dataColumnNumber - 1].FindFirstNonNull().PQCriteria;

                            string minThreshold = Localization.GetValueWithUnit(info.GetAbsoluteMinThreshold(), info.UnitInfo);
                            string threshold = Localization.GetValueWithUnit(info.GetAbsoluteMaxThreshold(), info.UnitInfo);

                            // The header has the form "min ... max", each value formatted with the
                            // criteria's unit.
                            return (minThreshold + " ... " + threshold);

                        default:

                            return string.Empty;
                    }
                }

                return Localization.GetString("PercentConsidered");
            }

            /// <summary>
            /// Column 0 gives the phase name for row+1; any other column looks up that phase in the
            /// harmonic's list.
            /// </summary>
            public string GetTableValue(int dataColumnNumber, int row)
            {
                if (dataColumnNumber == 0)
                {
                    return Localization.GetPhase(row + 1);
                }

                PQCriteriaResult result = _harmonicsBarsManager.Results[dataColumnNumber - 1].FindByPhase(row + 1);

                if (result == null)
                {
                    // A phase with no result for this harmonic shows the "not available" text
                    // instead of failing.
                    return Localization.NotAvailable;
                }

                // The current display option picks between the full error range and the maximum
                // error alone.
                return ViewOptions.Current.Display.ShowEN50160ResultsAsRange
                                 ? Localization.GetRangeError(result)
                                 : Localization.GetMaximumErrorOnly(result);
            }

            public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
            {
                return false;
            }

            /// <summary>
            /// Returns null, so the table has no title rows.
            /// </summary>
            public List<TitleRow> GetTitleRows()
            {
                return null;
            }

            public List<TitleRow> GetHeaderTitleRows()
            {
                return null;
            }

            #endregion
        }
    }
}
