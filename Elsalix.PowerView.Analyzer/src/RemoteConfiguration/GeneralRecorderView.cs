/*
 * Binds the shared recorder view to the general recorder, taken from RecordersData.General.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class GeneralRecorderView : RemoteRecorderView
    {
        public override RecorderType RecorderType => RecorderType.General;

        protected override object GetRecorder(RecordersData recorders) => recorders.General;
    }
}
