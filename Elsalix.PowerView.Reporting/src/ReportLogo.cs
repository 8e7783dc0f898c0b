/*
 * Puts company and client logos into the report's image components named CompanyLogo and
 * ClientLogo, each image first passed through ImageProcessor.LimitImageDpi with 60. A null image
 * or contact, or a logo file that does not exist, leaves that component unchanged.
 */
using System.Drawing;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.Contacts;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Elsalix.PowerView.Reporting
{
    public class ReportLogo
    {
        private readonly StiReport _report;
        private readonly ImageProcessor _imageProcessor;

        public ReportLogo(StiReport report, ImageProcessor imageProcessor)
        {
            _report = report;
            _imageProcessor = imageProcessor;
        }

        public void AddLogos(Image company, Image client)
        {
            if (company != null)
                SetImage("CompanyLogo", company);

            if (client != null)
                SetImage("ClientLogo", client);
        }

        public void AddLogos(Contact company, Contact client)
        {
            if (company != null && System.IO.File.Exists(company.LogoPath))
                SetImage("CompanyLogo", Image.FromFile(company.LogoPath));

            if (client != null && System.IO.File.Exists(client.LogoPath))
                SetImage("ClientLogo", Image.FromFile(client.LogoPath));
        }

        private void SetImage(string controlName, Image img)
        {
            // The named component must exist in the template and be an StiImage.
            StiImage imageControl = (StiImage)_report.GetComponentByName(controlName);
            img = _imageProcessor.LimitImageDpi(img, 60);
            imageControl.Image = img;
        }
    }
}
