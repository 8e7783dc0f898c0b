using System;

namespace Elsalix.PowerView.Connections
{    
    /// <summary>
    /// Progress updated event args
    /// </summary>
    public class ProgressUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets step information for each ConvertStart
        /// </summary>
        public ConvertStepInfo StepInfo { get; private set; }
        /// <summary>
        /// Protected so that callers always give byte counts; subclasses may set only the progress.
        /// </summary>
        protected ProgressUpdatedEventArgs(float progress)
        {
            Progress = progress;
        }

        /// <summary>
        /// Gets actual progess
        /// </summary>
        public float Progress { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="progress">Actual progress</param>
        /// <param name="totalBytes">Total downloaded bytes</param>
        /// <param name="bytesDownloaded">Actual bytes downloaded</param>
        public ProgressUpdatedEventArgs(float progress, long totalBytes, long bytesDownloaded)
            : this(progress)
        {
            // The values are stored as given; nothing checks that bytesDownloaded stays within
            // totalBytes.
            TotalBytesToDownload = totalBytes;
            ActualBytesDownloaded = bytesDownloaded;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="progress">Actual progress</param>
        /// <param name="totalBytes">Total downloaded bytes</param>
        /// <param name="bytesDownloaded">Actual bytes downloaded</param>
        /// <param name="stepInfo"><see cref="StepInfo"/></param>
        public ProgressUpdatedEventArgs(float progress, long totalBytes, long bytesDownloaded, ConvertStepInfo stepInfo)
            : this(progress, totalBytes, bytesDownloaded)
        {
            StepInfo = stepInfo;
        }

        /// <summary>
        /// Gets total downloaded bytes
        /// </summary>
        public long TotalBytesToDownload { get; private set; }

        /// <summary>
        /// Gets actual bytes downloaded
        /// </summary>
        public long ActualBytesDownloaded { get; private set; }
    }
}
