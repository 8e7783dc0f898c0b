using System;

namespace Elsalix.Updater
{
    /// <summary>
    /// Talks to an update repository: log in, find the newest compatible release, download it.
    /// </summary>
    public interface IUpdateManager
    {
        event EventHandler<ProgressEventArgs> ProgressChanged;
        event EventHandler<ExceptionEventArgs> ExceptionThrown;
        event EventHandler<StatusEventArgs> StatusChanged;

        bool Login();
        IVersionInfo GetNewVersionNumber();
        DownloadResult SaveReleaseToLocalFolder();
        void StopCurrentOperation();
    }
}
