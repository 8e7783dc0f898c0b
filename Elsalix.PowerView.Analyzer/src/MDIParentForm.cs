using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Analyzer.Views;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window: menus, toolbars and status bar around a dock panel that holds the start
    /// page and one DocumentParent per open file. The jobs it starts live in its partial files.
    /// </summary>
    public partial class MDIParentForm : Form, IToolbarManager
    {
        private static MDIParentForm _mainForm;

        /// <summary>
        /// The one main window of the program; null before it is created and after it is disposed.
        /// </summary>
        public static MDIParentForm MainForm => _mainForm;

        /// <summary>
        /// Files named on the command line, opened once the window is shown.
        /// </summary>
        public List<string> FilesToOpen { get; } = new List<string>();

        public bool StartedDisposing { get; private set; }

        private readonly MenuStrip _menuStrip = new MenuStrip();
        private readonly ToolStripPanel _toolStripPanel = new ToolStripPanel { Dock = DockStyle.Top };
        private readonly StatusStrip _statusStrip = new StatusStrip();
        private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripProgressBar _statusProgress = new ToolStripProgressBar { Style = ProgressBarStyle.Marquee, Visible = false };
        private readonly DockPanel _dockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
        private readonly List<ToolStrip> _documentToolStrips = new List<ToolStrip>();

        protected readonly ToolStripMenuItem FileMenu = new ToolStripMenuItem("&File");
        protected readonly ToolStripMenuItem InstrumentMenu = new ToolStripMenuItem("&Instrument");
        protected readonly ToolStripMenuItem ToolsMenu = new ToolStripMenuItem("&Tools");
        protected readonly ToolStripMenuItem HelpMenu = new ToolStripMenuItem("&Help");

        public MDIParentForm()
        {
            _mainForm = this;
            Font = SystemFonts.MessageBoxFont;
            Text = Localization.GetApplicationNameAndFullVersion();
            Size = new Size(1200, 800);
            StartPosition = FormStartPosition.CenterScreen;
            IsMdiContainer = true;

            _dockPanel.Theme = new DockPanelTheme();
            _dockPanel.ActiveDocumentChanged += (s, e) => UpdateToolstrip();

            _statusStrip.Items.AddRange(new ToolStripItem[] { _statusLabel, _statusProgress });
            _menuStrip.Items.AddRange(new ToolStripItem[] { FileMenu, InstrumentMenu, ToolsMenu, HelpMenu });
            MainMenuStrip = _menuStrip;

            Controls.Add(_dockPanel);
            Controls.Add(_toolStripPanel);
            Controls.Add(_menuStrip);
            Controls.Add(_statusStrip);

            AddStartPageMenus();
            AddDocumentMenus();
            FileMenu.DropDownItems.Add(new ToolStripSeparator());
            FileMenu.DropDownItems.Add("E&xit", null, (s, e) => Close());
            AddInstrumentMenus();
            AddToolsMenus();
            InstrumentMenu.Visible = InstrumentMenu.DropDownItems.Count > 0;
            ToolsMenu.Visible = ToolsMenu.DropDownItems.Count > 0;
            HelpMenu.Visible = HelpMenu.DropDownItems.Count > 0;
        }

        // Each job of the main window adds its menu items from its own partial file.
        partial void AddStartPageMenus();
        partial void AddDocumentMenus();
        partial void AddInstrumentMenus();
        partial void AddToolsMenus();
        partial void OnShellShown();
        partial void OnShellClosing(FormClosingEventArgs e);

        internal DockPanel DockPanel => _dockPanel;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            OnShellShown();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            OnShellClosing(e);
            if (!e.Cancel)
            {
                StartedDisposing = true;
                try
                {
                    ViewOptions.Save();
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            StartedDisposing = true;
            base.Dispose(disposing);
            if (_mainForm == this) _mainForm = null;
        }

        /// <summary>
        /// Shows a message in the status bar; safe to call from any thread.
        /// </summary>
        public static void SetStatusText(string text)
        {
            var form = _mainForm;
            if (form == null || form.IsDisposed) return;
            form.InvokeIfNeeded(() => form._statusLabel.Text = text);
        }

        /// <summary>
        /// Shows or hides the busy indicator in the status bar; safe to call from any thread.
        /// </summary>
        public static void SetStatusProgress(bool visible)
        {
            var form = _mainForm;
            if (form == null || form.IsDisposed) return;
            form.InvokeIfNeeded(() => form._statusProgress.Visible = visible);
        }

        private void InvokeIfNeeded(Action action)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Rebuilds the menus and toolbars that the active document contributes.
        /// </summary>
        public void UpdateToolstrip()
        {
            if (StartedDisposing) return;
            RebuildDocumentMenus();
        }

        partial void RebuildDocumentMenus();

        #region IToolbarManager

        /// <summary>
        /// Shows the toolbars a document built for its menu groups, replacing the previous ones.
        /// </summary>
        public void Update(MenuGroupList menuGroups)
        {
            _toolStripPanel.SuspendLayout();
            foreach (var strip in _documentToolStrips)
            {
                _toolStripPanel.Controls.Remove(strip);
            }
            _documentToolStrips.Clear();
            if (menuGroups != null)
            {
                foreach (var group in menuGroups)
                {
                    if (group.Value == null || group.Value.Items.Count == 0) continue;
                    group.Value.Name = group.Key.ToString();
                    _documentToolStrips.Add(group.Value);
                    _toolStripPanel.Join(group.Value);
                }
            }
            _toolStripPanel.ResumeLayout();
        }

        /// <summary>
        /// The main window's own items at the top of a document's Edit and Action menus.
        /// </summary>
        public void PrepareMainMenuItems(MenuGroupType menuGroupType, ToolStripItemCollection items)
        {
            PrepareMenuItems(menuGroupType, items);
        }

        partial void PrepareMenuItems(MenuGroupType menuGroupType, ToolStripItemCollection items);

        #endregion
    }
}
