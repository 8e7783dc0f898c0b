/*
 * Forwards marker changes from each chart view to the record analyzer as measurement requests,
 * passing the tooltip context on unchanged. Views are subscribed once, when the constructor
 * enumerates the sequence, and are never unsubscribed.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{
    class ChartMeasurementRequest
    {
        private readonly RecordAnalyzer _recordAnalyzer;
        private readonly IEnumerable<ICanRequestMeasurementUpdate> _enumerable;

        public ChartMeasurementRequest(RecordAnalyzer recordAnalyzer, IEnumerable<ICanRequestMeasurementUpdate> enumerable)
        {
            _recordAnalyzer = recordAnalyzer;
            _enumerable = enumerable;

            AttachHandlers();
        }

        private void AttachHandlers()
        {
            foreach (var view in _enumerable)
            {
                view.MarkersSet += TooltipRequestOnMarkersSet;
            }
        }

        private void TooltipRequestOnMarkersSet(object sender, TooltipContextArgs eventArgs)
        {
            _recordAnalyzer.OnMeasurementRequested(eventArgs);
        }
    }
}
