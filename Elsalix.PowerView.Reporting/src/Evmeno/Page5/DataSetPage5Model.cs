/*
 * Carries one settable sequence of chart rows, Frequency1, and has no logic of its own.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Elsalix.PowerView.Reporting.Common.Rows;

namespace Elsalix.PowerView.Reporting.Evmeno.Page5
{
    public class DataSetPage5Model
    {
        #region Getters/Setters

        [UsedImplicitly] public IEnumerable<ChartDataRow> Frequency1 { get; set; }

        #endregion
    }
}
