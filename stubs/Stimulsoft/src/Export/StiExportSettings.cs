// Stand-in for Stimulsoft's PDF and Word export settings: options read by the stand-in's PDF and Word writers.
namespace Stimulsoft.Report.Export
{
    public enum StiPdfAllowEditable
    {
        No,
        Yes
    }

    public class StiPdfExportSettings
    {
        public StiPdfAllowEditable AllowEditable { get; set; } = StiPdfAllowEditable.No;
    }

    public class StiWordExportSettings
    {
        public bool UsePageHeadersAndFooters { get; set; } = true;
    }
}
