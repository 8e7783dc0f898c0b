/*
 * Checks that SettingsHelper keeps one loaded settings object in Current. Load reads it from a
 * file, or falls back to defaults when the file is missing or broken, and writes those defaults
 * back. Load also stamps an older file with the current version. Save writes Current to the file
 * it was loaded from. The log test sets the log file name, writes plain, debug and exception
 * lines, and then reads the file back. Each test gets its own temporary folder, removed in
 * Dispose.
 */
using System;
using System.IO;
using Elsalix.PowerView.Common;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// SettingsHelper files written and read back, and the program log file.
    /// </summary>
    public class SettingsAndLogTests : IDisposable
    {
        public class TestSettings : SettingsHelper<TestSettings>
        {
            /// <summary>
            /// The tests always pass an explicit path to Load, so this default name is not used by
            /// them.
            /// </summary>
            public override string DefaultFileName => Path.Combine(Path.GetTempPath(), "PowerView.Tests.settings.xml");
            /// <summary>
            /// "2" is the current version that older files are stamped with on load.
            /// </summary>
            public override string Version { get; set; } = "2";
            public string Name { get; set; } = "default";
            public int Count { get; set; } = 3;
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so every test works in its own freshly
        /// created folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "PowerView.Tests." + Guid.NewGuid().ToString("N"));

        public SettingsAndLogTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Log is static and shared by all tests, so it is closed and debugging is switched off
            // before the folder holding the log is deleted.
            Log.ApplicationClosing();
            Log.DebuggingEnabled = false;
            Directory.Delete(_folder, true);
        }

        private string FilePath(string name) => Path.Combine(_folder, name);

        [Fact]
        public void SavedSettingsAreLoadedBack()
        {
            var file = FilePath("saved.xml");
            // The file does not exist yet, so Current starts from defaults; Save later writes to
            // this same file.
            TestSettings.Load(file);
            TestSettings.Current.Name = "changed";
            TestSettings.Current.Count = 42;
            TestSettings.Save();

            // Loading another file replaces Current with fresh defaults, so the values checked
            // next must come from the saved file.
            TestSettings.Load(FilePath("other.xml"));
            Assert.Equal("default", TestSettings.Current.Name);

            TestSettings.Load(file);
            Assert.Equal("changed", TestSettings.Current.Name);
            Assert.Equal(42, TestSettings.Current.Count);
            Assert.Equal(file, TestSettings.Current.SettingsFileName);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<TestSettings><Count>not a number")]
        public void MissingOrBrokenFileGivesDefaultsWrittenToDisk(string content)
        {
            var file = FilePath("broken.xml");
            // The null case leaves the file missing; the other case writes XML cut off
            // mid-element.
            if (content != null)
                File.WriteAllText(file, content);

            TestSettings.Load(file);

            Assert.Equal("default", TestSettings.Current.Name);
            Assert.Equal(3, TestSettings.Current.Count);
            // The defaults are also written to disk, so reading the file directly gives them.
            var written = XmlHelper<TestSettings>.Deserialize(file);
            Assert.Equal("default", written.Name);
        }

        [Fact]
        public void OlderVersionKeepsItsValuesAndIsStampedWithTheCurrentVersion()
        {
            var file = FilePath("old.xml");
            // The file is written as version 1 with a non-default Name.
            XmlHelper<TestSettings>.Serialize(new TestSettings { Version = "1", Name = "kept" }, file);

            TestSettings.Load(file);

            Assert.Equal("kept", TestSettings.Current.Name);
            Assert.Equal("2", TestSettings.Current.Version);
            Assert.Equal("2", XmlHelper<TestSettings>.Deserialize(file).Version);
        }

        [Fact]
        public void LogFileIsNamedPerDayAndDebugLinesFollowTheSwitch()
        {
            // With the last argument false the name is fixed: PowerView.log in the folder.
            Log.SetLogFileName(_folder, "PowerView", "log", false);
            Assert.Equal(FilePath("PowerView.log"), Log.LogFileName);

            // With true the name carries the day: PowerView_yyyy-MM-dd.log, in the Log subfolder.
            Log.SetLogFileName(_folder + @"\Log", "PowerView", "log", true);
            var expected = Path.Combine(_folder, "Log", "PowerView_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            Assert.Equal(expected, Log.LogFileName);
            Assert.True(Log.TryTracing());

            Log.DebuggingEnabled = false;
            Log.WriteLine("Main()", "program started");
            Log.DebugWriteLine("Main()", "hidden check point");
            Log.DebuggingEnabled = true;
            "sender".DebugWriteLine("shown check point ", 7);
            Log.WriteException("Main()", "failed", new InvalidOperationException("boom"));
            // The log is closed before the file is read, so every line written is in it.
            Log.ApplicationClosing();

            var text = File.ReadAllText(expected);
            Assert.Contains("Main(): program started", text);
            Assert.DoesNotContain("hidden check point", text);
            Assert.Contains("sender: shown check point 7", text);
            Assert.Contains("System.InvalidOperationException: boom", text);
        }
    }
}
