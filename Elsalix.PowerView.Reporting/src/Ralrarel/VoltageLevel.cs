/*
 * Low or medium voltage level choice, converted through EnumTypeConverter with EnumDescription
 * attributes; IReactivePowerCharacteristicsProvider takes one as input.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum VoltageLevel
    {
        [EnumDescription("LowVoltage")]
        LowVoltage,

        [EnumDescription("MediumVoltage")]
        MediumVoltage

    }
}
