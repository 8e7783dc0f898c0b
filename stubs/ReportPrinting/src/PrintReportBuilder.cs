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

        /// <summary>Adds body text (10 pt Arial).</summary>
        public void AddText(string text)
        {
            AddText(text, BodyText);
        }

        private static readonly TextStyle BodyText = new TextStyle(new System.Drawing.Font("Arial", 10f), System.Drawing.Color.Black, 4f);

        public void AddSection(ReportSection section)
        {
            Document.Sections.Add(section);
        }
    }
}
