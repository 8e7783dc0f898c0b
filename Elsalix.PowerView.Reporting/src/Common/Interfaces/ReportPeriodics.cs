/*
 * Lists the Single and Continuous report modes, whose display text comes from description keys
 * read by the enum type converter.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ReportPeriodics
    {
        [EnumDescription("Single")] Single,
        [EnumDescription("Continuous")] Continuous
    }
}
