using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The context menu a chart data object owns; the chart data disposes it with itself.
    /// </summary>
    public interface IChartContextMenu : IDisposable
    {
    }
}
