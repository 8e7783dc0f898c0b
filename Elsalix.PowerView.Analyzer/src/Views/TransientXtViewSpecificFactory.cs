using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Factory for specific communication channel attached with transient view.
    /// </summary>
    internal class TransientXtViewSpecificFactory : ViewsFactoryBase
    {
        /// <summary>
        /// Measurement request for chart tooltip.
        /// </summary>
        private ChartMeasurementRequest _transientTooltip;

        /// <summary>
        /// Transient data node.
        /// </summary>
        private readonly DataNode _recordDataNode;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="recordAnalyzer"></param>
        public TransientXtViewSpecificFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
            _recordDataNode = recordAnalyzer.RecordDataNode;
        }

        /// <summary>
        /// Creates all views that refer to specific transient channel.
        /// </summary>
        /// <returns>Enumerable that contains all views.</returns>
        public override IEnumerable<View> CreateViews()
        {
            var transientView = new TransientViewXt(_recordDataNode.DataNodeView);

            // The same list instances are handed to the zoom link and added to the returned views,
            // so the chart that zooms is the chart that is shown.
            var zoomCompatibleViews = (new ICanZoom[] { transientView }).From().ToList();

            var transientDataViews = (new[] { new TabularDataView() }).From().ToList();

            // Must run before the views are returned; the zoom link is built from the very table
            // and chart lists that get displayed.
            TableToChartZoom = new TableToChartZoomHighlight(RecordAnalyzer, transientDataViews, zoomCompatibleViews);

            // The chart also serves as the measurement-update target, so tooltip requests reach
            // the same view that draws the transient.
            _transientTooltip = new ChartMeasurementRequest(RecordAnalyzer, ((ICanRequestMeasurementUpdate)transientView).FromSingleItem());

            // Views are returned in tab order: record info first, then the data table, then the
            // zoomable chart.
            List<View> views = new List<View>
            {
                new RecordInfoView()
            };

            views.AddRange(transientDataViews);

            views.AddRange(zoomCompatibleViews.Cast<View>());

            return views;
        }
    }
}
