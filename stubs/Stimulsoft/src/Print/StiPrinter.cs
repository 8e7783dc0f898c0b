// Stand-in's printing: sends a report's rendered pages to a printer chosen in the print dialog.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Print
{
    internal static class StiPrinter
    {
        public static void Print(IWin32Window owner, StiReport report)
        {
            var index = 0;
            using (var document = new PrintDocument { DocumentName = report.ReportName })
            {
                document.BeginPrint += (s, e) => index = 0;
                document.PrintPage += (s, e) =>
                {
                    StiPagePainter.Paint(e.Graphics, report.RenderedPages[index++], 1f);
                    e.HasMorePages = index < report.RenderedPages.Count;
                };
                using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
                {
                    if (dialog.ShowDialog(owner) == DialogResult.OK)
                        document.Print();
                }
            }
        }
    }
}
