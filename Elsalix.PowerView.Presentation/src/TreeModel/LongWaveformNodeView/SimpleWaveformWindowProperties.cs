using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView
{
    /// <summary>
    /// Window properties for records without per-window sample counts (older firmware, unknown
    /// instruments): the samples are cut into equal windows of NumberOfIntervals /
    /// NumberOfConsecutiveWf samples, and a trailing remainder is dropped.
    /// </summary>
    public class SimpleWaveformWindowProperties : IWindowProperties
    {
        private readonly PQDataSingleRecord _rec;

        public SimpleWaveformWindowProperties(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        private int WindowLength
        {
            get { return (int)(_rec.PQRecordProperties.NumberOfIntervals / _rec.PQRecordProperties.NumberOfConsecutiveWf); }
        }

        public int GetNumberOfWindows(float[] source)
        {
            return source.Length / WindowLength;
        }

        public int GetWindowOffset(int windowNo)
        {
            return windowNo * WindowLength;
        }

        public int GetWindowLength(int windowNo)
        {
            return WindowLength;
        }
    }
}
