/*
 * Picks the views factory for a transient record by the model of the instrument that took it.
 */
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class TransientViewsFactory
    {
        public TransientViewsFactory()
        {
        }

        public IViewsFactory GetFactory(RecordAnalyzer recordAnalyzer)
        {
            // RPVCT records get TransientXtViewSpecificFactory; any other model gets
            // TransientViewsSpecificFactory.
            if (recordAnalyzer.RecordDataNode.DataNodeView.RecordProperties.ActualInstrumentUsed.InstrumentModel ==
                PVInstrument.RPVCT)
            {
                return new TransientXtViewSpecificFactory(recordAnalyzer);
            }

            return new TransientViewsSpecificFactory(recordAnalyzer);
        }
    }
}
