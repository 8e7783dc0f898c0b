/*
 * Holds one progress snapshot: a float progress value plus total and actual byte counts, all
 * settable after construction.
 */
namespace Elsalix.PowerView.Controls
{
    public class ProgressData
    {
        public long TotalBytesDownloaded { get; set; }
        public long ActualBytesDownloaded { get; set; }
        public float Progress { get; set; }

        public ProgressData(float progress, long totalBytes, long actualBytes)
        {
            TotalBytesDownloaded = totalBytes;
            ActualBytesDownloaded = actualBytes;
            Progress = progress;
        }
    }
}
