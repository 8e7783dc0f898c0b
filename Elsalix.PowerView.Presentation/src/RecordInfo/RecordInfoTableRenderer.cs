/*
 * Renders record-information tables with every body cell and every header cell near-aligned,
 * whatever the row, column or header level.
 */
using System.Drawing;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class RecordInfoTableRenderer : BaseHierarchicalTableRenderer
    {
        protected override StringAlignment GetHorizontalAlignment(int row, int col)
        {
            return StringAlignment.Near;
        }

        protected override StringAlignment GetHeaderHorizontalAlignment(int level, int col)
        {
            return StringAlignment.Near;
        }
    }
}
