using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A picture chosen for a report, shown scaled, with a small close button in its corner that
    /// asks the owner to remove it.
    /// </summary>
    public class ReportImageThumbnail : PictureBox
    {
        public ReportImageThumbnail()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
            var close = new Button { Text = "x", Size = new Size(18, 18), Dock = DockStyle.None, FlatStyle = FlatStyle.Flat };
            close.Click += (s, e) => CloseRequest?.Invoke(this);
            Controls.Add(close);
            Resize += (s, e) => close.Location = new Point(Width - close.Width - 2, 2);
        }

        /// <summary>
        /// Raised when the user clicks the close button.
        /// </summary>
        public event Action<ReportImageThumbnail> CloseRequest;
    }
}
