using System.Collections.Generic;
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
            items.Add(new CreateRalrarelReportMenuItem(this));
            items.Add(new CreateCustomReportMenuItem(this));
            AddPvReportMenuItems(items);
        }

        /// <summary>
        /// The Chinese GB and Evmeno report commands (DataExplorer.Reports.PV.cs), last in the menu.
        /// </summary>
        partial void AddPvReportMenuItems(List<NodeMenuItem> items);

        partial void AddEnergyDemandReportMenuItem(List<NodeMenuItem> items)
        {
            items.Add(new EnergyDemandReportMenuItem(this));
        }
    }
}
