using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV
{
    /// <summary>
    /// Holds a copy of the rows and sorts them into tables through a wiring filter.
    /// </summary>
    public class RmsValuesSortPV
    {
        public List<LocalizedRmsSingleRow>[] Tables { get; }
        private readonly List<LocalizedRmsSingleRow> _rmsValues;
        
        public IWiringTableFilter Filter { get; }

        public RmsValuesSortPV(ICollection<LocalizedRmsSingleRow> rmsValues, IWiringTableFilter filter)
        {
            Filter = filter;
            // Only the array is created here; the lists are made in SortRmsValues, so the array
            // holds nulls until it is called.
            Tables = new List<LocalizedRmsSingleRow>[filter.GetNumOfTables()];
            // The list is a copy, so sorting it leaves the caller's collection in its original
            // order; the rows themselves are shared.
            _rmsValues = new List<LocalizedRmsSingleRow>(rmsValues.Count);
            // Make shallow copy of input IEnumerable
            foreach (LocalizedRmsSingleRow singleRow in rmsValues)
            {
                _rmsValues.Add(singleRow);
            }
        }

        /// <summary>
        /// Sort RMS values onto the RMS tables. StatusBar is stored on first table on this column to increase hit rate.
        /// </summary>
        public void SortRmsValues()
        {
            // Sorting by priority before routing sets the order of rows within each table, since
            // Decide only appends.
            _rmsValues.Sort(new CompareByRmsPriority());
            var wasStatusRow = false;

            //Initializes Tables array. 
            for (var i = 0; i < Tables.Length; i++)
            {
                // New lists on every call, so calling again rebuilds the tables instead of adding
                // duplicates.
                Tables[i] = new List<LocalizedRmsSingleRow>();
            }

            //Iterates through sorted rows.
            foreach (var singleRow in _rmsValues)
            {
                var qInfo = singleRow.GetQuantityInfo();
                // Only the first cell status row in sorted order is kept; any later status rows
                // are skipped.
                if (wasStatusRow && qInfo.QuantityType == QuantityType.CellStatus)
                {
                    continue;
                }
                if (!wasStatusRow && qInfo.QuantityType == QuantityType.CellStatus)
                {
                    wasStatusRow = true;
                }

                //Puts each row to its proper table.
                Filter.Decide(qInfo, Tables, singleRow);
            }
        }
    }
}
