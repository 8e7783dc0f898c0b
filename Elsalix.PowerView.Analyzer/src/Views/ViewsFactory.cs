using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class ViewsFactory
    {
        private readonly RecordAnalyzer _recordAnalyzer;

        public ViewsFactory(RecordAnalyzer recordAnalyzer)
        {
            _recordAnalyzer = recordAnalyzer;
        }

        /// <summary>
        /// Chooses the views factory for the current record. Any instrument family other than PowerPV (the V3 instruments)
        /// always gets the legacy views, whatever the node type.
        /// </summary>
        public IViewsFactory Get()
        {
            // Throws if the node's data is not a PQDataSingleRecord.
            var family = ((PQDataSingleRecord)_recordAnalyzer.RecordDataNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family;
            if(family != Family.PowerPV)
            {
                return new LegacyViewsFactory(_recordAnalyzer);
            }

            // The checks run in this order and the first match wins, so an order change can alter
            // which factory is returned.
            var nodeType = _recordAnalyzer.RecordDataNode.DataNodeType;
            if (nodeType.IsNodeTypeRecordIp())
            {
                return new GeneralRecordViewsFactory(_recordAnalyzer);
            }

            if (nodeType.IsNodeTypeRecordIpInrush())
            {
                return new InrushRecordViewsFactory(_recordAnalyzer);
            }

            if (nodeType.IsNodeTypeRecordWf())
            {
                return new WaveformSnapshotRecordViewsFactory(_recordAnalyzer);
            }

            if (nodeType.IsNodeTypeRecordLongWf())
            {
                return new LongWaveformViewsFactory(_recordAnalyzer);
            }

            if (nodeType.IsNodeTypeTransient())
            {
                return new TransientViewsFactory().GetFactory(_recordAnalyzer);
            }

            if (nodeType.IsNodeTypeEmeter())
            {
                return new EmeterViewsFactory(_recordAnalyzer);
            }

            // PowerPV records of an unmatched node type fall back to the legacy views.
            return new LegacyViewsFactory(_recordAnalyzer);
        }
    }
}
