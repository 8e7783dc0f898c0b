/*
 * Relays tooltip requests to the record analyzer by hooking each view's GetTip event in the
 * constructor and passing the event arguments straight to OnTooltipRequested. The sequence is
 * enumerated only once, at construction.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{
    class ChartTipRequest
    {
        private readonly RecordAnalyzer _parent;
        private readonly IEnumerable<ICanRequestExternalTooltip> _tooltipRequests;

        public ChartTipRequest(RecordAnalyzer parent, IEnumerable<ICanRequestExternalTooltip> tooltipRequests)
        {
            _parent = parent;
            _tooltipRequests = tooltipRequests;

            AttachHandlers();
        }

        private void AttachHandlers()
        {
            foreach (var view in _tooltipRequests)
            {
                view.GetTip += _tooltipRequest_GetTip;
            }
        }

        private void _tooltipRequest_GetTip(object sender, TooltipContextArgs e)
        {
            _parent.OnTooltipRequested(e);
        }
    }
}
