using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.Updater;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 16 through the main window's firmware window: its manual update ends by closing the
    /// window, whatever the user answered, and the main window is usable again.
    /// </summary>
    public class FirmwareUpdateTests
    {
        [Fact]
        public void ManualUpdateWithoutAPackageClosesTheWindowAndFreesTheMainWindow()
        {
            var folder = Elsalix.PowerView.Common.UserFolders.GetDownloadedUpdatesFolder();
            Assert.False(System.IO.Directory.Exists(folder) && System.IO.Directory.GetDirectories(folder, "v*").Any(), "a package in " + folder);
            using (var owner = new Form())
            using (var updater = new FirmwareUpdater())
            using (var answer = new Timer { Interval = 200 })
            {
                owner.Show();
                // The "manual update not available" box, closed as its OK button would.
                answer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != owner && f != updater).ToList()) box.Close();
                };
                updater.Shown += (s, e) =>
                {
                    ((CheckBox)updater.Controls.Find("safeMode", true).Single()).Checked = true;
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(updater.Controls.Find("startButton", true).Single(), new object[] { EventArgs.Empty });
                };
                answer.Start();
                try
                {
                    updater.ShowDialog(owner);
                }
                finally
                {
                    GForgeUpdateManager.SafeModeForced = false;
                }
                Assert.False(updater.Visible);
                Assert.True(owner.Enabled, "the main window stays disabled");
            }
        }
    }
}
