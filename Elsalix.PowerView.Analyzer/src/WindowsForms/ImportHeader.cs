using System.IO;
using System.Windows.Forms;
using Elsalix.PowerView.Instrument;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// The download header with the folder the records are imported from; choosing another
    /// folder raises PathChanged.
    /// </summary>
    public class ImportHeader : DownloadHeader
    {
        private readonly TextBox _path = new TextBox { ReadOnly = true, Width = 400 };

        public event System.EventHandler<PathChangedEventArgs> PathChanged;

        public ImportHeader()
        {
            var browse = new Button { Text = "...", AutoSize = true };
            browse.Click += (s, e) => ChooseFolder();
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.Add(_path);
            row.Controls.Add(browse);
            Rows.Controls.Add(row);
            Rows.Controls.SetChildIndex(row, 0);
        }

        public string Path
        {
            get { return _path.Text; }
            set { _path.Text = value; }
        }

        /// <summary>
        /// A folder has no serial number or firmware of its own: the line names the computer.
        /// </summary>
        protected override string InstrumentLine(InstrumentProperties instrument)
        {
            return instrument.FriendlyName;
        }

        /// <summary>
        /// Shows the folder in use without raising PathChanged.
        /// </summary>
        public void SetPath(string path)
        {
            Path = path;
        }

        private void ChooseFolder()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (Directory.Exists(Path)) dialog.SelectedPath = Path;
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                Path = dialog.SelectedPath;
                PathChanged?.Invoke(this, new PathChangedEventArgs(Path));
            }
        }
    }
}
