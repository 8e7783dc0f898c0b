using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Base of the report settings shown in a property grid; each setter raises PropertyChanged.
    /// </summary>
    public abstract class NotifyReportSettingsBase : NotifyPropertyChangedBase
    {
    }
}
