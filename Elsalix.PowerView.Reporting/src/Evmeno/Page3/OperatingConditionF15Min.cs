/*
 * Isolated or NonIsolated operating condition, converted through EnumTypeConverter, with
 * display-name attributes matching their member names.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum OperatingConditionF15Min
    {
        [EnumDisplayName("Isolated")]
        Isolated,
        [EnumDisplayName("NonIsolated")]
        NonIsolated
    }
}
