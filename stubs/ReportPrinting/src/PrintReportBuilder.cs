// Stand-in for ReportPrinting.PrintReportBuilder: appends text and sections, in order, to a ReportDocument.
namespace ReportPrinting
{
    public class PrintReportBuilder
    {
        public PrintReportBuilder(ReportDocument document)
        {
            Document = document;
        }

        public ReportDocument Document { get; }

        public void AddText(string text, TextStyle style)
        {
            AddSection(new SectionText(text, style));
        }

        public void AddSection(ReportSection section)
        {
            Document.Sections.Add(section);
        }
    }
}
