/*
 * Recorder view for the transient recorder: it reports its type and takes the transient entry from
 * the recorders data.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class TransientRecorderView : RemoteRecorderView
    {
        public override RecorderType RecorderType => RecorderType.Transient;

        protected override object GetRecorder(RecordersData recorders) => recorders.Transient;
    }
}
