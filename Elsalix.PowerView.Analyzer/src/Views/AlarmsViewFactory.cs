/*
 * Picks the alarm view for a record: when its actual instrument belongs to Family.INST3 it gets an
 * AlarmsViewV3 tied to the analyzer and node, and every other record gets a plain AlarmsView.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class AlarmsViewFactory
    {
        public AlarmsViewFactory()
        {
        }

        public ICanRequestChartZoom Get(RecordAnalyzer recordAnalyzer, DataNode dataNode)
        {
            if (dataNode.DataNodeView.ParentRecord.PQRecordProperties.ActualInstrumentUsed.Family ==
                Family.INST3)
            {
                return new AlarmsViewV3(recordAnalyzer, dataNode);
            }

            return new AlarmsView();
        }
    }
}
