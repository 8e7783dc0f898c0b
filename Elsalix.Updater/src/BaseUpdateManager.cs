/*
 * Shared base for update managers that provides their progress, exception and status events.
 * Subclasses supply login, new-version lookup, release download and stopping, and report back
 * through the protected On helpers. Each helper wraps its raw values in an event-args object with
 * this instance as sender.
 */
using System;

namespace Elsalix.Updater
{
    internal abstract class BaseUpdateManager : IUpdateManager
    {
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        protected void OnProgressChanged(long bytesDownloaded, long bytesTotal)
        {
            // The null check means raising an event with no subscribers does nothing instead of
            // throwing a NullReferenceException.
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressEventArgs(bytesDownloaded, bytesTotal));
        }

        public event EventHandler<ExceptionEventArgs> ExceptionThrown;
        protected void OnExceptionThrown(Exception exception)
        {
            if (ExceptionThrown != null)
                ExceptionThrown(this, new ExceptionEventArgs(exception));
        }

        public event EventHandler<StatusEventArgs> StatusChanged;
        protected void OnStatusChanged(string status)
        {
            if (StatusChanged != null)
                StatusChanged(this, new StatusEventArgs(status));
        }

        public abstract bool Login();
        public abstract IVersionInfo GetNewVersionNumber();
        public abstract DownloadResult SaveReleaseToLocalFolder();
        public abstract void StopCurrentOperation();
    }
}
