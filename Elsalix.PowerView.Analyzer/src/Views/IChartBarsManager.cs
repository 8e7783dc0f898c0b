using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// What a voltage quality chart shows: one bar group per category, one series of values per
    /// phase, the tooltip of a bar, the table under the chart with its cell colours, and the
    /// criteria result behind a table cell.
    /// </summary>
    internal interface IChartBarsManager
    {
        List<string> CategoryAxis { get; }
        List<List<float>> ValueAxis { get; }
        string GetTooltip(int point, int series);
        IHierarchicalTable Table { get; }
        DataGridViewHierarchicalTableManager.ICellFormatter CellFormatter { get; }
        PQCriteriaResult GetEn50160Result(int column, int row);
    }

    /// <summary>
    /// Colours the result cells of a voltage quality table: passed criteria green, failed ones
    /// red; column 0 holds the phase names.
    /// </summary>
    internal class VoltageQualityCellFormatter : DataGridViewHierarchicalTableManager.ICellFormatter
    {
        private readonly IChartBarsManager _manager;

        public VoltageQualityCellFormatter(IChartBarsManager manager)
        {
            _manager = manager;
        }

        public void ApplyCellStyle(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 1 || e.RowIndex < 0)
                return;
            PQCriteriaResult result;
            try
            {
                result = _manager.GetEn50160Result(e.ColumnIndex - 1, e.RowIndex);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return;
            }
            if (result != null)
                e.CellStyle.BackColor = result.Passed ? Color.LightGreen : Color.LightSalmon;
        }
    }
}
