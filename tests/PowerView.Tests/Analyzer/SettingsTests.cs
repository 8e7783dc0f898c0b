using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using PowerView.Tests.PQ;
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

        /// <summary>
        /// The pages show the stored settings, not session state or handlers; GroupBy offers and
        /// takes only the groupings the data tree builds, and each groups a record; the Proxy page
        /// saves the proxy settings, the Connection page the SSH tunnel's server (Plink opens with its
        /// saved members only, its line without the type name).
        /// </summary>
        [Fact]
        public void Settings_pages_show_settings_only_take_buildable_groupings_and_save_the_proxy_and_tunnel()
        {
            var proxyFile = SettingsHelper<ProxySettings>.Current.SettingsFileName;
            var backup = File.Exists(proxyFile) ? File.ReadAllText(proxyFile) : null;
            var settingsFile = ViewOptions.Current.SettingsFileName ?? ViewOptions.Default.DefaultFileName;
            var settingsBackup = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
            var port = SettingsHelper<ProxySettings>.Current.Port;
            var tunnel = ViewOptions.Current.Connection.Plink.Server;
            try
            {
                using (var dialog = new MainSettings())
                {
                    var pages = dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>()
                        .ToDictionary(p => p.Text, p => ShownSettings(p.Controls.OfType<PropertyGrid>().Single()));
                    var display = pages["Display"];
                    Assert.DoesNotContain("ShouldEnableFilteringForIntervalType", display.Keys);
                    Assert.DoesNotContain("ChartZoomMode", display.Keys);
                    Assert.Contains("ChartShowLegend", display.Keys);
                    Assert.DoesNotContain("TcpManager", pages["Connection"].Keys);

                    var groupBy = display["GroupBy"].PropertyDescriptor;
                    var groupings = groupBy.Converter.GetStandardValues().Cast<GroupCriteria>().ToList();
                    Assert.Equal(new[] { GroupCriteria.Phase, GroupCriteria.Quantity }, groupings.ToArray());
                    // A hidden member typed by its name is not taken, so it regroups no tree.
                    var shown = dialog.EditedOptions.Display.GroupBy;
                    foreach (var hidden in new[] { "All", "None", "TopParentRecord" })
                        groupBy.SetValue(dialog.EditedOptions.Display, groupBy.Converter.ConvertFromString(hidden));
                    Assert.Equal(shown, dialog.EditedOptions.Display.GroupBy);
                    foreach (var grouping in groupings)
                    {
                        var data = new PQData();
                        data.PQDataRecords.Add(PQTestRecords.Create(6, i => 230f, i => 50f));
                        var model = new PresentationModel(data, false);
                        model.Group(grouping);
                        Assert.All(model.FindNodeByActualData(data.PQDataRecords[0]).DataNodes, n => Assert.True(n.DataNodeType.IsNodeTypeGroup()));
                    }

                    Assert.Equal(new[] { "Address", "Port", "ProxyType" }, pages["Proxy"].Keys.OrderBy(n => n));
                    dialog.EditedProxy.Port = port + 1;
                    var plink = pages["Connection"]["Plink"];
                    Assert.Equal(new[] { "Password", "Server" }, plink.GridItems.Cast<GridItem>().Select(i => i.Label).OrderBy(n => n));
                    Assert.Equal("", plink.PropertyDescriptor.Converter.ConvertToString(plink.Value));
                    var server = plink.GridItems.Cast<GridItem>().Single(i => i.Label == "Server");
                    server.PropertyDescriptor.SetValue(dialog.EditedOptions.Connection.Plink, "tunnel.test");
                    dialog.ApplyAndSave();
                }

                Assert.Equal(port + 1, SettingsHelper<ProxySettings>.Current.Port);
                Assert.Contains("<Port>" + (port + 1) + "</Port>", File.ReadAllText(SettingsHelper<ProxySettings>.Current.SettingsFileName));
                Assert.Equal("tunnel.test", ViewOptions.Current.Connection.Plink.Server);
                Assert.Contains("<Server>tunnel.test</Server>", File.ReadAllText(ViewOptions.Current.SettingsFileName));
            }
            finally
            {
                SettingsHelper<ProxySettings>.Current.Port = port;
                ViewOptions.Current.Connection.Plink.Server = tunnel;
                if (settingsBackup != null) File.WriteAllText(settingsFile, settingsBackup);
                if (backup != null) File.WriteAllText(proxyFile, backup);
                else File.Delete(proxyFile);
            }
        }

        /// <summary>
        /// The settings a page's grid lists, by name.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, GridItem> ShownSettings(PropertyGrid grid)
        {
            var root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            return root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).ToDictionary(item => item.Label);
        }
    }
}
