using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Lays the RMS rows of a record out for the RMS values grid: the phase values (after a title
    /// row and a column-name row), then the line-to-line values and then the peak values, each
    /// after an empty, a title and a column-name row. Rows keep their priority order within a
    /// block; the header rows are empty rows the grid draws its headers over.
    /// </summary>
    internal class RmsValuesSort
    {
        private readonly List<LocalizedRmsSingleRow> _phaseValues = new List<LocalizedRmsSingleRow>();
        private readonly List<LocalizedRmsSingleRow> _lineValues = new List<LocalizedRmsSingleRow>();
        private readonly List<LocalizedRmsSingleRow> _peakValues = new List<LocalizedRmsSingleRow>();

        public RmsValuesSort(IEnumerable<LocalizedRmsSingleRow> rmsValues)
        {
            var sorted = rmsValues.ToList();
            sorted.Sort(new CompareByRmsPriority());
            foreach (var row in sorted)
            {
                QuantityInfo q = row.GetQuantityInfo();
                if (q != null && q.QuantityType.ToString().Contains("Peak"))
                    _peakValues.Add(row);
                else if (q != null && q.PhaseType == PhaseType.Line)
                    _lineValues.Add(row);
                else
                    _phaseValues.Add(row);
            }
        }

        public int NumberOfPhaseValues => _phaseValues.Count;

        public int NumberOfLineValues => _lineValues.Count;

        public BindingList<LocalizedRmsSingleRow> GetSortedRmsValues()
        {
            var result = new BindingList<LocalizedRmsSingleRow>();
            AddEmpty(result, 2);
            AddAll(result, _phaseValues);
            AddEmpty(result, 3);
            AddAll(result, _lineValues);
            AddEmpty(result, 3);
            AddAll(result, _peakValues);
            return result;
        }

        private static void AddEmpty(BindingList<LocalizedRmsSingleRow> list, int count)
        {
            for (int i = 0; i < count; i++)
                list.Add(new LocalizedRmsSingleRow());
        }

        private static void AddAll(BindingList<LocalizedRmsSingleRow> list, IEnumerable<LocalizedRmsSingleRow> rows)
        {
            foreach (var row in rows)
                list.Add(row);
        }
    }
}
