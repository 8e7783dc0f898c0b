using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsalix.LorneDex.Controls;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.Export;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window's documents: the start page, opening data files into DocumentParent
    /// windows, saving and closing them.
    /// </summary>
    public partial class MDIParentForm : IGuiController
    {
        private const int MaxRecentFiles = 10;

        /// <summary>
        /// The command manager of the active document, so undo and redo act on the data shown.
        /// </summary>
        public ICommandManager CommandManager => GetActiveDocument()?.CommandManager ?? DummyCommandManager.Instance;

        partial void AddDocumentMenus()
        {
            FileMenu.DropDownItems.Add("&Save", null, (s, e) => GetActiveDocument()?.SaveToCurrentFileIfDefined());
            FileMenu.DropDownItems.Add("Save &As...", null, (s, e) => GetActiveDocument()?.SaveToFileWithDialog());
            FileMenu.DropDownItems.Add("&Export...", Properties.Resources.TableExportHS, (s, e) => ExportWithDialog());
            FileMenu.DropDownItems.Add("Create &report", null, (s, e) => GetActiveDocument()?.CreateReport());
            FileMenu.DropDownItems.Add("&Print...", null, (s, e) => PrintPreview(GetActiveDocument()?.GetSupportedReportComponents()));
            FileMenu.DropDownItems.Add("&Close", null, (s, e) => GetActiveDocument()?.Close());

            // The active document's tool windows (data explorer, annotations, ...), shown or hidden.
            var viewMenu = new ToolStripMenuItem("&View");
            viewMenu.DropDownItems.Add(new ToolStripSeparator());
            viewMenu.DropDownOpening += (s, e) =>
            {
                viewMenu.DropDownItems.Clear();
                var document = GetActiveDocument();
                foreach (var toolWindow in document?.ToolWindows ?? Enumerable.Empty<BaseToolbar>())
                {
                    var name = toolWindow.Name;
                    viewMenu.DropDownItems.Add(new ToolStripMenuItem(toolWindow.Text, null, (o, a) => document.ToggleVisibility(name))
                    {
                        Checked = document.IsToolWindowVisible(name)
                    });
                }
            };
            _menuStrip.Items.Insert(1, viewMenu);

            // The active chart's zoom, pan and lock Y modes, checked as the options say and enabled while a chart is shown.
            var chartMenu = new ToolStripMenuItem("&Chart");
            foreach (var (text, option) in new[] { ("&Zoom", nameof(DisplayViewOptions.ChartZoomMode)), ("&Pan", nameof(DisplayViewOptions.ChartPanMode)), ("&Lock Y", nameof(DisplayViewOptions.ChartLockY)) })
            {
                var item = new ToolStripMenuItem(text);
                var manager = new ViewControls.ReflectionStateMenuItemManager(ViewOptions.Current.Display, option, nameof(DisplayViewOptions.ChartOptionsVisible), item);
                Disposed += (s, e) => manager.Dispose();
                chartMenu.DropDownItems.Add(item);
            }
            _menuStrip.Items.Insert(2, chartMenu);
        }

        /// <summary>
        /// The active record's view components, in their print order, in a report document shown in the print preview.
        /// </summary>
        internal static void PrintPreview(System.Collections.Generic.List<Reports.ISimpleReportComponent> components)
        {
            if (components == null) return;
            var builder = new ReportPrinting.PrintReportBuilder(new ReportPrinting.ReportDocument());
            components.Where(c => c.ShouldIncludeByDefault).OrderBy(c => c.ComponentPrintOrder).ToList().ForEach(c => c.AppendComponent(builder));
            using (var preview = new PrintPreviewDialog { Document = builder.Document })
                preview.ShowDialog();
        }

        partial void OnShellClosing(FormClosingEventArgs e)
        {
            foreach (var document in _dockPanel.Documents.OfType<DocumentParent>().ToList())
            {
                if (!document.IsReadyToClose)
                {
                    e.Cancel = true;
                    return;
                }
                document.CloseUnconditionally();
            }
        }

        partial void OpenFileJob(string fileName)
        {
            OpenFile(fileName);
        }

        /// <summary>
        /// Exports the selected record's data to the format and file chosen in the export dialog,
        /// through the filter chosen there.
        /// </summary>
        private async void ExportWithDialog()
        {
            var document = GetActiveDocument();
            if (document == null || !document.CanExport) return;
            var path = SettingsHelper<ViewOptions>.Current.Environment.LastOpenDialogPath ?? string.Empty;
            ExportTarget target;
            using (var dialog = new ExportDialog(new CheckedNodesExportProvider(document), path))
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                target = dialog.GetExportTarget();
            }
            if (target == null || target == ExportTarget.None) return;
            try
            {
                await document.ExportAsync(target);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region IGuiController

        /// <summary>
        /// Loads the file in the background and shows it in a new document window. A file that is
        /// already open is activated instead.
        /// </summary>
        public void OpenFile(string fileName)
        {
            var open = _dockPanel.Documents.OfType<DocumentParent>()
                .FirstOrDefault(d => string.Equals(d.Model?.FileName, fileName, StringComparison.OrdinalIgnoreCase));
            if (open != null)
            {
                open.Activate();
                return;
            }

            Log.WriteLine(this, "Opening file ", fileName);
            var loader = new AsyncFileLoader<PQDataFile>(this);
            loader.Finished += (s, e) =>
            {
                loader.Dispose();
                if (e?.Data == null)
                {
                    SetStatusText("");
                    return;
                }
                e.Data.FileName = fileName;
                OpenData(e.Data.PQData, fileName);
            };
            loader.Open(fileName, new SerializerAsync<PQDataFile>(new PQDataFileSerializer()));
        }

        /// <summary>
        /// Shows loaded or downloaded data in a new document window.
        /// </summary>
        internal DocumentParent OpenData(PQData data, string fileName)
        {
            // The model reads the file name from its data.
            if (fileName != null)
            {
                data.FileName = fileName;
            }
            var model = new PresentationModel(data, SettingsHelper<ViewOptions>.Current.Display.ShowSystemChannels);
            var document = new DocumentParent(model, this);
            document.Show(_dockPanel, DockState.Document);
            if (fileName != null)
            {
                AddRecentFile(fileName);
            }
            UpdateToolstrip();
            return document;
        }

        private void AddRecentFile(string fileName)
        {
            var recent = SettingsHelper<ViewOptions>.Current.Environment.RecentFiles;
            recent.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            recent.Insert(0, fileName);
            if (recent.Count > MaxRecentFiles)
            {
                recent.RemoveRange(MaxRecentFiles, recent.Count - MaxRecentFiles);
            }
            _recentFiles.Changed();
        }

        public void OpenAsOnline(string fileName)
        {
            OpenFile(fileName);
        }

        public void SetOnline(bool online)
        {
            SetStatusText(online ? "Online" : "");
        }

        public void CloseAll()
        {
            foreach (var document in _dockPanel.Documents.OfType<DocumentParent>().ToList())
            {
                document.Close();
            }
        }

        public void ActivateDocument(int p)
        {
            var documents = _dockPanel.Documents.OfType<DocumentParent>().ToList();
            if (p >= 0 && p < documents.Count)
            {
                documents[p].Activate();
            }
        }

        /// <summary>
        /// The document whose tab is selected in the document pane. The panel's ActiveDocument
        /// follows keyboard focus, which does not move to a newly shown document everywhere
        /// (Mono), so the pane's selected tab decides.
        /// </summary>
        public DocumentParent GetActiveDocument()
        {
            return GetDocumentInFront(_dockPanel) as DocumentParent;
        }

        /// <summary>
        /// The document in front: its pane's active content (under Mono ActiveDocument stays on the first one shown).
        /// </summary>
        internal static IDockContent GetDocumentInFront(DockPanel dockPanel)
        {
            var pane = dockPanel.ActiveDocumentPane ?? dockPanel.Panes.FirstOrDefault(p => p.DockState == DockState.Document);
            return pane?.ActiveContent ?? dockPanel.ActiveDocument;
        }

        #endregion

        /// <summary>
        /// The active document's Edit and Action menus join the main menu; other documents'
        /// leave it.
        /// </summary>
        /// <summary>
        /// The document menu strip merged into the main menu, reverted before the next merge.
        /// </summary>
        private ToolStrip _mergedDocumentMenu;

        partial void RebuildDocumentMenus()
        {
            var document = GetActiveDocument();
            if (_mergedDocumentMenu != null)
            {
                ToolStripManager.RevertMerge(_menuStrip, _mergedDocumentMenu);
                _mergedDocumentMenu = null;
            }
            if (document == null)
            {
                Update(null);
                return;
            }
            document.RebuildMenuItems();
            // The document's menu strip places Edit and Action by their merge indexes.
            if (document.MainMenuStrip != null)
            {
                ToolStripManager.Merge(document.MainMenuStrip, _menuStrip);
                _mergedDocumentMenu = document.MainMenuStrip;
            }
        }

        partial void PrepareMenuItems(MenuGroupType menuGroupType, ToolStripItemCollection items)
        {
            if (menuGroupType != MenuGroupType.Edit) return;
            var manager = CommandManager;
            var undo = new ToolStripMenuItem("&Undo " + manager.UndoCommandName, null, (s, e) => CommandManager.Undo())
            {
                Enabled = manager.CanUndo,
                ShortcutKeys = Keys.Control | Keys.Z
            };
            var redo = new ToolStripMenuItem("&Redo " + manager.RedoCommandName, null, (s, e) => CommandManager.Redo())
            {
                Enabled = manager.CanRedo,
                ShortcutKeys = Keys.Control | Keys.Y
            };
            items.Add(undo);
            items.Add(redo);
            items.Add(new ToolStripSeparator());
        }
    }
}
