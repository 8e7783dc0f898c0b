using System;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// What a chart hands on when a tip or the markers are asked for: the record, the hovered chart data and the tip.
    /// </summary>
    internal class TooltipContext : ITooltipContext
    {
        public TooltipContext(IDataNodeView recordNode, IChartData hoveredChartData, ChartTipEventArgs chartTipInfo)
        {
            RecordNode = recordNode;
            HoveredChartData = hoveredChartData;
            ChartTipInfo = chartTipInfo;
        }

        public IDataNodeView RecordNode { get; }
        public IChartData HoveredChartData { get; }
        public ChartTipEventArgs ChartTipInfo { get; }
    }

    public class TooltipContextArgs : EventArgs
    {
        internal TooltipContextArgs(ITooltipContext context)
        {
            Context = context;
        }

        internal ITooltipContext Context { get; }
    }
}
