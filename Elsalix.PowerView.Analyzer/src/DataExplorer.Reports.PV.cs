/*
 * Supplies the PV report entries for DataExplorer's node menu by adding a ChineseReportMenuItem
 * and an EvmenoMenuItem bound to this explorer.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.NodeMenus.PV;

namespace Elsalix.PowerView.Analyzer
{
    public partial class DataExplorer
    {
        partial void AddPvReportMenuItems(List<NodeMenuItem> items)
        {
            items.Add(new ChineseReportMenuItem(this));
            items.Add(new EvmenoMenuItem(this));
        }
    }
}
