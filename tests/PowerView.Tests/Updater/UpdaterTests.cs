/*
 * Creates a temp folder of zipped releases under package folder 82 and starts the UpdateServer.exe
 * process serving it on a port. It points the updater's service URL setting at that port, then
 * drives BackgroundUpdate through check, download and unzip. Wait starts each step and blocks
 * until its completion event is raised, for up to 30 s. Dispose stops the server and deletes the
 * folder. PackageVersionTests separately checks how release and file names parse into versions and
 * architectures.
 */
using System;
using System.IO;
using System.Threading;
using Elsalix.Updater;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace PowerView.Tests.Updater
{
    /// <summary>
    /// The updater's check and download (job 19) through BackgroundUpdate and the update manager the
    /// factory makes, against the update-service stand-in serving a folder of releases.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder and server.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "UpdaterTests_" + Guid.NewGuid().ToString("N"));
        private readonly StandInServer _server;

        public UpdaterTests()
        {
            // Package 82 is PowerView: 1.1.0 and 1.2.0 are released, 2.0.0 is not.
            Release("82", "PowerView.1.1.0", false);
            Release("82", "PowerView.1.2.0", false);
            Release("82", "PowerView.2.0.0", true);
            // The root path is quoted in the command line because the temp path may contain
            // spaces.
            _server = new StandInServer("UpdateServer.exe", port => "\"" + _root + "\" http://localhost:" + port + "/soap/");
            // Overwrites the service URL setting at run time, so the updater client calls the
            // local server.
            Elsalix.Updater.Properties.Settings.Default["Elsalix_Updater_projekti_elsalix_si_GForgeAPI"] = "http://localhost:" + _server.Port + "/soap/";
        }

        /// <summary>
        /// Writes folder/name/name.zip holding a single Setup.exe entry.
        /// </summary>
        private void Release(string package, string name, bool unreleased)
        {
            string folder = Path.Combine(_root, package, name);
            Directory.CreateDirectory(folder);
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(folder, name + ".zip"))))
            {
                zip.PutNextEntry(new ZipEntry("Setup.exe"));
                // The bytes only need to come back unchanged after download and unzip.
                byte[] content = { 0x4D, 0x5A, 0x00, 0xFF, 0x0A, 0x0D };
                zip.Write(content, 0, content.Length);
            }

            // The first test expects 1.2.0, not 2.0.0, to be offered, which depends on this empty
            // marker file.
            if (unreleased)
            {
                File.WriteAllText(Path.Combine(folder, ".unreleased"), "");
            }
        }

        [Fact]
        public void FindsNewestReleasedVersionDownloadsItAndUnzipsTheSetup()
        {
            // The installed version 1.0.0 is older than both released versions, so the newest one,
            // 1.2.0, is reported.
            var update = new BackgroundUpdate(UpdateManagerFactory.CreateForPowerView(new VersionInfo("1.0.0")), new VersionInfo("1.0.0"));
            var found = Wait<AppVersionEventArgs>(h => update.NewVersionAvailable += h, update.CheckForUpdates);
            Assert.Equal("1.2.0", found.Version.Version);

            var downloaded = Wait<DownloadEventArgs>(h => update.DataDownloaded += h, update.DownloadNewVersion);
            // The downloaded file must match the served zip byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_root, "82", "PowerView.1.2.0", "PowerView.1.2.0.zip")), File.ReadAllBytes(downloaded.FileName));

            var extracted = Wait<DownloadEventArgs>(h => update.ZipExtracted += h, update.Unzip);
            Assert.True(File.Exists(Path.Combine(extracted.FileName, "Setup.exe")));
        }

        [Fact]
        public void NewestReleaseNotNewerThanInstalledIsReportedAsInstalled()
        {
            // The installed version equals the newest released one, so
            // LatestVersionAlreadyInstalled is raised instead of NewVersionAvailable.
            var update = new BackgroundUpdate(UpdateManagerFactory.CreateForPowerView(new VersionInfo("1.2.0")), new VersionInfo("1.2.0"));
            var latest = Wait<AppVersionEventArgs>(h => update.LatestVersionAlreadyInstalled += h, update.CheckForUpdates);
            Assert.Equal("1.2.0", latest.Version.Version);
        }

        /// <summary>
        /// Subscribes before starting, so an event raised inside start itself is not missed. result
        /// is written before Set, so it is visible once Wait returns.
        /// </summary>
        private static T Wait<T>(Action<EventHandler<T>> subscribe, Action start) where T : EventArgs
        {
            T result = null;
            using (var done = new ManualResetEventSlim())
            {
                subscribe((sender, e) => { result = e; done.Set(); });
                start();
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), typeof(T).Name + " was not raised");
            }

            return result;
        }

        public void Dispose()
        {
            // The server is stopped before the folder it serves is deleted.
            _server.Dispose();
            Directory.Delete(_root, true);
        }
    }

    /// <summary>
    /// How release and file names carry the version and the architecture.
    /// </summary>
    public class PackageVersionTests
    {
        [Fact]
        public void NamesGiveVersionAndArchitectureEditionNamesStayNeutral()
        {
            var package = new PowerViewPackageInfo();
            // Both the dotted and the underscored "_v" release name forms give the same three-part
            // version.
            Assert.Equal("2.1.0", package.ParseReleaseVersion("PowerView.2.1.0").Version);
            Assert.Equal("2.1.0", package.ParseReleaseVersion("Elsalix_PowerView_v2.1.0").Version);
            // A four-part file version is followed by an architecture suffix; x64 does not match
            // an x86 target.
            IVersionInfo x64 = package.ParseFileVersion("Elsalix.PowerView.2.1.0.5.x64.zip");
            Assert.Equal("2.1.0.5", x64.Version);
            Assert.Equal("x64", x64.Architecture.Name);
            Assert.False(x64.IsCompatibleWith(new VersionInfo("2.1.0.5", CompatibilityInfo.Neutral, new CompatibilityInfo("x86"))));
            // A suffix that is not an architecture, such as Light, leaves the architecture
            // neutral.
            Assert.True(package.ParseFileVersion("Elsalix.PowerView.2.1.0.5.Light.zip").Architecture.IsNeutral);
        }
    }
}
