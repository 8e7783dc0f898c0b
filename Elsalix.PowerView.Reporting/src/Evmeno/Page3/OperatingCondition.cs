/*
 * Operating-condition choices Rural, Urban and UrbanRural, each with a display-name attribute
 * matching its member name and converted through EnumTypeConverter.
 */
using System.ComponentModel;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum OperatingCondition
    {
        [EnumDisplayName("Rural")]
        Rural,
        [EnumDisplayName("Urban")]
        Urban,
        [EnumDisplayName("UrbanRural")]
        UrbanRural
    }
}
