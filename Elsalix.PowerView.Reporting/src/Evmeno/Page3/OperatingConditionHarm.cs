/*
 * Two operating-condition choices converted through EnumTypeConverter; both attribute strings
 * differ from the member names they tag.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum OperatingConditionHarm
    {
        [EnumDisplayName("AltaMuyAltaTension")]
        AltaYMuy,
        [EnumDisplayName("MediaBajaTension")]
        MediaYBaya
    }
}
