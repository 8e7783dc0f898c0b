/*
 * Lists report types, with Unknown as the zero default, followed by Daily and Weekly.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    public enum ReportTypeEnum
    {
        Unknown = 0,
        Daily,
        Weekly,
    }
}
