/*
 * Binds the shared recorder view to the inrush recorder, taken from RecordersData.Inrush.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class InrushRecorderView : RemoteRecorderView
    {
        public override RecorderType RecorderType => RecorderType.Inrush;

        protected override object GetRecorder(RecordersData recorders) => recorders.Inrush;
    }
}
