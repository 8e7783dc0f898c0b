// Stand-in's row layout: the widths of the cells of one band row.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Components.Table
{
    internal static class StiRowLayout
    {
        /// <summary>Each cell as wide as it says, the others sharing what is left equally (at least 20).</summary>
        public static List<float> ColumnWidths(IList<StiComponent> cells, float rowWidth)
        {
            var fixedWidth = cells.Sum(c => (float)c.Width);
            var free = cells.Count(c => c.Width <= 0);
            var share = free > 0 ? Math.Max(20f, (rowWidth - fixedWidth) / free) : 0;
            return cells.Select(c => c.Width > 0 ? (float)c.Width : share).ToList();
        }
    }
}
