using System;

namespace Elsalix.Updater
{
    /// <summary>
    /// Runs the steps of an update off the calling thread and reports each through its events.
    /// </summary>
    public interface IBackgroundUpdate
    {
        event EventHandler<AppVersionEventArgs> NewVersionAvailable;
        event EventHandler<AppVersionEventArgs> LatestVersionAlreadyInstalled;
        event EventHandler<StatusEventArgs> ExceptionThrown;
        event EventHandler<StatusEventArgs> StatusChanged;
        event EventHandler<ProgressEventArgs> ProgressChanged;
        event EventHandler<DownloadEventArgs> DataDownloaded;
        event EventHandler<DownloadEventArgs> ZipExtracted;
        event EventHandler Done;

        void CheckForUpdates();
        void DownloadNewVersion();
        void Unzip();
        void Stop();
    }
}
