// Stand-in for PSTaskDialog.CommandButton: a WinForms button drawing its text's first line as a title and the rest smaller below it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PSTaskDialog
{
    public class CommandButton : Button
    {
        private bool _autoHeight;
        private bool _fitting;
        private Font _smallFont;

        public CommandButton()
        {
            TextAlign = ContentAlignment.TopLeft;
            _smallFont = new Font(Font.FontFamily, Math.Max(1f, Font.Size - 1f), FontStyle.Regular);
        }

        /// <summary>When set, the height follows the title and description that the text holds.</summary>
        public bool AutoHeight
        {
            get => _autoHeight;
            set { _autoHeight = value; FitHeight(); }
        }

        /// <summary>Font of the description, the lines after the first one.</summary>
        public Font SmallFont
        {
            get => _smallFont;
            set { _smallFont = value ?? Font; FitHeight(); Invalidate(); }
        }

        private Font TitleFont => new Font(Font.FontFamily, Font.Size + 1f, FontStyle.Bold);

        private string Title => SplitText()[0];

        private string Description => SplitText()[1];

        private string[] SplitText()
        {
            var text = Text ?? "";
            var newLine = text.IndexOf('\n');
            return newLine < 0 ? new[] { text, "" } : new[] { text.Substring(0, newLine), text.Substring(newLine + 1) };
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_autoHeight)
                FitHeight();
        }

        private void FitHeight()
        {
            // A parent that sets the height back (a layout item of fixed height) resizes the button
            // from within this call; that resize keeps the parent's height instead of fitting again.
            if (!_autoHeight || _fitting)
                return;
            var width = Math.Max(10, Width - 16);
            using (var titleFont = TitleFont)
            {
                var title = TextRenderer.MeasureText(Title, titleFont, new Size(width, 0), TextFormatFlags.WordBreak);
                var description = Description.Length == 0
                    ? Size.Empty
                    : TextRenderer.MeasureText(Description, _smallFont, new Size(width, 0), TextFormatFlags.WordBreak);
                var height = title.Height + description.Height + 16;
                if (Height != height)
                {
                    _fitting = true;
                    try { Height = height; }
                    finally { _fitting = false; }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            var g = pevent.Graphics;
            g.Clear(BackColor);
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (Focused && ShowFocusCues)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(ClientRectangle, -3, -3));

            var bounds = new Rectangle(8, 8, Math.Max(1, Width - 16), Math.Max(1, Height - 16));
            using (var titleFont = TitleFont)
            {
                var title = TextRenderer.MeasureText(g, Title, titleFont, bounds.Size, TextFormatFlags.WordBreak);
                TextRenderer.DrawText(g, Title, titleFont, bounds, ForeColor, TextFormatFlags.WordBreak);
                var descriptionBounds = new Rectangle(bounds.X, bounds.Y + title.Height, bounds.Width, Math.Max(1, bounds.Height - title.Height));
                TextRenderer.DrawText(g, Description, _smallFont, descriptionBounds, ForeColor, TextFormatFlags.WordBreak);
            }
        }
    }
}
