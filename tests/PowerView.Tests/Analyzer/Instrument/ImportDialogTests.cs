using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Xunit;
using static PowerView.Tests.V3Common.RecordFileTests;

namespace PowerView.Tests.Analyzer.Instrument
{
    /// <summary>
    /// Job 14 through the main window's import window: it lists the records of the records folder
    /// the settings name and hands the imported ones on, as the main window opens them.
    /// </summary>
    public class ImportDialogTests
    {
        [Fact]
        public void ImportHandsOnTheSelectedRecordOfTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var config = SettingsHelper<ViewOptions>.Current.Config;
            var previous = config.DefaultRecordsFolder;
            try
            {
                StandInRecord(folder, "R0001GEN_2024-3-5-AAA0FW.REC", "1 '2024-03-05 10:00:00' '2024-03-05 10:30:00' '10 min'",
                    GeneralRecord((10, 230, 231), (20, 232, 233), (30, 228, 229)));
                config.DefaultRecordsFolder = folder;
                PQData imported = null;
                using (var dialog = new ImportDialog(new List<ISiteNodeInfo> { DocumentSite.Empty }))
                {
                    dialog.RecordsDownloaded += (s, e) => imported = e.PQData;
                    dialog.Show();
                    var grid = (DevExpress.XtraGrid.GridControl)dialog.Controls.Find("gridControl1", true).Single();
                    Assert.True(WaitFor(() => grid.DataSource is System.Collections.IList list && list.Count == 1), "no record list");
                    // The header names the computer the folder is on, and its step ended with the list.
                    var header = dialog.Controls.Find("downloadHeader1", true).Single();
                    var texts = Descendants(header).Select(c => c.Text).ToList();
                    Assert.Contains(Environment.MachineName, texts);
                    Assert.DoesNotContain(Localization.GetString("StatusBarImportingRecordList"), texts);
                    var selectAll = (CheckBox)dialog.Controls.Find("cbSelection", true).Single();
                    // A click as the runtime delivers it, with its own order of the three states.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selectAll, new object[] { EventArgs.Empty });
                    Assert.Equal(CheckState.Checked, selectAll.CheckState);
                    ((Button)dialog.Controls.Find("btnImport", true).Single()).PerformClick();
                    Assert.True(WaitFor(() => imported != null), "nothing imported");
                }
                Assert.Equal(3, imported.PQDataRecords.Single().PQTimeAxis.ActualDateTime.Length);
            }
            finally
            {
                config.DefaultRecordsFolder = previous;
                Directory.Delete(folder, true);
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }
    }
}
