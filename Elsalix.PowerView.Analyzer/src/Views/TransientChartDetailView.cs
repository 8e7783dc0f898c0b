/*
 * Reuses the long-waveform detail chart for transient records. It accepts only RecordTransient
 * records and TransientData nodes, and it passes the record node to the base view unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer.Views
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    class TransientChartDetailView : LongWaveformChartDetailView
    {
        public TransientChartDetailView(IDataNodeView recordNode)
            : base(recordNode)
            {}
        public override bool IsRecordSupported(IDataNodeView recordDataNode) => recordDataNode.DataNodeType == DataNodeType.RecordTransient;
        public override bool IsDataSupported(DataNodeType dataNodeType) => dataNodeType == DataNodeType.TransientData;
    }
}
