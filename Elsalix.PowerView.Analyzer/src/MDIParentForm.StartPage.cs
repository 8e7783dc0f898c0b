/*
 * Adds the start page and file opening to the main MDI form. AddStartPageMenus adds File menu
 * entries and subscribes to the static DataWelcome.CommandClicked event. OnShellShown shows the
 * start page, then opens the files queued in FilesToOpen. The dialog, start-page commands and
 * command line all end in the partial OpenFileJob, and Download and Import go through partial jobs
 * as well. A partial method with no implementation makes its calls do nothing.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window's start page and the opening of files from it, the File menu and the
    /// command line.
    /// </summary>
    public partial class MDIParentForm
    {
        /// <summary>
        /// Created on first use and created again once disposed.
        /// </summary>
        private DataWelcome _startPage;

        /// <summary>
        /// The recent files of the settings; the start page's list follows each change.
        /// </summary>
        private sealed class RecentFileListProvider : FileListProvider
        {
            /// <summary>
            /// Wraps the recent-files list of the current ViewOptions; Changed lets code that edits
            /// that list raise the base class's change notification.
            /// </summary>
            public RecentFileListProvider() : base(SettingsHelper<ViewOptions>.Current.Environment.RecentFiles)
            {
            }

            public void Changed() => OnFileListChanged();
        }

        private readonly RecentFileListProvider _recentFiles = new RecentFileListProvider();

        partial void AddStartPageMenus()
        {
            FileMenu.DropDownItems.Add("&Open...", null, (s, e) => OpenFileWithDialog());
            FileMenu.DropDownItems.Add("Start &Page", null, (s, e) => ShowStartPage());
            // CommandClicked is static, so the handler is removed on FormClosed; otherwise the
            // static event would keep this form reachable after it closes.
            DataWelcome.CommandClicked += DataWelcome_CommandClicked;
            FormClosed += (s, e) => DataWelcome.CommandClicked -= DataWelcome_CommandClicked;
        }

        /// <summary>
        /// Opens a data file in a document window (where documents are in the build).
        /// </summary>
        partial void OpenFileJob(string fileName);

        partial void OnShellShown()
        {
            ShowStartPage();
            // Iterates a copy so the queue can be cleared once every file has been handed to
            // OpenFileJob, and each is opened once.
            foreach (var file in FilesToOpen.ToList())
            {
                OpenFileJob(file);
            }
            FilesToOpen.Clear();
        }

        private void ShowStartPage()
        {
            if (_startPage == null || _startPage.IsDisposed)
            {
                _startPage = new DataWelcome(_recentFiles, SettingsHelper<ViewOptions>.Current.Config.SampleFiles, new UpdateProcessor());
            }
            // Reuses the live page, so there is at most one start page, shown as a document in the
            // dock panel.
            _startPage.Show(_dockPanel, DockState.Document);
        }

        /// <summary>
        /// The start page's commands: "Open", "Download", "Import", or the path of a file to open.
        /// </summary>
        private void DataWelcome_CommandClicked(string commandType)
        {
            switch (commandType)
            {
                case "Open":
                    OpenFileWithDialog();
                    break;
                case "Download":
                    StartDownload();
                    break;
                case "Import":
                    StartImport();
                    break;
                default:
                    // Any other text is treated as a file path and opened only if that file
                    // exists; null, empty or missing paths are ignored without a message.
                    if (!string.IsNullOrEmpty(commandType) && File.Exists(commandType))
                    {
                        OpenFileJob(commandType);
                    }
                    break;
            }
        }

        partial void StartDownloadJob();
        partial void StartImportJob();

        private void StartDownload() => StartDownloadJob();

        private void StartImport() => StartImportJob();

        private void OpenFileWithDialog()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = Localization.PowerViewFilesExtensionFilters + Localization.AndAlsoAllFilesExtensionFilters;
                var lastPath = SettingsHelper<ViewOptions>.Current.Environment.LastOpenDialogPath;
                // The remembered folder is used only while it still exists.
                if (!string.IsNullOrEmpty(lastPath) && Directory.Exists(lastPath))
                {
                    dialog.InitialDirectory = lastPath;
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The folder is saved before the open, so the next dialog starts there even if
                    // opening fails.
                    SettingsHelper<ViewOptions>.Current.Environment.LastOpenDialogPath = Path.GetDirectoryName(dialog.FileName);
                    OpenFileJob(dialog.FileName);
                }
            }
        }
    }
}
