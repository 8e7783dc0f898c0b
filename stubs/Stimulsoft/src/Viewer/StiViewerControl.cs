// Stand-in for Stimulsoft.Report.Viewer.StiViewerControl: a plain viewer of rendered pages with print, export and an editor for editable fields.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;

namespace Stimulsoft.Report.Viewer
{
    public class StiViewerControl : UserControl
    {
        private const float Gap = 10f;
        private readonly ToolStrip _toolStrip = new ToolStrip();
        private readonly ToolStripDropDownButton _exportButton;
        private readonly ToolStripButton _editButton;
        private readonly Panel _scroll = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.DimGray };
        private readonly PagesCanvas _canvas;
        private TextBox _editor;
        private RenderedItem _editedItem;
        private StiReport _report;

        public StiViewerControl()
        {
            _canvas = new PagesCanvas(this) { Location = Point.Empty };
            _scroll.Controls.Add(_canvas);
            var print = new ToolStripButton(StiOptions.Localization.Get("Print", "Print"));
            print.Click += (s, e) => Print();
            _exportButton = new ToolStripDropDownButton(StiOptions.Localization.Get("Save", "Save"));
            // Only PDF, HTML and Word entries are offered here, and the other Show flags under
            // StiOptions.Viewer.Windows.Exports are never read, while the Stimulsoft viewer offers
            // a save entry for each of those formats.
            AddExport("PDF (*.pdf)|*.pdf", StiOptions.Viewer.Windows.Exports.ShowPdf, StiExporter.ExportPdf);
            AddExport("HTML (*.html)|*.html", StiOptions.Viewer.Windows.Exports.ShowHtml || StiOptions.Viewer.Windows.Exports.ShowHtml5, StiExporter.ExportHtml);
            // The Word entry here writes RTF, while the Stimulsoft viewer's Word entry writes a
            // .docx file and its Rich Text entry writes RTF.
            AddExport("Word (*.rtf)|*.rtf", StiOptions.Viewer.Windows.Exports.ShowWord || StiOptions.Viewer.Windows.Exports.ShowRtf, StiExporter.ExportRtf);
            _editButton = new ToolStripButton(StiOptions.Localization.Get("Editor", "Editor")) { CheckOnClick = true };
            _editButton.CheckedChanged += (s, e) => { if (!_editButton.Checked) CloseEditor(); };
            _toolStrip.Items.AddRange(new ToolStripItem[] { print, _exportButton, _editButton });
            Controls.Add(_scroll);
            Controls.Add(_toolStrip);
            _toolStrip.Dock = DockStyle.Top;
            UpdateTools();
        }

        public StiReport Report
        {
            get => _report;
            set
            {
                CloseEditor();
                _report = value;
                if (_report != null && !_report.IsRendered)
                    _report.Render();
                UpdateTools();
                _canvas.Size = new Size((int)(StiPage.PageWidth + 2 * Gap), (int)((StiPage.PageHeight + Gap) * PageCount + Gap));
                _canvas.Invalidate();
            }
        }

        public bool IsEditorActivated => _editor != null;

        /// <summary>Ends the open edit; its text goes into the page and the report's editable fields.</summary>
        public void CloseEditor()
        {
            if (_editor == null)
                return;
            _editedItem.Text = _editor.Text;
            _report.EditedFields[_editedItem.EditableName] = _editor.Text;
            _canvas.Controls.Remove(_editor);
            _editor.Dispose();
            _editor = null;
            _editedItem = null;
            _canvas.Invalidate();
        }

        private int PageCount => _report?.RenderedPages.Count ?? 0;

        private void UpdateTools()
        {
            _exportButton.Visible = _exportButton.DropDownItems.Count > 0;
            _editButton.Visible = StiOptions.Viewer.Windows.ShowEditorTool && (_report?.IsEditedInViewer ?? false);
        }

        private void AddExport(string filter, bool shown, Action<StiReport, string> export)
        {
            if (!shown)
                return;
            var item = new ToolStripMenuItem(filter.Split('|')[0]);
            item.Click += (s, e) =>
            {
                if (_report == null)
                    return;
                CloseEditor();
                using (var dialog = new SaveFileDialog { Filter = filter, FileName = _report.ReportName })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        export(_report, dialog.FileName);
                }
            };
            _exportButton.DropDownItems.Add(item);
        }

        private void Print()
        {
            if (_report == null)
                return;
            CloseEditor();
            StiPrinter.Print(this, _report);
        }

        private void BeginEdit(Point location)
        {
            CloseEditor();
            for (var i = 0; i < PageCount; i++)
            {
                var offset = new PointF(Gap, Gap + i * (StiPage.PageHeight + Gap));
                var item = _report.RenderedPages[i].Items.FirstOrDefault(it => it.EditableName != null &&
                    it.Bounds.Contains(location.X - offset.X, location.Y - offset.Y));
                if (item == null)
                    continue;
                _editedItem = item;
                _editor = new TextBox
                {
                    Multiline = true,
                    Text = item.Text,
                    Font = item.Font,
                    Bounds = Rectangle.Round(new RectangleF(item.Bounds.X + offset.X, item.Bounds.Y + offset.Y, item.Bounds.Width, item.Bounds.Height))
                };
                _editor.Leave += (s, e) => CloseEditor();
                _canvas.Controls.Add(_editor);
                _editor.Focus();
                return;
            }
        }

        private class PagesCanvas : Control
        {
            private readonly StiViewerControl _viewer;

            public PagesCanvas(StiViewerControl viewer)
            {
                _viewer = viewer;
                DoubleBuffered = true;
                BackColor = Color.DimGray;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.PageUnit = GraphicsUnit.Pixel;
                for (var i = 0; i < _viewer.PageCount; i++)
                {
                    var top = Gap + i * (StiPage.PageHeight + Gap);
                    if (top > e.ClipRectangle.Bottom || top + StiPage.PageHeight < e.ClipRectangle.Top)
                        continue;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(Gap, top);
                    StiPagePainter.Paint(e.Graphics, _viewer._report.RenderedPages[i], 1f);
                    e.Graphics.Restore(state);
                }
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                if (_viewer._editButton.Visible && _viewer._editButton.Checked)
                    _viewer.BeginEdit(e.Location);
            }
        }
    }
}
