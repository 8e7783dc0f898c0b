// Stand-in for GemBox.Spreadsheet.SpreadsheetInfo: records the licence key; the stand-in knows no valid key, so every workbook is marked unlicensed.
using System;

namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        internal static string LicenseKey { get; private set; }

        /// <summary>Must run before any spreadsheet object is created.</summary>
        public static void SetLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        internal static void CheckLicenseSet()
        {
            if (LicenseKey == null)
                throw new InvalidOperationException("SpreadsheetInfo.SetLicense must be called before spreadsheet objects are created.");
        }
    }
}
