/*
 * Lists the Consumed and Generated energy directions, whose display text comes from description
 * keys read by the enum type converter.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.Common
{
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EnergyDirection
    {
        [EnumDescription("Consumed")] Consumed,
        [EnumDescription("Generated")] Generated
    }
}
