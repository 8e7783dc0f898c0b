/*
 * Declares a transient chart detail view that adds nothing to its base class and hands the record
 * node straight to it.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class TransientViewXt : TransientChartDetailView
    {
        public TransientViewXt(IDataNodeView recordNode) :
            base(recordNode)
        {
        }
    }
}
