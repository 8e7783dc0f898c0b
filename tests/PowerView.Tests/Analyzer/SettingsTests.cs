using System;
using System.IO;
using Elsalix.PowerView.Analyzer;
using Xunit;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// Tools > Settings: the dialog edits a copy of the settings; applying sets the changed values
    /// on the current settings, raising their change events, and saves the file.
    /// </summary>
    [Collection("WinForms")]
    public class SettingsTests
    {
        [Fact]
        public void Settings_dialog_applies_changed_values_and_saves_them()
        {
            var settingsFile = ViewOptions.Current.SettingsFileName ?? ViewOptions.Default.DefaultFileName;
            var backup = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
            var before = ViewOptions.Current.Display.ChartShowLegend;
            string changedProperty = null;
            EventHandler<DataChangedEventArgs> handler = (s, e) => changedProperty = e.PropertyName;
            ViewOptions.Current.Display.DataChanged += handler;
            try
            {
                using (var dialog = new MainSettings())
                {
                    dialog.EditedOptions.Display.ChartShowLegend = !before;
                    Assert.Equal(before, ViewOptions.Current.Display.ChartShowLegend);
                    dialog.ApplyAndSave();
                }

                Assert.Equal(!before, ViewOptions.Current.Display.ChartShowLegend);
                Assert.Equal("ChartShowLegend", changedProperty);
                Assert.Contains("<ChartShowLegend>" + (!before).ToString().ToLowerInvariant(), File.ReadAllText(ViewOptions.Current.SettingsFileName));
            }
            finally
            {
                ViewOptions.Current.Display.DataChanged -= handler;
                ViewOptions.Current.Display.ChartShowLegend = before;
                if (backup != null) File.WriteAllText(settingsFile, backup);
            }
        }
    }
}
