using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;
using ICSharpCode.SharpZipLib.Zip;

namespace Elsalix.Updater
{
    /// <summary>
    /// Runs the update steps of an IUpdateManager on a pool thread, one step at a time: check for
    /// a newer version, download it, unzip it. Events are raised in the synchronization context of
    /// the creator (the UI thread of the form that creates it), or on the pool thread when it has
    /// none. Done follows Stop once the running step has ended.
    /// </summary>
    public class BackgroundUpdate : IBackgroundUpdate
    {
        private readonly IUpdateManager _updateManager;
        private readonly IVersionInfo _installedVersion;
        private readonly object _lock = new object();
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private Task _running = Task.FromResult(0);
        private string _downloadedFile;

        public event EventHandler<AppVersionEventArgs> NewVersionAvailable;
        public event EventHandler<AppVersionEventArgs> LatestVersionAlreadyInstalled;
        public event EventHandler<StatusEventArgs> ExceptionThrown;
        public event EventHandler<StatusEventArgs> StatusChanged;
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public event EventHandler<DownloadEventArgs> DataDownloaded;
        public event EventHandler<DownloadEventArgs> ZipExtracted;
        public event EventHandler Done;

        public BackgroundUpdate(IUpdateManager updateManager, IVersionInfo installedVersion)
        {
            _updateManager = updateManager;
            _installedVersion = installedVersion;

            _updateManager.ProgressChanged += (sender, e) => Raise(ProgressChanged, e);
            _updateManager.StatusChanged += (sender, e) => Raise(StatusChanged, e);
            _updateManager.ExceptionThrown += (sender, e) => OnExceptionThrown(e.Exception);
        }

        /// <summary>
        /// Logs in and raises NewVersionAvailable when the newest compatible release is newer than
        /// the installed version, LatestVersionAlreadyInstalled otherwise.
        /// </summary>
        public void CheckForUpdates()
        {
            Run(() =>
            {
                if (!_updateManager.Login())
                {
                    return;
                }

                IVersionInfo version = _updateManager.GetNewVersionNumber();
                var args = new AppVersionEventArgs(version, _installedVersion);
                if (version.IsNewerThan(_installedVersion))
                {
                    Raise(NewVersionAvailable, args);
                }
                else
                {
                    Raise(LatestVersionAlreadyInstalled, args);
                }
            });
        }

        /// <summary>
        /// Downloads the release found by CheckForUpdates. DataDownloaded carries the downloaded
        /// file, or no name when the download was stopped or found no files; a failure is raised
        /// as ExceptionThrown by the manager.
        /// </summary>
        public void DownloadNewVersion()
        {
            Run(() =>
            {
                DownloadResult result = _updateManager.SaveReleaseToLocalFolder();
                if (result.Type == DownloadResultType.FailedException)
                {
                    return;
                }

                _downloadedFile = result.Type == DownloadResultType.Success ? result.Info as string : null;
                Raise(DataDownloaded, new DownloadEventArgs(_downloadedFile));
            });
        }

        /// <summary>
        /// Extracts the downloaded zip into GetExtractTargetPath and raises ZipExtracted with that
        /// folder.
        /// </summary>
        public void Unzip()
        {
            Run(() =>
            {
                string target = GetExtractTargetPath(Path.GetDirectoryName(_downloadedFile));
                LogU.WriteLine(this, "Extracting ", _downloadedFile, " to ", target);
                Directory.CreateDirectory(target);
                new FastZip().ExtractZip(_downloadedFile, target, null);
                Raise(ZipExtracted, new DownloadEventArgs(target));
            });
        }

        /// <summary>
        /// Stops the running step at its next boundary and raises Done after it has ended.
        /// </summary>
        public void Stop()
        {
            _updateManager.StopCurrentOperation();
            Task running;
            lock (_lock)
            {
                running = _running;
            }

            running.ContinueWith(t => Raise<EventArgs>((sender, e) => Done?.Invoke(sender, e), EventArgs.Empty));
        }

        /// <summary>
        /// The folder a downloaded zip is extracted to: a folder of the release's name in the
        /// updater's temporary folder.
        /// </summary>
        protected virtual string GetExtractTargetPath(string zipDirectory)
        {
            string temporaryFolder = SettingsHelper<Settings>.Current.TemporaryFolder.Replace('\\', Path.DirectorySeparatorChar);
            return Path.Combine(temporaryFolder, Path.GetFileName(zipDirectory.TrimEnd(Path.DirectorySeparatorChar)));
        }

        private void OnExceptionThrown(Exception exception)
        {
            Raise(ExceptionThrown, new StatusEventArgs(exception.Message));
        }

        private void Raise<T>(EventHandler<T> handler, T e)
        {
            if (handler == null)
            {
                return;
            }

            if (_context == null)
            {
                handler(this, e);
            }
            else
            {
                _context.Post(state => handler(this, e), null);
            }
        }

        private void Run(Action step)
        {
            lock (_lock)
            {
                _running = _running.ContinueWith(t =>
                {
                    try
                    {
                        step();
                    }
                    catch (Exception ex)
                    {
                        LogU.WriteException(this, ex);
                        OnExceptionThrown(ex);
                    }
                });
            }
        }
    }
}
