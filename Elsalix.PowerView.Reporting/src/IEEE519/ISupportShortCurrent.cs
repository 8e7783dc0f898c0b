/*
 * Declares the settings for short-circuit current reporting: inclusion flags for interrupts and
 * flagged events, a ShortCurrentType mode, maximum load current, a manual Isc entry, bus voltage,
 * transformer capacity and impedance. It also declares a method that returns a calculator for
 * these settings.
 */
#region

using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Resources;

#endregion

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public interface ISupportShortCurrent
    {
        bool ReportSettingsIncludeInterrupts { get; set; }
        bool ReportSettingsIncludeFlaggedEvents { get; set; }
        ShortCurrentType ShortCurrentType { get; set; }
        double ReportSettingsMaxLoadCurr { get; set; }
        double ManualIscEntry { get; set; }
        double ReportSettingsBusVoltage { get; set; }
        double ReportSettingsTrafoCapac { get; set; }
        double ReportSettingsTrafoImpedance { get; set; }
        IShortCircuitCurrent GetCalculator();
    }
}
