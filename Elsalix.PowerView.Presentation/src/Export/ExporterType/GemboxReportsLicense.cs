/*
 * Sets the GemBox.Spreadsheet license key, which the library needs before workbooks are created or
 * saved.
 */
using GemBox.Spreadsheet;

namespace Elsalix.PowerView.Presentation.Export.ExporterType
{
    public class GemboxReportsLicense
    {
        public static void RegisterReportsLicense()
        {
            SpreadsheetInfo.SetLicense("YOUR-GEMBOX-SPREADSHEET-LICENSE-KEY");
        }
    }
}
