using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Elsalix.PowerView.Common;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Fills the picture pages of a report ("Pics1" to "Pics3", two pictures each, in the image
    /// components "SitePicture1" to "SitePicture6") from picture files, and enables the pages that
    /// get a picture. Missing files are skipped; pictures beyond the sixth are left out.
    /// </summary>
    public class ReportImageCreator
    {
        private const int PicturesPerPage = 2;
        private const int PictureCount = 6;

        private readonly ImageProcessor _imageProcessor;

        public ReportImageCreator(ImageProcessor imageProcessor)
        {
            _imageProcessor = imageProcessor;
        }

        public void AddPictures(StiReport report, IEnumerable<string> picturePaths)
        {
            var reportImage = new ReportImage(report, _imageProcessor);
            int index = 0;
            foreach (string path in picturePaths ?? new string[0])
            {
                if (index == PictureCount)
                    break;
                if (!File.Exists(path))
                    continue;
                if (reportImage.AddImage(Image.FromFile(path), "SitePicture" + (index + 1)))
                {
                    report.Pages["Pics" + (index / PicturesPerPage + 1)].Enabled = true;
                    index++;
                }
            }
        }
    }
}
