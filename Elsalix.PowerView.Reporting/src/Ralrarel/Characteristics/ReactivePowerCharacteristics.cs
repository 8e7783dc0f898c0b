/*
 * Three reactive power characteristic choices converted through EnumTypeConverter; each
 * EnumDescription string is ReactivePowerCharacteristics followed by the member name, and
 * IReactivePowerCalculator picks a calculator from one.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ReactivePowerCharacteristics
    {
        [EnumDescription("ReactivePowerCharacteristicsJN3")]
        JN3,

        [EnumDescription("ReactivePowerCharacteristicsJS1")]
        JS1,

        [EnumDescription("ReactivePowerCharacteristicsJS2")]
        JS2
    }
}
