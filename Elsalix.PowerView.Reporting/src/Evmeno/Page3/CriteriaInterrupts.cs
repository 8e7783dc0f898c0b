/*
 * Lists five interrupt criteria options, each tagged with a display-name attribute equal to its
 * member name and converted through EnumTypeConverter.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum CriteriaInterrupts
    {
        [EnumDisplayName("Alta")]
        Alta,
        [EnumDisplayName("MuyAlta")]
        MuyAlta,
        [EnumDisplayName("Media")]
        Media,
        [EnumDisplayName("Baja")]
        Baja,
        [EnumDisplayName("Tension")]
        Tension
    }
}
