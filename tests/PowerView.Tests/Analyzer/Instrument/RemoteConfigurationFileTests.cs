using System.IO;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;
using Xunit;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// The legacy remote configuration keeps a configuration in a file: what the form saves, it
    /// opens again, and the caption then names the file without the unsaved mark.
    /// </summary>
    public class RemoteConfigurationFileTests
    {
        private class ConfigurationWindow : PQRemoteConfigForm
        {
            public ConfigurationWindow() : base(false) { }
            public bool SaveTo(string fileName) => Save(fileName);
            public void OpenFrom(string fileName) => Open(fileName);
        }

        [Fact]
        public void SavedConfigurationOpensAgain()
        {
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            using (var window = new ConfigurationWindow())
            {
                window.CurrentData.Settings.Voltage.VT = 7;
                window.FormDirty = true;
                Assert.True(window.SaveTo(fileName));

                window.CurrentData.Settings.Voltage.VT = 1;
                window.OpenFrom(fileName);

                Assert.Equal(7, window.CurrentData.Settings.Voltage.VT);
                Assert.EndsWith("[" + Path.GetFileName(fileName) + "]", window.Text);
            }
            File.Delete(fileName);
        }
    }
}
