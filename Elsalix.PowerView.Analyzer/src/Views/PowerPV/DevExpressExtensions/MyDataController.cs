/*
 * When rows are grouped, drops from the visible rows every group row whose group value converts to
 * an empty string; ungrouped grids keep the base result.
 */
using DevExpress.Data;
using System;

namespace Elsalix.PowerView.Analyzer.Views.PowerPV.DevExpressExtensions
{
    public class MyDataController : CurrencyDataController
    {
        protected override void BuildVisibleIndexes()
        {
            base.BuildVisibleIndexes();
            if (GroupedColumnCount == 0)
                return;
            // The indexes are copied out first because the same collection is cleared and then
            // refilled.
            int[] visibleRows = new int[VisibleIndexes.Count];
            VisibleIndexes.CopyTo(visibleRows, 0);
            VisibleIndexes.Clear();
            foreach (int rowIndex in visibleRows)
                if (!IsGroupRowHandle(rowIndex) || Convert.ToString(GetGroupRowValue(rowIndex)) != string.Empty)
                    VisibleIndexes.Add(rowIndex);
        }
    }
}
