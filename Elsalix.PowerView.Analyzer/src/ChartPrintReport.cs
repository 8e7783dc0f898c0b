using System.Drawing;
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Presentation.TreeModel;
using ReportPrinting;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A chart view in the printed report: the view's name as a heading, then the chart as it is
    /// shown, scaled into the page.
    /// </summary>
    internal class ChartPrintReport : ISimpleReportComponent
    {
        private readonly Chart _chart;
        private readonly IViewSnapshotSource _view;

        public ChartPrintReport(Chart chart, IViewSnapshotSource view)
        {
            _chart = chart;
            _view = view;
        }

        public string Name => (_view as Views.View)?.Text ?? _view.Name;

        public bool IsRecordSupported(IDataNodeView recordNode)
        {
            var view = _view as Views.View;
            return view == null || view.IsRecordSupported(recordNode);
        }

        public bool ShouldIncludeByDefault => true;

        public int ComponentPrintOrder => (_view as Views.View)?.SortOrder ?? 0;

        public void AppendComponent(PrintReportBuilder reportBuilder)
        {
            reportBuilder.AddText(Name, TextStyle.Heading1);
            reportBuilder.AddSection(new SinglePageSection((document, g, bounds) =>
            {
                using (Bitmap image = ChartImage.Take(_chart))
                {
                    if (image != null)
                        g.DrawImage(image, ChartImage.Fit(image.Size, bounds.GetRectangleF()));
                }
            }));
        }
    }

    /// <summary>
    /// A chart view in the RTF report: the view's name and the chart as it is shown.
    /// </summary>
    internal class ChartRtfReport : IRichReportComponent
    {
        private readonly Chart _chart;
        private readonly IViewSnapshotSource _view;

        public ChartRtfReport(Chart chart, IViewSnapshotSource view)
        {
            _chart = chart;
            _view = view;
        }

        public string Name => (_view as Views.View)?.Text ?? _view.Name;

        public int ComponentPrintOrder => (_view as Views.View)?.SortOrder ?? 0;

        public void Render(DW.RtfWriter.RtfDocument rtb)
        {
            rtb.AddParagraph(Name, rtb.Styles.Subtitle);
            using (Bitmap image = ChartImage.Take(_chart))
            {
                if (image != null)
                    rtb.AddImage(image);
            }
            rtb.AddParagraph();
        }
    }

    /// <summary>
    /// The picture of a chart for the reports.
    /// </summary>
    internal static class ChartImage
    {
        /// <summary>
        /// The chart drawn at its current size by its own bitmap export (null when it has no size).
        /// </summary>
        public static Bitmap Take(Chart chart)
        {
            var size = chart.ClientSize;
            if (size.Width <= 0 || size.Height <= 0)
                return null;
            using (var stream = new System.IO.MemoryStream())
            {
                chart.ExportToStream(FileFormat.Bitmap, stream);
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }

        /// <summary>
        /// The largest rectangle of the image's proportions inside the bounds, at their top left.
        /// </summary>
        public static RectangleF Fit(Size image, RectangleF bounds)
        {
            float scale = System.Math.Min(bounds.Width / image.Width, bounds.Height / image.Height);
            return new RectangleF(bounds.Left, bounds.Top, image.Width * scale, image.Height * scale);
        }
    }
}
