using System;
using System.Windows.Forms;
using Elsalix.PowerView.Controls;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    /// <summary>
    /// The Range editor of the download and import lists: a time window inside the record's bounds,
    /// turned into the first and last record index to fetch. OK raises RangeChanged, then both
    /// buttons raise ForceClose so the owner closes its popup.
    /// </summary>
    public class ImportRange : UserControl
    {
        private readonly DateTimePicker _start = CreatePicker();
        private readonly DateTimePicker _end = CreatePicker();
        private IImportRecordIndexBounds _bounds;

        public event EventHandler RangeChanged;
        public event EventHandler ForceClose;

        public ImportRange()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                StartTimeDownload = _start.Value;
                EndTimeDownload = _end.Value;
                RangeChanged?.Invoke(this, EventArgs.Empty);
                ForceClose?.Invoke(this, EventArgs.Empty);
            };
            cancel.Click += (s, e) => ForceClose?.Invoke(this, EventArgs.Empty);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, AutoSize = true };
            layout.Controls.Add(new Label { Text = "From", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_start, 1, 0);
            layout.Controls.Add(new Label { Text = "To", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_end, 1, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 2);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            Size = new System.Drawing.Size(300, 100);
        }

        public DateTime StartTimeDownload { get; private set; }
        public DateTime EndTimeDownload { get; private set; }

        /// <summary>
        /// 1-based index of the first record of the chosen window.
        /// </summary>
        public int FirstRecord => _bounds == null ? 1 : _bounds.StartIndex(StartTimeDownload);

        /// <summary>
        /// 1-based index of the last record of the chosen window.
        /// </summary>
        public int LastRecord => _bounds == null ? 0 : _bounds.EndIndex(EndTimeDownload);

        /// <summary>
        /// Limits the pickers to the record's bounds and shows the current window.
        /// </summary>
        public void InitValues(IImportRecordIndexBounds bounds, DateTime startTimeDownload, DateTime endTimeDownload)
        {
            _bounds = bounds;
            foreach (var picker in new[] { _start, _end })
            {
                picker.MinDate = DateTimePicker.MinimumDateTime;
                picker.MaxDate = DateTimePicker.MaximumDateTime;
                picker.MinDate = bounds.StartTimeBounds;
                picker.MaxDate = bounds.EndTimeBounds;
            }
            StartTimeDownload = Clamp(startTimeDownload, bounds);
            EndTimeDownload = Clamp(endTimeDownload, bounds);
            _start.Value = StartTimeDownload;
            _end.Value = EndTimeDownload;
        }

        private static DateTime Clamp(DateTime value, IImportRecordIndexBounds bounds)
        {
            if (value < bounds.StartTimeBounds) return bounds.StartTimeBounds;
            if (value > bounds.EndTimeBounds) return bounds.EndTimeBounds;
            return value;
        }

        private static DateTimePicker CreatePicker()
        {
            return new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "yyyy-MM-dd HH:mm:ss",
                Anchor = AnchorStyles.Left | AnchorStyles.Right
            };
        }
    }
}
