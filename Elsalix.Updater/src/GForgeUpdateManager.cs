/*
 * Implements update checking and downloading against a remote file-release API. Login creates the
 * API client and stores the session string that the server returns. GetNewVersionNumber then picks
 * the newest released version that is compatible with the current one and remembers its release.
 * SaveReleaseToLocalFolder downloads every file of that remembered release into a folder named
 * after it. The calls depend on that order: the later steps use the session and the release chosen
 * by the version check. StopCurrentOperation sets a volatile flag that each step polls between
 * remote calls, so a stop takes effect at the next check, not in the middle of a call.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using Elsalix.Updater.ElsalixServer;
using Elsalix.PowerView.Common;

namespace Elsalix.Updater
{
    public class GForgeUpdateManager : IUpdateManager
    {
        private readonly IPackageInfo _packageInfo;
        private readonly IVersionInfo _currentVersion;

        /// <summary>
        /// Created anew by each Login call and null before the first one, so API and everything
        /// that uses it need Login to have run.
        /// </summary>
        private GForgeAPI _gforgeApi;
        /// <summary>
        /// Release chosen by the last GetNewVersionNumber. GetLocalFolder,
        /// GetFileSystemsForLastRelease and GetLastReleaseID read it and fail while it is null.
        /// </summary>
        private FrsRelease _lastRelease;
        // Session identifier
        private string _session;
        /// <summary>
        /// Volatile because StopCurrentOperation may run on another thread than the operation.
        /// Nothing here resets it, so once set, every later operation on this instance stops at its
        /// first check.
        /// </summary>
        private volatile bool _forceStop;

        public static bool SafeModeForced { get; set; }

        protected virtual IVersionInfo CurrentVersion
        {
            get { return _currentVersion; }
        }

        protected virtual IPackageInfo PackageInfo
        {
            get { return _packageInfo; }
        }

        protected GForgeAPI API
        {
            get { return _gforgeApi; }
        }

        public GForgeUpdateManager(IPackageInfo packageInfo, IVersionInfo currentVersion)
        {
            _packageInfo = packageInfo;
            _currentVersion = currentVersion;
        }

        /// <summary>
        /// Throws until Login has stored a session string from the server; GetNewVersionNumber
        /// calls it and does not catch the exception.
        /// </summary>
        private void CheckSession()
        {
            if (_session == null)
            {
                throw new InvalidOperationException("Not logged in");
            }
        }

        #region IUpdateManager Members

        /// <summary>
        ///   Logs in to the repository
        /// </summary>
        public virtual bool Login()
        {
            LogU.WriteLine(this, "Login start");

            // Stop is checked before and after each slow step (client creation, authentication),
            // and false is returned only for such a stop request.
            if (ShouldStop)
            {
                return false;
            }

            LogU.WriteLine(this, "  GForge API Initializing. ", "tic");
            _gforgeApi = new GForgeAPI();
            LogU.WriteLine(this, "  GForge API Initializing. ", "tac");

            if (ShouldStop)
            {
                return false;
            }

            LogU.WriteLine(this, "  GForge API Login. ", "tic");
            OnStatusChanged("Authenticating...");
            // The session string is kept and passed as the first argument of every later API call.
            _session = _gforgeApi.login(PackageInfo.UserName, PackageInfo.Pwd);
            LogU.WriteLine(this, "  GForge API Login. ", "tac");

            // A stop requested while authenticating still returns false, even though the session
            // has already been stored.
            if (ShouldStop)
            {
                return false;
            }

            LogU.WriteLine(this, "Login done");
            return true;
        }

        /// <summary>
        ///   Gets the new version number
        /// </summary>
        /// <returns> </returns>
        public virtual IVersionInfo GetNewVersionNumber()
        {
            LogU.WriteLine(this, "GetNewVersionNumber start");

            CheckSession();

            LogU.WriteLine(this, "Current version is ", _currentVersion.ToString());

            if (ShouldStop)
            {
                return VersionInfo.Unknown;
            }

            // Retrieves list of available releases
            LogU.WriteLine(this, "  GForge API Retrieving product releases. ", "tic");
            FrsRelease[] releases = API.getFrsReleases(_session, _packageInfo.ID, -1);
            LogU.WriteLine(this, "  GForge API Retrieving product releases. ", "tac");

            // An empty release list ends the check with VersionInfo.Unknown, the same value
            // returned for a stop request and for no usable release.
            if (releases.Length == 0)
            {
                return VersionInfo.Unknown;
            }

            if (ShouldStop)
            {
                return VersionInfo.Unknown;
            }

            // Reset before the scan so a release picked by an earlier check cannot survive when
            // nothing qualifies this time.
            _lastRelease = null;
            IVersionInfo lastVersion = null;

            // GetLastVersion returns the chosen version and sets _lastRelease as a side effect;
            // both start out null here.
            lastVersion = GetLastVersion(releases, lastVersion);

            // If no release was both released and compatible, _lastRelease is still null and the
            // caller gets Unknown.
            if ((_lastRelease == null) || (!_lastRelease.is_released))
            {
                return VersionInfo.Unknown;
            }

            LogU.WriteLine(this, "GetNewVersionNumber done");
            LogU.WriteLine(this, "Last version found: ", lastVersion.ToString());

            return lastVersion;
        }

        /// <summary>
        /// Walks the releases in array order and skips unreleased ones and those whose parsed
        /// version is incompatible with the current version. The first compatible one becomes the
        /// candidate, and a later one replaces it only when IsNewerThan says so. Example:
        /// compatible releases 2.1, 2.3, 2.2 end with 2.3 if IsNewerThan orders them numerically.
        /// </summary>
        private IVersionInfo GetLastVersion(FrsRelease[] releases, IVersionInfo lastVersion)
        {
            foreach (FrsRelease frsRelease in releases)
            {
                if (!frsRelease.is_released)
                {
                    continue;
                }

                // The release-name format is defined by the package info, because ParseVersion
                // only forwards the name to it.
                IVersionInfo version = ParseVersion(frsRelease.release_name);

                LogU.WriteLine(this, "      Found: ", frsRelease.release_name, ", parsed as \"", version.ToString(), "\"");

                if (!version.IsCompatibleWith(_currentVersion))
                {
                    LogU.WriteLine(this, "         - not compatible with ", _currentVersion.ToString());
                    continue;
                }

                if (_lastRelease == null || lastVersion == null || version.IsNewerThan(lastVersion))
                {
                    _lastRelease = frsRelease;
                    lastVersion = version;
                }
            }
            return lastVersion;
        }

        /// <summary>
        ///   Saves the release to local folder
        /// </summary>
        /// <returns> </returns>
        public virtual DownloadResult SaveReleaseToLocalFolder()
        {
            // Any exception in this method is logged, raised through ExceptionThrown and returned
            // as a FailedException result instead of being thrown. This includes a missing login,
            // no chosen release, or a rejected file name.
            try
            {
                LogU.WriteLine(this, "SaveReleaseToLocalFolder start");

                // The folder named after the chosen release is created before any download, so it
                // exists even if the run is stopped later.
                string folderPath = GetLocalFolder();

                if (ShouldStop)
                {
                    return DownloadResult.UserInterrupt;
                }

                // Retrieves list of available files
                Filesystem[] filesystems = GetFileSystemsForLastRelease();

                if (filesystems.Length == 0)
                {
                    LogU.WriteLine(this, "No files found");
                    return new DownloadResult(DownloadResultType.NoReleasesFound);
                }

                if (ShouldStop)
                {
                    return DownloadResult.UserInterrupt;
                }

                LogU.WriteLine(this, "  GForge API Downloading files. ", "tic");
                // Progress here counts files, not bytes. With 3 files, the reports are 0/3 and
                // then 1/3, 2/3, 3/3 as each file is written.
                OnProgressChanged(0L, filesystems.Length);

                for (int i = 0; i < filesystems.Length; i++)
                {
                    Filesystem filesystem = filesystems[i];
                    // Each file's content arrives whole in memory and is written in a single call.
                    FilesystemData d = API.getFilesystemData(_session, filesystem.filesystem_id);

                    // A stop requested during a fetch is seen only after the fetch returns; files
                    // already written stay on disk.
                    if (ShouldStop)
                    {
                        return DownloadResult.UserInterrupt;
                    }

                    // The file name comes from the server, and GetPathInsideFolder throws if it
                    // resolves outside the release folder, which ends the whole download as
                    // FailedException.
                    File.WriteAllBytes(GetPathInsideFolder(folderPath, filesystem.file_name), d.file_data);

                    OnProgressChanged(i + 1, filesystems.Length);
                }

                LogU.WriteLine(this, "  GForge API Downloading files. ", "tac");
                LogU.WriteLine(this, "SaveReleaseToLocalFolder done");

                // folderPath already ends with a separator, so this is the full path of the first
                // listed file.
                return new DownloadResult(DownloadResultType.Success, folderPath + filesystems[0].file_name);
            }
            catch (Exception exception)
            {
                LogU.WriteException(this, exception);
                OnExceptionThrown(exception);
                return new DownloadResult(DownloadResultType.FailedException, exception);
            }
        }

        /// <summary>
        /// Derived classes may override this to add stop conditions; the base class only reads the
        /// volatile flag.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2133:DelegatesPassedToUnmanagedCodeMustBeStable")]
        protected virtual bool ShouldStop
        {
            get { return _forceStop; }
        }

        /// <summary>
        /// Only sets the flag. The running method returns at its next check with false, Unknown or
        /// UserInterrupt, depending on which method it is.
        /// </summary>
        public virtual void StopCurrentOperation()
        {
            _forceStop = true;
        }

        /// <summary>
        /// Lists the files attached to the release chosen by GetNewVersionNumber and throws
        /// InvalidOperationException when there are none.
        /// </summary>
        protected Filesystem[] GetFileSystemsForLastRelease()
        {
            Filesystem[] filesystems = API.getFilesystems(_session, @"frsrelease", _lastRelease.frs_release_id);

            if (filesystems.Length == 0)
            {
                throw new InvalidOperationException("No files found");
            }
            return filesystems;
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        protected string GetLocalFolder()
        {
            // Builds the downloads folder, a separator, the release name and another separator,
            // then creates that folder. Example: folder C:\U and release 3.2 give C:\U\3.2\. The
            // release name also passes through GetPathInsideFolder, so a name that climbs out of
            // the folder is rejected.
            string localFolder = UserFolders.GetDownloadedUpdatesFolder();
            string folderPath = GetPathInsideFolder(localFolder + Path.DirectorySeparatorChar, _lastRelease.release_name) + Path.DirectorySeparatorChar;

            UserFolders.CreateFolderIfNotFound(folderPath);

            return folderPath;
        }

        /// <summary>
        /// Joins folder and name, resolves both to full paths, and requires the result to lie
        /// strictly below the folder, compared case-insensitively. Example with folder C:\D\: name
        /// a.zip gives C:\D\a.zip, name ..\x resolves to C:\x and throws, and an empty name
        /// resolves to the folder itself and fails the length test. The method returns the joined
        /// path, not the resolved one.
        /// </summary>
        private static string GetPathInsideFolder(string folder, string name)
        {
            string path = folder + name;
            string fullFolder = Path.GetFullPath(folder);
            string fullPath = Path.GetFullPath(path);

            if (!fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= fullFolder.Length)
            {
                throw new InvalidOperationException("Invalid name received from server: " + name);
            }

            return path;
        }

        protected IVersionInfo ParseVersion(string releaseName)
        {
            return _packageInfo.ParseReleaseVersion(releaseName);
        }

        /// <summary>
        /// Valid only after GetNewVersionNumber has chosen a release.
        /// </summary>
        protected int GetLastReleaseID()
        {
            return _lastRelease.frs_release_id;
        }

        #endregion

        #region Events

        public event EventHandler<ProgressEventArgs> ProgressChanged;

        /// <summary>
        /// Event handlers run synchronously on the raising thread, which is the thread running the
        /// current operation, so UI subscribers must marshal to their own thread.
        /// </summary>
        protected void OnProgressChanged(ProgressEventArgs progress)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, progress);
            }
        }

        protected void OnProgressChanged(long bytesDownloaded, long bytesTotal)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressEventArgs(bytesDownloaded, bytesTotal));
            }
        }

        /// <summary>
        /// Raised by SaveReleaseToLocalFolder just before it returns a FailedException result.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ExceptionThrown;

        protected void OnExceptionThrown(ExceptionEventArgs exception)
        {
            if (ExceptionThrown != null)
            {
                ExceptionThrown(this, exception);
            }
        }

        protected void OnExceptionThrown(Exception exception)
        {
            if (ExceptionThrown != null)
            {
                ExceptionThrown(this, new ExceptionEventArgs(exception));
            }
        }

        /// <summary>
        /// Login raises this with a text while authenticating.
        /// </summary>
        public event EventHandler<StatusEventArgs> StatusChanged;

        protected void OnStatusChanged(StatusEventArgs status)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, status);
            }
        }

        protected void OnStatusChanged(string status)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new StatusEventArgs(status));
            }
        }
        #endregion
    }
}
