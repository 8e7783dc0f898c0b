/*
 * Limits the vector diagram view, for any diagram type T with a parameterless constructor, to
 * long-waveform data nodes within long-waveform records. Both checks replace the base checks
 * rather than extending them, and IsStatic is fixed to false.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveformVectorDiagramView<T> : VectorDiagramView<T> where T : VectorSymmetryDiagramBase, new()
    {
        #region Generic View implementation

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LongWaveformData;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType == DataNodeType.RecordLongWaveform;
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        #endregion
    }
}
