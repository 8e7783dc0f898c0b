using System.Collections.Generic;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The data explorer's export command.
    /// </summary>
    public partial class DataExplorer
    {
        partial void AddExportMenuItem(List<NodeMenuItem> items)
        {
            items.Add(new ExportMenuItem(this));
        }
    }
}
