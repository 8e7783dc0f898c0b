using System.Drawing;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Puts an image (a logo or a site picture) into the report's image component of that name.
    /// </summary>
    public class ReportImage : IReportImageAdder
    {
        private readonly StiReport _report;
        private readonly ImageProcessor _imageProcessor;

        public ReportImage(StiReport report, ImageProcessor imageProcessor)
        {
            _report = report;
            _imageProcessor = imageProcessor;
        }

        /// <summary>
        /// False when there is no image or the template has no image component of that name.
        /// </summary>
        public bool AddImage(Image image, string name)
        {
            if (image == null || !(_report.GetComponentByName(name) is StiImage imageControl))
                return false;
            imageControl.Image = _imageProcessor.LimitImageDpi(image, 60);
            return true;
        }
    }
}
