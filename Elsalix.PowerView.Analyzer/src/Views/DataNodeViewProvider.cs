using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The window view of a long waveform record for its detail views: the record's waveform
    /// windows as the record's own window properties describe them.
    /// </summary>
    internal class DataNodeViewProvider
    {
        public LongWaveformDataNodeView GetView(IDataNodeView recordNode)
        {
            PQDataSingleRecord record = recordNode.ParentRecord;
            if (record == null)
                return new LongWaveformDataNodeView(recordNode);
            return new LongWaveformDataNodeView(recordNode, new WindowPropertiesFactory().GetWindowProperties(record));
        }
    }
}
