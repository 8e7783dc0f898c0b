/*
 * Reuses the vector diagram view for long-waveform data. It accepts only LongWaveform data nodes
 * and RecordPQLongWaveform500 records, and reports itself as not static, where the base view
 * returns true.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveformVectorDiagramView : VectorDiagramView
    {
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LongWaveform;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType == DataNodeType.RecordPQLongWaveform500;
        }

        public override bool IsStatic
        {
            get { return false; }
        }
    }
}
