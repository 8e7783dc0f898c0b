using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.NodeMenus.PV;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The data explorer's report commands (EN 50160 ... Evmeno, energy demand), in menu order.
    /// </summary>
    public partial class DataExplorer
    {
        partial void AddReportMenuItems(List<NodeMenuItem> items)
        {
            items.Add(new CreateEN50160ReportMenuItem(this));
            items.Add(new CreateGOSTReportMenuItem(this));
            items.Add(new CreateKoreanReportMenuItem(this));
            items.Add(new CreateKoreanV2ReportMenuItem(this));
            items.Add(new CreateCodigoDeRedReportMenuItem(this));
            items.Add(new CreateIEEE519MenuItem(this));
            items.Add(new CreateLanrimexReportMenuItem(this));
            items.Add(new CreateCustomReportMenuItem(this));
            items.Add(new ChineseReportMenuItem(this));
            items.Add(new EvmenoMenuItem(this));
        }

        partial void AddEnergyDemandReportMenuItem(List<NodeMenuItem> items)
        {
            items.Add(new EnergyDemandReportMenuItem(this));
        }
    }
}
