/*
 * Immutable pair of done and total counts carried by progress events. The download loop fills it
 * with file counts rather than bytes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Elsalix.Updater
{
    public class ProgressEventArgs : EventArgs
    {
        private readonly long bytesDownloaded;
        private readonly long bytesTotal;

        /// <summary>
        /// Neither value is checked here; UpdateForm treats a total of 0 as nothing to show and
        /// only clears the bar.
        /// </summary>
        [DebuggerStepThrough]
        public ProgressEventArgs(long bytesDownloaded, long bytesTotal)
        {
            this.bytesDownloaded = bytesDownloaded;
            this.bytesTotal = bytesTotal;
        }

        /// <summary>
        /// Indicates the number of bytes downloaded.
        /// </summary>
        [Description("Indicates the number of bytes downloaded.")]
        public long BytesDownloaded
        {
            [DebuggerStepThrough]
            get { return bytesDownloaded; }
        }

        /// <summary>
        /// Indicates the total number of bytes.
        /// </summary>
        [Description("Indicates the total number of bytes.")]
        public long BytesTotal
        {
            [DebuggerStepThrough]
            get { return bytesTotal; }
        }
    }
}
