using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// The main window's jobs on a data file: open it into a document with its tree, run a node
    /// command and undo and redo it, save the file and open it again; and the settings dialog.
    /// </summary>
    [Collection("WinForms")]
    public class ShellTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N") + ".pvz");

        public void Dispose() => File.Delete(_file);

        private void WriteDataFile()
        {
            var data = new PQData();
            data.PQDataRecords.Add(PQTestRecords.Create(144, i => 230f + (i % 7), i => 50f));
            new PQDataFileSerializer().XmlSerialize(_file, new PQDataFile(data));
        }

        /// <summary>
        /// Runs the test on the main window's own thread, with its message loop, and closes the
        /// window after it.
        /// </summary>
        private static void WithMainWindow(Action<MDIParentForm> test)
        {
            // The document's harmonics window holds a chart; tests begin behind its licence check.
            DravoTec.WinForms.Chart.SetLicenseString("test");
            // Records open only when a test checks them.
            var display = ViewOptions.Current.Display;
            var openAutomatically = display.OpenRecordAutomaticallyIfOnlyOneInFile;
            display.OpenRecordAutomaticallyIfOnlyOneInFile = false;
            Exception error = null;
            MDIParentForm form = null;
            var thread = new Thread(() =>
            {
                form = new MDIParentForm();
                // The test runs once the window has shown its start page.
                form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
                {
                    try { test(form); }
                    catch (Exception ex) { error = ex; }
                    finally
                    {
                        // Closed as File > Close does, without the question to save.
                        var document = form.GetActiveDocument();
                        if (document != null)
                        {
                            document.Model.FileShouldBeSaved = false;
                            document.Close();
                        }
                        form.Close();
                    }
                }));
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var closed = thread.Join(120000);
            if (!closed)
            {
                // An error box blocks the window's thread: that thread's windows are closed, so
                // that none is left open for the tests after this one.
                form.BeginInvoke((Action)(() =>
                {
                    foreach (var open in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).Reverse().ToList())
                        open.Close();
                }));
                thread.Join(10000);
            }
            display.OpenRecordAutomaticallyIfOnlyOneInFile = openAutomatically;
            Assert.True(closed, "the main window did not close");
            if (error != null) throw new Exception("test failed on the UI thread", error);
        }

        private static void WaitFor(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static ToolStripItem FindMenuItem(ToolStripItemCollection items, string text)
        {
            return items.OfType<ToolStripItem>().First(i => i.Text == text);
        }

        private static DocumentParent OpenFile(MDIParentForm form, string file)
        {
            form.OpenFile(file);
            WaitFor(() => form.GetActiveDocument()?.DataExplorer != null);
            return form.GetActiveDocument();
        }

        [Fact]
        public void Opened_file_shows_its_sites_and_records_in_the_data_tree()
        {
            WriteDataFile();
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);

                var tree = document.DataExplorer.TreeView;
                var site = tree.Root.Children.Single();
                Assert.Equal("Substation 4", site.DataNode.Text);
                var record = document.Model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).Single();
                Assert.NotNull(tree.FindTreeNodeByDataNode(record));
                Assert.Equal(_file, ViewOptions.Current.Environment.RecentFiles.First());
            });
        }

        /// <summary>
        /// Add site from the Action menu is undone and redone, the file is saved from the File menu
        /// and opens again with the new site and the renamed site with its record.
        /// </summary>
        [Fact]
        public void Node_command_is_undone_and_redone_and_the_saved_file_keeps_it()
        {
            WriteDataFile();
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);
                var explorer = document.DataExplorer;
                explorer.TreeView.SelectedNode = null;

                var actions = new ToolStrip().Items;
                explorer.AppendMenuItems(MenuGroupType.Action, actions, null);
                FindMenuItem(actions, Localization.GetString("ContextMenuAddSite")).PerformClick();
                Assert.Equal(2, document.Model.GetSiteNodes().Count());
                Assert.True(form.CommandManager.CanUndo);

                form.CommandManager.Undo();
                Assert.Single(document.Model.GetSiteNodes());
                form.CommandManager.Redo();
                Assert.Equal(2, document.Model.GetSiteNodes().Count());
                // The record's site renamed as the tree's label edit does.
                form.CommandManager.Execute(new RenameCommand(document.Model.GetSiteNodes().First(), nameof(DataNode.Text), "Substation 5"));

                var fileMenu = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                FindMenuItem(fileMenu.DropDownItems, "&Save").PerformClick();
                Assert.False(document.Model.FileShouldBeSaved);
                FindMenuItem(fileMenu.DropDownItems, "&Close").PerformClick();
                WaitFor(() => form.GetActiveDocument() == null);

                var reopened = OpenFile(form, _file);
                Assert.Equal(2, reopened.Model.GetSiteNodes().Count());
                var site = reopened.Model.GetSiteNodes().First();
                Assert.Equal("Substation 5", site.Text);
                Assert.Single(site.GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()));
                Assert.False(reopened.Model.FileShouldBeSaved);
            });
        }

        /// <summary>
        /// The LANRIMEX report of a record whose site also holds a sub-site: the record's LANRIMEX
        /// sibling is found among the site's nodes and the contact form opens.
        /// </summary>
        [Fact]
        public void Lanrimex_report_finds_the_sibling_record_beside_a_sub_site()
        {
            var data = new PQData();
            var main = PQTestRecords.Create(144, i => 230f, i => 50f);
            var sibling = PQTestRecords.Create(144, i => 230f, i => 50f);
            sibling.PQRecordProperties.ActualSiteUsed = main.PQRecordProperties.ActualSiteUsed;
            sibling.PQRecordProperties.SubType = RecordSubType.Lanrimex;
            data.PQDataRecords.Add(main);
            data.PQDataRecords.Add(sibling);
            new PQDataFileSerializer().XmlSerialize(_file, new PQDataFile(data));
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);
                var explorer = document.DataExplorer;
                var record = document.Model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).First();
                explorer.TreeView.SelectedNode = explorer.TreeView.FindTreeNodeByDataNode(record);

                var actions = new ToolStrip().Items;
                explorer.AppendMenuItems(MenuGroupType.Action, actions, null);
                Form shown = null;
                // The first window the click opens is taken and cancelled.
                form.BeginInvoke((Action)(() =>
                {
                    shown = Application.OpenForms.Cast<Form>().Last();
                    shown.DialogResult = DialogResult.Cancel;
                }));
                FindMenuItem(actions, Localization.GetString("MenuItemCreateLanrimexReport")).PerformClick();

                Assert.IsType<ReportContactOnlyForm>(shown);
            });
        }

        /// <summary>
        /// The Evmeno report of the sample day of 5-minute values: the record is cut after its last value at five or
        /// thirty-five past (23:35), which closes its last half hour.
        /// </summary>
        [Fact]
        public void Evmeno_report_keeps_the_last_value_at_five_or_thirty_five_past()
        {
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "samples", "reports", "pq-plus-evmeno-1-day.pqf");
            WithMainWindow(form =>
            {
                var explorer = OpenFile(form, sample).DataExplorer;
                var record = explorer.Model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).Single();
                explorer.TreeView.SelectedNode = explorer.TreeView.FindTreeNodeByDataNode(record);

                var actions = new ToolStrip().Items;
                explorer.AppendMenuItems(MenuGroupType.Action, actions, null);
                FindMenuItem(actions, Localization.GetString("EvmenoReportMenuItem")).PerformClick();
                var times = ((PQDataSingleRecord)explorer.TreeView.ActiveDataNode.ActualData).PQTimeAxis.ActualDateTime;
                // The report window the command opens is closed.
                foreach (var report in Application.OpenForms.OfType<Elsalix.PowerView.Reporting.Evmeno.EvmenoForm1>().ToList())
                    report.Close();
                Assert.Equal(new DateTime(2024, 3, 4, 23, 35, 0), times.Last());
            });
        }

        /// <summary>
        /// A record opens in a record analyzer when the tree checks it.
        /// </summary>
        [Fact]
        public void Checked_record_opens_in_a_record_analyzer()
        {
            WriteDataFile();
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);
                var record = document.Model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).Single();

                record.CheckState = ChkState.Checked;
                WaitFor(() => document.GetActiveAnalyzer() != null);

                Assert.Same(record, document.GetActiveAnalyzer().RecordDataNode);
            });
        }

        /// <summary>
        /// The export dialog of an open document shows each format as a command button with its
        /// title and description (the buttons size themselves inside the dialog's fixed layout).
        /// </summary>
        [Fact]
        public void Export_dialog_shows_the_formats_of_the_document()
        {
            WriteDataFile();
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);
                using (var dialog = new ExportDialog(new CheckedNodesExportProvider(document)))
                {
                    // Buttons that kept resizing against their layout items held the dialog's
                    // thread for minutes before it showed.
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    dialog.Show(form);
                    Application.DoEvents();
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "the dialog took " + watch.Elapsed + " to show");

                    Assert.StartsWith(Localization.GetString("ExportDialogCsvTitle") + "\n", dialog.commandButton2.Text);
                    Assert.True(dialog.commandButton2.Visible && dialog.commandButton2.Height > 0);
                    dialog.Close();
                }
            });
        }

        /// <summary>
        /// Chart > Zoom, enabled while the record's trend is shown, switches the trend's zoom mode
        /// on and off, checked as the option says.
        /// </summary>
        [Fact]
        public void Chart_menu_switches_the_zoom_mode_of_the_shown_trend()
        {
            WriteDataFile();
            try
            {
                WithMainWindow(form =>
                {
                    var document = OpenFile(form, _file);
                    var record = document.Model.GetSiteNodes().Single().GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord()).Single();
                    record.GetAllChildren(n => n.IsLeaf && n.ActualData is PQChannel).First().CheckState = ChkState.Checked;
                    WaitFor(() => document.GetActiveAnalyzer() != null);
                    var analyzer = document.GetActiveAnalyzer();
                    // The analyzer shows its tabs once it has read the record.
                    WaitFor(() =>
                    {
                        analyzer.TabbedViews.SetActiveTab(text => text == "Trend");
                        return analyzer.ActiveView is Elsalix.PowerView.Analyzer.Views.ChartTrendView;
                    });
                    form.UpdateToolstrip();
                    var zoom = (ToolStripMenuItem)FindMenuItem(((ToolStripMenuItem)FindMenuItem(form.MainMenuStrip.Items, "&Chart")).DropDownItems, "&Zoom");
                    Assert.True(zoom.Enabled);
                    var chart = ((Elsalix.PowerView.Analyzer.Views.ChartTrendView)analyzer.ActiveView).ChartData.Chart;

                    zoom.PerformClick();
                    Assert.True(chart.Zoom && zoom.Checked);

                    zoom.PerformClick();
                    Assert.False(chart.Zoom || zoom.Checked);
                    // The zoom state went into the view snapshot: kept, so closing asks nothing.
                    analyzer.AddActiveSnapshotToRecord();
                });
            }
            finally
            {
                ViewOptions.Current.Display.ChartZoomMode = false;
            }
        }

        /// <summary>
        /// The record analyzer in front is the active one, which reports and print previews go to.
        /// </summary>
        [Fact]
        public void Analyzer_brought_to_the_front_is_the_active_one()
        {
            var data = new PQData();
            data.PQDataRecords.Add(PQTestRecords.Create(144, i => 230f, i => 50f));
            data.PQDataRecords.Add(PQTestRecords.Create(144, i => 231f, i => 50f));
            new PQDataFileSerializer().XmlSerialize(_file, new PQDataFile(data));
            WithMainWindow(form =>
            {
                var document = OpenFile(form, _file);
                var records = document.Model.GetSiteNodes().SelectMany(s => s.GetAllChildren(n => n.DataNodeType.IsNodeTypeRecord())).ToList();
                records[0].CheckState = ChkState.Checked;
                WaitFor(() => document.GetActiveAnalyzer() != null);
                var first = document.GetActiveAnalyzer();

                records[1].CheckState = ChkState.Checked;
                WaitFor(() => document.GetActiveAnalyzer()?.RecordDataNode == records[1]);
                first.Activate();
                Assert.Same(first, document.GetActiveAnalyzer());
            });
        }

        /// <summary>
        /// A document whose window failed part way through its load (here its data explorer: the
        /// display settings hold a grouping the tree does not build, put past the setting's check)
        /// closes with the main window, as Quit in the error dialog closes it.
        /// </summary>
        [Fact]
        public void Main_window_closes_with_a_document_that_failed_to_load()
        {
            WriteDataFile();
            var display = ViewOptions.Current.Display;
            var groupBy = display.GroupBy;
            var errors = new System.Collections.Generic.List<Exception>();
            ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
            try
            {
                WithMainWindow(form =>
                {
                    Application.ThreadException += record;
                    typeof(DisplayViewOptions).GetField("_groupBy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(display, GroupCriteria.None);
                    form.OpenFile(_file);
                    WaitFor(() => errors.Count > 0);
                    var document = form.DockPanel.Documents.OfType<DocumentParent>().Single();
                    Assert.Null(document.DataExplorer);

                    // Quit: the main window closes without the question to save.
                    document.Model.FileShouldBeSaved = false;
                    form.Close();
                    Assert.True(document.IsDisposed);
                    Assert.Single(errors);
                });
            }
            finally
            {
                Application.ThreadException -= record;
                display.GroupBy = groupBy;
            }
        }
    }
}
