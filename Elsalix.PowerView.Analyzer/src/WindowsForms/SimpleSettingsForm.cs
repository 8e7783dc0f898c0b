/*
 * A base dialog for small settings forms. The constructor sets up a fixed, self-sizing window with
 * a padded two-column table and an OK/Cancel row. Derived forms call AddRow from their own
 * constructors to put label-editor pairs into the table in order. OK and Cancel close the dialog
 * through their DialogResult, which derived forms check in OnFormClosing or read afterwards.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// Base of the node commands' small settings dialogs: a two-column table of labelled editors
    /// above OK and Cancel.
    /// </summary>
    public class SimpleSettingsForm : Form
    {
        /// <summary>
        /// Filled row by row: each AddRow adds two controls, which the two-column table places side
        /// by side.
        /// </summary>
        private readonly TableLayoutPanel _table = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            AutoSize = true,
            Padding = new Padding(8)
        };

        protected SimpleSettingsForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // With GrowAndShrink the window follows the table's size, so rows added later by a
            // derived constructor enlarge it.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var ok = new Button { Text = Localization.GetString("OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Localization.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            // Falls back to English text when the localization lookup yields nothing.
            if (ok.Text.Length == 0) ok.Text = "OK";
            if (cancel.Text.Length == 0) cancel.Text = "Cancel";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            // The Fill table is added before the Bottom button row, so it is docked last and takes
            // only the space above the buttons.
            Controls.Add(_table);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Adds one row: the label on the left, the editor on the right.
        /// </summary>
        protected T AddRow<T>(string label, T editor) where T : Control
        {
            _table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            // Anchoring left and right stretches the editor across its column.
            editor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _table.Controls.Add(editor);
            return editor;
        }
    }
}
