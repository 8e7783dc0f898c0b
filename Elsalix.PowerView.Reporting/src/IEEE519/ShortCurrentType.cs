/*
 * Lists three short current modes with explicit values 0, 1 and 2, whose display names come from
 * keys read by the enum type converter.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ShortCurrentType
    {
        [EnumDisplayName("Normal")] Normal = 0,
        [EnumDisplayName("IscIlLessThan20")] IscLessThan20 = 1,
        [EnumDisplayName("IscFixed")] IscFixed = 2
    }
}
