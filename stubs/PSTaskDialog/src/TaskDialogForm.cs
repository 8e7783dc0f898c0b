// Stand-in for PSTaskDialog's dialog window: a plain WinForms form with the texts, icons and one CommandButton per command.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PSTaskDialog
{
    /// <summary>
    /// The task dialog itself. Clicking a command button closes it with OK and sets
    /// <see cref="CommandButtonClickedIndex"/> to that button's zero-based index; closing it any
    /// other way leaves -1.
    /// </summary>
    public class TaskDialogForm : Form
    {
        private readonly FlowLayoutPanel _panel;
        private readonly List<CommandButton> _commandButtons = new List<CommandButton>();
        private const int ContentWidth = 420;

        public TaskDialogForm(string title, string mainInstruction, string content, string expandedInfo, string footer,
            string commandButtons, bool allowCancel, Icon mainIcon, Icon footerIcon)
        {
            Text = title ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            _panel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(10),
                Dock = DockStyle.Fill
            };
            Controls.Add(_panel);

            if (mainIcon != null)
                Icon = mainIcon;

            var header = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(0, 0, 0, 8) };
            if (mainIcon != null)
                header.Controls.Add(new PictureBox { Image = mainIcon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
            header.Controls.Add(NewLabel(mainInstruction, new Font(Font.FontFamily, Font.Size + 3f, FontStyle.Bold), ContentWidth - 48));
            _panel.Controls.Add(header);

            AddLabel(content);

            if (!string.IsNullOrEmpty(expandedInfo))
            {
                _panel.Controls.Add(new TextBox
                {
                    Name = "expandedInfo",
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Vertical,
                    Text = expandedInfo.Replace("\r\n", "\n").Replace("\n", Environment.NewLine),
                    Width = ContentWidth,
                    Height = 80
                });
            }

            var index = 0;
            foreach (var command in (commandButtons ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var button = new CommandButton { Width = ContentWidth, AutoHeight = true, Text = command, Tag = index++ };
                button.Click += CommandButton_Click;
                _commandButtons.Add(button);
                _panel.Controls.Add(button);
            }

            if (allowCancel)
            {
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
                CancelButton = cancel;
                _panel.Controls.Add(cancel);
            }

            if (!string.IsNullOrEmpty(footer))
            {
                var footerPanel = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(0, 8, 0, 0) };
                if (footerIcon != null)
                    footerPanel.Controls.Add(new PictureBox { Image = new Icon(footerIcon, 16, 16).ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                footerPanel.Controls.Add(NewLabel(footer, Font, ContentWidth - 24));
                _panel.Controls.Add(footerPanel);
            }
        }

        /// <summary>Zero-based index of the clicked command button, or -1 when none was clicked.</summary>
        public int CommandButtonClickedIndex { get; private set; } = -1;

        /// <summary>The command buttons in the order of the "|"-separated list.</summary>
        public IList<CommandButton> CommandButtons => _commandButtons.AsReadOnly();

        private void CommandButton_Click(object sender, EventArgs e)
        {
            CommandButtonClickedIndex = (int)((Control)sender).Tag;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AddLabel(string text)
        {
            if (!string.IsNullOrEmpty(text))
                _panel.Controls.Add(NewLabel(text, Font, ContentWidth));
        }

        private static Label NewLabel(string text, Font font, int width)
        {
            return new Label
            {
                Text = text ?? "",
                Font = font,
                AutoSize = true,
                MaximumSize = new Size(width, 0),
                Margin = new Padding(3, 3, 3, 6)
            };
        }
    }
}
