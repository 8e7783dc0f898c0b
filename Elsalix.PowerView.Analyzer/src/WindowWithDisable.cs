using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A notice with an icon, a title and a text, and a check box that lets the user turn the
    /// notice off; the caller stores ShowFormNextTime. Only OK is offered unless the cancel
    /// option is turned on.
    /// </summary>
    public class WindowWithDisable : Form
    {
        private readonly Label _content = new Label { AutoSize = true, MaximumSize = new Size(360, 0), Dock = DockStyle.Fill };
        private readonly CheckBox _showNextTime = new CheckBox { Text = "Show this message next time", Checked = true, AutoSize = true };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Visible = false };

        public WindowWithDisable(ISystemIconProvider iconProvider)
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var icon = new PictureBox { Image = iconProvider.GetIcon(), SizeMode = PictureBoxSizeMode.AutoSize };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.Add(icon, 0, 0);
            layout.Controls.Add(_content, 1, 0);
            layout.Controls.Add(_showNextTime, 1, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(_cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 1, 2);
            Controls.Add(layout);

            AcceptButton = ok;
            CancelButton = _cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public string Content
        {
            get { return _content.Text; }
            set { _content.Text = value; }
        }

        /// <summary>
        /// False once the user unchecked the box.
        /// </summary>
        public bool ShowFormNextTime => _showNextTime.Checked;

        protected void SetCancelStatus(bool enabled)
        {
            _cancel.Visible = enabled;
        }
    }
}
