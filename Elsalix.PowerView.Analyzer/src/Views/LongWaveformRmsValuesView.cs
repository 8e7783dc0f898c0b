/*
 * Widens RmsValuesView so that it also accepts long-waveform data nodes and long-waveform records.
 * Everything the base class already accepts is kept, because each check falls back to the base
 * result first. IsStatic is fixed to false.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveformRmsValuesView : RmsValuesView
    {
        #region Generic View implementation

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return base.IsDataSupported(dataNodeType) || (dataNodeType == DataNodeType.LongWaveformData);
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return base.IsRecordSupported(recordDataNode) || (recordDataNode.DataNodeType == DataNodeType.RecordLongWaveform);
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        #endregion
    }
}
