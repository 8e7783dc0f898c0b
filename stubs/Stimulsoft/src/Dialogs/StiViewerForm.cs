// Stand-in's viewer window: a form holding a StiViewerControl for StiReport.Show.
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Dialogs
{
    internal class StiViewerForm : Form
    {
        public StiViewerForm(StiReport report)
        {
            Text = string.IsNullOrEmpty(report.ReportName) ? "Report" : report.ReportName;
            Size = new Size(900, 1000);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new StiViewerControl { Dock = DockStyle.Fill, Report = report });
        }
    }
}
