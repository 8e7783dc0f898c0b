using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A panel whose main control (DockedControl) fills it, with an information strip above it
    /// that ShowInfoPanel shows (a bold title and a hint) and HideInfoPanel hides.
    /// </summary>
    public class AdditionalInfoPanel : UserControl
    {
        private readonly Panel _infoPanel;
        private readonly Label _infoTitle;
        private readonly Label _infoHint;

        public AdditionalInfoPanel()
        {
            _infoTitle = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
            _infoTitle.Font = new Font(_infoTitle.Font, FontStyle.Bold);
            _infoHint = new Label { Dock = DockStyle.Fill, AutoSize = false };
            _infoPanel = new Panel { Dock = DockStyle.Top, Height = 48, Visible = false, BackColor = SystemColors.Info };
            _infoPanel.Controls.Add(_infoHint);
            _infoPanel.Controls.Add(_infoTitle);
            Controls.Add(_infoPanel);
        }

        /// <summary>
        /// The control shown below the information strip.
        /// </summary>
        protected virtual Control DockedControl
        {
            get { return null; }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != null && e.Control == DockedControl)
            {
                e.Control.Dock = DockStyle.Fill;
                e.Control.BringToFront();
            }
        }

        public void ShowInfoPanel(string title, string hint)
        {
            _infoTitle.Text = title;
            _infoHint.Text = hint;
            _infoPanel.Visible = true;
        }

        public void HideInfoPanel()
        {
            _infoPanel.Visible = false;
        }
    }
}
