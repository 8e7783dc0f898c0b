/*
 * Declares reading the maximum load current, record current and effective apparent power as
 * doubles.
 */
namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IShortCurrentReportSettings
    {
        double GetMaxLoadCurrent();
        double GetMaxRecordCurrent();
        double GetMaxApparentPowerEffective();
    }
}
