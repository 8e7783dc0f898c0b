/*
 * Builds the views for a transient record: a record info view first, then a tabular data view, one
 * transient chart and a custom tabular view last. The chart is also wrapped as the single source
 * of a chart measurement request, which is kept in a field.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation.TreeModel;

using Elsalix.PowerView.Analyzer.Views;

using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class TransientViewsSpecificFactory : ViewsFactoryBase
    {
        private ChartMeasurementRequest _transientTooltip;
        private readonly DataNode _recordDataNode;

        public TransientViewsSpecificFactory(RecordAnalyzer recordAnalyzer)
            : base(recordAnalyzer)
        {
            _recordDataNode = recordAnalyzer.RecordDataNode;
        }

        public override IEnumerable<View> CreateViews()
        {
            // The tabular view is put in a one-item list so it can be appended with AddRange in
            // the same way as the chart list.
            var displayDock = EnumerableHelper.From(new TabularDataView()).ToList();

            var transientViewXt = new TransientView(_recordDataNode.DataNodeView);

            // Chart views are typed as ICanZoom here. Cast<View> below turns them back into views
            // and throws if any element is not a View.
            var chartViews = new List<ICanZoom>
                                 {
                                     transientViewXt
                                 }.ToList();

            _transientTooltip = new ChartMeasurementRequest(RecordAnalyzer,
                                                            EnumerableHelper.FromSingleItem<ICanRequestMeasurementUpdate>(transientViewXt));

            var views = new List<View>()
                            {
                                new RecordInfoView()
                            };

            // The order of these adds sets the order of the returned sequence.
            views.AddRange(displayDock);
            views.AddRange(chartViews.Cast<View>());

            var customTabularView = new CustomTabularView();
            views.Add(customTabularView);

            return views;
        }
    }
}
