/*
 * Serves the waveform recorder in the remote configuration: it reports that recorder type and
 * reads the Waveform entry of the recorders data.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class WaveformRecorderView : RemoteRecorderView
    {
        public override RecorderType RecorderType => RecorderType.Waveform;

        protected override object GetRecorder(RecordersData recorders) => recorders.Waveform;
    }
}
