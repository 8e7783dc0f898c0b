using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// The head of the download and import windows: the detected instrument, the progress of the
    /// running step and the parser's error with its troubleshooting text.
    /// </summary>
    public class DownloadHeader : UserControl
    {
        private readonly Label _instrument = new Label { AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label _progressText = new Label { AutoSize = true };
        private readonly ProgressBar _progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Width = 200, Visible = false };
        private readonly Label _error = new Label { AutoSize = true, ForeColor = Color.Red, Visible = false };

        public DownloadHeader()
        {
            Rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
            Rows.Controls.AddRange(new Control[] { _instrument, _progressBar, _progressText, _error });
            Controls.Add(Rows);
            AutoSize = true;
        }

        /// <summary>
        /// The column of the header's rows; a derived header adds its own.
        /// </summary>
        protected FlowLayoutPanel Rows { get; }

        /// <summary>
        /// Shows the instrument's name, serial number and firmware.
        /// </summary>
        public void SetInfo(InstrumentProperties instrument)
        {
            _instrument.Text = InstrumentLine(instrument);
            _error.Visible = false;
        }

        protected virtual string InstrumentLine(InstrumentProperties instrument)
        {
            var definition = instrument.PQInstrumentDefinition;
            return $"{instrument.FriendlyName}   {definition.SerialNumber}   {definition.FirmwareVersionExtended}";
        }

        public void ShowProgressBar()
        {
            _progressBar.Visible = true;
        }

        /// <summary>
        /// Ends the running step: its progress bar and text go.
        /// </summary>
        public void HideProgressBar()
        {
            _progressBar.Visible = false;
            _progressText.Text = string.Empty;
        }

        public void SetProgressText(string text)
        {
            _progressText.Text = text;
        }

        /// <summary>
        /// Shows the message, the localized error (description, troubleshooting, additional
        /// info) and the parser state it happened in; the running progress stops.
        /// </summary>
        public void ShowParserError(string errorMessage, LocalizedErrorInfo info, string parserState)
        {
            HideProgressBar();
            _error.Text = string.Join("\n", new[] { errorMessage, info?.ToString(), parserState });
            _error.Visible = true;
        }
    }
}
